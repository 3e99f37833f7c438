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
		private Control GetNodeResetBookmarkButton(string removeBookmarkButtonName, object tag, bool createIfNotExists = true)
		{
			if (!((Control)pbiTree).Controls.ContainsKey(removeBookmarkButtonName))
			{
				if (!createIfNotExists)
				{
					return null;
				}
				string tooltip = "Remove Applied Bookmark";
				ButtonX obj = new ButtonX
				{
					AccessibleRole = AccessibleRole.PushButton,
					Style = (eDotNetBarStyle)9,
					ColorTable = (eButtonColor)3,
					Image = (Image)Properties.Resources.Bookmark_Delete,
					Size = new Size(18, 18)
				};
				((Control)obj).Name = removeBookmarkButtonName;
				obj.Tooltip = tooltip;
				((Control)obj).Tag = tag;
				ButtonX bt = obj;
				((Control)bt).Click += BtBookmarkRemove_Click;
				((Control)pbiTree).Controls.Add((Control)(object)bt);
			}
			// A button is found by its name, so each name maps to one shared button in the tree's
			// Controls. An existing button keeps its original tag and tooltip.
			int num = ((Control)pbiTree).Controls.IndexOfKey(removeBookmarkButtonName);
			return ((Control)pbiTree).Controls[num];
		}

		private void BtBookmarkRemove_Click(object sender, EventArgs e)
		{
			ButtonX bt = (ButtonX)sender;
			DeleteRemoveBookmarkButton(bt, true, true);
		}

		private void DeleteRemoveBookmarkButton(ButtonX bt, bool updatePbiReportEngine = true, bool showMessageBox = false)
		{
			string text = "";
			if (((Control)bt)?.Tag is PbiReport)
			{
				PbiReport parentReport = (PbiReport)((Control)bt).Tag;
				text = parentReport.GetTitle();
				string nodeKey = $"Report_{((PbiRenderableElementBase)parentReport).Id}";
				TreeNodeAdv nodeFromDataKey = GetNodeFromDataKey(nodeKey);
				if (nodeFromDataKey != null)
				{
					// Clearing the saved bookmark unchecks and re-enables every page and visual
					// under the report node. This undoes the state the bookmark imposed.
					parentReport.SavedBookmark = null;
					ArrayList nodes = nodeFromDataKey.Nodes;
					foreach (TreeNodeAdv item in ((nodes != null) ? ((IEnumerable)nodes).Cast<TreeNodeAdv>() : null))
					{
						ArrayList nodes2 = item.Nodes;
						foreach (TreeNodeAdv item2 in ((nodes2 != null) ? ((IEnumerable)nodes2).Cast<TreeNodeAdv>() : null))
						{
							item2.Checked = false;
							item2.Enabled = true;
						}
						item.Checked = false;
						item.Enabled = true;
					}
					// The node lets go of the button before the button is removed from the tree
					// and disposed, so the node never holds a disposed control.
					nodeFromDataKey.CustomControl = null;
					((Control)pbiTree).Controls.RemoveByKey(((Control)bt).Name);
					((Component)bt)?.Dispose();
				}
			}
			// When the tag is not a report, the title stays empty and the message box still
			// appears if requested.
			if (showMessageBox)
			{
				MessageBoxEx.Show("Bookmark Removed Successfully.", text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private Control GetNodeResetFilterButton(string removeFilterButtonName, object tag, bool createIfNotExists = true)
		{
			if (!((Control)pbiTree).Controls.ContainsKey(removeFilterButtonName))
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
				ButtonX obj = new ButtonX
				{
					AccessibleRole = AccessibleRole.PushButton,
					Style = (eDotNetBarStyle)9,
					ColorTable = (eButtonColor)3,
					Image = (Image)Properties.Resources.Filter_Delete,
					Size = new Size(18, 18)
				};
				((Control)obj).Name = removeFilterButtonName;
				obj.Tooltip = tooltip;
				((Control)obj).Tag = tag;
				ButtonX bt = obj;
				((Control)bt).Click += BtFilterRemove_Click;
				((Control)pbiTree).Controls.Add((Control)(object)bt);
			}
			// The lookup runs after a possible Add, so the index is valid whether the button was
			// just made or already existed.
			int num = ((Control)pbiTree).Controls.IndexOfKey(removeFilterButtonName);
			return ((Control)pbiTree).Controls[num];
		}

		private void BtFilterRemove_Click(object sender, EventArgs e)
		{
			ButtonX bt = (ButtonX)sender;
			DeleteRemoveFilterButton(bt, true, true);
		}

		private void DeleteRemoveFilterButton(ButtonX bt, bool updatePbiReportEngine = true, bool showMessageBox = false)
		{
			string text = "";
			bool hasFitlers = false;
			if (((Control)bt)?.Tag is PbiReport)
			{
				PbiReport parentReport = (PbiReport)((Control)bt).Tag;
				text = parentReport.GetTitle();
				string nodeKey = $"Report_{((PbiRenderableElementBase)parentReport).Id}";
				TreeNodeAdv nodeFromDataKey = GetNodeFromDataKey(nodeKey);
				if (nodeFromDataKey != null)
				{
					PbiReport.ReportPage reportPage = null;
					// Each page with saved filters gets its report filter restored from the base
					// filters. hasFitlers tells whether any page's report had slicers; reportPage
					// ends up holding the last such page, or null when there is none.
					foreach (TreeNodeAdv item in ((IEnumerable)nodeFromDataKey.Nodes).Cast<TreeNodeAdv>())
					{
						if (!(item?.Tag is PbiReport.ReportPage reportPage2) || reportPage2.SavedFilters == null)
						{
							continue;
						}
						reportPage2.SavedFilters.ReportFilter = reportPage2.BaseFilters.ReportFilter;
						if (reportPage2.ParentReport != null)
						{
							List<PbiReport.ReportSlicer> savedSlicers = reportPage2.ParentReport.SavedSlicers;
							hasFitlers |= ((savedSlicers != null) ? savedSlicers.Count : 0) > 0;
							// Saved slicers are replaced with an empty list, not null. hasFitlers
							// records whether any slicers existed before the reset.
							reportPage2.ParentReport.SavedSlicers = new List<PbiReport.ReportSlicer>();
						}
						reportPage = reportPage2;
					}
					if (updatePbiReportEngine)
					{
						ResetReportBaseFilters(reportPage?.BaseFilters, hasFitlers);
					}
					nodeFromDataKey.CustomControl = null;
					((Control)pbiTree).Controls.RemoveByKey(((Control)bt).Name);
					((Component)bt)?.Dispose();
				}
			}
			else if (((Control)bt)?.Tag is PbiReport.ReportPage)
			{
				PbiReport.ReportPage reportPage3 = (PbiReport.ReportPage)((Control)bt).Tag;
				text = reportPage3.DisplayName;
				if (reportPage3 != null && reportPage3.SavedFilters != null && reportPage3 != null && reportPage3.BaseFilters != null)
				{
					reportPage3.SavedFilters.PageFilter = reportPage3.BaseFilters.PageFilter;
					if (reportPage3.ParentReport != null)
					{
						List<PbiReport.ReportSlicer> savedSlicers2 = reportPage3.ParentReport.SavedSlicers;
						hasFitlers = ((savedSlicers2 != null) ? savedSlicers2.Count : 0) > 0;
						reportPage3.ParentReport.SavedSlicers = new List<PbiReport.ReportSlicer>();
					}
					if (updatePbiReportEngine)
					{
						ResetReportPageBaseFilters(reportPage3, hasFitlers);
					}
					// The page node key is "<reportId>_<pageName>" in lower case and must match
					// the key used when the node was created.
					string nodeKey2 = $"{((PbiRenderableElementBase)reportPage3.ParentReport).Id}_{reportPage3.Name}".ToLowerInvariant();
					TreeNodeAdv nodeFromDataKey2 = GetNodeFromDataKey(nodeKey2);
					if (nodeFromDataKey2 != null)
					{
						nodeFromDataKey2.CustomControl = null;
					}
				}
				((Control)pbiTree).Controls.RemoveByKey(((Control)bt).Name);
				((Component)bt)?.Dispose();
			}
			else if (((Control)bt)?.Tag is PbiReport.ReportPageVisual)
			{
				PbiReport.ReportPageVisual reportPageVisual = (PbiReport.ReportPageVisual)((Control)bt).Tag;
				text = reportPageVisual.DisplayName;
				if (reportPageVisual != null && reportPageVisual.SavedFilters != null && reportPageVisual != null && reportPageVisual.BaseFilters != null)
				{
					reportPageVisual.SavedFilters.PageFilter = reportPageVisual.BaseFilters.PageFilter;
					if (updatePbiReportEngine)
					{
						ResetReportPageVisualBaseFilters(reportPageVisual);
					}
					// The visual node key is "<reportId>_<visualName>" in lower case, with the
					// report reached through the parent page.
					string nodeKey3 = $"{((PbiRenderableElementBase)reportPageVisual.ParentReportPage.ParentReport).Id}_{reportPageVisual.VisualName}".ToLowerInvariant();
					TreeNodeAdv nodeFromDataKey3 = GetNodeFromDataKey(nodeKey3);
					if (nodeFromDataKey3 != null)
					{
						nodeFromDataKey3.CustomControl = null;
					}
				}
				((Control)pbiTree).Controls.RemoveByKey(((Control)bt).Name);
				((Component)bt)?.Dispose();
			}
			if (showMessageBox)
			{
				MessageBoxEx.Show("Filters/Slicers Removed Successfully.", text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void pbiTree_BeforeExpand(object sender, TreeViewAdvCancelableNodeEventArgs e)
		{
			// The root's first node is never treated as a loadable element.
			if (((TreeViewAdvNodeEventArgs)e).Node == pbiTree.Root.FirstNode)
			{
				return;
			}
			IPbiElement pbiElement = ((TreeViewAdvNodeEventArgs)e).Node.Tag as IPbiElement;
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

		private void AddGroupDashboardTiles(TreeNodeAdv parentNode, PbiDashboard dashboard, Action<PbiDashboardTile, TreeNodeAdv> nodeAdded = null, List<PbiDashboardTile> tiles = null)
		{
			if (tiles == null)
			{
				string groupId = (((PbiRenderableElementBase)dashboard).Group.IsMyWorkspace ? null : ((PbiRenderableElementBase)dashboard).Group.Id);
				// Result blocks the UI thread until the fetch ends. A failure here arrives wrapped
				// in an AggregateException and is not caught in this method.
				tiles = Task.Run(() => _service.GetDashboardTiles(GlobalContext.AuthenticationResult?.AccessToken, ((PbiRenderableElementBase)dashboard).Id, groupId)).Result.OrderBy((PbiDashboardTile d) => ((PbiRenderableElementBase)d).Title).ToList();
			}
			int num = 0;
			foreach (PbiDashboardTile item in tiles)
			{
				if (!string.IsNullOrEmpty(((PbiRenderableElementBase)item).EmbedUrl))
				{
					item.Dashboard = dashboard;
					((PbiRenderableElementBase)item).Parent = ((object)dashboard).ToString();
					((PbiRenderableElementBase)item).Group = ((PbiRenderableElementBase)dashboard).Group;
					TreeNodeAdv treeNodeAdv = new TreeNodeAdv(((object)item).ToString())
					{
						Tag = item,
						ShowCheckBox = true,
						LeftImageIndices = new int[1] { 6 }
					};
					// The counter advances only for tiles that get a node, so keys run Tile0_<id>,
					// Tile1_<id> and so on. They are unique within one dashboard even when tiles
					// share titles.
					SetNodeDataKey(treeNodeAdv, $"Tile{num++}_{((PbiRenderableElementBase)dashboard).Id}");
					((PbiRenderableElementBase)item).Tag = treeNodeAdv;
					parentNode.Nodes.Add(treeNodeAdv);
					if (nodeAdded != null)
					{
						nodeAdded(item, treeNodeAdv);
					}
				}
			}
			// A non-null Tiles list marks the dashboard as loaded, and ExpandDashboard tests it.
			// An empty list still counts as loaded and will not be fetched again.
			dashboard.Tiles = tiles ?? new List<PbiDashboardTile>();
		}

		private void AddGroupDashboards(TreeNodeAdv parentNode, PbiGroup group, Action<PbiDashboard, TreeNodeAdv> nodeAdded = null, List<PbiDashboard> dashboards = null, Action<int> loadedDashboards = null)
		{
			if (dashboards == null)
			{
				string groupId = (group.IsMyWorkspace ? null : group.Id);
				try
				{
					dashboards = Task.Run(() => _service.GetDashboards(GlobalContext.AuthenticationResult?.AccessToken, groupId)).Result.OrderBy((PbiDashboard d) => d.DisplayName).ToList();
				}
				catch (Exception ex)
				{
					Log.Error(ex, "AddGroupDashboards Failed: GetDashboards(" + (groupId ?? "") + " - " + group.Name + ")");
				}
			}
			if (dashboards != null)
			{
				// The count is reported before any node is added, so the progress total grows
				// before the per-item work starts.
				loadedDashboards?.Invoke(dashboards.Count);
				foreach (PbiDashboard item in dashboards)
				{
					((PbiRenderableElementBase)item).Group = group;
					TreeNodeAdv treeNodeAdv = new TreeNodeAdv(((object)item).ToString())
					{
						Tag = item,
						ShowCheckBox = true,
						LeftImageIndices = new int[1] { 3 }
					};
					SetNodeDataKey(treeNodeAdv, ((PbiRenderableElementBase)item).Id);
					((PbiRenderableElementBase)item).Tag = treeNodeAdv;
					parentNode.Nodes.Add(treeNodeAdv);
					nodeAdded?.Invoke(item, treeNodeAdv);
				}
			}
			// If the fetch failed, this stores null, so ExpandGroupNode still sees the group as
			// unloaded and will try again.
			group.Dashboards = dashboards;
		}

		private void AddGroupReports(TreeNodeAdv parentNode, PbiGroup group, Action<PbiReport, TreeNodeAdv> nodeAdded = null, List<PbiReport> reports = null, Action<int> loadedReports = null)
		{
			if (reports == null)
			{
				string groupId = (group.IsMyWorkspace ? null : group.Id);
				try
				{
					// GetAwaiter().GetResult() rethrows the service's own exception rather than an
					// AggregateException, and the catch below logs it.
					reports = Task.Run(() => _service.GetReports(GlobalContext.AuthenticationResult?.AccessToken, groupId)).GetAwaiter().GetResult().OrderBy((PbiReport r) => r.Name).ToList();
				}
				catch (Exception ex)
				{
					Log.Error(ex, "AddGroupReports Failed: GetReports(" + (groupId ?? "") + " - " + group?.Name + ")");
				}
			}
			if (reports != null)
			{
				loadedReports?.Invoke(reports.Count);
				foreach (PbiReport item in reports)
				{
					if (string.IsNullOrEmpty(((PbiRenderableElementBase)item).EmbedUrl))
					{
						continue;
					}
					((PbiRenderableElementBase)item).Group = group;
					TreeNodeAdv treeNodeAdv = new TreeNodeAdv(((object)item).ToString())
					{
						Tag = item,
						LeftImageIndices = new int[1] { 4 },
						ShowCheckBox = false
					};
					SetNodeDataKey(treeNodeAdv, $"Report_{((PbiRenderableElementBase)item).Id}");
					((PbiRenderableElementBase)item).Tag = treeNodeAdv;
					parentNode.Nodes.Add(treeNodeAdv);
					nodeAdded?.Invoke(item, treeNodeAdv);
				}
			}
			// Reports without an EmbedUrl get no node but are still kept in the group's list.
			group.Reports = reports;
		}

		private void ExpandLazyGroupNode(TreeViewAdvCancelableNodeEventArgs e)
		{
			PbiGroup pbiGroup = (PbiGroup)e.Node.Parent.Tag;
			// A lazy group node is loaded only while its single child is the "Dummy" placeholder.
			// Clearing that placeholder before loading makes any later expand of the same node
			// return here without fetching again.
			if (e.Node.Nodes.Count != 1 || !(e.Node.Nodes[0].Tag is string) || e.Node.Nodes[0].Tag as string != "Dummy")
			{
				return;
			}
			e.Node.Nodes.Clear();
			((Control)this).Cursor = Cursors.WaitCursor;
			int step = 1;
			int totalSteps = 20;
			AsyncWorkForm.StartAsyncWorkWithErrorHandling(delegate(BackgroundWorker worker, DoWorkEventArgs args)
			{
				// Progress starts against a guessed total of 20 steps, so the first report is 1 *
				// 100 / 20 = 5%. The post-increment leaves step at 2 for the later reports.
				worker.ReportProgress(step++ * 100 / totalSteps, "Loading Power BI catalog. Please wait...");
				// The expanded list node gets its own list only: dashboards (with their tiles) or reports.
				if (e.Node.Text == DASHBOARDS_LIST_NODE_TEXT)
				AddGroupDashboards(e.Node, pbiGroup, delegate(PbiDashboard dashboard, TreeNodeAdv dashboardNode)
				{
					AddGroupDashboardTiles(dashboardNode, dashboard);
				}, null, delegate(int qty)
				{
					// Each fetched list grows the total by its count, so the percentage falls back
					// as work is discovered. For example, 8 dashboards give totalSteps 28 and 2 *
					// 100 / 28 = 7 by integer division.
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
			((Control)this).Cursor = Cursors.Default;
		}

		private void ExpandGroupNode(TreeViewAdvCancelableNodeEventArgs e)
		{
			PbiGroup group = (PbiGroup)e.Node.Tag;
			if (group.Dashboards != null)
			{
				return;
			}
			((Control)this).Cursor = Cursors.WaitCursor;
			AddGroupDashboards(e.Node, group);
			((Control)this).Cursor = Cursors.Default;
		}

		private void ExpandDashboard(TreeViewAdvCancelableNodeEventArgs e)
		{
			PbiDashboard dashboard = (PbiDashboard)e.Node.Tag;
			if (dashboard.Tiles != null)
			{
				return;
			}
			((Control)this).Cursor = Cursors.WaitCursor;
			AddGroupDashboardTiles(e.Node, dashboard);
			((Control)this).Cursor = Cursors.Default;
		}

		private void OnNodeCheck(TreeNodeAdv node)
		{
			if (!_afterCheckEventsDisabled)
			{
				object tag = node.Tag;
				// Pages and visuals are not IPbiElement, so they are matched by type and given the
				// ReportPage or Visual element type.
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
					// Setting Checked on child nodes raises the check event again. The flag makes
					// those nested calls return at once until the switch is done.
					_afterCheckEventsDisabled = true;
					switch (pbiElementType)
					{
					case PbiElementType.DashboardTile:
					{
						ArrayList nodes = node.Nodes;
						foreach (TreeNodeAdv item in ((nodes != null) ? ((IEnumerable)nodes).Cast<TreeNodeAdv>() : null))
						{
							// While search text is present, only visible children follow the
							// parent's check state. With an empty search box, every child follows
							// it.
							if (item.IsVisible || ((BaseItem)txtSearch).Text.Length <= 0)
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

		private void UpdateInsertToolbarContext()
		{
			// Checked items take priority over the selected node when labelling and enabling the
			// insert buttons.
			int count = GetAllRenderableItemsChecked().Count;
			if (count > 0)
			{
				((Control)rbarAddShapes).Text = $"Insert - {count} item checked";
				((Control)rbarCapture).Enabled = (((Control)rbarAddShapes).Enabled = true);
				return;
			}
			object obj = pbiTree?.SelectedNode?.Tag;
			if (obj is PbiReport.ReportPage)
			{
				string text = ((object)(PbiReport.ReportPage)obj).ToString();
				text = StringUtils.Truncate(text, 15);
				((Control)rbarAddShapes).Text = "Insert - " + text;
				((Control)rbarCapture).Enabled = (((Control)rbarAddShapes).Enabled = true);
			}
			else if (obj is PbiReport.ReportPageVisual)
			{
				string text2 = ((PbiReport.ReportPageVisual)obj).DisplayName;
				text2 = StringUtils.Truncate(text2, 15);
				((Control)rbarAddShapes).Text = "Insert - " + text2;
				((Control)rbarCapture).Enabled = (((Control)rbarAddShapes).Enabled = true);
			}
			else if (obj is PbiDashboardTile)
			{
				string text3 = ((PbiRenderableElementBase)(PbiDashboardTile)obj).GetTitle();
				text3 = StringUtils.Truncate(text3, 15);
				((Control)rbarAddShapes).Text = "Insert - " + text3;
				((Control)rbarCapture).Enabled = (((Control)rbarAddShapes).Enabled = true);
			}
			else if (obj is PbiDashboard)
			{
				string text4 = ((PbiRenderableElementBase)(PbiDashboard)obj).GetTitle();
				text4 = StringUtils.Truncate(text4, 15);
				((Control)rbarAddShapes).Text = "Insert - " + text4;
				((Control)rbarCapture).Enabled = (((Control)rbarAddShapes).Enabled = true);
			}
			else
			{
				((Control)rbarAddShapes).Text = "Insert";
				((Control)rbarCapture).Enabled = (((Control)rbarAddShapes).Enabled = false);
			}
		}

		private void UpdateCheckedTextFormat(TreeNodeAdv node)
		{
			bool @checked = node.Checked;
			_ = node.Text;
			Font font = node.Font;
			// Bold means checked. Unchecking a bold node resets its font, and checking a non-bold
			// node makes it bold. Every other case returns unchanged.
			if (!@checked && ((font != null) ? font.Style.HasFlag(FontStyle.Bold) : false))
			{
				node.ResetFont();
			}
			else
			{
				if (!@checked || ((font != null) ? font.Style.HasFlag(FontStyle.Bold) : false))
				{
					return;
				}
				Font font2 = node.Font;
				// The bold font is built from the tree's own font, so checked nodes match the
				// tree's family and size.
				node.Font = new Font(((Control)pbiTree).Font, FontStyle.Bold);
				// Appending an empty string leaves the text the same but still passes through the
				// Text setter after the font change.
				node.Text += string.Empty;
				// The replaced font is disposed only after the node holds the new one, and only when
				// it was the node's own: a font inherited from the tree is shared.
				if (font2 != null && font2 != ((Control)pbiTree).Font)
				{
					font2.Dispose();
				}
			}
		}
	}
}
