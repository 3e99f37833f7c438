/*
 * A Windows Forms dialog that loads the user's Power BI workspaces, dashboards, tiles and reports
 * into a tree, with an embedded Chromium browser whose console output is fed back into the form.
 * The constructor restores saved window and checkbox state, builds a PowerBIService from app
 * settings, sizes the form to its screen, fills the render-delay combo, and wires a delayed text
 * filter for the tree and the browser's console event. The Load handler shows the status bar,
 * enables fillCatalogTimer and hooks browser resource interception to a BrowserResourcesManager.
 * LoadPbiVisualsCatalog authenticates and lists groups on a background worker, then adds one node
 * per group with Dashboards and Reports children, either filled at once or holding a placeholder
 * for later loading. Browser console messages that parse as JSON objects are passed to
 * ProcessPbiVisualEvents.
 */
using DevComponents.DotNetBar;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Models;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xilium.CefGlue.WindowsForms;
using static DormeRia.PowerBI.Addins.Helpers.SafeInvokeExtension;
using DevComponents.AdvTree;
using Serilog;
using System.Configuration;

namespace DormeRia.PowerBI.Addins
{
    public partial class PbiAddSmartShapes : AddInBase.UI.Forms.CloseWithEscapeForm
    {
        /// <summary>
        /// Built once in the constructor from configuration; LoadPbiVisualsCatalog uses it for
        /// authentication and for listing groups.
        /// </summary>
        readonly PowerBIService _service;

        /// <summary>
        /// Starts false and is set false again in the constructor after the controls are built.
        /// </summary>
        bool _afterCheckEventsDisabled;

        IPbiRenderableElement _currentRenderableElement;

        bool _ignoreFrameDimensionsChangeEvents = false;

        bool _ignorePbiTreeSelectedNodeChangedEvent = false;

        /// <summary>
        /// Captions of the two child nodes that CreateGroupItem adds under every workspace node.
        /// </summary>
        string DASHBOARDS_LIST_NODE_TEXT = "Dashboards";
        string REPORTS_LIST_NODE_TEXT = "Reports";

        /// <summary>
        /// Text and tag of the placeholder child put under Dashboards and Reports nodes when their
        /// content is not loaded yet; the tag value marks the node as a placeholder rather than
        /// data.
        /// </summary>
        string LoadingNodeText = "Loading...";

        string LoadingNodeTag = "Dummy";

        /// <summary>
        /// Wraps pbiTree and is created in the constructor; the delayed search callback calls it to
        /// filter nodes by text.
        /// </summary>
        private FilterTreeControler _filterTreeControler;
        private TypeAssistant _textChangedTypeAssistance;
        
        private List<PbiVisualNodeState> _pbiVisualNodesState = new List<PbiVisualNodeState>();
        /// <summary>
        /// Maps data keys, such as a group id or "GReports_" plus a group id, to tree nodes,
        /// comparing keys case-insensitively with the invariant culture. It is cleared together
        /// with the workspace nodes at the start of each catalog load.
        /// </summary>
        private Dictionary<string, TreeNodeAdv> _nodeDataKeys = new Dictionary<string, TreeNodeAdv>(StringComparer.InvariantCultureIgnoreCase);
        private Dictionary<string, PBIFilterSettingsModel> FilterSettingsDictionary = new Dictionary<string, PBIFilterSettingsModel>();

