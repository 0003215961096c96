using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp.Properties;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Provides methods and events that manage the lifecycle of a Windows Forms application.
    /// </summary>
    public static class RibbonApp 
    {
        #region Public Events
        /// <summary>
        /// Occurs when a subsequent instance of the application is started and the multiple
        /// instance options specify an action of WakeupFirstInstance.
        /// </summary>
        public static event NextInstanceStartupHandler NextInstanceStartup;

        /// <summary>
        /// Raises the NextInstanceStartup event.
        /// </summary>
        /// <param name="e">An instance of NextInstanceStartupEventArgs containing the event data.</param>
        public static void OnNextInstanceStartupHandler(NextInstanceStartupEventArgs e)
        {
            // No subscribers leaves the event null, so it is checked before raising.
            if (NextInstanceStartup != null)
            {
                // A static class has no instance, so the RibbonApp type itself is passed as the
                // sender.
                NextInstanceStartup(typeof(RibbonApp), e);
            }
        }
        #endregion

        #region Private Event Handlers
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowUnexpectedException(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowUnexpectedException((Exception)e.ExceptionObject);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Any exception reaching the global handlers shows only its message and then ends the
        /// whole application. Application.Exit closes every open form.
        /// </summary>
        private static void ShowUnexpectedException(Exception ex)
        {
            XtraMessageBox.Show(ex.Message);

            Application.Exit();
        }
        #endregion 

        #region Public Methods
        /// <summary>
        /// Re-throws the inner exception of a TargetInvocationException thrown by a member
        /// invoked through reflection, retaining the original stack trace.
        /// </summary>
        /// <param name="ex">The reflection exception to re-throw.</param>
        public static void RethrowReflectionException(TargetInvocationException ex)
        {
            // Copies the inner exception's current stack trace into Exception's private remote
            // stack trace field. That text then survives the throw below, which would otherwise
            // restart the trace here. This depends on that .NET Framework private field existing.
            typeof(Exception).GetField("_remoteStackTraceString", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ex.InnerException, ex.InnerException.StackTrace + Environment.NewLine);
            throw ex.InnerException;
        }

        /// <summary>
        /// Begins running a standard Windows Forms application that has a simple
        /// startup dialog with access to the Windows message loop.
        /// </summary>
        /// <param name="startupFormType">The full type identifier of the startup form to run.</param>
        /// <param name="args">An array of command-line arguments to pass to the startup form.</param>
        public static void Run(Type startupFormType, object[] args)
        {
            // With no options given, a second instance wakes the first one and exits, and no
            // splash screen is shown.
            Run(startupFormType, args, new MultipleInstanceOptions(), null);
        }

        /// <summary>
        /// Begins running a standard Windows Forms application that has a simple
        /// startup dialog with access to the Windows message loop.
        /// </summary>
        /// <param name="startupFormType">The full type identifier of the startup form to run.</param>
        /// <param name="args">An array of command-line arguments to pass to the startup form.</param>
        /// <param name="multipleInstanceOptions">Specifies what action to take if another instance of 
        /// the application is started.</param>
        public static void Run(Type startupFormType, object[] args, MultipleInstanceOptions multipleInstanceOptions)
        {
            Run(startupFormType, args, multipleInstanceOptions, null);
        }

        /// <summary>
        /// Begins running a standard Windows Forms application that has a simple
        /// startup dialog with access to the Windows message loop.
        /// </summary>
        /// <param name="startupFormType">The full type identifier of the startup form to run.</param>
        /// <param name="args">An array of command-line arguments to pass to the startup form.</param>
        /// <param name="splashScreenOptions">Specifies the options used to show a splash screen
        /// when the application is starting up.</param>
        public static void Run(Type startupFormType, object[] args, SplashScreenOptions splashScreenOptions)
        {
            Run(startupFormType, args, new MultipleInstanceOptions(), splashScreenOptions);
        }
        
        /// <summary>
        /// Begins running a standard Windows Forms application that has a simple
        /// startup dialog with access to the Windows message loop.
        /// </summary>
        /// <param name="startupFormType">The full type identifier of the startup form to run.</param>
        /// <param name="args">An array of command-line arguments to pass to the startup form.</param>
        /// <param name="multipleInstanceOptions">Specifies what action to take if another instance of 
        /// the application is started.</param>
        /// <param name="splashScreenOptions">Specifies the options used to show a splash screen
        /// when the application is starting up.</param>
        public static void Run(Type startupFormType, object[] args, MultipleInstanceOptions multipleInstanceOptions, SplashScreenOptions splashScreenOptions)
        {
            // Handle unhandled exceptions
            if (!Debugger.IsAttached)
            {
                // The handlers are attached only without a debugger. Under a debugger, unhandled
                // exceptions reach the debugger instead of a message box.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            }

            // Check for multiple instances
            if (!SingletonApp.CheckIfMultipleInstance(multipleInstanceOptions.Action))
            {
                // Another instance is running and the chosen action does not let this one
                // continue. It ends before any splash screen or form is created.
                return;
            }

            // Make sure the startup form inherits BaseRibbonForm so single instance functionality works
            if (!typeof(BaseRibbonForm).IsAssignableFrom(startupFormType))
            {
                // Wakeup handling lives in BaseRibbonForm.WndProc, so other forms could not be
                // woken. The check runs before the splash screen, so a wrong type never leaves a
                // splash window open.
                throw new StartupFormTypeException(string.Format("The application startup form ({0}) must derive from Garderio.Common.MainForm or Garderio.Common.SuiteMainForm.", startupFormType.Name));
            }

            // Show splash screen while application loads
            if (splashScreenOptions != null)
            {
                SplashForm.ShowSplashScreen(splashScreenOptions);
            }
            
            // Start message loop
            try
            {
                // The args array is wrapped as the single constructor argument. Passed directly,
                // its elements would be matched to separate parameters, e.g. two strings to a
                // two-parameter constructor. The startup form therefore needs a public constructor
                // taking object[].
                object[] startupArgs = new object[] { args };

                Application.Run((Form)Activator.CreateInstance(startupFormType, startupArgs));
            }
            catch (TargetInvocationException ex)
            {
                // Exceptions thrown in the startup form's constructor arrive wrapped by Activator,
                // so the inner one is rethrown instead.
                RethrowReflectionException(ex);
            }
        }
        #endregion
    }
}
