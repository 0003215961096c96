/*
 * Turns a layout string read from bundle variables into the ordered list of page view models the
 * installer walks through. Each public entry point reads a different layout variable for install,
 * maintenance or upgrade and passes it to GenerateForms. GenerateForms splits the string on '|'
 * and maps each ID to a new view model through GetFormFromId. A forced restart replaces the layout
 * with a fixed three-page sequence, and the maintenance page is dropped unless the scheduled
 * action is Modify or Repair.
 */
using System;
using System.Collections.Generic;
using IxtaTia.Models;
using IxtaTia.Navigation;
using IxtaTia.Properties;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.ViewModels
{
    /// <summary>
    /// Initlizer for installer views. The layout of the views comes from bundle variables.
    /// </summary>
    internal class ViewModelsFactory
    {
        /// <summary>
        /// Page IDs as they appear in layout strings; matching is exact and case-sensitive.
        /// </summary>
        private static readonly string FORM_FEATURES_ID = "FEATURES";
        private static readonly string FORM_FINISH_ID = "FINISH";
        private static readonly string FORM_MAINTENANCE_ID = "MAINTENANCE";
        private static readonly string FORM_LICENSE_ID = "LICENSE";
        private static readonly string FORM_PACKAGES_ID = "PACKAGES";
        private static readonly string FORM_PORT_ID = "PORT";
        private static readonly string FORM_PROGRESS_ID = "PROGRESS";
        private static readonly string FORM_START_ID = "START";
        private static readonly string FORM_SUMMARY_ID = "SUMMARY";
        private static readonly string FORM_DIRECTORY_ID = "DIRECTORY";
        private static readonly string FORM_INSTALLOPTIONS_ID = "INSTALLOPTIONS";

        /// <summary>
        /// Fixed layout used when the WixBundleForcedRestartPackage variable has a value.
        /// </summary>
        private static readonly string REBOOT_INSTALL_TEMPLATE = "SUMMARY|PROGRESS|FINISH";

        public static List<ViewModelBase> GetMaintenanceModelViews(BootstrapperModel bootstrapperModel, NavigationEngine navigationEngine)
        {
            // Reads the maintenance layout; the install and upgrade entry points below differ only
            // in the variable name.
            string layoutString = bootstrapperModel.VariablesStore.GetVariableValue("BOOTSTRAPPER_LAYOUT_MAINTENANCE");
            return GenerateForms(bootstrapperModel, navigationEngine, layoutString);
        }

        public static List<ViewModelBase> GetInstallModelViews(BootstrapperModel bootstrapperModel, NavigationEngine navigationEngine)
        {
            string layoutString = bootstrapperModel.VariablesStore.GetVariableValue("BOOTSTRAPPER_LAYOUT");
            return GenerateForms(bootstrapperModel, navigationEngine, layoutString);
        }

        public static List<ViewModelBase> GetUpgradeModelViews(BootstrapperModel bootstrapperModel, NavigationEngine navigationEngine)
        {
            string layoutString = bootstrapperModel.VariablesStore.GetVariableValue("BOOTSTRAPPER_LAYOUT_UPGRADE");
            return GenerateForms(bootstrapperModel, navigationEngine, layoutString);
        }

        private static List<ViewModelBase> GenerateForms(BootstrapperModel bootstrapperModel, NavigationEngine navigationEngine, string layoutString)
        {
            bool skipMaintenance = SkipMaintenance(bootstrapperModel);
            // A non-empty WixBundleForcedRestartPackage value marks a run that follows a forced
            // restart.
            bool runAfterReboot = !String.IsNullOrEmpty(bootstrapperModel.VariablesStore.Get("WixBundleForcedRestartPackage").Value);

            // if reboot is required, then the installer goes in limited mode SUMMARY -> PROGRESS -> FINISH
            if (runAfterReboot)
            {
                layoutString = REBOOT_INSTALL_TEMPLATE;
            }

            var views = new List<ViewModelBase>();
            // Example: "START|MAINTENANCE|SUMMARY|PROGRESS|FINISH" with a scheduled Install gives
            // four pages, START, SUMMARY, PROGRESS and FINISH, because MAINTENANCE is skipped; an
            // empty layout yields one empty ID, which GetFormFromId rejects with an
            // ArgumentException.
            foreach (var id in layoutString.Split('|'))
            {
                // Only MAINTENANCE IDs are filtered; every other ID, repeated ones included,
                // produces its own new view model.
                if (!(skipMaintenance && id == FORM_MAINTENANCE_ID))
                {
                    var form = GetFormFromId(bootstrapperModel, navigationEngine, id);

                    // The after-reboot summary text replaces the one SummaryViewModel set in its
                    // constructor; a later ScheduledActionChanged event would replace it again.
                    if (form is SummaryViewModel && runAfterReboot)
                    {
                        (form as SummaryViewModel).SummaryText = Resources.DlgSummaryTextAfterReboot;
                    }

                    views.Add(form);
                }
            }
            return views;
        }

        private static ViewModelBase GetFormFromId(BootstrapperModel bootstrapperModel, NavigationEngine navigationEngine, string formId)
        {
            if (formId == FORM_FEATURES_ID)
            {
                return new FeaturesViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_FINISH_ID)
            {
                return new FinishViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_MAINTENANCE_ID)
            {
                // The maintenance page starts in the mode matching the scheduled action.
                var mode = GetMaintenanceMode(bootstrapperModel);
                return new MaintenanceViewModel(navigationEngine, bootstrapperModel, mode);
            }
            else if (formId == FORM_LICENSE_ID)
            {
                return new LicenseViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_PACKAGES_ID)
            {
                return new PackagesViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_PORT_ID)
            {
                return new PortsViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_PROGRESS_ID)
            {
                return new ProgressViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_START_ID)
            {
                var startModel = new StartViewModel(navigationEngine, bootstrapperModel);
                // Downgrade is checked first, so a model flagged as both shows the downgrade note;
                // these fixed English notes replace the localized action line until the next
                // ScheduledActionChanged event.
                if (bootstrapperModel.IsDowngrade)
                {
                    startModel.AdditionalStartInfo = "Downgrade mode...";
                }
                else if (bootstrapperModel.IsUpgrade)
                {
                    startModel.AdditionalStartInfo = "Upgrade mode...";
                }

                return startModel;
            }
            else if (formId == FORM_SUMMARY_ID)
            {
                return new SummaryViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_DIRECTORY_ID)
            {
                return new DirectoryViewModel(navigationEngine, bootstrapperModel);
            }
            else if (formId == FORM_INSTALLOPTIONS_ID)
            {
                return new InstallOptionsViewModel(navigationEngine, bootstrapperModel);
            }
            else
            {
                // Any ID not listed above, including one with stray spaces or different letter
                // case, stops page creation with an ArgumentException naming the ID.
                throw new ArgumentException(String.Format("Unknown form ID - {0}", formId));
            }
        }

        private static MaintenanceViewModel.MaintenanceMode GetMaintenanceMode(BootstrapperModel bootstrapperModel)
        {
            switch (bootstrapperModel.ScheduledAction)
            {
                case LaunchAction.Modify: return MaintenanceViewModel.MaintenanceMode.Modify;
                case LaunchAction.Repair: return MaintenanceViewModel.MaintenanceMode.Repair;
                // Every action other than Modify and Repair maps to Uninstall mode, though
                // GenerateForms only builds this page for those two actions.
                default: return MaintenanceViewModel.MaintenanceMode.Uninstall;
            }
        }

        /// <summary>
        /// Maintenance window is shown only on Modify/Repair actions
        /// </summary>
        private static bool SkipMaintenance(BootstrapperModel bootstrapperModel)
        {
            return !(bootstrapperModel.ScheduledAction == LaunchAction.Modify || bootstrapperModel.ScheduledAction == LaunchAction.Repair);
        }
    }
}
