// Part of the stand-in for Chromium's renderer: what a page shows. The stand-in draws a page plainly,
// white with the page's <title> (or its URL when it has none) in black.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Xilium.CefGlue
{
    internal static class PageView
    {
        private static readonly Regex TitlePattern = new Regex(@"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>The text a page shows: its title, else its URL; about:blank is the empty page and shows nothing.</summary>
        internal static string GetText(string url)
        {
            if (url == "about:blank")
                return null;

            string html = null;
            try
            {
                html = ReadLocal(url);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is FormatException)
            {
            }

            var match = html == null ? Match.Empty : TitlePattern.Match(html);
            var title = match.Success ? Regex.Replace(WebUtility.HtmlDecode(match.Groups[1].Value), @"\s+", " ").Trim() : string.Empty;
            return title.Length > 0 ? title : url;
        }

        /// <summary>
        /// The HTML of a page held on this machine: a data:text/html URI holds it (base64 or
        /// percent-encoded), a file URL or path names it; anything else would come from the network.
        /// </summary>
        private static string ReadLocal(string url)
        {
            if (url.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
            {
                var comma = url.IndexOf(',');
                var header = comma < 0 ? string.Empty : url.Substring(5, comma - 5).ToLowerInvariant();
                if (!header.StartsWith("text/html", StringComparison.Ordinal))
                    return null;
                var data = Uri.UnescapeDataString(url.Substring(comma + 1));
                return header.EndsWith(";base64", StringComparison.Ordinal) ? Encoding.UTF8.GetString(Convert.FromBase64String(data)) : data;
            }

            if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.IsFile && File.Exists(uri.LocalPath))
                return File.ReadAllText(uri.LocalPath);
            return null;
        }

        internal static void Paint(Graphics g, Size size, string text)
        {
            g.Clear(Color.White);
            if (string.IsNullOrEmpty(text))
                return;

            // A page without a title shows the start of its URL; a data: URI can be very long.
            if (text.Length > 500)
                text = text.Substring(0, 500);
            // A small browser (a picture refreshed at its own size) gets a smaller margin and font, so its title still shows.
            float margin = Math.Min(10f, size.Height / 4f);
            float fontSize = Math.Max(4f, Math.Min(20f, (size.Height - 2 * margin) / 1.3f));
            using (var font = new Font(FontFamily.GenericSansSerif, fontSize, GraphicsUnit.Pixel))
            {
                g.DrawString(text, font, Brushes.Black, new RectangleF(margin, margin, size.Width - 2 * margin, size.Height - 2 * margin));
            }
        }
    }
}
