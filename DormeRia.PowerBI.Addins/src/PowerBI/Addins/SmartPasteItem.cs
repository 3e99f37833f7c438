global using ShapeTypesEnum = DormeRia.PowerBI.Addins.SmartPasteShapeType;

using System.Collections.Generic;
using DormeRia.PowerBI.Models;
using Newtonsoft.Json;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// The kind of Office picture a smart-paste item sits on (the Word manager names it
    /// ShapeTypesEnum).
    /// </summary>
    public enum SmartPasteShapeType
    {
        None,
        PowerPointShape,
        WordInlineShapeImage,
        WordShapeImage
    }

    /// <summary>
    /// One picture pasted from Power BI. Its JSON is kept on the picture, so the element can be
    /// rendered again on refresh; the live shape and the temporary image are not part of it.
    /// </summary>
    public class SmartPasteItem
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public bool DoNotIncludeHyperlinkToPbi { get; set; }

        public int ShapeWidth { get; set; }

        public int ShapeHeight { get; set; }

        [JsonConverter(typeof(PbiRenderableElementJsonConverter))]
        public IPbiRenderableElement PbiElement { get; set; }

        [JsonIgnore]
        public string TemporaryImageFilePath { get; set; }

        [JsonIgnore]
        public object ShapeObject { get; set; }

        [JsonIgnore]
        public bool IsShapeSelected { get; set; }

        /// <summary>
        /// Taken from the shape the item was found on, so a picture the user floated or inlined
        /// after the insert is refreshed as what it is now.
        /// </summary>
        [JsonIgnore]
        public SmartPasteShapeType ShapeType =>
            ShapeObject is PowerPoint.Shape ? SmartPasteShapeType.PowerPointShape
            : ShapeObject is Word.InlineShape ? SmartPasteShapeType.WordInlineShapeImage
            : ShapeObject is Word.Shape ? SmartPasteShapeType.WordShapeImage
            : SmartPasteShapeType.None;

        public static SmartPasteItem FromPBIRenderItem(PBIRenderItem item)
        {
            return new SmartPasteItem
            {
                Name = item.Name,
                PbiElement = item.PbiElement,
                TemporaryImageFilePath = item.TemporaryImageFilePath,
                DoNotIncludeHyperlinkToPbi = !item.IncludeLinksToPowerBI
            };
        }

        /// <summary>
        /// Removes the item's data from its PowerPoint shape, which stays as a plain picture.
        /// </summary>
        public void UnlinkShape(string tagName)
        {
            ((PowerPoint.Shape)ShapeObject).Tags.Delete(tagName);
        }

        /// <summary>
        /// Items rendered into the same image file share one key.
        /// </summary>
        public int GetTempImageHash()
        {
            return (TemporaryImageFilePath ?? string.Empty).GetHashCode();
        }
    }

    public class SmartPasteItemCollection : List<SmartPasteItem>
    {
    }
}
