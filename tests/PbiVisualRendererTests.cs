/*
 * Checks that each renderable element's CreateHtml builds an embed page with the element's title,
 * embed URL and access token, loads the powerbi-client script, and holds an inline script that
 * defines every name in Functions and emits every name in Events. The elements come from
 * PowerBIService calls against a RunningServices instance started with the sample catalog and a
 * known token. NodeCheck writes the inline script to a temporary file and runs node's syntax check
 * on it, so the test needs node on the path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Models;
using Xunit;

namespace Tests
{
    /// <summary>J6/J7: the page each element's CreateHtml gives the preview and the render engine.</summary>
    public class PbiVisualRendererTests
    {
        // What the add-in sends through ExecuteJavaScript (PbiAddSmartShapes.PreviewAndInsert.cs and .EventHandlers.cs).
        private static readonly string[] Functions = ("selectReportPage setReportAndReportPageFilters setReportPageVisualFilters queryReportPageVisualFilters " +
            "queryReportPageFilters queryReportPageBookmarks getPageVisuals resizeIFrame setReportFilters resetSlicers setReportPageFilters applySlicers " +
            "toggleVisibleFilterPane toggleVisibleFilterPaneOnPageVisual toggleVisibleBookmarkPane toggleVisibleBookmarkPaneOnPageVisual").Split(' ');

        // The events the form reads (PbiAddSmartShapes.PbiVisualEvents.cs), then those only the engine reads (PBIRenderEngine.cs).
        private static readonly string[] Events = ("loaded tileLoaded onReportLoaded error onReportFilters onReportPageFilters onReportEnumPages onReportEnumVisuals " +
            "onReportPageChanged onQueryReportPageFilters onQueryReportPageVisualFilters onQueryReportPageFiltersForFilterSettings onReportBookmarks " +
            "onQueryReportBookmarks onSelectBookmark onQueryPageSlicers onSaveSlicer onGetPageVisualFilterError onGetReportFilterError onGetPageFilterError " +
            "onVisualFiltersError onReportRendered onReportError onBookmarkError onFilterError onReportFilterError onPageFilterError onVisualFilterError setTimeout").Split(' ');

        [Fact]
        public async Task EachElementTypeGivesAnEmbedPageWithWhatTheFormAndTheEngineUse()
        {
            var catalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-catalog.json");
            // The services are disposed when the block ends, so every catalog call and CreateHtml
            // call runs inside it.
            using (var services = new RunningServices("catalog=" + catalog, "token=t0k3n"))
            {
                // No sign-in method is called; each catalog call below passes the token itself.
                var service = new PowerBIService(services.BaseUrl + "/common", null, "app-1", null, services.BaseUrl);
                // Only the first entry of each list is used; an empty list from the catalog throws
                // here before any assertion runs.
                var group = (await service.GetGroups("t0k3n"))[0].Id;
                var report = (await service.GetReports("t0k3n", group))[0];
                var dashboard = (await service.GetDashboards("t0k3n", group))[0];
                var tile = (await service.GetDashboardTiles("t0k3n", dashboard.Id, group))[0];
                // The report gets a page pointing back to it with default FrameRenderSettings, and
                // the visual below shares this same page object.
                report.Page = new PbiReport.ReportPage { Name = "ReportSection1", ParentReport = report, RenderSettings = new FrameRenderSettings() };
                // As the form builds it when a visual node is selected.
                var visual = new PbiReportVisual { Id = report.Id, EmbedUrl = report.EmbedUrl, Page = report.Page, VisualName = "visual'1", Title = "Top \"10\" </script>" };
                // A saved filter value goes into the script: it must not end it.
                var filters = new PbiReport.ReportFilters { ReportFilter = "[{\"target\":{\"table\":\"Store\",\"column\":\"Name\"},\"operator\":\"In\",\"values\":[\"Tom's </script>\"]}]" };
                // One settings object with a de-DE locale and the saved filter goes to every
                // element's CreateHtml.
                var settings = new PbiCreateHtmlSettings { PBIAccess = new PBIAccess { AccessToken = "t0k3n" }, Locale = new CultureInfo("de-DE"), Filters = filters };

                // Maps each element to the title its page must show; the dashboard's comes from
                // GetTitle() and the others from Title.
                var titles = new Dictionary<IPbiRenderableElement, string> { [report] = report.Title, [visual] = visual.Title, [tile] = tile.Title, [dashboard] = dashboard.GetTitle() };
                foreach (var item in titles)
                {
                    var html = item.Key.CreateHtml(new Size(800, 600), settings);

                    // The title is compared HTML-encoded, so the visual's quotes and </script>
                    // must appear escaped inside <title>, e.g. Top &quot;10&quot; &lt;/script&gt;.
                    Assert.Contains("<title>" + WebUtility.HtmlEncode(item.Value) + "</title>", html);
                    Assert.Contains(item.Key.EmbedUrl, html);
                    Assert.Contains("t0k3n", html);
                    // Any https host passes as long as the path names powerbi-client followed by @
                    // and a version.
                    Assert.Matches("<script src=\"https://[^\"]*/powerbi-client@[^\"]*\"></script>", html);
                    // The non-greedy single-line match takes the first bare <script> block; the
                    // src tag has attributes and doesn't match. An unescaped </script> in a value
                    // would cut the capture short and fail the node check.
                    var script = Regex.Match(html, "<script>(.*?)</script>", RegexOptions.Singleline).Groups[1].Value;
                    // An empty string means node reported no syntax error.
                    Assert.Equal("", NodeCheck(script));
                    Assert.All(Functions, f => Assert.Contains("function " + f + "(", script));
                    // Each event must be raised with its name single-quoted as the first argument,
                    // e.g. emit('loaded'.
                    Assert.All(Events, e => Assert.Matches(@"(emit|failWith|emitSlicers)\('" + e + "'", script));
                }
            }
        }

        /// <summary>Runs `node --check` on the script and returns what it reports (empty when the syntax is valid).</summary>
        private static string NodeCheck(string script)
        {
            // A GUID file name in the temp folder keeps parallel runs from overwriting each
            // other's script.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".js");
            File.WriteAllText(file, script);
            try
            {
                // Redirecting stderr requires UseShellExecute false; the path is quoted so temp
                // folders with spaces still work.
                var start = new ProcessStartInfo("node", "--check \"" + file + "\"") { UseShellExecute = false, RedirectStandardError = true };
                using (var node = Process.Start(start))
                {
                    // Reading stderr to the end before WaitForExit keeps node from blocking on a
                    // full pipe.
                    var errors = node.StandardError.ReadToEnd();
                    node.WaitForExit();
                    // The exit code decides the result; stderr text is returned only when the
                    // check fails.
                    return node.ExitCode == 0 ? "" : errors;
                }
            }
            catch (Win32Exception e)
            {
                // Process.Start throws Win32Exception when no node executable is found; the
                // original is kept as the inner exception.
                throw new InvalidOperationException("node was not found: install Debian's nodejs package to check the page scripts.", e);
            }
            finally
            {
                // Runs whether node passed, failed or was missing, so no script file is left
                // behind.
                File.Delete(file);
            }
        }
    }
}
