/*
 * Executing this command asks the injected bootstrapper model to plan an uninstall, and it ignores
 * the command parameter.
 */
using IxtaTia.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.Commands
{
    internal class UninstallCommand : CommandBase
    {
        private readonly BootstrapperModel _bootstrapperModel;

        public UninstallCommand(BootstrapperModel bootstrapperModel)
        {
            // The model is stored as given, so a null model only fails later, when Execute runs.
            _bootstrapperModel = bootstrapperModel;
        }

        public override void Execute(object parameter)
        {
            _bootstrapperModel.Plan(LaunchAction.Uninstall);
        }
    }
}
