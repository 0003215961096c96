/*
 * Drives the final page of the installer: the completion message, optional restart and run-program
 * checkboxes, an optional hyperlink with extra texts, and a link to the bundle log. Texts come
 * from resources and bootstrapper variables and are refreshed by UpdateLocalization whenever the
 * model raises ScheduledActionChanged. The visibility flags are computed once in the constructor
 * from the variables, the scheduled action and IsUpgrade. RestartNow writes the model's
 * UserRebootRequest, while RunNow goes through an ExeProgramViewModel that writes "checked" or
 * "unchecked" into the UI_FINISH_MAIN_PROGRAM_RUN variable. Failures opening the hyperlink or log
 * file are caught and written to the engine log.
 */
using System.Windows.Input;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Diagnostics;
using IxtaTia.Models;
using IxtaTia.Navigation;
using IxtaTia.Commands;
using IxtaTia.Properties;
using System.Globalization;

namespace IxtaTia.ViewModels
{
    public class FinishViewModel : NavigationModelBase
    {
        /// <summary>
        /// Variable that, when BootstrapperVariableEvaluator treats it as true, shows the restart
        /// option and pre-selects it.
        /// </summary>
        private const string VAR_OPTIONAL_RESTART = "UI_FINISH_OPTIONAL_RESTART";
        /// <summary>
        /// Variable backing the main program checkbox; its second ';'-separated field receives the
        /// check state through _mainProgram.
        /// </summary>
        private const string VAR_OPTIONAL_RUN = "UI_FINISH_MAIN_PROGRAM_RUN";
        /// <summary>
        /// Variable holding the hyperlink target; its raw value is both shown and opened.
        /// </summary>
        private const string VAR_OPTIONAL_LINK = "UI_FINISH_HYPERLINK";
        /// <summary>
        /// Variable holding text that BundleTranslationResolver resolves before it is shown as
        /// additional text.
        /// </summary>
        private const string VAR_ADDITIONAL_TEXT = "UI_FINISH_ADDITIONAL_TEXT";
        /// <summary>
        /// Variable holding the text shown with the hyperlink, resolved the same way as the
        /// additional text.
        /// </summary>
        private const string VAR_HYPERLINK_ADDITIONAL_TEXT = "UI_FINISH_HYPERLINK_ADDITIONAL_TEXT";
        
        private bool _isRestartNowVisible;
        private bool _isRunNowVisible;
        private bool _isHyperlinkVisible;
        private bool _isAdditionalTextVisible;
        private bool _isHyperlinkAdditionalTextVisible;
        private bool _isLogHyperlinkVisible;
        private string _finishText = string.Empty;
        private string _additionalText = string.Empty;
        private string _runNowText = string.Empty;
        private string _hyperlinkContent = string.Empty;
        private string _hyperlinkAdditionalText = string.Empty;
        private string _logHyperlinkText = string.Empty;
        private string _logHyperlinkLink = string.Empty;
        private ICommand _finishCommand;
        private ICommand _openHyperlinkCommand;
        private ICommand _openLogFileCommand;
        /// <summary>
        /// Main program from ProgramsStore, wrapped so RunNow can write the check state into
        /// VAR_OPTIONAL_RUN.
        /// </summary>
        private ExeProgramViewModel _mainProgram;

        public FinishViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel)
            : base(navigationEngine, bootstrapperModel)
        {
            RunNowText = String.Format(Resources.DlgFinalRunApplicationText, _bootstrapperModel.BundleName);
            // Subscribed so the finish text follows later changes of the scheduled action; only
            // the texts are refreshed, not the visibility flags.
            bootstrapperModel.ScheduledActionChanged += ScheduledActionChanged;
            // Created before InitializeUserRun, because that method sets RunNow and the RunNow
            // setter writes through _mainProgram.
            _mainProgram = new ExeProgramViewModel(bootstrapperModel.ProgramsStore.GetMainProgram(), bootstrapperModel, VAR_OPTIONAL_RUN);
            InitializeUserRestart();
            InitalizeHyperlink();
            InitializeUserRun();
            InitalizeAdditionalText();
            InitializeHyperlinkAdditionalText();
            // Fills the texts once now; ScheduledActionChanged repeats this later.
            UpdateLocalization();
        }

