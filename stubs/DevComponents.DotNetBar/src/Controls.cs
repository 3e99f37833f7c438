// Stand-in for the DotNetBar WinForms library (DevComponents.DotNetBar2): its controls as thin subclasses of the
// WinForms ones (MetroForm, panels, the tab control, labels, buttons, the colour picker, and the Controls, Editors
// and Metro namespaces). Behaviour comes from the WinForms base; style properties are kept and ignored.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    public class ExpandedChangeEventArgs : EventArgs { }

    public class PanelEx : Panel
    {
        public ItemStyle Style { get; } = new ItemStyle();
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
    }

    /// <summary>A panel under a title strip; a click on the title folds it to the title's width when ExpandOnTitleClick.</summary>
    public class ExpandablePanel : PanelEx
    {
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 26, TextAlign = ContentAlignment.MiddleCenter };
        private bool _collapsed;
        private int _width;

        public ExpandablePanel()
        {
            Controls.Add(_title);
            _title.Click += (s, e) => { if (ExpandOnTitleClick) Fold(); };
        }

        public string TitleText { get => _title.Text; set => _title.Text = value; }
        public bool ExpandOnTitleClick { get; set; }
        public event ExpandChangeEventHandler ExpandedChanged;

        public ItemStyle TitleStyle { get; } = new ItemStyle();
        public bool HideControlsWhenCollapsed { get; set; }
        public bool ExpandButtonVisible { get; set; }
        public eCollapseDirection CollapseDirection { get; set; }

        // The title docks first, above the docked children.
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            _title.SendToBack();
        }

        private void Fold()
        {
            _collapsed = !_collapsed;
            foreach (Control control in Controls)
                if (control != _title) control.Visible = !_collapsed;
            if (_collapsed) { _width = Width; Width = _title.Height; }
            else Width = _width;
            ExpandedChanged?.Invoke(this, new ExpandedChangeEventArgs());
        }
    }

    public class TabItem : Component
    {
        public TabItem(IContainer container) { container?.Add(this); }

        public Control AttachedControl { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class TabsCollection : Collection<TabItem>
    {
        private readonly Action _changed;

        internal TabsCollection(Action changed) { _changed = changed; }

        protected override void InsertItem(int index, TabItem item)
        {
            base.InsertItem(index, item);
            _changed();
        }
    }

    public class TabControlPanel : PanelEx
    {
        public TabItem TabItem { get; set; }
    }

    /// <summary>A strip of buttons, one per visible tab; only the selected tab's panel shows.</summary>
    public class TabControl : Control, ISupportInitialize
    {
        private readonly ToolStrip _strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private int _selectedIndex;

        public TabControl()
        {
            Tabs = new TabsCollection(ShowSelected);
            Controls.Add(_strip);
        }

        public TabsCollection Tabs { get; }

        public int SelectedTabIndex { get => _selectedIndex; set { _selectedIndex = value; ShowSelected(); } }

        public TabItem SelectedTab
        {
            get => _selectedIndex >= 0 && _selectedIndex < Tabs.Count ? Tabs[_selectedIndex] : null;
            set => SelectedTabIndex = Tabs.IndexOf(value);
        }

        public bool CanReorderTabs { get; set; }
        public Size FixedTabSize { get; set; }
        public Font SelectedTabFont { get; set; }
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            _strip.SendToBack();
        }

        // Tab texts are set after the tabs are added, so the strip is built again once the control exists.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ShowSelected();
        }

        private void ShowSelected()
        {
            _strip.Items.Clear();
            for (var i = 0; i < Tabs.Count; i++)
            {
                var index = i;
                var tab = Tabs[i];
                if (tab.Visible)
                    _strip.Items.Add(new ToolStripButton(tab.Text, null, (s, e) => SelectedTabIndex = index) { Checked = i == _selectedIndex });
                if (tab.AttachedControl != null)
                    tab.AttachedControl.Visible = i == _selectedIndex;
            }
        }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool WordWrap { get; set; }
        public StringAlignment TextAlignment { get; set; }
    }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public string Tooltip { get; set; }
    }

    /// <summary>A button that picks SelectedColor in a colour dialog and shows it in SelectedColorImageRectangle.</summary>
    public class ColorPickerButton : ButtonX
    {
        private Color _selectedColor;

        public Color SelectedColor { get => _selectedColor; set { _selectedColor = value; Invalidate(); } }
        public Rectangle SelectedColorImageRectangle { get; set; }

        protected override void OnClick(EventArgs e)
        {
            using (var dialog = new ColorDialog { Color = SelectedColor })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SelectedColor = dialog.Color;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var brush = new SolidBrush(SelectedColor))
                e.Graphics.FillRectangle(brush, SelectedColorImageRectangle);
        }
    }
}

namespace DevComponents.DotNetBar.Metro
{
    public class MetroForm : Form
    {
        public string TitleText { get => Text; set => Text = value; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public object CheckValue { get; set; }
    }

    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Like DotNetBar's, the control draws its items itself: an owner-draw mode is accepted and ignored.</summary>
        public new DrawMode DrawMode { get; set; }
    }

    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }
    }

    public class ListViewEx : ListView
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public Color DisabledBackColor { get; set; }
    }
}

namespace DevComponents.Editors
{
    /// <summary>A combo entry; it shows, and converts to, its Text.</summary>
    public class ComboItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString() => Text;
    }

    /// <summary>A number box whose Value is a double, kept between MinValue and MaxValue.</summary>
    public class DoubleInput : NumericUpDown
    {
        public DoubleInput()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
        }

        public new double Value
        {
            get => (double)base.Value;
            set => base.Value = Math.Max(Minimum, Math.Min(Maximum, (decimal)value));
        }

        public double MinValue { get => (double)Minimum; set => Minimum = (decimal)value; }
        public double MaxValue { get => (double)Maximum; set => Maximum = (decimal)value; }
        public new double Increment { get => (double)base.Increment; set => base.Increment = (decimal)value; }

        public DotNetBar.ElementStyle BackgroundStyle { get; } = new DotNetBar.ElementStyle();
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();
        public string DisplayFormat { get; set; }
        public bool ShowUpDown { get; set; }
    }
}
