/*
 * Holds the options for rendering one frame: absolute width and height with their enable switches,
 * a pre-render delay, a resize mode and time stamp settings. The two absolute switches together
 * pick the sizing mode, and the integer render size is taken from the absolute values. Clone gives
 * a copy whose values can change without touching the source, except for the shared TimeStamp
 * object.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// PBI Element Frame Render settings.
    /// </summary>
    public class FrameRenderSettings
    {
        public bool AbsoluteHeightEnabled { get => absoluteHeightEnabled; set => absoluteHeightEnabled = value; }

        /// <summary>
        /// Enabled alone, this gives ProportionalHeight; with AbsoluteHeightEnabled also true the
        /// mode becomes Fixed.
        /// </summary>
        public bool AbsoluteWidthEnabled { get => absoluteWidthEnabled; set => absoluteWidthEnabled = value; }

        public double AbsoluteHeight { get; set; }

        public double AbsoluteWidth { get; set; }

        public double DelayBeforeRender { get; set; }

        public bool DelayBeforeRenderEnabled {
            get { return delayBeforeRenderEnabled; }
            set { delayBeforeRenderEnabled = value; }
        }

        public bool UserControlledWaitDelayEnabled {
            get => userControlledWaitDelayEnabled; set => userControlledWaitDelayEnabled = value;
        }

        public ViewResizeMode ViewResize { get; set; }

        public TimeStampSettings TimeStamp { get; set; }

        /// <summary>
        /// Sizing mode derived from the absolute width and height switches.
        /// </summary>
        public RenderSizeMode RenderSizeMode =>
            AbsoluteWidthEnabled && AbsoluteHeightEnabled ? RenderSizeMode.Fixed
            : AbsoluteWidthEnabled ? RenderSizeMode.ProportionalHeight
            : AbsoluteHeightEnabled ? RenderSizeMode.ProportionalWidth
            : RenderSizeMode.Maximum;

        /// <summary>
        /// The cast truncates toward zero, so an AbsoluteWidth of 640.9 gives 640.
        /// </summary>
        public int RenderWidth => (int)AbsoluteWidth;

        public int RenderHeight => (int)AbsoluteHeight;

        /// <summary>
        /// The size last asked for when rendering.
        /// </summary>
        public System.Drawing.Size TargetSize { get; set; }

        public FrameRenderSettings()
        {
        }

        public FrameRenderSettings Clone()
        {
            // This is a shallow copy: numbers, switches and the TargetSize struct are copied, but
            // the clone and the original share the same TimeStamp object.
            return (FrameRenderSettings)this.MemberwiseClone();
        }

        /// <summary>
        /// All switches start false, so a new instance sizes as Maximum.
        /// </summary>
        private bool absoluteHeightEnabled;
        private bool absoluteWidthEnabled;
        private bool delayBeforeRenderEnabled;
        private bool userControlledWaitDelayEnabled;

        public enum ViewResizeMode
        {
            Auto,
            Adapt,
            Stretch
        }
    }
}
