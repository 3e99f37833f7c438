/*
 * Drives the ribbon's refresh, unlink, properties, edit-filters and filter-settings callbacks on
 * PowerPoint, Word and Outlook documents once the add-in has started. Each test starts the add-in
 * with a fresh application through Start, inserts blank white pictures through Insert, then runs a
 * callback through Call. Call's timer hands each modal box to an optional drive function and
 * closes and records any other box except the progress window. A refreshed picture is expected to
 * be a new shape object that keeps the old one's place, size and settings, shows dark pixels of
 * the rendered page, and holds updated last-render data. The constructor and Dispose isolate
 * XDG_CONFIG_HOME and clear the managers' cached applications.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Addins;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.FilterSettings;
using DormeRia.PowerBI.Models;
using CefGlue.Offscreen;
using Microsoft.Office.Core;
using Newtonsoft.Json.Linq;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tests
{
    /// <summary>
    /// J9-J11 through the ribbon once the add-in has started in the host: inserted pictures are rendered again over the
    /// Chromium stand-in and replaced in place, unlinked, or given new ids and filters. The boxes the ribbon opens are
    /// driven by a timer on the test's thread; any other box is closed and noted.
    /// </summary>
    [Collection("AddIn")]
    public sealed class SmartPasteRefreshTests : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string saved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly string home = Path.Combine(Path.GetTempPath(), "refresh-" + Guid.NewGuid().ToString("N"));
        readonly ThisAddIn addIn = new ThisAddIn();
        /// <summary>
        /// Titles of unexpected boxes; Call asserts that the list is empty after every callback, so
        /// the first stray box fails that call.
        /// </summary>
        readonly List<string> boxes = new List<string>();
        Ribbon ribbon;

        public SmartPasteRefreshTests()
        {
            // Mono keeps ApplicationData, the add-in's data folder, under XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            // Cleared before the test starts too, so an application cached by an earlier test
            // class is not reused.
            ForgetApplications();
        }

        public void Dispose()
        {
            addIn.Stop();
            ForgetApplications();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
            Directory.Delete(home, true);
        }

        /// <summary>The smart-paste managers keep the first application they meet, as in a host that has one; each test brings its own.</summary>
        static void ForgetApplications()
        {
            // Each manager's private static _officeApplication field is set to null through
            // reflection.
            foreach (var manager in new[] { typeof(PowerPointSmartPasteManager), typeof(WordSmartPasteManager), typeof(OutlookSmartPasteManager) })
                manager.GetField("_officeApplication", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// The host application is created through its parameterless constructor and passed to the
        /// add-in, whose Start returns the ribbon.
        /// </summary>
        T Start<T>() where T : new()
        {
            var application = new T();
            ribbon = (Ribbon)addIn.Start(application);
            // The first PowerPoint test expects this red as the inserted picture's border colour.
            GlobalContext.Preferences.DefaultShapeBorderColor = Color.Red;
            // Cropped to the stand-in page's title, a picture would change its proportions with each new size.
            GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReport = false;
            GlobalContext.Preferences.PBIRenderSettings.AutoCropSettings.AutoCropReportVisual = false;
            return application;
        }

        /// <summary>A report page as the tree hands it to insert, after a render of 400 x 300 pixels; 3 s of quiet ends its next render.</summary>
        static PbiReport Page(string id, string pageFilter = null)
        {
            // Every report shares workspace g1 and page ReportSection1; only the id differs.
            var report = new PbiReport { Id = id, Title = "Sales " + id, EmbedUrl = $"https://app.powerbi.com/reportEmbed?reportId={id}&groupId=g1", WebUrl = "https://app.powerbi.com/groups/g1/reports/" + id };
            report.Page = new PbiReport.ReportPage { Name = "ReportSection1", DisplayName = "Overview", ParentReport = report, SavedFilters = new PbiReport.ReportFilters { PageFilter = pageFilter } };
            return Rendered(report);
        }

        /// <summary>
        /// The visual's filter is "[]", which the edit-filters test expects its editor to show.
        /// </summary>
        static PbiReportVisual Visual(string id) => Rendered(new PbiReportVisual
        {
            Id = id, Title = "Revenue", VisualName = "visual7", EmbedUrl = $"https://app.powerbi.com/reportEmbed?reportId={id}&groupId=g1",
            Page = new PbiReport.ReportPage { Name = "ReportSection1" }, SavedFilters = new PbiReport.ReportFilters { VisualFilter = "[]" }
        });

        static T Rendered<T>(T element) where T : PbiRenderableElementBase
        {
            element.RenderSettings = new FrameRenderSettings { DelayBeforeRenderEnabled = true, DelayBeforeRender = 3 };
            // Matches the 400 x 300 blank bitmap that Insert puts in the document.
            element.LastRenderedSize = new Size(400, 300);
            element.LastRenderScale = 1;
            element.LastRenderStatus = PBIRenderItemResultStatus.Successfully;
            return element;
        }

        /// <summary>Inserts the element as the add form does once the engine has given it a (blank) picture.</summary>
        static void Insert(IPbiRenderableElement element)
        {
            var picture = Path.GetTempFileName();
            using (var bitmap = new Bitmap(400, 300))
            {
                // Cleared to white so that ShowsRenderedPage finds no dark pixel until the picture
                // is rendered again.
                Graphics.FromImage(bitmap).Clear(Color.White);
                bitmap.Save(picture);
            }

            var item = SmartPasteItem.FromPBIRenderItem(new PBIRenderItem { Name = element.Title, PbiElement = element, TemporaryImageFilePath = picture });
            // PowerPoint's insert is public; Word's and Outlook's are non-public overloads taking
            // the item, an object and a flag, reached by reflection with null for the object.
            if (GlobalContext.TargetApplication == OfficeApplications.Powerpoint)
                PowerPointSmartPasteManager.InsertSmartPasteItemShape(item, true);
            else
                (GlobalContext.TargetApplication == OfficeApplications.Word ? typeof(WordSmartPasteManager) : typeof(OutlookSmartPasteManager))
                    .GetMethod("InsertSmartPasteItemShape", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(SmartPasteItem), typeof(object), typeof(bool) }, null)
                    .Invoke(null, new object[] { item, null, true });
            File.Delete(picture);
        }

        /// <summary>
        /// Calls the ribbon back; meanwhile a timer hands each box to drive, which returns whether it took it; any other
        /// box but the progress window is closed and its title noted.
        /// </summary>
        void Call(Action<IRibbonControl> callback, Func<Form, bool> drive = null)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Only modal forms; ToList takes a copy because closing a form changes
                    // OpenForms.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // With no drive function the result is null, not true, so every modal box
                        // except the progress window is closed and noted.
                        if (drive?.Invoke(box) != true && !(box is AsyncWorkForm))
                        {
                            boxes.Add(box.Text);
                            box.Close();
                        }
                    }
                };
                timer.Start();
                // The ribbon callbacks receive a null control here.
                callback(null);
            }

            Assert.Empty(boxes);
        }

        /// <summary>
        /// The page that the browser painting the progress window's preview has loaded (the engine loads it as a data
        /// URI), found through the preview's surface and the engine's paint handler.
        /// </summary>
        static string PageBeingRendered(AsyncWorkForm progress)
        {
            // A progress window with no surface yet gives null.
            var surface = (BitmapSurface)typeof(AsyncWorkForm).GetField("_surface", Private).GetValue(progress);
            var paint = surface == null ? null : (Delegate)typeof(BitmapSurface).GetField("OnSurfacePaint", Private).GetValue(surface);
            // The paint handler's target holds the browser, found by searching the target's fields
            // and theirs down to three levels.
            var browser = Captured(paint?.Target, 3).OfType<CefWebBrowserOffscreen>().FirstOrDefault();
            var url = browser?.Browser?.GetMainFrame().Url;
            // For a data URI the text after the first comma is base64-decoded as UTF-8; any other
            // address gives null.
            return url?.StartsWith("data:") == true ? Encoding.UTF8.GetString(Convert.FromBase64String(url.Substring(url.IndexOf(',') + 1))) : null;
        }

        /// <summary>
        /// Each field value is listed, then the values inside it, to the given depth; a null value
        /// or depth zero ends the search.
        /// </summary>
        static IEnumerable<object> Captured(object closure, int depth) => closure == null || depth == 0 ? new object[0]
            : closure.GetType().GetFields().Select(f => f.GetValue(closure)).SelectMany(v => new[] { v }.Concat(Captured(v, depth - 1)));

        /// <summary>
        /// Looks in the form's own type, then in its direct base type only; a name found in neither
        /// throws.
        /// </summary>
        static T Field<T>(Form form, string name) => (T)(form.GetType().GetField(name, Private) ?? form.GetType().BaseType.GetField(name, Private)).GetValue(form);

        /// <summary>
        /// Shapes of the first slide, in the order the slide holds them, which is the insertion
        /// order here.
        /// </summary>
        static List<PowerPoint.Shape> Shapes(PowerPoint.Application powerpoint) =>
            powerpoint.ActivePresentation.Slides.Cast<PowerPoint.Slide>().First().Shapes.Cast<PowerPoint.Shape>().ToList();

        static SmartPasteItem Item(PowerPoint.Shape shape) => PowerPointSmartPasteManager.GetSmartPasteItemFromShape(shape);

        /// <summary>True when the picture shows the stand-in browser's page (its title or address in black), not the blank one inserted.</summary>
        static bool ShowsRenderedPage(PowerPoint.Shape shape)
        {
            var file = Path.GetTempFileName();
            // Exporting to a file gives the picture as PowerPoint would show it.
            shape.Export(file, PowerPoint.PpShapeFormat.ppShapeFormatBMP);
            // The bytes are read into memory first, so the file can be deleted while the bitmap is
            // still in use.
            using (var bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
            {
                File.Delete(file);
                // White has brightness 1, so the blank inserted picture never counts as rendered.
                return Enumerable.Range(0, bitmap.Width).Any(x => Enumerable.Range(0, bitmap.Height).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.3));
            }
        }

        [Fact]
        public void PowerPointRefreshReplacesSelectedThenAllPicturesInPlaceKeepingTheirChanges()
        {
            var powerpoint = Start<PowerPoint.Application>();
            Insert(Page("r1"));
            Insert(Visual("r2"));
            var (changed, other) = (Shapes(powerpoint)[0], Shapes(powerpoint)[1]);
            // The OLE colour of the red set in Start must be the border of each inserted picture.
            Assert.Equal(ColorTranslator.ToOle(Color.Red), other.Line.ForeColor.RGB);
            changed.Left = 40;
            changed.Top = 60;
            changed.Width = 150;
            changed.PictureFormat.CropLeft = 10;
            changed.Rotation = 15;
            changed.Flip(MsoFlipCmd.msoFlipHorizontal);
            changed.AnimationSettings.AdvanceTime = 2;
            changed.AlternativeText = "Q3";
            // Selection decides which picture OnRefreshSelected renders again.
            changed.Select();

            Call(ribbon.OnRefreshSelected);

            var refreshed = Shapes(powerpoint)[0];
            // Worked example: width 150 at the 400 x 300 proportions gives height 150 x 300 / 400
            // = 112.5; position, crop, rotation, flip, animation timing and alternative text carry
            // over.
            Assert.Equal(new object[] { 40f, 60f, 150f, 112.5f, 10f, 15f, MsoTriState.msoTrue, 2f, "Q3" }, new object[] { refreshed.Left, refreshed.Top, refreshed.Width,
                refreshed.Height, refreshed.PictureFormat.CropLeft, refreshed.Rotation, refreshed.HorizontalFlip, refreshed.AnimationSettings.AdvanceTime, refreshed.AlternativeText });
            Assert.NotSame(changed, refreshed);
            Assert.Same(other, Shapes(powerpoint)[1]);
            Assert.True(ShowsRenderedPage(refreshed));
            // Rendered at the picture's size in pixels, and saved with it.
            Assert.Equal(new Size(200, 150), Item(refreshed).PbiElement.LastRenderedSize);
            Assert.Equal("r1", Item(refreshed).PbiElement.Id);

            Call(ribbon.OnRefreshAll);

            var all = Shapes(powerpoint);
            Assert.Equal(2, all.Count);
            // Both pictures are new shape objects after the full refresh.
            Assert.DoesNotContain(refreshed, all);
            Assert.DoesNotContain(other, all);
            Assert.Equal(new[] { 40f, 60f, 150f }, new[] { all[0].Left, all[0].Top, all[0].Width });
            Assert.Equal(new[] { other.Left, other.Top, other.Width }, new[] { all[1].Left, all[1].Top, all[1].Width });
            // The document's order of items is kept: r1 first, then r2.
            Assert.Equal(new[] { "r1", "r2" }, all.Select(s => Item(s).PbiElement.Id));
            Assert.All(all, s => Assert.True(ShowsRenderedPage(s)));
        }

        [Fact]
        public void PowerPointRefreshFailedRendersOnlyThePicturesWhoseLastRenderFailed()
        {
            var powerpoint = Start<PowerPoint.Application>();
            Insert(Page("r1"));
            var failed = Page("r2");
            // Marked failed before insertion, so OnRefreshFailed selects this picture only.
            failed.LastRenderStatus = PBIRenderItemResultStatus.Failed;
            Insert(failed);
            var (fine, broken) = (Shapes(powerpoint)[0], Shapes(powerpoint)[1]);

            Call(ribbon.OnRefreshFailed);

            Assert.Same(fine, Shapes(powerpoint)[0]);
            Assert.NotSame(broken, Shapes(powerpoint)[1]);
            // After the new render the saved status is Successfully.
            Assert.Equal(PBIRenderItemResultStatus.Successfully, Item(Shapes(powerpoint)[1]).PbiElement.LastRenderStatus);
        }

        [Fact]
        public void PowerPointPicturesCascadeDownAColumnOfSixThenStartTheNext()
        {
            var powerpoint = Start<PowerPoint.Application>();
            for (var i = 0; i < 7; i++)
                Insert(Page("r" + i));

            // The sixth picture (index 5) is at 125, 125, and the seventh begins again at left 0,
            // top 25.
            Assert.Equal(new[] { 125f, 125f, 0f, 25f }, new[] { Shapes(powerpoint)[5].Left, Shapes(powerpoint)[5].Top, Shapes(powerpoint)[6].Left, Shapes(powerpoint)[6].Top });
        }

        [Fact]
        public void UnlinkedPicturesStayButRefreshNoLongerFindsThem()
        {
            var powerpoint = Start<PowerPoint.Application>();
            Insert(Page("r1"));
            Insert(Page("r2"));
            var (unlinked, linked) = (Shapes(powerpoint)[0], Shapes(powerpoint)[1]);
            unlinked.Select();

            Call(ribbon.OnUnlink);
            // After unlinking, the picture is no longer recognised as smart-paste, though the
            // shape stays.
            Assert.False(PowerPointSmartPasteManager.IsShapeSmartPaste(unlinked));

            Call(ribbon.OnRefreshAll);

            // Refresh skips the unlinked picture, leaving the same shape object, and replaces only
            // the linked one.
            Assert.Same(unlinked, Shapes(powerpoint)[0]);
            Assert.NotSame(linked, Shapes(powerpoint)[1]);
            Assert.Equal(2, Shapes(powerpoint).Count);
        }

        [Fact]
        public void WordRefreshAllReplacesInlineAndFloatingPicturesKeepingTheirPlaceAndSize()
        {
            var word = Start<Word.Application>();
            Insert(Page("r1"));
            // r2's item is too long for its hyperlink, which keeps only the marker: the alternative text holds it.
            Insert(Page("r2", string.Concat(Enumerable.Range(0, 100).Select(i => Guid.NewGuid().ToString("N")))));
            var document = word.ActiveDocument;
            document.InlineShapes[1].Width = 150;
            // The second picture is made floating; the first stays inline with its new width.
            var floating = document.InlineShapes[2].ConvertToShape();
            floating.Left = 100;
            floating.Top = 50;
            floating.Width = 240;

            Call(ribbon.OnRefreshAll);

            var inline = document.InlineShapes.Cast<Word.InlineShape>().Single();
            var shape = document.Shapes.Cast<Word.Shape>().Single();
            Assert.NotSame(floating, shape);
            // Worked example: widths 150 and 240 at 4:3 give heights 112.5 and 180; the floating
            // picture keeps its left 100 and top 50.
            Assert.Equal(new[] { 150f, 112.5f, 100f, 50f, 240f, 180f }, new[] { inline.Width, inline.Height, shape.Left, shape.Top, shape.Width, shape.Height });
            var items = WordSmartPasteManager.GetAllSmartPasteItems(word);
            // Both items read back in document order, including r2, whose item is kept in the
            // alternative text.
            Assert.Equal(new[] { "r1", "r2" }, items.Select(i => i.PbiElement.Id));
            Assert.All(items, i => Assert.Equal(PBIRenderItemResultStatus.Successfully, i.PbiElement.LastRenderStatus));
            Assert.All(items, i => Assert.Equal(1f, i.PbiElement.LastRenderScale));
        }

        [Fact]
        public void OutlookRefreshAllReplacesAFloatingPictureInTheMail()
        {
            var outlook = Start<Outlook.Application>();
            Insert(Page("r1"));
            // An Outlook mail's body is edited through the inspector's Word document.
            Word.Document mail = outlook.ActiveInspector().WordEditor;
            var floating = mail.InlineShapes[1].ConvertToShape();
            floating.Left = 100;

            Call(ribbon.OnRefreshAll);

            var shape = mail.Shapes.Cast<Word.Shape>().Single();
            Assert.NotSame(floating, shape);
            Assert.Equal(100f, shape.Left);
            // No inline shape is left, so the refreshed picture stayed floating instead of being
            // inserted inline.
            Assert.Empty(mail.InlineShapes);
        }

        [Fact]
        public void PropertiesGiveTheSelectedPictureANewReportAndRefreshIt()
        {
            var word = Start<Word.Application>();
            Insert(Page("r1"));
            Insert(Page("r2"));
            var selected = word.ActiveDocument.InlineShapes[2];
            selected.Select();

            // Until the properties form is visible the drive function only claims it, so the timer
            // does not close it; once visible it sets the new report id and presses OK.
            Call(ribbon.OnProperties, box =>
            {
                if (box is PropertySettingsForm && box.Visible)
                {
                    Field<TextBox>(box, "txtCurrentReportID").Text = "r9";
                    Field<Button>(box, "btOk").PerformClick();
                }
                return box is PropertySettingsForm;
            });

            var item = WordSmartPasteManager.GetAllSmartPasteItems(word)[1];
            Assert.Equal("r9", item.PbiElement.Id);
            // The report id in the embed URL is rewritten while the workspace stays g1.
            Assert.Equal("https://app.powerbi.com/reportEmbed?reportId=r9&groupId=g1", item.PbiElement.EmbedUrl);
            // The picture was rendered again as a new shape.
            Assert.NotSame(selected, item.ShapeObject);
            Assert.Equal("r1", WordSmartPasteManager.GetAllSmartPasteItems(word)[0].PbiElement.Id);
        }

        [Fact]
        public void EditFiltersOpensThePageOrVisualEditorAndSavesItsFiltersOnTheRefreshedPicture()
        {
            var powerpoint = Start<PowerPoint.Application>();
            Insert(Page("r1", "[{\"page\":1}]"));
            Insert(Visual("r2"));
            // With a document filter setting the render merges it into each level, the emptied ones included.
            FilterSettingsStorage.SaveFilterSettings(new Dictionary<string, PBIFilterSettingsModel> { ["s"] = new PBIFilterSettingsModel { Table = "Store", Column = "Region", PBIFilterType = PBIFilterType.Table, PBIFilterValuesInterpretation = "\"East\"" } });
            var shown = new List<string>();
            // For an Edit form, records the text shown with spaces and line breaks removed, writes
            // the new filters and saves; any Edit form is claimed, whether visible yet or not.
            Func<Form, bool> edit(string box, string filters) => form =>
            {
                if (form.Visible && form.GetType().Name.StartsWith("Edit"))
                {
                    var text = Field<TextBox>(form, box);
                    shown.Add(text.Text.Replace(" ", "").Replace("\n", ""));
                    text.Text = filters;
                    Field<Button>(form, "stnSave").PerformClick();
                }
                return form.GetType().Name.StartsWith("Edit");
            };

            Shapes(powerpoint)[0].Select();
            Call(ribbon.OnEditFilters, edit("txtPageFilters", "[{\"page\":2}]"));
            Shapes(powerpoint)[1].Select();
            Call(ribbon.OnEditFilters, edit("txtReportVisualFilters", "[{\"visual\":3}]"));

            // The page editor showed the page's filter and the visual editor the visual's "[]",
            // each on its own text box.
            Assert.Equal(new[] { "[{\"page\":1}]", "[]" }, shown);
            Assert.Equal("[{\"page\":2}]", ((PbiReport)Item(Shapes(powerpoint)[0]).PbiElement).Page.SavedFilters.PageFilter);
            Assert.Equal("[{\"visual\":3}]", ((PbiReportVisual)Item(Shapes(powerpoint)[1]).PbiElement).SavedFilters.VisualFilter);
            // Both pictures were rendered again after their filters were saved.
            Assert.All(Shapes(powerpoint), s => Assert.True(ShowsRenderedPage(s)));
        }

        [Fact]
        public void EachDocumentFilterSettingFillsAFilterOfItsOwnAndSavingReplacesTheStoredOnes()
        {
            Start<PowerPoint.Application>();
            var settings = new Dictionary<string, PBIFilterSettingsModel>
            {
                ["a"] = new PBIFilterSettingsModel { Table = "Store", Column = "Region", Value = "\"East\"", Enabled = true },
                ["b"] = new PBIFilterSettingsModel { Table = "Sales", Column = "Year", Value = "2024", Enabled = true }
            };

            // With no existing filters, each enabled setting becomes its own filter.
            var merged = JArray.Parse(DormeRia.PowerBI.Addins.Helpers.FilePropertiesHelper.MergeFilters(null, settings));

            // Each filter reads as table.column, operator and its single value; the quoted "East"
            // comes back as East.
            Assert.Equal(new[] { "Store.Region In East", "Sales.Year In 2024" }, merged.Select(f => $"{f["target"]["table"]}.{f["target"]["column"]} {f["operator"]} {f["values"].Single()}"));

            // A setting stored as JSON null merges nothing and stops no other.
            settings["n"] = null;
            // An existing filter on Store.Region; the test expects exactly one filter, holding
            // East.
            merged = JArray.Parse(DormeRia.PowerBI.Addins.Helpers.FilePropertiesHelper.MergeFilters("[{\"target\":{\"table\":\"Store\",\"column\":\"Region\"}}]", settings));
            Assert.Equal("East", merged.Single()["values"].Single());

            // Saved again without "b", the document keeps "a" alone.
            settings.Remove("n");
            // Saved first with a and b, then with a alone.
            FilterSettingsStorage.SaveFilterSettings(settings);
            settings.Remove("b");
            FilterSettingsStorage.SaveFilterSettings(settings);
            // Only a is read back, so saving replaces the stored settings instead of adding to
            // them.
            Assert.Equal(new[] { "a" }, FilterSettingsStorage.ReadFilterSettings().Keys);
        }

        [Fact]
        public void FilterSettingsOfTheDocumentAndOfAPictureAreInTheNextRendersPage()
        {
            var powerpoint = Start<PowerPoint.Application>();
            Insert(Page("r1"));
            var pages = new List<string>();
            // Stays true only if, on every filter settings box, the OK button fits inside its
            // parent's width.
            var okShown = true;
            Func<Form, bool> settings(Action<DataGridView> fill) => form =>
            {
                // Each tick while the progress window is open records the page being rendered, or
                // null when none can be read.
                if (form is AsyncWorkForm progress)
                    pages.Add(PageBeingRendered(progress));
                // A filter settings form is claimed before it is visible and filled only once it
                // is; other forms are not claimed.
                if (!(form is FilterSettingsBaseForm) || !form.Visible)
                    return form is FilterSettingsBaseForm;
                fill(Field<DataGridView>(form, "gridFilters"));
                var ok = Field<Button>(form, "btOk");
                okShown &= ok.Right <= ok.Parent.ClientSize.Width;
                ok.PerformClick();
                return true;
            };

            // With no picture selected the settings are the document's.
            powerpoint.ActivePresentation.Slides.Cast<PowerPoint.Slide>().First().Select();
            Call(ribbon.OnFilterSettings, settings(grid =>
            {
                // Row cells: table, column, value as JSON, and enabled.
                grid.Rows.Add("RefreshStore", "Region", "\"East\"", true);
            }));
            // The document's settings are stored in a custom document property holding the value.
            Assert.Contains(((DocumentProperties)powerpoint.ActivePresentation.CustomDocumentProperties).Cast<DocumentProperty>(), p => ((string)p.Value).Contains("East"));
            // The drive function adds no rows here; it only records the pages rendered during the
            // refresh.
            Call(ribbon.OnRefreshAll, settings(grid => { }));
            // The last page recorded that names the table comes from this refresh.
            var page = pages.Last(p => p?.Contains("RefreshStore") == true);
            Assert.Contains("Region", page);
            Assert.Contains("East", page);

            // A picture's own settings start from the document's and replace them for that picture.
            Shapes(powerpoint)[0].Select();
            // Changes only the value of the picture's copy of the document's row.
            Call(ribbon.OnFilterSettings, settings(grid => grid.Rows[0].Cells[2].Value = "\"West\""));
            page = pages.Last(p => p?.Contains("RefreshStore") == true);
            Assert.Contains("West", page);
            Assert.DoesNotContain("East", page);
            // The picture's own setting is saved on its report page, separately from the
            // document's.
            Assert.Equal("\"West\"", ((PbiReport)Item(Shapes(powerpoint)[0]).PbiElement).Page.FilterSettings.Values.First().Value);
            Assert.True(okShown);
        }
    }
}
