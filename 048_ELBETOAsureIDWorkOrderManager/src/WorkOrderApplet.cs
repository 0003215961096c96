/*
 * Hosts one work order control and connects ribbon buttons, messages from other applets and stored
 * configuration to it. The constructor prepares the per-user data folder (plugin directory, plugin
 * config file, SQLite database copy), builds the data manager, and restores the last plugin,
 * encoder and work order settings from Config. The first time the applet is selected, it disables
 * the buttons and authenticates the user. It then runs the control's selection on a background
 * thread that marshals the work onto the UI thread while a modal progress dialog blocks input,
 * restores the buttons from the control's status, and may offer a one-time import from a second
 * SQLite database. After that, status events from the control drive SetWorkOrderButtonsEnabled,
 * and every execute or read-back click first passes EncoderAndSecureChannelKeyCheck. _progressDlg
 * is shared by the initialization and import paths, and worker threads reach it only through
 * AppletParentForm.Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.WorkOrderManager.Properties;
using ELBETO.RibbonApp;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using ELBETO.UniversalProgrammer.DataManager;
using ELBETO.UniversalProgrammer.WorkOrderControl;
using Config = ELBETO.AsureID.AppData.DA.Config;
using Logging = ELBETO.UniversalProgrammer.Base.Logging;
using UserAuthentication = ELBETO.UniversalProgrammer.Base.UserAuthentication;

namespace ELBETO.AsureID.WorkOrderManager
{
    public partial class WorkOrderApplet : RibbonAppletForm, IStatusMessenger
    {
        /// <summary>
        /// Set only after the SAM firmware check has really run, so a
        /// "CheckSamFirmwareUpgradeRequired" message that fails its preconditions leaves it false
        /// and a later message tries again.
        /// </summary>
        private bool _samFirmwareCheckPerformed;
        /// <summary>
        /// Set before the unsecured-encoder conditions are tested, so that check runs at most once
        /// per applet instance, even when CurrentSam is null at that moment.
        /// </summary>
        private bool _unsecuredEncoderCheckPerformed;
        /// <summary>
        /// Guards the one-time setup in AppletSelectionNotification; it is set only at the end of
        /// that block, so an exception part way through leaves it false and the next selection
        /// repeats the setup.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Progress dialog currently on screen, or null; ProgressNotification and
        /// CloseProgressDialog check null, handle creation and disposal before touching it, because
        /// worker threads can call them before the dialog exists or after it closed.
        /// </summary>
        private ProgressDialog _progressDlg;
        /// <summary>
        /// Worker for the database import; ImportWorkOrdersFromCP1000 disposes it once the modal
        /// dialog returns.
        /// </summary>
        private BackgroundWorker _bgImportThread;
        /// <summary>
        /// Config key whose value holds the dock panel visibility and size as one formatted string,
        /// read by LoadWorkOrderDockInfo and rewritten by
        /// workOrderManagerControl1_DockPanelChanged.
        /// </summary>
        private const string _configKey = "WorkOrderManagementPanelProp";

        /// <summary>
        /// InitializeComponent must run first so workOrderManagerControl1 exists before its
        /// properties are set below; each file system step has its own try/catch, so a failure is
        /// only logged and the constructor carries on with the next step.
        /// </summary>
        public WorkOrderApplet()
        {
            InitializeComponent();

            // Setup shared program data directory
            Logging.LogFileRootDir = PluginManager.RootProgramDataDir = Global.AppDataUserPath;
            // Creates the plugin install directory only when it is absent; a failure is logged and
            // later plugin operations run without it.
            if (!Directory.Exists(PluginManager.PLUGIN_INSTALL_DIRECTORY))
            {
                try
                {
                    Directory.CreateDirectory(PluginManager.PLUGIN_INSTALL_DIRECTORY);
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                }
            }

            // Seeds the plugin config file from a relative Plugins folder, resolved against the
            // process's current directory; the copy runs only when the target is missing, so an
            // existing user copy is never replaced here.
            if (!File.Exists(PluginManager.PLUGIN_CONFIG_FILE_DIRECTORY + "PluginConfig.xml"))
            {
                try
                {
                    File.Copy(@"Plugins\PluginConfig.xml", PluginManager.PLUGIN_CONFIG_FILE_DIRECTORY + "PluginConfig.xml");
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                }
            }

            // Copy SQLite database from Program Files to AID if it doesn't exist in AID.
            if (!File.Exists(iClassSeDataManager.SQLITE_DB_AID_FULL_PATH) && File.Exists(ELBETO.AsureID.Common.Global.DatabasePath + Path.DirectorySeparatorChar + "iCLASS_SE_Work_Order_Data.db"))
            {
                try
                {
                    // Copies the bundled work order database into the per-user location only when
                    // the target is absent and the source exists, so user data already present is
                    // kept.
                    File.Copy(ELBETO.AsureID.Common.Global.DatabasePath + Path.DirectorySeparatorChar + "iCLASS_SE_Work_Order_Data.db",
                              iClassSeDataManager.SQLITE_DB_AID_FULL_PATH);
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                }
            }

            // H10301 joins the default format list unless the config flag records that it was
            // removed.
            if (!ELBETO.AsureID.AppData.DA.Config.GetBoolValue("iClassSeFormat_H10301_Removed"))
            {
                workOrderManagerControl1.DefaultFormatFileList.Add("H10301");
            }

            // DataManager must be assigned before the next line, which reads its WorkOrderManager.
            workOrderManagerControl1.DataManager = new iClassSeDataManager();
            workOrderManagerControl1.WorkOrderManager = workOrderManagerControl1.DataManager.WorkOrderManager;
            // Key changes made in the control are announced to other applets through the
            // KeysModified handler.
            workOrderManagerControl1.KeysModified += workOrderManagerControl1_KeysModified;
            workOrderManagerControl1.LastSelectedPluginName = Config.GetStringValue("LastSelectediClassSePlugin");
            // These four values come from the entries that the event handlers at the end of the
            // class write back, so the control resumes with the last plugin, encoder and work
            // order.
            workOrderManagerControl1.LoadLastWorkOrderAtStartup = Config.GetBoolValue("LoadLastWorkOrderAtStartup");
            workOrderManagerControl1.LastSelectedEncoder = Config.GetStringValue("LastSelectediClassSeEncoder");
            workOrderManagerControl1.MostRecentlyOpenedWorkOrderID = Config.GetIntValue("MostRecentlyOpenedWorkOrderID");
            workOrderManagerControl1.TitleBarUpdate += workOrderManagerControl1_TitleBarUpdate;

            // Only a positive ID is applied, and the cast to uint is exact because of that test; 0
            // or a negative value leaves ExportManager.ActiveKeyStoreID unchanged.
            int activeCustomKeyStoreID = ELBETO.AsureID.AppData.DA.Config.GetIntValue("ActiveCustomKeyStorePluginID");
            if (activeCustomKeyStoreID > 0)
            {
                ExportManager.ActiveKeyStoreID = (uint)activeCustomKeyStoreID;
            }
        }
        
        /// <summary>
        /// Broadcasts "KeyManagementRefresh" so other applets reload their key data after the
        /// control changes keys.
        /// </summary>
        void workOrderManagerControl1_KeysModified(object sender, EventArgs e)
        {
            AppletBroadcastMessage("KeyManagementRefresh");
        }
        
        /// <summary>
        /// Example: a status message "Order A" gives the caption "Order A - " followed by the
        /// product name from Global.
        /// </summary>
        void workOrderManagerControl1_TitleBarUpdate(object sender, UpdateEvent e)
        {
            AppletParentForm.Text = String.Format("{0} - {1}", e.StatusMessage, Global.AsureIDProductName);
        }
        
        /// <summary>
        /// Called when this applet's tab is selected or left. On selection it refreshes the ribbon,
        /// status bar and caption, loads dock settings and subscribes to dock changes, then runs
        /// the one-time setup and the two SAM checks. On deselection it only calls
        /// ControlDeselected.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                AppletParentForm.Ribbon.Refresh();
                AppletParentForm.StatusBar.Refresh();
                AppletParentForm.Text = Global.CreateAsureIDTitleBarCaption(string.Empty, AppletName);
                LoadWorkOrderDockInfo();
                workOrderManagerControl1.DockPanelSelectedEventChanged += new EventHandler<DockPanelPropertiesEventArgs>(workOrderManagerControl1_DockPanelChanged);

                // The buttons are forced into the Closed state first, so nothing can be clicked
                // while the control is still being set up on the worker thread.
                if (!_initialized)
                {
                    //We want to ensure buttons do not enabled prior to WO Manager being fully initialized.
                    //It will be fully initialized after this method completes below.
                    SetWorkOrderButtonsEnabled(WorkOrderStatus.Closed);

                    // Only null skips this; an empty encoder name is still passed to
                    // SetCurrentReader.
                    if (workOrderManagerControl1.SelectedEncoderName != null)
                    {
                        SamAuthentication.SetCurrentReader(workOrderManagerControl1.DataManager.SamAuthManager, workOrderManagerControl1.SelectedEncoderName);
                    }

                    // The "as" cast gives null if the global is missing or of another type.
                    User currentUser = AppletParentForm.Globals["CurrentUser"] as User;

                    // The last argument is true only when the user's iClassSeAuthLevel equals 1.
                    UserAuthentication.AuthenticateAsureIdUser(currentUser.UserID, currentUser.Password,
                                                                                (currentUser.iClassSeAuthLevel == 1));

                    try
                    {
                        //Subscribe to the selected control's progress notification events.
                        workOrderManagerControl1.ControlSelectedProgressNotification += ProgressNotification;

                        //Since the "ControlSelected()" call from the workOrderManagerControl can take an extendend period of time to process
                        //we will initiate this call on a background thread in order to keep the UI responsive during the process. We will
                        //then have two different threads (this one and the background one) accessing the workOrderManagerControl at the same ime.
                        //This will result in data/state corruption or App Crash if the UI thread (this one) attempts to access the
                        //workOrderManagerControl prior to the background thread, that is currently calling "ControlSelected()" has completed.
                        //The main UI thread will therefore remain disabled (below) until the background thread performs its update
                        //signaling back to the main UI thread to enable it again.
                        new Thread(InitializeWorkOrderManager)
                                    {
                                        // BelowNormal priority keeps the worker from competing
                                        // with the UI thread, which must stay free to pump
                                        // messages for the Invoke calls the worker makes.
                                        Name = "Initialize Work Order Manager Thread.",
                                        Priority = ThreadPriority.BelowNormal
                                    }.Start();

                        // ShowDialog blocks here until the worker's finally block calls
                        // CloseProgressDialog. Progress updates that arrive before the dialog has
                        // a handle are dropped by the checks in ProgressNotification. The using
                        // statement still disposes the dialog it created, even though the field is
                        // set to null afterwards.
                        using (_progressDlg = new ProgressDialog())
                        {
                            _progressDlg.Text = Resources.Initializing;
                            _progressDlg.ShowDialog(ParentForm);
                            _progressDlg = null;
                        }
                    }
                    finally
                    {
                        //Always unsubscribe from the selected control's progress notification events.
                        workOrderManagerControl1.ControlSelectedProgressNotification -= ProgressNotification;
                    }

                    //The enabling of the Work Order buttons needs to happen after ControlSelected() has completed. However,
                    //if we wait to perform the call to this method until the ControlSelected() method call returns then
                    //the main UI thread will freeze until the asynchronous call completes and returns. The main thread
                    //will therefore not perform this opration.
                    SetWorkOrderButtonsEnabled(workOrderManagerControl1.CurrentStatus);

                    // The import prompt appears only when the file exists, this data manager has
                    // no work orders and the source has at least one. The && chain short-circuits,
                    // so the message box is shown only when both counts qualify, and any exception
                    // from opening or reading is logged.
                    if (File.Exists(SQLiteWorkOrderManager.DATABASE_FULL_PATH))
                    {
                        try
                        {
                            var m_SQLiteDM = new SQLiteDataManager(SQLiteWorkOrderManager.DATABASE_FULL_PATH, null);
                            if ((workOrderManagerControl1.DataManager.WorkOrderManager.GetList(false).Count == 0) &&
                                (m_SQLiteDM.WorkOrderManager.GetList(false).Count > 0) &&
                                (DevExpress.XtraEditors.XtraMessageBox.Show(
                                    AppletParentForm,
                                    Resources.ImportWorkOrdersFromCP1000Prompt,
                                    Resources.ImportWorkOrdersFromCP1000Caption,
                                    MessageBoxButtons.YesNo) == DialogResult.Yes))
                            {
                                ImportWorkOrdersFromCP1000();
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                        }
                    }

                    // For any auth level other than 1, plugin and format installation are
                    // disabled; nothing in this class enables them again.
                    if (currentUser.iClassSeAuthLevel != 1)
                    {
                        installPluginPackageButton.Enabled = installFormatsButton.Enabled = false;
                    }

                    _initialized = true;
                }

                // Both messages are sent to this applet itself on every selection; their flags
                // make each check do its work once, and the firmware check waits until an encoder
                // is selected and the SAM authenticates.
                AppletProcessMessage("CheckSamFirmwareUpgradeRequired");
                AppletProcessMessage("iClassSeCheckUnsecuredEncoder");
            }
            else
            {
                // disable out the controls if 
                // the user is in a different tab
                workOrderManagerControl1.ControlDeselected();    
            }
        }

        /// <summary>
        /// Parses the stored dock string through Global.GetDockingPropertiesValueForLoad and
        /// matches keys by substring. Example: entries Visibility=Hidden, Width=300 and Height=200
        /// lead to LoadDockPanel(Hidden, 300x200). An empty dictionary means LoadDockPanel is not
        /// called at all.
        /// </summary>
        public void LoadWorkOrderDockInfo()
        {
            Dictionary<string, string> saVisibilityandLocation = new Dictionary<string, string>();
            string configKey = Config.GetStringValue(_configKey);
            int width = 0, height = 0;
            // Defaults used when an entry is missing: visible, and an empty size.
            DevExpress.XtraBars.Docking.DockVisibility configVisibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            Size configSize = new Size();

            saVisibilityandLocation = Global.GetDockingPropertiesValueForLoad(configKey);

            if (saVisibilityandLocation.Count > 0)
            {
                foreach (KeyValuePair<string, string> kvpProp in saVisibilityandLocation)
                {
                    if (kvpProp.Key.Contains("Visibility"))
                    {
                        configVisibility = (DevExpress.XtraBars.Docking.DockVisibility)(TypeDescriptor.GetConverter(typeof(DevExpress.XtraBars.Docking.DockVisibility)).ConvertFromString(kvpProp.Value));
                    }
                    else if (kvpProp.Key.Contains("Width"))
                    {
                        // Int32.Parse throws on a non-numeric value, and nothing in this method
                        // catches it.
                        width = Int32.Parse(kvpProp.Value);
                    }
                    else if (kvpProp.Key.Contains("Height"))
                    {
                        height = Int32.Parse(kvpProp.Value);
                    }
                }

                // The size is applied only when both dimensions are nonzero; otherwise the zero
                // Size is passed, e.g. Width=300 with no Height gives 0x0.
                if (width != 0 && height != 0)
                {
                    configSize.Width = width;
                    configSize.Height = height;
                }
                workOrderManagerControl1.LoadDockPanel(configVisibility, configSize);
            }
        }

        /// <summary>
        /// Rebuilds the whole stored dock string from the event each time the panel changes.
        /// Example with no saved value, e.Visibility "Visible" and e.Size 300x200: "Visibility :
        /// Visible |Size : {Width=300, Height=200} |".
        /// </summary>
        void workOrderManagerControl1_DockPanelChanged(object sender, DockPanelPropertiesEventArgs e)
        {
            List<string> saVisibilityandLocation = new List<string>();
            int width = 0, height = 0;
            string configKey = Config.GetStringValue(_configKey);
            Dictionary<string, string> saVisibilityandLocationForSave = new Dictionary<string, string>();
            saVisibilityandLocationForSave = Global.GetDockingPropertiesValueForLoad(configKey);

            if (saVisibilityandLocationForSave.Count > 0)
            {
                foreach (KeyValuePair<string, string> kvpProp in saVisibilityandLocationForSave)
                {
                    // Saved keys only decide which parts are written again; the values always come
                    // from the event, never from the saved string.
                    if (kvpProp.Key.Contains("Visibility"))
                    {
                        saVisibilityandLocation.Add(String.Format("{0} : {1} |", "Visibility", e.Visibility));
                    } 
                    else if (kvpProp.Key.Contains("Width"))
                    {
                        width = e.Size.Width;
                    }
                    else if (kvpProp.Key.Contains("Height"))
                    {
                        height = e.Size.Height;
                    }
                }
                // With both Width and Height keys found, the size is written from the event;
                // otherwise it is written only when e.Size has a nonzero width and height, so
                // 0x200 writes no Size entry.
                if (width != 0 && height != 0)
                {
                    saVisibilityandLocation.Add(String.Format("{0} : {1} |", "Size", new Size(width, height)));
                }
                else if (e.Size.Width != 0)
                {
                    if (e.Size.Height != 0)
                        saVisibilityandLocation.Add(String.Format("{0} : {1} |", "Size", new Size(e.Size.Width, e.Size.Height)));
                }
            }
            else
            {
                // With no saved value, visibility is written only when it is not null or empty.
                if (!String.IsNullOrEmpty(e.Visibility))
                {
                    saVisibilityandLocation.Add(String.Format("{0} : {1} |", "Visibility", e.Visibility));
                }

                if (e.Size != null)
                {
                    saVisibilityandLocation.Add(String.Format("{0} : {1} |", "Size", e.Size.ToString()));
                }
            }
            // Entries are joined with no separator beyond each one's trailing " |", and
            // Config.Update replaces the stored value, so anything not rebuilt above is dropped.
            string formattedString = string.Empty;
            for (Int32 i = 0; i < saVisibilityandLocation.Count; i++)
            {
                formattedString += saVisibilityandLocation.ElementAt(i);
            }
            ELBETO.AsureID.AppData.DA.Config.Update(_configKey, formattedString);
        }

        /// <summary>
        /// The options page receives both this applet and the control, so it can act on either.
        /// </summary>
        public override IOptionsDialogControl AppletGenerateOptionsDialogControl()
        {
            return new WorkOrderOptionsControl(this, workOrderManagerControl1);
        }

        /// <summary>
        /// Dispatches on exact message names; a name not matched below is ignored. Other applets
        /// send these, and this applet sends two of them to itself from
        /// AppletSelectionNotification.
        /// </summary>
        public override void AppletProcessMessage(string messageName, params object[] messageInfo)
        {
            if (messageName == "iClassSeSelectedEncoderChanged")
            {
                // when this applet receives a message from another 
                // applet that it has a new encoder selected, 
                // it overrides it's selected encoder
                if (messageInfo != null && messageInfo.Length > 0)
                {
                    // A first element that is not a string becomes null through the "as" cast.
                    workOrderManagerControl1.SelectedEncoderName = messageInfo[0] as string;
                }
            }
            else if (messageName == "InstallPluginPackage")
            {
                // The parent form becomes the control's invoke target for the firmware import; the
                // encoder is messageInfo[0] as text when given, else the control's selected
                // encoder.
                workOrderManagerControl1.InvokableControl = AppletParentForm;
                workOrderManagerControl1.ImportPluginPackage(PackageInstallType.Firmware, messageInfo != null && messageInfo.Length > 0 && messageInfo[0] != null ? messageInfo[0].ToString() : workOrderManagerControl1.SelectedEncoderName);
            }
            else if (messageName == "InstallEncoderConfigPackage")
            {
                workOrderManagerControl1.InvokableControl = AppletParentForm;

                // The five-argument overload is used only when there are exactly two elements and
                // the second is non-empty; it passes that second element and false for both flags.
                // Any other shape falls back to the short form, with the same encoder choice as
                // the firmware branch.
                if (messageInfo != null && messageInfo.Length == 2 && !string.IsNullOrEmpty(messageInfo[1].ToString()))
                {
                    workOrderManagerControl1.ImportPluginPackage(PackageInstallType.EncoderConfiguration, messageInfo[1].ToString(), false,
                                           messageInfo[0] != null ? messageInfo[0].ToString() : workOrderManagerControl1.SelectedEncoderName, false);
                }
                else
                {
                    workOrderManagerControl1.ImportPluginPackage(PackageInstallType.EncoderConfiguration, 
                        messageInfo != null && messageInfo.Length > 0 && messageInfo[0] != null ? messageInfo[0].ToString() : workOrderManagerControl1.SelectedEncoderName);
                }
                // After the import the control invokes on itself again, and other applets are told
                // to refresh their keys, since the encoder configuration may have changed them.
                workOrderManagerControl1.InvokableControl = workOrderManagerControl1;
                AppletBroadcastMessage("KeyManagementRefresh");
            }
            else if (messageName == "WorkOrderManagerReloadPlugins")
            {
                workOrderManagerControl1.ReloadPlugins();
            }
            else if (messageName == "CheckSamFirmwareUpgradeRequired")
            {
                // Authenticate is called only when the earlier conditions hold, because &&
                // short-circuits; the flag is set only on success, so a call without an encoder or
                // SAM is retried on a later message.
                if (!_samFirmwareCheckPerformed && // Make sure it only gets checked once per session
                    !string.IsNullOrEmpty(workOrderManagerControl1.SelectedEncoderName) && //Some of the briding applets send this message before we have an encoder selected
                    SamAuthentication.CurrentSam != null &&
                    SamAuthentication.CurrentSam.Authenticate(this))

                {
                    _samFirmwareCheckPerformed = true;
                    // The "hide dialog" setting goes in by ref, and whatever the upgrade manager
                    // leaves in it is saved back to Config.
                    bool ignoreFirmwareUpgradeRequired = Config.GetBoolValue("iClassSeHideFirmwareUpgradeRequiredDialog");
                    new ELBETO.UniversalProgrammer.Core.SamFirmwareUpgradeManager(AppletParentForm, this).CheckForAndPerformFirmwareUpgrade(SamAuthentication.CurrentSam, ref ignoreFirmwareUpgradeRequired);
                    Config.Update("iClassSeHideFirmwareUpgradeRequiredDialog", ignoreFirmwareUpgradeRequired);
                }
            }
            else if (messageName == "iClassSeCheckUnsecuredEncoder")
            {
                if (!_unsecuredEncoderCheckPerformed)
                {
                    _unsecuredEncoderCheckPerformed = true;
                    // The warning is shown only when a SAM is present, the user has not opted out,
                    // and UnsecuredSamCheck returns true.
                    if ((SamAuthentication.CurrentSam != null) && (!Config.GetBoolValue("DoNotShowDefaultAdminKeyWarning") && SamAuthentication.CurrentSam.UnsecuredSamCheck()))
                    {
                        using (var warningDlg = new ELBETO.UniversalProgrammer.Core.KeyManagement.UnsecuredKeyWarningDialog())
                        {
                            if (DialogResult.OK == warningDlg.ShowDialog(this))
                            {
                                try
                                {
                                    // Only ChangingSamAdminKeysFailedException is caught and
                                    // shown; other exceptions pass up to the caller.
                                    SamAuthentication.CurrentSam.ChangeAdminKeys();
                                }
                                catch (ELBETO.UniversalProgrammer.Base.ChangingSamAdminKeysFailedException)
                                {
                                    DevExpress.XtraEditors.XtraMessageBox.Show(Resources.ChangingSamAdminKeysFailedExceptionText,
                                                                               Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }

                            // The opt-out is saved whether or not the user pressed OK.
                            if (warningDlg.DoNotShowWarningAgain)
                            {
                                Config.Update("DoNotShowDefaultAdminKeyWarning", true);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs on the worker thread started in AppletSelectionNotification. ControlSelected runs
        /// on the UI thread through a blocking Invoke, while SetCurrentReader and the work order
        /// query in PopulateRecentItems run on this thread. Progress goes 75 then 100, and the
        /// finally block always closes the dialog.
        /// </summary>
        private void InitializeWorkOrderManager()
        {
            try
            {
                // The pause lets the UI thread reach ShowDialog before the first Invoke; until the
                // dialog has a handle, ProgressNotification ignores updates.
                Thread.Sleep(500);

                AppletParentForm.Invoke((MethodInvoker) delegate
                                                      {
                                                          workOrderManagerControl1.ControlSelected();
                                                      });
                 // SetCurrentReader is called again after ControlSelected, so it uses whatever
                 // encoder selection the control holds now.
                 SamAuthentication.SetCurrentReader(workOrderManagerControl1.DataManager.SamAuthManager,
                                                            workOrderManagerControl1.SelectedEncoderName);

                //Since the method below can take an extended period of time for the population to take place, and the method
                //will return based on this thread, but the population will take place on the main UI process then invoke will be required.
                AppletParentForm.Invoke((MethodInvoker)delegate
                {
                    // ProgressNotification is called on the UI thread here, and its own Invoke
                    // then runs directly on that same thread.
                    ProgressNotification(this, new ProgressDialogEventArgs(Resources.PopulatingRecentItems, 75));
                });
                Thread.Sleep(250);
                PopulateRecentItems();
                AppletParentForm.Invoke((MethodInvoker)delegate
                {
                    ProgressNotification(this,
                                         new ProgressDialogEventArgs(Resources.RetrievingKeysFromEncoder, 100));
                });
                Thread.Sleep(250);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
            }
            finally
            {
                // Closing in finally means an exception is logged and the modal dialog still
                // closes; without it, ShowDialog in AppletSelectionNotification would never
                // return.
                AppletParentForm.Invoke((MethodInvoker)delegate
                {
                    CloseProgressDialog();
                });
            }

        }

        /// <summary>
        /// Marshals dialog updates to the UI thread, so it works from the worker thread or the UI
        /// thread; updates are skipped when the dialog is null, has no handle or is disposed.
        /// </summary>
        private void ProgressNotification(object sender, ProgressDialogEventArgs e)
        {
            if (_progressDlg != null && _progressDlg.IsHandleCreated && !_progressDlg.IsDisposed)
            {
                AppletParentForm.Invoke(
                         (MethodInvoker)
                         delegate
                         {
                             _progressDlg.Message = e.Message;
                             _progressDlg.PercentComplete = e.PercentComplete;
                             _progressDlg.Refresh();
                         });
            }
        }

        /// <summary>
        /// Closing the modal dialog makes ShowDialog return in its caller; it must run on the UI
        /// thread, which is why InitializeWorkOrderManager invokes it.
        /// </summary>
        private void CloseProgressDialog()
        {
            if (_progressDlg != null && _progressDlg.IsHandleCreated && !_progressDlg.IsDisposed)
            {
                _progressDlg.Close();
                _progressDlg = null;
            }
        }

        /// <summary>
        /// Sets the state (enabled/disabled) of the buttons on this UI based on
        /// the work order status and the user's iClassSeAuthLevel.
        /// </summary>
        /// <param name="status"></param>
        internal void SetWorkOrderButtonsEnabled(WorkOrderStatus status)
        {
            // WorkOrderStatus is tested as bit flags. Example: status Open|HasRecords for a user
            // who passes the PowerUser check but not the Administrator check enables open, close,
            // card info and the record and export buttons. The same case disables new, rename,
            // delete, the instruction buttons and execution.
            newWorkOrderButton.Enabled = renameWorkOrderButton.Enabled = deleteWorkOrderButton.Enabled =
                addWorkInstructionButton.Enabled = editWorkInstructionButton.Enabled = removeWorkInstructionButton.Enabled =
                ((status & WorkOrderStatus.Open) != 0) && UserAuthentication.SecurityLevelCheck(OperatingRole.Administrator);

            closeWorkOrderButton.Enabled =
            openWorkOrderButton.Enabled =
            cardInfoButton.Enabled =
            ((status & WorkOrderStatus.Open) != 0) && UserAuthentication.SecurityLevelCheck(OperatingRole.PowerUser);

            exportToCsvButton.Enabled = exportToPdfButton.Enabled = printButton.Enabled = saveAsButton.Enabled =
            removeRecordsButton.Enabled = addBatchRecordsButton.Enabled = addRecordButton.Enabled =
                ((status & WorkOrderStatus.HasRecords) != 0) && UserAuthentication.SecurityLevelCheck(OperatingRole.PowerUser);

            executeAllButton.Enabled = executeSelectedButton.Enabled =
                ((status & WorkOrderStatus.ReadyForExecution) != 0) && UserAuthentication.SecurityLevelCheck(OperatingRole.PowerUser);

            // Read-back is enabled by the HasExecutedRecords flag, not by ReadyForExecution.
            readBackButton.Enabled = ((status & WorkOrderStatus.HasExecutedRecords) != 0) && UserAuthentication.SecurityLevelCheck(OperatingRole.PowerUser);

            // Update tooltips
            addRecordButton.SuperTip.Setup(new DevExpress.Utils.SuperToolTipSetupArgs()
            {
                Title = { Text = Resources.AddRecord },
                Contents = { Text = ((status & WorkOrderStatus.HasRecords) == 0) ? Resources.DatabaseOperationDisabledTooltipText : Resources.AddRecordTooltipText }
            });

            // The tooltips are rebuilt on every call; each depends only on the status flags, not
            // on the user's role, and switches to a "disabled" explanation when its flag is
            // missing.
            addBatchRecordsButton.SuperTip.Setup(new DevExpress.Utils.SuperToolTipSetupArgs()
            {
                Title = { Text = Resources.AddBatchRecords },
                Contents = { Text = ((status & WorkOrderStatus.HasRecords) == 0) ? Resources.DatabaseOperationDisabledTooltipText : Resources.AddBatchRecordsTooltipText }
            });

            removeRecordsButton.SuperTip.Setup(new DevExpress.Utils.SuperToolTipSetupArgs()
            {
                Title = { Text = Resources.RemoveRecords },
                Contents = { Text = ((status & WorkOrderStatus.HasRecords) == 0) ? Resources.DatabaseOperationDisabledTooltipText : Resources.RemoveRecordsTooltipText }
            });

            executeSelectedButton.SuperTip.Setup(new DevExpress.Utils.SuperToolTipSetupArgs()
            {
                Title = { Text = Resources.ExecuteSelected },
                Contents = { Text = ((status & WorkOrderStatus.ReadyForExecution) != 0) ? Resources.ExecuteSelectedWorkOrderTooltipText : Resources.WorkOrderExecuteDisabledTooltipText }
            });

            executeAllButton.SuperTip.Setup(new DevExpress.Utils.SuperToolTipSetupArgs()
            {
                Title = { Text = Resources.ExecuteAll },
                Contents = { Text = ((status & WorkOrderStatus.ReadyForExecution) != 0) ? Resources.ExecuteAllWorkOrderTooltipText : Resources.WorkOrderExecuteDisabledTooltipText }
            });

            readBackButton.SuperTip.Setup(new DevExpress.Utils.SuperToolTipSetupArgs()
            {
                Title = { Text = Resources.ReadBackWorkOrder },
                Contents = { Text = ((status & WorkOrderStatus.ReadyForExecution) != 0) ? Resources.ReadBackWorkOrderTooltip : Resources.WorkOrderExecuteDisabledTooltipText }
            });

            cardInfoButton.SuperTip.Setup(new DevExpress.Utils.SuperToolTipSetupArgs
            {
                Title = { Text = Resources.CardInfoCaption },
                Contents = { Text = ((status & WorkOrderStatus.Open) != 0) ? Resources.CardInfoTooltip : "A plugin must be installed, prior to retrieving the UID and configuration of the presented card." }
            });
        }

        /// <summary>
        /// Pulls the recently opened Work Orders and populates the Recent Items menu with them.
        /// </summary>
        private void PopulateRecentItems()
        {
            // Reads the work orders on the calling thread, which during start-up is the worker,
            // and builds the menu inside Invoke.
            var workOrders = workOrderManagerControl1.WorkOrderManager.GetSortedRecentWorkOrders();
            workOrders.Reverse();

            AppletParentForm.Invoke((MethodInvoker)delegate
                              
                                                 {
                                                     // Old links are cleared first, so each call rebuilds
                                                     // the menu instead of appending to it.
                                                     recentItemsMenu.ClearLinks();

                                                     foreach (var workOrder in workOrders)
                                                     {
                                                         // The menu holds at most 15 entries; the sixteenth
                                                         // and later work orders in the list are skipped.
                                                         if (recentItemsMenu.ItemLinks.Count >= 15)
                                                         {
                                                             break; //We will only return a max of 15 workorders
                                                         }

                                                         var recentMenuItem = new BarButtonItem(Ribbon.Manager, string.Format("{0} (Last accessed on {1} at {2})", workOrder.Name, workOrder.LastOpenedDate.ToLongDateString(), workOrder.LastOpenedDate.ToLongTimeString()));
                                                         recentMenuItem.Glyph = Resources.GenuineElbetoLogo32x32; 
                                                         // The work order ID is kept in Tag as an int, and
                                                         // recentMenuItem_ItemClick casts it back with (int).
                                                         recentMenuItem.Tag = workOrder.ID;
                                                         recentMenuItem.ItemClick += recentMenuItem_ItemClick;
                                                         recentItemsMenu.AddItem(recentMenuItem);
                                                     }
                                                 });
        }

        /// <summary>
        /// Returns the secure channel key, or null after showing a message, and callers treat null
        /// as "do not run". On success it first broadcasts "SyncStandardCP1000Keysets" with the
        /// encoder name. Any exception, including a null CurrentSam, is caught and ends in the same
        /// error message and null.
        /// </summary>
        private string EncoderAndSecureChannelKeyCheck()
        {
            if (string.IsNullOrEmpty(workOrderManagerControl1.SelectedEncoderName))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Resources.ConnectEncoder,
                                                           Resources.NoEncoderSelected,
                                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            //Get the secure channel key for execution
            string secureChannelKey;

            try
            {
                secureChannelKey = SamAuthentication.CurrentSam.GetSecureChannelKey();

                if (!string.IsNullOrEmpty(secureChannelKey))
                {
                    AppletBroadcastMessage("SyncStandardCP1000Keysets", (object)workOrderManagerControl1.SelectedEncoderName);
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Resources.UnableToGetSecureChannelKeyForUser,
                                                               Resources.Error);
                    return null;
                }
            }
            catch
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Resources.UnableToGetSecureChannelKeyForUser, Resources.Error);
                return null;
            }

            return secureChannelKey;
        }

        /// <summary>
        /// Opens a recent work order if the user's group allows it. Group WorkOrderID is a comma
        /// list matched as exact text: "3,7,12" allows ID 7, but "3, 7" does not, because " 7"
        /// differs from "7". A user with no group record opens without any check, and a null Tag
        /// does nothing.
        /// </summary>
        private void recentMenuItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            User currentUser = AppletParentForm.Globals["CurrentUser"] as User;
            
            if (e.Item.Tag != null)
            {
                var userGroup = ELBETO.AsureID.AppData.DA.Group.Get(currentUser.GroupID);

                if (userGroup != null)
                {
                    if (!string.IsNullOrEmpty(userGroup.WorkOrderID) && userGroup.WorkOrderID.Split(',').Contains(e.Item.Tag.ToString()))
                    {
                        workOrderManagerControl1.OpenWorkOrder((int) e.Item.Tag);
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(String.Format("User doesn't have access to workorder {0}", e.Item.Name), "Error");
                    }
                         
                }
                else
                {
                    workOrderManagerControl1.OpenWorkOrder((int)e.Item.Tag);
                }
            }
        }

        /// <summary>
        /// The worker starts before ShowDialog, and ShowDialog blocks until
        /// ImportWorkOrdersComplete closes the dialog. That completion handler runs on the UI
        /// thread because the BackgroundWorker was created there. The worker is disposed after the
        /// dialog returns.
        /// </summary>
        internal void ImportWorkOrdersFromCP1000()
        {            
            _progressDlg = new ProgressDialog();
            _progressDlg.Text = Resources.ImportingWorkOrdersFromCP1000;

            _bgImportThread = new BackgroundWorker();
            _bgImportThread.DoWork += ImportWorkOrdersFromCP1000Thread;

            _bgImportThread.RunWorkerCompleted += this.ImportWorkOrdersComplete;
            _bgImportThread.RunWorkerAsync();

            _progressDlg.ShowDialog(AppletParentForm);
            _bgImportThread.Dispose();
        }

        /// <summary>
        /// Runs on the BackgroundWorker. For each source work order it resets the ID, reports
        /// progress and adds the metadata row if no order with that name exists. It copies the data
        /// table only when the destination has no table of that name. Each order has its own
        /// try/catch, so one failure is logged and the loop moves on.
        /// </summary>
        internal void ImportWorkOrdersFromCP1000Thread(object sender, DoWorkEventArgs e)
        {
            var m_SQLiteDM = new SQLiteDataManager(SQLiteWorkOrderManager.DATABASE_FULL_PATH, null);
            var m_DM = workOrderManagerControl1.DataManager.DynamicWorkOrderDataMan;

            var workOrders = m_SQLiteDM.WorkOrderManager.GetList(true);

            for (int i = 0; i < workOrders.Count; i++)
            {
                try
                {
                    var wo = workOrders[i];
                    wo.ID = 0; //Must be zero in order for the AddRecord to work! DO not change.
                    // Progress is (i+1)/count*100, truncated to int; for 4 orders it reports 25,
                    // 50, 75 and 100.
                    ImportProgress((int)(((float)(i + 1) / (float)workOrders.Count) * 100.0f),
                                   string.Format(Resources.ImportingWorkOrder_0, wo.Name));

                    // The name is the duplicate key: an existing same-name order keeps its
                    // metadata, but its data table is still copied if that table is missing.
                    if (ELBETO.AsureID.AppData.DA.iClassSeWorkOrders.GetByName(wo.Name) == null)
                    {
                        ELBETO.AsureID.AppData.DA.iClassSeWorkOrders.Add(wo);
                    }

                    if (!m_DM.TableExists(wo.Name))
                    {
                        string message;


                        //deserialize the workorderdata
                        var workOrder = WorkOrder.DeserializeWorkOrderData(wo.WorkOrderData, out message);
                        if (workOrder != null)
                        {
                            //Using the deserialized information determine which fields are actually PIV fields.
                            //Then create the table with the appropriate column headers/ordinals
                            SortedList<string, System.Data.DataColumn> columns;
                            ICollection<string> tableColumnNames;
                            WorkOrder.CreateWorkOrderDataTable(workOrderManagerControl1.DataManager,
                                                               workOrder, out columns, out tableColumnNames);
                            //Drop the columns that do not exist in the source table.

                            foreach (string columnName in tableColumnNames)
                            {
                                // Columns the source table lacks are removed, so GetDataForTable
                                // asks only for columns that exist there.
                                if (!m_SQLiteDM.DynamicWorkOrderDataMan.ColumnExists(wo.Name, columnName))
                                {
                                    columns.Remove(columnName);
                                }
                            }

                            //This data table will also have the database fields for WorkOrderID and ID, as WorkOrderID is defined by 
                            //the WorkOrder set and the ID is defined by the XML completely.
                            var dtWorkOrderRecords = m_SQLiteDM.DynamicWorkOrderDataMan.GetDataForTable(wo.Name,
                                                                                                        columns.Keys);

                            //We then need to flag all these records as Added in the data table, as they were not pulled from the same SQL structure.
                            foreach (System.Data.DataRow row in dtWorkOrderRecords.Rows)
                            {
                                row.SetAdded();
                            }

                            //The iClassSeDataManager.AddRecord will handle the binding of the data table with the update
                            workOrderManagerControl1.DataManager.DynamicWorkOrderDataMan.AddRecords(dtWorkOrderRecords,
                                                                                                    "WorkOrderID");
                        }
                        else
                        {
                            // When deserialization fails, only its message is logged; the metadata
                            // row added above stays, with no records copied.
                            ELBETO.UniversalProgrammer.Base.Logging.Instance.LogEvent(this,
                                                                                   System.Diagnostics.TraceEventType.Error,
                                                                                   message);
                        }
                    }



                }
                catch (Exception error)
                {
                    ELBETO.UniversalProgrammer.Base.Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error,
                        "Error importing Work Order data from \"{0}\"", workOrders[i].Name);

                    ELBETO.UniversalProgrammer.Base.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, error);
                }
            }
        }

        /// <summary>
        /// Marshals to the UI thread; the percentage is cast to uint, so callers must pass a value
        /// that is not negative.
        /// </summary>
        private void ImportProgress(int percentComplete, string message)
        {
            AppletParentForm.Invoke((MethodInvoker)delegate
            {
                _progressDlg.PercentComplete = (uint)percentComplete;
                _progressDlg.Message = message;
            });
        }

        /// <summary>
        /// Closing the dialog makes ShowDialog in ImportWorkOrdersFromCP1000 return, which then
        /// disposes the worker.
        /// </summary>
        private void ImportWorkOrdersComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            _progressDlg.Close();
            _progressDlg.Dispose();
        }

        /// <summary>
        /// IStatusMessenger entry point; Invoke makes it usable from worker threads as well as from
        /// button handlers on the UI thread.
        /// </summary>
        public void UpdateStatusMessage(string statusMessage)
        {
            AppletParentForm.Invoke((MethodInvoker)delegate
            {
                statusBarText.Caption = statusMessage;
                AppletParentForm.StatusBar.Refresh();

            });
        }

        #region Button methods

        private void openWorkOrderButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The current user is passed so the control can apply its own access rules when
            // opening.
            User currentUser = AppletParentForm.Globals["CurrentUser"] as ELBETO.AsureID.AppData.User; 
            workOrderManagerControl1.OpenWorkOrder(currentUser);
        }

        private void closeWorkOrderButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.CloseWorkOrder();
        }

        private void newWorkOrderButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.CreateNewWorkOrder();
        }

        private void renameWorkOrderButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The recent items menu is rebuilt after the dialog closes, because its captions
            // include work order names that the edit may have changed.
            using (var editWODlg = new ManageWorkOrdersDialog(ManageWorkOrderMode.Edit, workOrderManagerControl1))
            {
                editWODlg.ShowDialog(this);
                PopulateRecentItems();
            }
        }

        private void deleteWorkOrderButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Rebuilding afterwards removes deleted work orders from the recent items menu.
            using (var editWODlg = new ManageWorkOrdersDialog(ManageWorkOrderMode.Delete, workOrderManagerControl1))
            {
                editWODlg.ShowDialog(this);
                PopulateRecentItems();
            }
        }

        private void printButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.Print();
        }

        private void saveAsButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.SaveWorkOrder(true);
        }

        private void exportToCsvButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.ExportToCsv();
        }

        private void exportToPdfButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.ExportToPdf();
        }

        private void addWorkInstructionButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.AddWorkInstruction();
        }

        private void editWorkInstructionButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.EditWorkInstruction();
        }

        private void removeWorkInstructionButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.RemoveWorkInstruction();
        }

        private void addRecordButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.AddRecord();
        }

        private void addBatchRecordsButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.AddBatchRecords();
        }

        private void removeRecordsButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.RemoveRecord();
        }

        private void executeSelectedButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // EncoderAndSecureChannelKeyCheck shows its own message and returns null, so nothing
            // runs without an encoder and a key; this path passes false to ExecuteWorkOrder.
            var secureChannelKey = EncoderAndSecureChannelKeyCheck();

            if (secureChannelKey != null)
            {
                workOrderManagerControl1.ExecuteWorkOrder(secureChannelKey, false);
            }
        }

        private void executeAllButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same key gate as the other execute buttons, then every record in the work order
            // runs.
            var secureChannelKey = EncoderAndSecureChannelKeyCheck();

            if (secureChannelKey != null)
            {
                workOrderManagerControl1.ExecuteAllRecordsInWorkOrder(secureChannelKey);
            }
        }

        private void readBackButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Read-back uses the same ExecuteWorkOrder call as execute-selected, with true as the
            // second argument.
            var secureChannelKey = EncoderAndSecureChannelKeyCheck();

            if (secureChannelKey != null)
            {
                workOrderManagerControl1.ExecuteWorkOrder(secureChannelKey, true);
            }
        }

        private void cardInfoButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (string.IsNullOrEmpty(workOrderManagerControl1.SelectedEncoderName))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Resources.ConnectEncoder,
                                                           Resources.NoEncoderSelected,
                                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            workOrderManagerControl1.GetCardInfo();
        }

        private void openLogFileButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ELBETO.AsureID.Common.Logging.OpenLogFile();
        }

        private void installPluginPackageButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Installs a firmware plugin package for the currently selected encoder.
            workOrderManagerControl1.ImportPluginPackage(PackageInstallType.Firmware, workOrderManagerControl1.SelectedEncoderName);
        }

        private void uploadEncoderConfigPackageButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Other applets are told to refresh their keys afterwards, since an encoder
            // configuration package can change them.
            workOrderManagerControl1.ImportPluginPackage(PackageInstallType.EncoderConfiguration, workOrderManagerControl1.SelectedEncoderName);
            AppletBroadcastMessage("KeyManagementRefresh");
        }

        private void uploadCredentialsButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            workOrderManagerControl1.UploadCredentialCreditFile();
        }

        private void installFormatsButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only Success and Failed update the status bar; any other result leaves it unchanged.
            switch (workOrderManagerControl1.DataManager.FormatManager.SelectAndInstallFormatFile(this))
            {
                case PACSFormat.FormatInstallResult.Success:
                    UpdateStatusMessage(Resources.FormatInstallSucceeded);
                    break;
                case PACSFormat.FormatInstallResult.Failed:
                    UpdateStatusMessage(Resources.FormatInstallFailed);
                    break;
            }
        }

        #endregion

        #region Event handlers

        private void workOrderManagerControl1_UpdateRecentItems(object sender, EventArgs e)
        {
            // Rebuilds the menu and saves the most recent ID, which the constructor restores at
            // the next start.
            PopulateRecentItems();
            Config.Update("MostRecentlyOpenedWorkOrderID", workOrderManagerControl1.MostRecentlyOpenedWorkOrderID);
        }

        private void workOrderManagerControl1_WorkOrderStatusChanged(object sender, WorkOrderStatusChangedEventArgs e)
        {
            // The control's new status flags are applied to every button and tooltip at once.
            SetWorkOrderButtonsEnabled(e.Status);
        }

        private void workOrderManagerControl1_SelectedEncoderChanged(object sender, SelectedEncoderChangedArgs e)
        {
            // Let the other applets know that our selected encoder has changed
            Config.Update("LastSelectediClassSeEncoder", workOrderManagerControl1.SelectedEncoderName);
            // Other applets receive "iClassSeSelectedEncoderChanged", the same name this applet
            // handles in AppletProcessMessage, and switch to this encoder.
            AppletBroadcastMessage("iClassSeSelectedEncoderChanged", e.SelectedEncoder);
        }

        private void workOrderManagerControl1_PluginStatusChanged(object sender, EventArgs e)
        {
            // The plugin name is saved only when a plugin is selected; the constructor reads it
            // back as LastSelectedPluginName.
            if (workOrderManagerControl1.SelectedTechPlugin != null)
            {
                Config.Update("LastSelectediClassSePlugin", workOrderManagerControl1.SelectedTechPlugin.PluginName);
            }
        }

        private void workOrderManagerControl1_StatusUpdate(object sender, UpdateEvent e)
        {
            // Status text from the control goes through UpdateStatusMessage, which marshals to the
            // UI thread.
            UpdateStatusMessage(e.StatusMessage);
        }

        #endregion

        private void exportWorkOrderToFileBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Writes the current work order to a file through the control.
            workOrderManagerControl1.ExportWorkOrder();
        }

        private void importWorkOrderFromFileButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reads a work order from a file through the control.
            workOrderManagerControl1.ImportWorkOrderFromFile();
        }
    }
}
