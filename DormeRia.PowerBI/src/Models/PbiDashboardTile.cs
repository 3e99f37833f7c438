using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// One tile of a dashboard; a report tile renders through its report, any other tile embeds itself.
    /// </summary>
    public class PbiDashboardTile : PbiRenderableElementBase
    {
        private PbiDashboard _dashboard;

        public override PbiElementType ElementType => PbiElementType.DashboardTile;

        [XmlIgnore]
        [JsonIgnore]
        public PbiDashboard Dashboard
        {
            get => _dashboard;
            set => _dashboard = value;
        }

        public string Subtitle { get; set; }
        public string EmbedData { get; set; }
        public int RowSpan { get; set; }
        public int ColSpan { get; set; }
        public string ReportId { get; set; }
        public string DatasetId { get; set; }

        public PbiRenderableElementType Type { get; set; }
        public int TitleFontSize { get; set; }
        public int Row { get; set; }
        public int Col { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public List<PbiWidget> Widgets { get; set; } = new List<PbiWidget>();

        [XmlIgnore]
        [JsonIgnore]
        public List<PbiDatasource> Datasources { get; set; } = new List<PbiDatasource>();

        [XmlIgnore]
        [JsonIgnore]
        public object SubDatasource { get; set; }

        public override string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings)
        {
            var html = "";

            switch (Type)
            {
                case PbiRenderableElementType.DashboardReportTile:
                    // Report tiles need a PbiReport as the first datasource; an empty list throws
                    // here. A copy is changed, so the shared report keeps its page.
                    var report = (Datasources[0] as PbiReport)?.Clone() as PbiReport;
                    var reportPageName = "";
                    var reportVisualName = "";
                    var visualSize = renderSize;

                    //report tiles only work with a report page and a visual in it
                    if (SubDatasource is PbiReportPage reportPage)
                    {
                        reportPageName = reportPage.Name;

                        reportVisualName = Id;
                        var reportVisual = reportPage.Widgets[Id];
                        if (reportVisual != null)
                            visualSize = reportVisual.ToSizeBounds();  //html visual is the same size as it is in the report

                        html = PbiVisualRenderer.CreatePbiReportVisualHtml(visualSize.Width, visualSize.Height, report.EmbedUrl, reportPageName, settings, reportVisualName, report.Id, GetTitle(), false, 0);
                        break;
                    }
                    else
                    {
                        report.Page = null;
                        report.PageSectionName = null;
                    }

                    html = report.CreateHtml(visualSize, settings);

                    break;

                // The REST API gives no tile type: such a tile embeds itself from its embed URL.
                default:
                    html = PbiVisualRenderer.CreatePbiDashboardTileHtml(renderSize.Width, renderSize.Height, EmbedUrl, settings, Title);
                    break;
            }

            return html;
        }

        public override string ToString()
        {
            return $"Tile: {GetTitle()}";
        }

        public override string GetTitle()
        {
            return Subtitle;
        }

        /// <summary>
        /// Dashboard is not copied; a clone's Dashboard is null until it is set.
        /// </summary>
        public override IPbiRenderableElement Clone()
        {
            var p = new PbiDashboardTile();
            p.Id = Id;
            p.Type = Type;
            p.Title = Title;
            p.Subtitle = Subtitle;
            p.TitleFontSize = TitleFontSize;
            p.Row = Row;
            p.Col = Col;
            p.RowSpan = RowSpan;
            p.ColSpan = ColSpan;
            p.EmbedData = EmbedData;
            p.EmbedUrl = EmbedUrl;
            p.DatasetId = DatasetId;
            p.ReportId = ReportId;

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
