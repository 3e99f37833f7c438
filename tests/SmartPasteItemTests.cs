/*
 * Checks that a SmartPasteItem saved on a PowerPoint picture reads back complete for each kind of
 * element: ids, URLs, page, filters, bookmark, slicers and last-render data. It also checks that
 * ReplaceReportProperties moves a visual to another workspace, report and page. SaveAndReadBack is
 * the round trip every element goes through and the checks shared by all kinds; Rendered sets the
 * last-render values that those checks expect. The second test works only on objects and needs no
 * application.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Addins;
using DormeRia.PowerBI.Models;
using Microsoft.Office.Core;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Tests
{
    /// <summary>J7/J9/J11, the add-in's half: the item kept on an inserted picture, and the ids an item points at.</summary>
    public class SmartPasteItemTests
    {
        /// <summary>Saves the item on a picture of the PowerPoint stand-in and reads it back, as insert and refresh do.</summary>
        private static SmartPasteItem SaveAndReadBack(IPbiRenderableElement element)
        {
            // GetTempFileName creates an empty file, and the bitmap is saved over it.
            var picture = Path.GetTempFileName();
            using (var bitmap = new Bitmap(40, 30))
                bitmap.Save(picture);
            // A new application; its active presentation's first slide receives the picture.
            var slide = new PowerPoint.Application().ActivePresentation.Slides.Cast<PowerPoint.Slide>().First();
            var shape = slide.Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 0, 0);
            // Deleted right after AddPicture; the item below still names the path, but the
            // read-back item must not.
            File.Delete(picture);

            // IncludeLinksToPowerBI false is expected to come back as DoNotIncludeHyperlinkToPbi
            // true.
            var item = SmartPasteItem.FromPBIRenderItem(new PBIRenderItem { Name = element.Title, PbiElement = element, TemporaryImageFilePath = picture, IncludeLinksToPowerBI = false });
            // Set before saving; the read-back value is false, so the flag is not saved with the
            // item.
            item.IsShapeSelected = true;
            PowerPointSmartPasteManager.SaveSmartPasteItemOnShape(item, shape);

            var read = PowerPointSmartPasteManager.GetSmartPasteItemFromShape(shape);
            Assert.Same(shape, read.ShapeObject);
            Assert.Equal(SmartPasteShapeType.PowerPointShape, read.ShapeType);
            Assert.Equal(element.Title, read.Name);
            Assert.True(read.DoNotIncludeHyperlinkToPbi);
            Assert.False(read.IsShapeSelected);
            Assert.Null(read.TemporaryImageFilePath);
            Assert.Equal(element.GetType(), read.PbiElement.GetType());
            // The four identifying values are compared as one array, so a failure shows all of
            // them.
            Assert.Equal(new[] { element.Id, element.EmbedUrl, element.WebUrl, element.GetTitle() },
                new[] { read.PbiElement.Id, read.PbiElement.EmbedUrl, read.PbiElement.WebUrl, read.PbiElement.GetTitle() });
            Assert.Equal(PBIRenderItemResultStatus.SuccessfullyPartially, read.PbiElement.LastRenderStatus);
            Assert.Equal(1.25f, read.PbiElement.LastRenderScale);
            Assert.Equal(new Size(800, 600), read.PbiElement.LastRenderedSize);
            return read;
        }

        /// <summary>
        /// Last-render values that differ from any defaults, so the read-back checks cannot pass by
        /// chance.
        /// </summary>
        private static T Rendered<T>(T element) where T : PbiRenderableElementBase
        {
            element.LastRenderStatus = PBIRenderItemResultStatus.SuccessfullyPartially;
            element.LastRenderScale = 1.25f;
            element.LastRenderedSize = new Size(800, 600);
            return element;
        }

        [Fact]
        public void EachInsertedElementTypeComesBackFromItsPictureReadyToRenderAgain()
        {
            // Absolute width and delay settings, shared by the page and the visual and checked on
            // both after reading back.
            var settings = new FrameRenderSettings { AbsoluteWidthEnabled = true, AbsoluteWidth = 640, DelayBeforeRenderEnabled = true, DelayBeforeRender = 7 };
            var sales = new PbiReport { Id = "r1", Name = "Sales", Title = "Sales", EmbedUrl = "https://app.powerbi.com/reportEmbed?reportId=r1&groupId=g1", WebUrl = "https://app.powerbi.com/groups/g1/reports/r1" };
            var page = new PbiReport.ReportPage
            {
                Name = "ReportSection2", DisplayName = "Overview", ParentReport = sales,
                SavedFilters = new PbiReport.ReportFilters { PageFilter = "[{\"page\":1}]" },
                FilterSettings = new Dictionary<string, PBIFilterSettingsModel> { ["Region"] = new PBIFilterSettingsModel() }
            };

            // A copy of the report takes the page, settings, bookmark and slicers, so sales keeps
            // no page.
            var pageItem = (PbiReport)sales.Clone();
            pageItem.Page = page;
            pageItem.RenderSettings = settings;
            pageItem.SavedBookmark = new PbiReport.ReportBookmarks { ReportBookmark = "bm" };
            pageItem.SavedSlicers = new List<PbiReport.ReportSlicer> { new PbiReport.ReportSlicer("slicer1", "{\"state\":1}") };
            var report = (PbiReport)SaveAndReadBack(Rendered(pageItem)).PbiElement;
            Assert.Equal("ReportSection2", report.Page.Name);
            // ParentReport must point at the read-back report itself, not at an equal copy or at
            // the original.
            Assert.Same(report, report.Page.ParentReport);
            Assert.Equal(640, report.Page.RenderSettings.AbsoluteWidth);
            Assert.Equal("[{\"page\":1}]", report.Page.SavedFilters.PageFilter);
            Assert.Equal("Region", report.Page.FilterSettings.Keys.Single());
            Assert.Equal("bm", report.SavedBookmark.ReportBookmark);
            Assert.Equal("{\"state\":1}", report.SavedSlicers.Single().SlicerState);

            // The visual shares the page object and the settings object with the page item.
            var visualItem = new PbiReportVisual
            {
                Title = "Revenue", VisualName = "visual7", Id = sales.Id, EmbedUrl = sales.EmbedUrl, Page = page, RenderSettings = settings,
                SavedFilters = new PbiReport.ReportFilters { VisualFilter = "[{\"visual\":7}]" }
            };
            var visual = (PbiReportVisual)SaveAndReadBack(Rendered(visualItem)).PbiElement;
            // Worked example: the title joins the page's parent report title "Sales" and the
            // visual name "visual7"; the visual's own Title "Revenue" does not appear.
            Assert.Equal("Sales > visual7", visual.GetTitle());
            Assert.Equal(new[] { "visual7", "ReportSection2", "[{\"visual\":7}]" }, new[] { visual.VisualName, visual.Page.Name, visual.SavedFilters.VisualFilter });
            Assert.True(visual.RenderSettings.DelayBeforeRenderEnabled);

            var tile = (PbiDashboardTile)SaveAndReadBack(Rendered(new PbiDashboardTile
            {
                Id = "t1", Title = "Revenue", Subtitle = "this year", EmbedUrl = "https://app.powerbi.com/embed?dashboardId=d1&tileId=t1",
                WebUrl = "https://app.powerbi.com/groups/me/dashboards/d1", ColSpan = 2, RowSpan = 1
            })).PbiElement;
            // ColSpan 2 survives the round trip of a dashboard tile.
            Assert.Equal(2, tile.ColSpan);

            // A dashboard gets only the shared checks made in SaveAndReadBack.
            SaveAndReadBack(Rendered(new PbiDashboard { Id = "d1", Title = "Sales Dashboard", DisplayName = "Sales Dashboard", EmbedUrl = "https://app.powerbi.com/dashboardEmbed?dashboardId=d1", WebUrl = "https://app.powerbi.com/groups/me/dashboards/d1" }));

            // An item saved without an element reads back without one.
            Assert.Null(Newtonsoft.Json.JsonConvert.DeserializeObject<SmartPasteItem>(Newtonsoft.Json.JsonConvert.SerializeObject(new SmartPasteItem { Name = "empty" })).PbiElement);
        }

        [Fact]
        public void PropertiesPointAVisualAtAnotherWorkspaceReportAndPage()
        {
            var page = new PbiReport.ReportPage { Name = "ReportSection1" };
            // The embed URL gives the report id in capitals while Id is lower case; the expected
            // URL shows the capital form is replaced too.
            var visual = new PbiReportVisual
            {
                Id = "2f0a-r1", VisualName = "visual7", Page = page,
                EmbedUrl = "https://app.powerbi.com/reportEmbed?reportId=2F0A-R1&groupId=9c1-g1",
                WebUrl = "https://app.powerbi.com/groups/9c1-g1/reports/2f0a-r1"
            };
            // The workspace id is taken from the embed URL's groupId value.
            var oldWorkspace = PropertySettingsForm.ExtractWorkspaceIdFromURL(visual.EmbedUrl);
            Assert.Equal("9c1-g1", oldWorkspace);

            // The form passes each box's old and current text; the dashboard box is empty for a visual.
            RenderItemsHelper.ReplaceReportProperties(visual, oldWorkspace, "77-g2", null, "", "2f0a-r1", "5b-r2", "ReportSection1", "ReportSection9");

            Assert.Equal("5b-r2", visual.Id);
            Assert.Equal("https://app.powerbi.com/reportEmbed?reportId=5b-r2&groupId=77-g2", visual.EmbedUrl);
            Assert.Equal("https://app.powerbi.com/groups/77-g2/reports/5b-r2", visual.WebUrl);
            Assert.Equal("ReportSection9", page.Name);

            // Unchanged boxes leave the element as it is; an id is only replaced where it stands whole.
            RenderItemsHelper.ReplaceReportProperties(visual, "77-g2", "77-g2", null, "", "5b", "x", "ReportSection1", "ReportSection1");
            Assert.Equal("https://app.powerbi.com/groups/77-g2/reports/5b-r2", visual.WebUrl);
            Assert.Equal("ReportSection9", page.Name);
        }
    }
}
