using System;

namespace DormeRia.PowerBI.Addins.WindowsAPI
{
    static class DPIAwareness
    {
        /// <summary>
        /// The screen's scaling factor, 1 at 96 DPI.
        /// </summary>
        internal static float GetScalingFactor()
        {
            return Addins.DPIAwareness.GetScalingFactor(IntPtr.Zero);
        }
    }
}