        public string FinishText
        {
            get
            {
                return _finishText;
            }
            set
            {
                _finishText = value;
                OnPropertyChanged("FinishText");
            }
        }

        public string AdditionalText
        {
            get
            {
                return _additionalText;
            }
            set
            {
                _additionalText = value;
                OnPropertyChanged("AdditionalText");
            }
        }

        public string RunNowText
        {
            get
            {
                return _runNowText;
            }
            set
            {
                _runNowText = value;
                OnPropertyChanged("RunNowText");
            }
        }

        public string HyperlinkContent
        {
            get
            {
                return _hyperlinkContent;
            }
            set
            {
                _hyperlinkContent = value;
                OnPropertyChanged("HyperlinkContent");
            }
        }

        public string HyperlinkAdditionalText
        {
            get
            {
                return _hyperlinkAdditionalText;
            }
            set
            {
                _hyperlinkAdditionalText = value;
                OnPropertyChanged("HyperlinkAdditionalText");
            }
        }

        public string LogHyperlinkText
        {
            get
            {
                return _logHyperlinkText;
            }
            set
            {
                _logHyperlinkText = value;
                OnPropertyChanged("LogHyperlinkText");
            }
        }

        public string LogHyperlinkLink
        {
            get
            {
                return _logHyperlinkLink;
            }
            set
            {
                _logHyperlinkLink = value;
                OnPropertyChanged("LogHyperlinkLink");
            }
        }

        public bool IsAdditionalTextVisible
        {
            get
            {
                return _isAdditionalTextVisible;
            }
            set
            {
                _isAdditionalTextVisible = value;
                OnPropertyChanged("IsAdditionalTextVisible");
            }
        }

        public bool IsHyperlinkAdditionalTextVisible
        {
            get
            {
                return _isHyperlinkAdditionalTextVisible;
            }
            set
            {
                _isHyperlinkAdditionalTextVisible = value;
                OnPropertyChanged("IsHyperlinkAdditionalTextVisible");
            }
        }

        public bool IsRestartNowVisible
        {
            get
            {
                return _isRestartNowVisible;
            }
            set
            {
                _isRestartNowVisible = value;
                OnPropertyChanged("IsRestartNowVisible");
            }
        }

        public bool IsRunNowVisible
        {
            get
            {
                return _isRunNowVisible;
            }
            set
            {
                _isRunNowVisible = value;
                OnPropertyChanged("IsRunNowVisible");
            }
        }

        public bool IsHyperlinkVisible
        {
            get
            {
                return _isHyperlinkVisible;
            }
            set
            {
                _isHyperlinkVisible = value;
                OnPropertyChanged("IsHyperlinkVisible");
            }
        }

        public bool RestartNow
        {
            get
            {
                return _bootstrapperModel.UserRebootRequest;
            }
            set
            {
                // Writes straight to the model, so the reboot request is kept there rather than in
                // this view model.
                _bootstrapperModel.UserRebootRequest = value;
                OnPropertyChanged("RestartNow");
            }
        }

        public bool RunNow
        {
            get
            {
                return _mainProgram.IsChecked;
            }
            set
            {
                // Goes through ExeProgramViewModel, which also updates the second field of the
                // main program variable.
                _mainProgram.IsChecked = value;
                OnPropertyChanged("RunNow");
            }
        }

        public bool IsLogHyperlinkVisible
        {
            get
            {
                return _isLogHyperlinkVisible;
            }
            set
            {
                _isLogHyperlinkVisible = value;
                OnPropertyChanged("IsLogHyperlinkVisible");
            }
        }

        public ICommand FinishCommand
        {
            get
            {
                if (_finishCommand == null)
                {
                    // Created once and reused; the command receives the bootstrapper model instead
                    // of a delegate.
                    _finishCommand = new FinishCommand(_bootstrapperModel);
                }
                return _finishCommand;
            }
        }

