/*
 * Wraps a CultureInfo as a list item that shows its display name, and selects the item with a
 * given LCID in a ComboBoxEx.
 */
using DevComponents.DotNetBar.Controls;
using System.Globalization;
using System.Linq;

namespace DormeRia.PowerBI.Addins
{
    class MyCultureInfo
    {
        public MyCultureInfo(CultureInfo ci)
        {
            Name = ci.DisplayName;
            LCID = ci.LCID;
        }
        public int LCID { get; set; }
        public string Name { get; set; }

        public static void SelectCultureInComboBoxByLCID(ComboBoxEx ctrl, int lcid)
        {
            // Only items of this type are checked; the first match is selected, and if none
            // matches the current selection stays as it was.
            foreach (var i in ctrl.Items.OfType<MyCultureInfo>())
            {
                if (i.LCID == lcid)
                {
                    ctrl.SelectedItem = i;
                    return;
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
