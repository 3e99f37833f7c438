/*
 * Drives a form that lists reports, pages, visuals and dashboards in a tree and renders the
 * selected item in an embedded browser. Width, height and render-delay controls are read from and
 * written to a FrameRenderSettings object that belongs to the selected page or visual, or else to
 * _currentRenderableElement. Most actions act on the page by building JavaScript calls and running
 * them in the browser's main frame: resizing, filters, slicers, panes, bookmarks and loading a
 * page's visuals on demand. Tree nodes are mapped to string keys in _nodeDataKeys, and the
 * selected node's key is saved on close. Flags such as _afterCheckEventsDisabled stop handlers
 * from reacting while code changes the controls.
 */
using CefGlue;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DormeRia.PowerBI.Addins.AddInBase;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Models;
using static DormeRia.PowerBI.Models.PbiReport;
using Newtonsoft.Json;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using TreeNodeAdv = Syncfusion.Windows.Forms.Tools.TreeNodeAdv;

namespace DormeRia.PowerBI.Addins
{
    public partial class PbiAddSmartShapes : CloseWithEscapeForm
    {
        /// <summary>
        /// Copies the current element's settings into the size and delay controls, and does nothing
        /// when no element is current. With enableDependantsUIOnly set, only the enabled state of
        /// the two size boxes changes, so values the user typed are kept. Otherwise the radio
        /// buttons, box values and delay combo are all rewritten.
        /// </summary>
        private void SetUIForCurrentRenderableElement(bool enableDependantsUIOnly = false)
        {
            if (_currentRenderableElement == null)
                return;

            var renderSettings = GetRenderSettingsFromCurrentItem();

            // The flag is raised for the whole update and lowered at the end, so code that checks
            // it can tell these control changes come from here and not from the user.
            _ignoreFrameDimensionsChangeEvents = true;

            if (enableDependantsUIOnly)
            {
                itemWidthAbsolute.Enabled = renderSettings.AbsoluteWidthEnabled;
                itemHeightAbsolute.Enabled = renderSettings.AbsoluteHeightEnabled;
            }
            else
            {
                rbWidthAdapt.Checked = !renderSettings.AbsoluteWidthEnabled;
                rbWidthAbsolute.Checked = renderSettings.AbsoluteWidthEnabled;
                itemWidthAbsolute.Enabled = renderSettings.AbsoluteWidthEnabled;
                // In absolute mode the box starts from the preference default and is then replaced
                // by a stored width above zero. In adapt mode it shows the browser's width. For
                // example, if the default were 800, a stored width of 0 shows 800 and a stored
                // width of 1024 shows 1024.
                itemWidthAbsolute.Value =
                    renderSettings.AbsoluteWidthEnabled
                        ? GlobalContext.Preferences.DefaultRenderWidth
                        : webControl.Width;
                if (renderSettings.AbsoluteWidthEnabled && renderSettings.AbsoluteWidth > 0)
                    itemWidthAbsolute.Value = renderSettings.AbsoluteWidth;

                rbHeightAdapt.Checked = !renderSettings.AbsoluteHeightEnabled;
                rbHeightAbsolute.Checked = renderSettings.AbsoluteHeightEnabled;
                itemHeightAbsolute.Enabled = renderSettings.AbsoluteHeightEnabled;
                itemHeightAbsolute.Value =
                    renderSettings.AbsoluteHeightEnabled
                        ? GlobalContext.Preferences.DefaultRenderHeight
                        : webControl.Height;
                if (renderSettings.AbsoluteHeightEnabled && renderSettings.AbsoluteHeight > 0)
                    itemHeightAbsolute.Value = renderSettings.AbsoluteHeight;

                //Set Combobox items
                ComboItemSeconds.SetValue(cboxDelayRender, renderSettings.DelayBeforeRenderEnabled ? (int) renderSettings.DelayBeforeRender : -1, 0);
            }
            _ignoreFrameDimensionsChangeEvents = false;
        }

