using System;
using System.Runtime.InteropServices;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// The COM IPersist interface, which gives the class id of a COM object.
    /// </summary>
    [ComImport, Guid("0000010c-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IPersist
    {
        void GetClassID(out Guid pClassID);
    }
}