        /// <summary>
        /// Created in the Load handler; the browser's interception delegate asks this instance
        /// about every request.
        /// </summary>
        private Dormeria.PowerBI.CefGlue.BrowserResourcesManager _browserResourcesManager;

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private Xilium.CefGlue.WindowsForms.CefWebBrowser webControl;
        private System.Windows.Forms.ImageList imageList1;
        private DormeRia.PowerBI.Addins.AddInBase.UI.A1Panel browserPanel;
        private System.Windows.Forms.Timer fillCatalogTimer;
        private DevComponents.DotNetBar.TextBoxItem textBoxItem1;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem6;
        private DevComponents.DotNetBar.ExpandablePanel expandablePanel1;
        private DevComponents.DotNetBar.PanelEx bodyPanel;
        private DevComponents.DotNetBar.RibbonBar rbarAddShapes;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ItemContainer insertOptionsContainer;
        private DevComponents.DotNetBar.CheckBoxItem chkBoxOnePerSlide;
        private DevComponents.DotNetBar.CheckBoxItem chkStartWithNewSlide;
        private DevComponents.DotNetBar.PanelEx mainToolbarPanel;
        private DevComponents.DotNetBar.ExpandablePanel previewPanel;
        private DevComponents.DotNetBar.RibbonBar rbarFrameDimensions;
        private DevComponents.DotNetBar.ButtonItem btRefresh;
        private DevComponents.DotNetBar.CheckBoxItem chkCloseAfterInsert;
        private DevComponents.DotNetBar.CheckBoxItem chkUnckeckAllAfterInsert;
        private DevComponents.DotNetBar.ButtonItem btSetPredefinedSize;
        private DevComponents.DotNetBar.ButtonItem buttonSize1;
        private DevComponents.DotNetBar.ButtonItem buttonSize2;
        private DevComponents.DotNetBar.ButtonItem buttonSize3;
        private DevComponents.DotNetBar.ButtonItem buttonSize4;
        private DevComponents.DotNetBar.ButtonItem buttonSize5;
        private DevComponents.DotNetBar.ButtonItem buttonSize6;
        private DevComponents.DotNetBar.ButtonItem buttonSize7;
        private DevComponents.DotNetBar.ButtonItem buttonSize8;
        private DevComponents.DotNetBar.ButtonItem buttonSize9M;
        private DevComponents.DotNetBar.ButtonItem buttonSize9;
        private DevComponents.DotNetBar.ButtonItem buttonSize10M;
        private DevComponents.DotNetBar.ButtonItem buttonSize10;
        private DevComponents.DotNetBar.ButtonItem buttonSize11M;
        private DevComponents.DotNetBar.ButtonItem buttonSize11;
        private DevComponents.DotNetBar.ButtonItem buttonSize12M;
        private DevComponents.DotNetBar.ButtonItem buttonSize12;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem buttonItem12;
        private DevComponents.DotNetBar.ButtonItem buttonItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem9;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem buttonItem10;
        private DevComponents.DotNetBar.ButtonItem buttonItem11;
        private DevComponents.DotNetBar.ButtonItem btSizeThisScreen;
        private System.Windows.Forms.ContextMenuStrip contextMenuPbi;
        private System.Windows.Forms.ToolStripMenuItem reloadGroupToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonItem btReloadAll;
        private DevComponents.DotNetBar.ButtonItem btReloadGroupsOnly;
        private DevComponents.DotNetBar.ButtonItem btReloadSelected;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.DotNetBar.CheckBoxItem chkIncludeLinkToPowerBI;
        private Syncfusion.Windows.Forms.Tools.TreeViewAdv pbiTree;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonItem btAddItems;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private System.Windows.Forms.ToolStripMenuItem reloadReportToolStripMenuItem;
        private DevComponents.DotNetBar.RibbonBar rbarReportFilters;
        private DevComponents.DotNetBar.ButtonItem btShowHideFilters;
        private DevComponents.DotNetBar.ButtonItem btSaveFilters;
        internal System.Windows.Forms.PictureBox pictureBox2;
        internal System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.Bar barCatalog;
        private DevComponents.DotNetBar.ButtonItem buttonItem7;
        private DevComponents.DotNetBar.ButtonItem btReloadMain;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ButtonItem buttonItem14;
        private DevComponents.DotNetBar.ButtonItem buttonItem15;
        private DevComponents.DotNetBar.ButtonItem buttonItem16;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.TextBoxItem txtSearch;
        private DevComponents.DotNetBar.ButtonItem btClearFilter2;
        private DevComponents.DotNetBar.ItemContainer DimensionsContainer;
        private DevComponents.DotNetBar.ItemContainer itemContainer5;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.CheckBoxItem rbWidthAdapt;
        private DevComponents.DotNetBar.CheckBoxItem rbWidthAbsolute;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem2;
        private DevComponents.DotNetBar.ItemContainer itemContainer6;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem3;
        private DevComponents.DotNetBar.CheckBoxItem rbHeightAdapt;
        private DevComponents.DotNetBar.CheckBoxItem rbHeightAbsolute;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem4;
        private DevComponents.DotNetBar.LabelItem labelItem4;
        private DevComponents.DotNetBar.RibbonBar rbarCapture;
        private DevComponents.DotNetBar.ButtonItem btInteractiveSession;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem unCheckAllItemsToolStripMenuItem;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.DotNetBar.RibbonBar rbarRendering;
        private DevComponents.DotNetBar.ItemContainer renderDelayModeContainer;
        private DevComponents.DotNetBar.LabelItem labelItem3;
        private DevComponents.DotNetBar.ComboBoxItem cboxDelayRender;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.DotNetBar.Command commandHideTooltips;
        private DevComponents.DotNetBar.Bar formStatusBar;
        private DevComponents.DotNetBar.ProgressBarItem pbarStatus;
        private DevComponents.DotNetBar.ButtonItem btStopLoading;
        private DevComponents.DotNetBar.LabelItem lblStatus;
        private DevComponents.DotNetBar.RibbonBar rBarReportBookmarks;
        private DevComponents.DotNetBar.ButtonItem btSaveBookmarks;
        private DevComponents.DotNetBar.ButtonItem btShowHideBookmarks;
        private DevComponents.Editors.DoubleInput itemHeightAbsolute;
        private DevComponents.Editors.DoubleInput itemWidthAbsolute;
        private DevComponents.DotNetBar.ItemContainer ctnCommomSizes;

