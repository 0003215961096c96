/*
 * Fills the start page with a title and a welcome line naming the bundle and its version, plus a
 * line that describes the scheduled launch action. The title and welcome line are set once in the
 * constructor. The action line is rebuilt from the model's ScheduledAction each time the model
 * raises ScheduledActionChanged.
 */
using System;
using IxtaTia.Navigation;
using IxtaTia.Properties;
using IxtaTia.Models;
using IxtaTia.Commands;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.ViewModels
{
    /// <summary>
    /// Start pages contains information about current product
    /// </summary>
    public class StartViewModel : NavigationModelBase
    {
        private string _welcomeText = string.Empty;
        private string _additionalStartInfo = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bootstrapperModel"></param>
        public StartViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel)
            : base(navigationEngine, bootstrapperModel)
        {
            TitleText = String.Format(Resources.DlgStartTitle, _bootstrapperModel.BundleName);
            // The localized welcome template gets the bundle name, then the version is appended in
            // parentheses; with a template "Welcome to {0}", bundle "Foo" and version "1.2" the
            // text is "Welcome to Foo (v1.2)".
            WelcomeText = String.Format("{0} (v{1})", String.Format(Resources.DlgStartWelcomeText,
                _bootstrapperModel.BundleName), bootstrapperModel.Version);
            // Any text assigned to AdditionalStartInfo from outside, such as the upgrade or
            // downgrade note set by ViewModelsFactory, is replaced when this event next fires.
            bootstrapperModel.ScheduledActionChanged += ScheduledActionChanged;
            // Sets the action line right away, since the event only covers later changes.
            UpdateLocalization();
        }

        /// <summary>
        /// Gets and sets welcome message text
        /// </summary>
        public string WelcomeText
        {
            get
            {
                return _welcomeText;
            }
            set
            {
                _welcomeText = value;
                OnPropertyChanged("WelcomeText");
            }
        }

        /// <summary>
        /// Gets and sets message about which action is going to be.
        /// </summary>
        public string AdditionalStartInfo
        {
            get
            {
                return _additionalStartInfo;
            }
            set
            {
                _additionalStartInfo = value;
                OnPropertyChanged("AdditionalStartInfo");
            }
        }

        /// <summary>
        /// Event from engine that schedule action was changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScheduledActionChanged(object sender, ScheduledActionChangedEventArgs e)
        {
            UpdateLocalization();
        }

        private void UpdateLocalization()
        {
            // The chosen resource is used as a format string whose {0} receives the bundle name.
            AdditionalStartInfo = String.Format(GetAdditionalStartInfoText(), _bootstrapperModel.BundleName);
        }

        private string GetAdditionalStartInfoText()
        {
            // Any launch action not matched below leaves the Unknown resource as the result; both
            // update variants share one text.
            string result = Resources.Unknown;
            switch (_bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Uninstall:
                    result = Resources.DlgStartAdditionalInfoUninstall;
                    break;
                case LaunchAction.UpdateReplace:
                case LaunchAction.UpdateReplaceEmbedded:
                    result = Resources.DlgStartAdditionalInfoUpdate;
                    break;
                case LaunchAction.Install:
                    result = Resources.DlgStartAdditionalInfoInstall;
                    break;
                case LaunchAction.Modify:
                    result = Resources.DlgStartAdditionalInfoModify;
                    break;
                case LaunchAction.Repair:
                    result = Resources.DlgStartAdditionalInfoRepair;
                    break;
            }
            return result;
        }
    }
}