        /// <summary>
        /// Does the reverse of SetUIForCurrentRenderableElement. It writes straight into the object
        /// returned by GetRenderSettingsFromCurrentItem, and that object is held by the node's tag
        /// or by the element, so the model keeps the changes without any further assignment.
        /// </summary>
        private void UpdateElementRenderSettingsFromUI()
        {
            if (_currentRenderableElement == null)
                return;

            var renderSettings = GetRenderSettingsFromCurrentItem();
            renderSettings.AbsoluteWidth = itemWidthAbsolute.Value;
            renderSettings.AbsoluteWidthEnabled = rbWidthAbsolute.Checked;

            renderSettings.AbsoluteHeight = itemHeightAbsolute.Value;
            renderSettings.AbsoluteHeightEnabled = rbHeightAbsolute.Checked;

            // Index 0 of the delay combo counts as no delay. Any later index turns the delay on,
            // and its value comes from the selected ComboItemSeconds.
            renderSettings.DelayBeforeRenderEnabled = cboxDelayRender.SelectedIndex > 0;
             renderSettings.DelayBeforeRender = ((ComboItemSeconds)cboxDelayRender.SelectedItem).Value;

        }

        /// <summary>
        /// Picks the settings owner in this order: the selected node's visual, then its page, then
        /// _currentRenderableElement. A missing settings object is created and stored on its owner
        /// before it is returned, so callers always get an object they can write to. The fallback
        /// reads _currentRenderableElement, which is why callers check it for null first.
        /// </summary>
        private FrameRenderSettings GetRenderSettingsFromCurrentItem()
        {
            var currentNode = pbiTree?.SelectedNode;
            if (currentNode != null)
            {
                if (currentNode?.Tag is ReportPageVisual visual)
                {
                    if (visual.RenderSettings == null)
                        visual.RenderSettings = new FrameRenderSettings();
                    return visual.RenderSettings;
                }

                if (currentNode?.Tag is ReportPage rpage)
                {
                    if (rpage.RenderSettings == null)
                        rpage.RenderSettings = new FrameRenderSettings();
                    return rpage.RenderSettings;
                }
            }

            // The assignment inside the conditional both stores the new object and yields it as
            // the result.
            return _currentRenderableElement.RenderSettings == null
                ? _currentRenderableElement.RenderSettings = new FrameRenderSettings()
                : _currentRenderableElement.RenderSettings;
        }


        /// <summary>
        /// The size boxes' enabled state is refreshed first, keeping the values the user typed.
        /// Then any size box in adapt mode is made to follow the new browser size.
        /// </summary>
        private void WebControl_SizeChanged(object sender, EventArgs e)
        {
            SetUIForCurrentRenderableElement(true);

            // The check reads the radio buttons rather than the stored settings, so a mode the
            // user switched but has not yet applied is still respected.
            if (!rbWidthAbsolute.Checked)
                itemWidthAbsolute.Value = webControl.Width;
            if (!rbHeightAbsolute.Checked)
                itemHeightAbsolute.Value = webControl.Height;
        }

        /// <summary>
        /// Ending a window resize and expanding or collapsing the panel both change the browser's
        /// space, so the frame size is sent again.
        /// </summary>
        private void PbiGroupDashboardTilesSelectionForm_ResizeEnd(object sender, EventArgs e) => ResizeIFrame();

        private void expandablePanel1_ExpandedChanged(object sender, ExpandedChangeEventArgs e) => ResizeIFrame();

        private void btUpdateView_Click(object sender, EventArgs e) => RefreshCurrentItemView();

        private void RefreshCurrentItemView()
        {
            // The UI values must be stored first so that RenderElement sees the edited settings.
            UpdateElementRenderSettingsFromUI();
            RenderElement(_currentRenderableElement);
        }

        /// <summary>
        /// Asks the current element for its dimensions given the browser size and passes them to
        /// the page's resizeIFrame function. For example, 800 by 600 sends
        /// "resizeIFrame(800,600);". Size.Empty means there is nothing to send.
        /// </summary>
        private void ResizeIFrame()
        {
            if (_currentRenderableElement == null)
                return;

            var size = _currentRenderableElement.GetRenderDimensions(webControl.Size);

            if (size == Size.Empty)
                return;

            var js = "resizeIFrame(" + (size.Width) + "," + (size.Height) + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
        }


        private void btSetPredefinedSize_Click(object sender, EventArgs e)
        {
            if (!(sender is ButtonItem target)) return;

            // The button text is expected to hold two integers. For example, "1280 x 720", split
            // on spaces and 'x' with empty parts removed, gives ["1280","720"].
            var wxh = target.Text.Split(new[] { ' ', 'x' }, StringSplitOptions.RemoveEmptyEntries);
            var width = int.Parse(wxh[0]);
            var height = int.Parse(wxh[1]);

            itemWidthAbsolute.Value = width;
            itemHeightAbsolute.Value = height;
            // Both dimensions are switched to absolute and their boxes enabled.
            // RefreshCurrentItemView then saves these values into the settings and renders.
            rbHeightAbsolute.Checked = true;
            rbWidthAbsolute.Checked = true;
            itemWidthAbsolute.Enabled = true;
            itemHeightAbsolute.Enabled = true;

            RefreshCurrentItemView();
        }

