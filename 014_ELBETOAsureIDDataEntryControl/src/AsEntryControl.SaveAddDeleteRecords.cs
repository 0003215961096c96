using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using ELBETO.AsureID.Template;
using DevExpress.XtraEditors.Repository;
using ELBETO.AsureID.Template.Objects;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ELBETO.AsureID.Template.DataField;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using ELBETO.AsureID.DataEntry.Control.Properties;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Exceptions;
using ELBETO.AsureID.Common;
using System.Data.Common;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using ELBETO.AsureID.Data;
using DBConcurrencyException = ELBETO.AsureID.Exceptions.DBConcurrencyException;

namespace ELBETO.AsureID.DataEntry.Control
{
    public partial class AsEntryControl : System.Windows.Forms.UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
    {
        #region Private Methods

        private string GetRowAsString()
        {
            string content = string.Empty;

            if ((gridControl1.FocusedView as ColumnView).SelectedRowsCount == 0)
            {
                // With no selection, only the focused cell's display text is returned.
                content = (gridControl1.FocusedView as ColumnView).GetFocusedDisplayText();
            }
            else
            {
                // Reads GetSelectedRows from its last entry to its first, so rows appear in
                // reverse of that array's order.
                for (int i = (gridControl1.FocusedView as ColumnView).SelectedRowsCount - 1; i >= 0; i--)
                {
                    int selectedRowHandle = (gridControl1.FocusedView as ColumnView).GetSelectedRows()[i];
                    for (int j = 0; j < (gridControl1.FocusedView as ColumnView).Columns.Count; j++)
                    {
                        if (CurrentTemplate.DataFieldManager[(gridControl1.FocusedView as ColumnView).Columns[j].FieldName] != null)
                        {
                            switch (CurrentTemplate.DataFieldManager[(gridControl1.FocusedView as ColumnView).Columns[j].FieldName].FieldType)
                            {
                                case DataFieldType.AlphaNumeric:
                                case DataFieldType.Numeric:
                                case DataFieldType.Memo:
                                case DataFieldType.Calculation:
                                    content += (gridControl1.FocusedView as ColumnView).GetRowCellDisplayText(selectedRowHandle, (gridControl1.FocusedView as ColumnView).Columns[j]);
                                    break;
                                case DataFieldType.CheckBox:
                                    content += (gridControl1.FocusedView as ColumnView).GetRowCellDisplayText(selectedRowHandle, (gridControl1.FocusedView as ColumnView).Columns[j]);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // A tab follows every column except the last, even for field types that
                        // add no text, so columns keep their positions.
                        if (j != (gridControl1.FocusedView as ColumnView).Columns.Count - 1)
                        {
                            content += "\t";
                        }
                    }
                    if (i != 0)
                    {
                        content += "\r\n";
                    }
                }
            }

            return content;
        }

        private void PasteClipboardData(string data)
        {
            // Nothing to paste.
            if (data == string.Empty)
            {
                return;
            }

            // Takes the first pasted row only and splits it on tabs into its cells.
            string[] values = data.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None)[0].Split('\t');
            string[] dataRow = new string[CurrentDataTable.Columns.Count];

            //Check to see if data is getting pasted in a row beyond data set.
            int row = values.Length > 1 ? 0 : (gridControl1.FocusedView as ColumnView).Columns[(gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName].VisibleIndex;
            // Values are written one per column, starting at column 0 for multi-value pastes or at
            // the focused column for a single value. Writing stops when values run out or the
            // table's column count is reached.
            for (int j = 0; j < dataRow.Length; j++, row++)
            {
                if(j > values.Length-1)
                {
                    break;
                }
                // add new record if a row is selected
                if (row == 0 && (gridControl1.FocusedView as ColumnView).SelectedRowsCount > 0)
                {
                    // When rows are selected, a new record is added before the first value is
                    // written, so the paste fills a new row instead of overwriting.
                    AddRecord();
                }

                if (CurrentTemplate.DataFieldManager[(gridControl1.FocusedView as ColumnView).Columns[row].FieldName] != null)
                {
                    switch (CurrentTemplate.DataFieldManager[(gridControl1.FocusedView as ColumnView).Columns[row].FieldName].FieldType)
                    {
                        case DataFieldType.AlphaNumeric:
                        case DataFieldType.Numeric:
                        case DataFieldType.Memo:
                        case DataFieldType.Calculation:
                            (gridControl1.FocusedView as ColumnView).SetRowCellValue((gridControl1.FocusedView as ColumnView).FocusedRowHandle, (gridControl1.FocusedView as ColumnView).Columns[row], values[j]);
                            break;
                        case DataFieldType.CheckBox:
                            // A checkbox is set only when the pasted text equals the CheckState
                            // name "Checked". Any other text clears it.
                            bool isChecked = values[j].Equals(CheckState.Checked.ToString());
                            (gridControl1.FocusedView as ColumnView).SetRowCellValue((gridControl1.FocusedView as ColumnView).FocusedRowHandle, (gridControl1.FocusedView as ColumnView).Columns[row], isChecked);
                            break;
                        default:
                            break;
                    }
                }
            }
            gridControl1.FocusedView.UpdateCurrentRow();
        }

        private void SetDataModified(bool setModified)
        {
            // Setting the flag always takes effect. Clearing it only takes effect when there are
            // no mandatory columns or every mandatory cell is filled, checked without a message.
            // Otherwise the data stays marked as modified.
            if (setModified || mandatoryColumns.Count <= 0)
            {
                DataModified = setModified;
            }
            else
            {
                if (IsMandatoryComplete(false))
                {
                    DataModified = setModified;
                }
            }
        }

        public void UpdateCurrentCell()
        {
            if (gridControl1.FocusedView != null)
            {
                // Commits the active editor's value to the data source.
                gridControl1.FocusedView.PostEditor();
            }
        }

        #endregion

        public void SaveRecords()
        {
            SaveRecords(false);
        }

        public void SaveRecords(bool testMagstripe)
        {
            ShowHourglass(true, KEEP_HOURGLASS);
            IN_SAVE = true;

            try
            {
                // Posts the open editor first, so a value still being typed is part of the change
                // check and the save.
                UpdateCurrentCell();

                if (CurrentDatabase.VirtualRecordList != null)
                {
                    if (DataModified || CurrentDatabase.VirtualRecordList.RecordModified || CurrentDatabase.VirtualRecordList.RecordAdded || CurrentDatabase.VirtualRecordList.RecordDeleted)
                    {
                        // check to see if we should allow Update based on mandatory field and table to be populated
                        if (IN_ADD || IsMandatoryComplete())
                        {
                            lock (this.m_cardDatabaseLock)
                            {
                                // update the current record
                                CurrentDatabase.UpdateRecords();
                            }

                            // if this is a live link and the keyfield is multi-field OR the table is from isghual CSV provider
                            // the keyfield might have changed ... re-read the records to reflect the updated keyfield
                            if (IsMultiOrNativeKeyfieldLiveLink())
                            {
                                RefreshRecords();
                            }
                            else
                            {
                                // move focus to record active when update happened
                                lock (this.m_cardDatabaseLock)
                                {
                                    // Reloads the focused record into the template after the
                                    // write.
                                    CurrentDatabase.GetRecordAt((gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex((gridControl1.FocusedView as ColumnView).FocusedRowHandle));
                                }

                            }
                            // The focused record's key, new or edited, is the one printing names.
                            m_currentKeyValueInViewer = m_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(m_cardTemplate.DataFieldManager);

                            gridControl1.RefreshDataSource();

                            UpdatePreview();

                            // reset the modified flag
                            SetDataModified(false);
                        }
                    }
                    // The magstripe check runs whenever the record list exists. This includes when
                    // nothing changed and when the mandatory check refused the save.
                    if (testMagstripe)
                        CheckMagStripe();
                }

            }
            catch (DBConcurrencyException dbcEx)
            {
                DetailMessageBox.Show(dbcEx, Resources.strSaveError);

                // refresh the view to lose the added record because there was a concurrency conflict
                RefreshRecords();
            }
            catch (DBNullKeyException)
            {
                 
            }
            catch (DBException dbEx)
            {
                DetailMessageBox.Show(dbEx, Resources.strSaveError);
            }
            
            // Runs after every caught save error too, so IN_SAVE and the hourglass are reset on
            // those paths.
            SaveGridLayoutView();
            IN_SAVE = false;
            ShowHourglass(false, DONE_HOURGLASS);
        }

        /// <summary>
        /// Auto-save record after validating if applicable
        /// </summary>
        /// <param name="rowHandle">Row to be saved</param>
        /// <param name="columnView">Column to be validated</param>
        /// <returns>Returns success if save succeded or not applicable</returns>
        public bool AutoSaveRecord(int rowHandle, ColumnView columnView = null)
        {
            bool success = true;
            IN_SAVE = true;

            // DE15018 Delay needed to allow Barcode readers to properly write to the database.
            System.Threading.Thread.Sleep(100);

            // first, update anything in the edit control
            UpdateCurrentCell();

            // check for changes to records
            bool hasChanges;
            lock (this.m_cardDatabaseLock)
            {
                hasChanges = this.DataModified || (CurrentDatabase.VirtualRecordList != null && (CurrentDatabase.VirtualRecordList.RecordModified
                    || CurrentDatabase.VirtualRecordList.RecordAdded
                    || CurrentDatabase.VirtualRecordList.RecordDeleted));
            }

            // Returns true when there is nothing to save.
            if (hasChanges)
            {
                ShowHourglass(true, KEEP_HOURGLASS);
                try
                {
                    // DE10295 - Delete the row if any mandatory fields are empty
                    success = IsMandatoryComplete(rowHandle, rowHandle);

                    if (success)
                    {
                        lock (this.m_cardDatabaseLock)
                        {
                            // update the current record
                            CurrentDatabase.UpdateRecords();
                        }

                        // if this is a live link and the keyfield is multi-field or native
                        // OR the LiveLink is CSV or GroupShield
                        // the keyfield might have changed ... re-read the records to reflect the updated keyfield
                        if (IsMultiOrNativeKeyfieldLiveLink())
                        {
                            RefreshRecords();
                        }

                        gridControl1.RefreshDataSource();

                        // reset the modified flag since Update succeeded
                        SetDataModified(false);

                        int record = 0;

                        // DE12114 : == null for Record Detail view since it doesn't have FocusedView
                        if (columnView == null)
                        {
                            record = (gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex((gridControl1.FocusedView as ColumnView).FocusedRowHandle);
                        }
                        else
                        {
                            record = columnView.GetDataSourceRowIndex(rowHandle);
                        }

                        // The magstripe check loads records into the template, so it runs under
                        // the database lock.
                        lock (this.m_cardDatabaseLock)
                        {
                            // check magstripe
                            CheckMagStripe(record, record);
                        }
                    }
                }
                catch (DBConcurrencyException)
                {
                    // refresh the view to lose the added record because there was a concurrency conflict
                    RefreshRecords();
                }
                // DE12424 : we know row is empty return false but this catch removes exception to show why. Dont show error message here.
                catch (DBNullKeyException)
                {
                    
                }
                catch (DBException dbEx)
                {
                    DetailMessageBox.Show(dbEx, Resources.strSaveError);
                    success = false;
                }

                // Clear hour glass
                ShowHourglass(false, DONE_HOURGLASS);
            }
            IN_SAVE = false;
            return success;
        }

        /// <summary>
        /// Function to validate mandatory entry
        /// Validates mandatory on whole set
        /// </summary>
        /// <returns>Returns true if mandatory are all entered</returns>
        public bool IsMandatoryComplete()
        {
            return IsMandatoryComplete(true);
        }

        ///// <summary>
        ///// Function to validate mandatory entry
        ///// Validates mandatory on whole set
        ///// </summary>
        ///// <param name="showMissingMsg">Whether to show missing mandatory message</param>
        ///// <returns>Returns true if mandatory are all entered</returns>
        private bool IsMandatoryComplete(bool showMissingMsg)
        {
            int rowStart = 0;
            int rowEnd = gridControl1.FocusedView.DataRowCount - 1;
            return IsMandatoryComplete(rowStart, rowEnd, showMissingMsg);
        }

        ///// <summary>
        ///// Function to validate mandatory entry
        ///// </summary>
        ///// <param name="rowStart">Start Row to check</param>
        ///// <param name="rowEnd">End Row to check</param>
        ///// <returns>Returns true if mandatory are all entered</returns>
        private bool IsMandatoryComplete(int rowStart, int rowEnd)
        {
            return IsMandatoryComplete(rowStart, rowEnd, true);
        }

        ///// <summary>
        ///// Function to validate mandatory entry
        ///// </summary>
        ///// <param name="rowStart">Start Row to check</param>
        ///// <param name="rowEnd">End Row to check</param>
        ///// <param name="showMissingMsg">Whether to show missing mandatory message</param>
        ///// <returns>Returns true if mandatory are all entered</returns>
        private bool IsMandatoryComplete(int rowStart, int rowEnd, bool showMissingMsg)
        {
            bool isComplete = true;

            // Negative bounds skip the check and report complete. An empty grid gives rowEnd =
            // DataRowCount - 1 = -1, so a grid with no rows always passes.
            if (rowStart >= 0 && rowEnd >= 0)
            {
                foreach (var columnKey in mandatoryColumns)
                {

                    DataFieldType dft = GetTemplateDataFieldType((gridControl1.FocusedView as ColumnView).Columns[columnKey].FieldName);
                    int rowHandle = rowStart;
                    do
                    {
                        // Handles that are not data rows, such as group rows, are skipped.
                        if ((gridControl1.FocusedView as ColumnView).IsDataRow(rowHandle))
                        {
                            object inputValue = (gridControl1.FocusedView as ColumnView).GetRowCellValue(rowHandle, (gridControl1.FocusedView as ColumnView).Columns[columnKey]);


                            switch (dft)
                            {
                                case DataFieldType.AlphaNumeric:
                                case DataFieldType.CustString:
                                    try
                                    {
                                        // A value that is not a string, such as DBNull, makes the
                                        // cast throw. The catch below then counts it as missing.
                                        isComplete = !string.IsNullOrEmpty((string)inputValue);
                                    }
                                    catch (Exception)
                                    {
                                        isComplete = false;
                                    }
                                    break;
                                case DataFieldType.Numeric:
                                case DataFieldType.Memo:
                                case DataFieldType.CheckBox:
                                case DataFieldType.Calculation:
                                    // For these types only a null reference counts as missing. Any
                                    // other value, including an empty one, counts as entered.
                                    isComplete = inputValue != null;
                                    break;
                                case DataFieldType.Photo:
                                case DataFieldType.Picklist:
                                case DataFieldType.MultiPicklist:
                                case DataFieldType.MappedPicklist:
                                    isComplete = inputValue != null;
                                    break;
                                default:
                                    break;
                            }



                            if (!isComplete && showMissingMsg)
                            {
                                (gridControl1.FocusedView as ColumnView).FocusedRowHandle = rowHandle;
                                (gridControl1.FocusedView as ColumnView).FocusedColumn = (gridControl1.FocusedView as ColumnView).Columns[columnKey];
                                // Row numbers shown to the user start at 1. For example, row
                                // handle 4 is reported as record 5.
                                XtraMessageBox.Show(string.Format("{0}\n{1} '{2}' {3} {4}.", Resources.strSaveError, Resources.strMandatoryMissing, columnKey, Resources.strInRecord, (rowHandle + 1).ToString()), Resources.strSave);
                                break;
                            }
                        }
                        // Stops scanning this column at the first row found missing. The message
                        // above has already moved focus to that cell when messages are on.
                        if (!isComplete)
                            break;
                        rowHandle++;
                    } while (rowHandle <= rowEnd);

                    if (!isComplete)
                        break;
                }
            }
              
            return isComplete;
        }

        ///// <summary>
        ///// Checks validity of magstripe if available
        ///// </summary>
        private void CheckMagStripe()
        {
            lock (m_cardDatabaseLock)
            {
                int rowStart = 0;
                int rowEnd = CurrentDatabase.VirtualRecordList.RecordCount - 1;
                CheckMagStripe(rowStart, rowEnd);
            }
        }

        ///// <summary>
        ///// Checks validity of magstripe if available
        ///// </summary>
        private void CheckMagStripe(int rowStart, int rowEnd)
        {
            if (CurrentTemplate.Cards[0].MagstripeObject != null
                && CurrentTemplate.Cards[0].MagstripeObject.Type == TemplateObjectMagstripe.MagstripeType.TRACKS)
            {
                // Saved before the loop because the loop changes which record is current.
                int currentSelectedRow = ((gridControl1.FocusedView as ColumnView).FocusedRowHandle > -1) ? (gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex((gridControl1.FocusedView as ColumnView).FocusedRowHandle) : 0;

                string output = string.Empty;

                int i = rowStart;
                // GetRecordAt loads each record into the template fields so CheckISOCompliance can
                // test it. The loop stops at the first failing record, and output keeps that
                // record's text.
                do
                {
                    CurrentDatabase.GetRecordAt(i);
                    if (!CurrentTemplate.Cards[0].MagstripeObject.CheckISOCompliance(CurrentTemplate.Cards[0], CardMode.EDIT, out output))
                        break;
                    i++;
                } while (i <= rowEnd);

                // Loading records moves the current record, so the record focused before the check
                // is loaded again. A negative focused handle falls back to record 0.
                CurrentDatabase.GetRecordAt(currentSelectedRow);

                if (output.Length > 0)
                    XtraMessageBox.Show(output, Resources.strSave, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        ///// <summary>
        ///// Refreshes records in the view
        ///// </summary>
        private void RefreshRecords()
        {
            RefreshRecords(true);
        }

        ///// <summary>
        ///// Refreshes records in the view
        ///// </summary>
        ///// <param name="findNewRecords">Indicates whether to check for new records if any</param>
        private void RefreshRecords(bool findNewRecords)
        {
            // Show hourglass
            ShowHourglass(true);

            try
            {
                // Get query context
                QueryContext queryContext = GetQueryContext();

                // Refresh if there is no View-Based Filter or filter query is redefined
                if ((gridControl1.FocusedView as ColumnView).ActiveFilterCriteria == null || queryContext.FilterBy != string.Empty)
                {
                    lock (m_cardDatabaseLock)
                    {
                        CurrentDatabase.Refresh(queryContext, findNewRecords, true /* re-sort */);
                    }
                }

                // this is the required step to synchronize the displayed data of views with the DataController.RowCount property value
                gridControl1.RefreshDataSource();

                if ((gridControl1.FocusedView as ColumnView).FocusedRowHandle >= 0)
                {
                    lock (this.m_cardDatabaseLock)
                    {
                        // map the current template fields to database record columns
                        CurrentDatabase.GetRecordAt((gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex((gridControl1.FocusedView as ColumnView).FocusedRowHandle));
                        // The record now focused, after a filter too, is the one printing names.
                        m_currentKeyValueInViewer = m_cardTemplate.DataFieldManager.KeyField.GetDisplayValue(m_cardTemplate.DataFieldManager);

                        //The refresh row only refreshes the image required I added the refresh record
                        (gridControl1.FocusedView as ColumnView).RefreshRow((gridControl1.FocusedView as ColumnView).FocusedRowHandle);
                    }
                }

                UpdateRecordCountStatus();
            }
            catch (OutOfMemoryException oomEx)
            {
                XtraMessageBox.Show(oomEx.Message, Resources.strRefreshError);
            }
            catch (DBException dbEx)
            {
                XtraMessageBox.Show(dbEx.Message, Resources.strRefreshError);
                // This filter error leaves a filter in the filter box that must be cleared.
                if (dbEx.GetType() == typeof(DBDVTelPhotoFilterException))
                {
                    // Clear the Filter Box which was changed from the DB,
                    // current filter has not yet been updated, so we need to do this twice
                    ClearFilterControl();
                    ClearFilterControl();
                }
            }

            // Clear hour glass
            ShowHourglass(false);
        }

        ///// <summary>
        ///// Updates total record count status to UI
        ///// </summary>
        private void UpdateRecordCountStatus()
        {
            // Validate environment before raising event
            // causes a concurrency conflict due to the count query being executed
            // while the record is being saved.
            if (CurrentDatabase.IsOpen)
            {
                if (this.recordCountNotificationEvents != null)
                {
                    string countFilterInfo = string.Empty;
                    string countTotalinfo = string.Empty;

                    lock (m_cardDatabaseLock)
                    {
                        // The filtered text is added only when the counts differ. For example, 40
                        // shown of 100 gives the filtered text followed by the total text, while
                        // 100 of 100 gives the total text alone.
                        if (CurrentDatabase.CurrentRecordCount != CurrentDatabase.TotalRecordCount)
                            countFilterInfo = string.Format(Resources.strFilteredRecords, CurrentDatabase.CurrentRecordCount);

                        countTotalinfo = string.Format(Resources.strTotalRecords, CurrentDatabase.TotalRecordCount);
                    }

                    // Raised outside the lock, with counts captured inside it.
                    this.recordCountNotificationEvents(this, new RecordCountNotificationEventArgs(countFilterInfo + countTotalinfo));
                }
            }

        }

        ///// <summary>
        ///// Stops master GridControl, GridView, LayoutView from redrawing until EndUpdate()
        ///// </summary>
        private void GridControlBeginUpdate()
        {
            gridControl1.BeginUpdate();
            gridView1.BeginDataUpdate();
            layoutView1.BeginDataUpdate();
            // The card previews ignore updates while the grid is suspended.
            cardPreviewControl1.IgnoreUpdates = true;
            cardPreviewControl2.IgnoreUpdates = true;
        }

        ///// <summary>
        ///// Ends master GridControl, GridView, LayoutView Update
        ///// </summary>
        private void GridControlEndUpdate()
        {
            // Resumes the views before the control, the reverse of GridControlBeginUpdate. Every
            // BeginUpdate call needs this call.
            gridView1.EndDataUpdate();
            layoutView1.EndDataUpdate();
            gridControl1.EndUpdate();
            cardPreviewControl1.IgnoreUpdates = false;
            cardPreviewControl2.IgnoreUpdates = false;
        }

        public bool IsAddBatchAllowed()
        {
            // Batch add is refused for live-link data and for templates with mandatory fields. The
            // message lists each reason that applies.
            var isAddBatchAllowed = (!HasLiveLink && !m_hasMandatory);
            if (!isAddBatchAllowed)
            {
                XtraMessageBox.Show(string.Format("{0}\n{1}{2}", Resources.strInvalidOperation,
                   (HasLiveLink ? "\n" + Resources.strContainsLiveLink : string.Empty),
                   (m_hasMandatory ? "\n" + Resources.strContainsMandatory : string.Empty)), Resources.strAddRecords);
            }

            return isAddBatchAllowed;
        }

        ///// <summary>
        ///// Pops up AddRecordsForm dialog to get number of records to add, calls AddRecords()
        ///// after form validation.
        ///// </summary>
        public void AddRecord()
        {
            // A read-only data source or a user without Full or RecordAdd rights gets no dialog.
            if (!HasReadOnlyDataSource)
            {
                if (LoggedInUser.DataEntryAuthLevel == (long)AppData.UserAuthorizationLevel.Full
                    || LoggedInUser.DataEntryAuthLevel == (long)AppData.UserAuthorizationLevel.RecordAdd)
                {
                    // The focused row is saved before the add dialog opens.
                    AutoSaveRecord((gridControl1.FocusedView as ColumnView).FocusedRowHandle);

                    using (AddRecordsForm addForm = new AddRecordsForm(this, true))
                    {
                        addForm.ShowDialog();
                    }
                }
            }

            // With no rows, the view is moved to its last position.
            if (gridView1.DataRowCount == 0)
            {
                gridView1.MoveLast();
            }
        }

        ///// <summary>
        ///// Adds records to the view in its default state
        ///// </summary>
        ///// <param name="numberRecords"></param>
        public void AddRecords(int numberRecords)
        {
            IN_ADD = true;

            ClearFilterControl();

            // Initialize parameters for the add record function
            m_curRecordAdding = 1;
            // m_curRecordAdding starts at 1 and runs while it is <= numberRecords. For 3 records,
            // ticks add rows 1, 2 and 3, and a fourth tick finishes the batch.
            m_numRecordsToAdd = numberRecords;
            m_addRecordsOverLimitError = false;

            // Disable main grid for faster perofrmance
            gridControl1.Visible = false;

            // Must be paired with GridControlEndUpdate, which RefreshViewAfterRecordsAdded calls
            // once the batch is written.
            GridControlBeginUpdate();

            recordAddTimer.Start();
        }

        private void recordAddTimer_Tick(object sender, EventArgs e)
        {
            if (m_curRecordAdding <= m_numRecordsToAdd)
            {
                // Stopped while one row is handled and restarted afterwards, so each row is added
                // on its own tick and the UI thread processes messages in between.
                recordAddTimer.Stop();

                //DE9970 Don't add live link records past license limit
                if (CurrentTemplate.IsDataBound && CurrentDatabase.VirtualRecordList.RecordCount >= Global.MaxRecords)
                {
                    // Past the limit no row is added, but the counter still advances. The loop
                    // runs to the end and the limit message is shown once when the batch
                    // completes.
                    m_addRecordsOverLimitError = true;
                }
                else
                {
                    // allow add only if all mandatory are entered
                    if (IsMandatoryComplete())
                    {
                        (gridControl1.FocusedView as ColumnView).AddNewRow();
                        //Added this to flag that the Entry has changed and the Magstripe needs Updating.
                        SetDataModified(true);
                    }
                }

                // Step timers progress bar
                if (RecordAddProgressNotification != null)
                {
                    // Fraction of the batch done. For example, row 2 of 4 gives 0.5. A batch of 0
                    // never reaches this, because the first tick goes straight to the finishing
                    // branch.
                    RecordAddProgressNotification(this, new ProgressNotificationEventArgs((double)m_curRecordAdding / m_numRecordsToAdd));
                }

                m_curRecordAdding++;
                recordAddTimer.Start();
            }
            else
            {
                // We are done adding records and must update the view
                recordAddTimer.Stop();

                // The database update runs off the UI thread. Its result and any exception are
                // handed back through Invoke below.
                Thread UpdateThread = new Thread(UpdateAfterRecordsAddedThread);
                UpdateThread.Start();
            }
        }

        private void UpdateAfterRecordsAddedThread()
        {
            bool updateResult = true;
            Exception updateException = null;
            try
            {
                // Update records in the database with any new records/record changes
                lock (this.m_cardDatabaseLock)
                {
                    CurrentDatabase.UpdateRecords();
                }
            }
            catch (Exception ex)
            {
                updateException = ex;
                updateResult = false;
            }

            // Invoke runs the refresh on the UI thread, which owns the grid controls, and blocks
            // this worker until it returns.
            this.Invoke(new UpdateCompleteMethodInvoker(RefreshViewAfterRecordsAdded), updateResult, updateException);

        }

        private void RefreshViewAfterRecordsAdded(bool updateResult, Exception ex)
        {
            // The grid is shown again and updates are resumed before the data source is refreshed,
            // so the refresh redraws the view.
            gridControl1.Visible = true;
            GridControlEndUpdate();

            // Update the grid control
            gridControl1.RefreshDataSource();
            gridControl1.FocusedView.RefreshData();

            // if this is a live link and the keyfield is multi-field OR the table is from isghual CSV provider
            // the keyfield might have changed ... re-read the records to reflect the updated keyfield
            if(IsMultiOrNativeKeyfieldLiveLink())
            {
                RefreshRecords();
            }

            lock (this.m_cardDatabaseLock)
            {
                (gridControl1.FocusedView as ColumnView).FocusedRowHandle = 
                    (gridControl1.FocusedView as ColumnView).GetRowHandle(CurrentDatabase.LastRecordAddedIndex);
            }

            gridView1.MakeRowVisible((gridControl1.FocusedView as ColumnView).FocusedRowHandle);
            UpdateRecordCountStatus();
            UpdatePreview();

            if (entryControlEvents != null)
            {
                entryControlEvents.Invoke(this, new EntryControlEventArgs((gridControl1.FocusedView as ColumnView).FocusedRowHandle >= 0, DataEntryEventCategories.actionFocusRow));
            }

            // Cleared only after the view is refreshed, so saves triggered during the refresh
            // still skip the mandatory check.
            IN_ADD = false;

            if (this.m_addRecordsOverLimitError)
            {
                XtraMessageBox.Show(string.Format(Resources.strLicensedLimit, Global.MaxRecords.ToString("n0")));
            }

            this.SetDataModified(false);
            
            if(this.NotifyRecordAddComplete != null)
                this.NotifyRecordAddComplete(this, EventArgs.Empty);

            if (!updateResult)
            {
                // The save error is reported last, after the completion event has been raised.
                DetailMessageBox.Show(ex.Message, Resources.strSaveError, DetailMessageBoxIcon.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Adds batch of records after verifying its not invalid  
        /// </summary>
        public void AddBatch()
        {
            // Unlike AddRecord, this path does not save the focused row first.
            if (IsAddBatchAllowed())
            {
                using (AddRecordsForm addForm = new AddRecordsForm(this))
                {
                    addForm.ShowDialog();
                }
            }
        }

        private void InitNewRow(object sender, InitNewRowEventArgs e)
        {
            foreach (DataColumn col in CurrentDataTable.Columns)
            {
                //DE9473 - check that the datacolumn name exists in the Datafieldmanager
                if (CurrentTemplate.DataFieldManager[col.ColumnName] != null)
                {
                    ITemplateField field = CurrentTemplate.DataFieldManager[col.ColumnName];
                    bool wasReadOnly = col.ReadOnly;

                    // Read-only columns are opened briefly so defaults can be written into new
                    // rows. The original ReadOnly setting is restored below.
                    col.ReadOnly = false;
                    if (!field.IsReadOnlyField)
                    {
                        if ((gridControl1.FocusedView as ColumnView).Columns[col.ColumnName].ColumnEdit is RepositoryItemComboBox)
                        {
                            object val = null;
                            if (field.SupportsPicklist && field.UsePicklist)
                            {
                                // DE12228:  This fixes the Selection of the First Index if Null is not selected
                                if (!field.PicklistAllowNullValue && field.DefaultDisplayValue.Equals(string.Empty))
                                    val = (field.Picklist.Count > 0) ? field.Picklist[0] : string.Empty;
                                else
                                    val = field.DefaultDisplayValue;
                            }
                            // The value is set only when the combo box offers it. For a combo
                            // without a picklist, val stays null and is set only if null is among
                            // the items.
                            if (((gridControl1.FocusedView as ColumnView).Columns[col.ColumnName].ColumnEdit as RepositoryItemComboBox).Items.Contains(val))
                                (gridControl1.FocusedView as ColumnView).SetRowCellValue(e.RowHandle, (gridControl1.FocusedView as ColumnView).Columns[col.ColumnName], val);
                        }
                        else if (field.RawDefaultValue != null)
                        {
                            (gridControl1.FocusedView as ColumnView).SetRowCellValue(e.RowHandle, (gridControl1.FocusedView as ColumnView).Columns[col.ColumnName], (field is FieldDate) ? ((FieldDate)field).GetDefaultValueWithOffset() : field.RawDefaultValue);
                        }
                    }
                    col.ReadOnly = wasReadOnly;
                }
            }
        }

        /// <summary>
        /// used by Wizard pages to raise entry control events
        /// </summary>
        /// <param name="currentEnableFlag"></param>
        /// <param name="currentLevel"></param>
        public void RaiseEntryControlEvent(bool currentEnableFlag, DataEntryEventCategories currentLevel)
        {
            if (entryControlEvents != null)
            {
                entryControlEvents.Invoke(this, new EntryControlEventArgs(currentEnableFlag, currentLevel));
            }
        }

        ///// <summary>
        ///// Pops up delete records dialog 
        ///// </summary>
        public void DeleteRecords()
        {
            // Without a focused view there is nothing to delete from.
            if (gridControl1.FocusedView == null)
            {
                return;
            }

            List<int> selectedRecordIndexes = null;

            lock (this.m_cardDatabaseLock)
            {
                selectedRecordIndexes = CurrentDatabase.GetSelectedRecordIndexList();
            }

            using (DeleteRecordForm delRecordForm = new DeleteRecordForm(this, (gridControl1.FocusedView as ColumnView).FocusedRowHandle, selectedRecordIndexes.Count))
            {
                delRecordForm.ShowDialog();
            }
        }

        ///// <summary>
        ///// Deletes records selected by the mouse button. If no record is selected, deletes current focused row.
        ///// </summary>
        public void DeleteFocusedRecord()
        {
            // Only the focused row is deleted. The selection is ignored.
            int focusedRow = (gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex((gridControl1.FocusedView as ColumnView).FocusedRowHandle);


            List<int> selectedRecords = new List<int>();
            selectedRecords.Add(focusedRow);

            lock (this.m_cardDatabaseLock)
            {
                DeleteSelectedRecords(selectedRecords);
            }
        }

        ///// <summary>
        ///// Deletes records selected by the mouse button. If no record is selected, deletes current focused row.
        ///// </summary>
        public void DeleteSelectedRecords()
        {
            lock (this.m_cardDatabaseLock)
            {
                DeleteSelectedRecords(CurrentDatabase.GetSelectedRecordIndexList());
            }
        }
        ///// <summary>
        ///// Deletes records selected by the mouse button. If no record is selected, deletes current focused row.
        ///// </summary>
        public void DeleteSelectedRecords(List<int> selectedRecords)
        {
            // The focused handle is kept so focus can be restored after the delete.
            m_focusedRow = (gridControl1.FocusedView as ColumnView).FocusedRowHandle;

            // Save record before moving the cursor (we need to select another record to focus)
            m_viewIndexBeforeDelete = (gridControl1.FocusedView as ColumnView).FocusedRowHandle;

            m_numRecordsToVoid = selectedRecords.Count;
            // The stack hands the indexes back in reverse order of the list.
            m_voidRecordStack = new Stack<int>(selectedRecords.Count);
            foreach (int index in selectedRecords)
            {
                m_voidRecordStack.Push(index);
            }

            // Disable main grid for faster performance
            gridControl1.Visible = false;

            // Must be paired with GridControlEndUpdate once the deletes finish.
            GridControlBeginUpdate();

            recordDeleteTimer.Start();
        }

    }
}
