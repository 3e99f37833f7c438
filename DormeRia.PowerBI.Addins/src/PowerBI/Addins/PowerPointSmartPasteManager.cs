/*
 * Inserts Power BI smart paste items into PowerPoint as pictures, saves each item as JSON in a
 * shape tag, finds them again among the selected shapes or across slides, and refreshes them by
 * swapping in a new picture. Insertion ends in CreateSmartPasteItemShape, which adds and places
 * the picture, sets its border, alt text and hyperlink, and then writes the tag through
 * SaveSmartPasteItemOnShape. GetSmartPasteItemFromShape reverses this: it parses the tag and
 * attaches the live shape and its pixel size to the item. A refresh creates the new picture on the
 * old shape's slide, copies position, z-order, crop and formatting across with CopyShapeSettings,
 * deletes the old shape and repoints the item. Every method shares the cached OfficeApplication,
 * and each releases the intermediate COM objects it fetches through ComHelper.
 */
using DormeRia.Framework.Common.Utils;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Models;
using Microsoft.Office.Interop.PowerPoint;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins
{
    public class PowerPointSmartPasteManager
    {

        /// <summary>
        /// Both the reader and the writer use this tag key, so a different value would leave
        /// pictures already on slides unrecognized.
        /// </summary>
        public const string SMARTPASTE_TAG_NAME = "DormeRiaPBISmartShapes.Tag";

        /// <summary>
        /// Cached once by OfficeApplication and shared by all static members; once it is non-null
        /// it is never fetched again.
        /// </summary>
        private static Microsoft.Office.Interop.PowerPoint.Application _officeApplication;

        public static Microsoft.Office.Interop.PowerPoint.Application OfficeApplication
        {
            get
            {
                if (_officeApplication != null)
                {
                    return _officeApplication;
                }

                // The `as` cast yields null when the global application is not a PowerPoint
                // Application, which the following Assert checks, so the cache is only filled with
                // a PowerPoint instance.
                _officeApplication = GlobalContext.Application as Microsoft.Office.Interop.PowerPoint.Application;

                Assert.IsNotNull(_officeApplication, "OfficeApplication cannot be null");

                return _officeApplication;
            }
        }

        /// <summary>
        /// Unlinks items one at a time in collection order; an exception on one item stops the
        /// loop, so later items stay linked.
        /// </summary>
        public static void UnLinkSmartPasteItems(SmartPasteItemCollection spItems)
        {
            if (spItems == null)
                throw new ArgumentNullException("spItems");

            foreach (var item in spItems)
            {
                UnlinkSmartPasteItem(item);
            }
        }

        public static void UnlinkSmartPasteItem(SmartPasteItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // ShapeObject is only filled when the item was read from or created on a shape, so
            // items built any other way are rejected here.
            Assert.IsNotNull(item.ShapeObject, "ShapeObject cannot be null");

            item.UnlinkShape(SMARTPASTE_TAG_NAME);
        }

        /// <summary>
        /// Gets the selected smart paste items.
        /// </summary>
        /// <returns></returns>
        internal static SmartPasteItemCollection GetSelectedSmartPasteItems()
        {
            // Returns an empty collection unless the selection type is shapes; selected shapes
            // that carry no smart paste tag are skipped.
            var powerpoint = OfficeApplication;

            var smartPasteItems = new SmartPasteItemCollection();

            var window = powerpoint.ActiveWindow;

            var selection = window.Selection;

            if (selection.Type == PpSelectionType.ppSelectionShapes)
            {
                var shapeRange = selection.ShapeRange;

                foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in shapeRange)
                {
                    var item = GetSmartPasteItemFromShape(shape);

                    if (item != null)
                        smartPasteItems.Add(item);
                }

                // Only the range is released; each matching shape is still referenced from its
                // item's ShapeObject for later unlink or refresh.
                ComHelper.ReleaseComObject(shapeRange); shapeRange = null;
            }

            ComHelper.ReleaseComObject(selection); selection = null;
            ComHelper.ReleaseComObject(window); window = null;

            return smartPasteItems;
        }

        /// <summary>
        /// Counts slides, not items, because the result is the dictionary's key count: three items
        /// on slide 1 and two on slide 4 give 2.
        /// </summary>
        public static int CountOfExistingSmartPasteItemsPerSlide(bool onlyFromSelectedSlides = false, bool onlyFailures = false)
        {
            var items = GetExistingSmartPasteItemsPerSlide(onlyFromSelectedSlides, onlyFailures);

            return items.Count;
        }

        /// <summary>
        /// Groups smart paste items by slide, and a slide becomes a key only when at least one of
        /// its items passes the filters.
        /// </summary>
        internal static Dictionary<Microsoft.Office.Interop.PowerPoint.Slide, SmartPasteItemCollection> GetExistingSmartPasteItemsPerSlide(bool onlyFromSelectedSlides = false, bool onlyFailures = false)
        {
            var powerpoint = OfficeApplication;

            var itemsPerSlide = new Dictionary<Microsoft.Office.Interop.PowerPoint.Slide, SmartPasteItemCollection>();

            Dictionary<int, int> selectedSlideIndexes = null;

            if (onlyFromSelectedSlides)
            {
                // The dictionary serves as a set of selected slide indexes; with no slide selected
                // the method returns at once without touching the presentation.
                selectedSlideIndexes = GetIndexesOfSelectedSlides().ToDictionary(k => k, k => k);

                if (selectedSlideIndexes?.Count == 0)
                    return itemsPerSlide;
            }

            var window = powerpoint.ActiveWindow;

            var presentation = window.Presentation;

            var slides = presentation.Slides;

            foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in slides)
            {
                // Slides are matched by SlideIndex against the indexes read from the selection, so
                // this filter depends on the selection read above.
                if (onlyFromSelectedSlides && !selectedSlideIndexes.ContainsKey(slide.SlideIndex))
                    continue;

                foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes)
                {
                    var item = GetSmartPasteItemFromShape(shape);

                    if (item != null)
                    {
                        // When onlyFailures is false the first test short-circuits and PbiElement
                        // is never read; otherwise only items last rendered as Failed or
                        // Unavailable are kept.
                        if (!onlyFailures || (item.PbiElement.LastRenderStatus == PBIRenderItemResultStatus.Failed) || (item.PbiElement.LastRenderStatus == PBIRenderItemResultStatus.Unavailable))
                        {
                            if (!itemsPerSlide.ContainsKey(slide))
                            {
                                itemsPerSlide.Add(slide, new SmartPasteItemCollection());
                            }

                            itemsPerSlide[slide].Add(item);
                        }
                    }
                }
            }

            // Only the containers are released; the Slide keys and the shapes inside the items
            // stay alive for the caller.
            ComHelper.ReleaseComObject(slides); slides = null;
            ComHelper.ReleaseComObject(presentation); presentation = null;
            ComHelper.ReleaseComObject(window); window = null;

            return itemsPerSlide;
        }

        /// <summary>
        /// Reads the slides of the current selection and returns their indexes, or an empty list
        /// when the selection has no slide range.
        /// </summary>
        public static List<int> GetIndexesOfSelectedSlides()
        {
            List<int> selectedSlideIndexes = new List<int>();

            var window = ((Microsoft.Office.Interop.PowerPoint.Application)GlobalContext.Application).ActiveWindow;

            var selection = window.Selection;

            Microsoft.Office.Interop.PowerPoint.SlideRange slideRange = null;
            // Reading SlideRange raises a COMException when no slide is part of the selection; it
            // is swallowed, and any indexes gathered before it are kept.
            try
            {
                slideRange = selection.SlideRange;

                foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in slideRange)
                {
                    selectedSlideIndexes.Add(slide.SlideIndex);
                }

            }
            catch (System.Runtime.InteropServices.COMException)
            {
                //no selected slides
            }
            finally
            {
                // slideRange stays null when the property read threw, so it is released only if it
                // was obtained.
                if (slideRange != null)
                {
                    ComHelper.ReleaseComObject(slideRange);
                    slideRange = null;
                }
                ComHelper.ReleaseComObject(selection); selection = null;
                ComHelper.ReleaseComObject(window); window = null;
            }

            return selectedSlideIndexes;
        }

        /// <summary>
        /// Saves the smart paste item on shape.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="shape">The shape.</param>
        public static void SaveSmartPasteItemOnShape(SmartPasteItem item, Microsoft.Office.Interop.PowerPoint.Shape shape)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (shape == null)
                throw new ArgumentNullException("shape");

            // The whole item is serialized with Json.NET as a single line and becomes the tag's
            // value; GetSmartPasteItemFromShape reads it back.
            var serializedString = JObject.FromObject(item).ToString(Formatting.None);

            shape.Tags.Add(SMARTPASTE_TAG_NAME, serializedString);

        }

        /// <summary>
        /// Determines whether [is shape smart paste] [the specified shape].
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns></returns>
        public static bool IsShapeSmartPaste(Microsoft.Office.Interop.PowerPoint.Shape shape)
        {
            // Runs the same tag checks as GetSmartPasteItemFromShape without parsing, so a
            // non-empty tag counts here even if its JSON would not parse.
            if (shape == null)
                return false;

            var tags = shape.Tags;

            if (tags == null || tags.Count == 0)
                return false;

            var smartPasteData = tags[SMARTPASTE_TAG_NAME];

            if (string.IsNullOrEmpty(smartPasteData))
                return false;

            return true;
        }

        /// <summary>
        /// Gets the smart paste item from shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns></returns>
        public static SmartPasteItem GetSmartPasteItemFromShape(Microsoft.Office.Interop.PowerPoint.Shape shape)
        {
            if (shape == null)
                return null;

            var tags = shape.Tags;

            if (tags == null || tags.Count == 0)
                return null;

            // A shape that has tags but not this one yields an empty value, which the next check
            // treats as no smart paste data.
            var smartPasteData = tags[SMARTPASTE_TAG_NAME];

            if (string.IsNullOrEmpty(smartPasteData))
                return null;

            // JObject.Parse throws on text that is not a JSON object, so a damaged tag surfaces as
            // an exception instead of a null.
            var item = JObject.Parse(smartPasteData).ToObject<SmartPasteItem>();

            // Size and shape reference are filled after deserializing, so any such values in the
            // stored JSON are replaced by the shape's current width and height in screen pixels.
            item.ShapeWidth = PowerPointSizeConverter.PointsToScreenPixelsX(shape.Width);
            item.ShapeHeight = PowerPointSizeConverter.PointsToScreenPixelsY(shape.Height);
            item.ShapeObject = shape;

            return item;
        }

        /// <summary>
        /// Inserts the smart paste item shape.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="autoCascadeOffset">if set to <c>true</c> [automatic cascade offset].</param>
        /// <returns></returns>
        public static bool InsertSmartPasteItemShape(SmartPasteItem item, bool autoCascadeOffset = false)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // The picture comes from the item's temporary image file, so the image must be
            // rendered before insertion; an empty path throws.
            var path = item.TemporaryImageFilePath;

            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("imagePath");

            var powerpoint = OfficeApplication;

            var window = powerpoint.ActiveWindow;

            var selection = window.Selection;

            Microsoft.Office.Interop.PowerPoint.Shapes shapes;

            // With no slide in the selection, a blank slide is appended at the end, selected, and
            // used as the target.
            var slideRange = GetSelectionSlideRange(selection);

            if (slideRange == null)
            {
                //need to add a new suggest slide
                var newSlideNeeded = InsertBlankSlide();

                newSlideNeeded.Select();

                Assert.IsNotNull(newSlideNeeded, "Cannot insert missing slide.");

                // The Shapes collection is read before the slide reference is released, and later
                // lookups go through it.
                shapes = newSlideNeeded.Shapes;

               ComHelper.ReleaseComObject(newSlideNeeded);
            }
            else
            {
                shapes = slideRange.Shapes;
            }

            if (slideRange != null)
            {
                ComHelper.ReleaseComObject(slideRange);
                slideRange = null;
            }

            // Zero for both values tells CreateSmartPasteItemShape to center the picture on the
            // slide.
            var top = 0;
            var left = 0;

            // Cascade from the number n of smart paste shapes already on the slide: column = n /
            // 6, left = (n % 6) * 25, top = left + (column % 6) * 25. For n = 8: column 1, left
            // 50, top 75. For n = 6: left 0 and top 25, so the picture is not centered. For n = 0
            // it stays centered.
            if (autoCascadeOffset)
            {
                var countShapesSmartPassetInSlide = shapes.Cast<Microsoft.Office.Interop.PowerPoint.Shape>().Where(IsShapeSmartPaste).Count();

                if (countShapesSmartPassetInSlide > 0)
                {
                    var shapePerColumn = 6;

                    var column = countShapesSmartPassetInSlide / shapePerColumn;

                    left = countShapesSmartPassetInSlide % shapePerColumn * 25;

                    top = left + (column % shapePerColumn * 25);
                }
            }

            // The created shape is not returned, and the method returns true whenever it gets this
            // far; failures show up only as exceptions.
            CreateSmartPasteItemShape(item, path, powerpoint, shapes, left, top);

            ComHelper.ReleaseComObject(shapes); shapes = null;
            ComHelper.ReleaseComObject(selection);
            ComHelper.ReleaseComObject(window);

            return true;

        }

        /// <summary>
        /// Returns the selection's slide range, or null when the selection is null or reading
        /// SlideRange throws, which happens when no slide is part of the selection.
        /// </summary>
        private static Microsoft.Office.Interop.PowerPoint.SlideRange GetSelectionSlideRange(Microsoft.Office.Interop.PowerPoint.Selection selection)
        {
            Microsoft.Office.Interop.PowerPoint.SlideRange slideRange = null;
            try
            {
                if (selection != null && selection.SlideRange != null)
                {
                    slideRange = selection.SlideRange;
                }
            }
            catch { }

            return slideRange;
        }

        /// <summary>
        /// Adds the new slide.
        /// </summary>
        /// <param name="makeItActive">if set to <c>true</c> [make it active].</param>
        /// <returns></returns>
        public static Microsoft.Office.Interop.PowerPoint.Slide AddNewSlide(bool makeItActive)
        {
            var powerpoint = OfficeApplication;

            Microsoft.Office.Interop.PowerPoint.CustomLayout customLayout = null;

            var presentation = powerpoint.ActivePresentation;

            var slides = presentation.Slides;

            var slideMaster = presentation.SlideMaster;

            var customLayouts = slideMaster.CustomLayouts;

            var window = powerpoint.ActiveWindow;

            var selection = window.Selection;

            var slideRange = GetSelectionSlideRange(selection);
            if (slideRange != null)
            {
                // The selected slide's layout takes priority, so the new slide matches the slide
                // the user is working on.
                customLayout = slideRange.CustomLayout;
                ComHelper.ReleaseComObject(slideRange); slideRange = null;
            }

            ComHelper.ReleaseComObject(selection);
            ComHelper.ReleaseComObject(window);

            // Fallback for COM collections, which are 1-based: with more than one layout the
            // second-to-last is used (11 layouts give index 10); with only one, index 1 is used.
            if (customLayout == null)
            {
                int cnt = customLayouts.Count;

                if (cnt > 1)
                {
                    customLayout = customLayouts[cnt - 1];
                }
                else
                {
                    customLayout = customLayouts[1];
                }
            }

            var newSlideNeeded = slides.AddSlide(slides.Count + 1, customLayout);

            // Selecting makes the new slide the target of later selection-based calls such as
            // InsertSmartPasteItemShape.
            if (makeItActive)
            {
                newSlideNeeded.Select();
            }

            ComHelper.ReleaseComObject(customLayouts); customLayouts = null;
            ComHelper.ReleaseComObject(slideMaster); slideMaster = null;
            ComHelper.ReleaseComObject(slides); slides = null;
            ComHelper.ReleaseComObject(presentation); presentation = null;

            return newSlideNeeded;
        }

        /// <summary>
        /// Appends a blank-layout slide at the end of the active presentation; the caller releases
        /// the returned slide.
        /// </summary>
        private static Microsoft.Office.Interop.PowerPoint.Slide InsertBlankSlide()
        {
            var presentation = OfficeApplication.ActivePresentation;

            var slides = presentation.Slides;

            var newSlide = slides.Add(slides.Count + 1, PpSlideLayout.ppLayoutBlank);

            ComHelper.ReleaseComObject(slides);
            ComHelper.ReleaseComObject(presentation); presentation = null;

            return newSlide;
        }

        /// <summary>
        /// Creates the smart paste item shape.
        /// </summary>
        /// <param name="spItem">The sp item.</param>
        /// <param name="imagePath">The image path.</param>
        /// <param name="powerpoint">The powerpoint.</param>
        /// <param name="selectionShapes">The selection shapes.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <returns></returns>
        private static Microsoft.Office.Interop.PowerPoint.Shape CreateSmartPasteItemShape(SmartPasteItem spItem, string imagePath, Microsoft.Office.Interop.PowerPoint.Application powerpoint, Microsoft.Office.Interop.PowerPoint.Shapes selectionShapes, float left = 0, float top = 0)
        {
            var presentation = powerpoint.ActivePresentation;

            // LinkToFile false with SaveWithDocument true embeds the image, so the temporary file
            // is not needed afterwards; width and height of -1 keep the image's own size.
            var shape = selectionShapes.AddPicture(imagePath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 0, 0, -1, -1);
            shape.Title = spItem.Name;

            var pageSetup = presentation.PageSetup;

            // Values under 0.9 are treated as no position and the picture is centered: on a
            // 960-point-wide slide a 400-point picture gets left = 480 - 200 = 280.
            if (Math.Abs(left) < 0.9 && Math.Abs(top) < 0.9)
            {
                shape.Left = (pageSetup.SlideWidth / 2) - (shape.Width / 2);
                shape.Top = (pageSetup.SlideHeight / 2) - (shape.Height / 2);
            }
            else
            {
                shape.Left = left;
                shape.Top = top;
            }

            //lets add some borders to the shapes
            if (GlobalContext.Preferences.DefaultAddShapeBorder)
            {
                var lineFormat = shape.Line;

                lineFormat.DashStyle = Microsoft.Office.Core.MsoLineDashStyle.msoLineSolid;
                // ColorTranslator.ToOle turns the preference color into the OLE color integer that
                // the RGB property takes.
                lineFormat.ForeColor.RGB = System.Drawing.ColorTranslator.ToOle(GlobalContext.Preferences.DefaultShapeBorderColor);

            }

            if (!string.IsNullOrEmpty(spItem.Description))
            {
                shape.AlternativeText = spItem.Description;
            }

            var actionSettings = shape.ActionSettings;

            var actionSetting = actionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick];

            // The link target is the element's WebUrl, plus "/" and the page name when the element
            // is a report with a named page; the query string is added only when the result is
            // non-empty.
            if (!spItem.DoNotIncludeHyperlinkToPbi)
            {
                //link the shape to pbi report
                var hyperlink = actionSetting.Hyperlink;

                var urlLink = spItem.PbiElement?.WebUrl;

                if (spItem.PbiElement is PbiReport report && report.Page != null && !string.IsNullOrEmpty(report.Page.Name))
                    urlLink += "/" + report.Page.Name;

                if (!string.IsNullOrEmpty(urlLink))
                {
                    hyperlink.Address = urlLink + "?noSignUpCheck=1";
                    hyperlink.ScreenTip = string.Format("Open '{0}' in PowerBI", spItem.Name);
                }

                ComHelper.ReleaseComObject(hyperlink); hyperlink = null;
            }

            // The tag is written after the item's state is final, so in a refresh the stored JSON
            // already carries the new LastRenderScale.
            SaveSmartPasteItemOnShape(spItem, shape);

            ComHelper.ReleaseComObject(actionSetting); actionSetting = null;
            ComHelper.ReleaseComObject(actionSettings); actionSettings = null;
            ComHelper.ReleaseComObject(pageSetup); pageSetup = null;
            ComHelper.ReleaseComObject(presentation);

            return shape;
        }

        /// <summary>
        /// Refreshes the smart paste item collection.
        /// </summary>
        /// <param name="items">The items.</param>
        public static void RefreshSmartPasteItemCollection(SmartPasteItemCollection items)
        {


            // Each item is refreshed with its own temporary image path; a null collection fails at
            // the foreach because it is not checked.
            foreach (var item in items)
            {
                var path = item.TemporaryImageFilePath;

                //update or create
                RefreshSmartPasteItemShape(item, path);
            }
        }

        /// <summary>
        /// Options holder; by default InsertPageBreak and ClosePlayerOnSuccess are false and
        /// LaunchPlayer is true.
        /// </summary>
        public class InsertOrRefreshSmartPasteItemsArgs
        {
            public InsertOrRefreshSmartPasteItemsArgs()
            {
                InsertPageBreak = false;
                LaunchPlayer = true;
            }
            public bool InsertPageBreak { get; set; }

            public bool LaunchPlayer { get; set; }

            public bool ClosePlayerOnSuccess { get; set; }
        }

        /// <summary>
        /// Refreshes the powerpoint shape.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="imagePath">The image path.</param>
        public static void RefreshSmartPasteItemShape(SmartPasteItem item, string imagePath)
        {
            // Replaces an item's picture with a new render while keeping where the old one sat and
            // how it looked; any shape type other than PowerPointShape throws.
            var powerpoint = OfficeApplication;

            if (item.ShapeType == SmartPasteShapeType.PowerPointShape)
            {
                Assert.IsNotNull(item.ShapeObject, "ShapeObject cannot be null");

                var oldShape = (Microsoft.Office.Interop.PowerPoint.Shape)item.ShapeObject;

                // Selecting the old shape's slide and the shape first makes the selection's slide
                // range the old shape's slide, so the new picture is created beside it.
                oldShape.SelectSlide();
                oldShape.Select(Microsoft.Office.Core.MsoTriState.msoCTrue);

                var window = powerpoint.ActiveWindow;

                var selection = window.Selection;

                var slideRange = GetSelectionSlideRange(selection);

                var selectionShapes = slideRange.Shapes;

                // The previous scale is captured before it is overwritten, so CopyShapeSettings
                // can rescale crops by the ratio between old and new DPI scaling.
                var lastScale = item.PbiElement.LastRenderScale;
                var currentScale = WindowsAPI.DPIAwareness.GetScalingFactor();
                item.PbiElement.LastRenderScale = currentScale;

                // Created at (0,0), which means centered; CopyShapeSettings then moves it to the
                // old shape's position.
                var createdShape = CreateSmartPasteItemShape(item, imagePath, powerpoint, selectionShapes, 0, 0);

                ComHelper.ReleaseComObject(selectionShapes); selectionShapes = null;
                ComHelper.ReleaseComObject(slideRange); slideRange = null;
                ComHelper.ReleaseComObject(selection);
                ComHelper.ReleaseComObject(window);

                // This flag is true when the last render failed or was
                // unavailable. Size is copied from the old shape only when it is false, so a
                // successful render takes the old shape's box, while a failed one keeps the error
                // picture's natural size.
                var renderFailed = item.PbiElement.LastRenderStatus == PBIRenderItemResultStatus.Failed || item.PbiElement.LastRenderStatus == PBIRenderItemResultStatus.Unavailable;

                // Settings must be copied while the old shape still exists; it is deleted only
                // afterwards.
                CopyShapeSettings(oldShape, createdShape, !renderFailed, lastScale, currentScale);

                oldShape.Delete();

                ComHelper.ReleaseComObject(oldShape);

                //update SP item
                item.ShapeObject = createdShape;

                return;
            }

            throw new AddInBase.Exceptions.AddInException("Invalid shape type: '{0}'", item.ShapeType);
        }

        private static void RefreshPowerpointShape(SmartPasteItem item, string imagePath)
        {

        }

        /// <summary>
        /// Makes the new picture take the old one's place: z-order, alt text, picture adjustments,
        /// crop rescaled by DPI, optional size, position, aspect lock, formatting, rotation, flips
        /// and animation.
        /// </summary>
        private static void CopyShapeSettings(Microsoft.Office.Interop.PowerPoint.Shape oldShape, Microsoft.Office.Interop.PowerPoint.Shape createdShape, bool setSize, float? lastScale, float currentScale)
        {
            var oldFormat = oldShape.PictureFormat;

            var newFormat = createdShape.PictureFormat;

            // The aspect lock is lifted so width and height can be set one at a time; the old
            // shape's lock value is restored after sizing.
            createdShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoFalse;
            createdShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendBackward);

            //send back until its in the right place
            while (createdShape.ZOrderPosition > oldShape.ZOrderPosition)
            {
                createdShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendBackward);
            }

            createdShape.AlternativeText = oldShape.AlternativeText;

            // normalize crop to the current scale
            if (lastScale == null)
            {
                lastScale = currentScale;
            }

            // Crops are scaled by last over current scaling: rendered at 1.5 and now at 1.0, a
            // CropLeft of 10 becomes 15.
            var cropFactor = (float)lastScale / currentScale;

            newFormat.Brightness = oldFormat.Brightness;
            newFormat.ColorType = oldFormat.ColorType;
            newFormat.Contrast = oldFormat.Contrast;

            newFormat.CropBottom = oldFormat.CropBottom * cropFactor;

            newFormat.CropLeft = oldFormat.CropLeft * cropFactor;

            newFormat.CropRight = oldFormat.CropRight * cropFactor;

            newFormat.CropTop = oldFormat.CropTop * cropFactor;

            // When false, the new picture keeps the size it was inserted with.
            if (setSize)
            {
                createdShape.Width = oldShape.Width;
                createdShape.Height = oldShape.Height;
            }

            createdShape.Top = oldShape.Top;
            createdShape.Left = oldShape.Left;
            createdShape.LockAspectRatio = oldShape.LockAspectRatio;

            ComHelper.ReleaseComObject(newFormat); newFormat = null;
            ComHelper.ReleaseComObject(oldFormat); oldFormat = null;

            var createdActionSettings = createdShape.ActionSettings;
            var createdActionSetting = createdActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick];
            var createdHyperlink = createdActionSetting.Hyperlink;

            var actionSettings = oldShape.ActionSettings;
            var actionSetting = actionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick];
            ComHelper.ReleaseComObject(actionSetting.Hyperlink);
            ComHelper.ReleaseComObject(actionSetting);
            ComHelper.ReleaseComObject(actionSettings);

            ComHelper.ReleaseComObject(createdHyperlink);
            ComHelper.ReleaseComObject(createdActionSetting);
            ComHelper.ReleaseComObject(createdActionSettings);

            // PickUp and Apply copy the old shape's formatting onto the new one, which is why
            // rotation and flips are set afterwards.
            oldShape.PickUp();
            createdShape.Apply();

            // rotate and flip after
            createdShape.Rotation = oldShape.Rotation;


            // A flip is applied only when the old shape reports msoTrue for that direction.
            if (oldShape.HorizontalFlip.Equals(Microsoft.Office.Core.MsoTriState.msoTrue))
                createdShape.Flip(Microsoft.Office.Core.MsoFlipCmd.msoFlipHorizontal);

            if (oldShape.VerticalFlip.Equals(Microsoft.Office.Core.MsoTriState.msoTrue))
                createdShape.Flip(Microsoft.Office.Core.MsoFlipCmd.msoFlipVertical);


            // Animation copying is allowed to fail: the error is logged through Serilog and
            // swallowed, so the caller still deletes the old shape and updates the item.
            try
            {
                var animationSettings = createdShape.AnimationSettings;
                animationSettings.AdvanceMode = oldShape.AnimationSettings.AdvanceMode;
                animationSettings.AdvanceTime = oldShape.AnimationSettings.AdvanceTime;
                animationSettings.AfterEffect = oldShape.AnimationSettings.AfterEffect;
                animationSettings.Animate = oldShape.AnimationSettings.Animate;
                animationSettings.AnimateBackground = oldShape.AnimationSettings.AnimateBackground;
                animationSettings.AnimateTextInReverse = oldShape.AnimationSettings.AnimateTextInReverse;
                animationSettings.EntryEffect = oldShape.AnimationSettings.EntryEffect;
                animationSettings.TextLevelEffect = oldShape.AnimationSettings.TextLevelEffect;
                animationSettings.TextUnitEffect = oldShape.AnimationSettings.TextUnitEffect;

                ComHelper.ReleaseComObject(animationSettings); animationSettings = null;
            }
            catch (Exception exp)
            {
                Log.Error(exp, exp.Message);
            }
        }
    }
}
