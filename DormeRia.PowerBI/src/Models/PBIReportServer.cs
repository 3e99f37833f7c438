/*
 * Describes a report server entry that fits the renderable element interface but produces no
 * output of its own: both HTML builders and Clone return null, and the render size is passed back
 * unchanged. The other properties only store the identity, links, render settings and the outcome
 * of the last render. GetTitle returns Title as stored, which may be null.
 */
using Newtonsoft.Json;
using System.Drawing;
using System.Net.Http;

namespace DormeRia.PowerBI.Models
{
    public class PBIReportServer : IPbiRenderableElement
    {
        public PbiElementType ElementType
        {
            get;
        } = PbiElementType.ReportServer;

        public object Tag
        {
            get;
            set;
        }

        public string Title { get; set; }

        public string Id { get; set; }

        public string EmbedUrl { get; set; }

        public string WebUrl { get; set; }

        public string Parent { get; set; }

        public FrameRenderSettings RenderSettings { get; set; }

        public Size LastRenderedSize { get; set; }

        public float? LastRenderScale { get; set; }

        public PBIRenderItemResultStatus LastRenderStatus { get; set; }

        public string LastRenderStatusMessage { get; set; }

        /// <summary>
        /// Returning null means code that copies elements gets no copy for this type.
        /// </summary>
        public IPbiRenderableElement Clone()
        {
            return null;
        }

        /// <summary>
        /// Both CreateHtml overloads return null regardless of the size or margins passed in.
        /// </summary>
        public string CreateHtml(Size renderSize, int hMargin, int vMargin, PbiCreateHtmlSettings settings)
        {
            return null;
        }

        public string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings)
        {
            return null;
        }

        /// <summary>
        /// No scaling or margins are applied here, so 800x600 in gives 800x600 out.
        /// </summary>
        public Size GetRenderDimensions(Size size)
        {
            return size;
        }

        public string GetTitle()
        {
            return this.Title;
        }
    }
}
