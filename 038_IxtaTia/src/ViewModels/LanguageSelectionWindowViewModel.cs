/*
 * Builds the language picker shown before the installer window from the '|'-separated
 * BOOTSTRAPPER_LANGUAGES variable and starts the installer in the chosen culture. An entry
 * starting with '*' becomes the initial selection, and an empty variable falls back to a single
 * en-us entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using IxtaTia.Commands;
using IxtaTia.Models;
using IxtaTia.Properties;

namespace IxtaTia.ViewModels
{
    public class LanguageSelectionWindowViewModel : ViewModelBase
    {
        private const string VAR_BOOTSTRAPPER_LANGUAGES = "BOOTSTRAPPER_LANGUAGES";

        private readonly BootstrapperModel _bootstrapperModel;
        private readonly ObservableCollection<LanguageViewModel> _languages;
        private ICommand _runInstallerCommand;
        private LanguageViewModel _selectedLanguage;
        /// <summary>
        /// The resource title set here is replaced by the formatted window title in the
        /// constructor.
        /// </summary>
        private string _titleText = Resources.WindowLanguageTitle;

        public LanguageSelectionWindowViewModel(BootstrapperModel bootstrapperModel)
        {
            _bootstrapperModel = bootstrapperModel;
            _languages = new ObservableCollection<LanguageViewModel>();
            UpdateLanguages();
            // Formats the main window title with the bundle name into its first placeholder.
            TitleText = string.Format(Resources.WindowMainTitle, _bootstrapperModel.BundleName);
        }

        public string TitleText
        {
            get { return _titleText; }
            set { 
                _titleText = value; 
                OnPropertyChanged("TitleText"); 
            }
        }

        public IEnumerable<LanguageViewModel> Languages
        {
            get { return _languages; }
        }

        public LanguageViewModel SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                _selectedLanguage = value; 
                OnPropertyChanged("SelectedLanguage");
            }
        }

        public ICommand RunInstallerCommand
        {
            get
            {
                if (_runInstallerCommand == null)
                {
                    // Launches the installer window with the culture of whichever language is
                    // selected when the command runs.
                    _runInstallerCommand = new RelayCommand(p => _bootstrapperModel.Bootstrapper.RunInstallerWindow(SelectedLanguage.Culture));
                }
                return _runInstallerCommand;
            }
        }

        private void UpdateLanguages()
        {
            _languages.Clear();
            var languages = _bootstrapperModel.VariablesStore.Get(VAR_BOOTSTRAPPER_LANGUAGES).Value;
            // With no languages configured, en-us is the only entry and is also selected.
            if (string.IsNullOrEmpty(languages))
            {
                SelectedLanguage = new LanguageViewModel(CultureInfo.CreateSpecificCulture("en-us"));
                _languages.Add(SelectedLanguage);
                return;
            }
            // Entries keep their listed order; for example "en-us|*de-de" adds English then German
            // and selects German.
            foreach (var language in languages.Split('|'))
            {
                // The '*' is cut off before creating the culture; if several entries carry it, the
                // last one stays selected.
                if (language.StartsWith("*"))
                {
                    var culture = language.Substring(1);
                    SelectedLanguage = new LanguageViewModel(CultureInfo.CreateSpecificCulture(culture));
                    _languages.Add(SelectedLanguage);
                }
                else
                {
                    _languages.Add(new LanguageViewModel(CultureInfo.CreateSpecificCulture(language)));
                }
            }
        }
    }
}