        private void PbiAddSmartShapes_FormClosed(object sender, FormClosedEventArgs e)
        {
            //save config to memory for appengine
            webControl.ConsoleMessage -= BrowserCtl_ConsoleMessage;
            // The console handler is detached and the type assistance disposed before any state is
            // saved.
            _textChangedTypeAssistance?.Dispose();

            var pref = GlobalContext.Preferences;
            var rect = new Rectangle(Left, Top, Width, Height);
            pref.PbiAddFormArea = rect;
            pref.SaveControlState(Name, chkBoxOnePerSlide);
            pref.SaveControlState(Name, chkStartWithNewSlide);

            //Cache
            TreeNodeAdv selectedNode = pbiTree.SelectedNode;
            string currentSelectedNodeKey = "";
            if (selectedNode != null)
            {
                // For a page node the parent node's key is stored instead of the page's own key.
                // The key stays empty when nothing is selected or the node has no key.
                var currentNode = selectedNode?.Tag is ReportPage ? selectedNode?.Parent : selectedNode;
                currentSelectedNodeKey = GetNodeDataKey(currentNode, "");
            }

            pref.PbiAddFormCurrentSelectedNodeKey = currentSelectedNodeKey;
            pref.SetPBIHyperlinks = this.chkIncludeLinkToPowerBI.Checked;

            // Preferences are persisted before the browser is torn down, and loading is stopped
            // before the browser control is disposed.
            pref.PersistSettings();
            PBICacheUtils.ClearTempHtmlFilesCache();
            webControl?.Browser?.StopLoad();
            webControl.Dispose();
        }

        private void btReloadAll_Click(object sender, EventArgs e)
        {
            LoadPbiVisualsCatalog();
        }

        private void btReloadSelected_Click(object sender, EventArgs e)
        {
            TreeNodeAdv targetNode = pbiTree.SelectedNode;

            if (targetNode == null) return;

            // The refresh mode depends on the tag type: a report reloads only the report, and a
            // group or lazy group reloads only the group. Any other tag does nothing.
            var tag = targetNode?.Tag;

            if (tag is PbiReport)
                RefreshSelectedNode(RefreshMode.ReportOnly);
           
            if (tag is PbiGroup || tag is PbiLazyGroup)
                RefreshSelectedNode(RefreshMode.GroupOnly);
        }

        private void btReloadGroupsOnly_Click(object sender, EventArgs e)
        {
            LoadPbiVisualsCatalog();
        }

    

        private void pbiTree_AfterCollapse(object sender, TreeViewAdvNodeEventArgs e)
        {
            UpdatePbiCatalogDisplayPreferences(e);
        }

        private void pbiTree_AfterExpand(object sender, TreeViewAdvNodeEventArgs e)
        {
            UpdatePbiCatalogDisplayPreferences(e);
        }

        /// <summary>
        /// Shared by expand and collapse, and ignores nodes that have no data key. For an expanded
        /// page with no children or a single loading placeholder, the children are cleared and the
        /// page's visuals are requested through getPageVisuals. A page that already shows one or
        /// more real visuals is left alone.
        /// </summary>
        private void UpdatePbiCatalogDisplayPreferences(TreeViewAdvNodeEventArgs e)
        {
            if (string.IsNullOrEmpty(GetNodeDataKey(e.Node)))
                return;

            //load visuals for page on demand

            if (e.Node?.Tag is ReportPage && e.Node.Expanded &&  e.Node.Nodes.Count <=1)
            {
                if (e.Node.Nodes.Count==1 && e.Node.Nodes[0].Tag.ToString() != LoadingNodeTag  )
                    return;



                e.Node.Nodes.Clear();

                var page = e.Node?.Tag as ReportPage;

                //need for now to select this node so that the JS function getPageVisuals(string reportName) will work
                pbiTree.SelectedNode = e.Node;

                // JsonConvert.ToString turns the page name into a quoted, escaped JavaScript
                // string literal.
                var js = string.Format("getPageVisuals({0})", JsonConvert.ToString(page.Name));
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }
        }

