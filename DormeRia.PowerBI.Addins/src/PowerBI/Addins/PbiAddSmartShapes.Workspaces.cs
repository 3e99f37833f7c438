/*
 * Loads Power BI workspaces into a tree in the background: a locally built "My Workspace" group
 * comes first, then groups fetched from the service and sorted by name, each turned into a tree
 * node on worker threads and added to the tree through SafeInvoke. The group nodes are then
 * re-sorted by SortOrder, because parallel adds arrive in any order. For a dashboards or reports
 * list node, its children are loaded with tree redrawing suspended, and the progress total grows
 * as item counts become known. Also holds a recursive node enumeration and a message filter that
 * lets every message through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows.Forms;
using DormeRia.PowerBI.Addins.AddInBase;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Properties;
using Xilium.CefGlue;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Models;
using Syncfusion.Windows.Forms.Tools;

namespace DormeRia.PowerBI.Addins {
    public partial class PbiAddSmartShapes : CloseWithEscapeForm {
        #region Export Data From Dashboard
        public void LoadPowerBIWorkspaces(TreeNodeAdv nodeWorkspaces)
        {
            // Both counters are captured by the lambda, and totalSteps stays 1 until the group
            // count is known.
            int step = 0;
            int totalSteps = 1;
            AsyncWorkForm.RunAsync(this, "Loading...", (worker, args) =>
            {
                AsyncWorkForm.ReportProgress(worker, step, totalSteps, "Loading My Workspace");
                var myworkspace = new PbiGroup
                {
                    Id = Guid.NewGuid().ToString("N"),
                    Name = "My Workspace",
                    Title = "My Workspace",
                    IsMyWorkspace = true,
                    Dashboards = new List<PbiDashboard>(),
                    Reports = new List<PbiReport>(),
                    SortOrder = 0
                };
                
                AsyncWorkForm.ReportProgress(worker, ++step, totalSteps, "Loading Workspaces...");
                var groups = new List<PbiGroup> { myworkspace };
                // GetGroups runs on a thread-pool task, and .Result blocks this worker until it
                // finishes, so a failure surfaces as an AggregateException. The token is null when
                // there is no authentication result.
                groups.AddRange(Task.Run(() => _service.GetGroups(GlobalContext.AuthenticationResult?.AccessToken)).Result.OrderBy(p => p.Name));
                for (var i = 0; i < groups.Count; i++)
                {
                    AsyncWorkForm.Current?.AddTask(groups[i], "Load Group " + groups[i].Title, "Queued");
                    // SortOrder keeps list position for the final sort: My Workspace becomes 1,
                    // replacing its 0, and service groups named "A" and "B" become 2 and 3.
                    groups[i].SortOrder = i + 1;
                }

                // The prefix increment raises step from 1 to 2 before the sum, so three groups
                // give totalSteps = 3 + 2 = 5.
                totalSteps = groups.Count + ++step;
                var stepInc = AsyncWorkForm.CalcStepProgressIncrement(totalSteps, 1);
                AsyncWorkForm.SetStepProgress(step, totalSteps);
                // My Workspace is built alone, before the parallel loop, so its node is created
                // first.
                var myWorkspaceNode = CreatePBIGroupTreeNode(myworkspace, true, worker);
                this.SafeInvoke(() => nodeWorkspaces.Nodes.Add(myWorkspaceNode));
                AsyncWorkForm.IncStepProgress(stepInc);
                AsyncWorkForm.Current?.UpdateTaskStatus(myworkspace, "Done");
                    
                // Nodes for the other groups are built concurrently. Once cancellation is pending,
                // groups that have not started yet are skipped, while groups already running still
                // finish.
                Parallel.ForEach(groups.Except(new List<PbiGroup> { myworkspace }), pbiGroup =>
                {
                    if (BackgroundWorkerManager.IsCancelationPending(worker))
                        return;
                    AsyncWorkForm.Current?.UpdateTaskStatus(pbiGroup, "Processing");
                    var node = CreatePBIGroupTreeNode(pbiGroup, true, worker);
                    this.SafeInvoke(() => nodeWorkspaces.Nodes.Add(node));
                    AsyncWorkForm.IncStepProgress(stepInc);
                    AsyncWorkForm.Current?.UpdateTaskStatus(pbiGroup, "Done");
                });
                
                // Every child of nodeWorkspaces must carry a PbiGroup in Tag, because the
                // comparison reads SortOrder straight from the as-cast. Nodes that were already
                // there before this call are sorted too.
                this.SafeInvoke(() => nodeWorkspaces.Nodes.Sort(Comparer<TreeNodeAdv>.Create((TreeNodeAdv a, TreeNodeAdv b) =>
                {
                    var pbiGrpA = a.Tag as PbiGroup;
                    var pbiGrpB = b.Tag as PbiGroup;
                    return pbiGrpA.SortOrder.CompareTo(pbiGrpB.SortOrder);
                })));
                AsyncWorkForm.ReportProgress(worker, totalSteps, totalSteps, "Loading complete.");
            });
        }
        private void CompleteRender() {
            OnPbiRenderComplete();
        }

        private void CompleteRenderFromLoad() {
            OnPbiRenderComplete();
        }

        private void HidePbiLogo() {
            ShowPbiLogo(false);
        }

        public void LoadDashboardsOrReports(TreeViewAdvCancelableNodeEventArgs e, PbiGroup pbiGroup)
        {
            int step = 0;
            int totalSteps = 1;
            AsyncWorkForm.RunAsync(this, "Loading...", (worker, args) =>
            {
                // Redrawing is suspended while many nodes are added, and resumed with EndUpdate
                // below, also when the work is canceled or fails.
                pbiTree.Invoke(new Action(() => pbiTree.BeginUpdate()));
                try
                {
                    // The list node's text, compared without regard to case, picks the branch. A
                    // node with any other text loads nothing.
                    if (string.Equals(e.Node.Text, DASHBOARDS_LIST_NODE_TEXT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        AsyncWorkForm.ReportProgress(worker, step, totalSteps, "Loading Dashboards");
                        // The last callback adds the dashboard count to totalSteps, so four
                        // dashboards raise it from 1 to 5, one step each.
                        this.AddGroupDashboards(e.Node, pbiGroup, (pbiDashboard, dashboardNode) =>
                        {
                            BackgroundWorkerManager.CheckCancel(worker);
                            // step grows once per dashboard only. Tile progress below repeats the
                            // current step with a more detailed message.
                            AsyncWorkForm.ReportProgress(worker, ++step, totalSteps, string.Format("Loading <b>{0}</b> > <b>{1}</b>", pbiGroup.Name, pbiDashboard.Title));
                            this.AddGroupDashboardTiles(dashboardNode, pbiDashboard, ((PbiDashboardTile pbiTile, TreeNodeAdv pbiTileNode) =>
                            {
                                BackgroundWorkerManager.CheckCancel(worker);
                                AsyncWorkForm.ReportProgress(worker, step, totalSteps, string.Format("<b>{0}</b> > <b>{1}</b> > <b>{2}</b>", pbiGroup.Name, pbiDashboard.Title, pbiTile.Title));
                                // Each tile records the title of its dashboard as Parent.
                                pbiTile.Parent = pbiDashboard.Title;
                                // DoEvents processes pending window messages on the calling thread
                                // between tiles.
                                Application.DoEvents();
                            }), null);
                        }, null, (dashboards => totalSteps += dashboards));
                    }
                    else if (string.Equals(e.Node.Text, REPORTS_LIST_NODE_TEXT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        AsyncWorkForm.ReportProgress(worker, step, totalSteps, "Loading Reports");
                        this.AddGroupReports(e.Node, pbiGroup, (pbiReport, dashboardNode) =>
                        {
                            BackgroundWorkerManager.CheckCancel(worker);
                            AsyncWorkForm.ReportProgress(worker, ++step, totalSteps, "Loading <b>" + pbiGroup.Name + "</b> > <b>" + pbiReport.Title + "</b>");
                        }, null, (reports => totalSteps += reports));
                    }
                }
                finally
                {
                    // EndUpdate runs in finally and is marshalled to the tree's thread through
                    // Invoke, so redrawing resumes even when loading throws or is canceled.
                    pbiTree.Invoke(new Action(() => pbiTree.EndUpdate()));
                }
            });
        }
        #endregion
    }
    public static class SOExtension
    {
        public static IEnumerable<TreeNodeAdv> SearchTree(this TreeViewAdv treeView)
        {
            return SearchTree(treeView.Nodes);
        }

        public static IEnumerable<TreeNodeAdv> SearchTree(this TreeNodeAdvCollection coll)
        {
            // Each level is listed before descending, and the sequence is evaluated lazily. For
            // example, roots A and B, where A has child A1, yield A, B, A1.
            return coll.Cast<TreeNodeAdv>()
                .Concat(coll.Cast<TreeNodeAdv>().SelectMany(x => x.Nodes.SearchTree()));
        }
    }
    /// <summary>
    /// LinkDemand requires the immediate caller to hold permission for unmanaged code under code
    /// access security.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class TestMessageFilter : IMessageFilter
    {
        #region IMessageFilter Members

        public bool PreFilterMessage(ref Message m)
        {
            // Returning false never consumes a message, so each one continues to its normal
            // dispatch.
            return false;
        }

        #endregion
    }
}
