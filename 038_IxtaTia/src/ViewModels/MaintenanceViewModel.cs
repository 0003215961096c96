/*
 * Drives the maintenance page, where the chosen mode is pushed straight into the bootstrapper
 * model's ScheduledAction. The constructor applies the initial mode before any user input. Each
 * later SelectedMaintenanceMode change updates the action before bindings are notified. The repair
 * and modify options are enabled by inverting the model's disable flags.
 */
using IxtaTia.Models;
using IxtaTia.Navigation;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.ViewModels
{
    public class MaintenanceViewModel : NavigationModelBase
    {
        private MaintenanceMode _maintenanceMode;
        private string _maintenanceText = string.Empty;

        public MaintenanceViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel, MaintenanceMode initialMode) : base(navigationEngine, bootstrapperModel)
        {
            _maintenanceMode = initialMode;
            // Runs before any binding reads the page, so the model's ScheduledAction already
            // matches initialMode; the backing field is set first because the switch reads it
            // through SelectedMaintenanceMode.
            UpdateScheduledAction();
            this.TitleText = string.Format(Properties.Resources.DlgMaintenanceTitle, _bootstrapperModel.BundleName);
            this.MaintenanceText = string.Format(Properties.Resources.DlgMaintenanceText, _bootstrapperModel.BundleName);
        }

        public string MaintenanceText
        {
            get
            {
                return _maintenanceText;
            }
            set
            {
                _maintenanceText = value;
                OnPropertyChanged("MaintenanceText");
            }
        }

        public bool IsRepairEnabled
        {
            get { return !_bootstrapperModel.IsRepairDisabled; }
        }

        public bool IsModifyEnabled
        {
            get { return !_bootstrapperModel.IsModifyDisabled; }
        }

        public MaintenanceMode SelectedMaintenanceMode
        {
            get
            {
                return _maintenanceMode;
            }
            set
            {
                _maintenanceMode = value;
                UpdateScheduledAction();
                OnPropertyChanged("SelectedMaintenanceMode");
            }
        }

        private void UpdateScheduledAction()
        {
            // Each of the three enum members maps to the LaunchAction of the same name, e.g.
            // Repair schedules LaunchAction.Repair.
            switch (SelectedMaintenanceMode)
            {
                case MaintenanceMode.Modify:
                    {
                        _bootstrapperModel.ScheduledAction = LaunchAction.Modify;
                        break;
                    }
                case MaintenanceMode.Repair:
                    {
                        _bootstrapperModel.ScheduledAction = LaunchAction.Repair;
                        break;
                    }
                case MaintenanceMode.Uninstall:
                    {
                        _bootstrapperModel.ScheduledAction = LaunchAction.Uninstall;
                        break;
                    }
            }
        }
        /// <summary>
        /// Nested, so outside code names it MaintenanceViewModel.MaintenanceMode; the declared
        /// order gives Modify = 0, Repair = 1, Uninstall = 2.
        /// </summary>
        public enum MaintenanceMode
        {
            Modify,
            Repair,
            Uninstall
        }
    }
}