        public PbiAddSmartShapes()
        {
            // Declares a 96 DPI design baseline for automatic scaling before the controls are
            // built.
            AutoScaleDimensions = new SizeF(96f, 96f);
            InitializeComponent();

            _afterCheckEventsDisabled = false;

            // Runs after InitializeComponent because it writes into checkboxes that must already
            // exist.
            RestoreUIPreferences();

            // Four values come from app settings and the endpoint from the saved preferences; a
            // key missing from app settings reaches the service as null.
            _service = new PowerBIService(
                ConfigurationManager.AppSettings["powerbi:AuthorityURI"], 
                ConfigurationManager.AppSettings["powerbi:ResourceURI"], 
                ConfigurationManager.AppSettings["powerbi:AppId"],
                ConfigurationManager.AppSettings["powerbi:AppSecret"],
                GlobalContext.Preferences.PowerBiApiEndpoint);

            // Runs after RestoreUIPreferences, so the form size it sets replaces any saved width
            // and height; the restored Left and Top remain.
            AdjustCommomSizes();
            TitleText = "Power BI Visuals Selection";
            var appIsPowerPoint = GlobalContext.TargetApplication == OfficeApplications.Powerpoint;

            // Slide-related insert options are only usable when the host application is
            // PowerPoint.
            chkBoxOnePerSlide.Enabled = appIsPowerPoint;
            chkStartWithNewSlide.Enabled = appIsPowerPoint;
            cboxDelayRender.Items.Clear();
            // The first entry, "Automatic", carries the preference's default wait value at index
            // 0. The label lambda shows values in whole seconds, so 15000 is shown as "15 secs".
            cboxDelayRender.Items.Add(new ComboItemSeconds() { Text = "Automatic", Value = GlobalContext.Preferences.DefaultWaitRender, Index = 0 });
            ComboItemSeconds.FillComboSetValue(cboxDelayRender, 5000, 90000, 5000, GlobalContext.Preferences.DefaultWaitRender, 1, i =>
            {
                return $"{i / 1000} secs";
            }, false);

            ShowPbiLogo(false);

            // The tree takes the style manager's base color before the filter controller wraps it.
            pbiTree.MetroColor = StyleManager.MetroColorGeneratorParameters.BaseColor;
            _filterTreeControler = new FilterTreeControler(pbiTree);


            //Configure text changed type assistant for auto filtering without pressing search button
            _textChangedTypeAssistance = new TypeAssistant(() =>
            {
                this.SafeInvoke(() =>
                {
                    // Layout is suspended while nodes are filtered and resumed afterwards, so the
                    // form is laid out once rather than per node.
                    this.SuspendLayout();
                    _filterTreeControler.FilterNodesByTextMatch(txtSearch.Text.Trim());
                    //Enable clear filtering button only if there is info on the box
                    btClearFilter2.Enabled = txtSearch.Text.Trim().Length > 0;
                    this.ResumeLayout();
                });
            }, 400);


            // Every console message from the embedded browser goes to BrowserCtl_ConsoleMessage.
            webControl.ConsoleMessage += BrowserCtl_ConsoleMessage;
        }

        private void RestoreUIPreferences()
        {
            AddinPreferences preferences = GlobalContext.Preferences;
            // With no preferences, the designer's position, size and checkbox states stay as they
            // are.
            if (preferences != null)
            {
                // Rectangle.Empty means no area was saved; only a saved area is copied onto Left,
                // Top, Width and Height.
                if (preferences.PbiAddFormArea != Rectangle.Empty)
                {
                    Left = preferences.PbiAddFormArea.Left;
                    Top = preferences.PbiAddFormArea.Top;
                    Width = preferences.PbiAddFormArea.Width;
                    Height = preferences.PbiAddFormArea.Height;
                }

                // Restore controls state
                preferences.RestoreControlState(this.Name, chkBoxOnePerSlide);
                preferences.RestoreControlState(this.Name, chkStartWithNewSlide);
                chkIncludeLinkToPowerBI.Checked = preferences.SetPBIHyperlinks;
            }
        }

