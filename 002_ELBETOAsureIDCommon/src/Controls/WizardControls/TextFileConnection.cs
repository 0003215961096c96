using ELBETO.AsureID.Common.Properties;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// Text or CSV file-specific configuration controls
    /// </summary>
    public partial class TextFileConnection : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// TextFile DBPath
        /// </summary>
        public string FileName
        {
            set { this.txtTextFileDBPath.Text = value; }
            get { return txtTextFileDBPath.Text; }
        }


        /// <summary>
        /// Text delimiter string 
        /// </summary>
        public char TextFileDelimiter
        {
            set { this.txtTextDelimiter.Text = value.ToString(); }
            // An empty box falls back to the culture's list separator. MaxLength is 1, so this
            // reads the only character.
            get { return this.txtTextDelimiter.Text.Length > 0 ? this.txtTextDelimiter.Text.ToCharArray(0, 1)[0] : CultureInfo.CurrentCulture.TextInfo.ListSeparator[0]; }
        }

        /// <summary>
        /// TextFile header status
        /// </summary>
        public bool ContainsHeaderRow
        {
            set { this.CheckEditHeaderRow.Checked = value; }
            get { return this.CheckEditHeaderRow.Checked; }
        }

        /// <summary>
        /// TextFile Update
        /// </summary>
        public bool isUpdate
        {
            // Any assignment, true or false, locks the path box and Browse button. There is no
            // getter.
            set
            {
                this.txtTextFileDBPath.Enabled = false;
                this.btnBrowse.Enabled = false;
            }
        }

        public TextFileConnection()
        {
            // The delimiter defaults to the culture's list separator, for example "," for en-US
            // and ";" in many European cultures.
            InitializeComponent();

            //set the default delimiter value to the current culture's list separator
            this.txtTextDelimiter.Text = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
        }

        /// <summary>
        /// text file selection
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = Resources.FileFilterTextFile;
                fileDialog.Multiselect = false;
                // Cancelling the dialog keeps the existing path.
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtTextFileDBPath.Text = fileDialog.FileName;
                }
            }
        }
    }
}
