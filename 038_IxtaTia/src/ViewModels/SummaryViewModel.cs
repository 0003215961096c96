/*
 * Provides the summary page shown before the engine starts: a title, a body text and the label of
 * the action button, each picked by the model's scheduled launch action, plus the command behind
 * that button. The constructor fills all three texts and subscribes to ScheduledActionChanged.
 * Every change of the scheduled action then rebuilds all three texts together through
 * UpdateLocalization. The button's command is an InstallCommand built from the same navigation
 * engine and model the page was created with.
 */
using System;
using System.Windows.Input;
using IxtaTia.Commands;
using IxtaTia.Navigation;
using IxtaTia.Models;
using IxtaTia.Properties;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.ViewModels
{
    /// <summary>
    /// View model for summary view. User will see messages about which action is going to be done on the product.
    /// Also it has an "Install" button, which starts installationg process.
    /// </summary>
    public class SummaryViewModel : NavigationModelBase
    {
        /// <summary>
        /// Created on first read of InstallCommand and reused after that.
        /// </summary>
        private ICommand _installCommand;
        private string _summaryText = string.Empty;
        /// <summary>
        /// Stays null until UpdateLocalization runs in the constructor.
        /// </summary>
        private string _installButtonText;

        public SummaryViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel)
            : base(navigationEngine, bootstrapperModel)
        {
            // Keeps title, text and button label in step with the scheduled action; the handler
            // ignores the event arguments and rereads the model.
            bootstrapperModel.ScheduledActionChanged += ScheduledActionChanged;
            UpdateLocalization();
        }

        public string SummaryText
        {
            get
            {
                return _summaryText;
            }
            set
            {
                _summaryText = value;
                OnPropertyChanged("SummaryText");
            }
        }

        public string InstallButtonText
        {
            get
            {
                return _installButtonText;
            }
            set
            {
                _installButtonText = value;
                OnPropertyChanged("InstallButtonText");
            }
        }

        /// <summary>
        /// Install command contains instructions that has to be execute on "Install" button state.
        /// </summary>
        public ICommand InstallCommand
        {
            get
            {
                // The same instance is returned on every later read.
                if (_installCommand == null)
                {
                    _installCommand = new InstallCommand(_navigationEngine, _bootstrapperModel);
                }
                return _installCommand;
            }
        }

        private void ScheduledActionChanged(object sender, ScheduledActionChangedEventArgs e)
        {
            UpdateLocalization();
        }

        private void UpdateLocalization()
        {
            TitleText = GetTitleText();
            // This overwrites any SummaryText set from outside, such as the after-reboot text
            // ViewModelsFactory assigns, whenever the scheduled action changes.
            SummaryText = GetSummaryText();
            InstallButtonText = GetInstallButtonText();
        }

        private string GetTitleText()
        {
            // The three getters below share one mapping: Uninstall, the two update actions,
            // Install, Modify and Repair each select their own resource, and any other action
            // yields the Unknown resource.
            string result = Resources.Unknown;
            switch (_bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Uninstall:
                    result = Resources.DlgSummaryTitleUninstall;
                    break;
                case LaunchAction.UpdateReplace:
                case LaunchAction.UpdateReplaceEmbedded:
                    result = Resources.DlgSummaryTitleUpdate;
                    break;
                case LaunchAction.Install:
                    result = Resources.DlgSummaryTitleInstall;
                    break;
                case LaunchAction.Modify:
                    result = Resources.DlgSummaryTitleModify;
                    break;
                case LaunchAction.Repair:
                    result = Resources.DlgSummaryTitleRepair;
                    break;
            }
            return result;
        }

        private string GetSummaryText()
        {
            // Unlike the matched cases, the Unknown fallback here is returned as is, without
            // formatting in the bundle name.
            string result = Resources.Unknown;
            switch (_bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Uninstall:
                    // Each summary template takes the bundle name as {0}; for Uninstall with a
                    // template "{0} will be removed" and bundle "Foo", the text reads "Foo will be
                    // removed".
                    result = String.Format(Resources.DlgSummaryTextUninstall, _bootstrapperModel.BundleName);
                    break;
                case LaunchAction.UpdateReplace:
                case LaunchAction.UpdateReplaceEmbedded:
                    result = String.Format(Resources.DlgSummaryTextUpdate, _bootstrapperModel.BundleName);
                    break;
                case LaunchAction.Install:
                    result = String.Format(Resources.DlgSummaryTextInstall, _bootstrapperModel.BundleName);
                    break;
                case LaunchAction.Modify:
                    result = String.Format(Resources.DlgSummaryTextModify, _bootstrapperModel.BundleName);
                    break;
                case LaunchAction.Repair:
                    result = String.Format(Resources.DlgSummaryTextRepair, _bootstrapperModel.BundleName);
                    break;
            }
            return result;
        }

        private string GetInstallButtonText()
        {
            // The button label uses the plain action words, so the button reads Uninstall, Update,
            // Install, Modify or Repair to match the title.
            string result = Resources.Unknown;
            switch (_bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Uninstall:
                    result = Resources.Uninstall;
                    break;
                case LaunchAction.UpdateReplace:
                case LaunchAction.UpdateReplaceEmbedded:
                    result = Resources.Update;
                    break;
                case LaunchAction.Install:
                    result = Resources.Install;
                    break;
                case LaunchAction.Modify:
                    result = Resources.Modify;
                    break;
                case LaunchAction.Repair:
                    result = Resources.Repair;
                    break;
            }
            return result;
        }
    }
}
