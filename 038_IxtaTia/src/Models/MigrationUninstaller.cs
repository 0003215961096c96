/*
 * Removes previously installed applications whose GUIDs are listed in the
 * BOOTSTRAPPER_UNINSTALL_GUIDS bundle variable. Detect looks up each GUID under the machine
 * Uninstall registry key and keeps those that have a DisplayName. Uninstall then runs on a
 * BackgroundWorker, launching each application's uninstaller elevated, one at a time, and calling
 * Detect again to see it disappear. Results arrive through the progress, error and success events,
 * which are raised on the worker thread; every error ends the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
using System.Windows;
using IxtaTia.Properties;

namespace IxtaTia.Models
{
    public class MigrationUninstaller
    {
        /// <summary>
        /// This is 300000 ms, used both as the wait for the uninstaller process to exit and as the
        /// limit for polling the registry afterwards.
        /// </summary>
        private readonly int UNINSTALL_TIMEOUT = 5 * 60 * 1000; //ms
        /// <summary>
        /// Pause before each uninstaller after the first one.
        /// </summary>
        private readonly int UNINSTALL_DELAY = 1 * 1000; //ms
        const string VAR_BOOTSTRAPPER_IA_GUIDS = "BOOTSTRAPPER_UNINSTALL_GUIDS";

        private IBootstrapperVariable _varBootstrapperIaGuids;

        private BackgroundWorker _monitoringWorker;

        public event EventHandler<MessageEventArgs> OnExecutionProgress;
        public event EventHandler<MessageEventArgs> OnExecutionError;
        public event EventHandler<EventArgs> OnExecutionSuccess;

        private List<UninstallApplication> _uninstallApplications = new List<UninstallApplication>();

        public MigrationUninstaller(BootstrapperModel bootstrapperModel)
        {
            IsRunning = false;
            _varBootstrapperIaGuids = bootstrapperModel.VariablesStore.Get(VAR_BOOTSTRAPPER_IA_GUIDS);
        }

        /// <summary>
        /// Rebuilds the list from scratch, so entries keep the GUID order of the variable and
        /// removed applications drop out; a GUID with no DisplayName in either registry view is not
        /// listed.
        /// </summary>
        public void Detect()
        {
            _uninstallApplications.Clear();
            var guids = ParseGuids();
            foreach (var guid in guids)
            {
                var displayName = GetDisplayName(guid);
                if (!string.IsNullOrEmpty(displayName))
                {
                    _uninstallApplications.Add(new UninstallApplication(guid, displayName));
                }
            }
        }
        public bool AnythingToUninstall => UninstallApplications.Count > 0;
        public List<UninstallApplication> UninstallApplications => _uninstallApplications;
        public bool IsRunning { get; private set; }

        public void Uninstall()
        {
            IsRunning = true;
            _monitoringWorker = new BackgroundWorker { WorkerReportsProgress = false, WorkerSupportsCancellation = true };
            _monitoringWorker.DoWork += MonitorWorkerDoWork;
            _monitoringWorker.RunWorkerAsync();
        }

        private bool CheckIfRemoved()
        {
            var guids = ParseGuids();
            foreach (var guid in guids)
            {
                var displayName = GetDisplayName(guid);
                if (!string.IsNullOrEmpty(displayName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example: "A|B" gives ["A", "B"], while a null or empty value gives an empty list.
        /// </summary>
        private List<string> ParseGuids()
        {
            if (string.IsNullOrEmpty(_varBootstrapperIaGuids.Value))
            {
                return new List<string>();
            }

            return new List<string>(_varBootstrapperIaGuids.Value.Split('|'));
        }

        /// <summary>
        /// Returns empty when the subkey is missing and null when the value is missing; a value
        /// that is not a string makes the cast throw.
        /// </summary>
        private string GetValueFromRegKey(RegistryKey baseKey, string valueKeyPath, string valueName)
        {
            var res = string.Empty;
            var key = baseKey.OpenSubKey(valueKeyPath);
            if (key != null)
            {
                res = (string)key.GetValue(valueName);
            }

            return res;
        }

        private string GetDisplayName(string guid)
        {
            var res = string.Empty;
            var valueName = "DisplayName";

            // The GUID is wrapped in braces, so "1234" becomes "...\Uninstall\{1234}"; GUIDs in
            // the variable are therefore expected without braces.
            var subKeyPath = $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{{{guid}}}";

            var is64bit = Environment.Is64BitOperatingSystem;
            var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, is64bit ? RegistryView.Registry64 : RegistryView.Registry32);

            res = GetValueFromRegKey(baseKey, subKeyPath, valueName);
            //If we have a 64 bit processor but we have a 32 bit application registered.
            if (string.IsNullOrEmpty(res))
            {
                baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                res = GetValueFromRegKey(baseKey, subKeyPath, valueName);
            }

            return res;
        }

        /// <summary>
        /// Always handles the first list entry, because each successful round calls Detect, which
        /// drops the removed application. An application counts as removed once the list shrinks
        /// below the previous count within the timeout after its uninstaller exits; that drop may
        /// come from any listed GUID.
        /// </summary>
        private void MonitorWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Baseline count that each poll compares against; it is lowered after each
                // removal.
                int currentRemainingApps = UninstallApplications.Count;

                bool isFirstTimeRunningUninstaller = true;

                while (AnythingToUninstall)
                {
                    if (!isFirstTimeRunningUninstaller)
                    {
                        Thread.Sleep(UNINSTALL_DELAY);
                    }
                    var app = _uninstallApplications[0];
                    var msg = $"{Resources.Waiting}: {app.Name}";
                    OnExecutionProgress?.Invoke(this, new MessageEventArgs(msg));

                    var uninstallLine = GetUninstallString(app.Guid);
                    if (uninstallLine != string.Empty)
                    {
                        var parameters = new ProcessStartInfo();
                        parameters.FileName = uninstallLine;
                        parameters.Arguments = $"/MODIFY=FALSE /REMOVE=TRUE /UNINSTALL=YES";
                        // The "runas" verb asks for elevation; if the prompt is declined,
                        // Process.Start throws, and the catch below turns that into an error
                        // event.
                        parameters.Verb = "runas";
                        if (!Process.Start(parameters).WaitForExit(UNINSTALL_TIMEOUT))
                        {
                            var errMsg = $"{msg} - TIMEOUT!";
                            OnExecutionError?.Invoke(this, new MessageEventArgs(errMsg));
                            return;
                        }
                        var stopwatch = Stopwatch.StartNew();
                        var appRemoved = false;

                        // Polls every 500 ms, which allows about 600 checks within the 300000 ms
                        // limit.
                        while (stopwatch.ElapsedMilliseconds < UNINSTALL_TIMEOUT)
                        {
                            Detect();
                            var updatedRemainingApps = UninstallApplications.Count;

                            if (currentRemainingApps > updatedRemainingApps)
                            {
                                currentRemainingApps = updatedRemainingApps;
                                appRemoved = true;
                                break;
                            }

                            Thread.Sleep(500);
                        }

                        // If the count never dropped, the app was not removed and an error is
                        // reported.
                        if (!appRemoved)
                        {
                            var errMsg = $"{msg} - TIMEOUT!";
                            OnExecutionError?.Invoke(this, new MessageEventArgs(errMsg));
                            return;
                        }
                        isFirstTimeRunningUninstaller = false;
                        continue;
                    }

                    // Reached only when the 32-bit Uninstall key for the GUID cannot be opened, in
                    // which case GetUninstallString returns an empty string.
                    var errorMessage = "InstallAware uninstall string entry not found!";
                    OnExecutionError?.Invoke(this, new MessageEventArgs(errorMessage));
                    return;
                }

                // The list is empty at this point, so this rereads every GUID in both registry
                // views as a final check before reporting success.
                if (CheckIfRemoved())
                {
                    OnExecutionSuccess?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    var cannotUninstallMsg = Resources.WindowMigrationCannotUninstall;
                    OnExecutionError?.Invoke(this, new MessageEventArgs(cannotUninstallMsg));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a registry or process start failure, ends the run and
                // is reported only through this error event.
                OnExecutionError?.Invoke(this, new MessageEventArgs(ex.Message));
            }
        }

        /// <summary>
        /// Unlike GetDisplayName, this reads only the 32-bit registry view.
        /// </summary>
        private string GetUninstallString(string guid)
        {
            var defaultHive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            var subKeyPath = $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{{{guid}}}";
            var currentApplicationSubKey = defaultHive.OpenSubKey(subKeyPath);
            if (currentApplicationSubKey != null)
            {
                return (string)currentApplicationSubKey.GetValue("UninstallString");
            }

            return string.Empty;
        }
    }
}
