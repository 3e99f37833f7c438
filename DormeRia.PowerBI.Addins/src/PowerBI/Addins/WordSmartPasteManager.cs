/*
 * Places Power BI images in the active Word document as pictures that carry their own description,
 * finds them again later, and redraws them. InsertSmartPasteItemShape adds the picture from the
 * item's temporary image file and serializes the item to JSON. It stores that JSON twice:
 * compressed and URL-encoded after a marker in the hyperlink sub-address, and Base64-encoded after
 * the same marker in the alternative text. GetAllSmartPasteItems walks inline and floating shapes,
 * skips those marked for tracked deletion, and rebuilds items from the sub-address or else from
 * the alternative text. RefreshSmartPasteItemCollection replaces each item's shape with a newly
 * inserted picture inside one undo record, carrying over its formatting, crop, size, rotation and
 * flips, plus the layout for floating shapes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Microsoft.Office.Interop.Word;
using DormeRia.Framework.Common.Utils;
using DormeRia.PowerBI.Addins.AddInBase.Exceptions;
using Newtonsoft.Json.Linq;
using DormeRia.PowerBI.Models;
using System.Runtime.InteropServices;
using DormeRia.PowerBI.Addins.Helpers;

namespace DormeRia.PowerBI.Addins
{
    public class WordSmartPasteManager
    {
        /// <summary>
        /// Marks where the encoded item begins in both the hyperlink sub-address and the
        /// alternative text. Readers locate it with IndexOf and take the text that follows it.
        /// </summary>
        internal const string HyperLinkSubAddressPrefix = "%23_%23";
        static Application _officeApplication;
        /// <summary>
        /// Resolved lazily from the global context and kept once found. A null result is not
        /// stored, so a later read tries the cast again.
        /// </summary>
        internal static Application OfficeApplication
        {
            get
            {
                if (_officeApplication != null)
                {
                    return _officeApplication;
                }

                _officeApplication = DormeRia.PowerBI.Addins.AddInBase.Managers.GlobalContext.Application as Application;
                Assert.IsNotNull(_officeApplication, "OfficeApplication cannot be null");

                return _officeApplication;
            }
        }

        /// <summary>
        /// Overload for the add-in's own Word instance. It rejects a null item before
        /// OfficeApplication is resolved.
        /// </summary>
        internal static InlineShape InsertSmartPasteItemShape(SmartPasteItem item, object oAnchorRange = null, bool moveSelectionToNextLine = true)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            return InsertSmartPasteItemShape(OfficeApplication, item, oAnchorRange, moveSelectionToNextLine);
        }

        internal static InlineShape InsertSmartPasteItemShape(Application word, SmartPasteItem item, object oAnchorRange = null, bool moveSelectionToNextLine = true)
        {
            // A null Application yields null rather than an exception, while a missing image path
            // throws.
            if (word == null)
            {
                return null;
            }
            var imagePath = item.TemporaryImageFilePath;

            if (string.IsNullOrEmpty(imagePath))
            {
                throw new ArgumentNullException("imagePath");
            }

            var selection = word.Selection;
            var inlineShapes = selection.InlineShapes;

            InlineShape shape = null;
            object oMissing = Type.Missing;
            // Without an anchor the picture goes in at the current selection; with one, it goes in
            // at the given range.
            if (oAnchorRange == null)
            {
                shape = inlineShapes.AddPicture(imagePath, ref oMissing, ref oMissing, ref oMissing);
            }
            else
            {
                shape = inlineShapes.AddPicture(imagePath, ref oMissing, ref oMissing, ref oAnchorRange);
            }

            shape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;

            // Compact JSON of the whole item, which is written to both the hyperlink and the
            // alternative text below.
            var jsonData = JObject.FromObject(item).ToString(Newtonsoft.Json.Formatting.None);

            if (!item.DoNotIncludeHyperlinkToPbi)
            {
                string link = item.PbiElement?.WebUrl;
                // For a report with a named page, the page name is appended as a path segment: web
                // URL W and page name P give W/P.
                if (item.PbiElement is PbiReport report && report.Page != null && !string.IsNullOrEmpty(report.Page.Name))
                {
                    link += "/" + report.Page.Name;
                }

                // When there is no web URL the picture gets no hyperlink, and the item is kept
                // only in the alternative text.
                if (!string.IsNullOrEmpty(link))
                {
                    // Hyperlinks.Add wraps selection.Range, so the new picture has to be the selection
                    // for the link to cover it.
                    shape.Select();

                    object address = link + "?noSignUpCheck=1";
                    string subAddress = HyperLinkSubAddressPrefix + WebUtility.UrlEncode(CompressString.Compress(jsonData));
                    // A sub-address longer than 1900 characters is cut back to the bare marker.
                    // The inline reader then finds an empty payload and falls back to the
                    // alternative text, which always holds the full item.
                    if (subAddress.Length > 1900) { subAddress = HyperLinkSubAddressPrefix; }
                    object anchor = subAddress;
                    object screenTip = string.Format("Open '{0}' in PowerBI", item.Name);
                    object textToDisplay = item.Name;

                    word.ActiveDocument.Hyperlinks.Add(selection.Range, ref address, ref anchor, ref screenTip, ref textToDisplay, ref oMissing);

                    // The line move only happens inside the hyperlink branch; a picture without a
                    // link leaves the selection unmoved.
                    if (moveSelectionToNextLine)
                    {
                        word.Selection.GoToNext(WdGoToItem.wdGoToLine);
                    }
                }
            }

            shape.Title = item.Name;
            // The alternative text holds a fixed notice, then #, the marker and the Base64 of the
            // JSON. Readers take everything after the marker, so the notice and the # are skipped.
            shape.AlternativeText = string.Format("!PowerBiTiles Pro Desktop!\r\nPLEASE DO NOT REMOVE ANY OF THIS TEXT\r\n#{0}{1}", HyperLinkSubAddressPrefix, Base64Encode(jsonData));

            // The selection and its inline-shape collection are released here, while the returned
            // shape stays live for the caller.
            ComHelper.ReleaseComObject(inlineShapes);
            inlineShapes = null;

            ComHelper.ReleaseComObject(selection);
            selection = null;

            return shape;
        }

        public static SmartPasteItemCollection GetAllSmartPasteItems()
        {
            return GetAllSmartPasteItems(OfficeApplication);
        }

        /// <summary>
        /// Collects an item for each inline or floating shape whose sub-address or alternative text
        /// contains the marker and decodes to an item. Each item gets ShapeObject set to its shape,
        /// and IsShapeSelected when the shape is among the selection's inline shapes.
        /// </summary>
        public static SmartPasteItemCollection GetAllSmartPasteItems(Application word)
        {
            SmartPasteItemCollection items = new SmartPasteItemCollection();

            var doc = word.ActiveDocument;
            var selection = word.Selection;
            var inlineShapes = doc.InlineShapes;

            // Word collections are 1-based, hence inlineShapes[i + 1]. The count is read once,
            // before the loop.
            var count = inlineShapes.Count;
            for (int i = 0; i < count; i++)
            {
                string base64Data = null;
                string subAddress = null;
                InlineShape iShap = null;
                Revisions revs = null;

                // Failures while reading a shape are swallowed. A shape that could not be fetched
                // is skipped, and one whose texts could not be read is treated as having none.
                try
                {
                    iShap = inlineShapes[i + 1];
                    base64Data = iShap.AlternativeText;
                    subAddress = iShap.Hyperlink?.SubAddress;
                }
                catch { }
                if (iShap != null)
                {
                    // A shape with neither alternative text nor a hyperlink sub-address is not a
                    // smart-paste picture.
                    if (string.IsNullOrWhiteSpace(base64Data) && string.IsNullOrWhiteSpace(subAddress)) { continue; }

                    try { revs = iShap.Range.Revisions; } catch { }
                    var isToBeDeleted = false;
                    // Under tracked changes, a shape whose last revision is a deletion is skipped,
                    // so pictures pending removal are not listed.
                    try { if (revs != null && revs.Count > 0 && revs[revs.Count].Type.Equals(WdRevisionType.wdRevisionDelete)) { isToBeDeleted = true; } } catch { }
                    if (isToBeDeleted) { continue; }

                    #region Check Hyperlink.Subaddress

                    // The sub-address is checked first. A successful decode adds the item and
                    // continues, so the same shape's alternative text is never read and no
                    // duplicate is added.
                    if (!string.IsNullOrEmpty(subAddress))
                    {
                        int index = subAddress.IndexOf(HyperLinkSubAddressPrefix, StringComparison.InvariantCulture);
                        if (index >= 0)
                        {
                            var json = WebUtility.UrlDecode(subAddress.Substring(index + HyperLinkSubAddressPrefix.Length));
                            if (!string.IsNullOrEmpty(json))
                            {
                                try
                                {
                                    // If decompression fails, the URL-decoded text is kept as is,
                                    // so an uncompressed JSON sub-address still parses.
                                    json = CompressString.Decompress(json);
                                }
                                catch { }
                                SmartPasteItem item = JObject.Parse(json).ToObject<SmartPasteItem>();
                                if (item != null)
                                {
                                    item.ShapeObject = iShap;

                                    // Selection is detected by comparing each selected inline
                                    // shape to this one by reference.
                                    foreach (InlineShape shape in selection.InlineShapes)
                                    {
                                        if (shape == iShap)
                                        {
                                            item.IsShapeSelected = true;
                                            break;
                                        }
                                    }
                                    
                                    items.Add(item);

                                    continue;
                                }
                            }

                        }
                    }
                    #endregion

                    #region Check AlternativeText

                    // Reached when there is no sub-address, when it lacks the marker, when the
                    // payload after the marker is empty (the cut-back case), or when parsing gave
                    // a null item.
                    if (!string.IsNullOrEmpty(base64Data))
                    {
                        int index = base64Data.IndexOf(HyperLinkSubAddressPrefix, StringComparison.InvariantCulture);
                        if (index >= 0)
                        {
                            // The text after the marker is Base64-decoded back to the JSON and
                            // deserialized.
                            SmartPasteItem item = JObject.Parse(Base64Decode(iShap.AlternativeText.Substring(index + HyperLinkSubAddressPrefix.Length))).ToObject<SmartPasteItem>();
                            if (item != null)
                            {
                                item.ShapeObject = iShap;

                                foreach (InlineShape shape in selection.InlineShapes)
                                {
                                    if (shape == iShap)
                                    {
                                        item.IsShapeSelected = true;
                                        break;
                                    }
                                }
                                items.Add(item);
                            }

                        }
                    }
                    #endregion
                }
            }

            // Floating shapes are scanned the same way, using the revisions of the shape's anchor
            // for the deletion check.
            foreach (Shape shape in doc.Shapes)
            {
                if (shape != null)
                {
                    string hyperlinkSubAddress = null;
                    // A failure while reading the hyperlink counts as no sub-address.
                    try { hyperlinkSubAddress = shape.Hyperlink?.SubAddress; } catch { }
                    if (!string.IsNullOrEmpty(shape.AlternativeText) || !string.IsNullOrEmpty(hyperlinkSubAddress))
                    {
                        Revisions revs = null;
                        try { revs = shape.Anchor.Revisions; } catch { }
                        try { if (revs != null && revs.Count > 0 && revs[revs.Count].Type.Equals(WdRevisionType.wdRevisionDelete)) { continue; } } catch { }

                        #region Check Hyperlink.Subaddress

                        if (!string.IsNullOrEmpty(hyperlinkSubAddress))
                        {
                            var index = hyperlinkSubAddress.IndexOf(HyperLinkSubAddressPrefix, StringComparison.InvariantCulture);
                            if (index >= 0)
                            {
                                var json = WebUtility.UrlDecode(hyperlinkSubAddress.Substring(index + HyperLinkSubAddressPrefix.Length));
                                try
                                {
                                    json = CompressString.Decompress(json);
                                }
                                catch { }
                                // A payload too long for the hyperlink left only the marker: the
                                // alternative text below holds the item then.
                                var item = string.IsNullOrEmpty(json) ? null : JObject.Parse(json).ToObject<SmartPasteItem>();
                                if (item != null)
                                {
                                    item.ShapeObject = shape;

                                    foreach (InlineShape inlineShape in selection.InlineShapes)
                                    {
                                        // The casts to object make this a reference comparison
                                        // between a selected inline shape and this floating shape.
                                        if ((object)inlineShape == (object)shape)
                                        {
                                            item.IsShapeSelected = true;
                                            break;
                                        }
                                    }

                                    items.Add(item);

                                    continue;
                                }
                            }

                        }
                        #endregion

                        #region Check AlternativeText
                        // As in the inline loop, this is reached only when the sub-address did not
                        // yield an item.
                        if (!string.IsNullOrEmpty(shape.AlternativeText))
                        {
                            var index = shape.AlternativeText.IndexOf(HyperLinkSubAddressPrefix, StringComparison.InvariantCulture);
                            if (index >= 0)
                            {
                                var item = JObject.Parse(Base64Decode(shape.AlternativeText.Substring(index + HyperLinkSubAddressPrefix.Length))).ToObject<SmartPasteItem>();
                                if (item != null)
                                {
                                    item.ShapeObject = shape;

                                    foreach (InlineShape inlineShape in selection.InlineShapes)
                                    {
                                        if ((object)inlineShape == (object)shape)
                                        {
                                            item.IsShapeSelected = true;
                                            break;
                                        }
                                    }
                                    items.Add(item);
                                }
                            }
                        }
                        #endregion
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// UTF-8 Base64 pair used for the alternative-text payload. Base64Decode throws on text
        /// that is not valid Base64.
        /// </summary>
        internal static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        internal static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }

        internal static void RefreshSmartPasteItemCollection(SmartPasteItemCollection items)
        {
            RefreshSmartPasteItemCollection(OfficeApplication, items);
        }

        internal static void RefreshSmartPasteItemCollection(Application word, SmartPasteItemCollection items)
        {
            // When there is no Application or no items, nothing is done and no undo record is
            // opened.
            if (word == null || items.Count == 0)
            {
                return;
            }
            // All shape replacements go into one custom undo record, so a single Undo reverts the
            // whole refresh.
            UndoRecord undo = word.UndoRecord;
            undo.StartCustomRecord("Refresh SmartPasteItems");


            // Maps each item's temporary image hash to the first path seen with that hash. A later
            // item with the same hash leaves the entry unchanged.
            Dictionary<int, string> tempImagePathsByHash = new Dictionary<int, string>();

            try
            {
                foreach (var item in items)
                {
                    var tempImageFilePathHash = item.GetTempImageHash();
                    if (!tempImagePathsByHash.ContainsKey(tempImageFilePathHash))
                    {
                        tempImagePathsByHash.Add(tempImageFilePathHash, item.TemporaryImageFilePath);
                    }
                    // An exception here still closes the custom undo record below.
                    RefreshSmartPasteItemShape(word, item);
                }
            }
            finally
            {
                undo.EndCustomRecord();
            }
        }

        internal static void RefreshSmartPasteItemShape(Application word, SmartPasteItem item)
        {
            // Replaces the item's shape with a newly inserted picture from its temporary image and
            // carries the old shape's appearance over. Only inline and floating image shapes are
            // handled; any other ShapeType throws.
            Assert.IsNotNull(item.ShapeObject, "ShapeObject cannot be null");

            if (item.ShapeType == ShapeTypesEnum.WordInlineShapeImage)
            {
                var inlineShape = item.ShapeObject as InlineShape;
                var pictureFormat = inlineShape.PictureFormat;
                float brightness = 0, contrast = 0, cropBottom = 0, cropLeft = 0, cropRight = 0, cropTop = 0;
                brightness = pictureFormat.Brightness;
                var colorType = pictureFormat.ColorType;
                contrast = pictureFormat.Contrast;
                cropBottom = pictureFormat.CropBottom;
                cropLeft = pictureFormat.CropLeft;
                cropRight = pictureFormat.CropRight;
                cropTop = pictureFormat.CropTop;

                float width = inlineShape.Width, height = inlineShape.Height, rotation = 0;
                // The inline picture is converted to a floating Shape so that its rotation and
                // flip states can be read.
                var shape = inlineShape.ConvertToShape();
                rotation = shape.Rotation;
                var horizontalFlip = shape.HorizontalFlip;
                var verticalFlip = shape.VerticalFlip;

                object oMissing = Type.Missing;
                // Selecting the shape and calling CopyFormat stores its formatting, so that
                // PasteFormat can apply it to the replacement further down.
                shape.Select(ref oMissing);
                word.Selection.CopyFormat();
                // The inline picture became the floating shape, so that is what is deleted.
                shape.Delete();

                var oldScale = item.PbiElement.LastRenderScale;
                // Current display scaling factor, which is compared with the scale the image was
                // last rendered at.
                var dpi = DPIAwareness.GetScalingFactor(IntPtr.Zero);

                // Updated before insertion, so the item passed to InsertSmartPasteItemShape
                // already holds the new scale.
                item.PbiElement.LastRenderScale = dpi;

                // Inserted at the current selection with no anchor. The line move is turned off
                // because the move is done once, at the end.
                var newInlineShape = InsertSmartPasteItemShape(word, item, null, false);
                newInlineShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;

                var newShape = newInlineShape.ConvertToShape();
                var npictureFormat = newShape.PictureFormat;
                // Crops are scaled by old scale over current scale, and with no recorded scale the
                // factor is 1. A 12-point crop rendered at 1.0 and now shown at 1.5 becomes 12 ×
                // 1.0 / 1.5 = 8 points.
                oldScale = oldScale == null ? dpi : oldScale;
                var scaleDifferenceFactor = oldScale.Value / dpi; //dpi=1 / oldScale=1 = 1 | dpi=1.5 / oldScale=1 = 0.66    

                npictureFormat.Brightness = brightness;
                npictureFormat.ColorType = colorType;
                npictureFormat.Contrast = contrast;
                npictureFormat.CropBottom = cropBottom * scaleDifferenceFactor;
                npictureFormat.CropLeft = cropLeft * scaleDifferenceFactor;
                npictureFormat.CropRight = cropRight * scaleDifferenceFactor;
                npictureFormat.CropTop = cropTop * scaleDifferenceFactor;

                ComHelper.ReleaseComObject(npictureFormat);
                ComHelper.ReleaseComObject(pictureFormat);
                pictureFormat = null;

                // Size and rotation are set on the floating form. The shape then goes back inline,
                // and the size is set again there.
                newShape.Width = width;
                newShape.Height = height;
                newShape.Rotation = rotation;
                // A flip is applied only when the old shape was flipped.
                if (horizontalFlip.Equals(Microsoft.Office.Core.MsoTriState.msoTrue))
                {
                    newShape.Flip(Microsoft.Office.Core.MsoFlipCmd.msoFlipHorizontal);
                }
                if (verticalFlip.Equals(Microsoft.Office.Core.MsoTriState.msoTrue))
                {
                    newShape.Flip(Microsoft.Office.Core.MsoFlipCmd.msoFlipVertical);
                }
                newInlineShape = newShape.ConvertToInlineShape();
                newInlineShape.Width = width;
                newInlineShape.Height = height;
                newInlineShape.Select();
                // Applies the formatting copied from the old shape, then moves the selection down
                // one line.
                word.Selection.PasteFormat();
                word.Selection.GoToNext(WdGoToItem.wdGoToLine);

                // The old COM object is released and ShapeObject now holds the new inline shape,
                // so the item can be refreshed again later.
                ComHelper.ReleaseComObject(item.ShapeObject);
                item.ShapeObject = null;
                item.ShapeObject = newInlineShape;
            }
            else if (item.ShapeType == ShapeTypesEnum.WordShapeImage)
            {
                float cropBottom = 0, cropLeft = 0, cropRight = 0, cropTop = 0;


                var shape = (Shape)item.ShapeObject;
                var pictureFormat = shape.PictureFormat;

                cropBottom = pictureFormat.CropBottom;
                cropLeft = pictureFormat.CropLeft;
                cropRight = pictureFormat.CropRight;
                cropTop = pictureFormat.CropTop;
                var horizontalFlip = shape.HorizontalFlip;
                var verticalFlip = shape.VerticalFlip;
                // Captures the anchor, size, rotation, relative and absolute position and
                // LayoutInCell before the shape is deleted.
                var wordShapeProps = WordShapeProps.Pick(shape);

                object oMissing = Type.Missing;
                shape.Select(ref oMissing);
                word.Selection.CopyFormat();
                shape.Delete();

                var oldScale = item.PbiElement.LastRenderScale;
                var dpi = DPIAwareness.GetScalingFactor(IntPtr.Zero);

                item.PbiElement.LastRenderScale = dpi;

                // The replacement is inserted at the old anchor range and then converted to a
                // floating shape.
                var newShape = InsertSmartPasteItemShape(word, item, wordShapeProps.Anchor, false).ConvertToShape();

                var npictureFormat = newShape.PictureFormat;
                oldScale = oldScale == null ? dpi : oldScale;
                var scaleDifferenceFactor = oldScale.Value / dpi; //dpi=1 / oldScale=1 = 1 | dpi=1.5 / oldScale=1 = 0.66
                npictureFormat.CropBottom = cropBottom * scaleDifferenceFactor;
                npictureFormat.CropLeft = cropLeft * scaleDifferenceFactor;
                npictureFormat.CropRight = cropRight * scaleDifferenceFactor;
                npictureFormat.CropTop = cropTop * scaleDifferenceFactor;
                if (horizontalFlip.Equals(Microsoft.Office.Core.MsoTriState.msoTrue))
                {
                    newShape.Flip(Microsoft.Office.Core.MsoFlipCmd.msoFlipHorizontal);
                }
                if (verticalFlip.Equals(Microsoft.Office.Core.MsoTriState.msoTrue))
                {
                    newShape.Flip(Microsoft.Office.Core.MsoFlipCmd.msoFlipVertical);
                }
                newShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;
                newShape.Select(ref oMissing);
                word.Selection.PasteFormat();

                // The layout is applied after PasteFormat, so the saved size and position are the
                // ones that remain.
                wordShapeProps.Apply(newShape);
                word.Selection.GoToNext(WdGoToItem.wdGoToLine);

                ComHelper.ReleaseComObject(item.ShapeObject);
                item.ShapeObject = null;
                item.ShapeObject = newShape;
            }
            else
            {
                throw new DormeRia.PowerBI.Addins.AddInBase.Exceptions.AddInException("Invalid shape type: '{0}'", item.ShapeType);
            }
        }

        /// <summary>
        /// Snapshot of a floating shape's layout, taken by Pick and written back to another shape
        /// by Apply.
        /// </summary>
        class WordShapeProps
        {
            /// <summary>
            /// Anchor, Left and Top have private setters, so only code inside this class, such as
            /// Pick, can fill them.
            /// </summary>
            public Range Anchor { get; private set; }

            public float Height { get; set; }
            public float HeightRelative { get; set; }
            public Int32 LayoutInCell { get; set; }
            public float Left { get; private set; }
            public float LeftRelative { get; set; }

            public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
            public WdRelativeHorizontalSize RelativeHorizontalSize { get; set; }
            public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
            public WdRelativeVerticalSize RelativeVerticalSize { get; set; }

            public float Rotation { get; set; }

            public float Top { get; private set; }
            public float TopRelative { get; set; }

            public float Width { get; set; }
            public float WidthRelative { get; set; }

            public static WordShapeProps Pick(Shape shape)
            {
                var p = new WordShapeProps
                {
                    Anchor = shape.Anchor,
                    Width = shape.Width,
                    Height = shape.Height,
                    Rotation = shape.Rotation,
                    RelativeHorizontalPosition = shape.RelativeHorizontalPosition,
                    RelativeHorizontalSize = shape.RelativeHorizontalSize,
                    RelativeVerticalPosition = shape.RelativeVerticalPosition,
                    RelativeVerticalSize = shape.RelativeVerticalSize,

                    TopRelative = shape.TopRelative,
                    Top = shape.Top,
                    Left = shape.Left,
                    LeftRelative = shape.LeftRelative,
                    WidthRelative = shape.WidthRelative,
                    HeightRelative = shape.HeightRelative,
                    LayoutInCell = shape.LayoutInCell,

                };

                return p;
            }

            /// <summary>
            /// Relative sizes and positions are written first and the absolute Top and Left last,
            /// so the saved absolute position is the final one set.
            /// </summary>
            public void Apply(Shape shape)
            {
                shape.Width = Width;
                shape.Height = Height;
                shape.Rotation = Rotation;
                shape.RelativeHorizontalPosition = RelativeHorizontalPosition;
                shape.RelativeHorizontalSize = RelativeHorizontalSize;
                shape.RelativeVerticalPosition = RelativeVerticalPosition;
                shape.RelativeVerticalSize = RelativeVerticalSize;
                shape.TopRelative = TopRelative;
                shape.LeftRelative = LeftRelative;
                shape.WidthRelative = WidthRelative;
                shape.HeightRelative = HeightRelative;
                shape.LayoutInCell = LayoutInCell;
                shape.Top = Top;
                shape.Left = Left;
            }
        }
    }
}
