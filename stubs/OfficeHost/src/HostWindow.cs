// Part of the Office host stand-in: the application's window. Its ribbon is one button per button of the add-in's
// ribbon XML, calling the add-in's callbacks by name; below it, the document's slides or pages with their pictures,
// drawn one point to a pixel. A click selects the picture under it, as in Office.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
    class HostWindow : Form
    {
        static readonly Dictionary<string, string> RibbonIds = new Dictionary<string, string>
        {
            { "powerpoint", "Microsoft.PowerPoint.Presentation" },
            { "word", "Microsoft.Word.Document" },
            { "outlook", "Microsoft.Outlook.Mail.Compose" }
        };

        readonly object _application;
        readonly IRibbonExtensibility _ribbon;
        readonly FlowLayoutPanel _pages = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, BackColor = Color.DimGray };

        public HostWindow(string host, object application, IRibbonExtensibility ribbon)
        {
            _application = application;
            _ribbon = ribbon;
            Text = "OfficeHost - " + host;
            Size = new Size(1100, 800);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };

            // Only button elements are read, wherever they stand in the XML, and each becomes one
            // flat button. Office also shows the ribbon's tabs, groups, menus and other controls,
            // and a button inside a menu is reached only through that menu.
            foreach (var element in XDocument.Parse(ribbon.GetCustomUI(RibbonIds[host])).Descendants().Where(e => e.Name.LocalName == "button"))
            {
                var control = new RibbonControl { Id = (string)element.Attribute("id"), Tag = (string)element.Attribute("tag") };
                var getVisible = (string)element.Attribute("getVisible");

                // getVisible here, and getImage below, are called only once, when the window is
                // built. Office calls them again after the add-in invalidates the ribbon, so a
                // change they would report later never shows in this window.
                if (getVisible != null && !(bool)Call(getVisible, control))
                {
                    continue;
                }

                // The text comes only from the static label attribute. A getLabel callback is
                // never called here, unlike in Office, which asks it for the label.
                var button = new Button { Text = (string)element.Attribute("label"), AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText };
                var getImage = (string)element.Attribute("getImage");

                if (getImage != null)
                {
                    button.Image = (Image)Call(getImage, control);
                }

                var onAction = (string)element.Attribute("onAction");
                button.Click += (sender, e) =>
                {
                    Call(onAction, control);
                    ShowDocument();
                };

                buttons.Controls.Add(button);
            }

            Controls.Add(_pages);
            Controls.Add(buttons);

            ShowDocument();
        }

        /// <summary>
        /// Calls the ribbon's callback; like Office, the host only reports the callback's failure.
        /// </summary>
        object Call(string callback, IRibbonControl control)
        {
            try
            {
                return _ribbon.GetType().GetMethod(callback).Invoke(_ribbon, new object[] { control });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(callback + ": " + e.InnerException);
                return null;
            }
        }

        void ShowDocument()
        {
            _pages.Controls.Clear();

            foreach (var page in Pages())
            {
                var view = new PictureBox { Size = Size.Ceiling(page.Size), Image = page.Draw() };

                view.MouseClick += (sender, e) =>
                {
                    var picture = page.Pictures.LastOrDefault(p => p.Bounds.Contains(e.Location));
                    (picture?.Select ?? page.Select)();
                    ShowDocument();
                };

                _pages.Controls.Add(view);
            }
        }

        /// <summary>
        /// The presentation's slides, or the document as one page: Outlook's mail is a Word document.
        /// </summary>
        List<Page> Pages()
        {
            if (_application is PowerPoint.Application powerpoint)
            {
                var setup = powerpoint.ActivePresentation.PageSetup;
                var selected = powerpoint.ActiveWindow.SelectedShapes;

                return powerpoint.ActivePresentation.Slides.Items.Select(slide => new Page
                {
                    Size = new SizeF(setup.SlideWidth, setup.SlideHeight),
                    Select = slide.Select,
                    Pictures = slide.Items.Select(shape => new Picture
                    {
                        Bounds = new RectangleF(shape.Left, shape.Top, shape.Width, shape.Height),
                        Image = shape.Image,
                        Selected = selected.Contains(shape),
                        Select = () => shape.Select()
                    }).ToList()
                }).ToList();
            }

            var document = _application is Word.Application word ? word.ActiveDocument
                : (Word.Document)((Outlook.Application)_application).ActiveInspector().WordEditor;

            return new List<Page> { WordPage(document) };
        }

        /// <summary>
        /// Each content item stands on a line of its own, from the top margin down; a click beside the pictures puts
        /// the insertion point at the end.
        /// </summary>
        static Page WordPage(Word.Document document)
        {
            var selection = document.Selection;
            var page = new Page { Select = () => selection.Start = selection.End = document.Content.Count };
            var top = 72f;

            for (var i = 0; i < document.Content.Count; i++)
            {
                var item = document.Content[i];
                var picture = Word.Document.PictureOf(item);
                object replace = true;

                page.Pictures.Add(new Picture
                {
                    Bounds = new RectangleF(72, top, picture.Width, picture.Height),
                    Image = picture.Image,
                    Selected = i >= selection.Start && i < selection.End,
                    Select = item is Word.InlineShape inline ? (Action)inline.Select : () => ((Word.Shape)item).Select(ref replace)
                });

                top += picture.Height + 12;
            }

            page.Size = new SizeF(612, Math.Max(792, top + 72));

            return page;
        }

        class Page
        {
            public SizeF Size;
            public Action Select;
            public List<Picture> Pictures = new List<Picture>();

            public Bitmap Draw()
            {
                var bitmap = new Bitmap((int)Math.Ceiling(Size.Width), (int)Math.Ceiling(Size.Height));

                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);

                    foreach (var picture in Pictures)
                    {
                        g.DrawImage(picture.Image, picture.Bounds);

                        if (picture.Selected)
                        {
                            g.DrawRectangle(Pens.Red, Rectangle.Round(picture.Bounds));
                        }
                    }
                }

                return bitmap;
            }
        }

        class Picture
        {
            public RectangleF Bounds;
            public Image Image;
            public bool Selected;
            public Action Select;
        }

        class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }

            public string Tag { get; set; }
        }
    }
}
