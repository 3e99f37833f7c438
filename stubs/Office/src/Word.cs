// Stand-in for Microsoft.Office.Interop.Word: an in-memory document whose content is a row of inline pictures and of
// the anchors of floating ones, with the selection, hyperlinks on pictures and custom document properties, and only
// the members the add-in calls. Positions count content items, not characters; there is no text and no tracked
// change. Collections are 1-based, as in Word.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdGoToItem { wdGoToLine }

    public enum WdRevisionType { wdRevisionDelete }

    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionColumn }

    public enum WdRelativeHorizontalSize { wdRelativeHorizontalSizePage }

    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionParagraph }

    public enum WdRelativeVerticalSize { wdRelativeVerticalSizePage }

    /// <summary>
    /// Holds Application.Application, which C# lets no class declare under its own name.
    /// </summary>
    public abstract class _Application
    {
        public Application Application => (Application)this;
    }

    /// <summary>
    /// Word with one document. A new application holds an empty document.
    /// </summary>
    public class Application : _Application
    {
        /// <summary>
        /// The formatting taken by Selection.CopyFormat, given by Selection.PasteFormat.
        /// </summary>
        internal Action<Picture> CopiedFormat;

        public Application()
        {
            ActiveDocument = new Document(this);
        }

        public string Version => "16.0";

        public Document ActiveDocument { get; }

        public Selection Selection => ActiveDocument.Selection;

        public UndoRecord UndoRecord { get; } = new UndoRecord();
    }

    /// <summary>
    /// The stand-in keeps no undo history: a custom record groups nothing.
    /// </summary>
    public class UndoRecord
    {
        public void StartCustomRecord(string Name = "")
        {
        }

        public void EndCustomRecord()
        {
        }
    }

    public class Document
    {
        /// <summary>
        /// The document's content in order: InlineShape items, and Shape items where a floating picture is anchored.
        /// </summary>
        internal readonly List<object> Content = new List<object>();

        internal Document(Application application)
        {
            Application = application;
            Selection = new Selection(this);
        }

        public Application Application { get; }

        internal Selection Selection { get; }

        public Hyperlinks Hyperlinks { get; } = new Hyperlinks();

        public InlineShapes InlineShapes => new InlineShapes(this, Content);

        public Shapes Shapes => new Shapes(Content.OfType<Shape>().ToList());

        public dynamic CustomDocumentProperties { get; } = new DocumentProperties();

        internal static Picture PictureOf(object item) => (item as InlineShape)?.Picture ?? (item as Shape)?.Picture;

        /// <summary>
        /// Inserts an item at a position; the selection moves with the content behind it.
        /// </summary>
        internal void Insert(int index, object item)
        {
            Content.Insert(index, item);

            if (Selection.Start >= index)
                Selection.Start++;

            if (Selection.End >= index)
                Selection.End++;
        }

        /// <summary>
        /// Removes a picture, inline or floating; a selection of it collapses to where it was.
        /// </summary>
        internal void Remove(Picture picture)
        {
            var index = Content.FindIndex(item => PictureOf(item) == picture);

            if (index < 0)
                return;

            Content.RemoveAt(index);

            if (Selection.Start > index)
                Selection.Start--;

            if (Selection.End > index)
                Selection.End--;
        }
    }

    /// <summary>
    /// The document's selection: the content items from Start to End, or a place between two when they are equal.
    /// </summary>
    public class Selection
    {
        readonly Document _document;
        internal int Start, End;

        internal Selection(Document document)
        {
            _document = document;
        }

        public Range Range => new Range(_document, Start, End);

        public InlineShapes InlineShapes => new InlineShapes(_document, Range.Items);

        /// <summary>
        /// Each content item stands on a line of its own: the selection moves to the start of the next line.
        /// </summary>
        public Range GoToNext(WdGoToItem What)
        {
            Start = End = Math.Min(Math.Max(End, Start + 1), _document.Content.Count);

            return Range;
        }

        /// <summary>
        /// Takes the picture colour settings (not the crop) of the first selected picture.
        /// </summary>
        public void CopyFormat()
        {
            var picture = Range.Items.Select(Document.PictureOf).FirstOrDefault();

            if (picture == null)
                return;

            var brightness = picture.Format.Brightness;
            var contrast = picture.Format.Contrast;
            var colorType = picture.Format.ColorType;

            _document.Application.CopiedFormat = p =>
            {
                p.Format.Brightness = brightness;
                p.Format.Contrast = contrast;
                p.Format.ColorType = colorType;
            };
        }

        public void PasteFormat()
        {
            foreach (var picture in Range.Items.Select(Document.PictureOf))
                _document.Application.CopiedFormat?.Invoke(picture);
        }
    }

    public class Range
    {
        readonly Document _document;
        internal readonly int Start, End;

        internal Range(Document document, int start, int end)
        {
            _document = document;
            Start = start;
            End = end;
        }

        internal List<object> Items => _document.Content.Skip(Start).Take(End - Start).ToList();

        public Revisions Revisions { get; } = new Revisions();
    }

    /// <summary>
    /// Tracked changes: the stand-in tracks none.
    /// </summary>
    public class Revisions
    {
        internal Revisions()
        {
        }

        public int Count => 0;

        public Revision this[int index] => throw new ArgumentOutOfRangeException(nameof(index));
    }

    public class Revision
    {
        internal Revision()
        {
        }

        public WdRevisionType Type { get; }
    }

    public class Hyperlinks
    {
        internal Hyperlinks()
        {
        }

        /// <summary>
        /// Links the pictures in the anchor range; they stay in place and answer the link as their Hyperlink.
        /// </summary>
        public Hyperlink Add(object Anchor, ref object Address, ref object SubAddress, ref object ScreenTip, ref object TextToDisplay, ref object Target)
        {
            var hyperlink = new Hyperlink
            {
                Address = Address as string,
                SubAddress = SubAddress as string,
                ScreenTip = ScreenTip as string
            };

            foreach (var picture in ((Range)Anchor).Items.Select(Document.PictureOf))
                picture.Hyperlink = hyperlink;

            return hyperlink;
        }
    }

    public class Hyperlink
    {
        public string Address { get; set; }

        public string SubAddress { get; set; }

        public string ScreenTip { get; set; }
    }

    public class InlineShapes : IEnumerable
    {
        readonly Document _document;
        readonly List<InlineShape> _items;

        internal InlineShapes(Document document, IEnumerable<object> content)
        {
            _document = document;
            _items = content.OfType<InlineShape>().ToList();
        }

        public int Count => _items.Count;

        public InlineShape this[int Index] => _items[Index - 1];

        /// <summary>
        /// Adds the file's picture at its own size where the range ends, or after the selection, which then
        /// moves behind the picture.
        /// </summary>
        public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
        {
            var image = PictureFile.Read(FileName, out var width, out var height);
            var shape = new InlineShape(_document, new Picture { Image = image, Width = width, Height = height });
            var selection = _document.Selection;

            if (Range is Range range)
            {
                _document.Insert(range.End, shape);
            }
            else
            {
                var index = selection.End;
                _document.Insert(index, shape);
                selection.Start = selection.End = index + 1;
            }

            return shape;
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class Shapes : IEnumerable
    {
        readonly List<Shape> _items;

        internal Shapes(List<Shape> items)
        {
            _items = items;
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class PictureFormat
    {
        public float Brightness { get; set; } = 0.5f;

        public float Contrast { get; set; } = 0.5f;

        public MsoPictureColorType ColorType { get; set; } = MsoPictureColorType.msoPictureAutomatic;

        public float CropBottom { get; set; }

        public float CropLeft { get; set; }

        public float CropRight { get; set; }

        public float CropTop { get; set; }
    }

    /// <summary>
    /// One picture of the document, whether it is inline or floating: converting keeps this state.
    /// Sizes are in points.
    /// </summary>
    internal class Picture
    {
        public Bitmap Image;
        public float Width, Height, Rotation;
        public MsoTriState LockAspectRatio = MsoTriState.msoTrue;
        public MsoTriState HorizontalFlip = MsoTriState.msoFalse, VerticalFlip = MsoTriState.msoFalse;
        public string Title = "", AlternativeText = "";
        public Hyperlink Hyperlink;
        public readonly PictureFormat Format = new PictureFormat();

        /// <summary>
        /// With the aspect ratio locked, a new width scales the height with it, and the other way round.
        /// </summary>
        public void Resize(float width, float height)
        {
            if (LockAspectRatio == MsoTriState.msoTrue && Width > 0 && Height > 0)
            {
                if (width != Width)
                    height = Height * width / Width;
                else if (height != Height)
                    width = Width * height / Height;
            }

            Width = width;
            Height = height;
        }

        public void Flip(MsoFlipCmd cmd)
        {
            if (cmd == MsoFlipCmd.msoFlipHorizontal)
                HorizontalFlip = HorizontalFlip == MsoTriState.msoTrue ? MsoTriState.msoFalse : MsoTriState.msoTrue;
            else
                VerticalFlip = VerticalFlip == MsoTriState.msoTrue ? MsoTriState.msoFalse : MsoTriState.msoTrue;
        }
    }

    /// <summary>
    /// A picture in the text.
    /// </summary>
    public class InlineShape
    {
        readonly Document _document;
        internal readonly Picture Picture;

        internal InlineShape(Document document, Picture picture)
        {
            _document = document;
            Picture = picture;
        }

        public float Width { get => Picture.Width; set => Picture.Resize(value, Picture.Height); }

        public float Height { get => Picture.Height; set => Picture.Resize(Picture.Width, value); }

        public MsoTriState LockAspectRatio { get => Picture.LockAspectRatio; set => Picture.LockAspectRatio = value; }

        public string Title { get => Picture.Title; set => Picture.Title = value; }

        public string AlternativeText { get => Picture.AlternativeText; set => Picture.AlternativeText = value; }

        public Hyperlink Hyperlink => Picture.Hyperlink;

        public PictureFormat PictureFormat => Picture.Format;

        public Range Range
        {
            get
            {
                var index = _document.Content.IndexOf(this);
                return new Range(_document, index, index + 1);
            }
        }

        public void Select()
        {
            var index = _document.Content.IndexOf(this);

            _document.Selection.Start = index;
            _document.Selection.End = index + 1;
        }

        /// <summary>
        /// Floats the picture, anchored where it stood.
        /// </summary>
        public Shape ConvertToShape()
        {
            var shape = new Shape(_document, Picture);

            _document.Content[_document.Content.IndexOf(this)] = shape;

            return shape;
        }

        /// <summary>
        /// Removes the picture. Once floated, the inline shape is gone, as in Word, and the call fails.
        /// </summary>
        public void Delete()
        {
            if (!_document.Content.Contains(this))
                throw new System.Runtime.InteropServices.COMException("The object has been deleted.");

            _document.Remove(Picture);
        }
    }

    /// <summary>
    /// A floating picture; its place in the content is its anchor.
    /// </summary>
    public class Shape
    {
        readonly Document _document;
        internal readonly Picture Picture;

        internal Shape(Document document, Picture picture)
        {
            _document = document;
            Picture = picture;
        }

        public float Width { get => Picture.Width; set => Picture.Resize(value, Picture.Height); }

        public float Height { get => Picture.Height; set => Picture.Resize(Picture.Width, value); }

        public MsoTriState LockAspectRatio { get => Picture.LockAspectRatio; set => Picture.LockAspectRatio = value; }

        public string AlternativeText { get => Picture.AlternativeText; set => Picture.AlternativeText = value; }

        public Hyperlink Hyperlink => Picture.Hyperlink;

        public PictureFormat PictureFormat => Picture.Format;

        public float Rotation { get => Picture.Rotation; set => Picture.Rotation = value; }

        public MsoTriState HorizontalFlip => Picture.HorizontalFlip;

        public MsoTriState VerticalFlip => Picture.VerticalFlip;

        public float Left { get; set; }

        public float Top { get; set; }

        public float LeftRelative { get; set; }

        public float TopRelative { get; set; }

        public float WidthRelative { get; set; }

        public float HeightRelative { get; set; }

        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }

        public WdRelativeHorizontalSize RelativeHorizontalSize { get; set; }

        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }

        public WdRelativeVerticalSize RelativeVerticalSize { get; set; }

        public int LayoutInCell { get; set; }

        public Range Anchor
        {
            get
            {
                var index = _document.Content.IndexOf(this);
                return new Range(_document, index, index);
            }
        }

        public void Flip(MsoFlipCmd FlipCmd)
        {
            Picture.Flip(FlipCmd);
        }

        public void Select(ref object Replace)
        {
            var index = _document.Content.IndexOf(this);

            _document.Selection.Start = index;
            _document.Selection.End = index + 1;
        }

        /// <summary>
        /// Puts the picture back into the text where it is anchored.
        /// </summary>
        public InlineShape ConvertToInlineShape()
        {
            var inlineShape = new InlineShape(_document, Picture);

            _document.Content[_document.Content.IndexOf(this)] = inlineShape;

            return inlineShape;
        }

        public void Delete()
        {
            _document.Remove(Picture);
        }
    }
}
