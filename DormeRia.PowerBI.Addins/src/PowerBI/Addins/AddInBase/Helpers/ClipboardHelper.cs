/*
 * Turns tab-separated text on the clipboard into a DataTable of string columns, one row per
 * non-empty line.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DormeRia.Framework.Common.Extensions;

namespace DormeRia.PowerBI.Addins.AddInBase.Helpers
{
    public static class ClipboardHelper
    {
        public static DataTable GetTable()
        {
            var dataObject = (DataObject)Clipboard.GetDataObject();
            if (!dataObject.GetDataPresent(DataFormats.Text))
            {
                return null;
            }

            var lines = dataObject.GetData(DataFormats.Text).ToString()
                       .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                       .Select(s => s.Split('\t'));

            var columnCount = lines.Any() ? lines.Max(s => s.Length) : 0;

            // No text on the clipboard, or text with no non-empty lines, yields null rather than
            // an empty table.
            if (columnCount == 0)
            {
                return null;
            }

            var result = new DataTable("Clipboard");

            for (int i = 0; i < columnCount; i++)
            {
                result.Columns.Add(new DataColumn("Column{0}".FormatText(i + 1), typeof(string)));
            }

            foreach (var line in lines)
            {
                // Each line's fields fill columns from the left, and the widest line sets the
                // column count; a shorter line, e.g. "c" beside "a\tb", leaves Column2 empty.
                result.Rows.Add(line);
            }

            return result;
        }
    }
}
