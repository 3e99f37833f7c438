/*
 * Exception for errors that arise from the user's own actions rather than from the program. Every
 * constructor passes straight through to FormattedException, so its formatting and overload rules
 * apply unchanged.
 */
using System;

namespace DormeRia.Framework.Common.Exceptions
{
    /// <summary>
    /// Represents errors that are considered user click errors
    /// </summary>
    [Serializable]
    public class UserException : FormattedException
    {
        public UserException() 
            : base() { }
        
        public UserException(string message) 
            : base(message) { }

        public UserException(string message, params object[] msgParams) 
            : base(message, msgParams) { }

        public UserException(Exception innerEx, string message, params object[] msgParams) 
            : base(innerEx, message, msgParams) { }

        public UserException(Exception innerEx, string message)
            : base(innerEx, message) { }

        /// <summary>
        /// Keeps the inner exception but sets an empty message instead of the base default text.
        /// </summary>
        public UserException(Exception innerEx)
            : base(innerEx, string.Empty) { }
    }
}
