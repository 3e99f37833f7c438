/*
 * Filters a Syncfusion TreeViewAdv in place by detaching its nodes and reattaching only those
 * marked visible. The nodes are snapshotted depth-first from the root's first node into a flat
 * pre-order list of NodeInfo records, each linked to its parent and children. Both filter methods
 * reuse this snapshot while a filter is active, because the live tree then lacks the hidden nodes.
 * A match also shows its ancestors, and clearing the filter restores each node's saved expansion
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DormeRia.PowerBI.Addins
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Syncfusion.Windows.Forms.Tools;

    internal class FilterTreeControler: IDisposable
    {
        private TreeViewAdv _tree { get; set; }
        /// <summary>
        /// While true, the snapshot is kept rather than retaken, so nodes hidden by the current
        /// filter are not lost.
        /// </summary>
        private Boolean _isTreeFiltered { get; set; }
        /// <summary>
        /// Holds the nodes in pre-order, so every parent comes before its descendants; both the
        /// visibility pass and the reattach pass rely on that order.
        /// </summary>
        private List<NodeInfo> _allNodesFlat { get; set; }
        public FilterTreeControler(TreeViewAdv tree)
        {
            this._tree = tree;
            this._allNodesFlat = new List<NodeInfo>();
        }

        public void Dispose()
        {
            this._allNodesFlat.Clear();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Appends the node before recursing, which produces the pre-order list, and records its
        /// expansion state so it can be restored later.
        /// </summary>
        private NodeInfo MapOriginalNodes(TreeNodeAdv k)
        {
            NodeInfo ni = new NodeInfo();
            ni.Index = k.Index;
            ni.Node = k;
            ni.Level = k.Level;
            ni.HasChildren = k.HasChildren;
            ni.IsVisible = true;
            ni.Children = new List<NodeInfo>();
            ni.IsOriginExpanded = k.Expanded;

            this._allNodesFlat.Add(ni);

            foreach (var item in k.Nodes)
            {
                var child = this.MapOriginalNodes((TreeNodeAdv)item);

                child.ParentNodeInfo = ni;
                ni.Children.Add(child);
            }
            return ni;
        }

        /// <summary>
        /// Only direct children are marked here.
        /// </summary>
        private void MakeChildrenVisible(NodeInfo ni)
        {
            foreach (NodeInfo item in ni.Children)
            {
                item.IsVisible = true;
            }
        }

        /// <summary>
        /// Walks up to the top ancestor. Each ancestor is marked visible and gets the same
        /// expansion value. Because ancestors come earlier in the flat list, the loop does not
        /// overwrite these flags later.
        /// </summary>
        private void MakeParentsVisible(NodeInfo ni, bool expanded)
        {
            if (ni.ParentNodeInfo == null)
            {
                return;
            }
            ni.ParentNodeInfo.IsVisible = true;
            ni.ParentNodeInfo.Node.Expanded = expanded;

            this.MakeParentsVisible(ni.ParentNodeInfo, expanded);
        }

        public void FilterNodesByTextMatch(String textToSearch)
        {
            // The text is escaped, so it matches as a literal substring, case-insensitively. Empty
            // or null text gives ".*", which matches every node and clears the filter.
            string searchPattern = ".*";

            if (!String.IsNullOrEmpty(textToSearch))
            {
                searchPattern = ".*" + Regex.Escape(textToSearch) + ".*";
            }

            // The tree is re-read only when it is unfiltered and still holds every node.
            if (this._isTreeFiltered == false)
            {
                this._allNodesFlat = new List<NodeInfo>();
                this.MapOriginalNodes(this._tree.Root.FirstNode);
            }

            this._isTreeFiltered = !String.IsNullOrEmpty(textToSearch);

            _tree.Nodes.Clear();

            foreach (var k in _allNodesFlat)
            {
                k.Node.Remove();

                Boolean isMatch = Regex.IsMatch(k.Node.Text, searchPattern, RegexOptions.IgnoreCase);
                // Top-level nodes are always kept. This assignment replaces any flag set earlier
                // by MakeChildrenVisible on the node's parent.
                k.IsVisible = k.Level == 1 | isMatch;

                if (k.IsVisible)
                {
                    Boolean expanded = this._isTreeFiltered ? isMatch : k.IsOriginExpanded;

                    this.MakeParentsVisible(k, expanded);
                    this.MakeChildrenVisible(k);
                }

                // Nodes below level 2 stay visible, but collapsed, when their visible parent or
                // their grandparent matches. For example, with "sales", the children of a level-3
                // "Total Sales" node are shown.
                if (k.Level > 2)
                {
                    if (k.ParentNodeInfo.IsVisible)
                    {
                        Boolean parentMath = Regex.IsMatch(k.ParentNodeInfo.Node.Text, searchPattern, RegexOptions.IgnoreCase);
                        Boolean parentParentMath = false;
                        if (k.Level > 3)
                        {
                            parentParentMath = Regex.IsMatch(k.ParentNodeInfo.ParentNodeInfo.Node.Text, searchPattern, RegexOptions.IgnoreCase);
                        }

                        if (parentMath || parentParentMath)
                        {
                            k.IsVisible = true;
                            k.Node.Expanded = false;
                        }
                    }
                }

                if (isMatch)
                {
                    k.Node.Expanded = true;
                }
            }

            // Visible nodes are attached in pre-order, so each parent is back in place before its
            // children are added. ToList fixes the set before the tree changes.
            foreach (NodeInfo ni in _allNodesFlat.Where(k => k.IsVisible).ToList())
            {
                if (ni.Level == 1)
                {
                    _tree.Nodes.Add(ni.Node);
                }
                else
                {
                    if (ni.ParentNodeInfo != null)
                    {
                        ni.ParentNodeInfo.Node.Nodes.Add(ni.Node);
                    }
                }
                // When unfiltered, the expansion saved in the snapshot overrides any expansion set
                // during the pass.
                if (this._isTreeFiltered == false)
                {
                    ni.Node.Expanded = ni.IsOriginExpanded;
                }
            }
        }

        /// <summary>
        /// Works like the text filter, except that a node matches if it is one of the given node
        /// references. A null list clears the filter.
        /// </summary>
        internal void FilterNodes(List<TreeNodeAdv> visibleNodes, int maxLevelToFilter = 2)
        {
            if (this._isTreeFiltered == false)
            {
                this._allNodesFlat = new List<NodeInfo>();
                this.MapOriginalNodes(this._tree.Root.FirstNode);
            }

            // Passing null clears the filter: every node then matches.
            this._isTreeFiltered = visibleNodes != null;


            _tree.Nodes.Clear();


            foreach (var k in _allNodesFlat)
            {
                k.Node.Remove();


                // Nodes deeper than maxLevelToFilter keep their current flag. In a fresh snapshot
                // that flag is true.
                if (k.Level <= maxLevelToFilter)
                {
                    Boolean isMatch = visibleNodes == null || visibleNodes.Any(x => x == k.Node);
                    k.IsVisible = k.Level == 1 | isMatch;

                    if (k.IsVisible == true)
                    {
                        if (k.Level > 1)
                        {
                            Boolean expanded = this._isTreeFiltered ? isMatch : k.IsOriginExpanded;

                            this.MakeParentsVisible(k, expanded);
                            this.MakeChildrenVisible(k);
                        }
                    }
                }
            }

            foreach (NodeInfo ni in _allNodesFlat.Where(k => k.IsVisible).ToList())
            {
                if (ni.Level == 1)
                {
                    _tree.Nodes.Add(ni.Node);
                }
                else
                {
                    if (ni.ParentNodeInfo != null)
                    {
                        ni.ParentNodeInfo.Node.Nodes.Add(ni.Node);
                    }
                }
                if (this._isTreeFiltered == false)
                {
                    ni.Node.Expanded = ni.IsOriginExpanded;
                }
            }
        }

        /// <summary>
        /// Maps the tree only if the list is empty, since mapping appends to the list.
        /// </summary>
        internal List<TreeNodeAdv> GetAllNodes()
        {
            if (_allNodesFlat.Count == 0)
            {
                this.MapOriginalNodes(this._tree.Root.FirstNode);
            }

            return this._allNodesFlat.Select(k => k.Node).ToList();
        }
    }
}
