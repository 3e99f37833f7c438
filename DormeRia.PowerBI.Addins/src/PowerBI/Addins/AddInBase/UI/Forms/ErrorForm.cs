/*
 * Shows an error dialog built on CloseWithEscapeForm. The message-and-details constructor runs
 * Execute, which may replace the message with a friendly one from UserFriendlyMessages when the
 * details contain a known tag. The exception constructor passes the exception's message and full
 * ToString text, so type names can match tags, and it also shows the Copy and Diagnostic buttons.
 */
using System;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins.AddInBase.UI.Forms
{
    internal partial class ErrorForm : CloseWithEscapeForm
    {
        #region Fields

        private UserFriendlyMessage _userFriendlyMessage;

        #endregion

        #region Constructors and Destructors

        public ErrorForm()
        {
            InitializeComponent();
        }

        public ErrorForm(string message, string details) : this()
        {
            Execute(message, details);
        }

        public ErrorForm(Exception ex)
            : this(ex.Message, ex.ToString())
        {
            btDiagnostic.Visible = btCopyError.Visible = true;
        }

        /// <summary>
        /// Hides the details box but, unlike Execute with empty details, does not shrink the form.
        /// </summary>
        public ErrorForm(string message)
            : this()
        {
            txtErrorDescription.Visible = false;
            grpErrorDescription.Visible = false;

            lblMessage.Text = message;
        }

        #endregion
        #region Methods
        private void SetComponentsInvisible()
        {
            grpErrorDescription.Visible = false;
        }

        private void Execute(string message, string details)
        {
            _userFriendlyMessage = UserFriendlyMessages.GetUserFriendlyMessage(details);

            if (_userFriendlyMessage != null)
            {
                message = _userFriendlyMessage.Message;
            }

            // With no details, the group box is hidden and the form shrinks by its height (125
            // pixels at design size), so no blank gap remains.
            if (String.IsNullOrEmpty(details))
            {
                SetComponentsInvisible();
                Height = Height - grpErrorDescription.Size.Height;
            }
            else
            {
                txtErrorDescription.Text = details;
            }

            lblMessage.Text = message;
        }

        #endregion

        #region Event Handling

        private void btCopyError_Click(object sender, EventArgs e)
        {
            // The true argument keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(txtErrorDescription.Text, true);
        }

        private void btDiagnostic_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
