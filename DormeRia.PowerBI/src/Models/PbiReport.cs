using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Drawing;
using System.Xml.Serialization;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// Power BI Report
    /// </summary>
    public class PbiReport : PbiRenderableElementBase
    {
        /// <summary>
        /// Gets the type of the PBI element
        /// </summary>
        /// <remarks>The value is always <see cref="PbiElementType.Report"/></remarks>
        /// <value>
        /// The type of the PBI element
        /// </value>
        public override PbiElementType ElementType { get; } = PbiElementType.Report;

        #region Report Page
        // Report Pages contained in this report
        public class ReportPage
        {
            public string Name { get; set; }
            public string DisplayName { get; set; }

            // chose for list because order matters, and we dont need anykind of sort ability.
            // maintaining the same order is an out-of-the-box feature
            public List<ReportPageVisual> Visuals { get; set; }

            // Back reference to the parent report
            [XmlIgnore]
            [JsonIgnore]
            public PbiReport ParentReport { get; set; }

            /// <summary>
            /// The render settings, base filters and parent back reference are excluded from
            /// serialization. After deserializing, they are null until set again. Excluding the
            /// back references also avoids a cycle when serializing.
            /// </summary>
            [JsonIgnore]
            [XmlIgnore]
            public FrameRenderSettings RenderSettings { get; set; }
            [JsonIgnore]
            [XmlIgnore]
            public ReportFilters BaseFilters { get; set; }
            /// <summary>
            /// The saved filters are serialized, unlike BaseFilters. This lets the user's filter
            /// state persist while the first loaded state stays in memory only.
            /// </summary>
            public ReportFilters SavedFilters { get; set; }

            /// <summary>
            /// Store the new filter settings for every Filter refresh
            /// </summary>
            public Dictionary<string, PBIFilterSettingsModel> FilterSettings { get; set; }

            public override string ToString()
            {
                // This returns null when DisplayName is unset.
                return this.DisplayName;
            }

            /// <summary>
            /// The page of the parent report, at the target size of the render settings.
            /// </summary>
            public string CreateHtml(PbiCreateHtmlSettings settings)
            {
                return PbiVisualRenderer.CreatePbiReportHtml(RenderSettings.TargetSize.Width, RenderSettings.TargetSize.Height, ParentReport?.EmbedUrl, Name, settings, ParentReport?.GetTitle());
            }
        }
        #endregion

        #region Report Page Visuals
        // Report Pages Visuals contained in a report page
        public class ReportPageVisual
        {
            public string DisplayName { get; set; }

            // Implicit visuals have a random name with prefix ImplicitVisual_
            public string VisualName { get; set; }

            // Back reference to parent report page
            [XmlIgnore]
            [JsonIgnore]
            public ReportPage ParentReportPage { get; set; }

            // Back reference to render settings
            [JsonIgnore]
            [XmlIgnore]
            public FrameRenderSettings RenderSettings { get; set; }

            [XmlIgnore]
            [JsonIgnore]
            public ReportFilters BaseFilters { get; set; }
            public ReportFilters SavedFilters { get; set; }

            public override string ToString()
            {
                return this.DisplayName;
            }
        }
        #endregion

        #region Report Filters 
        public class ReportFilters
        {
            public string VisualFilter { get; set; }
			public string PageFilter { get; set; }
			public string ReportFilter { get; set; }

			/// <summary>
			/// Copies the three filter strings into a new instance, so the saved filters can be
			/// changed without altering the base filters they started from.
			/// </summary>
			public ReportFilters CloneFilters()
            {
                return new ReportFilters
                {
                    VisualFilter = this.VisualFilter,
					PageFilter = this.PageFilter,
					ReportFilter = this.ReportFilter
				};
            }
        }
        #endregion

        #region Report Bookmark
        public class ReportBookmarks
        {
            public string ReportBookmark {  get; set; }
        }
        #endregion

        #region Report Slicers
        public class ReportSlicer
        {
            public string SlicerState { get; set; }
            public string VisualName {  get; set; }

			/// <summary>
			/// The arguments arrive in the order visualName, then slicerState, which is the reverse
			/// of the property order.
			/// </summary>
			public ReportSlicer(string visualName, string slicerState)
            {
                SlicerState = slicerState;
                VisualName = visualName;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the page.
        /// </summary>
        /// <value>
        /// The page.
        /// </value>
        public ReportPage Page { get; set; }

        /// <summary>
        /// Bookmarks
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public ReportBookmarks Bookmarks { get; set; }
        /// <summary>
        /// Gets or sets the saved bookmark.
        /// </summary>
        /// <value>
        /// The saved bookmark.
        /// </value>
        public ReportBookmarks SavedBookmark { get; set; }
        /// <summary>
        /// Gets or sets the selected bookmark.
        /// </summary>
        /// <value>
        /// The selected bookmark.
        /// </value>
        public ReportBookmarks SelectedBookmark { get; set; }
        /// <summary>
        /// Store the initial loaded slicers
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public List<ReportSlicer> BaseSlicers { get; set; }

		/// <summary>
		/// Store the new saved slicers
		/// </summary>
		public List<ReportSlicer> SavedSlicers { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; }

        public string PageSectionName { get; set; }
        #endregion

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Creates the HTML.
        /// </summary>
        /// <param name="renderSize">Size of the render.</param>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        public override string CreateHtml(Size renderSize, PbiCreateHtmlSettings settings)
        {
            // With no page yet the report itself is embedded, so the preview can list its pages. A
            // page must have its RenderSettings. The target size is written onto the shared settings
            // object, so it persists after the call and affects any other holder of the same settings.
            if (this.Page == null)
                return PbiVisualRenderer.CreatePbiReportHtml(renderSize.Width, renderSize.Height, EmbedUrl, null, settings, GetTitle());
            this.Page.RenderSettings.TargetSize = renderSize;

            // Rendering covers only the current page; the report itself adds no markup of its own.
            return this.Page.CreateHtml(settings);
        }

        /// <summary>
        /// Returns the title of this element to be used in rendering
        /// </summary>
        /// <returns>
        /// The title
        /// </returns>
        public override string GetTitle()
        {
            return this.Name;
        }

        #region ICloneable Members

        /// <summary>
        /// Clones the element.
        /// </summary>
        /// <returns></returns>
        public override IPbiRenderableElement Clone()
        {
            // Shallow copy: the clone shares the same Page object and BaseSlicers list, so
            // changing either through the clone also changes this report. SavedSlicers, Bookmarks,
            // SavedBookmark and SelectedBookmark are not carried over and stay null on the clone.
            PbiReport newElement = new PbiReport()
            {
                Id = this.Id,
                Title = this.Title,
                EmbedUrl = this.EmbedUrl,
                WebUrl = this.WebUrl,
                Group = this.Group,
                Name = this.Name,
				Page = this.Page,
                BaseSlicers = this.BaseSlicers,
			};

            return newElement;
        }
        #endregion

        /// <summary>
        /// Base slicers hold the state first loaded. They carry JsonIgnore and XmlIgnore, so they
        /// are lost on serialization and must be rebuilt after loading.
        /// </summary>
        public void AddBaseSlicerToList(ReportSlicer newSlicer)
        {
            // The list starts null, so it is created lazily here. An empty list therefore only
            // appears after the first add.
            if (this.BaseSlicers == null)
            {
                this.BaseSlicers = new List<ReportSlicer>();
            }
            this.BaseSlicers.Add(newSlicer);
        }
        /// <summary>
        /// Saved slicers are the state the user stored, and they are serialized. The list is
        /// created on first add, so it stays null until a slicer is added. Duplicates are not
        /// checked, so adding the same visual twice keeps both entries.
        /// </summary>
        public void AddSlicerToList(ReportSlicer newSlicer)
        {
            if (this.SavedSlicers == null)
            {
                this.SavedSlicers = new List<ReportSlicer>();
            }
            this.SavedSlicers.Add(newSlicer);
        }
    }
}
