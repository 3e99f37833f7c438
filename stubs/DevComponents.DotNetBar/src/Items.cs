// Stand-in for the DotNetBar WinForms library (DevComponents.DotNetBar2): the bar items (ButtonItem, CheckBoxItem,
// LabelItem, TextBoxItem, ComboBoxItem, ItemContainer, ControlContainerItem, ProgressBarItem), Command, and the
// Bar and RibbonBar that host them. An item keeps its Text, Checked, Enabled and Visible and raises its events with
// itself as sender; once its bar exists it shows as a ToolStrip item (a container as a small strip of its own, a
// button with sub-items as a drop-down). Style properties are kept and ignored.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Items reach the screen in two steps. Inserting into a Bar's or RibbonBar's Items calls that
    /// bar's Build. Once the bar's handle exists, Build clears its whole strip and refills it
    /// through Fill. Fill creates each item's view, applies the item's state to it, and, in a menu,
    /// lifts a container's items into the list itself. After that, the Text, Enabled, Visible,
    /// Checked and ProgressType setters go through Sync, which reapplies state only while a view
    /// exists. The SubItems of a ButtonItem or ItemContainer are built without a callback, so
    /// adding to them does not rebuild anything already shown. Setting a radio CheckBoxItem clears
    /// the other radio items in the collection it was last inserted into. A RibbonBar only ever
    /// widens to fit its strip.
    /// </summary>
    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    public class CheckBoxChangeEventArgs : EventArgs { }

    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly Action _changed;

        internal SubItemsCollection(Action changed = null) { _changed = changed; }

        public void AddRange(BaseItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            item.Container = this;
            _changed?.Invoke();
        }
    }

    public class BaseItem : Component
    {
        internal ToolStripItem View;
        internal SubItemsCollection Container;
        private string _text;
        private bool _enabled = true, _visible = true;

        public string Name { get; set; }
        public virtual string Text { get => _text; set { _text = value; Sync(); } }
        public bool Enabled { get => _enabled; set { _enabled = value; Sync(); } }
        public bool Visible { get => _visible; set { _visible = value; Sync(); } }
        public string Tooltip { get; set; }
        public event EventHandler Click;

        // Looks: kept and ignored.
        public bool BeginGroup { get; set; }
        public bool AutoCollapseOnClick { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public bool Stretch { get; set; }

        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);

        internal void Sync()
        {
            if (View != null) Apply();
        }

        internal virtual ToolStripItem CreateView(bool inMenu) => new ToolStripLabel();

        internal virtual void Apply()
        {
            if (!(View is ToolStripControlHost)) View.Text = _text;
            View.Enabled = _enabled;
            View.Visible = _visible;
            View.ToolTipText = Tooltip;
        }

        /// <summary>Shows a control among the items, at its own size or filling the item.</summary>
        internal static ToolStripControlHost Host(Control control, bool ownSize = true)
        {
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            return new ItemHost(control, ownSize);
        }

        // Mono sizes a hosted TextBox, ComboBox or NumericUpDown by a tiny preferred size, so those keep their own size;
        // the others (check boxes, item strips) are sized by their preferred size and fill the item.
        private sealed class ItemHost : ToolStripControlHost
        {
            private readonly bool _ownSize;

            public ItemHost(Control control, bool ownSize) : base(control) { _ownSize = ownSize; }

            public override Size GetPreferredSize(Size constrainingSize) => _ownSize ? Control.Size : base.GetPreferredSize(constrainingSize);

            protected override void OnBoundsChanged()
            {
                base.OnBoundsChanged();
                if (!_ownSize) Control.Bounds = Bounds;
            }

            protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
            {
                base.OnParentChanged(oldParent, newParent);
                Control.Location = Bounds.Location;
            }
        }

        /// <summary>Shows the items in a strip or drop-down; in a drop-down a container's items join the list.</summary>
        internal static void Fill(ToolStripItemCollection target, IEnumerable<BaseItem> items, bool inMenu)
        {
            foreach (var item in items)
            {
                if (item.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                if (inMenu && item is ItemContainer container)
                {
                    Fill(target, container.SubItems, true);
                    continue;
                }
                item.View = item.CreateView(inMenu);
                item.Apply();
                target.Add(item.View);
            }
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool _checked;

        public SubItemsCollection SubItems { get; } = new SubItemsCollection();
        public bool AutoCheckOnClick { get; set; }
        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                Sync();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // Looks: kept and ignored.
        public Image Image { get; set; }
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }
        public eButtonStyle ButtonStyle { get; set; }
        public Color ForeColor { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public Size ImageFixedSize { get; set; }
        public Size FixedSize { get; set; }
        public int SubItemsExpandWidth { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public bool ShowSubItems { get; set; }
        public string OptionGroup { get; set; }
        public Point NotificationMarkOffset { get; set; }
        public eItemAlignment ItemAlignment { get; set; }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view;
            if (inMenu)
            {
                var menuItem = new ToolStripMenuItem();
                Fill(menuItem.DropDownItems, SubItems, true);
                view = menuItem;
            }
            else if (SubItems.Count > 0)
            {
                var dropDown = new ToolStripDropDownButton();
                Fill(dropDown.DropDownItems, SubItems, true);
                view = dropDown;
            }
            else
                view = new ToolStripButton();
            view.Click += (s, e) =>
            {
                if (AutoCheckOnClick) Checked = !Checked;
                RaiseClick();
            };
            return view;
        }

        internal override void Apply()
        {
            base.Apply();
            if (View is ToolStripButton button) button.Checked = _checked;
            if (View is ToolStripMenuItem menuItem) menuItem.Checked = _checked;
        }
    }

    /// <summary>A check box, or with eCheckBoxStyle.RadioButton one of the radio buttons of its container.</summary>
    public class CheckBoxItem : BaseItem
    {
        private bool _checked;

        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public event CheckBoxChangeEventHandler CheckedChanged;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                Sync();
                if (value && IsRadio && Container != null)
                    foreach (var item in Container)
                        if (item != this && item is CheckBoxItem other && other.IsRadio)
                            other.Checked = false;
                CheckedChanged?.Invoke(this, new CheckBoxChangeEventArgs());
            }
        }

        public CheckState CheckState
        {
            get => _checked ? CheckState.Checked : CheckState.Unchecked;
            set => Checked = value != CheckState.Unchecked;
        }

        private bool IsRadio => CheckBoxStyle == eCheckBoxStyle.RadioButton;

        internal override ToolStripItem CreateView(bool inMenu)
        {
            ButtonBase box = IsRadio ? new RadioButton { AutoCheck = false } : (ButtonBase)new CheckBox { AutoCheck = false };
            box.AutoSize = true;
            box.Click += (s, e) => Checked = IsRadio || !Checked;
            return Host(box, false);
        }

        internal override void Apply()
        {
            base.Apply();
            var box = ((ToolStripControlHost)View).Control;
            box.Text = Text;
            if (box is CheckBox checkBox) checkBox.Checked = _checked;
            else ((RadioButton)box).Checked = _checked;
        }
    }

    public class LabelItem : BaseItem
    {
        public Color ForeColor { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingBottom { get; set; }
    }

    public class TextBoxItem : BaseItem
    {
        private readonly TextBox _box = new TextBox { Width = 120 };

        public TextBoxItem()
        {
            _box.TextChanged += (s, e) => TextChanged?.Invoke(this, e);
        }

        public override string Text { get => _box.Text; set => _box.Text = value; }
        public Size Size
        {
            get => _box.Size;
            set
            {
                _box.Size = value;
                if (View != null) View.Size = value;
            }
        }
        public event EventHandler TextChanged;

        // Looks: kept and ignored.
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public Color WatermarkColor { get; set; }
        public int TextBoxWidth { get; set; }
        public int TextBoxHeight { get; set; }

        internal override ToolStripItem CreateView(bool inMenu) => Host(_box);
    }

    public class ComboBoxItem : BaseItem
    {
        private readonly ComboBox _box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ComboBoxItem()
        {
            _box.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
        }

        public ComboBox.ObjectCollection Items => _box.Items;
        public int SelectedIndex { get => _box.SelectedIndex; set => _box.SelectedIndex = value; }
        public object SelectedItem => _box.SelectedItem;
        public event EventHandler SelectedIndexChanged;

        // Looks: kept and ignored.
        public int ComboWidth { get; set; }
        public int DropDownHeight { get; set; }
        public int ItemHeight { get; set; }
        public Color LabelForeColor { get; set; }

        internal override ToolStripItem CreateView(bool inMenu) => Host(_box);
    }

    public class ItemContainer : BaseItem
    {
        public SubItemsCollection SubItems { get; } = new SubItemsCollection();
        public eOrientation LayoutOrientation { get; set; }

        // Looks: kept and ignored.
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public int ItemSpacing { get; set; }
        public string TitleText { get; set; }
        public bool TitleVisible { get; set; }
        public Size Size { get; set; }
        public bool MultiLine { get; set; }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            var strip = new ToolStrip { Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow };
            var flow = (FlowLayoutSettings)strip.LayoutSettings;
            flow.FlowDirection = LayoutOrientation == eOrientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            flow.WrapContents = false;
            Fill(strip.Items, SubItems, false);
            foreach (ToolStripItem item in strip.Items)
                item.Margin = Padding.Empty;
            strip.Padding = Padding.Empty;
            return Host(strip, false);
        }
    }

    /// <summary>Hosts a control among the items; the item shows it.</summary>
    public class ControlContainerItem : BaseItem
    {
        public Control Control { get; set; }
        public bool AllowItemResize { get; set; }

        internal override ToolStripItem CreateView(bool inMenu) => Control != null ? Host(Control) : base.CreateView(inMenu);

        internal override void Apply()
        {
            base.Apply();
            if (Control != null) Control.Visible = Visible;
        }
    }

    public class ProgressBarItem : BaseItem
    {
        private eProgressItemType _progressType;

        public eProgressItemType ProgressType { get => _progressType; set { _progressType = value; Sync(); } }

        // Looks: kept and ignored.
        public ElementStyle BackStyle { get; } = new ElementStyle();
        public float ChunkGradientAngle { get; set; }
        public int MarqueeAnimationSpeed { get; set; }
        public bool RecentlyUsed { get; set; }

        internal override ToolStripItem CreateView(bool inMenu) => new ToolStripProgressBar();

        internal override void Apply()
        {
            base.Apply();
            ((ToolStripProgressBar)View).Style = _progressType == eProgressItemType.Marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
        }
    }

    /// <summary>A checked state shared with a dialog's check box; Executed is raised when the box changes it.</summary>
    public class Command : Component
    {
        public Command(IContainer container) { container?.Add(this); }

        public bool Checked { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public event EventHandler Executed;

        internal void Execute() => Executed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A tool or status bar: its items in one strip.</summary>
    public class Bar : Control, ISupportInitialize
    {
        private readonly ToolStrip _strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };

        public Bar()
        {
            Items = new SubItemsCollection(Build);
            Controls.Add(_strip);
        }

        public SubItemsCollection Items { get; }

        // Looks, docking and behaviour flags: kept and ignored.
        public bool AntiAlias { get; set; }
        public bool IsMaximized { get; set; }
        public int ItemSpacing { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eDockSide DockSide { get; set; }
        public eBarType BarType { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public bool CanAutoHide { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTab { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanMaximizeFloating { get; set; }
        public bool CanMove { get; set; }
        public bool CanReorderTabs { get; set; }
        public bool CanUndock { get; set; }
        public int CaptionHeight { get; set; }
        public eDoubleClickBarBehavior DoubleClickBehavior { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public bool ProcessMnemonics { get; set; }
        public bool RoundCorners { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        // Items get their settings after they are added, so they are shown once the bar exists.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Build();
        }

        private void Build()
        {
            if (!IsHandleCreated) return;
            _strip.Items.Clear();
            BaseItem.Fill(_strip.Items, Items, false);
        }
    }

    /// <summary>A ribbon group: its items in a strip above its Text, wide enough for them.</summary>
    public class RibbonBar : Control
    {
        private readonly ToolStrip _strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
        private readonly Label _title = new Label { Dock = DockStyle.Bottom, Height = 18, TextAlign = ContentAlignment.MiddleCenter };

        public RibbonBar()
        {
            Items = new SubItemsCollection(Build);
            Controls.Add(_strip);
            Controls.Add(_title);
        }

        public SubItemsCollection Items { get; }

        // Looks and behaviour flags: kept and ignored.
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();
        public bool AutoOverflowEnabled { get; set; }
        public bool AutoSizeItems { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _title.Text = Text;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Build();
        }

        private void Build()
        {
            if (!IsHandleCreated) return;
            _strip.Items.Clear();
            BaseItem.Fill(_strip.Items, Items, false);
            Width = Math.Max(Width, _strip.PreferredSize.Width);
        }
    }
}
