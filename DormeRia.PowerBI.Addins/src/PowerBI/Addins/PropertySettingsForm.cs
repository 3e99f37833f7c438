/*
 * Dialog for editing the workspace, report and section IDs of one Power BI element. The
 * constructor builds the designer controls, then SetupGUI shows the fields that suit the element
 * type. It fills each shown text box and copies the same value into the matching Old* field,
 * taking the workspace ID from the element's embed URL through ExtractWorkspaceIdFromURL. When OK
 * is clicked, each old value and the edited text go in pairs to
 * RenderItemsHelper.ReplaceReportProperties.
 */
using DevComponents.DotNetBar.Controls;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Helpers;
using DormeRia.PowerBI.Models;
using System;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// Configurations
    /// </summary>
    public partial class PropertySettingsForm : CloseWithEscapeForm
    {

        #region private fields

        #endregion

        #region public properties
        /// <summary>
        /// Set only in the constructor; SetupGUI reads it, and UpdatePBIElement hands it to the
        /// helper.
        /// </summary>
        public IPbiRenderableElement PbiElement { get; }
        /// <summary>
        /// The Old* fields keep the values shown when the form opened, so the helper gets before
        /// and after values even if the user edits the text boxes.
        /// </summary>
        public string OldWorkspaceID;
        public string OldDashboardID;
        public string OldReportID;
        public string OldReportSection;



        #endregion

        #region public methods

        /// <summary>
        /// InitializeComponent must run before SetupGUI, because SetupGUI writes to text boxes and
        /// toggles controls that only exist after it.
        /// </summary>
        public PropertySettingsForm(IPbiRenderableElement pbielement)
        {
            InitializeComponent();
            PbiElement = pbielement;
            SetupGUI();
        }

        public static string ExtractWorkspaceIdFromURL(string url)
        {
            // found gates every later attempt, so an earlier pattern wins even when a later one
            // would also match.
            string workspaceID = "";
            bool found = false;
            
            
            //embed for organizations?? ignore

            //https://app.powerbi.com/groups/{0}/reports/{1}/{2}/?chromeless={3}

            if (!found)
            {                
                // Needs three segments after the group ID; the page segment ends at '/', '?' or a
                // line break.
                var reportInWorkspaceRegex = new Regex(@"powerbi\.com/groups/(?<GroupId>[^/]+)/reports/(?<ReportId>[^/]+)/(?<ReportPage>[^/?\r\n]+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                var match = reportInWorkspaceRegex.Match(url);
                if (match.Success)
                {
                    workspaceID = match.Groups["GroupId"].Value;
                    found = true;
                }
            }

            //https://msit.powerbi.com/groups/{0}/{1}

            if (!found)
            {
                // Looser fallback that accepts any single segment after the group ID. A report URL
                // without a page, such as ".../groups/abc/reports/r1", lands here and still
                // returns "abc".
                var subAreaPathRegex = new Regex(@"powerbi\.com/groups/(?<GroupId>[^/]+)/(?<Dashboards>[^/?\r\n]+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                var match = subAreaPathRegex.Match(url);
                if (match.Success)
                {
                    workspaceID = match.Groups["GroupId"].Value;
                    found = true;
                }
            }

            //https://app.powerbi.com/reportEmbed?reportId={0}&groupId={1}&filterPaneEnabled=false&navContentPaneEnabled=false
            if (!found)
            {
                // The groupId part is optional, so "reportEmbed?reportId=x" matches with an empty
                // GroupId and the method returns "". When present, the capture needs at least two
                // characters.
                var reportEmbedGroupIdRegex = new Regex(@"https\://app\.powerbi\.com/reportEmbed\?reportId=(?<ReportId>[^&]+)(?:\&groupId=(?<GroupId>([a-zA-Z0-9\-]|me)([^&]+)))?", RegexOptions.IgnoreCase);
                var match = reportEmbedGroupIdRegex.Match(url);

                if (match.Success)
                {
                    workspaceID = match.Groups["GroupId"].Value;
                    found = true;
                }
            }


            if (!found)
            {
                var reportEmbedRegex = new Regex(@"https\://app\.powerbi\.com/reportEmbed\?reportId=(?<ReportId>[a-zA-Z0-9\-]{36})(?:\&groupId=(?<GroupId>([a-zA-Z0-9\-]{36}|me)))?", RegexOptions.IgnoreCase);
                var match = reportEmbedRegex.Match(url);

                if (match.Success)
                {
                    workspaceID = match.Groups["GroupId"].Value;
                    found = true;
                }
            }


            //https://app.powerbi.com/dashboardEmbed?dashboardId={0}&groupId={1}
            if (!found)
            {
                // The groupId is optional here too, so a dashboard URL without one returns "".
                var dashboardEmbedRegex = new Regex(@"https\://app\.powerbi\.com/dashboardEmbed\?dashboardId=(?<DashboardId>[a-zA-Z0-9\-]{36})(?:\&groupId=(?<GroupId>([a-zA-Z0-9\-]{36}|me)))?", RegexOptions.IgnoreCase);
                var match = dashboardEmbedRegex.Match(url);

                if (match.Success)
                {
                    workspaceID = match.Groups["GroupId"].Value;
                    found = true;
                }
            }

            //https://app.powerbi.com/embed?dashboardId={0}&tileId={1}&groupId={2}&config={3}
            if (!found)
            {
                // The tileId must come directly after dashboardId, and groupId can only follow
                // tileId; any other parameter order does not match.
                var tileEmbedRegex = new Regex(@"https\://app\.powerbi\.com/embed\?dashboardId=(?<DashboardId>[a-zA-Z0-9\-]{36})(?:\&tileId=(?<TileId>[a-zA-Z0-9\-]{36}))(?:\&groupId=(?<GroupId>([a-zA-Z0-9\-]{36}|me)))?", RegexOptions.IgnoreCase);
                var match = tileEmbedRegex.Match(url);

                if (match.Success)
                {
                    workspaceID = match.Groups["GroupId"].Value;
                    found = true;
                }
            }




            return workspaceID;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Only Report and ReportVisual are handled. For any other type the controls keep their
        /// designer state and the Old* fields stay null.
        /// </summary>
        private void SetupGUI()
        {
            switch (PbiElement.ElementType)
            {
                case PbiElementType.Report:

                    ChangeElements(PbiElementType.Report);

                    OldReportID = txtCurrentReportID.Text = PbiElement.Id;
                    // The workspace comes from parsing the embed URL, not from a property of the
                    // element.
                    OldWorkspaceID = txtCurrentWorkspaceID.Text = ExtractWorkspaceIdFromURL(PbiElement.EmbedUrl);

                    break;
                    
                case PbiElementType.ReportVisual:

                    ChangeElements(PbiElementType.ReportVisual);

                    OldReportID = txtCurrentReportID.Text = PbiElement.Id;
                    OldWorkspaceID = txtCurrentWorkspaceID.Text = ExtractWorkspaceIdFromURL(PbiElement.EmbedUrl);

                    // The cast throws if a ReportVisual element is not a PbiReportVisual. The name
                    // of the visual's page becomes the report section.
                    var visual = (PbiReportVisual)PbiElement;
                    OldReportSection = txtReportSection.Text = visual.Page.Name;

                    break;
     
            }
          


        }

        /// <summary>
        /// btOk's DialogResult is OK, so the form closes after this handler runs. Cancel closes it
        /// without calling the helper.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            UpdatePBIElement();
        }
        private void UpdatePBIElement()
        {
            // For a plain Report, OldReportSection is null and the hidden section box still holds
            // its designer text.
            RenderItemsHelper.ReplaceReportProperties(
                PbiElement, 
                OldWorkspaceID, txtCurrentWorkspaceID.Text,
                OldDashboardID, txtCurrentDashboardID.Text,
                OldReportID, txtCurrentReportID.Text,
                OldReportSection, txtReportSection.Text);

        }
        #endregion

        /// <summary>
        /// The dashboard and report ID pairs sit at the same spot on the form, so exactly one of
        /// those pairs is made visible.
        /// </summary>
        private void ChangeElements(PbiElementType type)
        {
            if(type == PbiElementType.Report || type == PbiElementType.ReportVisual)
            {
               
                this.lblCurrentDashboadID.Visible = false;
                this.txtCurrentDashboardID.Visible = false;

                this.lblCurrentreportID.Visible = true;
                this.txtCurrentReportID.Visible = true;

                this.lblReportSection.Visible = false;
                this.txtReportSection.Visible = false;

                // The section fields are hidden first and only shown again for visuals.
                if (type == PbiElementType.ReportVisual)
                {
                    this.lblReportSection.Visible = true;
                    this.txtReportSection.Visible = true;
                }

            }
            else if (type == PbiElementType.Dashboard || type == PbiElementType.DashboardTile)
            {

                this.lblCurrentDashboadID.Visible = true;
                this.txtCurrentDashboardID.Visible = true;

                this.lblCurrentreportID.Visible = false;
                this.txtCurrentReportID.Visible = false;

                this.lblReportSection.Visible = false;
                this.txtReportSection.Visible = false;
            }

        }
    }
}
