/*
 * Keeps the data entry applet's ribbon buttons in step with the license level, the current user's
 * auth level and the events that dataEntryControl raises, and passes the photo, signature and
 * fingerprint capture libraries named in the parent form's Globals to dataEntryControl. The event
 * handlers enable or disable buttons either directly or through EnableAllRibbonButtons and
 * EnablePageGroupButtons. UncheckRelatedItems makes groups of check items behave as a radio set,
 * then refreshes the parent ribbon and status bar. PromptToSaveBeforeProceeding runs before
 * opening a template, opening a recent item or closing the parent form, so unsaved records are
 * either saved or dropped on purpose. Recent items are stored as ASCII text under the
 * "RecentItemsDataEntry" config key and reloaded together with the current template names.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using ELBETO.RibbonApp;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.DataEntry;
using ELBETO.AsureID.DataEntry.Control;
using ELBETO.ImageCapture;
using ELBETO.AsureID.Template.DataField;
using DevExpress.XtraWaitForm;
using System.Runtime;

namespace ELBETO.AsureID.DataEntry
{
   public partial class DataEntryApplet : RibbonAppletForm
   {

      /// <summary>
      /// Most print, preview and signature buttons need a non-Basic license and enableFlag.
      /// Encoding needs Professional, and global find and data view ignore enableFlag. For example,
      /// Business with enableFlag false disables printing, leaves global find and data view
      /// enabled, and removes the advanced page.
      /// </summary>
      private void UpdateButtonsByLicenseLevel(bool enableFlag)
      {
         // The chained assignment gives exportSelectedRecordsButton the same rule as the
         // load-signature button.
         this.barButtonLoadSignatureFile.Enabled = exportSelectedRecordsButton.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic && enableFlag;
         this.barButtonCaptureSignature.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic && enableFlag;

         this.barButtonSheetPrintSettings.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic && enableFlag;

         barButtonPrintDossier.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic && enableFlag;

         barButtonPrintTemplateData.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic && enableFlag;

         barButtonPrintSheet.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic && enableFlag;

         barButtonPreviewSheet.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic && enableFlag;

         barButtonEncodeCard.Enabled = LicenseTracker.Instance.LicenseLevel == Common.AsureIDLicenseLevel.Professional && enableFlag;

         // enableFlag is not part of this condition, so global find stays available on non-Basic
         // licenses even when other buttons are turned off.
         barButtonGlobalFind.Enabled = LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Basic;

         barButtonOpenDataView.Enabled = LicenseTracker.Instance.LicenseLevel == Common.AsureIDLicenseLevel.Business
                                      || LicenseTracker.Instance.LicenseLevel == Common.AsureIDLicenseLevel.Professional;

         if (LicenseTracker.Instance.LicenseLevel == Common.AsureIDLicenseLevel.Basic)
         {

            // Hints are only assigned on Basic; other levels keep whatever hints the buttons
            // already had. The import and export wizard hints change here, but their Enabled state
            // does not.
            exportSelectedRecordsButton.Hint = barButtonImportWizard.Hint =
               barButtonExportWizard.Hint = barButtonPreviewSheet.Hint =
               barButtonPrintSheet.Hint = barButtonSheetPrintSettings.Hint =
               barButtonCaptureSignature.Hint = barButtonGlobalFind.Hint =
               barButtonLoadSignatureFile.Hint = Common.TemplateResources.FeatureUnavailable;
         }

         if (LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Professional)
         {
            barButtonEncodeCard.Hint = Common.TemplateResources.FeatureUnavailable;
         }

         // The Contains check means the page is removed at most once. The parent ribbon is
         // unmerged and merged again so that the merged ribbon stops showing the removed page.
         if (LicenseTracker.Instance.LicenseLevel != Common.AsureIDLicenseLevel.Professional &&
             Ribbon.Pages.Contains(advancedRibbonPage))
         {
            Ribbon.Pages.Remove(advancedRibbonPage);
            AppletParentForm.Ribbon.UnMergeRibbon();
            AppletParentForm.Ribbon.MergeRibbon(Ribbon);
         }
      }



      /// <summary>
      /// Checks or unchecks one item: a check item's Checked, a check-style button's Down.
      /// </summary>
      private static void SetItemChecks(BarItem barItem, bool checkState)
      {
         // BarItem types other than these two are left unchanged.
         if (barItem is BarCheckItem)
         {
            ((BarCheckItem)barItem).Checked = checkState;
         }
         else if (barItem is BarButtonItem)
         {
            ((BarButtonItem)barItem).Down = checkState;
         }
      }

      /// <summary>
      /// Applies the same state to every item in the list; an empty list does nothing.
      /// </summary>
      private static void SetItemChecks(List<BarItem> barItems, bool checkState)
      {
         foreach (BarItem barItem in barItems)
         {
            SetItemChecks(barItem, checkState);
         }
      }

      /// <summary>
      /// Works like a radio group: only the item that is reference-equal to checkedItem ends up
      /// checked. If checkedItem is not in relatedItems, every item is unchecked. The parent ribbon
      /// and status bar are refreshed afterwards so the merged items repaint.
      /// </summary>
      private void UncheckRelatedItems(BarItem checkedItem, BarItem[] relatedItems)
      {
         foreach (BarItem barItem in relatedItems)
         {
            SetItemChecks(barItem, checkedItem == barItem);
         }

         AppletParentForm.Ribbon.Refresh();
         AppletParentForm.StatusBar.Refresh();
      }

      /// <summary>
      /// Unlike the other overload, this one never checks anything: items listed in identicalItems
      /// keep their current state and every other related item is unchecked.
      /// </summary>
      private void UncheckRelatedItems(List<BarItem> identicalItems, BarItem[] relatedItems)
      {
         foreach (BarItem barItem in relatedItems)
         {
            if (!identicalItems.Contains(barItem))
            {
               SetItemChecks(barItem, false);
            }
         }

         AppletParentForm.Ribbon.Refresh();
         AppletParentForm.StatusBar.Refresh();
      }


      /// <summary>
      /// The library list is filled with a Lumidigm library on the first call. If that constructor
      /// throws, the exception is logged and the method returns without touching dataEntryControl.
      /// </summary>
      private void UpdateFingerprintDeviceInfo()
      {
         string strFingerprintDevice = "";

         if (m_availableFingerprintLibs.Count == 0)
         {
            try
            {
               m_availableFingerprintLibs.Add(new LumidigmLib());
            }
            catch (Exception ex)
            {
               Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
               return;
            }
         }

         try
         {
            object objTmp;

            // Any failure while reading Globals is swallowed, which leaves the name empty and so
            // selects the default library below.
            if (AppletParentForm.Globals.TryGetValue("FingerprintDevice", out objTmp) && objTmp != null)
            {
               strFingerprintDevice = objTmp.ToString();
            }
         }
         catch
         {
         }


         // With no device configured, an existing selection is kept; the first library is used
         // only when nothing has been chosen yet.
         if (strFingerprintDevice.Length == 0)
         {
            if (m_fingerprintLib == null)
            {
               m_fingerprintLib = m_availableFingerprintLibs[0];
            }
         }
         else
         {
            try
            {
               // The setting is matched as a numeric LibID. A non-numeric value such as "abc"
               // makes int.Parse throw, which falls back to the first library. A number that
               // matches no library leaves m_fingerprintLib as it was.
               int libId = int.Parse(strFingerprintDevice);

               foreach (IFingerprintCaptureLib lib in m_availableFingerprintLibs)
               {
                  if (lib.LibID == libId)
                  {
                     m_fingerprintLib = lib;
                     break;
                  }
               }
            }
            catch (Exception ex)
            {
               m_fingerprintLib = m_availableFingerprintLibs[0];
               Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
         }

         dataEntryControl.FingerprintCaptureLib = m_fingerprintLib;


      }

      /// <summary>
      /// The "SignatureDevice" setting is compared with the names of the Topaz and InkTab
      /// technology types. A name that matches neither creates nothing and keeps any existing
      /// library.
      /// </summary>
      private void UpdateSignatureDeviceInfo()
      {
         string strSignatureDevice = "";

         try
         {
            object objTmp;

            if (AppletParentForm.Globals.TryGetValue("SignatureDevice", out objTmp) && objTmp != null)
            {
               strSignatureDevice = objTmp.ToString();
            }
         }
         catch
         {
         }

         // With no signature device configured, a Topaz library is created if none exists. The
         // library is handed to dataEntryControl before the early return.
         if (strSignatureDevice.Length == 0)
         {
            if (m_signatureCaptureLib == null)
            {
               m_signatureCaptureLib = new TopazCaptureLib();
            }

            dataEntryControl.SignatureCaptureLib = m_signatureCaptureLib;
            return;
         }

         // With no current library, one is created only for a recognised name. For example,
         // "InkTab" creates an InkTabCaptureLib, while an unrecognised name leaves the field null.
         if (m_signatureCaptureLib == null)
         {
            if (strSignatureDevice == ImageCaptureTechnologyType.Topaz.ToString())
            {
               m_signatureCaptureLib = new TopazCaptureLib();
            }
            else if (strSignatureDevice == ImageCaptureTechnologyType.InkTab.ToString())
            {
               m_signatureCaptureLib = new InkTabCaptureLib();
            }
         }
         else if (m_signatureCaptureLib.TechnologyType.ToString() != strSignatureDevice)
         {
            // Reached only when the existing library's type name differs from the setting; for
            // example, setting "InkTab" while holding a Topaz library replaces it.
            if (strSignatureDevice == ImageCaptureTechnologyType.Topaz.ToString())
            {
               m_signatureCaptureLib = new TopazCaptureLib();
            }
            else if (strSignatureDevice == ImageCaptureTechnologyType.InkTab.ToString())
            {
               m_signatureCaptureLib = new InkTabCaptureLib();
            }
         }

         dataEntryControl.SignatureCaptureLib = m_signatureCaptureLib;

      }

      /// <summary>
      /// "PhotoLib" chooses the capture technology and "PhotoDevice" names the default device. The
      /// library is rebuilt only when it is missing or its TechnologyType name differs from the
      /// setting, and a name other than Twain, WIA or WebCam falls back to WIA.
      /// </summary>
      private void UpdatePhotoDeviceInfo()
      {
         string strPhotoDevice = "";

         try
         {
            object objTmp;

            if (AppletParentForm.Globals.TryGetValue("PhotoLib", out objTmp))
            {
               string strTech = "";
               if (objTmp != null)
               {
                  strTech = objTmp.ToString();
               }

               if ((m_photoCaptureLib == null) || (m_photoCaptureLib.TechnologyType.ToString() != strTech))
               {
                  if (strTech == ImageCaptureTechnologyType.Twain.ToString())
                  {
                     m_photoCaptureLib = new TwainLib(AppletParentForm);
                  }
                  else if (strTech == ImageCaptureTechnologyType.WIA.ToString())
                  {
                     m_photoCaptureLib = new WIALib();
                  }
                  else if (strTech == ImageCaptureTechnologyType.WebCam.ToString())
                  {
                     m_photoCaptureLib = new DXWebCamCaptureLib(AppletParentForm);
                  }
                  else
                  {
                     m_photoCaptureLib = new WIALib();
                  }
               }
            }

            // Without a "PhotoDevice" entry the default device stays the empty string, and it is
            // still assigned below.
            if (AppletParentForm.Globals.TryGetValue("PhotoDevice", out objTmp) && objTmp != null)
            {
               strPhotoDevice = objTmp.ToString();
            }
         }
         catch
         {
            // Any exception while reading Globals or building a library replaces the library with
            // WIA.
            m_photoCaptureLib = new WIALib();
         }

         // This covers the case where Globals has no "PhotoLib" key on the first call.
         if (m_photoCaptureLib == null)
         {
            m_photoCaptureLib = new WIALib();
         }

         // DefaultDevice is assigned on every call, so clearing the setting also clears the device
         // on an existing library.
         m_photoCaptureLib.DefaultDevice = strPhotoDevice;
         dataEntryControl.PhotoCaptureLib = m_photoCaptureLib;
      }




      /// <summary>
      /// Loads only while the recent list is empty, so later calls do not add duplicate entries.
      /// The names of the templates currently in the database are passed to Load together with the
      /// stored text.
      /// </summary>
      private void LoadRecentItems()
      {
         if (m_openRecentControl.RecentDocuments.Count == 0)
         {
            // Template may be in the recent documents table but deleted - we must filter
            // it out to avoid a crash when selecting an invalid template name.
            List<AppData.Template> templates = AppData.DA.Template.GetList();
            List<string> lstDataSources = new List<string>(templates.Count);

            foreach (AppData.Template dsTemplate in templates)
            {
               lstDataSources.Add(dsTemplate.Name);
            }

            string recentDocs = Config.GetStringValue("RecentItemsDataEntry");

            if (!string.IsNullOrEmpty(recentDocs))
            {
               // Decoded as ASCII to match SaveRecentItems, which writes the same config value
               // with the same encoding.
               using (MemoryStream ms = new MemoryStream(Encoding.ASCII.GetBytes(recentDocs)))
               {
                  m_openRecentControl.Load(ms, lstDataSources);
               }
            }
         }
      }

      private void SaveRecentItems()
      {
         using (MemoryStream ms = new MemoryStream())
         {
            m_openRecentControl.Save(ms);

            // GetBuffer returns the stream's whole internal array, which can be longer than the
            // data written; ms.Length limits the decode to the bytes actually written.
            Config.Update("RecentItemsDataEntry", Encoding.ASCII.GetString(ms.GetBuffer(), 0, (int)ms.Length));
         }
      }

      /// <summary>
      /// Returns true when the caller may go on. Yes saves the records and goes on only if nothing
      /// is still modified. No goes on without saving. Cancel or any exception returns false, so
      /// the caller stays where it is.
      /// </summary>
      private bool PromptToSaveBeforeProceeding()
      {
         try
         {
            // Open dialogs are closed first so their pending state is not left behind when the
            // template or form changes.
            dataEntryControl.CloseAnyOpenDialogs();

            if (AppletModified)
            {
               DialogResult dlgRes = XtraMessageBox.Show(AppletParentForm, Properties.Resources.strSaveBeforeProceedingPrompt,
                                                         Properties.Resources.strWarning, MessageBoxButtons.YesNoCancel,
                                                         MessageBoxIcon.Warning);

               if (dlgRes == DialogResult.Cancel)
               {
                  return false;
               }

               if (dlgRes == DialogResult.Yes)
               {
                  dataEntryControl.SaveRecords(true);

                  if (dataEntryControl.DataModified)
                  {
                     // SaveRecords was cancelled or did not save all the modified records.
                     return false;
                  }
               }
            }

            return true;
         }
         catch (Exception ex)
         {
            Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
            return false;
         }
      }

      /// <summary>
      /// Returns false without a message when Globals has no "CurrentUser" entry. A user without
      /// CardPrintingAuth gets a message before false is returned. The cast assumes that the entry
      /// holds an AppData.User.
      /// </summary>
      private bool CheckUserPrintPermission()
      {
         if (AppletParentForm.Globals.ContainsKey("CurrentUser"))
         {
            if (!((AppData.User)(AppletParentForm.Globals["CurrentUser"])).CardPrintingAuth)
            {
               XtraMessageBox.Show(Properties.Resources.UserPrintAccessRestriction,
                                   Properties.Resources.strWarning,
                                   MessageBoxButtons.OK, MessageBoxIcon.Information);

               return false;
            }
            else
            {
               return true;
            }
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// The import group, archive and restore buttons need the DataEditor mode and an Admin or
      /// DataEditor user. The data mode pair is checked according to the template type, the preview
      /// tab is hidden for data view templates, and the menu options use the data view name or the
      /// template name.
      /// </summary>
      private void dataEntryControl_DataModeChanged(object sender, DataModeChangeEventArgs e)
      {
         EnableAllRibbonButtons(e.ContainsAtLeastOneRecord);
         EnablePageGroupButtons(ribbonGroupDataMode, true);
         EnablePageGroupButtons(ribbonGroupImport, e.DataMode == DataEntryMode.DataEditor && (CurrentUserAuthLevel == DataEntryAuthLevel.Admin || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor));

         dropDownbarButtonArchive.Enabled = barButtonRestore.Enabled = e.DataMode == DataEntryMode.DataEditor
                                                                       && (CurrentUserAuthLevel == DataEntryAuthLevel.Admin ||
                                                                           CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);

         // This must come after the assignment above, which it overrides for Basic trial licenses.
         if (LicenseTracker.Instance.LicenseLevel == Common.AsureIDLicenseLevel.Basic && LicenseTracker.Instance.TrialMode)
         {
            barButtonRestore.Enabled = false;
         }
         UncheckRelatedItems(dataEntryControl.CurrentTemplate.IsDataViewTemplate ? barButtonDataView : barButtonTemplateView, relatedDataModeBarItems);
         dataEntryControl.previewTabPage.PageVisible = !dataEntryControl.CurrentTemplate.IsDataViewTemplate;
         UpdateTemplateMenuOptions(dataEntryControl.CurrentTemplate.IsDataViewTemplate ? dataEntryControl.CurrentTemplate.DataViewName : dataEntryControl.CurrentTemplate.TemplateName);
      }

      /// <summary>
      /// Dispatches on the event category to the matching set of ribbon updates. The Basic trial
      /// check after the switch runs for every category, so restore stays disabled whatever a case
      /// set.
      /// </summary>
      private void dataEntryControl_localEvents(object sender, EntryControlEventArgs e)
      {
         switch (e.ribbonEventLevel)
         {
            case DataEntryEventCategories.All:
               {
                  EnableAllRibbonButtons(e.enableFlag);
                  EnablePageGroupButtons(ribbonGroupDataMode, dataEntryControl.CurrentTemplate.IsDataViewTemplate);
                  UncheckRelatedItems(dataEntryControl.CurrentTemplate.IsDataViewTemplate ? barButtonDataView : barButtonTemplateView, relatedDataModeBarItems);
                  // One chained assignment ties the preview tab and the print, preview and quick
                  // print buttons to the same condition: shown only for non-data-view templates.
                  dataEntryControl.previewTabPage.PageVisible = dropDownButtonPrint.DropDownEnabled = dropDownButtonPrint.Enabled =
                  dropDownButtonPreview.DropDownEnabled = dropDownButtonPreview.Enabled =
                  barButtonQuickPrint.DropDownEnabled = barButtonQuickPrint.Enabled = !dataEntryControl.CurrentTemplate.IsDataViewTemplate;
                  EnablePageGroupButtons(ribbonGroupRecords, CurrentUserAuthLevel == DataEntryAuthLevel.Admin || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);
                  EnablePageGroupButtons(ribbonGroupAcquire, CurrentUserAuthLevel == DataEntryAuthLevel.Admin || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);
                  EnablePageGroupButtons(ribbonGroupImport, CurrentUserAuthLevel == DataEntryAuthLevel.Admin || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);
                  dropDownbarButtonArchive.Enabled = barButtonRestore.Enabled =
                  barButtonReplace.Enabled = (CurrentUserAuthLevel == DataEntryAuthLevel.Admin || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor)
                                             && e.enableFlag;

                  // Both buttons are cleared first and then enabled if any technology object on
                  // the first card supports card info or read back.
                  cardInfoButtonItem.Enabled = readBackButtonItem.Enabled = false;

                  // Only Cards[0] is inspected. The encode buttons here depend only on whether
                  // that card has technology objects; license level is not consulted in this case.
                  if (dataEntryControl.CurrentTemplate.Cards[0].TechnologyObjects != null && dataEntryControl.CurrentTemplate.Cards[0].TechnologyObjects.Count > 0)
                  {
                     barButtonEncodeCard.Enabled = standaloneEncodingButtonItem.Enabled = true;

                     foreach (AsureID.Template.ITemplateTechnology to in dataEntryControl.CurrentTemplate.Cards[0].TechnologyObjects)
                     {
                        if (to.SupportsCardInfo)
                        {
                           cardInfoButtonItem.Enabled = true;
                        }

                        if (to.SupportsReadBack)
                        {
                           readBackButtonItem.Enabled = true;
                        }
                     }
                  }
                  else
                  {
                     barButtonEncodeCard.Enabled = standaloneEncodingButtonItem.Enabled = false;
                  }

                  // A template with no data fields turns quick print off again after the
                  // assignment above enabled it.
                  if (dataEntryControl.CurrentTemplate.DataFieldManager.Count == 0)
                  {
                     barButtonQuickPrint.Enabled = false;
                     barButtonQuickPrint.DropDownEnabled = false;
                  }

                  // An empty database shows the hint for adding the first record.
                  if (dataEntryControl.CurrentDatabase.CurrentRecordCount == 0)
                  {
                     ShowAddRecordHint();
                  }

                  break;
               }

            case DataEntryEventCategories.CreateTemplate:
               {
                  OpenTemplate();
                  break;
               }

            // enableFlag true means the record view is active; fit-grid-to-view is only offered in
            // the table view, and the matching view button is checked.
            case DataEntryEventCategories.ChangeView:
               {
                  EnablePageGroupButtons(ribbonGroupView, true);
                  EnablePageGroupButtons(ribbonGroupRecordViews, e.enableFlag);

                  barButtonFitGridToView.Enabled = !e.enableFlag;

                  if (e.enableFlag)
                  {
                     UncheckRelatedItems(barButtonViewRecord, relatedViewBarItems);
                  }
                  else
                  {
                     UncheckRelatedItems(barButtonViewTable, relatedViewBarItems);
                  }

                  break;
               }

            case DataEntryEventCategories.EditRecord:
               {
                  barButtonCut.Enabled = barButtonCopy.Enabled = barButtonSelectRecord.Enabled = barButtonDeselectRecord.Enabled = e.enableFlag;
                  // Delete needs more than the other edit buttons: no background personalization
                  // in progress, permission to change the database, no SIF live link, a writable
                  // data source and an editor-level user.
                  barButtonDelete.Enabled = e.enableFlag && !m_backgroundPersonalizationInProgress
                                            && dataEntryControl.IsPermissionToChangeDatabase()
                                            && !dataEntryControl.HasSIFLiveLink
                                            && !dataEntryControl.HasReadOnlyDataSource
                                            && (CurrentUserAuthLevel == DataEntryAuthLevel.Admin || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);
                  barButtonVoid.Enabled = e.enableFlag;
                  barButtonSave.Enabled = e.enableFlag;

                  break;
               }

            case DataEntryEventCategories.ArchiveRecord:
               {
                  EnablePageGroupButtons(ribbonGroupImport, e.enableFlag && (CurrentUserAuthLevel == DataEntryAuthLevel.Admin
                                                                             || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor));
                  // Archive, archive-all and restore share one condition: the event flag plus an
                  // Admin or DataEditor user.
                  dropDownbarButtonArchive.Enabled = barButtonArchive.Enabled = barButtonArchiveAll.Enabled = barButtonRestore.Enabled = e.enableFlag && (
                                                                              CurrentUserAuthLevel == DataEntryAuthLevel.Admin
                                                                              || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);
                  break;
               }

            case DataEntryEventCategories.AddRecord:
               {
                  barButtonAdd.Enabled = barButtonAddBatch.Enabled = e.enableFlag && (CurrentUserAuthLevel == DataEntryAuthLevel.Admin 
                                                                                      || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);
                  // Delete here only needs the flag and user level, unlike the EditRecord case.
                  barButtonDelete.Enabled = e.enableFlag && (CurrentUserAuthLevel == DataEntryAuthLevel.Admin
                                             || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);

                  break;
               }

            // Add batch stays enabled only if the first card has at least one field that is not
            // DynamicText, has an InternalDataField and is not internal, counting sub-fields of
            // compound fields. For example, a card holding only DynamicText fields disables it.
            case DataEntryEventCategories.CurrentCardChanged:
               {
                  bool enabledFlag = false;
                  barButtonAddBatch.Enabled = e.enableFlag && (CurrentUserAuthLevel == DataEntryAuthLevel.Admin
                                                               || CurrentUserAuthLevel == DataEntryAuthLevel.DataEditor);

                  foreach (object obj in dataEntryControl.CurrentTemplate.Cards[0].TemplateDataFieldList)
                  {
                     AsureID.Template.Objects.TemplateObjectDataContainer dataContainer = (AsureID.Template.Objects.TemplateObjectDataContainer)obj;
                     // Containers that are DynamicText or have no InternalDataField fall to the
                     // else branch, where only compound fields are searched for a qualifying
                     // sub-field.
                     if (dataContainer.FieldType != AsureID.Template.DataField.DataFieldType.DynamicText && dataContainer.InternalDataField != null)
                     {
                        if (!dataContainer.InternalDataField.IsInternal)
                        {
                           enabledFlag = true;
                        }
                     }
                     else
                     {
                        if (dataContainer is AsureID.Template.Objects.TemplateObjectCompoundField)
                        {
                           foreach (AsureID.Template.Objects.TemplateObjectDataContainer field in ((AsureID.Template.Objects.TemplateObjectCompoundField)dataContainer).CompoundFieldList)
                           {
                              if (field.FieldType != AsureID.Template.DataField.DataFieldType.DynamicText && field.InternalDataField != null)
                              {
                                 if (!field.InternalDataField.IsInternal)
                                 {
                                    enabledFlag = true;
                                 }
                              }
                           }
                        }
                     }
                  }

                  // This step can only disable add batch; enabling was decided above from the
                  // event flag and user level.
                  if (!enabledFlag)
                  {
                     if (barButtonAddBatch.Enabled)
                     {
                        barButtonAddBatch.Enabled = false;
                     }
                  }

                  // Void and save need both a current card record and a record count above zero;
                  // every other combination disables them.
                  if (dataEntryControl.CurrentDatabase.CurrentCardRecord != null)
                  {
                     if (dataEntryControl.CurrentDatabase.RecordCount > 0)
                     {
                        barButtonVoid.Enabled = true;
                        barButtonSave.Enabled = true;
                     }
                     else
                     {
                        barButtonVoid.Enabled = false;
                        barButtonSave.Enabled = false;
                     }
                  }
                  else
                  {
                     barButtonVoid.Enabled = false;
                     barButtonSave.Enabled = false;
                  }

                  break;
               }

            case DataEntryEventCategories.CardPrint:
               {
                  PrintCard();
                  break;
               }

            case DataEntryEventCategories.CardPreview:
               {
                  PreviewCard();
                  break;
               }

            case DataEntryEventCategories.AppletModified:
               {
                  // The event flag is copied as the applet's modified state, which
                  // PromptToSaveBeforeProceeding reads.
                  this.AppletModified = e.enableFlag;
                  break;
               }
         }

         if (LicenseTracker.Instance.LicenseLevel == Common.AsureIDLicenseLevel.Basic && LicenseTracker.Instance.TrialMode)
         {
            barButtonRestore.Enabled = false;
         }
      }

      private void totalRecords_Notification(object sender, RecordCountNotificationEventArgs e)
      {
         // The caption text is taken as given from the event.
         barStaticTotalRecords.Caption = e.TotalRecordsStatus;
      }

      private void m_openRecentControl_RecentItemClicked(object sender, RecentItemClickedEventArgs e)
      {
         // The menu is closed before the prompt, so it closes even when the user cancels.
         applicationMenu1.HidePopup();

         if (PromptToSaveBeforeProceeding())
         {
            UpdateActiveTemplate(e.RecentDocPath);
         }
      }

      private void deviceControl_DeviceInfoUpdated(object sender, EventArgs e)
      {
         // Photo and signature are updated before fingerprint, so they still change if creating
         // the fingerprint library fails and that method returns early.
         UpdatePhotoDeviceInfo();
         UpdateSignatureDeviceInfo();
         UpdateFingerprintDeviceInfo();
      }

      private void dataEntryControl_FitColumnsToViewChanged(object sender, BooleanModeChangeEventArgs e)
      {
         // Mirrors the control's state on the toggle button, so it also follows changes made from
         // inside the control.
         barButtonFitGridToView.Down = e.ModeOn;
      }

      private void dataEntryControl_PanModeChanged(object sender, BooleanModeChangeEventArgs e)
      {
         barButtonPanMode.Down = e.ModeOn;
      }

      private void AppletParentForm_FormClosing(object sender, FormClosingEventArgs e)
      {
         // Choosing Cancel at this prompt, or an incomplete save, stops the form from closing.
         e.Cancel = !PromptToSaveBeforeProceeding();
      }

      private void barButtonDbStatus_ItemClick(object sender, ItemClickEventArgs e)
      {
         dataEntryControl.ShowNativeDataSourceStatus();
      }

      /// <summary>
      /// Each click toggles the applet menu between open and closed.
      /// </summary>
      private void lblOpenTemplateMessage_Click(object sender, EventArgs e)
      {
         if (AppletParentForm.IsAppletMenuOpen())
         {
            AppletParentForm.CloseAppletMenu();
         }
         else
         {
            AppletParentForm.OpenAppletMenu();
         }
      }

      private void openTemplateButtonItem_ItemClick(object sender, ItemClickEventArgs e)
      {
         OpenTemplate();
      }

      /// <summary>
      /// Also reached from the CreateTemplate event. Nothing changes if the save prompt is
      /// cancelled, the dialog is not confirmed with OK, or it returns an empty name.
      /// </summary>
      private void OpenTemplate()
      {
         if (PromptToSaveBeforeProceeding())
         {
            OpenTemplateDialog templateName = new OpenTemplateDialog();

            if (templateName.ShowDialog() == DialogResult.OK &&
                !string.IsNullOrEmpty(templateName.TemplateOpenName))
            {

               UpdateActiveTemplate(templateName.TemplateOpenName);
            }
         }
      }
   }
}
