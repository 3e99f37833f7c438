/*
 * Paints its own background in three layers: a vertical gradient over the client area, then the
 * optional image at ImageLocation, then a one-pixel border on top. Each property setter stores the
 * value and calls Invalidate, so the change appears on the next paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins.AddInBase.UI
{
    /// <summary>
    /// A panel painted with a vertical gradient, a one-pixel border and an optional image at a
    /// fixed place.
    /// </summary>
    public class A1Panel : Panel
    {
        Color _borderColor = Color.Gray;
        Color _gradientStartColor = Color.White;
        Color _gradientEndColor = Color.White;
        Image _image;
        Point _imageLocation;

        public A1Panel()
        {
            // AllPaintingInWmPaint and UserPaint make OnPaintBackground draw during WM_PAINT.
            // OptimizedDoubleBuffer buffers that drawing. ResizeRedraw repaints the whole panel on
            // resize, so the gradient and border follow the new size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        public Color GradientStartColor
        {
            get { return _gradientStartColor; }
            set { _gradientStartColor = value; Invalidate(); }
        }

        public Color GradientEndColor
        {
            get { return _gradientEndColor; }
            set { _gradientEndColor = value; Invalidate(); }
        }

        [DefaultValue(null)]
        public Image Image
        {
            get { return _image; }
            set { _image = value; Invalidate(); }
        }

        public Point ImageLocation
        {
            get { return _imageLocation; }
            set { _imageLocation = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var rect = ClientRectangle;
            // LinearGradientBrush throws for a rectangle with zero width or height, for example a
            // panel collapsed to nothing, so painting stops here.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            using (var brush = new LinearGradientBrush(rect, _gradientStartColor, _gradientEndColor, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rect);
            }

            // The image is drawn after the gradient and before the border, so the border stays
            // visible over it; it is not scaled or clipped to the panel.
            if (_image != null)
                e.Graphics.DrawImage(_image, _imageLocation);

            using (var pen = new Pen(_borderColor))
            {
                // The far edges are one less than the size because a one-pixel pen also covers the
                // pixel past them; a 100x50 panel gets its border on columns 0 and 99 and rows 0
                // and 49.
                e.Graphics.DrawRectangle(pen, 0, 0, rect.Width - 1, rect.Height - 1);
            }
        }
    }
}
