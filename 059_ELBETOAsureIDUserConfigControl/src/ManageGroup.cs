/*
 * Edits user groups through a list of group names beside a card grid, and stores changes through
 * the AppData.DA Group and User classes. The list and the grid are both filled from
 * Group.GetDataTable, so a list index is used directly as a grid row handle. A new group goes
 * through Add, an edit to its card, then Save (button or RowUpdated), which checks the name,
 * derives an id, writes the table and reloads both controls. The flags IsNewGroup and
 * IsGroupNameValid carry state between handlers and block selecting, adding or leaving a row until
 * a pending or invalid group is saved or deleted.
 */
using System.Data;
using System.Linq;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ELBETO;
using static ELBETO.AsureID.AppData.DA;
using Group = ELBETO.AsureID.AppData.DA.Group;
using System.Text;

namespace ELBETO.AsureID.UserConfig.Control
{
    public partial class ManageGroup : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// True while a row added by Add Group is unsaved, so a second click does not add another
        /// row and list clicks are refused.
        /// </summary>
        private bool IsNewGroup = false;
        /// <summary>
        /// Set false when Save rejects a name as empty or taken; while false, adding a group or
        /// picking another list entry only shows a warning.
        /// </summary>
        private bool IsGroupNameValid = true;
        /// <summary>
        /// Set by ValidateRow when the validated row is not yet attached to its table, so
        /// RowUpdated does not call Save for it.
        /// </summary>
        private bool IsDetachedGroup = false;
        /// <summary>
        /// Raised around code that changes the list's data source or selection, so
        /// lstGroup_SelectedIndexChanged returns at once instead of moving grid focus or warning.
        /// </summary>
        private bool IgnoreListIndexChangedFlag = false;
        /// <summary>
        /// Last list index the user picked, reused as the grid row handle; -1 marks that the new,
        /// unsaved row is being edited.
        /// </summary>
        private int LastGroupListIndex = 0;
        private List<string> columnsToHide = new List<string>();
        private List<string> mandatoryColumns = new List<string>();
        private List<string> ColumnsToIgnore = new List<string>();
        private System.Data.DataTable m_dataTable;
        /// <summary>
        /// Table bound to the grid; PopulateItem replaces it with a fresh copy after each new group
        /// is saved.
        /// </summary>
        private System.Data.DataTable CurrentDataTable
        {
            get
            {
                return m_dataTable;
            }
            set
            {
                m_dataTable = value;
            }
        }
        /// <summary>
        /// Column names of the group table; USERID holds the group's id and UserName its display
        /// name.
        /// </summary>
        private const string DATA_ENTRY_COLUMN_NAME = "Data Entry";
        private const string ICLASS_SE_COLUMN_NAME = "iCLASS SE";
        private const string USERID = "User ID";
        private const string UserName = "Name";
        /// <summary>
        /// Error texts compared in layoutView1_InvalidRowException to choose how the grid reacts.
        /// </summary>
        private const string MissingGroupNameError = "MissingGroupNameError";
        private const string IgnoreChanges = "IgnoreChanges";

        /// <summary>
        /// Initializes a new instance of the <see cref="ELBETO.AsureID.UserConfig.Control.ManageGroup"/>
        /// class.
        /// </summary>
        public ManageGroup()
        {
            InitializeComponent();
            // The database is opened before LoadGroupsToListBox, which reads the group table.
            AppData.DA.Database.Open();
            LoadGroupsToListBox();

            // The ignore list must be complete before PopulateItem, which removes these columns
            // from the grid and skips them when setting captions and editors.
            ColumnsToIgnore.Add(USERID);
            ColumnsToIgnore.Add("Template Group");
            ColumnsToIgnore.Add("Password");
            ColumnsToIgnore.Add("Create By");
            ColumnsToIgnore.Add("Create Date Time");
            ColumnsToIgnore.Add("Modify By");
            ColumnsToIgnore.Add("Modify Date Time");
            ColumnsToIgnore.Add("TemplateID");
            ColumnsToIgnore.Add("WorkOrderID");
            ColumnsToIgnore.Add("IsGroup");
            ColumnsToIgnore.Add("TemplateID");
            ColumnsToIgnore.Add("WorkOrderID");
            ColumnsToIgnore.Add("GroupID");
            ColumnsToIgnore.Add("Use Windows Authentication");
            // Fills columnsToHide for the current license level before the grid is built.
            HideUserOptionsBasedOnLicense();
            PopulateItem();
        }