        private void AdjustCommomSizes()
        {
            // Screen.FromControl picks the screen that holds the largest part of the form.
            var thisScreen = Screen.FromControl(this).Bounds;
            btSizeThisScreen.Text = $"{thisScreen.Width} x {thisScreen.Height}";
            // On screens no larger than 1920x1080 the common-sizes container gets width 220, a
            // height of 30% of the screen and multi-line layout; a 1080-pixel-high screen gives
            // height 324.
            if (thisScreen.Width <= 1920 && thisScreen.Height <= 1080)
            {
                ctnCommomSizes.Size = new Size(220, (int) (thisScreen.Height * 0.3));
                ctnCommomSizes.MultiLine = true;
            }

            // The form is made 100 pixels smaller than the screen in each direction, so a
            // 1920x1080 screen gives a 1820x980 form.
            this.Height = thisScreen.Height - 100;
            this.Width = thisScreen.Width - 100;
        }

        private void PBIGroupDashboardTilesSelectionForm_Load(object sender, EventArgs e)
        {
            // The status bar shows a progress bar and waiting text while the catalog work is
            // pending.
            pbarStatus.Visible = true;
            lblStatus.Text = "Loading Power BI catalog. Please wait...";


            fillCatalogTimer.Enabled = true;

            ///Set default cursor
            this.Cursor = Cursors.Default;


            // The manager exists before the delegates that call it are assigned. Interception is
            // decided by the instance per request, while the resource handler comes from a static
            // call that ignores browser, frame and request.
            this._browserResourcesManager = new Dormeria.PowerBI.CefGlue.BrowserResourcesManager();
            this.webControl.CheckInterceptResourceHandler = (browser, frame, breq) => {
                return _browserResourcesManager.CheckInterceptResourceHandler(breq);
            };
            this.webControl.GetResourceHandler = (browser, frame, breq) => {
                return Dormeria.PowerBI.CefGlue.BrowserResourcesManager.GetResourceHandler();
            };
        }

        private void AdjustControlsWithDPI() {
            var scaleFactor = DPIAwareness.GetScalingFactor(this.Handle);

            // The preset-size button's fixed height scales from 81 pixels; a factor of 1.5 gives
            // 121 after the cast truncates 121.5.
            btSetPredefinedSize.FixedSize = new Size(0, (int)(81 * scaleFactor));
            txtSearch.Size = DPIAwareness.ConvertSizeUsingDpi(this.Handle, txtSearch.Size);
        }

