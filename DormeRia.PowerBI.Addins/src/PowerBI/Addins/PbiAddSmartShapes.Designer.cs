using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using DormeRia.PowerBI.Addins.AddInBase;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using Newtonsoft.Json;
using Serilog;
using Serilog.Enrichers;
using Serilog.Events;
using Serilog.Sinks.ApplicationInsights.Sinks.ApplicationInsights.TelemetryConverters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using Xilium.CefGlue;

namespace DormeRia.PowerBI.Addins
{
    public partial class PbiAddSmartShapes : CloseWithEscapeForm
    {
        /// <summary>
        /// Most ribbon bars start disabled and the absolute width/height inputs start hidden.
        /// bodyPanel is added before the toolbar and status bar so that its Fill dock takes only
        /// the space they leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PbiAddSmartShapes));
            Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.contextMenuPbi = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.reloadGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.unCheckAllItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.fillCatalogTimer = new System.Windows.Forms.Timer(this.components);
            this.textBoxItem1 = new DevComponents.DotNetBar.TextBoxItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem14 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem15 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem16 = new DevComponents.DotNetBar.ButtonItem();
            this.chkBoxOnePerSlide = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkStartWithNewSlide = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkCloseAfterInsert = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkIncludeLinkToPowerBI = new DevComponents.DotNetBar.CheckBoxItem();
            this.chkUnckeckAllAfterInsert = new DevComponents.DotNetBar.CheckBoxItem();
            this.bodyPanel = new DevComponents.DotNetBar.PanelEx();
            this.previewPanel = new DevComponents.DotNetBar.ExpandablePanel();
            this.browserPanel = new DormeRia.PowerBI.Addins.AddInBase.UI.A1Panel();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.webControl = new Xilium.CefGlue.WindowsForms.CefWebBrowser();
            this.expandablePanel1 = new DevComponents.DotNetBar.ExpandablePanel();
            this.pbiTree = new Syncfusion.Windows.Forms.Tools.TreeViewAdv();
            this.barCatalog = new DevComponents.DotNetBar.Bar();
            this.btReloadMain = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.btReloadAll = new DevComponents.DotNetBar.ButtonItem();
            this.btReloadGroupsOnly = new DevComponents.DotNetBar.ButtonItem();
            this.btReloadSelected = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.txtSearch = new DevComponents.DotNetBar.TextBoxItem();
            this.btClearFilter2 = new DevComponents.DotNetBar.ButtonItem();
            this.mainToolbarPanel = new DevComponents.DotNetBar.PanelEx();
            this.rBarReportBookmarks = new DevComponents.DotNetBar.RibbonBar();
            this.btSaveBookmarks = new DevComponents.DotNetBar.ButtonItem();
            this.btShowHideBookmarks = new DevComponents.DotNetBar.ButtonItem();
            this.rbarReportFilters = new DevComponents.DotNetBar.RibbonBar();
            this.btSaveFilters = new DevComponents.DotNetBar.ButtonItem();
            this.btShowHideFilters = new DevComponents.DotNetBar.ButtonItem();
            this.rbarRendering = new DevComponents.DotNetBar.RibbonBar();
            this.renderDelayModeContainer = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.cboxDelayRender = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.rbarFrameDimensions = new DevComponents.DotNetBar.RibbonBar();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.itemWidthAbsolute = new DevComponents.Editors.DoubleInput();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.itemHeightAbsolute = new DevComponents.Editors.DoubleInput();
            this.DimensionsContainer = new DevComponents.DotNetBar.ItemContainer();
            this.labelItem4 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.rbWidthAdapt = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbWidthAbsolute = new DevComponents.DotNetBar.CheckBoxItem();
            this.controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.controlContainerItem3 = new DevComponents.DotNetBar.ControlContainerItem();
            this.rbHeightAdapt = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbHeightAbsolute = new DevComponents.DotNetBar.CheckBoxItem();
            this.controlContainerItem4 = new DevComponents.DotNetBar.ControlContainerItem();
            this.btSetPredefinedSize = new DevComponents.DotNetBar.ButtonItem();
            this.btSizeThisScreen = new DevComponents.DotNetBar.ButtonItem();
            this.ctnCommomSizes = new DevComponents.DotNetBar.ItemContainer();
            this.buttonSize12M = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize12 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize11M = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize11 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize10M = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize10 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize9M = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize9 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem12 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem8 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem9 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize6 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem10 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize7 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem11 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSize8 = new DevComponents.DotNetBar.ButtonItem();
            this.btRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.rbarCapture = new DevComponents.DotNetBar.RibbonBar();
            this.btInteractiveSession = new DevComponents.DotNetBar.ButtonItem();
            this.rbarAddShapes = new DevComponents.DotNetBar.RibbonBar();
            this.btAddItems = new DevComponents.DotNetBar.ButtonItem();
            this.insertOptionsContainer = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.commandHideTooltips = new DevComponents.DotNetBar.Command(this.components);
            this.formStatusBar = new DevComponents.DotNetBar.Bar();
            this.pbarStatus = new DevComponents.DotNetBar.ProgressBarItem();
            this.btStopLoading = new DevComponents.DotNetBar.ButtonItem();
            this.lblStatus = new DevComponents.DotNetBar.LabelItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.contextMenuPbi.SuspendLayout();
            this.bodyPanel.SuspendLayout();
            this.previewPanel.SuspendLayout();
            this.browserPanel.SuspendLayout();
            this.expandablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbiTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barCatalog)).BeginInit();
            this.mainToolbarPanel.SuspendLayout();
            this.rbarFrameDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemWidthAbsolute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemHeightAbsolute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formStatusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonItem1
            // 
            this.buttonItem1.Checked = true;
            this.buttonItem1.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.OptionGroup = "navBar";
            this.buttonItem1.Text = "buttonItem1";
            // 
            // contextMenuPbi
            // 
            this.contextMenuPbi.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuPbi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadGroupToolStripMenuItem,
            this.reloadReportToolStripMenuItem,
            this.toolStripMenuItem1,
            this.unCheckAllItemsToolStripMenuItem});
            this.contextMenuPbi.Name = "contextMenuPbi";
            this.contextMenuPbi.Size = new System.Drawing.Size(181, 88);
            // 
            // reloadGroupToolStripMenuItem
            // 
            this.reloadGroupToolStripMenuItem.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Refresh_All3;
            this.reloadGroupToolStripMenuItem.Name = "reloadGroupToolStripMenuItem";
            this.reloadGroupToolStripMenuItem.Size = new System.Drawing.Size(180, 26);
            this.reloadGroupToolStripMenuItem.Text = "Reload Group";
            this.reloadGroupToolStripMenuItem.Click += new System.EventHandler(this.reloadGroupToolStripMenuItem_Click);
            // 
            // reloadReportToolStripMenuItem
            // 
            this.reloadReportToolStripMenuItem.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Refresh_All3;
            this.reloadReportToolStripMenuItem.Name = "reloadReportToolStripMenuItem";
            this.reloadReportToolStripMenuItem.Size = new System.Drawing.Size(180, 26);
            this.reloadReportToolStripMenuItem.Text = "Reload Report";
            this.reloadReportToolStripMenuItem.Click += new System.EventHandler(this.reloadReportToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 6);
            // 
            // unCheckAllItemsToolStripMenuItem
            // 
            this.unCheckAllItemsToolStripMenuItem.Name = "unCheckAllItemsToolStripMenuItem";
            this.unCheckAllItemsToolStripMenuItem.Size = new System.Drawing.Size(180, 26);
            this.unCheckAllItemsToolStripMenuItem.Text = "Un-Check All Items";
            this.unCheckAllItemsToolStripMenuItem.Click += new System.EventHandler(this.unCheckAllItemsToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "homeGrid.png");
            this.imageList1.Images.SetKeyName(1, "1465454883_group.png");
            this.imageList1.Images.SetKeyName(2, "user.png");
            this.imageList1.Images.SetKeyName(3, "gauge2.png");
            this.imageList1.Images.SetKeyName(4, "report.png");
            this.imageList1.Images.SetKeyName(5, "Chart.png");
            this.imageList1.Images.SetKeyName(6, "Chart-Pie.png");
            this.imageList1.Images.SetKeyName(7, "reportList.png");
            this.imageList1.Images.SetKeyName(8, "Filter.png");
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.Color.FromArgb(135, 135, 135);
            // 
            // fillCatalogTimer
            // 
            this.fillCatalogTimer.Tick += new System.EventHandler(this.fillCatalogTimer_Tick);
            // 
            // textBoxItem1
            // 
            this.textBoxItem1.ButtonCustom.Enabled = false;
            this.textBoxItem1.ButtonCustom.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Filter_Clear;
            this.textBoxItem1.ButtonCustom.Visible = true;
            this.textBoxItem1.Name = "textBoxItem1";
            this.textBoxItem1.TextBoxHeight = 18;
            this.textBoxItem1.TextBoxWidth = 120;
            this.textBoxItem1.WatermarkColor = System.Drawing.SystemColors.GrayText;
            // 
            // labelItem2
            // 
            this.labelItem2.BeginGroup = true;
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.PaddingLeft = 5;
            this.labelItem2.Text = "Filter:";
            // 
            // buttonItem3
            // 
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.SubItemsExpandWidth = 14;
            this.buttonItem3.Text = "buttonItem3";
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "100%";
            // 
            // buttonItem7
            // 
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.Text = "buttonItem7";
            // 
            // buttonItem14
            // 
            this.buttonItem14.Name = "buttonItem14";
            this.buttonItem14.Text = "buttonItem14";
            // 
            // buttonItem15
            // 
            this.buttonItem15.Name = "buttonItem15";
            this.buttonItem15.Text = "buttonItem15";
            // 
            // buttonItem16
            // 
            this.buttonItem16.Name = "buttonItem16";
            this.buttonItem16.Text = "buttonItem16";
            // 
            // chkBoxOnePerSlide
            // 
            this.chkBoxOnePerSlide.AutoCollapseOnClick = false;
            this.chkBoxOnePerSlide.Checked = true;
            this.chkBoxOnePerSlide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxOnePerSlide.Name = "chkBoxOnePerSlide";
            this.chkBoxOnePerSlide.Text = "One Shape Per Slide";
            this.chkBoxOnePerSlide.Tooltip = "Insert one shape per slide";
            // 
            // chkStartWithNewSlide
            // 
            this.chkStartWithNewSlide.AutoCollapseOnClick = false;
            this.chkStartWithNewSlide.Name = "chkStartWithNewSlide";
            this.chkStartWithNewSlide.Text = "Start With New Slide";
            this.chkStartWithNewSlide.Tooltip = "Start inserting into a new slide";
            // 
            // chkCloseAfterInsert
            // 
            this.chkCloseAfterInsert.AutoCollapseOnClick = false;
            this.chkCloseAfterInsert.Checked = true;
            this.chkCloseAfterInsert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCloseAfterInsert.Name = "chkCloseAfterInsert";
            this.chkCloseAfterInsert.Text = "Close After Insert";
            this.chkCloseAfterInsert.Tooltip = "Close this form after insert";
            // 
            // chkIncludeLinkToPowerBI
            // 
            this.chkIncludeLinkToPowerBI.AutoCollapseOnClick = false;
            this.chkIncludeLinkToPowerBI.Checked = true;
            this.chkIncludeLinkToPowerBI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeLinkToPowerBI.Name = "chkIncludeLinkToPowerBI";
            this.chkIncludeLinkToPowerBI.Text = "Set Hyperlinks";
            this.chkIncludeLinkToPowerBI.Tooltip = "Set hyperlinks on inserted shapes";
            // 
            // chkUnckeckAllAfterInsert
            // 
            this.chkUnckeckAllAfterInsert.AutoCollapseOnClick = false;
            this.chkUnckeckAllAfterInsert.Checked = true;
            this.chkUnckeckAllAfterInsert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUnckeckAllAfterInsert.Name = "chkUnckeckAllAfterInsert";
            this.chkUnckeckAllAfterInsert.Text = "Uncheck After Insert";
            this.chkUnckeckAllAfterInsert.Tooltip = "Uncheck all items after insert";
            // 
            // bodyPanel
            // 
            this.bodyPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.bodyPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bodyPanel.Controls.Add(this.previewPanel);
            this.bodyPanel.Controls.Add(this.expandablePanel1);
            this.bodyPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 122);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.Size = new System.Drawing.Size(1370, 601);
            this.bodyPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.bodyPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.bodyPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bodyPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.bodyPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.bodyPanel.Style.GradientAngle = 90;
            this.bodyPanel.TabIndex = 44;
            this.bodyPanel.Text = "panelEx1";
            // 
            // previewPanel
            // 
            this.previewPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.previewPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.previewPanel.Controls.Add(this.browserPanel);
            this.previewPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.ExpandButtonVisible = false;
            this.previewPanel.HideControlsWhenCollapsed = true;
            this.previewPanel.Location = new System.Drawing.Point(358, 0);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(1012, 601);
            this.previewPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.previewPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.previewPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.previewPanel.Style.ForeColor.Color = System.Drawing.Color.FromArgb(68, 68, 68);
            this.previewPanel.Style.GradientAngle = 90;
            this.previewPanel.TabIndex = 42;
            this.previewPanel.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.previewPanel.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.previewPanel.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.previewPanel.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.previewPanel.TitleStyle.ForeColor.Color = System.Drawing.Color.FromArgb(68, 68, 68);
            this.previewPanel.TitleStyle.GradientAngle = 90;
            this.previewPanel.TitleText = "Power BI Item Preview";
            // 
            // browserPanel
            // 
            this.browserPanel.BackColor = System.Drawing.Color.FromArgb(211, 211, 211);
            this.browserPanel.BorderColor = System.Drawing.Color.Gray;
            this.browserPanel.Controls.Add(this.buttonX1);
            this.browserPanel.Controls.Add(this.webControl);
            this.browserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserPanel.ForeColor = System.Drawing.Color.Black;
            this.browserPanel.GradientEndColor = System.Drawing.Color.White;
            this.browserPanel.GradientStartColor = System.Drawing.Color.White;
            this.browserPanel.Image = null;
            this.browserPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this.browserPanel.Location = new System.Drawing.Point(0, 26);
            this.browserPanel.Name = "browserPanel";
            this.browserPanel.Size = new System.Drawing.Size(1012, 575);
            this.browserPanel.TabIndex = 44;
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.Location = new System.Drawing.Point(0, 0);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(0, 0);
            this.buttonX1.TabIndex = 0;
            // 
            // webControl
            // 
            this.webControl.BackColor = System.Drawing.Color.White;
            this.webControl.BitmapSurface = null;
            this.webControl.BrowserSettings = null;
            this.webControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webControl.EnablePopupWindows = false;
            this.webControl.ForeColor = System.Drawing.Color.Black;
            this.webControl.IsOffScreen = false;
            this.webControl.Location = new System.Drawing.Point(0, 0);
            this.webControl.Margin = new System.Windows.Forms.Padding(10);
            this.webControl.Name = "webControl";
            this.webControl.OffScreenRenderSize = new System.Drawing.Size(800, 600);
            this.webControl.ShowContextMenu = false;
            this.webControl.Size = new System.Drawing.Size(1012, 575);
            this.webControl.TabIndex = 40;
            this.webControl.SizeChanged += new System.EventHandler(this.WebControl_SizeChanged);
            // 
            // expandablePanel1
            // 
            this.expandablePanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.expandablePanel1.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.LeftToRight;
            this.expandablePanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.expandablePanel1.Controls.Add(this.pbiTree);
            this.expandablePanel1.Controls.Add(this.barCatalog);
            this.expandablePanel1.DisabledBackColor = System.Drawing.Color.Empty;
            this.expandablePanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.expandablePanel1.ExpandOnTitleClick = true;
            this.expandablePanel1.HideControlsWhenCollapsed = true;
            this.expandablePanel1.Location = new System.Drawing.Point(0, 0);
            this.expandablePanel1.Name = "expandablePanel1";
            this.expandablePanel1.Size = new System.Drawing.Size(358, 601);
            this.expandablePanel1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanel1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanel1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanel1.Style.GradientAngle = 90;
            this.expandablePanel1.TabIndex = 36;
            this.expandablePanel1.Text = "Power BI Catalog";
            this.expandablePanel1.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanel1.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanel1.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expandablePanel1.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanel1.TitleStyle.ForeColor.Color = System.Drawing.Color.FromArgb(68, 68, 68);
            this.expandablePanel1.TitleStyle.GradientAngle = 90;
            this.expandablePanel1.TitleText = "Power BI Catalog";
            this.expandablePanel1.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandablePanel1_ExpandedChanged);
            // 
            // pbiTree
            // 
            this.pbiTree.AccelerateScrolling = Syncfusion.Windows.Forms.AccelerateScrollingBehavior.Immediate;
            this.pbiTree.BackColor = System.Drawing.Color.White;
            this.pbiTree.BeforeTouchSize = new System.Drawing.Size(358, 544);
            this.pbiTree.BorderColor = System.Drawing.Color.FromArgb(213, 213, 213);
            this.pbiTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbiTree.ContextMenuStrip = this.contextMenuPbi;
            this.pbiTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbiTree.ForeColor = System.Drawing.Color.Black;
            this.pbiTree.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbiTree.HelpTextControl.Location = new System.Drawing.Point(0, 0);
            this.pbiTree.HelpTextControl.Name = "helpText";
            this.pbiTree.HelpTextControl.Size = new System.Drawing.Size(49, 15);
            this.pbiTree.HelpTextControl.TabIndex = 0;
            this.pbiTree.HelpTextControl.Text = "help text";
            this.pbiTree.HideSelection = false;
            this.pbiTree.InactiveSelectedNodeForeColor = System.Drawing.SystemColors.ControlText;
            this.pbiTree.LeftImageList = this.imageList1;
            this.pbiTree.Location = new System.Drawing.Point(0, 57);
            this.pbiTree.MetroColor = System.Drawing.Color.FromArgb(22, 165, 220);
            this.pbiTree.Name = "pbiTree";
            treeNodeAdv1.ChildStyle.EnsureDefaultOptionedChild = true;
            treeNodeAdv1.EnsureDefaultOptionedChild = true;
            treeNodeAdv1.LeftImageIndices = new int[] { 0 };
            treeNodeAdv1.MultiLine = true;
            treeNodeAdv1.PlusMinusSize = new System.Drawing.Size(9, 9);
            treeNodeAdv1.ShowCheckBox = false;
            treeNodeAdv1.ShowLine = true;
            treeNodeAdv1.ShowOptionButton = false;
            treeNodeAdv1.Text = "Workspaces";
            this.pbiTree.Nodes.AddRange(new Syncfusion.Windows.Forms.Tools.TreeNodeAdv[] {
            treeNodeAdv1});
            this.pbiTree.SelectedNodeForeColor = System.Drawing.SystemColors.HighlightText;
            this.pbiTree.ShowCheckBoxes = true;
            this.pbiTree.Size = new System.Drawing.Size(358, 544);
            this.pbiTree.TabIndex = 42;
            this.pbiTree.Text = "treeViewAdv1";
            this.pbiTree.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.pbiTree.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbiTree.ToolTipControl.Location = new System.Drawing.Point(0, 0);
            this.pbiTree.ToolTipControl.Name = "toolTip";
            this.pbiTree.ToolTipControl.Size = new System.Drawing.Size(41, 15);
            this.pbiTree.ToolTipControl.TabIndex = 1;
            this.pbiTree.ToolTipControl.Text = "toolTip";
            this.pbiTree.AfterSelect += new System.EventHandler(this.pbiTree_AfterSelect);
            this.pbiTree.AfterCheck += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(this.pbiTree_AfterCheck);
            this.pbiTree.BeforeExpand += new Syncfusion.Windows.Forms.Tools.TreeViewAdvCancelableNodeEventHandler(this.pbiTree_BeforeExpand);
            this.pbiTree.AfterExpand += new Syncfusion.Windows.Forms.Tools.TreeViewAdvNodeEventHandler(this.pbiTree_AfterExpand);
            this.pbiTree.AfterCollapse += new Syncfusion.Windows.Forms.Tools.TreeViewAdvNodeEventHandler(this.pbiTree_AfterCollapse);
            this.pbiTree.NodeMouseDoubleClick += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvMouseClickArgs(this.pbiTree_NodeMouseDoubleClick);
            // 
            // barCatalog
            // 
            this.barCatalog.AntiAlias = true;
            this.barCatalog.Dock = System.Windows.Forms.DockStyle.Top;
            this.barCatalog.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            this.barCatalog.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.barCatalog.IsMaximized = false;
            this.barCatalog.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btReloadMain,
            this.labelItem1,
            this.txtSearch,
            this.btClearFilter2});
            this.barCatalog.ItemSpacing = 3;
            this.barCatalog.Location = new System.Drawing.Point(0, 26);
            this.barCatalog.Name = "barCatalog";
            this.barCatalog.PaddingBottom = 4;
            this.barCatalog.PaddingLeft = 3;
            this.barCatalog.PaddingRight = 5;
            this.barCatalog.PaddingTop = 4;
            this.barCatalog.Size = new System.Drawing.Size(358, 31);
            this.barCatalog.Stretch = true;
            this.barCatalog.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barCatalog.TabIndex = 43;
            this.barCatalog.TabStop = false;
            this.barCatalog.Text = "bar1";
            // 
            // btReloadMain
            // 
            this.btReloadMain.AutoCollapseOnClick = false;
            this.btReloadMain.AutoExpandOnClick = true;
            this.btReloadMain.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btReloadMain.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btReloadMain.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Database_Refresh;
            this.btReloadMain.Name = "btReloadMain";
            this.btReloadMain.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3});
            this.btReloadMain.Text = "Reload";
            // 
            // itemContainer3
            // 
            this.itemContainer3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btReloadAll,
            this.btReloadGroupsOnly,
            this.btReloadSelected});
            this.itemContainer3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btReloadAll
            // 
            this.btReloadAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btReloadAll.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btReloadAll.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Database_Refresh;
            this.btReloadAll.Name = "btReloadAll";
            this.btReloadAll.Text = "Reload All";
            this.btReloadAll.Tooltip = "Reload all Groups and Items in PowerBI";
            this.btReloadAll.Click += new System.EventHandler(this.btReloadAll_Click);
            // 
            // btReloadGroupsOnly
            // 
            this.btReloadGroupsOnly.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btReloadGroupsOnly.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btReloadGroupsOnly.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Database_Refresh;
            this.btReloadGroupsOnly.Name = "btReloadGroupsOnly";
            this.btReloadGroupsOnly.Text = "Reload Groups Only";
            this.btReloadGroupsOnly.Tooltip = "Reload Only the Groups in PowerBI";
            this.btReloadGroupsOnly.Visible = false;
            this.btReloadGroupsOnly.Click += new System.EventHandler(this.btReloadGroupsOnly_Click);
            // 
            // btReloadSelected
            // 
            this.btReloadSelected.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btReloadSelected.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btReloadSelected.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Database_Refresh1;
            this.btReloadSelected.Name = "btReloadSelected";
            this.btReloadSelected.Text = "Reload Selected Group";
            this.btReloadSelected.Tooltip = "Reload the items of the selected Group";
            this.btReloadSelected.Click += new System.EventHandler(this.btReloadSelected_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.BeginGroup = true;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.PaddingLeft = 5;
            this.labelItem1.Text = "Find:";
            // 
            // txtSearch
            // 
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Stretch = true;
            this.txtSearch.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // btClearFilter2
            // 
            this.btClearFilter2.Enabled = false;
            this.btClearFilter2.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Filter_Clear;
            this.btClearFilter2.Name = "btClearFilter2";
            this.btClearFilter2.Text = "buttonItem17";
            this.btClearFilter2.Click += new System.EventHandler(this.btClearFilter_Click);
            // 
            // mainToolbarPanel
            // 
            this.mainToolbarPanel.AutoScroll = true;
            this.mainToolbarPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainToolbarPanel.CanvasColor = System.Drawing.Color.Transparent;
            this.mainToolbarPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.mainToolbarPanel.Controls.Add(this.rBarReportBookmarks);
            this.mainToolbarPanel.Controls.Add(this.rbarReportFilters);
            this.mainToolbarPanel.Controls.Add(this.rbarRendering);
            this.mainToolbarPanel.Controls.Add(this.rbarFrameDimensions);
            this.mainToolbarPanel.Controls.Add(this.rbarCapture);
            this.mainToolbarPanel.Controls.Add(this.rbarAddShapes);
            this.mainToolbarPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.mainToolbarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainToolbarPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainToolbarPanel.Location = new System.Drawing.Point(0, 0);
            this.mainToolbarPanel.Name = "mainToolbarPanel";
            this.mainToolbarPanel.Padding = new System.Windows.Forms.Padding(2, 5, 0, 5);
            this.mainToolbarPanel.Size = new System.Drawing.Size(1370, 122);
            this.mainToolbarPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.mainToolbarPanel.Style.BackColor1.Color = System.Drawing.Color.Transparent;
            this.mainToolbarPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.mainToolbarPanel.Style.BorderColor.Color = System.Drawing.Color.FromArgb(213, 213, 213);
            this.mainToolbarPanel.Style.ForeColor.Color = System.Drawing.Color.FromArgb(68, 68, 68);
            this.mainToolbarPanel.Style.GradientAngle = 90;
            this.mainToolbarPanel.Style.MarginBottom = 1;
            this.mainToolbarPanel.Style.MarginLeft = 1;
            this.mainToolbarPanel.Style.MarginRight = 1;
            this.mainToolbarPanel.Style.MarginTop = 1;
            this.mainToolbarPanel.TabIndex = 48;
            // 
            // rBarReportBookmarks
            // 
            this.rBarReportBookmarks.AutoOverflowEnabled = false;
            this.rBarReportBookmarks.AutoSizeItems = false;
            this.rBarReportBookmarks.BackColor = System.Drawing.Color.White;
            this.rBarReportBookmarks.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rBarReportBookmarks.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rBarReportBookmarks.ContainerControlProcessDialogKey = true;
            this.rBarReportBookmarks.Dock = System.Windows.Forms.DockStyle.Left;
            this.rBarReportBookmarks.DragDropSupport = true;
            this.rBarReportBookmarks.ForeColor = System.Drawing.Color.Black;
            this.rBarReportBookmarks.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.rBarReportBookmarks.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btSaveBookmarks,
            this.btShowHideBookmarks});
            this.rBarReportBookmarks.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rBarReportBookmarks.Location = new System.Drawing.Point(985, 5);
            this.rBarReportBookmarks.Name = "rBarReportBookmarks";
            this.rBarReportBookmarks.Size = new System.Drawing.Size(184, 112);
            this.rBarReportBookmarks.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rBarReportBookmarks.TabIndex = 8;
            this.rBarReportBookmarks.Text = "Report Bookmarks";
            this.rBarReportBookmarks.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rBarReportBookmarks.TitleStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.rBarReportBookmarks.TitleStyle.TextColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.rBarReportBookmarks.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btSaveBookmarks
            // 
            this.btSaveBookmarks.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btSaveBookmarks.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btSaveBookmarks.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.BookmarkSave;
            this.btSaveBookmarks.ImagePaddingHorizontal = 20;
            this.btSaveBookmarks.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btSaveBookmarks.Name = "btSaveBookmarks";
            this.btSaveBookmarks.Text = "Save Selected Bookmark";
            this.btSaveBookmarks.Tooltip = "Save Bookmark";
            this.btSaveBookmarks.Click += new System.EventHandler(this.btSaveBookMarks_Click);
            // 
            // btShowHideBookmarks
            // 
            this.btShowHideBookmarks.AutoCheckOnClick = true;
            this.btShowHideBookmarks.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btShowHideBookmarks.FixedSize = new System.Drawing.Size(80, 0);
            this.btShowHideBookmarks.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btShowHideBookmarks.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.BookmarkPane;
            this.btShowHideBookmarks.ImagePaddingHorizontal = 20;
            this.btShowHideBookmarks.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btShowHideBookmarks.Name = "btShowHideBookmarks";
            this.btShowHideBookmarks.ShowSubItems = false;
            this.btShowHideBookmarks.Text = "Bookmark Pane";
            this.btShowHideBookmarks.Tooltip = "Show/Hide the Report Bookmarks Pane";
            this.btShowHideBookmarks.CheckedChanged += new System.EventHandler(this.btShowHideBookmarks_CheckedChanged);
            // 
            // rbarReportFilters
            // 
            this.rbarReportFilters.AutoOverflowEnabled = false;
            this.rbarReportFilters.AutoSizeItems = false;
            this.rbarReportFilters.BackColor = System.Drawing.Color.White;
            this.rbarReportFilters.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarReportFilters.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarReportFilters.ContainerControlProcessDialogKey = true;
            this.rbarReportFilters.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbarReportFilters.DragDropSupport = true;
            this.rbarReportFilters.Enabled = false;
            this.rbarReportFilters.ForeColor = System.Drawing.Color.Black;
            this.rbarReportFilters.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.rbarReportFilters.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btSaveFilters,
            this.btShowHideFilters});
            this.rbarReportFilters.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbarReportFilters.Location = new System.Drawing.Point(846, 5);
            this.rbarReportFilters.Name = "rbarReportFilters";
            this.rbarReportFilters.Size = new System.Drawing.Size(139, 112);
            this.rbarReportFilters.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbarReportFilters.TabIndex = 5;
            this.rbarReportFilters.Text = "Report Filters and Slicers";
            this.rbarReportFilters.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarReportFilters.TitleStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.rbarReportFilters.TitleStyle.TextColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.rbarReportFilters.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btSaveFilters
            // 
            this.btSaveFilters.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btSaveFilters.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btSaveFilters.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Filter_Save1;
            this.btSaveFilters.ImagePaddingHorizontal = 20;
            this.btSaveFilters.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btSaveFilters.Name = "btSaveFilters";
            this.btSaveFilters.Text = "Save Filters  and Slicers";
            this.btSaveFilters.Tooltip = "Save Filters and Slicers";
            this.btSaveFilters.Click += new System.EventHandler(this.btSaveFilters_Click);
            // 
            // btShowHideFilters
            // 
            this.btShowHideFilters.AutoCheckOnClick = true;
            this.btShowHideFilters.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btShowHideFilters.Checked = true;
            this.btShowHideFilters.FixedSize = new System.Drawing.Size(80, 0);
            this.btShowHideFilters.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btShowHideFilters.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Filter_Options;
            this.btShowHideFilters.ImagePaddingHorizontal = 20;
            this.btShowHideFilters.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btShowHideFilters.Name = "btShowHideFilters";
            this.btShowHideFilters.ShowSubItems = false;
            this.btShowHideFilters.Text = "Filter Pane";
            this.btShowHideFilters.Tooltip = "Show/Hide the Report Filters Pane";
            this.btShowHideFilters.CheckedChanged += new System.EventHandler(this.btShowHideFilters_CheckedChanged);
            // 
            // rbarRendering
            // 
            this.rbarRendering.AutoOverflowEnabled = false;
            this.rbarRendering.AutoSizeItems = false;
            this.rbarRendering.BackColor = System.Drawing.Color.White;
            this.rbarRendering.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarRendering.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarRendering.ContainerControlProcessDialogKey = true;
            this.rbarRendering.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbarRendering.DragDropSupport = true;
            this.rbarRendering.Enabled = false;
            this.rbarRendering.ForeColor = System.Drawing.Color.Black;
            this.rbarRendering.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.rbarRendering.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.renderDelayModeContainer});
            this.rbarRendering.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbarRendering.Location = new System.Drawing.Point(728, 5);
            this.rbarRendering.Name = "rbarRendering";
            this.rbarRendering.Size = new System.Drawing.Size(118, 112);
            this.rbarRendering.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbarRendering.TabIndex = 7;
            this.rbarRendering.Text = "Item Rendering";
            this.rbarRendering.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarRendering.TitleStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.rbarRendering.TitleStyle.TextColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.rbarRendering.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // renderDelayModeContainer
            // 
            this.renderDelayModeContainer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.renderDelayModeContainer.BeginGroup = true;
            this.renderDelayModeContainer.ItemSpacing = 4;
            this.renderDelayModeContainer.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.renderDelayModeContainer.Name = "renderDelayModeContainer";
            this.renderDelayModeContainer.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem3,
            this.cboxDelayRender});
            this.renderDelayModeContainer.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // labelItem3
            // 
            this.labelItem3.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Text = "Delay Render";
            // 
            // cboxDelayRender
            // 
            this.cboxDelayRender.ComboWidth = 100;
            this.cboxDelayRender.DropDownHeight = 106;
            this.cboxDelayRender.ItemHeight = 18;
            this.cboxDelayRender.Items.AddRange(new object[] {
            this.comboItem4});
            this.cboxDelayRender.LabelForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cboxDelayRender.Name = "cboxDelayRender";
            this.cboxDelayRender.Text = "comboBoxItem1";
            this.cboxDelayRender.SelectedIndexChanged += new System.EventHandler(this.cboxDelayRender_SelectedIndexChanged);
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "1 second";
            // 
            // rbarFrameDimensions
            // 
            this.rbarFrameDimensions.AutoOverflowEnabled = false;
            this.rbarFrameDimensions.AutoSizeItems = false;
            this.rbarFrameDimensions.BackColor = System.Drawing.Color.White;
            this.rbarFrameDimensions.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarFrameDimensions.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarFrameDimensions.ContainerControlProcessDialogKey = true;
            this.rbarFrameDimensions.Controls.Add(this.pictureBox2);
            this.rbarFrameDimensions.Controls.Add(this.itemWidthAbsolute);
            this.rbarFrameDimensions.Controls.Add(this.pictureBox1);
            this.rbarFrameDimensions.Controls.Add(this.itemHeightAbsolute);
            this.rbarFrameDimensions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbarFrameDimensions.DragDropSupport = true;
            this.rbarFrameDimensions.Enabled = false;
            this.rbarFrameDimensions.ForeColor = System.Drawing.Color.Black;
            this.rbarFrameDimensions.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.rbarFrameDimensions.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.DimensionsContainer,
            this.btSetPredefinedSize,
            this.btRefresh});
            this.rbarFrameDimensions.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbarFrameDimensions.Location = new System.Drawing.Point(431, 5);
            this.rbarFrameDimensions.Name = "rbarFrameDimensions";
            this.rbarFrameDimensions.Size = new System.Drawing.Size(297, 112);
            this.rbarFrameDimensions.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbarFrameDimensions.TabIndex = 2;
            this.rbarFrameDimensions.Text = "Item Shape Size";
            this.rbarFrameDimensions.TitleStyle.BackColor = System.Drawing.Color.Transparent;
            this.rbarFrameDimensions.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarFrameDimensions.TitleStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.rbarFrameDimensions.TitleStyle.TextColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.rbarFrameDimensions.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.ForeColor = System.Drawing.Color.Black;
            this.pictureBox2.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Same_Size_Width;
            this.pictureBox2.Location = new System.Drawing.Point(4, 24);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(25, 20);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 50;
            this.pictureBox2.TabStop = false;
            // 
            // itemWidthAbsolute
            // 
            this.itemWidthAbsolute.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemWidthAbsolute.BackColor = System.Drawing.Color.White;
            this.itemWidthAbsolute.BackgroundStyle.Class = "DateTimeInputBackground";
            this.itemWidthAbsolute.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemWidthAbsolute.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.itemWidthAbsolute.DisplayFormat = "########px";
            this.itemWidthAbsolute.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemWidthAbsolute.ForeColor = System.Drawing.Color.Black;
            this.itemWidthAbsolute.Increment = 50D;
            this.itemWidthAbsolute.Location = new System.Drawing.Point(106, 24);
            this.itemWidthAbsolute.MaximumSize = new System.Drawing.Size(78, 20);
            this.itemWidthAbsolute.MaxValue = 10000D;
            this.itemWidthAbsolute.MinValue = 100D;
            this.itemWidthAbsolute.Name = "itemWidthAbsolute";
            this.itemWidthAbsolute.ShowUpDown = true;
            this.itemWidthAbsolute.Size = new System.Drawing.Size(70, 20);
            this.itemWidthAbsolute.TabIndex = 51;
            this.itemWidthAbsolute.Value = 100D;
            this.itemWidthAbsolute.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.ForeColor = System.Drawing.Color.Black;
            this.pictureBox1.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Same_Size_Height;
            this.pictureBox1.Location = new System.Drawing.Point(4, 47);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 49;
            this.pictureBox1.TabStop = false;
            // 
            // itemHeightAbsolute
            // 
            this.itemHeightAbsolute.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.itemHeightAbsolute.BackColor = System.Drawing.Color.White;
            this.itemHeightAbsolute.BackgroundStyle.Class = "DateTimeInputBackground";
            this.itemHeightAbsolute.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemHeightAbsolute.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.itemHeightAbsolute.DisplayFormat = "########px";
            this.itemHeightAbsolute.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.itemHeightAbsolute.ForeColor = System.Drawing.Color.Black;
            this.itemHeightAbsolute.Increment = 50D;
            this.itemHeightAbsolute.Location = new System.Drawing.Point(106, 47);
            this.itemHeightAbsolute.MaximumSize = new System.Drawing.Size(78, 20);
            this.itemHeightAbsolute.MaxValue = 10000D;
            this.itemHeightAbsolute.MinValue = 100D;
            this.itemHeightAbsolute.Name = "itemHeightAbsolute";
            this.itemHeightAbsolute.ShowUpDown = true;
            this.itemHeightAbsolute.Size = new System.Drawing.Size(70, 20);
            this.itemHeightAbsolute.TabIndex = 52;
            this.itemHeightAbsolute.Value = 100D;
            this.itemHeightAbsolute.Visible = false;
            // 
            // DimensionsContainer
            // 
            this.DimensionsContainer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DimensionsContainer.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.DimensionsContainer.Name = "DimensionsContainer";
            this.DimensionsContainer.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem4,
            this.itemContainer5,
            this.itemContainer6});
            this.DimensionsContainer.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DimensionsContainer.TitleStyle.PaddingBottom = 3;
            this.DimensionsContainer.TitleText = "Dimensions :";
            this.DimensionsContainer.TitleVisible = false;
            // 
            // labelItem4
            // 
            this.labelItem4.Name = "labelItem4";
            this.labelItem4.PaddingBottom = 4;
            this.labelItem4.Text = "Dimensions";
            // 
            // itemContainer5
            // 
            this.itemContainer5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1,
            this.rbWidthAdapt,
            this.rbWidthAbsolute,
            this.controlContainerItem2});
            this.itemContainer5.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = true;
            this.controlContainerItem1.Control = this.pictureBox2;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            this.controlContainerItem1.Text = "controlContainerItem1";
            // 
            // rbWidthAdapt
            // 
            this.rbWidthAdapt.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbWidthAdapt.Name = "rbWidthAdapt";
            this.rbWidthAdapt.Text = "100%";
            this.rbWidthAdapt.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.toolBarProperty_CheckedChanged);
            // 
            // rbWidthAbsolute
            // 
            this.rbWidthAbsolute.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbWidthAbsolute.Name = "rbWidthAbsolute";
            this.rbWidthAbsolute.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.toolBarProperty_CheckedChanged);
            // 
            // controlContainerItem2
            // 
            this.controlContainerItem2.AllowItemResize = true;
            this.controlContainerItem2.Control = this.itemWidthAbsolute;
            this.controlContainerItem2.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem2.Name = "controlContainerItem2";
            this.controlContainerItem2.Text = "controlContainerItem2";
            // 
            // itemContainer6
            // 
            this.itemContainer6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem3,
            this.rbHeightAdapt,
            this.rbHeightAbsolute,
            this.controlContainerItem4});
            this.itemContainer6.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // controlContainerItem3
            // 
            this.controlContainerItem3.AllowItemResize = true;
            this.controlContainerItem3.Control = this.pictureBox1;
            this.controlContainerItem3.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem3.Name = "controlContainerItem3";
            this.controlContainerItem3.Text = "controlContainerItem3";
            // 
            // rbHeightAdapt
            // 
            this.rbHeightAdapt.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbHeightAdapt.Name = "rbHeightAdapt";
            this.rbHeightAdapt.Text = "100%";
            this.rbHeightAdapt.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.toolBarProperty_CheckedChanged);
            // 
            // rbHeightAbsolute
            // 
            this.rbHeightAbsolute.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbHeightAbsolute.Name = "rbHeightAbsolute";
            this.rbHeightAbsolute.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.toolBarProperty_CheckedChanged);
            // 
            // controlContainerItem4
            // 
            this.controlContainerItem4.AllowItemResize = true;
            this.controlContainerItem4.Control = this.itemHeightAbsolute;
            this.controlContainerItem4.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem4.Name = "controlContainerItem4";
            this.controlContainerItem4.Text = "controlContainerItem4";
            // 
            // btSetPredefinedSize
            // 
            this.btSetPredefinedSize.AutoExpandOnClick = true;
            this.btSetPredefinedSize.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btSetPredefinedSize.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btSetPredefinedSize.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.MonitorSize;
            this.btSetPredefinedSize.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btSetPredefinedSize.Name = "btSetPredefinedSize";
            this.btSetPredefinedSize.NotificationMarkOffset = new System.Drawing.Point(1, 1);
            this.btSetPredefinedSize.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btSizeThisScreen,
            this.ctnCommomSizes});
            this.btSetPredefinedSize.SubItemsExpandWidth = 14;
            this.btSetPredefinedSize.Text = "Common Sizes";
            this.btSetPredefinedSize.Tooltip = "Set common dimensions to the PowerBI Visua";
            // 
            // btSizeThisScreen
            // 
            this.btSizeThisScreen.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.mymonitor;
            this.btSizeThisScreen.Name = "btSizeThisScreen";
            this.btSizeThisScreen.Text = "my monitor";
            this.btSizeThisScreen.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // ctnCommomSizes
            // 
            this.ctnCommomSizes.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ctnCommomSizes.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ctnCommomSizes.Name = "ctnCommomSizes";
            this.ctnCommomSizes.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonSize12M,
            this.buttonSize12,
            this.buttonSize11M,
            this.buttonSize11,
            this.buttonSize10M,
            this.buttonSize10,
            this.buttonSize9M,
            this.buttonSize9,
            this.buttonItem4,
            this.buttonSize1,
            this.buttonItem12,
            this.buttonSize2,
            this.buttonItem8,
            this.buttonSize3,
            this.buttonItem2,
            this.buttonSize4,
            this.buttonItem9,
            this.buttonSize5,
            this.buttonItem5,
            this.buttonSize6,
            this.buttonItem10,
            this.buttonSize7,
            this.buttonItem11,
            this.buttonSize8});
            this.ctnCommomSizes.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // buttonSize12M
            // 
            this.buttonSize12M.BeginGroup = true;
            this.buttonSize12M.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize12M.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize12M.Name = "buttonSize12M";
            this.buttonSize12M.Text = "3840 x 2160";
            this.buttonSize12M.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize12
            // 
            this.buttonSize12.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize12.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize12.Name = "buttonSize12";
            this.buttonSize12.Text = "2160 x 3840";
            this.buttonSize12.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize11M
            // 
            this.buttonSize11M.BeginGroup = true;
            this.buttonSize11M.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize11M.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize11M.Name = "buttonSize11M";
            this.buttonSize11M.Text = "2880 x 2160";
            this.buttonSize11M.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize11
            // 
            this.buttonSize11.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize11.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize11.Name = "buttonSize11";
            this.buttonSize11.Text = "2160 x 2880";
            this.buttonSize11.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize10M
            // 
            this.buttonSize10M.BeginGroup = true;
            this.buttonSize10M.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize10M.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize10M.Name = "buttonSize10M";
            this.buttonSize10M.Text = "3200 x 1800";
            this.buttonSize10M.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize10
            // 
            this.buttonSize10.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize10.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize10.Name = "buttonSize10";
            this.buttonSize10.Text = "1800 x 3200";
            this.buttonSize10.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize9M
            // 
            this.buttonSize9M.BeginGroup = true;
            this.buttonSize9M.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize9M.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize9M.Name = "buttonSize9M";
            this.buttonSize9M.Text = "2560 x 1440";
            this.buttonSize9M.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize9
            // 
            this.buttonSize9.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize9.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize9.Name = "buttonSize9";
            this.buttonSize9.Text = "1440 x 2560";
            this.buttonSize9.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem4
            // 
            this.buttonItem4.BeginGroup = true;
            this.buttonItem4.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem4.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "1920 x 1080";
            this.buttonItem4.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize1
            // 
            this.buttonSize1.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize1.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize1.Name = "buttonSize1";
            this.buttonSize1.Text = "1080 x 1920";
            this.buttonSize1.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem12
            // 
            this.buttonItem12.BeginGroup = true;
            this.buttonItem12.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem12.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem12.Name = "buttonItem12";
            this.buttonItem12.Text = "1680 x 1050";
            this.buttonItem12.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize2
            // 
            this.buttonSize2.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize2.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize2.Name = "buttonSize2";
            this.buttonSize2.Text = "1050 x 1680";
            this.buttonSize2.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem8
            // 
            this.buttonItem8.BeginGroup = true;
            this.buttonItem8.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem8.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem8.Name = "buttonItem8";
            this.buttonItem8.Text = "1440 x 900";
            this.buttonItem8.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize3
            // 
            this.buttonSize3.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize3.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize3.Name = "buttonSize3";
            this.buttonSize3.Text = "900 x 1440";
            this.buttonSize3.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem2
            // 
            this.buttonItem2.BeginGroup = true;
            this.buttonItem2.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem2.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Text = "1366 x 768";
            this.buttonItem2.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize4
            // 
            this.buttonSize4.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize4.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize4.Name = "buttonSize4";
            this.buttonSize4.Text = "768 x 1366";
            this.buttonSize4.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem9
            // 
            this.buttonItem9.BeginGroup = true;
            this.buttonItem9.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem9.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem9.Name = "buttonItem9";
            this.buttonItem9.Text = "1280 x 1024";
            this.buttonItem9.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize5
            // 
            this.buttonSize5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize5.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize5.Name = "buttonSize5";
            this.buttonSize5.Text = "1024 x 1280";
            this.buttonSize5.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem5
            // 
            this.buttonItem5.BeginGroup = true;
            this.buttonItem5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem5.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.Text = "1280 x 800";
            this.buttonItem5.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize6
            // 
            this.buttonSize6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize6.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize6.Name = "buttonSize6";
            this.buttonSize6.Text = "800 x 1280";
            this.buttonSize6.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem10
            // 
            this.buttonItem10.BeginGroup = true;
            this.buttonItem10.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem10.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem10.Name = "buttonItem10";
            this.buttonItem10.Text = "1600 x 900";
            this.buttonItem10.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize7
            // 
            this.buttonSize7.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize7.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize7.Name = "buttonSize7";
            this.buttonSize7.Text = "900 x 1600";
            this.buttonSize7.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonItem11
            // 
            this.buttonItem11.BeginGroup = true;
            this.buttonItem11.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem11.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonItem11.Name = "buttonItem11";
            this.buttonItem11.Text = "1024 x 768";
            this.buttonItem11.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // buttonSize8
            // 
            this.buttonSize8.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonSize8.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Monitor;
            this.buttonSize8.Name = "buttonSize8";
            this.buttonSize8.Text = "768 x 1024";
            this.buttonSize8.Click += new System.EventHandler(this.btSetPredefinedSize_Click);
            // 
            // btRefresh
            // 
            this.btRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btRefresh.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btRefresh.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.View;
            this.btRefresh.ImagePaddingHorizontal = 20;
            this.btRefresh.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.SubItemsExpandWidth = 14;
            this.btRefresh.Text = "Refresh View";
            this.btRefresh.Tooltip = "Refresh the current view with the dimensions";
            this.btRefresh.Click += new System.EventHandler(this.btUpdateView_Click);
            // 
            // rbarCapture
            // 
            this.rbarCapture.AutoOverflowEnabled = false;
            this.rbarCapture.AutoSizeItems = false;
            this.rbarCapture.BackColor = System.Drawing.Color.White;
            this.rbarCapture.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarCapture.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarCapture.ContainerControlProcessDialogKey = true;
            this.rbarCapture.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbarCapture.DragDropSupport = true;
            this.rbarCapture.Enabled = false;
            this.rbarCapture.ForeColor = System.Drawing.Color.Black;
            this.rbarCapture.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Center;
            this.rbarCapture.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btInteractiveSession});
            this.rbarCapture.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbarCapture.Location = new System.Drawing.Point(346, 5);
            this.rbarCapture.Name = "rbarCapture";
            this.rbarCapture.Size = new System.Drawing.Size(85, 112);
            this.rbarCapture.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbarCapture.TabIndex = 6;
            this.rbarCapture.Text = "Capture Mode";
            this.rbarCapture.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarCapture.TitleStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.rbarCapture.TitleStyle.TextColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.rbarCapture.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btInteractiveSession
            // 
            this.btInteractiveSession.AutoCheckOnClick = true;
            this.btInteractiveSession.BeginGroup = true;
            this.btInteractiveSession.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btInteractiveSession.FixedSize = new System.Drawing.Size(60, 70);
            this.btInteractiveSession.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btInteractiveSession.HoverImage = global::DormeRia.PowerBI.Addins.Properties.Resources.User_Blue_Cog;
            this.btInteractiveSession.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.User_Cog;
            this.btInteractiveSession.ImagePaddingHorizontal = 25;
            this.btInteractiveSession.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btInteractiveSession.Name = "btInteractiveSession";
            this.btInteractiveSession.PressedImage = global::DormeRia.PowerBI.Addins.Properties.Resources.User_Blue_Cog;
            this.btInteractiveSession.Text = "Manual";
            this.btInteractiveSession.Tooltip = "The user will decide when to take the snapshot";
            this.btInteractiveSession.CheckedChanged += new System.EventHandler(this.btInteractiveSession_CheckedChanged);
            // 
            // rbarAddShapes
            // 
            this.rbarAddShapes.AutoOverflowEnabled = false;
            this.rbarAddShapes.AutoSizeItems = false;
            this.rbarAddShapes.BackColor = System.Drawing.Color.White;
            this.rbarAddShapes.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarAddShapes.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarAddShapes.ContainerControlProcessDialogKey = true;
            this.rbarAddShapes.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbarAddShapes.DragDropSupport = true;
            this.rbarAddShapes.Enabled = false;
            this.rbarAddShapes.ForeColor = System.Drawing.Color.Black;
            this.rbarAddShapes.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btAddItems,
            this.insertOptionsContainer,
            this.itemContainer1});
            this.rbarAddShapes.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbarAddShapes.Location = new System.Drawing.Point(2, 5);
            this.rbarAddShapes.Margin = new System.Windows.Forms.Padding(2);
            this.rbarAddShapes.Name = "rbarAddShapes";
            this.rbarAddShapes.Size = new System.Drawing.Size(344, 112);
            this.rbarAddShapes.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbarAddShapes.TabIndex = 0;
            this.rbarAddShapes.Text = "Insert ";
            this.rbarAddShapes.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbarAddShapes.TitleStyle.MaximumWidth = 399;
            this.rbarAddShapes.TitleStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.rbarAddShapes.TitleStyle.TextColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.rbarAddShapes.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // btAddItems
            // 
            this.btAddItems.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btAddItems.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.btAddItems.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Tile_Add;
            this.btAddItems.ImagePaddingHorizontal = 20;
            this.btAddItems.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btAddItems.Name = "btAddItems";
            this.btAddItems.Text = "Add Selected";
            this.btAddItems.Tooltip = "Add the selected visuals";
            this.btAddItems.Click += new System.EventHandler(this.btInsertVisuals_Click);
            // 
            // insertOptionsContainer
            // 
            this.insertOptionsContainer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.insertOptionsContainer.BeginGroup = true;
            this.insertOptionsContainer.ItemSpacing = 0;
            this.insertOptionsContainer.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.insertOptionsContainer.Name = "insertOptionsContainer";
            this.insertOptionsContainer.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkBoxOnePerSlide,
            this.chkStartWithNewSlide,
            this.chkCloseAfterInsert});
            this.insertOptionsContainer.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer1
            // 
            this.itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer1.BackgroundStyle.PaddingRight = 3;
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.chkIncludeLinkToPowerBI,
            this.chkUnckeckAllAfterInsert});
            this.itemContainer1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "1 second";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "1 second";
            // 
            // commandHideTooltips
            // 
            this.commandHideTooltips.Checked = true;
            this.commandHideTooltips.Name = "commandHideTooltips";
            this.commandHideTooltips.Text = "Always show this info";
            this.commandHideTooltips.Executed += new System.EventHandler(this.commandHideTooltips_Executed);
            // 
            // formStatusBar
            // 
            this.formStatusBar.AccessibleDescription = "DotNetBar Bar (formStatusBar)";
            this.formStatusBar.AccessibleName = "DotNetBar Bar";
            this.formStatusBar.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.formStatusBar.AntiAlias = true;
            this.formStatusBar.BackColor = System.Drawing.Color.White;
            this.formStatusBar.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.formStatusBar.CanAutoHide = false;
            this.formStatusBar.CanDockLeft = false;
            this.formStatusBar.CanDockRight = false;
            this.formStatusBar.CanDockTab = false;
            this.formStatusBar.CanDockTop = false;
            this.formStatusBar.CanMaximizeFloating = false;
            this.formStatusBar.CanMove = false;
            this.formStatusBar.CanReorderTabs = false;
            this.formStatusBar.CanUndock = false;
            this.formStatusBar.CaptionHeight = 25;
            this.formStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.formStatusBar.DoubleClickBehavior = DevComponents.DotNetBar.eDoubleClickBarBehavior.None;
            this.formStatusBar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.formStatusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.formStatusBar.IsMaximized = false;
            this.formStatusBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.pbarStatus,
            this.btStopLoading,
            this.lblStatus});
            this.formStatusBar.ItemSpacing = 5;
            this.formStatusBar.Location = new System.Drawing.Point(0, 723);
            this.formStatusBar.MinimumSize = new System.Drawing.Size(0, 25);
            this.formStatusBar.Name = "formStatusBar";
            this.formStatusBar.ProcessMnemonics = false;
            this.formStatusBar.RoundCorners = false;
            this.formStatusBar.Size = new System.Drawing.Size(1370, 26);
            this.formStatusBar.Stretch = true;
            this.formStatusBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.formStatusBar.TabIndex = 53;
            this.formStatusBar.TabStop = false;
            this.formStatusBar.Text = "bar1";
            // 
            // pbarStatus
            // 
            this.pbarStatus.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pbarStatus.ChunkGradientAngle = 0F;
            this.pbarStatus.MarqueeAnimationSpeed = 50;
            this.pbarStatus.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.pbarStatus.Name = "pbarStatus";
            this.pbarStatus.RecentlyUsed = false;
            // 
            // btStopLoading
            // 
            this.btStopLoading.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btStopLoading.ForeColor = System.Drawing.Color.Black;
            this.btStopLoading.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.mm_Stop2;
            this.btStopLoading.Name = "btStopLoading";
            this.btStopLoading.Text = "Stop Loading";
            this.btStopLoading.Click += new System.EventHandler(this.btStopLoading_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Stretch = true;
            this.lblStatus.Text = "...";
            // 
            // buttonItem6
            // 
            this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem6.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.RefreshAll16;
            this.buttonItem6.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Text = "Reload All";
            this.buttonItem6.Tooltip = "Reload all items from www.powerbi.com";
            // 
            // PbiAddSmartShapes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(1370, 749);
            this.Controls.Add(this.bodyPanel);
            this.Controls.Add(this.mainToolbarPanel);
            this.Controls.Add(this.formStatusBar);
            this.DoubleBuffered = true;
            this.EscapeClose = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 346);
            this.Name = "PbiAddSmartShapes";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Add PowerBI Tiles Pro Desktop";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PbiAddSmartShapes_FormClosed);
            this.Load += new System.EventHandler(this.PBIGroupDashboardTilesSelectionForm_Load);
            this.Shown += new System.EventHandler(this.PbiGroupDashboardTilesSelectionForm_Shown);
            this.ResizeEnd += new System.EventHandler(this.PbiGroupDashboardTilesSelectionForm_ResizeEnd);
            this.contextMenuPbi.ResumeLayout(false);
            this.bodyPanel.ResumeLayout(false);
            this.previewPanel.ResumeLayout(false);
            this.browserPanel.ResumeLayout(false);
            this.expandablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbiTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barCatalog)).EndInit();
            this.mainToolbarPanel.ResumeLayout(false);
            this.rbarFrameDimensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemWidthAbsolute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemHeightAbsolute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formStatusBar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
