using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Main;
using ELBETO.RibbonApp;

namespace ELBETO.AsureID
{
    static class Program
    {
        private const string DEFAULT_LANG_CODE = "en-US";

        /// <summary>
        /// Starts AsureID: the native database's settings first (they hold the language), then the
        /// licence, then the main window behind a splash screen. A second start activates the
        /// running instance.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DevExpress.UserSkins.BonusSkins.Register();
            DevExpress.UserSkins.OfficeSkins.Register();

            bool configOpen = false;
            try
            {
                // Config must be open to read the language and the licence; the main form reopens
                // the database and reports a failure itself, so one here only leaves the default
                // culture and the licence unread (a trial with no days left).
                DA.Database.PreOpen();
                string languageCode = DA.Config.GetStringValue("LanguageCode");
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(string.IsNullOrEmpty(languageCode) ? DEFAULT_LANG_CODE : languageCode);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                configOpen = true;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(Program), System.Diagnostics.TraceEventType.Error, ex);
            }

            if (configOpen)
                LicenseTracker.Instance.Initialize();

            RibbonApp.RibbonApp.Run(typeof(AsureIDMainForm), args,
                new MultipleInstanceOptions(MultipleInstanceAction.ActivateFirstInstance),
                new SplashScreenOptions(new SplashScreenBackground(Properties.Resources.SplashScreen)));
        }
    }
}