        #region Load PBI Catalog & TreeView initial state methods
        /// <summary>
        /// Load Power BI catalog for the user.
        /// </summary>
        private void LoadPbiVisualsCatalog()
        {
            // The first root node holds the workspaces. Clearing its children and the key map
            // first means a reload does not duplicate nodes or keep stale keys.
            TreeNodeAdv nodeWorkspaces = pbiTree.Root.FirstNode;
            nodeWorkspaces.Nodes.Clear();
            _nodeDataKeys.Clear();
            // Both counters are captured by the worker delegate; step rises by one on every
            // report, and totalSteps is recalculated once the group count is known.
            var step = 1;
            var totalSteps = 20;
            // The delegate receives the worker and its event arguments; cancellation is flagged
            // through those arguments inside the loop.
            AsyncWorkForm.StartAsyncWorkWithErrorHandling((worker, wrkEvt) =>
            {
                try
                {
                    AsyncWorkForm.ReportProgress(worker, step++, totalSteps, "Authenticating User");
                    Log.Information("Asking for user authentication");
                    // Without the AuthType setting "ROPC" is used. Comparisons ignore case:
                    // "token" reuses an existing token, "ropc" uses username and password, "f5"
                    // passes GlobalContext.F5Authorization, and any other value falls through to
                    // AuthenticateWithCredentials.
                    string authType = ConfigurationManager.AppSettings["powerbi:AuthType"] ?? "ROPC"; // ROPC by defaults
                    if (String.Compare(authType, "token", true) == 0)
                    {
                        // Use existing pbi-cli token & other values
                        _service.UpdateAuthenticationResultFromPbi();
                    }
                    else if (String.Compare(authType, "ropc", true) == 0)
                    {
                        _service.AuthenticateWithUsernameAndPassword();
                    }
                    else if (String.Compare(authType, "f5", true) == 0)
                    {
                        _service.AuthenticateWithF5(GlobalContext.F5Authorization);
                    }
                    else
                    {
                        _service.AuthenticateWithCredentials();
                    }
                    string Aunth = "Auhenticated";
                    string AunthResult = "OK!";
                    Log.Information($"{Aunth}: {AunthResult}");

                    AsyncWorkForm.ReportProgress(worker, step++, totalSteps, "Authentication successful!");

                    AsyncWorkForm.ReportProgress(worker, step++, totalSteps, "Loading Workspaces");
                    var pbiGroups = _service.GetGroups();
                    // Ordinal comparison orders by character code, so "Zeta" sorts before "alpha".
                    pbiGroups.Sort((g1, g2) => string.Compare(g1.Name, g2.Name, StringComparison.Ordinal));
                    // My Workspace has no group id: its lists are asked for without one, and it comes first.
                    pbiGroups.Insert(0, new PbiGroup { Id = Guid.NewGuid().ToString("N"), Name = "My Workspace", Title = "My Workspace", IsMyWorkspace = true });
                    AsyncWorkForm.ReportProgress(worker, step++, totalSteps, "Workspaces finished loading");

                    AsyncWorkForm.ReportProgress(worker, step++, totalSteps, "Loading catalog...", true, Color.Navy);
                    // Fifteen steps are allotted per group plus three, so four groups including My
                    // Workspace give 63; the group loop itself reports no steps.
                    totalSteps = 3 + (pbiGroups.Count * 15); // Some logic to calculate the number of steps in this nested loop

                    AsyncWorkForm.ReportProgress(worker, step++, totalSteps, null, true, Color.Green);
                    foreach (PbiGroup pbiGroup in pbiGroups)
                    {
                        // Cancellation is checked before each group; on cancel, groups already
                        // added stay in the tree.
                        if (worker.CancellationPending == true) { wrkEvt.Cancel = true; return; }

                        // queryServices false and loadDashboardsAndReports false give each group
                        // only its two child nodes with placeholders, so no dashboards or reports
                        // are fetched here.
                        TreeNodeAdv nodeGroup = CreatePBIGroupTreeNode(pbiGroup, false, worker, false);
                        // The node is built on the worker and attached through SafeInvoke, so the
                        // tree is changed through the form.
                        this.SafeInvoke(() => nodeWorkspaces.Nodes.Add(nodeGroup));
                    }

                    AsyncWorkForm.ReportProgress(worker, step++, totalSteps, "Done loading catalog!", true, Color.Blue);
                    Application.DoEvents();
                }
                catch (ApplicationException errorMessage)
                {
                    Log.Error(errorMessage, errorMessage.Message);
                    MessageBox.Show(errorMessage.Message + @" Access denied!. Please retry.");
                }
            },
            new AsyncWorkFormStartupParams()
            {
                Title = "Loading Power BI catalog. Please wait...",
                ShowTaskList = false,
                EnableCancel = true,
                ParentForm = this
            });

            // Repaints the tree after the call that starts the work returns.
            pbiTree.Invalidate();
        }

        private TreeNodeAdv CreatePBIGroupTreeNode(PbiGroup pbiGroup, bool queryServices = true, BackgroundWorker worker = null, bool loadDashboardsAndReports = true, int step = -1, int totSteps = -1)
        {
            // The node shows the group's ToString text with image 1, has no checkbox and keeps the
            // group in Tag; it is keyed by the group id.
            TreeNodeAdv node = new TreeNodeAdv(pbiGroup.ToString()) { Tag = pbiGroup, LeftImageIndices = new[] { 1 }, ShowCheckBox = false };
            SetNodeDataKey(node, pbiGroup.Id);
            CreateGroupItem(node, pbiGroup, queryServices, worker, loadDashboardsAndReports, step, totSteps);
            return node;
        }

