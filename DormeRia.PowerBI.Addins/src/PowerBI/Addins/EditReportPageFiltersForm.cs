/*
 * Shows a report page's stored report-level and page-level filter JSON in two multiline boxes and
 * writes the edited text back to the page's SavedFilters. The constructor builds the controls and
 * then runs SetupUI, which reads both filters, turns a stored "null" into an empty box and
 * pretty-prints non-blank JSON. The Save button runs SaveFilters, which turns blank text back into
 * "null", assigns both strings and closes the dialog with OK. The public properties keep the
 * element and the text last loaded or saved, and can still be read after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using DormeRia.PowerBI.Addins.AddInBase;
using DormeRia.PowerBI.Models;
using DormeRia.PowerBI.Addins.AddInBase.Helpers;

using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// Dialog for a report page's report-level and page-level filters, both kept on the page's
    /// SavedFilters.
    /// </summary>
    public class EditReportPageFiltersForm : CloseWithEscapeForm
    {
        private IContainer components;
        private TextBoxX txtReportFilters;
        private ButtonX stnSave;
        private TextBoxX txtPageFilters;
        private Label label1;
        private Label label2;

        public bool IsReportPage { get; set; }
        public IPbiRenderableElement pbiReport { get; set; }
        public string PageFilters { get; set; }
        public string ReportFilters { get; set; }

        /// <summary>
        /// InitializeComponent has to run first because SetupUI writes into the text boxes it
        /// creates.
        /// </summary>
        public EditReportPageFiltersForm(IPbiRenderableElement pbiElement)
        {
            InitializeComponent();
            SetupUI(pbiElement);
        }

        private void SetupUI(IPbiRenderableElement report)
        {
            // A null element leaves both boxes as InitializeComponent made them and pbiReport
            // null, so IsReportPage stays false and Save stores nothing.
            if (report == null)
                return;

            pbiReport = report;
            // For any other element type the boxes show only the default empty value and Save
            // changes nothing.
            IsReportPage = (pbiReport as PbiReport)?.Page != null;
            PbiReport pbiReportPage = null;

            if (IsReportPage)
            {
                pbiReportPage = pbiReport as PbiReport;

                // Throws if the page itself is null, since ?. only guards the read, not the
                // assignment.
                if(pbiReportPage.Page?.SavedFilters == null) { pbiReportPage.Page.SavedFilters = new PbiReport.ReportFilters(); }
                // If either value reads null, the ?? below swaps in
                // Constants.DefaultEmptyFilterValue before the box is filled.
                ReportFilters = pbiReportPage.Page.SavedFilters?.ReportFilter;
                PageFilters = pbiReportPage.Page.SavedFilters?.PageFilter;
            }

            // Stored "null" shows as an empty box; Save writes "null" back for empty or
            // whitespace-only text.
            txtReportFilters.Text = ConvertNullValuetoShowEmptyString(ReportFilters ?? Constants.DefaultEmptyFilterValue);
            txtPageFilters.Text = ConvertNullValuetoShowEmptyString(PageFilters ?? Constants.DefaultEmptyFilterValue);

            // Blank boxes skip formatting; a stored JSON string is reformatted, so a later Save
            // writes the pretty-printed text back rather than the original spacing.
            if (!string.IsNullOrWhiteSpace(txtReportFilters.Text))
            {
                txtReportFilters.Text = FilePropertiesHelper.FormatJson(txtReportFilters.Text);
            }
            if (!string.IsNullOrWhiteSpace(txtPageFilters.Text))
            {
                txtPageFilters.Text = FilePropertiesHelper.FormatJson(txtPageFilters.Text);
            }

        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The match is case-insensitive, so "NULL" or "Null" also gives an empty string; " null "
        /// with spaces does not match and is shown as is.
        /// </summary>
        private string ConvertNullValuetoShowEmptyString(string filter)
        {
            if (filter.Equals("null", StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
            return filter;
        }

        /// <summary>
        /// Pairs with the method above: for example, a box holding only "  \r\n" is stored as the
        /// literal "null", not as an empty string.
        /// </summary>
        private string ConvertStringEmptytoNullValue(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
            {
                return "null";
            }
            return filter;
        }




        /// <summary>
        /// The properties take the raw box text, while the model gets the converted value; for an
        /// empty box ReportFilters becomes "" but SavedFilters.ReportFilter becomes "null".
        /// </summary>
        private void SaveFilters(object sender, EventArgs e)
        {
            ReportFilters = txtReportFilters.Text;
            PageFilters = txtPageFilters.Text;
            PbiReport pbiReportPage = null;

            // IsReportPage is set once in SetupUI and is not recomputed here.
            if (IsReportPage)
            {
                pbiReportPage = pbiReport as PbiReport;

                if (pbiReportPage.Page?.SavedFilters == null) { pbiReportPage.Page.SavedFilters = new PbiReport.ReportFilters(); }
                // Report and page filters are saved in separate try blocks so a failure on one
                // still lets the other be written.
                try
                {
                    // The raw text is written first and then replaced by the converted value; only
                    // the second assignment survives.
                    pbiReportPage.Page.SavedFilters.ReportFilter =  ReportFilters;
                    pbiReportPage.Page.SavedFilters.ReportFilter = ConvertStringEmptytoNullValue(ReportFilters);
                }
                catch (Exception)
                {
                    // After the message, control goes on to the page filter block.
                    UiMessageHelper.ShowError("Invalid Report Filter.");
                }
                try
                {
                    pbiReportPage.Page.SavedFilters.PageFilter = PageFilters;
                    pbiReportPage.Page.SavedFilters.PageFilter = ConvertStringEmptytoNullValue(PageFilters);
                }
                catch (Exception)
                {
                    UiMessageHelper.ShowError("Invalid Report Page Filter.");

                }

            }

            // The form closes whether or not an error was shown.
            CloseDialog(DialogResult.OK);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the report box above the page box with the Save button below both; this is the
        /// only place Save's Click is tied to SaveFilters.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditReportPageFiltersForm));
            this.txtReportFilters = new TextBoxX();
            this.stnSave = new ButtonX();
            this.txtPageFilters = new TextBoxX();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // txtReportFilters
            // 
            this.txtReportFilters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtReportFilters.BackColor = Color.White;
            this.txtReportFilters.Border.Class = "TextBoxBorder";
            this.txtReportFilters.Border.CornerType = eCornerType.Square;
            this.txtReportFilters.DisabledBackColor = Color.White;
            this.txtReportFilters.ForeColor = Color.Black;
            this.txtReportFilters.Location = new Point(4, 17);
            this.txtReportFilters.Margin = new Padding(0);
            this.txtReportFilters.Multiline = true;
            this.txtReportFilters.Name = "txtReportFilters";
            this.txtReportFilters.ScrollBars = ScrollBars.Both;
            this.txtReportFilters.Size = new Size(678, 155);
            this.txtReportFilters.TabIndex = 0;
            this.txtReportFilters.TextChanged += new EventHandler(this.TextBox1_TextChanged);
            // 
            // stnSave
            // 
            this.stnSave.AccessibleRole = AccessibleRole.PushButton;
            this.stnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.stnSave.Location = new Point(589, 380);
            this.stnSave.Margin = new Padding(0);
            this.stnSave.Name = "stnSave";
            this.stnSave.Size = new Size(93, 27);
            this.stnSave.TabIndex = 1;
            this.stnSave.Text = "Save";
            this.stnSave.Click += new EventHandler(this.SaveFilters);
            // 
            // txtPageFilters
            // 
            this.txtPageFilters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPageFilters.BackColor = Color.White;
            this.txtPageFilters.Border.Class = "TextBoxBorder";
            this.txtPageFilters.Border.CornerType = eCornerType.Square;
            this.txtPageFilters.DisabledBackColor = Color.White;
            this.txtPageFilters.ForeColor = Color.Black;
            this.txtPageFilters.Location = new Point(4, 197);
            this.txtPageFilters.Margin = new Padding(0);
            this.txtPageFilters.Multiline = true;
            this.txtPageFilters.Name = "txtPageFilters";
            this.txtPageFilters.ScrollBars = ScrollBars.Both;
            this.txtPageFilters.Size = new Size(678, 178);
            this.txtPageFilters.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(1, 0);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Report Filters";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(1, 179);
            this.label2.Margin = new Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(62, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Page Filters";
            // 
            // EditReportPageFiltersForm
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(691, 416);
            this.Controls.Add(this.txtReportFilters);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPageFilters);
            this.Controls.Add(this.stnSave);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(0);
            this.Name = "EditReportPageFiltersForm";
            this.Text = "Edit Filters";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
