using System.Collections.Generic;
using System.Drawing;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// A source of a dashboard tile's content, such as the report behind a report tile.
    /// </summary>
    public interface PbiDatasource
    {
        IPbiRenderableElement Clone();
    }

    /// <summary>
    /// A visual placed on a report page or a dashboard, with its bounds.
    /// </summary>
    public class PbiWidget
    {
        public Rectangle Bounds { get; set; }

        public Size ToSizeBounds()
        {
            return Bounds.Size;
        }

        public PbiWidget Clone()
        {
            return (PbiWidget)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// The report page behind a report tile, with its widgets by name.
    /// </summary>
    public class PbiReportPage
    {
        public string Name { get; set; }
        public Dictionary<string, PbiWidget> Widgets { get; set; } = new Dictionary<string, PbiWidget>();
    }
}
