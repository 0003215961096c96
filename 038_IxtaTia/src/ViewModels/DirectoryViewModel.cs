/*
 * Lets the user view, change and reset the install directory held in the bootstrapper variable
 * UI_DIRECTORY_INSTALL_PATH. The view model keeps that variable object and reads and writes its
 * Value through DirectoryPath. Every real change is stored back with VariablesStore.Set, raises
 * DirectoryPath change notification and asks WPF to re-query command states. The path read at
 * construction is kept so ReturnToBaseDirectoryPathCommand can restore it after a folder dialog
 * choice.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using IxtaTia.Commands;
using IxtaTia.Models;
using IxtaTia.Navigation;
using IxtaTia.Properties;

namespace IxtaTia.ViewModels
{
    public class DirectoryViewModel : NavigationModelBase
    {
        private IBootstrapperVariable _directoryPath;
        /// <summary>
        /// Name of the bootstrapper variable that holds the target install directory.
        /// </summary>
        private const string VAR_TARGET_DIRECTORY = "UI_DIRECTORY_INSTALL_PATH";
        private ICommand _changeDirectoryCommand;
        private ICommand _returnToBaseDirectoryPathCommand;
        private string _changedirectorybuttonText = string.Empty;
        /// <summary>
        /// Directory path as it was when the view model was built; ReturnToBaseDirectoryPath copies
        /// it back.
        /// </summary>
        private string _tempBasePath = string.Empty;

        public DirectoryViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel)
            : base(navigationEngine, bootstrapperModel)
        {
            // Must run before the DirectoryPath assignment below, because the setter reads and
            // writes _directoryPath.Value and would have no variable object without it.
            _directoryPath = _bootstrapperModel.VariablesStore.Get(VAR_TARGET_DIRECTORY);
            // Goes through the setter, which writes to the store only if the value read differs
            // from the variable's current Value.
            DirectoryPath = _bootstrapperModel.VariablesStore.GetVariableValue(VAR_TARGET_DIRECTORY);
            // Captured after the assignment above, so the base path is the value DirectoryPath now
            // returns.
            _tempBasePath = DirectoryPath;
            TitleText = Resources.DirectoryTitle;
            ChangeDirectoryButtonText = Resources.DlgDirectoryChangeDirectory;
        }

        private void ChangeDirectory()
        {
            using (var openFileDialog = new FolderBrowserDialog())
            {
                // The dialog text is a resource format string with the bundle name put into its
                // first placeholder.
                openFileDialog.Description = string.Format(Resources.DlgDirectorySelectDestination, _bootstrapperModel.BundleName);
                var result = openFileDialog.ShowDialog();
                // A new dialog starts with an empty SelectedPath, so only a non-empty selection
                // replaces the current directory.
                if (!String.IsNullOrEmpty(openFileDialog.SelectedPath))
                {
                    DirectoryPath = openFileDialog.SelectedPath;
                }
            }
        }

        public ICommand ChangeDirectoryCommand
        {
            get
            {
                if (_changeDirectoryCommand == null)
                {
                    _changeDirectoryCommand = new RelayCommand(p => this.ChangeDirectory());
                }
                return _changeDirectoryCommand;
            }
        }

        public ICommand ReturnToBaseDirectoryPathCommand
        {
            get
            {
                if (_returnToBaseDirectoryPathCommand == null)
                {
                    _returnToBaseDirectoryPathCommand = new RelayCommand(p => this.ReturnToBaseDirectoryPath());
                }
                return _returnToBaseDirectoryPathCommand;
            }
        }

        private void ReturnToBaseDirectoryPath()
        {
            DirectoryPath = _tempBasePath;
        }

        public string ChangeDirectoryButtonText
        {
            get { return _changedirectorybuttonText; }
            set
            {
                _changedirectorybuttonText = value;
                OnPropertyChanged("ChangeDirectoryButtonText");
            }
        }

        public string DirectoryPath
        {
            get
            {
                return _directoryPath.Value;
            }
            set
            {
                // Equal values return early, so no store write, notification or command re-query
                // happens for them.
                if (_directoryPath.Value != value)
                {
                    _directoryPath.Value = value;
                    _bootstrapperModel.VariablesStore.Set(_directoryPath);
                    OnPropertyChanged("DirectoryPath");
                    // Invoked through IxtaTiaApp.Dispatcher so WPF re-evaluates CanExecute for
                    // bound commands, which may depend on the new path.
                    IxtaTiaApp.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
                }
            }
        }
    }
}
