/*
 * Runs a card-data export from a dialog and keeps the dialog's settings between uses. The
 * constructor fills the key-field list from the template and then restores the saved settings. The
 * Export button validates the target file, builds a new CardDataExporter from the form's controls
 * and passes it the indexes of the records selected in the card database. The exporter's progress
 * and completion events are marshalled onto the UI thread with Invoke, and _runningExport tracks
 * whether Cancel should stop the export or close the form. On closing, any running export is
 * cancelled and every control's value is written to one config string that LoadFormData parses on
 * the next open.
 */
using DevExpress.XtraEditors;
using ELBETO.AsureID.Core.CardData;
using ELBETO.AsureID.DataEntry.Control.Properties;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataEntry.Control
{
    public partial class ExportRecordsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Separators for the saved settings string: each control becomes name, _equals, value,
        /// then _delimiter.
        /// </summary>
        string _equals = "==!!==";
        string _delimiter = "|bar|";
        private bool _runningExport = false;
        private Template.CardTemplate _cardTemplate;
        private CardDataExporter _cardDataExporter;

        /// <summary>
        /// Every template field is offered as a photo key field. If several report IsKeyField, the
        /// last one found is preselected; if none does, the first item is. LoadFormData runs
        /// afterwards, so a saved key-field choice overrides this default.
        /// </summary>
        public ExportRecordsForm(Template.CardTemplate Template)
        {
            InitializeComponent();
            _cardTemplate = Template;
            Template.DataField.ITemplateField keyField = null;
            foreach (Template.DataField.ITemplateField field in _cardTemplate.DataFieldManager)
            {
                this.ddlKeyField.Properties.Items.Add(field);
                if (field.IsKeyField)
                {
                    keyField = field;
                }
            }

            if (keyField != null)
            {
                this.ddlKeyField.SelectedItem = keyField;
            }
            else if (this.ddlKeyField.Properties.Items.Count > 0)
            {
                this.ddlKeyField.SelectedIndex = 0;
            }

            LoadFormData();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Path.GetDirectoryName of a bare name such as "out.csv" is empty, and
            // Directory.Exists of an empty string is false, so a file name without a folder gets
            // the invalid-path message.
            if (!string.IsNullOrEmpty(txtFileName.Text.ToString()))
            {
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(txtFileName.Text.ToString())))
                {
                    // Export stays disabled until the completion event re-enables it.
                    // _runningExport makes Cancel and FormClosing cancel the export instead of
                    // only closing.
                    btnExport.Enabled = false;
                    _runningExport = true;

                    // A new exporter is built on each run, so its event handlers are attached to
                    // that instance only.
                    _cardDataExporter = new CardDataExporter(_cardTemplate);
                    _cardDataExporter.ExportCompleteEvent += _cardDataExporter_ExportCompleteEvent;
                    _cardDataExporter.ExporterProgressEvent += _cardDataExporter_ExporterProgressEvent;
                    _cardDataExporter.FileName = txtFileName.Text;
                    // Index 0 of the export-type list means delimited output and any other index
                    // means Excel, the same mapping btnBrowseFile_Click uses for its filter.
                    _cardDataExporter.ExportFormat = ddlExportType.SelectedIndex == 0 ? CardDataExporter.ExportFileFormat.Delimited : CardDataExporter.ExportFileFormat.Excel;
                    _cardDataExporter.PhotoFolderPath = txtPhotoExportPath.Text;
                    _cardDataExporter.PhotoKeyFieldName = ((Template.DataField.ITemplateField)ddlKeyField.SelectedItem).Name;
                    _cardDataExporter.WriteHeader = chkWriteHeader.Checked;
                    _cardDataExporter.ExportPhotoNames = chkWritePhotoFileNames.Checked;
                    _cardDataExporter.IncludeSystemFields = chkIncludeSystemFields.Checked;

                    var selectedRecordsIndexList = _cardTemplate.CardDatabase.GetSelectedRecordIndexList();

                    _cardDataExporter.Export(selectedRecordsIndexList);
                }
                else
                {
                    XtraMessageBox.Show(Resources.strInvalidPath, Resources.strError, MessageBoxButtons.OK);
                }
            }
            else
            {
                XtraMessageBox.Show(Resources.fileNameError, Resources.strError, MessageBoxButtons.OK);
            }
            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel stays disabled until the completion event re-enables it, so a second cancel
            // request cannot be sent while the exporter stops.
            btnCancel.Enabled = false;
            if (_runningExport && this._cardDataExporter != null)
            {
                this._cardDataExporter.CancelExport();                
            }
            else
            {                          
                this.Close();
            }
        }

        private void _cardDataExporter_ExporterProgressEvent(object sender, CardDataExporter.ExporterProgressEventArgs e)
        {
            // The event may be raised off the UI thread, so the control updates are marshalled
            // with Invoke.
            this.Invoke(new MethodInvoker(() =>
            {
                lblRecordXofY.Text = string.Format("{0} / {1}", e.CurrentRecord, e.TotalRecords);
                // Integer percentage: record 25 of 200 gives 2500 / 200 = 12.
                progressBarControl1.Position = (e.CurrentRecord * 100) / e.TotalRecords;
            }));
        }

        private void _cardDataExporter_ExportCompleteEvent(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // Clearing the flag here returns Cancel to closing the form on its next click.
                _runningExport = false;
                this.btnExport.Enabled = this.btnCancel.Enabled = true;
            }));
        }

        private void ExportRecordsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The UI thread pauses for half a second after asking the exporter to cancel, before
            // the settings are saved and the form closes.
            if (_runningExport && this._cardDataExporter != null)
            {
                this._cardDataExporter.CancelExport();
                System.Threading.Thread.Sleep(500);
            }

            SaveFormData();
        }

        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtPhotoExportPath.Text = fbd.SelectedPath;
                }
            }
        }

        private void btnBrowseFile_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog())
            {
                if (ddlExportType.SelectedIndex == 0)
                {
                    sfd.Filter = "Comma Delimited File (*.csv)|*.csv|All Files (*.*)|*.*";
                }
                else
                {
                    sfd.Filter = "Excel File (*.xlsx)|*.xlsx|All Files (*.*)|*.*";
                }
                sfd.OverwritePrompt = true;
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtFileName.Text = sfd.FileName;
                }
            }
        }

        private void SaveFormData()
        {
            try
            {
                // Labels, buttons and the progress bar match no branch below, so they are written
                // as a name and separator with an empty value, for example
                // "labelControl1==!!==|bar|".
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                foreach (BaseControl ctl in this.Controls)
                {
                    sb.Append(ctl.Name);
                    sb.Append(_equals);


                    // ComboBoxEdit must be tested before TextEdit because it derives from
                    // TextEdit. Otherwise a combo box would be saved as plain text.
                    if (ctl is ComboBoxEdit)
                    {
                        sb.Append((ctl as ComboBoxEdit).SelectedItem.ToString());
                    }
                    else if (ctl is TextEdit)
                    {
                        sb.Append((ctl as TextEdit).Text);
                    }
                    else if (ctl is CheckEdit)
                    {
                        sb.Append((ctl as CheckEdit).Checked.ToString());
                    }

                    sb.Append(_delimiter);
                }

                // Any exception is logged and the settings are not saved.
                AppData.DA.Config.Update("ExportRecordsFormData", sb.ToString());
            }
            catch (Exception ex)
            {
                Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Error saving Form Data for Export Records");
                Common.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
            }
        }

        private void LoadFormData()
        {
            try
            {
                string formDataString = AppData.DA.Config.GetStringValue("ExportRecordsFormData");

                if (!string.IsNullOrEmpty(formDataString))
                {
                    // Both splits drop empty entries, so an entry with an empty value yields one
                    // part and fails the length check. This skips labels, buttons and blank text
                    // boxes.
                    foreach (string keyValuePair in formDataString.Split(new string[] { _delimiter }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] parts = keyValuePair.Split(new string[] { _equals }, StringSplitOptions.RemoveEmptyEntries);

                        if (parts.Length == 2)
                        {
                            // The first control whose Name matches gets the value, and the search
                            // stops there.
                            foreach (BaseControl ctl in this.Controls)
                            {
                                if (ctl.Name == parts[0])
                                {
                                    if (ctl is ComboBoxEdit)
                                    {
                                        foreach (object item in (ctl as ComboBoxEdit).Properties.Items)
                                        {
                                            // A combo box is restored by matching the saved text
                                            // against each item's ToString. If no item matches,
                                            // the current selection is kept, such as the key field
                                            // chosen in the constructor.
                                            if (item.ToString() == parts[1])
                                            {
                                                (ctl as ComboBoxEdit).SelectedItem = item;
                                                break;
                                            }
                                        }
                                    }
                                    else if (ctl is TextEdit)
                                    {
                                        (ctl as TextEdit).Text = parts[1];
                                    }
                                    else if (ctl is CheckEdit)
                                    {
                                        (ctl as CheckEdit).Checked = bool.Parse(parts[1]);
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse failure, such as a check-box value bool.Parse cannot read, stops the
                // restore, so entries after it keep their defaults.
                Common.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Error loading Form Data for Export Records");
                Common.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
            }
        }
    }
}
