/*
 * Builds and maintains the tree of workspaces, dashboards, tiles and reports, and the per-node
 * buttons that clear a report's applied bookmark or its filters and slicers. pbiTree_BeforeExpand
 * sends dashboard and lazy-group nodes to loaders, which fetch from _service by blocking on
 * Task.Run and then add nodes. Each node gets a data key ("Report_{Id}", a dashboard Id,
 * "Tile{n}_{dashboardId}"), which the remove handlers later rebuild to find that node again
 * through GetNodeFromDataKey. Remove buttons live in pbiTree.Controls and are found by name, and
 * each carries its model object in Tag. Check handling sets _afterCheckEventsDisabled while it
 * changes child nodes, then refreshes the bold text and the Insert toolbar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Properties;
using DormeRia.PowerBI.Extensions;
using DormeRia.PowerBI.Models;
using Serilog;
using Syncfusion.Windows.Forms.Tools;

namespace DormeRia.PowerBI.Addins
{
	public partial class PbiAddSmartShapes : CloseWithEscapeForm
	{
		/// <summary>
		/// Returns the tree control with this name, creating the ButtonX first when it is missing,
		/// or returns null when it is missing and createIfNotExists is false. The name is the
		/// lookup key, so one name yields one button. The tag is stored only when the button is
		/// created; a later call with an existing name keeps the first tag.
		/// </summary>
		private Control GetNodeResetBookmarkButton(string removeBookmarkButtonName, object tag, bool createIfNotExists = true)
		{
			if (!pbiTree.Controls.ContainsKey(removeBookmarkButtonName))
			{
				if (!createIfNotExists)
				{
					return null;
				}
				string tooltip = "Remove Applied Bookmark";
				ButtonX bt = new ButtonX
				{
					AccessibleRole = AccessibleRole.PushButton,
					Style = (eDotNetBarStyle)9,
					ColorTable = (eButtonColor)3,
					Image = Properties.Resources.Bookmark_Delete,
					Size = new Size(18, 18)
				};
				bt.Name = removeBookmarkButtonName;
				bt.Tooltip = tooltip;
				bt.Tag = tag;
				bt.Click += BtBookmarkRemove_Click;
				pbiTree.Controls.Add(bt);
			}
			// The lookup by key serves both paths, whether the button was just added or already
			// existed.
			int buttonIndex = pbiTree.Controls.IndexOfKey(removeBookmarkButtonName);
			return pbiTree.Controls[buttonIndex];
		}

		private void BtBookmarkRemove_Click(object sender, EventArgs e)
		{
			ButtonX bt = (ButtonX)sender;
			// Clicks ask the delete routine for a confirmation message box.
			DeleteRemoveBookmarkButton(bt, true, true);
		}

		/// <summary>
		/// Acts only when the button's Tag is a PbiReport and its node is still in the tree;
		/// otherwise the button stays and the title stays empty. A confirmation can still be shown
		/// in that case.
		/// </summary>
		private void DeleteRemoveBookmarkButton(ButtonX bt, bool updatePbiReportEngine = true, bool showMessageBox = false)
		{
			string title = "";
			if (bt?.Tag is PbiReport)
			{
				PbiReport parentReport = (PbiReport)bt.Tag;
				title = parentReport.GetTitle();
				// Rebuilds the data key given to report nodes in AddGroupReports.
				string nodeKey = $"Report_{parentReport.Id}";
				TreeNodeAdv reportNode = GetNodeFromDataKey(nodeKey);
				if (reportNode != null)
				{
					parentReport.SavedBookmark = null;
					// Unchecks and re-enables both levels under the report, its page nodes and
					// each page's visual nodes.
					foreach (TreeNodeAdv pageNode in reportNode.Nodes?.Cast<TreeNodeAdv>())
					{
						foreach (TreeNodeAdv visualNode in pageNode.Nodes?.Cast<TreeNodeAdv>())
						{
							visualNode.Checked = false;
							visualNode.Enabled = true;
						}
						pageNode.Checked = false;
						pageNode.Enabled = true;
					}
					// The node stops hosting the button before the button is removed from the tree
					// and disposed.
					reportNode.CustomControl = null;
					pbiTree.Controls.RemoveByKey(bt.Name);
					bt?.Dispose();
				}
			}
			if (showMessageBox)
			{
				MessageBoxEx.Show("Bookmark Removed Successfully.", title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Same find-or-create pattern as the bookmark button. The tooltip follows the tag type: a
		/// report by default, otherwise a page or a visual. That same tag type later picks the
		/// branch in DeleteRemoveFilterButton.
		/// </summary>
		private Control GetNodeResetFilterButton(string removeFilterButtonName, object tag, bool createIfNotExists = true)
		{
			if (!pbiTree.Controls.ContainsKey(removeFilterButtonName))
			{
				if (!createIfNotExists)
				{
					return null;
				}
				string tooltip = "Remove Report Filter";
				if (tag is PbiReport.ReportPage)
				{
					tooltip = "Remove Report Page Filter";
				}
				if (tag is PbiReport.ReportPageVisual)
				{
					tooltip = "Remove Visual Filter";
				}
				ButtonX bt = new ButtonX
				{
					AccessibleRole = AccessibleRole.PushButton,
					Style = (eDotNetBarStyle)9,
					ColorTable = (eButtonColor)3,
					Image = Properties.Resources.Filter_Delete,
					Size = new Size(18, 18)
				};
				bt.Name = removeFilterButtonName;
				bt.Tooltip = tooltip;
				bt.Tag = tag;
				bt.Click += BtFilterRemove_Click;
				pbiTree.Controls.Add(bt);
			}
			int buttonIndex = pbiTree.Controls.IndexOfKey(removeFilterButtonName);
			return pbiTree.Controls[buttonIndex];
		}

		private void BtFilterRemove_Click(object sender, EventArgs e)
		{
			ButtonX bt = (ButtonX)sender;
			DeleteRemoveFilterButton(bt, true, true);
		}

		/// <summary>
		/// Has three branches chosen by the button's Tag: report, page or visual. The report branch
		/// removes the button only when the report node is found. The page and visual branches
		/// remove it even when no saved or base filters exist. The engine reset runs only when
		/// updatePbiReportEngine is true.
		/// </summary>
		private void DeleteRemoveFilterButton(ButtonX bt, bool updatePbiReportEngine = true, bool showMessageBox = false)
		{
			string title = "";
			bool hasFitlers = false;
			if (bt?.Tag is PbiReport)
			{
				PbiReport parentReport = (PbiReport)bt.Tag;
				title = parentReport.GetTitle();
				string nodeKey = $"Report_{parentReport.Id}";
				TreeNodeAdv reportNode = GetNodeFromDataKey(nodeKey);
				if (reportNode != null)
				{
					PbiReport.ReportPage reportPage = null;
					// Each page with saved filters gets its report filter restored from the base
					// filters. hasFitlers tells whether any page's report had slicers; reportPage
					// ends up holding the last such page, or null when there is none.
					foreach (TreeNodeAdv pageNode in reportNode.Nodes.Cast<TreeNodeAdv>())
					{
						if (!(pageNode?.Tag is PbiReport.ReportPage page) || page.SavedFilters == null)
						{
							continue;
						}
						page.SavedFilters.ReportFilter = page.BaseFilters.ReportFilter;
						if (page.ParentReport != null)
						{
							// SavedSlicers is read before it is replaced with an empty list, and
							// |= keeps a true from any earlier page.
							hasFitlers |= (page.ParentReport.SavedSlicers?.Count ?? 0) > 0;
							page.ParentReport.SavedSlicers = new List<PbiReport.ReportSlicer>();
						}
						reportPage = page;
					}
					if (updatePbiReportEngine)
					{
						// reportPage is null when no page had saved filters, so null base filters
						// are passed in that case.
						ResetReportBaseFilters(reportPage?.BaseFilters, hasFitlers);
					}
					reportNode.CustomControl = null;
					pbiTree.Controls.RemoveByKey(bt.Name);
					bt?.Dispose();
				}
			}
			else if (bt?.Tag is PbiReport.ReportPage)
			{
				PbiReport.ReportPage reportPage = (PbiReport.ReportPage)bt.Tag;
				title = reportPage.DisplayName;
				if (reportPage?.SavedFilters != null && reportPage.BaseFilters != null)
				{
					reportPage.SavedFilters.PageFilter = reportPage.BaseFilters.PageFilter;
					if (reportPage.ParentReport != null)
					{
						// A single page is handled here, so plain assignment is used rather than
						// accumulation.
						hasFitlers = (reportPage.ParentReport.SavedSlicers?.Count ?? 0) > 0;
						reportPage.ParentReport.SavedSlicers = new List<PbiReport.ReportSlicer>();
					}
					if (updatePbiReportEngine)
					{
						ResetReportPageBaseFilters(reportPage, hasFitlers);
					}
					// The lowercased "{reportId}_{pageName}" key must match the way page nodes
					// were keyed for the lookup to succeed.
					string nodeKey = $"{reportPage.ParentReport.Id}_{reportPage.Name}".ToLowerInvariant();
					TreeNodeAdv pageNode = GetNodeFromDataKey(nodeKey);
					if (pageNode != null)
					{
						pageNode.CustomControl = null;
					}
				}
				pbiTree.Controls.RemoveByKey(bt.Name);
				bt?.Dispose();
			}
			else if (bt?.Tag is PbiReport.ReportPageVisual)
			{
				PbiReport.ReportPageVisual reportPageVisual = (PbiReport.ReportPageVisual)bt.Tag;
				title = reportPageVisual.DisplayName;
				if (reportPageVisual?.SavedFilters != null && reportPageVisual.BaseFilters != null)
				{
					// For a visual, the base PageFilter is copied into the saved filters, and the
					// report's slicers are left untouched.
					reportPageVisual.SavedFilters.PageFilter = reportPageVisual.BaseFilters.PageFilter;
					if (updatePbiReportEngine)
					{
						ResetReportPageVisualBaseFilters(reportPageVisual);
					}
					// Visual nodes are keyed by report Id and VisualName, lowercased.
					string nodeKey = $"{reportPageVisual.ParentReportPage.ParentReport.Id}_{reportPageVisual.VisualName}".ToLowerInvariant();
					TreeNodeAdv visualNode = GetNodeFromDataKey(nodeKey);
					if (visualNode != null)
					{
						visualNode.CustomControl = null;
					}
				}
				pbiTree.Controls.RemoveByKey(bt.Name);
				bt?.Dispose();
			}
			if (showMessageBox)
			{
				MessageBoxEx.Show("Filters/Slicers Removed Successfully.", title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// The first root node is never loaded here. Dashboard nodes get their tiles, and lazy
		/// group nodes get their list. Any other element type, or a tag that is not an IPbiElement,
		/// expands with no loading.
		/// </summary>
		private void pbiTree_BeforeExpand(object sender, TreeViewAdvCancelableNodeEventArgs e)
		{
			if (e.Node == pbiTree.Root.FirstNode)
			{
				return;
			}
			IPbiElement pbiElement = e.Node.Tag as IPbiElement;
			if (pbiElement != null)
			{
				switch (pbiElement.ElementType)
				{
				case PbiElementType.Dashboard:
					ExpandDashboard(e);
					break;
				case PbiElementType.LazyLoadGroup:
					ExpandLazyGroupNode(e);
					break;
				}
			}
		}

		/// <summary>
		/// When no tiles are passed, they are fetched with the current access token and sorted by
		/// title; My Workspace sends a null group id. This method has no try/catch, so a failed
		/// fetch surfaces as the AggregateException from .Result.
		/// </summary>
		private void AddGroupDashboardTiles(TreeNodeAdv parentNode, PbiDashboard dashboard, Action<PbiDashboardTile, TreeNodeAdv> nodeAdded = null, List<PbiDashboardTile> tiles = null)
		{
			if (tiles == null)
			{
				string groupId = (dashboard.Group.IsMyWorkspace ? null : dashboard.Group.Id);
				tiles = Task.Run(() => _service.GetDashboardTiles(GlobalContext.AuthenticationResult?.AccessToken, dashboard.Id, groupId)).Result.OrderBy(d => d.Title).ToList();
			}
			int tileIndex = 0;
			foreach (PbiDashboardTile item in tiles)
			{
				// Tiles without an EmbedUrl get no node but still stay in dashboard.Tiles.
				if (!string.IsNullOrEmpty(item.EmbedUrl))
				{
					item.Dashboard = dashboard;
					item.Parent = dashboard.ToString();
					item.Group = dashboard.Group;
					TreeNodeAdv tileNode = new TreeNodeAdv(item.ToString())
					{
						Tag = item,
						ShowCheckBox = true,
						LeftImageIndices = new[] { 6 }
					};
					// tileIndex counts only tiles that get a node. For tiles A (no URL), B and C,
					// B gets Tile0 and C gets Tile1.
					SetNodeDataKey(tileNode, $"Tile{tileIndex++}_{dashboard.Id}");
					item.Tag = tileNode;
					parentNode.Nodes.Add(tileNode);
					if (nodeAdded != null)
					{
						nodeAdded(item, tileNode);
					}
				}
			}
			// A non-null Tiles marks the dashboard as loaded, and ExpandDashboard then skips
			// fetching again.
			dashboard.Tiles = tiles ?? new List<PbiDashboardTile>();
		}

		/// <summary>
		/// A fetch failure is logged and swallowed. dashboards stays null, nothing is added, and
		/// group.Dashboards is set to null, so ExpandGroupNode will try to load again.
		/// </summary>
		private void AddGroupDashboards(TreeNodeAdv parentNode, PbiGroup group, Action<PbiDashboard, TreeNodeAdv> nodeAdded = null, List<PbiDashboard> dashboards = null, Action<int> loadedDashboards = null)
		{
			if (dashboards == null)
			{
				string groupId = (group.IsMyWorkspace ? null : group.Id);
				try
				{
					dashboards = Task.Run(() => _service.GetDashboards(GlobalContext.AuthenticationResult?.AccessToken, groupId)).Result.OrderBy(d => d.DisplayName).ToList();
				}
				catch (Exception ex)
				{
					Log.Error(ex, "AddGroupDashboards Failed: GetDashboards(" + (groupId ?? "") + " - " + group.Name + ")");
				}
			}
			if (dashboards != null)
			{
				// The count is reported before any node is added, so callers can size their
				// progress first.
				loadedDashboards?.Invoke(dashboards.Count);
				foreach (PbiDashboard item in dashboards)
				{
					item.Group = group;
					TreeNodeAdv dashboardNode = new TreeNodeAdv(item.ToString())
					{
						Tag = item,
						ShowCheckBox = true,
						LeftImageIndices = new[] { 3 }
					};
					SetNodeDataKey(dashboardNode, item.Id);
					item.Tag = dashboardNode;
					parentNode.Nodes.Add(dashboardNode);
					nodeAdded?.Invoke(item, dashboardNode);
				}
			}
			group.Dashboards = dashboards;
		}

		/// <summary>
		/// Works like AddGroupDashboards. GetAwaiter().GetResult() lets the fetch's own exception
		/// reach the log rather than an AggregateException wrapper.
		/// </summary>
		private void AddGroupReports(TreeNodeAdv parentNode, PbiGroup group, Action<PbiReport, TreeNodeAdv> nodeAdded = null, List<PbiReport> reports = null, Action<int> loadedReports = null)
		{
			if (reports == null)
			{
				string groupId = (group.IsMyWorkspace ? null : group.Id);
				try
				{
					reports = Task.Run(() => _service.GetReports(GlobalContext.AuthenticationResult?.AccessToken, groupId)).GetAwaiter().GetResult().OrderBy(r => r.Name).ToList();
				}
				catch (Exception ex)
				{
					Log.Error(ex, "AddGroupReports Failed: GetReports(" + (groupId ?? "") + " - " + group?.Name + ")");
				}
			}
			if (reports != null)
			{
				// The count includes reports that are skipped below for lacking an EmbedUrl, and
				// group.Reports keeps them too.
				loadedReports?.Invoke(reports.Count);
				foreach (PbiReport item in reports)
				{
					if (string.IsNullOrEmpty(item.EmbedUrl))
					{
						continue;
					}
					item.Group = group;
					TreeNodeAdv reportNode = new TreeNodeAdv(item.ToString())
					{
						Tag = item,
						LeftImageIndices = new[] { 4 },
						ShowCheckBox = false
					};
					SetNodeDataKey(reportNode, $"Report_{item.Id}");
					item.Tag = reportNode;
					parentNode.Nodes.Add(reportNode);
					nodeAdded?.Invoke(item, reportNode);
				}
			}
			group.Reports = reports;
		}

		/// <summary>
		/// The group comes from the parent node. Loading runs only while the node's sole child is
		/// the LoadingNodeTag placeholder, and clearing that child makes any later expansion return
		/// at once.
		/// </summary>
		private void ExpandLazyGroupNode(TreeViewAdvCancelableNodeEventArgs e)
		{
			PbiGroup pbiGroup = (PbiGroup)e.Node.Parent.Tag;
			if (e.Node.Nodes.Count != 1 || !(e.Node.Nodes[0].Tag is string) || e.Node.Nodes[0].Tag as string != LoadingNodeTag)
			{
				return;
			}
			e.Node.Nodes.Clear();
			Cursor = Cursors.WaitCursor;
			int step = 1;
			// Progress starts against 20 steps and grows by each loaded count. The first report is
			// at 1*100/20 = 5%, after which step becomes 2. Loading 30 reports makes totalSteps
			// 50, so the next report is 2*100/50 = 4%.
			int totalSteps = 20;
			AsyncWorkForm.StartAsyncWorkWithErrorHandling(delegate(BackgroundWorker worker, DoWorkEventArgs args)
			{
				worker.ReportProgress(step++ * 100 / totalSteps, "Loading Power BI catalog. Please wait...");
				// The expanded list node gets its own list only: dashboards (with their tiles) or reports.
				if (e.Node.Text == DASHBOARDS_LIST_NODE_TEXT)
				AddGroupDashboards(e.Node, pbiGroup, delegate(PbiDashboard dashboard, TreeNodeAdv dashboardNode)
				{
					AddGroupDashboardTiles(dashboardNode, dashboard);
				}, null, delegate(int qty)
				{
					totalSteps += qty;
					worker.ReportProgress(step * 100 / totalSteps, $"Loading {qty} dashboards. Please wait...");
				});
				else
				AddGroupReports(e.Node, pbiGroup, null, null, delegate(int qty)
				{
					totalSteps += qty;
					worker.ReportProgress(step * 100 / totalSteps, $"Loading {qty} reports. Please wait...");
				});
			}, new AsyncWorkFormStartupParams
			{
				Title = "Loading Power BI catalog. Please wait...",
				ShowTaskList = false,
				EnableCancel = true,
				ParentForm = this
			});
			Cursor = Cursors.Default;
		}

		private void ExpandGroupNode(TreeViewAdvCancelableNodeEventArgs e)
		{
			// A non-null Dashboards means the group is loaded, and a null one means fetch again.
			PbiGroup group = (PbiGroup)e.Node.Tag;
			if (group.Dashboards != null)
			{
				return;
			}
			Cursor = Cursors.WaitCursor;
			AddGroupDashboards(e.Node, group);
			Cursor = Cursors.Default;
		}

		private void ExpandDashboard(TreeViewAdvCancelableNodeEventArgs e)
		{
			PbiDashboard dashboard = (PbiDashboard)e.Node.Tag;
			if (dashboard.Tiles != null)
			{
				return;
			}
			Cursor = Cursors.WaitCursor;
			AddGroupDashboardTiles(e.Node, dashboard);
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Checked changes made while _afterCheckEventsDisabled is true are ignored. The flag is
		/// set before children are changed, so their Checked assignments do not re-enter this
		/// method. Pages map to ReportPage, visuals to Visual, and IPbiElement tags to their own
		/// ElementType.
		/// </summary>
		private void OnNodeCheck(TreeNodeAdv node)
		{
			if (!_afterCheckEventsDisabled)
			{
				object tag = node.Tag;
				if (tag != null && (tag is IPbiElement || tag is PbiReport.ReportPage || tag is PbiReport.ReportPageVisual))
				{
					PbiElementType pbiElementType = PbiElementType.ReportPage;
					if (tag is PbiReport.ReportPageVisual)
					{
						pbiElementType = PbiElementType.Visual;
					}
					if (tag is IPbiElement)
					{
						pbiElementType = ((IPbiElement)tag).ElementType;
					}
					UpdateCheckedTextFormat(node);
					_afterCheckEventsDisabled = true;
					switch (pbiElementType)
					{
					case PbiElementType.DashboardTile:
					{
						foreach (TreeNodeAdv item in node.Nodes?.Cast<TreeNodeAdv>())
						{
							// While search text is present, only visible children follow the
							// parent's check state; with an empty search box, all children do.
							if (item.IsVisible || txtSearch.Text.Length <= 0)
							{
								item.Checked = node.Checked;
								UpdateCheckedTextFormat(node);
								UpdateCheckedTextFormat(item);
							}
						}
						break;
					}
					case PbiElementType.Report:
					case PbiElementType.Dashboard:
						UpdateCheckedTextFormat(node);
						UpdateCheckedTextFormat(node);
						break;
					}
					_afterCheckEventsDisabled = false;
					UpdateInsertToolbarContext();
				}
			}
		}

		/// <summary>
		/// Any checked renderable item takes priority and shows a count. Otherwise the selected
		/// node's tag type decides the label, truncated to 15 characters. Any other selection
		/// disables both Insert and Capture.
		/// </summary>
		private void UpdateInsertToolbarContext()
		{
			int count = GetAllRenderableItemsChecked().Count;
			if (count > 0)
			{
				rbarAddShapes.Text = $"Insert - {count} item checked";
				rbarCapture.Enabled = rbarAddShapes.Enabled = true;
				return;
			}
			object selectedTag = pbiTree?.SelectedNode?.Tag;
			if (selectedTag is PbiReport.ReportPage)
			{
				string title = selectedTag.ToString();
				title = StringUtils.Truncate(title, 15);
				rbarAddShapes.Text = "Insert - " + title;
				rbarCapture.Enabled = rbarAddShapes.Enabled = true;
			}
			else if (selectedTag is PbiReport.ReportPageVisual)
			{
				string title = ((PbiReport.ReportPageVisual)selectedTag).DisplayName;
				title = StringUtils.Truncate(title, 15);
				rbarAddShapes.Text = "Insert - " + title;
				rbarCapture.Enabled = rbarAddShapes.Enabled = true;
			}
			else if (selectedTag is PbiDashboardTile)
			{
				string title = ((PbiDashboardTile)selectedTag).GetTitle();
				title = StringUtils.Truncate(title, 15);
				rbarAddShapes.Text = "Insert - " + title;
				rbarCapture.Enabled = rbarAddShapes.Enabled = true;
			}
			else if (selectedTag is PbiDashboard)
			{
				string title = ((PbiDashboard)selectedTag).GetTitle();
				title = StringUtils.Truncate(title, 15);
				rbarAddShapes.Text = "Insert - " + title;
				rbarCapture.Enabled = rbarAddShapes.Enabled = true;
			}
			else
			{
				rbarAddShapes.Text = "Insert";
				rbarCapture.Enabled = rbarAddShapes.Enabled = false;
			}
		}

		/// <summary>
		/// Makes checked nodes bold and resets unchecked bold nodes. It returns early when the node
		/// already matches, so a bold font is not built again.
		/// </summary>
		private void UpdateCheckedTextFormat(TreeNodeAdv node)
		{
			bool isChecked = node.Checked;
			Font font = node.Font;
			if (!isChecked && (font?.Style.HasFlag(FontStyle.Bold) ?? false))
			{
				node.ResetFont();
			}
			else
			{
				if (!isChecked || (font?.Style.HasFlag(FontStyle.Bold) ?? false))
				{
					return;
				}
				Font replacedFont = node.Font;
				node.Font = new Font(pbiTree.Font, FontStyle.Bold);
				node.Text += string.Empty;
				// The replaced font is disposed only after the node holds the new one, and only when
				// it was the node's own: a font inherited from the tree is shared.
				if (replacedFont != null && replacedFont != pbiTree.Font)
				{
					replacedFont.Dispose();
				}
			}
		}
	}
}