        /// <summary>
        /// Sends the report-level filter, or the default empty value when it is blank. Slicers are
        /// reset only when hasSlicers is true.
        /// </summary>
        private void ResetReportBaseFilters(ReportFilters baseFilters,bool hasSlicers)
        {
            var sReportFilter = baseFilters?.ReportFilter;
            if (string.IsNullOrWhiteSpace(sReportFilter))
                sReportFilter = Constants.DefaultEmptyFilterValue;

            // The report filter is quoted as a string literal here. The page and visual filters
            // below are inserted as they are, so they must already be valid JavaScript
            // expressions.
            var js = "setReportFilters(" + JsonConvert.ToString(sReportFilter) + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);

            if (hasSlicers)
            {
                js = "resetSlicers();";
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }
            
        }

        private void ResetReportPageBaseFilters(ReportPage rpage,bool hasSlicers)
        {
            string sPageFilter = null;

            if (rpage.BaseFilters != null)
                sPageFilter = rpage.BaseFilters.PageFilter;

            if (string.IsNullOrWhiteSpace(sPageFilter))
                sPageFilter = Constants.DefaultEmptyFilterValue;

            // The page name is quoted, but the page filter is inserted as it is.
            var js = "setReportPageFilters(" + JsonConvert.ToString(rpage.Name) + "," + sPageFilter + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);

