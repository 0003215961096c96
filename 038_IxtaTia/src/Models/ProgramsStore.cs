/*
 * Builds and launches the programs offered around install and uninstall, based on bundle
 * variables. Each numbered post-install or pre-uninstall variable, plus one main-program variable,
 * is parsed into an ExeProgram and cached on first request. RunPostInstallPrograms and
 * RunPreUninstallPrograms check the bootstrapper outcome, then start every checked program in turn
 * and wait for each to exit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Diagnostics;
using System.Linq;

namespace IxtaTia.Models
{
    public class ProgramsStore
    {
        /// <summary>
        /// Action variables are numbered from 1, for example
        /// UI_INSTALL_OPTIONS_POST_INSTALL_ACTION_1 through _8; empty ones are skipped.
        /// </summary>
        private const int MAX_ACTIONS = 8;

        private const string VAR_VISIBLE = "visible";
        private const string VAR_CHECKED = "checked";
        private const string VAR_ELEVATED = "elevated";
        private const string VAR_DEFAULT_VALUE = "default";

        private const string VAR_PREFIX_INSTALL_ACTION = "UI_INSTALL_OPTIONS_POST_INSTALL_ACTION";
        private const string VAR_PREFIX_UNINSTALL_ACTION = "UI_INSTALL_OPTIONS_PRE_UNINSTALL_ACTION";

        private const string VAR_MAIN_PROGRAM_RUN = "UI_FINISH_MAIN_PROGRAM_RUN";

        private readonly BootstrapperModel _bootstrapperModel;
        private ExeProgram _mainProgram;

        /// <summary>
        /// When this is set, RunPostInstallPrograms launches nothing.
        /// </summary>
        public bool WasRebootTriggered { get; set; }

        private readonly List<ExeProgram> _installPrograms = new List<ExeProgram>();
        private readonly List<ExeProgram> _uninstallPrograms = new List<ExeProgram>();


        public ProgramsStore(BootstrapperModel bootstrapperModel)
        {
            _bootstrapperModel = bootstrapperModel;
        }

        private List<ExeProgram> GetPrograms(string variablePrefix)
        {
            var programs = new List<ExeProgram>();
            for (int i = 1; i <= MAX_ACTIONS; i++)
            {
                var varName = $"{variablePrefix}_{i}";
                var var = _bootstrapperModel.VariablesStore.Get(varName);
                if (!string.IsNullOrEmpty(var.Value))
                {
                    programs.Add(GenerateProgramFromVariable(var.Value, var.Name));
                }
            }

            return programs;
        }

        /// <summary>
        /// Also stores the result in _mainProgram, so the public overload builds it only once. When
        /// the variable is empty, a hidden, unchecked placeholder is used, and Run never starts it.
        /// </summary>
        private ExeProgram GetMainProgram(string variable)
        {
            var var = _bootstrapperModel.VariablesStore.Get(variable);

            if (!string.IsNullOrEmpty(var.Value))
            {
                _mainProgram = GenerateProgramFromVariable(var.Value, var.Name, true);
            }
            else
            {
                _mainProgram = new ExeProgram(isVisibleToUser: false, isChecked: false, runAsAdministrator: false,
                    checkBoxText: VAR_DEFAULT_VALUE, path: VAR_DEFAULT_VALUE, exeParameters: VAR_DEFAULT_VALUE, automationId: VAR_DEFAULT_VALUE, generatedFromVariable: VAR_DEFAULT_VALUE, isMainProgram: true);
            }
            return _mainProgram;
        }

        /// <summary>
        /// The value is ';'-separated into visibility, checked, elevated, label, path and optional
        /// parameters, for example "visible;checked;;en:Run*de:Starten;FP\app.exe;/quiet". The
        /// flags match only exact lowercase words, fewer than five fields throw, and a ';' inside
        /// the parameters cuts them short.
        /// </summary>
        public ExeProgram GenerateProgramFromVariable(string variableValue, string variableName, bool isMainProgram = false)
        {
            var varArray = variableValue.Split(';');

            var isVisible = varArray[0] == VAR_VISIBLE.ToLower() ? 1 : 0;
            var isChecked = varArray[1] == VAR_CHECKED.ToLower() ? true : false;
            var runAsAdministrator = varArray[2] == VAR_ELEVATED.ToLower() ? true : false;
            var checkBoxText = varArray[3];
            var path = varArray[4];
            var exeParameters = varArray.ElementAtOrDefault(5);

            // Only labels of visible non-main programs are translated; AutomationId receives the
            // raw label, which ExeProgram resolves to English for non-main programs.
            if (isVisible != 0 && !isMainProgram)
            {
                checkBoxText = BundleTranslationResolver.ResolveTranslation(checkBoxText, false);
            }

            return new ExeProgram(isVisibleToUser: isVisible == 0 ? false : true, isChecked: isChecked, runAsAdministrator: runAsAdministrator,
                    checkBoxText: checkBoxText, path: path, exeParameters: exeParameters, automationId: varArray[3], generatedFromVariable: variableName, isMainProgram: isMainProgram);
        }

        public void RunPostInstallPrograms()
        {
            // Install programs run only after a successful install with WasRebootTriggered false.
            if (_bootstrapperModel.IsSuccess && _bootstrapperModel.ScheduledAction == LaunchAction.Install && !WasRebootTriggered)
            {
                Run(CurrentAction.install);
            }
        }

        public void RunPreUninstallPrograms()
        {
            // Pre-uninstall programs run only for an uninstall that has not finished yet.
            if (_bootstrapperModel.ScheduledAction == LaunchAction.Uninstall && !_bootstrapperModel.IsFinished)
            {
                Run(CurrentAction.uninstall);
            }
        }

        public List<ExeProgram> GetInstallProgramsList()
        {
            // The result is cached once it is non-empty; when no action variables are set, the
            // variables are reread on each call.
            if (!_installPrograms.Any())
            {
                _installPrograms.AddRange(GetPrograms(VAR_PREFIX_INSTALL_ACTION));
            }

            return _installPrograms;
        }

        public List<ExeProgram> GetUninstallProgramsList()
        {
            if (!_uninstallPrograms.Any())
            {
                _uninstallPrograms.AddRange(GetPrograms(VAR_PREFIX_UNINSTALL_ACTION));
            }

            return _uninstallPrograms;
        }

        public ExeProgram GetMainProgram()
        {
            return _mainProgram == null ? _mainProgram = GetMainProgram(VAR_MAIN_PROGRAM_RUN) : _mainProgram;
        }

        private enum CurrentAction
        {
            install,
            uninstall,
        }

        private void Run(CurrentAction currentAction)
        {
            var progsList = new List<ExeProgram>();
            if (currentAction == CurrentAction.install)
            {
                // progsList is the cached install list itself, so the main program added here
                // stays in that list and a further install run would add it once more.
                progsList = GetInstallProgramsList();
                progsList.Add(GetMainProgram());
            }
            else if (currentAction == CurrentAction.uninstall)
            {
                progsList = GetUninstallProgramsList();
            }
            else
            {
                _bootstrapperModel.Engine.Log(LogLevel.Error, "Correct run program action is not specified!");
            }

            foreach (ExeProgram action in progsList.Where(x => x.IsChecked == true))
            {
                try
                {
                    // Every "FP" in the path is replaced by the install directory variable, so
                    // "FP\bin\app.exe" becomes the install directory followed by "\bin\app.exe";
                    // the path is updated in place on the ExeProgram.
                    if (action.Path.StartsWith("FP"))
                    {
                        var directoryPath = _bootstrapperModel.VariablesStore.GetVariableValue("UI_DIRECTORY_INSTALL_PATH");
                        action.Path = action.Path.Replace("FP", directoryPath);
                    }

                    string path = action.Path != null ? action.Path : "";
                    string arguments = action.ExeParameters;

                    var parameters = new ProcessStartInfo() { FileName = path };
                    parameters.Arguments = arguments;
                    
                    // The "runas" verb requests elevation for this program only.
                    if (action.RunAsAdministrator)
                        parameters.Verb = "runas";


                    var process = Process.Start(parameters);
                        
                    _bootstrapperModel.Engine.Log(LogLevel.Verbose, "Starting program " + action.CheckBoxText + " " + action.ExeParameters + " from " + action.Path);
                    // Waits with no timeout, blocking the caller until this program exits and
                    // before the next one starts.
                    process.WaitForExit();
                    _bootstrapperModel.Engine.Log(LogLevel.Verbose, "Finished program " + action.CheckBoxText + " " + action.Path);
                }
                catch (Exception e)
                {
                    // A failure is logged, and the loop continues with the next checked program.
                    if (!String.IsNullOrEmpty(action.ExeParameters))
                    {
                        _bootstrapperModel.Engine.Log(LogLevel.Error, "An error occurred while attempting to run " + action.CheckBoxText + " from the location " + action.Path + " with parameters " + action.ExeParameters + ". Error message: " + e.Message);
                    }
                    else
                    {
                        _bootstrapperModel.Engine.Log(LogLevel.Error, "An error occurred while attempting to run " + action.CheckBoxText + " from the location " + action.Path + ". Error message: " + e.Message);
                    }
                }
            }
        }
    }
}
