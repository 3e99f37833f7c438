/*
 * Represents a paginated report by its Name, which serves as both its title and its display text.
 * It renders as report HTML from its embed URL at the requested size.
 */
using System.Drawing;

namespace DormeRia.PowerBI.Models
{
    public class PbiPaginatedReport : PbiRenderableElementBase
    {
        public override PbiElementType ElementType { get { return PbiElementType.PaginatedReport; } }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public override string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings)
        {
            // Width and height come from renderSize and the title comes from Name.
            return PbiVisualRenderer.CreatePbiReportHtml(renderSize.Width, renderSize.Height, EmbedUrl, null, settings, GetTitle());
        }
      
        public override string GetTitle()
        {
            return this.Name;
        }

        /// <summary>
        /// Returns null instead of a copy, so callers get no clone of this element.
        /// </summary>
        public override IPbiRenderableElement Clone()
        {
            return null;
        }
    }
}
