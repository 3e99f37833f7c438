// Stand-in for the DotNetBar WinForms library (DevComponents.DotNetBar2): the style objects that its controls expose
// (ItemStyle, ElementStyle, ColorEx, StyleManager, InputButtonSettings, the AdvTree NodeConnector). They only choose
// looks: each value is kept and ignored.
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Plain property bags: nested ColorEx and other style objects are created with their owner
    /// behind getter-only properties, so callers set their members instead of replacing them.
    /// StyleManager holds one shared parameter object for the whole process.
    /// </summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public int GradientAngle { get; set; }
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
        public StringAlignment Alignment { get; set; }
        public Image BackgroundImage { get; set; }
        public int MarginBottom { get; set; }
        public int MarginLeft { get; set; }
        public int MarginRight { get; set; }
        public int MarginTop { get; set; }
    }

    public class ElementStyle
    {
        public eCornerType CornerType { get; set; }
        public string Class { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingRight { get; set; }
        public int MaximumWidth { get; set; }
    }

    public class MetroColorGeneratorParameters
    {
        public Color BaseColor { get; set; }
    }

    public static class StyleManager
    {
        public static MetroColorGeneratorParameters MetroColorGeneratorParameters { get; } = new MetroColorGeneratorParameters();
    }
}

namespace DevComponents.Editors
{
    public class InputButtonSettings
    {
        public DevComponents.DotNetBar.eShortcut Shortcut { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public Image Image { get; set; }
    }
}

namespace DevComponents.AdvTree
{
    public class NodeConnector : Component
    {
        public Color LineColor { get; set; }
    }
}
