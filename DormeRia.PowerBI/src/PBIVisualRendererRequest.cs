using DormeRia.PowerBI.Models;
using System.Drawing;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Represents a request to render a powerbi element (report or dashboard)
    /// </summary>
    public class PbiVisualRendererRequest
    {
        /// <summary>
        /// Represents the dimensions used to render the element
        /// </summary>
        public Size RenderSize
        {
            // Size is a struct, so an unset value is 0 x 0 rather than null.
            get;
            set;
        }

        /// <summary>
        /// The html content to display
        /// </summary>
        public string Html
        {
            get;
            set;
        }

        /// <summary>
        /// The Power BI element (report / dashboard /element) to capture
        /// </summary>
        public IPbiRenderableElement PBIElement
        {
            get;
            set;
        }

        /// <summary>
        /// The maximum time interval (in seconds) to poll Power BI for content. This can vary based the report/dashboard definition and content
        /// </summary>
        public int MaxTimeout
        {
            // Measured in seconds; defaults to 0 when not assigned.
            get;
            set;
        }

        /// <summary>
        /// Tries to detect rendering failures showing up as all black image. This usually happens if a textbox that is covering report is present
        /// </summary>
        public bool AutoDetectBlackContent
        {
            // Off by default; the black check runs only when the caller turns it on.
            get;
            set;
        }

        /// <summary>
        /// Counterpart to AutoDetectBlackContent for an all-white result; false by default.
        /// </summary>
        public bool AutoDetectWhiteContent
        {
            get;
            set;
        }

        /// <summary>
        /// If set to 'true' you need to call PBIRenderer.CaptureCurrent() to have a current BMP snapshot saved by the renderer. This is useful for example when there are captcha to deal with in the PowerBi Element instead of an actual report/dashboard
        /// </summary>
        public bool ManualCaptureEnabled
        {
            // Only this assembly can set it, so outside callers cannot turn manual capture on here
            // directly.
            get;
            internal set;
        }
        /// <summary>
        /// Same name as the flag on PBIRenderRequest, but this one is publicly settable and false
        /// by default.
        /// </summary>
        public bool EnableDeveloperMode
        {
            get;
            set;
        }
    }
}
