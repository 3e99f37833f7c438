using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins.AddInBase.UI
{
    /// <summary>
    /// What the progress indicator writes in its centre.
    /// </summary>
    public enum TextDisplayModes
    {
        None,
        Percentage,
        Text
    }

    /// <summary>
    /// A ring of circles in which a trail of visible circles turns while work runs, with the
    /// percentage (or the Text) in the middle.
    /// </summary>
    public class ProgressIndicator : Control
    {
        readonly Timer _timer = new Timer() { Interval = 100 };
        int _position;
        float _percentage;

        public ProgressIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            _timer.Tick += (sender, e) =>
            {
                _position = (_position + 1) % Math.Max(1, NumberOfCircles);
                Invalidate();
            };
        }

        /// <summary>
        /// Starts turning as soon as the control is shown.
        /// </summary>
        public bool AutoStart { get; set; }

        /// <summary>
        /// The circles' size as a share of the room each one has on the ring.
        /// </summary>
        public float CircleSize { get; set; } = 1F;

        public int NumberOfCircles { get; set; } = 8;

        public int NumberOfVisibleCircles { get; set; } = 8;

        public bool ShowPercentage { get; set; }

        public TextDisplayModes TextDisplay { get; set; }

        public float Percentage
        {
            get { return _percentage; }
            set
            {
                _percentage = Math.Max(0F, Math.Min(100F, value));
                Invalidate();
            }
        }

        /// <summary>
        /// Stops turning and goes back to the first position.
        /// </summary>
        public void Stop()
        {
            _timer.Stop();
            _position = 0;
            Invalidate();
        }

        /// <summary>
        /// Stops turning where the trail is.
        /// </summary>
        public void Pause()
        {
            _timer.Stop();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (AutoStart && !DesignMode)
                _timer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int count = Math.Max(1, NumberOfCircles);
            float size = Math.Min(ClientSize.Width, ClientSize.Height);
            float slot = (float)(Math.PI * size / count);
            float diameter = Math.Max(1F, Math.Min(slot * CircleSize, size / 4F));
            float radius = (size - diameter) / 2F - 1F;
            var centre = new PointF(ClientSize.Width / 2F, ClientSize.Height / 2F);

            // The head of the trail is fully opaque; the circles behind it fade out.
            int visible = Math.Max(1, Math.Min(NumberOfVisibleCircles, count));
            for (int i = 0; i < visible; i++)
            {
                int index = (_position - i + count) % count;
                double angle = 2 * Math.PI * index / count - Math.PI / 2;
                float x = centre.X + (float)(radius * Math.Cos(angle)) - diameter / 2F;
                float y = centre.Y + (float)(radius * Math.Sin(angle)) - diameter / 2F;
                using (var brush = new SolidBrush(Color.FromArgb(255 * (visible - i) / visible, ForeColor)))
                {
                    g.FillEllipse(brush, x, y, diameter, diameter);
                }
            }

            string text = null;
            if (TextDisplay == TextDisplayModes.Percentage && ShowPercentage)
                text = string.Format("{0:0}%", _percentage);
            else if (TextDisplay == TextDisplayModes.Text)
                text = Text;

            if (!string.IsNullOrEmpty(text))
            {
                TextRenderer.DrawText(g, text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
