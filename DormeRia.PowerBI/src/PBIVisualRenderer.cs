/*
 * Builds the HTML pages that embed a Power BI report page, single visual, dashboard or dashboard
 * tile. Each Create method puts its element-specific values in a dictionary and passes it to
 * CreateHtml. CreateHtml merges those values with the shared settings into one JSON config. It
 * then substitutes the config, the title and the size into an embedded page template, which is
 * read from the assembly once and cached in a static field. Tile pages first read their ids from
 * the query string of the embed URL.
 */
using DormeRia.PowerBI.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Performs the visual rendering of a PowerBI element into a bitmap
    /// </summary>
    internal class PbiVisualRenderer
    {

        //Creates an html page which references a Power BI report page
        internal static string CreatePbiReportHtml(int width, int height, string pbiElementUrl, string pageName, PbiCreateHtmlSettings settings, string title = null)
        {
            return CreateHtml(width, height, title, "report", pbiElementUrl, settings, new Dictionary<string, object> { ["pageName"] = pageName });
        }

        internal static string CreatePbiDashboardTileHtml(int width, int height, string pbiElementUrl, PbiCreateHtmlSettings settings, string title = null)
        {
            var tile = DashboardTileReference.Parse(pbiElementUrl);
            // If the URL has no query string, Parse returns null and all three ids serialize as
            // JSON null, but the page is still built.
            return CreateHtml(width, height, title, "tile", pbiElementUrl, settings, new Dictionary<string, object> { ["id"] = tile?.TileId, ["dashboardId"] = tile?.DashboardId, ["groupId"] = tile?.GroupId });
        }

        //Creates an html page which references a Power BI dashboard
        internal static string CreatePbiDashboardHtml(int width, int height, string pbiElementUrl, PbiCreateHtmlSettings settings, string id, string title = null)
        {
            return CreateHtml(width, height, title, "dashboard", pbiElementUrl, settings, new Dictionary<string, object> { ["id"] = id });
        }

        /// <summary>
        /// The display name becomes the page title, and delayBeforeRender reaches the page script
        /// under the "delay" key.
        /// </summary>
        internal static string CreatePbiReportVisualHtml(int width, int height, string pbiElementUrl, string pageName, PbiCreateHtmlSettings settings, string visualId, string reportId, string displayName, bool exportEnabled, double delayBeforeRender)
        {
            return CreateHtml(width, height, displayName, "visual", pbiElementUrl, settings, new Dictionary<string, object>
            {
                ["id"] = reportId,
                ["pageName"] = pageName,
                ["visualName"] = visualId,
                ["exportEnabled"] = exportEnabled,
                ["delay"] = delayBeforeRender
            });
        }

        /// <summary>
        /// The cached template text, filled lazily by the first CreateHtml call and reused by every
        /// later call.
        /// </summary>
        private static string template;

        /// <summary>
        /// Fills the page template (Resources/PbiEmbedPage.html): the title is HTML-encoded and every value the
        /// script reads goes in as one JSON object.
        /// </summary>
        private static string CreateHtml(int width, int height, string title, string type, string pbiElementUrl, PbiCreateHtmlSettings settings, Dictionary<string, object> item)
        {
            // A null settings object is replaced with a default instance, so every shared key
            // below is still written to the config.
            settings = settings ?? new PbiCreateHtmlSettings();
            // The item's entries are copied first, and the indexer assignments below would
            // overwrite any item key with the same name. The shown callers use no such names.
            var config = new Dictionary<string, object>(item)
            {
                ["type"] = type,
                ["embedUrl"] = pbiElementUrl,
                ["accessToken"] = settings.PBIAccess?.AccessToken,
                ["tokenType"] = GetTokenTypeName(settings.PBIAccess?.TokenType ?? default(TokenType)),
                ["locale"] = GetCultureCode(settings.Locale),
                ["navigation"] = settings.ReportNavigationEnabled,
                ["filterPane"] = settings.FilterPaneEnabled,
                ["bookmarkPane"] = settings.BookmarkPaneEnabled,
                ["filters"] = settings.Filters,
                ["bookmark"] = settings.Bookmark?.ReportBookmark,
                ["slicers"] = settings.SlicerList,
                ["enumeratePages"] = !settings.SkipEnumerationReportPages,
                ["liveView"] = settings.LiveView,
                ["transparent"] = settings.BackgroundTransparent,
                ["backgroundColor"] = settings.BackgroundColor
            };

            if (template == null)
            {
                // The name must match the assembly's manifest resource name. If it doesn't, the
                // stream is null and the StreamReader constructor throws.
                using (var stream = typeof(PbiVisualRenderer).Assembly.GetManifestResourceStream("DormeRia.PowerBI.PbiEmbedPage.html"))
                using (var reader = new StreamReader(stream))
                    template = reader.ReadToEnd();
            }

            // Numbers are formatted with the invariant culture, so the page markup doesn't vary
            // with the thread's culture.
            var values = new Dictionary<string, string>
            {
                ["TITLE"] = WebUtility.HtmlEncode(title ?? ""),
                ["WIDTH"] = width.ToString(CultureInfo.InvariantCulture),
                ["HEIGHT"] = height.ToString(CultureInfo.InvariantCulture),
                // JSON is a valid script literal; "<" is escaped so no value can close the script element.
                ["CONFIG"] = JsonConvert.SerializeObject(config).Replace("<", "\\u003c")
            };
            // Each {{NAME}} placeholder is replaced in a single pass, so "{{WIDTH}}px" with width
            // 800 becomes "800px". Text inside an inserted value is not expanded again. A
            // placeholder other than the four keys makes the dictionary lookup throw
            // KeyNotFoundException.
            return Regex.Replace(template, @"\{\{(\w+)\}\}", m => values[m.Groups[1].Value]);
        }

        private static string GetCultureCode(System.Globalization.CultureInfo culture)
        {
            // The invariant culture has an empty name, so it maps to null and the locale
            // serializes as JSON null rather than "".
            return string.IsNullOrEmpty(culture?.Name) ? null : culture.Name;
        }

        private static string GetTokenTypeName(TokenType tokenType)
        {
            // Produces the enum member's name, or its number as text for a value with no named
            // member.
            return tokenType.ToString();
        }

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

            public static DashboardTileReference Parse(string url)
            {
                // e.g. https://app.powerbi.com/embed?dashboardId=..&tileId=..&groupId=..
                var parts = url?.Split(new[] { '?' }, 2);
                // A URL with no '?' yields no reference.
                if (parts == null || parts.Length < 2)
                    return null;

                var reference = new DashboardTileReference { Url = url };
                // Keys match case-insensitively, unknown keys are ignored, a key without '=' sets
                // null, and a repeated key keeps its last value. For example,
                // "?tileId=a%20b&GROUPID=g" gives TileId "a b", GroupId "g" and a null
                // DashboardId.
                foreach (var pair in parts[1].Split('&'))
                {
                    var kv = pair.Split(new[] { '=' }, 2);
                    var value = kv.Length == 2 ? System.Uri.UnescapeDataString(kv[1]) : null;
                    switch (kv[0].ToLowerInvariant())
                    {
                        case "dashboardid": reference.DashboardId = value; break;
                        case "tileid": reference.TileId = value; break;
                        case "groupid": reference.GroupId = value; break;
                    }
                }
                return reference;
            }
        }
    }
}
