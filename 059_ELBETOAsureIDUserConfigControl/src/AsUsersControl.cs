/*
 * Shows the user table in one grid control, either as layout cards or as a flat grid; both views
 * share the same data source and the same event handlers. PopulateControl loads the users, copies
 * each grouped user's permissions from its group, builds the columns and their editors, restores
 * saved layouts, and hides the columns chosen in the constructor from the license level. Edits
 * flow through editor handlers that post the value at once and set DataModified. RowUpdated saves
 * the whole table back, and rows that belong to a group may change only a few identity fields. A
 * password change re-keys related credentials on a worker thread while a modal progress dialog
 * waits, and the clipboard and keyboard methods let a host drive the control.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;
using ELBETO.AsureID.Common;
using static ELBETO.AsureID.AppData.DA;
using DevExpress.Utils;
using System.Resources;
using ELBETO.AsureID.AppData;
using ELBETO.UniversalProgrammer.Base;
using System.Threading;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template.Objects;
using System.Text;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ELBETO.UniversalProgrammer.Core;

#endregion Using Directives

namespace ELBETO.AsureID.UserConfig.Control
{
    using System.Data;
    using Properties;

    public partial class AsUsersControl : UserControl
    {

        #region Fields

		#region Constants

        /// <summary>
        /// Permission column names. They index DataRow cells and view columns directly, so each
        /// must match a column name in the user table exactly.
        /// </summary>
        private const string CARDDESIGN = "Card Design";
        private const string REPORTS = "Reports";

        private const string USERCONFIG = "User Config";

        private const string CARDPRINTING = "Card Printing";

        private const string LASERENGRAVING = "Laser Engraving";

        private const string PROGRAMOPTIONS = "Program Options";

        private const string ICLASSSE = "iCLASS SE";

        private const string DATAENTRY = "Data Entry";

		#endregion Constants

		/// <summary>
		/// Counter appended to the default name given to pasted rows. It is only ever incremented,
		/// so names keep rising across pastes for the life of the control.
		/// </summary>
		private int m_NewUserCount = 0;

		/// <summary>
		/// The table bound as the grid's data source; PopulateControl replaces it each time it
		/// runs.
		/// </summary>
		private System.Data.DataTable m_dataTable = null;

        private bool m_dataModified = false;
        /// <summary>
        /// Column names in the user table. User_ID and User_Name also serve as the id and name
        /// columns of the group table read in PopulateControl.
        /// </summary>
        private const string DATA_ENTRY_COLUMN_NAME = "Data Entry";
        private const string ICLASS_SE_COLUMN_NAME = "iCLASS SE";
        private const string GROUPID = "GroupID";
		private const string GroupName = "Group Name";
		private const string User_ID = "User ID";
		private const string User_Name = "Name";
		private const string User_Windows_Authentication = "Use Windows Authentication";
		private const string Password = "Password";

        /// <summary>
        /// Shared drop-down editor for the group column, rebuilt on every PopulateControl call. Its
        /// items are GroupInfo objects, and item 0 is a "none" entry that carries only a name.
        /// </summary>
        DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbGroup;

        /// <summary>
        /// Shared between ChangeUserPassword and the worker thread: the worker closes it through
        /// Invoke, which ends the modal ShowDialog on the UI thread.
        /// </summary>
        private ProgressBarForm _progressDlg;

        /// <summary>
        /// Raised with the dataModified category when the dirty flag changes, and with
        /// DisableChangePassword carrying the focused row's Windows-authentication result.
        /// </summary>
        public event EventHandler<UserControlEventArgs> userControlEvents;

        /// <summary>
        /// Columns that may not be empty. PopulateControl makes them non-nullable in the table, and
        /// both ValidatingEditor and ValidateRow check them.
        /// </summary>
        List<string> mandatoryColumns = new List<string>();

        List<string> uniqueColumns = new List<string>();

        /// <summary>
        /// Columns removed from both views entirely. They stay in the table and are saved with it,
        /// but they get no caption or editor.
        /// </summary>
        List<string> ColumnsToIgnore = new List<string>();

        /// <summary>
        /// A list of column names hidden in the views by the PopulateControl()
        /// method.
        /// </summary>
        List<string> columnsToHide = new List<string>();

		#endregion Fields

        #region Constructor

        public AsUsersControl()
        {
            InitializeComponent();

            // Starts in card mode. SetMainLayoutView reads the focused handle of the current view
            // before it switches, even though no data is bound yet.
            this.SetMainLayoutView();

            // No event fires here, because the setter raises userControlEvents only when the value
            // actually changes and the field already holds false.
            DataModified = false;
            mandatoryColumns.Add(User_ID);
            // These names are applied only in PopulateControl and OnCustomCardLayout, so the list
            // must be complete before PopulateControl first runs. A name added twice is harmless,
            // because it only sets Visible to false again.
            columnsToHide.Add(Password);
            ColumnsToIgnore.Add("Create By");
            ColumnsToIgnore.Add("Create Date Time");
            ColumnsToIgnore.Add("Modify By");
            ColumnsToIgnore.Add("Modify Date Time");
            ColumnsToIgnore.Add(GROUPID);
            columnsToHide.Add("TemplateID");
            columnsToHide.Add("WorkOrderID");
            columnsToHide.Add("IsGroup");
            columnsToHide.Add("Template Group");
            HideUserOptionsBasedOnLicense();
            if (Global.LASER_FUNCTIONALITY_DISABLED)
            {
                columnsToHide.Add(LASERENGRAVING);
            }
        }

        /// <summary>
        /// Each license level hides a fixed set of permission columns, and a level not listed hides
        /// nothing more. For example, LaserOnly hides REPORTS, LASERENGRAVING,
        /// DATA_ENTRY_COLUMN_NAME and ICLASS_SE_COLUMN_NAME.
        /// </summary>
        private void HideUserOptionsBasedOnLicense()
        {
            switch (LicenseTracker.Instance.LicenseLevel)
            {
                case AsureIDLicenseLevel.Evaluation:
                    this.columnsToHide.Add(CARDDESIGN);
                    this.columnsToHide.Add(REPORTS);
                    break;
                case AsureIDLicenseLevel.AsureIDFull:
                    this.columnsToHide.Add(USERCONFIG);
                    this.columnsToHide.Add(REPORTS);
                    this.columnsToHide.Add(LASERENGRAVING);
                    this.columnsToHide.Add(ICLASS_SE_COLUMN_NAME);
                    break;
                case AsureIDLicenseLevel.Printing:
                case AsureIDLicenseLevel.PrintingwithEncoding:
                    this.columnsToHide.Add(LASERENGRAVING);
                    this.columnsToHide.Add(ICLASS_SE_COLUMN_NAME);
                    break;
                case AsureIDLicenseLevel.LaserOnly:
                    this.columnsToHide.Add(REPORTS);
                    this.columnsToHide.Add(LASERENGRAVING);
                    this.columnsToHide.Add(DATA_ENTRY_COLUMN_NAME);
                    this.columnsToHide.Add(ICLASS_SE_COLUMN_NAME);
                    break;
                case AsureIDLicenseLevel.AsureIDCardDesignOnly:
                    this.columnsToHide.Add(REPORTS);
                    this.columnsToHide.Add(DATA_ENTRY_COLUMN_NAME);
                    break;

            }
        }

        private void OnLoadGridControl(object sender, EventArgs e)
        {
            // Set when the grid control loads, so every card caption uses the shared format
            // string.
            layoutView1.CardCaptionFormat = TemplateResources.LayoutViewCaptionFormat;
        }

        #endregion Constructor

        #region Public Properties

		/// <summary>
		/// The signed-in user, if a host sets it. ChangeUserPassword updates its Password when the
		/// changed row has the same user ID.
		/// </summary>
		public ELBETO.AsureID.AppData.User CurrentUser { get; set; }

        /// <summary>
        /// Gets and sets the current user config module dirty flag
        /// </summary>
        public bool DataModified
        {
            get
            {
                return m_dataModified;
            }
            // The event is raised before the field is stored, so a handler that reads DataModified
            // during the event still sees the old value.
            set
            {
                if (m_dataModified != value)
                {
                    if (userControlEvents != null)
                    {
                        userControlEvents(this, new UserControlEventArgs(value, UserEventCategories.dataModified));
                    }
                }
                m_dataModified = value;
            }
        }

		/// <summary>
		/// Plain accessor over m_dataTable, used by all the column and paste logic.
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
		/// Defaults to SingleRecord, the same mode the designer gives the card view.
		/// </summary>
		DevExpress.XtraGrid.Views.Layout.LayoutViewMode m_layoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.SingleRecord;

		public DevExpress.XtraGrid.Views.Layout.LayoutViewMode LayoutView
		{
			get
			{
				return m_layoutView;
			}
			set
			{
				this.m_layoutView = value;
				// Applied to the card view at once, even when the grid view is the main view.
				this.layoutView1.OptionsView.ViewMode = m_layoutView;
			}
		}

        #endregion Public Properties


        #region Public Methods



		/// <summary>
		/// Rebuilds the whole control and can run again, as ManageGroup does. The order matters:
		/// load, key, copy group permissions, bind, make columns, drop ignored columns, set
		/// captions and editors, restore layouts, then hide columns, so that a restored layout
		/// cannot show a hidden column again.
		/// </summary>
		public void PopulateControl()
		{
            Database.Open();
            // get the Group Datatable
            CurrentDataTable = AppData.DA.User.GetDataTable();
			// Makes User ID the unique primary key, so the DataTable itself rejects two rows with
			// the same ID.
			CurrentDataTable.Constraints.Add("PK", CurrentDataTable.Columns[User_ID], true);
			// For grouped rows, the permission cells are overwritten with the group's values, so
			// the grid shows what the group grants. A row with a GroupID whose group record has
			// CardDesignAuth true shows Card Design as granted, whatever that row stored.
			foreach (DataRow row in CurrentDataTable.Rows)
			{
				if (!string.IsNullOrEmpty(row[GROUPID].ToString()))
				{
					ELBETO.AsureID.AppData.User user = Group.Get(row[GROUPID].ToString());
					row[GroupName] = user.Name;
					row[CARDDESIGN] = user.CardDesignAuth;
					row[CARDPRINTING] = user.CardPrintingAuth;
					row[USERCONFIG] = user.UserConfigAuth;
					row[REPORTS] = user.ReportsAuth;
					row[LASERENGRAVING] = user.LaserAuth;
					row[PROGRAMOPTIONS] = user.ProgramOptionsAuth;
					row[ICLASS_SE_COLUMN_NAME] = user.iClassSeAuthLevel;
                    row[DATA_ENTRY_COLUMN_NAME] = user.DataEntryAuthLevel;
				}
			}
			this.gridControl1.DataSource = CurrentDataTable;

			// Mandatory columns become non-nullable, so a row left without a User ID also fails in
			// the table, not only in the validation handlers.
			foreach (DataColumn column in CurrentDataTable.Columns)
			{
				if (mandatoryColumns.Contains(column.ColumnName))
				{
					column.AllowDBNull = false;
				}
			}
            // Each view gets one column per table column; the steps below remove, caption and
            // equip them.
            this.gridView1.PopulateColumns(CurrentDataTable);
            this.layoutView1.PopulateColumns(CurrentDataTable);

			// Ignored columns leave the views but keep their data in the table.
			foreach (string colName in this.ColumnsToIgnore)
			{
				this.gridView1.Columns.Remove(this.gridView1.Columns.ColumnByFieldName(colName));
				this.layoutView1.Columns.Remove(this.layoutView1.Columns.ColumnByFieldName(colName));
			}
			// Captions come from resource keys formed as "col" plus the column name without
			// spaces. For example, "User ID" looks up colUserID, and "Use Windows Authentication"
			// looks up colUseWindowsAuthentication, both in the application's current culture.
			System.Resources.ResourceManager rm = new ResourceManager("ELBETO.AsureID.UserConfig.Control.Properties.Resources", typeof(Properties.Resources).Assembly);
            foreach (DataColumn column in CurrentDataTable.Columns)
			{
				if (!this.ColumnsToIgnore.Contains(column.ColumnName))
				{
					// An exception while captioning is written to the console and does not stop
					// the editor setup below for the same column.
					try
					{
						string label = rm.GetString("col" + column.ColumnName.Replace(" ", ""), System.Windows.Forms.Application.CurrentCulture);
						this.gridView1.Columns[column.ColumnName].Caption = label;
						this.layoutView1.Columns[column.ColumnName].Caption = label;
					}
					catch (Exception e)
					{
						System.Console.WriteLine(e.Message);
					}
					// set the text alignment for string columns
					if (column.DataType.Equals(typeof(string)))
					{
						if (column.ColumnName == GroupName)
						{
							// A fresh combo is built on each call, so its list reflects the groups
							// as they are now.
							cmbGroup = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                            // Typing is disabled, so only the listed GroupInfo items can become
                            // the edit value.
                            cmbGroup.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
							cmbGroup.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                            DataTable dt = Group.GetDataTable();
                            // The "none" entry has only a name; cmbGroup_EditValueChanged compares
                            // against item 0 to detect that no group was chosen.
                            cmbGroup.Items.Add(new GroupInfo{Name = Resources.strNone });
                            foreach (DataRow row in dt.Rows)
                            {
                                // The group table is read through the same "Name" and "User ID"
                                // column names as the user table.
                                cmbGroup.Items.Add(new GroupInfo { Name = (string)row[User_Name], Id = (string)row[User_ID] });
                            }
                            cmbGroup.CustomDisplayText += cmbGroup_CustomDisplayText;
							cmbGroup.EditValueChanged += cmbGroup_EditValueChanged;
							this.gridView1.Columns[column.ColumnName].ColumnEdit = cmbGroup;
							this.layoutView1.Columns[column.ColumnName].ColumnEdit = cmbGroup;
						}
						else
						{
							// Each other string column gets its own text editor, whose changes
							// post at once and set the dirty flag.
							DevExpress.XtraEditors.Repository.RepositoryItemTextEdit text = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
							text.EditValueChanged += new EventHandler(repositoryItem_EditValueChanged);
							this.gridView1.Columns[column.ColumnName].ColumnEdit = text;
							this.layoutView1.Columns[column.ColumnName].ColumnEdit = text;
						}
					}
                    else if (column.ColumnName == DATA_ENTRY_COLUMN_NAME)
                    {
                        // Data Entry is stored as long codes 0 to 4, and the items are the display
                        // strings in the same order. permissionEditor_EditValueChanged and
                        // permissionEditor_CustomDisplayText convert between the two.
                        DevExpress.XtraEditors.Repository.RepositoryItemComboBox permissionEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                        permissionEditor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        permissionEditor.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                        permissionEditor.Items.Add(Resources.AccessNone);
                        permissionEditor.Items.Add(Resources.AccessReadWrite);
                        permissionEditor.Items.Add(Resources.AccessReadWriteNoPacs);
                        permissionEditor.Items.Add(Resources.AccessReadOnly);
                        permissionEditor.Items.Add(Resources.AccessReadOnlyNoPacs);
                        permissionEditor.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.permissionEditor_CustomDisplayText);
                        permissionEditor.EditValueChanged += new System.EventHandler(this.permissionEditor_EditValueChanged);
                        this.gridView1.Columns[column.ColumnName].ColumnEdit = permissionEditor;
                        this.layoutView1.Columns[column.ColumnName].ColumnEdit = permissionEditor;
                    }
                    else if (column.ColumnName == ICLASS_SE_COLUMN_NAME)
                    {
                        // Same scheme with codes 0 to 2. The caption from the generic lookup above
                        // is then replaced by the coliClassSE resource.
                        DevExpress.XtraEditors.Repository.RepositoryItemComboBox iclassSePermissionEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                        iclassSePermissionEditor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        iclassSePermissionEditor.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                        iclassSePermissionEditor.Items.Add(Resources.AccessNone);
                        iclassSePermissionEditor.Items.Add(Resources.strAdministratorAccess);
                        iclassSePermissionEditor.Items.Add(Resources.strOperatorAccess);
                        iclassSePermissionEditor.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(iclassSePermission_CustomDisplayText);
                        iclassSePermissionEditor.EditValueChanged += new System.EventHandler(this.iclassSePermission_EditValueChanged);
                        this.gridView1.Columns[column.ColumnName].Caption = Resources.coliClassSE;
                        this.layoutView1.Columns[column.ColumnName].Caption = Resources.coliClassSE;
                        this.gridView1.Columns[column.ColumnName].ColumnEdit = iclassSePermissionEditor;
                        this.layoutView1.Columns[column.ColumnName].ColumnEdit = iclassSePermissionEditor;
                    }
                    else if (column.DataType.Equals(typeof(short))
						|| column.DataType.Equals(typeof(int)) 
						|| column.DataType.Equals(typeof(long))
						)
					{
						// Integer columns are edited as text and left-aligned.
						DevExpress.XtraEditors.Repository.RepositoryItemTextEdit text = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
						text.EditValueChanged += new EventHandler(repositoryItem_EditValueChanged);
						// set the text alignment for numeric columns
						text.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
						this.gridView1.Columns[column.ColumnName].ColumnEdit = text;
						this.layoutView1.Columns[column.ColumnName].ColumnEdit = text;

					}
					else if (column.DataType.Equals(typeof(bool)))
					{
						// Boolean columns use check boxes, and a DBNull cell shows the "<NULL>"
						// text.
						DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit check = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
						check.EditValueChanged += new EventHandler(repositoryItem_EditValueChanged);
						check.NullText = "<NULL>";
						this.gridView1.Columns[column.ColumnName].ColumnEdit = check;
						this.layoutView1.Columns[column.ColumnName].ColumnEdit = check;
					}
				}
			}

            // Restores layouts saved by the Layout handlers from the user's app-data folder. A
            // missing or unreadable file leaves the default layout.
            try
            {
                this.gridView1.RestoreLayoutFromXml(AsureID.Common.Global.AppDataUserPath + "UserGridLayout.XML");
                layoutView1.RestoreLayoutFromXml(AsureID.Common.Global.AppDataUserPath + "UserLayoutViewLayout.XML");
            }
            catch (Exception)
            {
            }
            
			// The grid view hides columns through Visible alone; cards also need per-card
			// differences, which OnCustomCardLayout supplies.
			this.layoutView1.CustomCardLayout += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCustomCardLayoutEventHandler(this.OnCustomCardLayout);
			foreach (string colName in this.columnsToHide)
			{
				this.gridView1.Columns[colName].Visible = false;
				this.layoutView1.Columns[colName].Visible = false;
			}
		}

        private void iclassSePermission_EditValueChanged(object sender, System.EventArgs e)
        {
            // Converts the chosen text back to a code: the none text gives 0, the administrator
            // text gives 1, and anything else gives 2. Picking the operator text stores 2L in the
            // focused row, which is then marked modified.
            object value = (sender as DevExpress.XtraEditors.ComboBoxEdit).EditValue;
            (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue("iCLASS SE", value as string == Properties.Resources.AccessNone ? 0L : value as string == Properties.Resources.strAdministratorAccess ? 1L : 2L);
            (this.gridControl1.FocusedView as ColumnView).SetFocusedRowModified();
        }

        private void iclassSePermission_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Codes 0, 1 and 2 show their texts, and any other long keeps the default text. Null,
            // DBNull or any non-long value shows the none text.
            if (e.Value != null && e.Value is long)
            {
                switch ((long)e.Value)
                {
                    case 0:
                        e.DisplayText = Properties.Resources.AccessNone;
                        break;
                    case 1:
                        e.DisplayText = Resources.strAdministratorAccess;
                        break;
                    case 2:
                        e.DisplayText = Resources.strOperatorAccess;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                e.DisplayText = Properties.Resources.AccessNone;
            }
        }

        private void permissionEditor_EditValueChanged(object sender, System.EventArgs e)
        {
            // The chosen text becomes a code: AccessNone gives 0, AccessReadWrite 1,
            // AccessReadWriteNoPacs 2 and AccessReadOnly 3; any other text gives 4. The row is
            // then marked modified, so RowUpdated can save it.
            object value = (sender as DevExpress.XtraEditors.ComboBoxEdit).EditValue;
            (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue("Data Entry", value as string == Properties.Resources.AccessNone ? 0L : value as string == Properties.Resources.AccessReadWrite ? 1L : value as string == Properties.Resources.AccessReadWriteNoPacs ? 2L : value as string == Properties.Resources.AccessReadOnly ? 3L : 4L);
            (this.gridControl1.FocusedView as ColumnView).SetFocusedRowModified();
        }

        private void permissionEditor_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Mirror of the mapping above. Codes 0 to 4 show their resource texts, other longs
            // keep the default text, and null or non-long values show AccessNone.
            if (e.Value != null && e.Value is long)
            {
                switch ((long)e.Value)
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
                    default:
                        break;	
                }
            }
            else
            {
                e.DisplayText = Properties.Resources.AccessNone;
            }
        }

        /// <summary>
        /// Runs per card. It adds a visibility difference for every hidden column that has a named
        /// layout field, and on each pass it also sets those grid view columns hidden again.
        /// </summary>
        private void OnCustomCardLayout(object sender, DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCustomCardLayoutEventArgs e)
		{
			foreach (string colName in this.columnsToHide)
			{
				this.gridView1.Columns[colName].Visible = false;
				string itemLabel = this.layoutView1.Columns[colName] == null ? null : this.layoutView1.Columns[colName].LayoutViewField.Name;
				if (!string.IsNullOrEmpty(itemLabel))
				{
					e.CardDifferences.AddItemDifference(itemLabel, DevExpress.XtraGrid.Views.Layout.LayoutItemDifferenceType.Visibility, false);
				}
			}
		}

        /// <summary>
        /// Writes the chosen group into the focused row, then reads the name back. If that name is
        /// not item 0's, and the row is not "admin", it copies the group's eight permission values
        /// into the row; otherwise it clears the group name to an empty string, which
        /// cmbGroup_CustomDisplayText shows as none.
        /// </summary>
        private void cmbGroup_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit combo = sender as DevExpress.XtraEditors.ComboBoxEdit;
            GroupInfo groupInfo = (GroupInfo)combo.EditValue;
            ColumnView gridView = this.gridControl1.FocusedView as ColumnView;

            gridView.SetFocusedRowCellValue(GroupName, groupInfo.Name);
            // GROUPID has no view column, since it is in ColumnsToIgnore, so its value is written
            // on the bound row directly.
            DataRowView rowView = (DataRowView)gridView.GetRow(gridView.FocusedRowHandle);
            rowView[GROUPID] = groupInfo.Id;
            gridView.SetFocusedRowModified();

            string originalGroupName = (string)(this.gridControl1.FocusedView as ColumnView).GetFocusedRowCellValue(GroupName);
            string user_ID = (string)(this.gridControl1.FocusedView as ColumnView).GetFocusedRowCellValue(User_ID);
            // Example: choosing the first item makes originalGroupName equal to item 0's name, so
            // the else branch runs and no permissions are copied.
            if ((combo.Properties.Items.Count > 0 && ((GroupInfo)combo.Properties.Items[0]).Name != originalGroupName) && !user_ID.Equals("admin"))
            {
                ELBETO.AsureID.AppData.User user = Group.Get((string)(this.gridControl1.FocusedView as ColumnView).GetFocusedRowCellValue(GROUPID));
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(CARDDESIGN, user.CardDesignAuth);
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(CARDPRINTING, user.CardPrintingAuth);
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(USERCONFIG, user.UserConfigAuth);
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(REPORTS, user.ReportsAuth);
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(LASERENGRAVING, user.LaserAuth);
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(PROGRAMOPTIONS, user.ProgramOptionsAuth);
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(ICLASS_SE_COLUMN_NAME, user.iClassSeAuthLevel);
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(DATA_ENTRY_COLUMN_NAME, user.DataEntryAuthLevel);
            }
            else
            {
                (this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(GroupName, "");
            }
        }

        /// <summary>
        /// Null or empty group names show the none text; other values display unchanged.
        /// </summary>
        private void cmbGroup_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            if (e.Value != null)
            {
                if (string.IsNullOrEmpty(e.Value.ToString()))
                    e.DisplayText = Resources.strNone;
            }
            else
                e.DisplayText = Resources.strNone;
        }

		/// <summary>
		/// Append and Remove are routed to AddUserRecord and DeleteUserRecord. Setting Handled
		/// stops the grid's own action, so removal always goes through the admin check and the
		/// confirmation.
		/// </summary>
		private void gridControl1_EmbeddedNavigator_ButtonClick(object sender, DevExpress.XtraEditors.NavigatorButtonClickEventArgs e)
		{			
			if (e.Button.ButtonType == DevExpress.XtraEditors.NavigatorButtonType.Append)
			{
				this.AddUserRecord();
                e.Handled = true;
            }
            else if (e.Button.ButtonType == DevExpress.XtraEditors.NavigatorButtonType.Remove)
			{
				this.DeleteUserRecord();
                e.Handled = true;
            }	
        }
        
        private void repositoryItem_EditValueChanged(object sender, EventArgs e)
        {
            // Posting pushes the editor value into the row at once instead of when the editor
            // closes, so the cell change events fire on each edit.
            this.gridControl1.FocusedView.PostEditor();
            DataModified = true;
        }
        
        private void ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            DevExpress.XtraEditors.BaseEdit edit = null;
			// The focused column's error is cleared before the checks, so an error stays only
			// while its cause remains. Setting Valid to false keeps the editor open.
			e.Valid = true;

			string fieldname = (this.gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName;
			(this.gridControl1.FocusedView as ColumnView).SetColumnError((this.gridControl1.FocusedView as ColumnView).FocusedColumn, string.Empty);

			// An empty mandatory value sets an error on that column and rejects the edit.
			if (this.mandatoryColumns.Contains(fieldname) && string.IsNullOrEmpty((string)e.Value))
			{
				(this.gridControl1.FocusedView as ColumnView).SetColumnError((this.gridControl1.FocusedView as ColumnView).Columns[fieldname],@Resources.strValueRequired + @" '" + fieldname + @"'");
				e.Valid = false;
			}

			// Toggling Windows authentication validates the row's User ID as a Windows account.
			// The check also fills Name and raises DisableChangePassword.
			if (fieldname == User_Windows_Authentication)
			{
                if (this.gridControl1.Views.Contains(this.layoutView1))
				{
					edit = (sender as DevExpress.XtraGrid.Views.Layout.LayoutView).ActiveEditor;
				}
				else
				{
					edit = (sender as DevExpress.XtraGrid.Views.Grid.GridView).ActiveEditor;
				}
				if (!IsValidWindowsUser((DevExpress.XtraEditors.CheckEdit)edit))
				{
					(this.gridControl1.FocusedView as ColumnView).SetColumnError((this.gridControl1.FocusedView as ColumnView).Columns[User_ID], @Resources.strInvalidWindowsUser);
					e.Valid = false;
				}
				else
				{
					(this.gridControl1.FocusedView as ColumnView).ClearColumnErrors();
					e.Valid = true;
				}
			}
			return;
        }

        /// <summary>
        /// Event handler for the validating event of the gridview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            // Row-level pass over all mandatory columns. An exception for one column is swallowed,
            // so the remaining columns are still checked.
            DataRowView rowView = (DataRowView)e.Row;
            foreach (string colName in this.mandatoryColumns)
            {
                try
                {
                    if (string.IsNullOrEmpty((string)rowView[colName]))
                    {
                        (this.gridControl1.FocusedView as ColumnView).SetColumnError((this.gridControl1.FocusedView as ColumnView).Columns[colName], @Resources.strValueRequired + @" '" + Resources.colUserID + @"'");
                        e.Valid = false;
                    }
                }
                catch
                {
                    // column not available
                }
            }
        }

		private void gridView1_InvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
		{
			// Suppresses the grid's own error dialog for invalid rows; the errors appear through
			// the column error marks instead.
			e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
		}

		#region Table Edit Methods

		#region Clipboard
		
		#region Cell Level

		public void CopyToClipboard()
		{
			try
			{	
				// Copies the focused cell's display text. Exceptions, such as having no focused
				// column or a clipboard the call cannot open, are swallowed.
				string selection = (this.gridControl1.FocusedView as ColumnView).GetFocusedDisplayText();
				if (selection != null) Clipboard.SetText(selection);
				
			}
			catch 
			{}
		}

		public void CutToClipboard()
		{
			try
			{
				this.CopyToClipboard();
				// Opens an editor and empties its text; the row changes only when that editor
				// posts or closes.
				this.gridControl1.FocusedView.ShowEditor();
				this.gridControl1.FocusedView.ActiveEditor.Text = string.Empty;
			}
			catch 
			{}
		}

		public void PasteFromClipboard()
		{
            try
            {
                // Image editors are skipped. With no editor open, both type checks pass and
                // ShowEditor opens one before the text is set.
                if (!(this.gridControl1.FocusedView.ActiveEditor is DevExpress.XtraEditors.PictureEdit)
                    && !(this.gridControl1.FocusedView.ActiveEditor is DevExpress.XtraEditors.ImageEdit) 
                    && Clipboard.ContainsText())
                {
                    this.gridControl1.FocusedView.ShowEditor();
                    this.gridControl1.FocusedView.ActiveEditor.Text = Clipboard.GetText();
                }
            }
            catch { }
		}

		#endregion Cell Level

		#region Row Level

		public void CutRecordsToClipboard()
		{
			// Copies every selected row, but DeleteUserRecord then removes only the focused one.
			this.CopyRecordsToClipboard();
			this.DeleteUserRecord();
		}

		public void CopyRecordsToClipboard()
		{
			// Puts the selected rows on the clipboard as tab-separated text built by
			// GetRowAsString.
			this.ClipboardString = this.GetRowAsString();
		}

		public void PasteRecordsFromClipboard()
		{
			// Each line becomes a new user row. An empty clipboard gives one empty piece, which
			// PasteNewRow ignores.
			string[] newRows = this.ClipboardString.Split('\n');
			if (newRows.Length<1) return; // indicates an error

			foreach (string newRow in newRows)
			{
                this.PasteNewRow(newRow);
			}
			this.DataModified = true;
		}

		/// <summary>
		/// It's a short cut to work with clipboard text data.
		/// </summary>
		private string ClipboardString
		{
            get
            {
                // Reads clipboard text, or returns an empty string when the clipboard holds no
                // data or no text.
                IDataObject retrievedData = Clipboard.GetDataObject();
                if (retrievedData == null)
                {
                    return string.Empty;
                }
                if (retrievedData.GetDataPresent(DataFormats.Text))
                {
                    return (string)retrievedData.GetData(DataFormats.Text);
                }

                return string.Empty;
            }
            set
            {
                Clipboard.SetDataObject(value);
            }
		}

        private string GetRowAsString()
        {
            // Walks the selected rows from last to first, and writes the display text of each
            // string or boolean column, leaving other columns blank. Fields are separated by tabs,
            // and rows by "\r\n". For columns User ID, Name and a long column, a row gives
            // "u1\tUser One\t".
            if ((this.gridControl1.FocusedView as ColumnView).SelectedRowsCount == 0) return string.Empty;

            string result = string.Empty;
            for (int counter = (this.gridControl1.FocusedView as ColumnView).SelectedRowsCount - 1; counter >= 0; counter--)
            {
                int realRowIndex = (this.gridControl1.FocusedView as ColumnView).GetSelectedRows()[counter];

                for (int colCounter = 0; colCounter < (this.gridControl1.FocusedView as ColumnView).Columns.Count; colCounter++)
                {
					if (this.CurrentDataTable.Columns[(this.gridControl1.FocusedView as ColumnView).Columns[colCounter].FieldName] != null)
					{
						if (CurrentDataTable.Columns[(this.gridControl1.FocusedView as ColumnView).Columns[colCounter].FieldName].DataType == typeof(string))
						{
							result += (this.gridControl1.FocusedView as ColumnView).GetRowCellDisplayText(realRowIndex, (this.gridControl1.FocusedView as ColumnView).Columns[colCounter]);
						}
						else if (CurrentDataTable.Columns[(this.gridControl1.FocusedView as ColumnView).Columns[colCounter].FieldName].DataType == typeof(bool))
						{
							result += (this.gridControl1.FocusedView as ColumnView).GetRowCellDisplayText(realRowIndex, (this.gridControl1.FocusedView as ColumnView).Columns[colCounter]);
						}
					}
                    // A tab follows every column but the last, even for skipped types, so pasted
                    // fields keep their positions.
                    if (colCounter != (this.gridControl1.FocusedView as ColumnView).Columns.Count - 1)
                        result += "\t";
                }

                // Rows are joined by "\r\n". PasteRecordsFromClipboard splits on '\n', and
                // PasteNewRow also splits on '\r', so each line ends with one extra empty field.
                if (counter != 0)
                    result += "\r\n";
            }

            return result;
        }

		private void PasteNewRow(string data)
		{
            // Turns one line of text into one new row, filling the focused view's columns by
            // position. For example, "u1\tUser One\r" splits into "u1", "User One" and "".
            if (data==string.Empty) return;
            // split the incoming text for the line by tabs & returns char
            string[] textEntryCols   = data.Split(new char[] {'\r', '\t'});
            string[] localDataTable = new string[this.CurrentDataTable.Columns.Count];

			int textColCtr = 0;
            // Stops at whichever runs out first: table columns, view columns or text fields.
            for (int ctr = 0; ctr < localDataTable.Length && ctr < (this.gridControl1.FocusedView as ColumnView).Columns.Count; ctr++)
            {
                // check that we have not exceeded the incoming text boundary
                if (ctr >= textEntryCols.Length)
                {
                    break;
                }

                 // add a new blank row at the first iteration
                if (textColCtr == 0)
                {
                    // The row is added only on the first field, so an empty line adds nothing,
                    // because of the check at the top.
                    this.AddUserRecord();
                    m_NewUserCount++;
                }

				// The first view column always receives strNewUser plus the counter, never the
				// pasted text, so pasted rows do not clash with the User ID key. After two earlier
				// pasted rows, the next row is given counter 3.
				if (this.CurrentDataTable.Columns[(this.gridControl1.FocusedView as ColumnView).Columns[textColCtr].FieldName] != null)
				{
					if (this.CurrentDataTable.Columns[(this.gridControl1.FocusedView as ColumnView).Columns[textColCtr].FieldName].DataType == typeof(string))
					{
						(this.gridControl1.FocusedView as ColumnView).SetRowCellValue((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle, (this.gridControl1.FocusedView as ColumnView).Columns[textColCtr], textColCtr == 0 ? Resources.strNewUser + m_NewUserCount.ToString() : textEntryCols[ctr]);
					}
					else if (this.CurrentDataTable.Columns[(this.gridControl1.FocusedView as ColumnView).Columns[textColCtr].FieldName].DataType == typeof(bool))
					{
						// Only the exact text "Checked" gives true; any other text gives false.
						bool isChecked = textEntryCols[ctr].Equals(CheckState.Checked.ToString()) ? true : false;
						(this.gridControl1.FocusedView as ColumnView).SetRowCellValue((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle, (this.gridControl1.FocusedView as ColumnView).Columns[textColCtr], isChecked);
					}
				}

                // increment the textEntryCols counter
                textColCtr++;
            }

			// Committing the row runs row validation and RowUpdated, which saves the table.
			this.gridControl1.FocusedView.UpdateCurrentRow();
            textColCtr = 0;
        }

        /// <summary>
        /// add a new row with default values for the column rows
        /// </summary>
		public void AddUserRecord()
		{
			(this.gridControl1.FocusedView as ColumnView).AddNewRow();
			// Sets the dirty flag before the new row is valid. The next line swaps the
			// process-wide grid localizer for CustomGridLocalizer, which replaces one menu
			// caption.
			DataModified = true;
			// Create an instance of the localizer that overrides the default one.
			GridLocalizer.Active = new CustomGridLocalizer();
        }

		/// <summary>
		/// Every string cell of a new row starts as an empty string, and every boolean as false, so
		/// those cells never hold DBNull. Numeric cells stay DBNull, and an empty User ID still
		/// fails validation.
		/// </summary>
		private void gridControl_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
            foreach (DataColumn column in this.CurrentDataTable.Columns)
            {
                if (column.DataType == typeof(string))
                {
                    (this.gridControl1.FocusedView as ColumnView).SetRowCellValue((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle, (this.gridControl1.FocusedView as ColumnView).Columns[column.ColumnName], string.Empty);
                }
                else if (column.DataType == typeof(bool))
                {
                    (this.gridControl1.FocusedView as ColumnView).SetRowCellValue((this.gridControl1.FocusedView as ColumnView).FocusedRowHandle, (this.gridControl1.FocusedView as ColumnView).Columns[column.ColumnName], false);
                }
            }
		}

		public void DeleteUserRecord()
        {
			int rowHandle = (this.gridControl1.FocusedView as ColumnView).FocusedRowHandle;
			// Uses the display text of the focused view's first column. The value "admin" in any
			// letter case is refused with a message.
			string fieldValue = (this.gridControl1.FocusedView as ColumnView).GetRowCellDisplayText(rowHandle, (this.gridControl1.FocusedView as ColumnView).Columns[0]).ToString();
            if ((fieldValue.ToUpper().Equals("ADMIN")))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Resources.strAdminDelete, Resources.strError);
                return;
            }
            // With an empty value the generic question is asked; otherwise the prompt names the
            // user.
            if (XtraMessageBox.Show(string.IsNullOrEmpty(fieldValue) ? Resources.strAreYouSureYouWantToDeleteThisUser : Resources.strAreYouSure + @" '" + fieldValue + @"'?", Resources.strDeleteUser, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                (this.gridControl1.FocusedView as ColumnView).DeleteRow(rowHandle);
                // A data row has a non-negative handle and is saved at once. A negative handle,
                // such as the new-item row, only clears the dirty flag.
                if (rowHandle > -1)
                {
                    this.DataModified = true;
                    SaveUsers();
                }
                else
                {
                    this.DataModified = false;
                }
            }
		}

		public void SaveUsers()
		{                 
			try
			{
				// Commits pending edits in both views first, so the checks below see them.
				this.gridView1.UpdateCurrentRow();
				this.layoutView1.UpdateCurrentRow();
				// Writes the whole bound table back only when neither view has column errors.
				// Errors and exceptions leave DataModified unchanged, so the data stays marked
				// dirty.
				if (!this.gridView1.HasColumnErrors && !this.layoutView1.HasColumnErrors)
				{                   
					AppData.DA.User.UpdateRecords((System.Data.DataTable)this.gridControl1.DataSource);
					DataModified = false;
				}
				else
				{
					// we have validation errors do not save just yet
				}
			}
			catch (Exception) { }
		}

		public void ChangeUserPassword()
		{
			// The row handle is taken before the dialog, so the focused row at the time of the
			// call is the one changed.
			int rowHandle = (this.gridControl1.FocusedView as ColumnView).FocusedRowHandle;
			using (ChangePasswordDialog dlg = new ChangePasswordDialog())
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					DataRowView dataRow = (DataRowView)this.gridControl1.FocusedView.GetRow(rowHandle);
					string UserID = (string)dataRow.Row[User_ID];
					string oldEncodedPassword = (string)dataRow.Row[Password];
                    // The access level comes from the iCLASS SE column: null or DBNull means
                    // NoAccess, and otherwise the stored long code is cast to the enum.
                    iClassSeAuthLevel authLevel = dataRow.Row["iCLASS SE"] == null || dataRow.Row["iCLASS SE"] == DBNull.Value ? iClassSeAuthLevel.NoAccess : (iClassSeAuthLevel)(long)dataRow.Row["iCLASS SE"];
					// The new password is stored encoded in the row; the old stored value is
					// decoded only when it is not empty.
					dataRow.Row[Password] = AppData.DA.User.GetEncodedPassword(dlg.NewPassword);
					if(!string.IsNullOrEmpty(oldEncodedPassword))
					{
						oldEncodedPassword = AppData.DA.User.GetDecodedPassword(oldEncodedPassword);
					}
					// Credentials are built for both the old and the new password, with the
					// administrator flag set only for the Administrator level.
					UserCredential oldCredent = UniversalProgrammer.Base.UserAuthentication.AuthenticateAsureIdUser(UserID, oldEncodedPassword, authLevel == iClassSeAuthLevel.Administrator);
					UserCredential newCredent = UniversalProgrammer.Base.UserAuthentication.AuthenticateAsureIdUser(UserID, dlg.NewPassword, authLevel == iClassSeAuthLevel.Administrator);
					this.gridControl1.FocusedView.PostEditor();
                    // Keeps the in-memory password of the signed-in user in step when that user's
                    // own row changed.
                    if (this.CurrentUser != null && this.CurrentUser.UserID == oldCredent.Username)
                    {
                        this.CurrentUser.Password = dlg.NewPassword;
                    }
                    DataModified = true;
					// ShowDialog blocks the UI thread until RollPasswordRelatedKeys closes the
					// dialog in its finally block.
					using (_progressDlg = new ProgressBarForm())
					{
						var thread = new Thread(RollPasswordRelatedKeys) { Name = "Password Change Thread" };
						thread.Start(new UserCredential[] { oldCredent, newCredent });
						_progressDlg.ProgressText = Resources.strUpdatingPasswordRelatedDatabaseItems;
						_progressDlg.AllowCancel = false;
						_progressDlg.StartProgressCycle();
						_progressDlg.ShowDialog(this.ParentForm );
					}
				}
			}
		}
		/// <summary>
		/// Runs on the worker thread and expects the array [old, new]; any other argument does
		/// nothing except close the dialog. It re-keys through SamAuthentication's current reader,
		/// and for the admin user it also re-encrypts the custom-key messages. Exceptions go to the
		/// console.
		/// </summary>
		private void RollPasswordRelatedKeys(object userCredentials)
		{
			try
			{
				if (userCredentials is UserCredential[])
				{
					UserCredential[] credentials = userCredentials as UserCredential[];
					if (credentials.Length > 1)
					{
						UserCredential oldCredent = credentials[0];
						UserCredential newCredent = credentials[1];
						SamAuthentication.SetCurrentReader(new iClassSeSamAuthManager(), null);
						SamAuthentication.CurrentSam.RollKeysNewUserPassword(oldCredent, newCredent);
						if (oldCredent.Username.ToUpper() == "ADMIN")
						{
							new EncoderKeyManager(new iClassSeDataManager(), string.Empty, string.Empty).RollCustomKeyEncryptedSnmpMessages(this, oldCredent, newCredent);
						}
					}
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}
			finally
			{
				// Close must run on the UI thread that owns the dialog, so it is marshalled
				// through Invoke.
				this.Invoke(new MethodInvoker(() => this._progressDlg.Close()));
			}
		}
		/// <summary>
		/// An unchecked box always counts as valid. When the box is checked, the row's User ID is
		/// looked up as a Windows account, and any exception counts as invalid. On success the
		/// resolved name is written into the Name column, and in every case the result is raised as
		/// DisableChangePassword.
		/// </summary>
		private bool IsValidWindowsUser(DevExpress.XtraEditors.CheckEdit editor)
		{
			bool result = true;

			string userName = string.Empty;
			int rowHandle = (this.gridControl1.FocusedView as ColumnView).FocusedRowHandle;

			if ((bool)editor.EditValue == true)
			{
				try
				{
					result = AsureID.Common.UserAuthentication.IsUserValid((string)(this.gridControl1.FocusedView as ColumnView).GetRowCellValue(rowHandle, (this.gridControl1.FocusedView as ColumnView).Columns[User_ID]), ref userName);
				}
				catch (Exception)
				{
					result = false;
				}
				if (result)
				{
					DataRowView dataRow = (DataRowView)this.gridControl1.FocusedView.GetRow(rowHandle);
					(this.gridControl1.FocusedView as ColumnView).SetRowCellValue(rowHandle, User_Name, userName);
				}
			}
			else
			{
				result = true;
			}
			userControlEvents(this, new UserControlEventArgs(result, UserEventCategories.DisableChangePassword));
			return result;
		}

		#endregion Row Level

		#endregion Clipboard

		#region Grid & Layout View

		public void SetMainGridView()
		{
			// BeginUpdate and EndUpdate batch the repaint while the main view changes.
			this.gridView1.BeginUpdate();
			int rowHandle = (this.gridControl1.FocusedView as ColumnView).FocusedRowHandle;
			this.gridControl1.MainView = this.gridView1;
            // set the focus to the view
            this.gridView1.Focus(); 
			// set the dock style
			this.gridControl1.Dock = DockStyle.Fill;
			// move to the focused row
			this.gridView1.MoveBy(rowHandle);
            
			this.gridView1.EndUpdate();
		}

		public void SetMainLayoutView()
		{
			this.layoutView1.BeginUpdate();
			int rowHandle = (this.gridControl1.FocusedView as ColumnView).FocusedRowHandle;
			this.gridControl1.MainView = this.layoutView1;
            // set the focus to the grid control
            this.layoutView1.Focus(); 
			// set the dock style
			this.gridControl1.Dock = DockStyle.Fill;
			// move to the focused row
			this.layoutView1.MoveBy(rowHandle);
			this.layoutView1.EndUpdate();
		}

		public void CustomizeLayout()
		{
			// Changes made in the customization form trigger layoutView1_Layout, which saves them.
			this.layoutView1.ShowCustomizationForm();
		}

		#endregion Grid & Layout View

		#endregion Table Edit Methods

		#region Global Event Handler

		/// <summary>
		/// Manages all the keyboard events for the control when it is hosted inside the plugin
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public bool ProcessKeyEvent(object sender, KeyEventArgs e)
		{
			// Ctrl+P changes the password, Ctrl+R shows cards, Ctrl+T shows the grid, Ctrl+S
			// saves, and Ctrl+Insert or Ctrl+Delete adds or deletes a user. Alt+F4 exits the
			// application. The method returns true only when it handled the key.
			if (e.Control == true)
			{
				switch (e.KeyCode)
				{
					case Keys.P:
						this.ChangeUserPassword();
						return true;
					case Keys.R:
						this.SetMainLayoutView();
						return true;
					case Keys.T:
						this.SetMainGridView();
						return true;
					case Keys.S:
						this.SaveUsers();
						return true;
					case Keys.Insert:
						this.AddUserRecord();
						return true;
					case Keys.Delete:
						this.DeleteUserRecord();
						return true;
					default:
						return false;
				}
			}
			if (e.Alt == true)
			{
				switch (e.KeyCode)
				{
					case Keys.F4:
						Application.Exit();
						return true;
					default:
						return false;
				}
			}
			return false;
		}

		#endregion Global Event Handler

		#region Grid View Events

		private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			try
			{
				ColumnView gridView = (ColumnView)this.gridControl1.FocusedView;
				// Reports the focused row's Windows-authentication flag. A missing row or a DBNull
				// value throws, and that exception is swallowed, so nothing is raised.
				bool result = (bool)gridView.GetRowCellValue(e.FocusedRowHandle, gridView.Columns[User_Windows_Authentication]);
				userControlEvents(this, new UserControlEventArgs(result, UserEventCategories.DisableChangePassword));

			}
            catch (NullReferenceException)
            {
            }
            catch (InvalidCastException) 
            {
            }
		}

		private void layoutView1_Layout(object sender, EventArgs e)
		{
			try
			{
                // Saves the card layout on every layout change, to the same file that
                // PopulateControl restores from.
                this.layoutView1.SaveLayoutToXml(AsureID.Common.Global.AppDataUserPath + "UserLayoutViewLayout.XML");	
				DataRowView dataRow = (DataRowView)this.gridControl1.FocusedView.GetRow(this.layoutView1.FocusedRowHandle);
			}
			catch (Exception) { }
		}

		private void gridView1_Layout(object sender, EventArgs e)
		{
			try
			{
				// Grid-view counterpart of the layout save.
				this.gridView1.SaveLayoutToXml(AsureID.Common.Global.AppDataUserPath + "UserGridLayout.XML");	
			}
			catch (Exception) { }
		}


        void layoutView1_RowUpdated(object sender, RowObjectEventArgs e)
        {
            Console.WriteLine("RowUpdated Called");
            // Every committed row, in either view, saves the whole table at once.
            this.SaveUsers();
        }
		private void CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			try
			{
				DataRowView dataRow = (DataRowView)this.gridControl1.FocusedView.GetRow(e.RowHandle);
				// Edits to the "admin" row are cancelled with a message. The dirty flag is set
				// either way.
				if (((string)dataRow.Row[User_ID]).Equals("admin"))
				{
					XtraMessageBox.Show("Changes to the admin user are not allowed.");
					(this.gridControl1.FocusedView as ColumnView).CancelUpdateCurrentRow();
				}
			}
			catch
			{ }

			this.DataModified = true;
		}

		private void CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			DataRowView dataRow = (DataRowView)this.gridControl1.FocusedView.GetRow(e.RowHandle);
			try
			{
				// For the "admin" row, a change to the column named colUserID is written back as
				// "admin", keeping that ID fixed.
				if (((string)dataRow.Row[User_ID]).Equals("admin"))
				{
					DevExpress.XtraGrid.Columns.GridColumn column = e.Column;
					switch (column.Name)
					{
						case "colUserID":
							(this.gridControl1.FocusedView as ColumnView).SetFocusedRowCellValue(column, "admin");
							break;
						default:
							break;
					}
				}
			}
			catch
			{ }
		}
		public void ManageGroup()
		{
			using (ManageGroup gf = new ManageGroup())
			{
				gf.ShowDialog(this);
			}
			// Repopulates after the dialog closes, so the group list and the copied permissions
			// reflect any group changes.
			this.PopulateControl();
		}
		public void AssignTemplateToGroup()
		{
			using (TemplateAssignToGroup tf = new TemplateAssignToGroup())
			{
				// The assignment dialog opens only when at least one group exists; otherwise an
				// error message is shown.
				if(tf.DoWeHaveGroup)
				{
					tf.ShowDialog(this);
				}
				else
				{
					DevExpress.XtraEditors.XtraMessageBox.Show("You don't have group created yet.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion Grid View Events

		#endregion Public Methods

		private void layoutView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// For rows with a group (display text other than none), only User ID, Name, Windows
			// authentication, Group and Password can be edited, since the permissions come from
			// the group.
			if (!(this.gridControl1.FocusedView as ColumnView).GetFocusedRowCellDisplayText(GroupName).Equals(Resources.strNone))
			{
				string fieldName = (this.gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName;
				if (!fieldName.Equals(User_ID) && !fieldName.Equals(User_Name) && !fieldName.Equals(User_Windows_Authentication) && !fieldName.Equals(GroupName) && !fieldName.Equals(Password))
				{ 
					e.Cancel = true;
				}
			}
		}

		private void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Same rule for the grid view: grouped rows keep their permission cells read-only.
			if (!(this.gridControl1.FocusedView as ColumnView).GetFocusedRowCellDisplayText(GroupName).Equals(Resources.strNone))
			{
				string fieldName = (this.gridControl1.FocusedView as ColumnView).FocusedColumn.FieldName;
				if (!fieldName.Equals(User_ID) && !fieldName.Equals(User_Name) && !fieldName.Equals(User_Windows_Authentication) && !fieldName.Equals(GroupName) && !fieldName.Equals(Password))
				{ 
					e.Cancel = true;
				}
			}
		}

		private void layoutView1_CustomFieldValueStyle(object sender, LayoutViewFieldValueStyleEventArgs e)
		{
		}

		private void layoutView1_CustomRowCellEdit(object sender, LayoutViewCustomRowCellEditEventArgs e)
		{
			// The new-item row and other negative handles keep their normal editors.
			if (e.RowHandle < 0) return;
			var view = sender as LayoutView;
			string groupName = view.GetRowCellValue(e.RowHandle, GroupName) as string;
			string userId = view.GetRowCellValue(e.RowHandle, User_ID) as string;
			if(!string.IsNullOrEmpty(userId) && !userId.Equals("admin") && !string.IsNullOrEmpty(groupName) && !groupName.Equals("None"))
			{
				// In cards, the six permission check boxes of a grouped, non-admin row get a
				// disabled check editor, so they show the group's values read-only. A new editor
				// is created on each call.
				if (e.Column.FieldName == CARDDESIGN || e.Column.FieldName == CARDPRINTING || e.Column.FieldName == USERCONFIG || e.Column.FieldName == REPORTS || e.Column.FieldName == LASERENGRAVING || e.Column.FieldName == PROGRAMOPTIONS)
				{
					DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
					repositoryItemCheckEdit1.Enabled = false;
					repositoryItemCheckEdit1.EditValueChanged+=new EventHandler(repositoryItem_EditValueChanged);
					repositoryItemCheckEdit1.NullText = "<NULL>";
					e.RepositoryItem = repositoryItemCheckEdit1;
				}
			}
		}
	}
}
