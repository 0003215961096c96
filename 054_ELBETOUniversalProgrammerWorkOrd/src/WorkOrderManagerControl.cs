using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using Config = ELBETO.AsureID.AppData.DA.Config;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using ELBETO.UniversalProgrammer.WorkOrderControl;
using System.Drawing.Printing;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// The ControlSelected() method should be called when the
    /// application switches to a new control.  Typically, this will be the
    /// active control in a tab control, or the next control in a queue of
    /// controls that should be displayed.
    /// </summary>
    public partial class WorkOrderManagerControl : UserControl, IUniversalEncoderControl, ICrossAppDomainProgressNotifier
    {
        private EventHandler ConnectionsSuspendedNotification;
        private DataTable _dtCurrentWorkOrder; // The DataTable we build from the WorkOrder class.
        public event EventHandler<DockPanelPropertiesEventArgs> DockPanelSelectedEventChanged;
        public event EventHandler<UpdateEvent> StatusUpdate;
        public event EventHandler<SelectedEncoderChangedArgs> SelectedEncoderChanged;
        public event EventHandler<WorkOrderStatusChangedEventArgs> WorkOrderStatusChanged;
        public event EventHandler<AvailableEncodersUpdatedEventArgs> AvailableEncodersUpdatedEvent;
        public event EventHandler<ProgressDialogEventArgs> ControlSelectedProgressNotification;
        public event EventHandler UpdateRecentItems;
        public event EventHandler PluginStatusChanged;
        private ProgressDialog _encodingProgressDlg;
        private ProgressDialog _samOpProgressDlg;
        private ProgressDialog _progressDlg;
        private bool _killAllThreads;
        private bool _workOderExecutionErrorOrCancel;
        private volatile bool _statusUpdateThreadPaused;
        private volatile bool _pauseStatusUpdateThread = true;
        private volatile byte[] _lastEncodedUniqueCardId = NO_CARD_ON_READER;
        private OpenFileDialog _fileOpenDlg;
        private IDataManager _dataManager;
        public event EventHandler<UpdateEvent> TitleBarUpdate;
        Mutex _samCommMutex = new Mutex();
        WorkOrder _currentWorkOrder = new WorkOrder();
        private WorkOrderStatus _currentStatus = WorkOrderStatus.AllowWorkOrderCreation;
        bool _isLoaded = false;
        private IList<Key> _knownKeys;
        private IList<KeySetItem> _keySetItems;
        private IList<Key> _customKeys;
        private Control _invokableControl;
        private object _printObject = null;
        private System.Drawing.Printing.PrinterSettings _printerSettings;
        private ELBETO.AsureID.AppData.Printer _printerDbSettings;
        List<string> _defaultFormatFileList = new List<string>();
        private ITechnologyPlugin _currentWorkInstructionTechPlugin = null;
        private WorkOrderPrinterSetting _currentWorkOrderPrinterSetting = null;
        private WorkOrderPrinterSettings _workOrderPrinterSettings = null;

        private bool _asyncEncodeInProgress = false;
        private bool _asyncEncodeCardDocked = false;
        private bool _asyncEncodePrinterReady = false;
        private int _asyncEncodeJobId = -1; //used to identify "this" job
        private int _cnPrintJobId = 1;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.XtraScrollableControl miniWorkOrderAreaXtraScrollableControl;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit selectedEncoderComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit selectedTechnologyComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit versionTextEdit;
        private DevExpress.XtraEditors.TextEdit statusTextEdit;
        protected DevExpress.XtraEditors.SimpleButton refreshEncodersButton;
        private DevExpress.XtraVerticalGrid.VGridControl activeCountersVGridControl;
        private System.Data.DataSet countersDataSet;
        private System.Data.DataTable countersDataTable;

        public WorkOrderPrinterSetting CurrentWorkOrderPrinterSetting
        {
            get
            {
                return _currentWorkOrderPrinterSetting;
            }
            set
            {
                _currentWorkOrderPrinterSetting = value;
            }
        }

        public WorkOrderPrinterSettings WorkOrderPrinterSettings
        {
            get
            {
                // Loaded lazily from config on first access and then cached; an empty config value
                // gives default settings. Invalid XML makes Deserialize throw out of this getter.
                if (_workOrderPrinterSettings == null)
                {
                    string printerSettings = Config.GetStringValue("WorkOrderPrinterSettings");

                    if (!string.IsNullOrEmpty(printerSettings))
                    {
                        using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(printerSettings)))
                        {
                            XmlSerializer s = new XmlSerializer(typeof(WorkOrderPrinterSettings));
                            this._workOrderPrinterSettings = (WorkOrderPrinterSettings)s.Deserialize(ms);
                        }
                    }
                    else
                    {
                        this._workOrderPrinterSettings = new WorkOrderPrinterSettings();
                    }
                }
                return this._workOrderPrinterSettings;
            }
            private set
            {
                _workOrderPrinterSettings = value;
            }
        }


        public WorkOrderManagerControl()
        {
            InitializeComponent();
            _invokableControl = this;
        }

        #region ControlSelected

        /// <summary>
        /// Called each time the control is switched to in the active tab.
        /// Loads the previous WO loaded by the user.
        /// Calls to update the encoder.
        /// </summary>
        public void ControlSelected()
        {

            // The plugins are loaded only while the technology list is empty, so later selections
            // do not reload them.
            if (selectedTechnologyComboBox.Properties.Items.Count == 0)
            {
                if (ControlSelectedProgressNotification != null)
                {
                    ControlSelectedProgressNotification.Invoke(this, new ProgressDialogEventArgs(Properties.Resources.LoadingPlugins, 25));
                }
                LoadPluginList();
            }

            // The last work order is reopened only on the first selection and only when nothing is
            // loaded yet; the steps after this block run on every selection.
            if (!_isLoaded) // This logic is done only when the control is first brought to the foreground.
            {
                if (_currentWorkOrder == null || string.IsNullOrEmpty(_currentWorkOrder.Name))
                {
                    // Try to reload the last work order that was opened.
                    if (LoadLastWorkOrderAtStartup && MostRecentlyOpenedWorkOrderID > 0)
                    {
                        if (ControlSelectedProgressNotification != null)
                        {
                            ControlSelectedProgressNotification.Invoke(this, new ProgressDialogEventArgs(Properties.Resources.OpeningWorkOrder, 50));
                        }
                        OpenWorkOrder(MostRecentlyOpenedWorkOrderID);
                    }
                }
            }
            LoadDefaultFormats();
            PopulateAvailableEncodersCombobox();
            OnSelectedEncoderChanged();
            UpdateWorkOrderTitleBar();
            // This is set last, so an exception in the steps above means the startup reopen is
            // tried again on the next selection.
            _isLoaded = true;
        }

        public void ControlDeselected()
        {
            SuspendSamConnections(null);
        }

        /// <summary>
        /// No connections are suspended here; the callback, if one is given, is invoked at once on
        /// the caller's thread.
        /// </summary>
        public void SuspendSamConnections(EventHandler connectionsSuspendedNotification)
        {
            if (connectionsSuspendedNotification != null)
            {
                connectionsSuspendedNotification(this, EventArgs.Empty);
            }
        }

        public void ResumeSamConnections()
        {
        }

        public void Shutdown()
        {
            _killAllThreads = true;
        }
        #endregion

        #region Properties

        public IDataManager DataManager
        {
            get
            {
                return _dataManager;
            }
            set
            {
                _dataManager = value;
            }
        }

        public IWorkOrderManager WorkOrderManager { get; set; }

        public string LastSelectedPluginName { get; set;}
        public string LastSelectedEncoder { get; set; }
        public int MostRecentlyOpenedWorkOrderID { get; set; }
        public bool LoadLastWorkOrderAtStartup { get; set; }
        public bool AutoAddRowAfterWorkOrderExecution
        {
            get
            {
                return Config.GetBoolValue("iClassSeAutoAddNewRow");
            }
        }

        public bool AutoFocusNextRowInWorkOrder
        {
            get
            {
                return Config.GetBoolValue("iClassSeAutoFocusNextRow");
            }
        }

        public bool PromptUserDuringBatchExecuteCheckEdit
        {
            get
            {
                return Config.GetBoolValue("iClassSePromptBetweenCardsInBatch");
            }
        }

        public WorkOrderStatus CurrentStatus
        {
            get
            {
                return _currentStatus;
            }
            set
            {
                this._currentStatus = value;
                // The event is raised on every assignment, even when the status does not change.
                if (WorkOrderStatusChanged != null)
                {
                    WorkOrderStatusChanged(this, new WorkOrderStatusChangedEventArgs(_currentStatus));
                }
            }
        }

        public string SelectedEncoderName
        {
            get
            {
                return selectedEncoderComboBox.SelectedItem as string;
            }
            set
            {
                // The item is assigned only when it differs, which avoids raising the combo's
                // selection-changed handling again for the same encoder.
                if ((this.selectedEncoderComboBox.SelectedItem == null) || (!this.selectedEncoderComboBox.SelectedItem.Equals(value)))
                {
                    this.selectedEncoderComboBox.SelectedItem = value;
                }
            }
        }

        public ITechnologyPlugin SelectedTechPlugin
        {
            get
            {

                if (selectedTechnologyComboBox.SelectedItem != null)
                {
                    PluginListItem selectedItem = selectedTechnologyComboBox.SelectedItem as PluginListItem;
                    // A selected item whose plugin is no longer registered yields null, so callers
                    // must check for null.
                    if (PluginManager.Instance.PluginList.ContainsKey(selectedItem.PluginID))
                    {
                        return PluginManager.Instance.PluginList[selectedItem.PluginID];
                    }
                }
                return null;
            }
        }


        public WorkOrder CurrentWorkOrder
        {
            get { return _currentWorkOrder; }
            set { _currentWorkOrder = value; }
        }

        public OpenFileDialog FileOpenDialog
        {
            get
            {
                if (_fileOpenDlg == null)
                {
                    _fileOpenDlg = new OpenFileDialog();
                    _fileOpenDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    // Reset clears the settings of the previous use, including InitialDirectory,
                    // so only the first use starts in the Personal folder.
                    _fileOpenDlg.Reset();
                }
                return _fileOpenDlg;
            }
        }

        [Browsable(false)]
        public List<string> DefaultFormatFileList
        {
            get
            {
                return this._defaultFormatFileList;
            }
            set
            {
                this._defaultFormatFileList = value;
            }
        }

        #endregion

        #region Work Instruction Event Handlers
        public void AddWorkInstruction()
        {

            // PLUGIN: In the BubbleUp architecture, there isn't an active Plugin per se.
            // When the user wants to add an instruction, the app displays a popup listing
            // the options of instructions that may be added by the currently selected
            // encoder.
            ITechnologyPlugin selectedPlugin = SelectedTechPlugin;
            // With a single plugin the selection dialog is skipped and the combo box's plugin is
            // used, which may be null; cancelling the dialog cancels the whole add.
            if (PluginManager.Instance.PluginList.Count > 1)
            {
                using (PluginSelectForm psf = new PluginSelectForm())
                {
                    psf.SelectedPlugin = SelectedTechPlugin;
                    if (psf.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        selectedPlugin = psf.SelectedPlugin;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            if (selectedPlugin != null)
            {
                // All failures are logged and swallowed, so the caller gets no indication that the
                // add failed.
                try
                {
                    // Add ops are supposed to be faster than edits since we don't need to look up any data.
                    // However, we do need to synchronize the ELBETO keyset along with any custom keys
                    // that may be required in the operation.
                    SyncElbetoAndReferencedCustomKeys(null);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    // This method might create customer/ELBETO keys.  If we are on the same thread as the parallel SAM ops
                    // it must be done prior to this export function call
                    WorkOrderExecuteInfo workOrderExecuteInfo = BuildWorkOrderExecuteInfo();

                    // Send the plugin the list of current work instructions so it can make
                    // certain its new instruction doesn't conflict with anything overly-important,
                    // like if it wants to set the session timeout to 10 seconds and programmers
                    // in the field without a 10-second operation won't be able to work.
                    // Conflicts are up to the plugin to report.
                    IWorkOrderInstruction newInstruction = selectedPlugin.EditWorkOrderInstruction(WorkInstructions,
                        selectedPlugin.CreateWorkOrderInstruction(), workOrderExecuteInfo);

                    if (newInstruction != null)
                    {
                        // If there is no current order, the instruction goes into a fresh
                        // WorkOrder that is then passed to SaveWorkOrder.
                        WorkOrder output = _currentWorkOrder ?? new WorkOrder();

                        newInstruction.InstructionID = output.GenerateNextInstructionID();

                        // Declining the save prompt throws away the new instruction, and the new
                        // keys it may have created are not uploaded.
                        if (XtraMessageBox.Show(Properties.Resources.WorkOrderModifiedSavePrompt, Properties.Resources.SaveCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Both uploads must finish before the instruction is added and saved;
                            // the custom key upload blocks on its modal dialog.
                            bool newCustomKeysPresent = StartNewCustomKeyUploadThread(workOrderExecuteInfo.KeyRef.NewCustomerKeys);
                            bool newKeySetsPresent = StartNewKeySetUploadThread(workOrderExecuteInfo.KeyRef.NewKeySets);
                            AddMiniWorkInstruction(newInstruction);
                            output.WorkInstructions.Add(newInstruction);
                            SaveWorkOrder(false, output);
                            SelectTechnology(newInstruction.PluginID);

                            // KeysModified is raised only when something was actually uploaded, so
                            // the keyset views refresh only when needed.
                            if ((newCustomKeysPresent || newKeySetsPresent) && KeysModified != null)
                                KeysModified(this, new EventArgs());
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Synchs the Elbeto and referenced custom keys from reader to memory, as needed
        /// before showing the "Add Work Instruction" form so that we can correctly
        /// figure out which keys are already in memory on ELBETO and which aren't.
        /// </summary>
        /// <param name="wi">Work Instruction which has referenced keys</param>
        private void SyncElbetoAndReferencedCustomKeys(IWorkOrderInstruction wi)
        {
            String encoderEngineID = this.SelectedEncoderEngineID();
            // When known keys already exist for this encoder engine and there is no instruction to
            // check, nothing needs syncing. An instruction being edited always goes on so that its
            // referenced custom keys get checked.
            if (DataManager.KeyManager.GetKnownKeyCount(encoderEngineID) > 0 && null == wi)
            {
                return;
            }

            // The SAM mutex is held from before the worker thread starts until the modal dialog
            // closes, so no other SAM operation runs during the sync. If the mutex cannot be
            // taken, the sync is skipped.
            if (GetSamCommunicationMutex())
            {
                try
                {
                    if (!string.IsNullOrEmpty(SelectedEncoderName))
                    {
                        // The dialog is stored in the field before the thread starts because the
                        // thread reports to _encodingProgressDlg and closes it from its finally
                        // block; ShowDialog blocks until that close.
                        using (_encodingProgressDlg = new ProgressDialog(Properties.Resources.CheckingForMissingElbetoAndCustomKeys))
                        {
                            (new Thread(SyncElbetoAndReferencedCustomKeysThread)
                            {
                                Name = "Custom Key Upload Thread"
                            }).Start(wi);
                            // ShowDialog keeps the UI thread responsive but blocked here until the
                            // worker calls CloseProgressDialog.
                            _encodingProgressDlg.ShowDialog(ParentForm);
                        }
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
        }

        /// <summary>
        /// If a SAM is currently connected, we need to make sure the
        /// keys are downloaded from the DB and uploaded
        /// to the reader to keep everything in sync.
        /// 
        /// The source of the keyset is from the DB, not from the
        /// ELBETO CP1000 branded memory.
        /// </summary>
        private void SyncElbetoAndReferencedCustomKeysThread(object objWorkInstruction)
        {
            try
            {
                bool isError = false;
                string encoderEngID = SelectedEncoderEngineID();
                // With no engine ID the thread returns at once, and the finally block still closes
                // the dialog so the caller's ShowDialog can return.
                if (String.IsNullOrEmpty(encoderEngID))
                {
                    return;
                }
                EncoderKeyManager EncoderKeyManager = new EncoderKeyManager(DataManager, encoderEngID, SelectedEncoderName);
                EncoderKeyManager.StatusUpdate += delegate(string message, int keysComplete, int totalKeys)
                {
                    // A negative total means the count is unknown, so -1 is sent instead of a
                    // percentage. A total of 0 would make the float division give NaN or infinity
                    // before the int cast.
                    if (totalKeys >= 0)
                    {
                        UpdateProgressDialog(_encodingProgressDlg,
                                                message, (int)(((float)keysComplete / totalKeys) * 100f));
                    }
                    else
                    {
                        UpdateProgressDialog(_encodingProgressDlg,
                            message, -1);
                    }
                };
                // The standard keysets are synced only when no known keys are stored for this
                // engine; otherwise the stored keys are loaded lazily below.
                if (DataManager.KeyManager.GetKnownKeyCount(encoderEngID) == 0)
                {
                    _knownKeys = EncoderKeyManager.SyncStandardCP1000Keysets(encoderEngID, out isError);
                    if (isError)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Error, "An error occurred syncing the Standard CP1000 keysets.  See log file for details.");
                    }
                }
                if (objWorkInstruction != null && objWorkInstruction is IWorkOrderInstruction)
                {
                    IWorkOrderInstruction wi = (objWorkInstruction as IWorkOrderInstruction);
                    if (PluginManager.Instance.PluginList.ContainsKey(wi.PluginID))
                    {
                        // The key caches are filled only once per control and are then reused
                        // across instructions and encoders; keys that get uploaded are appended to
                        // them below.
                        if (_knownKeys == null)
                        {
                            _knownKeys = DataManager.KeyManager.RetrieveAllKnownKeys(encoderEngID);
                        }
                        if (_keySetItems == null)
                        {
                            _keySetItems = DataManager.KeyManager.RetrieveAllKeySetItems(encoderEngID);
                        }
                        if (_customKeys == null)
                        {
                            _customKeys = Key.RetrieveAllCustomerKeys(encoderEngID, DataManager.KeyManager, SelectedEncoderName, true);
                        }
                        WorkOrderExecuteInfo workOrderExecuteInfo = new WorkOrderExecuteInfo(
                            SelectedEncoderName,
                            _knownKeys,
                            _keySetItems,
                            _customKeys,
                            DataManager.FormatManager,
                            this);
                        IList<string> keySetItemNames;
                        IList<string> customKeyNames = wi.GetReferencedKeyInfo(workOrderExecuteInfo, out keySetItemNames);
                        // Keys are uploaded only when the instruction names at least one custom
                        // key; keyset item names by themselves do not trigger an upload.
                        if (null != customKeyNames && customKeyNames.Count > 0)
                        {
                            IList<IKeySetItem> keySetItems;
                            IList<Key> addedDbKeys;
                            IList<Key> addedSamKeys;
                            if (EncoderKeyManager.UploadUnloadedDbKeysToEncoder(
                                ParentForm, customKeyNames, keySetItemNames,
                                out keySetItems, out addedDbKeys, out addedSamKeys))
                            {
                                foreach (Key k in addedDbKeys)
                                {
                                    _customKeys.Add(k);
                                }
                                foreach (Key k in addedSamKeys)
                                {
                                    _knownKeys.Add(k);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Closing in finally ensures the UI thread's modal dialog is released even if the
                // sync throws; any exception on this thread is not caught here.
                CloseProgressDialog(_encodingProgressDlg, DialogResult.OK);
            }
        }

        private bool StartNewCustomKeyUploadThread(IList<Key> newCustomKeyList)
        {
            if (null != newCustomKeyList && newCustomKeyList.Count > 0)
            {
                using (_samOpProgressDlg = new ProgressDialog(Properties.Resources.InstallingPluginPackage))
                {
                    _samOpProgressDlg.AllowCancel = false;
                    _samOpProgressDlg.Text = String.Format(Properties.Resources.UploadingNewCustomKeys);
                    // The first key's label is shown straight away; the upload thread updates the
                    // message for each key. A non-empty list is guaranteed by the check above.
                    _samOpProgressDlg.Message = Properties.Resources.UploadingKey + " " + newCustomKeyList[0].KeyLabel;
                    // The upload thread starts once this dialog is shown, so the dialog it updates
                    // and closes is this one, even when it ends at once (e.g. login fails).
                    _samOpProgressDlg.Shown += delegate
                    {
                        (new Thread(SamUploadNewCustomKeys)
                        {
                            Name = "SAM Custom Key Upload Thread"
                        }).Start(newCustomKeyList);
                    };
                    _samOpProgressDlg.ShowDialog(this);
                    // Returning true means an upload was attempted, not that it succeeded; per-key
                    // failures only go to the status bar.
                    return true;
                }
            }
            return false;
        }

        private void SamUploadNewCustomKeys(object newCustomKeyList)
        {
            if (null != newCustomKeyList && newCustomKeyList is IList<Key>)
            {
                if (SamAuthentication.CurrentSam.Authenticate(this))
                {
                    IList<Key> customKeys = newCustomKeyList as IList<Key>;
                    for (int i = 0; i < customKeys.Count; ++i)
                    {
                        Key key = customKeys[i];
                        UpdateProgressDialog(_samOpProgressDlg,
                                    Properties.Resources.UploadingKey + " " + key.KeyLabel, i * (100 / customKeys.Count));
                        if (!key.SaveKeyToSam(this, DataManager, new EncoderInfo(this.SelectedEncoderName), CustomKeyType.NormalMulti,
                            true, string.IsNullOrEmpty(key.OID)))
                        {
                            UpdateStatusBar( Properties.Resources.ErrorUploadingCustomKeyToEncoder );
                        }
                    }
                    UpdateProgressDialog(_samOpProgressDlg, Properties.Resources.Complete, 100);
                }
                else
                {
                    UpdateStatusBar( Properties.Resources.EncoderAuthError );
                }
            }
            // The dialog is closed on every path, including a failed authentication or a null
            // list, so the modal ShowDialog always returns.
            CloseProgressDialog( _samOpProgressDlg, DialogResult.OK );
        }

        private bool StartNewKeySetUploadThread( SortedList< string, List<KeyGridItem> >  newKeySets)
        {
            if (null != newKeySets && newKeySets.Count > 0)
            {
                // KeySetForm uploads the keysets synchronously using the engine ID of the
                // currently authenticated SAM rather than the selected encoder's engine ID.
                Core.KeyManagement.KeySetForm.UploadNewKeySet(
                                DataManager.KeyManager, SamAuthentication.CurrentSam.EngineID, newKeySets);
                return true;
            }
            return false;
        }

        private void SelectTechnology(uint pluginID)
        {
            // Does nothing when no item has this plugin ID, so the previous selection stays.
            foreach (PluginListItem item in selectedTechnologyComboBox.Properties.Items)
            {
                if (item.PluginID == pluginID)
                {
                    selectedTechnologyComboBox.SelectedItem = item;
                    break;
                }
            }
        }

        public void EditWorkInstruction()
        {
            if (_currentWorkOrder != null)
            {
                // Edit a work instruction from the existing Work Order.
                if (_currentWorkOrder.WorkInstructions.Count == 1)
                {
                    EditWorkInstruction(_currentWorkOrder.WorkInstructions[0]);
                }
                else if (_currentWorkOrder.WorkInstructions.Count > 1)
                {
                    using (WorkInstructionSelectForm editWISelector = new WorkInstructionSelectForm())
                    {
                        editWISelector.WorkOrderInstructions = _currentWorkOrder.WorkInstructions;
                        if (editWISelector.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            EditWorkInstruction(editWISelector.SelectedWorkInstruction);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes use of the selected technology plugin
        /// to invoke the Edit Work Order Instruction process.
        /// </summary>
        /// <param name="workOrderInstruction"></param>
        private void EditWorkInstruction(IWorkOrderInstruction workOrderInstruction)
        {
            try
            {
                SyncElbetoAndReferencedCustomKeys(workOrderInstruction);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                //
                // This method might create customer/ELBETO keys.  If we are on the same thread as the parallel SAM ops
                // it must be done prior to this export function call
                //
                WorkOrderExecuteInfo workOrderExecuteInfo = BuildWorkOrderExecuteInfo();

                // PLUGIN: Send the plugin the work order in its current state.
                // The plugin may return null OR it may actually make some modifications 
                // to the WO and return it back to this class.
                IWorkOrderInstruction output = SelectedTechPlugin.EditWorkOrderInstruction(
                    new List<IWorkOrderInstruction>(0), workOrderInstruction, workOrderExecuteInfo);

                if (output != null)
                {
                    if (XtraMessageBox.Show(Properties.Resources.WorkOrderModifiedSavePrompt, Properties.Resources.SaveCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        bool newCustomKeysPresent = StartNewCustomKeyUploadThread(workOrderExecuteInfo.KeyRef.NewCustomerKeys);
                        bool newKeySetsPresent = StartNewKeySetUploadThread(workOrderExecuteInfo.KeyRef.NewKeySets);
                        // The edited instruction replaces the original at the same position so
                        // instruction order is kept; this relies on the original still being in
                        // the list.
                        int index = _currentWorkOrder.WorkInstructions.IndexOf(workOrderInstruction);
                        _currentWorkOrder.WorkInstructions.RemoveAt(index);
                        _currentWorkOrder.WorkInstructions.Insert(index, output);
                        // The mini controls are rebuilt from the work order so the panel matches
                        // the edited list before the save.
                        PopulateMiniWorkInstrucionControls();
                        SaveWorkOrder(false);
                        if ((newCustomKeysPresent || newKeySetsPresent) && KeysModified != null)
                            KeysModified(this, new EventArgs());
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public void RemoveWorkInstruction()
        {
            if (_currentWorkOrder != null)
            {
                if (_currentWorkOrder.WorkInstructions.Count == 1)
                {
                    // With a single instruction there is no selection dialog; confirming the
                    // prompt clears the list.
                    if (XtraMessageBox.Show(Properties.Resources.WorkOrderModifiedSavePrompt, Properties.Resources.SaveCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        _currentWorkOrder.WorkInstructions.Clear();
                        PopulateMiniWorkInstrucionControls();
                        SaveWorkOrder(false);
                    }
                }
                else if (_currentWorkOrder.WorkInstructions.Count > 1)
                {
                    using (WorkInstructionSelectForm deleteWISelector = new WorkInstructionSelectForm())
                    {
                        deleteWISelector.WorkOrderInstructions = _currentWorkOrder.WorkInstructions;
                        if (deleteWISelector.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        {
                            if (XtraMessageBox.Show(Properties.Resources.WorkOrderModifiedSavePrompt, Properties.Resources.SaveCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                _currentWorkOrder.WorkInstructions.Remove(deleteWISelector.SelectedWorkInstruction);
                                PopulateMiniWorkInstrucionControls();
                                SaveWorkOrder(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to populate the current Work Orders work instructions to the UI.
        /// </summary>
        private void PopulateMiniWorkInstrucionControls()
        {
            // Clearing first keeps the panel from showing duplicates when it is repopulated after
            // an edit or removal.
            miniWorkOrderAreaXtraScrollableControl.Controls.Clear();
            if (_currentWorkOrder != null)
            {
                foreach (IWorkOrderInstruction instruction in _currentWorkOrder.WorkInstructions)
                {
                    AddMiniWorkInstruction(instruction);
                }
            }
        }
        #endregion

        #region Work Order Form Interactions
        /// <summary>
        /// Event handling for the "Add Record" button. This will add a row at the end of the data table with an "index number" 1 greater
        /// than the last. Here we get the last index and the Max Row Index so we know where to add our new row.
        /// Row creation is handled in the AddRecords(int numberOfRecordsToAdd, bool autoFocusOnNextRow)
        /// </summary>
        public void AddRecord()
        {
            AddRecords(1, true, new SortedList<string, UInt64>(0));
        }

        /// <summary>
        /// Event handling for the "Add Batch Records" dialog. This will add a specified number of rows starting at a specified
        /// number. Incrementing count-numbers are create for non-filled in values, until they encounter a user "Text" entry.
        /// Row creation is handled in the AddRecords(int numberOfRecordsToAdd, bool autoFocusOnNextRow)
        /// </summary>
        public void AddBatchRecords()
        {
            using (BatchAddRecordsDialog dlg = new BatchAddRecordsDialog(DataManager.DynamicWorkOrderDataMan))
            {
                List<FormatParameter> rangeParameters = new List<FormatParameter>();
                foreach (IWorkOrderInstruction wi in _currentWorkOrder.WorkInstructions)
                {
                    if (wi.InstructionType == WorkInstructionType.ProgramCard
                        && wi.DataType == DataType.FormatData)
                    {
                        foreach (FormatParameter param in wi.FormatInfo.FormatParams)
                        {
                            if (param.ParamType == FormatParamType.RangedInt)
                            {
                                // The column name is run through CreateValidColumnName so the
                                // lookup matches the column the dynamic data manager created for
                                // this parameter, not the raw parameter name.
                                UInt64? maxValue = _dataManager.DynamicWorkOrderDataMan.GetColumnMaxValue(
                                    _currentWorkOrder.Name, 
                                    _dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(param.ParamName));
                                // A stored maximum yields the next unused value, for example a
                                // maximum of 41 gives a start of 42. With no stored rows the start
                                // is MinValue + 1, so a MinValue of 0 starts at 1.
                                param.CurrentValue = maxValue.HasValue ? 
                                    (maxValue.Value + 1) : (param.MinValue + 1);
                                rangeParameters.Add(param);
                            }
                        }
                    }
                }
                dlg.RangeFormatParameters = rangeParameters;
                if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    // The start values come back keyed by parameter name; AddRecord passes an
                    // empty list for the same argument, which means no requested start values.
                    AddRecords(dlg.NumRecordsToAdd, true, dlg.DesiredRangeStartValues);
                }
            }
        }

        #endregion

        /// <summary>
        /// BaseSAMOperationControl implements IUniversalEncoderControl,
        /// but the WorkOrder control has no meaningful way of reporting
        /// status on its own, since it is merely the scene setter for 
        /// the actual programming operations.
        /// </summary>
        public Control TechnologyControl
        {
            get { return this; }
        }

        /// <summary>
        /// Simply gets and formalizes the list of work instructions
        /// for the UI for the benefit of others.
        /// </summary>
        public List<IWorkOrderInstruction> WorkInstructions
        {
            get
            {
                List<IWorkOrderInstruction> wos = new List<IWorkOrderInstruction>();

                // This list is built from the mini controls on screen, not from the current work
                // order, so it only holds instructions that were added with
                // AddMiniWorkInstruction.
                foreach (Control control in this.miniWorkOrderAreaXtraScrollableControl.Controls)
                {
                    if (control is MiniWorkInstructionControl)
                    {
                        wos.Add((control as MiniWorkInstructionControl).WorkInstruction);
                    }
                }
                // Controls are read back in reverse of their order in the panel's collection; the
                // returned list is a new list on each call, so changing it never changes the
                // panel.
                wos.Reverse();
                return wos;
            }
        }

        /// <summary>
        /// Notifies listeners that the keys on the encoder's keyset view
        /// have changed.
        /// </summary>
        public event EventHandler KeysModified;

        /// <summary>
        /// Gets or sets the control used for invoking work on the UI thread.
        /// </summary>
        public Control InvokableControl
        {
            get
            {
                return _invokableControl;
            }
            set
            {
                _invokableControl = value;
            }
        }
    }
}
