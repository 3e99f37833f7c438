namespace DormeRia.Framework.Common.Extensions
{
    using System;
    using System.Globalization;

    public static class Generic
    {
        /// <summary>
        /// NumberStyles.Any allows whitespace, currency symbols, thousands separators, exponents
        /// and parentheses, so "(1,000)" counts as numeric under the invariant culture.
        /// </summary>
        public static bool IsNumeric(this object expression, bool integer = false)
        {
            if (expression == null)
            {
                return false;
            }

            // Convert.ToString formats with the current culture, so a boxed double turns into text
            // that the first TryParse accepts.
            var strValue = Convert.ToString(expression);

            if (!integer)
            {
                double retNum;

                // The current culture is tried before the invariant one, so under a culture with a
                // comma decimal separator both "1,5" and "1.5" are accepted.
                if (double.TryParse(strValue, NumberStyles.Any, CultureInfo.CurrentCulture, out retNum) ||
                    double.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out retNum))
                {
                    return true;
                }
            }
            else
            {
                int retNum;

                // In integer mode "1.5" and values outside the Int32 range return false.
                if (int.TryParse(strValue, NumberStyles.Any, CultureInfo.CurrentCulture, out retNum) ||
                    int.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out retNum))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsBaseType(this object value)
        {
            if (value == null)
            {
                return false;
            }

            var t = value.GetType();
            if ((value is string) || (value is DateTime))
            {
                return true;
            }

            // Any boxed struct or enum counts, not only primitive types.
            if (t.IsValueType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if a value is db null and returns the default value instead.
        /// </summary>
        /// <typeparam name="T">Generic type.</typeparam>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// If the value is db null returns the default value, otherwise returns the value.
        /// </returns>
        public static T IgnoreDbNull<T>(this T value)
        {
            // Only the DBNull.Value singleton is replaced; any other value, including every value
            // type, is returned unchanged.
            if ((object)value == DBNull.Value)
            {
                return default(T);
            }

            return value;
        }

        /// <summary>
        /// Converts an object to DBull if the value is null
        /// </summary>
        /// <param name="value">
        /// The object to check.
        /// </param>
        /// <returns>
        /// Returns the type of <see cref="DBNull"/> if the value is null
        /// </returns>
        public static object AsDbNull(this object value)
        {
            // Non-null values, including DBNull itself, pass through unchanged.
            if (value == null)
            {
                return DBNull.Value;
            }

            return value;
        }
    }
}
