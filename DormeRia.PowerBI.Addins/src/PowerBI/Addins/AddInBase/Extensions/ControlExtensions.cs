/*
 * Runs a delegate on the control's UI thread: from another thread it is queued with BeginInvoke
 * and the caller does not wait, otherwise it runs at once.
 */
using System;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins.AddInBase.Extensions
{
    public static class ControlExtensions
    {
        public static void UIThread(this Control control, Action code)
        {
            if (control == null) { throw new ArgumentNullException("control"); }
            if (code == null) { throw new ArgumentNullException("code"); }

            if (control.InvokeRequired)
            {
                control.BeginInvoke(code);
            }
            else
            {
                code.Invoke();
            }
        }
    }
}
