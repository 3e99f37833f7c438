using System.Windows.Forms;
using DevComponents.DotNetBar.Metro;

namespace DormeRia.PowerBI.Addins.AddInBase.UI.Forms
{
    /// <summary>
    /// The close with escape used by forms with fixed sizes.
    /// </summary>
    public class CloseWithEscapeForm : MetroForm
    {
        #region Constants

        /// <summary>
        /// The mf by position.
        /// </summary>
        private const int MfByposition = 1024;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets a value indicating whether escape close.
        /// </summary>
        public bool EscapeClose { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="CloseWithEscapeForm" /> class.
        /// </summary>
        public CloseWithEscapeForm()
        {
            StartPosition = FormStartPosition.CenterScreen;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The close dialog.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        protected void CloseDialog(DialogResult result)
        {
            // DialogResult is set before Close so a caller of ShowDialog reads the intended
            // result.
            DialogResult = result;
            Close();
        }

        /// <summary>
        /// The process cmd key.
        /// </summary>
        /// <param name="msg">
        /// The msg.
        /// </param>
        /// <param name="keyData">
        /// The key data.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes with Cancel only when EscapeClose is set. The key is still passed to
            // the base class, so other handlers see it.
            if (EscapeClose &&
                keyData == Keys.Escape)
            {
                CloseDialog(DialogResult.Cancel);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}
