using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// Report visual setting.
    /// </summary>
    public class PbiReportVisual : PbiRenderableElementBase
    {
        public override PbiElementType ElementType => PbiElementType.Visual;

        /// <summary>
        /// Link to the PowerBI Report page CacheObject.
        /// </summary>
        public PbiReport.ReportPage Page
        {
            get => this.page;
            set => this.page = value;
        }

        /// <summary>
        /// Gets or sets the base filter. Any changes to saved filters can be restored using this filter.
        /// Saved filters will be set when a previous render session has run and the visual filters have changed internally.
        /// </summary>
        /// <value>
        /// The base filter.
        /// </value>
        [XmlIgnore]
        [JsonIgnore]
        public PbiReport.ReportFilters BaseFilters
        {
            get => this.baseFilters;
            set => this.baseFilters = value;
        }

        /// <summary>
        /// Gets or sets the saved filters.
        /// Set when a render session has run and changes are detected in the filters.
        /// </summary>
        /// <value>
        /// The saved filters.
        /// </value>
        public PbiReport.ReportFilters SavedFilters
        {
            get => this.savedFilters;
            set => this.savedFilters = value;
        }


        /// <summary>
        /// PowerBI visual name.
        /// </summary>
        /// <value>
        /// The name of the visual.
        /// </value>
        public string VisualName
        {
            get => this.visualName;
            set => this.visualName = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [export enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [export enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ExportEnabled
        {
            set => this.exportEnabled = value;
            get => this.exportEnabled;
        }

        /// <summary>
        /// Gets or sets the filter settings.
        /// </summary>
        /// <value>
        /// The filter settings.
        /// </value>
        public Dictionary<string, PBIFilterSettingsModel> FilterSettings
        {
            get => this.filterSettings;
            set => this.filterSettings = value;
        }

        public override string ToString()
        {
            return $"{this.VisualName} *";
        }

        /// <summary>
        /// Page must be set before calling; a missing RenderSettings falls back to a zero delay.
        /// The filters come with the settings.
        /// </summary>
        public override string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings)
        {
            // Only DelayBeforeRender is passed through; DelayBeforeRenderEnabled is not consulted
            // here, so a stored delay applies even when that flag is false.
            return PbiVisualRenderer.CreatePbiReportVisualHtml(renderSize.Width, renderSize.Height, EmbedUrl, Page.Name, settings, VisualName, Id, Title, ExportEnabled, RenderSettings?.DelayBeforeRender ?? 0);
        }

        /// <summary>
        /// Throws if Page or Page.ParentReport is null. Example: report "Sales" with visual "Map" gives
        /// "Sales &gt; Map".
        /// </summary>
        public override string GetTitle()
        {
            return $"{this.Page.ParentReport.Title} > {this.VisualName}";
        }

        /// <summary>
        /// MemberwiseClone shares Page, filters and RenderSettings with the original; only
        /// FilterSettings is rebuilt so edits to the copy's filter settings stay separate.
        /// </summary>
        public override IPbiRenderableElement Clone()
        {
            PbiReportVisual model = this.MemberwiseClone() as PbiReportVisual;
            model.FilterSettings = new Dictionary<string, PBIFilterSettingsModel>();
            // Throws if FilterSettings is null; duplicate keys cannot occur because the source is
            // itself a dictionary.
            foreach (var kv in this.FilterSettings)
            {
                // Each value must be non-null and its Clone must return a PBIFilterSettingsModel,
                // or the cast fails.
                model.FilterSettings.Add(kv.Key, (PBIFilterSettingsModel)kv.Value.Clone());
            }
            return model;
        }

        private PbiReport.ReportPage page;
        private PbiReport.ReportFilters baseFilters;
        private PbiReport.ReportFilters savedFilters;
        private string visualName;
        private bool exportEnabled;
        private Dictionary<string, PBIFilterSettingsModel> filterSettings;
    }
}
