/*
 * Lists the visible install or uninstall programs as checkboxes for the options page, choosing the
 * list by whether the bundle is already installed. Each entry is bound to the variable named by
 * its program's GeneratedFromVariable, so checking it updates that variable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using IxtaTia.Models;
using IxtaTia.Navigation;
using IxtaTia.Properties;

namespace IxtaTia.ViewModels
{
    public class InstallOptionsViewModel : NavigationModelBase
    {
        private ObservableCollection<ExeProgramViewModel> _exePrograms;

        public IEnumerable<ExeProgramViewModel> ExePrograms { get { return _exePrograms; } }

        private string _subtitleText = string.Empty;

        public InstallOptionsViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel)
            : base(navigationEngine, bootstrapperModel)
        {
            // Built once here; the list is not rebuilt if IsInstalled changes later.
            _exePrograms = GetExeProgramsObservableCollection();
            SubtitleText = String.Format(Resources.DlgInstallOptionsSubtitleText, _bootstrapperModel.BundleName);
            TitleText = Resources.DlgInstallOptionsTitleText;
        }

        /// <summary>
        /// The setter raises no change notification, so this text is set in the constructor.
        /// </summary>
        public string SubtitleText
        {
            get { return _subtitleText; }
            set
            {
                _subtitleText = value;
            }
        }

        private ObservableCollection<ExeProgramViewModel> GetExeProgramsObservableCollection()
        {
            List<ExeProgram> exeProgramList = new List<ExeProgram>();
            // An installed bundle shows the uninstall programs; otherwise the install programs.
            if (_bootstrapperModel.IsInstalled)
            {
                exeProgramList = _bootstrapperModel.ProgramsStore.GetUninstallProgramsList();
            }
            else
            {
                exeProgramList = _bootstrapperModel.ProgramsStore.GetInstallProgramsList();
            }
            ObservableCollection<ExeProgramViewModel> toReturn = new ObservableCollection<ExeProgramViewModel>();
            // Programs not visible to the user are dropped and produce no view model.
            foreach (ExeProgram program in exeProgramList.Where(x => x.IsVisibleToUser))
            {
                // Each program supplies the name of the variable its checkbox state is written
                // into.
                var programViewModel = new ExeProgramViewModel(program, _bootstrapperModel, program.GeneratedFromVariable);
                toReturn.Add(programViewModel);
            }
            return toReturn;
        }
    }
}
