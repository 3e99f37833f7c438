/*
 * Exception type for the add-in whose constructors pass straight through to FormattedException, so
 * the message and any format parameters are handled there.
 */
using System;

namespace DormeRia.PowerBI.Addins.AddInBase.Exceptions
{
    [Serializable]
    class AddInException : Framework.Common.Exceptions.FormattedException
    {
        public AddInException()
        {
        }

        public AddInException(string message) : base(message)
        {
        }

        public AddInException(string message, params object[] msgParams) : base(message, msgParams)
        {
        }

        public AddInException(Exception innerEx, string message, params object[] msgParams) : base(innerEx, message, msgParams)
        {
        }

        public AddInException(Exception innerEx, string message) : base(innerEx, message)
        {
        }

        /// <summary>
        /// Wraps only an inner exception, handing the base an empty message rather than null.
        /// </summary>
        public AddInException(Exception innerEx) : base(innerEx, string.Empty)
        {
        }
    }
}
