/*
 * Shows a modal dialog where the user picks a source folder, the data column that names each image
 * file, an image format, and whether that column already holds full file names. One constructor
 * lists the columns and preselects RecordID when present. The other also prefills the inputs from
 * a Linker. What the user sees stays in the controls until OK checks the folder box and copies the
 * values into backing fields, which the caller reads through the properties after a DialogResult
 * of OK. The image format is applied in the Load handler, so it must be set before the dialog is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ELBETO.AsureID.ImportExportUtil;
using ELBETO.AsureID.DataImportWizard.Properties;

using DevExpress.XtraEditors;

namespace ELBETO.AsureID.DataImportWizard
{
    /// <summary>
    /// Dialog that collects the image folder, the column naming each file, the image format, and
    /// whether that column holds full file names.
    /// </summary>
    public class xtraFileImportForm : XtraForm
    {
        /// <summary>
        /// These hold the values confirmed by OK, and the getters return them rather than the live
        /// control state.
        /// </summary>
        private String _RootPath;
        private String _FileNameColumn;
        private Linker.ImgType _ImgFormat;
        private bool _ColContainsActualNames;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.TextEdit txtFolderToImportFrom;
        private DevExpress.XtraEditors.SimpleButton btnBrowseForFolder;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxColumnContainingFileReference;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxImageType;
        private DevExpress.XtraEditors.CheckEdit chkColumnContainsActualNames;

        /// <summary>
        /// This constructor leaves the backing fields unset. Until OK is pressed, the string
        /// properties return null, ColContainsActualNames returns false and ImgFormat returns the
        /// enum default.
        /// </summary>
        public xtraFileImportForm(List<ColumnInfo> Columns)
        {

            InitializeComponent();

            foreach (ColumnInfo column in Columns)
            {
                // Only the column names are listed, in the order given, so OK later returns a name
                // string rather than a ColumnInfo.
                comboBoxColumnContainingFileReference.Properties.Items.Add(column.Name);
            }

            //Set a good default for our combobox.
            if (comboBoxColumnContainingFileReference.Properties.Items.Contains("RecordID"))
            {
                //if we have a column named RecordID then we should probably use that.
                this.comboBoxColumnContainingFileReference.SelectedItem = "RecordID";
            }
            else
            {
                //If not, just select the first option.
                this.comboBoxColumnContainingFileReference.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Link is only read here. Its four import settings prefill the dialog, and the getters
        /// return those same values if the user cancels.
        /// </summary>
        public xtraFileImportForm(List<ColumnInfo> Columns, ref Linker Link)
        {
            // This must run first, because the property setters below write into the controls it
            // creates.
            InitializeComponent();


            foreach (ColumnInfo column in Columns)
            {
                comboBoxColumnContainingFileReference.Properties.Items.Add(column.Name);
            }

            // This selects a fallback before FileNameColumn replaces the shown text with the
            // stored column.
            this.comboBoxColumnContainingFileReference.SelectedIndex = 0;
            this.ImgFormat = Link.FileImportExtension;
            // Setting the check box raises CheckedChanged when the value changes, so a true value
            // disables the image type combo before the form appears.
            ColContainsActualNames = Link.ColumnContainsActualNames;
            RootPath = Link.FileImportPath;
            FileNameColumn = Link.FileImportColumnForName;
        }

        public String RootPath
        {
            set
            {
                _RootPath = value;
                // Later edits typed into the text box or chosen through the browser reach
                // _RootPath only when OK is pressed.
                this.txtFolderToImportFrom.Text = value;
            }
            get
            {
                return _RootPath;
            }
        }
        public String FileNameColumn
        {
            set
            {
                _FileNameColumn = value;
                comboBoxColumnContainingFileReference.Text = value;
            }
            get
            {
                return _FileNameColumn;
            }
        }
        public Linker.ImgType ImgFormat
        {
            // Only the field is stored here. The image type combo is filled and set from this
            // value in the Load handler.
            set
            {
                _ImgFormat = value;
            }
            get
            {
                return _ImgFormat;
            }
        }

        public bool ColContainsActualNames
        {
            set
            {
                _ColContainsActualNames = value;
                this.chkColumnContainsActualNames.Checked = value;
            }
            get
            {
                return _ColContainsActualNames;
            }
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only an empty path is rejected here. A typed path is not checked for existence.
            if (String.IsNullOrEmpty(this.txtFolderToImportFrom.Text))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
              Resources.ErrorSelectAPath,
              Resources.Error,
              MessageBoxButtons.OK,
              MessageBoxIcon.Warning);
                return;
            }

            // The fields are written directly because the controls already show these values, and
            // the setters would only write them back.
            _RootPath = this.txtFolderToImportFrom.Text;
            // This reads the selected list item, so the stored name is one of the column names
            // added in the constructor rather than free text.
            _FileNameColumn = comboBoxColumnContainingFileReference.SelectedItem.ToString();
            // This cast depends on the combo's item order from the Load handler matching
            // Linker.ImgType: JPG is index 0, GIF 1, BMP 2, TIFF 3, PICT 4. Reordering either side
            // breaks it.
            _ImgFormat = (Linker.ImgType)comboBoxImageType.SelectedIndex;
            // The image type is still read while its combo is disabled.
            _ColContainsActualNames = this.chkColumnContainsActualNames.Checked;

            // Setting DialogResult closes the modal dialog, while the early return above keeps it
            // open.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the backing fields as they were, so the getters keep returning the
            // values the constructor set. The designer also makes this the form's CancelButton, so
            // pressing Escape ends up here too.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnBrowseForFolder_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog WhereTo = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Only an existing folder is used as the browser's starting point.
                if (!String.IsNullOrEmpty(this.txtFolderToImportFrom.Text) && System.IO.Directory.Exists(this.txtFolderToImportFrom.Text))
                {
                    WhereTo.SelectedPath = this.txtFolderToImportFrom.Text;
                }
                // With the new folder button hidden, the user can only pick a folder that already
                // exists.
                WhereTo.ShowNewFolderButton = false;

                // If the browser is cancelled, the text box keeps its previous path.
                if (WhereTo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.txtFolderToImportFrom.Text = WhereTo.SelectedPath;
                }
            }
        }

        private void xtraFileImportForm_Load(object sender, EventArgs e)
        {
            this.comboBoxImageType.Properties.Items.Add(Resources.ImportImageJPG);
            this.comboBoxImageType.Properties.Items.Add(Resources.ImportImageGIF);
            this.comboBoxImageType.Properties.Items.Add(Resources.ImportImageBMP);
            this.comboBoxImageType.Properties.Items.Add(Resources.ImportImageTIFF);
            this.comboBoxImageType.Properties.Items.Add(Resources.ImportImagePICT);

            // This runs at Load, so ImgFormat must be set before the form is shown. With the first
            // constructor it is still the enum default 0, which selects the first item.
            this.comboBoxImageType.SelectedIndex = Convert.ToInt16(this.ImgFormat);
        }

        private void chkColumnContainsActualNames_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box disables the format choice and unchecking re-enables it. For
            // example, a Linker whose ColumnContainsActualNames is true opens the dialog with the
            // format combo greyed out.
            this.comboBoxImageType.Enabled = !this.chkColumnContainsActualNames.Checked;
        }

        /// <summary>
        /// When disposing is true, the designer's component container is disposed along with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies their captions, positions and sizes from the form's
        /// resource file, then wires the click, CheckedChanged and Load handlers. AcceptButton
        /// makes Enter run btnOK_Click with its path check. With ControlBox off the window shows no
        /// close box, which leaves OK, Cancel or Escape to end the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xtraFileImportForm));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.txtFolderToImportFrom = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowseForFolder = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxColumnContainingFileReference = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxImageType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkColumnContainsActualNames = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderToImportFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxColumnContainingFileReference.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxImageType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColumnContainsActualNames.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtFolderToImportFrom
            // 
            resources.ApplyResources(this.txtFolderToImportFrom, "txtFolderToImportFrom");
            this.txtFolderToImportFrom.Name = "txtFolderToImportFrom";
            // 
            // btnBrowseForFolder
            // 
            resources.ApplyResources(this.btnBrowseForFolder, "btnBrowseForFolder");
            this.btnBrowseForFolder.Name = "btnBrowseForFolder";
            this.btnBrowseForFolder.Click += new System.EventHandler(this.btnBrowseForFolder_Click);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // comboBoxColumnContainingFileReference
            // 
            resources.ApplyResources(this.comboBoxColumnContainingFileReference, "comboBoxColumnContainingFileReference");
            this.comboBoxColumnContainingFileReference.Name = "comboBoxColumnContainingFileReference";
            this.comboBoxColumnContainingFileReference.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxColumnContainingFileReference.Properties.Buttons"))))});
            this.comboBoxColumnContainingFileReference.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // comboBoxImageType
            // 
            resources.ApplyResources(this.comboBoxImageType, "comboBoxImageType");
            this.comboBoxImageType.Name = "comboBoxImageType";
            this.comboBoxImageType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxImageType.Properties.Buttons"))))});
            this.comboBoxImageType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // chkColumnContainsActualNames
            // 
            this.chkColumnContainsActualNames.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkColumnContainsActualNames, "chkColumnContainsActualNames");
            this.chkColumnContainsActualNames.Name = "chkColumnContainsActualNames";
            this.chkColumnContainsActualNames.Properties.Caption = resources.GetString("chkColumnContainsActualNames.Properties.Caption");
            this.chkColumnContainsActualNames.CheckedChanged += new System.EventHandler(this.chkColumnContainsActualNames_CheckedChanged);
            // 
            // xtraFileImportForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.chkColumnContainsActualNames);
            this.Controls.Add(this.comboBoxImageType);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.comboBoxColumnContainingFileReference);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnBrowseForFolder);
            this.Controls.Add(this.txtFolderToImportFrom);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.LookAndFeel.UseWindowsXPTheme = true;
            this.Name = "xtraFileImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.xtraFileImportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderToImportFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxColumnContainingFileReference.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxImageType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColumnContainsActualNames.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
