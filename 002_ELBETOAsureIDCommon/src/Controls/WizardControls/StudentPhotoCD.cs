using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// The import wizard's page for a student photo CD: the CD's folder, and the template fields
    /// that take the photo and the student ID.
    /// </summary>
    public class StudentPhotoCD : XtraUserControl
    {
        private readonly TextEdit folderTextEdit = new TextEdit();
        private readonly ComboBoxEdit photoColumnComboBox = new ComboBoxEdit();
        private readonly ComboBoxEdit idColumnComboBox = new ComboBoxEdit();

        public StudentPhotoCD()
        {
            Size = new Size(420, 100);
            Controls.Add(new LabelControl { Name = "folderLabel", Text = "Photo CD folder:", Location = new Point(0, 4) });
            folderTextEdit.Name = "folderTextEdit";
            folderTextEdit.SetBounds(120, 0, 260, 22);
            var browseButton = new SimpleButton { Name = "browseButton", Text = "..." };
            browseButton.SetBounds(386, 0, 30, 22);
            browseButton.Click += (sender, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = FolderName })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        FolderName = dialog.SelectedPath;
                    }
                }
            };
            Controls.Add(new LabelControl { Name = "photoColumnLabel", Text = "Photo field:", Location = new Point(0, 38) });
            photoColumnComboBox.Name = "photoColumnComboBox";
            photoColumnComboBox.SetBounds(120, 34, 260, 22);
            Controls.Add(new LabelControl { Name = "idColumnLabel", Text = "Student ID field:", Location = new Point(0, 72) });
            idColumnComboBox.Name = "idColumnComboBox";
            idColumnComboBox.SetBounds(120, 68, 260, 22);
            foreach (ComboBoxEdit combo in new[] { photoColumnComboBox, idColumnComboBox })
            {
                combo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            }
            Controls.AddRange(new Control[] { folderTextEdit, browseButton, photoColumnComboBox, idColumnComboBox });
        }

        /// <summary>
        /// The folder the photo CD is read from.
        /// </summary>
        public string FolderName
        {
            get { return folderTextEdit.Text; }
            set { folderTextEdit.Text = value; }
        }

        /// <summary>
        /// The template's image fields offered for the photo.
        /// </summary>
        public List<string> ImageColumns
        {
            set { Fill(photoColumnComboBox, value); }
        }

        /// <summary>
        /// The template's data fields offered for the student ID.
        /// </summary>
        public List<string> DataColumns
        {
            set { Fill(idColumnComboBox, value); }
        }

        /// <summary>
        /// The chosen photo field; null when none is chosen.
        /// </summary>
        public string PhotoColumn
        {
            get { return photoColumnComboBox.SelectedItem as string; }
        }

        /// <summary>
        /// The chosen student ID field; null when none is chosen.
        /// </summary>
        public string IDColumn
        {
            get { return idColumnComboBox.SelectedItem as string; }
        }

        /// <summary>
        /// Whether the page serves an export rather than an import.
        /// </summary>
        public bool IsExport { get; set; }

        private static void Fill(ComboBoxEdit combo, List<string> names)
        {
            combo.Properties.Items.Clear();
            foreach (string name in names)
            {
                combo.Properties.Items.Add(name);
            }
            combo.SelectedIndex = names.Count > 0 ? 0 : -1;
        }
    }
}
