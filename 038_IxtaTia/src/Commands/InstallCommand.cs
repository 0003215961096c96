/*
 * Moves the wizard forward into the operation: it is enabled only when a next view exists and the
 * detected product state is known, and on execute it runs the pre-uninstall programs, plans the
 * scheduled action, then advances to the next view.
 */
using static global::IxtaTia.Defs;
using IxtaTia.Models;
using IxtaTia.Navigation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.Commands
{
    public class InstallCommand : CommandBase
    {
        private readonly NavigationEngine _navigationEngine;
        private readonly BootstrapperModel _bootstrapperModel;

        public InstallCommand(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel)
        {
            _navigationEngine = navigationEngine;
            _bootstrapperModel = bootstrapperModel;
        }

        public override bool CanExecute(object parameter)
        {
            return _navigationEngine.IsNextView() && _bootstrapperModel.StateMonitor.ProductState != ProductState.Unknown;
        }

        public override void Execute(object parameter)
        {
            _bootstrapperModel.ProgramsStore.RunPreUninstallPrograms();
            // Planning uses whatever action is currently scheduled on the model.
            _bootstrapperModel.Plan(_bootstrapperModel.ScheduledAction);
            _navigationEngine.GetNextView();
        }
    }
}
