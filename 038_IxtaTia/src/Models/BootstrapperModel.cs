/*
 * Drives a WiX Burn bootstrapper through detect, plan, apply and shutdown by subscribing to the
 * engine's events and turning each callback into InstallState and BootstrapperState changes on one
 * shared StateMonitor. When detection completes, name=value command-line arguments are copied into
 * the variables store and the ScheduledAction is chosen, then adjusted when the product is absent
 * or when repair or modify are disabled. Plan records CurrentAction and asks the engine to plan,
 * and a successful PlanComplete starts Apply right away. Failures from cache acquisition, package
 * execution and the engine's Error event are collected and joined into one message if apply fails.
 * Results reach the UI through OnExecutionError and OnFinishBundle, and missing package sources
 * are resolved with a per-package retry count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using IxtaTia.Properties;
using IxtaTia.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Action = System.Action;
using IBootstrapperApplication = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.IBootstrapperApplication;
using LaunchAction = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction;
using MessageBox = System.Windows.Forms.MessageBox;

using Application = System.Windows.Application;
using RelationType = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.RelationType;
using BootstrapperState = IxtaTia.Defs.BootstrapperState;
using InstallState = IxtaTia.Defs.InstallState;
using ProductState = IxtaTia.Defs.ProductState;

namespace IxtaTia.Models
{
    /// <summary>
    ///     This class represent the business logic layer (MVVM pattern)
    /// </summary>
    public class BootstrapperModel
    {
        #region vars
        /// <summary>
        /// Name of the Burn version variable that the Version getter reads on first use.
        /// </summary>
        private const string BurnBundleVersionVariable = "WixBundleVersion";

        /// <summary>
        /// Variable names read once in the constructor; when a value evaluates to true, the
        /// matching mode is disabled and InitializeScheduledAction replaces that scheduled action.
        /// </summary>
        private const string VAR_DISABLE_REPAIR = "BOOTSTRAPPER_DISABLE_REPAIR";
        private const string VAR_DISABLE_MODIFY = "BOOTSTRAPPER_DISABLE_MODIFY";

        
        private IBootstrapperVariable _varDisableRepair;
        private IBootstrapperVariable _varDisableModify;


        /// <summary>
        /// Error texts from CacheAcquireComplete, ExecutePackageComplete and ExecuteError. Nothing
        /// here clears the list, so every entry collected during the run appears in the message
        /// built by HandleExecutionError.
        /// </summary>
        private List<string> _errors = new List<string>();
        /// <summary>
        /// Per package or container id, the number of ResolveSource attempts made. A count of 0
        /// means try WixBundleOriginalSource, 1 means ask the user with a file dialog, and anything
        /// higher gives up.
        /// </summary>
        private Dictionary<string, int> _retries = new Dictionary<string, int>();

        /// <summary>
        /// Backing field of ScheduledAction. Writing it directly skips the log entry, the package
        /// requested-state refresh and the ScheduledActionChanged event that the setter performs.
        /// </summary>
        public LaunchAction _scheduledAction = LaunchAction.Install;

        /// <summary>
        /// Replaced on every DetectRelatedBundle callback, so when several related bundles are
        /// found only the last one remains.
        /// </summary>
        public RelatedBundle RelatedBundle;

        /// <summary>
        /// Cached bundle version, null until Version is first read.
        /// </summary>
        private Version version;
        #endregion

        #region ctor

        /// <summary>
        /// Handlers are attached before the stores are built, and the disable flags are read only
        /// after VariablesStore exists. The flags are evaluated once here; arguments applied later
        /// by ParseCommandLine do not update IsRepairDisabled or IsModifyDisabled in this class.
        /// </summary>
        public BootstrapperModel(IxtaTiaApp bootstrapper)
        {
            Bootstrapper = bootstrapper;

            // Each engine callback below moves the StateMonitor states forward, and the public Is*
            // properties read them back.
            Bootstrapper.PlanBegin += PlanBegin;
            Bootstrapper.ResolveSource += ResolveResource;
            Bootstrapper.DetectBegin += DetectBegin;
            Bootstrapper.DetectRelatedBundle += DetectedRelatedBundle;
            Bootstrapper.DetectComplete += DetectComplete;
            Bootstrapper.PlanPackageBegin += PlanPackageBegin;
            Bootstrapper.PlanComplete += PlanComplete;
            Bootstrapper.ApplyBegin += ApplyBegin;
            Bootstrapper.CacheAcquireComplete += CacheAcquireComplete;
            Bootstrapper.CacheComplete += CacheComplete;
            Bootstrapper.ExecutePackageBegin += ExecutePackageBegin;
            Bootstrapper.ExecutePackageComplete += ExecutePackageComplete;
            Bootstrapper.Error += ExecuteError;
            Bootstrapper.ApplyComplete += ApplyComplete;
            Bootstrapper.Shutdown += Shutdown;
            
            PackagesControl = new PackagesStore(this);
            VariablesStore = new BootstrapperVariablesStore(this);
            ProgramsStore = new ProgramsStore(this);

            // Monitor changes are logged. Detected refreshes package requested states, and
            // Initialized may end the session.
            StateMonitor.ProductStateChanged += OnProductStateChanged;
            StateMonitor.BootstrapperStateChanged += OnBootstrapperStateChanged;
            StateMonitor.InstallerStateChanged += OnInstallerStateChanged;

            _varDisableRepair = VariablesStore.Get(VAR_DISABLE_REPAIR);
            _varDisableModify = VariablesStore.Get(VAR_DISABLE_MODIFY);

            IsRepairDisabled = BootstrapperVariableEvaluator.IsTrue(_varDisableRepair);
            IsModifyDisabled = BootstrapperVariableEvaluator.IsTrue(_varDisableModify);
        }
        #endregion

        #region public members
        /// <summary>
        ///     Getter - The apllication itself
        /// </summary>
        public IxtaTiaApp Bootstrapper { get; private set; }

        /// <summary>
        ///     Getter - Bootstrapper's command interface reference, which can be used in bootstrapper application code
        ///     to figure out what actions need to be performed given the command line parameters.
        /// </summary>
        public Command Command
        {
            get { return Bootstrapper.Command; }
        }

        /// <summary>
        ///     Getter - The Bootstrapper engine reference
        /// </summary>
        public Engine Engine
        {
            get { return Bootstrapper.Engine; }
        }

        /// <summary>
        ///     Getter/Setter - Current installer's action
        /// </summary>
        public LaunchAction CurrentAction { get; set; }

        /// <summary>
        ///     Getter/Setter - Scheduled installer's action
        /// </summary>
        public LaunchAction ScheduledAction
        {
            get
            {
                return _scheduledAction;
            }

            set
            {
                // Every assignment logs the value and refreshes package requested states, even
                // when the value is unchanged, because those states depend on the scheduled
                // action.
                Engine.Log(LogLevel.Verbose, $"ScheduledAction changed to - {value}");
                _scheduledAction = value;

                PackagesControl.UpdatePackageRequestedState();
                ScheduledActionChanged?.Invoke(this, new ScheduledActionChangedEventArgs(_scheduledAction));
            }
        }

        /// <summary>
        /// Raised after every ScheduledAction assignment, carrying the newly stored value.
        /// </summary>
        public event EventHandler<ScheduledActionChangedEventArgs> ScheduledActionChanged; 

        /// <summary>
        ///     Getter - Packages store
        /// </summary>
        public PackagesStore PackagesControl { get; }

        /// <summary>
        /// Getter - Programs store
        /// </summary>
        public ProgramsStore ProgramsStore { get; }


        /// <summary>
        ///     Getter - Variables store
        /// </summary>
        public BootstrapperVariablesStore VariablesStore { get; }


        /// <summary>
        ///     Getter/Setter - The application main window handler
        /// </summary>
        public IntPtr MainWindowHandle { get; set; }


        /// <summary>
        ///     Getter/Setter - The application main window
        /// </summary>
        public Window MainWindow { get; set; }


        /// <summary>
        ///     Getter - The name of the main application/bundle - Network Installer, Base Package etc.
        /// </summary>
        public string BundleName
        {
            // Reads the name from the bundle held by the packages store, so PackagesControl.Bundle
            // must already be set.
            get { return PackagesControl.Bundle.Name; }
        }

        /// <summary>
        /// Status of the most recent detect, plan, cache, package or apply step, where a negative
        /// value means failure. It is passed to Engine.Quit when the bootstrapper becomes
        /// Initialized with no installer work running.
        /// </summary>
        public int BundleResult { get; internal set; }

        public StateMonitor StateMonitor { get; } = new StateMonitor();

        public bool IsRepairDisabled { get; internal set; }
        public bool IsModifyDisabled { get; internal set; }
        /// <summary>
        /// Both conditions are needed because a failed apply also ends with the bootstrapper
        /// Finished, but the installer state is Failed.
        /// </summary>
        public bool IsSuccess => StateMonitor.BootstrapperState == BootstrapperState.Finished &&
                                 StateMonitor.InstallerState == InstallState.Applied;
        
        public bool IsCancelling => StateMonitor.BootstrapperState == BootstrapperState.Cancelling;
        /// <summary>
        /// ApplyComplete always ends in Finished, so this becomes true after any apply result.
        /// </summary>
        public bool IsFinished => StateMonitor.BootstrapperState == BootstrapperState.Cancelled || StateMonitor.BootstrapperState == BootstrapperState.Finished;
        public bool IsInstalled => StateMonitor.ProductState == ProductState.Installed;
        /// <summary>
        /// Installed_Newer is set only when a related bundle reports a Downgrade operation;
        /// MinorUpdate and MajorUpgrade set Installed_Older.
        /// </summary>
        public bool IsDowngrade => StateMonitor.ProductState == ProductState.Installed_Newer;
        public bool IsUpgrade => StateMonitor.ProductState == ProductState.Installed_Older;

        /// <summary>
        /// Provides notification that the error occurred during the installation.
        /// </summary>
        public event EventHandler<MessageEventArgs> OnExecutionError;

        /// <summary>
        /// Provides notification that the setup process is finished.
        /// </summary>
        public event EventHandler<FinishMessageEventArgs> OnFinishBundle;
        

        /// <summary>
        /// Once detection finishes, package requested states are recomputed from the detected
        /// results and the current scheduled action.
        /// </summary>
        private void OnInstallerStateChanged(object sender, InstallerStateChangedEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, $"Installer state changed to - {e.State}");

            if (e.State == InstallState.Detected)
            {
                PackagesControl.UpdatePackageRequestedState();
            }
        }

        /// <summary>
        /// When the bootstrapper becomes Initialized while detect, plan or apply is still running,
        /// nothing happens here and the session ends through the normal engine callbacks. Otherwise
        /// it is marked Cancelled and the engine quits with the last BundleResult.
        /// </summary>
        private void OnBootstrapperStateChanged(object sender, BootstrapperStateChangedEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, $"Bootstrapper state changed to - {e.State}");
            
            if (e.State == BootstrapperState.Initialized)
            {
                //Check if there is some ongoing installer's work, if no mark the bootstrapper's state as Cancelled
                if (IsOngoingInstallerWork() == false)
                {
                    StateMonitor.BootstrapperState = BootstrapperState.Cancelled;
                    Engine.Quit(BundleResult);
                }
            }
        }

        /// <summary>
        /// Only Detecting, Planning, Planned and Applying count as work in progress. Detected,
        /// Applied and Failed are treated as idle.
        /// </summary>
        private bool IsOngoingInstallerWork()
        {
            //Check if there is some ongoing work which we really need to wait for it
            return StateMonitor.InstallerState == InstallState.Detecting ||
                   StateMonitor.InstallerState == InstallState.Planning ||
                   StateMonitor.InstallerState == InstallState.Planned ||
                   StateMonitor.InstallerState == InstallState.Applying;
        }

        private void OnProductStateChanged(object sender, ProductStateChangedEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, $"Product state changed to - {e.State}");
        }

        /// <summary>
        ///     Getter - The current version of the Network Installer.
        ///     The version can be changed in the WixVariable element in Bundle.wix
        /// </summary>
        public Version Version
        {
            get
            {
                // The engine variable is read only once; later reads return the cached value.
                if (null == version)
                {
                    version = Engine.VersionVariables[BurnBundleVersionVariable];
                }

                return version;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if the user requested the reboot of the machine
        /// </summary>
        public bool UserRebootRequest { get; set; }
        #endregion

        #region public member functions

        /// <summary>
        /// CurrentAction is stored before planning because later callbacks read it;
        /// ExecutePackageComplete, for example, skips restart handling for Uninstall. The engine
        /// then reports through PlanBegin, PlanPackageBegin and PlanComplete.
        /// </summary>
        public void Plan(LaunchAction action)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::Plan - " + action.ToString());

            CurrentAction = action;
            Engine.Plan(CurrentAction);
        }

        #endregion

        #region bootstrapper events
        /// <summary>
        /// ProductState first comes only from e.Installed, and DetectedRelatedBundle may later
        /// replace it with Installed_Newer or Installed_Older. CurrentAction stays Unknown until
        /// Plan is called.
        /// </summary>
        private void DetectBegin(object sender, DetectBeginEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::DetectBegin");
            
            StateMonitor.InstallerState = InstallState.Detecting;
            StateMonitor.ProductState = e.Installed ? ProductState.Installed : ProductState.Absent;
            
            CurrentAction = LaunchAction.Unknown;
        }

        private void DetectedRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::DetectedRelatedBundle");
            RelatedBundle = new RelatedBundle(e.Version, e.RelationType, e.Operation);
            VerboseRelatedBundle(e);

            // Other related operations leave ProductState as DetectBegin set it.
            switch (e.Operation)
            {
                case Microsoft.Tools.WindowsInstallerXml.Bootstrapper.RelatedOperation.Downgrade:
                    StateMonitor.ProductState = ProductState.Installed_Newer;
                    break;
                case Microsoft.Tools.WindowsInstallerXml.Bootstrapper.RelatedOperation.MinorUpdate:
                case Microsoft.Tools.WindowsInstallerXml.Bootstrapper.RelatedOperation.MajorUpgrade:
                    StateMonitor.ProductState = ProductState.Installed_Older;
                    break;
            }
        }

        /// <summary>
        /// Command-line variables are applied before the scheduled action is chosen. Setting
        /// Detected then triggers a package requested-state refresh; on a failed status that state
        /// is immediately replaced by Failed and the bootstrapper is marked Finished.
        /// </summary>
        private void DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::DetectComplete");
            ParseCommandLine();

            InitializeScheduledAction();

            StateMonitor.InstallerState = InstallState.Detected;

            if (WinApiUtils.Succeeded(e.Status) == false)
            {
                //Installer detection error - make sure the bootstrapper is finished as well
                StateMonitor.InstallerState = InstallState.Failed;
                StateMonitor.BootstrapperState = BootstrapperState.Finished;

                OnExecutionError(this, new MessageEventArgs(string.Format(Resources.ErrorDetectionFailed, e.Status)));
            }

            BundleResult = e.Status;

            // Runs on the UI dispatcher so WPF commands re-query CanExecute now that detection has
            // changed the model's state.
            IxtaTiaApp.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);           
        }

        /// <summary>
        /// With an absent product, Repair, Modify, Uninstall and UpdateReplace become Unknown. With
        /// full UI, Install on an installed product, or a disabled Repair or Modify, becomes
        /// Uninstall. In any other display mode, a disabled Repair or Modify becomes Unknown.
        /// Example: Display.Full, product Installed, command line Install gives Uninstall; the same
        /// run in a non-full display mode keeps Install.
        /// </summary>
        private void InitializeScheduledAction()
        {
            //Initialize the default scheduled action with the one sent from the command line
            ScheduledAction = Command.Action;

            //Prevent impossible scenarios
            if (StateMonitor.ProductState == ProductState.Absent)
            {
                // Every reassignment below goes through the setter, so listeners can see two
                // ScheduledActionChanged events during one detection.
                if (ScheduledAction == LaunchAction.Repair ||
                    ScheduledAction == LaunchAction.Modify ||
                    ScheduledAction == LaunchAction.Uninstall ||
                    ScheduledAction == LaunchAction.UpdateReplace)
                {
                    Engine.Log(LogLevel.Error, $"The '{ScheduledAction.ToString()}' mode has no sense. The prodcut is no installed!");
                    ScheduledAction = LaunchAction.Unknown;
                }
            }
            else if (Command.Display == Display.Full)
            {
                if (ScheduledAction == LaunchAction.Install && StateMonitor.ProductState == ProductState.Installed)
                {
                    Engine.Log(LogLevel.Standard, $"Install has no sense for installed product! Set uninstall as default.");
                    ScheduledAction = LaunchAction.Uninstall;
                }
                else if (ScheduledAction == LaunchAction.Repair)
                {
                    //Check repair disable
                    if (IsRepairDisabled)
                    {
                        Engine.Log(LogLevel.Standard, $"Repair mode is disabled for this installer! Set uninstall as default.");
                        ScheduledAction = LaunchAction.Uninstall;
                    }
                }
                else if (ScheduledAction == LaunchAction.Modify)
                {
                    //Check Modify disable
                    if (IsModifyDisabled)
                    {
                        Engine.Log(LogLevel.Standard, $"Modify mode is disabled for this installer! Set uninstall as default.");
                        ScheduledAction = LaunchAction.Uninstall;
                    }
                }
            }
            else
            {
                if (ScheduledAction == LaunchAction.Repair)
                {
                    //Check repair disable
                    if (IsRepairDisabled)
                    {
                        Engine.Log(LogLevel.Error, $"Repair mode is disabled for this installer!");
                        ScheduledAction = LaunchAction.Unknown;
                    }
                }
                else if (ScheduledAction == LaunchAction.Modify)
                {
                    //Check Modify disable
                    if (IsModifyDisabled)
                    {
                        Engine.Log(LogLevel.Error, $"Modify mode is disabled for this installer!");
                        ScheduledAction = LaunchAction.Unknown;
                    }
                }
            }
        }

        /// <summary>
        /// Marks planning as in progress, which IsOngoingInstallerWork checks.
        /// </summary>
        private void PlanBegin(object sender, PlanBeginEventArgs e)
        {
            StateMonitor.InstallerState = InstallState.Planning;
        }

        
        private void PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::PlanPackageBegin");

            // If the bundle defines MbaNetfxPackageId, the package with exactly that id, compared
            // with case-sensitive ordinal rules, is given RequestState.None so the engine plans no
            // action for it.
            if (Engine.StringVariables.Contains("MbaNetfxPackageId") && e.PackageId.Equals(Engine.StringVariables["MbaNetfxPackageId"], StringComparison.Ordinal))
            {
                e.State = RequestState.None;
            }
        }

        private void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::PlanComplete");

            // A non-negative status counts as success. Apply is asked for before the state is set
            // to Planned, and MainWindowHandle is the parent window handed to the engine.
            if (e.Status >= 0)
            {
                Engine.Apply(MainWindowHandle);
                StateMonitor.InstallerState = InstallState.Planned;
            }
            else
            {
                StateMonitor.InstallerState = InstallState.Failed;
                StateMonitor.BootstrapperState = BootstrapperState.Finished;

                // A planning failure ends the bootstrapper at once, and the status is shown inside
                // the formatted resource message.
                OnExecutionError(this, new MessageEventArgs(string.Format(Resources.ErrorPlanningFailed, e.Status)));
            }

            BundleResult = e.Status;
        }

        private void ApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ApplyBegin");
            StateMonitor.InstallerState = InstallState.Applying;
        }
        
        private void CacheAcquireComplete(object sender, CacheAcquireCompleteEventArgs e)
        {
            // A failed acquisition is only recorded here; whether the run fails is decided in
            // CacheComplete. The resource text is formatted on the UI dispatcher.
            if (e.Status < 0)
            {
                var msg = IxtaTiaApp.Dispatcher.Invoke(() =>
                {
                    return string.Format(Resources.ErrorCacheAquireFailed, e.PackageOrContainerId);
                });

                _errors.Add(msg);
            }
        }

        private void CacheComplete(object sender, CacheCompleteEventArgs e)
        {
            // A negative caching result stops the run: the installer becomes Failed and the
            // bootstrapper Finished.
            if (e.Status < 0)
            {
                StateMonitor.InstallerState = InstallState.Failed;
                StateMonitor.BootstrapperState = BootstrapperState.Finished;
                OnExecutionError(this, new MessageEventArgs($"Caching failed - {e.Status}"));
            }
            BundleResult = e.Status;
        }
        
        private void ResolveResource(object sender, ResolveSourceEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ResolveResource");

            //Check if we are currently in canceling process
            if (IsCancelling)
            {
                // A cancel in progress is finished here: the state becomes Cancelled, the UI is
                // told, and the engine gets Result.Cancel without any source lookup.
                StateMonitor.BootstrapperState = BootstrapperState.Cancelled;
                OnExecutionError(this, new MessageEventArgs(string.Format(Resources.InstallationCancelled, BundleName)));
                e.Result = Result.Cancel;
                return;
            }

            Engine.Log(LogLevel.Verbose, $"DownloadSource - {e.DownloadSource}");
            Engine.Log(LogLevel.Verbose, $"LocalSource - {e.LocalSource}");
            Engine.Log(LogLevel.Verbose, $"PackageOrContainerId - {e.PackageOrContainerId}");
            Engine.Log(LogLevel.Verbose, $"PayloadId - {e.PayloadId}");

            try
            {
                // When the payload has a download URL, the engine is told to download it, and the
                // retry counter is not touched.
                if (!string.IsNullOrEmpty(e.DownloadSource))
                {
                    Engine.Log(LogLevel.Verbose, "Download the source file from - " + e.DownloadSource);
                    e.Result = Result.Download;
                    return;
                }
                else
                {
                    // The first request for an id starts its counter at 0.
                    if (_retries.ContainsKey(e.PackageOrContainerId) == false)
                    {
                        Engine.Log(LogLevel.Verbose, "Add new container to retry mechanism - " + e.PackageOrContainerId);
                        _retries.Add(e.PackageOrContainerId, 0);
                    }

                    if (_retries[e.PackageOrContainerId] == 0)
                    {
                        Engine.Log(LogLevel.Verbose, "Try resolve the missing source by setting the original file name (attempt 1)...");

                        // First attempt: the bundle's original source path from
                        // WixBundleOriginalSource is set as the local source, and the engine is
                        // asked to retry.
                        var missingFileName = Engine.StringVariables["WixBundleOriginalSource"];
                        Engine.Log(LogLevel.Verbose, "Setting local source for " + e.PackageOrContainerId + " to '" + missingFileName + "' (WixBundleOriginalSource)");
                        
                        Engine.SetLocalSource(e.PackageOrContainerId, e.PayloadId, missingFileName);

                        Engine.Log(LogLevel.Verbose, "Retry to resolve source for " + e.PackageOrContainerId);
                        e.Result = Result.Retry;
                    }
                    else if (_retries[e.PackageOrContainerId] == 1)
                    {
                        Engine.Log(LogLevel.Verbose, "Try resolve the missing source file using the file open dialog  (attempt 2)...");

                        // Second attempt: the file dialog runs on its own STA thread because
                        // common file dialogs need a single-threaded apartment. Join blocks this
                        // callback until the user closes the dialog, so e.Result is set before the
                        // handler returns.
                        var thread = new System.Threading.Thread(() =>
                        {
                            var missingFileName = Path.GetFileName(e.LocalSource);
                            var fileExt = Path.GetExtension(e.LocalSource);

                            var dlg = new Microsoft.Win32.OpenFileDialog();

                            dlg.FileName = missingFileName;
                            dlg.DefaultExt = fileExt;
                            dlg.Title = "The original setup file required to continue is missing...";
                            // For a local source ending in ".msi", the filter becomes "Setup files
                            // (.msi)|*.msi", and the dialog suggests the missing file name.
                            dlg.Filter = string.Format("Setup files ({0})|*{0}", fileExt);

                            var dlgRes = dlg.ShowDialog();

                            bool res = dlgRes.HasValue && dlgRes == true;

                            if (res == true)
                            {
                                var newLocalFileName = dlg.FileName;
                                Engine.Log(LogLevel.Verbose, "Setting local source for " + e.PackageOrContainerId + " to '" + newLocalFileName + "'");

                                Engine.SetLocalSource(e.PackageOrContainerId, e.PayloadId, newLocalFileName);

                                Engine.Log(LogLevel.Verbose, "Retry to resolve source for " + e.PackageOrContainerId);
                                e.Result = Result.Retry;
                                return;
                            }
                            else
                            {
                                // A cancelled or dismissed dialog sets Result.Ok instead of
                                // retrying.
                                e.Result = Result.Ok;
                                return;
                            }
                        });

                        thread.SetApartmentState(System.Threading.ApartmentState.STA);
                        thread.Start();
                        thread.Join();
                    }
                    else
                    {
                        // From the third request on, no new path is supplied and the result is
                        // Result.Ok.
                        Engine.Log(LogLevel.Error, $"No more retries available for {e.PackageOrContainerId} - {_retries[e.PackageOrContainerId]}");                        
                        e.Result = Result.Ok;
                    }

                    // Incremented after every non-download branch, including the give-up branch.
                    // For "pkgA", three requests go original source (count 0 to 1), dialog (1 to
                    // 2), give up (2 to 3).
                    _retries[e.PackageOrContainerId]++;
                }
            }
            catch (Exception ex)
            {
                // An exception is only logged; e.Result keeps the value it had, and the counter is
                // not incremented if the exception happened before the increment.
                Engine.Log(LogLevel.Error, $"ResolveResource exception - {ex.Message}");
            }
        }

        private void ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ExecutePackageBegin");
        }

        private void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ExecutePackageComplete");
            // An MSI user cancel is not treated as a failure here; it only moves the bootstrapper
            // to Cancelling, which ResolveResource and ApplyComplete then check.
            if (WinApiUtils.IsMSICancel(e.Status))
            {
                //User cancel the installer - make sure the bootstrapper mode is set to Cancel
                StateMonitor.BootstrapperState = BootstrapperState.Cancelling;
            }
            else if (e.Status < 0)
            {
                StateMonitor.InstallerState = InstallState.Failed;

                // The package name from the store goes into the error text that is formatted on
                // the UI dispatcher.
                var p = PackagesControl.GetPackageById(e.PackageId);

                var msg = IxtaTiaApp.Dispatcher.Invoke(() =>
                {
                    return string.Format(Resources.ErrorInstallationFailed, p.Name);
                });

                _errors.Add(msg);
            }

            // A package needing a restart asks the engine to restart, except during uninstall, and
            // records that a reboot was triggered.
            if (e.Restart == ApplyRestart.RestartRequired &&
                CurrentAction != LaunchAction.Uninstall)
            {
                e.Result = Result.Restart;
                ProgramsStore.WasRebootTriggered = true;
            }

            // Overwritten for each package, so it holds the status of the last package that
            // finished.
            BundleResult = e.Status;
        }

        private void ExecuteError(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ExecuteError");
            // Formatted as eight hex digits; for example an ErrorCode of 1603 becomes
            // "0x00000643", and negative codes show their two's-complement form.
            var hrc = $"0x{e.ErrorCode:X8}";

            var msg = $"{e.ErrorMessage} (error code - {hrc})";
            // Only recorded; the message is shown later, when ApplyComplete reports a failed
            // status.
            _errors.Add(msg);

            Engine.Log(LogLevel.Verbose, $"Error - {msg}");
        }

        private void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ApplyComplete");
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ApplyComplete Status - " + e.Status.ToString());
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::ApplyComplete Restart - " + e.Restart.ToString());

            // On success, a required or initiated restart sets reboot, but only an initiated one
            // sets executedReboot and adds the pre-reboot summary text. Otherwise the message
            // stays empty.
            if (e.Status >= 0)
            {
                StateMonitor.InstallerState = InstallState.Applied;
                bool reboot = (e.Restart == ApplyRestart.RestartRequired || e.Restart == ApplyRestart.RestartInitiated);
                bool executedReboot = e.Restart == ApplyRestart.RestartInitiated;

                var msg = string.Empty;
                if (executedReboot)
                {
                    msg = IxtaTiaApp.Dispatcher.Invoke(() =>
                    {
                        return Resources.DlgSummaryTextBeforeReboot;
                    });
                }

                OnFinishBundle(this, new FinishMessageEventArgs(msg, reboot, executedReboot));
            }
            else
            {
                StateMonitor.InstallerState = InstallState.Failed;

                // A failed apply during a cancel reports cancellation instead of the collected
                // errors. Any other failure builds the joined error message on the UI dispatcher.
                if (IsCancelling)
                {
                    //Set the bootstrapper state to cancel
                    StateMonitor.BootstrapperState = BootstrapperState.Cancelled;
                    
                    OnExecutionError(this, new MessageEventArgs(string.Format(Resources.InstallationCancelled, BundleName)));
                }
                else
                {
                    IxtaTiaApp.Dispatcher.Invoke(() => HandleExecutionError(e.Status));
                }
            }
            
            //Bootstrapper apply is just finished - set the state of the state machine to Finished
            StateMonitor.BootstrapperState = BootstrapperState.Finished;
            // Runs after both branches, so a Cancelled state set above is replaced by Finished,
            // and IsFinished is true whatever the result.
            BundleResult = e.Status;
        }

        private void Shutdown(object sender, ShutdownEventArgs e)
        {
            Engine.Log(LogLevel.Verbose, "##### BootstrapperModel::Shutdown");
            
            // A restart at shutdown requires both a successful run and the user's request, and it
            // is limited to Passive or Full display; other display modes only log a line.
            if (IsSuccess == true && UserRebootRequest == true)
            {
                //Trigger reboot only in gui mode
                if (Command.Display == Display.Passive ||
                    Command.Display == Display.Full)
                {
                    e.Result = Result.Restart;
                }
                else
                {
                    Engine.Log(LogLevel.Standard, "Automatic reboot in non GUI mode is disabled.");
                }
            }
        }
        #endregion

        #region private member functions
        /// <summary>
        /// Writes the related bundle's details to the verbose log as one multi-line entry.
        /// </summary>
        private void VerboseRelatedBundle(DetectRelatedBundleEventArgs e)
        {
            var info = new StringBuilder();
            info.AppendLine("Related bundle info:");
            info.AppendLine("     Tag          - " + e.BundleTag);
            info.AppendLine("     Operation    - " + e.Operation.ToString());
            info.AppendLine("     PerMachine   - " + e.PerMachine.ToString());
            info.AppendLine("     ProductCode  - " + e.ProductCode);
            info.AppendLine("     RelationType - " + e.RelationType.ToString());
            info.AppendLine("     Version      - " + e.Version?.ToString());
            info.AppendLine("     RAW          - " + e.ToString());
            Engine.Log(LogLevel.Verbose, info.ToString());
        }

        private void ParseCommandLine()
        {
            Engine.Log(LogLevel.Verbose, "Parse command line arguments:");
            
            foreach (var arg in Command.GetCommandLineArgs())
            {
                Engine.Log(LogLevel.Verbose, $"   - {arg}");

                //Assign only command line variables with format: <var_name>=<var_value>
                var nameValue = arg.Split(new char[] { '=' }, 2);
                // The split is at the first '=' only: "A=b=c" sets variable A to "b=c", and "X="
                // sets X to an empty string. Arguments without '=' are logged as errors and
                // ignored.
                if (nameValue.Length == 2)
                {
                    var varName = nameValue[0];
                    var varValue = nameValue[1];

                    // The variable is fetched, given its new value and written back through the
                    // store.
                    var var = VariablesStore.Get(varName);
                    var.Value = varValue;
                    VariablesStore.Set(var);
                }
                else
                {
                    Engine.Log(LogLevel.Error, $"Unsupported input argument - {arg}");
                }
            }
        }

        /// <summary>
        /// Collected errors are joined with " | ", a generic message is used when none were
        /// collected, and the apply status is added in hex. Example: errors "E1" and "E2" with
        /// status 1603 give "E1 | E2 [&lt;ErrorCodeMessage&gt; - 0x00000643]", which is then placed
        /// into ErrorInstallationFailed.
        /// </summary>
        private void HandleExecutionError(int applyStatus)
        {
            var msg = string.Empty;
            foreach (var row in _errors)
            {
                if (string.IsNullOrEmpty(msg))
                {
                    msg = row;
                }
                else
                {
                    msg = $"{msg} | {row}";
                }
            }

            if (string.IsNullOrEmpty(msg))
            {
                msg = Resources.ErrorGeneral;
            }

            var hrc = $"0x{applyStatus:X8}";
            msg = $"{msg} [{Resources.ErrorCodeMessage} - {hrc}]";

            OnExecutionError(this, new MessageEventArgs(string.Format(Resources.ErrorInstallationFailed, msg)));
        }
        #endregion
    }
}
