namespace DormeRia.Framework.Common.Extensions
{
    using System;

    public static class StringExtensions
    {
        /// <summary>
        /// string.Format with the text as the format, so literal braces must be doubled.
        /// </summary>
        public static string FormatText(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// Ordinal comparison ignoring case; two nulls are equal.
        /// </summary>
        public static bool EqualsCi(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
