using System.Drawing;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// A catalog element that can be rendered into a picture.
    /// </summary>
    public interface IPbiRenderableElement : IPbiElement
    {
        string Id { get; set; }
        string EmbedUrl { get; set; }
        string WebUrl { get; set; }
        string Parent { get; set; }
        FrameRenderSettings RenderSettings { get; set; }
        Size LastRenderedSize { get; set; }
        float? LastRenderScale { get; set; }
        PBIRenderItemResultStatus LastRenderStatus { get; set; }
        string LastRenderStatusMessage { get; set; }

        string GetTitle();
        string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings);
        Size GetRenderDimensions(Size size);
        IPbiRenderableElement Clone();
    }
}
