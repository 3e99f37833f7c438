namespace DormeRia.PowerBI.Addins
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.panel3 = new DevComponents.DotNetBar.PanelEx();
            this.btOk = new DevComponents.DotNetBar.ButtonX();
            this.btCancel = new DevComponents.DotNetBar.ButtonX();
            this.mainTab = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
            this.chkAddShapeBorder = new System.Windows.Forms.CheckBox();
            this.groupBorderSettings = new System.Windows.Forms.GroupBox();
            this.labelColorBorderSettings = new DevComponents.DotNetBar.LabelX();
            this.colorShapeBorder = new DevComponents.DotNetBar.ColorPickerButton();
            this.tabBorder = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.chkAddMarginToShape = new System.Windows.Forms.CheckBox();
            this.groupMarginSettings = new System.Windows.Forms.GroupBox();
            this.inputLeftBorder = new DevComponents.Editors.DoubleInput();
            this.inputTopBorder = new DevComponents.Editors.DoubleInput();
            this.inputBottomBorder = new DevComponents.Editors.DoubleInput();
            this.inputRightBorder = new DevComponents.Editors.DoubleInput();
            this.labelX16 = new DevComponents.DotNetBar.LabelX();
            this.colorPickerMargin = new DevComponents.DotNetBar.ColorPickerButton();
            this.labelX12 = new DevComponents.DotNetBar.LabelX();
            this.labelX13 = new DevComponents.DotNetBar.LabelX();
            this.labelX14 = new DevComponents.DotNetBar.LabelX();
            this.labelX15 = new DevComponents.DotNetBar.LabelX();
            this.tabMargin = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.chkAddTimestamp = new System.Windows.Forms.CheckBox();
            this.grpBoxTimestampLocation = new System.Windows.Forms.GroupBox();
            this.cbTimestampLocation = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.grpBoxTimestampFormat = new System.Windows.Forms.GroupBox();
            this.lblTimestampPreview = new DevComponents.DotNetBar.LabelX();
            this.cbCultureDatePattern = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.cbTimestampCultureLocale = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tabTimestamp = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbDefaultResolution = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.r1920x1080 = new DevComponents.Editors.ComboItem();
            this.r1680x1050 = new DevComponents.Editors.ComboItem();
            this.r1600x900 = new DevComponents.Editors.ComboItem();
            this.r1440x900 = new DevComponents.Editors.ComboItem();
            this.r1366x768 = new DevComponents.Editors.ComboItem();
            this.r1280x1024 = new DevComponents.Editors.ComboItem();
            this.r1280x800 = new DevComponents.Editors.ComboItem();
            this.r1280x720 = new DevComponents.Editors.ComboItem();
            this.r1024x768 = new DevComponents.Editors.ComboItem();
            this.r768x1024 = new DevComponents.Editors.ComboItem();
            this.labelX11 = new DevComponents.DotNetBar.LabelX();
            this.labelX7 = new DevComponents.DotNetBar.LabelX();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.chkShowInfoWindow = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.cbCultureLocale = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX10 = new DevComponents.DotNetBar.LabelX();
            this.labelX9 = new DevComponents.DotNetBar.LabelX();
            this.cbMaxTimeout = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX8 = new DevComponents.DotNetBar.LabelX();
            this.cbRenderWaitDelay = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.tabGeneral = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel6 = new DevComponents.DotNetBar.TabControlPanel();
            this.grpBoxAutoCrop = new System.Windows.Forms.GroupBox();
            this.chkDashboardTile = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkDashboard = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkReportVisual = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkReportServer = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkReport = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.tabAutoCrop = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBoxX1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tabConnection = new DevComponents.DotNetBar.TabItem(this.components);
            this.chkDevMode = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTab)).BeginInit();
            this.mainTab.SuspendLayout();
            this.tabControlPanel5.SuspendLayout();
            this.groupBorderSettings.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.groupMarginSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inputLeftBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inputTopBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inputBottomBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inputRightBorder)).BeginInit();
            this.tabControlPanel1.SuspendLayout();
            this.grpBoxTimestampLocation.SuspendLayout();
            this.grpBoxTimestampFormat.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControlPanel6.SuspendLayout();
            this.grpBoxAutoCrop.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btOk);
            this.panel3.Controls.Add(this.btCancel);
            this.panel3.DisabledBackColor = System.Drawing.Color.Empty;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 307);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(487, 47);
            this.panel3.TabIndex = 17;
            // 
            // btOk
            // 
            this.btOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(305, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btOk.TabIndex = 1;
            this.btOk.Text = "OK";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(400, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "Cancel";
            // 
            // mainTab
            // 
            this.mainTab.BackColor = System.Drawing.Color.White;
            this.mainTab.CanReorderTabs = true;
            this.mainTab.Controls.Add(this.tabControlPanel3);
            this.mainTab.Controls.Add(this.tabControlPanel5);
            this.mainTab.Controls.Add(this.tabControlPanel4);
            this.mainTab.Controls.Add(this.tabControlPanel1);
            this.mainTab.Controls.Add(this.tabControlPanel6);
            this.mainTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainTab.FixedTabSize = new System.Drawing.Size(88, 0);
            this.mainTab.ForeColor = System.Drawing.Color.Black;
            this.mainTab.Location = new System.Drawing.Point(0, 0);
            this.mainTab.Name = "mainTab";
            this.mainTab.SelectedTabFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.mainTab.SelectedTabIndex = 2;
            this.mainTab.Size = new System.Drawing.Size(487, 301);
            this.mainTab.Style = DevComponents.DotNetBar.eTabStripStyle.StyleManagerControlled;
            this.mainTab.TabIndex = 16;
            this.mainTab.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.mainTab.Tabs.Add(this.tabGeneral);
            this.mainTab.Tabs.Add(this.tabTimestamp);
            this.mainTab.Tabs.Add(this.tabMargin);
            this.mainTab.Tabs.Add(this.tabBorder);
            this.mainTab.Tabs.Add(this.tabAutoCrop);
            this.mainTab.Text = "Characters";
            // 
            // tabControlPanel5
            // 
            this.tabControlPanel5.Controls.Add(this.chkAddShapeBorder);
            this.tabControlPanel5.Controls.Add(this.groupBorderSettings);
            this.tabControlPanel5.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel5.Location = new System.Drawing.Point(0, 27);
            this.tabControlPanel5.Name = "tabControlPanel5";
            this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel5.Size = new System.Drawing.Size(487, 274);
            this.tabControlPanel5.Style.BackColor1.Color = System.Drawing.Color.White;
            this.tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel5.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tabControlPanel5.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel5.Style.GradientAngle = 90;
            this.tabControlPanel5.TabIndex = 26;
            this.tabControlPanel5.TabItem = this.tabBorder;
            // 
            // chkAddShapeBorder
            // 
            this.chkAddShapeBorder.AutoSize = true;
            this.chkAddShapeBorder.BackColor = System.Drawing.Color.Transparent;
            this.chkAddShapeBorder.ForeColor = System.Drawing.Color.Black;
            this.chkAddShapeBorder.Location = new System.Drawing.Point(12, 12);
            this.chkAddShapeBorder.Name = "chkAddShapeBorder";
            this.chkAddShapeBorder.Size = new System.Drawing.Size(162, 17);
            this.chkAddShapeBorder.TabIndex = 6;
            this.chkAddShapeBorder.Text = "Add Border Line to Shapes";
            this.chkAddShapeBorder.UseVisualStyleBackColor = false;
            this.chkAddShapeBorder.CheckedChanged += new System.EventHandler(this.chkAddShapeBorder_CheckedChanged);
            // 
            // groupBorderSettings
            // 
            this.groupBorderSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBorderSettings.BackColor = System.Drawing.Color.White;
            this.groupBorderSettings.Controls.Add(this.labelColorBorderSettings);
            this.groupBorderSettings.Controls.Add(this.colorShapeBorder);
            this.groupBorderSettings.ForeColor = System.Drawing.Color.Black;
            this.groupBorderSettings.Location = new System.Drawing.Point(12, 35);
            this.groupBorderSettings.Name = "groupBorderSettings";
            this.groupBorderSettings.Size = new System.Drawing.Size(463, 70);
            this.groupBorderSettings.TabIndex = 3;
            this.groupBorderSettings.TabStop = false;
            this.groupBorderSettings.Text = "Border Settings";
            // 
            // labelColorBorderSettings
            // 
            this.labelColorBorderSettings.BackColor = System.Drawing.Color.White;
            this.labelColorBorderSettings.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelColorBorderSettings.ForeColor = System.Drawing.Color.Black;
            this.labelColorBorderSettings.Location = new System.Drawing.Point(19, 30);
            this.labelColorBorderSettings.Name = "labelColorBorderSettings";
            this.labelColorBorderSettings.Size = new System.Drawing.Size(61, 23);
            this.labelColorBorderSettings.TabIndex = 21;
            this.labelColorBorderSettings.Text = "Line Color:";
            // 
            // colorShapeBorder
            // 
            this.colorShapeBorder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.colorShapeBorder.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.colorShapeBorder.Image = ((System.Drawing.Image)(resources.GetObject("colorShapeBorder.Image")));
            this.colorShapeBorder.Location = new System.Drawing.Point(80, 33);
            this.colorShapeBorder.Name = "colorShapeBorder";
            this.colorShapeBorder.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            this.colorShapeBorder.Size = new System.Drawing.Size(37, 20);
            this.colorShapeBorder.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.colorShapeBorder.TabIndex = 18;
            // 
            // tabBorder
            // 
            this.tabBorder.AttachedControl = this.tabControlPanel5;
            this.tabBorder.Name = "tabBorder";
            this.tabBorder.Text = "Border";
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.Controls.Add(this.chkAddMarginToShape);
            this.tabControlPanel4.Controls.Add(this.groupMarginSettings);
            this.tabControlPanel4.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 27);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(487, 274);
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.Color.White;
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = 90;
            this.tabControlPanel4.TabIndex = 13;
            this.tabControlPanel4.TabItem = this.tabMargin;
            // 
            // chkAddMarginToShape
            // 
            this.chkAddMarginToShape.AutoSize = true;
            this.chkAddMarginToShape.BackColor = System.Drawing.Color.Transparent;
            this.chkAddMarginToShape.ForeColor = System.Drawing.Color.Black;
            this.chkAddMarginToShape.Location = new System.Drawing.Point(12, 12);
            this.chkAddMarginToShape.Name = "chkAddMarginToShape";
            this.chkAddMarginToShape.Size = new System.Drawing.Size(141, 17);
            this.chkAddMarginToShape.TabIndex = 5;
            this.chkAddMarginToShape.Text = "Add Margin to Shapes";
            this.chkAddMarginToShape.UseVisualStyleBackColor = false;
            this.chkAddMarginToShape.CheckedChanged += new System.EventHandler(this.ChkAddMarginToShape_CheckedChanged);
            // 
            // groupMarginSettings
            // 
            this.groupMarginSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupMarginSettings.BackColor = System.Drawing.Color.White;
            this.groupMarginSettings.Controls.Add(this.inputLeftBorder);
            this.groupMarginSettings.Controls.Add(this.inputTopBorder);
            this.groupMarginSettings.Controls.Add(this.inputBottomBorder);
            this.groupMarginSettings.Controls.Add(this.inputRightBorder);
            this.groupMarginSettings.Controls.Add(this.labelX16);
            this.groupMarginSettings.Controls.Add(this.colorPickerMargin);
            this.groupMarginSettings.Controls.Add(this.labelX12);
            this.groupMarginSettings.Controls.Add(this.labelX13);
            this.groupMarginSettings.Controls.Add(this.labelX14);
            this.groupMarginSettings.Controls.Add(this.labelX15);
            this.groupMarginSettings.ForeColor = System.Drawing.Color.Black;
            this.groupMarginSettings.Location = new System.Drawing.Point(12, 35);
            this.groupMarginSettings.Name = "groupMarginSettings";
            this.groupMarginSettings.Size = new System.Drawing.Size(463, 121);
            this.groupMarginSettings.TabIndex = 4;
            this.groupMarginSettings.TabStop = false;
            this.groupMarginSettings.Text = "Margin Settings";
            // 
            // inputLeftBorder
            // 
            this.inputLeftBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.inputLeftBorder.BackColor = System.Drawing.Color.White;
            this.inputLeftBorder.BackgroundStyle.Class = "DateTimeInputBackground";
            this.inputLeftBorder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.inputLeftBorder.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.inputLeftBorder.DisplayFormat = "########px";
            this.inputLeftBorder.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputLeftBorder.ForeColor = System.Drawing.Color.Black;
            this.inputLeftBorder.Increment = 1D;
            this.inputLeftBorder.Location = new System.Drawing.Point(97, 32);
            this.inputLeftBorder.MaximumSize = new System.Drawing.Size(78, 20);
            this.inputLeftBorder.MaxValue = 10000D;
            this.inputLeftBorder.MinValue = 0D;
            this.inputLeftBorder.Name = "inputLeftBorder";
            this.inputLeftBorder.ShowUpDown = true;
            this.inputLeftBorder.Size = new System.Drawing.Size(77, 20);
            this.inputLeftBorder.TabIndex = 55;
            // 
            // inputTopBorder
            // 
            this.inputTopBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.inputTopBorder.BackColor = System.Drawing.Color.White;
            this.inputTopBorder.BackgroundStyle.Class = "DateTimeInputBackground";
            this.inputTopBorder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.inputTopBorder.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.inputTopBorder.DisplayFormat = "########px";
            this.inputTopBorder.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputTopBorder.ForeColor = System.Drawing.Color.Black;
            this.inputTopBorder.Increment = 1D;
            this.inputTopBorder.Location = new System.Drawing.Point(97, 60);
            this.inputTopBorder.MaximumSize = new System.Drawing.Size(78, 20);
            this.inputTopBorder.MaxValue = 10000D;
            this.inputTopBorder.MinValue = 0D;
            this.inputTopBorder.Name = "inputTopBorder";
            this.inputTopBorder.ShowUpDown = true;
            this.inputTopBorder.Size = new System.Drawing.Size(77, 20);
            this.inputTopBorder.TabIndex = 54;
            // 
            // inputBottomBorder
            // 
            this.inputBottomBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.inputBottomBorder.BackColor = System.Drawing.Color.White;
            this.inputBottomBorder.BackgroundStyle.Class = "DateTimeInputBackground";
            this.inputBottomBorder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.inputBottomBorder.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.inputBottomBorder.DisplayFormat = "########px";
            this.inputBottomBorder.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputBottomBorder.ForeColor = System.Drawing.Color.Black;
            this.inputBottomBorder.Increment = 1D;
            this.inputBottomBorder.Location = new System.Drawing.Point(326, 59);
            this.inputBottomBorder.MaximumSize = new System.Drawing.Size(78, 20);
            this.inputBottomBorder.MaxValue = 10000D;
            this.inputBottomBorder.MinValue = 0D;
            this.inputBottomBorder.Name = "inputBottomBorder";
            this.inputBottomBorder.ShowUpDown = true;
            this.inputBottomBorder.Size = new System.Drawing.Size(77, 20);
            this.inputBottomBorder.TabIndex = 53;
            // 
            // inputRightBorder
            // 
            this.inputRightBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.inputRightBorder.BackColor = System.Drawing.Color.White;
            this.inputRightBorder.BackgroundStyle.Class = "DateTimeInputBackground";
            this.inputRightBorder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.inputRightBorder.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.inputRightBorder.DisplayFormat = "########px";
            this.inputRightBorder.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputRightBorder.ForeColor = System.Drawing.Color.Black;
            this.inputRightBorder.Increment = 1D;
            this.inputRightBorder.Location = new System.Drawing.Point(326, 31);
            this.inputRightBorder.MaximumSize = new System.Drawing.Size(78, 20);
            this.inputRightBorder.MaxValue = 10000D;
            this.inputRightBorder.MinValue = 0D;
            this.inputRightBorder.Name = "inputRightBorder";
            this.inputRightBorder.ShowUpDown = true;
            this.inputRightBorder.Size = new System.Drawing.Size(77, 20);
            this.inputRightBorder.TabIndex = 52;
            // 
            // labelX16
            // 
            this.labelX16.BackColor = System.Drawing.Color.White;
            this.labelX16.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX16.ForeColor = System.Drawing.Color.Black;
            this.labelX16.Location = new System.Drawing.Point(18, 84);
            this.labelX16.Name = "labelX16";
            this.labelX16.Size = new System.Drawing.Size(73, 23);
            this.labelX16.TabIndex = 32;
            this.labelX16.Text = "Color:";
            // 
            // colorPickerMargin
            // 
            this.colorPickerMargin.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.colorPickerMargin.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.colorPickerMargin.Image = ((System.Drawing.Image)(resources.GetObject("colorPickerMargin.Image")));
            this.colorPickerMargin.Location = new System.Drawing.Point(97, 88);
            this.colorPickerMargin.Name = "colorPickerMargin";
            this.colorPickerMargin.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
            this.colorPickerMargin.Size = new System.Drawing.Size(37, 20);
            this.colorPickerMargin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.colorPickerMargin.TabIndex = 31;
            // 
            // labelX12
            // 
            this.labelX12.BackColor = System.Drawing.Color.White;
            this.labelX12.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX12.ForeColor = System.Drawing.Color.Black;
            this.labelX12.Location = new System.Drawing.Point(18, 30);
            this.labelX12.Name = "labelX12";
            this.labelX12.Size = new System.Drawing.Size(73, 23);
            this.labelX12.TabIndex = 28;
            this.labelX12.Text = "Left Border :";
            // 
            // labelX13
            // 
            this.labelX13.BackColor = System.Drawing.Color.White;
            this.labelX13.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX13.ForeColor = System.Drawing.Color.Black;
            this.labelX13.Location = new System.Drawing.Point(226, 31);
            this.labelX13.Name = "labelX13";
            this.labelX13.Size = new System.Drawing.Size(73, 23);
            this.labelX13.TabIndex = 27;
            this.labelX13.Text = "Right Border :";
            // 
            // labelX14
            // 
            this.labelX14.BackColor = System.Drawing.Color.White;
            this.labelX14.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX14.ForeColor = System.Drawing.Color.Black;
            this.labelX14.Location = new System.Drawing.Point(18, 57);
            this.labelX14.Name = "labelX14";
            this.labelX14.Size = new System.Drawing.Size(73, 23);
            this.labelX14.TabIndex = 20;
            this.labelX14.Text = "Top Border :";
            // 
            // labelX15
            // 
            this.labelX15.BackColor = System.Drawing.Color.White;
            this.labelX15.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX15.ForeColor = System.Drawing.Color.Black;
            this.labelX15.Location = new System.Drawing.Point(226, 55);
            this.labelX15.Name = "labelX15";
            this.labelX15.Size = new System.Drawing.Size(94, 23);
            this.labelX15.TabIndex = 18;
            this.labelX15.Text = "Bottom Border :";
            this.labelX15.Click += new System.EventHandler(this.LabelX15_Click);
            // 
            // tabMargin
            // 
            this.tabMargin.AttachedControl = this.tabControlPanel4;
            this.tabMargin.Name = "tabMargin";
            this.tabMargin.Text = "Margin";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.chkAddTimestamp);
            this.tabControlPanel1.Controls.Add(this.grpBoxTimestampLocation);
            this.tabControlPanel1.Controls.Add(this.grpBoxTimestampFormat);
            this.tabControlPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 27);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(487, 274);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.White;
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.tabTimestamp;
            // 
            // chkAddTimestamp
            // 
            this.chkAddTimestamp.AutoSize = true;
            this.chkAddTimestamp.BackColor = System.Drawing.Color.Transparent;
            this.chkAddTimestamp.ForeColor = System.Drawing.Color.Black;
            this.chkAddTimestamp.Location = new System.Drawing.Point(12, 12);
            this.chkAddTimestamp.Name = "chkAddTimestamp";
            this.chkAddTimestamp.Size = new System.Drawing.Size(160, 17);
            this.chkAddTimestamp.TabIndex = 2;
            this.chkAddTimestamp.Text = "Add TimeStamp to Shapes";
            this.chkAddTimestamp.UseVisualStyleBackColor = false;
            this.chkAddTimestamp.CheckedChanged += new System.EventHandler(this.chkAddTimestamp_CheckedChanged);
            // 
            // grpBoxTimestampLocation
            // 
            this.grpBoxTimestampLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxTimestampLocation.BackColor = System.Drawing.Color.White;
            this.grpBoxTimestampLocation.Controls.Add(this.cbTimestampLocation);
            this.grpBoxTimestampLocation.Controls.Add(this.labelX3);
            this.grpBoxTimestampLocation.ForeColor = System.Drawing.Color.Black;
            this.grpBoxTimestampLocation.Location = new System.Drawing.Point(12, 157);
            this.grpBoxTimestampLocation.Name = "grpBoxTimestampLocation";
            this.grpBoxTimestampLocation.Size = new System.Drawing.Size(463, 60);
            this.grpBoxTimestampLocation.TabIndex = 1;
            this.grpBoxTimestampLocation.TabStop = false;
            this.grpBoxTimestampLocation.Text = "Location";
            // 
            // cbTimestampLocation
            // 
            this.cbTimestampLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTimestampLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbTimestampLocation.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbTimestampLocation.DisplayMember = "Text";
            this.cbTimestampLocation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTimestampLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimestampLocation.ForeColor = System.Drawing.Color.Black;
            this.cbTimestampLocation.FormattingEnabled = true;
            this.cbTimestampLocation.ItemHeight = 17;
            this.cbTimestampLocation.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2,
            this.comboItem3,
            this.comboItem4});
            this.cbTimestampLocation.Location = new System.Drawing.Point(118, 23);
            this.cbTimestampLocation.Name = "cbTimestampLocation";
            this.cbTimestampLocation.Size = new System.Drawing.Size(217, 23);
            this.cbTimestampLocation.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbTimestampLocation.TabIndex = 4;
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "Top Left";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "Top Right";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "Bottom Left";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "Bottom Right";
            // 
            // labelX3
            // 
            this.labelX3.BackColor = System.Drawing.Color.White;
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.ForeColor = System.Drawing.Color.Black;
            this.labelX3.Location = new System.Drawing.Point(13, 22);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(99, 23);
            this.labelX3.TabIndex = 3;
            this.labelX3.Text = "Position in Image :";
            // 
            // grpBoxTimestampFormat
            // 
            this.grpBoxTimestampFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxTimestampFormat.BackColor = System.Drawing.Color.White;
            this.grpBoxTimestampFormat.Controls.Add(this.lblTimestampPreview);
            this.grpBoxTimestampFormat.Controls.Add(this.cbCultureDatePattern);
            this.grpBoxTimestampFormat.Controls.Add(this.labelX2);
            this.grpBoxTimestampFormat.Controls.Add(this.labelX1);
            this.grpBoxTimestampFormat.Controls.Add(this.cbTimestampCultureLocale);
            this.grpBoxTimestampFormat.ForeColor = System.Drawing.Color.Black;
            this.grpBoxTimestampFormat.Location = new System.Drawing.Point(12, 35);
            this.grpBoxTimestampFormat.Name = "grpBoxTimestampFormat";
            this.grpBoxTimestampFormat.Size = new System.Drawing.Size(463, 116);
            this.grpBoxTimestampFormat.TabIndex = 0;
            this.grpBoxTimestampFormat.TabStop = false;
            this.grpBoxTimestampFormat.Text = "Format";
            // 
            // lblTimestampPreview
            // 
            this.lblTimestampPreview.BackColor = System.Drawing.Color.White;
            this.lblTimestampPreview.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTimestampPreview.ForeColor = System.Drawing.Color.Black;
            this.lblTimestampPreview.Location = new System.Drawing.Point(13, 79);
            this.lblTimestampPreview.Name = "lblTimestampPreview";
            this.lblTimestampPreview.Size = new System.Drawing.Size(379, 31);
            this.lblTimestampPreview.TabIndex = 4;
            this.lblTimestampPreview.Text = "Timestamp preview: ";
            // 
            // cbCultureDatePattern
            // 
            this.cbCultureDatePattern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCultureDatePattern.DisplayMember = "Text";
            this.cbCultureDatePattern.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbCultureDatePattern.ForeColor = System.Drawing.Color.Black;
            this.cbCultureDatePattern.FormattingEnabled = true;
            this.cbCultureDatePattern.ItemHeight = 17;
            this.cbCultureDatePattern.Location = new System.Drawing.Point(65, 51);
            this.cbCultureDatePattern.Name = "cbCultureDatePattern";
            this.cbCultureDatePattern.Size = new System.Drawing.Size(388, 23);
            this.cbCultureDatePattern.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbCultureDatePattern.TabIndex = 3;
            this.cbCultureDatePattern.SelectedIndexChanged += new System.EventHandler(this.cbCultureDatePattern_SelectedIndexChanged);
            this.cbCultureDatePattern.TextUpdate += new System.EventHandler(this.cbCultureDatePattern_TextUpdate);
            this.cbCultureDatePattern.Leave += new System.EventHandler(this.cbCultureDatePattern_Leave);
            // 
            // labelX2
            // 
            this.labelX2.BackColor = System.Drawing.Color.White;
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.ForeColor = System.Drawing.Color.Black;
            this.labelX2.Location = new System.Drawing.Point(13, 50);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(54, 23);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "Pattern :";
            // 
            // labelX1
            // 
            this.labelX1.BackColor = System.Drawing.Color.White;
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.ForeColor = System.Drawing.Color.Black;
            this.labelX1.Location = new System.Drawing.Point(13, 21);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(46, 23);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "Locale :";
            // 
            // cbTimestampCultureLocale
            // 
            this.cbTimestampCultureLocale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTimestampCultureLocale.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbTimestampCultureLocale.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbTimestampCultureLocale.DisplayMember = "Text";
            this.cbTimestampCultureLocale.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTimestampCultureLocale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimestampCultureLocale.ForeColor = System.Drawing.Color.Black;
            this.cbTimestampCultureLocale.FormattingEnabled = true;
            this.cbTimestampCultureLocale.ItemHeight = 17;
            this.cbTimestampCultureLocale.Location = new System.Drawing.Point(65, 21);
            this.cbTimestampCultureLocale.Name = "cbTimestampCultureLocale";
            this.cbTimestampCultureLocale.Size = new System.Drawing.Size(388, 23);
            this.cbTimestampCultureLocale.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbTimestampCultureLocale.TabIndex = 0;
            this.cbTimestampCultureLocale.SelectedIndexChanged += new System.EventHandler(this.cbTimestampCultureLocale_SelectedIndexChanged);
            // 
            // tabTimestamp
            // 
            this.tabTimestamp.AttachedControl = this.tabControlPanel1;
            this.tabTimestamp.Name = "tabTimestamp";
            this.tabTimestamp.Text = "Timestamp";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.groupBox3);
            this.tabControlPanel3.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 27);
            this.tabControlPanel3.Margin = new System.Windows.Forms.Padding(3, 3, 7, 3);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(487, 274);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.White;
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.tabGeneral;
            this.tabControlPanel3.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.BackColor = System.Drawing.Color.White;
            this.groupBox3.Controls.Add(this.chkDevMode);
            this.groupBox3.Controls.Add(this.cbDefaultResolution);
            this.groupBox3.Controls.Add(this.labelX11);
            this.groupBox3.Controls.Add(this.labelX7);
            this.groupBox3.Controls.Add(this.labelX6);
            this.groupBox3.Controls.Add(this.chkShowInfoWindow);
            this.groupBox3.Controls.Add(this.labelX5);
            this.groupBox3.Controls.Add(this.cbCultureLocale);
            this.groupBox3.Controls.Add(this.labelX10);
            this.groupBox3.Controls.Add(this.labelX9);
            this.groupBox3.Controls.Add(this.cbMaxTimeout);
            this.groupBox3.Controls.Add(this.labelX8);
            this.groupBox3.Controls.Add(this.cbRenderWaitDelay);
            this.groupBox3.Controls.Add(this.labelX4);
            this.groupBox3.ForeColor = System.Drawing.Color.Black;
            this.groupBox3.Location = new System.Drawing.Point(12, 16);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(463, 215);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Rendering Settings";
            // 
            // cbDefaultResolution
            // 
            this.cbDefaultResolution.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDefaultResolution.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbDefaultResolution.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbDefaultResolution.DisplayMember = "Value";
            this.cbDefaultResolution.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbDefaultResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultResolution.ForeColor = System.Drawing.Color.Black;
            this.cbDefaultResolution.FormattingEnabled = true;
            this.cbDefaultResolution.ItemHeight = 17;
            this.cbDefaultResolution.Items.AddRange(new object[] {
            this.r1920x1080,
            this.r1680x1050,
            this.r1600x900,
            this.r1440x900,
            this.r1366x768,
            this.r1280x1024,
            this.r1280x800,
            this.r1280x720,
            this.r1024x768,
            this.r768x1024});
            this.cbDefaultResolution.Location = new System.Drawing.Point(93, 139);
            this.cbDefaultResolution.Name = "cbDefaultResolution";
            this.cbDefaultResolution.Size = new System.Drawing.Size(103, 23);
            this.cbDefaultResolution.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbDefaultResolution.TabIndex = 27;
            this.cbDefaultResolution.SelectedIndexChanged += new System.EventHandler(this.CbDefaultResolution_SelectedIndexChanged);
            // 
            // r1920x1080
            // 
            this.r1920x1080.Text = "1920 x 1080";
            this.r1920x1080.Value = "1920x1080";
            // 
            // r1680x1050
            // 
            this.r1680x1050.Text = "1680 x 1050";
            this.r1680x1050.Value = "1680x1050";
            // 
            // r1600x900
            // 
            this.r1600x900.Text = "1600 x 900";
            this.r1600x900.Value = "1600x900";
            // 
            // r1440x900
            // 
            this.r1440x900.Text = "1440 x 900";
            this.r1440x900.Value = "1440x900";
            // 
            // r1366x768
            // 
            this.r1366x768.Text = "1366 x 768";
            this.r1366x768.Value = "1366x768";
            // 
            // r1280x1024
            // 
            this.r1280x1024.Text = "1280 x 1024";
            this.r1280x1024.Value = "1280x1024";
            // 
            // r1280x800
            // 
            this.r1280x800.Text = "1280 x 800";
            this.r1280x800.Value = "1280x800";
            // 
            // r1280x720
            // 
            this.r1280x720.Text = "1280 x 720";
            this.r1280x720.Value = "1280x720";
            // 
            // r1024x768
            // 
            this.r1024x768.Text = "1024 x 768";
            this.r1024x768.Value = "1024x768";
            // 
            // r768x1024
            // 
            this.r768x1024.Text = "768 x 1024";
            this.r768x1024.Value = "768x1024";
            // 
            // labelX11
            // 
            this.labelX11.BackColor = System.Drawing.Color.White;
            this.labelX11.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX11.ForeColor = System.Drawing.Color.Black;
            this.labelX11.Location = new System.Drawing.Point(201, 136);
            this.labelX11.Name = "labelX11";
            this.labelX11.Size = new System.Drawing.Size(211, 23);
            this.labelX11.TabIndex = 28;
            this.labelX11.Text = "Shape render resolution";
            this.labelX11.WordWrap = true;
            // 
            // labelX7
            // 
            this.labelX7.BackColor = System.Drawing.Color.White;
            this.labelX7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX7.ForeColor = System.Drawing.Color.Black;
            this.labelX7.Location = new System.Drawing.Point(13, 138);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(73, 23);
            this.labelX7.TabIndex = 26;
            this.labelX7.Text = "Render Size :";
            // 
            // labelX6
            // 
            this.labelX6.BackColor = System.Drawing.Color.White;
            this.labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX6.ForeColor = System.Drawing.Color.Black;
            this.labelX6.Location = new System.Drawing.Point(92, 103);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(354, 31);
            this.labelX6.TabIndex = 25;
            this.labelX6.Text = "Defines the language used for localization and the text formatting used for dates, currency etc.";
            this.labelX6.WordWrap = true;
            // 
            // chkShowInfoWindow
            // 
            this.chkShowInfoWindow.BackColor = System.Drawing.Color.White;
            this.chkShowInfoWindow.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkShowInfoWindow.Checked = true;
            this.chkShowInfoWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowInfoWindow.CheckValue = "Y";
            this.chkShowInfoWindow.ForeColor = System.Drawing.Color.Black;
            this.chkShowInfoWindow.Location = new System.Drawing.Point(13, 166);
            this.chkShowInfoWindow.Name = "chkShowInfoWindow";
            this.chkShowInfoWindow.Size = new System.Drawing.Size(325, 23);
            this.chkShowInfoWindow.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkShowInfoWindow.TabIndex = 23;
            this.chkShowInfoWindow.Text = "Show popup Info/Tooltips window on Add or Refresh forms";
            // 
            // labelX5
            // 
            this.labelX5.BackColor = System.Drawing.Color.White;
            this.labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX5.ForeColor = System.Drawing.Color.Black;
            this.labelX5.Location = new System.Drawing.Point(13, 80);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(46, 23);
            this.labelX5.TabIndex = 24;
            this.labelX5.Text = "Locale :";
            // 
            // cbCultureLocale
            // 
            this.cbCultureLocale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCultureLocale.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbCultureLocale.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbCultureLocale.DisplayMember = "Text";
            this.cbCultureLocale.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbCultureLocale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCultureLocale.ForeColor = System.Drawing.Color.Black;
            this.cbCultureLocale.FormattingEnabled = true;
            this.cbCultureLocale.ItemHeight = 17;
            this.cbCultureLocale.Location = new System.Drawing.Point(92, 80);
            this.cbCultureLocale.Name = "cbCultureLocale";
            this.cbCultureLocale.Size = new System.Drawing.Size(354, 23);
            this.cbCultureLocale.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbCultureLocale.TabIndex = 23;
            // 
            // labelX10
            // 
            this.labelX10.BackColor = System.Drawing.Color.White;
            this.labelX10.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX10.ForeColor = System.Drawing.Color.Black;
            this.labelX10.Location = new System.Drawing.Point(202, 22);
            this.labelX10.Name = "labelX10";
            this.labelX10.Size = new System.Drawing.Size(232, 23);
            this.labelX10.TabIndex = 17;
            this.labelX10.Text = "Maximum allowed duration to render an item.";
            this.labelX10.WordWrap = true;
            // 
            // labelX9
            // 
            this.labelX9.BackColor = System.Drawing.Color.White;
            this.labelX9.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX9.ForeColor = System.Drawing.Color.Black;
            this.labelX9.Location = new System.Drawing.Point(202, 51);
            this.labelX9.Name = "labelX9";
            this.labelX9.Size = new System.Drawing.Size(232, 23);
            this.labelX9.TabIndex = 16;
            this.labelX9.Text = "Default duration to wait after visual loaded.";
            this.labelX9.WordWrap = true;
            // 
            // cbMaxTimeout
            // 
            this.cbMaxTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMaxTimeout.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbMaxTimeout.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbMaxTimeout.DisplayMember = "Text";
            this.cbMaxTimeout.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbMaxTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaxTimeout.ForeColor = System.Drawing.Color.Black;
            this.cbMaxTimeout.FormattingEnabled = true;
            this.cbMaxTimeout.ItemHeight = 17;
            this.cbMaxTimeout.Location = new System.Drawing.Point(92, 22);
            this.cbMaxTimeout.Name = "cbMaxTimeout";
            this.cbMaxTimeout.Size = new System.Drawing.Size(104, 23);
            this.cbMaxTimeout.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbMaxTimeout.TabIndex = 15;
            // 
            // labelX8
            // 
            this.labelX8.BackColor = System.Drawing.Color.White;
            this.labelX8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX8.ForeColor = System.Drawing.Color.Black;
            this.labelX8.Location = new System.Drawing.Point(13, 22);
            this.labelX8.Name = "labelX8";
            this.labelX8.Size = new System.Drawing.Size(73, 23);
            this.labelX8.TabIndex = 11;
            this.labelX8.Text = "Timeout :";
            // 
            // cbRenderWaitDelay
            // 
            this.cbRenderWaitDelay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRenderWaitDelay.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbRenderWaitDelay.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbRenderWaitDelay.DisplayMember = "Text";
            this.cbRenderWaitDelay.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbRenderWaitDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRenderWaitDelay.ForeColor = System.Drawing.Color.Black;
            this.cbRenderWaitDelay.FormattingEnabled = true;
            this.cbRenderWaitDelay.ItemHeight = 17;
            this.cbRenderWaitDelay.Location = new System.Drawing.Point(92, 51);
            this.cbRenderWaitDelay.Name = "cbRenderWaitDelay";
            this.cbRenderWaitDelay.Size = new System.Drawing.Size(104, 23);
            this.cbRenderWaitDelay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbRenderWaitDelay.TabIndex = 4;
            // 
            // labelX4
            // 
            this.labelX4.BackColor = System.Drawing.Color.White;
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.ForeColor = System.Drawing.Color.Black;
            this.labelX4.Location = new System.Drawing.Point(13, 51);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(73, 23);
            this.labelX4.TabIndex = 3;
            this.labelX4.Text = "Delay Render :";
            // 
            // tabGeneral
            // 
            this.tabGeneral.AttachedControl = this.tabControlPanel3;
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Text = "General";
            // 
            // tabControlPanel6
            // 
            this.tabControlPanel6.Controls.Add(this.grpBoxAutoCrop);
            this.tabControlPanel6.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel6.Location = new System.Drawing.Point(0, 27);
            this.tabControlPanel6.Name = "tabControlPanel6";
            this.tabControlPanel6.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel6.Size = new System.Drawing.Size(487, 274);
            this.tabControlPanel6.Style.BackColor1.Color = System.Drawing.Color.White;
            this.tabControlPanel6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel6.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tabControlPanel6.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel6.Style.GradientAngle = 90;
            this.tabControlPanel6.TabIndex = 33;
            this.tabControlPanel6.TabItem = this.tabAutoCrop;
            // 
            // grpBoxAutoCrop
            // 
            this.grpBoxAutoCrop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxAutoCrop.BackColor = System.Drawing.Color.White;
            this.grpBoxAutoCrop.Controls.Add(this.chkDashboardTile);
            this.grpBoxAutoCrop.Controls.Add(this.chkDashboard);
            this.grpBoxAutoCrop.Controls.Add(this.chkReportVisual);
            this.grpBoxAutoCrop.Controls.Add(this.chkReportServer);
            this.grpBoxAutoCrop.Controls.Add(this.chkReport);
            this.grpBoxAutoCrop.ForeColor = System.Drawing.Color.Black;
            this.grpBoxAutoCrop.Location = new System.Drawing.Point(12, 16);
            this.grpBoxAutoCrop.Name = "grpBoxAutoCrop";
            this.grpBoxAutoCrop.Size = new System.Drawing.Size(463, 175);
            this.grpBoxAutoCrop.TabIndex = 1;
            this.grpBoxAutoCrop.TabStop = false;
            this.grpBoxAutoCrop.Text = "Auto Crop Settings";
            // 
            // chkDashboardTile
            // 
            this.chkDashboardTile.BackColor = System.Drawing.Color.White;
            this.chkDashboardTile.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkDashboardTile.Checked = true;
            this.chkDashboardTile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDashboardTile.CheckValue = "Y";
            this.chkDashboardTile.ForeColor = System.Drawing.Color.Black;
            this.chkDashboardTile.Location = new System.Drawing.Point(19, 106);
            this.chkDashboardTile.Name = "chkDashboardTile";
            this.chkDashboardTile.Size = new System.Drawing.Size(342, 23);
            this.chkDashboardTile.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkDashboardTile.TabIndex = 31;
            this.chkDashboardTile.Text = "Auto Crop Dashboard Tile";
            // 
            // chkDashboard
            // 
            this.chkDashboard.BackColor = System.Drawing.Color.White;
            this.chkDashboard.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkDashboard.Checked = true;
            this.chkDashboard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDashboard.CheckValue = "Y";
            this.chkDashboard.ForeColor = System.Drawing.Color.Black;
            this.chkDashboard.Location = new System.Drawing.Point(19, 78);
            this.chkDashboard.Name = "chkDashboard";
            this.chkDashboard.Size = new System.Drawing.Size(342, 23);
            this.chkDashboard.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkDashboard.TabIndex = 29;
            this.chkDashboard.Text = "Auto Crop Dashboard";
            // 
            // chkReportVisual
            // 
            this.chkReportVisual.BackColor = System.Drawing.Color.White;
            this.chkReportVisual.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkReportVisual.Checked = true;
            this.chkReportVisual.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReportVisual.CheckValue = "Y";
            this.chkReportVisual.ForeColor = System.Drawing.Color.Black;
            this.chkReportVisual.Location = new System.Drawing.Point(19, 50);
            this.chkReportVisual.Name = "chkReportVisual";
            this.chkReportVisual.Size = new System.Drawing.Size(342, 23);
            this.chkReportVisual.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkReportVisual.TabIndex = 27;
            this.chkReportVisual.Text = "Auto Crop Report Visual";
            // 
            // chkReportServer
            // 
            this.chkReportServer.BackColor = System.Drawing.Color.White;
            this.chkReportServer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkReportServer.Checked = true;
            this.chkReportServer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReportServer.CheckValue = "Y";
            this.chkReportServer.ForeColor = System.Drawing.Color.Black;
            this.chkReportServer.Location = new System.Drawing.Point(19, 135);
            this.chkReportServer.Name = "chkReportServer";
            this.chkReportServer.Size = new System.Drawing.Size(342, 23);
            this.chkReportServer.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkReportServer.TabIndex = 25;
            this.chkReportServer.Text = "Auto Crop Report Server";
            // 
            // chkReport
            // 
            this.chkReport.BackColor = System.Drawing.Color.White;
            this.chkReport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkReport.Checked = true;
            this.chkReport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReport.CheckValue = "Y";
            this.chkReport.ForeColor = System.Drawing.Color.Black;
            this.chkReport.Location = new System.Drawing.Point(19, 21);
            this.chkReport.Name = "chkReport";
            this.chkReport.Size = new System.Drawing.Size(342, 23);
            this.chkReport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkReport.TabIndex = 23;
            this.chkReport.Text = "Auto Crop Report Page";
            // 
            // tabAutoCrop
            // 
            this.tabAutoCrop.AttachedControl = this.tabControlPanel6;
            this.tabAutoCrop.Name = "tabAutoCrop";
            this.tabAutoCrop.Text = "Auto Crop";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.groupBox4);
            this.tabControlPanel2.DisabledBackColor = System.Drawing.Color.Empty;
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 33);
            this.tabControlPanel2.Margin = new System.Windows.Forms.Padding(4);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(2);
            this.tabControlPanel2.Size = new System.Drawing.Size(720, 419);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.White;
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.tabConnection;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.BackColor = System.Drawing.Color.White;
            this.groupBox4.Controls.Add(this.textBoxX1);
            this.groupBox4.ForeColor = System.Drawing.Color.Black;
            this.groupBox4.Location = new System.Drawing.Point(18, 124);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox4.Size = new System.Drawing.Size(684, 90);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "PowerBI endpoint";
            this.groupBox4.Visible = false;
            // 
            // textBoxX1
            // 
            this.textBoxX1.BackColor = System.Drawing.Color.White;
            this.textBoxX1.Border.Class = "TextBoxBorder";
            this.textBoxX1.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxX1.DisabledBackColor = System.Drawing.Color.White;
            this.textBoxX1.ForeColor = System.Drawing.Color.Black;
            this.textBoxX1.Location = new System.Drawing.Point(20, 33);
            this.textBoxX1.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxX1.Name = "textBoxX1";
            this.textBoxX1.Size = new System.Drawing.Size(574, 20);
            this.textBoxX1.TabIndex = 0;
            // 
            // tabConnection
            // 
            this.tabConnection.AttachedControl = this.tabControlPanel2;
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.Text = "Connection";
            this.tabConnection.Visible = false;
            // 
            // chkDevMode
            // 
            this.chkDevMode.BackColor = System.Drawing.Color.White;
            this.chkDevMode.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkDevMode.ForeColor = System.Drawing.Color.Black;
            this.chkDevMode.Location = new System.Drawing.Point(13, 186);
            this.chkDevMode.Name = "chkDevMode";
            this.chkDevMode.Size = new System.Drawing.Size(325, 23);
            this.chkDevMode.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkDevMode.TabIndex = 29;
            this.chkDevMode.Text = "Enable Developer Mode";
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(487, 354);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.mainTab);
            this.DoubleBuffered = true;
            this.EscapeClose = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.Text = "PowerBI Tiles Pro Desktop Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTab)).EndInit();
            this.mainTab.ResumeLayout(false);
            this.tabControlPanel5.ResumeLayout(false);
            this.tabControlPanel5.PerformLayout();
            this.groupBorderSettings.ResumeLayout(false);
            this.tabControlPanel4.ResumeLayout(false);
            this.tabControlPanel4.PerformLayout();
            this.groupMarginSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inputLeftBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inputTopBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inputBottomBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inputRightBorder)).EndInit();
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel1.PerformLayout();
            this.grpBoxTimestampLocation.ResumeLayout(false);
            this.grpBoxTimestampFormat.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tabControlPanel6.ResumeLayout(false);
            this.grpBoxAutoCrop.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpBoxTimestampFormat;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbTimestampCultureLocale;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbCultureDatePattern;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX lblTimestampPreview;
        private DevComponents.DotNetBar.TabControl mainTab;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabTimestamp;
        private DevComponents.DotNetBar.PanelEx panel3;
        private DevComponents.DotNetBar.ButtonX btCancel;
        private DevComponents.DotNetBar.ButtonX btOk;
        private System.Windows.Forms.GroupBox grpBoxTimestampLocation;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbTimestampLocation;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabConnection;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private System.Windows.Forms.GroupBox groupBox3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbRenderWaitDelay;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.TabItem tabGeneral;
        private System.Windows.Forms.CheckBox chkAddTimestamp;
        private System.Windows.Forms.GroupBox groupBox4;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX1;
        private DevComponents.DotNetBar.LabelX labelX8;
        private DevComponents.DotNetBar.LabelX labelX9;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbMaxTimeout;
        private DevComponents.DotNetBar.LabelX labelX10;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkShowInfoWindow;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbCultureLocale;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem tabMargin;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem tabBorder;
        private System.Windows.Forms.GroupBox groupBorderSettings;
        private DevComponents.DotNetBar.LabelX labelColorBorderSettings;
        private DevComponents.DotNetBar.ColorPickerButton colorShapeBorder;
        private System.Windows.Forms.GroupBox groupMarginSettings;
        private DevComponents.DotNetBar.LabelX labelX14;
        private DevComponents.DotNetBar.LabelX labelX15;
        private DevComponents.DotNetBar.LabelX labelX16;
        private DevComponents.DotNetBar.ColorPickerButton colorPickerMargin;
        private DevComponents.DotNetBar.LabelX labelX12;
        private DevComponents.DotNetBar.LabelX labelX13;
        private System.Windows.Forms.CheckBox chkAddMarginToShape;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private System.Windows.Forms.GroupBox grpBoxAutoCrop;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkDashboardTile;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkDashboard;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkReportVisual;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkReportServer;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkReport;
        private DevComponents.DotNetBar.TabItem tabAutoCrop;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.LabelX labelX11;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbDefaultResolution;
        private DevComponents.Editors.ComboItem r1280x720;
        private DevComponents.Editors.ComboItem r1920x1080;
        private DevComponents.Editors.ComboItem r1680x1050;
        private DevComponents.Editors.ComboItem r1440x900;
        private DevComponents.Editors.ComboItem r1366x768;
        private DevComponents.Editors.ComboItem r1280x1024;
        private DevComponents.Editors.ComboItem r1280x800;
        private DevComponents.Editors.ComboItem r1600x900;
        private DevComponents.Editors.ComboItem r1024x768;
        private DevComponents.Editors.ComboItem r768x1024;
        private DevComponents.Editors.DoubleInput inputLeftBorder;
        private DevComponents.Editors.DoubleInput inputTopBorder;
        private DevComponents.Editors.DoubleInput inputBottomBorder;
        private DevComponents.Editors.DoubleInput inputRightBorder;
        private System.Windows.Forms.CheckBox chkAddShapeBorder;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkDevMode;
    }
}