        /// <summary>
        /// Rebinds the grid to a new group table and rebuilds its columns, so it can run again
        /// after a save without keeping old columns.
        /// </summary>
        private void PopulateItem()
        {

            // A new table is read from the database each call, so rows written by
            // Group.UpdateRecords come back with their stored state.
            CurrentDataTable = Group.GetDataTable();
            gridControl1.DataSource = CurrentDataTable;
            // Builds one grid column per table column, then drops every column named in
            // ColumnsToIgnore.
            layoutView1.PopulateColumns(CurrentDataTable);
            foreach (string columnName in ColumnsToIgnore)
                layoutView1.Columns.Remove(layoutView1.Columns.ColumnByFieldName(columnName));

            // Captions are looked up by name in the project's resource set for the current UI
            // culture.
            System.Resources.ResourceManager res = new System.Resources.ResourceManager("ELBETO.AsureID.UserConfig.Control.Properties.Resources",
                typeof(ELBETO.AsureID.UserConfig.Control.Properties.Resources).Assembly);
            foreach (System.Data.DataColumn column in CurrentDataTable.Columns)
            {
                if (!ColumnsToIgnore.Contains(column.ColumnName))
                {
                    try
                    {
                        // The key is "col" plus the column name without spaces, for example "Data
                        // Entry" gives "colDataEntry".
                        string key = "col" + column.ColumnName.Replace(" ", "");
                        var caption = res.GetString(key, System.Windows.Forms.Application.CurrentCulture);
                        layoutView1.Columns[column.ColumnName].Caption = caption;
                    }
                    catch (System.Exception ex)
                    {
                        // A failed lookup is only written to the console, and the loop goes on
                        // with the next column.
                        Console.WriteLine(ex.Message);
                    }

                    // Capping Name at 50 characters makes an overlong name fail with the MaxLength
                    // message that layoutView1_InvalidRowException rewrites.
                    if (column.ColumnName == UserName)
                    {
                        column.Caption = "Group Name";
                        column.MaxLength = 50;
                    }
                    else if (column.ColumnName == DATA_ENTRY_COLUMN_NAME)
                    {
                        // The Data Entry cell stores an Int64 code from 0 to 4; this read-only
                        // combo lists the five access texts in code order.
                        RepositoryItemComboBox permissionEditor = new RepositoryItemComboBox();
                        permissionEditor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        permissionEditor.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        permissionEditor.Items.Add(Properties.Resources.AccessNone);
                        permissionEditor.Items.Add(Properties.Resources.AccessReadWrite);
                        permissionEditor.Items.Add(Properties.Resources.AccessReadWriteNoPacs);
                        permissionEditor.Items.Add(Properties.Resources.AccessReadOnly);
                        permissionEditor.Items.Add(Properties.Resources.AccessReadOnlyNoPacs);

                        // CustomDisplayText turns the stored code into text, and EditValueChanged
                        // turns the picked text back into a code.
                        permissionEditor.CustomDisplayText += new CustomDisplayTextEventHandler(permissionEditor_CustomDisplayText);
                        permissionEditor.EditValueChanged += new EventHandler(permissionEditor_EditValueChanged);
                        layoutView1.Columns[column.ColumnName].ColumnEdit = permissionEditor;
                    }
                    else if (column.ColumnName == ICLASS_SE_COLUMN_NAME)
                    {
                        RepositoryItemComboBox iclassSePermission = new RepositoryItemComboBox();
                        iclassSePermission.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        iclassSePermission.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        iclassSePermission.Items.Add(Properties.Resources.AccessNone);
                        iclassSePermission.Items.Add(Properties.Resources.strAdministratorAccess);
                        iclassSePermission.Items.Add(Properties.Resources.strOperatorAccess);

                        iclassSePermission.CustomDisplayText += new CustomDisplayTextEventHandler(iclassSePermission_CustomDisplayText);
                        iclassSePermission.EditValueChanged += new EventHandler(iclassSePermission_EditValueChanged);
                        layoutView1.Columns[column.ColumnName].Caption = Properties.Resources.coliClassSE;
                        layoutView1.Columns[column.ColumnName].ColumnEdit = iclassSePermission;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the picked iCLASS SE text back as a code: AccessNone gives 0, administrator gives
        /// 1, and any other item gives 2.
        /// </summary>
        void iclassSePermission_EditValueChanged(object sender, EventArgs e)
        {
            // The combo's value is text, so it is compared with the resource strings before the
            // Int64 code is put in the focused row, which is then marked modified.
            var value = (sender as ComboBoxEdit).EditValue;
            (gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(ICLASS_SE_COLUMN_NAME,
                    (value as string == Properties.Resources.AccessNone ? 0L
                    : (value as string == Properties.Resources.strAdministratorAccess ? 1L : 2L)));
            (gridControl1.FocusedView as ColumnView).SetFocusedRowModified();
        }

        /// <summary>
        /// Shows the text for a stored iCLASS SE code 0, 1 or 2.
        /// </summary>
        void iclassSePermission_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Other Int64 values leave the display text unchanged.
            if (e.Value != null && e.Value is Int64)
            {
                switch ((Int64)e.Value)
                {
                    case 0:
                        e.DisplayText = Properties.Resources.AccessNone;
                        break;
                    case 1:
                        e.DisplayText = Properties.Resources.strAdministratorAccess;
                        break;
                    case 2:
                        e.DisplayText = Properties.Resources.strOperatorAccess;
                        break;
                }
                return;
            }
            // A null, DBNull or non-Int64 value is shown as AccessNone.
            e.DisplayText = Properties.Resources.AccessNone;
        }

        /// <summary>
        /// Maps the picked access text to its Data Entry code in the combo's order, for example
        /// AccessReadOnly gives 3; any text matching none of the first four gives 4.
        /// </summary>
        void permissionEditor_EditValueChanged(object sender, EventArgs e)
        {
            var value = (sender as ComboBoxEdit).EditValue;
            (gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(DATA_ENTRY_COLUMN_NAME,
                    (value as string == Properties.Resources.AccessNone ? 0L
                    : (value as string == Properties.Resources.AccessReadWrite ? 1L
                    : (value as string == Properties.Resources.AccessReadWriteNoPacs ? 2L
                    : (value as string == Properties.Resources.AccessReadOnly ? 3L : 4L)))));
            (gridControl1.FocusedView as ColumnView).SetFocusedRowModified();
        }

        /// <summary>
        /// Inverse of permissionEditor_EditValueChanged: codes 0 to 4 become access texts, and a
        /// missing or non-Int64 value shows AccessNone.
        /// </summary>
        void permissionEditor_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && e.Value is Int64)
            {
                switch ((Int64)e.Value)
                {
                    case 0:
                        e.DisplayText = Properties.Resources.AccessNone;
                        break;
                    case 1:
                        e.DisplayText = Properties.Resources.AccessReadWrite;
                        break;
                    case 2:
                        e.DisplayText = Properties.Resources.AccessReadWriteNoPacs;
                        break;
                    case 3:
                        e.DisplayText = Properties.Resources.AccessReadOnly;
                        break;
                    case 4:
                        e.DisplayText = Properties.Resources.AccessReadOnlyNoPacs;
                        break;
                }
                return;
            }
            e.DisplayText = Properties.Resources.AccessNone;
        }

        /// <summary>
        /// Binds the list to a fresh group table and uses the Name column both as the shown text
        /// and as the selected value.
        /// </summary>
        private void LoadGroupsToListBox()
        {
            // Rebinding moves the selection, so the flag stops the change handler from acting on
            // it.
            IgnoreListIndexChangedFlag = true;
            lstGroup.DataSource = AppData.DA.Group.GetDataTable();
            lstGroup.DisplayMember = UserName;
            lstGroup.ValueMember = UserName;
            IgnoreListIndexChangedFlag = false;
        }

        /// <summary>
        /// Collects the localized names of columns to hide for the license level; levels not listed
        /// add nothing.
        /// </summary>
        private void HideUserOptionsBasedOnLicense()
        {
            switch (AsureID.Common.LicenseTracker.Instance.LicenseLevel)
            {
                case AsureID.Common.AsureIDLicenseLevel.VMEnroll:
                    columnsToHide.Add(Properties.Resources.colCardDesign);
                    columnsToHide.Add(Properties.Resources.colReports);
                    break;
                case AsureID.Common.AsureIDLicenseLevel.Explorer:
                    columnsToHide.Add(Properties.Resources.colUserConfig);
                    columnsToHide.Add(Properties.Resources.colReports);
                    columnsToHide.Add(Properties.Resources.colLaserEngraving);
                    columnsToHide.Add(Properties.Resources.coliClassSE);
                    break;
                case AsureID.Common.AsureIDLicenseLevel.Reports:
                case AsureID.Common.AsureIDLicenseLevel.EditorReports:
                    columnsToHide.Add(Properties.Resources.colLaserEngraving);
                    columnsToHide.Add(Properties.Resources.coliClassSE);
                    break;
                case AsureID.Common.AsureIDLicenseLevel.TotalEnroll:
                    columnsToHide.Add(Properties.Resources.colReports);
                    columnsToHide.Add(Properties.Resources.colLaserEngraving);
                    columnsToHide.Add(Properties.Resources.colDataEntry);
                    columnsToHide.Add(Properties.Resources.coliClassSE);
                    break;
                case AsureID.Common.AsureIDLicenseLevel.BulkBadge:
                    columnsToHide.Add(Properties.Resources.colReports);
                    columnsToHide.Add(Properties.Resources.colDataEntry);
                    break;
            }
        }

        /// <summary>
        /// With a saved group selected, asks for confirmation and deletes it from the database only
        /// if no user belongs to it; with no list selection, discards the unsaved new row in the
        /// grid.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 while a new group is being edited, as set by btnAddGroup_Click.
            if (lstGroup.SelectedIndex > -1)
            {
                if (DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strDeleteGroup
                        , Properties.Resources.strWarning, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Users are looked up by the focused row's User ID, so grid focus must match
                    // the list selection.
                    var groupUsers = Group.GetUserFromByGroup(layoutView1.GetDataRow(layoutView1.FocusedRowHandle)[USERID] as string);
                    if (groupUsers.Rows.Count == 0)
                    {
                        DeleteRow();

                        // After deletion the selection moves up one entry, for example from index
                        // 3 to 2; at index 0 it is not changed.
                        if (LastGroupListIndex > 0)
                        {
                            lstGroup.SelectedIndex = --LastGroupListIndex;
                            layoutView1.FocusedRowHandle = LastGroupListIndex;
                        }
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strGroupDeleteError
                            , Properties.Resources.strError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else if(layoutView1.RowCount > 0)
            {
                // The new row was never written, so it is removed from the grid only and the flags
                // are reset so adding and selecting work again.
                ColumnView w = gridControl1.FocusedView as ColumnView;
                w.DeleteSelectedRows();
                IsNewGroup = false;
                IsGroupNameValid = true;
                LoadGroupsToListBox();
                LastGroupListIndex = 0;
                layoutView1.FocusedRowHandle = LastGroupListIndex;
            }

        }

        /// <summary>
        /// Adds one blank row for a new group and focuses it, clearing the list selection so the
        /// list shows no saved group as active.
        /// </summary>
        private void btnAddGroup_Click(object sender, System.EventArgs e)
        {
            // An invalid name must be fixed or its row deleted before another group can be added.
            if (!IsGroupNameValid)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strSaveOrDeleteRow
                        , Properties.Resources.strWarning, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            ColumnView w = gridControl1.FocusedView as ColumnView;

            // Only one unsaved row is allowed; a second click just refocuses it.
            if (!IsNewGroup)
            {
                w.AddNewRow();
                IsNewGroup = true;
            }

            // The new row is focused by moving to the last visible row.
            w.MoveLastVisible();
            lstGroup.SelectedIndex = LastGroupListIndex = -1;
        }

        /// <summary>
        /// Deletes the focused row, writes the table so the deletion is stored, then reloads the
        /// list and clears the new and invalid flags.
        /// </summary>
        private void DeleteRow()
        {
            (gridControl1.FocusedView as ColumnView).DeleteRow((gridControl1.FocusedView as ColumnView).FocusedRowHandle);
            // UpdateRecords receives the whole bound table and stores its pending changes,
            // including the deleted row.
            Group.UpdateRecords(gridControl1.DataSource as System.Data.DataTable);
            IsNewGroup = false;
            LoadGroupsToListBox();
            IsGroupNameValid = true;
        }

        /// <summary>
        /// Checks the focused group's name, gives a new group a unique id, and stores the table; on
        /// any failed check it shows a message and returns without writing.
        /// </summary>
        private void Save()
        {
            // Nothing to save in an empty grid.
            if (layoutView1.RowCount == 0)
            {
                return;
            }

            // A negative handle means no data row is focused, for example the grid's new-item row.
            if (layoutView1.FocusedRowHandle < 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strNullErrorForGroup
                        , Properties.Resources.strError, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            System.Data.DataRow focusedDataRow = layoutView1.GetDataRow(layoutView1.FocusedRowHandle);
            string name = focusedDataRow[UserName].ToString();
            string id = focusedDataRow[USERID].ToString();

            if (layoutView1.RowCount > 0)
            {
                if (string.IsNullOrEmpty(name))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strNameIsRequired
                        , Properties.Resources.strError, System.Windows.Forms.MessageBoxButtons.OK);
                    IsGroupNameValid = false;
                    return;
                }

                // Rows in Added state are new groups: the name must not match any group or user,
                // and an id is derived from it.
                if (focusedDataRow.RowState == System.Data.DataRowState.Added)
                {
                    if (!this.IsGroupOrUserName(name))
                    {
                        IsGroupNameValid = true;
                        // The id starts as the name, for example "Sales" or "Sales_1" if "Sales"
                        // is already a group id.
                        focusedDataRow[USERID] = this.GetId(name);
                        layoutView1.UpdateCurrentRow();
                        if (!layoutView1.HasColumnErrors)
                        {
                            Group.UpdateRecords(gridControl1.DataSource as System.Data.DataTable);
                            IsNewGroup = false;
                            // The row's index is read before PopulateItem replaces the table, so
                            // the same position can be selected in the reloaded list.
                            var index = (gridControl1.FocusedView as ColumnView).GetFocusedDataSourceRowIndex();
                            PopulateItem();
                            LoadGroupsToListBox();
                            // Setting the list index runs the change handler, which moves grid
                            // focus to the same position.
                            lstGroup.SelectedIndex = LastGroupListIndex = index;
                        }
                    }
                    else // Duplicate name check 
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.GroupNameExists
                            , Properties.Resources.strError, System.Windows.Forms.MessageBoxButtons.OK);
                        IsGroupNameValid = false;
                    }
                }
                else // Updating existing record
                {
                    // For an existing group, the name may match its own record but not any other
                    // group or user.
                    if (!this.IsOtherGroupOrUserWithTheSameName(id, name))
                    {
                        layoutView1.UpdateCurrentRow();

                        if (!layoutView1.HasColumnErrors)
                        {
                            Group.UpdateRecords(gridControl1.DataSource as System.Data.DataTable);
                            IsGroupNameValid = true;
                            LoadGroupsToListBox();
                            // Reselecting the previous index keeps list and grid on the edited
                            // group after the reload.
                            lstGroup.SelectedIndex = LastGroupListIndex;
                        }
                    }
                    else // Duplicate name check 
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.GroupNameExists
                            , Properties.Resources.strError, System.Windows.Forms.MessageBoxButtons.OK);
                        IsGroupNameValid = false;
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the name and bumps a numeric suffix until the id is not in the group table,
        /// for example "Admins" to "Admins_1" to "Admins_2".
        /// </summary>
        private string GetId(string name)
        {
            string id = string.Copy(name);
            // Ends once IncreaseIdNumber yields an id that IsGroupOrUserId reports as free.
            while (IsGroupOrUserId(id))
            {
                id = IncreaseIdNumber(id);
            }

            return id;
        }

        /// <summary>
        /// Adds "_1" to an id without a numeric suffix, or increments the number after the last
        /// underscore.
        /// </summary>
        private string IncreaseIdNumber(string id)
        {
            char separator = '_';

            // Matches an underscore and digits at the very end, so "A_12" matches but "A_12b" and
            // "A12" do not.
            Regex regex = new Regex(separator.ToString() + @"\d+\z");
            if (regex.IsMatch(id))
            {
                // Splitting on every underscore keeps earlier parts intact: "Team_A_9" becomes
                // "Team_A_10" when rejoined.
                string[] id_arr = id.Split(separator);
                Int64 val;
                // A suffix too large for Int64, such as twenty nines, fails to parse and is
                // replaced by 1.
                if (Int64.TryParse(id_arr[id_arr.Length - 1], out val))
                {
                    val++;
                }
                else
                {
                    val = 1;
                }

                id_arr[id_arr.Length - 1] = Convert.ToString(val);
                return string.Join(separator.ToString(), id_arr);
            }

            // No suffix yet, so "Admins" becomes "Admins_1".
            return id + separator.ToString() + "1";
        }

        /// <summary>
        /// Determines whether the specified name is group or user name.
        /// </summary>
        /// <returns><c>true</c> if is group or user name the specified name; otherwise, <c>false</c>.</returns>
        /// <param name="name">Name.</param>
        private bool IsGroupOrUserName(string name)
        {
            if (!AppData.DA.Database.IsOpen)
            {
                AppData.DA.Database.Open();
            }

            // A group name is rejected if any group or any user already has it.
            return AppData.DA.Group.IsName(name) || AppData.DA.User.IsName(name);
        }

        /// <summary>
        /// Determines whether the specified id is a group id.
        /// </summary>
        /// <returns><c>true</c> if the specified id is a group id; otherwise, <c>false</c>.</returns>
        /// <param name="name">Identifier.</param>
        private bool IsGroupOrUserId(string name)
        {
            if (!AppData.DA.Database.IsOpen)
            {
                AppData.DA.Database.Open();
            }

            // Checks the id against the group table only.
            return AppData.DA.Group.IsId(name);
        }

        private bool IsOtherGroupOrUserWithTheSameName(string id, string name)
        {
            if (!AppData.DA.Database.IsOpen)
            {
                AppData.DA.Database.Open();
            }

            // The id excludes the record being edited, so keeping its own name is allowed.
            return AppData.DA.Group.IsOtherGroupWithTheSameName(id, name) || AppData.DA.User.IsOtherUserWithTheSameName(id, name);
        }

        private void smpBtnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Replaces some data-layer messages with texts for groups and chooses how the grid reacts
        /// to sentinel error texts.
        /// </summary>
        private void layoutView1_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
        {
            // A null User ID is reported with the group null-value text.
            if(e.ErrorText == "Column 'User ID' does not allow nulls.")
            {
                e.ErrorText = Properties.Resources.strNullErrorForGroup;
            }

            if(e.ErrorText == "Cannot set column 'Name'. The value violates the MaxLength limit of this column.")
            {
                e.ErrorText = "Group name lenght cannot be more then 50 characters.";
            }

            // NoAction keeps the grid from showing its own error handling, so only the
            // name-required box appears.
            if (e.ErrorText == MissingGroupNameError)
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strNameIsRequired
                        , Properties.Resources.strError, System.Windows.Forms.MessageBoxButtons.OK);
            }

            // Ignore has the grid drop the error for this row.
            if (e.ErrorText == IgnoreChanges)
            {
                e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
            }
        }

        private void ManageGroup_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        private void layoutView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {

        }

        /// <summary>
        /// Moves grid focus to the picked group, unless the change came from code or a pending row
        /// must be saved or deleted first.
        /// </summary>
        private void lstGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set while code rebinds or resets the list, so those changes do not move focus or
            // warn.
            if (IgnoreListIndexChangedFlag)
                return;

            // Restores the previous selection under the flag, so the reset does not run this
            // handler again.
            if (!IsGroupNameValid)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strSaveOrDeleteRow
                        , Properties.Resources.strWarning, System.Windows.Forms.MessageBoxButtons.OK);
                IgnoreListIndexChangedFlag = true;
                lstGroup.SelectedIndex = LastGroupListIndex;
                IgnoreListIndexChangedFlag = false;
                return;
            }