        private void CreateGroupItem(TreeNodeAdv groupNode, PbiGroup pbiGroup, bool queryServices, BackgroundWorker worker, bool addDashboardsAndReports = true, int step = -1, int totSteps = -1)
        {
            // The group keeps its own tree node in Tag, so group and node refer to each other.
            pbiGroup.Tag = groupNode;

            // Create Dashboards node
            TreeNodeAdv dashboardsNode = new TreeNodeAdv()
            {
                Text = DASHBOARDS_LIST_NODE_TEXT,
                LeftImageIndices = new[] { 3 }, //The dashboards group image
                ShowCheckBox = false,
                Tag = addDashboardsAndReports ? null : new PbiLazyGroup(),
            };
            // The "GDashboards_" and "GReports_" prefixes keep these keys apart from the group's
            // own key, which is its bare id.
            SetNodeDataKey(dashboardsNode, $"GDashboards_{pbiGroup.Id}");
            groupNode.Nodes.Add(dashboardsNode);

            // Create Reports node
            TreeNodeAdv reportsNode = new TreeNodeAdv()
            {
                Text = REPORTS_LIST_NODE_TEXT,
                LeftImageIndices = new[] { 7 },
                ShowCheckBox = false,
                Tag = addDashboardsAndReports ? null : new PbiLazyGroup(),
            };
            SetNodeDataKey(reportsNode, $"GReports_{pbiGroup.Id}");
            groupNode.Nodes.Add(reportsNode);

            // Eager branch: progress is reported with the caller's step and total, which stay -1
            // when none are given. When queryServices is false the group's own dashboards, tiles
            // and reports lists are passed in; when true, null is passed for each.
            if (addDashboardsAndReports)
            {
                // Create dashboards and Reports nodes
                BackgroundWorkerManager.CheckCancel(worker);
                AsyncWorkForm.ReportProgress(worker, step, totSteps, $"Loading Workspace <b>{pbiGroup.Name}</b>");
                AddGroupDashboards(dashboardsNode, pbiGroup, // Also renders tiles
                     (pbiDashboard, dashboardNode) =>
                     {
                         BackgroundWorkerManager.CheckCancel(worker);
                         AsyncWorkForm.ReportProgress(worker, step, totSteps, $"Loading <b>{pbiGroup.Name}</b> > <b>{pbiDashboard.Title}</b>");
                         AddGroupDashboardTiles(dashboardNode, pbiDashboard, (pbiTile, pbiTileNode) =>
                         {
                             BackgroundWorkerManager.CheckCancel(worker);
                             AsyncWorkForm.ReportProgress(worker, step, totSteps, $"<b>{pbiGroup.Name}</b> > <b>{pbiDashboard.Title}</b> > <b>{pbiTile.Title}</b>");
                             // Each tile records the title of the dashboard it belongs to.
                             pbiTile.Parent = pbiDashboard.Title;
                             Application.DoEvents();
                         }, queryServices == false ? pbiDashboard.Tiles : null);
                     }, queryServices == false ? pbiGroup.Dashboards : null
                     );

                BackgroundWorkerManager.CheckCancel(worker);
                AddGroupReports(reportsNode, pbiGroup,
                    (pbiReport, dashboardNode) =>
                    {
                        BackgroundWorkerManager.CheckCancel(worker);
                        AsyncWorkForm.ReportProgress(worker, step, totSteps, $"Loading <b>{pbiGroup.Name}</b> > <b>{pbiReport.Title}</b>");
                    }, queryServices == false ? pbiGroup.Reports : null);
                // Returning here keeps filled lists from also getting a placeholder.
                return;
            }

            // Lazy loading: add placeholder nodes
            BackgroundWorkerManager.CheckCancel(worker);
            // The placeholder gives each list node a child before its content is fetched;
            // cancellation is checked before each of the two adds.
            dashboardsNode.Nodes.Add(new TreeNodeAdv() { Tag = LoadingNodeTag, Text = LoadingNodeText, ShowCheckBox = false });

            BackgroundWorkerManager.CheckCancel(worker);
            reportsNode.Nodes.Add(new TreeNodeAdv() { Tag = LoadingNodeTag, Text = LoadingNodeText, ShowCheckBox = false });
        }

        private void BrowserCtl_ConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
            var msg = e.Message;
            JObject jmsg = null;
            // Only messages starting with "{" are parsed; plain text such as "hello" or a JSON
            // array such as "[1,2]" is dropped.
            if (msg.StartsWith("{", StringComparison.Ordinal)) {
                try
                {
                    // A parse failure, for example on "{bad", is caught and leaves jmsg null, so
                    // the message is ignored rather than raised.
                    jmsg = JObject.Parse(msg);
                }
                catch
                {
                }
            }

            if (jmsg == null)
                return;

            // Only a parsed JSON object reaches the visual event handler.
            ProcessPbiVisualEvents(jmsg);
        }
        #endregion

    }
}
