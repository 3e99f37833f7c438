// Stand-in for the DotNetBar WinForms library (DevComponents.DotNetBar2): its message boxes. MessageBoxEx shows the
// WinForms message box; TaskDialog shows a small modal form with the header, the text, the check box of its
// command and an OK button. The icon and the look are ignored.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            => MessageBox.Show(text, caption, buttons, icon);

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool topMost)
            => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
    }

    public class TaskDialogInfo
    {
        public string Title { get; set; }
        public string Header { get; set; }
        public string Text { get; set; }
        public bool FormCloseEnabled { get; set; }

        /// <summary>Its Text labels the dialog's check box, which shows and sets its Checked.</summary>
        public Command CheckBoxCommand { get; set; }

        // Looks: kept and ignored.
        public eTaskDialogIcon TaskDialogIcon { get; set; }
        public eTaskDialogButton DialogButtons { get; set; }
    }

    public static class TaskDialog
    {
        public static void Show(TaskDialogInfo info)
        {
            using (var form = new Form())
            {
                form.Text = info.Title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.ControlBox = info.FormCloseEnabled;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                panel.Controls.Add(new Label { Text = info.Header, AutoSize = true, Font = new Font(form.Font, FontStyle.Bold) });
                panel.Controls.Add(new Label { Text = info.Text, AutoSize = true, MaximumSize = new Size(420, 0) });
                var command = info.CheckBoxCommand;
                if (command != null)
                {
                    var box = new CheckBox { Text = command.Text, Checked = command.Checked, AutoSize = true };
                    box.CheckedChanged += (s, e) =>
                    {
                        command.Checked = box.Checked;
                        command.Execute();
                    };
                    panel.Controls.Add(box);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                panel.Controls.Add(ok);
                form.AcceptButton = ok;
                form.Controls.Add(panel);
                form.ShowDialog();
            }
        }
    }
}
