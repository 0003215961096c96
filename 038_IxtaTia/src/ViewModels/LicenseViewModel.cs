/*
 * Backs the license page. The constructor resolves the license RTF path next to the running
 * assembly and formats the title with the bundle name. The Next command also requires Agree, and
 * setting Agree forces WPF to re-query CanExecute, so the Next button enables or disables as soon
 * as the box changes.
 */
using IxtaTia.Commands;
using IxtaTia.Models;
using IxtaTia.Navigation;

using System.IO;
using System.Reflection;
using System.Windows.Input;

namespace IxtaTia.ViewModels
{
    public class LicenseViewModel : NavigationModelBase
    {
        /// <summary>
        /// Relative fallback used when the bundle variable is unset or empty; it is resolved
        /// against the assembly folder.
        /// </summary>
        private const string DEFAULT_RTF_FILE_PATH = "license.rtf";
        private const string VAR_RTF_FILE_PATH = "UI_LICENSE_RTF_FILE_PATH";
        private string _licenseFilePath;
        private bool _agree;
        private ICommand _licenseNextButtonCommand;
        private string _licenseText = "License text will go here...";

        public LicenseViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel) : base(navigationEngine, bootstrapperModel)
        {
            // Path.Combine returns the second argument unchanged when it is rooted, so the
            // variable may hold an absolute path; a relative value, or the default, ends up inside
            // the assembly folder, e.g. <folder>\license.rtf.
            var assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var licensePath = Path.Combine(assemblyFolder, GetRtfFilePath());
            this.LicenseFilePath = licensePath;
            this.TitleText = string.Format(Properties.Resources.DlgLicenseTitle, _bootstrapperModel.BundleName);
        }

        public string LicenseText
        {
            get
            {
                return _licenseText;
            }
            set
            {
                _licenseText = value;
                OnPropertyChanged("LicenseText");
            }
        }

        public string LicenseFilePath
        {
            get
            {
                return _licenseFilePath;
            }
            set
            {
                _licenseFilePath = value;
                OnPropertyChanged("LicenseFilePath");
            }
        }

        public bool Agree
        {
            get
            {
                return _agree;
            }
            set
            {
                _agree = value;
                OnPropertyChanged("Agree");
                // Without this requery the Next command's CanExecute below would keep its old
                // answer until WPF re-queries on its own.
                IxtaTiaApp.Dispatcher.Invoke(CommandManager.InvalidateRequerySuggested);
            }
        }

        public override ICommand NextButtonCommand
        {
            get
            {
                if (_licenseNextButtonCommand == null)
                {
                    _licenseNextButtonCommand = new RelayCommand((p) =>
                    {
                        _navigationEngine.GetNextView();
                    }, (p) =>
                    {
                        // Enabled only when the engine has a following page and the user has
                        // agreed.
                        return _navigationEngine.IsNextView() && this.Agree;
                    });
                }
                return _licenseNextButtonCommand;
            }
        }

        private string GetRtfFilePath()
        {
            var path = _bootstrapperModel.VariablesStore.Get(VAR_RTF_FILE_PATH).Value;

            if (string.IsNullOrEmpty(path))
            {
                return DEFAULT_RTF_FILE_PATH;
            }

            return path;
        }
    }
}
