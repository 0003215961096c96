using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.DataConnectionWizard
{
    static class Program
    {
        /// <summary>
        /// Runs the data connection wizard alone: it picks the native database, tests the
        /// connection and writes the settings to the registry, then ends the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The wizard reads its language and skin from the Config table in its constructor.
            AppData.DA.Database.PreOpen();
            Application.Run(new XtraDMWizard());
        }
    }
}
