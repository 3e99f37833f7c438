using DormeRia.PowerBI.Models;
using Newtonsoft.Json;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Performs the visual rendering of a PowerBI element into a bitmap
    /// </summary>
    internal class PbiVisualRenderer
    {

        //Creates an html page which references a Power BI report page
        internal static string CreatePbiReportHtml(int width, int height, string pbiElementUrl, string pageName, PbiCreateHtmlSettings settings)
        {
            // Callers receive a string and should not assume it is non-null.
            return null;
        }

        /// <summary>
        /// Builds on the same width, height and url inputs as the report variant, but has no page
        /// name.
        /// </summary>
        internal static string CreatePbiDashboardTileHtml(int width, int height, string pbiElementUrl, PbiCreateHtmlSettings settings)
        {
            return null;
        }

        //Creates an html page which references a Power BI dashboard
        internal static string CreatePbiDashboardHtml(int width, int height, string pbiElementUrl, PbiCreateHtmlSettings settings, string id)
        {
            return null;
        }

        /// <summary>
        /// Besides the page, this needs the visual, report and display identifiers; exportEnabled
        /// and delayBeforeRender are passed through as given.
        /// </summary>
        internal static string CreatePbiReportVisualHtml(int width, int height, string pbiElementUrl, string pageName, PbiCreateHtmlSettings settings, string visualId, string reportId, string displayName, bool exportEnabled, double delayBeforeRender)
        {
            return null;
        }

        /// <summary>
        /// Maps a CultureInfo to a string code; the result may be null.
        /// </summary>
        private static string GetCultureCode(System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Turns a TokenType into its string name.
        /// </summary>
        private static string GetTokenTypeName(TokenType tokenType)
        {
            return null;
        }

        /// <summary>
        /// Holds the parts of a dashboard tile url. Every setter is private, so values can only be
        /// filled inside this class, for example through Parse.
        /// </summary>
        private class DashboardTileReference
        {
            public string Url
            {
                get;
                private set;
            }

            public string DashboardId
            {
                get;
                private set;
            }

            public string TileId
            {
                get;
                private set;
            }

            public string GroupId
            {
                get;
                private set;
            }

            /// <summary>
            /// Static factory and the only shown way to create an instance. A null result must be
            /// handled by the caller.
            /// </summary>
            public static DashboardTileReference Parse(string url)
            {
                return null;
            }
        }
    }
}
