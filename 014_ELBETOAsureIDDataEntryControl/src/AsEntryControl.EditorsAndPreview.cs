/*
 * Sets up per-column editors and styling for the card-data grid view and layout view, greys out
 * voided records, handles mouse and keyboard record navigation, attaches image context menus, and
 * drives card preview, printing and font changes. Several members share state across calls. The
 * style handlers share the focused-row voided flag and a one-entry voided cache. The three mouse
 * handlers share the middle-button drag fields. AddFolderDataSourceMenuOption stores the image
 * path that the folder button later opens. Printing and preview temporarily swap the main view and
 * switch image loading on under m_cardDatabaseLock, then undo both afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.EditForm.Helpers;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.Base;

using ELBETO.UniversalProgrammer;
using ELBETO.AsureID;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.DataEntry.Control.Properties;

using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Dialogs;

using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// <v7.4.0>
    /// This is the main grid view for display and editing of ID card data.  It is
    /// composed of a group of related classes that provide the user controls for
    /// data entry.  Multiple UI elements such as buttons, menus, and services such
    /// as printing are tied to this one ASEntryControl.  Within this control are
    ///     - DevExpress.XtraGrid.GridControl
    ///         - DevExpress.XtraGrid.Views.Layout.LayoutView
    /// </summary>
    public partial class AsEntryControl : UserControl, IEntryControlRecordAdder, IEntryControlRecordDeleter, IEntryControlRecordVoider
    {
        /// <summary>
        /// Applies one read-only state to the same-named column in both gridView1 and layoutView1
        /// so the two views agree. A false value clears ReadOnly, AllowEdit and AllowFocus but
        /// leaves the image index, tooltip and colour as they are.
        /// </summary>
        private void SetReadOnlyAttributes(string columnName, bool readOnly, ITemplateField dataField)
        {
            if (readOnly)
            {
                // The chained assignment gives both views image index 0 as the read-only marker.
                gridView1.Columns[columnName].ImageIndex = layoutView1.Columns[columnName].ImageIndex = 0;
                gridView1.Columns[columnName].ToolTip = Resources.strReadOnly;
                gridView1.Columns[columnName].AppearanceCell.ForeColor = Color.Gray;
                layoutView1.Columns[columnName].AppearanceCell.ForeColor = Color.Gray;
            }

            gridView1.Columns[columnName].OptionsColumn.ReadOnly =
                layoutView1.Columns[columnName].OptionsColumn.ReadOnly = readOnly;

            // Bool, photo, signature and thumbnail columns keep their AllowEdit and AllowFocus
            // settings, so only the ReadOnly flag governs them. Every other type also loses edit
            // and focus when read-only.
            switch (dataField.FieldType)
            {
                case DataFieldType.Bool :
                case DataFieldType.Photo :
                case DataFieldType.Signature :
                case DataFieldType.PhotoThumbnail :
                break;
                default :
                {
                    bool allowEdit = !readOnly;

                    gridView1.Columns[columnName].OptionsColumn.AllowEdit =
                        layoutView1.Columns[columnName].OptionsColumn.AllowEdit =
                        layoutView1.Columns[columnName].OptionsColumn.AllowFocus =
                        gridView1.Columns[columnName].OptionsColumn.AllowFocus = allowEdit;
                }
                break;
            }
        }

        /// <summary>
        /// Builds one combo-box repository item, fills it from listItems, and assigns that single
        /// instance to the column in both views, so the grid and the layout view share the editor
        /// and its EditValueChanged handler.
        /// </summary>
        private void PopulateListEditor(string columnName, List<string> listItems)
        {
            //-  Now fill the grid with the listItems.
            RepositoryItemComboBox rComboItem = new RepositoryItemComboBox();
            rComboItem.EditValueChanged += new EventHandler(repositoryItem_EditValueChanged);

            rComboItem.NullText = Core.Properties.Resources.PicklistNullValue;
            rComboItem.ShowDropDown = ShowDropDown.SingleClick;

            // Free typing is allowed only for a FieldText whose picklist permits typing. Every
            // other field hides the text box, so the user can only pick an entry.
            if (CurrentTemplate.DataFieldManager[columnName] is FieldText &&
                CurrentTemplate.DataFieldManager[columnName].PicklistAllowTyping)
            {
                rComboItem.TextEditStyle = TextEditStyles.Standard;
            }
            else
            {
                rComboItem.TextEditStyle = TextEditStyles.HideTextEditor;
            }
            //- add a filter button to all lists and display it always.
            layoutView1.Columns[columnName].OptionsField.SortFilterButtonShowMode = SortFilterButtonShowMode.AlwaysShowsSortFilterButton;

            // Each entry passes two filters. The null entry is dropped when the field is mandatory
            // or unique. Any other entry is kept for list and bool fields, or when its key value's
            // text fits within MaxChars.
            int dataFieldMaxChars = CurrentTemplate.DataFieldManager[columnName].MaxChars;
            string exceededListEntries = string.Empty;
            foreach (string listItem in listItems)
            {
                object keyValue = CurrentTemplate.DataFieldManager[columnName].GetKeyValueFromDisplayedValue(listItem);

                // A non-null entry always passes this first test. The null entry passes only for a
                // field that is neither mandatory nor unique.
                if (!listItem.Equals(Core.Properties.Resources.PicklistNullValue) || 
                   (listItem.Equals(Core.Properties.Resources.PicklistNullValue) && !IsMandatoryField(columnName) && !IsUniqueField(columnName)))
                {
                    //- Only include null if alllowed.
                    if (listItem.Equals(Core.Properties.Resources.PicklistNullValue) || 
                        (CurrentTemplate.DataFieldManager[columnName] is FieldList) || 
                        (CurrentTemplate.DataFieldManager[columnName] is FieldBool) || 
                        (!(keyValue is null) && (keyValue.ToString().Length <= dataFieldMaxChars)))
                    {
                        rComboItem.Items.Add(listItem);
                    }
                    else
                    {
                        // Rejected entries are collected one per line so that a single warning can
                        // list them all.
                        exceededListEntries += listItem + "\n";
                    }
                }
            }

            // The editor is assigned before the warning, so the column keeps the accepted entries
            // even when some were rejected.
            gridView1.Columns[columnName].ColumnEdit = rComboItem;
            layoutView1.Columns[columnName].ColumnEdit = rComboItem;
            if (exceededListEntries.Length > 0)
            {
                XtraMessageBox.Show(string.Format(Resources.strPicklistItemExceedMaxChars, columnName, exceededListEntries), columnName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Refreshes the check editor's caption as it toggles. The column is taken from the focused
        /// view's focused column, which is the cell the active editor belongs to.
        /// </summary>
        private void BoolEdit_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit theControl = sender as CheckEdit;
            theControl.Text = GetBoolStringByColumn((gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName, theControl.Checked);
        }

        /// <summary>
        /// The text a bool field shows for a state, in the field's format (e.g. "Yes"/"No"); empty for a column of no bool field (Select).
        /// </summary>
        private string GetBoolStringByColumn(string columnName, bool boolState)
        {
            return FieldBool.GetBooleanString(boolState, (CurrentTemplate.DataFieldManager[columnName] as FieldBool)?.Format);
        }

        /// <summary>
        /// The focused row uses the m_focusedRowVoided flag instead of querying the record. A
        /// voided focused row is also given a white background on top of the grey text.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle == (gridControl1.FocusedView as ColumnView).FocusedRowHandle && m_focusedRowVoided)
            {
                ApplyStyle(true, e.Appearance, true);
            }
        }

        /// <summary>
        /// Negative handles are skipped, and so are hidden rows and the case of no focused view.
        /// The focused row uses the cached flag, while every other row is checked through
        /// IsRecordVoided.
        /// </summary>
        private void View_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (e.RowHandle > -1 && gridView1.IsRowVisible(e.RowHandle) != RowVisibleState.Hidden &&
                gridControl1.FocusedView != null)
            {
                bool disabled = (e.RowHandle == (gridControl1.FocusedView as ColumnView).FocusedRowHandle) ? m_focusedRowVoided : IsRecordVoided(e.RowHandle);
                ApplyStyle(disabled, e.Appearance);
            }
        }

        /// <summary>
        /// Field caption events arrive once per field of a card. The last row handle checked and
        /// its result are kept in m_cachedRowVoidCheckIndex and m_cachedRowVoided, so
        /// IsRecordVoided runs once per card rather than once per field. The value-style handler
        /// below shares that cache.
        /// </summary>
        private void layoutView1_CustomFieldCaptionStyle(object sender, LayoutViewFieldCaptionStyleEventArgs e)
        {
            if (e.RowHandle > -1 && gridControl1.FocusedView != null &&
               (gridControl1.FocusedView as ColumnView).GetVisibleIndex(e.RowHandle) > -1)
            {
                // The cache holds one entry, so switching to another row handle overwrites it.
                if (e.RowHandle != m_cachedRowVoidCheckIndex)
                {
                    m_cachedRowVoidCheckIndex = e.RowHandle;
                    m_cachedRowVoided = IsRecordVoided(e.RowHandle);
                }
                ApplyStyle(m_cachedRowVoided, e.Appearance);
            }
        }

        /// <summary>
        /// Same rule and shared one-entry cache as the caption handler, applied to field values.
        /// </summary>
        private void layoutView1_CustomFieldValueStyle(object sender, LayoutViewFieldValueStyleEventArgs e)
        {
            if (e.RowHandle > -1 && gridControl1.FocusedView != null &&
                (gridControl1.FocusedView as ColumnView).GetVisibleIndex(e.RowHandle) > -1)
            {
                if (e.RowHandle != m_cachedRowVoidCheckIndex)
                {
                    m_cachedRowVoidCheckIndex = e.RowHandle;
                    m_cachedRowVoided = IsRecordVoided(e.RowHandle);
                }
                ApplyStyle(m_cachedRowVoided, e.Appearance);
            }
        }

        /// <summary>
        /// Overload that never touches the background colour.
        /// </summary>
        private void ApplyStyle(bool disabled, AppearanceObject appearance)
        {
            ApplyStyle(disabled, appearance, false);
        }

        /// <summary>
        /// Disabled text is grey and enabled text is black. The background is set only for disabled
        /// appearances, and only when applyBackground is true.
        /// </summary>
        private void ApplyStyle(bool disabled, AppearanceObject appearance, bool applyBackground)
        {
            if (disabled)
            {
                appearance.ForeColor = Color.Gray;
                if (applyBackground)
                {
                    appearance.BackColor = Color.White;
                }
            }
            else
            {
                appearance.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Determine if the mouse has been moved and if the record nav button cursor is activated.
        /// Increment or decrement based on the relative motion of the curser x position.
        /// </summary>
        private void layoutView1_MouseMove(object sender, MouseEventArgs e)
        {
            // Each 10 pixels of horizontal drag from the start point equals one record. Example:
            // start X 100 and current X 135 give 3 steps; with 1 move already made, dx is 2, so
            // the view moves forward one record and the count becomes 2. At most one record moves
            // per event, so a fast drag catches up over later events, and dragging back left
            // undoes moves.
            if (m_MidMouseDown && e.Button == MouseButtons.Middle)
            {
                //- Incrementing n by 10 cursor pixels.
                int dx = (((e.X - m_MidMouseStartPoint.X) / 10) - m_MidMouseRecordMoves);
                if (dx > 0)
                {
                    (gridControl1.FocusedView as ColumnView).MoveNext();
                    m_MidMouseRecordMoves++;
                }
                else if (dx < 0)
                {
                    (gridControl1.FocusedView as ColumnView).MovePrev();
                    m_MidMouseRecordMoves--;
                }
            }
        }

        /// <summary>
        /// Ends the middle-button drag started in gridView_MouseDown. The cursor ends as the
        /// default arrow because the second assignment replaces the first.
        /// </summary>
        private void layoutView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Cursor = Cursors.SizeWE;
                m_MidMouseDown = false;
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// While IncorrectValueInsideRowCell is set, a mouse-down on a row cell is marked handled,
        /// which keeps focus in the cell holding the bad value. The hit test always uses gridView1.
        /// </summary>
        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            if 
                (
                   IncorrectValueInsideRowCell 
                   && (gridView1.CalcHitInfo(gridView1.GridControl.PointToClient(MousePosition)).HitTest == GridHitTest.RowCell)
                )
            {
                ((DXMouseEventArgs)e).Handled = true;
                return;
            }

            // Starts middle-button record navigation. The start point and the zeroed move count
            // are what layoutView1_MouseMove measures against.
            if (e.Button == MouseButtons.Middle)
            {
                m_MidMouseDown = true;
                m_MidMouseRecordMoves = 0;
                m_MidMouseStartPoint = e.Location;
                Cursor = Cursors.SizeWE;
            }
            // On a right-click, the cell under the mouse is found with the hit-info type of the
            // focused view, and the sender is cast to match it.
            if (e.Button == MouseButtons.Right)
		    {
			    GridColumn mouseDownOnColumn = null;
			    int mouseDownOnRowHandle = -1;
			    bool mouseDownOnCellField = false;

			    if (((gridControl1.FocusedView).Equals(gridView1)))
			    {
				    GridHitInfo info = (sender as GridView).CalcHitInfo(e.Location);
				    mouseDownOnColumn = info.Column;
				    mouseDownOnRowHandle = info.RowHandle;
				    mouseDownOnCellField = info.InRow;
			    }
			    else
			    {
				    LayoutViewHitInfo info = (sender as LayoutView).CalcHitInfo(e.Location);
				    mouseDownOnColumn = info.Column;
				    mouseDownOnRowHandle = info.RowHandle;
				    mouseDownOnCellField = info.InField;
			    }

			    //- allow editors to show contextual menus if a mouse down action occurs on a cell
			    if (mouseDownOnCellField)
			    {
				    ((DXMouseEventArgs)e).Handled = true;
				    (gridControl1.FocusedView as ColumnView).CloseEditor();
				    (gridControl1.FocusedView as ColumnView).FocusedColumn = mouseDownOnColumn;
				    (gridControl1.FocusedView as ColumnView).FocusedRowHandle = mouseDownOnRowHandle;
				    (gridControl1.FocusedView as ColumnView).ShowEditor();
				    // After the editor is opened on the clicked cell, the right-click is replayed
				    // to the editor at the cursor, so the editor's own context menu opens, such as
				    // the one attached in View_ShownEditor. If no editor opened, nothing is sent.
				    if ((gridControl1.FocusedView as ColumnView).ActiveEditor != null)
				    {
					    (gridControl1.FocusedView as ColumnView).ActiveEditor.SendMouse(
						    (gridControl1.FocusedView as ColumnView).ActiveEditor.PointToClient(Cursor.Position),
						    MouseButtons.Right);
				    }
			    }
		    }
        }

        /// <summary>
        /// Voided records cannot be edited. A negative focused handle skips the check and leaves
        /// the editor allowed.
        /// </summary>
        private void View_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((gridControl1.FocusedView as ColumnView).FocusedRowHandle > -1)
            {
                e.Cancel = IsRecordVoided((gridControl1.FocusedView as ColumnView).FocusedRowHandle);
            }
        }

        /// <summary>
        /// Check editors get their caption text. Picture and image editors are loaded with the
        /// focused cell's value. A photo or signature context menu is then attached only when no
        /// user is logged in or the user's data-entry level is 1 or 2.
        /// </summary>
        private void View_ShownEditor(object sender, EventArgs e)
        {
            if ((gridControl1.FocusedView as ColumnView).ActiveEditor is CheckEdit)
            {
                CheckEdit theControl = (gridControl1.FocusedView as ColumnView).ActiveEditor as CheckEdit;
                theControl.Text = GetBoolStringByColumn((gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName, theControl.Checked);
            }
            else if ((gridControl1.FocusedView as ColumnView).ActiveEditor is PictureEdit ||
                     (gridControl1.FocusedView as ColumnView).ActiveEditor is ImageEdit)
            {
                (gridControl1.FocusedView as ColumnView).ActiveEditor.EditValue = (gridControl1.FocusedView as ColumnView).GetFocusedValue();

                // Signature columns get the signature menu and thumbnails get none. Any other
                // image column gets the photo menu. The folder item is refreshed first so the menu
                // shows the current row's file.
                DataFieldType dataFieldType = GetTemplateDataFieldType((gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName);
                if (LoggedInUser == null || LoggedInUser.DataEntryAuthLevel == 1 || LoggedInUser.DataEntryAuthLevel == 2)
                {
                    //- spawn the context-sensitive menu for operators only.
                    if (dataFieldType.Equals(DataFieldType.Signature))
                    {
                        AddFolderDataSourceMenuOption();
                        barManager1.SetPopupContextMenu((gridControl1.FocusedView as ColumnView).ActiveEditor, popupMenuSignature);
                    }
                    else if (!dataFieldType.Equals(DataFieldType.PhotoThumbnail))
                    {
                        AddFolderDataSourceMenuOption();
                        barManager1.SetPopupContextMenu((gridControl1.FocusedView as ColumnView).ActiveEditor, popupMenuPhoto);
                    }
                }
            }
        }

        /// <summary>
        /// For a folder data source, the image path is FolderPath\key.format, where the key is the
        /// focused row's display text in the key column. The marker "#DEFAULT#" selects the
        /// template's key field. Example: key 1234 with format jpg gives
        /// "&lt;FolderPath&gt;\1234.jpg".
        /// </summary>
        private void AddFolderDataSourceMenuOption()
        {
            try
            {
                ITemplateField dataField = CurrentTemplate.DataFieldManager[(gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName];
                if (dataField.DataSource.ProviderType == DataSource.ProviderTypeEnum.Folder)
                {
                    string keyField = (dataField.DataSource.FolderKeyFieldName.Equals("#DEFAULT#")) ? 
                                      CurrentTemplate.DataFieldManager.KeyField.Name : 
                                      dataField.DataSource.FolderKeyFieldName;

                    string keyValue = (gridControl1.FocusedView as ColumnView).GetRowCellDisplayText((gridControl1.FocusedView as ColumnView).FocusedRowHandle, keyField);
                    m_folderDataSourceFilename = string.Format("{0}\\{1}.{2}", dataField.DataSource.FolderPath, keyValue, dataField.DataSource.FolderImageFormat);

                    barEditImageFolderDataSource.Visibility = BarItemVisibility.Always;
                    barEditImageFolderDataSource.EditValue = m_folderDataSourceFilename;
                    // The width is about 6 pixels per character, so a 20-character path gives 120
                    // pixels.
                    barEditImageFolderDataSource.Width = (m_folderDataSourceFilename.Length * 6);
                }
                else
                {
                    m_folderDataSourceFilename = string.Empty;
                    barEditImageFolderDataSource.Visibility = BarItemVisibility.Never;
                }
            }
            catch (Exception)
            {
                // Any failure while building the path hides the item and clears the stored path.
                m_folderDataSourceFilename = string.Empty;
                barEditImageFolderDataSource.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Hides the popup's OK button and hooks its key handler. CloseUp removes the hook, so one
        /// popup carries one subscription at a time. Removing with a new delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        private void repositoryImageEditItem_Popup(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.Popup.ImagePopupForm popupForm = ((sender as DevExpress.Utils.Win.IPopupControl).PopupWindow as DevExpress.XtraEditors.Popup.ImagePopupForm);
            popupForm.OkButton.Visible = false;
            popupForm.KeyUp += new KeyEventHandler(OnImagePopupFormKeyUp);
        }

        private void repositoryImageEditItem_CloseUp(object sender, CloseUpEventArgs e)
        {
            DevExpress.XtraEditors.Popup.ImagePopupForm popupForm = ((sender as DevExpress.Utils.Win.IPopupControl).PopupWindow as DevExpress.XtraEditors.Popup.ImagePopupForm);
            popupForm.KeyUp -= new KeyEventHandler(OnImagePopupFormKeyUp);
        }

        private void OnImagePopupFormKeyUp(object sender, KeyEventArgs e)
        {
            DevExpress.XtraEditors.Popup.ImagePopupForm popupForm = (sender as DevExpress.XtraEditors.Popup.ImagePopupForm);

            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                popupForm.OwnerEdit.ClosePopup();
                if (e.KeyCode == Keys.Down)
                {
                    (gridControl1.FocusedView as ColumnView).MoveNext();
                }
                else if (e.KeyCode == Keys.Up)
                {
                    (gridControl1.FocusedView as ColumnView).MovePrev();
                }

                (gridControl1.FocusedView as ColumnView).ShowEditor();
                ((gridControl1.FocusedView as ColumnView).ActiveEditor as ImageEdit)?.ShowPopup();

                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                popupForm.OwnerEdit.ClosePopup();
                // Example: Keys.Left becomes "{LEFT}" in SendKeys syntax.
                SendKeys.Send("{" + e.KeyCode.ToString().ToUpper() + "}");
                e.Handled = true;
            }
            else if (((e.Control && e.KeyCode == Keys.I) || (e.Control && e.KeyCode == Keys.L)))
            {
                popupForm.OwnerEdit.ClosePopup();
                SendKeys.Send("^" + e.KeyCode.ToString().ToUpper());
                e.Handled = true;
            }
        }

        /// <summary>
        /// If the stored file exists, Explorer opens with /select so the file is highlighted.
        /// Otherwise Explorer opens the focused column's data-source folder. Any failure is
        /// ignored.
        /// </summary>
        private void repositoryItemFolderDataSource_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                string argument = string.Empty;
                if (File.Exists(m_folderDataSourceFilename))
                {
                    argument = @"/select, """ + m_folderDataSourceFilename + @"""";
                }
                else
                {
                    argument = "\"" + CurrentTemplate.DataFieldManager[(gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName].DataSource.FolderPath + "\"";
                }
                Process.Start("explorer.exe", argument);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs only while the preview tab is selected. The tab's visibility and selection are
        /// saved, forced on during the repaint, and then restored.
        /// </summary>
        public void UpdatePreview()
        {
            if (xtraTabControl1.SelectedTabPage == previewTabPage)
            {
                int recordIndex = (gridControl1.FocusedView as ColumnView).GetDataSourceRowIndex((gridControl1.FocusedView as ColumnView).FocusedRowHandle);

                DevExpress.XtraTab.XtraTabPage selectedTab = xtraTabControl1.SelectedTabPage;
                bool previewTabOriginalVisibility = previewTabPage.PageVisible;
                previewTabPage.PageVisible = true;
                xtraTabControl1.SelectedTabPage = previewTabPage;

                lock (m_cardDatabaseLock)
                {
                    // A preview is shown only for a data-source index between 0 and
                    // CurrentDatabase.CurrentIndex inclusive. The back side also needs a two-sided
                    // template. The database is read under m_cardDatabaseLock.
                    cardPreviewControl1.Visible = (recordIndex >= 0 && recordIndex <= CurrentDatabase.CurrentIndex);
                    cardPreviewControl2.Visible = (recordIndex >= 0 && recordIndex <= CurrentDatabase.CurrentIndex && CurrentTemplateTwoSided);
                }

                if (cardPreviewControl1.Visible)
                {
                    cardPreviewControl1.Update();       //- repaint
                }
                if (cardPreviewControl2.Visible)
                {
                    cardPreviewControl2.Update();       //- repaint
                }

                previewTabPage.PageVisible = previewTabOriginalVisibility;
                xtraTabControl1.SelectedTabPage = selectedTab;
            }
        }

        /// <summary>
        /// The chosen view is made the main view, and images are switched on for the duration of
        /// the print. Image loading is then switched off and the previous main view is restored, so
        /// screen display goes back to running without images.
        /// </summary>
        public void PrintTemplateData(bool inGridFormat)
        {
            if (!gridControl1.IsPrintingAvailable)
            {
                MessageBox.Show(Resources.strDevExpressMissing, Resources.strError);
                return;
            }

            DevExpress.XtraGrid.Views.Base.BaseView currentView = gridControl1.MainView;
            if (inGridFormat)
            {
                gridControl1.MainView = gridView1;
            }
            else
            {
                gridControl1.MainView = layoutView1;
            }

            lock (m_cardDatabaseLock)
            {
                CurrentDatabase.VirtualRecordList.IncludeImages = true;
            }

            // Printing runs between the two locked sections. The lock is not held while the grid
            // pulls the records.
            gridControl1.Print();

            lock (m_cardDatabaseLock)
            {
                CurrentDatabase.VirtualRecordList.IncludeImages = false;
            }

            gridControl1.MainView = currentView;
        }

        /// <summary>
        /// Same swap and image toggle as PrintTemplateData, but an empty template is refused first.
        /// The preview dialog is owned by the parent form, and the printing system is disposed once
        /// the dialog closes.
        /// </summary>
        public void PreviewTemplateData(bool inGridFormat)
        {
            if (CurrentTemplate.DataFieldManager.Count == 0)
            {
                XtraMessageBox.Show(Resources.strNoDataFieldsToPreviewOnTemplate, Resources.strError);
                return;
            }
            if (!gridControl1.IsPrintingAvailable)
            {
                MessageBox.Show(Resources.strDevExpressMissing, Resources.strError);
                return;
            }
            DevExpress.XtraGrid.Views.Base.BaseView currentView = gridControl1.MainView;

            if (inGridFormat)
            {
                gridControl1.MainView = gridView1;
            }
            else
            {
                gridControl1.MainView = layoutView1;
            }

            lock (m_cardDatabaseLock)
            {
                CurrentDatabase.VirtualRecordList.IncludeImages = true;
            }
            
            using (PrintingSystem ps = new PrintingSystem())
            {
                PrintableComponentLink link = new PrintableComponentLink(ps);
                link.Component = gridControl1;
                link.ShowPreviewDialog(this.ParentForm);
            }

            gridControl1.MainView = currentView;

            lock (m_cardDatabaseLock)
            {
                CurrentDatabase.VirtualRecordList.IncludeImages = false;
            }
        }

        /// <summary>
        /// A data-view template names another template in its "Template Name" field. That template
        /// is opened and wrapped in a CardDatabase linked to CurrentDatabase, and its template is
        /// returned. An error message is shown but does not stop the return. An empty name returns
        /// null, and every other case returns CurrentTemplate.
        /// </summary>
        public CardTemplate GetCurrentTemplate()
        {
            CardTemplate template = null;
            if (CurrentTemplate.IsDataViewTemplate)
            {
                string templateName = CurrentTemplate.DataFieldManager["Template Name"].GetFormattedDisplayValue(CurrentTemplate.DataFieldManager);
                if (templateName != string.Empty)
                {
                    string message;
                    Cursor.Current = Cursors.WaitCursor;
                    CardDatabase dataViewDatabase = new CardDatabase(CardTemplate.Open(templateName, false, out message), CurrentDatabase);
                    if (message.Length > 0)
                    {
                        XtraMessageBox.Show(message, Resources.strError);
                    }
                    template = dataViewDatabase.CardTemplate;
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                template = CurrentTemplate;
            }

            return template;
        }

        /// <summary>
        /// A size of 0 keeps the current row font size, and an empty font name keeps the current
        /// family. The new font goes only to the active main view, so the other view keeps its
        /// font. Example: size 0 with "Arial" gives Arial at the current size.
        /// </summary>
        public void SetFontSizeAndFamily(float size, string fontType)
        {
            FontFamily fontFam = gridView1.Appearance.Row.Font.FontFamily;

            if (!string.IsNullOrEmpty(fontType)) fontFam = GetFontFamily(fontType);

            if(size == 0)size = gridView1.Appearance.Row.Font.Size;
            Font newFont = new Font(fontFam, size);

            if (gridControl1.MainView == gridView1)
            {
                gridView1.Appearance.Row.Font = newFont;
                gridView1.Appearance.HeaderPanel.Font = newFont;
                gridView1.Appearance.FooterPanel.Font = newFont;
            }
            else
            {
                layoutView1.Appearance.CardCaption.Font = newFont;
                layoutView1.Appearance.FieldCaption.Font = newFont;
                layoutView1.Appearance.FieldEditingValue.Font = newFont;
                layoutView1.Appearance.FieldValue.Font = newFont;
            }
        }

        /// <summary>
        /// Matches the name against installed font families, ignoring case. With no match, or with
        /// an empty name, the grid row font's family is returned.
        /// </summary>
        public FontFamily GetFontFamily(string fFamily)
        {
            System.Drawing.Text.InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();
            FontFamily newFontFamily = gridView1.Appearance.Row.Font.FontFamily;
            if (!string.IsNullOrWhiteSpace(fFamily) || !string.IsNullOrEmpty(fFamily))
            {
                foreach (FontFamily fontFam in ifc.Families)
                {
                    if (string.Equals(fontFam.Name, fFamily, StringComparison.InvariantCultureIgnoreCase))
                    {
                        newFontFamily = fontFam;
                        break;
                    }
                }
            }
            else newFontFamily = gridView1.Appearance.Row.Font.FontFamily;


            return newFontFamily;
        }
    }
}
