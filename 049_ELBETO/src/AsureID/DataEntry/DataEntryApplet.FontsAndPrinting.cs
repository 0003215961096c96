/*
 * Picks the template the data entry applet opens at startup, stores and restores each user's grid
 * font size and family, and drives the status UI for background card printing. The font settings
 * round-trip as one per-user config string: SaveFontSettings writes it, GetValue parses it, and
 * GetFontSettingsKey builds its key. When a batch starts, the applet subscribes to the printing
 * manager's events and disables the template, filter, import/export, archive and delete buttons.
 * When the batch finishes, it detaches the queue, card, message and prompt handlers, re-enables
 * those buttons and closes the batch form. Printing handlers reach the UI through InvokeIfRequired
 * or Invoke, and each status-bar printer icon is tied to its queue item through its Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Printing.Dialogs;
using ELBETO.RibbonApp;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.DataImportWizard;
using ELBETO.AsureID.DataMapping;
using ELBETO.AsureID.DataEntry.Control;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using ELBETO.AsureID.Core;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    ///  Data Entry Applet
    /// </summary>
    public partial class DataEntryApplet : RibbonAppletForm
    {
        /// <summary>
        /// Returns true only when it opened a template. Only the first call does any work, because
        /// the flag is set before anything else. A StartupTemplate global aimed at this applet
        /// takes precedence; failing that, the last used template is reopened if the user's config
        /// asks for it.
        /// </summary>
        private bool LoadDefaultTemplate()
        {
            if (!m_templatePreviouslySelected)
            {
                // Set before any lookup, so later calls return false at once even when this
                // attempt opens nothing or throws inside a try.
                m_templatePreviouslySelected = true;

                // Check to see if the Data Entry screen should display a startup template
                if (AppletParentForm.Globals.ContainsKey("StartupApplet") && (string)AppletParentForm.Globals["StartupApplet"] == AppletName)
                {
                    // Check if a KeyValue should be set
                    if (AppletParentForm.Globals.ContainsKey("KeyValue"))
                    {
                        // Any exception from the cast or from SetStartupKeyValue is swallowed so
                        // startup continues; in that case Remove is skipped and the KeyValue entry
                        // stays in Globals.
                        try
                        {
                            string dataEntryKeyValue = (string)AppletParentForm.Globals["KeyValue"];
                            SetStartupKeyValue(dataEntryKeyValue);
                            // Removed after use so the key value is applied only once.
                            AppletParentForm.Globals.Remove("KeyValue");
                        }
                        catch { }
                    }

                    // Check if a Startup Template should be used
                    if (AppletParentForm.Globals.ContainsKey("StartupTemplate"))
                    {
                        try
                        {
                            string startupTemplate = (string)AppletParentForm.Globals["StartupTemplate"];

                            // If this throws, the catch swallows it, the entry is not removed, and
                            // the code falls through to clear StartupApplet and try the last used
                            // template instead.
                            UpdateActiveTemplate(startupTemplate);
                            AppletParentForm.Globals.Remove("StartupTemplate");

                            // Returning here skips both the StartupApplet removal below and the
                            // last-used-template check.
                            return true;
                        }
                        catch { }
                    }

                    // Reached when there was no startup template or applying it failed; the applet
                    // marker is dropped so it is not acted on again.
                    AppletParentForm.Globals.Remove("StartupApplet");
                }

                // If User has configuration set, check DB for setting
                if (ELBETO.AsureID.AppData.DA.Config.GetBoolValue("RestoreLastUsedTemplateAtStartup"))
                {
                    // A null or empty saved path falls through to return false, so no template is
                    // opened.
                    string lastTemplatePath = DA.Config.GetStringValue("LastTemplateUsed");
                    if (!string.IsNullOrEmpty(lastTemplatePath))
                    {
                        UpdateActiveTemplate(lastTemplatePath);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new ToolTip on every call, keeps it in m_addFirstRecordHint, and shows the hint
        /// over dataEntryControl at offset (30, 30) for 15000 ms, that is 15 seconds.
        /// </summary>
        private void ShowAddRecordHint()
        {
            m_addFirstRecordHint = new ToolTip();
            m_addFirstRecordHint.IsBalloon = false;
            m_addFirstRecordHint.ToolTipTitle = Properties.Resources.NoRecords;
            m_addFirstRecordHint.ToolTipIcon = ToolTipIcon.Info;

            Rectangle barButtonAddRectangle = barButtonAdd.Links[0].Bounds;

            m_addFirstRecordHint.Show(Properties.Resources.AddFirstRecordHint, dataEntryControl, 30, 30, 15000);
        }

        /// <summary>
        /// Fills the size combo with a fixed list and the family combo with installed families,
        /// then selects the user's saved values. Size defaults to 8 and family to the control's
        /// default family when nothing is saved. Both lists are cleared first so repeated calls do
        /// not duplicate entries.
        /// </summary>
        private void LoadFontSizeAndFontFamily()
        {
            var arrSizes = new string[] { "8", "10", "12", "14", "16", "18", "20", "22", "24", "30", "36", "48", "64" };
            this.repositoryItemComboBox1.Items.Clear();
            this.repositoryItemComboBox2.Items.Clear();
            InstalledFontCollection fonts = new InstalledFontCollection();
            foreach (var font in fonts.Families)
            {
                // Families without a Regular style are left out, and fontType_EditValueChanged
                // ignores any name that is not in this list.
                if (font.IsStyleAvailable(FontStyle.Regular))
                    this.repositoryItemComboBox2.Items.Add(font.Name);
            }

            foreach (var strFontSize in arrSizes)
            {
                this.repositoryItemComboBox1.Items.Add(strFontSize);
            }

            string fontFamily;
            float size;
            GetValue(out size, out fontFamily);

            // A size of 0 means GetValue found no saved size or could not parse it.
            if (size == 0)
            {
                this.fontSize.EditValue = 8;
            }
            else
            {
                this.fontSize.EditValue = size;
            }
            // A blank or whitespace-only saved family falls back to the family the data entry
            // control reports for an empty name.
            if (string.IsNullOrEmpty(fontFamily) || string.IsNullOrWhiteSpace(fontFamily))
            {
                fontType.EditValue = dataEntryControl.GetFontFamily(string.Empty).Name;
            }
            else
            {
                this.fontType.EditValue = fontFamily;
            }
        }

        /// <summary>
        /// Parses the chosen size, for example "12" gives 12. Text that does not parse, or a size
        /// of 0, leaves val at 0, and nothing is saved or applied. Settings are saved before the
        /// control is updated.
        /// </summary>
        private void fontSize_EditValueChanged(object sender, EventArgs e)
        {
            float val;
            float.TryParse(((BarEditItem)sender).EditValue.ToString(), out val);
            if (val != 0)
            {
                SaveFontSettings();
                dataEntryControl.SetFontSizeAndFamily(val, fontType.EditValue.ToString());
            }
        }

        /// <summary>
        /// Saves and applies the font only when the chosen name exactly matches an entry in the
        /// family combo, so typed text that is not a listed family is ignored. The size comes from
        /// the size item's current value.
        /// </summary>
        private void fontType_EditValueChanged(object sender, EventArgs e)
        {
            BarEditItem fontType = (BarEditItem)sender;
            InstalledFontCollection fonts = new InstalledFontCollection();

            if (!string.IsNullOrEmpty(fontType.EditValue.ToString()) && this.repositoryItemComboBox2.Items.Contains(fontType.EditValue.ToString()))
            {
                SaveFontSettings();
                dataEntryControl.SetFontSizeAndFamily(Convert.ToSingle(this.fontSize.EditValue), fontType.EditValue.ToString());
            }
        }

        /// <summary>
        /// Reads the current user's saved font string, for example "FontSize=12|FontFamily=Arial",
        /// and returns 12f and "Arial". The outputs stay 0 and empty when there is no parent form
        /// or a key is missing.
        /// </summary>
        private void GetValue(out float fontSize, out string family)
        {
            fontSize = 0f;
            family = string.Empty;
            if (AppletParentForm != null)
            {
                User currentUser = (User)AppletParentForm.Globals["CurrentUser"];
                string configvalue = ELBETO.AsureID.AppData.DA.Config.Get(GetFontSettingsKey(currentUser.UserID.Trim())).ConfigValue;
                // Empty pieces are dropped, so a trailing or doubled '|' does no harm. Each
                // remaining piece is expected to contain '=' and each key to appear once, which
                // the string written by SaveFontSettings satisfies.
                var values = configvalue.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, string> keyValues = new Dictionary<string, string>();
                foreach (var item in values)
                {
                    var val = item.Split('=');
                    keyValues.Add(val[0], val[1]);
                }

                if (keyValues.ContainsKey("FontSize"))
                {
                    // If the text does not parse, TryParse sets fontSize to 0, which callers treat
                    // as "no saved size".
                    float.TryParse(keyValues["FontSize"].ToString(), out fontSize);
                }

                if (keyValues.ContainsKey("FontFamily"))
                {
                    family = keyValues["FontFamily"].ToString();
                }
            }
        }

        /// <summary>
        /// Writes "FontSize=&lt;size&gt;|FontFamily=&lt;family&gt;", for example
        /// "FontSize=12|FontFamily=Arial", under the current user's key. GetValue parses exactly
        /// this layout, so both methods must change together.
        /// </summary>
        private void SaveFontSettings()
        {
            User currentUser = (User)AppletParentForm.Globals["CurrentUser"];
            var sb = new StringBuilder();

            sb.Append("FontSize=");
            sb.Append(fontSize.EditValue.ToString());
            sb.Append("|");
            sb.Append("FontFamily=");
            sb.Append(fontType.EditValue.ToString());
            ELBETO.AsureID.AppData.DA.Config.Update(GetFontSettingsKey(currentUser.UserID.Trim()), sb.ToString());
        }

        /// <summary>
        /// Builds the per-user config key by prefixing "FontSettings" and replacing each character
        /// that is not an ASCII letter or digit with its decimal ASCII code. For example, "j.doe"
        /// becomes "FontSettingsj46doe" and "a b" becomes "FontSettingsa32b".
        /// </summary>
        private string GetFontSettingsKey(string userId)
        {
            // Matches are taken from the bare user id. The "FontSettings" prefix is all letters,
            // so the same characters are found in the prefixed text.
            var regex = Regex.Matches(userId, @"[^a-zA-Z0-9]");
            var finalKeyText = "FontSettings" + string.Copy(userId);
            foreach (var item in regex)
            {
                var key = item.ToString();
                // A character outside ASCII encodes as '?', so it is replaced with 63.
                var byteValue = System.Text.Encoding.ASCII.GetBytes(key);
                var index = finalKeyText.IndexOf(key);
                // Replace swaps every occurrence of the character at once, so a second match of
                // the same character finds nothing left to change. Digits added here are never
                // rescanned.
                finalKeyText = finalKeyText.Replace(key, Convert.ToString(byteValue[0]));
            }

            return finalKeyText;
        }

        /// <summary>
        /// True only when the batch form exists and has a window handle, which the Invoke calls
        /// against it need.
        /// </summary>
        private bool BatchControlAvailable => (_batchPrintingForm != null) && _batchPrintingForm.IsHandleCreated;

        /// <summary>
        /// Runs when the manager reports the whole batch finished. It hides the fixed print button,
        /// detaches the handlers added at start, re-enables the disabled buttons, raises
        /// BackgroundPrintingFinishedEvent, clears the in-progress flag and closes the batch form.
        /// </summary>
        private void CardPrintingManager_BatchPrintingFinishedEvent(object sender, EventArgs e)
        {
            barButtonPrintingNonBlocking.Visibility = BarItemVisibility.Never;

            CardPrintingManager.CardPrintingQueueStatusChangedEvent -= CardPrintingManager_CardPrintingQueueStatusChangedEvent;
            CardPrintingManager.SingleCardCompleteEvent -= CardPrintingManager_SingleCardCompleteEvent;
            CardPrintingManager.PersonalizingMessageEvent -= CardPrintingManager_PersonalizingMessageEvent;
            CardPrintingManager.PromptForUserEnteredCommandLineParamPm -= CardPrintingManager_PromptForUserEnteredCommandLineParamPm;
            CardPrintingManager.UserPromptBeforeContinueHandlerPm -= CardPrintingManager_UserPromptBeforeContinueHandlerPm;
            CardPrintingManager.EncodingErrorNotificationPm -= CardPrintingManager_EncodingErrorNotificationPm;
            CardPrintingManager.PromptForSamPasswordPm -= CardPrintingManager_PromptForSamPasswordPm;
            CardPrintingManager.PromptInsertCardReaderPm -= CardPrintingManager_PromptInsertCardReaderPm;
            CardPrintingManager.PromptInsertCardPrinterPm -= CardPrintingManager_PromptInsertCardPrinterPm;

            // Re-enables exactly the buttons disabled in the starting handler. InvokeIfRequired
            // runs the code directly when already on the control's thread.
            InvokeIfRequired(dataEntryControl, (MethodInvoker)delegate
            {
                barButtonOpenTemplate.Enabled = barButtonGlobalFind.Enabled = barButtonDelete.Enabled = true;
                barButtonFilter.Enabled = barButtonQuickFilter.Enabled = barButtonShowFilter.Enabled = btnQuickFilterCustomization.Enabled = true;
                barButtonImportWizard.Enabled = barButtonExportWizard.Enabled = barButtonDbStatus.Enabled = true;
                dropDownbarButtonArchive.Enabled = barButtonRestore.Enabled = exportSelectedRecordsButton.Enabled = true;
            });

            if (BackgroundPrintingFinishedEvent != null)
            {
                BackgroundPrintingFinishedEvent(this, new EventArgs());
            }

            // Cleared only after the finished event has been raised.
            m_backgroundPersonalizationInProgress = false;

            if (BatchControlAvailable)
            {
                // Closing the form raises FormClosing, which clears the field in
                // _batchPrintingForm_FormClosing. It is cleared again below so the next click
                // builds a fresh form either way.
                InvokeIfRequired(_batchPrintingForm, (MethodInvoker)delegate
                {
                    _batchPrintingForm.Close();
                });
                _batchPrintingForm = null;
            }
        }

        /// <summary>
        /// Sets the in-progress flag and subscribes the applet to progress, message, error and
        /// prompt events for the batch. It then disables the buttons that open templates, search,
        /// filter, import/export, archive, restore or delete, and raises
        /// BackgroundPrintingStartingEvent.
        /// </summary>
        private void CardPrintingManager_BatchPrintingStartingEvent(object sender, EventArgs e)
        {
            m_backgroundPersonalizationInProgress = true;

            CardPrintingManager.CardPrintingQueueStatusChangedEvent += CardPrintingManager_CardPrintingQueueStatusChangedEvent;
            CardPrintingManager.SingleCardCompleteEvent += CardPrintingManager_SingleCardCompleteEvent;
            CardPrintingManager.PersonalizingMessageEvent += CardPrintingManager_PersonalizingMessageEvent;
            CardPrintingManager.PromptForUserEnteredCommandLineParamPm += CardPrintingManager_PromptForUserEnteredCommandLineParamPm;
            CardPrintingManager.UserPromptBeforeContinueHandlerPm += CardPrintingManager_UserPromptBeforeContinueHandlerPm;
            CardPrintingManager.EncodingErrorNotificationPm += CardPrintingManager_EncodingErrorNotificationPm;
            CardPrintingManager.PromptForSamPasswordPm += CardPrintingManager_PromptForSamPasswordPm;
            CardPrintingManager.PromptInsertCardReaderPm += CardPrintingManager_PromptInsertCardReaderPm;
            CardPrintingManager.PromptInsertCardPrinterPm += CardPrintingManager_PromptInsertCardPrinterPm;
            CardPrintingManager.PrintingEncodingStatusChangedPm += CardPrintingManager_PrintingEncodingStatusChangedPm;

            InvokeIfRequired(dataEntryControl, (MethodInvoker)delegate
            {
                barButtonOpenTemplate.Enabled = barButtonGlobalFind.Enabled = barButtonDelete.Enabled = false;
                barButtonFilter.Enabled = barButtonQuickFilter.Enabled = barButtonShowFilter.Enabled = btnQuickFilterCustomization.Enabled = false;
                barButtonImportWizard.Enabled = barButtonExportWizard.Enabled = barButtonDbStatus.Enabled = false;
                dropDownbarButtonArchive.Enabled = barButtonRestore.Enabled = exportSelectedRecordsButton.Enabled = false;
                // The filter manager is hidden along with the filter buttons.
                dataEntryControl.HideFilterManager();
            });

            if (BackgroundPrintingStartingEvent != null)
            {
                BackgroundPrintingStartingEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Clearing the field when the user closes the form makes BatchControlAvailable false, so
        /// handlers stop touching it and the next click creates a new form.
        /// </summary>
        private void _batchPrintingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _batchPrintingForm = null;
        }

        private void BatchControl_CancelBatchRequestedEvent(object sender, BatchPrintingControl.CancelBatchRequestedEventArgs e)
        {
            // Cancelling a row asks the manager to cancel the print job with that row's batch id.
            CardPrintingManager.CancelPrintJob(e.BatchId);
        }

        // update the Batch Control Dialog Box that a specific operation is active for a specific card printer
        private void CardPrintingManager_PrintingEncodingStatusChangedPm(object sender, ELBETO.AsureID.Printing.CardPrinting.PrintingEncodingStatusArgs e)
        {
            if (BatchControlAvailable)
            {
                // Finds the active queue item by the sending printer's name. If there is no active
                // item, the batch form is left unchanged.
                var printingItem = CardPrintingManager.GetActivePrintingQueueItemByPrinterName((sender as CardPrinting).PrinterName);
                if (printingItem != null)
                {
                    InvokeIfRequired(_batchPrintingForm, (MethodInvoker)delegate
                    {
                        // Shows the printing text when e.Printing is true, otherwise the encoding
                        // text.
                        string activity = e.Printing ? Properties.Resources.Printing : Properties.Resources.EcardEncoding;
                        _batchPrintingForm.BatchControl.SetCurrentActivity(printingItem.BatchID, activity);
                    });
                }
            }
        }

        // when a cardprinting queue status changes and a print job is completed, remove the icon from the printing batch job
        private void CardPrintingManager_CardPrintingQueueStatusChangedEvent(object sender, CardPrintingManager.CardPrintingQueueStatusChangedEventArgs e)
        {
            // Started adds a status-bar icon and a batch row; Complete removes both. Canceling,
            // Printing and Canceled only refresh the status text after the switch.
            switch (e.UpdatedStatus)
            {
                case CardPrintingManager.CardPrintingQueueStatus.Started:
                    InvokeIfRequired(dataEntryControl, (MethodInvoker)delegate
                    {
                        AddNewPrintingBatchIcon(e.QueueItem);
                    });
                    if (BatchControlAvailable)
                    {
                        InvokeIfRequired(_batchPrintingForm, (MethodInvoker)delegate
                        {
                            // The remaining count is initial minus completed; for example, 50
                            // cards with 0 done shows 50 remaining.
                            _batchPrintingForm.BatchControl.AddBatch(e.QueueItem.CardPrinting.PrinterName, e.QueueItem.BatchID, e.QueueItem.CardPrinting.InitialCardCount, (e.QueueItem.CardPrinting.InitialCardCount - e.QueueItem.CardsComplete));
                        });
                    }
                    break;
                case CardPrintingManager.CardPrintingQueueStatus.Canceling:
                    break;
                case CardPrintingManager.CardPrintingQueueStatus.Complete:
                    if (BatchControlAvailable)
                    {
                        InvokeIfRequired(_batchPrintingForm, (MethodInvoker)delegate
                        {
                            _batchPrintingForm.BatchControl.RemoveBatch(e.QueueItem.BatchID);
                        });
                    }
                    InvokeIfRequired(dataEntryControl, (MethodInvoker)delegate
                    {
                        RemovePrintingBatchIcon(e.QueueItem);
                    });
                    break;
                case CardPrintingManager.CardPrintingQueueStatus.Printing:
                    break;
                case CardPrintingManager.CardPrintingQueueStatus.Canceled:
                    break;
            }
            // Runs for every state, showing the enum name as the batch's status text.
            if (BatchControlAvailable)
            {
                InvokeIfRequired(_batchPrintingForm, (MethodInvoker)delegate
                {
                    _batchPrintingForm.BatchControl.SetCurrentStatus(e.QueueItem.BatchID, e.UpdatedStatus.ToString());
                });
            }
        }

        // when a single card complete event is raised, update the superTip of that batch job with a newly calculated percentage.
        private void CardPrintingManager_SingleCardCompleteEvent(object sender, CardPrintingManager.SingleCardCompleteEventArgs e)
        {
            // Refreshes the percentage on the matching status-bar icon if one exists, then takes
            // one card off the batch row's count.
            InvokeIfRequired(dataEntryControl, (MethodInvoker)delegate
            {
                SuperToolTip superTip = FindSuperTip(e.QueueItem);

                if (superTip != null)
                {
                    UpdateSuperTip(superTip, e.QueueItem);
                }
            });
            if (BatchControlAvailable)
            {
                InvokeIfRequired(_batchPrintingForm, (MethodInvoker)delegate
                {
                    _batchPrintingForm.BatchControl.DecrementBatch(e.QueueItem.BatchID);
                });
            }
        }

        // update the user with the last status message for this batch of cards
        // this will update the bottom of the Data Entry applet with status information
        private void CardPrintingManager_PersonalizingMessageEvent(object sender, CardPrintingManager.PersonalizingMessageEventArgs e)
        {
            // With no queue item or printer, the prefix is empty and the message reads ":  text".
            // Otherwise it reads, for example, "P1:  text".
            string prefix = "";
            if (e.QueueItem != null && e.QueueItem.CardPrinting != null)
            {
                prefix = e.QueueItem.CardPrinting.PrinterName;
            }
            UpdateStatusMessage(string.Format("{0}:  {1}", prefix, e.Message));
        }

        // prompt the user to insert a card printer, if one is missing for background personalization
        private bool CardPrintingManager_PromptInsertCardPrinterPm()
        {
            // Runs the message box through Invoke, so the caller waits until the user presses OK.
            // The result is always true because OK is the only button.
            return ((bool)Invoke(new CardPrinting.BooleanDelegate(() =>
            {
                XtraMessageBox.Show(Properties.Resources.InsertCardPrinter, "", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return true;
            })));
        }

        // prompt the user to insert a card reader, if one is missing for background personalization
        private bool CardPrintingManager_PromptInsertCardReaderPm()
        {
            // Returns true for OK and false for Cancel; closing the box counts as Cancel.
            return ((bool)Invoke(new CardPrinting.BooleanDelegate(() =>
            {
                return XtraMessageBox.Show(Properties.Resources.InsertCardReader, "", MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) == DialogResult.OK;
            })));
        }

        // prompt the user for a SAM Password for specific card printer
        private void CardPrintingManager_PromptForSamPasswordPm(object sender, ELBETO.AsureID.Template.PasswordPromptEventArgs e)
        {
            // Uses the parent when there is one, otherwise the form itself. If that control is
            // disposed or has no handle, no prompt is shown and the event args are left untouched.
            System.Windows.Forms.Control ControlInvoke = Parent != null ? Parent : this;

            if (!ControlInvoke.IsDisposed && ControlInvoke.IsHandleCreated)
            {
                // The password dialog helper receives the parent, this applet and the event args,
                // and runs synchronously through Invoke.
                Invoke(new PrintingEncodingJobDialog.PasswordPromptDelegate(PrintingEncodingJobDialog.EnterPasswordDialog), Parent, this, e);
            }
        }

        // update the user with a card encoding error notification
        private void CardPrintingManager_EncodingErrorNotificationPm(object sender, EncodingErrorEventArgs e)
        {
            // The applet form itself is never shown (its client panel is docked into the main
            // window), so it has no handle; the entry control in that window is invoked instead.
            System.Windows.Forms.Control ControlInvoke = Parent != null ? Parent : (System.Windows.Forms.Control)dataEntryControl;

            // If neither control is usable, the error is not shown.
            if (!ControlInvoke.IsDisposed && ControlInvoke.IsHandleCreated)
            {
                ControlInvoke.Invoke((MethodInvoker)delegate
                {
                    XtraMessageBox.Show(e.ErrorMessage, e.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                });
            }
        }

        // prompt a user with a message dialog before background personalization continues
        private void CardPrintingManager_UserPromptBeforeContinueHandlerPm(object sender, ELBETO.AsureID.Template.UserPromptBeforeContinueEventArgs e)
        {
            // Because Invoke waits, e.Cancel is already set when control returns to the caller.
            // Any button other than OK cancels. If no usable control exists, no prompt appears and
            // e.Cancel stays unchanged.
            System.Windows.Forms.Control ControlInvoke = Parent != null ? Parent : this;

            if (!ControlInvoke.IsDisposed && ControlInvoke.IsHandleCreated)
            {
                ControlInvoke.Invoke((MethodInvoker)delegate
                {
                    if (XtraMessageBox.Show(e.Message, e.Caption, MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        e.Cancel = true;
                    }
                });
            }
        }

        // prompt for a manual user command line entry (if required by the personalize agent that is in use)
        private void CardPrintingManager_PromptForUserEnteredCommandLineParamPm(object sender, ELBETO.AsureID.Template.ManualParameterEntryEventArgs e)
        {
            // The dialog opens with e.UserText already filled in. OK writes the edited text back
            // into e; any other result sets e.Cancel. The using block disposes the dialog either
            // way.
            System.Windows.Forms.Control ControlInvoke = Parent != null ? Parent : this;

            if (!ControlInvoke.IsDisposed && ControlInvoke.IsHandleCreated)
            {
                ControlInvoke.Invoke((MethodInvoker)delegate
                {
                    using (TextEntryDialog inputDialog = new TextEntryDialog())
                    {
                        inputDialog.Text = Properties.Resources.ManualParameterEntry;
                        inputDialog.TextEntry = e.UserText;
                        if (inputDialog.ShowDialog(Parent) == DialogResult.OK)
                        {
                            e.UserText = inputDialog.TextEntry;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Runs the action synchronously on the thread that owns obj, or directly when already on
        /// it. Either way the caller continues only after the action finishes. The argument array
        /// is empty because MethodInvoker takes no parameters.
        /// </summary>
        private static void InvokeIfRequired(ISynchronizeInvoke obj, MethodInvoker action)
        {
            if (obj.InvokeRequired)
            {
                var args = new object[0];
                obj.Invoke(action, args);
            }
            else
            {
                action();
            }
        }

        // this is the event handler event entrance to the non-blocking printing dialog, this opens that dialog
        // it also checks for currently active printer batch items and re-populates the batch dialog control with them.
        private void barButtonPrintingNonBlocking_ItemClick(object sender, ItemClickEventArgs e)
        {
            // An existing batch form is simply shown again. Otherwise a new one is created, its
            // cancel and closing events are wired up, and it is filled from the manager's
            // BatchList so batches started before the form opened are listed.
            if (_batchPrintingForm != null)
            {
                _batchPrintingForm.Show();
                return;
            }

            _batchPrintingForm = new BatchPrintingForm();
            _batchPrintingForm.Show();
            _batchPrintingForm.BatchControl.CancelBatchRequestedEvent += BatchControl_CancelBatchRequestedEvent;
            _batchPrintingForm.FormClosing += _batchPrintingForm_FormClosing;
            // re-populate the batch control, based on the currently active card printer items
            foreach (CardPrintingManager.CardPrintingQueueItem cardPrintingQueueItem in CardPrintingManager.BatchList)
            {
                // Remaining is initial minus completed; for example, 100 cards with 40 done shows
                // 60.
                _batchPrintingForm.BatchControl.AddBatch(cardPrintingQueueItem.CardPrinting.PrinterName,
                    cardPrintingQueueItem.BatchID, cardPrintingQueueItem.CardPrinting.InitialCardCount,
                    (cardPrintingQueueItem.CardPrinting.InitialCardCount - cardPrintingQueueItem.CardsComplete));
                _batchPrintingForm.BatchControl.SetCurrentStatus(cardPrintingQueueItem.BatchID, cardPrintingQueueItem.PrintingStatus.ToString());
            }

            _batchPrintingForm.Show();
        }

        // create and add a new icon to the staus bar that represents a printer that is currently operating
        private BarButtonItem AddNewPrintingBatchIcon(CardPrintingManager.CardPrintingQueueItem printingItem)
        {
            // Each started batch gets its own right-aligned status-bar button; clicking it opens
            // the batch form. The Tag holds the queue item so RemovePrintingBatchIcon and
            // FindSuperTip can find this button by reference.
            var barButtonPrintingNonBlocking = new BarButtonItem();
            barButtonPrintingNonBlocking.Alignment = BarItemLinkAlignment.Right;
            barButtonPrintingNonBlocking.Glyph = Properties.Resources.Print;
            barButtonPrintingNonBlocking.LargeGlyph = Properties.Resources.Print;
            barButtonPrintingNonBlocking.Name = "barButtonPrintingNonBlocking";
            barButtonPrintingNonBlocking.Visibility = BarItemVisibility.Always;
            barButtonPrintingNonBlocking.ItemClick += new ItemClickEventHandler(this.barButtonPrintingNonBlocking_ItemClick);

            barButtonPrintingNonBlocking.SuperTip = GenerateSuperTip(printingItem);

            barButtonPrintingNonBlocking.Tag = printingItem;

            statusBarPrintingGroup.ItemLinks.Add(barButtonPrintingNonBlocking);
            return barButtonPrintingNonBlocking;
        }

        // remove printer icon from staus bar
        private void RemovePrintingBatchIcon(CardPrintingManager.CardPrintingQueueItem printingItem)
        {
            // Matches by reference against each icon's Tag and removes only the first match. If
            // nothing matches, the bar is left unchanged.
            BarItemLink itemToRemove = null;
            foreach (BarItemLink item in statusBarPrintingGroup.ItemLinks)
            {
                if (printingItem == ((item.Item as BarButtonItem).Tag as CardPrintingManager.CardPrintingQueueItem))
                {
                    itemToRemove = item;
                    break;
                }
            }
            if (itemToRemove != null)
            {
                statusBarPrintingGroup.RemoveLink(itemToRemove);
            }
        }

        // find the superTip of the status bar icon that stands for a given batch (null when none does)
        private SuperToolTip FindSuperTip(CardPrintingManager.CardPrintingQueueItem printingItem)
        {
            // Uses the same reference match on Tag as RemovePrintingBatchIcon.
            foreach (BarItemLink item in statusBarPrintingGroup.ItemLinks)
            {
                if (printingItem == ((item.Item as BarButtonItem).Tag as CardPrintingManager.CardPrintingQueueItem))
                {
                    return item.Item.SuperTip;
                }
            }
            return null;
        }

        // generate a superTip for a given printer icon
        private SuperToolTip GenerateSuperTip(CardPrintingManager.CardPrintingQueueItem printingItem)
        {
            // Builds three items in a fixed order: the printer name, the percentage at index 1
            // starting at "0%", and the total card count. UpdateSuperTip writes to index 1, so
            // this order must not change.
            var superTip = new SuperToolTip();

            var superTipTitle = new ToolTipTitleItem();
            superTipTitle.Text = printingItem.CardPrinting.PrinterName;
            var superTipBody1 = new ToolTipItem();
            superTipBody1.Text = "0% " + Properties.Resources.Complete;
            var superTipBody2 = new ToolTipItem();
            superTipBody2.Text = string.Format(Properties.Resources.TotalCards, printingItem.CardPrinting.InitialCardCount);

            superTip.Items.Add(superTipTitle);
            superTip.Items.Add(superTipBody1);
            superTip.Items.Add(superTipBody2);

            return superTip;
        }

        // update the super tip to reflect a new % complete value
        private void UpdateSuperTip(SuperToolTip SuperTip, CardPrintingManager.CardPrintingQueueItem printingItem)
        {
            // The percentage uses integer math, multiplying before dividing: 7 of 20 cards gives
            // 700 / 20 = 35. Any exception, such as a zero InitialCardCount dividing by zero, is
            // logged and the tip keeps its previous text.
            InvokeIfRequired(dataEntryControl, (MethodInvoker)delegate       // Must invoke as we are subscribed to global events that could originate from anywhere
            {
                try
                {
                    (SuperTip.Items[1] as ToolTipItem).Text = string.Format("{0}% {1}", (100 * (printingItem.CardsComplete) / printingItem.CardPrinting.InitialCardCount), Properties.Resources.Complete);
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Error, "Error Trying to update Printing ToolTip");
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            });
        }

        // this method will assign a new value to the status bar static label to display current status for the user
        private void UpdateStatusMessage(string Message)
        {
            // Runs on the parent form's thread and replaces the caption of the static item that
            // otherwise shows the record total.
            InvokeIfRequired(AppletParentForm, (MethodInvoker)delegate
            {
                barStaticTotalRecords.Caption = Message;
            });
        }
    }
}
