/*
 * Base class that lets a caller raise an exception from a composite format string plus arguments.
 * It formats them with string.Format and passes the resulting text to ApplicationException.
 */
using System;

namespace DormeRia.Framework.Common.Exceptions
{
    [Serializable]
    public abstract class FormattedException : ApplicationException
    {
        public FormattedException() : base() { }
        
        /// <summary>
        /// C# picks this overload when no arguments follow the message, so braces in the text stay
        /// literal and are never parsed.
        /// </summary>
        public FormattedException(string message) : base(message) { }

        /// <summary>
        /// string.Format runs inside the base call, so a mismatch such as "{0} of {1}" with one
        /// argument throws FormatException here.
        /// </summary>
        public FormattedException(string message, params object[] msgParams)
            : base(string.Format(message, msgParams)) { }

        public FormattedException(Exception innerEx, string message, params object[] msgParams)
            : base(string.Format(message, msgParams), innerEx) { }

        public FormattedException(Exception innerEx, string message)
            : base(message, innerEx) { }

        public FormattedException(Exception innerEx)
            : base(string.Empty, innerEx) { }
    }
}
