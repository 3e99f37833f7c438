// Stand-in for the Syncfusion WinForms tree (Syncfusion.Tools.Windows: TreeViewAdv, TreeNodeAdv, their
// collections, events and event arguments). The node model keeps the state the add-in reads (nodes, levels, Tag,
// Checked, Expanded, Enabled, CustomControl) and raises the tree's events for changes made in code and by the user;
// a plain WinForms TreeView inside the control shows it. Only the members the add-in calls; looks are kept and ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    public enum AccelerateScrollingBehavior { Immediate }
}

namespace Syncfusion.Windows.Forms.Tools
{
    public delegate void TreeNodeAdvEventHandler(object sender, TreeNodeAdvEventArgs e);
    public delegate void TreeViewAdvNodeEventHandler(object sender, TreeViewAdvNodeEventArgs e);
    public delegate void TreeViewAdvCancelableNodeEventHandler(object sender, TreeViewAdvCancelableNodeEventArgs e);
    public delegate void TreeNodeAdvMouseClickArgs(object sender, TreeViewAdvMouseClickEventArgs e);

    public class TreeNodeAdvEventArgs : EventArgs
    {
        public TreeNodeAdvEventArgs(TreeNodeAdv node) { Node = node; }
        public TreeNodeAdv Node { get; }
    }

    public class TreeViewAdvNodeEventArgs : EventArgs
    {
        public TreeViewAdvNodeEventArgs(TreeNodeAdv node) { Node = node; }
        public TreeNodeAdv Node { get; }
    }

    /// <summary>
    /// Syncfusion's class of this name carries a Cancel flag that lets a BeforeExpand handler stop
    /// the expansion. This one has none, so every expansion goes ahead.
    /// </summary>
    public class TreeViewAdvCancelableNodeEventArgs : TreeViewAdvNodeEventArgs
    {
        public TreeViewAdvCancelableNodeEventArgs(TreeNodeAdv node) : base(node) { }
    }

