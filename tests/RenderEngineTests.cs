/*
 * Drives PBIRenderEngine.RenderItems end to end with a report page and a tile from the sample
 * catalog, checking the rendered pictures, timeouts, cancellation and status reporting.
 * CatalogItems signs in, lists My Workspace items and shapes them for rendering; Request wraps
 * them in a PBIRenderRequest with an 800×600 canvas, a 6-pixel blue margin and a cancel callback.
 * Tests that get back a response delete the images it lists in a finally block.
 * WaitForLoadComplete and HtmlString are also checked on their own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Models;
using DormeRia.PowerBI.Settings;
using Dormeria.PowerBI.CefGlue;
using Xunit;

namespace Tests
{
    /// <summary>J7, the engine half: PBIRenderEngine.RenderItems over the Chromium stand-in, with items of the sample catalog.</summary>
    public class RenderEngineTests
    {
        /// <summary>A report page (checked after its preview, so with render settings) and a tile, as the catalog serves them.</summary>
        private static List<IPbiRenderableElement> CatalogItems()
        {
            // The items returned are plain objects and stay usable after the services are disposed
            // at the end of this block.
            using (var services = new RunningServices("catalog=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-catalog.json"), "user=ann@contoso.test", "password=s3cret", "appid=app-1", "appsecret=app-secret"))
            {
                var service = new PowerBIService(services.BaseUrl + "/common", "https://analysis.windows.net/powerbi/api", "app-1", "app-secret", services.BaseUrl);
                service.AuthenticateWithUsernameAndPassword();
                // .Result blocks on each async call, since this helper is synchronous.
                var report = service.GetReports(null, null).Result.Single();
                var dashboard = service.GetDashboards(null, null).Result.Single();
                var tile = service.GetDashboardTiles(null, dashboard.Id, null).Result.Single();
                // The tile is linked to its dashboard and to a My Workspace group by hand before
                // rendering.
                tile.Dashboard = dashboard;
                tile.Group = new PbiGroup { IsMyWorkspace = true };

                var page = new PbiReport.ReportPage { Name = "ReportSection1", DisplayName = "Overview", ParentReport = report, RenderSettings = new FrameRenderSettings() };
                // The rendered item is a clone of the report carrying the page and a clone of the
                // page's render settings.
                var pageItem = (PbiReport)report.Clone();
                pageItem.Page = page;
                pageItem.RenderSettings = page.RenderSettings.Clone();
                return new List<IPbiRenderableElement> { pageItem, tile };
            }
        }

        /// <summary>The request as the add-in's RenderItemsHelper builds it from the preferences.</summary>
        private static PBIRenderRequest Request(List<IPbiRenderableElement> items, Func<bool> checkCancel, int maxTimeout = 45000)
        {
            var settings = PBIRenderSettings.GetDefaultRenderSettings();
            settings.CanvasDefaultSize = new Size(800, 600);
            // MaxTimeout is in milliseconds: 45000 by default, 1000 in the timeout test.
            settings.MaxTimeout = maxTimeout;
            settings.Locale = CultureInfo.GetCultureInfo("en-US");
            // All four borders are 6 pixels; the picture test scans only inside that band.
            settings.MarginSettings.TopBorder = settings.MarginSettings.BottomBorder = settings.MarginSettings.LeftBorder = settings.MarginSettings.RightBorder = 6;
            settings.MarginSettings.Color = Color.Blue;
            return new PBIRenderRequest
            {
                Items = items,
                AccessToken = "token",
                IncludeLinksToPowerBI = true,
                BatchSize = 10,
                RenderSettings = settings,
                CheckCancel = checkCancel
            };
        }

        private static void DeleteImages(PBIRenderResponse response)
        {
            foreach (var item in response.Items)
                File.Delete(item.TemporaryImageFilePath);
        }

        [Fact]
        public void RendersEachItemToItsCroppedBorderedPicture()
        {
            var items = CatalogItems();
            // Set by OnRenderComplete, so it stays null if the engine never calls it.
            PBIRenderResponse completed = null;
            var request = Request(items, () => false);
            request.OnRenderComplete = r => completed = r;
            // Start time for the 60-second bound below.
            var started = DateTime.Now;

            var response = PBIRenderEngine.RenderItems(request, null, false);
            try
            {
                // Finishing under 60 seconds shows the engine never fell into its retry waits.
                Assert.True(DateTime.Now - started < TimeSpan.FromSeconds(60), "no retry waits");
                // The completion callback receives the same response object that RenderItems
                // returns.
                Assert.Same(response, completed);
                Assert.False(response.Canceled);
                // Results come back in request order, each pointing at the element it rendered.
                Assert.Equal(items, response.Items.Select(i => i.PbiElement));
                Assert.Equal(new[] { "Personal Budget", "Spending" }, response.Items.Select(i => i.Name));
                var pictures = response.Items.Select(i =>
                {
                    Assert.Equal(PBIRenderItemResultStatus.Successfully, i.Status);
                    // LastRenderSize is the 800×600 canvas, before cropping.
                    Assert.Equal(new Size(800, 600), i.LastRenderSize);
                    using (var bmp = new Bitmap(i.TemporaryImageFilePath))
                    {
                        // Cropped to the page's text, then bordered in the margin colour.
                        Assert.True(bmp.Width < 800 && bmp.Height < 600);
                        // Opposite corners must be border colour, so the 6-pixel margin wraps the
                        // whole picture.
                        Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                        Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(bmp.Width - 1, bmp.Height - 1).ToArgb());
                        // Scans x and y from 6 to size-7, inside the border; e.g. a 300×200
                        // picture scans x 6..293 and y 6..193.
                        var inner = Enumerable.Range(6, bmp.Width - 12).SelectMany(x => Enumerable.Range(6, bmp.Height - 12).Select(y => bmp.GetPixel(x, y))).ToList();
                        // At least one dark pixel shows the page text survived the crop.
                        Assert.Contains(inner, c => c.R < 80 && c.G < 80 && c.B < 80);
                        return bmp.Size;
                    }
                }).ToList();
                // Each picture is that item's page.
                Assert.NotEqual(pictures[0], pictures[1]);
            }
            finally
            {
                DeleteImages(response);
            }
        }

        [Fact]
        public void WaitForLoadCompleteEndsOnTimeoutAndOnCancel()
        {
            using (var handle = new ManualResetEvent(false))
            {
                // The handle is never signalled, so the wait can end only by timeout or by cancel.
                var ctx = new PBIBrowserSessionContext { Response = new PBIRenderResponse(), NavigationCompletedEvent = handle };
                var started = DateTime.Now;
                // A return of 1 with CommunicationError is the timeout outcome; elapsed time must
                // be at least the 300 passed in, with up to 3000 ms of slack.
                Assert.Equal(1, ctx.WaitForLoadComplete(50, 300));
                Assert.InRange((DateTime.Now - started).TotalMilliseconds, 300, 3000);
                Assert.Equal(PBIRenderItemResultStatus.CommunicationError, ctx.RenderStatus);
                Assert.False(ctx.Response.Canceled);

                // Once CheckCancel returns true, the wait returns 2, marks the status Canceled and
                // sets Canceled on the shared response.
                ctx.CheckCancel = () => true;
                Assert.Equal(2, ctx.WaitForLoadComplete(50, 10000));
                Assert.Equal(PBIRenderItemResultStatus.Canceled, ctx.RenderStatus);
                Assert.True(ctx.Response.Canceled);
            }
        }

        [Fact]
        public void RenderLoopTimeoutCapturesWhatThePageShows()
        {
            // Only the report page is rendered, so a single result is expected.
            var items = CatalogItems().Take(1).ToList();
            // MaxTimeout below the 3 s quiet period the loop waits for.
            var response = PBIRenderEngine.RenderItems(Request(items, () => false, 1000), null, false);
            try
            {
                var item = response.Items.Single();
                // A timeout is not a failure: the item is SuccessfullyPartially, still has an
                // image file, and the element carries the warning text.
                Assert.Equal(PBIRenderItemResultStatus.SuccessfullyPartially, item.Status);
                Assert.Equal("Warning - The visual took a long time to render", items[0].LastRenderStatusMessage);
                Assert.True(File.Exists(item.TemporaryImageFilePath));
            }
            finally
            {
                DeleteImages(response);
            }
        }

        [Fact]
        public void CancelInTheRenderLoopStopsTheBatch()
        {
            var items = CatalogItems();
            // Read by the cancel callback on every check, so it flips cancellation on once set.
            bool waiting = false;
            var request = Request(items, () => waiting);
            var started = new List<IPbiRenderableElement>();
            // Records every item the engine starts, to show the second one never begins.
            request.OnBeforeItemRender = (item, title, status) => started.Add(item);
            // Once the page has loaded the loop waits for a quiet surface; the user cancels then.
            request.OnUpdateStatus = (item, code, status) => waiting |= "Loading Resources ...".Equals(status);

            var response = PBIRenderEngine.RenderItems(request, null, false);

            // Canceling during the first item leaves no result items, never starts the second and
            // marks the first element Canceled.
            Assert.True(response.Canceled);
            Assert.Empty(response.Items);
            Assert.Equal(items.Take(1), started);
            Assert.Equal(PBIRenderItemResultStatus.Canceled, items[0].LastRenderStatus);
        }

        [Fact]
        public void HtmlStringIsTheWholePageAsADataUri()
        {
            // The title mixes #, % and non-ASCII letters, which must survive both encodings.
            var html = "<html><title>Ventes # 100% été</title></html>";
            // true selects the base64 form, which must decode back as UTF-8 to the exact page.
            var base64 = new HtmlString(html, true).ToDataUriString();
            Assert.StartsWith("data:text/html;base64,", base64);
            Assert.Equal(html, Encoding.UTF8.GetString(Convert.FromBase64String(base64.Substring(base64.IndexOf(',') + 1))));
            // The one-argument constructor gives the same base64 form as passing true.
            Assert.Equal(base64, new HtmlString(html).ToDataUriString());

            // false selects the percent-escaped form with a utf-8 charset, which must unescape
            // back to the exact page.
            var escaped = new HtmlString(html, false).ToDataUriString();
            Assert.StartsWith("data:text/html;charset=utf-8,", escaped);
            Assert.Equal(html, Uri.UnescapeDataString(escaped.Substring(escaped.IndexOf(',') + 1)));
        }
    }
}