        public ICommand OpenHyperlinkCommand
        {
            get
            {
                if (_openHyperlinkCommand == null)
                {
                    _openHyperlinkCommand = new RelayCommand(p => this.OpenHyperlink());
                }
                return _openHyperlinkCommand;
            }
        }

        public ICommand OpenLogFileCommand
        {
            get
            {
                if (_openLogFileCommand == null)
                {
                    _openLogFileCommand = new RelayCommand(p => this.OpenLogFile());
                }
                return _openLogFileCommand;
            }
        }

        /// <summary>
        /// Handler for the model's ScheduledActionChanged event; re-reads all texts for the new
        /// action.
        /// </summary>
        private void ScheduledActionChanged(object sender, ScheduledActionChangedEventArgs e)
        {
            UpdateLocalization();
        }

        /// <summary>
        /// Sets title, finish, hyperlink and log texts together so they match the current action
        /// and resource culture.
        /// </summary>
        private void UpdateLocalization()
        {
            TitleText = Resources.DlgFinishTitle;
            FinishText = GetFinishText();
            HyperlinkContent = GetHyperlinkContent();
            AdditionalText = GetAdditionalText();
            HyperlinkAdditionalText = GetHyperlinkAdditionalText();
            LogHyperlinkText = Resources.DlgFinishLogText;
            // Link value comes from resources, whereas OpenLogFile opens the path in the
            // WixBundleLog variable.
            LogHyperlinkLink = Resources.LogFile;
        }

        private string GetHyperlinkAdditionalText()
        {
            // A null or empty variable value gives an empty string; otherwise the text is passed
            // through BundleTranslationResolver.
            string textFromVariable = _bootstrapperModel.VariablesStore.Get(VAR_HYPERLINK_ADDITIONAL_TEXT).Value;
            if (!string.IsNullOrEmpty(textFromVariable))
            {
                return BundleTranslationResolver.ResolveTranslation(textFromVariable, false);
            }
            return string.Empty;
        }

        private string GetAdditionalText()
        {
            string textFromVariable = _bootstrapperModel.VariablesStore.Get(VAR_ADDITIONAL_TEXT).Value;
            if (!string.IsNullOrEmpty(textFromVariable))
            {
                return BundleTranslationResolver.ResolveTranslation(textFromVariable, false);
            }
            return string.Empty;
        }

        private string GetHyperlinkContent()
        {
            // The hyperlink is returned untranslated; null becomes an empty string.
            string hyperlink = _bootstrapperModel.VariablesStore.Get(VAR_OPTIONAL_LINK).Value;
            if (!string.IsNullOrEmpty(hyperlink))
            {
                return hyperlink;
            }
            return string.Empty;
        }

        private string GetFinishText()
        {
            // Picks the message by the scheduled action and puts the bundle name into its first
            // placeholder; for example Repair gives DlgFinishTextSuccessRepair formatted with
            // BundleName.
            switch (_bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Uninstall:
                    return String.Format(Resources.DlgFinishTextSuccessUninstall, _bootstrapperModel.BundleName);
                
                case LaunchAction.UpdateReplace:
                // Both update variants share one message.
                case LaunchAction.UpdateReplaceEmbedded:
                    return String.Format(Resources.DlgFinishTextSuccessUpdate, _bootstrapperModel.BundleName);

                case LaunchAction.Install:
                    return String.Format(Resources.DlgFinishTextSuccessInstall, _bootstrapperModel.BundleName);

                case LaunchAction.Modify:
                    return String.Format(Resources.DlgFinishTextSuccessModify, _bootstrapperModel.BundleName);

                case LaunchAction.Repair:
                    return String.Format(Resources.DlgFinishTextSuccessRepair, _bootstrapperModel.BundleName);

                case LaunchAction.Help:
                case LaunchAction.Layout:
                case LaunchAction.Cache:
                // Help, Layout, Cache and any value not listed fall back to Resources.Unknown.
                default:
                    return Resources.Unknown;
            }
        }

