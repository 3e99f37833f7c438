/*
 * Shows an About window with the add-in version, its license status, and buttons for support
 * details and buying a license. The constructor builds the controls, then fills the version label,
 * reads the hardware ID into _hid, and asks LicenseManager for the status text. The support button
 * runs a fresh diagnostic pass each time: it writes a test file to AppData, calls the license API
 * health endpoint, and shows both results in a support email inside a modal SendEmailManually
 * dialog. Clicking the bottom image or the buy button opens a web address with the shell.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.License;
using DorviLin.Licensing.Helpers;
using Serilog;

namespace DormeRia.PowerBI.Addins
{
    public class AboutForm : CloseWithEscapeForm
    {
        public AboutForm()
        {
            TitleText = "About";

            InitializeComponent();

            prodversion.Text = "Version " + GlobalContext.ApplicationAssemblyVersion;

            // Asks for the hardware ID at most twice and stops once a non-blank one comes back; if
            // both are blank, the email shows an empty HID.
            for (short i = 0; i < 2; i++)
                if (string.IsNullOrWhiteSpace(_hid))
                    _hid = LicenseTools.GetHardwareIdV3();

            // label2 keeps its designer text "Not Licensed" when the status comes back blank.
            GetLicensingInfo();
        }

        /// <summary>
        /// Set only by the constructor. GetEmailBody reads it for the email and for the log entry,
        /// so it can still be null or blank there.
        /// </summary>
        string _hid;

        private void btnActivate_Click(object sender, EventArgs e)
        {
            using (SendEmailManually prodKeyform = new SendEmailManually(
                GetEmailSubject(),
                GetEmailBody()))
            {
                // Keeps the support dialog above other windows while it is shown modally.
                prodKeyform.TopMost = true;

                prodKeyform.ShowDialog();
            }
        }

        string GetEmailSubject()
        {
            // HtmlAttributeEncode escapes characters such as &, < and quotes, so a title "A & B"
            // appears as "A &amp; B".
            return System.Web.HttpUtility.HtmlAttributeEncode($"License activation support required for {GlobalContext.ApplicationTitle}.");
        }

        /// <summary>
        /// Builds the text at call time, so each click repeats the file test and the blocking
        /// network call before the dialog appears.
        /// </summary>
        string GetEmailBody()
        {
            string hid = _hid;

            string osVersion = $"{Environment.OSVersion?.ToString()} {(Environment.Is64BitOperatingSystem ? "x64" : "x86")}";

            // Reports the bitness of the current process as the Office bitness, so a 32-bit host
            // on 64-bit Windows shows x86 here and x64 in the OS line.
            bool officeIs64bit = Environment.Is64BitProcess;
            string officeVersion = $"{GlobalContext.OfficeVersion} {(officeIs64bit ? "x64" : "x86")}";

            bool appDataAccess = false;

            // The target application is set before reading LicenseKey, as GetLicensingInfo does
            // before asking for the status.
            LicenseManager.TargetOfficeApplication = GlobalContext.TargetApplication;
            string license = LicenseManager.LicenseKey;

            try
            {
                // A random file name avoids touching existing files. Access counts as true once
                // Create succeeds, even if Delete then throws.
                string testFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.GetRandomFileName());

                using (System.IO.FileStream fs = System.IO.File.Create(testFileName))
                {
                    appDataAccess = true;
                }

                if (System.IO.File.Exists(testFileName))
                    System.IO.File.Delete(testFileName);
            }
            catch (System.Exception ex)
            {
                Log.Error(ex, "ApplicationData");
            }

            bool licenseAPIAccess = false;
            try
            {
                string licenseApiUrl = System.Configuration.ConfigurationManager.AppSettings["LicenseApiUrl"];
                string url = (string.IsNullOrWhiteSpace(licenseApiUrl) ? "https://licensing.example/license/api/v3/License" : licenseApiUrl.TrimEnd('/')) + "/Health";

                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                {
                    // Blocks the calling thread until the health check answers. Any non-success
                    // status throws and leaves licenseAPIAccess false.
                    client.GetAsync(url).GetAwaiter().GetResult().EnsureSuccessStatusCode();
                    licenseAPIAccess = true;
                }
            }
            catch (System.Exception ex)
            {
                // Logs the hardware ID as a structured property, so failures can be matched to a
                // machine.
                Log.Error(ex, "Missing access to DorviLin {HardwareId}", _hid);
            }

            // The Email line is empty when AuthenticationResult or its UserInfo is null, because
            // of the ?. operators.
            string emailBody =
$@"Hello DormeRia Support,

I am having problems activating the license of {GlobalContext.ApplicationTitle}.

License : {license}
HID: {hid}
MachineName: {Environment.MachineName}
UserName: {Environment.UserName}
Email: {GlobalContext.AuthenticationResult?.UserInfo?.DisplayableId}
AddIn: {GlobalContext.ApplicationTitle}
Version: {GlobalContext.ApplicationAssemblyVersion}
OfficeVersion: {officeVersion}
OS Version: {osVersion}
AppData Access: {appDataAccess.ToString()} ({Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)})
License API access: {licenseAPIAccess.ToString()}

Best regards,";
            return emailBody;
        }

        private void btnBuyFromStore_Click(object sender, EventArgs e)
        {
            // Opens the store address with the shell's default handler for it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(GlobalContext.DormeRiaStoreBuyNowLink));
        }

        void GetLicensingInfo()
        {
            LicenseManager.TargetOfficeApplication = GlobalContext.TargetApplication;
            string status = LicenseManager.GetLicenseStatus();
            if (!string.IsNullOrWhiteSpace(status))
                this.label2.Text = status;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form docks controls in reverse order of Controls.Add. So pictureBox2 takes the
        /// bottom first, then label1, pictureBox1, prodversion and label2 stack from the top, which
        /// matches their Location values. Changing the Add order changes this stacking.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            label1 = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            prodversion = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            btnActivate = new DevComponents.DotNetBar.ButtonX();
            label3 = new System.Windows.Forms.Label();
            btnBuyFromStore = new DevComponents.DotNetBar.ButtonX();
            labelX6 = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.BackColor = Color.White;
            label1.Dock = System.Windows.Forms.DockStyle.Top;
            label1.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label1.ForeColor = Color.Black;
            label1.Location = new Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label1.Name = "label1";
            label1.Size = new Size(646, 87);
            label1.TabIndex = 10;
            label1.Text = "PowerBI Tiles Pro Desktop";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = Color.White;
            pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            pictureBox1.ForeColor = Color.Black;
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(0, 87);
            pictureBox1.Margin = new System.Windows.Forms.Padding(6);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(646, 71);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 12;
            pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            pictureBox2.BackColor = Color.White;
            pictureBox2.BackgroundImageLayout = ImageLayout.Center;
            pictureBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            pictureBox2.ForeColor = Color.Black;
            pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
            pictureBox2.InitialImage = (Image)resources.GetObject("pictureBox2.InitialImage");
            pictureBox2.Location = new Point(0, 521);
            pictureBox2.Margin = new System.Windows.Forms.Padding(6);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(646, 264);
            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox2.TabIndex = 14;
            pictureBox2.TabStop = false;
            pictureBox2.Click += PictureBox2_Click;
            // 
            // prodversion
            // 
            prodversion.BackColor = Color.White;
            prodversion.Dock = System.Windows.Forms.DockStyle.Top;
            prodversion.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            prodversion.ForeColor = Color.Black;
            prodversion.Location = new Point(0, 158);
            prodversion.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            prodversion.Name = "prodversion";
            prodversion.Size = new Size(646, 33);
            prodversion.TabIndex = 16;
            prodversion.Text = "Version";
            prodversion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            label2.BackColor = Color.White;
            label2.Dock = System.Windows.Forms.DockStyle.Top;
            label2.Font = new Font("Segoe UI", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.ForeColor = Color.Black;
            label2.Location = new Point(0, 191);
            label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label2.Name = "label2";
            label2.Size = new Size(646, 62);
            label2.TabIndex = 17;
            label2.Text = "Not Licensed";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnActivate
            // 
            btnActivate.AccessibleRole = AccessibleRole.PushButton;
            btnActivate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnActivate.BackColor = Color.White;
            btnActivate.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnActivate.Location = new Point(203, 285);
            btnActivate.Margin = new System.Windows.Forms.Padding(6);
            btnActivate.Name = "btnActivate";
            btnActivate.Size = new Size(224, 53);
            btnActivate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            btnActivate.TabIndex = 224;
            btnActivate.Text = "View Support Information";
            btnActivate.Click += btnActivate_Click;
            // 
            // label3
            // 
            label3.BackColor = Color.White;
            label3.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label3.ForeColor = Color.Black;
            label3.Location = new Point(-127, 459);
            label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label3.Name = "label3";
            label3.Size = new Size(900, 60);
            label3.TabIndex = 227;
            label3.Text = "Please contact DormeRia for additional information (support@vendor.example)";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnBuyFromStore
            // 
            btnBuyFromStore.AccessibleRole = AccessibleRole.PushButton;
            btnBuyFromStore.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btnBuyFromStore.Location = new Point(203, 412);
            btnBuyFromStore.Margin = new System.Windows.Forms.Padding(6);
            btnBuyFromStore.Name = "btnBuyFromStore";
            btnBuyFromStore.Size = new Size(224, 51);
            btnBuyFromStore.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            btnBuyFromStore.TabIndex = 226;
            btnBuyFromStore.Text = "Buy Now";
            btnBuyFromStore.Click += btnBuyFromStore_Click;
            // 
            // labelX6
            // 
            labelX6.BackColor = Color.White;
            labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX6.ForeColor = Color.Black;
            labelX6.Location = new Point(155, 356);
            labelX6.Margin = new System.Windows.Forms.Padding(6);
            labelX6.Name = "labelX6";
            labelX6.Size = new Size(320, 51);
            labelX6.TabIndex = 225;
            labelX6.Text = "Buy Power BI Tiles Pro Desktop Full License";
            labelX6.TextAlignment = StringAlignment.Center;
            // 
            // AboutForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = Color.White;
            BackgroundImageLayout = ImageLayout.Center;
            ClientSize = new Size(646, 785);
            Controls.Add(btnBuyFromStore);
            Controls.Add(label3);
            Controls.Add(labelX6);
            Controls.Add(btnActivate);
            Controls.Add(label2);
            Controls.Add(prodversion);
            Controls.Add(pictureBox1);
            Controls.Add(label1);
            Controls.Add(pictureBox2);
            DoubleBuffered = true;
            EscapeClose = true;
            Font = new Font("Segoe UI Semilight", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(6);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutForm";
            ShowInTaskbar = false;
            Text = "PowerBI Tiles Pro Desktop";
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
            ResumeLayout(false);
        }

        private void PictureBox2_Click(object sender, EventArgs e)
        {
            // The same shell launch as the buy button, used for the bottom image.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://www.vendor.example"));
        }

        /// <summary>
        /// Dispose checks this for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label label1;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label prodversion;
        private Label label2;
        private DevComponents.DotNetBar.ButtonX btnActivate;
        private Label label3;
        private DevComponents.DotNetBar.ButtonX btnBuyFromStore;
        private DevComponents.DotNetBar.LabelX labelX6;
    }
}
