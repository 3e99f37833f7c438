/*
 * Models a dashboard that renders through PbiVisualRenderer using its render size, embed URL,
 * settings, Id and title. GetTitle returns Title, which ToString also shows. Clone builds a deep
 * copy by cloning each tile, widget and datasource into new lists.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// A dashboard renders as one embedded dashboard page.
    /// </summary>
    public class PbiDashboard : PbiRenderableElementBase, IPbiElement
    {
        public override PbiElementType ElementType => PbiElementType.Dashboard;

        /// <summary>
        /// Null until the tiles are loaded.
        /// </summary>
        public List<PbiDashboardTile> Tiles { get; set; }

        public string DisplayName { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Excluded from XML and JSON output, so a deserialized dashboard keeps the empty list from
        /// the initializer.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public List<PbiWidget> Widgets { get; set; } = new List<PbiWidget>();

        [XmlIgnore]
        [JsonIgnore]
        public List<PbiDatasource> Datasources { get; set; } = new List<PbiDatasource>();

        public override string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings)
        {
            return PbiVisualRenderer.CreatePbiDashboardHtml(renderSize.Width, renderSize.Height, EmbedUrl, settings, Id, GetTitle());
        }

        public override string ToString()
        {
            return $"Dashboard: {GetTitle()}";
        }

        public override string GetTitle()
        {
            return Title;
        }

        public override IPbiRenderableElement Clone()
        {
            var p = new PbiDashboard();
            p.Id = Id;
            p.DisplayName = DisplayName;
            p.Title = Title;
            p.EmbedUrl = EmbedUrl;
            p.WebUrl = WebUrl;
            p.Group = Group;

            // A null Tiles stays null in the copy, keeping the not-loaded state instead of
            // becoming an empty list.
            if (Tiles != null)
            {
                p.Tiles = new List<PbiDashboardTile>();
                foreach (var tile in Tiles)
                {
                    // Each copied tile has a null Dashboard, because tile cloning does not copy
                    // that reference.
                    p.Tiles.Add(tile.Clone() as PbiDashboardTile);
                }
            }

            // Widgets and Datasources are read without a null check, so neither may be set to
            // null.
            foreach (var w in Widgets)
            {
                p.Widgets.Add(w.Clone() as PbiWidget);
            }

            foreach (var d in Datasources)
            {
                p.Datasources.Add(d.Clone() as PbiDatasource);
            }

            return p;
        }
    }
}