            if (hasSlicers)
            {
                // Slicers are reapplied from the parent report's BaseSlicers, serialized as JSON.
                js = "applySlicers(" + JsonConvert.SerializeObject(rpage.ParentReport.BaseSlicers) + ");";
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }
        }

        /// <summary>
        /// Gathers the visual, page and report filters, putting the default empty value in place of
        /// any blank one. They are passed in report, page, visual order, all inserted unquoted. The
        /// report filter is read from the parent page's BaseFilters, not from the report.
        /// </summary>
        private void ResetReportPageVisualBaseFilters(ReportPageVisual rpageVisual)
        {
            string sVisualFilter = null;
            string sPageFilter = null;
            string sReportFilter = null;

            ReportPage rpage = rpageVisual.ParentReportPage;

            if (rpageVisual.BaseFilters != null)
                sVisualFilter = rpageVisual.BaseFilters.VisualFilter;

            if (rpage.BaseFilters != null)
                sPageFilter = rpage.BaseFilters.PageFilter;


            if (rpage.BaseFilters?.ReportFilter != null)
                sReportFilter = rpage.BaseFilters.ReportFilter;

            if (string.IsNullOrWhiteSpace(sVisualFilter))
                sVisualFilter = Constants.DefaultEmptyFilterValue;

            if (string.IsNullOrWhiteSpace(sPageFilter))
                sPageFilter = Constants.DefaultEmptyFilterValue;

            if (string.IsNullOrWhiteSpace(sReportFilter))
                sReportFilter = Constants.DefaultEmptyFilterValue;


            var js = "setReportPageVisualFilters(" + sReportFilter + "," + sPageFilter + "," + sVisualFilter + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
        }

        /// <summary>
        /// Returns the selected node's tag when it is a ReportPage, otherwise null.
        /// </summary>
        private ReportPage GetSelectedReportPage()
        {
            var selectedNode = pbiTree?.SelectedNode;

            if (selectedNode != null)
                if (selectedNode?.Tag is ReportPage)
                    if (selectedNode.Tag is ReportPage rpage)
                        return rpage;

            return null;
        }
        /// <summary>
        /// Returns the selected node's tag when it is a ReportPageVisual, otherwise null.
        /// </summary>
        private ReportPageVisual GetSelectedReportPageVisual()
        {
            var selectedNode = pbiTree?.SelectedNode;

            if (selectedNode != null)
                if (selectedNode?.Tag is ReportPageVisual)
                    if (selectedNode.Tag is ReportPageVisual rpage)
                        return rpage;

            return null;
        }
        /// <summary>
        /// Removes every _nodeDataKeys entry that points at a direct child before clearing the
        /// children, so key lookups do not return detached nodes. Only direct children are looked
        /// up.
        /// </summary>
        private void ClearChildTreeNodes(TreeNodeAdv node)
        {
            foreach (var repNode in node.Nodes)
            {
                var prevKeyNodePair = _nodeDataKeys.FirstOrDefault(k => k.Value == repNode);
                // FirstOrDefault on a dictionary gives a pair with a null key and a null value
                // when nothing matches, so comparing with default detects that case.
                if (!prevKeyNodePair.Equals(default(KeyValuePair<string, TreeNodeAdv>)))
                    _nodeDataKeys.Remove(prevKeyNodePair.Key);
            }

            node.Nodes.Clear();
        }

    

        private void pbiTree_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
            var tag = e.Node.Tag;

            // Double-clicking a page, visual, dashboard or tile checks it, and checking raises
            // AfterCheck unless it is suppressed.
            if (tag is ReportPage || tag is PbiDashboardTile || tag is PbiDashboard || tag is ReportPageVisual)
                e.Node.Checked = true;
        }

        private void btnStopNavigation_Click(object sender, EventArgs e)
        {
            StopPbiBrowserNavigation();
        }

        private void ShowHideFilterPane(bool show = true)
        {
            var js = "toggleVisibleFilterPane(" + (show ? "true" : "false") + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
        }

        private void ShowHideFilterPaneOnPageVisual(bool show = true)
        {
            var js = "toggleVisibleFilterPaneOnPageVisual(" + (show ? "true" : "false") + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
        }

        private void ShowHideBookmarkPane(bool show = true)
        {
            var js = "toggleVisibleBookmarkPane(" + (show ? "true" : "false") + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
        }

        private void ShowHideBookmarkPaneOnPageVisual(bool show = true)
        {
            var js = "toggleVisibleBookmarkPaneOnPageVisual(" + (show ? "true" : "false") + ");";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
        }

        private void pbiTree_AfterSelect(object sender, EventArgs e)
        {
            // Selection changes are ignored while this flag is set.
            if (_ignorePbiTreeSelectedNodeChangedEvent)
                return;

            ProcessSelectedIndexChanged();
        }

        private void pbiTree_AfterCheck(object sender, TreeNodeAdvEventArgs e)
        {
            if (_afterCheckEventsDisabled)
                return;

            OnNodeCheck(e.Node);
        }

        private void unCheckAllItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag stops OnNodeCheck from running for each node. The checked nodes are copied
            // into a list first, so the loop walks a fixed snapshot, and the toolbar is updated
            // once at the end.
            _afterCheckEventsDisabled = true;
            var items = pbiTree.CheckedNodes.Cast<TreeNodeAdv>().ToList();
            for (var i = 0; i < items.Count; i++)
            {
                var repNode = items[i];
                repNode.Checked = false;
                UpdateCheckedTextFormat(repNode);
            }

            _afterCheckEventsDisabled = false;
            UpdateInsertToolbarContext();
        }
        private void pbiTree_NodeMouseDoubleClick(object sender, TreeViewAdvMouseClickEventArgs e)
        {
            // Same as pbiTree_NodeDoubleClick, but only for enabled nodes.
            if (e.Node.Enabled)
            {

                var tag = e.Node.Tag;

                if (tag is ReportPage || tag is PbiDashboardTile || tag is PbiDashboard || tag is ReportPageVisual)
                    e.Node.Checked = true;
            }
        }

        /// <summary>
        /// Inserts or overwrites the key, and ignores empty keys. Only the key is checked, so the
        /// same node can end up under several keys.
        /// </summary>
        private void SetNodeDataKey(TreeNodeAdv node, string dataKey)
        {
            if (string.IsNullOrEmpty(dataKey))
                return;

            if (_nodeDataKeys.ContainsKey(dataKey))
                _nodeDataKeys[dataKey] = node;
            else
                _nodeDataKeys.Add(dataKey, node);
        }

        /// <summary>
        /// Returns null for an empty or unknown key.
        /// </summary>
        private TreeNodeAdv GetNodeFromDataKey(string dataKey)
        {
            if (string.IsNullOrEmpty(dataKey))
                return null;

            if (!_nodeDataKeys.ContainsKey(dataKey))
                return null;

            return _nodeDataKeys[dataKey];
        }

        /// <summary>
        /// A reverse lookup by linear scan that returns the first key whose value is this node, or
        /// defaultValue when none matches. Its cost grows with the number of entries.
        /// </summary>
        private string GetNodeDataKey(TreeNodeAdv node, string defaultValue = null)
        {
            if (node == null)
                return defaultValue;

            var keyPair = _nodeDataKeys.FirstOrDefault(k => k.Value == node);

            return keyPair.Equals(default(KeyValuePair<string, TreeNodeAdv>)) ? defaultValue : keyPair.Key;
        }

        private void reloadReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshSelectedNode(RefreshMode.ReportOnly);
        }

        private void reloadGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshSelectedNode(RefreshMode.GroupOnly);

        }
        private void btSaveFilters_Click(object sender, EventArgs e)
        {
            var rpage = GetSelectedReportPage();

            if (rpage != null)
            {
                // Asks the page to report the page's filters in 'save' mode. The name is passed as
                // a quoted string literal.
                var js = "queryReportPageFilters(" + JsonConvert.ToString(rpage.Name) + ",'save');";
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }

            var rpageVisual = GetSelectedReportPageVisual();
            if (rpageVisual != null)
            {
                // The same request for the selected visual, identified by its VisualName.
                var js = "queryReportPageVisualFilters(" + JsonConvert.ToString(rpageVisual.VisualName) + ",'save');";
                webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
            }
        }

        /// <summary>
        /// Which toggle function is called depends on whether a page or a visual is selected. Any
        /// other selection changes nothing.
        /// </summary>
        private void btShowHideFilters_CheckedChanged(object sender, EventArgs e)
        {
            var rpage = GetSelectedReportPage();
            if (rpage != null)
            {
                ShowHideFilterPane(btShowHideFilters.Checked);
            }

            var rpageVisual = GetSelectedReportPageVisual();
            if (rpageVisual != null)
            {
                ShowHideFilterPaneOnPageVisual(btShowHideFilters.Checked);
            }
        }

        private void btSaveBookMarks_Click(object sender, EventArgs e)
        {
            // Bookmarks are requested in 'save' mode whatever node is selected.
            var js = "queryReportPageBookmarks('save');";
            webControl.Browser.GetMainFrame().ExecuteJavaScript(js, null, 0);
        }
        private void btShowHideBookmarks_CheckedChanged(object sender, EventArgs e)
        {
            var rpage = GetSelectedReportPage();
            if (rpage != null)
            {
                ShowHideBookmarkPane(btShowHideBookmarks.Checked);
            }

            var rpageVisual = GetSelectedReportPageVisual();
            if (rpageVisual != null)
            {
                ShowHideBookmarkPaneOnPageVisual(btShowHideBookmarks.Checked);
            }
        }
        private void btClearFilter_Click(object sender, EventArgs e)
        {
            txtSearch.Text = "";
            // Clears the search text and re-enables every node that SearchTree returns.
            this.pbiTree.SearchTree().ToList().ForEach(k => { k.Enabled = true; });
        }

        private void btInteractiveSession_CheckedChanged(object sender, EventArgs e)
        {
            // The rendering bar is disabled while an interactive session is checked.
            rbarRendering.Enabled = !btInteractiveSession.Checked;
        }

        private void toolBarProperty_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            ToolbarPropertyChanged();
        }

        private void cboxDelayRender_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolbarPropertyChanged();
        }

        private void commandHideTooltips_Executed(object sender, EventArgs e)
        {
            // The preference takes the checkbox state directly.
            GlobalContext.Preferences.ShowAddShapesInfoWindow = commandHideTooltips.Checked;
        }

        private void PbiGroupDashboardTilesSelectionForm_Shown(object sender, EventArgs e)
        {
            // The dialog's checkbox is bound to commandHideTooltips, whose Executed handler writes
            // the choice back to this same preference.
            if (GlobalContext.Preferences.ShowAddShapesInfoWindow)
                TaskDialog.Show(new TaskDialogInfo
                {
                    Title = "Filters on Reports",
                    Header = "Remember to Save Filters",
                    TaskDialogIcon = eTaskDialogIcon.Shield,
                    DialogButtons = eTaskDialogButton.Ok,
                    FormCloseEnabled = true,
                    CheckBoxCommand = commandHideTooltips,
                    Text = "If you set custom filters on a report using the filter pane, remember to save those filters by clicking the \"Save Filters\" button.\r\n\r\nItem level interactive filters on visuals are not supported and only page or report filters saved are considered for rendering."
                });
        }

        private void pbarStatus_Click(object sender, EventArgs e)
        {
        }

        private void btStopLoading_Click(object sender, EventArgs e)
        {
            StopPbiBrowserNavigation();
        }

        /// <summary>
        /// Disposes the designer components and then lets the base form dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
