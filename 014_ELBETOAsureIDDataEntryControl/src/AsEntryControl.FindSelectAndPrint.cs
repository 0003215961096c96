/*
 * Implements find and replace, record selection, keyboard shortcuts, printing and preview for the
 * data-entry control, always working on whichever grid or layout view of gridControl1 has focus.
 * Find goes through FindMatchingRow, which scans columns with LocateByContainsDisplayText and
 * IsMatch, moves focus to the hit and may wrap to the top. ReplaceMatchingRow then edits the
 * focused cell. The fields m_startingGridPosition and m_replaceAllWrapped carry replace-all
 * progress from one call to the next. Selection is a bool cell in the column named by
 * m_selectColumnName, written by UpdateSelect and read back by SelectedRecordHandles. Printing
 * saves records, clears cached keys when the template needs it, runs the printing form and
 * refreshes according to the range it reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Base;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using ELBETO.AsureID.Template.DataField;

using GridView = DevExpress.XtraGrid.Views.Grid.GridView;

namespace ELBETO.AsureID.DataEntry.Control
{
   
    public partial class AsEntryControl : UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
    {
        #region Find

        /// <summary>
        /// Finds the next row starting from the currently selected row
        /// that has one or more columns that contain a string.
        /// </summary>
        /// <param name="searchText">String to locate.</param>
        /// <returns>Row index where the searched for string was found</returns>
        public int FindMatchingRow(int startRow, List<string> searchableColumns, string searchColumn, string searchText, bool replaceAll)
        {
            // Convenience overload that turns on whole-cell matching and turns off wildcards, so
            // '*' and '?' are searched for literally.
            return FindMatchingRow(startRow, searchableColumns, searchColumn, searchText, replaceAll, true, false);
        }

        /// <summary>
        /// Returns the row handle of the first match at or after startRow. It returns a negative
        /// value when nothing is found, when the user declines to wrap, or when replace-all comes
        /// back to rows it has already covered. Columns are tried in list order and the first
        /// column with any hit wins, even if a later column matches an earlier row.
        /// </summary>
        public int FindMatchingRow(int startRow, List<string> searchableColumns, string searchColumn, string searchText, bool replaceAll, bool doWholeWordMatch, bool useWildcards)
        {
            int result;
            bool beyondEnd = true;
            List<string> columnsToSearch = new List<string>();

            // Choosing the 'all' entry searches every searchable column; any other value is taken
            // as one column name.
            if (searchColumn.Equals(Properties.Resources.strAll))
            {
                foreach (string currentColumnToSearch in searchableColumns)
                {
                    columnsToSearch.Add(currentColumnToSearch);
                }
            }
            else
            {
                columnsToSearch.Add(searchColumn);
            }

            result = 0;  // Set the intial return value.
            foreach (string currentColumn in columnsToSearch)
            {
                // A hit moves focus to that row and column, so a following replace or Find Next
                // starts from there.
                result = LocateByContainsDisplayText(startRow, ((ColumnView)gridControl1.FocusedView).Columns[currentColumn], searchText, doWholeWordMatch, useWildcards);
                if (result >= 0)
                {
                    ((ColumnView)gridControl1.FocusedView).FocusedRowHandle = result;
                    ((ColumnView)gridControl1.FocusedView).FocusedColumn = ((ColumnView)gridControl1.FocusedView).Columns[currentColumn];
                    break;
                }
            }

            // Wrap when a search that did not start at the top found nothing. Also wrap when
            // replace-all has already wrapped once and has reached or passed the row it started
            // on. A search starting at row 0 never wraps, because it has already covered every
            // row.
            if (((startRow > 0) && (result < 0)) || ((startRow >= m_startingGridPosition) && m_replaceAllWrapped))
            {
                DialogResult response;
                // Replace-all wraps the first time without asking. Once m_replaceAllWrapped is
                // set, reaching the start row again answers No, which ends the pass.
                if (replaceAll)
                {
                    // Do not prompt to wrap if we've already prompted and wrapped
                    response = (startRow >= m_startingGridPosition && m_replaceAllWrapped) ? DialogResult.No : DialogResult.Yes;
                    m_replaceAllWrapped = true;
                }
                else
                    response = XtraMessageBox.Show(Properties.Resources.strFindWrap, Properties.Resources.strFind, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (response == DialogResult.Yes)
                {
                    // The wrapped pass scans each column again from row 0.
                    foreach (string currentColumn in columnsToSearch)
                    {
                        result = LocateByContainsDisplayText(0, ((ColumnView)gridControl1.FocusedView).Columns[currentColumn], searchText, doWholeWordMatch, useWildcards);
                        // During replace-all, a hit at or after m_startingGridPosition lies in
                        // rows the first pass already covered, so it counts as no match. Example:
                        // the pass started at row 5 and the wrapped scan finds row 7, so result
                        // becomes -1 and no not-found message appears. The loop does not break
                        // here, so later columns are still tried.
                        if (result >= m_startingGridPosition && replaceAll)
                        {
                            // do not continue looking for replace all
                            beyondEnd = false;
                            result = -1;
                        }
                        else if (result >= 0)
                        {
                            ((ColumnView)gridControl1.FocusedView).FocusedRowHandle = result;
                            ((ColumnView)gridControl1.FocusedView).FocusedColumn = ((ColumnView)gridControl1.FocusedView).Columns[currentColumn];
                            break;
                        }
                    }
                }
                else
                {
                    // Declining to wrap ends the search quietly with -1.
                    beyondEnd = false;
                    result = -1;
                }
            }

            // A not-found result from LocateByContainsDisplayText is int.MinValue, so the < 0 test
            // covers both it and -1. Only an interactive find reports it to the user.
            if ((result < 0) && beyondEnd && (!replaceAll))
            {
                // The message is built from the quoted text, the not-found phrase, the chosen
                // column and a singular or plural column word.
                XtraMessageBox.Show(string.Format("'{0}' {1} {2} {3}", searchText, Properties.Resources.strNotFoundIn, searchColumn, searchColumn.Equals(Properties.Resources.strAll) ? Properties.Resources.strColumns : Properties.Resources.strColumn),
                                    Properties.Resources.strFind);
            }
            return result;
        }

        /// <summary>
        /// Scans the focused view in a line from startRowHandle to DataRowCount - 1 and compares
        /// each cell's display text, not its stored value, using IsMatch. Returns the first
        /// matching row handle or int.MinValue. A start at or past the row count returns
        /// int.MinValue at once.
        /// </summary>
        public int LocateByContainsDisplayText(int startRowHandle, DevExpress.XtraGrid.Columns.GridColumn column, string value, bool doWholeWordMatch, bool useWildcards)
        {
            int rowCount = gridControl1.FocusedView.DataRowCount;
            for (int i = startRowHandle; i < rowCount; i++)
            {
                string currentText = ((ColumnView)gridControl1.FocusedView).GetRowCellDisplayText(i, column); // get the cell display text

                if (IsMatch(currentText, value, doWholeWordMatch, useWildcards))
                    return i;
            }
            return int.MinValue;
        }

        /// <summary>
        /// Replaces text in the focused cell and writes the result back. Returns false, and changes
        /// nothing, when the column's field is read-only. Only the first case-insensitive
        /// occurrence is replaced. Example: cell 'John Smith', search 'smith', replace 'Jones'
        /// gives index 5; five characters are removed and the result is 'John Jones'.
        /// </summary>
        private bool ReplaceMatchingRow(string searchText, string replaceText)
        {
            DevExpress.XtraGrid.Columns.GridColumn col = ((ColumnView)gridControl1.FocusedView).FocusedColumn;

            if (IsReadOnlyField(col.FieldName))
                return false;

            string currentText = ((ColumnView)gridControl1.FocusedView).GetFocusedRowCellDisplayText(col); // get the cell display text

            // An empty search text replaces the whole content of the cell.
            if (searchText.Equals(string.Empty))
            {
                currentText = replaceText;
            }
            else
            {
                // A '*' or '?' in the search text is treated as a pattern here, whatever the
                // dialog's wildcard option says. When the pattern matches, searchText becomes the
                // matched substring, so the IndexOf below locates exactly that text and removes
                // it.
                if ((searchText.Contains("*")) || (searchText.Contains("?")))
                {
                    WildcardAsRegex wildcardRegex = new WildcardAsRegex(searchText, RegexOptions.IgnoreCase);
                    Match result = Regex.Match(currentText, wildcardRegex.ToString(), RegexOptions.IgnoreCase);
                    if (result.Success)
                    {
                        searchText = result.Groups[0].Value;
                    }
                }
                // Upper-casing both strings makes the search ignore case. When nothing is found,
                // the cell keeps its text but is still written back, and true is returned.
                int indx = currentText.ToUpperInvariant().IndexOf(searchText.ToUpperInvariant());
                if (indx >= 0)
                {
                    currentText = currentText.Remove(indx, searchText.Length);
                    currentText = currentText.Insert(indx, replaceText);
                }
            }
            ((ColumnView)gridControl1.FocusedView).SetFocusedRowCellValue(((ColumnView)gridControl1.FocusedView).FocusedColumn, currentText);

            return true;
        }

        /// <summary>
        /// Tests whether the focused cell already matches, using the whole-word and wildcard
        /// options stored from the find dialog. Returns false when no column has focus or the
        /// focused row handle is negative.
        /// </summary>
        private bool IsCurrentMatchingRow(string searchText)
        {
            bool foundMatch = false;
            if ((((ColumnView)gridControl1.FocusedView).FocusedColumn != null) && (((ColumnView)gridControl1.FocusedView).FocusedRowHandle > -1))
            {
                // Grab the data for the column that has focus
                string currentText = ((ColumnView)gridControl1.FocusedView).GetFocusedRowCellDisplayText(((ColumnView)gridControl1.FocusedView).FocusedColumn);
                foundMatch = IsMatch(currentText, searchText, m_findDlgWholeWordMatch, m_findDlgUseWildcards);
            }
            return foundMatch;
        }

        private bool IsMatch(string currentText, string searchText, bool doWholeWordMatch, bool useWildcards)
        {
            // Wildcard matching is used only when it is enabled and the search text contains '*'
            // or '?'; it tests the trimmed cell. Otherwise an empty search matches only an empty
            // or null cell. Whole-word mode compares the trimmed cell with the whole search text,
            // ignoring case, and the default mode is a case-insensitive substring test. Example: '
            // Anna ' matches 'anna' in both modes, while 'Annabel' matches only when
            // doWholeWordMatch is false.
            bool foundMatch = false;

            if (useWildcards && searchText != null && ((searchText.Contains("*")) || (searchText.Contains("?"))))
            {
                WildcardAsRegex wildcardRegex = new WildcardAsRegex(searchText, RegexOptions.IgnoreCase);

                foundMatch = wildcardRegex.IsMatch(currentText.Trim());
            }
            else
            {
                if (searchText == null || searchText.Equals(string.Empty))
                    foundMatch = (currentText == null || currentText.Equals(string.Empty));
                else
                    foundMatch = doWholeWordMatch ? currentText.Trim().Equals(searchText, StringComparison.InvariantCultureIgnoreCase)
                                             : currentText.IndexOf(searchText, StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
            return foundMatch;
        }

        #endregion

        /// <summary>
        /// Select all rows between the the previous selected row to the new selected row
        /// </summary>
        private void SelectColumnClick(object sender, EventArgs e)
        {
            // The check box state after the click is applied to every row in the shift range.
            bool bSel = ((sender) as CheckEdit).Checked;
            // Shift-click fills the range from the previously clicked row to the focused row, both
            // ends included.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                DevExpress.XtraGrid.Columns.GridColumn column = gridView1.FocusedColumn;
                int startIdx;
                int endIdx;

                // The bounds are ordered so the loop always runs upward. Example: the last click
                // was on row 6 and the focus is now on row 2, so rows 2 through 6 are set.
                if (lastRowClicked > gridView1.FocusedRowHandle)
                {
                    startIdx = gridView1.FocusedRowHandle;
                    endIdx = lastRowClicked;
                }
                else
                {
                    startIdx = lastRowClicked;
                    endIdx = gridView1.FocusedRowHandle;
                }

                for (int idx = startIdx; idx <= endIdx; idx++)
                {
                    // Voided records are skipped, so a range fill never changes them.
                    if (!IsRecordVoided(idx))
                    {
                        gridView1.SetRowCellValue(idx, column, bSel);
                    }
                }
            }

            // The anchor is updated on every click, with or without Shift, so the next shift-click
            // extends from here.
            lastRowClicked = gridView1.FocusedRowHandle;
        }

        public void SelectRecord(bool selection)
        {
            // Voided rows are refused; SHOWMESSAGE is passed so the check can tell the user.
            if (!IsRecordVoided(((ColumnView)gridControl1.FocusedView).FocusedRowHandle, SHOWMESSAGE))
            {
                UpdateSelect(((ColumnView)gridControl1.FocusedView).FocusedRowHandle, selection);
            }
        }

        /// <summary>
        /// Clearing first means that afterwards exactly the listed row handles are selected.
        /// Duplicates in the list do no harm.
        /// </summary>
        public void SelectRecords(List<int> RowIndexs)
        {
            // Clear all records selection
            SelectAllRecords(false);
            foreach (int rowIndex in RowIndexs)
            {
                UpdateSelect(rowIndex, true);
            }
        }

        /// <summary>
        /// Specify the record "Select" parameter to true or false
        /// </summary>
        private void UpdateSelect(int row, bool selection)
        {
            // should get the checkbox column and CheckEdit value
            ((ColumnView)gridControl1.FocusedView).SetRowCellValue(row, ((ColumnView)gridControl1.FocusedView).Columns[m_selectColumnName], selection);

        }

        /// <summary>
        /// Select or deselect all records in the database
        /// </summary>
        /// <param name="selection">
        /// Flag indicating whether records should be selected or not.
        /// </param>
        public void SelectAllRecords(bool selection)
        {
            // Updates are suspended and sorting is deferred so the grid does not redraw or re-sort
            // after every cell. The finally block ends both even when the work throws.
            GridControlBeginUpdate();
            ((ColumnView)gridControl1.FocusedView).BeginSort();
            try
            {
                // If not all records are loaded into the grid, let the
                // database select them all instead.
                if (Global.MaxQueryRecords < Global.MaxRecords)
                {
                    // The database change is made under m_cardDatabaseLock, the same lock
                    // RefreshDatabase takes. The grid is then reloaded from its data source to
                    // show the change.
                    lock (m_cardDatabaseLock)
                    {
                        CurrentDatabase.SetAllRecordsSelected(selection);
                    }

                    gridControl1.RefreshDataSource();
                }
                else
                {
                    // Otherwise every loaded row is set one at a time.
                    int rows = gridControl1.DefaultView.DataRowCount;
                    for (int idx = 0; idx < rows; idx++)
                    {
                        UpdateSelect(idx, selection);
                    }
                }
            }
            finally
            {
                ((ColumnView)gridControl1.FocusedView).EndSort();
                GridControlEndUpdate();
                if (((ColumnView)gridControl1.FocusedView).FocusedRowHandle > -1)
                    // Make sure the focused row repaints. Otherwise some fields may appear empty.
                    ((ColumnView)gridControl1.FocusedView).RefreshRow(((ColumnView)gridControl1.FocusedView).FocusedRowHandle);
            }
        }

        /// <summary>
        /// Lazily yields the handles of rows whose select cell holds true, reading the focused view
        /// while it is being enumerated, so the result reflects the grid at that moment. A null
        /// cell or a non-bool value is logged as an error and that row is skipped. When no view has
        /// focus, nothing is yielded.
        /// </summary>
        private IEnumerable<int> SelectedRecordHandles
        {
            get
            {
                if (gridControl1.FocusedView != null)
                {
                    var view = ((ColumnView)gridControl1.FocusedView);

                    // Handles run from 0 to RowCount - 1 of the view.
                    for (var i = 0; i < view.RowCount; i++)
                    {
                        var selectedCellValue = view.GetRowCellValue(i, view.Columns[m_selectColumnName]);
                        if (selectedCellValue == null)
                            Logging.Instance.LogEvent(this, TraceEventType.Error, string.Format("Select column {0} not found in row {1}", m_selectColumnName, i));
                        else if (selectedCellValue.GetType() == typeof(bool))
                        {
                            if ((bool)(selectedCellValue))
                                yield return i;
                        }
                        else
                            Logging.Instance.LogEvent(this, TraceEventType.Error, string.Format("{0} column {1} not a bool", m_selectColumnName, i));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no database is open. The logging flag and the total record count are
        /// updated under the database lock, then the grid records are reloaded while the hourglass
        /// cursor shows.
        /// </summary>
        public void RefreshDatabase()
        {
            if (CurrentDatabase != null)
            {
                ShowHourglass(true);

                lock (m_cardDatabaseLock)
                {
                    CurrentDatabase.CDatabaseLogAllActivity = DEntryLogAllActivity;
                    CurrentDatabase.UpdateTotalRecordCount();
                }

                RefreshRecords();

                ShowHourglass(false);
            }
        }

        /// <summary>
        /// Returns true when the key was handled, so the caller can stop processing it further.
        /// Ctrl combinations are tested first, so Ctrl+Alt keys land in the Ctrl branch. Alt+F4
        /// closes the application, and F3 and F5 without a modifier run Find Next and a refresh.
        /// </summary>
        public bool ProcessKeyEvent(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                // Ctrl+R, Ctrl+T and Ctrl+O work even when no template is loaded.
                switch (e.KeyCode)
                {
                    case Keys.R: // Record View
                        SetMainLayoutView();
                        return true;

                    case Keys.T: // Table View
                        SetMainGridView();
                        return true;

                    case Keys.O: // Template File Data Source
                        if (entryControlEvents != null)
                        {
                            entryControlEvents(this, new EntryControlEventArgs(true, DataEntryEventCategories.actionOpenTemplateDialog));
                        }
                        return true;
                }

                // The remaining Ctrl commands need a template with at least one data field;
                // without one the key is left unhandled.
                if ((CurrentTemplate == null) || (CurrentTemplate.DataFieldManager.Count <= 0))
                    return false;

                // Pending cell edits are committed first, so the commands act on current values.
                UpdateCurrentCell();
                switch (e.KeyCode)
                {
                    case Keys.A: // Select All
                        // Ctrl+A selects every record and Ctrl+Shift+A clears every selection.
                        SelectAllRecords(!e.Shift);
                        return true;

                    case Keys.C: // Copy Cell(s)
                        CopyToClipboard();
                        return true;

                    case Keys.F: // Find
                        FindRecords();
                        return true;

                    case Keys.H: // Find/Replace
                        // Find and Replace opens only for authorisation levels 1 and 2, but the
                        // key is consumed either way.
                        if (LoggedInUser.DataEntryAuthLevel == 1 || LoggedInUser.DataEntryAuthLevel == 2)
                            FindRecords(true);
                        return true;

                    case Keys.I: // Capture Image
                        CapturePhoto(DataFieldType.DT_PHOTO);
                        return true;

                    case Keys.L: // Load From File
                        LoadImageFromFile(DataFieldType.DT_PHOTO);
                        return true;

                    case Keys.P: // Print
                        if (entryControlEvents != null)
                        {
                            entryControlEvents(this, new EntryControlEventArgs(true, DataEntryEventCategories.actionPrintCard));
                        }
                        return true;

                    case Keys.Q: // Quick Filter
                        QuickFilterRecords();
                        return true;

                    case Keys.S: // Save Records
                        SaveRecords(true);
                        return true;

                    case Keys.V: // Paste Cell(s)
                        PasteFromClipboard();
                        return true;

                    case Keys.X: // Cut Cell(s)
                        CutToClipboard();
                        return true;

                    case Keys.Delete: // Delete Record
                        // Delete is blocked for read-only data sources and for users outside
                        // levels 1 and 2. The key is still reported as handled.
                        if (!HasReadOnlyDataSource)
                        {
                            if (LoggedInUser.DataEntryAuthLevel == 1 || LoggedInUser.DataEntryAuthLevel == 2)
                                DeleteRecords();
                        }
                        return true;

                    case Keys.Insert:  // Add Record
                        AddRecord();
                        return true;

                    case Keys.Space:   // Select Record
                        // Toggles the select cell of the focused row. The cell value is cast to
                        // bool, so it must hold one.
                        if (((ColumnView)gridControl1.FocusedView).FocusedRowHandle >= 0)
                        {
                            bool value = (bool)((ColumnView)gridControl1.FocusedView).GetRowCellValue(((ColumnView)gridControl1.FocusedView).FocusedRowHandle, ((ColumnView)gridControl1.FocusedView).Columns[m_selectColumnName]);
                            UpdateSelect(((ColumnView)gridControl1.FocusedView).FocusedRowHandle, !value);
                        }
                        return true;

                    case Keys.F2:      // Preview Card
                        if (entryControlEvents != null)
                        {
                            entryControlEvents(this, new EntryControlEventArgs(true, DataEntryEventCategories.actionPreviewCard));
                        }
                        return true;

                    case Keys.F11:     // Switch to Template mode
                        SwitchToTemplateMode();
                        return true;

                    case Keys.F12:     // Switch to Data View mode
                        SwitchToDataViewMode();
                        return true;

                    default:
                        return false;
                }
            }

            if (e.Alt)
            {
                UpdateCurrentCell();
                switch (e.KeyCode)
                {
                    case Keys.F4:   // Application quit
                        Application.Exit();
                        return true;

                    default:
                        return false;
                }
            }
            switch (e.KeyCode)
            {
                case Keys.F3:      // Find Next
                    FindNext();
                    return true;

                case Keys.F5:      // Refresh
                    RefreshDatabase();
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Prints through the card printing form over all records. When the configuration asks for
        /// it, rows 0 to DataRowCount - 1 are first checked for mandatory fields, and printing
        /// stops with a message if any are missing.
        /// </summary>
        public void Print()
        {
            if (GeValueForDisablePrintIfMandatoryFieldIsEmpty() &&
                !IsMandatoryComplete(0, ((ColumnView)gridControl1.FocusedView).DataRowCount - 1, false))
            {
                XtraMessageBox.Show(Properties.Resources.strPrintMandatoryMissing, Properties.Resources.strPrintError);
                return;
            }

            SaveRecords(); // print only uses saved records

            AsureID.Template.CardTemplate templateToUse = GetCurrentTemplate();

            // Without a template there is nothing to print.
            if (templateToUse == null)
                return;

            // dont run this in the background as you need to wait for key sync to complete

            // IF Template contains iClass SE Technologies
            // THEN Clear the iClass SE Key Manager's cached keys
            // ELSE Do Nothing
            try
            {
                // Only the first card's technologies are inspected, and the cached keys are
                // cleared at most once. Any failure here, including a template with no cards, is
                // logged and printing still goes ahead.
                foreach (var technology in templateToUse.Cards[0].TechnologyObjects)
                {
                    if (technology is AsureID.Template.Objects.TemplateIseTechnology)
                    {
                        this.IClassSeDataManager.KeyManager.ClearCachedKeys();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            // this way of assembling all the elements must match what the card print codepath is doing in
            // CardPrintingForm.CardPrintingForm_Activated and CardPrintingForm.RefreshOptions()

            switch (CardPrintingForm.ShowForm(new CardPrintingOptions(templateToUse,
                        this.ParentForm,
                        false,
                        PrintCardRecords.AllRecords,
                        this.LoggedInUser,
                        this.IClassSeDataManager, m_currentKeyValueInViewer,
                        // This bit of code will inform us (the DE) that someone has PROGRAMMED an iCLass ELBETO key
                        // This is needed because individual values in the modified ELBETO iCLasS keys are not required to be Data Bound
                        //      If this was the case then the ELBETO key would already auto-sync (when the DE looses focus on the field)
                        CheckForAndSyncElbetoKeysForCP1000,
                        GetQueryContext())))              ///< This is used when printing where clauses and variables are used
            {
                // The form reports the range actually printed. For all or selected records the
                // whole database is reloaded; for the current record only the focused row is
                // refreshed.
                case PrintRange.AllRecords:
                case PrintRange.SelectedRecords:
                    RefreshDatabase();
                    break;
                case PrintRange.CurrentRecord:
                    UpdateFocusedRow();
                    break;
            }

            // The preview is redrawn after every print outcome.
            UpdatePreview();
        }

        /// <summary>
        /// Follows the same flow as Print, but the starting record range comes from the
        /// PrintCardRecords setting, cast from its stored integer. ShowPrintSettingBox decides
        /// whether the printing form is shown or printing starts directly. Unlike Print, the
        /// preview is not redrawn afterwards.
        /// </summary>
        public void QuickPrint()
        {
            if (GeValueForDisablePrintIfMandatoryFieldIsEmpty() &&
                !IsMandatoryComplete(0, ((ColumnView)gridControl1.FocusedView).DataRowCount - 1, false))
            {
                XtraMessageBox.Show(Properties.Resources.strPrintMandatoryMissing, Properties.Resources.strPrintError);
                return;
            }

            SaveRecords(); // print only uses saved records

            PrintCardRecords prCardRecords = (PrintCardRecords)AppData.DA.Config.GetIntValue("PrintCardRecords");
            bool showPrintSettingBox = AppData.DA.Config.GetBoolValue("ShowPrintSettingBox");
            AsureID.Template.CardTemplate templateToUse = GetCurrentTemplate();

            if (templateToUse == null)
                return;

            // dont run this in the background as you need to wait for key sync to complete

            // IF Template contains iClass SE Technologies
            // THEN Clear the iClass SE Key Manager's cached keys
            // ELSE Do Nothing
            try
            {
                foreach (var technology in templateToUse.Cards[0].TechnologyObjects)
                {
                    if (technology is AsureID.Template.Objects.TemplateIseTechnology)
                    {
                        this.IClassSeDataManager.KeyManager.ClearCachedKeys();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            // this way of assembling all the elements must match what the card print codepath is doing in
            // CardPrintingForm.CardPrintingForm_Activated and CardPrintingForm.RefreshOptions()

            PrintRange result = PrintRange.CurrentRecord;   // initialize to something so we have a return value

            if (showPrintSettingBox)
            {
                result = CardPrintingForm.ShowForm(new CardPrintingOptions(templateToUse,
                                this.ParentForm,
                                false,
                                prCardRecords,
                                this.LoggedInUser,
                                this.IClassSeDataManager, m_currentKeyValueInViewer,
                                // This bit of code will inform us (the DE) that someone has PROGRAMMED an iCLass ELBETO key
                                // This is needed because individual values in the modified ELBETO iCLasS keys are not required to be Data Bound
                                //      If this was the case then the ELBETO key would already auto-sync (when the DE looses focus on the field)
                                CheckForAndSyncElbetoKeysForCP1000,
                                GetQueryContext()));              ///< This is used when printing where clauses and variables are used
            }
            else
            {
                // Without the settings box, CardPrintingForm.QuickPrint prints directly with the
                // configured options.
                result = CardPrintingForm.QuickPrint(new CardPrintingOptions(templateToUse,
                                this.ParentForm,
                                false,
                                prCardRecords,
                                this.LoggedInUser,
                                this.IClassSeDataManager, m_currentKeyValueInViewer,
                                // This bit of code will inform us (the DE) that someone has PROGRAMMED an iCLass ELBETO key
                                // This is needed because individual values in the modified ELBETO iCLasS keys are not required to be Data Bound
                                //      If this was the case then the ELBETO key would already auto-sync (when the DE looses focus on the field)
                                CheckForAndSyncElbetoKeysForCP1000,
                                GetQueryContext()));              ///< This is used when printing where clauses and variables are used

            }
            // The refresh follows the reported range, just as in Print.
            switch (result)
            {
                case PrintRange.AllRecords:
                case PrintRange.SelectedRecords:
                    RefreshDatabase();
                    break;
                case PrintRange.CurrentRecord:
                    UpdateFocusedRow();
                    break;
            }
            return;
        }

        /// <summary>
        /// Opens the preview window for the front or the back of the card. Printing from the
        /// preview is offered only when a user is logged in and holds both CardPrintingAuth and
        /// LaserAuth.
        /// </summary>
        public void PreviewCard(Boolean showCardBack)
        {
            AsureID.Template.CardTemplate templateToUse = GetCurrentTemplate();

            if (templateToUse == null)
                return;
            bool isPrintAvailable = false;
            if (LoggedInUser != null)
            {
                isPrintAvailable = LoggedInUser.CardPrintingAuth && LoggedInUser.LaserAuth;
            }
            CardPreviewForm.ShowForm(templateToUse, false, isPrintAvailable, showCardBack, this.ParentForm);
        }

        /// <summary>
        /// This is called when programming to see if we should auto sync the iClass ELBETO Key
        /// The sender will the the iClassSE Data manager of the printing thread
        /// </summary>
        private void CheckForAndSyncElbetoKeysForCP1000(Object sender, System.EventArgs e)
        {
            // This method is handed to the printing options as a callback. It forwards the call,
            // with the original sender, to any Cp1000StandardKeyCheckEvent subscribers and does
            // nothing when there are none.
            if (Cp1000StandardKeyCheckEvent != null)
                Cp1000StandardKeyCheckEvent(sender, e);
        }

        /// <summary>
        /// Reads the DisablePrintIfMandatoryFieldIsEmpty setting that both Print and QuickPrint
        /// check.
        /// </summary>
        private bool GeValueForDisablePrintIfMandatoryFieldIsEmpty()
        {
            return AppData.DA.Config.GetBoolValue("DisablePrintIfMandatoryFieldIsEmpty");
        }

        /// <summary>
        /// Applies the filter manager's string to the focused view and hides both built-in filter
        /// panels, so filters show only in the filter manager. It then copies the filter to the
        /// other view so grid and layout stay in step.
        /// </summary>
        private void filterManagerControl1_FilterChanged(object sender, EventArgs e)
        {
            ((ColumnView)gridControl1.FocusedView).ActiveFilterString = filterManagerControl1.FilterString;
            layoutView1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            gridView1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            if (gridControl1.FocusedView.Equals(gridView1))
            {
                ApplyGridFilterToLayout();
            }
            else
            {
                ApplyLayoutFilterToGrid();
            }
        }

        /// <summary>
        /// Cuts the date filter popup down to the single specific-date option. If that option is
        /// absent, the list is left empty.
        /// </summary>
        private void gridView1_ShowFilterPopupDate(object sender, FilterPopupDateEventArgs e)
        {
            FilterDateElement equalsDateItem = null;
            foreach (FilterDateElement item in e.List)
            {
                if (item.FilterType == FilterDateType.SpecificDate)
                {
                    equalsDateItem = item;
                    break;
                }
            }
            e.List.Clear();
            if (equalsDateItem != null)
            {
                e.List.Add(equalsDateItem);
            }
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// Layout view sorting is saved straight away.
        /// </summary>
        private void layoutView1_EndSorting(object sender, EventArgs e)
        {
            SaveLayoutView();
        }

        /// <summary>
        /// Every grid change to grouping, sorting, column order or column width saves the grid
        /// layout at once, so the saved layout tracks the latest change.
        /// </summary>
        private void gridView1_EndGrouping(object sender, EventArgs e)
        {
            SaveGridLayoutView();
        }

        private void gridView1_EndSorting(object sender, EventArgs e)
        {
            SaveGridLayoutView();
        }
        private void gridView1_ColumnPositionChanged(object sender, EventArgs e)
        {
            SaveGridLayoutView();
        }

        private void gridView1_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            SaveGridLayoutView();
        }

        /// <summary>
        /// Double-clicking the first preview control opens the full preview of the card front; the
        /// second control opens the back.
        /// </summary>
        private void cardPreviewControl1_DoubleClick(object sender, EventArgs e)
        {
            PreviewCard(false);
        }

        private void cardPreviewControl2_DoubleClick(object sender, EventArgs e)
        {
            PreviewCard(true);
        }

        /// <summary>
        /// Shows numeric values as upper-case hex and leaves strings, null and DBNull unchanged.
        /// Negative values go through Int64, so -1 becomes FFFFFFFFFFFFFFFF. Other values go
        /// through UInt64, so 255 becomes FF. A conversion error keeps the value as it was.
        /// </summary>
        private void numEditor_FormatEditHexValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                if (e.Value != null && e.Value != System.DBNull.Value && !(e.Value is string))
                {
                    if (e.Value.ToString().StartsWith("-"))
                        e.Value = System.Convert.ToInt64(e.Value).ToString("X");
                    else
                        e.Value = System.Convert.ToUInt64(e.Value).ToString("X");
                }
            }
            catch (System.Exception)
            {
                // assign value as is.
            }
        }

        /// <summary>
        /// The grid and layout views share ValidateEntry; the sender is the view being edited.
        /// </summary>
        private void layoutView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            ValidateEntry(sender, e);
        }

        private void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            ValidateEntry(sender, e);
        }

        /// <summary>
        /// Only text-edit columns are checked, and the field is looked up in the current template
        /// by the column's field name.
        /// </summary>
        private void ValidateEntry(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            ColumnView view = ((ColumnView)sender);
            if (view.FocusedColumn.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)
            {
                ITemplateField field = CurrentTemplate.DataFieldManager[view.FocusedColumn.FieldName];
                // Text shorter than the field's MinChars is rejected. Example: with MinChars 4,
                // 'abc' fails. A MinChars of 0 turns the check off.
                if (field.MinChars > 0 && e.Value is string && e.Value is string && (e.Value as string).Length < field.MinChars)
                {
                    e.ErrorText = Properties.Resources.strMinCharError;
                    e.Valid = false;
                }
                // For 64-bit number fields shown in hex, typed hex text is parsed back to a ulong
                // so the stored value is numeric. Example: 'FF' becomes 255. Text that does not
                // parse is left unchanged.
                if (field is FieldNum64 && field.FormatType == FormatType.HEX)
                {
                    ulong number;
                    if (ulong.TryParse(e.Value.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier, null, out number))
                        e.Value = number;
                }
            }
        }

        #region Reader and Encoder

        /// <summary>
        /// ReadBackCard passes true and EncodeCard() passes false to the same EncodeCard overload.
        /// </summary>
        public void ReadBackCard()
        {
            EncodeCard(true);
        }

        public void EncodeCard()
        {
            EncodeCard(false);
        }

        #endregion
    }
}
