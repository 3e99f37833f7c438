/*
 * Fills combo boxes with evenly spaced integer options and selects one of them. GenerateOptions
 * builds items from start to stop by step, each holding its value, its text from the format
 * function and the list position it will take. The two FillComboSetValue overloads, one for a
 * DotNetBar ComboBoxItem and one for a WinForms ComboBox, append those items and select the one
 * matching the default value, or else the given index. SetValue repeats that selection on an
 * already filled ComboBoxItem.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins
{
    class ComboItemSeconds
    {
        public int Value { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Position of the item in the combo's list, which the selection code assigns to
        /// SelectedIndex.
        /// </summary>
        public int Index { get; internal set; }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Set SelectedIndex or Default index to SelectedValue
        /// </summary>
        /// <param name="cbox"></param>
        /// <param name="selectedValue"></param>
        /// <param name="defaultIndex"></param>
        public static void SetValue(ComboBoxItem cbox, int selectedValue, int defaultIndex)
        {
            // Every item in the list must be a ComboItemSeconds or the cast throws; with duplicate
            // values the first match wins.
            var item = cbox.Items.Cast<ComboItemSeconds>().FirstOrDefault(k => k.Value == selectedValue);
            cbox.SelectedIndex = item != null ? item.Index : defaultIndex;
        }

        /// <summary>
        /// Fills combo with options between start and stop with step and set default value
        /// </summary>
        /// <param name="cbox"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <param name="step"></param>
        /// <param name="defaultValue"></param>
        /// <param name="defaultIndex"></param>
        /// <param name="format"></param>
        public static void FillComboSetValue(ComboBoxItem cbox, int start, int stop, int step, int defaultValue, int defaultIndex, Func<int, string> format, bool clearItems = true)
        {
            if (clearItems)
                cbox.Items.Clear();

            // Starting the indexes at the current count keeps each Index equal to its list
            // position when existing items are kept. With 3 items already present, start 5, stop
            // 15 and step 5 give values 5, 10 and 15 at indexes 3, 4 and 5.
            var options = ComboItemSeconds.GenerateOptions(start, stop, step, cbox.Items.Count, format);
            cbox.Items.AddRange(options.ToArray());

            var item = options.FirstOrDefault(k => k.Value == defaultValue);
            cbox.SelectedIndex = item != null ? item.Index : defaultIndex;
        }
        public static void FillComboSetValue(ComboBox cbox, int start, int stop, int step, int defaultValue, int defaultIndex,  Func<int, string> format, bool clearItems = true)
        {
            if (clearItems)
                cbox.Items.Clear();

            var options = ComboItemSeconds.GenerateOptions(start, stop, step, cbox.Items.Count, format);
            cbox.Items.AddRange(options.ToArray());

            var item = options.FirstOrDefault(k => k.Value == defaultValue);
            cbox.SelectedIndex = item != null ? item.Index : defaultIndex;
        }

        /// <summary>
        /// Stop is inclusive and step is expected to be positive. Start 0, stop 10, step 5 yields
        /// 0, 5 and 10, while a start above stop yields an empty list. A null format leaves Text,
        /// and so ToString, null.
        /// </summary>
        private static List<ComboItemSeconds> GenerateOptions(int start, int stop, int step, int startIndex, Func<int, string> format)
        {
            var options = new List<ComboItemSeconds>();
            int i = start;
            int index = startIndex;
            while (i <= stop)
            {
                var opt = new ComboItemSeconds()
                {
                    Text = format != null ? format(i) : null,
                    Value = i,
                    Index = index
                };
                options.Add(opt);
                i += step;
                index++;
            }
            return options;
        }
    }
}
