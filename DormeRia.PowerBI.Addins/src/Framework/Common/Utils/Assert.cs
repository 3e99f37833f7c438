namespace DormeRia.Framework.Common.Utils
{
    using System;

    /// <summary>
    /// Checks that throw an ApplicationException with the given message when they fail.
    /// </summary>
    public static class Assert
    {
        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
            {
                throw new ApplicationException(message);
            }
        }

        public static void IsNotNull(object value, string message)
        {
            IsTrue(value != null, message);
        }
    }
}
