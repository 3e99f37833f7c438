/*
 * Dispatches JSON messages sent back from the embedded Power BI web view, keyed by their "event"
 * field, onto the report tree and the report, page and visual models held in its node tags. Filter
 * and slicer events come in pairs: events such as onReportFilters, onReportPageFilters and
 * onQueryPageSlicers record the viewer's starting state as base values, while "save" queries and
 * onSaveSlicer record the user's choices as saved values. When saved filters differ from base
 * ones, a reset button is attached to the tree node. Tree nodes are found by lower-cased data keys
 * built from the report id and a page or visual name. Enumeration events rebuild the page and
 * visual children of the selected tree node, and a saved bookmark locks those nodes against
 * further edits.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevComponents.DotNetBar;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Models;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Serilog;

namespace DormeRia.PowerBI.Addins
{
    public partial class PbiAddSmartShapes : CloseWithEscapeForm
    {
        /// <summary>
        /// Expects parts to be one parsed message, and every branch reads its further keys by name.
        /// Most branches act only when _currentRenderableElement is the right model type, so an
        /// event that arrives while another kind of element is displayed is dropped.
        /// </summary>
        private void ProcessPbiVisualEvents(JObject parts)
        {
            // A message with no event field yields an empty string, which matches no case and
            // falls to the default branch.
            var pbiEvent = parts["event"]?.ToString() ?? "";
            switch (pbiEvent)
            {
                case "onQueryReportPageFilters":
                    {
                    // Page filter queries are handled only while a whole report is displayed.
                    if (_currentRenderableElement is PbiReport report)
                    {
                        // The page node key is the report id and the page name joined by an
                        // underscore, in lower case; report id "AB" and page "Section1" give
                        // "ab_section1".
                        var originalReportPagePaneId = $"{report.Id}_{(((JValue)(parts["pageName"])).Value)}".ToLowerInvariant();
                        var originalReportPagePaneTreeNode = GetNodeFromDataKey(originalReportPagePaneId);
                        if (originalReportPagePaneTreeNode != null)
                        {
                            // If the found node carries anything other than a ReportPage, the
                            // whole method returns.
                            if (!(originalReportPagePaneTreeNode.Tag is PbiReport.ReportPage originalReportPagePane)) return;

                            // Only the "save" context changes state; any other context leaves the
                            // models and the tree as they are.
                            if (parts["context"].ToString() == "save")
                            {
                                // Bit 1 of this flag means the success message is due. It is set
                                // when the originating page is met in the loop or when the report
                                // filters differ.
                                var needToShowLabel = 0;

                                var reportNode = originalReportPagePaneTreeNode.Parent;
                                var isDifferenceInReportFilters = false;
                                // Report-level filters apply to every page, so the incoming report
                                // filter is written into the saved filters of every page under the
                                // report node. The page filter goes only to the page that raised
                                // the query.
                                foreach (var node in reportNode.Nodes.Cast<TreeNodeAdv>())
                                {
                                    if (!(node.Tag is PbiReport.ReportPage reportPage)) continue;
                                    
                                    if (reportPage.SavedFilters == null) reportPage.SavedFilters = new PbiReport.ReportFilters();
                                    
                                    reportPage.SavedFilters.ReportFilter = parts["filters"]["reportFilter"].ToString(Formatting.None);

                                    // The comparison is between compact JSON strings, so the same
                                    // filters serialized in a different key order count as a
                                    // difference. Pages with no recorded base filters never set
                                    // the flag.
                                    if (reportPage.BaseFilters != null && reportPage.BaseFilters.ReportFilter != parts["filters"]["reportFilter"].ToString(Formatting.None))
                                        isDifferenceInReportFilters = true;

                                    if (reportPage == originalReportPagePane)
                                    {
                                        reportPage.SavedFilters.PageFilter = parts["filters"]["pageFilter"].ToString(Formatting.None);

                                        // The button id joins the report id and the page name with
                                        // no separator and is lower-cased.
                                        // GetNodeResetFilterButton is passed the page and true,
                                        // and its result becomes the page node's control.
                                        var btnId = $"btRemovePageFilter_{report.Id}{originalReportPagePane.Name}".ToLowerInvariant();
                                        var btnRemoveFilter = GetNodeResetFilterButton(btnId, originalReportPagePane, true);

                                        // Any control already on the node is detached and then
                                        // replaced by the reset button.
                                        if (node.CustomControl != null) node.CustomControl = null;
                                        node.CustomControl = btnRemoveFilter;
                                        needToShowLabel |= 1;
                                    }
                                }


                                // When any page's saved report filter differs from its base one,
                                // the report node gets its own reset button. Otherwise the report
                                // node's control is removed, so this button reflects only the
                                // latest save.
                                if (isDifferenceInReportFilters)
                                {
                                    var btnId = $"btRemoveReportFilter_{report.Id}".ToLowerInvariant();
                                    var btnRemoveFilter = GetNodeResetFilterButton(btnId, report, true);
                                    needToShowLabel |= 1;

                                    if (reportNode.CustomControl != null) reportNode.CustomControl = null;
                                    reportNode.CustomControl = btnRemoveFilter;
                                }
                                else
                                    reportNode.CustomControl = null;

                                if ((needToShowLabel & 1) == 1)
                                    MessageBoxEx.Show("Filters/Slicers Applied Successfully.", report.GetTitle(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                    }
                    break;
                case "onQueryReportPageVisualFilters":
                    // Visual filter queries use the current element's id whatever the element
                    // type. The key is the id and visualName joined by an underscore, in lower
                    // case, which is the form onReportEnumVisuals registers with the parent report
                    // id.
                    if (_currentRenderableElement != null)
                    {
                        var visualId = $"{_currentRenderableElement.Id}_{(((JValue)(parts["visualName"])).Value)}".ToLowerInvariant();
                        var visualTreeNode = GetNodeFromDataKey(visualId);

                        if (visualTreeNode != null)
                        {
                            // A node tagged with anything but a ReportPageVisual ends the method.
                            if (!(visualTreeNode.Tag is PbiReport.ReportPageVisual currentReportVisual)) return;
                            var currentVisualParentReport = currentReportVisual.ParentReportPage?.ParentReport;
                            var currentReportPage = currentReportVisual.ParentReportPage;

                            if (parts["context"].ToString() == "save")
                            {
                                var needToShowLabel = 0;                                

                                // Walks the visual and its siblings under the same page node. Only
                                // the node holding the queried visual is changed, but the
                                // SavedFilters of each sibling's parent page is created before
                                // that test.
                                foreach (var node in visualTreeNode.Parent.Nodes.Cast<TreeNodeAdv>())
                                {
                                    var currentReportVisualInParentList = node.Tag as PbiReport.ReportPageVisual;

                                    var actualParentReportPage = currentReportVisualInParentList.ParentReportPage;

                                    if (actualParentReportPage.SavedFilters == null) actualParentReportPage.SavedFilters = new PbiReport.ReportFilters();

                                    if (currentReportVisualInParentList == currentReportVisual)
                                    {
                                        if (currentReportVisualInParentList.BaseFilters == null) currentReportVisualInParentList.BaseFilters = new PbiReport.ReportFilters();
                                        if (currentReportVisualInParentList.SavedFilters == null) currentReportVisualInParentList.SavedFilters = new PbiReport.ReportFilters();

                                        // Report and page filters sent with the visual are stored
                                        // on the parent page, and the visual filter is stored on
                                        // the visual. A missing key stores null.
                                        actualParentReportPage.SavedFilters.ReportFilter = parts["filters"]["reportFilters"]?.ToString(Formatting.None);
                                        actualParentReportPage.SavedFilters.PageFilter = parts["filters"]["pageFilters"]?.ToString(Formatting.None);
                                        currentReportVisualInParentList.SavedFilters.VisualFilter = parts["filters"]["visualFilters"]?.ToString(Formatting.None);

                                        // Saved and base visual filters are compared as text. Base
                                        // filters created empty just above hold null, so the first
                                        // save of any non-null visual filter counts as a change.
                                        // Equal values, including both null, take the else branch.
                                        if (currentReportVisualInParentList.SavedFilters.VisualFilter != currentReportVisualInParentList.BaseFilters.VisualFilter)
                                        {
                                            // The button id joins the parent report id and the
                                            // visual name with no separator and is lower-cased.
                                            var btnId = $"btRemovePageVisualFilter_{currentVisualParentReport.Id}{currentReportVisual.VisualName}".ToLowerInvariant();
                                            var btnRemoveFilter = GetNodeResetFilterButton(btnId, currentReportVisualInParentList, true);
                                            node.CustomControl = btnRemoveFilter;
                                            needToShowLabel |= 1;
                                        }
                                        else
                                        {
                                            var btnId = $"btRemovePageVisualFilter_{currentVisualParentReport.Id}{currentReportVisual.VisualName}".ToLowerInvariant();
                                            // When nothing changed, the button is looked up with
                                            // false instead of true. It is deleted only if what
                                            // comes back is a ButtonX.
                                            var btnRemoveFilter = GetNodeResetFilterButton(btnId, currentReportVisualInParentList, false) as ButtonX;
                                            
                                            if(btnRemoveFilter != null)
                                                DeleteRemoveFilterButton(btnRemoveFilter);

                                            // Bit 2 marks the "no filters" message. The node's
                                            // current control is detached before it is disposed,
                                            // so the tree no longer holds a disposed control.
                                            needToShowLabel |= 2;

                                            var control = node.CustomControl;
                                            if (control != null)
                                            {
                                                node.CustomControl = null;
                                                control.Dispose();
                                            }
                                        }
                                    }
                                }

                                // The two bits are tested separately, so each message appears at
                                // most once per save.
                                if ((needToShowLabel & 1) == 1)
                                    MessageBoxEx.Show("Filters/Slicers Applied Successfully.", currentReportVisual.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                if ((needToShowLabel & 2) == 2)
                                    MessageBoxEx.Show("No filters to apply were detected. Report will be rendered using the original filters if any.", currentReportVisual.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                    break;
                case "onReportLoaded":
                case "tileLoaded":
                    {
                        // All three load events run OnPbiRenderComplete through SafeInvoke. When
                        // an element is current, they then put its string form in the status
                        // label.
                        this.SafeInvoke(OnPbiRenderComplete);
                        if (_currentRenderableElement != null)
                            this.lblStatus.Text = $"{_currentRenderableElement} Loaded.";
                    }
                    break;
                case "loaded":
                    {
                        this.SafeInvoke(OnPbiRenderComplete);
                        if (_currentRenderableElement != null)
                            this.lblStatus.Text = $"{_currentRenderableElement} Loaded.";
                    }
                    break;
                case "onReportPageFilters":
                    {
                        if (_currentRenderableElement is PbiReport report)
                        {
                            // Records the page filter the viewer reports for a page as that page's
                            // base filter, which later saves are compared against. Nothing happens
                            // if the page node is not yet in the tree.
                            var reportPageName = parts["pageName"].ToString();
                            var reportPageFilters = parts["pageFilters"].ToString(Formatting.None);
                            var originalReportPagePaneId = $"{report.Id}_{reportPageName}".ToLowerInvariant();
                            var originalReportPagePaneTreeNode = GetNodeFromDataKey(originalReportPagePaneId);
                            if (originalReportPagePaneTreeNode != null)
                                if (originalReportPagePaneTreeNode.Tag is PbiReport.ReportPage originalReportPagePane)
                                {
                                    if (originalReportPagePane.BaseFilters == null) originalReportPagePane.BaseFilters = new PbiReport.ReportFilters();
                                    originalReportPagePane.BaseFilters.PageFilter = reportPageFilters;
                                }
                        }
                    }
                    break;
                case "onReportFilters":
                    {
                        if (_currentRenderableElement is PbiReport report)
                        {
                            // The report node key puts "Report_" before the id and is lower-cased,
                            // whereas page and visual keys start with the bare id.
                            var reportId = $"Report_{report.Id}".ToLowerInvariant();
                            var reportNode = GetNodeFromDataKey(reportId);
                            if (reportNode != null)
                            {
                                // The report filter is one compact JSON string. It is copied as
                                // the base report filter onto every page child, and children that
                                // are not pages are skipped.
                                var reportFilter = parts["reportFilters"].ToString(Formatting.None);
                                foreach (var node in reportNode.Nodes.Cast<TreeNodeAdv>())
                                {
                                    if (!(node.Tag is PbiReport.ReportPage reportPage)) continue;

                                    if (reportPage.BaseFilters == null) reportPage.BaseFilters = new PbiReport.ReportFilters();
                                    reportPage.BaseFilters.ReportFilter = reportFilter;
                                }
                            }
                        }
                    }
                    break;
                case "onReportBookmarks":
                    {        
                        if (_currentRenderableElement is PbiReport report)
                        {
                            var reportId = $"Report_{report.Id}".ToLowerInvariant();
                            var reportNode = GetNodeFromDataKey(reportId);
                            if (reportNode != null)
                            {                               
                                // The whole bookmarks payload is kept as compact JSON on the
                                // report and replaces any earlier value.
                                var bookmarks = parts["bookmarks"].ToString(Formatting.None);                              
                                if (report.Bookmarks == null) report.Bookmarks = new PbiReport.ReportBookmarks();
                                report.Bookmarks.ReportBookmark = bookmarks;                              
                            }                           
                        }                       
                    }
                    break;
                case "onQueryReportBookmarks":
                    {
                        if (_currentRenderableElement is PbiReport report)
                        {
                            var reportId = $"Report_{report.Id}".ToLowerInvariant();
                            var reportNode = GetNodeFromDataKey(reportId);
                            if (reportNode != null)
                            {
                               // This variable holds the context value. Only "save" is handled,
                               // and other values fall out of the switch.
                               var bookmarkName = parts["context"].ToString();
                                switch (bookmarkName)
                                {
                                    case "save":                                       
                                        var originalReportPageNode = GetNodeFromDataKey(reportId);                                        
                                        if (originalReportPageNode != null)
                                        {
                                            // The report node's tag is a PbiReport that may be a
                                            // different object from report, so both get the
                                            // selected bookmark when saving.
                                            var originalReportPageBookmark = originalReportPageNode.Tag as PbiReport;
                                            if (originalReportPageBookmark.SavedBookmark == null)
                                            {
                                                report.SavedBookmark = new PbiReport.ReportBookmarks();
                                                originalReportPageBookmark.SavedBookmark = new PbiReport.ReportBookmarks();
                                            }                                          
                                            
                                            // If no bookmark was picked through onSelectBookmark,
                                            // the save shows the "no bookmark" message and changes
                                            // nothing.
                                            if (report.SelectedBookmark != null && report.SelectedBookmark.ReportBookmark != null)
                                            {                                                                                                
                                                originalReportPageBookmark.SavedBookmark.ReportBookmark = report.SelectedBookmark.ReportBookmark;
                                                report.SavedBookmark.ReportBookmark = report.SelectedBookmark.ReportBookmark;

                                                // Once bookmarks save has been clicked disable the bookmarks pages panel for additional save                                           
                                                foreach (TreeNodeAdv childNode in originalReportPageNode.Nodes)
                                                {

                                                    // Each page and visual node is checked only if it is
                                                    // the active node, and it is disabled in every case.
                                                    // After a bookmark save the tree therefore shows the
                                                    // bookmark's state and can't be edited.
                                                    foreach(TreeNodeAdv grandChildNode in childNode.Nodes)
                                                    {
                                                        if(grandChildNode.IsActiveNode == true)
                                                        {
                                                            grandChildNode.Checked = true;

                                                        }
                                                        else
                                                        {
                                                            grandChildNode.Checked = false;
                                                        }
                                                        grandChildNode.Enabled = false;
                                                    }

                                                    if (childNode.IsActiveNode == true)
                                                    {
                                                        childNode.Checked = true;

                                                    }
                                                    else
                                                    {
                                                        childNode.Checked = false;
                                                    }
                                                    childNode.Enabled = false;
                                                }
                                                var rBookmark = report.SelectedBookmark.ReportBookmark;

                                                var reportBookmark = string.Format("btRemoveReportBookmark_{0}", report.Id).ToLowerInvariant();
                                                // The report node then gets a reset-bookmark button
                                                // whose id is "btRemoveReportBookmark_" plus the
                                                // report id, in lower case.
                                                var btnRemoveBookmark = GetNodeResetBookmarkButton(reportBookmark, report, true);

                                                if (originalReportPageNode.CustomControl != null) originalReportPageNode.CustomControl = null;
                                                originalReportPageNode.CustomControl = btnRemoveBookmark;
                                                MessageBoxEx.Show("Bookmark Applied Successfully.", report.GetTitle(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            }
                                            else
                                            {
                                                MessageBoxEx.Show("No bookmark to apply was detected. Report will be rendered using the original content.", report.GetTitle(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            }
                                        }                                        
                                        break;                                   
                                }
                            }
                        }
                    }
                    break;
                case "onSelectBookmark":
                    {
                        if (_currentRenderableElement is PbiReport report)
                        {
                            // Only the bookmark name from the details object is kept, as the
                            // selection that a later bookmark save copies. Nothing is stored if
                            // the report node is not in the tree.
                            var bookmarkName = parts["details"]["bookmarkName"].ToString();
                            var reportId = $"Report_{report.Id}".ToLowerInvariant();
                            var reportNode = GetNodeFromDataKey(reportId);
                            if (reportNode != null)
                            {
                                if (report.SelectedBookmark == null) report.SelectedBookmark = new PbiReport.ReportBookmarks();
                                report.SelectedBookmark.ReportBookmark = bookmarkName;
                            }
                        }
                        break;
                    }
                case "onQueryPageSlicers":
                    {
                        if (_currentRenderableElement is PbiReport report)
                        {
                            // The slicer's visual and state arrive as text. They are added through
                            // AddBaseSlicerToList on the PbiReport tagged on the report node,
                            // where they form the starting slicer state.
                            var visual = parts["visual"].ToString();
                            var slicerState = parts["slicerState"].ToString();                           
                            var reportId = $"Report_{report.Id}".ToLowerInvariant();
                            var reportNode = (GetNodeFromDataKey(reportId).Tag as PbiReport);
                            if (reportNode.BaseSlicers == null) reportNode.BaseSlicers = new List<PbiReport.ReportSlicer>();
                            reportNode.AddBaseSlicerToList(new PbiReport.ReportSlicer(visual, slicerState));
                        }
                        break;
                    }
                case "onSaveSlicer":
                    {
                        if (_currentRenderableElement is PbiReport report)
                        {                          
                            // Works like onQueryPageSlicers but adds the slicer to the saved list
                            // through AddSlicerToList.
                            var visual = parts["visual"].ToString();
                            var slicerState = parts["slicerState"].ToString();                           
                            var reportId = $"Report_{report.Id}".ToLowerInvariant();
                            var reportNode = (GetNodeFromDataKey(reportId).Tag as PbiReport);
                            if (reportNode.SavedSlicers == null) reportNode.SavedSlicers = new List<PbiReport.ReportSlicer>();
                            reportNode.AddSlicerToList(new PbiReport.ReportSlicer(visual, slicerState));
                        }
                        break;
                    }
                case "onReportEnumPages":
                    {
                        // Pages are added under whatever node is selected in the tree, not under
                        // _currentRenderableElement, and only when that node holds a report.
                        var pbiTreeSelectedNode = this.pbiTree.SelectedNode;
                        if (pbiTreeSelectedNode?.Tag is PbiReport)
                        {
                            var pbiTreeSelectedNodeReport = pbiTreeSelectedNode.Tag as PbiReport;
                            // With a saved bookmark the existing page nodes are kept as they are,
                            // so the checked and disabled state set by the bookmark save survives.
                            if (pbiTreeSelectedNodeReport.SavedBookmark?.ReportBookmark == null)
                            {
                                // Existing children, including any placeholder, are removed before
                                // the pages from the message are added.
                                ClearChildTreeNodes(pbiTreeSelectedNode);
                                foreach (JObject page in parts["reportPages"] as JArray)
                                {
                                    var reportPage = new PbiReport.ReportPage()
                                    {
                                        DisplayName = (string)((JValue)page["displayName"]).Value,
                                        Name = (string)((JValue)page["name"]).Value,
                                        ParentReport = pbiTreeSelectedNodeReport,
                                        RenderSettings = new FrameRenderSettings()
                                    };
                                    // A page with an empty display name shows its internal name
                                    // instead.
                                    if (string.IsNullOrEmpty(reportPage.DisplayName)) reportPage.DisplayName = reportPage.Name;
                                    var reportPageTreeNode = new TreeNodeAdv(reportPage.DisplayName)
                                    {
                                        Tag = reportPage,
                                        ShowCheckBox = true,
                                        LeftImageIndices = new[] { 4 },
                                        ShowPlusMinus = true,
                                        ShowPlusOnExpand = true,
                                        IsSelectable = true
                                    };

                                    // Each page gets one placeholder child tagged LoadingNodeTag,
                                    // so the node shows an expander before its visuals have been
                                    // enumerated.
                                    reportPageTreeNode.Nodes.Add(
                                        new TreeNodeAdv
                                        {
                                            Tag = LoadingNodeTag,
                                            Text = LoadingNodeText
                                        });

                                    // Registers the page under the report id and the page name
                                    // joined by an underscore. Page events look up this key after
                                    // lower-casing it.
                                    SetNodeDataKey(reportPageTreeNode, $"{pbiTreeSelectedNodeReport.Id}_{reportPage.Name}");

                                    pbiTreeSelectedNode.Nodes.Add(reportPageTreeNode);
                                }
                            }
                            pbiTreeSelectedNode.Expand();
                            // When pages exist, the first one is selected and the report node's
                            // checkbox is hidden.
                            if (pbiTreeSelectedNode.Nodes.Count > 0)
                            {
                                this.pbiTree.SelectedNode = pbiTreeSelectedNode.Nodes[0];
                                pbiTreeSelectedNode.ShowCheckBox = false;
                            }
                        }

                        break;
                    }
                case "onReportEnumVisuals":
                    {
                        // Visuals go under the selected tree node, and only when that node holds a
                        // ReportPage.
                        var visualNode = this.pbiTree.SelectedNode;
                        if (visualNode?.Tag is PbiReport.ReportPage)
                        {
                            var currentReportPage = visualNode.Tag as PbiReport.ReportPage;
                            // Remove all the child nodes, we'll add them here again           
                            ClearChildTreeNodes(visualNode);

                            var visuals = parts["visuals"] as JArray;

                            // If visuals is not a JSON array, the page is left with no children at
                            // all, because they were cleared above.
                            if (visuals == null) return;

                            foreach (JObject visual in visuals)
                            {
                                var reportPageVisual = new PbiReport.ReportPageVisual()
                                {
                                    DisplayName = (string)((JValue)visual["title"])?.Value,
                                    VisualName = (string)((JValue)visual["name"])?.Value,
                                    ParentReportPage = currentReportPage
                                };

                                if (string.IsNullOrEmpty(reportPageVisual.DisplayName)) reportPageVisual.DisplayName = reportPageVisual.VisualName;

                                // This flag is true when the parent report has no saved bookmark.
                                // With a saved bookmark, every new visual node is created
                                // disabled.
                                var isParentReportLoadingBookmark = true;
                                if (reportPageVisual.ParentReportPage.ParentReport.SavedBookmark?.ReportBookmark != null)
                                    isParentReportLoadingBookmark = false;

                                var visualReportPageTreeNode = new TreeNodeAdv(reportPageVisual.DisplayName)
                                {
                                    Tag = reportPageVisual,
                                    ShowCheckBox = true,
                                    Enabled = isParentReportLoadingBookmark,
                                    LeftImageIndices = new[] { 4 }
                                };

                                // The visual key uses the parent report id, matching the lookup
                                // done by onQueryReportPageVisualFilters while a report is
                                // current.
                                SetNodeDataKey(visualReportPageTreeNode, $"{currentReportPage.ParentReport.Id}_{reportPageVisual.VisualName}");

                                visualNode.Nodes.Add(visualReportPageTreeNode);
                            }

                            // The visual nodes are sorted ascending once all have been added, and
                            // then the page is expanded to show them.
                            visualNode.Nodes.Sort(SortOrder.Ascending);
                            visualNode.Expand();
                        }

                        break;
                    }
                case "onReportPageChanged":
                    {
                        if (_currentRenderableElement is PbiReport report)
                        {
                            // Page changes made inside the viewer are mirrored by selecting the
                            // matching page node, found by the report id and the new page name,
                            // lower-cased.
                            var newPageName = ((JValue)(parts["newPage"]["name"])).Value;

                            var navigatedReportPageNodeId = $"{report.Id}_{newPageName}".ToLowerInvariant();
                            var navigatedReportPageTreeNode = GetNodeFromDataKey(navigatedReportPageNodeId);
                            
                            if (navigatedReportPageTreeNode != null)
                            {
                                // With a saved bookmark, every page under the report and every
                                // child of those pages is disabled, whichever page was navigated
                                // to.
                                if (report.SavedBookmark?.ReportBookmark != null)
                                {                                    
                                    foreach (TreeNodeAdv childNode in navigatedReportPageTreeNode.Parent.Nodes)
                                    {
                                        foreach (TreeNodeAdv node in childNode.Nodes)                                        
                                            node.Enabled = false;                                        
                                        childNode.Enabled = false;
                                    }
                                }

                                // The flag is true only around this programmatic selection, so
                                // code that reads it during the selection change can tell this
                                // change from one made by the user.
                                _ignorePbiTreeSelectedNodeChangedEvent = true;
                                pbiTree.SelectedNode = navigatedReportPageTreeNode;
                                _ignorePbiTreeSelectedNodeChangedEvent = false;
                                // When the selected page belongs to a report other than the
                                // current one and has no base filters yet, that page's report
                                // becomes the current element.
                                if (navigatedReportPageTreeNode.Tag is PbiReport.ReportPage reportPage
                                    && reportPage.BaseFilters == null
                                    && report.Id != reportPage.ParentReport.Id)
                                {
                                    _currentRenderableElement = reportPage.ParentReport;
                                }
                            }

                            // For page elements, the first frame other than the main frame gets a
                            // jQuery mouseup handler on the exploration pane that writes "clicked"
                            // to the console. The loop stops after that frame.
                            if (_currentRenderableElement.ElementType == PbiElementType.Page)
                            {
                                // Check if it is webframe
                                var browser = webControl.Browser;
                                var browserFrames = browser.GetFrameIdentifiers();
                                var mainFrame = browser.GetMainFrame();
                                for (var i = 0; i < browserFrames.Length; ++i)
                                {
                                    var f = browser.GetFrame(browserFrames[i]);
                                    if (f != mainFrame)
                                    {
                                        var script = "$('#pvExplorationHost > article > div.paneContents').mouseup(function() {console.log('clicked');}); ";
                                        f.ExecuteJavaScript(script, null, 0);
                                        break;
                                    }
                                }                          
                            }
                        }
                        break;
                    }
                case "error":
                    {
                        // On a load error the logo is hidden through SafeInvoke, and the status
                        // label shows the current element and the message text, if any.
                        this.SafeInvoke(() => { this.ShowPbiLogo(false); });
                        if (_currentRenderableElement != null)
                            this.lblStatus.Text = $@"Failed Loading {_currentRenderableElement} : {parts["msg"]?.ToString()}";
                    }
                    break;
                case "onGetPageVisualFilterError":
                case "onGetReportFilterError":
                case "onGetPageFilterError":
                    // The three filter-read errors share this handler. Anything thrown while the
                    // message is read or shown is logged and replaced by a generic error box.
                    try
                    {
                        var errorMessage = parts["msg"].ToString();
                        // A JSON message is shown by its "message" text. Parse failures are
                        // swallowed.
                        if (parts["msg"].ToString().StartsWith("{", StringComparison.Ordinal))
                        {
                            try
                            {
                                errorMessage = JObject.Parse(parts["msg"].ToString())["message"].ToString();
                            }
                            catch { } // There is no clean way to check whether a string parses as a JObject,
                                      // so the parse is attempted and any failure is ignored.
                        }
                        // Messages containing "undefined property is invalid" are neither logged
                        // nor shown.
                        if (!errorMessage.Contains("undefined property is invalid"))
                        {
                            Log.Error($"Filter Error - {pbiEvent}: {errorMessage}");
                            MessageBoxEx.Show($"Error Getting Filters: {errorMessage}", _currentRenderableElement.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, $"Filter Error - {pbiEvent}: {ex.Message}");
                        MessageBoxEx.Show($"Error Getting Filters", _currentRenderableElement.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case "onVisualFiltersError":
                    {
                        // Visual filter errors are only logged. visualName and error are
                        // serialized compactly and are null when absent.
                        var context = parts["context"].ToString();
                        var visualName = parts["visualName"]?.ToString(Formatting.None);
                        var error = parts["error"]?.ToString(Formatting.None);
                        Log.Error($"Visual Filters Error - {context} {visualName}: {error}");
                    }
                    break;
                case "onQueryReportPageFiltersForFilterSettings":
                    {
                        // Missing filter keys produce nulls, which are passed to
                        // ApplyFiltersFromSettings as they are.
                        var reportFilters = parts["filters"]["reportFilters"]?.ToString(Formatting.None);
                        var pageFilters = parts["filters"]["pageFilters"]?.ToString(Formatting.None);
                        var visualFilters = parts["filters"]["visualFilters"]?.ToString(Formatting.None);

                        ApplyFiltersFromSettings(reportFilters, pageFilters, visualFilters);
                    }
                    break;

                // The "ignore" event and every unrecognized event do nothing.
                case "ignore":
                default:
                    break;
            }
        }

    }
}
