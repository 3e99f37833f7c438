namespace DormeRia.PowerBI.Extensions
{
    public static class StringUtils
    {
        /// <summary>
        /// The first maxLength characters of the text; shorter text and null come back unchanged.
        /// </summary>
        public static string Truncate(string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength)
                return text;

            return text.Substring(0, maxLength);
        }
    }
}
