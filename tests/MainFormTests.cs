/*
 * Drives the main window, PbiAddSmartShapes, after the add-in has started in one of three host
 * applications. Private controls and models are reached by reflection, clicks are raised through
 * non-public handlers, and the page's script is played by raising the browser's console event with
 * JSON. Pump runs the message loop until a condition holds. The timer closes every modal box
 * except AsyncWorkForm and records each title in Boxes, so tests can count the boxes a step shows.
 * Each test calls Open first, and Dispose closes the form, stops the add-in and the services, and
 * restores XDG_CONFIG_HOME.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using DormeRia.PowerBI.Addins;
using DormeRia.PowerBI.Addins.FilterSettings;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Models;
using Syncfusion.Windows.Forms.Tools;
using Xilium.CefGlue.WindowsForms;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>
    /// J5-J7 through the main window, opened (shown here, where the ribbon shows it modal) once the add-in has started in
    /// the host: the catalog of stubs/Services (f5 mode, the tests' App.config), the Chromium stand-in's preview, the
    /// insert into each Office stand-in. Boxes the window shows are closed by a timer and kept in Boxes.
    /// </summary>
    [Collection("AddIn")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Non-public instance members, used for every private field and method reached below.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        // One application per host: the smart-paste managers keep the first they are given.
        private static readonly Dictionary<OfficeApplications, object> Hosts = new Dictionary<OfficeApplications, object>
        {
            [OfficeApplications.Powerpoint] = new PowerPoint.Application(),
            [OfficeApplications.Word] = new Word.Application(),
            [OfficeApplications.Outlook] = new Outlook.Application()
        };
        /// <summary>
        /// The value is read before Open changes the variable, so Dispose can put it back.
        /// </summary>
        private readonly string saved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string home = Path.Combine(Path.GetTempPath(), "mainform-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each test instance gets a new RunningServices that serves the catalog from
        /// sample-catalog.json in the test output folder. Open writes its BaseUrl into the
        /// preferences.
        /// </summary>
        private readonly RunningServices services = new RunningServices("catalog=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-catalog.json"), "f5=F5 abc123");
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread only while messages are pumped. That
        /// happens in Pump and inside any modal loop, so a box opened during a click is closed
        /// before the click call returns.
        /// </summary>
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 };
        private readonly List<string> Boxes = new List<string>();
        private readonly ThisAddIn addIn = new ThisAddIn();
        private PbiAddSmartShapes form;

        public MainFormTests()
        {
            closer.Tick += (s, e) =>
            {
                // The open forms are copied to a list first, because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name != "AsyncWorkForm").ToList())
                {
                    Boxes.Add(box.Text);
                    box.Close();
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Dispose();
            // Insert may already have closed and disposed the form.
            if (form != null && !form.IsDisposed)
                form.Close();
            addIn.Stop();
            services.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
            Directory.Delete(home, true);
        }

        /// <summary>Starts the add-in in the host with its preferences pointing at the stand-in, and opens the window; the catalog loads from its timer.</summary>
        private void Open(OfficeApplications host)
        {
            // Mono keeps ApplicationData, the add-in's data folder, under XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Directory.CreateDirectory(Path.Combine(home, @"DormeRia\PBITilesProDesktop"));
            // On Unix the backslash is part of the folder name. prefs.json is written before
            // Start, so the endpoint and the ShowAddShapesInfoWindow setting are read when the
            // add-in starts.
            File.WriteAllText(Path.Combine(home, @"DormeRia\PBITilesProDesktop", "prefs.json"), "{\"PowerBiApiEndpoint\":\"" + services.BaseUrl + "\",\"ShowAddShapesInfoWindow\":false}");
            // Hosts keeps one application per host for the whole run, so later tests insert into
            // the same documents and compare against what was already there.
            addIn.Start(Hosts[host]);
            form = new PbiAddSmartShapes();
            form.Show();
            // The status label changes once the catalog has loaded, and only then can the tree be
            // walked.
            Pump(() => Get<LabelItem>("lblStatus").Text == "Power BI catalog loaded.");
        }

        /// <summary>
        /// Each pass runs DoEvents, which handles queued messages and timer ticks, and then sleeps
        /// 10 ms. After the given seconds (60 by default), the assertion fails and lists the boxes
        /// seen so far.
        /// </summary>
        private void Pump(Func<bool> done, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out; boxes: " + string.Join(", ", Boxes));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Reads a private instance field of the form by name. A renamed field makes GetField
        /// return null, which ends in a NullReferenceException here.
        /// </summary>
        private T Get<T>(string field) => (T)typeof(PbiAddSmartShapes).GetField(field, Private).GetValue(form);

        /// <summary>
        /// RaiseClick runs the item's click handlers synchronously, as a user's click would.
        /// </summary>
        private static void Click(BaseItem item) => typeof(BaseItem).GetMethod("RaiseClick", Private).Invoke(item, null);

        private TreeViewAdv Tree => Get<TreeViewAdv>("pbiTree");

        private IEnumerable<string> Texts(TreeNodeAdv node) => node.Nodes.Cast<TreeNodeAdv>().Select(n => n.Text);

        private TreeNodeAdv Node(params string[] path)
        {
            // The first root node holds the workspaces. Each text selects the one child with
            // exactly that text. A missing or repeated text throws, and the missing case lists the
            // children present and the boxes seen.
            var node = Tree.Root.FirstNode;
            foreach (var text in path)
                node = node.Nodes.Cast<TreeNodeAdv>().SingleOrDefault(n => n.Text == text) ?? throw new Exception(text + " not in " + string.Join(",", Texts(node)) + "; boxes " + string.Join(",", Boxes));
            return node;
        }

        /// <summary>Raises the console line the page's script would log, on the stand-in browser.</summary>
        private void PageSays(string json)
        {
            var browser = Get<CefWebBrowser>("webControl");
            // The event arguments are created without running a constructor. Their Message value
            // is then set directly through the property's backing field, and the event's handler
            // is read from its field and invoked.
            var args = (ConsoleMessageEventArgs)FormatterServices.GetUninitializedObject(typeof(ConsoleMessageEventArgs));
            typeof(ConsoleMessageEventArgs).GetField("<Message>k__BackingField", Private).SetValue(args, json);
            ((EventHandler<ConsoleMessageEventArgs>)typeof(CefWebBrowser).GetField("ConsoleMessage", Private).GetValue(browser))(browser, args);
        }

        /// <summary>The scripts the preview was asked to run, which the stand-in browser keeps.</summary>
        private List<string> Scripts() => ((ConcurrentQueue<string>)typeof(Xilium.CefGlue.CefFrame).GetField("Scripts", Private).GetValue(Get<CefWebBrowser>("webControl").Browser.GetMainFrame())).ToList();

        [Fact]
        public void CatalogLoadsTheWorkspacesAndEachListExpandsIntoItsOwnItems()
        {
            Open(OfficeApplications.Powerpoint);
            // The three workspaces appear in catalog order.
            Assert.Equal(new[] { "My Workspace", "Human Resources", "Sales" }, Texts(Tree.Root.FirstNode));

            Node("Sales", "Dashboards").Expanded = true;
            // Expanding Dashboards lists each dashboard with its tiles already loaded. Reports
            // keeps its placeholder until it is expanded itself.
            Assert.Equal(new[] { "Dashboard: Sales Dashboard" }, Texts(Node("Sales", "Dashboards")));
            Assert.Equal(new[] { "Tile: this year", "Tile: by revenue" }, Texts(Node("Sales", "Dashboards", "Dashboard: Sales Dashboard")));
            Assert.Equal(new[] { "Loading..." }, Texts(Node("Sales", "Reports")));

            Node("Sales", "Reports").Expanded = true;
            // Expanding fills the node at once, so its reports can be read without pumping.
            Assert.Equal(new[] { "Regional Sales", "Sales Analysis" }, Texts(Node("Sales", "Reports")));

            Node("My Workspace", "Reports").Expanded = true;
            Assert.Equal(new[] { "Personal Budget" }, Texts(Node("My Workspace", "Reports")));
            // Any box shown during the test would have been recorded here.
            Assert.Empty(Boxes);
        }

        [Fact]
        public void SearchNarrowsTheTreeOnceTypingPausesAndClearingBringsItBack()
        {
            Open(OfficeApplications.Word);
            Node("Sales", "Dashboards").Expanded = true;
            var search = Get<TextBoxItem>("txtSearch");

            // Setting the text only starts the search, and the tree narrows after a pause. Pump
            // waits for that, and the elapsed time must be at least 400 ms.
            search.Text = "revenue";
            var typed = DateTime.Now;
            Pump(() => Texts(Tree.Root.FirstNode).Count() == 1);
            Assert.True(DateTime.Now - typed >= TimeSpan.FromMilliseconds(400));
            // Only the workspace and the tile matching "revenue" remain.
            Assert.Equal(new[] { "Sales" }, Texts(Tree.Root.FirstNode));
            Assert.Equal(new[] { "Tile: by revenue" }, Texts(Node("Sales", "Dashboards", "Dashboard: Sales Dashboard")));

            // Clearing the filter brings back all three workspaces and both tiles of the
            // dashboard.
            Click(Get<ButtonItem>("btClearFilter2"));
            Pump(() => Texts(Tree.Root.FirstNode).Count() == 3);
            Assert.Equal(2, Node("Sales", "Dashboards", "Dashboard: Sales Dashboard").Nodes.Count);
        }

        [Fact]
        public void ReloadSelectedFillsTheWorkspaceAndReloadAllStartsOver()
        {
            Open(OfficeApplications.Outlook);
            Tree.SelectedNode = Node("Human Resources");
            // Reloading the selected workspace fills its dashboards, their tiles and its reports
            // without any node being expanded.
            Click(Get<ButtonItem>("btReloadSelected"));
            Assert.Equal(new[] { "Dashboard: Hiring", "Dashboard: HR Dashboard" }, Texts(Node("Human Resources", "Dashboards")));
            Assert.Equal(new[] { "Tile: last 12 months", "Tile: by department" }, Texts(Node("Human Resources", "Dashboards", "Dashboard: Hiring")));
            Assert.Equal(new[] { "Attrition", "Headcount" }, Texts(Node("Human Resources", "Reports")));

            // Reloading everything rebuilds the tree, so reports that were loaded before return to
            // the placeholder.
            Click(Get<ButtonItem>("btReloadAll"));
            Assert.Equal(new[] { "My Workspace", "Human Resources", "Sales" }, Texts(Tree.Root.FirstNode));
            Assert.Equal(new[] { "Loading..." }, Texts(Node("Human Resources", "Reports")));
        }

        /// <summary>The page the preview shows now, once the stand-in browser has loaded it.</summary>
        private string PreviewHtml(string contains)
        {
            string html = null;
            // The frame's URL is a base64 data URI. The HTML decoded from it is stored in html on
            // every pass, so the last page read is returned.
            Pump(() => (html = Html(Get<CefWebBrowser>("webControl").Browser.GetMainFrame().Url)).Contains(contains));
            return html;
        }

        /// <summary>
        /// The prefix "data:text/html;base64," is 22 characters long. Any other URL gives an empty
        /// string, so PreviewHtml keeps waiting.
        /// </summary>
        private static string Html(string dataUri) => dataUri.StartsWith("data:text/html;base64,") ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(dataUri.Substring(22))) : "";

        [Fact]
        public void SelectingAnItemPreviewsItAndItsFrameSizeAndDelayStayWithIt()
        {
            Open(OfficeApplications.Powerpoint);
            Node("Sales", "Reports").Expanded = true;
            Node("Sales", "Dashboards").Expanded = true;

            // A report not previewed yet has no page: the preview embeds the report and asks for its pages.
            Tree.SelectedNode = Node("Sales", "Reports", "Sales Analysis");
            Assert.Equal("Report Sales Analysis", Get<ExpandablePanel>("previewPanel").TitleText);
            var html = PreviewHtml("<title>Sales Analysis</title>");
            Assert.Contains("\"pageName\":null", html);
            Assert.Contains("\"enumeratePages\":true", html);

            // Two pages arrive. The second has an empty display name, so its node shows its page
            // name instead, and the first page becomes the selection.
            PageSays("{\"event\":\"onReportEnumPages\",\"reportPages\":[{\"name\":\"ReportSection1\",\"displayName\":\"Overview\"},{\"name\":\"ReportSection2\",\"displayName\":\"\"}]}");
            var report = Node("Sales", "Reports", "Sales Analysis");
            Assert.Equal(new[] { "Overview", "ReportSection2" }, Texts(report));
            Assert.Same(report.Nodes[0], Tree.SelectedNode);

            // Back from a tile to the report's second page: the report is shown at that page.
            Tree.SelectedNode = Node("Sales", "Dashboards", "Dashboard: Sales Dashboard", "Tile: this year");
            // Waiting for the tile's page means the next check sees a newly loaded report page,
            // not the first one still showing.
            PreviewHtml("\"type\":\"tile\"");
            Tree.SelectedNode = report.Nodes[1];
            PreviewHtml("\"pageName\":\"ReportSection2\"");

            // The 9M size sets an absolute 2560 by 1440 on the selected page's render settings,
            // with both values enabled.
            Click(Get<ButtonItem>("buttonSize9M"));
            var page = (PbiReport.ReportPage)report.Nodes[1].Tag;
            Assert.Equal(new object[] { true, 2560.0, true, 1440.0 }, new object[] { page.RenderSettings.AbsoluteWidthEnabled, page.RenderSettings.AbsoluteWidth, page.RenderSettings.AbsoluteHeightEnabled, page.RenderSettings.AbsoluteHeight });
            // A size typed and not applied yet stays when the preview is resized.
            var widthBox = Get<DoubleInput>("itemWidthAbsolute");
            widthBox.Value = 1234;
            form.Width += 40;
            Assert.Equal(1234.0, widthBox.Value);

            // Each node's Tag is its model, and the tile's own Tag is its tree node again, so each
            // leads to the other.
            var tile = (PbiDashboardTile)Node("Sales", "Dashboards", "Dashboard: Sales Dashboard", "Tile: this year").Tag;
            Tree.SelectedNode = (TreeNodeAdv)tile.Tag;
            // Index 2 of the delay list sets an enabled delay of 10000 ms on the tile only. The
            // page's settings stay untouched, so delays are kept per item.
            Get<ComboBoxItem>("cboxDelayRender").SelectedIndex = 2;
            Assert.True(tile.RenderSettings.DelayBeforeRenderEnabled);
            Assert.Equal(10000, tile.RenderSettings.DelayBeforeRender);
            Assert.False(page.RenderSettings.DelayBeforeRenderEnabled);
            Assert.Empty(Boxes);
        }

        /// <summary>Opens the Sales reports and previews "Sales Analysis", whose page lists "Overview".</summary>
        private TreeNodeAdv PreviewSalesAnalysis()
        {
            Node("Sales", "Reports").Expanded = true;
            Tree.SelectedNode = Node("Sales", "Reports", "Sales Analysis");
            PageSays("{\"event\":\"onReportEnumPages\",\"reportPages\":[{\"name\":\"ReportSection1\",\"displayName\":\"Overview\"}]}");
            return Node("Sales", "Reports", "Sales Analysis");
        }

        [Fact]
        public void FiltersBookmarksAndSlicersThePageReportsAreSavedAndFiltersReset()
        {
            Open(OfficeApplications.Word);
            Node("Sales", "Reports").Expanded = true;
            Tree.SelectedNode = Node("Sales", "Reports", "Sales Analysis");
            PageSays("{\"event\":\"onReportEnumPages\",\"reportPages\":[{\"name\":\"ReportSection1\",\"displayName\":\"Overview\"},{\"name\":\"ReportSection2\",\"displayName\":\"Details\"}]}");
            var reportNode = Node("Sales", "Reports", "Sales Analysis");
            var pageNode = reportNode.Nodes[0];
            var page = (PbiReport.ReportPage)pageNode.Tag;
            var report = page.ParentReport;
            // The report and page filter events report empty filters before anything is saved.
            PageSays("{\"event\":\"onReportFilters\",\"reportFilters\":[]}");
            PageSays("{\"event\":\"onReportPageFilters\",\"pageName\":\"ReportSection1\",\"pageFilters\":[]}");

            Click(Get<ButtonItem>("btSaveFilters"));
            // The reply to the save query stores both filter lists on the page, adds a reset
            // control to the report node and shows one box.
            PageSays("{\"event\":\"onQueryReportPageFilters\",\"pageName\":\"ReportSection1\",\"context\":\"save\",\"filters\":{\"reportFilter\":[{\"r\":1}],\"pageFilter\":[{\"p\":2}]}}");
            Assert.Equal(new[] { "[{\"r\":1}]", "[{\"p\":2}]" }, new[] { page.SavedFilters.ReportFilter, page.SavedFilters.PageFilter });
            Assert.NotNull(reportNode.CustomControl);
            Pump(() => Boxes.Count == 1);

            // OnClick is a protected method of Control, so it is invoked by reflection to click
            // the page's reset control. The page filter goes back to "[]", the control is removed
            // and a second box appears.
            typeof(Control).GetMethod("OnClick", Private).Invoke(pageNode.CustomControl, new object[] { EventArgs.Empty });
            Assert.Equal("[]", page.SavedFilters.PageFilter);
            Assert.Null(pageNode.CustomControl);
            Pump(() => Boxes.Count == 2);

            // The report's reset gives each page its report filter back and resets the slicers saved.
            PageSays("{\"event\":\"onSaveSlicer\",\"visual\":\"slicer1\",\"slicerState\":\"{}\"}");
            typeof(Control).GetMethod("OnClick", Private).Invoke(reportNode.CustomControl, new object[] { EventArgs.Empty });
            Assert.Equal(new[] { "[]", "[]" }, reportNode.Nodes.Cast<TreeNodeAdv>().Select(n => ((PbiReport.ReportPage)n.Tag).SavedFilters.ReportFilter));
            // Scripts holds every script the preview was asked to run, and the reset must have
            // sent resetSlicers().
            Assert.Contains("resetSlicers();", Scripts());
            Pump(() => Boxes.Count == 3);

            // A bookmark save with none picked stores nothing, so the page's visuals are listed enabled.
            Click(Get<ButtonItem>("btSaveBookmarks"));
            // The save query with no bookmark selected shows the fourth box.
            PageSays("{\"event\":\"onQueryReportBookmarks\",\"context\":\"save\"}");
            Pump(() => Boxes.Count == 4);
            PageSays("{\"event\":\"onReportEnumVisuals\",\"visuals\":[{\"name\":\"visual7\",\"title\":\"Revenue\"}]}");
            Assert.True(pageNode.Nodes[0].Enabled);

            // The document's filter settings are merged into each level a selected visual is shown with.
            FilterSettingsStorage.SaveFilterSettings(new Dictionary<string, PBIFilterSettingsModel> { ["s"] = new PBIFilterSettingsModel { Table = "Store", Column = "Region", Value = "\"East\"", Enabled = true } });
            Tree.SelectedNode = pageNode.Nodes[0];
            PageSays("{\"event\":\"onQueryReportPageFiltersForFilterSettings\",\"filters\":{}}");
            FilterSettingsStorage.SaveFilterSettings(new Dictionary<string, PBIFilterSettingsModel>());
            // Splitting on "East" gives one more part than there are occurrences, so 4 parts mean
            // the value appears three times in the last script.
            Assert.Equal(4, Scripts().Last().Split(new[] { "East" }, StringSplitOptions.None).Length);
            Tree.SelectedNode = pageNode;

            // Once a bookmark is selected, saving stores its name on the report and disables the
            // page node.
            PageSays("{\"event\":\"onSelectBookmark\",\"details\":{\"bookmarkName\":\"Bookmark7\"}}");
            Click(Get<ButtonItem>("btSaveBookmarks"));
            PageSays("{\"event\":\"onQueryReportBookmarks\",\"context\":\"save\"}");
            Assert.Equal("Bookmark7", report.SavedBookmark.ReportBookmark);
            Assert.False(pageNode.Enabled);
            Pump(() => Boxes.Count == 5);

            PageSays("{\"event\":\"onSaveSlicer\",\"visual\":\"slicer1\",\"slicerState\":\"{}\"}");
            // The report's reset above cleared the saved slicers, so only the slicer saved now
            // remains.
            Assert.Equal("slicer1", report.SavedSlicers.Single().VisualName);
            // Every box is titled with the report's name, except the one from the page reset,
            // which carries the page's name.
            Assert.Equal(new[] { "Sales Analysis", "Overview", "Sales Analysis", "Sales Analysis", "Sales Analysis" }, Boxes);
        }

        /// <summary>Checks a tile, a dashboard and a report page of Sales and presses Insert; the window closes after, or stays with nothing checked.</summary>
        private List<string> Insert(bool close = true)
        {
            Node("Sales", "Dashboards").Expanded = true;
            var page = PreviewSalesAnalysis().Nodes[0];
            var dashboard = Node("Sales", "Dashboards", "Dashboard: Sales Dashboard");
            // The dashboard, its second tile and one report page make three items, as the bar's
            // text counts.
            dashboard.Checked = dashboard.Nodes[1].Checked = page.Checked = true;
            Assert.Equal("Insert - 3 item checked", Get<RibbonBar>("rbarAddShapes").Text);
            Get<CheckBoxItem>("chkCloseAfterInsert").Checked = close;

            Click(Get<ButtonItem>("btAddItems"));
            // With closing on, the form is disposed after inserting. With it off, the form stays
            // open and every check is cleared.
            Assert.Equal(close, form.IsDisposed);
            Assert.True(close || Tree.CheckedNodes.Count == 0);
            Assert.Empty(Boxes);
            // The ids are listed in the order the inserted pictures are expected: dashboard, tile,
            // then the page's parent report.
            return new List<string> { ((PbiDashboard)dashboard.Tag).Id, ((PbiDashboardTile)dashboard.Nodes[1].Tag).Id, ((PbiReport.ReportPage)page.Tag).ParentReport.Id };
        }

        /// <summary>Whether the inserted picture (a slide's shape, or a Word picture's) carries the red unlicensed watermark.</summary>
        private static bool Watermarked(object shape)
        {
            const BindingFlags all = Private | BindingFlags.Public;
            // A slide's shape holds its bitmap in the Image field of a Picture field. A Word
            // picture has no Picture field and exposes an Image property instead.
            var picture = shape.GetType().GetField("Picture", all)?.GetValue(shape);
            var image = (Bitmap)(picture != null ? picture.GetType().GetField("Image").GetValue(picture) : shape.GetType().GetProperty("Image", all).GetValue(shape));
            for (var x = 0; x < image.Width; x++)
                for (var y = 0; y < image.Height; y++)
                {
                    var p = image.GetPixel(x, y);
                    // This is the same red test that Ink uses for the watermark.
                    if (p.R > 150 && p.G < 100 && p.B < 100)
                        return true;
                }
            return false;
        }

        [Theory]
        [InlineData(false, true, new[] { 1, 1, 1 })]
        [InlineData(true, false, new[] { 3 })]
        public void InsertPutsTheCheckedItemsOnSlidesAsTheSlideOptionsSay(bool startWithNewSlide, bool onePerSlide, int[] picturesPerSlide)
        {
            Open(OfficeApplications.Powerpoint);
            var slides = ((PowerPoint.Application)Hosts[OfficeApplications.Powerpoint]).ActivePresentation.Slides;
            // The shapes already present are recorded, because the presentation persists between
            // tests, so only new shapes are counted.
            var before = slides.Cast<PowerPoint.Slide>().SelectMany(s => s.Shapes.Cast<PowerPoint.Shape>()).ToList();
            var slidesBefore = slides.Count;
            Get<CheckBoxItem>("chkStartWithNewSlide").Checked = startWithNewSlide;
            Get<CheckBoxItem>("chkBoxOnePerSlide").Checked = onePerSlide;

            // The window closes only in the one-per-slide case, so the other case also checks that
            // every check is cleared.
            var ids = Insert(close: onePerSlide);

            var added = slides.Cast<PowerPoint.Slide>().Select(s => s.Shapes.Cast<PowerPoint.Shape>().Except(before).ToList()).Where(l => l.Count > 0).ToList();
            Assert.Equal(picturesPerSlide, added.Select(l => l.Count));
            // Without a new starting slide, the first picture goes on the current slide, so three
            // pictures placed one per slide add two slides. Starting a new slide with all pictures
            // on one slide adds a single slide holding three.
            Assert.Equal(picturesPerSlide.Length - (startWithNewSlide ? 0 : 1), slides.Count - slidesBefore);
            Assert.Equal(ids, added.SelectMany(l => l).Select(s => PowerPointSmartPasteManager.GetSmartPasteItemFromShape(s).PbiElement.Id));
            Assert.All(added.SelectMany(l => l), s => Assert.True(Watermarked(s)));
        }

        [Theory]
        [InlineData(OfficeApplications.Word)]
        [InlineData(OfficeApplications.Outlook)]
        public void InsertPutsTheCheckedItemsIntoTheDocumentWithTheirData(OfficeApplications host)
        {
            Open(host);
            // In Outlook the items go into the Word application of its editor, so both hosts are
            // read through Word's smart-paste items.
            var word = host == OfficeApplications.Word ? (Word.Application)Hosts[host] : OutlookSmartPasteManager.GetEditorWordApplication();
            var before = WordSmartPasteManager.GetAllSmartPasteItems(word).Count;

            var ids = Insert();

            // Items already in the document are skipped by count, so the new ones are expected
            // after them, in insert order.
            var items = WordSmartPasteManager.GetAllSmartPasteItems(word).Skip(before).ToList();
            Assert.Equal(ids, items.Select(i => i.PbiElement.Id));
            Assert.All(items, i => Assert.True(Watermarked(i.ShapeObject)));
        }
    }
}
