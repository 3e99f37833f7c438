/*
 * Plain data holder that pairs a Syncfusion TreeNodeAdv with its index, visibility, level and
 * child flag, links to parent and child NodeInfo entries, and an expansion flag; it has no
 * behaviour.
 */
using System;
using System.Collections.Generic;

namespace DormeRia.PowerBI.Addins
{
    internal class NodeInfo
    {
        public Syncfusion.Windows.Forms.Tools.TreeNodeAdv Node { get; set; }

        public int Index { get; set; }

        public bool IsVisible { get; set; }

        public int Level { get; set; }

        public bool HasChildren { get; set; }

        public NodeInfo ParentNodeInfo { get; internal set; }

        public List<NodeInfo> Children { get; internal set; }

        public bool IsOriginExpanded { get; internal set; }
    }
}
