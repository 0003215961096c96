/*
 * Drives the window that lists applications to remove before installing and lets the user start
 * their removal. Commands call into the MigrationUninstaller. Its progress, error and success
 * events update the status text and, through the application dispatcher, rebuild the bound list or
 * close the window. MyWindow must be assigned before CancelCommand runs or a success event
 * arrives, because both use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using IxtaTia.Commands;
using IxtaTia.Models;
using IxtaTia.Properties;
using IxtaTia.Windows;

namespace IxtaTia.ViewModels
{
    public class UninstallListWindowViewModel : ViewModelBase
    {
        private ICommand _uninstallCommand;
        private ICommand _cancelCommand;

        private readonly MigrationUninstaller _migrationUninstaller;
        private string _titleText = string.Empty;
        /// <summary>
        /// Holds the initial prompt until the first progress, error or success event replaces it.
        /// </summary>
        private string _uninstallText = Resources.WindowMigrationClickUninstall;

        private readonly ObservableCollection<UninstallApplicationViewModel> _applictionsToUnistall = new ObservableCollection<UninstallApplicationViewModel>();

        public UninstallListWindowViewModel(BootstrapperModel bootstrapperModel, MigrationUninstaller migrationUninstaller)
        {
            BootstrapperModel = bootstrapperModel;
            _migrationUninstaller = migrationUninstaller;

            // Each event sets UninstallText from its handler, then hands the list or window work
            // to the dispatcher.
            _migrationUninstaller.OnExecutionProgress += OnExecutionProgress;
            _migrationUninstaller.OnExecutionError += OnExecutionError;
            _migrationUninstaller.OnExecutionSuccess += OnExecutionSuccess;

            // Fills the list once so the window shows the pending applications before any
            // uninstall starts.
            UpdateApplicationsToUninstall();

            TitleText = String.Format(Resources.WindowMigrationTitle, bootstrapperModel.BundleName);
        }

        // Parent window of this view model
        public UninstallList MyWindow { get; internal set; }

        public string TitleText
        {
            get
            {
                return _titleText;
            }
            set
            {
                _titleText = value;
                OnPropertyChanged("TitleText");
            }
        }

        public string UninstallText
        {
            get
            {
                return _uninstallText;
            }
            set
            {
                _uninstallText = value;
                OnPropertyChanged("UninstallText");
            }
        }

        public ICommand UninstallCommand
        {
            get
            {
                // The button is enabled only while the uninstaller is not running; WPF
                // re-evaluates this predicate when requery is suggested, which
                // OnExecutionProgressUIAction forces.
                return _uninstallCommand ?? (_uninstallCommand = new RelayCommand(p =>
                {
                    _migrationUninstaller.Uninstall();
                },p => !_migrationUninstaller.IsRunning));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(p =>
                {
                    MyWindow.Close();
                }, null));
            }
        }

        public IEnumerable<UninstallApplicationViewModel> ApplicationsToUninstall
        {
            get
            {
                return _applictionsToUnistall;
            }
        }

        public BootstrapperModel BootstrapperModel { get; private set; }

        private void OnExecutionProgress(object sender, MessageEventArgs e)
        {
            UninstallText = e.Message;
            // Dispatcher.Invoke blocks until the list rebuild has run on the dispatcher thread,
            // which WPF needs for changes to an ObservableCollection bound to the view.
            IxtaTiaApp.Dispatcher.Invoke(OnExecutionProgressUIAction);
        }

        private void OnExecutionError(object sender, MessageEventArgs e)
        {
            UninstallText = e.Message;
            IxtaTiaApp.Dispatcher.Invoke(OnExecutionErrorUIAction);
        }

        private void OnExecutionSuccess(object sender, EventArgs e)
        {
            UninstallText = Resources.Success;
            IxtaTiaApp.Dispatcher.Invoke(OnExecutionSuccessUIAction);
        }

        private void OnExecutionProgressUIAction()
        {
            UpdateApplicationsToUninstall();
            // Makes WPF re-query CanExecute, so the Uninstall button picks up the changed
            // IsRunning state.
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnExecutionErrorUIAction()
        {
            // After an error the list is rebuilt so entries still present in UninstallApplications
            // stay visible; the command state is not re-queried here.
            UpdateApplicationsToUninstall();
        }

        private void OnExecutionSuccessUIAction()
        {
            // On success the window first unlocks the installer and then closes itself.
            MyWindow.UnlockInstaller();
            MyWindow.Close();
        }

        private void UnregisterEvents()
        {
            _migrationUninstaller.OnExecutionProgress -= OnExecutionProgress;
            _migrationUninstaller.OnExecutionError -= OnExecutionError;
            _migrationUninstaller.OnExecutionSuccess -= OnExecutionSuccess;
        }

        private void UpdateApplicationsToUninstall()
        {
            // Rebuilds from scratch: the collection is cleared and gets one new wrapper per
            // application, so entries the uninstaller no longer reports disappear.
            _applictionsToUnistall.Clear();
            foreach (UninstallApplication uninstallApp in _migrationUninstaller.UninstallApplications)
            {
                _applictionsToUnistall.Add(new UninstallApplicationViewModel(uninstallApp));
            }
        }

        public void ShowPreInstallerMessageBoxes()
        {
            // No pre-install messages are shown when the bundle is already installed.
            if (BootstrapperModel.IsInstalled)
            {
                return;
            }

            var m = new MessageBoxManager(BootstrapperModel);
            // Each message is shown as a modal, ownerless dialog centred on screen, one after
            // another in the order MessageBoxManager returns them.
            foreach (var diaObj in m.PreMessagesUninstallGuid)
            {
                var window = new InstallerMessageBox(new MessageBoxWindowViewModel(BootstrapperModel, diaObj.Header, diaObj.Text))
                {
                    Owner = null,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };
                window.ShowDialog();
            }
        }
    }
}
