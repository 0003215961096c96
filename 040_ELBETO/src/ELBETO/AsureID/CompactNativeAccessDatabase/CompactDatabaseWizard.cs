/*
 * Sets up a wizard form that shows how full the native Access database is and then compacts it on
 * request. The constructor picks the thread culture from Settings.xml and the skin from the app
 * config before and after building the controls. On load, the form reads the native data source,
 * stores its path and provider type in `_nativeDbPath` and `_nativeDbType`, and fills the
 * utilization page and pie chart. The page-changing handler later reads those fields to block
 * moving forward. The compact button runs a backup, a JRO compaction into a temp file, a copy back
 * over the original and a temp-file delete, with each step written to the memo box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.CompactNativeAccessDatabase.Properties;
using DA = ELBETO.AsureID.AppData.DA;
using DataSource = ELBETO.AsureID.CardData.DataSource;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.Xml;



namespace ELBETO.AsureID.CompactNativeAccessDatabase
{
    public partial class CompactDatabaseWizard : XtraForm
    {
        #region Private Fields

        /// <summary>
        /// Starting value only; `CompactDatabaseWizard_Load` replaces it with the native data
        /// source name before any compaction can run.
        /// </summary>
        private string _nativeDbPath = Global.DatabasePath + "\\AsureID.mdb";
        /// <summary>
        /// Overwritten in Load; `wizardControl1_SelectedPageChanging` reads it to refuse compaction
        /// of non-Access sources.
        /// </summary>
        private DataSource.ProviderTypeEnum _nativeDbType = DataSource.ProviderTypeEnum.Access;
        private const string DEFAULT_LANG_CODE = "en-US";
        private const string DEFAULT_SKIN_NAME = "Blue";
        /// <summary>
        /// Equals 2^31 bytes (2 GiB). It is the divisor for the "used" percentage unless the drive
        /// has less free space than this.
        /// </summary>
        private const long ACCESS_FILE_SIZE_LIMIT = 2147483648L;
        /// <summary>
        /// Passed as the database password in both the source and destination connection strings
        /// for JRO and DAO.
        /// </summary>
        private const string ACCESS_DB_PASSWORD = "<database-password>";

        #endregion Private Fields

        #region Constructor

        public CompactDatabaseWizard()
        {
            //Since we are running as Admin, we need to open the prefs to get the language to set the culture before running this.
            try
            {
                // Opens the application database before `GetStringSetting` runs. Any exception
                // here, or from loading Settings.xml, skips the culture setup and is only logged.
                AppData.DA.Database.PreOpen();
                string languageCode = GetStringSetting("LanguageCode");
                try
                {
                    // A null or empty code falls back to en-US. An unknown culture name throws and
                    // lands in the inner catch below.
                    CultureInfo ci = string.IsNullOrEmpty(languageCode) ? CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE) : CultureInfo.GetCultureInfo(languageCode);

                    // `GetCultureInfo` returns a read-only culture, so a writable copy is built
                    // with `CreateSpecificCulture` before its calendar can be swapped to
                    // Gregorian.
                    if (ci.Calendar is ThaiBuddhistCalendar || ci.Calendar is UmAlQuraCalendar)
                    {
                        ci = CultureInfo.CreateSpecificCulture(languageCode);
                        ci.DateTimeFormat.Calendar = new GregorianCalendar();
                    }

                    Thread.CurrentThread.CurrentCulture = ci;
                    Thread.CurrentThread.CurrentUICulture = ci;
                }
                catch
                {
                    // Any failure while building or applying the chosen culture leaves both thread
                    // cultures at en-US.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE);
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            // Runs after the culture is set, because the resource manager in `InitializeComponent`
            // picks localized texts by the current UI culture.
            InitializeComponent();

            //~We are not getting the skin during load
            //~So set to the default skin if no value is found
            try
            {
                SkinManager.EnableFormSkinsIfNotVista();
                // Registers the bonus and office skin assemblies so that a skin name from those
                // sets, read from config below, can be applied.
                SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.BonusSkins).Assembly);
                SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.OfficeSkins).Assembly);

                string skinName = AppData.DA.Config.GetStringValue("SkinName");

                // An empty or missing config value gives the "Blue" skin. Any exception leaves the
                // skin unchanged and is logged.
                UserLookAndFeel.Default.SkinName = string.IsNullOrEmpty(skinName) ? DEFAULT_SKIN_NAME : skinName;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Returns the inner text of `Settings/&lt;setting&gt;` in Settings.xml, or null when that
        /// node is absent. `xdoc.Load` sits outside the try, so a missing or malformed file throws
        /// to the caller.
        /// </summary>
        private static string GetStringSetting(string setting)
        {
            string settingValue = string.Empty;

            XmlDocument xdoc = new XmlDocument();
            //Use XML Document
            xdoc.Load(SettingsFilePath);

            //Select node
            try
            {
                XmlNode node = xdoc.SelectSingleNode("Settings/" + setting);
                if (node != null)
                    settingValue = node.InnerText.ToString();
                else
                    settingValue = null;
            }
            catch (XmlException)
            {

            }

            return settingValue;
        }

        private static string SettingsFilePath
        {
            get
            {
                // Built by plain string concatenation, so `AppDataUserPath` must already end with
                // a separator.
                return AsureID.Common.Global.AppDataUserPath + "Settings.xml";
            }
        }

        /// <summary>
        /// This function does a 'compact and repair' by using the most reliable way we found
        /// which is to compact the database first using JRO and then repair the compacted database 
        /// using DAO.
        /// </summary>
        private void CompactRepairAccessDatabase(bool useJroMethod, bool useDaoMethod)
        {
            //~Backup the database before doing anything...
            string backupDbDir = Global.AppDataUserPath + "Backup Databases";

            //~Create a file name for the backup
            string backupDbFile = backupDbDir + Path.DirectorySeparatorChar + string.Format("AsureID_{0}.mdb", System.DateTime.Now.ToString("MM-dd-yyyy hh_mm_ss"));

            //~Do the Backup
            try
            {
                // A backup is taken first. If it fails, the method returns before the live
                // database is touched.
                OutputMessage(string.Format(Resources.BackingUpOriginalDb, backupDbFile));
                if (!Directory.Exists(backupDbDir))
                {
                    Directory.CreateDirectory(backupDbDir);
                }
                // Overwrite is true, so a backup with the same timestamped name is replaced.
                File.Copy(_nativeDbPath, backupDbFile, true);
            }
            catch (Exception ex)
            {
                OutputExceptionMessage(ex, Resources.ErrorBackingUpDb);
                return;
            }

            //~Prepare to Compact/Repair the Database
            string compactedAsureIdTempDbName = Global.AppDataUserPath + "TempCompactedAsureID.mdb";


            // A leftover temp file from an earlier run is removed first. If the delete fails, the
            // error is reported and the run stops.
            if (File.Exists(compactedAsureIdTempDbName))
            {
                // A leftover temp file would otherwise be the destination of `CompactDatabase`.
                try
                {
                    File.Delete(compactedAsureIdTempDbName);
                }
                catch (Exception ex)
                {
                    OutputExceptionMessage(ex, Resources.ErrorDeletingTempDb);
                    return;
                }
            }

            //Use JRO, faster much quicker
            if (useJroMethod)
            {
                //do the Compact
                try
                {
                    FileInfo fileinfo = new FileInfo(_nativeDbPath);
                    // Size in megabytes is bytes divided by 2^20, formatted "n2". For example,
                    // 5,242,880 bytes shows as 5.00.
                    OutputMessage(string.Format(Resources.CompactingDatabase_0_1_Megabytes, _nativeDbPath, (fileinfo.Length / Math.Pow(2, 20)).ToString("n2")));
                }
                catch
                {
                    // If the file size cannot be read, the same step is reported without a size.
                    OutputMessage(string.Format(Resources.Compacting_0, _nativeDbPath));
                }

                // The JET engine is created late-bound through its COM class id and cast to the
                // JRO interop type. Compaction writes an engine type 5 copy into the temp file and
                // leaves the original in place.
                try
                {
                    //Create JET Engine
                    Type classBType = Marshal.GetTypeFromCLSID(new Guid("DE88C160-FF2C-11D1-BB6F-00C04FAE22DA"));
                    // If the class is not registered, CreateInstance throws (Mono, without COM,
                    // refuses the CLSID already), and the error is reported by the catch below.
                    JRO.JetEngine jetEngine = (JRO.JetEngine)Activator.CreateInstance(classBType);

                    //tell JRO what we want to do
                    jetEngine.CompactDatabase(
                        //source connection string
                        string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Jet OLEDB:Database Password={1}",
                            _nativeDbPath, ACCESS_DB_PASSWORD),
                        //dest connection string
                        string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Password={1}",
                            compactedAsureIdTempDbName, ACCESS_DB_PASSWORD)
                        );
                }
                catch (Exception ex)
                {
                    // The error is reported and the run stops before the copy-back step.
                    OutputExceptionMessage(ex, Resources.ErrorCompactingDb);
                    return;
                }

                try
                {
                    FileInfo fileinfo = new FileInfo(compactedAsureIdTempDbName);
                    // Reports the compacted size using the same megabyte formula. If it cannot be
                    // read, the fallback message has no size.
                    OutputMessage(string.Format(Resources.DatabaseSuccessfullyCompactedWithSize_0_MB, (fileinfo.Length / Math.Pow(2, 20)).ToString("n2")));
                }
                catch
                {
                    OutputMessage(Resources.DatabaseSuccessfullyCompacted);
                }

                //Move the newly compacted file in its place
                OutputMessage(string.Format(Resources.MovingCompactedDb, _nativeDbPath));
            }

            //Use DAO to repair
            if (useDaoMethod)
            {
                try
                {
                    OutputMessage(string.Format(Resources.Repairing_0, _nativeDbPath));
                    Type classAtype = Marshal.GetTypeFromCLSID(new Guid("00000100-0000-0010-8000-00AA006D2EA4"));
                    // Created late-bound from a COM class id, like the JRO engine above. Its
                    // `CompactDatabase` writes from the native file into the same temp path, with
                    // the password on both sides.
                    DAO.DBEngine dbEngine = (DAO.DBEngine)Activator.CreateInstance(classAtype);

                    dbEngine.CompactDatabase(_nativeDbPath, compactedAsureIdTempDbName, string.Format(";pwd={0}", ACCESS_DB_PASSWORD), null, string.Format(";pwd={0}", ACCESS_DB_PASSWORD));

                    OutputMessage(Resources.DatabaseSuccessfullyRepaired);

                    //Move the newly repaired file in its place
                    OutputMessage(string.Format(Resources.MovingRepairedDb, _nativeDbPath));
                }
                catch (Exception ex)
                {
                    // A repair failure is reported but does not return, so the copy-back step
                    // below still runs.
                    OutputExceptionMessage(ex, Resources.ErrorRepairingDb);
                }
            }

            try
            {
                // Replaces the live database with the temp file (overwrite true). This is the only
                // step that changes the original.
                File.Copy(compactedAsureIdTempDbName, _nativeDbPath, true);
            }
            catch (Exception ex)
            {
                OutputExceptionMessage(ex, Resources.ErrorBackingUpDb);
                return;
            }

            try
            {
                OutputMessage(Resources.DeletingTempDb);
                // The temp file is removed only after the copy succeeds. A failed delete is
                // reported but leaves the copied database in place.
                File.Delete(compactedAsureIdTempDbName);

                OutputMessage(Resources.OperationCompletedSuccessfully);
            }
            catch (Exception ex)
            {
                OutputExceptionMessage(ex, Resources.ErrorDeletingTempDb);
            }
        }


        /// <summary>
        /// Appends one line to the read-only memo. `Refresh` forces a repaint so progress shows
        /// while the compaction blocks the UI thread.
        /// </summary>
        private void OutputMessage(string message)
        {
            memoEdit1.Text += message;
            memoEdit1.Text += Environment.NewLine;
            memoEdit1.Refresh();
        }

        /// <summary>
        /// Writes the caption, the exception message and the stack trace, one after another.
        /// </summary>
        private void OutputExceptionMessage(Exception ex, string errorMsg)
        {
            memoEdit1.Text += errorMsg;
            memoEdit1.Text += Environment.NewLine;
            memoEdit1.Text += ex.Message;
            memoEdit1.Text += Environment.NewLine;
            memoEdit1.Text += ex.StackTrace;
            memoEdit1.Refresh();
        }

        #endregion Private Methods

        #region Event Handler

        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            this.Close();
        }


        private void CompactDatabaseWizard_Load(object sender, EventArgs e)
        {
            // Matches the chart background to the form so the transparent chart blends with the
            // page.
            chartControl1.BackColor = this.BackColor;
            // Override images for the sidebar and header take precedence. The built-in images are
            // used only when an override returns null.
            Image wzImage = AsureID.Common.Global.GetOverrideImage(Common.ImageOverrideType.CompactDatabaseWizardSideBarImage);
            if (wzImage != null)
            {
                wizardControl1.Image = wzImage;
            }
            else
            {
                wizardControl1.Image = Common.Global.getLocalizedDecoratedSideBarImage();

            }
            Image whImage = AsureID.Common.Global.GetOverrideImage(Common.ImageOverrideType.CompactDatabaseWizardHeaderImage);
            if (whImage != null)
            {
                wizardControl1.HeaderImage = whImage;
            }
            else
            {
                wizardControl1.HeaderImage = Global.getWizardHeaderIcon();
            }

            var ds = AppData.DA.CreateNativeDataSource();

            // Stores the data source name as the working path after collapsing doubled
            // backslashes. For example, `a\\b` becomes `a\b`.
            dbLocationTextEdit.Text = _nativeDbPath = ds.DataSourceName.Replace(@"\\", @"\");
            _nativeDbType = ds.ProviderType;

            // For a non-Access source, the page shows a warning and a single "Unknown" slice at
            // 100, and returns before reading any file sizes.
            if (_nativeDbType != DataSource.ProviderTypeEnum.Access)
            {
                warningLabel.Text = Resources.NativeDsNotAccess;

                chartControl1.Series[0].Points.Clear();
                chartControl1.Series[0].Points.Add(new DevExpress.XtraCharts.SeriesPoint(Resources.Unknown, 100));
                chartControl1.RefreshData();

                return;
            }

            //Clean up.
            ds = null;

            try
            {
                FileInfo fileinfo = new FileInfo(_nativeDbPath);
                // The percentage is truncated to int. For example, a 1 GiB file gives (2^30 /
                // 2^31) × 100 = 50 used, with 2^30 bytes free.
                int used = (int)(((double)fileinfo.Length / (double)ACCESS_FILE_SIZE_LIMIT) * 100);
                double free = ACCESS_FILE_SIZE_LIMIT - fileinfo.Length;

                try
                {
                    DriveInfo drive = new DriveInfo(_nativeDbPath);

                    // When the drive has less free space than the limit, the figures are measured
                    // against the drive instead. For example, a 500 MB file with 1000 MB free
                    // gives 50 used and 500 MB free.
                    if (drive.AvailableFreeSpace < ACCESS_FILE_SIZE_LIMIT)
                    {
                        used = (int)((double)fileinfo.Length / (double)drive.AvailableFreeSpace * 100);
                        free = drive.AvailableFreeSpace - fileinfo.Length;

                        // Sets the disk-space warning first. The later check only writes a warning
                        // when the label is still empty, so this text takes precedence.
                        if (used > 90)
                        {
                            warningLabel.Text = Resources.DatabaseFullOrNoEnoughDiskSpaceWarning;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Drive lookup errors are logged and the limit-based figures computed above
                    // are kept.
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }

                try
                {
                    // Points 0 and 1 are the designer's "Used" and "Available" slices. Failures
                    // updating the chart are swallowed so the text boxes still fill in.
                    chartControl1.Series[0].Points[0].Values[0] = used;
                    chartControl1.Series[0].Points[1].Values[0] = 100 - used;
                    chartControl1.RefreshData();
                }
                catch
                {
                }

                usedSpaceTextEdit.Text = (fileinfo.Length / Math.Pow(2, 20)).ToString("n2") + " " + Resources.Megabytes;
                freeSpaceTextEdit.Text = (free / Math.Pow(2, 20)).ToString("n2") + " " + Resources.Megabytes;

                // Above 90 percent, the general full-database warning appears only if no
                // disk-space warning was set.
                if ((used > 90) && (string.IsNullOrEmpty(warningLabel.Text)))
                {
                    warningLabel.Text = Resources.DatabaseFullWarning;
                }
            }
            catch
            {
                // Any failure reading the file, for example a missing database, replaces the page
                // data with this fixed message.
                warningLabel.Text = "Error gathering native data source information.";
            }
        }

        private void compactButton_Click(object sender, EventArgs e)
        {
            // Only the JRO compaction path runs from the button. The DAO repair branch is not
            // requested here.
            CompactRepairAccessDatabase(true, false);
        }

        private void wizardControl1_CancelClick(object sender, CancelEventArgs e)
        {
            //Just close the form.
            this.Close();
        }

        private void wizardControl1_NextClick(object sender, WizardCommandButtonClickEventArgs e)
        {
        }

        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // The guard applies only when leaving the utilization page going forward. Moving back
            // is never blocked.
            if (e.PrevPage == dbUtilizationWizardPage)
            {
                if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
                {
                    try
                    {
                        // Navigation is cancelled when the native source is not Access, so the
                        // compact page cannot be reached for such sources.
                        if (_nativeDbType != DataSource.ProviderTypeEnum.Access)
                        {
                            XtraMessageBox.Show(Resources.NativeDsNotAccessUnableToCompactAndRepair, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            e.Cancel = true;
                            return;
                        }

                        // Any running process named "AsureID" keeps the wizard on this page. If
                        // the lookup throws, the exception is logged and navigation goes ahead.
                        Process[] p = Process.GetProcessesByName("AsureID");

                        if ((p != null) && (p.Length > 0))
                        {
                            XtraMessageBox.Show(Resources.WarningAsureIdIsRunning, Resources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            e.Cancel = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                }
            }
        }
        #endregion Event Handler
    }
}
