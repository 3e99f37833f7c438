using System;
using System.Collections.Generic;
using System.Globalization;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// Rendering options passed to every element's CreateHtml; the pane switches default to
    /// true, so a new instance shows navigation, filter and bookmark panes and lists a report's pages.
    /// </summary>
    [Serializable]
    public class PbiCreateHtmlSettings
    {

        public bool ReportNavigationEnabled { get; set; } = true;
        public bool FilterPaneEnabled { get; set; } = true;
        public PbiReport.ReportFilters Filters { get; set; }
        public bool BookmarkPaneEnabled { get; set; } = true;
        public PbiReport.ReportBookmarks Bookmark { get; set; }
        public List<PbiReport.ReportSlicer> SlicerList { get; set; }
        public bool SkipEnumerationReportPages { get; set; }
        public PBIAccess PBIAccess { get; set; }
        /// <summary>
        /// Left null unless set; callers decide what a missing locale means.
        /// </summary>
        public System.Globalization.CultureInfo Locale { get; set; }


        public bool LiveView { get; set; } = true;
        public ExportDataType ExportDataType { get; set; }
        public string BackgroundColor { get; set; }
        public bool BackgroundTransparent { get; set; } = true;
    }
}
