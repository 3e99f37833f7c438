// Stand-in for Microsoft.Office.Interop.PowerPoint: an in-memory presentation of slides holding picture shapes, with
// the window's selection, and only the members the add-in calls. Nothing is drawn on screen; Shape.Export writes the
// picture to a file. Collections are 1-based, as in PowerPoint.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSelectionType { ppSelectionNone, ppSelectionSlides, ppSelectionShapes }

    public enum PpSlideLayout { ppLayoutBlank }

    public enum PpMouseActivation { ppMouseClick }

    public enum PpShapeFormat { ppShapeFormatBMP }

    public enum PpExportMode { ppRelativeToSlide }

    public enum PpAdvanceMode { ppAdvanceOnClick }

    public enum PpAfterEffect { ppAfterEffectNothing }

    public enum PpEntryEffect { ppEffectNone }

    public enum PpTextLevelEffect { ppAnimateLevelNone }

    public enum PpTextUnitEffect { ppAnimateByParagraph }

    /// <summary>
    /// PowerPoint with one presentation in one window. A new application holds one blank slide, selected.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// The formatting taken by Shape.PickUp, given to a shape by Shape.Apply.
        /// </summary>
        internal Action<Shape> PickedUpFormat;

        public Application()
        {
            ActivePresentation = new Presentation(this);
            ActiveWindow = new DocumentWindow(ActivePresentation);
            ActivePresentation.Slides.Add(1, PpSlideLayout.ppLayoutBlank).Select();
        }

        /// <summary>
        /// A fixed value here, whereas PowerPoint's Version reports the installed release.
        /// </summary>
        public string Version => "16.0";

        public Presentation ActivePresentation { get; }

        public DocumentWindow ActiveWindow { get; }
    }

    public class DocumentWindow
    {
        internal readonly List<Slide> SelectedSlides = new List<Slide>();
        internal readonly List<Shape> SelectedShapes = new List<Shape>();

        internal DocumentWindow(Presentation presentation)
        {
            Presentation = presentation;
            View = new View(this);
        }

        public Presentation Presentation { get; }

        public View View { get; }

        public Selection Selection => new Selection(this);

        /// <summary>
        /// Selects a slide, or a shape on it; a shape joins the shapes already selected unless replace is set.
        /// </summary>
        internal void Select(Slide slide, Shape shape, bool replace)
        {
            if (replace || !SelectedSlides.Contains(slide))
                SelectedShapes.Clear();

            SelectedSlides.Clear();
            SelectedSlides.Add(slide);

            if (shape != null && !SelectedShapes.Contains(shape))
                SelectedShapes.Add(shape);
        }
    }

    public class View
    {
        readonly DocumentWindow _window;

        internal View(DocumentWindow window)
        {
            _window = window;
        }

        /// <summary>
        /// An Index outside 1 to Count throws ArgumentOutOfRangeException from the list here, where
        /// PowerPoint raises a COMException.
        /// </summary>
        public void GotoSlide(int Index)
        {
            _window.Presentation.Slides.Items[Index - 1].Select();
        }
    }

    /// <summary>
    /// The window's current selection, read when asked.
    /// </summary>
    public class Selection
    {
        readonly DocumentWindow _window;

        internal Selection(DocumentWindow window)
        {
            _window = window;
        }

        public PpSelectionType Type => _window.SelectedShapes.Count > 0 ? PpSelectionType.ppSelectionShapes
            : _window.SelectedSlides.Count > 0 ? PpSelectionType.ppSelectionSlides : PpSelectionType.ppSelectionNone;

        /// <summary>
        /// With no shapes selected this gives an empty range, whereas PowerPoint throws a
        /// COMException when Selection.ShapeRange is read while nothing appropriate is selected.
        /// </summary>
        public ShapeRange ShapeRange => new ShapeRange(_window.SelectedShapes.ToList());

        public SlideRange SlideRange
        {
            get
            {
                if (_window.SelectedSlides.Count == 0)
                    throw new COMException("Nothing appropriate is currently selected.");

                return new SlideRange(_window.SelectedSlides.ToList());
            }
        }
    }

    public class ShapeRange : IEnumerable
    {
        readonly List<Shape> _shapes;

        internal ShapeRange(List<Shape> shapes)
        {
            _shapes = shapes;
        }

        public IEnumerator GetEnumerator() => _shapes.GetEnumerator();
    }

    /// <summary>
    /// Selected slides; its own properties are those of the first one.
    /// </summary>
    public class SlideRange : IEnumerable
    {
        readonly List<Slide> _slides;

        internal SlideRange(List<Slide> slides)
        {
            _slides = slides;
        }

        public Shapes Shapes => _slides[0].Shapes;

        public CustomLayout CustomLayout => _slides[0].CustomLayout;

        public int SlideIndex => _slides[0].SlideIndex;

        public int SlideNumber => _slides[0].SlideNumber;

        public IEnumerator GetEnumerator() => _slides.GetEnumerator();
    }

    public class Presentation
    {
        internal Presentation(Application application)
        {
            Application = application;
            Slides = new Slides(this);
        }

        internal Application Application { get; }

        public Slides Slides { get; }

        public Master SlideMaster { get; } = new Master();

        public PageSetup PageSetup { get; } = new PageSetup();

        public dynamic CustomDocumentProperties { get; } = new DocumentProperties();
    }

    public class PageSetup
    {
        public float SlideWidth { get; set; } = 960;

        public float SlideHeight { get; set; } = 540;
    }

    public class Master
    {
        public CustomLayouts CustomLayouts { get; } = new CustomLayouts();
    }

    /// <summary>
    /// The master's layouts: the stand-in has one, the blank layout.
    /// </summary>
    public class CustomLayouts
    {
        readonly List<CustomLayout> _items = new List<CustomLayout> { new CustomLayout() };


        public int Count => _items.Count;

        public CustomLayout this[int index] => _items[index - 1];
    }

    /// <summary>
    /// A slide layout; the stand-in places nothing from it on a slide.
    /// </summary>
    public class CustomLayout
    {
    }

    public class Slides : IEnumerable
    {
        readonly Presentation _presentation;
        internal readonly List<Slide> Items = new List<Slide>();

        internal Slides(Presentation presentation)
        {
            _presentation = presentation;
        }

        public int Count => Items.Count;

        /// <summary>
        /// The blank layout is the master's only one.
        /// </summary>
        public Slide Add(int Index, PpSlideLayout Layout)
        {
            return AddSlide(Index, _presentation.SlideMaster.CustomLayouts[1]);
        }

        public Slide AddSlide(int Index, CustomLayout pCustomLayout)
        {
            var slide = new Slide(_presentation, pCustomLayout);

            Items.Insert(Index - 1, slide);

            return slide;
        }

        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }

    public class Slide
    {
        internal readonly Presentation Presentation;

        /// <summary>
        /// The slide's shapes from back to front.
        /// </summary>
        internal readonly List<Shape> Items = new List<Shape>();

        internal Slide(Presentation presentation, CustomLayout customLayout)
        {
            Presentation = presentation;
            CustomLayout = customLayout;
            Shapes = new Shapes(this);
        }

        public CustomLayout CustomLayout { get; }

        public Shapes Shapes { get; }

        public int SlideIndex => Presentation.Slides.Items.IndexOf(this) + 1;

        /// <summary>
        /// Always equal to SlideIndex here, whereas PowerPoint offsets the slide number by the
        /// presentation's first slide number.
        /// </summary>
        public int SlideNumber => SlideIndex;

        public void Select()
        {
            Presentation.Application.ActiveWindow.Select(this, null, true);
        }
    }

    public class Shapes : IEnumerable
    {
        readonly Slide _slide;

        internal Shapes(Slide slide)
        {
            _slide = slide;
        }

        /// <summary>
        /// Adds the file's picture in front; a width or height below 0 takes the picture's own.
        /// </summary>
        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            var image = PictureFile.Read(FileName, out var width, out var height);

            var shape = new Shape(_slide, image, width, height, Width < 0 ? width : Width, Height < 0 ? height : Height)
            {
                Left = Left,
                Top = Top
            };

            _slide.Items.Add(shape);

            return shape;
        }

        public IEnumerator GetEnumerator() => _slide.Items.ToList().GetEnumerator();
    }

    /// <summary>
    /// A picture on a slide. Sizes and positions are in points; the picture keeps its file's image.
    /// </summary>
    public class Shape
    {
        readonly Slide _slide;
        readonly float _naturalWidth, _naturalHeight;
        float _width, _height;

        internal Shape(Slide slide, Bitmap image, float naturalWidth, float naturalHeight, float width, float height)
        {
            _slide = slide;
            Image = image;
            _naturalWidth = naturalWidth;
            _naturalHeight = naturalHeight;
            _width = width;
            _height = height;
        }

        internal Bitmap Image { get; }

        public dynamic Parent => _slide;

        public Application Application => _slide.Presentation.Application;

        /// <summary>
        /// Fixed here, because every shape in this stub is a picture made by AddPicture.
        /// </summary>
        public MsoShapeType Type => MsoShapeType.msoPicture;

        public Tags Tags { get; } = new Tags();

        public string Title { get; set; } = "";

        public string AlternativeText { get; set; } = "";

        public float Left { get; set; }

        public float Top { get; set; }

        /// <summary>
        /// With the aspect ratio locked, a new width scales the height with it.
        /// </summary>
        public float Width
        {
            get => _width;
            set
            {
                if (LockAspectRatio == MsoTriState.msoTrue && _width > 0)
                    _height *= value / _width;

                _width = value;
            }
        }

        public float Height
        {
            get => _height;
            set
            {
                if (LockAspectRatio == MsoTriState.msoTrue && _height > 0)
                    _width *= value / _height;

                _height = value;
            }
        }

        public MsoTriState LockAspectRatio { get; set; } = MsoTriState.msoTrue;

        public float Rotation { get; set; }

        public MsoTriState HorizontalFlip { get; private set; } = MsoTriState.msoFalse;

        public MsoTriState VerticalFlip { get; private set; } = MsoTriState.msoFalse;

        public LineFormat Line { get; } = new LineFormat();

        public PictureFormat PictureFormat { get; } = new PictureFormat();

        public ActionSettings ActionSettings { get; } = new ActionSettings();

        public AnimationSettings AnimationSettings { get; } = new AnimationSettings();

        /// <summary>
        /// 1 for the backmost shape of the slide.
        /// </summary>
        public int ZOrderPosition => _slide.Items.IndexOf(this) + 1;

        /// <summary>
        /// msoSendBackward: one step back, behind the shape below.
        /// </summary>
        public void ZOrder(MsoZOrderCmd ZOrderCmd)
        {
            var index = _slide.Items.IndexOf(this);

            if (index > 0)
            {
                _slide.Items.RemoveAt(index);
                _slide.Items.Insert(index - 1, this);
            }
        }

        /// <summary>
        /// Any command other than msoFlipHorizontal flips vertically here.
        /// </summary>
        public void Flip(MsoFlipCmd FlipCmd)
        {
            if (FlipCmd == MsoFlipCmd.msoFlipHorizontal)
                HorizontalFlip = HorizontalFlip == MsoTriState.msoTrue ? MsoTriState.msoFalse : MsoTriState.msoTrue;
            else
                VerticalFlip = VerticalFlip == MsoTriState.msoTrue ? MsoTriState.msoFalse : MsoTriState.msoTrue;
        }

        public void Select(MsoTriState Replace = MsoTriState.msoTrue)
        {
            Application.ActiveWindow.Select(_slide, this, Replace != MsoTriState.msoFalse);
        }

        public void Delete()
        {
            _slide.Items.Remove(this);
            Application.ActiveWindow.SelectedShapes.Remove(this);
        }

        /// <summary>
        /// Takes the shape's line and picture colour settings (not its crop) for Apply.
        /// </summary>
        public void PickUp()
        {
            var dashStyle = Line.DashStyle;
            var rgb = Line.ForeColor.RGB;
            var brightness = PictureFormat.Brightness;
            var contrast = PictureFormat.Contrast;
            var colorType = PictureFormat.ColorType;

            Application.PickedUpFormat = shape =>
            {
                shape.Line.DashStyle = dashStyle;
                shape.Line.ForeColor.RGB = rgb;
                shape.PictureFormat.Brightness = brightness;
                shape.PictureFormat.Contrast = contrast;
                shape.PictureFormat.ColorType = colorType;
            };
        }

        public void Apply()
        {
            Application.PickedUpFormat?.Invoke(this);
        }

        /// <summary>
        /// Writes the cropped picture, turned and flipped as the shape is, at the given size in pixels (0: the
        /// shape's size at 96 dpi).
        /// </summary>
        public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth = 0, int ScaleHeight = 0, PpExportMode ExportMode = PpExportMode.ppRelativeToSlide)
        {
            var width = ScaleWidth > 0 ? ScaleWidth : (int)Math.Round(Width * 96 / 72);
            var height = ScaleHeight > 0 ? ScaleHeight : (int)Math.Round(Height * 96 / 72);

            var scaleX = Image.Width / _naturalWidth;
            var scaleY = Image.Height / _naturalHeight;
            var source = RectangleF.FromLTRB(PictureFormat.CropLeft * scaleX, PictureFormat.CropTop * scaleY,
                Image.Width - PictureFormat.CropRight * scaleX, Image.Height - PictureFormat.CropBottom * scaleY);

            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.TranslateTransform(width / 2f, height / 2f);
                    g.RotateTransform(Rotation);
                    g.ScaleTransform(HorizontalFlip == MsoTriState.msoTrue ? -1 : 1, VerticalFlip == MsoTriState.msoTrue ? -1 : 1);
                    g.DrawImage(Image, new RectangleF(-width / 2f, -height / 2f, width, height), source, GraphicsUnit.Pixel);
                }

                bitmap.Save(PathName, ImageFormat.Bmp);
            }
        }
    }

    /// <summary>
    /// Named string values on a shape; names are matched ignoring case, and a missing name reads "".
    /// </summary>
    public class Tags
    {
        readonly Dictionary<string, string> _items = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);


        public int Count => _items.Count;

        public string this[string Name] => _items.TryGetValue(Name, out var value) ? value : "";

        public void Add(string Name, string Value)
        {
            _items[Name] = Value;
        }

        public void Delete(string Name)
        {
            _items.Remove(Name);
        }
    }

    public class LineFormat
    {
        public MsoLineDashStyle DashStyle { get; set; } = MsoLineDashStyle.msoLineSolid;

        public ColorFormat ForeColor { get; } = new ColorFormat();
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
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

    public class ActionSettings
    {
        readonly Dictionary<PpMouseActivation, ActionSetting> _items = new Dictionary<PpMouseActivation, ActionSetting>();


        public ActionSetting this[PpMouseActivation Index]
        {
            get
            {
                if (!_items.ContainsKey(Index))
                    _items.Add(Index, new ActionSetting());

                return _items[Index];
            }
        }
    }

    public class ActionSetting
    {
        public Hyperlink Hyperlink { get; } = new Hyperlink();
    }

    public class Hyperlink
    {
        public string Address { get; set; } = "";

        public string ScreenTip { get; set; } = "";
    }

    public class AnimationSettings
    {
        public PpAdvanceMode AdvanceMode { get; set; }

        public float AdvanceTime { get; set; }

        public PpAfterEffect AfterEffect { get; set; }

        public MsoTriState Animate { get; set; } = MsoTriState.msoFalse;

        public MsoTriState AnimateBackground { get; set; } = MsoTriState.msoFalse;

        public MsoTriState AnimateTextInReverse { get; set; } = MsoTriState.msoFalse;

        public PpEntryEffect EntryEffect { get; set; }

        public PpTextLevelEffect TextLevelEffect { get; set; }

        public PpTextUnitEffect TextUnitEffect { get; set; }
    }

    /// <summary>
    /// A running slide show's window; the stand-in runs no slide show.
    /// </summary>
    public class SlideShowWindow
    {
        public SlideShowView View { get; }

        public int HWND { get; }
    }

    public class SlideShowView
    {
        public string SlideShowName { get; }

        public Slide Slide { get; }
    }
}
