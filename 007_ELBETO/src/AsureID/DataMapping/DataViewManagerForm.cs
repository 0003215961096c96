/*
 * Lets the user assemble a data view from database tables: a list control on the left offers the
 * data sources and their tables, and a mapping canvas on the right holds the chosen tables and the
 * joins between them. Tables move between the two and are never in both. Adding a table takes it
 * off the list, and deleting it from the canvas puts it back. The static ShowForm overloads store
 * the SQL Server instance list, which the data-source wizard later reads, and then show the form
 * modally, optionally preloaded with a saved view. Saving builds a DataView from the canvas and
 * stores it under the current name, or under a new, unused name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.DataMapping.Properties;

namespace ELBETO.AsureID.DataMapping
{
    public class DataViewManagerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Copied from the opened view and stamped onto the view built at save time; it stays at
        /// the default 0 for a view that was never opened.
        /// </summary>
        private long _dataViewID;
        /// <summary>
        /// Null until a view is opened. Save uses this to choose between overwriting under this
        /// name and asking for a new one.
        /// </summary>
        private string _dataViewName;
        /// <summary>
        /// Static, so every instance shares it; ShowForm sets it before the form is built, and the
        /// data-source wizard reads it later.
        /// </summary>
        private static IList<string> _sqlServerInstances;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup DataMappingRibbonPageGroup;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DataTableListControl dataTableListControl2;
        private DbTableMappingControl dbTableMappingControl1;
        private DevExpress.XtraBars.BarButtonItem AddDataSourceBarButton;
        private DevExpress.XtraBars.BarButtonItem AddTableBarButton;
        private DevExpress.XtraBars.BarButtonItem AddJoinBarButton;
        private DevExpress.XtraBars.BarButtonItem RemoveTableBarButton;
        private DevExpress.XtraBars.BarButtonItem RemoveLinkBarButton;
        private DevExpress.XtraBars.BarButtonItem SaveBarButton;
        private DevExpress.XtraBars.BarButtonItem OpenBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ViewManagementRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.BarButtonItem DeleteBarButton;

        public DataViewManagerForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Lets the list control raise its own add requests, which go through the same AddTable
            // path as the ribbon button.
            dataTableListControl2.AddTable += new EventHandler<DataTableListControl.TableSourceEntryArgs>(dataTableListControl2_AddTable);
        }

        /// <summary>
        /// ShowDialog blocks until the user closes the form.
        /// </summary>
        public static void ShowForm(IList<string> sqlServerInstances)
        {
            _sqlServerInstances = sqlServerInstances;
            DataViewManagerForm form = new DataViewManagerForm();
            form.ShowDialog();
        }

        public static void ShowForm(DataView DataView, IList<string> sqlServerInstances)
        {
            _sqlServerInstances = sqlServerInstances;
            DataViewManagerForm form = new DataViewManagerForm();
            // Loads the view before the dialog appears, so the form opens already filled in.
            form.OpenDataView(DataView);
            form.ShowDialog();
        }

        private void dataTableListControl2_AddTable(object sender, DataTableListControl.TableSourceEntryArgs e)
        {
            AddTable(e.TableName, e.DataSource);
        }

        /// <summary>
        /// Below the highest license level only one data source may be added.
        /// </summary>
        private void CheckLicenseLevel()
        {
            // At Enterprise level this method leaves the button as it is.
            if (LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Enterprise)
                AddDataSourceBarButton.Enabled = !dataTableListControl2.ContainsAtLeastOneDataSource;
        }

        private void OpenDataView(DataView dataView)
        {
            // Clears both controls so that opening a view replaces the current contents instead of
            // merging with them.
            dataTableListControl2.SetupTreeList();
            dbTableMappingControl1.ResetAll();

            _dataViewID = dataView.DataViewID;
            _dataViewName = dataView.DataViewName;

            // Collect the distinct data sources used by the view's tables.
            Dictionary<string, DataSource> dataSources = new Dictionary<string, DataSource>();
            // Removes duplicate sources by name; for example, three tables from two sources add
            // two entries, and the first DataSource object seen for each name is kept.
            foreach (DataView.DataViewTableInfo tableInfo in dataView.DataViewTables.Values)
            {
                if (!dataSources.ContainsKey(tableInfo.DataSource.DataSourceName))
                    dataSources.Add(tableInfo.DataSource.DataSourceName, tableInfo.DataSource);
            }

            foreach (DataSource dataSource in dataSources.Values)
                dataTableListControl2.AddDataSource(dataSource);

            // Tables already placed in the view are no longer offered in the list.
            foreach (DataView.DataViewTableInfo tableInfo in dataView.DataViewTables.Values)
                dataTableListControl2.RemoveTable(tableInfo.DataSource, tableInfo.TableName);

            // Runs after the list is pruned, so the tables on the canvas and the tables still
            // offered stay disjoint.
            dbTableMappingControl1.LoadDataView(dataView);
            // After a view with a source is opened, the add-data-source button is disabled below
            // Enterprise.
            CheckLicenseLevel();
        }

        /// <summary>
        /// Builds a TableControl with one field per column of the table, marks the key column,
        /// places it on the canvas, and then removes the list's current entry. It removes that
        /// entry rather than matching by name, so the table being added must be the current one in
        /// the list.
        /// </summary>
        private void AddTable(string TableName, DataSource dataSource)
        {
            TableControl tableControl = new TableControl();
            tableControl.TableName = TableName;
            tableControl.DataSource = dataSource;

            // The table info is read here, and its columns are enumerated after InitializeTable
            // has run for the same name.
            DataSource.TableInfo tableInfo = dataSource.Tables[tableControl.TableName];
            dataSource.InitializeTable(TableName);

            foreach (DataSource.ColumnInfo column in tableInfo.UnsortedColumns)
            {
                TableControl.ColumnFieldInfo field = new TableControl.ColumnFieldInfo(column.Name, column.DbType);
                // The key flag comes from an exact string comparison against KeyColumnName, so at
                // most the columns with that exact name are marked.
                field.IsKeyColumn = column.Name == tableInfo.KeyColumnName;
                tableControl.AddField(field);
            }

            dbTableMappingControl1.AddTable(tableControl);
            dataTableListControl2.RemoveCurrentTable();
        }

        private void DeleteSelectedTables()
        {
            // Each removed table goes back to the list, so it can be added again.
            foreach (TableControl table in dbTableMappingControl1.GetSelectedTables())
            {
                dbTableMappingControl1.RemoveTable(table);
                dataTableListControl2.AddBackTable(table.DataSource, table.TableName);
            }
        }

        private void DeleteSelectedJoins()
        {
            foreach (TableJoin join in dbTableMappingControl1.GetSelectedJoins())
                dbTableMappingControl1.RemoveJoin(join);
        }

        /// <summary>
        /// Delete removes the selected tables and then the selected joins, and returns true so the
        /// key does not reach the focused control. Every other key takes the normal path.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                DeleteSelectedTables();
                DeleteSelectedJoins();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void AddDataSourceBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The wizard receives the license level and the stored server instance list.
            DataSourceWizard wizard = new DataSourceWizard(LicenseTracker.Instance.LicenseLevel, _sqlServerInstances);
            wizard.ConfigureConnectionOnly = true;

            // On cancel no source is added, but the license check below still runs.
            if (wizard.ShowDialog() == DialogResult.OK)
            {
                DataSource dataSource = new DataSource();
                dataSource.ProviderType = wizard.Provider;
                dataSource.ConnectionString = wizard.ConnectionString;
                dataSource.DefaultTableName = wizard.DefaultTable;
                dataSource.PrimaryTableName = wizard.PrimaryTable;
                dataSource.IsReadOnly = wizard.IsReadOnly;
                dataSource.FlexKeyTableDictionary = wizard.InternalDataSource.FlexKeyTableDictionary;
                dataSource.Schema = wizard.InternalDataSource.Schema;
                dataTableListControl2.AddDataSource(dataSource);
            }

            CheckLicenseLevel();
        }

        private void AddTableBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Does nothing when no table is selected in the list.
            if (dataTableListControl2.TableSelected)
            {
                string tableName = dataTableListControl2.SelectedTable;
                DataSource dataSource = dataTableListControl2.SelectedDataSource;
                AddTable(tableName, dataSource);
            }
        }

        private void AddJoinBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A join is created only when FinishEdit returns false; when it returns true, the
            // click does nothing more.
            if (!dbTableMappingControl1.FinishEdit())
                dbTableMappingControl1.JoinTables();
        }

        private void RemoveTableBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteSelectedTables();
        }

        private void RemoveLinkBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteSelectedJoins();
        }

        /// <summary>
        /// Builds the view from the canvas, then saves it under the name it was opened with, or,
        /// for a new view, under a name the user enters that must be non-blank and unused. The form
        /// closes only after a save succeeds. Any exception is shown in a message box and the form
        /// stays open.
        /// </summary>
        private void SaveBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                string warning;
                DataView dataView = dbTableMappingControl1.BuildDataView();
                dataView.DataViewID = _dataViewID;

                // A null or empty name means the view was never opened, so it has no name yet.
                if (string.IsNullOrEmpty(_dataViewName))
                {
                    // A new view needs a unique name.
                    TextEntryDialog nameDialog = new TextEntryDialog();
                    nameDialog.Text = Resources.SaveDataViewPrompt;

                    if (nameDialog.ShowDialog() == DialogResult.OK)
                    {
                        string name = nameDialog.TextEntry;
                        // Only a zero-length entry is rejected; a name made only of spaces passes
                        // this check.
                        if (name.Length == 0)
                        {
                            XtraMessageBox.Show(Resources.BlankDataviewNameError, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // A null result from Open is taken to mean that the name is free.
                        if (DataView.Open(name) == null)
                        {
                            // Any warning is shown before the form closes, so the user sees it.
                            DataView.Save(dataView, name, out warning);
                            if (!string.IsNullOrEmpty(warning))
                                XtraMessageBox.Show(warning, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            Close();
                        }
                        else
                        {
                            XtraMessageBox.Show(Resources.DuplicateDataViewNameMessage, Resources.DuplicateDataViewNameCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                else
                {
                    DataView.Save(dataView, _dataViewName, out warning);
                    if (!string.IsNullOrEmpty(warning))
                        XtraMessageBox.Show(warning, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    Close();
                }
            }
            catch (DataView.MultiPrimaryTableException ex)
            {
                // These specific data view errors are shown with an exclamation icon; any other
                // exception, below, uses the Hand icon.
                XtraMessageBox.Show(ex.Message, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (DataView.InvalidColumnNameException ex)
            {
                XtraMessageBox.Show(ex.Message, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (DataView.DataViewException ex)
            {
                XtraMessageBox.Show(ex.Message, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OpenBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (DataViewSelectionDialog dialog = new DataViewSelectionDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Opening a view replaces whatever is on the canvas and in the list.
                    DataView dataView = DataView.Open(dialog.SelectedDataViewName);
                    OpenDataView(dataView);
                }
            }
        }

        private void DeleteBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (ManageDataViewsDialog dialog = new ManageDataViewsDialog())
            {
                // The dialog's result is not used, and this form's contents are not refreshed
                // afterward.
                dialog.ShowDialog();
            }
        }

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. It creates the ribbon items with Ids 0 to 7, wires their click
        /// handlers, and puts the list control and the mapping canvas in the two panels of the
        /// splitter.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataViewManagerForm));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.AddDataSourceBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.AddTableBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.AddJoinBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.RemoveTableBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.RemoveLinkBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.SaveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.OpenBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.DeleteBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ViewManagementRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.DataMappingRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.dataTableListControl2 = new DataTableListControl();
            this.dbTableMappingControl1 = new DbTableMappingControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationIcon = null;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.AddDataSourceBarButton,
            this.AddTableBarButton,
            this.AddJoinBarButton,
            this.RemoveTableBarButton,
            this.RemoveLinkBarButton,
            this.SaveBarButton,
            this.OpenBarButton,
            this.DeleteBarButton});
            resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
            this.ribbonControl1.MaxItemId = 8;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1,
            this.ribbonPage2});
            this.ribbonControl1.SelectedPage = this.ribbonPage1;
            this.ribbonControl1.ShowCategoryInCaption = false;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // AddDataSourceBarButton
            // 
            resources.ApplyResources(this.AddDataSourceBarButton, "AddDataSourceBarButton");
            this.AddDataSourceBarButton.Id = 0;
            this.AddDataSourceBarButton.LargeGlyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.Database_Options;
            this.AddDataSourceBarButton.Name = "AddDataSourceBarButton";
            this.AddDataSourceBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddDataSourceBarButton_ItemClick);
            // 
            // AddTableBarButton
            // 
            resources.ApplyResources(this.AddTableBarButton, "AddTableBarButton");
            this.AddTableBarButton.Glyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.Add_Table;
            this.AddTableBarButton.Id = 1;
            this.AddTableBarButton.Name = "AddTableBarButton";
            this.AddTableBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddTableBarButton_ItemClick);
            // 
            // AddJoinBarButton
            // 
            resources.ApplyResources(this.AddJoinBarButton, "AddJoinBarButton");
            this.AddJoinBarButton.Id = 2;
            this.AddJoinBarButton.LargeGlyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.Link_Add;
            this.AddJoinBarButton.Name = "AddJoinBarButton";
            this.AddJoinBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddJoinBarButton_ItemClick);
            // 
            // RemoveTableBarButton
            // 
            resources.ApplyResources(this.RemoveTableBarButton, "RemoveTableBarButton");
            this.RemoveTableBarButton.Glyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.Delete_Table;
            this.RemoveTableBarButton.Id = 3;
            this.RemoveTableBarButton.Name = "RemoveTableBarButton";
            this.RemoveTableBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveTableBarButton_ItemClick);
            // 
            // RemoveLinkBarButton
            // 
            resources.ApplyResources(this.RemoveLinkBarButton, "RemoveLinkBarButton");
            this.RemoveLinkBarButton.Id = 4;
            this.RemoveLinkBarButton.LargeGlyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.Link_Remove;
            this.RemoveLinkBarButton.Name = "RemoveLinkBarButton";
            this.RemoveLinkBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveLinkBarButton_ItemClick);
            // 
            // SaveBarButton
            // 
            resources.ApplyResources(this.SaveBarButton, "SaveBarButton");
            this.SaveBarButton.Id = 5;
            this.SaveBarButton.LargeGlyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.Save;
            this.SaveBarButton.Name = "SaveBarButton";
            this.SaveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveBarButton_ItemClick);
            // 
            // OpenBarButton
            // 
            resources.ApplyResources(this.OpenBarButton, "OpenBarButton");
            this.OpenBarButton.Id = 6;
            this.OpenBarButton.LargeGlyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.Open_Folder;
            this.OpenBarButton.Name = "OpenBarButton";
            this.OpenBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenBarButton_ItemClick);
            // 
            // DeleteBarButton
            // 
            resources.ApplyResources(this.DeleteBarButton, "DeleteBarButton");
            this.DeleteBarButton.Glyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.DatabaseViewDelete;
            this.DeleteBarButton.Id = 7;
            this.DeleteBarButton.LargeGlyph = global::ELBETO.AsureID.DataMapping.Properties.Resources.DatabaseViewDelete;
            this.DeleteBarButton.Name = "DeleteBarButton";
            this.DeleteBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteBarButton_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ViewManagementRibbonPageGroup,
            this.DataMappingRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage1, "ribbonPage1");
            // 
            // ViewManagementRibbonPageGroup
            // 
            this.ViewManagementRibbonPageGroup.ItemLinks.Add(this.OpenBarButton);
            this.ViewManagementRibbonPageGroup.ItemLinks.Add(this.SaveBarButton);
            this.ViewManagementRibbonPageGroup.ItemLinks.Add(this.DeleteBarButton);
            this.ViewManagementRibbonPageGroup.Name = "ViewManagementRibbonPageGroup";
            this.ViewManagementRibbonPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.ViewManagementRibbonPageGroup, "ViewManagementRibbonPageGroup");
            // 
            // DataMappingRibbonPageGroup
            // 
            this.DataMappingRibbonPageGroup.ItemLinks.Add(this.AddDataSourceBarButton);
            this.DataMappingRibbonPageGroup.ItemLinks.Add(this.AddTableBarButton);
            this.DataMappingRibbonPageGroup.ItemLinks.Add(this.RemoveTableBarButton);
            this.DataMappingRibbonPageGroup.ItemLinks.Add(this.AddJoinBarButton);
            this.DataMappingRibbonPageGroup.ItemLinks.Add(this.RemoveLinkBarButton);
            this.DataMappingRibbonPageGroup.Name = "DataMappingRibbonPageGroup";
            this.DataMappingRibbonPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(this.DataMappingRibbonPageGroup, "DataMappingRibbonPageGroup");
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Name = "ribbonPage2";
            resources.ApplyResources(this.ribbonPage2, "ribbonPage2");
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.dataTableListControl2);
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.dbTableMappingControl1);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 253;
            // 
            // dataTableListControl2
            // 
            resources.ApplyResources(this.dataTableListControl2, "dataTableListControl2");
            this.dataTableListControl2.Name = "dataTableListControl2";
            // 
            // dbTableMappingControl1
            // 
            this.dbTableMappingControl1.Appearance.BackColor = System.Drawing.SystemColors.ControlDark;
            this.dbTableMappingControl1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.dbTableMappingControl1, "dbTableMappingControl1");
            this.dbTableMappingControl1.Name = "dbTableMappingControl1";
            // 
            // DataViewManagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "DataViewManagerForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
