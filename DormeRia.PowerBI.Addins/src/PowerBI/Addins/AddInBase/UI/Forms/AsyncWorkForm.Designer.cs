namespace DormeRia.PowerBI.Addins.AddInBase.UI.Forms
{
    partial class AsyncWorkForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.ProgressIndicator = new ProgressIndicator();
            this.lbMessage = new System.Windows.Forms.Label();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.btOK = new System.Windows.Forms.Button();
            this.chkAutoClose = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.previewAreaPanel = new DevComponents.DotNetBar.PanelEx();
            this.screenContainerPanel = new DevComponents.DotNetBar.PanelEx();
            this.pbiVisualSnapshot = new System.Windows.Forms.PictureBox();
            this.toolbarPanel = new DevComponents.DotNetBar.PanelEx();
            this.btTakeSnapshot = new System.Windows.Forms.Button();
            this.lvTasks = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.previewAreaPanel.SuspendLayout();
            this.screenContainerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbiVisualSnapshot)).BeginInit();
            this.toolbarPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.BackColor = System.Drawing.Color.White;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.ForeColor = System.Drawing.Color.Black;
            this.btCancel.Location = new System.Drawing.Point(790, 507);
            this.btCancel.MaximumSize = new System.Drawing.Size(96, 23);
            this.btCancel.MinimumSize = new System.Drawing.Size(96, 23);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(96, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = false;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelEx1.CanvasColor = System.Drawing.Color.Transparent;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.panelEx1.Controls.Add(this.ProgressIndicator);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(1, 1);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelEx1.Size = new System.Drawing.Size(438, 66);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 7;
            // 
            // ProgressIndicator
            // 
            this.ProgressIndicator.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ProgressIndicator.AutoStart = true;
            this.ProgressIndicator.BackColor = System.Drawing.Color.White;
            this.ProgressIndicator.CircleSize = 0.5F;
            this.ProgressIndicator.ForeColor = System.Drawing.Color.Black;
            this.ProgressIndicator.Location = new System.Drawing.Point(195, 8);
            this.ProgressIndicator.Name = "ProgressIndicator";
            this.ProgressIndicator.NumberOfCircles = 16;
            this.ProgressIndicator.NumberOfVisibleCircles = 10;
            this.ProgressIndicator.Percentage = 0F;
            this.ProgressIndicator.ShowPercentage = true;
            this.ProgressIndicator.Size = new System.Drawing.Size(52, 52);
            this.ProgressIndicator.TabIndex = 5;
            this.ProgressIndicator.Text = "Progress";
            this.ProgressIndicator.TextDisplay = TextDisplayModes.Percentage;
            // 
            // lbMessage
            // 
            this.lbMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMessage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMessage.ForeColor = System.Drawing.Color.Black;
            this.lbMessage.Location = new System.Drawing.Point(0, 0);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(438, 33);
            this.lbMessage.TabIndex = 8;
            this.lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.Color.Transparent;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.panelEx2.Controls.Add(this.lbMessage);
            this.panelEx2.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx2.Location = new System.Drawing.Point(1, 67);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(438, 33);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 9;
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.BackColor = System.Drawing.Color.White;
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.ForeColor = System.Drawing.Color.Black;
            this.btOK.Location = new System.Drawing.Point(902, 507);
            this.btOK.MaximumSize = new System.Drawing.Size(96, 23);
            this.btOK.MinimumSize = new System.Drawing.Size(96, 23);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(96, 23);
            this.btOK.TabIndex = 17;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = false;
            // 
            // chkAutoClose
            // 
            this.chkAutoClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAutoClose.AutoSize = true;
            this.chkAutoClose.BackColor = System.Drawing.Color.White;
            this.chkAutoClose.Checked = true;
            this.chkAutoClose.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoClose.ForeColor = System.Drawing.Color.Black;
            this.chkAutoClose.Location = new System.Drawing.Point(3, 513);
            this.chkAutoClose.Name = "chkAutoClose";
            this.chkAutoClose.Size = new System.Drawing.Size(169, 17);
            this.chkAutoClose.TabIndex = 24;
            this.chkAutoClose.Text = "Auto-close after completion";
            this.chkAutoClose.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.lvTasks);
            this.panel1.Controls.Add(this.panelEx2);
            this.panel1.Controls.Add(this.panelEx1);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, -11);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(440, 508);
            this.panel1.TabIndex = 31;
            // 
            // previewAreaPanel
            // 
            this.previewAreaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewAreaPanel.Controls.Add(this.screenContainerPanel);
            this.previewAreaPanel.Controls.Add(this.toolbarPanel);
            this.previewAreaPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.previewAreaPanel.Location = new System.Drawing.Point(449, -6);
            this.previewAreaPanel.Name = "previewAreaPanel";
            this.previewAreaPanel.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.previewAreaPanel.Size = new System.Drawing.Size(549, 502);
            this.previewAreaPanel.TabIndex = 32;
            // 
            // screenContainerPanel
            // 
            this.screenContainerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.screenContainerPanel.Controls.Add(this.pbiVisualSnapshot);
            this.screenContainerPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.screenContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.screenContainerPanel.Location = new System.Drawing.Point(0, 56);
            this.screenContainerPanel.Name = "screenContainerPanel";
            this.screenContainerPanel.Size = new System.Drawing.Size(549, 446);
            this.screenContainerPanel.Style.BackColor1.Color = System.Drawing.Color.White;
            this.screenContainerPanel.Style.BackgroundImage = global::DormeRia.PowerBI.Addins.Properties.Resources.monitorFrame1;
            this.screenContainerPanel.TabIndex = 11;
            
            // 
            // pbiVisualSnapshot
            // 
            this.pbiVisualSnapshot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbiVisualSnapshot.BackColor = System.Drawing.Color.White;
            this.pbiVisualSnapshot.ForeColor = System.Drawing.Color.Black;
            this.pbiVisualSnapshot.Location = new System.Drawing.Point(25, 31);
            this.pbiVisualSnapshot.Name = "pbiVisualSnapshot";
            this.pbiVisualSnapshot.Size = new System.Drawing.Size(499, 372);
            this.pbiVisualSnapshot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbiVisualSnapshot.TabIndex = 0;
            this.pbiVisualSnapshot.TabStop = false;
            // 
            // toolbarPanel
            // 
            this.toolbarPanel.Controls.Add(this.btTakeSnapshot);
            this.toolbarPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.toolbarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarPanel.Location = new System.Drawing.Point(0, 6);
            this.toolbarPanel.Name = "toolbarPanel";
            this.toolbarPanel.Size = new System.Drawing.Size(549, 50);
            this.toolbarPanel.Style.BackColor1.Color = System.Drawing.Color.White;
            this.toolbarPanel.TabIndex = 34;
            // 
            // btTakeSnapshot
            // 
            this.btTakeSnapshot.BackColor = System.Drawing.Color.White;
            this.btTakeSnapshot.ForeColor = System.Drawing.Color.Black;
            this.btTakeSnapshot.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Camera_Photo1;
            this.btTakeSnapshot.Location = new System.Drawing.Point(175, 4);
            this.btTakeSnapshot.Name = "btTakeSnapshot";
            this.btTakeSnapshot.Size = new System.Drawing.Size(224, 43);
            this.btTakeSnapshot.TabIndex = 33;
            this.btTakeSnapshot.Text = "Take Snapshot and Continue";
            this.btTakeSnapshot.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btTakeSnapshot.UseVisualStyleBackColor = false;
            this.btTakeSnapshot.Click += new System.EventHandler(this.btTakeSnapshot_Click);
            // 
            // lvTasks
            // 
            this.lvTasks.BackColor = System.Drawing.Color.White;
            this.lvTasks.Border.Class = "ListViewBorder";
            this.lvTasks.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvTasks.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTasks.ForeColor = System.Drawing.Color.Black;
            this.lvTasks.GridLines = true;
            this.lvTasks.Location = new System.Drawing.Point(1, 100);
            this.lvTasks.MultiSelect = false;
            this.lvTasks.Name = "lvTasks";
            this.lvTasks.Size = new System.Drawing.Size(438, 407);
            this.lvTasks.TabIndex = 23;
            this.lvTasks.UseCompatibleStateImageBehavior = false;
            this.lvTasks.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Task";
            this.columnHeader1.Width = 284;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Status";
            this.columnHeader2.Width = 300;
            // 
            // AsyncWorkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1010, 532);
            this.Controls.Add(this.previewAreaPanel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkAutoClose);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(459, 169);
            this.Name = "AsyncWorkForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.AsyncWorkForm_Load);
            this.Resize += new System.EventHandler(this.AsyncWorkForm_Resize);
            this.panelEx1.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.previewAreaPanel.ResumeLayout(false);
            this.screenContainerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbiVisualSnapshot)).EndInit();
            this.toolbarPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btCancel;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.Label lbMessage;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        internal ProgressIndicator ProgressIndicator;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.CheckBox chkAutoClose;

        public System.Action<AsyncWorkForm> BeforeWorkerDispose;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.PanelEx previewAreaPanel;
        internal System.Windows.Forms.PictureBox pbiVisualSnapshot;
        private DevComponents.DotNetBar.PanelEx screenContainerPanel;
        private DevComponents.DotNetBar.PanelEx toolbarPanel;
        internal System.Windows.Forms.Button btTakeSnapshot;
        private DevComponents.DotNetBar.Controls.ListViewEx lvTasks;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
