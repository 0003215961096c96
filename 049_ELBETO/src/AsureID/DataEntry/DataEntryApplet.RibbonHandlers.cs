/*
 * Ribbon click handlers of the data-entry applet, most of which pass straight through to
 * dataEntryControl, which holds the open template and its records. The applet adds permission
 * checks, license checks and button enabling around those calls. Opening a template or data view
 * goes through UpdateActiveTemplate or UpdateActiveDataView, which then call
 * UpdateTemplateMenuOptions to set the title, the button states and the shared flags
 * m_templateHasImageFields and m_TemplateHasiDirectorField. Global find keeps a single modeless
 * dialog whose result double-click may reopen a template and then locate the chosen key. Capture
 * handlers save, refresh and update the preview after each capture, and view-mode handlers store
 * the chosen view in config.
 */
using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Data;

using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;

using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Core;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using static ELBETO.AsureID.CardData.CardSearch;
using ELBETO.AsureID.DataEntry.Control;
using ELBETO.AsureID.DataImportWizard;
using Garderio.AsureID.ExportWizard;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.AsureID.DataMapping;

using PhotoFile = ELBETO.ImageCapture.PhotoFile;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// The DataEntry applet is what manages the main window where cards get added and edited.
    /// Card can also be viewed and printed from here.
    /// </summary>
    public partial class DataEntryApplet : RibbonApp.RibbonAppletForm
    {
        #region Private methods
        /// <summary>
        /// Opens a template by file name through dataEntryControl. On success it makes the file the
        /// active template, sets title and buttons, puts it at the recent list and saves that list,
        /// then stores it as LastTemplateUsed. On failure it clears the image flag and turns the
        /// ribbon buttons off. The global-find handler relies on ActiveTemplate changing only on
        /// success.
        /// </summary>
        private void UpdateActiveTemplate(string fileName)
        {
            try
            {
                // Any exception from opening the template is shown by the catch below, leaving
                // the active template, recent list and config unchanged.
                bool result = dataEntryControl.OpenTemplate(fileName);

                // This follows CurrentTemplate rather than result, so the hint reflects whatever
                // template the control holds after the attempt, whichever way the open went.
                this.lblOpenTemplateMessage.Visible = (dataEntryControl.CurrentTemplate == null);

                if (result)
                {
                    // FindControl_ResultRecordDoubleClicked compares against this value to decide
                    // whether a reopen is needed and whether to search afterwards.
                    this.ActiveTemplate = fileName;
                    UpdateTemplateMenuOptions(fileName);
                    this.m_openRecentControl.AddRecentItem(new ELBETO.RibbonApp.RecentDocument(fileName));
                    // The recent item is added first, so the saved list already contains this
                    // file.
                    this.SaveRecentItems();

                    // Update config settings
                    ELBETO.AsureID.AppData.DA.Config.Update("LastTemplateUsed", fileName);
                }
                else
                {
                    // A failed open leaves no template: its buttons go off as before the first
                    // open, so nothing prints or edits a template that is not open.
                    m_templateHasImageFields = false;
                    EnableAllRibbonButtons(false);
                    // Passing null gives a title caption with no file name. The enable states set
                    // there still follow dataEntryControl.CurrentTemplate and not the null
                    // argument.
                    UpdateTemplateMenuOptions(null);
                }
            }
            catch(Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Properties.Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Derives the title and the enable state of the print, preview, encode, sheet-settings and
        /// acquire buttons from the license level, whether a template is loaded, and what that
        /// template contains. Example: an Enterprise license with a template whose first card has
        /// no technology objects turns encode on at the first step. The later step then turns it
        /// off again.
        /// </summary>
        private void UpdateTemplateMenuOptions(string fileName)
        {
            this.AppletParentForm.Text = ELBETO.AsureID.Common.Global.CreateAsureIDTitleBarCaption(fileName, Properties.Resources.AppletName);
            // The AssureID license level never gets sheet print settings, even with a template
            // open. Other levels get the button whenever a template is loaded.
            this.barButtonSheetPrintSettings.Enabled = (LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.AssureID) && (dataEntryControl.CurrentTemplate != null);
            // This is a first value only. When a template is loaded it is overwritten below by the
            // iDirector check, so it stands only when CurrentTemplate is null, and then it is
            // false.
            this.barButtonEncodeCard.Enabled = (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Enterprise) && (dataEntryControl.CurrentTemplate != null);

            // The chained assignment gives all four print and preview items the same value.
            // Data-view templates cannot be printed or previewed through them.
            this.barButtonQuickPrint.Enabled = this.barButtonPrintCard.Enabled = 
                this.dropDownButtonPrint.Enabled = this.dropDownButtonPreview.Enabled = 
                (dataEntryControl.CurrentTemplate != null && !dataEntryControl.CurrentTemplate.IsDataViewTemplate);

            if (dataEntryControl.CurrentTemplate != null)
            {
                // A template with no data fields disables quick print, including its drop-down
                // part, overriding the value just set above.
                if (dataEntryControl.CurrentTemplate.DataFieldManager.Count == 0)
                {
                    this.barButtonQuickPrint.Enabled = false;
                    this.barButtonQuickPrint.DropDownEnabled = false;
                }

                Type imageType = typeof(FieldImage);
                // GetType() equality means only fields whose runtime type is exactly FieldImage
                // count. A type derived from FieldImage would not set the flag.
                ITemplateField foundField = dataEntryControl.CurrentTemplate.DataFieldManager.Find(delegate(ITemplateField field) { return field.GetType() == imageType; });
                m_templateHasImageFields = (foundField != null);
                // Indexing Cards[0] requires the loaded template to have at least one card. Only
                // that first card's technology objects are counted.
                m_TemplateHasiDirectorField = dataEntryControl.CurrentTemplate.Cards[0].TechnologyObjects.Count > 0;

                // If the template contains an iDirector object, we can encode cards with that
                // template - otherwise disable that feature
                this.barButtonEncodeCard.Enabled = m_TemplateHasiDirectorField && (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Enterprise);

                // The acquire group needs both an image field and an Admin or Normal user.
                // Example: an Admin user with a template lacking image fields gets the group
                // disabled, and so does any other auth level.
                this.EnablePageGroupButtons(this.ribbonGroupAcquire, m_templateHasImageFields && (this.CurrentUserAuthLevel == DataEntryAuthLevel.Admin || this.CurrentUserAuthLevel == DataEntryAuthLevel.Normal));
            }
        }

        /// <summary>
        /// This is the same control property that the global-find handler sets before opening a
        /// template and clears afterwards.
        /// </summary>
        private void SetStartupKeyValue (string keyValue)
        {
            dataEntryControl.StartupKeyValue = keyValue;
        }

        private void barButtonOpenDataView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The dialog is disposed by the using block. Cancel or an empty selection leaves the
            // current view untouched.
            using (DataViewSelectionDialog dlg = new DataViewSelectionDialog())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dlg.SelectedDataViewName))
                    {
                        this.UpdateActiveDataView(dlg.SelectedDataViewName);
                    }
                }
            }
        }

        /// <summary>
        /// The data-view counterpart of UpdateActiveTemplate. It leaves ActiveTemplate, the recent
        /// list and config unchanged, and it has no catch of its own, so exceptions from
        /// OpenDataView reach the caller. On failure only the image-field flag is cleared; the
        /// button states stay as they were.
        /// </summary>
        private void UpdateActiveDataView(string fileName)
        {
            bool result = dataEntryControl.OpenDataView(fileName);

            this.lblOpenTemplateMessage.Visible = (dataEntryControl.CurrentTemplate == null);

            if (result)
            {
                // The data view name is used as the title caption in place of a template file
                // name.
                UpdateTemplateMenuOptions(fileName);
            }
            else
            {
                m_templateHasImageFields = false;
            }
        }

        /// <summary>
        /// Initiates the print process.
        /// </summary>
        private void printCardBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PrintCard();
        }
        /// <summary>
        /// Initiates the print process.
        /// </summary>
        private void PrintCard()
        {
            // CheckUserPrintPermission gates this path and also quick print, template data,
            // dossier and sheet printing. The preview handlers below call the control without this
            // check.
            if (CheckUserPrintPermission())
            {
                dataEntryControl.Print();
            }
        }

        /// <summary>
        /// An event handler that, for Enterprise or EnterprisePlus licenses with a template loaded,
        /// broadcasts a keyset sync request. The request carries the encoder name of the first
        /// TemplateIseTechnology found on the template's first card.
        /// </summary>
        private void CheckForAndSyncElbetoKeysForCP1000(Object sender, EventArgs e)
        {
            // If we're on an Enterprise or Enterprise+ license then attempt to get
            // the standard keysets from the CP1000

            if ((LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Enterprise) ||
                (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.EnterprisePlus))
            {
                // Sync with printer
                if (dataEntryControl.CurrentTemplate != null)
                {
                    foreach (AsureID.Template.ITemplateTechnology technology in dataEntryControl.CurrentTemplate.Cards[0].TechnologyObjects)
                    {
                        if (technology is AsureID.Template.Objects.TemplateIseTechnology)
                        {
                            this.AppletBroadcastMessage("SyncStandardCP1000Keysets", (technology as AsureID.Template.Objects.TemplateIseTechnology).SelectedEncoderName); 
                            // Only the first ISE technology is used; the break stops after one
                            // broadcast even if the card holds several.
                            break;
                        }
                    }
                }
            }
        }

        private void barButtonQuickPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CheckUserPrintPermission())
            {
                dataEntryControl.QuickPrint();
            }
        }

        private void printTemplateData_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CheckUserPrintPermission())
            {
                // The boolean selects between the template-data entry and the dossier entry, which
                // share PrintTemplateData; the dossier handler passes false.
                dataEntryControl.PrintTemplateData(true);
            }
        }

        private void printDossier_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CheckUserPrintPermission())
            {
                dataEntryControl.PrintTemplateData(false);
            }
        }

        private void barButtonPrintSheet_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CheckUserPrintPermission())
            {
                CardTemplate template = dataEntryControl.GetCurrentTemplate();
                // With no current template the click does nothing and shows no message.
                if (template == null)
                    return;

                // Besides the template, the options carry the logged-in user, the key value shown
                // in the viewer and the current query context. Page layout is shown and the entire
                // template is the record scope.
                CardPrintingOptions options = new CardPrintingOptions(template, this.AppletParentForm, /*showPageLayout*/ true, PrintCardRecords.EntireTemplate, dataEntryControl.LoggedInUser, dataEntryControl.IClassSeDataManager, dataEntryControl.CurrentKeyValueInViewer, dataEntryControl.GetQueryContext());
                CardPrintingForm.ShowForm(options);
            }
        }

        private void previewCardBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PreviewCard();
        }
        /// <summary>
        /// Initiates the print preview process.
        /// </summary>
        private void PreviewCard()
        {
            dataEntryControl.PreviewCard(false);
        }

        private void previewTemplateData_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.PreviewTemplateData(true);
        }

        private void previewDossier_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.PreviewTemplateData(false);
        }

        private void barButtonPreviewSheet_ItemClick(object sender, ItemClickEventArgs e)
        {
            CardTemplate template = dataEntryControl.GetCurrentTemplate();
            if (template == null)
                return;
            
            // Unlike sheet printing, which uses dataEntryControl.LoggedInUser, the preview reads
            // the user from the parent form's Globals. Only that user's CardPrintingAuth is passed
            // on.
            User user = (User) AppletParentForm.Globals["CurrentUser"];
            CardPreviewForm.ShowForm(template, /*showPageLayout*/ true, user.CardPrintingAuth);
        }

        private void barButtonSheetPrintSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            string printerName;

            // The sheet-printing default settings win when present. Otherwise the system default
            // printer name is used.
            if (SheetPrinting.DefaultSettings != null)
            {
                printerName = SheetPrinting.DefaultSettings.PrinterName;
            }
            else
            {
                printerName = PrinterHelper.GetDefaultPrinterName();
            }

            // CurrentTemplate is passed as is. This button is only enabled while a template is
            // loaded.
            PagePrintingOptionsForm.ShowForm(dataEntryControl.CurrentTemplate, printerName);
        }

        private void barButtonEncodeCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.EncodeCard();
        }

        private void barButtonCut_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.CutToClipboard();
        }

        private void barButtonCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.CopyToClipboard();
        }

        private void barButtonPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.PasteFromClipboard();
        }

        private void addRecordButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_addFirstRecordHint != null)
            {
                // The first-record hint is hidden before the add, so it does not stay shown over
                // the new record.
                m_addFirstRecordHint.Hide(dataEntryControl);
            }
            // The add runs with pan mode off and the on state is put back afterwards. If AddRecord
            // throws, the restoring line is skipped and pan mode stays off.
            if (dataEntryControl.PanModeActive == true)
            {
                dataEntryControl.PanModeActive = false;
                dataEntryControl.AddRecord();
                dataEntryControl.PanModeActive = true;
            }
            else
            {
                dataEntryControl.AddRecord();
            }
        }

        private void barButtonAddBatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same pan-mode handling as a single add: off for the batch, then restored only when
            // it was on before.
            if (dataEntryControl.PanModeActive == true)
            {
                dataEntryControl.PanModeActive = false;
                dataEntryControl.AddBatch();
                dataEntryControl.PanModeActive = true;
            }
            else
            {
                dataEntryControl.AddBatch();
            }
        }

        private void saveRecordButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The Save button uses SaveRecords(true); the capture handlers below use the
            // parameterless overload.
            dataEntryControl.SaveRecords(true);
        }

        private void deleteRecordButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.DeleteRecords();
        }

        private void voidRecordButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.VoidRecords();
        }

        private void findFindButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.FindRecords();
        }

        private void findReplaceButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The flag selects the replace form of the same FindRecords call that the plain find
            // button makes with no argument.
            dataEntryControl.FindRecords(true);
        }

        private void findQuickFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.QuickFilterRecords();
        }
        private void btnQuickFilterCustomization_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.CustomizeQuickFilter();
        }

        private void barButtonShowFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.ShowFilterManager();
        }

        private void findClearFilterButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.ClearFilterControl();
        }

        private void findSelectAllButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Select-all and deselect-all share SelectAllRecords, with the flag giving the target
            // state.
            dataEntryControl.SelectAllRecords(true);
        }

        private void findDeSelectAllButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.SelectAllRecords(false);
        }

        private void barButtonSelectRecordRange_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (SelectRecordsForm selectRecordsDlg = new SelectRecordsForm())
            {
                if (selectRecordsDlg.ShowDialog() == DialogResult.OK)
                {
                    // Records are selected only when the dialog closes with OK; the list comes
                    // from the dialog before it is disposed.
                    dataEntryControl.SelectRecords(selectRecordsDlg.GetRecordList());
                }
            }
        }
        
        private void findSelectButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.SelectRecord(true);
        }

        private void findDeSelectButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.SelectRecord(false);
        }

        /// <summary>
        /// Only one global find dialog exists at a time. A second click restores the existing
        /// window to Normal, which also un-maximizes it, instead of opening another.
        /// </summary>
        private void barButtonGlobalFind_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (globalFindDlg == null)
            {
                globalFindDlg = new GlobalFindDialog();
                // The Disposed handler nulls the field, so the next click after the dialog closes
                // creates a fresh one.
                globalFindDlg.Disposed += new EventHandler(globalFindDlg_Disposed);
                // Double-clicking a result row routes into FindControl_ResultRecordDoubleClicked,
                // which may switch the open template.
                globalFindDlg.FindControl.ResultRecordDoubleClicked += this.FindControl_ResultRecordDoubleClicked;
                globalFindDlg.StartPosition = FormStartPosition.CenterScreen;
                globalFindDlg.TopMost = true;
                // The dialog is modeless and owned by the parent form; TopMost keeps it above
                // other windows while the user works in the main window.
                globalFindDlg.Show(this.AppletParentForm);
            }
            else
            {
                globalFindDlg.WindowState = FormWindowState.Normal;
            }
        }

        private void globalFindDlg_Disposed(object sender, EventArgs e)
        {
            globalFindDlg = null;
        }
 

        /// <summary>
        /// Runs only when PromptToSaveBeforeProceeding returns true and a name is given. It sets
        /// ViaGlobalFind and StartupKeyValue so the open can select the record, opens the template
        /// or data view, and may search for the key again. Both flags are cleared at the end.
        /// Example: template Staff already active with key 42, so there is no reopen and
        /// FindMatchingRow runs with "42".
        /// </summary>
        private void FindControl_ResultRecordDoubleClicked(SearchType searchType, string templateOrDataViewName, string keyFieldName, object key)
        {
        	if (this.PromptToSaveBeforeProceeding() && !string.IsNullOrEmpty(templateOrDataViewName))
            {
                // Tell DataEntryControl about the key field so that it can locate and select the correct
                // record
                dataEntryControl.ViaGlobalFind = true;
                // A null key becomes an empty string, and the explicit search below is then
                // skipped.
                dataEntryControl.StartupKeyValue = (key != null) ? key.ToString() : String.Empty;

                switch (searchType)
                {
                    case SearchType.Template:
                        // string.Equals here is an ordinal, case-sensitive compare, so a name that
                        // differs only in letter case causes a reopen.
                        if (this.ActiveTemplate == null || !(templateOrDataViewName.Equals(this.ActiveTemplate)))
                        {
                            this.UpdateActiveTemplate(templateOrDataViewName);
                        }
                        break;

                    case SearchType.DataView:
                        // Data views are reopened on every double-click, even when the same one is
                        // already shown.
                        this.UpdateActiveDataView(templateOrDataViewName);
                        break;
                }

                // Example: template A is active and the result is in B. If B opens, ActiveTemplate
                // becomes B and the search runs. If B fails, ActiveTemplate stays A and the search
                // is skipped. Data-view results are always searched when a key and a key field
                // name are given.
                if (key != null && !string.IsNullOrEmpty(keyFieldName) &&
                    (searchType != SearchType.Template || templateOrDataViewName.Equals(this.ActiveTemplate)))
                {
                    // A second explicit search covers the case where no template was reopened and
                    // so the startup key was never applied. A template that failed to open is not
                    // searched for in the one still loaded.
                    dataEntryControl.FindMatchingRow(0, null, keyFieldName, key.ToString(), false);
                }

                // Both flags are reset so later template opens not started from global find do not
                // reuse this key.
                dataEntryControl.ViaGlobalFind = false;
                dataEntryControl.StartupKeyValue = String.Empty;
            }
        }
        private void photoCaptureButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            CapturePhoto(DataFieldType.ImageBmp);
        }

        /// <summary>
        /// Used for both photos and fingerprints. Before each capture it hands the photo library to
        /// the control and sets the default device. After the capture it saves, refreshes the
        /// control and updates the preview, in that order.
        /// </summary>
        private void CapturePhoto (DataFieldType fieldType)
        {
            dataEntryControl.PhotoCaptureLib = m_photoCaptureLib;
            m_photoCaptureLib.DefaultDevice = m_defaultPhotoDeviceString;
            dataEntryControl.CapturePhoto(fieldType);
            // The record is saved straight after the capture call with the parameterless overload,
            // then refreshed so the control and preview show the stored image.
            dataEntryControl.SaveRecords();
            this.dataEntryControl.Refresh();
            dataEntryControl.UpdatePreview();
        }

        private void barButtonCaptureBiometrics_ItemClick(object sender, ItemClickEventArgs e)
        {
            CapturePhoto(DataFieldType.Fingerprint);
        }

        private void photoFileButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same save, refresh and preview sequence as a live capture, here for an image loaded
            // from file.
            dataEntryControl.LoadImageFromFile(DataFieldType.ImageBmp);
            dataEntryControl.SaveRecords();
            this.dataEntryControl.Refresh();
            dataEntryControl.UpdatePreview();
        }

        private void sigCaptureButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A signature is captured, then saved, refreshed and previewed the same way as photos.
            dataEntryControl.CaptureSignature();
            dataEntryControl.SaveRecords();
            this.dataEntryControl.Refresh();
            dataEntryControl.UpdatePreview();
        }

        private void sigFileButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The signature field type makes this load target the signature image rather than the
            // photo.
            dataEntryControl.LoadImageFromFile(DataFieldType.ImageSignature);
            dataEntryControl.SaveRecords();
            this.dataEntryControl.Refresh();
            dataEntryControl.UpdatePreview();
        }

        /// <summary>
        /// Runs the import wizard modally for the current template, so a template must be loaded
        /// because CurrentTemplate is dereferenced. The database is refreshed whatever the dialog
        /// returned.
        /// </summary>
        private void barButtonImportWizard_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (XtraImportWizForm importWizForm = new XtraImportWizForm())
            {
                importWizForm.StartPosition = FormStartPosition.CenterParent;
                importWizForm.TemplateName = dataEntryControl.CurrentTemplate.TemplateName;
                importWizForm.ShowInTaskbar = false;
                importWizForm.LaunchedFromDataEntry = true;
                importWizForm.ShowDialog();

                // LogAllActivity is read inside the using block, before the form is disposed, and
                // carried over to the control.
                dataEntryControl.DEntryLogAllActivity = importWizForm.LogAllActivity;
            }
            // The refresh is unconditional, after the dialog closes, so any imported rows show up.
            dataEntryControl.RefreshDatabase();
        }

        private void barButtonRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.RefreshDatabase();
        }

        private void barButtonExportAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.LaunchExportWizardForAll(XPortForm.ExportAction.ExportAction);
         }

        private void barButtonExportSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.LaunchExportWizardForSelected(XPortForm.ExportAction.ExportSelectedAction);
        }

        private void barButtonExportCurrent_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only the current record's key is exported. An empty list shows the same
            // NoRecordsSelected error as the selected-records path.
            ArrayList keyValues = dataEntryControl.CurrentTemplate.CardDatabase.GetCurrentKeyValueAsList();
            if (keyValues.Count > 0)
            {
                using (XPortForm xportForm = new XPortForm())
                {
                    xportForm.ExAction = XPortForm.ExportAction.ExportCurrent;
                    xportForm.KeyValues = keyValues;
                    xportForm.TemplateName = dataEntryControl.CurrentTemplate.TemplateName;
                    xportForm.ShowInTaskbar = false;
                    xportForm.StartPosition = FormStartPosition.CenterParent;
                    xportForm.ShowDialog();
                }
            }
            else
            {
                XtraMessageBox.Show(Properties.Resources.NoRecordsSelected, Properties.Resources.strError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Archiving all refreshes the database whatever the wizard did.
        /// </summary>
        private void barButtonArchiveAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.LaunchExportWizardForAll(XPortForm.ExportAction.ArchiveAction);
            dataEntryControl.RefreshDatabase();
        }

        private void barButtonArchiveSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Archiving selected refreshes only when the wizard was shown, which means at least
            // one record was selected.
            if (this.LaunchExportWizardForSelected(XPortForm.ExportAction.ArchiveSelectedAction))
            {
                dataEntryControl.RefreshDatabase();
            }
        }

        /// <summary>
        /// Passes null keys, while the selected and current paths pass a non-empty list. The action
        /// value decides between export and archive.
        /// </summary>
        private void LaunchExportWizardForAll(XPortForm.ExportAction exAction)
        {
             using (XPortForm xportForm = new XPortForm())
             {

                 xportForm.ExAction = exAction;
                 xportForm.KeyValues = null;
                 xportForm.TemplateName = dataEntryControl.CurrentTemplate.TemplateName;
                 xportForm.ShowInTaskbar = false;
                 xportForm.StartPosition = FormStartPosition.CenterParent;
                 xportForm.ShowDialog();
             }
        }

        /// <summary>
        /// Returns true when the wizard was shown, not whether the user finished it. It returns
        /// false after the error message when nothing is selected.
        /// </summary>
        private bool LaunchExportWizardForSelected(XPortForm.ExportAction exAction)
        {
            bool result = false;
            ArrayList keyValues = dataEntryControl.CurrentTemplate.CardDatabase.GetSelectedKeyValueList();
            if (keyValues.Count > 0)
            {
                using (XPortForm xportForm = new XPortForm())
                {
                    xportForm.ExAction = exAction;
                    xportForm.KeyValues = keyValues;
                    xportForm.TemplateName = dataEntryControl.CurrentTemplate.TemplateName;
                    xportForm.ShowInTaskbar = false;
                    xportForm.StartPosition = FormStartPosition.CenterParent;
                    xportForm.ShowDialog();
                }
                result = true;
            }
            else
            {
                XtraMessageBox.Show(Properties.Resources.NoRecordsSelected, Properties.Resources.strError,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }

            return result;               
        }

        /// <summary>
        /// Unlike the import wizard handler, restore does not set LaunchedFromDataEntry or read
        /// LogAllActivity back. It still refreshes afterwards.
        /// </summary>
        private void barButtonRestore_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (XtraImportWizForm importWizForm = new XtraImportWizForm())
            {
                importWizForm.StartPosition = FormStartPosition.CenterParent;
                importWizForm.TemplateName = dataEntryControl.CurrentTemplate.TemplateName;
                importWizForm.ShowInTaskbar = false;
                importWizForm.ShowDialog();
            }
            dataEntryControl.RefreshDatabase();
        }


        private void exportSelectedRecordsButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The form receives CurrentTemplate directly and is disposed after its modal run.
            using (ExportRecordsForm dlg = new ExportRecordsForm(dataEntryControl.CurrentTemplate))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Switches between the grid and the layout view. In grid mode the six layout sub-mode
        /// buttons are disabled; they are enabled in layout mode. The grid is refreshed only once
        /// Global.EntryControlPopulated is set, the stored font is reapplied when a template is
        /// loaded, and the choice is saved to config. Example: true disables all six and keeps the
        /// table button.
        /// </summary>
        private void SetViewMode(bool useGridView)
        {
            this.barButtonSingleRow.Enabled = this.barButtonSingleRecord.Enabled = !useGridView;
            this.barButtonSingleColumn.Enabled = this.barButtonMultipleRows.Enabled = this.barButtonMultipleColumns.Enabled = this.barButtonCarousel.Enabled = !useGridView;

            if (useGridView)
            {
                dataEntryControl.SetMainGridView();
                this.UncheckRelatedItems(barButtonViewTable, this.relatedViewBarItems);
                if (Global.EntryControlPopulated)
                {
                   // The refresh is skipped while the entry control is not yet populated.
                   dataEntryControl.RefreshDatabase();
                }
            }
            else
            {
                dataEntryControl.SetMainLayoutView();
                this.UncheckRelatedItems(barButtonViewRecord, this.relatedViewBarItems);
            }
            if (dataEntryControl.CurrentTemplate != null)
            {
                float fontSize;
                string fontFamily;
                // Font size and family come back as out values and are applied to the control
                // after the view switch, so the new view uses them too.
                GetValue(out fontSize, out fontFamily);
                dataEntryControl.SetFontSizeAndFamily(fontSize, fontFamily);
            }

            // Update config setting
            ELBETO.AsureID.AppData.DA.Config.Update("DataEntryDefaultToGridView", useGridView);
        }

        private void viewTableButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetViewMode(true);
        }

        private void viewCardButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetViewMode(false);
        }

        private void viewCarouselButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Sets the layout mode and keeps the clicked item within relatedRecordViewBarItems. No
            // config is written here; DataEntryDefaultLayoutView is written in
            // dataEntryControl_LayoutViewChangedNotification.
            dataEntryControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Carousel;
            this.UncheckRelatedItems(e.Item, this.relatedRecordViewBarItems);
        }

        private void viewOneColumnButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Column;
            this.UncheckRelatedItems(e.Item, this.relatedRecordViewBarItems);
        }

        private void viewMultiColumnButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.MultiColumn;
            this.UncheckRelatedItems(e.Item, this.relatedRecordViewBarItems);
        }

        private void viewSingleRecordButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.SingleRecord;
            this.UncheckRelatedItems(e.Item, this.relatedRecordViewBarItems);
        }

        private void viewOneRowButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Row;
            this.UncheckRelatedItems(e.Item, this.relatedRecordViewBarItems);
        }

        private void viewMultiRowButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.MultiRow;
            this.UncheckRelatedItems(e.Item, this.relatedRecordViewBarItems);
        }

        private void barButtonDataView_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.SwitchToDataViewMode();
        }

        private void barButtonTemplateView_ItemClick(object sender, ItemClickEventArgs e)
        {
              dataEntryControl.SwitchToTemplateMode();
        }

        private void customizeRecordButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.CustomizeView();
        }

        private void dataEntryControl_LayoutViewChangedNotification(object sender, LayoutViewChangedEventArgs e)
        {
            // The empty catch discards config write failures; the layout change itself has already
            // happened.
            try
            {
                // Update config setting
                ELBETO.AsureID.AppData.DA.Config.Update("DataEntryDefaultLayoutView", e.LayoutMode.ToString());
            }
            catch { }
        }

        private void barButtonFitGridToView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each click inverts the current fit-to-view setting instead of setting a fixed value.
            dataEntryControl.FitColumnsToView = ! dataEntryControl.FitColumnsToView;
        }

        private void barButtonResetLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.ResetLayout();
        }

        private void barButtonPanMode_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Toggles pan mode; the add handlers above suspend it around their calls.
            dataEntryControl.PanModeActive = !dataEntryControl.PanModeActive;
        }

        private void standaloneEncodeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The standalone encode item makes the same call as barButtonEncodeCard.
            dataEntryControl.EncodeCard();
        }
       
        private void readBackButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.ReadBackCard();
        }

        private void cardInfoButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            dataEntryControl.GetCardInfo();
        }
        #endregion
        
        #region Initialization
        /// <summary>
        /// Creates the capture libraries. The TWAIN library is created only with a parent form, the
        /// DirectX webcam library always, and WIA only above OS version 5.0. Example: 5.1 has Major
        /// 5 and Minor 1, so WIA is created; 5.0 is not; any 6.x version is.
        /// </summary>
        private void InitializePhotoLibs()
        {
            if (this.AppletParentForm != null)
            {
                m_twainLib = new ELBETO.ImageCapture.TwainLib(this.AppletParentForm);
            }
            // The webcam library is built even when AppletParentForm is null, and it receives that
            // value.
            m_DXWebCamLib = new ELBETO.ImageCapture.DXWebCamCaptureLib(this.AppletParentForm);

            // Create WIA lib if we're on Windows XP or a later OS
            Version os = Environment.OSVersion.Version;
            if (os.Major > 5 || (os.Major == 5 && os.Minor > 0))
            {
                m_wiaLib = new ELBETO.ImageCapture.WIALib();
            }
        }
        #endregion
    }
}
