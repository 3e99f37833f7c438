namespace DormeRia.PowerBI.Addins
{
    partial class PropertySettingsForm
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertySettingsForm));
            this.panel3 = new DevComponents.DotNetBar.PanelEx();
            this.btOk = new DevComponents.DotNetBar.ButtonX();
            this.btCancel = new DevComponents.DotNetBar.ButtonX();
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBoxX1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tabConnection = new DevComponents.DotNetBar.TabItem(this.components);
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.txtCurrentWorkspaceID = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtCurrentReportID = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblCurrentreportID = new DevComponents.DotNetBar.LabelX();
            this.lblCurrentDashboadID = new DevComponents.DotNetBar.LabelX();
            this.txtCurrentDashboardID = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtReportSection = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblReportSection = new DevComponents.DotNetBar.LabelX();
            this.panel3.SuspendLayout();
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
            this.panel3.Location = new System.Drawing.Point(0, 176);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(553, 47);
            this.panel3.TabIndex = 17;
            // 
            // btOk
            // 
            this.btOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(371, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btOk.TabIndex = 1;
            this.btOk.Text = "OK";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(466, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "Cancel";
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
            // 
            // 
            // 
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.White;
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.tabConnection;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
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
            // 
            // 
            // 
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
            // labelX1
            // 
            this.labelX1.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.ForeColor = System.Drawing.Color.Black;
            this.labelX1.Location = new System.Drawing.Point(18, 24);
            this.labelX1.Margin = new System.Windows.Forms.Padding(2);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(108, 19);
            this.labelX1.TabIndex = 21;
            this.labelX1.Text = "Workspace Id";
            // 
            // txtCurrentWorkspaceID
            // 
            this.txtCurrentWorkspaceID.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.txtCurrentWorkspaceID.Border.Class = "TextBoxBorder";
            this.txtCurrentWorkspaceID.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCurrentWorkspaceID.DisabledBackColor = System.Drawing.Color.White;
            this.txtCurrentWorkspaceID.ForeColor = System.Drawing.Color.Black;
            this.txtCurrentWorkspaceID.Location = new System.Drawing.Point(138, 24);
            this.txtCurrentWorkspaceID.Margin = new System.Windows.Forms.Padding(2);
            this.txtCurrentWorkspaceID.Name = "txtCurrentWorkspaceID";
            this.txtCurrentWorkspaceID.PreventEnterBeep = true;
            this.txtCurrentWorkspaceID.Size = new System.Drawing.Size(395, 22);
            this.txtCurrentWorkspaceID.TabIndex = 22;
            // 
            // txtCurrentReportID
            // 
            this.txtCurrentReportID.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.txtCurrentReportID.Border.Class = "TextBoxBorder";
            this.txtCurrentReportID.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCurrentReportID.DisabledBackColor = System.Drawing.Color.White;
            this.txtCurrentReportID.ForeColor = System.Drawing.Color.Black;
            this.txtCurrentReportID.Location = new System.Drawing.Point(138, 67);
            this.txtCurrentReportID.Margin = new System.Windows.Forms.Padding(2);
            this.txtCurrentReportID.Name = "txtCurrentReportID";
            this.txtCurrentReportID.PreventEnterBeep = true;
            this.txtCurrentReportID.Size = new System.Drawing.Size(395, 22);
            this.txtCurrentReportID.TabIndex = 23;
            // 
            // lblCurrentreportID
            // 
            this.lblCurrentreportID.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.lblCurrentreportID.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCurrentreportID.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentreportID.Location = new System.Drawing.Point(18, 70);
            this.lblCurrentreportID.Margin = new System.Windows.Forms.Padding(2);
            this.lblCurrentreportID.Name = "lblCurrentreportID";
            this.lblCurrentreportID.Size = new System.Drawing.Size(108, 19);
            this.lblCurrentreportID.TabIndex = 24;
            this.lblCurrentreportID.Text = "Current Report Id:";
            // 
            // lblCurrentDashboadID
            // 
            this.lblCurrentDashboadID.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.lblCurrentDashboadID.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblCurrentDashboadID.ForeColor = System.Drawing.Color.Black;
            this.lblCurrentDashboadID.Location = new System.Drawing.Point(18, 70);
            this.lblCurrentDashboadID.Margin = new System.Windows.Forms.Padding(2);
            this.lblCurrentDashboadID.Name = "lblCurrentDashboadID";
            this.lblCurrentDashboadID.Size = new System.Drawing.Size(108, 19);
            this.lblCurrentDashboadID.TabIndex = 36;
            this.lblCurrentDashboadID.Text = "Dashboard Id";
            // 
            // txtCurrentDashboardID
            // 
            this.txtCurrentDashboardID.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.txtCurrentDashboardID.Border.Class = "TextBoxBorder";
            this.txtCurrentDashboardID.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtCurrentDashboardID.DisabledBackColor = System.Drawing.Color.White;
            this.txtCurrentDashboardID.ForeColor = System.Drawing.Color.Black;
            this.txtCurrentDashboardID.Location = new System.Drawing.Point(138, 67);
            this.txtCurrentDashboardID.Margin = new System.Windows.Forms.Padding(2);
            this.txtCurrentDashboardID.Name = "txtCurrentDashboardID";
            this.txtCurrentDashboardID.PreventEnterBeep = true;
            this.txtCurrentDashboardID.Size = new System.Drawing.Size(395, 22);
            this.txtCurrentDashboardID.TabIndex = 35;
            // 
            // txtReportSection
            // 
            this.txtReportSection.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.txtReportSection.Border.Class = "TextBoxBorder";
            this.txtReportSection.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtReportSection.DisabledBackColor = System.Drawing.Color.White;
            this.txtReportSection.ForeColor = System.Drawing.Color.Black;
            this.txtReportSection.Location = new System.Drawing.Point(138, 107);
            this.txtReportSection.Margin = new System.Windows.Forms.Padding(2);
            this.txtReportSection.Name = "txtReportSection";
            this.txtReportSection.PreventEnterBeep = true;
            this.txtReportSection.Size = new System.Drawing.Size(395, 22);
            this.txtReportSection.TabIndex = 40;
            // 
            // lblReportSection
            // 
            this.lblReportSection.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.lblReportSection.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblReportSection.ForeColor = System.Drawing.Color.Black;
            this.lblReportSection.Location = new System.Drawing.Point(18, 110);
            this.lblReportSection.Margin = new System.Windows.Forms.Padding(2);
            this.lblReportSection.Name = "lblReportSection";
            this.lblReportSection.Size = new System.Drawing.Size(108, 19);
            this.lblReportSection.TabIndex = 41;
            this.lblReportSection.Text = "Report Section:";
            // 
            // PropertySettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(553, 223);
            this.Controls.Add(this.lblReportSection);
            this.Controls.Add(this.txtReportSection);
            this.Controls.Add(this.lblCurrentDashboadID);
            this.Controls.Add(this.txtCurrentDashboardID);
            this.Controls.Add(this.lblCurrentreportID);
            this.Controls.Add(this.txtCurrentReportID);
            this.Controls.Add(this.txtCurrentWorkspaceID);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.panel3);
            this.DoubleBuffered = true;
            this.EscapeClose = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertySettingsForm";
            this.ShowInTaskbar = false;
            this.Text = "PowerBI Tiles Pro Desktop Properties";
            this.panel3.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panel3;
        private DevComponents.DotNetBar.ButtonX btCancel;
        private DevComponents.DotNetBar.ButtonX btOk;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabConnection;
        private System.Windows.Forms.GroupBox groupBox4;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX1;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtCurrentWorkspaceID;
        private DevComponents.DotNetBar.Controls.TextBoxX txtCurrentReportID;
        private DevComponents.DotNetBar.LabelX lblCurrentreportID;
        private DevComponents.DotNetBar.LabelX lblCurrentDashboadID;
        private DevComponents.DotNetBar.Controls.TextBoxX txtCurrentDashboardID;
        private DevComponents.DotNetBar.Controls.TextBoxX txtReportSection;
        private DevComponents.DotNetBar.LabelX lblReportSection;
    }
}
