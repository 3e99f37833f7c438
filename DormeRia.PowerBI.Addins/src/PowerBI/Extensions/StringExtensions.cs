using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DormeRia.PowerBI.Extensions
{
    public static class StringExtensions
    {
        static readonly Regex ValueRegex = new Regex("\"([^\"]*)\"|([^,\"]+)");

        /// <summary>
        /// Splits a list of filter values such as "A","B",42 into A, B and 42: a value in
        /// quotation marks is taken as it is, commas included; other values are separated by
        /// commas and trimmed, and blank ones are skipped.
        /// </summary>
        public static IEnumerable<string> SplitFromQuotationMarks(this string text)
        {
            if (string.IsNullOrEmpty(text))
                yield break;

            foreach (Match match in ValueRegex.Matches(text))
            {
                if (match.Groups[1].Success)
                {
                    yield return match.Groups[1].Value;
                }
                else
                {
                    var value = match.Groups[2].Value.Trim();
                    if (value.Length != 0)
                        yield return value;
                }
            }
        }
    }
}
