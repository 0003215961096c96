/*
 * Shows a modal message box with an icon, a message, an optional Details button that opens the
 * extra text in a second box, and an optional "apply to all" check box whose state is kept in
 * ApplyToAll. All the static Show overloads end in the four-argument overload, which builds the
 * form with the check box hidden, shows it centred and disposes it once it closes. Only a caller
 * that builds the form itself can show the check box, then call the instance Show and read
 * ApplyToAll afterwards. The exception overloads turn the exception message into the text through
 * a resource format string and use the inner exception's text as the details.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraWizard;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;

namespace ELBETO.AsureID.Common
{
    public partial class DetailMessageBox : XtraForm
    {
        #region Members Bool
        private string _details;
        /// <summary>
        /// Follows the check box through chkApply_CheckedChanged and stays false unless the user
        /// ticks it.
        /// </summary>
        private bool _applyToAll;
        #endregion Members

        #region Constructor
        public DetailMessageBox(string text, string caption, DetailMessageBoxIcon icon, string details, bool showApply)
        {
            InitializeComponent();

            //Text
            this.Text = caption;

            //Message
            lblMessage.Text = text;

            //Icon
            Icon image;
            // Any icon value not matched below falls back to the Information icon. Each branch
            // asks for a 30x30 copy of the matching system icon.
            if (icon.Equals(DetailMessageBoxIcon.Application))
            {
                image = new Icon(SystemIcons.Application, 30, 30);
            }
            else if (icon.Equals(DetailMessageBoxIcon.Asterisk))
            {
                image = new Icon(SystemIcons.Asterisk, 30, 30);
            }
            else if (icon.Equals(DetailMessageBoxIcon.Error))
            {
                image = new Icon(SystemIcons.Error, 30, 30);
            }
            else if (icon.Equals(DetailMessageBoxIcon.Exclamation))
            {
                image = new Icon(SystemIcons.Exclamation, 30, 30);
            }
            else if (icon.Equals(DetailMessageBoxIcon.Hand))
            {
                image = new Icon(SystemIcons.Hand, 30, 30);
            }
            else if (icon.Equals(DetailMessageBoxIcon.Information))
            {
                image = new Icon(SystemIcons.Information, 30, 30);
            }
            else if (icon.Equals(DetailMessageBoxIcon.Question))
            {
                image = new Icon(SystemIcons.Question, 30, 30);
            }
            else if (icon.Equals(DetailMessageBoxIcon.Warning))
            {
                image = new Icon(SystemIcons.Warning, 30, 30);
            }
            else
            {
                image = new Icon(SystemIcons.Information, 30, 30);
            }
            // PictureBox.Image takes an Image, so the icon is turned into a bitmap first.
            pictureBox1.Image = image.ToBitmap();

            //Apply to all checkbox
            chkApply.Visible = showApply;

            //Details
            _details = details;
            // The Details button appears only when there is detail text, so the overloads that
            // pass string.Empty show no button. Because Equals is called on details, it must not
            // be null.
            btnDetails.Visible = !details.Equals(string.Empty);
        }
        #endregion Constructor

        #region Properties
        [Browsable(false)]
        public bool ApplyToAll
        {
            get { return _applyToAll; }
            set { _applyToAll = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// For callers that build the form themselves, for example with showApply true. They read
        /// ApplyToAll after this returns and must dispose the form.
        /// </summary>
        public DialogResult Show()
        {
            StartPosition = FormStartPosition.CenterScreen;
            return ShowDialog();
        }

        /// <summary>
        /// Uses only the inner exception's Message as the details, while the DBException overloads
        /// use the inner exception's full ToString text.
        /// </summary>
        public static DialogResult Show(OutOfMemoryException ex, string caption)
        {
            string innerExceptionMessage = string.Empty;
            if (ex.InnerException != null)
            {
                innerExceptionMessage = ex.InnerException.Message;
            }
            return Show(string.Format(Properties.Resources.OutOfMemoryErrorString, ex.Message), caption, DetailMessageBoxIcon.Error, innerExceptionMessage);
        }

        /// <summary>
        /// Shows the box with an empty caption.
        /// </summary>
        public static DialogResult Show(Exceptions.DBException dex)
        {
            string innerExceptionMessage = string.Empty;
            if (dex.InnerException != null)
            {
                innerExceptionMessage = dex.InnerException.ToString();
            }
            return Show(string.Format(Properties.Resources.DataBaseErrorString, dex.Message), string.Empty, DetailMessageBoxIcon.Error, innerExceptionMessage);
        }

        public static DialogResult Show(Exceptions.DBException dex, string caption)
        {
            string innerExceptionMessage = string.Empty;
            if (dex.InnerException != null)
            {
                innerExceptionMessage = dex.InnerException.ToString();
            }
            return Show(string.Format(Properties.Resources.DataBaseErrorString, dex.Message), caption, DetailMessageBoxIcon.Error, innerExceptionMessage);
        }

        public static DialogResult Show(string text)
        {
            return Show(text, string.Empty, DetailMessageBoxIcon.Information, string.Empty);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, DetailMessageBoxIcon.Information, string.Empty);
        }

        public static DialogResult Show(string text, string caption, DetailMessageBoxIcon icon)
        {
            return Show(text, caption, icon, string.Empty);
        }

        public static DialogResult Show(string text, string caption, DetailMessageBoxIcon icon, string details)
        {
            DialogResult result;
            // The result is saved inside the using block, so the form is disposed only after
            // ShowDialog returns. showApply is false here, so the check box stays hidden.
            using (DetailMessageBox messageBox = new DetailMessageBox(text, caption, icon, details, false))
            {
                messageBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                result = messageBox.ShowDialog();
            }
            return result;
        }
        #endregion Methods

        #region Event Handlers
        private void btnDetails_Click(object sender, EventArgs e)
        {
            // The caption adds " Details" to the form's title, so a box titled "Error" opens
            // "Error Details".
            XtraMessageBox.Show(_details, string.Format("{0} Details", this.Text), MessageBoxButtons.OK);
        }

        private void chkApply_CheckedChanged(object sender, EventArgs e)
        {
            _applyToAll = chkApply.Checked;
        }
        #endregion Event Handlers
    }
}
