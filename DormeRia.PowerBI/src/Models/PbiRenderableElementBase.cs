/*
 * Abstract base for Power BI elements that can be rendered. It holds identity, URLs, frame
 * settings and the results of the last render, while subclasses supply the element type, title,
 * cloning and HTML. GetRenderDimensions turns an available size into the size to render, according
 * to RenderSettings. Tag and Group are excluded from XML and JSON serialization.
 */
using Newtonsoft.Json;
using System.Drawing;
using System.Xml.Serialization;

namespace DormeRia.PowerBI.Models
{
    public abstract class PbiRenderableElementBase : IPbiRenderableElement
    {
        public abstract PbiElementType ElementType { get; }

        public string Id { get; set; }
        public string Title { get; set; }
        public abstract string GetTitle();
        public string EmbedUrl { get; set; }
        public string WebUrl { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public object Tag { get; set; }

        /// <summary>
        /// Because it is ignored by both serializers, Group comes back null after deserialization
        /// and has to be set again by the caller.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public PbiGroup Group { get; set; }

        public FrameRenderSettings RenderSettings { get; set; }
        public string Parent { get; set; }
        public Size LastRenderedSize { get; set; }
        public float? LastRenderScale { get; set; }
        public PBIRenderItemResultStatus LastRenderStatus { get; set; }
        public string LastRenderStatusMessage { get; set; }

        public abstract IPbiRenderableElement Clone();

        public virtual string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings)
        {
            //Cannot be called by directly, must be implemented in the child classes
            return null;
        }

        /// <summary>
        /// Returns the input unchanged when RenderSettings is null or the mode matches no case. For
        /// example, with 800x600 available, ProportionalWidth and RenderHeight 400 give 800x400,
        /// while Fixed uses RenderWidth and RenderHeight and ignores the input.
        /// </summary>
        public Size GetRenderDimensions(Size size)
        {
            if (RenderSettings == null) return size;



            int width = size.Width, height = size.Height;
            switch (RenderSettings.RenderSizeMode)
            {
                case RenderSizeMode.Maximum:
                    width = size.Width;
                    height = size.Height;
                    break;
                case RenderSizeMode.Fixed:
                    width = RenderSettings.RenderWidth;
                    height = RenderSettings.RenderHeight;
                    break;
                case RenderSizeMode.ProportionalWidth:
                    width = size.Width;
                    height = RenderSettings.RenderHeight;
                    break;
                case RenderSizeMode.ProportionalHeight:
                    width = RenderSettings.RenderWidth;
                    height = size.Height;
                    break;
            }

            return new Size(width, height);
        }


    }
}