            // The selected value is the group's Name; an empty name leaves focus where it is.
            if (lstGroup.SelectedValue != null)
            {
                string id = lstGroup.SelectedValue.ToString();
                LastGroupListIndex = lstGroup.SelectedIndex;
                if (!string.IsNullOrEmpty(id))
                {
                    // A pending new group blocks the switch: the selection is cleared and the user
                    // is warned.
                    if (IsNewGroup)
                    {
                        lstGroup.SelectedIndex = LastGroupListIndex = -1;
                        DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.strSaveOrDeleteRow
                                , Properties.Resources.strWarning, System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }
                    // The list index is used as the grid row handle, since both come from the same
                    // group table.
                    layoutView1.FocusedRowHandle = LastGroupListIndex;
                }
            }
        }

        /// <summary>
        /// Each committed row edit is saved at once, except when ValidateRow found the row detached
        /// from its table.
        /// </summary>
        private void layoutView1_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            if (!IsDetachedGroup)
            {
                Save();
            }
        }

        private void layoutView1_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
        }

        /// <summary>
        /// Records whether the row is still detached, meaning not yet added to its table, for
        /// layoutView1_RowUpdated.
        /// </summary>
        private void layoutView1_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            if ((e.Row as System.Data.DataRowView).Row.RowState == DataRowState.Detached)
                IsDetachedGroup = true;
            else
                IsDetachedGroup = false;
        }
    }
}
