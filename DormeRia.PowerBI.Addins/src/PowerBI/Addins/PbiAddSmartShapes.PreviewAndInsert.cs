/*
 * Drives the preview pane and the insert action of the smart-shapes form. Selecting a tree node
 * wraps its tag (dashboard, tile, report page or page visual) as a renderable element, merges its
 * saved filters with the filter settings read from the document properties, builds embed HTML and
 * loads it into the embedded browser. Later filter changes and page switches reach the already
 * loaded page through JavaScript calls on the main frame. Inserting gathers the checked nodes, or
 * else the selected one, and renders them on a background worker. Each rendered image is pasted
 * into PowerPoint, Word or Outlook on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Cef;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Addins.License;
using DormeRia.PowerBI.Models;
using static DormeRia.PowerBI.Models.PbiReport;
using DevComponents.DotNetBar;
using Syncfusion.Windows.Forms.Tools;
using Xilium.CefGlue.WindowsForms;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using Dormeria.PowerBI.CefGlue;

namespace DormeRia.PowerBI.Addins
{
    public partial class PbiAddSmartShapes : AddInBase.UI.Forms.CloseWithEscapeForm
    {
        #region Filters

        /// <summary>
        /// Pushes filters into the page already loaded in the browser, without reloading it. Each
        /// base filter string is merged with FilterSettingsDictionary first. If neither a report
        /// page nor a page visual is selected, nothing happens.
        /// </summary>
        private void ApplyFiltersFromSettings(string baseReportFilters, string baseReportPageFilters, string baseReportPageVisualFilters)
        {
            var selected = pbiTree.SelectedNode?.Tag;
            bool isReportPageSelected = selected is ReportPage;
            bool isReportPageVisualSelected = selected is ReportPageVisual;

            if (isReportPageSelected)
            {
                var item = selected as ReportPage;
                var mergedPageFilters = FilePropertiesHelper.MergeFilters(baseReportPageFilters, this.FilterSettingsDictionary);
                var mergedReportFilters = FilePropertiesHelper.MergeFilters(baseReportFilters, this.FilterSettingsDictionary);
                // The page name and both merged filter strings are escaped by JsStringEncode
                // because they sit inside single-quoted JavaScript literals, two of them as
                // JSON.parse arguments.
                string js = $"setReportAndReportPageFilters('{JsStringEncode(item.Name)}',JSON.parse('{JsStringEncode(mergedReportFilters)}'),JSON.parse('{JsStringEncode(mergedPageFilters)}'))";
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }
            else if (isReportPageVisualSelected)
            {
                // For a visual, all three levels (report, page and visual) are merged before the
                // call.
                var mergedVisualFilters = FilePropertiesHelper.MergeFilters(baseReportPageVisualFilters, this.FilterSettingsDictionary);
                var mergedPageFilters = FilePropertiesHelper.MergeFilters(baseReportPageFilters, this.FilterSettingsDictionary);
                var mergedReportFilters = FilePropertiesHelper.MergeFilters(baseReportFilters, this.FilterSettingsDictionary);
                string js = $"setReportPageVisualFilters('{JsStringEncode(mergedReportFilters)}',JSON.parse('{JsStringEncode(mergedPageFilters)}'),JSON.parse('{JsStringEncode(mergedVisualFilters)}'))";
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }
        }

        private static string JsStringEncode(string value)
        {
            if (value == null) return string.Empty;
            var sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default:
                        if (c < 0x20 || c == '\u2028' || c == '\u2029' || c == '<' || c == '>')
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        #endregion 


        /// <summary>
        /// Handles a change of tree selection. It first enables the ribbon bars that suit the node
        /// type. It then renders the node only when its renderable element differs from
        /// _currentRenderableElement; otherwise it just refreshes the toolbar state.
        /// </summary>
        private void ProcessSelectedIndexChanged()
        {
            TreeNodeAdv node = pbiTree.SelectedNode;
            var isNodeReportPage = (node?.Tag is ReportPage);
            var isNodeVisualPage = node?.Tag is ReportPageVisual;
            var isNodeReport = (node?.Tag is PbiReport);
            var isNodeDashboard = (node?.Tag is PbiDashboard);
            var nodeIsTile = (node?.Tag is PbiDashboardTile);

            rbarRendering.Enabled = rbarFrameDimensions.Enabled =  isNodeReportPage || nodeIsTile || isNodeDashboard;
            rbarReportFilters.Enabled = isNodeReportPage || isNodeVisualPage;
            rBarReportBookmarks.Enabled = isNodeReportPage;
            // Reloading applies only to group nodes, whether eager or lazy.
            reloadGroupToolStripMenuItem.Enabled = btReloadSelected.Enabled = node?.Tag is PbiGroup || node?.Tag is PbiLazyGroup;
            
            if (isNodeReportPage)
            {
                var item = node.Tag as ReportPage;
                if (item.ParentReport != _currentRenderableElement)
                {
                    // The page is stored on its parent report before rendering, because the report
                    // is the element that gets rendered and it shows the page set here.
                    item.ParentReport.Page = item;
                    _currentRenderableElement = item.ParentReport;
                    RenderElement(_currentRenderableElement);
                }
                else
                {
                    SetUIForCurrentRenderableElement(false);
                }
                // The filter settings are reloaded from the document properties into
                // FilterSettingsDictionary before the page is selected through script.
                ReadWriteDataToFileProperties.ReadDocumentProperty(FilterSettingsDictionary);
                var filtersApplied = "true";
                var js = $"selectReportPage('{JsStringEncode(item.Name)}','{filtersApplied}')";
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }
            else if (isNodeVisualPage)
            {
                var item = node.Tag as ReportPageVisual;
                if (item.ParentReportPage != _currentRenderableElement)
                {
                    // A new PbiReportVisual wrapper is built from the visual each time this branch
                    // runs. It takes the report Id and EmbedUrl from the grandparent report. If
                    // the visual has no render settings, it gets a fresh FrameRenderSettings.
                    item.ParentReportPage.ParentReport.Page = item.ParentReportPage;
                    PbiReportVisual pbiReportVisual = new PbiReportVisual
                    {
                        Title = item.DisplayName,
                        Id = item.ParentReportPage.ParentReport.Id,
                        VisualName = item.VisualName,
                        Page = item.ParentReportPage,
                        RenderSettings = item.RenderSettings == null ? new FrameRenderSettings() : item.RenderSettings,
                        EmbedUrl = item.ParentReportPage.ParentReport.EmbedUrl,
                        Tag = item
                    };
                    _currentRenderableElement = pbiReportVisual;
                    var viewFiltersApplied = "filtersettings";
                    // The visual's filters are queried from the page currently loaded, before
                    // RenderElement replaces it with the new visual.
                    var js = $"queryReportPageVisualFilters('{JsStringEncode(item.VisualName)}','{viewFiltersApplied}')";
                    webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
                    RenderElement(pbiReportVisual);
                }
                else
                {
                    SetUIForCurrentRenderableElement(false);
                }
            }
            else
            {
                // Dashboards, tiles, reports and any other tag go through this path. A tag that
                // isn't an IPbiRenderableElement gives null, and RenderElement then returns early.
                IPbiRenderableElement element = node?.Tag as IPbiRenderableElement;
                if (_currentRenderableElement != element)
                {
                    _currentRenderableElement = element;
                    RenderElement(element);
                }
            }
            UpdateInsertToolbarContext();
        }

        /// <summary>
        /// Called when the browser finishes rendering. It only hides the loading indicators.
        /// </summary>
        private void OnPbiRenderComplete()
        {
            ShowPbiLogo(false);
        }

        /// <summary>
        /// Builds the embed HTML for an element at the browser's current size and loads it. It also
        /// sets the preview title and status text. Ribbon bars are toggled even when the method
        /// then returns early because the element or the selection is null.
        /// </summary>
        private void RenderElement(IPbiRenderableElement element)
        {
            var currentSelectedProperties = this.pbiTree?.SelectedNode?.Tag;
            var isNodeReportPage = currentSelectedProperties is ReportPage;
            var isVisualpage = currentSelectedProperties is ReportPageVisual;
            // Rendering controls are enabled for a report page, or for any non-null element unless
            // the selected tag is a whole PbiReport.
            var isCorrectElementType = (isNodeReportPage || (element != null && !(currentSelectedProperties is PbiReport)));

            rbarRendering.Enabled = rbarFrameDimensions.Enabled = isCorrectElementType ;
            rbarReportFilters.Enabled = (isNodeReportPage && element != null || (isVisualpage && element != null));

            if (element == null || currentSelectedProperties == null)
            {
                return;
            }

            this.SuspendLayout();

            bool showFilters = btShowHideFilters.Checked;
            bool showBookmarks = btShowHideBookmarks.Checked;

            // The filter and bookmark panes are shown only for reports and report visuals, and
            // only when their toggle buttons are checked.
            var renderSettings = new PbiCreateHtmlSettings
            {
                ReportNavigationEnabled = false,
                FilterPaneEnabled = showFilters && (element != null && element.ElementType == PbiElementType.Report || element != null && element.ElementType == PbiElementType.ReportVisual),
                BookmarkPaneEnabled = showBookmarks && (element != null && element.ElementType == PbiElementType.Report || element != null && element.ElementType == PbiElementType.ReportVisual),
                PBIAccess = new PBIAccess()
                {
                    AccessToken = GlobalContext.AuthenticationResult?.AccessToken,
                },
                Locale = GlobalContext.Preferences.DefaultCulture,
                LiveView = true
            };

            #region // handling filters logic

            // When SavedFilters exists, the merged strings are written back onto that same object,
            // so the page keeps the merged values afterwards.
            if (isNodeReportPage && element is PbiReport)
            {
                ReportPage reportPage = (ReportPage)currentSelectedProperties;
                element.RenderSettings = reportPage.RenderSettings;
                // apply saved filters to render item
                var mergedSavedFilters = reportPage.SavedFilters;
                if (mergedSavedFilters == null)
                {
                    mergedSavedFilters = new ReportFilters();
                }
                mergedSavedFilters.PageFilter = FilePropertiesHelper.MergeFilters(mergedSavedFilters?.PageFilter, this.FilterSettingsDictionary);
                mergedSavedFilters.ReportFilter = FilePropertiesHelper.MergeFilters(mergedSavedFilters?.ReportFilter, this.FilterSettingsDictionary);
                renderSettings.Filters = mergedSavedFilters;
                ((PbiReport)element).Page = reportPage;
            }
            if (isVisualpage && element is PbiReportVisual)
            {
                ReportPageVisual visualPage = (ReportPageVisual)currentSelectedProperties;
                element.RenderSettings = visualPage.RenderSettings;
                // apply saved filters to render item
                var mergedSavedFilters = visualPage.SavedFilters;
                if (mergedSavedFilters == null)
                {
                    mergedSavedFilters = new ReportFilters();
                }
                // The visual keeps its own saved VisualFilter. Its page and report filters come
                // from the parent page's SavedFilters if present, otherwise from the parent page's
                // BaseFilters. All three are then merged with FilterSettingsDictionary.
                if (visualPage.ParentReportPage != null)
                {
                    if (visualPage.ParentReportPage.SavedFilters != null)
                    {
                        mergedSavedFilters.PageFilter = visualPage.ParentReportPage.SavedFilters?.PageFilter;
                        mergedSavedFilters.ReportFilter = visualPage.ParentReportPage.SavedFilters?.ReportFilter;
                    }
                    else
                    {
                        mergedSavedFilters.PageFilter = visualPage.ParentReportPage.BaseFilters?.PageFilter;
                        mergedSavedFilters.ReportFilter = visualPage.ParentReportPage.BaseFilters?.ReportFilter;
                    }
                    
                }
                mergedSavedFilters.VisualFilter = FilePropertiesHelper.MergeFilters(mergedSavedFilters?.VisualFilter, this.FilterSettingsDictionary);
                mergedSavedFilters.PageFilter = FilePropertiesHelper.MergeFilters(mergedSavedFilters?.PageFilter, this.FilterSettingsDictionary);
                mergedSavedFilters.ReportFilter = FilePropertiesHelper.MergeFilters(mergedSavedFilters?.ReportFilter, this.FilterSettingsDictionary);
                renderSettings.Filters = mergedSavedFilters;
                ((PbiReportVisual)element).Tag = visualPage;
            }
            #endregion

            Size size = new Size(webControl.Width, webControl.Height);
            
            string html = element.CreateHtml(size, renderSettings);

            // For example, a dashboard with a null Title and Id "abc" gets the title "Dashboard
            // abc". Element types not listed keep an empty title.
            string newPreviewTitle = "";
            switch (element.ElementType)
            {
                case PbiElementType.Dashboard:
                    PbiDashboard dash = element as PbiDashboard;
                    newPreviewTitle = "Dashboard " + (dash.Title ?? dash.Id);
                    break;
                case PbiElementType.DashboardTile:
                    PbiDashboardTile tile = element as PbiDashboardTile;
                    newPreviewTitle = "Dashboard " + tile.Parent + " > Tile " + tile.Title;
                    break;
                case PbiElementType.Report:
                    newPreviewTitle = "Report " + element.Title;
                    break;
                case PbiElementType.ReportVisual:
                    newPreviewTitle = "Page Visual " + element.Title;
                    break;
                default:
                    break;
            }

            // Loading indicators stay visible until OnPbiRenderComplete or
            // StopPbiBrowserNavigation hides them.
            ShowPbiLogo(true); 
            lblStatus.Text = "Loading " + element.ToString() + "...";

            //Workaround to solve a security error that was happening because we load a file that references others files, see link:
            //https://bitbucket.org/chromiumembedded/cef/issues/1605/loading-data-uri-scheme-produces-security
            if (GlobalContext.Preferences.EnableDeveloperMode)
            {
                // In developer mode the HTML is written to a cached file and loaded through its
                // file URI. Otherwise it goes in as a data URI.
                Uri path = new Uri(PBICacheUtils.CreateHtmlFile(html, true));
                webControl.Browser.GetMainFrame().LoadUrl(path.AbsoluteUri);
            }
            else
            {
                webControl.Browser.GetMainFrame().LoadUrl(new HtmlString(html, true).ToDataUriString());
            }
            // The rendered element is kept on the browser control's Tag.
            webControl.Tag = element;
            previewPanel.TitleText = newPreviewTitle;
            this.ResumeLayout();

            SetUIForCurrentRenderableElement(false);

            // Could not find browser sub-process 
            if (!CefEngine.BrowserSubprocessIsRunning)
            {
                var msg = "The system on this computer denied execution of a required component of our rendering engine. Please see more info in the details text area.";
                var details = "There seems to exist on this computer a security policy or anti-virus blocking the execution of a critical component of PowerBITilesPro Addin.\r\n\r\nPlease make sure that following process can be executed under your current context:\r\n" + CefEngine.BrowserSubprocessPath + "\r\n\r\nCheck our FAQ area in https://www.product-site.example/ for help on how to possibly solve this problem.\r\n\r\nIf the problem continues please contact your IT Department or contact us via support@vendor-mail.example\r\n\r\nWe are sorry for this inconvenience.\r\n\r\nThe PowerBITiles team.\r\n\r\n";
                using (var f = new ErrorForm(msg, details))
                {
                    f.Text = "Problem detected with process execution policy";
                    f.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Shows or hides the stop button and the status progress bar together. The bar switches to
        /// marquee style while loading and back to standard style afterwards.
        /// </summary>
        private void ShowPbiLogo(bool showLoading)
        {
            this.SuspendLayout();
            btStopLoading.Visible = showLoading;
            pbarStatus.ProgressType = showLoading ? eProgressItemType.Marquee : eProgressItemType.Standard;
            pbarStatus.Visible = showLoading;
            this.ResumeLayout();
        }

        private void StopPbiBrowserNavigation()
        {
            // Each link in the chain is null-conditional, so calling this before the browser
            // exists does nothing beyond hiding the indicators.
            webControl?.Browser?.GetMainFrame()?.Browser.StopLoad();
            ShowPbiLogo(false);
        }

        /// <summary>
        /// Walks up from the selected node to the nearest PbiReport (ReportOnly) or PbiGroup
        /// (GroupOnly) and reloads that node. The loop stops at a node with no parent, so the root
        /// node itself is never matched. If no match is found, nothing happens.
        /// </summary>
        private void RefreshSelectedNode(RefreshMode mode)
        {
            var node = pbiTree.SelectedNode;
            if (node == null)
                return;
            if (mode == RefreshMode.ReportOnly)
            {
                while (node.Parent != null)
                {
                    if (node?.Tag is PbiReport)
                    {
                        // The report's child nodes are cleared before re-rendering, and the report
                        // node becomes the selection.
                        ClearChildTreeNodes(node);
                        var pbiElement = node.Tag as IPbiRenderableElement;
                        _currentRenderableElement = pbiElement;
                        RenderElement(pbiElement);
                        pbiTree.SelectedNode = node;
                        return;
                    }
                    node = node.Parent;
                }
            }
            else if (mode == RefreshMode.GroupOnly)
            {
                while (node.Parent != null)
                {
                    var currentTag = node?.Tag;
                    if (currentTag is PbiGroup)
                    {
                        ClearChildTreeNodes(node);
                        var pbiGroup = currentTag as PbiGroup;
                        // The group's children are rebuilt on a background worker, with dashboards
                        // and reports added back.
                        AsyncWorkForm.StartAsyncWorkWithErrorHandling(delegate (BackgroundWorker worker, DoWorkEventArgs args)
                        {
                            CreateGroupItem(node, pbiGroup, true, worker, addDashboardsAndReports: true);
                            AsyncWorkForm.ReportProgress(worker, 1, 1, "Done");
                            // The worker waits 500 ms after reporting Done before it finishes.
                            Thread.Sleep(500);
                        }
            , new AsyncWorkFormStartupParams
            {
                ParentForm = this,
                Title = "Loading Power BI catalog. Please wait..."
            });
                        return;
                    }
                    node = node.Parent;
                }
            }
        }

        #region event handlers

        private void txtSearch_btClearFilterClick(object sender, EventArgs e)
        {

        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Typing is forwarded to the typing-assistance helper instead of being acted on
            // directly.
            _textChangedTypeAssistance.TextChanged();
        }

        private void fillCatalogTimer_Tick(object sender, EventArgs e)
        {
            // The timer disables itself first, so the catalog is loaded only once per start of the
            // timer.
            fillCatalogTimer.Enabled = false;
            LoadPbiVisualsCatalog();
            // Expands the first child of the tree root after the catalog is filled.
            pbiTree.Root.FirstNode.Expanded = true;
            lblStatus.Text = "Power BI catalog loaded.";
            pbarStatus.Visible = false;
        }

        #endregion

        /// <summary>
        /// Checked nodes take precedence over the selection. Only when none are checked is the
        /// selected node's tag inserted on its own. AddItemsToDocument skips tags of any other type
        /// than the four it handles.
        /// </summary>
        private void btInsertVisuals_Click(object sender, EventArgs e)
        {
            var checkedItems = this.GetAllRenderableItemsChecked();
            if (checkedItems?.Count > 0)
            {
                AddItemsToDocument(checkedItems);
                return;
            }

            TreeNodeAdv node = pbiTree.SelectedNode;
            if (node?.Tag == null)
            {
                MessageBoxEx.Show("Please select/check at least one Tile or Report", "Insert Visuals", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            checkedItems = new List<object>();
            checkedItems.Add(node.Tag);
            AddItemsToDocument(checkedItems);
        }

        /// <summary>
        /// Collects the tags of checked nodes that are tiles, dashboards, report pages or page
        /// visuals. Checked report and group nodes are left out.
        /// </summary>
        private List<object> GetAllRenderableItemsChecked()
        {
            List<object> checkedItems = new List<object>();
            foreach (TreeNodeAdv node in pbiTree.CheckedNodes.Cast<TreeNodeAdv>())
            {
                if (node.Tag is PbiDashboardTile || node.Tag is ReportPage
                    || node.Tag is ReportPageVisual || node.Tag is PbiDashboard)
                    checkedItems.Add(node.Tag);
            }
            return checkedItems;
        }

        /// <summary>
        /// Turns tree tags into renderable elements for insertion, after reloading the document
        /// filter settings. Dashboards are cloned together with their render settings. Tiles are
        /// passed as they are. A report page becomes a clone of its parent report showing that
        /// page. A page visual becomes a new PbiReportVisual carrying its saved and base filters.
        /// </summary>
        private void AddItemsToDocument(List<object> allItems)
        {
            ReadWriteDataToFileProperties.ReadDocumentProperty(FilterSettingsDictionary);
            List<IPbiRenderableElement> renderableItems = new List<IPbiRenderableElement>();
            foreach (object curItem in allItems)
            {
                if (curItem is PbiDashboard)
                {
                    PbiDashboard curDashItem = curItem as PbiDashboard;
                    PbiDashboard item = curDashItem.Clone() as PbiDashboard;
                    item.RenderSettings = curDashItem.RenderSettings?.Clone();
                    renderableItems.Add(item);
                }
                else if (curItem is PbiDashboardTile)
                {
                    renderableItems.Add(((PbiDashboardTile)curItem));
                }
                else if (curItem is ReportPage)
                {
                    ReportPage curPage = curItem as ReportPage;
                    var item = curPage.ParentReport.Clone() as PbiReport;

                    item.Page = curPage;
                    item.RenderSettings = curPage.RenderSettings?.Clone();
                    renderableItems.Add(item);
                }
                else if (curItem is ReportPageVisual)
                {
                    ReportPageVisual curVisualpage = (ReportPageVisual)curItem;

                    PbiReportVisual pbiReportVisual = new PbiReportVisual
                    {
                        Title = curVisualpage.DisplayName,
                        VisualName = curVisualpage.VisualName,
                        Id = curVisualpage.ParentReportPage.ParentReport.Id,
                        Page = curVisualpage.ParentReportPage,
                        RenderSettings = curVisualpage.RenderSettings?.Clone(),
                        EmbedUrl = curVisualpage.ParentReportPage.ParentReport.EmbedUrl,
                        SavedFilters = curVisualpage.SavedFilters,
                        BaseFilters = curVisualpage.BaseFilters
                    };
                    renderableItems.Add(pbiReportVisual);
                }
            }

            // Nothing else happens when insertion reports failure, so the form and the check marks
            // stay as they were.
            if (!AddItemsToSlides(renderableItems, "Adding visuals. Please wait..."))
            {
                return;
            }
            // Closing after insert takes precedence over the uncheck option.
            if (chkCloseAfterInsert.Checked)
            {
                this.Close();
                return;
            }
            else if (chkUnckeckAllAfterInsert.Checked)
            {
                // The checked nodes are copied to a list first, so unchecking them doesn't change
                // the sequence being enumerated.
                foreach (var item in this.pbiTree.CheckedNodes.Cast<TreeNodeAdv>().ToList())
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Starts the background rendering and returns the result flag that the worker delegate
        /// assigned. The flag stays false if the delegate never assigns it.
        /// </summary>
        private bool AddItemsToSlides(List<IPbiRenderableElement> allItems, string title)
        {
            this.webControl.SuspendLayout();
            // The live-preview capture view is opened if any item uses a user-controlled wait
            // delay, or if interactive session is on.
            bool showFiltersTabOnStartup = allItems.Any(k => k?.RenderSettings?.UserControlledWaitDelayEnabled ?? false);

            bool renderSucceeded = false;
            var defaultDelayRender = GlobalContext.Preferences.DefaultWaitRender;
            this.SafeInvoke(() =>
            {
                // Combo index 0 keeps the preference default. Any later entry overrides it with
                // that entry's seconds value.
                if (this.cboxDelayRender.SelectedIndex > 0)
                {
                    defaultDelayRender = ((ComboItemSeconds)this.cboxDelayRender.SelectedItem).Value;
                }
            });

            // this is where we trigger heavey duty, async intensive work
            AsyncWorkForm.StartAsyncWorkWithErrorHandling(delegate (BackgroundWorker worker, DoWorkEventArgs args)
            {
                renderSucceeded = RenderItemsIntoDocument(allItems, worker, defaultDelayRender);
            }
            , new AsyncWorkFormStartupParams
            {
                Title = title,
                EnableCancel = true,
                ProgressBarStyle = ProgressBarStyle.Continuous,
                ShowTaskList = true,
                ShowCaptureLivePreview = this.btInteractiveSession.Checked || showFiltersTabOnStartup,
                ParentForm = this
            });
            this.webControl.ResumeLayout();


            return renderSucceeded;
        }

        /// <summary>
        /// Splits items into consecutive batches of batchSize. For example, 5 items with size 2
        /// give [0,1], [2,3] and [4]. An empty list gives one empty batch. A batchSize of zero
        /// throws DivideByZeroException once a second item is reached.
        /// </summary>
        private static List<List<IPbiRenderableElement>> CreateJobBatches(List<IPbiRenderableElement> allItems, int batchSize)
        {
            var jobBatches = new List<List<IPbiRenderableElement>>();

            var curBatch = new List<IPbiRenderableElement>();
            jobBatches.Add(curBatch);
            for (var i = 0; i < allItems.Count; i++)
            {
                if (i > 0 && i % batchSize == 0)
                {
                    // create new batch
                    curBatch = new List<IPbiRenderableElement>();
                    jobBatches.Add(curBatch);
                }
                // add item to current batch
                curBatch.Add(allItems[i]);
            }
            return jobBatches;
        }

        /// <summary>
        /// Runs on the background worker, so the checkbox states are read through SafeInvoke on the
        /// UI thread. Rendering itself is done by RenderItemsHelper, which calls the delegate below
        /// with each response.
        /// </summary>
        private bool RenderItemsIntoDocument(List<IPbiRenderableElement> allItems, BackgroundWorker worker, int defaultDelayRender)
        {
            bool interactiveSession = false, addHyperlinks = true;
            this.SafeInvoke(delegate
            {
                interactiveSession = this.btInteractiveSession.Checked;
                addHyperlinks = this.chkIncludeLinkToPowerBI.Checked;
            });

            return RenderItemsHelper.RenderItemsIntoDocument(allItems, worker, interactiveSession, addHyperlinks, defaultDelayRender, FilterSettingsDictionary, License.LicenseManager.AddWatermark, delegate(PBIRenderResponse response)
            {
                var index = 0;
                foreach (var item in response?.Items)
                {
                    // Each element keeps its last rendered size and the current DPI scaling
                    // factor.
                    item.PbiElement.LastRenderedSize = item.LastRenderSize;
                    item.PbiElement.LastRenderScale = DPIAwareness.GetScalingFactor(IntPtr.Zero);

                    if (GlobalContext.TargetApplication == OfficeApplications.Powerpoint)
                    {
                        this.SafeInvoke(delegate
                        {
                            // In PowerPoint a new slide is added before the first item only if
                            // start-with-new-slide is checked, and before each later item only if
                            // one-per-slide is checked. For example, three items with only
                            // one-per-slide checked add two slides.
                            if ((index == 0 && chkStartWithNewSlide.Checked) || (index > 0 && chkBoxOnePerSlide.Checked))
                            {
                                PowerPointSmartPasteManager.AddNewSlide(true);
                            }
                        });
                    }
                    SmartPasteItem spItem = SmartPasteItem.FromPBIRenderItem(item);

                    this.SafeInvoke(delegate
                    {
                        // Insertion runs on the UI thread through the paste manager of the target
                        // application. Any other target application gets no insertion.
                        switch (GlobalContext.TargetApplication)
                        {
                            case OfficeApplications.Outlook:
                                OutlookSmartPasteManager.InsertSmartPasteItemShape(spItem, null, true);
                                break;
                            case OfficeApplications.Word:
                                WordSmartPasteManager.InsertSmartPasteItemShape(spItem, null, true);
                                break;
                            case OfficeApplications.Powerpoint:
                                PowerPointSmartPasteManager.InsertSmartPasteItemShape(spItem, true);
                                break;
                        }
                    });

                    // The temporary image is deleted after insertion, if it exists.
                    if (File.Exists(item.TemporaryImageFilePath))
                    {
                        File.Delete(item.TemporaryImageFilePath);
                    }
                    index++;
                }
            });
        }
        private void currentRenderableElement_PropChanged(object sender, EventArgs e)
        {
            ToolbarPropertyChanged();
        }

        /// <summary>
        /// Copies the toolbar values into the element's render settings and refreshes the UI. It
        /// does nothing while _ignoreFrameDimensionsChangeEvents is set, which keeps programmatic
        /// toolbar updates from feeding back into the settings.
        /// </summary>
        private void ToolbarPropertyChanged()
        {
            if (this._ignoreFrameDimensionsChangeEvents) return;
            UpdateElementRenderSettingsFromUI();
            SetUIForCurrentRenderableElement(true);
        }
    }
}
