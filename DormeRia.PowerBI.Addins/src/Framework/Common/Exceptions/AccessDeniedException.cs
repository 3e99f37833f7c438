/*
 * Defines the exception for denied access. It adds no behaviour of its own: each constructor hands
 * its arguments unchanged to FormattedException, which does any message formatting.
 */
using System;

namespace DormeRia.Framework.Common.Exceptions
{
    public class AccessDeniedException : FormattedException
    {
        public AccessDeniedException()
            : base() { }
        
        public AccessDeniedException(string message)
            : base(message) { }

        public AccessDeniedException(string message, params object[] msgParams) 
            : base(message, msgParams) { }
        
        public AccessDeniedException(Exception innerEx, string message, params object[] msgParams)
            : base(innerEx, message, msgParams) { }
        
        public AccessDeniedException(Exception innerEx, string message)
            : base(innerEx, message) { }

        /// <summary>
        /// Passes string.Empty as the message, so the base default message text is not used.
        /// </summary>
        public AccessDeniedException(Exception innerEx)
            : base(innerEx, string.Empty) { }
    }
}
