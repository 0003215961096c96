/*
 * Event handlers and helpers for a WinForms/DevExpress control that edits and runs work orders. It
 * lets a technology plugin rewrite one work instruction, edits and validates the dynamic
 * work-order data grid, uploads plugin applet DLLs, key files and config files to the selected
 * encoder's SAM, installs packages, and imports or exports work orders. Long operations start a
 * background thread and then show a modal progress dialog from the UI thread. The worker closes
 * that dialog when it finishes, which lets ShowDialog return. The progress dialogs live in the
 * shared fields _samOpProgressDlg and _progressDlg, and SAM work is bracketed by
 * SuspendSamConnections and ResumeSamConnections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;
using DevExpress.XtraEditors;
using ELBETO.UniversalProgrammer.Core;
using System.Drawing;
using ELBETO.UniversalProgrammer.WorkOrderControl.Properties;
using System.Runtime.Remoting;
using System.Diagnostics;
namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// Control for users to execute and manage work order instructions.
    /// </summary>
    public partial class WorkOrderManagerControl : UserControl, IUniversalEncoderControl, ICrossAppDomainProgressNotifier
    {
        #region Mini Work Instruction Control Events
        /// <summary>
        /// Lets the owning plugin edit the instruction behind the clicked mini control, giving the
        /// plugin only the instructions that come before it, and saves the work order if the user
        /// confirms the change.
        /// </summary>
        private void miniWorkInstCntrl_ModifyWorkInstruction(object sender, EventArgs e)
        {
            IWorkOrderInstruction currentWorkInst = (sender as MiniWorkInstructionControl).WorkInstruction;
            // The plugin is looked up by the instruction's PluginID, so the instruction must
            // belong to a plugin that is currently in PluginList.
            var selectedPlugin = PluginManager.Instance.PluginList[currentWorkInst.PluginID];

            // Copies the list so that trimming it leaves WorkInstructions untouched.
            List<IWorkOrderInstruction> previousWorkInstructions = new List<IWorkOrderInstruction>(this.WorkInstructions);
            int currentWorkInstIndex = previousWorkInstructions.IndexOf(currentWorkInst);
            // Drops the current instruction and everything after it. For example, with [A, B, C,
            // D] and C at index 2, RemoveRange(2, 2) leaves [A, B].
            previousWorkInstructions.RemoveRange(currentWorkInstIndex, previousWorkInstructions.Count - currentWorkInstIndex);

            try
            {
                // Key references are synced before the execute info is built, so woeInfo reflects
                // the current instruction's keys.
                this.SyncElbetoAndReferencedCustomKeys(currentWorkInst);
                Cursor.Current = Cursors.WaitCursor;
                var woeInfo = this.BuildWorkOrderExecuteInfo();
                // A null result means the edit produced nothing to save, and the save prompt is
                // skipped.
                IWorkOrderInstruction newWorkInst = selectedPlugin.EditWorkOrderInstruction(previousWorkInstructions, currentWorkInst, woeInfo);
                if (newWorkInst != null && XtraMessageBox.Show(Resources.WorkOrderModifiedSavePrompt, Resources.SaveCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The upload helpers are started before SaveWorkOrder. Their boolean results
                    // are used only to decide whether KeysModified is raised.
                    bool newCustomerKeysAdded = this.StartNewCustomKeyUploadThread(woeInfo.KeyRef.NewCustomerKeys);
                    bool newKeySetsAdded = this.StartNewKeySetUploadThread(woeInfo.KeyRef.NewKeySets);
                    // The work order is saved before the mini control receives the new
                    // instruction.
                    this.SaveWorkOrder(false);
                    (sender as MiniWorkInstructionControl).WorkInstruction = newWorkInst;
                    // KeysModified fires only when at least one new customer key or key set was
                    // queued, and only if something is subscribed.
                    if ((newCustomerKeysAdded || newKeySetsAdded) && KeysModified != null)
                        KeysModified(this, new EventArgs());
                }
            }
            catch (RemotingException re)
            {
                // Only RemotingException is caught and logged here. Other exceptions propagate,
                // but the finally block still restores the cursor.
                Logging.Instance.LogException(this, TraceEventType.Error, re);
                return;
            }
            finally { Cursor.Current = Cursors.Default; }
        }
        #endregion


        #region Control Events
        private void WorkOrderManagerControl_Load(object sender, EventArgs e)
        {
            // Makes selected rows in the counters grid look like row headers when the grid loses
            // focus.
            this.activeCountersVGridControl.Appearance.HideSelectionRow.Assign(activeCountersVGridControl.ViewInfo.PaintAppearance.RowHeaderPanel);
            _invokableControl = this;
        }

        /// <summary>
        /// Ellipsis button of a custom-data column: opens the ICustomDataPlugin stored in the
        /// button's Tag and writes the returned bytes back to the focused cell.
        /// </summary>
        private void customColumnEditor_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                // Only a byte[] cell value is passed to the dialog. Anything else, including
                // DBNull, is passed as null.
                object value = gridView1.GetFocusedValue();
                byte[] bytesFromCustomSettings;
                // The cell is updated only when the dialog returns true. Otherwise the existing
                // value stays.
                if ((e.Button.Tag as ICustomDataPlugin).ShowDialogForCustomDataEntry(this.ParentForm, value != null && value is byte[] ? value as byte[] : null, out bytesFromCustomSettings))
                    gridView1.SetFocusedValue(bytesFromCustomSettings);
            }
        }

        /// <summary>
        /// Turns text typed into a custom-data cell into bytes through the plugin in the editor's
        /// Tag. Setting Handled stops the editor's default parsing.
        /// </summary>
        private void customColumnEditor_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Non-string values, or editors without a plugin Tag, fall through to normal parsing.
            if (e.Value != null && e.Value is string && (sender as TextEdit).Properties.Tag is ICustomDataPlugin)
            {
                e.Value = ((sender as TextEdit).Properties.Tag as ICustomDataPlugin).GetBytesFromDisplayValue(e.Value.ToString());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pushes the edited row back through the dynamic data manager, keyed on the WorkOrderID
        /// column.
        /// </summary>
        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // The view row handle is mapped to a data-source index because sorting or filtering
            // makes the two differ.
            _dataManager.DynamicWorkOrderDataMan.UpdateRecords(_dtCurrentWorkOrder, "WorkOrderID", gridView1.ViewRowHandleToDataSourceIndex(e.RowHandle));
        }

        /// <summary>
        /// Shows a print date stored as DateTime ticks in the general "G" format of the current
        /// culture.
        /// </summary>
        private void printDateTextEditor_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // DBNull cells are left for the editor's default display.
            if (e.Value != DBNull.Value)
            {
                try
                {
                    // Ticks outside DateTime's range throw. In that case Handled stays false, the
                    // raw value is displayed, and the error is logged.
                    e.Value = (new DateTime(Convert.ToInt64(e.Value))).ToString("G");
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }
        }

        /// <summary>
        /// The encoder is switched first, so UpdateStatusInfo reads the new encoder's state.
        /// </summary>
        private void selectedEncoderComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnSelectedEncoderChanged();
            this.UpdateStatusInfo();
        }

        /// <summary>
        /// Reacts to a new technology only while an encoder is selected. It remembers the plugin
        /// name and tells subscribers through PluginStatusChanged.
        /// </summary>
        private void selectedTechnologyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.SelectedEncoderName))
            {
                var newPlugin = selectedTechnologyComboBox.SelectedItem as PluginListItem;
                this.LastSelectedPluginName = newPlugin.Name;

                // Applet DLLs are pushed to the SAM here only while _isLoaded is false.
                if (!_isLoaded)
                {
                    this.StartUploadingPluginAppletDllsToSamThread(new List<string>() { newPlugin.Name });
                }

                this.UpdateStatusInfo();
                if (this.PluginStatusChanged != null)
                {
                    try
                    {
                        // A wait cursor is shown because the subscribers run synchronously on the
                        // UI thread.
                        Cursor.Current = Cursors.WaitCursor;
                        this.PluginStatusChanged(this, EventArgs.Empty);
                    }
                    finally { Cursor.Current = Cursors.Default; }
                }
            }
        }

        /// <summary>
        /// Checks whether every named plugin's applet DLLs are already on the selected encoder's
        /// SAM, and if any are not, uploads them on a worker thread behind a modal, non-cancellable
        /// progress dialog.
        /// </summary>
        public void StartUploadingPluginAppletDllsToSamThread(List<string> pluginNames)
        {
            // Does nothing without a selected encoder or with a null or empty list.
            if (!String.IsNullOrEmpty(this.SelectedEncoderName)
                && pluginNames != null && pluginNames.Count > 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                bool dllsExist = false;
                // Stops at the first plugin whose DLLs are missing. If all of them exist,
                // dllsExist ends true and nothing is uploaded.
                foreach (var pluginName in pluginNames)
                {
                    dllsExist = PluginManager.Instance.AppletDllsExistOnSam(this.SelectedEncoderName, pluginName);
                    if (!dllsExist)
                        break;
                }
                Cursor.Current = Cursors.Default;

                if (!dllsExist)
                {
                    // The thread receives the whole list, so plugins that were already present are
                    // passed to the upload as well.
                    var samDllUploadThread = new Thread(SamDllUploadThread) { Name = "SAM Dll Uploading Thread" };
                    samDllUploadThread.Start(pluginNames);

                    using (_samOpProgressDlg = new ProgressDialog(Resources.InstallingPluginPackage))
                    {
                        _samOpProgressDlg.AllowCancel = false;
                        // The dialog text names only the first plugin in the list.
                        _samOpProgressDlg.Text = String.Format(Resources.Loading_0_Technology, pluginNames[0]);
                        // Blocks the UI until SamDllUploadThread closes the dialog in its finally
                        // block.
                        _samOpProgressDlg.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Worker body for the DLL upload. It runs the upload inside SuspendSamConnections and
        /// ignores any argument that is not a List&lt;string&gt;.
        /// </summary>
        private void SamDllUploadThread(object pluginNameListObj)
        {
            if (pluginNameListObj != null && pluginNameListObj is List<string>)
            {
                List<string> pluginNameList = pluginNameListObj as List<string>;
                this.SuspendSamConnections((object eventSender, EventArgs eventArgs) =>
                {
                    try
                    {
                        // Subscribes to upload progress so the plugin manager's messages appear in
                        // the open dialog. The finally block removes the subscription again so
                        // handlers do not pile up across uploads.
                        PluginManager.Instance.PluginUploadProgressNotification += ChangeAppletDllUploadProgressDialogMessage;
                        this.UploadPluginDllsToSam(pluginNameList, true);
                    }
                    catch (Exception ex)
                    {
                        // Failures are logged as Critical. The dialog is closed in either case.
                        Logging.Instance.LogException(this, TraceEventType.Critical, ex);
                    }
                    finally
                    {
                        PluginManager.Instance.PluginUploadProgressNotification -= ChangeAppletDllUploadProgressDialogMessage;
                        // Closes with OK whatever the outcome, so the modal ShowDialog always
                        // returns once the upload ends.
                        this.CloseProgressDialog(_samOpProgressDlg, DialogResult.OK);
                        this.ResumeSamConnections();
                    }
                });
            }
        }

        /// <summary>
        /// Uploads each plugin's applet DLLs in list order and stops at the first error. When
        /// clearOutAndRetryOnOutOfMemory is true, an out-of-memory result first clears
        /// non-essential assemblies and then retries the whole list once.
        /// </summary>
        private AssemblyUploadResult UploadPluginDllsToSam(List<string> pluginNameList, bool clearOutAndRetryOnOutOfMemory)
        {
            // Holds the result of the latest plugin only. After a full loop it is the last
            // plugin's result, and it stays Succeeded for an empty list.
            AssemblyUploadResult combinedResult = AssemblyUploadResult.Succeeded;
            foreach (var pluginName in pluginNameList)
            {
                this.ChangeAppletDllUploadProgressDialogMessage(this, new ProgressDialogEventArgs(Resources.UploadingAppletDllsToSAM, 0));

                combinedResult = PluginManager.Instance.UploadAppletDllsToSam(this.SelectedEncoderName, pluginName);
                if (combinedResult == AssemblyUploadResult.InsufficientMemoryError)
                {
                    if (clearOutAndRetryOnOutOfMemory)
                    {
                        //There was not enough memory for all dlls, so try again after removing the non essential dlls.
                        this.ChangeAppletDllUploadProgressDialogMessage(this, new ProgressDialogEventArgs(Resources.RemovingAppletDllsFromSAM, 10));
                        PluginManager.Instance.ClearAllNonEssentialAssembliesFromSam(this.SelectedEncoderName);
                        // The retry passes false, so the recursion is at most one level deep, and
                        // it starts again from the first plugin.
                        return this.UploadPluginDllsToSam(pluginNameList, false);
                    }
                    else
                    {
                        // Running out of memory a second time ends the upload with a status-bar
                        // message.
                        this.UpdateStatusBar(Resources.InsufficientMemoryOnSAM);
                        return combinedResult;
                    }
                }
                else if (combinedResult == AssemblyUploadResult.OtherError)
                {
                    this.UpdateStatusBar(Resources.UnknownErrorUploadingAppletDllsToSAM);
                    return combinedResult;
                }
            }
            return combinedResult;
        }

        /// <summary>
        /// Updates the SAM progress dialog's message. It is called directly and also as a
        /// PluginUploadProgressNotification handler, both possibly from a worker thread.
        /// </summary>
        private void ChangeAppletDllUploadProgressDialogMessage(object sender, ProgressDialogEventArgs e)
        {
            // Invoke marshals the update onto the UI thread and waits for it to finish.
            this.InvokableControl.Invoke(new MethodInvoker(() =>
            {
                // The null check covers the case where no SAM progress dialog is open.
                if (_samOpProgressDlg != null)
                    _samOpProgressDlg.Message = e.Message;
            }));
        }

        private void gridControl1_EmbeddedNavigator_ButtonClick(object sender, DevExpress.XtraEditors.NavigatorButtonClickEventArgs e)
        {
            // Append and Remove use this control's own AddRecord and RemoveRecord. Handled
            // suppresses the grid's built-in action, while the other navigator buttons keep their
            // default behaviour.
            switch (e.Button.ButtonType)
            {
                case DevExpress.XtraEditors.NavigatorButtonType.Append:
                    this.AddRecord();
                    e.Handled = true;
                    break;

                case DevExpress.XtraEditors.NavigatorButtonType.Remove:
                    this.RemoveRecord();
                    e.Handled = true;
                    break;
            }
        }

        private void gridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            try
            {
                // Rows whose Encode_Count is above zero are greyed. DBNull or negative counts make
                // Convert.ToUInt64 throw, which is logged and leaves the row's style unchanged.
                if (Convert.ToUInt64(gridView1.GetRowCellValue(e.RowHandle, "Encode_Count")) > 0)
                    e.Appearance.ForeColor = System.Drawing.Color.Gray;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }

        /// <summary>
        /// Cell-level colouring for rows with Encode_Count above zero. Selected rows keep the
        /// selection colours so the selection stays visible, and other rows are drawn gray on
        /// white.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            object encodeCount = gridView1.GetRowCellValue(e.RowHandle, "Encode_Count");
            // DBNull is tested first because Convert.ToUInt64 cannot convert it.
            if (encodeCount != DBNull.Value && Convert.ToUInt64(encodeCount) > 0)
            {
                if (gridView1.GetSelectedRows().Contains(e.RowHandle))
                {
                    e.Appearance.ForeColor = gridView1.PaintAppearance.SelectedRow.ForeColor;
                    e.Appearance.BackColor = gridView1.PaintAppearance.SelectedRow.BackColor;
                }
                else
                {
                    e.Appearance.ForeColor = Color.Gray;
                    e.Appearance.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Rebuilds the encoder list and refreshes the status fields for the current encoder.
        /// </summary>
        private void refreshEncodersButton_Click(object sender, EventArgs e)
        {
            // Detaches the selection handler so that repopulating the combo box does not trigger
            // it once per change.
            selectedEncoderComboBox.SelectedIndexChanged -= selectedEncoderComboBox_SelectedIndexChanged;
            try
            {
                this.statusTextEdit.Text = String.Empty;
                this.versionTextEdit.Text = String.Empty;

                this.PopulateAvailableEncodersCombobox();
                // Status is refreshed before OnSelectedEncoderChanged here, which is the reverse
                // of the order in the selection handler.
                this.UpdateStatusInfo();

                // Raised exactly once, explicitly, in place of the suppressed selection events.
                this.OnSelectedEncoderChanged();
            }
            finally { selectedEncoderComboBox.SelectedIndexChanged += selectedEncoderComboBox_SelectedIndexChanged; }
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Installs a technology plugin package or a credit-configuration package for the given
        /// encoder. It returns true on success, and errorMessage receives a user message in every
        /// returned outcome, including success.
        /// </summary>
        internal bool InstallPluginPackage(PackageInstallType packageType, string packagePath, bool overwriteExisting, string encoderName, out string errorMessage, out bool restartRequired)
        {
            // Only the Technology branch can set restartRequired to true.
            restartRequired = false;
            switch (packageType)
            {
                case PackageInstallType.Technology:
                    string pluginName;
                    var installResult = PluginManager.Instance.InstallPluginPackage(this.DataManager.FormatManager, encoderName, packagePath, overwriteExisting, out pluginName, out restartRequired);
                    switch (installResult)
                    {
                        case PluginInstallResult.Success:
                            errorMessage = Resources.PackageInstallSuccessful;
                            this.LastSelectedPluginName = pluginName;
                            // The progress message is built from a fixed English string rather
                            // than a resource.
                            this.ProgressDialogNotification(this, new ProgressDialogEventArgs(String.Format("Loading \"{0}\" plugin.", pluginName), 0));

                            // When a restart is required, plugins are not reloaded and no
                            // PluginStatusChanged event is raised.
                            if (!restartRequired)
                            {
                                PluginManager.Instance.ReloadPlugins();
                                // The plugin list is rebuilt through Invoke so that the control
                                // changes happen on the UI thread.
                                this.InvokableControl.Invoke(new MethodInvoker(() => { this.LoadPluginList(); }));
                                if (this.PluginStatusChanged != null)
                                    this.PluginStatusChanged(this, EventArgs.Empty);
                            }
                            return true;

                        case PluginInstallResult.FileAlreadyExists:
                            // Invoke returns object, so the boxed bool from the prompt is
                            // type-checked before it is unboxed.
                            var result = this.InvokableControl.Invoke(new MethodInvokerReturnsBool(PromptToOverwriteExistingPlugin));
                            if (result != null && result is bool && (bool)result)
                            {
                                errorMessage = String.Empty;
                                // A confirmed overwrite repeats the install with overwriteExisting
                                // set to true. The nested call assigns both out parameters.
                                return this.InstallPluginPackage(packageType, packagePath, true, encoderName, out errorMessage, out restartRequired);
                            }
                            else
                            {
                                errorMessage = Resources.OperationCancelled;
                                return false;
                            }

                        case PluginInstallResult.ConfigMissingFile:
                            errorMessage = Resources.ConfigFileMissing;
                            return false;

                        case PluginInstallResult.ConfigMissingRevokedKeyFile:
                            errorMessage = Resources.PluginInstallNoSamHiveFileDefined;
                            return false;

                        default:
                            errorMessage = Resources.UnknownPackageInstallError;
                            return false;
                    }

                // A credit-configuration install refreshes only the credential counter part of the
                // status.
                case PackageInstallType.CreditConfiguration:
                    if (PluginManager.Instance.InstallEncoderConfigPackage(this.DataManager, encoderName, packagePath))
                    {
                        errorMessage = Resources.PackageInstallSuccessful;
                        this.UpdateStatusInfo(StatusFlags.CredentialCounter, true);
                        return true;
                    }
                    else
                    {
                        errorMessage = Resources.UnknownEncoderConfigInstallError;
                        return false;
                    }

                default:
                    // Package types other than the two handled above are rejected.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Runs on the UI thread through InvokableControl. OK means overwrite, while Cancel or
        /// closing the box declines.
        /// </summary>
        private bool PromptToOverwriteExistingPlugin()
        {
            if (XtraMessageBox.Show(Resources.PluginAlreadyInstalledError, Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                return true;
            return false;
        }

        /// <summary>
        /// Rejects a grid value that exceeds MaxValue for the matching format parameter of any
        /// dynamic or access-format instruction.
        /// </summary>
        private void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            foreach (var workInst in this.WorkInstructions)
            {
                if (workInst.DataType == DataType.Dynamic || workInst.CustomInfo.UseElbetoAccessFormat)
                {
                    foreach (var fp in workInst.FormatInfo.FormatParams)
                    {
                        // Parameter names are passed through CreateValidColumnName before being
                        // compared with the focused column's field name. For example, with
                        // MaxValue 255, entering 300 fails with "Value "300" exceeds maximum
                        // format value "255"".
                        if (_dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(fp.ParamName) == gridView1.FocusedColumn.FieldName
                            && e.Value != null && e.Value != DBNull.Value && Convert.ToDecimal(e.Value) > fp.MaxValue)
                        {
                            e.ErrorText = String.Format("Value \"{0}\" exceeds maximum format value \"{1}\"", e.Value, fp.MaxValue);
                            // Nothing sets Valid back to true, so one failing match is enough. If
                            // several match, the last ErrorText is the one shown.
                            e.Valid = false;
                        }
                    }
                }
            }
        }

        #endregion


        #region Internal Methods

        /// <summary>
        /// Lets the user pick one or more files. .ise files are installed as credit-configuration
        /// packages, and every other file is uploaded to the selected encoder's SAM as a key file
        /// or a config file.
        /// </summary>
        public void UploadCredentialCreditFile()
        {
            var fileOpenDlg = this.FileOpenDialog;
            fileOpenDlg.Multiselect = true;
            fileOpenDlg.Filter = "iCLASS SE Encoder Files (*.ise)|*.ise|XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            if (fileOpenDlg.ShowDialog(this) == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                foreach (string fileName in fileOpenDlg.FileNames)
                {
                    // EndsWith here is case-sensitive, so a file ending ".ISE" takes the upload
                    // branch.
                    if (fileName.EndsWith(".ise"))
                        this.ImportPluginPackage(PackageInstallType.CreditConfiguration, fileName, false, this.SelectedEncoderName, true);
                    else
                    {
                        this.UpdateStatusBar(Resources.UploadFilesToSam);
                        try
                        {
                            this.SuspendSamConnections((object internalSender, EventArgs args) =>
                            {
                                // The whole upload runs through Invoke, so it executes on the UI
                                // thread.
                                this.InvokableControl.Invoke(new MethodInvoker(() =>
                                {
                                    this.UpdateStatusBar(String.Format("{0} {1}", Resources.UploadingFile, Path.GetFileName(fileName)));
                                    int numberOfKeysAlreadyExisting = 0, numberOfNewKeysAdded = 0;
                                    // Starts as a failure, so a key load that throws keeps the
                                    // failure result and produces the generic error message.
                                    UploadResult uploadResult = UploadResult.CertificateUploadFailure;
                                    if (ConfigFileManager.IsKeyFile(fileName))
                                    {
                                        KeyLoader keyLoader = new KeyLoader(this.DataManager.KeyManager, this.SelectedEncoderName);
                                        try
                                        {
                                            // The checks are ordered: any already existing key
                                            // reports AlreadyLoadedRevokedKeys even if new keys
                                            // were also added. A successful load that adds no keys
                                            // leaves the failure default in place.
                                            if (!keyLoader.LoadKeysFromFile(fileName, out numberOfKeysAlreadyExisting, out numberOfNewKeysAdded))
                                                uploadResult = UploadResult.CertificateUploadFailure;
                                            else if (numberOfKeysAlreadyExisting > 0)
                                                uploadResult = UploadResult.AlreadyLoadedRevokedKeys;
                                            else if (numberOfNewKeysAdded > 0)
                                                uploadResult = UploadResult.Success;
                                        }
                                        catch (Exception ex)
                                        {
                                            Logging.Instance.LogEvent(this, TraceEventType.Error, "Error Loading Keys from file.");
                                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                        }
                                    }
                                    else
                                        uploadResult = ConfigFileManager.UploadConfigFile(this.DataManager.EncoderConfigDataMan, this.SelectedEncoderName, fileName);

                                    switch (uploadResult)
                                    {
                                        case UploadResult.Success:
                                            this.UpdateStatusBar(Resources.SuccessfullyUploadedFile);
                                            this.UpdateStatusInfo();
                                            break;

                                        case UploadResult.CreditStoredForLaterUse:
                                            this.UpdateStatusBar(Resources.CreditStoredForLaterUse);
                                            break;

                                        case UploadResult.CounterAlreadyLoaded:
                                            this.UpdateStatusBar(Resources.CounterAlreadyLoaded);
                                            break;

                                        case UploadResult.EncoderIdMismatch:
                                            this.UpdateStatusBar(Resources.EncoderIdMismatch);
                                            break;

                                        case UploadResult.AlreadyLoadedRevokedKeys:
                                            // The message includes the count of keys that already
                                            // existed.
                                            this.UpdateStatusBar(String.Format(Resources.RevokedKeyLoadingError, numberOfKeysAlreadyExisting));
                                            break;

                                        default:
                                            this.UpdateStatusBar(Resources.FailedToUploadConfigFile + "  " + Resources.SeeLogFileForDetails);
                                            break;
                                    }
                                }));
                            });
                        }
                        catch (Exception ex)
                        {
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        }
                        finally
                        {
                            // SAM connections are resumed once per uploaded file, even when the
                            // upload throws.
                            this.ResumeSamConnections();
                            Cursor.Current = Cursors.Default;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the engine ID of the SAM that SamAuthentication currently holds, not of
        /// SelectedEncoderName, or an empty string when there is no current SAM or it has no reader
        /// name.
        /// </summary>
        public string SelectedEncoderEngineID()
        {
            if (SamAuthentication.CurrentSam != null && !String.IsNullOrEmpty(SamAuthentication.CurrentSam.ReaderName))
            {
                return SamManager.GetSamEngineID(SamAuthentication.CurrentSam.ReaderName);
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Opens the work order export dialog.
        /// </summary>
        public void ExportWorkOrder()
        {
            // Does nothing when no work order is open. Otherwise the open work order is
            // preselected in the dialog.
            if (this.CurrentWorkOrder != null)
            {
                using (ExportWorkOrderDialog exportWorkOrderDlg = new ExportWorkOrderDialog(this.WorkOrderManager))
                {
                    exportWorkOrderDlg.SelectWorkOrderByName(this.CurrentWorkOrder.Name);
                    // Exporting continues only after OK with at least one work order selected.
                    if (exportWorkOrderDlg.ShowDialog(this.ParentForm) == DialogResult.OK
                            && exportWorkOrderDlg.SelectedWorkOrders != null && exportWorkOrderDlg.SelectedWorkOrders.Count > 0)
                    {
                        // Aborts with an information box when no encoder is selected or the
                        // selected encoder returns no engine ID.
                        if (String.IsNullOrEmpty(this.SelectedEncoderName) ||
                            (!String.IsNullOrEmpty(this.SelectedEncoderName) && String.IsNullOrEmpty(SamManager.GetSamEngineID(this.SelectedEncoderName))))
                        {
                            System.Windows.Forms.MessageBox.Show(Resources.WorkOrderExportMissingEncoder, Resources.WorkOrderExportMissingEncoderCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }

                        using (_progressDlg = new ProgressDialog())
                        {
                            // The worker loads each selected record's XML first, because the
                            // export reads WorkOrderData from those same records.
                            var exportThread = new Thread(() =>
                            {
                                try
                                {
                                    foreach (var workOrderRecord in exportWorkOrderDlg.SelectedWorkOrders)
                                        workOrderRecord.WorkOrderData = WorkOrderManager.GetWorkOrderXml(workOrderRecord.ID);

                                    if (ExportManager.ExportWorkOrdersAndRelatedKeyInfo(this, this.DataManager, this.SelectedEncoderName,
                                        exportWorkOrderDlg.SelectedWorkOrders,
                                        exportWorkOrderDlg.ExportCustomKeys, exportWorkOrderDlg.ExportFormats))
                                        this.UpdateStatusBar(Resources.ExportCompletedSuccessfully);
                                    else
                                        this.UpdateStatusBar(Resources.ExportFailed);
                                }
                                catch (Exception ex)
                                {
                                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                    this.UpdateStatusBar(Resources.ExportFailed);
                                }
                                finally
                                {
                                    // The worker closes the dialog through Invoke, which ends the
                                    // ShowDialog call below.
                                    this.Invoke(new MethodInvoker(() => { _progressDlg.Close(); }));
                                }
                            }) { Name = "Work Order Export Thread" };
                            // The thread starts before the dialog is shown, so the dialog's
                            // settings below are applied while the export may already be running.
                            exportThread.Start();

                            _progressDlg.Message = Resources.ExportingWorkOrders;
                            _progressDlg.StartProgressCycle(30000, 500);
                            _progressDlg.ShowDialog(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a file dialog which allows the user to import a work order package.
        /// </summary>
        public void ImportWorkOrderFromFile()
        {
            // Runs ExportManager.Import on a worker thread behind a modal progress dialog, then
            // opens the first imported work order.
            using (_progressDlg = new ProgressDialog())
            {
                var importThread = new Thread(() =>
                {
                    try
                    {
                        IList<int> orderRecordIDResults;
                        // A failed import reports an error and returns early. The finally block
                        // still closes the dialog.
                        if (!ExportManager.Import(this, this.DataManager, this.SelectedEncoderName, out orderRecordIDResults))
                        {
                            this.UpdateStatusBar(Resources.Error + ": " + Resources.ImportFailed);
                            return;
                        }
                        else if (orderRecordIDResults.Count > 0)
                        {
                            this.UpdateStatusBar(Resources.ImportCompletedSuccessfully);
                            foreach (var workOrderID in orderRecordIDResults)
                                this.OnUpdateRecentItems(workOrderID);
                            this.UpdateProgressDialog(_progressDlg, Resources.OpeningWorkOrder, (int)_progressDlg.PercentComplete);
                            this.OpenWorkOrder(orderRecordIDResults[0]);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are shown in a message box and logged, and the finally block
                        // still closes the progress dialog.
                        XtraMessageBox.Show("An error occurred during importing.  See log file for details.");
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                    finally
                    {
                        this.Invoke(new MethodInvoker(() => { _progressDlg.Close(); }));
                    }
                })
                { Name = "Work Order Import Thread" }; importThread.Start();

                _progressDlg.Message = Resources.ImportingWorkOrders;
                _progressDlg.StartProgressCycle(30000, 500);
                _progressDlg.ShowDialog(this);
            }
        }

        #endregion

        #region Docking Panel Events
        /// <summary>
        /// Both dock-panel handlers send the same payload, the panel's current size and its
        /// visibility as a string, whichever property changed.
        /// </summary>
        private void dockPanel1_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            if (this.DockPanelSelectedEventChanged != null)
            {
                var size = dockPanel1.Size;
                var visibility = dockPanel1.Visibility.ToString();
                this.DockPanelSelectedEventChanged(this, new DockPanelPropertiesEventArgs(size, visibility));
            }
        }

        /// <summary>
        /// Raised on every size change, and only while DockPanelSelectedEventChanged has a
        /// subscriber.
        /// </summary>
        private void dockPanel1_SizeChanged(object sender, EventArgs e)
        {
            if (this.DockPanelSelectedEventChanged != null)
            {
                var size = dockPanel1.Size;
                var visibility = dockPanel1.Visibility.ToString();
                this.DockPanelSelectedEventChanged(this, new DockPanelPropertiesEventArgs(size, visibility));
            }
        }
        #endregion
    }
}
