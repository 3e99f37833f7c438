namespace DormeRia.Framework.Common.Utils
{
    using System.Diagnostics;

    public static class Helper
    {
        /// <summary>
        /// Opens the address with the program the system associates with it, the default browser
        /// for web addresses.
        /// </summary>
        public static void OpenUrl(string url)
        {
            Process.Start(new ProcessStartInfo(url));
        }
    }
}
