/*
 * Fills a grid with filter settings when the form loads and writes them back on OK. OnLoad calls
 * the virtual ReadFilterSettings, adds one row per entry and keeps the key/model pair in the row's
 * Tag. btOk_Click rebuilds a new dictionary from the rows and hands it to the virtual
 * SaveFilterSettings, so an entry whose row was deleted is not in what gets saved. Both virtuals
 * default to FilterSettingsStorage; a derived form overrides them and can call
 * HideVisualProperties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Extensions;
using DormeRia.PowerBI.Models;
using Newtonsoft.Json;

namespace DormeRia.PowerBI.Addins.FilterSettings
{
    /// <summary>
    /// Edits filter settings as rows of table, column, value and enabled. On its own it edits the
    /// document's settings; a derived form reads and saves those of one item instead.
    /// </summary>
    public class FilterSettingsBaseForm : CloseWithEscapeForm
    {
        public FilterSettingsBaseForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the note that the settings apply to the whole document.
        /// </summary>
        protected void HideVisualProperties()
        {
            lblDocumentScope.Visible = false;
        }

        public virtual Dictionary<string, PBIFilterSettingsModel> ReadFilterSettings()
        {
            return FilterSettingsStorage.ReadFilterSettings();
        }

        public virtual void SaveFilterSettings(Dictionary<string, PBIFilterSettingsModel> filterSettings)
        {
            FilterSettingsStorage.SaveFilterSettings(filterSettings);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            foreach (var pair in ReadFilterSettings())
            {
                // A null model still gets a row, with empty cells, so its key survives a save.
                var model = pair.Value ?? new PBIFilterSettingsModel();
                int index = gridFilters.Rows.Add(model.Table, model.Column, model.Value, model.Enabled);
                gridFilters.Rows[index].Tag = pair;
            }
        }

        /// <summary>
        /// A row keeps its key and the model's other values; a new row gets a new key. Rows with
        /// neither table nor column are left out.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so its text is read below.
            gridFilters.EndEdit();

            var filterSettings = new Dictionary<string, PBIFilterSettingsModel>();
            foreach (DataGridViewRow row in gridFilters.Rows)
            {
                if (row.IsNewRow)
                    continue;

                var table = Convert.ToString(row.Cells[colTable.Index].Value)?.Trim();
                var column = Convert.ToString(row.Cells[colColumn.Index].Value)?.Trim();
                if (string.IsNullOrEmpty(table) && string.IsNullOrEmpty(column))
                    continue;

                // Rows the user added have no Tag, so original is null and the row gets a new key
                // and a fresh model.
                var original = row.Tag as KeyValuePair<string, PBIFilterSettingsModel>?;
                // Starting from the stored model keeps the fields the grid does not show.
                var model = (PBIFilterSettingsModel)original?.Value?.Clone() ?? new PBIFilterSettingsModel();
                model.Table = table;
                model.Column = column;
                model.Value = Convert.ToString(row.Cells[colValue.Index].Value);
                // Comparing with true makes an empty or null cell count as disabled.
                model.Enabled = true.Equals(row.Cells[colEnabled.Index].Value);
                // A row is a basic filter, as the render merges it: the column takes one of the listed values.
                model.PBIFilterType = PBIFilterType.Table;
                // Each piece that parses as a long is kept as it is, and any other piece becomes a
                // JSON string; the pieces 5 and North give 5,"North".
                model.PBIFilterValuesInterpretation = string.Join(",", model.Value.SplitFromQuotationMarks().Select(v => long.TryParse(v, out _) ? v : JsonConvert.ToString(v)));

                // The "N" format is 32 hex digits without hyphens.
                filterSettings[original?.Key ?? Guid.NewGuid().ToString("N")] = model;
            }

            SaveFilterSettings(filterSettings);
            CloseDialog(DialogResult.OK);
        }

        private void InitializeComponent()
        {
            lblDocumentScope = new Label();
            gridFilters = new DataGridView();
            colTable = new DataGridViewTextBoxColumn();
            colColumn = new DataGridViewTextBoxColumn();
            colValue = new DataGridViewTextBoxColumn();
            colEnabled = new DataGridViewCheckBoxColumn();
            pnlButtons = new Panel();
            btOk = new Button();
            btCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)gridFilters).BeginInit();
            pnlButtons.SuspendLayout();
            SuspendLayout();
            // 
            // lblDocumentScope
            // 
            lblDocumentScope.Dock = DockStyle.Top;
            lblDocumentScope.Height = 30;
            lblDocumentScope.Padding = new Padding(6);
            lblDocumentScope.Text = "These filters apply to every Power BI item in this document.";
            // 
            // gridFilters
            // 
            colTable.HeaderText = "Table";
            colColumn.HeaderText = "Column";
            colValue.HeaderText = "Value";
            colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colEnabled.HeaderText = "Enabled";
            colEnabled.Width = 60;
            gridFilters.Columns.AddRange(new DataGridViewColumn[] { colTable, colColumn, colValue, colEnabled });
            gridFilters.Dock = DockStyle.Fill;
            gridFilters.BackgroundColor = Color.White;
            gridFilters.RowHeadersWidth = 24;
            gridFilters.DefaultValuesNeeded += (sender, e) => e.Row.Cells[colEnabled.Index].Value = true;
            // 
            // pnlButtons
            // 
            btOk.Text = "OK";
            btOk.Size = new Size(90, 28);
            btOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btOk.Location = new Point(384, 6);
            btOk.Click += btOk_Click;
            btCancel.Text = "Cancel";
            btCancel.Size = new Size(90, 28);
            btCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btCancel.Location = new Point(480, 6);
            btCancel.DialogResult = DialogResult.Cancel;
            // The panel has its width before the buttons anchored to its right edge join it.
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Size = new Size(576, 40);
            pnlButtons.Controls.Add(btOk);
            pnlButtons.Controls.Add(btCancel);
            // 
            // FilterSettingsBaseForm
            // 
            AcceptButton = btOk;
            CancelButton = btCancel;
            ClientSize = new Size(576, 320);
            Controls.Add(gridFilters);
            Controls.Add(lblDocumentScope);
            Controls.Add(pnlButtons);
            EscapeClose = true;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "Filter Settings";
            ((System.ComponentModel.ISupportInitialize)gridFilters).EndInit();
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        private Label lblDocumentScope;
        private DataGridView gridFilters;
        private DataGridViewTextBoxColumn colTable;
        private DataGridViewTextBoxColumn colColumn;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewCheckBoxColumn colEnabled;
        private Panel pnlButtons;
        private Button btOk;
        private Button btCancel;
    }
}
