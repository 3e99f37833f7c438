using System;

namespace DormeRia.PowerBI.Addins.AddInBase.Exceptions
{
    /// <summary>
    /// Thrown by CheckCancel when the user cancels background work; ErrorHandler treats it as a
    /// plain cancel, not as an error.
    /// </summary>
    [Serializable]
    class CancelException : AddInException
    {
        public CancelException() : base("Operation cancelled by the user.")
        {
        }
    }
}
