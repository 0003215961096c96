using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.CompactNativeAccessDatabase
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The [STAThread] attribute is needed by Windows Forms and by the COM engines created
            // on this thread.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CompactDatabaseWizard());
        }
    }
}
