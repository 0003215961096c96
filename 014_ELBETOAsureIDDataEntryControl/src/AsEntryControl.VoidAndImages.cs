/*
 * Drives the grid's record deletion and voiding, and the photo, signature and fingerprint image
 * fields of the focused record. Deleting and voiding both read row indexes from the shared
 * m_voidRecordStack. A WinForms timer pops one index per tick and raises a progress event after
 * each row. Once the delete stack is empty, a worker thread saves the database under
 * m_cardDatabaseLock and uses Invoke to refresh the grid and restore focus on the UI thread. The
 * image handlers find an editable image column, get an image from a capture library, a file or the
 * focused cell, pass it through EditImage for conversion and cropping, then store it with
 * UpdateImage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Threading;

using ELBETO.AsureID.Common;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using ELBETO.ImageCapture;

using ImageConverter = ELBETO.AsureID.Template.ImageConverter;

namespace ELBETO.AsureID.DataEntry.Control
{
  /// <summary>
  /// User control to implement data entry and sign-on form
  /// </summary>
  public partial class AsEntryControl : System.Windows.Forms.UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
  {
    /// <summary>
    /// To control when a row is deleted
    /// </summary>
    private void recordDeleteTimer_Tick(object sender, EventArgs e)
    {
      // Each tick handles one row. The timer is stopped while the row is removed and restarted
      // afterwards, so the next row is taken on a later tick and the UI can repaint between rows.
      if (m_voidRecordStack.Count > 0)
      {
        recordDeleteTimer.Stop();
        int dataSourceRowIndex = m_voidRecordStack.Pop();
        // The stack holds data source indexes, and DeleteRow needs the view's row handle. The two
        // differ when the view is sorted or filtered.
        int rowHandle = (gridControl1.FocusedView as ColumnView).GetRowHandle(dataSourceRowIndex);
        // The saved focused row is reset to -1 so it does not refer to a row that no longer
        // exists.
        if (m_focusedRow == rowHandle)
        {
          m_focusedRow = -1;
        }
        (gridControl1.FocusedView as ColumnView).DeleteRow(rowHandle);
        SetDataModified(true);

        if (RecordDeleteProgressNotification != null)
        {
          // The cast to float avoids integer division, which would report 0 until the last row.
          // With 4 rows, the first pop leaves 3, giving (4-3)/4 = 0.25, and the last pop gives
          // 1.0.
          RecordDeleteProgressNotification(this, new ProgressNotificationEventArgs((float)(m_numRecordsToVoid - m_voidRecordStack.Count) / m_numRecordsToVoid));
        }
        recordDeleteTimer.Start();
      }
      else
      {
        // When the stack is empty, the database save runs on its own thread so the UI thread is
        // not blocked. The grid is refreshed later through Invoke.
        recordDeleteTimer.Stop();

        Thread updateAfterRecordDeleteThread = new Thread(UpdateAfterRecordDeleteThread);
        updateAfterRecordDeleteThread.Start();
      }
    }

    private void UpdateAfterRecordDeleteThread()
    {
      // A failure is recorded rather than thrown, because an exception on this worker thread would
      // not reach the UI. The result and the exception go to RefreshViewAfterRecordDelete, which
      // reports the error.
      bool updateResult = true;
      Exception updateException = null;
      try
      {
        lock (m_cardDatabaseLock)
        {
          CurrentDatabase.UpdateRecords();
        }
      }
      catch (Exception ex)
      {
        updateException = ex;
        updateResult = false;
      }
      // Invoke runs the refresh on the thread that owns the grid and blocks this worker until the
      // refresh ends. Grid controls must only be touched from their own thread.
      this.Invoke(new UpdateCompleteMethodInvoker(RefreshViewAfterRecordDelete), updateResult, updateException);
    }

    private void RefreshViewAfterRecordDelete(bool updateResult, Exception ex)
    {
      // Shows the grid again and ends its batched update before focus is restored below.
      gridControl1.Visible = true;
      GridControlEndUpdate();

      // If multi keyfield or native keyfield livelink, do a refreshrecords to make sure we didn't lose any records
      lock (m_cardDatabaseLock)
      {
        // The provider test is a substring match on the key field's data source provider name, so
        // any provider whose name contains that text also triggers a full refresh.
        if (IsMultiOrNativeKeyfieldLiveLink() || CurrentDatabase.CardTemplate.DataFieldManager.KeyField.DataSource.ProviderName.Contains("Adaptive Server Anywhere"))
        {
          RefreshRecords();
        }
      }

      try
      {
        // Focus returns to the view index it had before deletion, clamped to the rows left. For
        // example, if the index was 7 and 5 rows remain, focus goes to 4. With no rows left, focus
        // is -1. For a layout view, focus first moves to the visible record, and the general
        // assignment on the following line then overrides it.
        if (gridControl1.FocusedView is LayoutView)
        {
          ((ColumnView)layoutView1).FocusedRowHandle = layoutView1.VisibleRecordIndex;
        }
        (gridControl1.FocusedView as ColumnView).FocusedRowHandle = m_viewIndexBeforeDelete < (gridControl1.FocusedView as ColumnView).DataRowCount ? m_viewIndexBeforeDelete : (gridControl1.FocusedView as ColumnView).DataRowCount > 0 ? (gridControl1.FocusedView as ColumnView).DataRowCount - 1 : -1;
        (gridControl1.FocusedView as ColumnView).RefreshData();
        // Reloads and repaints the newly focused record and raises the focus-row event.
        UpdateFocusedRow();
      }
      catch (Exception ex1)
      {
        // Exceptions whose message contains "PELVERO", in any letter case, are swallowed here. All
        // others propagate.
        if (!ex1.Message.ToUpper().Contains("PELVERO"))
        {
          // A bare throw keeps the original stack trace.
          throw;
        }
      }

      UpdateRecordCountStatus();
      
      // The modified flag is cleared even when the update failed. The failure is reported only
      // through the message box below.
      SetDataModified(false);

      if (NotifyRecordDeleteComplete != null)
      {
        NotifyRecordDeleteComplete(this, EventArgs.Empty);
      }
      // The completion event fires before the error is shown, so listeners are notified whether or
      // not the save succeeded. ex is non-null whenever updateResult is false.
      if (!updateResult)
      {
        DetailMessageBox.Show(ex.Message, Properties.Resources.strSaveError, DetailMessageBoxIcon.Error, ex.ToString());
      }
    }

    #region Record Void Functions
    /// <summary>
    /// Create a record void dialog and, if dialog not canceled, call VoidSelectedRecords
    /// </summary>
    public void VoidRecords()
    {
      List<int> selectedDatabaseRows;
      lock(m_cardDatabaseLock)
      {
        // The selection is read under the lock so it is not read while another thread is changing
        // the database.
        selectedDatabaseRows = CurrentDatabase.GetSelectedRecordIndexList();
      }
      bool noSelectedRecords = (selectedDatabaseRows.Count > 0 ? false : true);
      // The focused row is offered only if it is not already voided; otherwise it becomes -1.
      // IsRecordVoided is also told whether any rows are selected.
      int focusedRecord = IsRecordVoided((gridControl1.FocusedView as ColumnView).FocusedRowHandle, noSelectedRecords) ? -1 : (gridControl1.FocusedView as ColumnView).FocusedRowHandle;
      // The dialog opens only if there is something to void. With no valid focused row and no
      // selection, the call does nothing.
      if (focusedRecord >= 0 || selectedDatabaseRows.Count > 0)
      {
        using (VoidRecordForm form = new VoidRecordForm(this, focusedRecord, selectedDatabaseRows.Count))
        {
          form.ShowDialog();
        }
      }
    }

    /// <summary>
    /// Void the focused record without raising the void records dialog
    /// </summary>
    public void VoidFocusedRecord()
    {
      int rowHandle = (gridControl1.FocusedView as ColumnView).FocusedRowHandle;
      // The focused handle is converted to a data source index because the void stack stores those
      // indexes, and recordVoidTimer_Tick converts them back to handles.
      int focusedRow = (gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex(rowHandle);
      List<int> rowsToVoid = new List<int>();
      rowsToVoid.Add(focusedRow);
      lock (m_cardDatabaseLock)
      {
        // This lock covers only setting up the stack and starting the timer. Each tick takes the
        // lock again for its own row.
        VoidSelectedRecords(rowsToVoid);
      }
    }

    /// <summary>
    /// call the voidselectedrecords method with the currently selected records as the parameter
    /// </summary>
    public void VoidSelectedRecords()
    {
      lock (m_cardDatabaseLock)
      {
        VoidSelectedRecords(CurrentDatabase.GetSelectedRecordIndexList());
      }
    }

    /// <summary>
    /// Void the selected records, use a timer to mark them one by one
    /// </summary>
    public void VoidSelectedRecords(List<int> selectedRecords)
    {
      // Save currently focused record since it will not be highlighted after this operation 
      m_focusedRow = (gridControl1.FocusedView as ColumnView).FocusedRowHandle;

      // Makes each tick deselect the row it voids. The flag is reset once the stack is empty.
      m_clearSelectedAfterVoid = true;
      // With an empty list this is 0, but the first tick finds an empty stack and goes straight to
      // completion, so the progress division is never reached.
      m_numRecordsToVoid = selectedRecords.Count;
      // Create the stack
      m_voidRecordStack = new Stack<int>(selectedRecords.Count);
      foreach (int row in selectedRecords)
      {
        m_voidRecordStack.Push(row);
      }
      recordVoidTimer.Start();
    }

    /// <summary>
    /// Void 1 row per timer tick
    /// </summary>
    private void recordVoidTimer_Tick(object sender, EventArgs e)
    {
      if (m_voidRecordStack.Count > 0)
      {
        recordVoidTimer.Stop();
        int dataSourceRowIndex = m_voidRecordStack.Pop();
        // Handles and indexes are looked up per tick, so they reflect the view as it is at that
        // moment.
        int rowHandle = (gridControl1.FocusedView as ColumnView).GetRowHandle(dataSourceRowIndex);
        lock (m_cardDatabaseLock)
        {
          try
          {
            // Converts the handle back to a data source index for the database. An error is shown
            // for that row only, and the loop continues with the next row on the next tick.
            CurrentDatabase.VoidRecordAt((gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex(rowHandle));
          }
          catch (Exception ex)
          {
            XtraMessageBox.Show(ex.Message, Properties.Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
        if (m_clearSelectedAfterVoid)
        {
          UpdateSelect(rowHandle, false);
        }

        if (RecordVoidProgressNotification != null)
        {
          RecordVoidProgressNotification(this, new ProgressNotificationEventArgs((float)(m_numRecordsToVoid - m_voidRecordStack.Count) / m_numRecordsToVoid));
        }
        recordVoidTimer.Start();
      }
      else
      {
        recordVoidTimer.Stop();
        m_clearSelectedAfterVoid = false;
        // After the last row, the focused record is reloaded so it shows its voided state.
        UpdateFocusedRow();

        if (NotifyRecordVoidComplete != null)
        {
          NotifyRecordVoidComplete(this, EventArgs.Empty);
        }
      }
    }
    #endregion void records


    #region Control Display Update Functions

    public void UpdateFocusedRow()
    {
      ColumnView view = gridControl1.FocusedView as ColumnView;
      // Negative handles mean no usable data row, so the reload is skipped, but the event below is
      // still raised with false.
      if (view.FocusedRowHandle >= 0)
      {
        lock(m_cardDatabaseLock)
        {
          // The returned record is not used here. RefreshRow then repaints the focused row.
          CurrentDatabase.GetRecordAt((gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex((gridControl1.FocusedView as ColumnView).FocusedRowHandle));
        }
        (gridControl1.FocusedView as ColumnView).RefreshRow((gridControl1.FocusedView as ColumnView).FocusedRowHandle);
        UpdatePreview();
      }
      RaiseEntryControlEvent((view.FocusedRowHandle >= 0), DataEntryEventCategories.actionFocusRow);
    }
    #endregion Control Display Update Functions


    #region Photo and Signature

    /// <summary>
    /// enable the barButtons for signature and image manipulation
    /// </summary>
    public void SetImageButtonsEnabled(bool enabled)
    {
      // This overload treats the field as writable and lets enabled alone decide the edit, delete
      // and save buttons.
      SetImageButtonsEnabled(false,enabled);
    }

    /// <summary>
    /// isReadOnly turns off capture, load, edit and delete. enabled, meaning the cell holds image
    /// data, is needed for edit, delete and save. The save buttons ignore isReadOnly, so an image
    /// in a read-only field can still be exported. For example, isReadOnly=true and enabled=true
    /// leaves only the two save buttons on.
    /// </summary>
    public void SetImageButtonsEnabled(bool isReadOnly,bool enabled)
    {
      this.barButtonCapturePhoto.Enabled = !isReadOnly;
      this.barButtonCaptureSignature.Enabled = !isReadOnly;
      this.barButtonLoadFromFile.Enabled = !isReadOnly;
      this.barButtonLoadFromFile2.Enabled = !isReadOnly;
      this.barButtonEditImage.Enabled = enabled && !isReadOnly;
      this.barButtonEditSignature.Enabled = enabled && !isReadOnly;
      this.barButtonDeleteImage.Enabled = enabled && !isReadOnly;
      this.barButtonDeleteSignature.Enabled = enabled && !isReadOnly;
      this.barButtonSaveImageFile.Enabled = enabled;
      this.barButtonSaveSignature.Enabled = enabled;
    }

    /// <summary>
    /// Event handler for userinterface component for image capture
    /// </summary>
    private void barButtonCapturePhoto_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      CapturePhoto(DataFieldType.Image);
      // After capture, SaveRecords stores the change, and Refresh plus UpdatePreview repaint the
      // control and the preview.
      SaveRecords();
      Refresh();
      UpdatePreview();
    }

    /// <summary>
    /// Event handler for userinterface component for image capture
    /// </summary>
    private void PhotoCaptureOrEdit(object sender, EventArgs e)
    {
      object val = (gridControl1.FocusedView as ColumnView).GetFocusedValue();
      // && binds tighter than ||, so this tests for null or an empty byte array. Any other
      // non-null value goes to editing.
      if (val == null || val.GetType() == typeof(Byte[]) && ((Byte[])val).Length == 0)
      {
        CapturePhoto(DataFieldType.Image);
        return;
      }
      else
      {
        // If editing throws, EditFocusedImage falls back to capturing a new photo.
        EditFocusedImage();
      }
    }

    /// <summary>
    /// Event handler for userinterface component for signature capture
    /// </summary>
    private void barButtonCaptureSignature_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Unlike signatureCaptureMenu_ItemClick, this handler does not call SaveRecords, Refresh or
      // UpdatePreview afterwards.
      CaptureSignature();
    }

    /// <summary>
    /// Event handler for signature capture menu
    /// </summary>
    private void signatureCaptureMenu_ItemClick(object sender, EventArgs e)
    {
      CaptureSignature();
      SaveRecords();
      Refresh();
      UpdatePreview();
    }

    /// <summary>
    /// Event handler for userinterface component for loading image from file 
    /// </summary>
    private void barButtonLoadFromFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      LoadImageFromFile(DataFieldType.Image);
      SaveRecords();
      Refresh();
      UpdatePreview();
    }

    /// <summary>
    /// Event handler for userinterface component for image edit
    /// </summary>
    private void barButtonEditImage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      EditFocusedImage();
      SaveRecords();
      Refresh();
      UpdatePreview();
    }

    /// <summary>
    /// Event handler for userinterface component for signatures edit
    /// </summary>
    private void barButtonEditSignature_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Uses the same edit path as photos. The focused column decides which field is edited.
      EditFocusedImage();
      SaveRecords();
      Refresh();
      UpdatePreview();
    }

    private void DeleteFocusedImage(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      if (XtraMessageBox.Show(Properties.Resources.strDeleteImageQuestion, Properties.Resources.strDeleteImage,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
      {
        // An open image popup is closed before the cell value is cleared.
        if ((gridControl1.FocusedView as ColumnView).ActiveEditor is ImageEdit)
        {
          ((ImageEdit)(gridControl1.FocusedView as ColumnView).ActiveEditor).ClosePopup();
        }
        CardTemplate templ = GetCurrentTemplate();
        string fieldName = (gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName;
        ITemplateField field = templ.DataFieldManager.Find(f => f.Name == fieldName);
        // With the "#DEFAULT#" folder key, the file is named after the key field's value in the
        // current card row.
        if (field.DataSource.FolderKeyFieldName == "#DEFAULT#")
        {
          // This looks up the same name as field, so keyField is the focused image field, and its
          // folder settings build the path.
          ITemplateField keyField = templ.DataFieldManager.Find(f => f.Name == fieldName);
          if (keyField != null && String.IsNullOrEmpty(keyField.DataSource.FolderPath) == false)
          {
            int index = 0;
            int keyindex = 0;
            // Finds the key field's position in DataFieldManager order and uses it as the column
            // index into the row's ItemArray. If no name matches, keyindex stays 0.
            foreach (ITemplateField f in templ.DataFieldManager)
            {
              if (f.Name == templ.DataFieldManager.KeyField.Name) { keyindex = index; break; }
              index++;
            }
            VirtualRecordList rl = (VirtualRecordList)gridControl1.DataSource;
            DataRow d = rl._cardDatabase._dbBrowser.CurrentCardRecord.CardRow;
            // For example, with FolderPath "C:\Photos" and key value 1234, the name is
            // C:\Photos\1234, a dot, and the text of FolderImageFormat.
            string filename = keyField.DataSource.FolderPath + "\\" + d.ItemArray[keyindex].ToString() + "." + keyField.DataSource.FolderImageFormat.ToString();
            // The file is deleted only if it exists, so a missing file is not an error.
            if (System.IO.File.Exists(filename))
            {
              System.IO.File.Delete(filename);
            }
          }
        }
        else
        {
          ITemplateField keyField = templ.DataFieldManager.Find(f => f.Name == fieldName);
          string[] ary;
          string foldervalues = field.DataSource.FolderKeyFieldName;
          string filekeyname = "";
          VirtualRecordList rl = (VirtualRecordList)gridControl1.DataSource;
          DataRow d = rl._cardDatabase._dbBrowser.CurrentCardRecord.CardRow;
          // The folder key is split on '?' and the first segment is skipped. Each non-empty
          // segment adds either the text after the first colon, or the row value of the field it
          // names. For example, "?ID?:_?Last" gives the ID value, then "_", then the Last value.
          // Without a '?', filekeyname stays empty.
          if (foldervalues.Contains("?"))
          {
            ary = foldervalues.Split(new char[] { '?' });
            for (int i = 1; i < ary.Length; i++)
            {
              if (ary[i] != string.Empty)
              {
                if (ary[i].Contains(":"))
                {
                  string[] ary2 = ary[i].Split(new char[] { ':' });
                  filekeyname += ary2[1];
                }
                else
                {

                  // The segment is looked up by name in the card record definition, and that
                  // definition's Caption is used as the DataRow column name.
                  filekeyname += d[(rl._cardDatabase._dbBrowser.CurrentCardRecord.CardRecordDefinition.FieldDefinitions.FindByName(ary[i])).Caption].ToString();
                }
              }
            }
          }
          string filename = field.DataSource.FolderPath + "\\" + filekeyname + "." + field.DataSource.FolderImageFormat.ToString();
          if (System.IO.File.Exists(filename))
          {
            System.IO.File.Delete(filename);
          }
        }
        (gridControl1.FocusedView as ColumnView).SetFocusedValue(null);
        // The cell is now empty, so edit, delete and save are turned off.
        SetImageButtonsEnabled(false);
        UpdatePreview();
      }
    }
    #endregion Photo and Signature

    #region Photo and Signature Utilities

    private void view_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
    {
      FocusedColumnChanged(e.FocusedColumn);
    }

    private void FocusedColumnChanged(GridColumn col)
    {
      // Nothing changes when no column is focused or the column has no custom editor.
      if (col == null) return;
      ColumnView gridView = col.View;
      if (col.ColumnEdit == null) return;
      string editorName = col.ColumnEdit.EditorTypeName;
      if (editorName == "PictureEdit" || editorName == "ImageEdit")
      {
        if (col.ColumnType == typeof(Byte[]))
        {
          object value = gridView.GetFocusedValue();
          // The column Tag is read as a FieldImage. The field counts as read-only if either the
          // field itself or its data source is read-only.
          bool isReadOnlyField = (col.Tag != null) && (((FieldImage)col.Tag).IsReadOnlyField || ((FieldImage)col.Tag).DataSource.IsReadOnly);
          if (value != null && (value.GetType() == typeof(Byte[])))
          {
            // An empty byte array counts as no image.
            bool enabled = ((Byte[])value).Length != 0;
            SetImageButtonsEnabled(isReadOnlyField, enabled);
          }
          else
          {
            SetImageButtonsEnabled(isReadOnlyField,false);
          }
        }
        else
        {
          // An image editor on a non-byte[] column is treated as writable with no image.
          SetImageButtonsEnabled(false);
        }
      }
    }
    #endregion Photo and Signature Utility Functions

    #region Photo and Signature Methods

    private void EditFocusedImage()
    {
      try
      {
        ColumnView gridView = (ColumnView)gridControl1.FocusedView;
        object val = gridView.GetFocusedValue();
        if (val != null && val.GetType() == typeof(Byte[]))
        {
          // The stored bytes are turned into an image and edited with cropping off.
          Image theImage = ImageConverter.ConvertByteArrayToImage((Byte[])val);
          theImage = EditImage(null, theImage, GetImageFormatForColumn(gridView.FocusedColumn), false);
          if (theImage != null)
          {
            UpdateImage(theImage);
            UpdatePreview();
          }
        }
      }
      catch (Exception)
      {
        // Any exception while converting or editing, such as bytes that are not a valid image,
        // leads to capturing a new photo instead.
        CapturePhoto(DataFieldType.Image);
      }
    }

    public void CapturePhoto(DataFieldType fieldType)
    {
      // If there is no editable column of the requested type, an OleImage column is tried.
      GridColumn camCol = FindEditableImageColumnByFieldType(fieldType);
      if (camCol == null)
      {
        camCol = FindEditableImageColumnByFieldType(DataFieldType.OleImage);
      }
      if (camCol != null)
      {
        // A fingerprint column is handled by the fingerprint library even on this photo path. When
        // that library is null, nothing happens.
        if (GetTemplateDataFieldType(camCol.FieldName) == DataFieldType.Fingerprint)
        {
          if (m_fingerprintCaptureLib != null)
          {
            string defaultDevice = DA.Config.GetStringValue("FingerprintDevice");
            string templateType = DA.Config.GetStringValue("FingerprintTemplateType");
            bool useBestOfThree = DA.Config.GetBoolValue("FingerprintCaptureUseBestOfThree");
            IList<String> devs = m_fingerprintCaptureLib.DeviceList;
            if (devs.Count > 0)
            {
              object val = (gridControl1.FocusedView as ColumnView).GetFocusedValue();
              // The current template is passed in when the cell has a value. as byte[] gives null
              // for any other type.
              if (val != null) m_fingerprintCaptureLib.FingerprintTemplate = val as byte[];
              // The saved device is used only if it is still in the device list; otherwise the
              // first device is used.
              m_fingerprintCaptureLib.DefaultDevice = devs.Contains(defaultDevice) ? defaultDevice : devs[0];
              m_fingerprintCaptureLib.TemplateMode = TemplateType.ISO;
              m_fingerprintCaptureLib.UseBestOfThree = useBestOfThree;
              // TemplateMode starts as ISO and is replaced by the saved setting. A setting that
              // Enum.Parse cannot read is ignored, which leaves ISO.
              if (!String.IsNullOrEmpty(templateType)) { try { m_fingerprintCaptureLib.TemplateMode = (TemplateType)Enum.Parse(typeof(TemplateType), templateType); } catch { } }
              if (m_fingerprintCaptureLib.CaptureTemplateDialog(this.ParentForm))
              {
                (gridControl1.FocusedView as ColumnView).SetFocusedValue(m_fingerprintCaptureLib.FingerprintTemplate);
                try
                {
                  // Settings are saved only after a successful capture. A failure to save them is
                  // logged, and the captured value stays in the cell.
                  DA.Config.Update("FingerprintDevice", m_fingerprintCaptureLib.DefaultDevice);
                  DA.Config.Update("FingerprintTemplateType", m_fingerprintCaptureLib.TemplateMode.ToString());
                  DA.Config.Update("FingerprintCaptureUseBestOfThree", m_fingerprintCaptureLib.UseBestOfThree);
                }
                catch (Exception ex)
                {
                  Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
              }
              else
              {
                // A cancelled capture with no error message returns without a message.
                if (!String.IsNullOrEmpty(m_fingerprintCaptureLib.LastErrorMessage))
                {
                  XtraMessageBox.Show(m_fingerprintCaptureLib.LastErrorMessage, Properties.Resources.strError);
                }
                return;
              }
            }
            else
            {
              XtraMessageBox.Show(Properties.Resources.strNoCaptureDeviceFound, Properties.Resources.strError);
              return;
            }
          }
        }
        else
        {
          IMultiDeviceImageCaptureLib lib = m_photoCaptureLib;
          if (lib == null) return;
          lib.UpdateDeviceList();
          // When the library lists no devices, CapturePhotoFromAnyDevice lets the user pick a
          // device. If the user picks a new default, PhotoCaptureLib is switched to that device's
          // library.
          if (lib.DeviceCount == 0)
          {
            using (ImageCaptureCancelForm cancelForm = new ImageCaptureCancelForm())
            using (ImageCaptureDeviceSelectForm selectDeviceForm = new ImageCaptureDeviceSelectForm())
            {
              ImageCaptureDevice device = null;
              Image img = ImageCaptureDevice.CapturePhotoFromAnyDevice(this.ParentForm.Handle, cancelForm, selectDeviceForm, out device);
              if (img != null)
              {
                if (selectDeviceForm.DefaultDeviceChanged)
                {
                  try
                  {
                    PhotoCaptureLib = selectDeviceForm.NewDefaultDevice.PhotoCaptureLib;
                    PhotoCaptureLib.DefaultDevice = selectDeviceForm.SelectedDeviceName;
                  }
                  catch (Exception ex)
                  {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                  }
                }
                Image theImage;
                // This configuration flag skips the crop dialog and stores the raw image.
                if (DA.Config.GetBoolValue("DoNotDisplayPhotoCropDialogOnCapture"))
                {
                  theImage = img;
                }
                else
                {
                  theImage = EditImage(device.PhotoCaptureLib, img, GetImageFormatForColumn(camCol));
                }
                if (theImage != null)
                {
                  UpdateImage(theImage);
                  SetImageButtonsEnabled(true);
                  UpdatePreview();
                  // The return skips the message below. That message appears when no image was
                  // captured or the edit was cancelled.
                  return;
                }
              }
            }
            XtraMessageBox.Show(Properties.Resources.strNoCaptureDeviceFound, Properties.Resources.strError);
          }
          else
          {
            // When devices are known, capture goes through CaptureImage with the photo library.
            // The true flag here is passed as false for signatures.
            CaptureImage(lib, true, camCol);
          }
        }
      }
      else
      {
        XtraMessageBox.Show(string.Format("{0}\n{1}", Properties.Resources.strInvalidOperation, Properties.Resources.strNoPhoto), Properties.Resources.strCapturePhoto);
      }
    }

    public void CaptureSignature()
    {
      GridColumn signatureCol = FindEditableImageColumnByFieldType(DataFieldType.Signature);
      if (signatureCol != null)
      {
        CaptureImage(m_signatureCaptureLib, false, signatureCol);
      }
      else
      {
        XtraMessageBox.Show(string.Format("{0}\n{1}", Properties.Resources.strInvalidOperation, Properties.Resources.strNoSignature), Properties.Resources.strCaptureSignature);
      }
    }

    public void LoadImageFromFile(DataFieldType imgType)
    {
      GridColumn camCol = FindEditableImageColumnByFieldType(imgType);
      if (camCol == null)
      {
        camCol = FindEditableImageColumnByFieldType(DataFieldType.OleImage);
      }
      if (camCol == null) return;
      // Any byte[] value counts as an existing image, even an empty one.
      bool imgExists = false;
      object val = (gridControl1.FocusedView as ColumnView).GetFocusedValue();
      if (val != null && val.GetType() == typeof(Byte[]))
      {
        imgExists = true;
      }
      val = null;
      if (camCol != null)
      {
        OpenFileDialog dlg = new OpenFileDialog();
        dlg.Title = Properties.Resources.strLoadFromFile;
        dlg.Filter = Properties.Resources.strLoadFromFileFilter;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          if (File.Exists(dlg.FileName))
          {
            Image img = ImageConverter.CreateImageFromFile(dlg.FileName);

            Image theImage;
            if (DA.Config.GetBoolValue("DoNotDisplayPhotoCropDialogOnCapture"))
            {
              theImage = img;
            }
            else
            {
              theImage = EditImage(null, img, GetImageFormatForColumn(camCol));
            }
            // The buttons are turned on before it is known whether the edit was accepted. On
            // cancel they are turned off again only if the cell had no image before.
            SetImageButtonsEnabled(true);
            if (theImage != null)
            {
              UpdateImage(theImage);
              UpdatePreview();
              return;
            }
            else if (!imgExists)
            {
              SetImageButtonsEnabled(false);
            }
          }
        }
      }
      else
      {
        XtraMessageBox.Show(
          string.Format("{0}\n{1}", 
              Properties.Resources.strInvalidOperation, 
              (imgType == DataFieldType.Signature ? Properties.Resources.strNoSignature : Properties.Resources.strNoPhoto)), 
          Properties.Resources.strLoadFromFile);
      }
    }

    private void barButtonSaveImageFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      object val = (gridControl1.FocusedView as ColumnView).GetFocusedValue();
      // Only a non-empty byte array can be exported.
      if (val != null && val.GetType() == typeof(Byte[]) && ((Byte[])val).Length != 0)
      {
        SaveFileDialog dlg = new SaveFileDialog();
        dlg.Title = Properties.Resources.strSaveImage;
        dlg.Filter = Properties.Resources.strSaveImageFilter;
        dlg.AddExtension = true;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          try
          {
            if (!dlg.FileName.Equals(String.Empty))
            {
              Image img = ImageConverter.FromBytes((Byte[])val);
              // Image.Save(string) writes the image in its own format, whatever extension was
              // chosen in the dialog.
              img.Save(dlg.FileName);
            }
          }
          catch (Exception)
          {
            // Any failure while converting or saving is reported with the chosen file name.
            XtraMessageBox.Show(string.Format(Properties.Resources.strSaveImageError,
                          dlg.FileName), Properties.Resources.strSaveImage);
          }
        }
      }
    }
    #endregion Photo and Signature Export Methods
    
    #region Photo and Signature Helper Methods
    /// <summary>
    /// Get the image format of an image column
    /// </summary>
    /// <param name="column"></param>
    /// <returns></returns>
    private System.Drawing.Imaging.ImageFormat GetImageFormatForColumn(GridColumn column)
    {
      if (column != null && column.Tag != null)
      {
        // The Tag's data source image format is mapped to the matching System.Drawing format.
        return ImageConverter.GetSystemImageFormatForDataSourceImageFormat(((FieldImage)column.Tag).ImageFormat);

      }
      return null;
    }
    
    private void m_photoCaptureLib_ImageEvent(object sender, ImageEventArgs args)
    {
      // Enabled is set back to true for every result, including failed or cancelled captures.
      Enabled = true;
      if (args.Result == CaptureResult.CaptureCompleted)
      {
        // Get the column
        ColumnView view = (ColumnView)gridControl1.FocusedView;
        Image theImage = m_photoCaptureLib.TheImage;
        // The handler unsubscribes only on a completed capture. Other results leave it attached.
        m_photoCaptureLib.ImageEvent -= this.m_photoCaptureLib_ImageEvent;
        theImage = EditImage(m_photoCaptureLib, theImage, GetImageFormatForColumn(view.FocusedColumn),true);
        // A cancelled edit leaves the cell unchanged.
        if (theImage == null) return;
        UpdateImage(theImage);
        SetImageButtonsEnabled(true);
        UpdatePreview();
      }
    }
    
    private Image EditImage(IImageCaptureLib captureLib, Image theImage, System.Drawing.Imaging.ImageFormat imgFormat, bool showCrop = true)
    {
      if (theImage == null) return null;
      // The editor works on its own Bitmap copy. The copy reports MemoryBmp as its raw format, so
      // for a format such as Jpeg it is re-encoded below.
      Image newImage = new System.Drawing.Bitmap(theImage);
      ELBETO.ImageCaptureDialogs.ImageEditDialog editForm = new ELBETO.ImageCaptureDialogs.ImageEditDialog();
      if (newImage.RawFormat != imgFormat)
      {
        // The stream stays open because the image built from it reads from it for its whole life.
        MemoryStream ms = new MemoryStream();
        {
          newImage.Save(ms, imgFormat);
          ms.Position = 0;
          newImage = Image.FromStream(ms);
        }
      }

      // Data view templates keep the image's own size. Other templates crop to the template's
      // image size.
      editForm.CroppedImageSize = CurrentTemplate.IsDataViewTemplate ? newImage.Size : GetTemplateImageSize();
      editForm.CaptureLib = captureLib;
      editForm.OriginalImage = newImage;
      editForm.CropImage = showCrop;
      if (editForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // A cancelled dialog returns null, which the callers treat as leaving the cell unchanged.
        return editForm.CroppedImage;
      }
      return null;
    }
    #endregion Photo and Signature Helper Methods

  }
}
