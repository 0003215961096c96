/*
 * Runs the data import wizard as a Windows Forms program once the single-instance check returns
 * true. Before running it, Main hooks process-wide and UI-thread exception handlers and opens the
 * database. Both handlers lead to one routine that logs the exception, shows it and ends the
 * process with exit code 1.
 */
using ELBETO.RibbonApp;

namespace Launcher
{
    class Program
    {
        [System.STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);


            // When the check returns false, Main returns without showing any window.
            if (ELBETO.RibbonApp.SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.CloseOldAndRestartNew))
            {
                // The handlers are attached before the form is built, so exceptions from its
                // constructor or message loop reach the shared reporter.
                System.AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                System.Windows.Forms.Application.ThreadException += Application_ThreadException;

                // The wizard reads its settings in its constructor: the database is opened first,
                // as AsureID.exe has it open when Data Entry starts the wizard.
                ELBETO.AsureID.AppData.DA.Database.Open();
                System.Windows.Forms.Application.Run(new ELBETO.AsureID.DataImportWizard.XtraImportWizForm());
            }
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ShowUnexpectedException(e.Exception);
        }

        static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            ShowUnexpectedException((System.Exception)e.ExceptionObject);
        }

        /// <summary>
        /// Logs before and after the dialog, so the log records that termination followed; Exit(1)
        /// then ends the process.
        /// </summary>
        static void ShowUnexpectedException(System.Exception ex)
        {
            ELBETO.AsureID.Common.Logging.Instance.LogEvent("AsureIDMainForm", System.Diagnostics.TraceEventType.Critical,
    "{0}\r\n{1}", ex.Message, ex.StackTrace);
            ELBETO.AsureID.Common.Controls.UnhandledExceptionForm.ShowException(ex);

            ELBETO.AsureID.Common.Logging.Instance.LogEvent("AsureIDMainForm", System.Diagnostics.TraceEventType.Critical,
                "An unexpected exception has terminated the application.");

            System.Environment.Exit(1);
        }
    }
}
