/*
 * Shows the report, page and visual filter JSON for a report visual in three multiline boxes and
 * writes the edits back. The visual filter goes onto the visual's own SavedFilters, and the report
 * and page filters go onto its page's SavedFilters. The constructor runs SetupUI after
 * InitializeComponent; it loads the three strings, turns a stored "null" into an empty box and
 * pretty-prints non-blank JSON. SaveFilters, run by the Save button, turns blank boxes back into
 * "null", writes all three inside one try block and closes with OK. The model is read or written
 * only when the element's ElementType is ReportVisual.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using DormeRia.PowerBI.Addins.AddInBase;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Models;
using DormeRia.PowerBI.Addins.AddInBase.Helpers;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// Dialog for a report visual's filters: report and page filters are read from and written to
    /// the visual's page, visual filters to the visual itself.
    /// </summary>
    public class EditVisualFiltersForm : CloseWithEscapeForm
    {
        private IContainer components;
        private TextBoxX txtReportVisualFilters;
        private ButtonX stnSave;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBoxX txtReportPageFilters;
        private TextBoxX txtReportFilters;

        /// <summary>
        /// After Save, the three string properties hold the raw box text, not the "null"-converted
        /// values written to the model.
        /// </summary>
        public IPbiRenderableElement pbiReport { get; set; }
        public string VisualFilters { get; set; }
        public string PageFilters { get; set; }
        public string ReportFilters { get; set; }

        /// <summary>
        /// SetupUI fills the text boxes, so it must follow InitializeComponent, which creates them.
        /// </summary>
        public EditVisualFiltersForm(IPbiRenderableElement report)
        {
            InitializeComponent();
            SetupUI(report);
        }

        private void SetupUI(IPbiRenderableElement report)
        {
            // With no element the boxes still get filled from Constants.DefaultEmptyFilterValue,
            // and Save then stores nothing.
            if (report == null)
                return;

            pbiReport = report;
            PbiReportVisual pbiReportVisual = null;
            // The choice goes by ElementType, not by a type test; any other element type loads
            // nothing, and Save leaves the model untouched.
            if (report.ElementType == PbiElementType.ReportVisual)
            {
                pbiReportVisual = report as PbiReportVisual;
                // Creating an empty filter holder here means the visual's SavedFilters is never
                // null after opening, even if the user cancels.
                if(pbiReportVisual?.SavedFilters == null) { pbiReportVisual.SavedFilters = new PbiReport.ReportFilters(); }
                // When the visual has no page, or the page has no filter holder, the page and
                // report values read null and the boxes get the default empty value instead.
                VisualFilters = pbiReportVisual.SavedFilters?.VisualFilter;
                PageFilters = pbiReportVisual.Page?.SavedFilters?.PageFilter;
                ReportFilters = pbiReportVisual.Page?.SavedFilters?.ReportFilter;
                
            }

            // Stored "null" (any case) shows as an empty box; Save turns an empty or
            // whitespace-only box back into "null", so the pair round-trips.
            txtReportVisualFilters.Text = ConvertNullValuetoShowEmptyString(VisualFilters ?? Constants.DefaultEmptyFilterValue);
            txtReportPageFilters.Text = ConvertNullValuetoShowEmptyString(PageFilters ?? Constants.DefaultEmptyFilterValue);
            txtReportFilters.Text = ConvertNullValuetoShowEmptyString(ReportFilters ?? Constants.DefaultEmptyFilterValue);

            // Only non-blank text is pretty-printed; a blank box is left as is.
            if (!string.IsNullOrWhiteSpace(txtReportFilters.Text))
            {
                // Each box is formatted on its own; the order of these three blocks has no effect
                // on the result.
                txtReportFilters.Text = FilePropertiesHelper.FormatJson(txtReportFilters.Text);
            }
            if (!string.IsNullOrWhiteSpace(txtReportPageFilters.Text))
            {
                txtReportPageFilters.Text = FilePropertiesHelper.FormatJson(txtReportPageFilters.Text);
            }

            if (!string.IsNullOrWhiteSpace(txtReportVisualFilters.Text))
            {
                txtReportVisualFilters.Text = FilePropertiesHelper.FormatJson(txtReportVisualFilters.Text);
            }

        }

        private string ConvertNullValuetoShowEmptyString(string filter)
        {
            // Throws if filter is null, which is why every caller first applies ??
            // Constants.DefaultEmptyFilterValue.
            if (filter.Equals("null", StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
            return filter;
        }

        /// <summary>
        /// For example, "" or "   " becomes "null", while any other text, valid JSON or not, is
        /// passed through unchanged.
        /// </summary>
        private string ConvertStringEmptytoNullValue(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
            {
                return "null";
            }
            return filter;
        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reading the boxes into the properties comes first, so they hold the user's text even if
        /// the writes below fail.
        /// </summary>
        private void SaveFilters(object sender, EventArgs e)
        {
            VisualFilters = txtReportVisualFilters.Text;
            PageFilters = txtReportPageFilters.Text;
            ReportFilters = txtReportFilters.Text;
            PbiReportVisual pbiReportVisual = null;

            // The ?. makes a dialog opened with a null element skip straight to closing.
            if (pbiReport?.ElementType == PbiElementType.ReportVisual)
            {
                pbiReportVisual = pbiReport as PbiReportVisual;
                if(pbiReportVisual.SavedFilters == null) {  pbiReportVisual.SavedFilters = new PbiReport.ReportFilters(); }
                // A visual without a page gets no page holder, so the page and report assignments
                // below then throw and land in the catch.
                if (pbiReportVisual.Page != null && pbiReportVisual.Page.SavedFilters == null) { pbiReportVisual.Page.SavedFilters = new PbiReport.ReportFilters();}
                // An exception on any line leaves earlier assignments in place: the visual filter
                // may be saved while the page ones are not.
                try
                {
                    // The visual filter is written first, so it is stored even when a missing page
                    // makes the next two lines throw.
                    pbiReportVisual.SavedFilters.VisualFilter = ConvertStringEmptytoNullValue(VisualFilters);
                    
                    pbiReportVisual.Page.SavedFilters.PageFilter = ConvertStringEmptytoNullValue(PageFilters);

                    pbiReportVisual.Page.SavedFilters.ReportFilter = ConvertStringEmptytoNullValue(ReportFilters);
                }
                catch
                {
                    // One message covers all three writes, so it does not say which filter failed.
                    UiMessageHelper.ShowError("Invalid Visual Filter.");
                }

                
            }



            // The form closes even after the error message, so the user cannot correct the text in
            // place.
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
        /// Stacks the report box at the top, the page box in the middle and the visual box at the
        /// bottom, with Save below them. This is the only place Save's Click is tied to
        /// SaveFilters.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditVisualFiltersForm));
            this.txtReportVisualFilters = new TextBoxX();
            this.stnSave = new ButtonX();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtReportPageFilters = new TextBoxX();
            this.txtReportFilters = new TextBoxX();
            this.SuspendLayout();
            // 
            // txtReportVisualFilters
            // 
            this.txtReportVisualFilters.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtReportVisualFilters.BackColor = Color.White;
            this.txtReportVisualFilters.Border.Class = "TextBoxBorder";
            this.txtReportVisualFilters.Border.CornerType = eCornerType.Square;
            this.txtReportVisualFilters.DisabledBackColor = Color.White;
            this.txtReportVisualFilters.ForeColor = Color.Black;
            this.txtReportVisualFilters.Location = new Point(5, 390);
            this.txtReportVisualFilters.Margin = new Padding(2);
            this.txtReportVisualFilters.Multiline = true;
            this.txtReportVisualFilters.Name = "txtReportVisualFilters";
            this.txtReportVisualFilters.ScrollBars = ScrollBars.Both;
            this.txtReportVisualFilters.Size = new Size(897, 150);
            this.txtReportVisualFilters.TabIndex = 0;
            this.txtReportVisualFilters.TextChanged += new EventHandler(this.TextBox1_TextChanged);
            // 
            // stnSave
            // 
            this.stnSave.AccessibleRole = AccessibleRole.PushButton;
            this.stnSave.Anchor = AnchorStyles.Right;
            this.stnSave.Location = new Point(809, 551);
            this.stnSave.Margin = new Padding(2);
            this.stnSave.Name = "stnSave";
            this.stnSave.Size = new Size(93, 27);
            this.stnSave.TabIndex = 1;
            this.stnSave.Text = "Save";
            this.stnSave.Click += new EventHandler(this.SaveFilters);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(5, 373);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Visual Filters";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(5, 191);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(62, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Page Filters";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(5, 10);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Report Filters";
            // 
            // txtReportPageFilters
            // 
            this.txtReportPageFilters.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtReportPageFilters.BackColor = Color.White;
            this.txtReportPageFilters.Border.Class = "TextBoxBorder";
            this.txtReportPageFilters.Border.CornerType = eCornerType.Square;
            this.txtReportPageFilters.DisabledBackColor = Color.White;
            this.txtReportPageFilters.ForeColor = Color.Black;
            this.txtReportPageFilters.Location = new Point(5, 208);
            this.txtReportPageFilters.Margin = new Padding(2);
            this.txtReportPageFilters.Multiline = true;
            this.txtReportPageFilters.Name = "txtReportPageFilters";
            this.txtReportPageFilters.ScrollBars = ScrollBars.Both;
            this.txtReportPageFilters.Size = new Size(897, 150);
            this.txtReportPageFilters.TabIndex = 6;
            // 
            // txtReportFilters
            // 
            this.txtReportFilters.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtReportFilters.BackColor = Color.White;
            this.txtReportFilters.Border.Class = "TextBoxBorder";
            this.txtReportFilters.Border.CornerType = eCornerType.Square;
            this.txtReportFilters.DisabledBackColor = Color.White;
            this.txtReportFilters.ForeColor = Color.Black;
            this.txtReportFilters.Location = new Point(5, 27);
            this.txtReportFilters.Margin = new Padding(2);
            this.txtReportFilters.Multiline = true;
            this.txtReportFilters.Name = "txtReportFilters";
            this.txtReportFilters.ScrollBars = ScrollBars.Both;
            this.txtReportFilters.Size = new Size(897, 150);
            this.txtReportFilters.TabIndex = 5;
            // 
            // EditVisualFiltersForm
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(907, 595);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtReportPageFilters);
            this.Controls.Add(this.txtReportFilters);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.stnSave);
            this.Controls.Add(this.txtReportVisualFilters);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(2);
            this.Name = "EditVisualFiltersForm";
            this.Text = "Edit Filters";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
