/*
 * Lets the user type a custom date format and preview it. Each text change formats the current
 * date and time with the typed text and shows the result. Save copies the text into _newDateFormat
 * and records OK in _dialogResult, while Cancel records Cancel.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class NewDateFormatForm : XtraForm
    {
        public string _newDateFormat { get; set; }
        public DialogResult _dialogResult { get; set; }
        public bool IsValid { get; set; }
        public NewDateFormatForm()
        {
            InitializeComponent();
        }
        private void saveButton_Click(object sender, EventArgs e)
        {
            _newDateFormat = DateFormatTextEdit.Text;
            _dialogResult = DialogResult.OK;
        }

        private void DateFormatTextEdit_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(DateFormatTextEdit.Text))
            {
                try
                {
                    // If formatting throws, the exception is ignored and the preview keeps its
                    // previous text.
                    lblPreview.Text = System.DateTime.Now.ToString(DateFormatTextEdit.Text);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                lblPreview.Text = "";
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            _dialogResult = DialogResult.Cancel;
        }
    }
}
