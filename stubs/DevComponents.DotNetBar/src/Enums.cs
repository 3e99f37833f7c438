// Stand-in for the DotNetBar WinForms library (DevComponents.DotNetBar2): its enums, with only the values the
// add-in names. They choose looks, except eCheckBoxStyle, eOrientation and eProgressItemType; 0 is the default.
using System;

namespace DevComponents.DotNetBar
{
    public enum eBarType { StatusBar }

    [Flags]
    public enum eBorderSide { Left = 1, Right = 2, Bottom = 4 }

    public enum eBorderType { SingleLine, RaisedInner }

    public enum eButtonColor { OrangeWithBackground, BlueWithBackground }

    public enum eButtonStyle { ImageAndText }

    /// <summary>0: a check box.</summary>
    public enum eCheckBoxStyle { RadioButton = 1 }

    public enum eCollapseDirection { LeftToRight }

    public enum eColorSchemePart { PanelBorder, PanelBackground, PanelText, ItemText }

    public enum eCornerType { Square }

    public enum eDockSide { Document }

    public enum eDotNetBarStyle { StyleManagerControlled, Metro, Office2007 }

    public enum eDoubleClickBarBehavior { None }

    public enum eGrabHandleStyle { ResizeHandle }

    public enum eHorizontalItemsAlignment { Center }

    public enum eImagePosition { Top }

    public enum eItemAlignment { Far }

    public enum eMenuVisibility { VisibleAlways }

    /// <summary>0: horizontal.</summary>
    public enum eOrientation { Vertical = 1 }

    public enum eProgressItemType { Standard, Marquee }

    public enum eShortcut { F2 }

    public enum eStyleTextAlignment { Center }

    public enum eTabLayoutType { FixedWithNavigationBox }

    public enum eTabStripStyle { StyleManagerControlled }

    public enum eTaskDialogButton { Ok }

    public enum eTaskDialogIcon { Shield }
}
