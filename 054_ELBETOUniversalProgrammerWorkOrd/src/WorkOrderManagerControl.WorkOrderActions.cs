using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using ELBETO.PACSFormat;
using ELBETO.AsureID.AppData;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.Printing;
using DevExpress.XtraPrintingLinks;
using System.Linq;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    #region Classes
    /// <summary>
    /// Custom Work Order 
    /// </summary>
    public partial class WorkOrderManagerControl : UserControl, IUniversalEncoderControl, ICrossAppDomainProgressNotifier		
    {
        #region Private Methods
        #region GUI actions
        private void AddMiniWorkInstruction(IWorkOrderInstruction workInstruction)
        {
            var miniWorkInstCntrl = new MiniWorkInstructionControl(workInstruction);
            miniWorkInstCntrl.ModifyWorkInstruction += new EventHandler(miniWorkInstCntrl_ModifyWorkInstruction);
            miniWorkInstCntrl.Dock = DockStyle.Top;
            this.miniWorkOrderAreaXtraScrollableControl.Controls.Add(miniWorkInstCntrl);

            // Show the control in the work order panel (bring the control ahead of any controls behind the panel)
            miniWorkInstCntrl.BringToFront();
        }

        /// <summary>
        /// Fills a new data row with default values taken from the current work instructions.
        /// prevRowAutoIncrementInfo carries the last auto number issued per column from one row to
        /// the next. It is read before it is null-checked further down, so callers must pass a
        /// list, not null.
        /// </summary>
        private void InitializeNewRow(DataRow newRow, ref SortedList<String, ulong> prevRowAutoIncrementInfo)
        {
            List<string> addedFieldNames = new List<string>();

            newRow["WorkOrderID"] = DBNull.Value;
            newRow["Encode_Date"] = DBNull.Value;
            newRow["Encode_Count"] = 0;
            newRow["Encoded_Work_Instruction_Ids"] = DBNull.Value;

            foreach (WorkOrderInstruction workInstruction in WorkInstructions)
            {
                // Ignore work order instructions whose data types are custom (the exception are work order instructions
                // that use ELBETO Format specified for custom info)
                if (workInstruction.DataType == DataType.PACS || workInstruction.CustomInfo.UseElbetoAccessFormat == true)
                {
                    // Check for PIN entry first
                    if (workInstruction.SupportsPINEntry && !String.IsNullOrEmpty(workInstruction.DefaultPIN))
                    {
                        string columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("User PIN");
                        if (this.gridView1.Columns.ColumnByFieldName(columnName) != null)
                        {
                            newRow[columnName] = workInstruction.DefaultPIN;
                        }
                    }

                    // Check for FormatParams next
                    foreach (FormatParameter fp in workInstruction.FormatInfo.FormatParams)
                    {
                        string columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(fp.ParamName);

                        // Check if we've added a value for this field name already
                        if (addedFieldNames.Contains(columnName))
                        {
                            continue;
                        }

                        // Check if the corresponding column name exists in the grid view
                        if (this.gridView1.Columns.ColumnByFieldName(columnName) == null)
                        {
                            continue;
                        }

                        // Auto number rule: start from the value issued for the previous row, or
                        // from the table's column maximum if this column has no entry yet. Then
                        // move into the first sequence range that can hold the next value and add
                        // IncrementStep, unless the value was just moved to the start of a range.
                        if (fp.ParamType == FormatParamType.AutoNumber)
                        {
                            ulong? prevMaxValue;

                            if (prevRowAutoIncrementInfo != null && prevRowAutoIncrementInfo.ContainsKey(columnName))
                            {
                                prevMaxValue = prevRowAutoIncrementInfo[columnName];
                            }
                            else
                            {
                                prevMaxValue = _dataManager.DynamicWorkOrderDataMan.GetColumnMaxValue(_currentWorkOrder.Name, columnName);

                                // UInt64.MaxValue is stored as a marker meaning "no value issued
                                // yet". It is overwritten below once a number is chosen, so it
                                // only lasts if this iteration exits early.
                                if (!prevRowAutoIncrementInfo.ContainsKey(columnName))
                                {
                                    prevRowAutoIncrementInfo.Add(columnName, UInt64.MaxValue);
                                }
                            }
                            
                            if (prevMaxValue.HasValue)
                            {
                                // The marker value, or a previous value at or above the parameter
                                // maximum, falls back to DefaultValue. That value is then stored,
                                // so the next row continues the sequence from it. For
                                // example, with MaxValue 999 and a previous value of 999, the row
                                // gets DefaultValue.
                                if (prevMaxValue.Value == UInt64.MaxValue || prevMaxValue.Value >= fp.MaxValue)
                                {                                    
                                    UpdateStatusBar(string.Format(Properties.Resources.MaxValue_0_ExceededForParam_1_RevertingToDefault, fp.MaxValue, fp.ParamName, fp.DefaultValue));
                                    newRow[columnName] = prevMaxValue = fp.DefaultValue;
                                    prevRowAutoIncrementInfo[columnName] = prevMaxValue.Value;
                                    addedFieldNames.Add(columnName);

                                    // Go on to next format parameter
                                    continue;
                                }
                            }

                            bool inValidRange = false;
                            bool isStartOfRange = false;

                            // Get the max value in the auto number sequences
                            foreach (AutoNumberSequence a in fp.NumberSequenceRanges)
                            {
                                if (!prevMaxValue.HasValue || prevMaxValue.Value < a.StartNumber)
                                {
                                    prevMaxValue = a.StartNumber;
                                    inValidRange = true;
                                    isStartOfRange = true;
                                    break;
                                }
                                else if (prevMaxValue.Value < a.EndNumber)
                                {
                                    inValidRange = true;
                                    break;
                                }
                            }

                            // None of the ranges can hold the next value, so DefaultValue is used
                            // and the step is not added.
                            if (!inValidRange)
                            {
                                UpdateStatusBar(Properties.Resources.AutoNumberSequenceError);
                                prevMaxValue = fp.DefaultValue;
                            }
                            else if(!isStartOfRange)
                            {
                                prevMaxValue += fp.IncrementStep;
                            }

                            // Store the new auto number for next time around
                            newRow[columnName] = prevRowAutoIncrementInfo[columnName] = prevMaxValue.Value;
                        }
                        else
                        {
                            // Since data column datatype is "long", the maximum default value 
                            // must be constrained to avoid exceptions
                            newRow[columnName] = (Int64)Math.Min(fp.DefaultValue, Int64.MaxValue);
                        }

                        addedFieldNames.Add(columnName);
                    }
                }
                // Handle Custom data types separately
                else
                {
                    string columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(workInstruction.CustomInfo.FieldName);
                    
                    // Check if the corresponding column name exists in the grid view
                    if (this.gridView1.Columns.ColumnByFieldName(columnName) != null)
                    {
                        newRow[columnName] = DBNull.Value;
                    }
                } // end custom info
            }
        }

        /// <summary>
        /// Shows a dialog from which the user can select work order to open
        /// </summary>
        /// <param name="user">User context</param>
        public void OpenWorkOrder(User user)
        {
            // Shows the open dialog. If the user's group record exists, the chosen work order's ID
            // must appear in the group's comma-separated WorkOrderID list. When no group record is
            // found, no access check is made.
            using (OpenWorkOrderDialog openWorkOrderDlg = new OpenWorkOrderDialog(this.WorkOrderManager))
            {
                if (openWorkOrderDlg.ShowDialog(this.ParentForm) == DialogResult.OK &&
                    openWorkOrderDlg.SelectedWorkOrder != null)
                {
                    User GroupUser = ELBETO.AsureID.AppData.DA.Group.Get(user.GroupID);
                    if (GroupUser != null)
                    {
                        if (!string.IsNullOrEmpty(GroupUser.WorkOrderID) &&
                            GroupUser.WorkOrderID.Split(',').Contains(openWorkOrderDlg.SelectedWorkOrder.ID.ToString()))
                        {
                            OpenWorkOrder(openWorkOrderDlg.SelectedWorkOrder.ID);
                        }
                        else
                        {
                            XtraMessageBox.Show(String.Format("User doesn't have access to workorder {0}", openWorkOrderDlg.SelectedWorkOrder.Name), Properties.Resources.Error);
                        }
                    }
                    else
                    {
                        OpenWorkOrder(openWorkOrderDlg.SelectedWorkOrder.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a work order by an ID
        /// </summary>
        /// <param name="workOrderID">ID of the work order</param>
        public void OpenWorkOrder(int workOrderID)
        {
            string workOrderXml = WorkOrderManager.GetWorkOrderXml(workOrderID);

            if (!String.IsNullOrEmpty(workOrderXml))
            {
                String errorMessage;

                // The field is set from the deserialized result even when that result is null, so
                // a failed open also clears the current work order.
                if ((_currentWorkOrder = WorkOrder.DeserializeWorkOrderData(workOrderXml, out errorMessage)) == null)
                {
                    XtraMessageBox.Show(errorMessage, Properties.Resources.Error);
                }
                else
                {
                    // The record is fetched before the UI update. Its GridLayout is used only when
                    // the data table exists, and woRec is dereferenced without a null check.
                    WorkOrderRecord woRec = ELBETO.AsureID.AppData.DA.iClassSeWorkOrders.GetByName(_currentWorkOrder.Name);
                    
                    // Use Invoke() instead of BeginInvoke() here to ensure that when the work order control returns,
                    // the necessary UI changes have been applied
                    this.InvokableControl.Invoke((MethodInvoker)delegate
                    {
                        if (_currentWorkOrder != null)
                        {
                            // Clear out any previous mini work instruction controls
                            this.miniWorkOrderAreaXtraScrollableControl.Controls.Clear();

                            foreach (WorkOrderInstruction wi in _currentWorkOrder.WorkInstructions)
                            {
                                AddMiniWorkInstruction(wi);
                            }

                            // The grid data is refreshed before the saved layout is applied, so
                            // the layout restores onto the columns that are actually present.
                            if (_dataManager.DynamicWorkOrderDataMan.TableExists(_currentWorkOrder.Name))
                            {
                                RefreshWorkOrderData();
                                LoadGridLayout(woRec.GridLayout);
                            }

                            // Upload applet dlls for all work instructions
                            UploadAppletDllsForAllWorkInstructions();   // the WorkOrder must be set in this method

                            OnUpdateRecentItems(workOrderID);
                        }

                        UpdateStatusInfo(); //The WorkOrder must be set in this method
                    });
                }
            }
        }
        
        /// <summary>
        /// Helper function to "uploadAppletDlls" for all work instructions
        /// </summary>
        private void UploadAppletDllsForAllWorkInstructions()
        {
            List<string> pluginNameList = new List<string>();
            for (int i = 0; i < _currentWorkOrder.WorkInstructions.Count; i++)
            {
                IWorkOrderInstruction wi = _currentWorkOrder.WorkInstructions[i];
                
                if (PluginManager.Instance.PluginList.ContainsKey(wi.PluginID))
                {
                    string pluginName = PluginManager.Instance.PluginList[wi.PluginID].PluginName;
                    
                    // Find the corresponding plugin in the menu
                    foreach (PluginListItem item in this.selectedTechnologyComboBox.Properties.Items)
                    {
                        if (item.PluginID == wi.PluginID && !pluginNameList.Contains(item.Name))
                        {
                            pluginNameList.Add(item.Name);

                            // The selection is changed only for instruction 0, and only when its
                            // plugin has a menu item. The combo box ends up showing the first
                            // instruction's technology.
                            if (i == 0 && this.selectedTechnologyComboBox.SelectedItem != item)
                            {
                                this.selectedTechnologyComboBox.SelectedItem = item;
                            }                        
                            break;
                        }
                    }                    
                }
            }
            StartUploadingPluginAppletDllsToSamThread(pluginNameList);
        }
        
        /// <summary>
        /// Show a dialog from which the user can select a file path 
        /// to which the current work order should be saved
        /// </summary>
        public void SaveWorkOrder(Boolean saveAs)
        {
            // When no work order is open, a new empty one is filled and saved.
            SaveWorkOrder(saveAs, _currentWorkOrder != null ? _currentWorkOrder : new WorkOrder());
        }
                
        /// <summary>
        /// Modifies the given work order by putting whatever work instructions are currently in the Work Order Manager
        /// into that work order and saves it.  If the given work order is null, create a new work order.
        /// </summary>
        public void SaveWorkOrder(Boolean saveAs, WorkOrder workOrder)
        {
            // Instructions that are not WorkOrderInstruction are added as null because of the "as"
            // cast.
            workOrder.WorkInstructions.Clear();

            foreach (IWorkOrderInstruction wi in this.WorkInstructions)
            {
                workOrder.WorkInstructions.Add(wi as WorkOrderInstruction);
            }

            // The existing name is reused only for a plain save of a named work order. Save-as, an
            // unnamed work order or no open work order all show the name dialog.
            if (_currentWorkOrder != null && saveAs == false && String.IsNullOrEmpty(this._currentWorkOrder.Name) == false)
            {
                // Use the currently defined name, just overwrite it.
                workOrder.Name = _currentWorkOrder.Name;
            }
            else
            {
                using (SaveWorkOrderDialog saveWorkOrderDlg = new SaveWorkOrderDialog(this.WorkOrderManager))
                {
                    if (saveWorkOrderDlg.ShowDialog(this.ParentForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        workOrder.Name = saveWorkOrderDlg.WorkOrderSaveName;
                    }
                    else
                        return;
                }
            }

            if (String.IsNullOrEmpty(workOrder.Name) == false)
            {
                Boolean tableCreationRequired = false;

                // This becomes the current work order before the table and the save have
                // succeeded, so an error below still leaves it current.
                _currentWorkOrder = workOrder;

                // For an existing table, collect the columns the grid lacks: UInt64 columns for
                // format parameters, byte arrays for custom fields and a string column for the
                // PIN. Columns that already exist in the database are then removed from the list.
                if (_dataManager.DynamicWorkOrderDataMan.TableExists(workOrder.Name))
                {
                    // Data table already exists. Does it have all required columns?
                    List<DataColumn> columns = new List<DataColumn>();

                    foreach (WorkOrderInstruction wi in this.WorkInstructions)
                    {
                        // Custom data types don't have format parameters (such as AutoNumbers) 
                        // associated with them so skip them
                        // Handle this separately later.
                        if (wi.DataType == DataType.PACS || wi.CustomInfo.UseElbetoAccessFormat == true)
                        {
                            foreach (FormatParameter fp in wi.FormatInfo.FormatParams)
                            {
                                string columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(fp.ParamName);
                                if (this.gridView1.Columns.ColumnByFieldName(columnName) == null)
                                {
                                    columns.Add(new DataColumn(columnName, typeof(UInt64)));
                                }
                            }
                        }
                        // Handle Custom data types separately
                        else
                        {
                            string columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(wi.CustomInfo.FieldName);
                            if (this.gridView1.Columns.ColumnByFieldName(columnName) == null)
                            {
                                columns.Add(new DataColumn(columnName, typeof(Byte[])));
                            }
                        }

                        if (wi.SupportsPINEntry && !String.IsNullOrEmpty(wi.DefaultPIN))
                        {
                            string columnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("User PIN");
                            if (this.gridView1.Columns.ColumnByFieldName(columnName) == null)
                            {
                                columns.Add(new DataColumn(columnName, typeof(String)));
                            }
                        }

                        // GetCaseSensitiveColumnName returns a name only when the grid already has
                        // that column; otherwise the generated name is used. It is filtered
                        // out below when the database column exists.
                        string csnColumnName = this.CreateCsnNameForWorkInstruction(wi);
                        string caseSensitiveColumnName = GetCaseSensitiveColumnName(csnColumnName) ?? csnColumnName;
                        if (!String.IsNullOrEmpty(caseSensitiveColumnName))
                        {
                            columns.Add(new DataColumn(caseSensitiveColumnName, typeof(String)));
                        }
                    }

                    if (columns.Count > 0)
                    {
                        // Check if the columns we need don't already exist (if they exist
                        // and we try to add them, AddColumnsToTable will raise an exception)
                        for (int i=columns.Count-1; i>=0; i--)
                        {
                            if (_dataManager.DynamicWorkOrderDataMan.ColumnExists(workOrder.Name, columns[i].ColumnName))
                            {
                                columns.RemoveAt(i);
                            }
                        }

                        // If the columns cannot be added, the method stops before the XML is
                        // saved.
                        if (!_dataManager.DynamicWorkOrderDataMan.AddColumnsToTable(workOrder.Name, columns))
                        {
                            UpdateStatusBar(String.Format("{0}: {1} \"{2}\"", Properties.Resources.Error, "Error adding new columns to Work Order {0}.", workOrder.Name));
                            return;
                        }
                    }
                }
                else
                {
                    tableCreationRequired = true;
                }

                StringBuilder sb = new StringBuilder();
                using (StringWriter writer = new StringWriter(sb))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(WorkOrder));
                    ser.Serialize(writer, workOrder);

                    int workOrderID;
                    // The work order is saved as XML first. The data table is created, or the grid
                    // data refreshed, only after that save succeeds.
                    if (this.WorkOrderManager.SaveWorkOrder(workOrder.Name, sb.ToString(), out workOrderID) == false)
                    {
                        UpdateStatusBar(String.Format("{0}: {1}", Properties.Resources.Error, Properties.Resources.UnableSaveWorkOrder));
                        return;
                    }
                    else
                    {
                        if (tableCreationRequired)
                        {
                            // A new table also gets its first record through
                            // CreateWorkOrderDataTable(WorkOrder).
                            this.CreateWorkOrderDataTable(workOrder);
                        }
                        else
                        {
                            this.RefreshWorkOrderData();
                        }

                        this.OnUpdateRecentItems(workOrderID);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a grid column by name, ignoring case, and returns its exact FieldName, or null
        /// if there is none. ToLower uses the current culture.
        /// </summary>
        private string GetCaseSensitiveColumnName(string columnName)
        {
            string loweredColName = columnName.ToLower();
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in gridView1.Columns)
            {
                if (col.FieldName.ToLower() == loweredColName)
                {
                    return col.FieldName;
                }
            }

            return null;
        }
        /// <summary>
        /// Renames a work order to a new name
        /// </summary>
        /// <param name="selectedWorkOrder">Work order to rename</param>
        /// <param name="newWorkOrderName">New name of work order</param>
        /// <returns>true if successful, false if not</returns>
        public bool RenameWorkOrder(WorkOrderRecord selectedWorkOrder, string newWorkOrderName)
        {
            // The old name is copied before the rename, so the check below can tell whether the
            // open work order is the one being renamed.
            string previousWorkOrderName = (string)selectedWorkOrder.Name.Clone();
            
            if (this.WorkOrderManager.Rename(selectedWorkOrder, newWorkOrderName))
            {
                if (_currentWorkOrder != null && _currentWorkOrder.Name == previousWorkOrderName)
                {
                    // The grid's data table is renamed together with the work order, so later
                    // lookups by name still find the table.
                    _dtCurrentWorkOrder.TableName = _currentWorkOrder.Name = newWorkOrderName;
                    UpdateWorkOrderTitleBar();
                }

                OnUpdateRecentItems(selectedWorkOrder.ID);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Close all active work instructions
        /// </summary>
        public void CloseWorkOrder()
        {
            // The instruction panel, the current work order and the grid columns are cleared
            // first. Recent items are then reported with ID 0 and the status is reset so a new
            // work order can be created.
            this.miniWorkOrderAreaXtraScrollableControl.Controls.Clear();
            _currentWorkOrder = null;

            gridControl1.DataSource = null;
            gridView1.Columns.Clear();
            gridView1.RefreshData();

            UpdateWorkOrderTitleBar();

            OnUpdateRecentItems(0);

            this.CurrentStatus = WorkOrderStatus.AllowWorkOrderCreation;
        }

        /// <summary>
        /// Creates a new work order, closes any existing one
        /// </summary>
        public void CreateNewWorkOrder()
        {
            // Closing first means the added instruction starts a work order with no name.
            CloseWorkOrder();
            AddWorkInstruction();
        }

        #endregion

        #region Progress Notification Helper Methods
        /// <summary>
        /// Proxies progress dialog message strings
        /// to notifier dialog used for plugin import
        /// <param name="e">Event data: progress dialog messages and parameters</param>
        /// </summary>
        /// 
        private void ProgressDialogNotification(

            object sender, ProgressDialogEventArgs e)
        {
            // Forwards plugin upload progress, which can arrive on a worker thread, to the shared
            // _progressDlg.
            UpdateProgressDialog(_progressDlg, e.Message, (int)e.PercentComplete);
        }

        /// <summary>
        /// Helper method to update ProgressDialog window
        /// </summary>
        /// <param name="progressDlg">Reference to ProgressDlg window</param>
        /// <param name="message">Progress dialog message displayed</param>
        /// <param name="percentComplete">Widget indicating percent complete</param>
        private void UpdateProgressDialog(ProgressDialog progressDlg, string message, int percentComplete)
        {
            // Updates are skipped while the dialog has no handle or has been disposed, because
            // Invoke on a closed dialog would fail. A negative percentComplete changes only the
            // message.
            if (progressDlg != null &&
                progressDlg.IsHandleCreated &&
                !progressDlg.IsDisposed)
            {
                InvokableControl.Invoke((MethodInvoker)delegate
                {
                    if (percentComplete >= 0)
                    {
                        progressDlg.PercentComplete = (uint)percentComplete;
                    }
                    progressDlg.Message = message;
                    progressDlg.Refresh();
                });
            }
        }

        /// <summary>
        /// Helper method to close ProgressDialog window
        /// </summary>
        /// <param name="progressDlg">Reference to ProgressDlg window</param>
        /// <param name="closeResult">Dialog result intended to return upon closing window</param>
        private void CloseProgressDialog(ProgressDialog progressDlg, DialogResult closeResult)
        {
            if (progressDlg != null &&
                progressDlg.IsHandleCreated &&
                !progressDlg.IsDisposed)
            {
                // Closes the dialog on the UI thread, which ends its ShowDialog in
                // ImportPluginPackage.
                InvokableControl.Invoke((MethodInvoker)delegate
                {
                    progressDlg.Close();
                    progressDlg.DialogResult = closeResult;
                });
            }
        }

        #endregion

        #region Import Plug-in/Config Package Helper Methods
        /// <summary>
        /// Helper function to import Plug-in/Config package using Explorer package type
        /// </summary>
        /// <param name="packageType">package type to be installed (plugin package or configuration)</param>
        /// <param name="encoderName">the name of the encoder to refresh (if null, install the package to this client PC)</param>
        public void ImportPluginPackage(PackageInstallType packageType, string encoderName)
        {
            ImportPluginPackage(packageType, encoderName, false);
        }
        public void ImportPluginPackage(PackageInstallType packageType, string encoderName, bool refreshCredentialCounters)
        {
            // SAM connections are suspended while the user picks a package and it installs, and
            // resumed in finally, even when an error occurs.
            SuspendSamConnections(
                new EventHandler(delegate(object internalSender, EventArgs args)
                {
                    try
                    {
                        // show a dialog box to let the user choose the plugin package (*.ise) file path
                        InvokableControl.Invoke((MethodInvoker)delegate
                        {
                            OpenFileDialog openDlg = this.FileOpenDialog;
                            openDlg.Filter = "iCLASS SE Encoder Files (*.ise)|*.ise|All Files (*.*)|*.*";
                            if (openDlg.ShowDialog(this) == DialogResult.OK)
                            {
                                // The chosen file is imported with overwriteExisting set to false.
                                ImportPluginPackage(packageType, openDlg.FileName, false, encoderName, refreshCredentialCounters);
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                    finally
                    {
                        ResumeSamConnections();
                    }
                }));
        }

        /// <summary>
        /// Starts the install on a worker thread, then blocks the UI thread in a modal progress
        /// dialog until the worker closes it. overwriteExisting is not passed on; the package info
        /// always gets false.
        /// </summary>
        public void ImportPluginPackage(PackageInstallType packageType, string packagePath, Boolean overwriteExisting, string encoderName, bool refreshCredentialCounters)
        {
            // launch separate thread to import the plugin
            Thread workerThread = new Thread(new ParameterizedThreadStart(ImportPluginPackageThread));
            workerThread.Name = @"Plugin Package Installation Thread";

            // start dialog in primary (main) thread
            String dialogTitle = packageType == PackageInstallType.Plugin ? Properties.Resources.InstallingPluginPackage : Properties.Resources.InstallingEncoderConfigPackage;

            // _progressDlg is assigned before the worker thread starts, and the thread is
            // started once the dialog is shown, so the dialog handle exists by then.
            using (_progressDlg = new ProgressDialog(dialogTitle))
            {
                _progressDlg.AllowCancel = false;
                _progressDlg.Text = dialogTitle;
                _progressDlg.Shown += delegate
                {
                    workerThread.Start(new PluginPackageInfo(packageType, packagePath, false, encoderName, refreshCredentialCounters));
                };
                _progressDlg.ShowDialog(this);
            }
        }        
        
        /// <summary>
        /// Executes "install plugin" functionality in a separate thread 
        /// </summary>
        /// <param name="objPackageInfo">Package information</param>
        private void ImportPluginPackageThread(Object objPackageInfo)
        {
            if (objPackageInfo != null && objPackageInfo is PluginPackageInfo)
            {
                try
                {
                    PluginPackageInfo packageInfo = objPackageInfo as PluginPackageInfo;
                    // This handler is subscribed for the duration of the install and removed in
                    // finally. Removing it with a new delegate to the same method works because
                    // delegates compare by target and method.
                    PluginManager.Instance.PluginUploadProgressNotification += new EventHandler<ProgressDialogEventArgs>(this.ProgressDialogNotification);

                    String errorMessage;
                    bool appRestartRequired = false;

                    if (InstallPluginPackage(packageInfo.PackageType, packageInfo.PackagePath, packageInfo.OverwriteExisting, packageInfo.EncoderName, out errorMessage, out appRestartRequired))
                    {
                        // When a restart is needed, the progress dialog is not closed here;
                        // Application.Restart ends the application.
                        if (appRestartRequired)
                        {
                            if (XtraMessageBox.Show(Properties.Resources.ApplicationRestartRequired, Properties.Resources.RestartApplication, MessageBoxButtons.OK, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                Application.Restart();
                            }
                        }
                        else
                        {
                            // These steps run in order on the UI thread: a final progress message,
                            // closing the dialog, the status bar, the status-changed event and,
                            // when requested, the credential counter refresh.
                            InvokableControl.Invoke((MethodInvoker)delegate
                            {
                                if (packageInfo.PackageType == PackageInstallType.ConfigurationData)
                                {
                                    if (packageInfo.RefreshCredentialCounter == true)
                                    {
                                        this.ProgressDialogNotification(this, new ProgressDialogEventArgs(Properties.Resources.RefreshingCounters, 100));
                                    }
                                    else
                                    {
                                        this.ProgressDialogNotification(this, new ProgressDialogEventArgs(Properties.Resources.RefreshingKeys, 100));
                                    }
                                }

                                CloseProgressDialog(_progressDlg, DialogResult.OK);

                                UpdateStatusBar(Properties.Resources.PackageInstallSuccessful);

                                // Raise the work order status changed event so we know to refresh 
                                // our dynamic menus possibly
                                if (this.WorkOrderStatusChanged != null)
                                {
                                    this.WorkOrderStatusChanged(this, new WorkOrderStatusChangedEventArgs(this.CurrentStatus));
                                }

                                if (packageInfo.RefreshCredentialCounter == true)
                                {
                                    this.UpdateStatusInfo(StatusFlags.CredentialCounter, false);
                                }
                            });
                        }
                    }
                    else
                    {
                        InvokableControl.Invoke((MethodInvoker)delegate
                        {
                            XtraMessageBox.Show(errorMessage, Properties.Resources.Error);
                        });
                        CloseProgressDialog(_progressDlg, DialogResult.Cancel);
                    }
                }
                catch (Exception e)
                {
                    UpdateStatusBar(Properties.Resources.UnknownPackageInstallError);
                    Logging.Instance.LogException(this, TraceEventType.Error, e);
                    CloseProgressDialog(_progressDlg, DialogResult.Cancel);
                }
                finally
                {
                    PluginManager.Instance.PluginUploadProgressNotification -= new EventHandler<ProgressDialogEventArgs>(ProgressDialogNotification);
                }
            }
        }
        #endregion

        #region CreateWorkOrderDataTable (creates a data table with columns corresponding to data elements for this work order)

        public void CreateWorkOrderDataTable(WorkOrder workOrder)
        {
            if (CreateWorkOrderDataTable(_dataManager, workOrder) == true)
            {
                this.RefreshWorkOrderData();
                AddRecord();
            }
        }

        /// <summary>
        /// Builds the work order's data table. The column list and the missing names it returns are
        /// not used here.
        /// </summary>
        public static bool CreateWorkOrderDataTable(IDataManager dataManager, WorkOrder workOrder)
        {
            ICollection<string> missingColumnNames;
            SortedList<string, DataColumn> columnList;

            return WorkOrder.CreateWorkOrderDataTable(dataManager, workOrder, out columnList, out missingColumnNames);
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Helper function used to safely obtain the SAM Communications mutex and 
        /// perform some type of encoding operation (protects calls from multiple 
        /// threads to interact with the ArtemisSam object)
        /// </summary>
        /// <returns>true if the mutex can be obtained, false if not</returns>
        private Boolean GetSamCommunicationMutex()
        {
            try
            {
                // Waits at most 15 seconds. A false result, from a timeout, an abandoned mutex or
                // another error, means the caller must not talk to the SAM and must not release
                // the mutex.
                return _samCommMutex.WaitOne(15000);
            }
            catch (AbandonedMutexException)
            {
                return false;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Verbose, ex);
                return false;
            }
        }

        /// <summary>
        /// Helper function used to safely release the SAM Communications mutex 
        /// after communicating data to the SAM the perform some type of 
        /// encoding operation (protects calls from multiple threads to 
        /// interact with the ArtemisSam object)
        /// </summary>
        private void ReleaseSamCommunicationMutex()
        {
            // Must be called only by the thread that got the mutex; ReleaseMutex throws otherwise.
            if (_samCommMutex != null) _samCommMutex.ReleaseMutex();
        }
        #endregion

        #region Event Handling
        private void OnSelectedEncoderChanged()
        {
            // The event is raised only when someone is listening and an encoder is selected.
            // Sector security is always reported as not available.
            if ((SelectedEncoderChanged != null) && (selectedEncoderComboBox.SelectedItem != null))
            {
                string encoderName = selectedEncoderComboBox.SelectedItem.ToString();
                
                string sectorSecurity = Properties.Resources.NotAvailable;
                string samFirmwareVersion = Properties.Resources.NotAvailable;

                if (!String.IsNullOrEmpty(encoderName))
                {
                    try
                    {
                        // Reading the SAM version opens a dispatcher for the encoder. On any
                        // failure the error is logged and the version stays "not available"; the
                        // event is still raised.
                        using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
                        {
                            using (ArtemisSam artemisSam = dispatcher.GetArtemisSam())
                            {
                                SamVersionInfo info = artemisSam.GetVersionInfo();
                                // The version is formatted as "major.minor" from the first two
                                // bytes.
                                samFirmwareVersion = info.Version[0].ToString() + "." + info.Version[1].ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                }

                SelectedEncoderChangedArgs args = new SelectedEncoderChangedArgs(encoderName, sectorSecurity, samFirmwareVersion);
                SelectedEncoderChanged(this, args);
            }
        }

        private void OnUpdateRecentItems(int workOrderID)
        {
            // MostRecentlyOpenedWorkOrderID is set only when there is a listener. 0 means no work
            // order.
            if (this.UpdateRecentItems != null)
            {
                this.MostRecentlyOpenedWorkOrderID = workOrderID;
                this.UpdateRecentItems(this, EventArgs.Empty);
            }
        }

        private void PopulateAvailableEncodersCombobox()
        {
            this.selectedEncoderComboBox.Properties.Items.Clear();

            List<string> availableReaders = UEReaderManager.GetAvailableReaders();
            this.selectedEncoderComboBox.Properties.Items.AddRange(availableReaders);
            
            // If the previously used encoder is available, make it the default selection (else pick the first)
            if (this.selectedEncoderComboBox.Properties.Items.Contains(LastSelectedEncoder))
            {
                this.selectedEncoderComboBox.SelectedItem = LastSelectedEncoder;
            }
            else if (this.selectedEncoderComboBox.Properties.Items.Count > 0)
            {
                this.selectedEncoderComboBox.SelectedIndex = 0;
            }

            OnAvailableEncodersUpdatedEvent(availableReaders);
        }

        private void OnAvailableEncodersUpdatedEvent(List<string> Encoders)
        {
            if (this.AvailableEncodersUpdatedEvent != null)
            {
                this.AvailableEncodersUpdatedEvent(this, new AvailableEncodersUpdatedEventArgs(Encoders));
            }   
        }
        #endregion
        #endregion

        #region Layout To Populate the Grid from the work order stored in the database
        private void LoadGridLayout(byte[] layoutBytes)
        {
            OptionsLayoutGrid olGrid = new OptionsLayoutGrid();
            // The layout version comes from the current grid, so the restore options match those
            // used when saving. Any restore error, including a null layout, is logged and the grid
            // keeps its current layout.
            olGrid.LayoutVersion = gridView1.OptionsLayout.LayoutVersion;
            olGrid.StoreAppearance = true;
            olGrid.StoreAllOptions = true;
            olGrid.StoreVisualOptions = true;
            olGrid.StoreDataSettings = true;
            olGrid.Columns.StoreAllOptions = true;
            olGrid.Columns.StoreAppearance = true;
            olGrid.Columns.StoreLayout = true;
            try
            {
                using (MemoryStream mStream = new MemoryStream(layoutBytes))
                {
                    gridView1.RestoreLayoutFromStream(mStream, olGrid);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        
        }

        /// <summary>
        /// Saves the grid layout into the current work order's database record. A missing record or
        /// no open work order ends up in the catch block and is logged.
        /// </summary>
        private void SaveGridLayout()
        {
            try
            {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        OptionsLayoutGrid olGrid = new OptionsLayoutGrid();
                        olGrid.LayoutVersion = gridView1.OptionsLayout.LayoutVersion;
                        olGrid.StoreAppearance = true;
                        olGrid.StoreAllOptions = true;
                        olGrid.StoreVisualOptions = true;
                        olGrid.StoreDataSettings = true;
                        olGrid.Columns.StoreAllOptions = true;
                        olGrid.Columns.StoreAppearance = true;
                        olGrid.Columns.StoreLayout = true;

                        gridView1.SaveLayoutToStream(ms, olGrid);
                        WorkOrderRecord woRec = ELBETO.AsureID.AppData.DA.iClassSeWorkOrders.GetByName(this.CurrentWorkOrder.Name);
                        Console.WriteLine("Saving the Grid View Layout for work order: {0}", CurrentWorkOrder.Name);
                        woRec.GridLayout = ms.ToArray();
                        ELBETO.AsureID.AppData.DA.iClassSeWorkOrders.Update(woRec);
                    }
             }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }
        #endregion

        #region ICrossAppDomainProgressNotifier members
        /// <summary>
        /// Callback used from AppDomain to notify the control of encode operation progress and message updates
        /// </summary>
        /// <param name="message">The message provided by the encode operation the delegate instance refers to</param>
        /// <param name="percentComplete">The progress of the encode operation in question</param>
        public void Notify(string message, uint percentComplete)
        {
            if (_encodingProgressDlg != null &&
                !_encodingProgressDlg.IsDisposed)
            {
                InvokableControl.Invoke((MethodInvoker)delegate
                {
                    // A string Tag on the encoding dialog is shown as a header above each progress
                    // message, with a blank line between.
                    if (_encodingProgressDlg.Tag != null && _encodingProgressDlg.Tag is String)
                    {
                        _encodingProgressDlg.Message = (_encodingProgressDlg.Tag as String) + System.Environment.NewLine + System.Environment.NewLine + message;
                    }
                    else
                    {
                        _encodingProgressDlg.Message = message;
                    }
                    _encodingProgressDlg.PercentComplete = percentComplete;
                });
            }
        }
        #endregion
    }
    #endregion
}
