/*
 * Provides a small dialog that image capture code can show while a capture runs, with ShowDialog
 * exposed through IImageCaptureCancelForm.
 */
using System;
using System.Windows.Forms;
using ELBETO.ImageCapture;

namespace ELBETO.AsureID.SDK
{
    public partial class ImageCaptureCancelForm : Form, IImageCaptureCancelForm
    {
        public ImageCaptureCancelForm()
        {
            InitializeComponent();
        }
        #region ------------- Event Functions ------------
        /// <summary>
        /// Public so capture code can attach it as an event handler. It sets DialogResult.OK before
        /// closing, which sets this close apart from hideButton: that button closes a modal dialog
        /// without a result, so ShowDialog reports Cancel.
        /// </summary>
        public void CloseForm(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void hideButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region IImageCaptureCancelForm Members

        DialogResult IImageCaptureCancelForm.ShowDialog()
        {
            return this.ShowDialog();
        }

        DialogResult IImageCaptureCancelForm.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }

        #endregion
    }
}
