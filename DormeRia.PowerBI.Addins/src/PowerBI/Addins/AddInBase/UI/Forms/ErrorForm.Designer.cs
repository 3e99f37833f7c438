namespace DormeRia.PowerBI.Addins.AddInBase.UI.Forms {
    partial class ErrorForm {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtErrorDescription;
        private System.Windows.Forms.GroupBox grpErrorDescription;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ToolTip helpTooltip;
        private System.Windows.Forms.Button btCopyError;
        private System.Windows.Forms.PictureBox wrngPicture;
        private System.Windows.Forms.Button btDiagnostic;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.txtErrorDescription = new System.Windows.Forms.TextBox();
            this.grpErrorDescription = new System.Windows.Forms.GroupBox();
            this.btClose = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.helpTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.btCopyError = new System.Windows.Forms.Button();
            this.btDiagnostic = new System.Windows.Forms.Button();
            this.wrngPicture = new System.Windows.Forms.PictureBox();
            this.grpErrorDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wrngPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // txtErrorDescription
            // 
            this.txtErrorDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtErrorDescription.BackColor = System.Drawing.Color.White;
            this.txtErrorDescription.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtErrorDescription.ForeColor = System.Drawing.Color.Brown;
            this.txtErrorDescription.Location = new System.Drawing.Point(6, 19);
            this.txtErrorDescription.Multiline = true;
            this.txtErrorDescription.Name = "txtErrorDescription";
            this.txtErrorDescription.ReadOnly = true;
            this.txtErrorDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrorDescription.Size = new System.Drawing.Size(393, 100);
            this.txtErrorDescription.TabIndex = 1;
            // 
            // grpErrorDescription
            // 
            this.grpErrorDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpErrorDescription.BackColor = System.Drawing.Color.Transparent;
            this.grpErrorDescription.Controls.Add(this.txtErrorDescription);
            this.grpErrorDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.grpErrorDescription.Location = new System.Drawing.Point(12, 93);
            this.grpErrorDescription.Name = "grpErrorDescription";
            this.grpErrorDescription.Size = new System.Drawing.Size(405, 125);
            this.grpErrorDescription.TabIndex = 2;
            this.grpErrorDescription.TabStop = false;
            this.grpErrorDescription.Text = "Details";
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.BackColor = System.Drawing.Color.White;
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btClose.Location = new System.Drawing.Point(341, 223);
            this.btClose.Margin = new System.Windows.Forms.Padding(2);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(76, 23);
            this.btClose.TabIndex = 5;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblMessage.Location = new System.Drawing.Point(74, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(343, 78);
            this.lblMessage.TabIndex = 6;
            this.lblMessage.Text = " <MESSAGE>";
            // 
            // helpTooltip
            // 
            this.helpTooltip.IsBalloon = true;
            // 
            // btCopyError
            // 
            this.btCopyError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCopyError.BackColor = System.Drawing.Color.White;
            this.btCopyError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btCopyError.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCopyError.Location = new System.Drawing.Point(12, 223);
            this.btCopyError.Margin = new System.Windows.Forms.Padding(2);
            this.btCopyError.Name = "btCopyError";
            this.btCopyError.Size = new System.Drawing.Size(76, 23);
            this.btCopyError.TabIndex = 7;
            this.btCopyError.Text = "Copy";
            this.btCopyError.UseVisualStyleBackColor = false;
            this.btCopyError.Visible = false;
            this.btCopyError.Click += new System.EventHandler(this.btCopyError_Click);
            // 
            // btDiagnostic
            // 
            this.btDiagnostic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btDiagnostic.BackColor = System.Drawing.Color.White;
            this.btDiagnostic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.btDiagnostic.Location = new System.Drawing.Point(92, 223);
            this.btDiagnostic.Margin = new System.Windows.Forms.Padding(2);
            this.btDiagnostic.Name = "btDiagnostic";
            this.btDiagnostic.Size = new System.Drawing.Size(76, 23);
            this.btDiagnostic.TabIndex = 9;
            this.btDiagnostic.Text = "Diagnostic";
            this.btDiagnostic.UseVisualStyleBackColor = false;
            this.btDiagnostic.Visible = false;
            this.btDiagnostic.Click += new System.EventHandler(this.btDiagnostic_Click);
            // 
            // wrngPicture
            // 
            this.wrngPicture.BackColor = System.Drawing.Color.Transparent;
            this.wrngPicture.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.wrngPicture.Image = global::DormeRia.PowerBI.Addins.Properties.Resources.Service_Error;
            this.wrngPicture.Location = new System.Drawing.Point(18, 12);
            this.wrngPicture.Name = "wrngPicture";
            this.wrngPicture.Size = new System.Drawing.Size(48, 48);
            this.wrngPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.wrngPicture.TabIndex = 8;
            this.wrngPicture.TabStop = false;
            // 
            // ErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(429, 253);
            this.Controls.Add(this.btDiagnostic);
            this.Controls.Add(this.wrngPicture);
            this.Controls.Add(this.btCopyError);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.grpErrorDescription);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorForm";
            this.Text = "Warning";
            this.TopMost = true;
            this.grpErrorDescription.ResumeLayout(false);
            this.grpErrorDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wrngPicture)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
