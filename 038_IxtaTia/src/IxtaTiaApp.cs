using System.Globalization;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Threading;
using IxtaTia.Models;
using IxtaTia.Navigation;
using IxtaTia.ViewModels;
using IxtaTia.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using static IxtaTia.Defs;

[assembly: BootstrapperApplication(typeof(IxtaTia.IxtaTiaApp))]

namespace IxtaTia
{
    /// <summary>
    /// Entry class the Burn engine loads (named in BootstrapperCore.config). With a full UI it
    /// first offers the removal of older editions, then the language window, then the main
    /// installer window with the pages the layout variables name; without a UI it plans and
    /// applies the scheduled action once detection completes.
    /// </summary>
    public class IxtaTiaApp : BootstrapperApplication
    {
        private BootstrapperModel _model;
        private LanguageSelectionWindow _languageWindow;

        /// <summary>
        /// The UI thread's dispatcher; engine callbacks hand their UI work to it.
        /// </summary>
        public static Dispatcher Dispatcher { get; private set; }

        protected override void Run()
        {
            Dispatcher = Dispatcher.CurrentDispatcher;
            _model = new BootstrapperModel(this);

            if (Command.Display == Display.Full)
            {
                _model.StateMonitor.BootstrapperState = BootstrapperState.UserInterface;
                // Errors before the main window exists are only logged.
                _model.OnExecutionError += (s, e) => Engine.Log(LogLevel.Error, e.Message);
                Engine.Detect();

                var migrationUninstaller = new MigrationUninstaller(_model);
                migrationUninstaller.Detect();
                if (migrationUninstaller.AnythingToUninstall)
                {
                    var uninstallViewModel = new UninstallListWindowViewModel(_model, migrationUninstaller);
                    uninstallViewModel.ShowPreInstallerMessageBoxes();
                    var uninstallList = new UninstallList(uninstallViewModel);
                    uninstallList.ShowDialog();
                    // The installer goes on only once the older editions are gone.
                    if (!uninstallList.IsInstallerUnlocked)
                    {
                        Engine.Quit(_model.BundleResult);
                        return;
                    }
                }

                _languageWindow = new LanguageSelectionWindow(new LanguageSelectionWindowViewModel(_model));
                // Closing the language window without choosing ends the installer.
                _languageWindow.Closed += (s, e) =>
                {
                    if (_model.MainWindow == null)
                        Dispatcher.InvokeShutdown();
                };
                _languageWindow.Show();
            }
            else
            {
                _model.StateMonitor.BootstrapperState = BootstrapperState.NoUserInterface;
                DetectComplete += (s, e) =>
                {
                    if (_model.ScheduledAction != LaunchAction.Unknown && !_model.IsFinished)
                        _model.Plan(_model.ScheduledAction);
                    else
                        Dispatcher.InvokeShutdown();
                };
                ApplyComplete += (s, e) => Dispatcher.InvokeShutdown();
                _model.OnExecutionError += (s, e) => Dispatcher.InvokeShutdown();
                Engine.Detect();
            }

            Dispatcher.Run();
            Engine.Quit(_model.BundleResult);
        }

        /// <summary>
        /// Shows the main installer window in the chosen culture: the maintenance pages for an
        /// installed product, the upgrade pages over an older one, the install pages otherwise.
        /// </summary>
        public void RunInstallerWindow(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            Properties.Resources.Culture = culture;

            var navigationEngine = new NavigationEngine();
            if (_model.IsInstalled)
                navigationEngine.ModelViews = ViewModelsFactory.GetMaintenanceModelViews(_model, navigationEngine);
            else if (_model.IsUpgrade)
                navigationEngine.ModelViews = ViewModelsFactory.GetUpgradeModelViews(_model, navigationEngine);
            else
                navigationEngine.ModelViews = ViewModelsFactory.GetInstallModelViews(_model, navigationEngine);
            _model.OnExecutionError += navigationEngine.OnExecutionError;
            _model.OnFinishBundle += navigationEngine.OnFinishBundle;
            navigationEngine.CurrentViewModel = navigationEngine.ModelViews[0];

            var mainWindowViewModel = new MainWindowViewModel(_model, navigationEngine);
            var mainWindow = new MainWindow(mainWindowViewModel);
            _model.MainWindow = mainWindow;
            _model.MainWindowHandle = mainWindowViewModel.MainWindowHandle = new WindowInteropHelper(mainWindow).EnsureHandle();
            mainWindow.Closed += (s, e) => Dispatcher.InvokeShutdown();
            mainWindow.Show();
            _languageWindow.Close();
        }
    }
}