    public class TreeViewAdvMouseClickEventArgs : EventArgs
    {
        public TreeViewAdvMouseClickEventArgs(TreeNodeAdv node) { Node = node; }
        public TreeNodeAdv Node { get; }
    }

    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(TreeNodeAdv node) { Node = node; }
        public TreeNodeAdv Node { get; }
    }

    public class TreeNodeAdvStyleInfo
    {
        public bool EnsureDefaultOptionedChild { get; set; }
    }

    /// <summary>The child nodes of a node; adding a node here makes this node its parent.</summary>
    public class TreeNodeAdvCollection : ArrayList
    {
        private readonly TreeNodeAdv _owner;

        internal TreeNodeAdvCollection(TreeNodeAdv owner) { _owner = owner; }

        public new TreeNodeAdv this[int index] => (TreeNodeAdv)base[index];

        public override int Add(object value)
        {
            var index = base.Add(Adopt((TreeNodeAdv)value));
            _owner.PushChildren();
            return index;
        }

        public void AddRange(TreeNodeAdv[] nodes)
        {
            foreach (var node in nodes)
                base.Add(Adopt(node));
            _owner.PushChildren();
        }

        // ArrayList.Remove comes here too.
        public override void RemoveAt(int index)
        {
            var node = this[index];
            base.RemoveAt(index);
            node.Parent = null;
            _owner.PushChildren();
        }

        public override void Clear()
        {
            foreach (TreeNodeAdv node in this)
                node.Parent = null;
            base.Clear();
            _owner.PushChildren();
        }

        // ArrayList.Sort(IComparer) and Sort() come here too.
        public override void Sort(int index, int count, IComparer comparer)
        {
            base.Sort(index, count, comparer);
            _owner.PushChildren();
        }

        public void Sort(SortOrder order)
        {
            var sign = order == SortOrder.Descending ? -1 : 1;
            Sort(Comparer<TreeNodeAdv>.Create((a, b) => sign * string.Compare(a.Text, b.Text, StringComparison.CurrentCulture)));
        }

        private TreeNodeAdv Adopt(TreeNodeAdv node)
        {
            node.Parent?.Nodes.Remove(node);
            node.Parent = _owner;
            return node;
        }
    }

    public class TreeNodeAdv
    {
        internal readonly TreeNode View = new TreeNode();
        internal TreeViewAdv Owner; // set on a tree's invisible root only
        private string _text;
        private bool _checked, _expanded, _enabled = true;
        private Font _font;
        private Control _customControl;

        public TreeNodeAdv()
        {
            Nodes = new TreeNodeAdvCollection(this);
            View.Tag = this;
        }

        public TreeNodeAdv(string text) : this() { Text = text; }

        public object Tag { get; set; }
        public TreeNodeAdvCollection Nodes { get; }
        public TreeNodeAdv Parent { get; internal set; }
        public TreeNodeAdv FirstNode => Nodes.Count > 0 ? Nodes[0] : null;
        public bool HasChildren => Nodes.Count > 0;
        public int Index => Parent?.Nodes.IndexOf(this) ?? -1;
        public int Level => Parent == null ? 0 : Parent.Level + 1;

        /// <summary>In a tree, and every node above it expanded.</summary>
        public bool IsVisible => Parent != null && Tree != null && (Parent.Parent == null || Parent._expanded && Parent.IsVisible);

        /// <summary>The tree's selected node.</summary>
        public bool IsActiveNode => Tree != null && Tree.SelectedNode == this;

        public string Text { get => _text; set { _text = value; Push(); } }
        public bool Enabled { get => _enabled; set { _enabled = value; Push(); } }

        /// <summary>The node's own font; null shows the tree's font.</summary>
        public Font Font { get => _font; set { _font = value; Push(); } }

        public void ResetFont() => Font = null;

        /// <summary>A control of the tree's Controls shown at the right of the node.</summary>
        public Control CustomControl
        {
            get => _customControl;
            set
            {
                if (_customControl != null && _customControl != value)
                    _customControl.Visible = false;
                _customControl = value;
                Tree?.Ui(() => Tree?.View.Invalidate());
            }
        }

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                Push();
                Tree?.OnAfterCheck(this);
            }
        }

        public bool Expanded { get => _expanded; set => SetExpanded(value, true); }

        public void Expand() => Expanded = true;

        public void Remove() => Parent?.Nodes.Remove(this);

        // Looks: kept and ignored.
        public bool ShowCheckBox { get; set; } = true;
        public int[] LeftImageIndices { get; set; }
        public bool ShowPlusMinus { get; set; }
        public bool ShowPlusOnExpand { get; set; }
        public bool IsSelectable { get; set; }
        public bool MultiLine { get; set; }
        public bool ShowLine { get; set; }
        public bool ShowOptionButton { get; set; }
        public bool EnsureDefaultOptionedChild { get; set; }
        public Size PlusMinusSize { get; set; }
        public TreeNodeAdvStyleInfo ChildStyle { get; } = new TreeNodeAdvStyleInfo();

        internal TreeViewAdv Tree => Parent != null ? Parent.Tree : Owner;

        /// <summary>BeforeExpand is raised only when the change comes from code, not from the view.</summary>
        internal void SetExpanded(bool value, bool raiseBefore)
        {
            if (_expanded == value) return;
            var tree = Tree;
            if (value && raiseBefore)
                tree?.OnBeforeExpand(this);
            _expanded = value;
            Push();
            if (tree == null) return;
            if (value)
                tree.OnAfterExpand(this);
            else
                tree.OnAfterCollapse(this);
        }

        private void Push()
        {
            var tree = Tree;
            if (tree == null) Apply();
            else tree.Ui(Apply);
        }

        private void Apply()
        {
            View.Text = _text;
            View.Checked = _checked;
            View.NodeFont = _font;
            View.ForeColor = _enabled ? Color.Empty : SystemColors.GrayText;
            if (_expanded && !View.IsExpanded) View.Expand();
            else if (!_expanded && View.IsExpanded) View.Collapse();
        }

        private void ApplyAll()
        {
            foreach (TreeNodeAdv node in Nodes)
                node.ApplyAll();
            Apply();
        }

        internal void PushChildren()
        {
            var tree = Tree;
            if (tree == null) ApplyChildren();
            else tree.Ui(ApplyChildren);
        }

        /// <summary>Makes the view's child nodes follow the model's.</summary>
        private void ApplyChildren()
        {
            var target = Owner != null ? Owner.View.Nodes : View.Nodes;
            for (var i = 0; i < Nodes.Count; i++)
            {
                var child = Nodes[i];
                if (i < target.Count && target[i] == child.View) continue;
                if (child.View.Parent != null || child.View.TreeView != null)
                    child.View.Remove();
                target.Insert(i, child.View);
                child.ApplyAll();
            }
            while (target.Count > Nodes.Count)
                target.RemoveAt(target.Count - 1);
            // A view node without children ignores Collapse, so the model's state is applied again now it has them.
            if (Owner == null && !_expanded && View.IsExpanded) View.Collapse();
        }
    }

    public class TreeViewAdv : Control, ISupportInitialize
    {
        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private bool _syncing;
        private TreeNodeAdv _selected;

        public TreeViewAdv()
        {
            Root = new TreeNodeAdv { Owner = this };
            Controls.Add(View);
            View.BeforeCheck += (s, e) => { if (!_syncing && !Node(e.Node).Enabled) e.Cancel = true; };
            View.AfterCheck += (s, e) => { if (!_syncing) Node(e.Node).Checked = e.Node.Checked; };
            View.BeforeExpand += (s, e) => { if (!_syncing) OnBeforeExpand(Node(e.Node)); };
            View.AfterExpand += (s, e) => { if (!_syncing) Node(e.Node).SetExpanded(true, false); };
            View.AfterCollapse += (s, e) => { if (!_syncing) Node(e.Node).SetExpanded(false, false); };
            View.AfterSelect += (s, e) => { if (!_syncing) SelectedNode = Node(e.Node); };
            View.NodeMouseDoubleClick += (s, e) => NodeMouseDoubleClick?.Invoke(this, new TreeViewAdvMouseClickEventArgs(Node(e.Node)));
            View.Paint += (s, e) => PlaceCustomControls(Root, true);
        }

        /// <summary>The invisible level-0 node above the top nodes.</summary>
        public TreeNodeAdv Root { get; }
        public TreeNodeAdvCollection Nodes => Root.Nodes;

        public TreeNodeAdv SelectedNode
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                Ui(() => View.SelectedNode = value != null && value.Tree == this ? value.View : null);
                AfterSelect?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The checked nodes in the tree now.</summary>
        public ArrayList CheckedNodes
        {
            get
            {
                var list = new ArrayList();
                AddChecked(Root, list);
                return list;
            }
        }

        public bool ShowCheckBoxes { get => View.CheckBoxes; set => View.CheckBoxes = value; }

        public void BeginUpdate() => View.BeginUpdate();
        public void EndUpdate() => View.EndUpdate();

        public event EventHandler AfterSelect;
        public event TreeNodeAdvEventHandler AfterCheck;
        public event TreeViewAdvCancelableNodeEventHandler BeforeExpand;
        public event TreeViewAdvNodeEventHandler AfterExpand;
        public event TreeViewAdvNodeEventHandler AfterCollapse;
        public event TreeNodeAdvMouseClickArgs NodeMouseDoubleClick;

        // Looks: kept and ignored.
        public Label ToolTipControl { get; } = new Label();
        public Label HelpTextControl { get; } = new Label();
        public Color MetroColor { get; set; }
        public AccelerateScrollingBehavior AccelerateScrolling { get; set; }
        public Size BeforeTouchSize { get; set; }
        public Color BorderColor { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public bool HideSelection { get; set; }
        public Color InactiveSelectedNodeForeColor { get; set; }
        public ImageList LeftImageList { get; set; }
        public Color SelectedNodeForeColor { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            View.ContextMenuStrip = ContextMenuStrip;
        }

        // Custom controls float above the view.
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != View) e.Control.BringToFront();
        }

        internal void OnAfterCheck(TreeNodeAdv node) => AfterCheck?.Invoke(this, new TreeNodeAdvEventArgs(node));
        internal void OnBeforeExpand(TreeNodeAdv node) => BeforeExpand?.Invoke(this, new TreeViewAdvCancelableNodeEventArgs(node));
        internal void OnAfterExpand(TreeNodeAdv node) => AfterExpand?.Invoke(this, new TreeViewAdvNodeEventArgs(node));
        internal void OnAfterCollapse(TreeNodeAdv node) => AfterCollapse?.Invoke(this, new TreeViewAdvNodeEventArgs(node));

        /// <summary>Runs a change of the view on the view's thread; the view's own events ignore it.</summary>
        internal void Ui(Action action)
        {
            if (View.InvokeRequired)
            {
                View.BeginInvoke(new Action(() => Ui(action)));
                return;
            }
            var was = _syncing;
            _syncing = true;
            try { action(); }
            finally { _syncing = was; }
        }

        private static TreeNodeAdv Node(TreeNode view) => (TreeNodeAdv)view.Tag;

        private static void AddChecked(TreeNodeAdv parent, ArrayList list)
        {
            foreach (TreeNodeAdv node in parent.Nodes)
            {
                if (node.Checked) list.Add(node);
                AddChecked(node, list);
            }
        }

        private void PlaceCustomControls(TreeNodeAdv parent, bool shown)
        {
            foreach (TreeNodeAdv node in parent.Nodes)
            {
                var control = node.CustomControl;
                if (control != null)
                {
                    var bounds = node.View.Bounds;
                    var visible = shown && bounds.Bottom > 0 && bounds.Top < View.ClientSize.Height;
                    var location = new Point(View.Left + bounds.Right + 4, View.Top + bounds.Top);
                    if (control.Visible != visible) control.Visible = visible;
                    if (visible && control.Location != location) control.Location = location;
                }
                PlaceCustomControls(node, shown && node.Expanded);
            }
        }
    }
}
