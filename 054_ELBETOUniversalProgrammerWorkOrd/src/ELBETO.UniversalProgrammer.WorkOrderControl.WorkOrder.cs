/*
 * Shows and manages the current work order and the encoder status in one control.
 * RefreshWorkOrderData makes sure the tracking columns exist in the stored table, loads it into
 * the grid, and sets editors and visibility from the work instructions. It then sets the flags in
 * CurrentStatus. The status methods read counters and applet version through the selected
 * technology plugin while holding the SAM communication mutex. They then marshal the results to
 * the UI through InvokableControl.Invoke. The remaining methods print or export the grid, write
 * default format files from resources, uninstall or reload plugins and refill the technology combo
 * box, and run the once-a-second card polling loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Data;
using System.Text;
using System.Resources;
using ELBETO.PACSFormat;

using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraPrinting;


namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public partial class WorkOrderManagerControl
    {
        /// <summary>
        /// Columns must be added to the stored table before GetDataForTable runs, so the DataTable
        /// bound to the grid already carries them. The later lookups by field name rely on the grid
        /// creating its columns from that bound table after Columns.Clear().
        /// </summary>
        public void RefreshWorkOrderData()
        {
            // Create list of columns that are part of the workinstruction.  Everything else
            // is extraneous and should not be displayed.  The extraneous columns are left
            // over from a previous work order.
            List<string> expectedColumns = new List<string>();

            // Clear all columns from the view.
            gridView1.Columns.Clear();

            // Add the Encoded_Work_Instruction_Ids column if it does not exist yet
            if (!_dataManager.DynamicWorkOrderDataMan.ColumnExists(CurrentWorkOrder.Name, "Encoded_Work_Instruction_Ids"))
            {
                // AddColumnsToTable takes a list, so a one-element list is built. A failure is
                // only logged and the refresh goes on with whatever columns the table has.
                List<DataColumn> columns = new List<DataColumn>();
                DataColumn encoded = new DataColumn("Encoded_Work_Instruction_Ids", typeof(string));
                columns.Add(encoded);
                if (!_dataManager.DynamicWorkOrderDataMan.AddColumnsToTable(
                        CurrentWorkOrder.Name,
                        columns))
                {
                    ELBETO.UniversalProgrammer.Base.Logging.Instance.
                        LogEvent(this, TraceEventType.Error,
                        string.Format("Unable to add {0} column to table {1}.",
                            "Encoded_Work_Instruction_Ids", CurrentWorkOrder.Name));
                }
            }

            // Add columns to data view that support this plugin version's work order
            foreach (WorkOrderInstruction workInstruction in WorkInstructions)
            {
                // Add column to data view for the encoded field tracker
                string caseSensitiveColName = CreateCsnNameForWorkInstruction(workInstruction);
                // Each instruction gets its own tracking column, named by
                // CreateCsnNameForWorkInstruction. The existence check keeps repeated refreshes
                // from adding the same column twice.
                if (!_dataManager.DynamicWorkOrderDataMan.ColumnExists(CurrentWorkOrder.Name, caseSensitiveColName))
                {
                    List<DataColumn> columns = new List<DataColumn>();
                    DataColumn encoded = new DataColumn(caseSensitiveColName, typeof(string));
                    columns.Add(encoded);
                    if (!_dataManager.DynamicWorkOrderDataMan.AddColumnsToTable(
                            CurrentWorkOrder.Name,
                            columns))
                    {
                        ELBETO.UniversalProgrammer.Base.Logging.Instance.
                             LogEvent(this, TraceEventType.Error,
                             string.Format("Unable to add {0} column to table {1}.",
                                          caseSensitiveColName, CurrentWorkOrder.Name));
                    }
                }
            }

            // Load data 
            _dtCurrentWorkOrder = _dataManager.DynamicWorkOrderDataMan.GetDataForTable(CurrentWorkOrder.Name);
            // From here on, gridView1 columns come from _dtCurrentWorkOrder, which also supplies
            // the row count used for the status flags at the end.
            gridControl1.DataSource = _dtCurrentWorkOrder;

            // Apply formatting to all columns that have format bits
            foreach (WorkOrderInstruction instruction in WorkInstructions)
            {

                // Only read-back instructions get custom editors. Every instruction, whatever its
                // type, still reaches the tracking-column step below.
                if (((instruction.InstructionType == WorkInstructionType.ReadBackCredential) || (instruction.InstructionType == WorkInstructionType.IClassReadBackCredential)))
                {
                    // The bit-format branch creates one column per format parameter. The other
                    // branch creates a single column named by CustomInfo.FieldName and edited
                    // through a custom data plugin.
                    if (instruction.DataType == DataType.PACSBits || instruction.CustomInfo.UseElbetoAccessFormat == true)
                    {
                        foreach (FormatParameter fpUI in instruction.FormatInfo.FormatParams)
                        {
                            // The name is added to expectedColumns before the grid lookup, so the
                            // column stays visible even when no editor is attached.
                            string localColumnName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(fpUI.ParamName);
                            // Enable ReadOnly to fields not expecting input
                            expectedColumns.Add(localColumnName);
                            if (gridView1.Columns.ColumnByFieldName(localColumnName) != null)
                            {
                                // Non-Int32 parameters are shown but cannot be edited or focused.
                                // Int32 parameters get an integer spin editor.
                                if (fpUI.ParamType != FormatParamType.Int32)
                                {
                                    gridView1.Columns[localColumnName].OptionsColumn.ReadOnly = true;
                                    gridView1.Columns[localColumnName].OptionsColumn.AllowFocus = false;
                                }
                                else
                                {
                                    //FORMATTED INTEGERS in storage and the work order are ALWAYS treated as decimal values.  Truncate the value as best possible.  
                                    //Integer is always enabled.  Hex is disabled for data input.
                                    RepositoryItemSpinEdit ctlBinary = new RepositoryItemSpinEdit();
                                    // With IsFloatValue false the spin editor takes whole numbers
                                    // only, so a stored value is edited as a decimal integer.
                                    ctlBinary.IsFloatValue = false;
                                    // The spin buttons appear only on the focused cell, not on
                                    // every row.
                                    gridView1.Columns[localColumnName].ShowButtonMode =
                                        DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
                                    gridView1.Columns[localColumnName].ColumnEdit = ctlBinary;
                                }
                            }
                        }

                        // A PIN-capable instruction adds one editable "User PIN" column on top of
                        // its format parameter columns.
                        if (instruction.SupportsPINEntry)
                        {
                            // The name goes through the same CreateValidColumnName mapping as the
                            // format parameters, so it matches the stored column name.
                            string pinColName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName("User PIN");

                            expectedColumns.Add(pinColName);

                            RepositoryItemTextEdit textEdit = new RepositoryItemTextEdit();
                            textEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                            // The mask accepts zero to twelve digits. For example "1234" and an
                            // empty value pass, while "12a4" or a thirteenth digit is rejected
                            // while typing.
                            textEdit.Mask.EditMask = @"[0-9]{0,12}";
                            textEdit.ReadOnly = false;
                            textEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            textEdit.AllowFocused = true;
                            textEdit.Mask.UseMaskAsDisplayFormat = true;
                            // The column is used through the indexer with no ColumnByFieldName
                            // check, so the bound table must already contain the PIN column.
                            gridView1.Columns[pinColName].ColumnEdit = textEdit;
                            gridView1.Columns[pinColName].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            gridView1.Columns[pinColName].OptionsColumn.AllowEdit = true;
                            gridView1.Columns[pinColName].OptionsColumn.AllowFocus = true;
                            gridView1.Columns[pinColName].OptionsColumn.ReadOnly = false;
                        }
                    }
                    else //Proprietary card data
                    {
                        // Proprietary data is held in a single column whose name comes from the
                        // instruction's custom field name.
                        string colName = _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(instruction.CustomInfo.FieldName);
                        // Enable ReadOnly to fields not expecting input
                        expectedColumns.Add(colName);
                        // A custom editor is attached only when the grid has the column and the
                        // plugin ID is registered. Otherwise the column keeps the grid's default
                        // editor.
                        if ((gridView1.Columns.ColumnByFieldName(colName) != null) && CustomDataPluginManager.CustomDataPluginTable.ContainsKey(instruction.CustomInfo.PluginID))
                        {
                            RepositoryItemButtonEdit customColumnEditor = new RepositoryItemButtonEdit();
                            // ParseEditValue converts what the user typed back into the stored
                            // cell value.
                            customColumnEditor.ParseEditValue += new ConvertEditValueEventHandler(customColumnEditor_ParseEditValue);

                            //Get the plugin instance and set properties
                            ICustomDataPlugin customPluginInstance = CustomDataPluginManager.CustomDataPluginTable[instruction.CustomInfo.PluginID];
                            // The plugin instance comes from a table keyed by PluginID. Two
                            // instructions with the same ID therefore share one instance, and the
                            // sizes from the later instruction are the ones left set.
                            customPluginInstance.NumBytes = instruction.GetCustomFileSize();
                            customPluginInstance.BlockSizeInBytes = instruction.GetBlockSize();

                            // Plugins with a data-entry dialog get an ellipsis button. The click
                            // handler finds the plugin through the button's Tag.
                            if (customPluginInstance.SupportsDialogForCustomDataEntry)
                            {
                                customColumnEditor.ButtonClick += new ButtonPressedEventHandler(customColumnEditor_ButtonClick);
                                customColumnEditor.Buttons[0].IsDefaultButton = true;
                                customColumnEditor.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
                                customColumnEditor.Buttons[0].Tag = customPluginInstance;
                            }
                            else
                            {
                                // Without a dialog, all buttons are removed so the cell acts as a
                                // plain text box.
                                customColumnEditor.Buttons.Clear();
                            }

                            // Display and edit both use the plugin's formatter, so a value looks
                            // the same whether or not the cell is being edited.
                            customColumnEditor.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                            customColumnEditor.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                            customColumnEditor.DisplayFormat.Format = customPluginInstance.GetCustomFormatter();
                            customColumnEditor.EditFormat.Format = customPluginInstance.GetCustomFormatter();
                            // A regex mask is applied only when the plugin allows cell editing and
                            // supplies a non-empty mask. Plugins that don't allow cell editing
                            // make the editor read-only.
                            if (customPluginInstance.SupportsGridCellEdit)
                            {
                                if (!string.IsNullOrEmpty(customPluginInstance.EditMask))
                                {
                                    customColumnEditor.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                                    customColumnEditor.Mask.EditMask = customPluginInstance.EditMask;
                                }
                            }
                            else
                            {
                                customColumnEditor.ReadOnly = true;
                            }
                            // The editor's Tag keeps the plugin so the event handlers can reach it
                            // later.
                            customColumnEditor.Tag = customPluginInstance; //Save reference for later use.
                            gridView1.Columns[colName].ColumnEdit = customColumnEditor;
                        }
                    }
                }

                // Make the encode tracking column read only
                string encodedColumnName = GetCaseSensitiveColumnName(CreateCsnNameForWorkInstruction(instruction));
                // When GetCaseSensitiveColumnName returns empty, the tracking column is left out
                // of expectedColumns. If it exists in the table, it is hidden by the loop below.
                if (!string.IsNullOrEmpty(encodedColumnName))
                {
                    expectedColumns.Add(encodedColumnName);
                    if (gridView1.Columns.ColumnByFieldName(encodedColumnName) != null)
                    {
                        gridView1.Columns[encodedColumnName].OptionsColumn.ReadOnly = true;
                        gridView1.Columns[encodedColumnName].OptionsColumn.AllowFocus = false;
                    }
                }
            }

            // Hide extraneous fields
            foreach (DataColumn column in _dtCurrentWorkOrder.Columns)
            {
                // Every table column that is neither one of the four fixed columns nor expected by
                // the current instructions is hidden. These are columns left over from other
                // instruction sets sharing the table.
                if (column.ColumnName != "WorkOrderID" &&
                    column.ColumnName != "Encode_Count"
                    && column.ColumnName != "Encoded_Work_Instruction_Ids"
                    && column.ColumnName != "Encode_Date"
                    && !expectedColumns.Contains(column.ColumnName))
                    gridView1.Columns[column.ColumnName].Visible = false;
            }

            // Three of the four fixed columns are hidden right after being spared, and Encode_Date
            // is hidden further down. The visible set is therefore exactly the expected columns
            // that exist in the grid.
            gridView1.Columns["WorkOrderID"].Visible = false;
            gridView1.Columns["Encode_Count"].Visible = false;
            gridView1.Columns["Encoded_Work_Instruction_Ids"].Visible = false;

            gridView1.Columns["WorkOrderID"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Encode_Count"].OptionsColumn.ReadOnly = true;
            gridView1.Columns["Encoded_Work_Instruction_Ids"].OptionsColumn.ReadOnly = true;

            gridView1.Columns["WorkOrderID"].OptionsColumn.AllowFocus = false;
            gridView1.Columns["Encode_Count"].OptionsColumn.AllowFocus = false;
            gridView1.Columns["Encoded_Work_Instruction_Ids"].OptionsColumn.AllowFocus = false;

            //Set encode date value ToString format
            RepositoryItemTextEdit printDateTextEditor = new RepositoryItemTextEdit();
            // FormatEditValue controls how the encode date is turned into display text.
            printDateTextEditor.FormatEditValue += new ConvertEditValueEventHandler(printDateTextEditor_FormatEditValue);
            printDateTextEditor.ReadOnly = true;
            gridView1.Columns["Encode_Date"].ColumnEdit = printDateTextEditor;
            gridView1.Columns["Encode_Date"].Visible = false;

            // RefreshData redraws the rows with the editors and visibility set above.
            gridView1.RefreshData();

            // Update the work order title bar in the main form
            UpdateWorkOrderTitleBar();

            // Work order creation is allowed when:
            // The work order has been properly initialized
            // Database operations are allowed
            WorkOrderStatus status = WorkOrderStatus.AllowWorkOrderCreation | WorkOrderStatus.AllowDbOperations;

            // Allow work order execution only if there are records in the work order
            if (_dtCurrentWorkOrder.Rows.Count > 0)
            {
                // Example: a table with three rows and a read-back instruction gives
                // AllowWorkOrderCreation, AllowDbOperations, AllowWorkOrderExecution and
                // AllowReadBack. An empty table gives only the first two.
                status |= WorkOrderStatus.AllowWorkOrderExecution;
                // Allow Read Back only if there is a credential read back instruction
                if (GetBestReadBackInstruction() != null)
                {
                    status |= WorkOrderStatus.AllowReadBack;
                }
            }
            // All four flags are rebuilt from scratch, so flags from an earlier work order are
            // dropped.
            CurrentStatus = status;
        }

        /// <summary>
        /// Scans every instruction in order: the last read-back instruction wins, and a later
        /// DiversifyCard clears the choice. For example [ReadBack, DiversifyCard] gives null, while
        /// [DiversifyCard, IClassReadBack] gives the IClassReadBack instruction.
        /// </summary>
        private IWorkOrderInstruction GetBestReadBackInstruction()
        {
            // Find the current read back instruction
            IWorkOrderInstruction readBackWi = null;
            foreach (IWorkOrderInstruction wi in WorkInstructions)
            {
                switch (wi.InstructionType)
                {
                    case WorkInstructionType.IClassReadBackCredential:
                        readBackWi = wi;
                        break;
                    case WorkInstructionType.ReadBackCredential:
                        readBackWi = wi;
                        break;
                    case WorkInstructionType.DiversifyCard:
                        readBackWi = null;
                        break;
                }
            }
            return readBackWi;
        }

        private string CreateCsnNameForWorkInstruction(IWorkOrderInstruction workInstruction)
        {
            // Uses the shared WorkOrder helper with DataManager, so the column names here match
            // those used elsewhere for the same instruction.
            return WorkOrder.CreateCsnNameForWorkInstruction(DataManager, workInstruction);
        }

        void UpdateWorkOrderTitleBar()
        {
            // With no subscriber, nothing is updated.
            if (TitleBarUpdate != null)
            {
                // The title reads "<title> - <name>" only when a work order with a non-empty name
                // is loaded. Otherwise just the base title is sent.
                if (CurrentWorkOrder != null && !string.IsNullOrEmpty(CurrentWorkOrder.Name))
                {
                    // Sending update event to parent.
                    TitleBarUpdate(this, new UpdateEvent(string.Format("{0} - {1}", Properties.Resources.WorkOrderManagerTitle, CurrentWorkOrder.Name)));
                }
                else
                {
                    TitleBarUpdate(this, new UpdateEvent(Properties.Resources.WorkOrderManagerTitle));
                }
            }
        }

        private void UpdateStatusBar(string statusBarMessage)
        {
            if (StatusUpdate != null)
            {
                // Invoke runs the handler on the control's UI thread and waits for it, so
                // background threads can call this method.
                InvokableControl.Invoke(new MethodInvoker(delegate()
                {
                    // Sending update event to parent.
                    StatusUpdate(this, new UpdateEvent(statusBarMessage));
                }));
            }
        }
        #region Sam Status Update
        //These methods need to be synchronized so that multiple sam clients don't try to authenticate at the same time.
        public Dictionary<string, int> UpdateStatusInfo()
        {
            // Asks for both connection info and counters, using the active (non-passive) secure
            // channel key.
            return UpdateStatusInfo(StatusFlags.ConnectionInfo | StatusFlags.CredentialCounter, false);
        }

        /// <summary>
        /// Returns the counters read by the plugin. It returns an empty dictionary when there is no
        /// encoder or plugin, or when the SAM mutex can't be taken. In those cases the requested UI
        /// parts show as unavailable.
        /// </summary>
        public Dictionary<string, int> UpdateStatusInfo(StatusFlags statusFlags, bool passiveSecureChannelMode)
        {
            ITechnologyPlugin plugin = SelectedTechPlugin;
            Dictionary<string, int> counterDic = new Dictionary<string, int>();
            // SelectedEncoderName is compared to string.Empty, so an empty name skips the plugin
            // calls and lands in SetStatusInfoUnavailable at the end.
            if (SelectedEncoderName != string.Empty && (plugin != null))
            {
                Version appVer = null;
                // Plugin calls run only while this control holds the SAM mutex, so the status
                // thread and user actions don't talk to the SAM at the same time.
                if (GetSamCommunicationMutex())
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        if ((statusFlags & StatusFlags.CredentialCounter) == StatusFlags.CredentialCounter)
                        {
                            SamAuthentication.SetCurrentReader(DataManager.SamAuthManager, SelectedEncoderName);
                            // Passive mode asks the SAM for a key through
                            // GetSecureChannelKeyPassive, and active mode through
                            // GetSecureChannelKey. The status thread uses the passive form.
                            string currentSecureChannelKey = passiveSecureChannelMode
                                                                 ? SamAuthentication.CurrentSam.GetSecureChannelKeyPassive()
                                                                 : SamAuthentication.CurrentSam.GetSecureChannelKey();
                            // A false return is only logged. counterDic then holds whatever the
                            // plugin assigned to the out parameter.
                            if (!plugin.GetCredentialCounters(SelectedEncoderName, currentSecureChannelKey, out counterDic))
                            {
                                Logging.Instance.LogEvent(this, TraceEventType.Error, "Error: getting credential counters.");
                            }

                        }
                        if ((statusFlags & StatusFlags.ConnectionInfo) == StatusFlags.ConnectionInfo)
                        {
                            // A null version from the plugin later shows as not available and
                            // disconnected.
                            appVer = plugin.GetAppletVersion(SelectedEncoderName);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged and not rethrown. The UI update below still runs
                        // with whatever was gathered before the failure.
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);

                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        // Released in finally so an exception from the plugin cannot leave the SAM
                        // locked for other callers.
                        ReleaseSamCommunicationMutex();
                    }
                }
                else
                {
                    // Another thread is using the SAM.
                    SetStatusInfoUnavailable(statusFlags);
                    return counterDic;
                }
                // The UI is updated after the mutex is released, so the SAM is not held while
                // waiting on the UI thread.
                InvokableControl.Invoke(new MethodInvoker(delegate()
                {
                    if ((statusFlags & StatusFlags.ConnectionInfo) == StatusFlags.ConnectionInfo)
                    {
                        versionTextEdit.Text = appVer != null ? appVer.ToString() : Properties.Resources.NotAvailable;
                        statusTextEdit.Text = appVer != null ? Properties.Resources.Connected : Properties.Resources.Disconnected;
                    }
                    if ((statusFlags & StatusFlags.CredentialCounter) == StatusFlags.CredentialCounter)
                    {
                        List<object> values = new List<object>();
                        // Delete all existing counters from the table before proceeding.
                        DataTable counterTable = countersDataSet.Tables["Counters"];
                        // The counter table is rebuilt from scratch with one column per counter
                        // and a single row of values. For example {"A": 5, "B": 2} gives columns A
                        // and B, a row [5, 2], and two category rows whose editor rows bind to
                        // those fields.
                        counterTable.Rows.Clear();
                        counterTable.Columns.Clear();
                        // The vertical grid is unbound before its rows and the table's columns
                        // change, then bound again once the new table is built.
                        activeCountersVGridControl.DataSource = null;
                        activeCountersVGridControl.DataMember = null;
                        activeCountersVGridControl.Rows.Clear();
                        foreach (KeyValuePair<String, int> entry in counterDic)
                        {
                            CategoryRow categoryRow = new CategoryRow(entry.Key);
                            categoryRow.ChildRows.Add(new EditorRow(entry.Key));
                            activeCountersVGridControl.Rows.Add(categoryRow);
                            counterTable.Columns.Add(entry.Key);
                            values.Add(entry.Value);
                        }
                        counterTable.Rows.Add(values.ToArray());
                        activeCountersVGridControl.DataSource = counterTable;
                        // A row header width of zero leaves only the category captions and values
                        // visible.
                        activeCountersVGridControl.RowHeaderWidth = 0;
                    }

                }));
                return counterDic;
            }
            // Reached when there is no encoder name or plugin. The requested parts are marked
            // unavailable and the empty dictionary is returned.
            SetStatusInfoUnavailable(statusFlags);
            return counterDic;
        }
        #endregion Sam Status Update
        /// <summary>
        /// Draw special cases before sending to the next handler:
        /// - When using "i CLASS" in work order make it "iCLASS"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void activeCountersVGridControl_CustomDrawRowHeaderCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowHeaderCellEventArgs e)
        {
            // Rewrites the spaced form of the technology name in each header caption into its
            // joined form before the header is drawn.
            e.Caption = e.Caption.Replace("i CLASS", "iCLASS");
        }

        /// <summary>
        /// Blanks only the parts named by statusFlags, and does so on the UI thread, so a
        /// connection-only call leaves the counter grid untouched.
        /// </summary>
        private void SetStatusInfoUnavailable(StatusFlags statusFlags)
        {
            InvokableControl.Invoke(new MethodInvoker(delegate()
            {
                if ((statusFlags & StatusFlags.ConnectionInfo) == StatusFlags.ConnectionInfo)
                {
                    versionTextEdit.Text = Properties.Resources.NotAvailable;
                    statusTextEdit.Text = Properties.Resources.NotAvailable;
                }

                if ((statusFlags & StatusFlags.CredentialCounter) == StatusFlags.CredentialCounter)
                {
                    activeCountersVGridControl.DataSource = null;
                    activeCountersVGridControl.DataMember = null;
                    activeCountersVGridControl.Rows.Clear();
                    activeCountersVGridControl.Refresh();
                }

            }));
        }
        /// <summary>
        /// Print the data in the grid of the current work order.
        /// </summary>
        public void Print()
        {
            if (CurrentWorkOrder != null)
            {
                // The printing system is tied to this control's container and prints gridControl1
                // as it currently appears.
                PrintableComponentLink link = new PrintableComponentLink(new PrintingSystem(this.Container));
                link.Component = gridControl1;

                // Header and Footer for printing
                link.CreateReportHeaderArea += new CreateAreaEventHandler(printLink_CreateReportHeaderArea);
                // The header handler draws the title, descriptions and date. The footer handler
                // draws page numbers on every page.
                link.CreateMarginalFooterArea += new CreateAreaEventHandler(printLink_CreateMarginalFooterArea);

                // CreateDocument builds the pages, which fires the area handlers, before the print
                // dialog opens.
                link.CreateDocument();
                link.PrintDlg();
            }
        }

        void printLink_CreateMarginalFooterArea(object sender, CreateAreaEventArgs e)
        {
            // Page numbers
            RectangleF rectFooter = new RectangleF(0, 5, e.Graph.ClientPageSize.Width, 20);
            e.Graph.StringFormat = new BrickStringFormat(StringAlignment.Center);
            e.Graph.Font = new Font("Arial", 8);
            // DrawPageInfo fills the two placeholders with the page number and the page count, for
            // example "Page 2 of 5".
            e.Graph.DrawPageInfo(PageInfo.NumberOfTotal, "Page {0} of {1}", Color.Black, rectFooter, BorderSide.None);
        }

        void printLink_CreateReportHeaderArea(object sender, CreateAreaEventArgs e)
        {
            // Title
            e.Graph.StringFormat = new BrickStringFormat(StringAlignment.Center);
            e.Graph.Font = new Font("Arial", 16, FontStyle.Bold);
            // The title, description and date bands start at y 0, 24 and 44 across the full page
            // width.
            e.Graph.DrawString("Work Order: " + CurrentWorkOrder.Name, Color.Black,
                new RectangleF(0, 0, e.Graph.ClientPageSize.Width, 50), BorderSide.None);


            // Description
            StringBuilder WODescriptions = new StringBuilder("Description: ");
            List<IWorkOrderInstruction> WInstructions = WorkInstructions;
            // Descriptions are joined with ", " and no comma after the last one. For example three
            // instructions give "Description: A, B, C".
            for(int i=0; i<WInstructions.Count; i++)
            {
                WODescriptions.Append(WInstructions[i].Description);
                if(i != WInstructions.Count-1)
                    WODescriptions.Append(", ");
            }
            
            e.Graph.Font = new Font("Arial", 12);
            e.Graph.DrawString(WODescriptions.ToString(), Color.Black,
                new RectangleF(0, 24, e.Graph.ClientPageSize.Width, 50), BorderSide.None);

            // Date and time
            RectangleF rectFooter = new RectangleF(0, 44, e.Graph.ClientPageSize.Width, 20);
            e.Graph.Font = new Font("Arial", 10);
            // PageInfo.DateTime draws the current date and time under the descriptions.
            e.Graph.DrawPageInfo(PageInfo.DateTime, "", Color.Black, rectFooter, BorderSide.None);
        }

        public void ExportToCsv()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Comma Separated Files (*.csv)|*.csv|All Files (*.*)|*.*";
                dlg.RestoreDirectory = true;
                // The dialog opens in the user's documents folder and suggests the work order name
                // as the file name.
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (CurrentWorkOrder != null)
                {
                    dlg.FileName = CurrentWorkOrder.Name + ".csv";
                }
                // The file is written only on OK, with a comma separator and Encoding.ASCII, which
                // writes characters outside ASCII as '?'.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    gridControl1.ExportToText(dlg.FileName, new TextExportOptions(",", Encoding.ASCII, TextExportMode.Text));

            }
        }

        public void ExportToPdf()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Portable Document Format Files (*.pdf)|*.pdf|All Files (*.*)|*.*";
                dlg.RestoreDirectory = true;
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (CurrentWorkOrder != null)
                {
                    dlg.FileName = CurrentWorkOrder.Name + ".pdf";
                }

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    PdfExportOptions pdfExportOptions = new PdfExportOptions();
                    // The PDF title is set from _currentWorkOrder only when one is loaded.
                    // Otherwise the default title is kept.
                    if (_currentWorkOrder != null)
                        pdfExportOptions.DocumentOptions.Title = _currentWorkOrder.Name;
                    gridView1.ExportToPdf(dlg.FileName, pdfExportOptions);
                }
            }
        }
        /// <summary>
        /// Uninstall plugin from the system
        /// </summary>
        public bool UninstallSelectedPlugin(uint pluginID)
        {
            // Returns the plugin manager's result, or false if anything throws. The finally block
            // runs in both cases.
            try
            {
                //Close the current work order if it uses the plugin being uninstalled.
                if (CurrentWorkOrder != null)
                    foreach (IWorkOrderInstruction instr in CurrentWorkOrder.WorkInstructions)
                        if (instr.PluginID == pluginID)
                        {
                            // The open work order is closed before its plugin is removed. One
                            // matching instruction is enough, so the loop stops there.
                            CloseWorkOrder();
                            break;
                        }

                // Uninstall the selected plug-in
                return PluginManager.Instance.UninstallPlugin(SelectedEncoderName, PluginManager.Instance.PluginList[pluginID]);
            }
            catch
            {
                // Any exception, including a plugin ID missing from PluginList, is turned into a
                // false result.
                return false;
            }
            finally
            {
                // After every attempt, the combo box is refilled from the current plugin list and
                // subscribers are told the plugin set may have changed.
                LoadPluginList();
                // With no plugins left, both the connection fields and the counter grid are
                // blanked.
                if (PluginManager.Instance.PluginList.Count == 0)
                    SetStatusInfoUnavailable(StatusFlags.ConnectionInfo | StatusFlags.CredentialCounter);

                if (PluginStatusChanged != null)
                    PluginStatusChanged.Invoke(this, EventArgs.Empty);
                
            }
        }


        /// <summary>
        /// Sets the bytes of _defaultFormatFileList as formats.
        /// </summary>
        public void LoadDefaultFormats()
        {
            // Create default formats
            if (_defaultFormatFileList.Count > 0)
            {
                // The embedded resources are looked up by the names in _defaultFormatFileList, and
                // each one must be a byte array.
                ResourceManager resourceManager = new ResourceManager("ELBETO.UniversalProgrammer.WorkOrderControl.Properties.Resources",
                                                                      this.GetType().Assembly);
                foreach (string fileName in _defaultFormatFileList)
                {
                    try
                    {
                        //If format name doesn't exist then add it.
                        string path = string.Format(@"{0}\{1}.EFI", DataManager.FormatManager.FORMAT_FILE_DIR, fileName);
                        // Existing files are never overwritten. For example the name "X" is
                        // written to FORMAT_FILE_DIR\X.EFI only if that file is absent.
                        if (!File.Exists(path))
                        {
                            // CreateDirectory does nothing if the folder already exists, so
                            // calling it for each file is harmless.
                            Directory.CreateDirectory(DataManager.FormatManager.FORMAT_FILE_DIR);
                            byte[] formatBuffer = (byte[])resourceManager.GetObject(fileName);
                            File.WriteAllBytes(path, formatBuffer);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged and the loop moves on to the next name.
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Runs until _killAllThreads is set and polls the card about once a second. While
        /// _pauseStatusUpdateThread is set it only sleeps.
        /// </summary>
        void StatusUpdateThread()
        {
            while (!_killAllThreads)
            {
                if (!_pauseStatusUpdateThread)
                {
                    UpdateTargetCardStatus(true);
                    // If a pause was requested during the poll, the paused flag is set and the
                    // notification is raised. The !_statusUpdateThreadPaused check stops a second
                    // notification until that flag is cleared.
                    if (_pauseStatusUpdateThread && !_statusUpdateThreadPaused)
                    {
                        _statusUpdateThreadPaused = true;
                        if (ConnectionsSuspendedNotification != null)
                        {
                            ConnectionsSuspendedNotification(this, EventArgs.Empty);
                        }
                    }
                }
                // The one-second sleep also runs while paused, so the loop notices when the pause
                // or kill flags change.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Reads the target card through the selected plugin.
        /// </summary>
        private void UpdateTargetCardStatus(bool passiveSecureChannelMode)
        {
            // Does nothing without an encoder name and a technology plugin. When the SAM mutex is
            // busy, the card reads are skipped for this cycle.
            if (!string.IsNullOrEmpty(SelectedEncoderName) && SelectedTechPlugin != null)
            {
                if (GetSamCommunicationMutex())
                {
                    try
                    {
                        // The status thread passes true, so polling uses the passive key.
                        string secureChannelKey = passiveSecureChannelMode
                                                      ? SamAuthentication.CurrentSam.GetSecureChannelKeyPassive()
                                                      : SamAuthentication.CurrentSam.GetSecureChannelKey();
                        Helper.ByteArrayToHexString(SelectedTechPlugin.ReadCSN(SelectedEncoderName, secureChannelKey));
                        // The configuration description is requested only when a non-empty key was
                        // returned.
                        if (!string.IsNullOrEmpty(secureChannelKey))
                        {
                            SelectedTechPlugin.GetCardConfigurationDescription(SelectedEncoderName, secureChannelKey);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                    finally
                    {
                        ReleaseSamCommunicationMutex();
                    }
                }

                // The UI thread is reached only while the handle exists and the control is not
                // disposed or shutting down. Invoke errors are logged at Verbose level.
                if (this.IsHandleCreated && !this.IsDisposed && !_killAllThreads)
                {
                    try
                    {
                        InvokableControl.Invoke(new MethodInvoker(delegate()
                        {
                        }));
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Verbose, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the plugins from disk.
        /// </summary>
        public void ReloadPlugins()
        {   
            // The plugins are reloaded first so the combo box is refilled from the new list.
            PluginManager.Instance.ReloadPlugins();
            LoadPluginList();
        }

        /// <summary>
        /// Loads the plugin list.
        /// </summary>
        private void LoadPluginList()
        {
            // Clear Item List
            selectedTechnologyComboBox.Properties.Items.Clear();
            // The selection is cleared along with the items, so the check after the loop can see
            // whether any plugin was selected again.
            selectedTechnologyComboBox.SelectedItem = null;

            // Add items from plugin list
            foreach (ITechnologyPlugin plugin in PluginManager.Instance.PluginList.Values)
            {
                PluginListItem pli = new PluginListItem(plugin.PluginID, plugin.PluginName);
                // Populate Combo Box
                selectedTechnologyComboBox.Properties.Items.Add(pli);
                // The plugin whose name matches LastSelectedPluginName is selected again. If there
                // is no match, the first item is selected once the list is filled.
                if (LastSelectedPluginName == plugin.PluginName)
                    selectedTechnologyComboBox.SelectedItem = pli;
            }

            // Make sure the combo box is populated with at least one item and that an item is selected.
            if (selectedTechnologyComboBox.SelectedItem == null && selectedTechnologyComboBox.Properties.Items.Count > 0)
                selectedTechnologyComboBox.SelectedIndex = 0;

        }

        /// <summary>
        /// Method that gets the selected work order IDs.
        /// </summary>
        /// <returns></returns>
        private List<object> GetSelectedWorkOrderIDs()
        {
            // Maps each selected row handle to its WorkOrderID cell value, in the order the grid
            // returns the selected rows. The list is sized to the number of selected rows.
            int[] selectedHandles = gridView1.GetSelectedRows();
            List<object> workOrderIDs = new List<object>(selectedHandles.Length);

            foreach(int handle in selectedHandles)
                workOrderIDs.Add(gridView1.GetRowCellValue(handle, "WorkOrderID"));

            return workOrderIDs;
        }
    }
}