        private void InitializeUserRestart()
        {
            // Nothing is set when the variable is not true, so IsRestartNowVisible stays false and
            // RestartNow keeps the model's current value.
            if (BootstrapperVariableEvaluator.IsTrue(_bootstrapperModel.VariablesStore.Get(VAR_OPTIONAL_RESTART)))
            {
                IsRestartNowVisible = true;
                RestartNow = true;
            }
        }

        private void InitializeUserRun()
        {
            // All three must hold: the variable is non-empty, the action is a plain Install and
            // the bundle is not an upgrade; e.g. a Modify run hides the option even with the
            // variable set.
            if (!string.IsNullOrEmpty(_bootstrapperModel.VariablesStore.Get(VAR_OPTIONAL_RUN).Value)
                    && _bootstrapperModel.ScheduledAction == LaunchAction.Install && !_bootstrapperModel.IsUpgrade)
            {
                IsRunNowVisible = true;
                RunNow = true;
            }
            else
            {
                // Setting RunNow false also writes "unchecked" into the main program variable when
                // that variable has a value.
                IsRunNowVisible = false;
                RunNow = false;
            }
        }

        private void InitalizeHyperlink()
        {
            // Uses the same three conditions as the run option, so the hyperlink appears only on a
            // fresh install.
            if (!string.IsNullOrEmpty(_bootstrapperModel.VariablesStore.Get(VAR_OPTIONAL_LINK).Value)
                    && _bootstrapperModel.ScheduledAction == LaunchAction.Install && !_bootstrapperModel.IsUpgrade)
            {
                IsHyperlinkVisible = true;
            }
            else
            {
                IsHyperlinkVisible = false;
            }
        }

        private void InitalizeAdditionalText()
        {
            // Text is shown only on a fresh install, non-upgrade, with the variable set.
            if (!string.IsNullOrEmpty(_bootstrapperModel.VariablesStore.Get(VAR_ADDITIONAL_TEXT).Value)
                    && _bootstrapperModel.ScheduledAction == LaunchAction.Install && !_bootstrapperModel.IsUpgrade)
            {
                IsAdditionalTextVisible = true;
            }
            else
            {
                IsAdditionalTextVisible = false;
            }
        }

        private void InitializeHyperlinkAdditionalText()
        {
            // The hyperlink text uses the same three conditions as the hyperlink.
            if (!string.IsNullOrEmpty(_bootstrapperModel.VariablesStore.Get(VAR_HYPERLINK_ADDITIONAL_TEXT).Value)
                    && _bootstrapperModel.ScheduledAction == LaunchAction.Install && !_bootstrapperModel.IsUpgrade)
            {
                IsHyperlinkAdditionalTextVisible = true;
            }
            else
            {
                IsHyperlinkAdditionalTextVisible = false;
            }
        }

        public void OpenHyperlink()
        {
            try
            {
                // HyperlinkContent is passed to Process.Start as is, so the shell decides how to
                // open it.
                Process.Start(HyperlinkContent);
            }
            catch (Exception exception)
            {
                // The format string is read with the invariant culture, so the log message ignores
                // the UI language; the exception is swallowed after logging.
                string localizedFormatString = Resources.ResourceManager.GetString("LogHyperlinkException", CultureInfo.InvariantCulture);
                _bootstrapperModel.Engine.Log(LogLevel.Error, string.Format(localizedFormatString, exception.Message)); 
            }
        }

        public void OpenLogFile()
        {
            try
            {
                // The log path is read from WixBundleLog on each click instead of being cached.
                string logFilePath = _bootstrapperModel.VariablesStore.GetVariableValue("WixBundleLog");
                Process.Start(logFilePath);
            }
            catch (Exception exception)
            {
                // As with the hyperlink, failures are logged with an invariant-culture format
                // string and not rethrown.
                string localizedFormatString = Resources.ResourceManager.GetString("LogOpenLogFileException", CultureInfo.InvariantCulture);
                _bootstrapperModel.Engine.Log(LogLevel.Error, string.Format(localizedFormatString, exception.Message));
            }
        }
    }
}
