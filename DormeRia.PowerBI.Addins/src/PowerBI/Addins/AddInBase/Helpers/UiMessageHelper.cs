/*
 * Shows the add-in's message boxes and error dialogs, using AddInTitle as the caption for the
 * standard boxes. Warnings and errors go through ErrorForm, which is disposed once its dialog
 * closes. Info boxes use DotNetBar's MessageBoxEx, and questions use the standard MessageBox.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Helpers;

namespace DormeRia.PowerBI.Addins.AddInBase.Helpers
{
    // This include only MessageBoxes and Dialogs that refer to Addin UI behaviour independently of BI document
    internal static class UiMessageHelper
    {
        /// <summary>
        /// Caption for the message boxes below; GlobalContext.StartupContext sets it from the
        /// startup title.
        /// </summary>
        public static string AddInTitle { get; set; }

        // *** Warnings ***
        public static void ShowWarning(string message, params object[] args)
        {
            // The message is formatted only when args are given, so literal braces in an
            // unformatted warning are shown as written.
            using (var frm = new ErrorForm(args.Length > 0 ? string.Format(message, args) : message))
            {
                frm.ShowDialog();
            }
        }

        // *** Errors ***
        public static void ShowError(Exception ex)
        {
            using (var frm = new ErrorForm(ex))
            {
                frm.ShowDialog();
            }
        }

        public static void ShowError(string message, string details)
        {
            using (var frm = new ErrorForm(message, details))
            {
                frm.ShowDialog();
            }
        }

        public static void ShowError(string message)
        {
            using (var frm = new ErrorForm(message, string.Empty))
            {
                frm.ShowDialog();
            }
        }

        // *** Info ***

        public static void ShowInfo(string message)
        {
            // Goes through string.Format with no arguments, so braces in the message must be
            // doubled, e.g. "{{x}}" shows as "{x}".
            ShowInfo(message, new object[] { });
        }

        public static void ShowInfo(IWin32Window owner, string message)
        {
            ShowInfo(message, new object[] { });
        }

        public static void ShowInfo(string message, params object[] args)
        {
            MessageBoxEx.Show(string.Format(message, args), AddInTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowInfo(Control owner, string message, params object[] args)
        {
            // Shows the box through owner.SafeInvoke, with owner as the parent window.
            owner.SafeInvoke(() =>
                {
                    MessageBoxEx.Show(owner, string.Format(message, args), AddInTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, true);
                });
        }

        // *** Questions ***

        public static DialogResult ShowQuestion(string message)
        {
            return ShowQuestion(message, new object[] { });
        }

        public static DialogResult ShowQuestion(string message, params object[] args)
        {
            // Returns the raw DialogResult; AskYesNo asks the same Yes/No question with a warning
            // icon and reduces the answer to true only for Yes.
            return MessageBox.Show(string.Format(message, args), AddInTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static bool AskYesNo(string message, params object[] args)
        {
            return MessageBox.Show(string.Format(message, args), AddInTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }
    }
}
