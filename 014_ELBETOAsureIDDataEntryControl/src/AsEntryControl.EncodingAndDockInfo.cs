/*
 * Encodes, reads back and queries cards for the first card of the current template, reports
 * laser-engraving progress, and stores the dock panel's visibility and size in configuration.
 * EncodeCard and GetCardInfo follow the same order: CheckForAvailableEncoders, then the
 * EncoderSelectionForm dialog, then Cp1000StandardKeyCheckEvent, then a progress form
 * (StandaloneEncodeForm or CardInfoProgressForm) that does the work and returns an EncodeResult
 * and a message. Every read of CurrentDatabase here is done under m_cardDatabaseLock. Dock
 * settings live in one configuration string of "|"-separated "key : value" entries.
 * LoadDataEntryDockInfo reads that string, and the SizeChanged and VisibilityChanged handlers
 * rewrite it; size changes are written only after the load has set m_dockInfoLoaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.Printing.CardPrinting;


namespace ELBETO.AsureID.DataEntry.Control
{
    public partial class AsEntryControl : UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
    {
        /// <summary>
        /// With readBack set, the dialog's button shows the read-back caption, its record radio
        /// buttons are hidden, and an empty database does not stop the run. Nothing happens when
        /// there is no template or the template has no cards.
        /// </summary>
        void EncodeCard(bool readBack)
        {
            if (CurrentTemplate != null && CurrentTemplate.Cards != null && CurrentTemplate.Cards.Count > 0)
            {
                // SaveRecords runs before the reader check, so it happens even when encoding is
                // then abandoned for lack of a device or a cancelled dialog.
                SaveRecords();

                if (!CheckForAvailableEncoders())
                {
                    return;
                }

                long recordCount;
                // The count is taken under the shared database lock, the same lock every other
                // CurrentDatabase read in this class takes.
                lock (m_cardDatabaseLock)
                {
                    recordCount = CurrentDatabase.RecordCount;
                }

                // The empty-database check applies only to encoding; read-back goes on with zero
                // records.
                if (!readBack && recordCount == 0)
                {
                    XtraMessageBox.Show("No records available to encode.", Properties.Resources.strError);
                    return;
                }

                List<int> recordIndexList;
                lock (m_cardDatabaseLock)
                {
                    recordIndexList = CurrentDatabase.GetSelectedRecordIndexList();
                }                
                using (var encoderSelectionForm = new EncoderSelectionForm(CurrentTemplate))
                {
                    if (readBack)
                    {
                        encoderSelectionForm.EncodeButtonText = Properties.Resources.strReadBackCaption;
                    }
                        encoderSelectionForm.ShowRecordSelectRadioButtons = !readBack;
                    // The dialog opens on Selected when at least one record is checked, otherwise
                    // on Current; e.g. two checked records give Selected with the list [i, j]
                    // already in hand.
                    encoderSelectionForm.OperableRecords = recordIndexList.Count > 0 ? OperableRecords.Selected : OperableRecords.Current;
                    if (encoderSelectionForm.ShowDialog(this.ParentForm) == DialogResult.Cancel)
                    {
                        return;
                    }
                    // The user's choice replaces the list: Current becomes a one-item list holding
                    // CurrentIndex cast to int, All becomes every record index, and Selected keeps
                    // the list read before the dialog opened.
                    switch (encoderSelectionForm.OperableRecords)
                    {
                        case OperableRecords.Current:
                            lock (m_cardDatabaseLock)
                            {
                                recordIndexList = new List<int> { (int)CurrentDatabase.CurrentIndex };
                            }
                            break;
                        case OperableRecords.All:
                            lock (m_cardDatabaseLock)
                            {
                                recordIndexList = CurrentDatabase.GetAllRecordsIndexList();
                            }
                            break;
                        default:
                            // nothing to do here, leave recordIndexList as the list of selected checkboxes
                            break;
                    }

                    // The event is raised only when it has subscribers, after the dialog and
                    // before any keys are cleared or encoding starts.
                    if (Cp1000StandardKeyCheckEvent != null)
                    {
                        Cp1000StandardKeyCheckEvent(this, EventArgs.Empty);
                    }

                    try
                    {
                        // If any technology of the first card is an ISE technology, the cached
                        // keys are cleared once and the loop stops. Any exception here is logged
                        // and encoding continues.
                        foreach (var technology in CurrentTemplate.Cards[0].TechnologyObjects)
                        {
                            if (technology is TemplateIseTechnology)
                            {
                                IClassSeDataManager.KeyManager.ClearCachedKeys();
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }

                    using (var standaloneEncodeForm = new StandaloneEncodeForm())
                    {
                        string errMessage;
                        // StartEncoding gets this control, the chosen record indices, the
                        // logged-in user, the read-back flag and the printer picked in the dialog,
                        // and reports a message through errMessage.
                        var encodingWasSuccessful = standaloneEncodeForm.StartEncoding(this, recordIndexList, LoggedInUser, readBack, encoderSelectionForm.SelectedPrinter, out errMessage);
                        // A non-empty message is shown as an error unless the result is Warning or
                        // Cancel. A Warning message is shown as information only in read-back
                        // mode, so a Warning during plain encoding shows nothing. Cancel never
                        // shows a message.
                        if (!string.IsNullOrEmpty(errMessage) && encodingWasSuccessful != EncodeResult.Warning && encodingWasSuccessful != EncodeResult.Cancel)
                        {
                            XtraMessageBox.Show(errMessage, Properties.Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (readBack && !string.IsNullOrEmpty(errMessage) && encodingWasSuccessful == EncodeResult.Warning)
                        {
                            XtraMessageBox.Show(errMessage, Properties.Resources.strReadBackCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function will prompt the user if any required encoders are not present on the system.
        /// </summary>
        /// <returns><c>true</c> if all required encoders are present, <c>false</c> otherwise.</returns>
        private bool CheckForAvailableEncoders()
        {
            // A port found for an iDirector technology moves on to the next technology, so
            // technologies listed after it are still checked. ISE and Mini technologies with no
            // readers return false without showing a message.
            foreach (var cardTechnology in CurrentTemplate.Cards[0].TechnologyObjects)
            {
                TemplateIDirectorTechnology iDirectorTechnology = cardTechnology as TemplateIDirectorTechnology;
                if (iDirectorTechnology != null)
                {
                    bool foundPort = false;
                    // For an iDirector technology, the readers of its driver are searched in
                    // order, and the first one whose port list is non-null and non-empty counts as
                    // a connected device.
                    foreach (var readerName in TemplateIDirectorTechnology.AvailableReaders(cardTechnology.DriverName))
                    {
                        var ports = TemplateIDirectorTechnology.AvailablePorts(cardTechnology.DriverName, readerName);
                        if (ports != null && ports.Count > 0)
                        {
                            foundPort = true;
                            break;
                        }
                    }
                    if (foundPort)
                    {
                        continue;
                    }
                    // The title joins the technology name and the not-connected text, and the
                    // method stops at the first missing iDirector device.
                    XtraMessageBox.Show(Properties.Resources.strPleaseConnectDeviceAndTryAgain, string.Format("{0} {1}", cardTechnology.Name, Properties.Resources.strDeviceNotConnected), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else if (cardTechnology is TemplateIseTechnology)
                {
                    // ISE and Mini availability comes from a class-wide AvailableReaders list
                    // rather than from this technology's driver. Technologies of any other type
                    // pass without a check.
                    if (TemplateIseTechnology.AvailableReaders == null || TemplateIseTechnology.AvailableReaders.Count == 0)
                    {
                        return false;
                    }
                }
                else if (cardTechnology is TemplateMiniTechnology)
                {
                    if (TemplateMiniTechnology.AvailableReaders == null || TemplateMiniTechnology.AvailableReaders.Count == 0)
                    {
                        return false;
                    }
                }
            }
            // This is also the result when the first card has no technologies.
            return true;
        }

        /// <summary>
        /// Reads the card info using the first card in the template.
        /// </summary>
        public void GetCardInfo()
        {
            // The method returns quietly when the first card has no technologies, before any
            // reader check or dialog.
            if (CurrentTemplate.Cards[0].TechnologyObjects == null || CurrentTemplate.Cards[0].TechnologyObjects.Count == 0)
            {
                return;
            }
            if (!CheckForAvailableEncoders())
            {
                return;
            }

            using (var encoderSelectionForm = new EncoderSelectionForm(CurrentTemplate))
            {
                // The record radio buttons are hidden and the button shows the card-info caption;
                // no record list is passed on.
                encoderSelectionForm.ShowRecordSelectRadioButtons = false;
                encoderSelectionForm.EncodeButtonText = Properties.Resources.strCardInfo;

                if (encoderSelectionForm.ShowDialog(this.ParentForm) == DialogResult.Cancel)
                {
                    return;
                }

                if (Cp1000StandardKeyCheckEvent != null)
                {
                    Cp1000StandardKeyCheckEvent(this, EventArgs.Empty);
                }
                using (var cardInfoProgressForm = new CardInfoProgressForm())
                {
                    string errMessage;
                    var encodingResult = cardInfoProgressForm.StartCardInfoRetrieval(this, encoderSelectionForm.SelectedPrinter, out errMessage);
                    // Warning shows errMessage under the card-info caption and Cancel shows
                    // nothing. Any other result shows an error box: errMessage when it is
                    // non-empty, otherwise the generic unknown-error text.
                    if (encodingResult == EncodeResult.Warning)
                    {
                        XtraMessageBox.Show(errMessage, Properties.Resources.strCardInfo);
                    }
                    else if (encodingResult != EncodeResult.Cancel)
                    {
                        if (!string.IsNullOrEmpty(errMessage))
                        {
                            XtraMessageBox.Show(errMessage, Properties.Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            XtraMessageBox.Show(Properties.Resources.strUnknownCardInfoError, Properties.Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void cardPrinting_EncodingErrorNotification(object sender, Printing.EncodingErrorEventArgs e)
        {
            // Invoke runs the close and the message box on the control's UI thread and waits for
            // them, so this handler can be raised from another thread.
            this.Invoke(new MethodInvoker(() =>
            {
                m_progressForm.Close();
                XtraMessageBox.Show(e.ErrorMessage, Properties.Resources.strError);
            }));
        }

        void cardPrinting_PrintingEncodingStatusChanged(object sender, PrintingEncodingStatusArgs e)
        {
            if (e.PrintingComplete == false)
            {
                // While printing is not complete, progress is set to (CardCount - 0.5) /
                // CardCount. For example, CardCount 4 gives 3.5 / 4 = 87 percent after truncation,
                // and the title uses CardCount for both numbers. Once printing is complete, the
                // progress form is closed instead.
                this.Invoke(new BatchUpdateProgressDialogHandler(UpdateProgressBarForm), e.CardCount - 0.5, e.CardCount, string.Format(Properties.Resources.strLaserEngravingCard_0_of_1, e.CardCount, e.CardCount));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    m_progressForm.Close();
                }));
            }
        }

        private void UpdateProgressBarForm(double opNumber, int totalOperations, string titleText)
        {
            if (m_progressForm != null && !m_progressForm.IsDisposed)
            {
                // The fraction is truncated to int, so 3.5 of 4 operations gives 87. The update is
                // skipped when the form is missing or already disposed.
                m_progressForm.ProgressBarPercent = (int)(opNumber / totalOperations * 100);
                m_progressForm.Text = titleText;
            }
        }

        private void CloseProgressForm()
        {
            if (m_progressForm != null && !m_progressForm.IsDisposed)
            {
                // DialogResult is set to OK first, so a caller waiting in ShowDialog sees OK. The
                // form is then closed and disposed, and the disposed check lets a second call do
                // nothing.
                m_progressForm.DialogResult = DialogResult.OK;
                m_progressForm.Close();
                m_progressForm.Dispose();
            }
        }

        /// <summary>
        /// Gets the sorted Index of Record when sorting .
        /// </summary>
        /// <param name="unsortedIndex">The unsorted index.</param>
        /// <returns>The sorted index</returns>
        public int GetSortedIndex(int unsortedIndex)
        {
            // A negative index is returned as is. Otherwise it is mapped through the focused
            // view's GetDataSourceRowIndex. If the focused view is not a ColumnView, or the call
            // throws, the exception is swallowed and the input is returned.
            if (unsortedIndex >= 0)
            {
                try
                {
                    return (gridControl1.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataSourceRowIndex(unsortedIndex);
                }
                catch
                {
                }
            }

            return unsortedIndex;
        }

        public List<int> PromptPacsBatchOperableRecords(string dialogCaption)
        {
            List<int> recordIndexList;
            lock (m_cardDatabaseLock)
            {
                recordIndexList = CurrentDatabase.GetSelectedRecordIndexList();
            }
            // The dialog is told how many records are checked and whether any are, so it can offer
            // Selected.
            using (var opSelect = new BatchOperationDialog(recordIndexList.Count, recordIndexList.Count > 0))
            {
                opSelect.Text = dialogCaption;
                if (opSelect.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    // Returning inside a lock block releases the lock. The method returns null
                    // when the dialog is not confirmed or the choice matches none of the three
                    // cases.
                    switch (opSelect.OperableRecords)
                    {
                        case OperableRecords.All:
                            lock (m_cardDatabaseLock)
                            {
                                return CurrentDatabase.GetAllRecordsIndexList();
                            }
                        case OperableRecords.Current:
                            lock (m_cardDatabaseLock)
                            {
                                return new List<int> { (int)CurrentDatabase.CurrentIndex };
                            }
                        case OperableRecords.Selected:
                            return recordIndexList;
                    }
                }
            }
            return null;
        }

        // The panel's size is saved only once the saved one has been read: the layouts before (the
        // applet made, then placed in the main window) would save the designer's width over it.
        private bool m_dockInfoLoaded;

        public void LoadDataEntryDockInfo()
        {
            Dictionary<string, string> DockingProperties = new Dictionary<string, string>();

            // The stored string goes to Global.GetDockingPropertiesValueForLoad, and the result is
            // used as key-to-value pairs.
            string docking = DA.Config.GetStringValue(_configKey);
            int height = 0;
            int width = 0;

            DockingProperties = Global.GetDockingPropertiesValueForLoad(docking);
            if (DockingProperties.Count > 0)
            {
                foreach (KeyValuePair<string, string> Docking in DockingProperties)
                {
                    // Keys are matched with Contains, so any key holding "Visibility", "Width" or
                    // "Height" counts. The visibility text is turned into a DockVisibility through
                    // its TypeConverter, and int.Parse throws on a non-numeric width or height.
                    if (Docking.Key.Contains("Visibility"))
                    {
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(DockVisibility));
                        this.dockPanel1.Visibility = (DockVisibility)converter.ConvertFromString(Docking.Value);
                    }
                    else if (Docking.Key.Contains("Width"))
                    {
                        width = int.Parse(Docking.Value);
                    }
                    else if (Docking.Key.Contains("Height"))
                    {
                        height = int.Parse(Docking.Value);
                    }
                }

                // A saved size is applied only when both width and height are non-zero, so a
                // half-saved size leaves the panel as it is.
                if (width != 0 && height != 0)
                {
                    this.dockPanel1.Size = new Size(width, height);
                }
            }
            // The flag is set even when nothing was stored, but it stays unset if parsing throws,
            // and size changes are then never saved.
            m_dockInfoLoaded = true;
        }
        private void dockPanel1_SizeChanged(object sender, EventArgs e)
        {
            DockPanel obj = sender as DockPanel;
            // Size changes made while the panel is auto-hidden, or before the saved size is loaded,
            // are not saved.
            if (obj != null && obj.State != DockPanelState.AutoHidden && m_dockInfoLoaded)
            {
                // The stored string is rebuilt from scratch. Every non-empty entry containing
                // "Size" is replaced by "Size : " plus Size.ToString(), e.g. "Size : {Width=300,
                // Height=200} |", and every other entry is copied with " |" appended.
                List<string> WriteConfigInfo = new List<string>();
                bool AlreadyHave = false;
                string key = "Size";
                string docking = DA.Config.GetStringValue(_configKey);

                if (!string.IsNullOrEmpty(docking))
                {
                    string[] split_docking = XmlToArray(docking);
                    for (int i = 0; i < split_docking.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(split_docking[i]))
                        {
                            if (split_docking[i].Contains(key))
                            {
                                AlreadyHave = true;
                                WriteConfigInfo.Add(string.Format("{0} : {1} |", key, this.dockPanel1.Size.ToString()));
                            }
                            else
                            {
                                WriteConfigInfo.Add(string.Format("{0} |", split_docking[i]));
                            }
                        }
                    }
                }

                // Without an existing size entry, the new one is added at the end, so the first
                // save on an empty setting gives just "Size : {Width=…, Height=…} |".
                if (!AlreadyHave)
                {
                    WriteConfigInfo.Add(string.Format("{0} : {1} |", key, this.dockPanel1.Size.ToString()));
                }

                string docking_all_string = string.Empty;
                for (int i = 0; i < WriteConfigInfo.Count; i++)
                {
                    docking_all_string = docking_all_string + WriteConfigInfo[i];
                }

                DA.Config.Update(_configKey, docking_all_string);
            }
        }

        private void dockPanel1_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            // This handler runs the same rebuild as the size handler, for visibility. It is not
            // held back by m_dockInfoLoaded or by the auto-hidden state, so visibility changes
            // made while the layout is loading are written too.
            bool AlreadyHave = false;
            List<string> WriteConfigInfo = new List<string>();
            string key = "Visibility";
            string docking = DA.Config.GetStringValue(_configKey);

            if (!string.IsNullOrEmpty(docking))
            {
                string[] split_docking = XmlToArray(docking);
                for (int i = 0; i < split_docking.Length; i++)
                {
                    if (!string.IsNullOrEmpty(split_docking[i]))
                    {
                        if (split_docking[i].Contains(key))
                        {
                            AlreadyHave = true;
                            // The text before the first ':' is kept as the key, and only the value
                            // is replaced with the current DockVisibility name.
                            string[] parts = split_docking[i].Split(':');
                            WriteConfigInfo.Add(string.Format("{0} : {1} |", parts[0], this.dockPanel1.Visibility.ToString()));
                        }
                        else
                        {
                            WriteConfigInfo.Add(string.Format("{0} |", split_docking[i]));
                        }
                    }
                }
            }

            if (!AlreadyHave)
            {
                WriteConfigInfo.Add(string.Format("{0} : {1} |", key, this.dockPanel1.Visibility.ToString()));
            }

            string docking_all_string = string.Empty;
            for (int i = 0; i < WriteConfigInfo.Count; i++)
            {
                docking_all_string = docking_all_string + WriteConfigInfo[i];
            }

            DA.Config.Update(_configKey, docking_all_string);
        }
        private string[] XmlToArray(string xmlData)
        {
            // Only a split on '|' takes place, with no XML parsing. A trailing '|' leaves an empty
            // last element, which both rewrite handlers skip.
            return xmlData.Split('|');
        }

        private void gridView1_StartSorting(object sender, EventArgs e)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose, and the
            // base class then releases the control itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
