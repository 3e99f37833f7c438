using System;

namespace DorviLin.Licensing.Exceptions
{
    public class LicensingException : Exception
    {
        public LicensingException(string message) : base(message)
        {
        }
    }
}
