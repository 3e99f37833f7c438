using System;

namespace DormeRia.PowerBI.Addins
{
    public class ComHelper
    {

        #region Static Methods

        /// <summary>
        /// Retrieves the ProgID registered for a COM class ID.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ole32.dll")]
        private static extern int ProgIDFromCLSID([System.Runtime.InteropServices.In] ref Guid clsid, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] out string lplpszProgID);

        /// <summary>
        /// Returns null for objects that do not expose IPersist.
        /// </summary>
        public static string GetObjectProgId(object o)
        {
            IPersist persist = o as IPersist;
            if (persist == null)
                return null;

            Guid guid;
            persist.GetClassID(out guid);

            string progId;
            // The HRESULT is ignored, so a class with no registered ProgID gives back whatever the
            // out value holds.
            ProgIDFromCLSID(ref guid, out progId);
            return progId;
        }

        /// <summary>
        /// Releases a COM object's runtime callable wrapper; an object that is not a COM object
        /// (such as a managed stand-in for an Office object) is left alone.
        /// </summary>
        public static int ReleaseComObject(object o)
        {
            if (!System.Runtime.InteropServices.Marshal.IsComObject(o))
                return 0;

            return System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
        }

        #endregion
    }

}
