/*
 * Hosts the main ribbon window. Before the designer builds any controls, it opens the database,
 * upgrading it first on a worker thread behind a progress dialog when needed, then checks the
 * license; fatal start-up errors end the process. On first show it signs the user in:
 * interactively, from command-line credentials, or with no dialog for the NoPrint and
 * ActivIdentity license levels. It then publishes the user and record limits to shared globals and
 * enables navigation items through GetAppletAvailability. The license level decides which applets
 * and options pages exist, and each user's navigation layout is saved to and restored from config.
 * Ribbon items also drive an update check, download and apply cycle, plus help file lookup and
 * download.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;

using System.Net;

using System.Security.Principal;
using System.Configuration;
using System.Globalization;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using DevExpress.Data.Mask;

using ELBETO.RibbonApp;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using Config = ELBETO.AsureID.AppData.DA.Config;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Options;

namespace ELBETO.AsureID.Main
{
	public partial class AsureIDMainForm : SuiteRibbonForm
	{
		/// <summary>
		/// Fallback skin used whenever the SkinName config value is null or empty. The same
		/// fallback is applied in Init, InitAfter and AsureIDMain_Load.
		/// </summary>
		private const string DEFAULT_SKIN_NAME = "Blue";
		private const string DEFAULT_LANG_CODE = "en-US";

        /// <summary>
        /// Internal identity of each applet, reached through AppletCrossRef from an applet's
        /// display name. GetAppletAvailability switches on it to apply the license and permission
        /// rules for that applet.
        /// </summary>
        private enum AsureIDApplets
        {
            CardDesign,
            DataEntry,
            Reports,
            UserConfig,
            KeyManagement,
            WorkOrderManager,
            ReaderConfiguration,
        }

        /// <summary>
        /// Maps each loaded applet's AppletName to its enum value. It is static, so all instances
        /// share it, and only SuiteGetAppletGroups fills it. The capacity of 4 is only a starting
        /// size; the dictionary grows as up to seven entries are added. GetAppletAvailability
        /// indexes it directly, so an applet whose name was never added raises KeyNotFoundException
        /// there.
        /// </summary>
        private static Dictionary<string, AsureIDApplets> AppletCrossRef = new Dictionary<string, AsureIDApplets>(4);

        /// <summary>
        /// Group keys given to each RibbonAppletGroup and stored as group names in the saved
        /// layout. GetSettings compares stored keys against these same strings to restore icon and
        /// caption, so renaming one breaks the match for layouts already saved.
        /// </summary>
        private static string _home = "Home";
        private static string _iClassEncoder = "iCLASS SE Encoder";
        private static string _advance = "Advanced";
        
        /// <summary>
        /// Path handed to Help.ShowHelp. DownloadHelpFile also writes it from a worker thread, and
        /// helpButtonItem_ItemClick reads it after the progress dialog closes.
        /// </summary>
        private string _currentHelpfilePath = string.Empty;
        private string m_partNumber = string.Empty;

        /// <summary>
        /// Static, unlike the other applet fields. ActivIdentityStartup opens it as the first
        /// applet. It stays null for the iClassEncoderOnly license level, where it is never
        /// created.
        /// </summary>
        private static IRibbonApplet _cardDesignApplet;
        /// <summary>
        /// Each applet field is null until SuiteGetAppletGroups creates it for the current license
        /// level. SaveSettings and GetSettings check each one for null before matching it.
        /// </summary>
        private IRibbonApplet userConfigApplet;
        private IRibbonApplet dataEntryApplet;
        private IRibbonApplet reportsApplet;
        private IRibbonApplet iClassSeKeyManagementApplet;
        private IRibbonApplet iClassSeWorkOrderManagerApplet;
        private IRibbonApplet iClassSeWorkReaderConfigApplet;

		/// <summary>
		/// Starts as an empty User so permission checks such as OptionsButton_Click have an object
		/// before login; each start-up path replaces it.
		/// </summary>
		private AppData.User m_currentUser = new AppData.User();

        /// <summary>
        /// Worker that runs UpdateDatabaseAndTemplates. It is started from progressBar_Load, not
        /// where it is created.
        /// </summary>
        private Thread _updateThread;
        /// <summary>
        /// Shared by three flows: the database-update dialog in Init, the help download dialog and
        /// the ActivIdentity authentication dialog. Background workers close whichever form it
        /// currently holds, so only one of these dialogs can be open at a time.
        /// </summary>
        private ProgressBarForm _progressBar;

        /// <summary>
        /// Order matters. Init opens the database and sets the skin before InitializeComponent
        /// builds the designer controls, and InitAfter relies on both the controls and the config
        /// being ready. This constructor does not parse command-line arguments.
        /// </summary>
        public AsureIDMainForm()
        {
            Init();
            InitializeComponent();

            InitAfter();
        }

        /// <summary>
        /// Same start-up sequence as the parameterless constructor, plus the splash image as the
        /// applet-area background and command-line parsing. InitAfter may replace the background
        /// with an override image.
        /// </summary>
        public AsureIDMainForm( object[] CmdArgs )
        {
            Init();
            InitializeComponent();
            AppletRegionBackgroundImage = ELBETO.AsureID.Properties.Resources.SplashScreen;
            AppletRegionBackgroundImageLayout = ImageLayout.Zoom;
            InitAfter();

            try
            {
                // CmdArgs is cast to string[]. Each non-empty parsed value is then published to
                // Globals under a fixed key (StartupApplet, StartupTemplate or KeyValue) for code
                // that reads it later.
                if ( CmdArgs.Length > 0 )
                {
                    CmdLineInfo.ParseArguments( CmdArgs as string[] );
                }
                if ( !string.IsNullOrEmpty( CmdLineInfo.Applet ) )
                {
                    Globals.Add( "StartupApplet", CmdLineInfo.Applet );
                }
                if ( !string.IsNullOrEmpty( CmdLineInfo.Template ) )
                {
                    Globals.Add( "StartupTemplate", CmdLineInfo.Template );
                }
                if ( !string.IsNullOrEmpty( CmdLineInfo.KeyValue ) )
                {
                    Globals.Add( "KeyValue", CmdLineInfo.KeyValue );
                }
            }
            catch ( ArgumentNullException e )
            {
                // An ArgumentNullException whose ParamName is UserName or Password is reported
                // with the matching message; any other ParamName shows nothing. Either way the
                // process ends with exit code -1 before the form is shown.
                if ( "UserName" == e.ParamName )
                {
                    XtraMessageBox.Show( Properties.Resources.LoginEnterValidUserID, Properties.Resources.LoginInvalidUsernameOrPasswordWarning, MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
                else if ( "Password" == e.ParamName )
                {
                    XtraMessageBox.Show( Properties.Resources.LoginEnterValidPassword, Properties.Resources.LoginInvalidUsernameOrPasswordWarning, MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
                Environment.Exit( -1 );
            }

        }

		/// <summary>
		/// Runs before InitializeComponent, so it must not touch designer controls. It logs
		/// start-up, hooks global exception handlers, attaches to the database, upgrades it if
		/// required, opens it and checks the license. Every caught failure ends the process, so
		/// returning from Init means the database is open.
		/// </summary>
		private void Init()
		{
			// Bootstrap the application.
			Logging.Instance.LogEvent( this, TraceEventType.Information, "AsureID starting up..." );
			// The global handlers are attached only when no debugger is attached. Under a
			// debugger, unhandled exceptions break into it instead of showing
			// UnhandledExceptionForm and exiting.
			if ( !Debugger.IsAttached )
			{
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler( CurrentDomain_UnhandledException );
				Application.ThreadException += new System.Threading.ThreadExceptionEventHandler( Application_ThreadException );
			}

			// Attempt to attach to the databse.
			try
			{
                Logging.Instance.LogEvent( this, TraceEventType.Information, "Attaching to Database." );
				// PreOpen must come before the config read and version check below, which both
				// query the database. Database.Open follows only after any required update has
				// finished.
				Database.PreOpen();

                // Check if the database needs to be updated to the new schema.
                string skinName = Config.GetStringValue( "SkinName" );
                // The skin is applied here so the update progress dialog below is drawn with the
                // configured skin.
                UserLookAndFeel.Default.SkinName = String.IsNullOrEmpty( skinName ) ? DEFAULT_SKIN_NAME : skinName;

                Logging.Instance.LogEvent( this, TraceEventType.Information, "Setting Culture to: {0}",
                    CultureInfo.CurrentCulture.DisplayName );

                Logging.Instance.LogEvent( this, TraceEventType.Information, "Checking Database Version." );
                // Only UpdateRequired does work here. NewerThanApplication and UpToDate just log
                // and continue to Database.Open.
                switch ( Database.UpdateDatabaseRequired() )
                {
                    case ApplicationDatabaseStatus.NewerThanApplication:
                        Logging.Instance.LogEvent( this, TraceEventType.Information, "Database is newer than Application" );
                        break;
                    case ApplicationDatabaseStatus.UpdateRequired:
                        Logging.Instance.LogEvent( this, TraceEventType.Information, "Database Requires Update" );
                        // The update runs on a worker while ShowDialog blocks this thread and
                        // keeps pumping messages. The thread is started in progressBar_Load, not
                        // here. The worker closes the dialog when done, which lets ShowDialog
                        // return and Init continue to Database.Open.
                        _updateThread = new Thread( new ParameterizedThreadStart( UpdateDatabaseAndTemplates ) );
                        _updateThread.Name = "DatabaseUpdate";
                        _progressBar = new ProgressBarForm();
                        _progressBar.Load += new EventHandler( progressBar_Load );
                        // No cancel button, because Open must wait until the upgrade finishes or
                        // fails.
                        _progressBar.AllowCancel = false;
                        _progressBar.ProgressText = ELBETO.AsureID.Properties.Resources.CheckUpdateDB;
                        _progressBar.FormBorderStyle = FormBorderStyle.None;
                        _progressBar.LookAndFeel.SetSkinStyle( skinName );
                        _progressBar.StartProgressCycle();
                        _progressBar.StartPosition = FormStartPosition.CenterScreen;
                        _progressBar.ShowDialog();
                        break;
                    case ApplicationDatabaseStatus.UpToDate:
                        Logging.Instance.LogEvent( this, TraceEventType.Information, "Database is up to date" );
                        break;
                    default:
                        break;
                }

                Logging.Instance.LogEvent( this, TraceEventType.Information, "Opening Database" );
				Database.Open();
				// The log line includes the database name only when the provider reports one.
				// Otherwise it logs just the provider type and data source.
				if ( Database.NativeDataSource.DatabaseName != string.Empty )
				{
					Logging.Instance.LogEvent( this, TraceEventType.Information, "Database Type: {0}; Data Source: {1}; Database Name: {2}",
                        Database.NativeDataSource.ProviderType, Database.NativeDataSource.DataSourceName, Database.NativeDataSource.DatabaseName );
				}
				else
				{
					Logging.Instance.LogEvent( this, TraceEventType.Information, "Database Type: {0}; Data Source: {1}",
                        Database.NativeDataSource.ProviderType, Database.NativeDataSource.DataSourceName );
				}
                Logging.Instance.LogEvent( this, TraceEventType.Information, "Database Opened." );

                // Check the license
                CheckLic();
            }
			catch ( Data.Providers.Exceptions.ProviderException dpe )
            {
				// This should be a OleDbException.
				if ( dpe.InnerException is System.Data.OleDb.OleDbException )
				{
					// An OLE DB failure as the inner exception is treated as a missing Access
					// database. The user may generate a default one, and LastTemplateUsed is
					// cleared. Whatever the answer or result, the code below exits with code 1, so
					// a newly created database is opened only on the next start.
					string prompt = String.Format( Properties.Resources.AccessDbMissingCreateNewPrompt, Database.NativeDataSource.DataSourceName );
					if ( DialogResult.Yes == XtraMessageBox.Show( 
						prompt, 
						Properties.Resources.DatabaseNotFound, 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Question ) )
					{
						bool created = Database.GenerateDefaultAccessDb();
						Config.Update( "LastTemplateUsed", string.Empty );
						if ( created )
						{
							XtraMessageBox.Show( Properties.Resources.AccessDbCreateSuccess, Properties.Resources.Application_Name );
						}
						else
						{
							XtraMessageBox.Show( Properties.Resources.AccessDbCreateFail, Properties.Resources.DatabaseError );
						}
					}
				}
				else
				{
                    // Other provider failures show the message in the detail box and log both the
                    // message and the exception.
                    DetailMessageBox.Show( Properties.Resources.DatabaseNotFound, Properties.Resources.DatabaseError, 
                        DetailMessageBoxIcon.Warning, string.Format( CultureInfo.CurrentCulture, "{0}", dpe.Message ) );
					Logging.Instance.LogEvent( this, TraceEventType.Error, dpe.Message );
                    Logging.Instance.LogException( this, TraceEventType.Error, dpe );
				}
				
				// Out of options, quit if here.
				Environment.Exit( 1 );
			}
            catch ( Exception ex )
			{
                // Any other start-up exception shows its message, plus the inner exception's
                // message when there is one. It logs message and stack trace, then ends the
                // process with exit code 0.
                if ( ex.InnerException == null )
                {
                    DetailMessageBox.Show( Properties.Resources.DatabaseNotFound, Properties.Resources.DatabaseError,
                        DetailMessageBoxIcon.Warning, string.Format( CultureInfo.CurrentCulture, "{0}", ex.Message ) );
                    Logging.Instance.LogEvent( this, TraceEventType.Error, ex.Message );
                    Logging.Instance.LogEvent( this, TraceEventType.Error, ex.StackTrace );
                }
                else
                {
                    DetailMessageBox.Show( Properties.Resources.DatabaseNotFound, Properties.Resources.DatabaseError,
                        DetailMessageBoxIcon.Warning, string.Format( CultureInfo.CurrentCulture, "{0}:\n\n{1}", ex.Message, ex.InnerException.Message ) );
                    Logging.Instance.LogEvent( this, TraceEventType.Error, ex.Message );
                    Logging.Instance.LogEvent( this, TraceEventType.Error, ex.StackTrace );
                }
                Environment.Exit( 0 );
			}
		}

        /// <summary>
        /// Starting the worker from Load means the dialog is already being created when work
        /// begins. The worker still polls IsHandleCreated before it tries to close the form.
        /// </summary>
        private void progressBar_Load( object sender, EventArgs e )
        {
            _updateThread.Start( _progressBar );
        }

        /// <summary>
        /// Runs after InitializeComponent. It names the suite, hides the first ribbon page and
        /// seeds globals, then subscribes the second Shown handler and the base form's applet
        /// events. Finally it restores the skin and the last options page, and applies an override
        /// background image if one exists.
        /// </summary>
        private void InitAfter()
        {
            Logging.Instance.LogEvent( this, TraceEventType.Information, "InitAfter method started." );
            // Set the application name
            this.SuiteApplicationName = Global.AsureIDProductName;

            ribbon.Pages[0].Visible = false;

            // ActiveTemplate starts empty, so code reading it sees no template until one is
            // chosen.
            SetGlobalValue( "ActiveTemplate", "" );
            SetPhotoDeviceGlobalValues();
            // Wire up the event to show the form after it's loaded.
            Shown += new EventHandler( CpmMainForm_Shown );

            // CpmMainForm_Shown was added to Shown just above, after InitializeComponent had added
            // AsureIDMainForm_Shown. Multicast delegates run in subscription order, so on first
            // show the form is activated and the splash closed before the login flow starts.
            RibbonApp.RibbonApp.NextInstanceStartup += new NextInstanceStartupHandler( GarderioApp_MultipleInstanceStartup );
            // AfterAppletSelected and LastAppletClosed toggle the application-button menu. It is
            // removed while an applet is open and restored when the last applet closes.
            this.BeginAppletLoad += new BeginAppletLoadEventHandler( CpmMainForm_BeginAppletLoad );
            this.AfterAppletSelected += new AfterAppletSelectedEventHandler( CpmMainForm_AfterAppletSelected );
            this.LastAppletClosed += new LastAppletClosedEventHandler( CpmMainForm_LastAppletClosed );

            // Restore skin and culture
            string skinName = Config.GetStringValue( "SkinName" );
            // Applied again although Init already set it. The same fallback is repeated once more
            // in AsureIDMain_Load.
            UserLookAndFeel.Default.SkinName = String.IsNullOrEmpty( skinName ) ? DEFAULT_SKIN_NAME : skinName;
            Logging.Instance.LogEvent( this, TraceEventType.Information, "Selected Application UserSkin Name: {0}", UserLookAndFeel.Default.SkinName );

            string lastOptionDialogName = Config.GetStringValue("LastOptionDialogName");
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Last option dialog viewed: {0}", lastOptionDialogName);
            if (!String.IsNullOrEmpty(lastOptionDialogName))
            {
                // m_lastOptionDialogName is a base-form field. It is restored here and written
                // back to config in OnFormClosing, but only when it is non-empty.
                m_lastOptionDialogName = lastOptionDialogName;
            }

            // Load the background image if there is an override
            Image image = Global.GetOverrideImage( ImageOverrideType.AppletBackograund );
            // A null result means no override exists, so the background set by the constructor
            // stays.
            if ( image != null )
            {
                this.AppletRegionBackgroundImage = image;
            }
            Logging.Instance.LogEvent( this, TraceEventType.Information, "InitAfter method finished." );

        }

        /// <summary>
        /// Both global handlers funnel into ShowUnexpectedException. They are static because Init
        /// attaches them to application-wide events.
        /// </summary>
        private static void Application_ThreadException( object sender, ThreadExceptionEventArgs e )
        {
            ShowUnexpectedException( e.Exception );
        }

        private static void CurrentDomain_UnhandledException( object sender, UnhandledExceptionEventArgs e )
        {
            ShowUnexpectedException( (Exception)e.ExceptionObject );
        }

        /// <summary>
        /// Closes the splash first so the message is not hidden behind it. An
        /// InvalidPrinterException is shown as a plain message and the application keeps running.
        /// Any other exception shows UnhandledExceptionForm, is logged as critical and ends the
        /// process with exit code 1.
        /// </summary>
        private static void ShowUnexpectedException( Exception ex )
        {
            ELBETO.RibbonApp.SplashForm.CloseSplashScreen();
            Logging.Instance.LogEvent( "AsureIDMainForm", TraceEventType.Critical, "{0}\r\n{1}", ex.Message, ex.StackTrace );
            if ( ex is InvalidPrinterException )
            {
                XtraMessageBox.Show( ex.Message, Properties.Resources.ErrorCaption );
            }
            else
            {
                UnhandledExceptionForm.ShowException( ex );
                Logging.Instance.LogEvent( "AsureIDMainForm", TraceEventType.Critical, "An unexpected exception has terminated the application." );
                Environment.Exit( 1 );
            }
        }

        /// <summary>
        /// Load the device settings from the config file.
        /// </summary>
        private void SetPhotoDeviceGlobalValues()
        {
            // Copies device settings from config into the form's global values under the same
            // names, except that the FingerprintLib config value is published as
            // FingerprintDevice. Values pass through as read, whether empty or not.
            string photoLib = Config.GetStringValue( "PhotoLib" );
            this.SetGlobalValue( "PhotoLib", photoLib );
            string photoDevice = Config.GetStringValue( "PhotoDevice" );
            this.SetGlobalValue( "PhotoDevice", photoDevice );

            string signatureDevice = Config.GetStringValue( "SignatureDevice" );
            this.SetGlobalValue( "SignatureDevice", signatureDevice );

            string fingerprintLib = Config.GetStringValue( "FingerprintLib" );
            this.SetGlobalValue( "FingerprintDevice", fingerprintLib );
        }

        /// <summary>
        /// Runs on _updateThread with the progress form as its argument. Errors reported through
        /// the callback are ignored; only a thrown exception ends the update early.
        /// </summary>
        private void UpdateDatabaseAndTemplates( object ProgressForm )
        {
            try
            {
                ProgressBarForm progressForm = (ProgressBarForm)ProgressForm;
                Database.UpdateDatabaseAndTemplates(delegate(string errorMsg) { return; });
                // Go for a progress bar to the user during this
                // variablized update so the startup form doesn't
                // look that like it froze...
                while ( !progressForm.IsHandleCreated )
                {
                    // Invoke needs a window handle, so the worker polls every 100 ms until the
                    // dialog has one. An update that finishes before the handle exists waits here
                    // instead of failing.
                    Thread.Sleep( 100 );
                }

                // Close is marshalled to the UI thread. Closing the modal dialog lets ShowDialog
                // in Init return.
                progressForm.Invoke( (MethodInvoker)delegate()
                {
                    progressForm.Close();
                } );
            }
            catch ( Exception ex )
            {
                Logging.Instance.LogEvent( this, TraceEventType.Error, "Error while processing possible upgrade of database and templates" );
                Logging.Instance.LogException( this, TraceEventType.Error, ex );
                // On failure the dialog is closed only if its handle already exists. The error is
                // logged but not shown, and Init then goes on to open the database.
                ProgressBarForm failedProgressForm = ProgressForm as ProgressBarForm;
                if ( failedProgressForm != null && failedProgressForm.IsHandleCreated )
                {
                    failedProgressForm.Invoke( (MethodInvoker)delegate()
                    {
                        failedProgressForm.Close();
                    } );
                }
            }
        }

        /// <summary>
        /// Overrides the base class to load the CPM applets.  This method will be automatically called
        /// by the base form when it's loaded.
        /// </summary>
        /// <returns></returns>
        protected override RibbonAppletGroup[] SuiteGetAppletGroups()
        {
            Logging.Instance.LogEvent( this, TraceEventType.Information, "Loading Applet Groups." );

            this.UseLargeNavBarIcons = true;

            // Applets are loaded by DLL name through RibbonAppletHelper and registered in
            // AppletCrossRef before grouping. The license level decides the groups.
            // iClassEncoderOnly gets only the encoder group, with UserConfig appended. iClass and
            // Full get the Home, encoder and Advanced groups. Any other level gets Home and
            // Advanced. For example, Full yields three groups holding 3, 3 and 1 applets.
            List<RibbonAppletGroup> groups = new List<RibbonAppletGroup>( 4 );

            try
            {
                // UserConfig is created for every license level, because both the Advanced group
                // and the encoder-only group include it.
                userConfigApplet = (new RibbonAppletHelper("AsureID.UserConfig.dll")).CreateApplet();
                Logging.Instance.LogEvent(this, TraceEventType.Information, "User config applet loaded.");
                AppletCrossRef.Add(userConfigApplet.AppletName, AsureIDApplets.UserConfig);

                if (LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly)
                {
                    _cardDesignApplet = (new RibbonAppletHelper("AsureID.CardDesign.dll")).CreateApplet();
                    dataEntryApplet = (new RibbonAppletHelper("AsureID.DataEntry.dll")).CreateApplet();
                    reportsApplet = (new RibbonAppletHelper("AsureID.Reports.dll")).CreateApplet();

                    (dataEntryApplet as ELBETO.AsureID.DataEntry.DataEntryApplet).BackgroundPrintingStartingEvent +=new EventHandler(AsureIDMainForm_BackgroundPrintingStartingEvent);
                    (dataEntryApplet as ELBETO.AsureID.DataEntry.DataEntryApplet).BackgroundPrintingFinishedEvent +=new EventHandler(AsureIDMainForm_BackgroundPrintingFinishedEvent);

                    
                    // Each registration must happen before the applet is asked about availability,
                    // since GetAppletAvailability looks the name up with no fallback.
                    AppletCrossRef.Add(_cardDesignApplet.AppletName, AsureIDApplets.CardDesign);
                    AppletCrossRef.Add(dataEntryApplet.AppletName, AsureIDApplets.DataEntry);
                    AppletCrossRef.Add(reportsApplet.AppletName, AsureIDApplets.Reports);
                    
                    groups.Add( new RibbonAppletGroup( ELBETO.AsureID.Properties.Resources.home_16x16, ELBETO.AsureID.Properties.Resources.HomeGroupCaption, new IRibbonApplet[] {
                        _cardDesignApplet,
                        dataEntryApplet,
                        reportsApplet
                    }, _home ) );

                }

                if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.iClass ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Full ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.iClassEncoderOnly )
                {
                    iClassSeKeyManagementApplet = (new RibbonAppletHelper("ELBETO.AsureID.KeyManagement.dll")).CreateApplet();
                    iClassSeWorkOrderManagerApplet = (new RibbonAppletHelper("ELBETO.AsureID.WorkOrderManager.dll")).CreateApplet();
                    iClassSeWorkReaderConfigApplet = (new RibbonAppletHelper("ELBETO.AsureID.ReaderConfiguration.dll")).CreateApplet();
                    AppletCrossRef.Add(iClassSeKeyManagementApplet.AppletName, AsureIDApplets.KeyManagement);
                    AppletCrossRef.Add(iClassSeWorkOrderManagerApplet.AppletName, AsureIDApplets.WorkOrderManager);
                    AppletCrossRef.Add(iClassSeWorkReaderConfigApplet.AppletName, AsureIDApplets.ReaderConfiguration);
                    if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.iClassEncoderOnly)
                    {
                        groups.Add(new RibbonAppletGroup(ELBETO.AsureID.Properties.Resources.encoder_16x16, ELBETO.AsureID.Properties.Resources.iClassSeEncoderGroupCaption, new IRibbonApplet[] {
                                    iClassSeWorkOrderManagerApplet,
                                    iClassSeKeyManagementApplet,
                                    iClassSeWorkReaderConfigApplet,
                                    userConfigApplet
                            }, _iClassEncoder));
                    }
                    else
                    {
                        groups.Add( new RibbonAppletGroup( ELBETO.AsureID.Properties.Resources.encoder_16x16, ELBETO.AsureID.Properties.Resources.iClassSeEncoderGroupCaption, new IRibbonApplet[] {
                            iClassSeWorkOrderManagerApplet,
                            iClassSeKeyManagementApplet,
                            iClassSeWorkReaderConfigApplet
                        }, _iClassEncoder ) );
                    }
                }

                if ( LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly )
                {
                    groups.Add( new RibbonAppletGroup( ELBETO.AsureID.Properties.Resources.Wrench, ELBETO.AsureID.Properties.Resources.AdvancedGroupCaption, new IRibbonApplet[] {
                        userConfigApplet
                    }, _advance ) );
                }
            }
            catch ( Exception ex )
            {
                // A load failure is logged and the groups built so far are returned. A failing DLL
                // therefore drops its own group and every later one without stopping start-up.
                Logging.Instance.LogException( this, TraceEventType.Critical, ex );
            }
            Logging.Instance.LogEvent( this, TraceEventType.Information, "Applet group loading done." );

            return groups.ToArray();
        }

        /// <summary>
        /// Raised by the DataEntry applet, possibly off the UI thread, so the work is marshalled
        /// with Invoke. Every navigation item in every group is disabled while background printing
        /// runs.
        /// </summary>
        void AsureIDMainForm_BackgroundPrintingStartingEvent( object sender, EventArgs e )
        {
            this.Invoke( (MethodInvoker)delegate()
            {
                foreach ( NavBarGroup grp in NavBar.Groups)
                {
                    foreach ( NavBarItemLink lnk in grp.ItemLinks )
                    {
                        lnk.Item.Enabled = false;
                    }
                }
            } );
        }
        /// <summary>
        /// Re-enables items by recomputing availability for the current user, not by switching
        /// every item on, so items the user may not open stay off.
        /// </summary>
        void AsureIDMainForm_BackgroundPrintingFinishedEvent( object sender, EventArgs e )
        {
            this.Invoke( (MethodInvoker)delegate()
            {
                UpdateAppletAvailabilityInNavBar();
            } );
        }

        /// <summary>
        /// The options dialog opens only if the current user has ProgramOptionsAuth. Otherwise open
        /// ribbon menus are closed first and an access-denied message is shown.
        /// </summary>
        protected override void OptionsButton_Click( object sender, EventArgs e )
        {
            if ( m_currentUser.ProgramOptionsAuth )
            {
                base.OptionsButton_Click( sender, e );
            }
            else
            {
                ribbon.Manager.CloseMenus();
                XtraMessageBox.Show( Properties.Resources.OptionsAccessDenied, Properties.Resources.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }
        
        /// <summary>
        /// Generate the customized options pages... call into other applets here.
        /// </summary>
        /// <returns></returns>
        protected override List<IOptionsDialogControl> SuiteGenerateOptionsDialogControls()
        {
            // Pages are added in display order. Under iClassEncoderOnly the list is Language,
            // Themes, Resources and Licensing. Under ActivIdentity the advanced printing, advanced
            // encoding and licensing pages are added but disabled. iClass and V7 also get the
            // launch-application page.
            List<IOptionsDialogControl> list = new List<IOptionsDialogControl>( 9 );
            List<IRibbonApplet> appletList = new List<IRibbonApplet>();

            // The resources page receives its own list holding every loaded applet.
            foreach ( IRibbonApplet applet in Applets )
            {
                appletList.Add( applet );
            }

            list.Add( new OptionsLanguageControl() );
            if (LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly)
            {
                list.Add(new AsureID.Common.Controls.Options.OptionsRenderingControl());
            }
            list.Add( new OptionsThemesControl() );
            list.Add( new OptionsResourcesControl( appletList ) );
            if ( LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly )
            {
                list.Add( new AsureID.Common.Controls.Options.OptionsPrintingControl() );
            }

            if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActivIdentity )
            {
                AsureID.Common.Controls.Options.OptionsAdvancedPrintingControl advPrint = new AsureID.Common.Controls.Options.OptionsAdvancedPrintingControl();
                advPrint.Enabled = false;
                list.Add( advPrint );
                AsureID.Options.OptionsNewAdvancedEncodingControl advEncode = new AsureID.Options.OptionsNewAdvancedEncodingControl();
                advEncode.Enabled = false;
                list.Add( advEncode );
                AsureID.Options.OptionsLicensingControl lic = new AsureID.Options.OptionsLicensingControl();
                lic.Enabled = false;
                list.Add( lic );
            }
            else
            {
                if ( LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly )
                {
                    list.Add( new AsureID.Common.Controls.Options.OptionsAdvancedPrintingControl() );
                    list.Add( new AsureID.Options.OptionsNewAdvancedEncodingControl() );
                }
                list.Add( new AsureID.Options.OptionsLicensingControl() );
            }
            
            if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.iClass ||
                LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.V7 )
            {
                list.Add( new ELBETO.AsureID.Options.OptionsLaunchApplicationControl() );
            }

            return list;
        }

		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			base.OnClosing( e );
		}

        

		/// <summary>
		/// Shows the login dialog modally. On OK it takes the signed-in user, overlays the group's
		/// permissions, publishes the user, logs the login and resolves record limits. It then
		/// restores the saved navigation layout and opens the applet picked in the dialog if
		/// allowed. Cancelling closes the main form.
		/// </summary>
		private void NewShowLoginDialog()
		{
			Logging.Instance.LogEvent( this, TraceEventType.Information, "Loading New Login Dialog" );
			using ( LoginDialog login = new LoginDialog( this ) )
            {
                if ( login.ShowDialog( this ) == DialogResult.OK )
                {
					// At this point, a valid user has logged in...
					m_currentUser = login.User;

					// When the user belongs to a group that still exists, all these permission
					// fields and the work order and template IDs come from the group, replacing
					// the user's own values.
					if ( !string.IsNullOrEmpty( m_currentUser.GroupID ) )
					{
						AppData.User group = Group.Get( m_currentUser.GroupID );
						if ( group != null )
						{
							m_currentUser.WorkOrderID =	group.WorkOrderID;
							m_currentUser.TemplateID = group.TemplateID;
							m_currentUser.ProgramOptionsAuth = group.ProgramOptionsAuth;
							m_currentUser.CardDesignAuth = group.CardDesignAuth;
							m_currentUser.CardPrintingAuth = group.CardPrintingAuth;
							m_currentUser.DataEntryAuthLevel = group.DataEntryAuthLevel;
							m_currentUser.UserConfigAuth = group.UserConfigAuth;
							m_currentUser.UseWindowsAuthentication = group.UseWindowsAuthentication;
							m_currentUser.ReportsAuth = group.ReportsAuth;
							m_currentUser.iClassSeAuthLevel = group.iClassSeAuthLevel;
							m_currentUser.LaserAuth = group.LaserAuth;
						}
					}

                    // Laser access is forced off when laser functionality is globally disabled,
                    // even if the group granted it.
                    if ( Global.LASER_FUNCTIONALITY_DISABLED )
                    {
                        m_currentUser.LaserAuth = false;
                    }

					// now we can set the
                    // users options for authorized programs (making allowances for team level authorization via the group settings)
					this.SetGlobalValue( "CurrentUser", m_currentUser );
                    // PelveRoTenantID is taken from the user's TemplateGroup.
                    Global.CurrentUserID = m_currentUser.UserID;
					Global.PelveRoTenantID = m_currentUser.TemplateGroup;
					AppData.DA.ActivityLog.Add( String.Empty, 1, null, null, AppData.ActivityLog.ActivityType.LoginSuccess );

					// Handle the MaxRecords Settings...
					// First from DB
					if ( AppData.DA.Config.Get( "MaxRecords" ).ConfigValue != String.Empty )
					{
						try
						{
                            // Record limits are resolved in a fixed order: database MaxRecords,
                            // database MaxQueryRecords, then ConfigurationManager.AppSettings
                            // MaxRecords and MaxQueryRecords. Each later source overrides earlier
                            // ones, and setting MaxRecords also resets MaxQueryRecords to it. For
                            // example, database values 500 and 300 plus an app setting MaxRecords
                            // of 1000 end as 1000 and 1000. A value int.Parse rejects is skipped
                            // and the previous value kept.
                            Global.MaxRecords = int.Parse( AppData.DA.Config.Get( "MaxRecords" ).ConfigValue );
							Global.MaxQueryRecords = Global.MaxRecords;
						}
						catch
						{}
					}
					if ( AppData.DA.Config.Get( "MaxQueryRecords" ).ConfigValue != String.Empty )
					{
						try
						{
                            Global.MaxQueryRecords = int.Parse( AppData.DA.Config.Get( "MaxQueryRecords" ).ConfigValue );
						}
						catch
						{}
					}
					// Then Config Over-ride
					if ( ConfigurationManager.AppSettings["MaxRecords"] != null )
					{
						try
						{
                            // An app-settings MaxRecords overrides both database values, including
                            // a database MaxQueryRecords set above. Only an app-settings
                            // MaxQueryRecords can then lower the query limit again.
                            Global.MaxRecords = int.Parse( ConfigurationManager.AppSettings["MaxRecords"] );
							Global.MaxQueryRecords = Global.MaxRecords;
						}
						catch
						{}
					}
					if ( ConfigurationManager.AppSettings["MaxQueryRecords"] != null )
					{
						try
						{
                            Global.MaxQueryRecords = int.Parse( ConfigurationManager.AppSettings["MaxQueryRecords"] );
						}
						catch
						{}
					}

					// GetSettings must run after CurrentUserID is set, because the stored layout
					// is keyed by license level and user ID.
					GetSettings();
					if ( login.SelectedApplet != null )
					{
						// The chosen applet's name is stored in user settings before the
						// availability check, so it is kept even when the user may not open it.
						Properties.Settings.Default.UserSelectedAppletName = login.SelectedApplet.AppletName;
						string message = string.Empty;
						//Check to see if the Applet is enabled
						if ( GetAppletAvailability( login.SelectedApplet, out message ) == AppletAvailability.Available )
						{
							SelectApplet( login.SelectedApplet );
						}
						else
						{
							XtraMessageBox.Show( message );
						}
					}

					// Errors while refreshing the navigation bar are logged as critical but do not
					// undo the login.
					try
					{
						UpdateAppletAvailabilityInNavBar();
					}
					catch (Exception ex)
					{
					    Logging.Instance.LogException(this, TraceEventType.Critical, ex);
					}
				}
				else
				{
					this.Close();
				}
            }
			Logging.Instance.LogEvent( this, TraceEventType.Information, "Exiting out of login dialog." );
		}

        /// <summary>
        /// Static because it runs from Init, before the form exists. In trial mode the activation
        /// form is shown with a callback that closes the splash. If the license tracker then
        /// reports the system disabled, the process ends with exit code 0.
        /// </summary>
        private static void CheckLic()
        {
            Logging.Instance.LogEvent(typeof(AsureIDMainForm), TraceEventType.Information, "AsureID Main Form | Trail Mode: {0} | System Disabled: {1}", LicenseTracker.Instance.TrialMode, LicenseTracker.Instance.SystemDisabled);
            if ( LicenseTracker.Instance.TrialMode )
            {
                ActivationForm.ShowForm( delegate()
                {
                    SplashForm.CloseSplashScreen();
                } );
            }

            if (LicenseTracker.Instance.SystemDisabled)
            {
                Environment.Exit( 0 );
            }
        }

        /// <summary>
        /// Restores the skin, then the window geometry that OnFormClosing saved under
        /// WindowGeometry, then a company logo if one is found.
        /// </summary>
        private void AsureIDMain_Load( object sender, EventArgs e )
        {
            // If it is the Asure ID, do the Skin Initiailization
            string skinName = Config.GetStringValue( "SkinName" );
            UserLookAndFeel.Default.SkinName = String.IsNullOrEmpty( skinName ) ? DEFAULT_SKIN_NAME : skinName;
            // The placement OnFormClosing saved.
            RestoreFormPosition.GeometryFromString( Config.GetStringValue( "WindowGeometry" ), this );
            LoadCompanyLogo();
        }

        /// <summary>
        /// Added by InitializeComponent, so it runs before CpmMainForm_Shown. The window is brought
        /// to the front and the splash closed before any login dialog appears.
        /// </summary>
        private void AsureIDMainForm_Shown( object sender, EventArgs e )
        {
            this.Activate();
            ELBETO.RibbonApp.SplashForm.CloseSplashScreen();
        }

        /// <summary>
        /// Nested enum. Inside this class the name ImageFormat refers to it, not to
        /// System.Drawing.Imaging.ImageFormat imported above. ERR marks an unrecognised or missing
        /// extension.
        /// </summary>
        private enum ImageFormat
        {
            BMP,
            GIF,
            JPG,
            PNG,
            TIF,
            ERR
        }

        /// <summary>
        /// Takes everything from the last dot on, dot included, and maps it. For example, logo.PNG
        /// gives index 4 and extension .PNG, so PNG. A name with no dot gives index -1 and ERR. A
        /// name ending in a dot passes a lone dot, which also maps to ERR.
        /// </summary>
        private ImageFormat ImageFormatFromFileName( string fileName )
        {
            int index = fileName.LastIndexOf( "." );
            if ( index >= 0 && index < fileName.Length )
            {
                string extension = fileName.Substring( index );
                if ( !string.IsNullOrEmpty( extension ) )
                {
                    return ImageFormatForExtension( extension );
                }
            }
            return ImageFormat.ERR;
        }

        /// <summary>
        /// Comparison is case-insensitive through ToUpper, and each format is accepted with or
        /// without the leading dot, so both .jpeg and JPEG map to JPG.
        /// </summary>
        private ImageFormat ImageFormatForExtension( string extension )
        {
            switch ( extension.ToUpper() )
            {
                case ".BMP":
                case "BMP":
                    return ImageFormat.BMP;
                case ".GIF":
                case "GIF":
                    return ImageFormat.GIF;
                case ".JPG":
                case "JPG":
                case ".JPEG":
                case "JPEG":
                    return ImageFormat.JPG;
                case ".PNG":
                case "PNG":
                    return ImageFormat.PNG;
                case ".TIF":
                case "TIF":
                case ".TIFF":
                case "TIFF":
                    return ImageFormat.TIF;
                default:
                    return ImageFormat.ERR;
            }
        }

        /// <summary>
        /// Uses the first file in the company-logo directory, in the order Directory.GetFiles
        /// returns, that has a recognised extension and loads with Image.FromFile. A file that
        /// fails to load is skipped and the search goes on. A missing directory or no loadable file
        /// leaves pictureEdit1 unchanged.
        /// </summary>
        private void LoadCompanyLogo()
        {
            if ( Directory.Exists( Global.AsureIDCompanyLogoDirectory ) )
            {
                string[] fileNames = Directory.GetFiles( Global.AsureIDCompanyLogoDirectory );
                foreach ( string fileName in fileNames )
                {
                    if ( fileName.Length > 3 && ImageFormatFromFileName( fileName ) != ImageFormat.ERR )
                    {
                        try
                        {
                            pictureEdit1.Image = Image.FromFile( fileName );
                        }
                        catch
                        {
                            // Try with the next file name.
                            continue;
                        }
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// Closing is vetoed when SuiteQueryAllowExit returns false. Otherwise print defaults and
		/// the last options page are saved, with any error swallowed. Window geometry is then
		/// written and a SoftwareExit activity logged before the base handler runs.
		/// </summary>
		protected override void OnFormClosing( FormClosingEventArgs e )
		{
            if ( !SuiteQueryAllowExit() )
            {
                e.Cancel = true;
                return;
            }

            // Save the print settings...
		    try
		    {
		        CardPrinting.SaveDefaultValues();
		        if (!String.IsNullOrEmpty(m_lastOptionDialogName))
		        {
		            Config.Update("LastOptionDialogName", m_lastOptionDialogName);
		        }
		    }
		    catch (Exception)
		    {
		    }
            Config.Update( "WindowGeometry", RestoreFormPosition.GeometryToString( this ) );
            AppData.DA.ActivityLog.Add( string.Empty, 1, null, null, AppData.ActivityLog.ActivityType.SoftwareExit );
            base.OnFormClosing( e );
		}

        /// <summary>
        /// Shows the activation form modally. OK shows it again through recursion, Ignore continues
        /// in trial mode, and any other result closes the main form.
        /// </summary>
        private void ActivateSoftwareLoop()
        {
            using ( ActivationForm activateForm = new ActivationForm() )
            {
                activateForm.Icon = Properties.Resources.AsureIDRound;
                activateForm.Text = Global.AsureIDProductName;
                activateForm.TrialPeriodDaysLeft = 10;
                switch ( activateForm.ShowDialog( this ) )
                {
                    case DialogResult.OK:
                        ActivateSoftwareLoop();
                        break;
                    case DialogResult.Ignore:
                        // Continue with trial mode...
                        break;
                    default:
                        Close();
                        break;
                }
            }
        }

        /// <summary>
        /// Turn down the noise for personalizing the user...  Show the login dialog right away!
        /// </summary>
        /// <param name="e"></param>
        private void CpmMainForm_Shown( object sender, EventArgs e )
        {
			Logging.Instance.LogEvent( this, TraceEventType.Information, "Entering CpmMainForm method.." );
			// Command-line credentials take over the whole start-up, and the update check below is
			// then skipped. Otherwise NoPrint and ActivIdentity license levels sign in without a
			// dialog, and every other level shows the login dialog.
			if ( CmdLineInfo.CommandLinePresent )
			{
				CommandLineStartup();
			}
			else
			{
                if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.NoPrint)
                {
                    LicenseLevelSoloStartup();
                }
                else if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActivIdentity)
                {
                    ActiveIdentityStartup();
                }
                else
                {
                    NewShowLoginDialog();
                }

                // Check for updates if required...
                if ( Config.GetBoolValue( "CheckForUpdates" ) )
                {
                    // Handlers are subscribed before CheckForUpdates so a result raised during the
                    // call is not missed. Any exception is logged and start-up continues.
                    try
                    {
                        UpdateManager.Instance.NewUpdatesAvailable += new UpdateManager.NewUpdatesAvailableEventHandler( Instance_NewUpdatesAvailable );
                        UpdateManager.Instance.ProductsUpToDate += new UpdateManager.ProductsUpToDateEventHandler( Instance_ProductsUpToDate );
                        UpdateManager.CheckForUpdates( false, true );
                    }
                    catch ( Exception ex )
                    {
                        Logging.Instance.LogEvent( this, TraceEventType.Error, "Error Trying to check for updated version of Asure ID." );
                        Logging.Instance.LogException( this, TraceEventType.Error, ex );
                    }
                }
            }
			Logging.Instance.LogEvent(this, TraceEventType.Information, "Exiting CpmMainForm method..");
        }

        /// <summary>
        /// Hides the whole update group and both status items when the products are current.
        /// </summary>
        void Instance_ProductsUpToDate( object sender, EventArgs e )
        {
            barGroup_updates.Visibility = BarItemVisibility.Never;
            bar_updateAvailable.Visibility = BarItemVisibility.Never;
            bar_updateUnavailable.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// Builds a tooltip naming the new version. It shows the update group with the
        /// update-available item, whose submenu holds the download, apply, progress and option
        /// items.
        /// </summary>
        void Instance_NewUpdatesAvailable( object sender, EventArgs e )
        {
            SuperToolTip updateInfo = new SuperToolTip();
            SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
            args.Title.Text = Properties.Resources.CheckForUpdateNewUpdateAvailableTitle;
            args.Title.Image = Properties.Resources.Warning;
            args.Contents.Text = string.Format( Properties.Resources.CheckForUpdatesNewVersionAvailable, UpdateManager.Instance.AsureIDUpdate.NewVersion );
            updateInfo.Setup( args );

            bar_updateAvailable.SuperTip = updateInfo;

            barGroup_updates.Visibility = BarItemVisibility.Always;
            bar_updateAvailable.Visibility = BarItemVisibility.Always;
            bar_updateUnavailable.Visibility = BarItemVisibility.Never;
        }

        private void GarderioApp_MultipleInstanceStartup( object sender, NextInstanceStartupEventArgs e )
        {
        }

        #region These events is for the AsureID StartupForm.  Otherwise, they aren't needed

        /// <summary>
        /// Restores the application-button menu when no applet remains open;
        /// CpmMainForm_AfterAppletSelected removes it while an applet is shown.
        /// </summary>
        private void CpmMainForm_LastAppletClosed( object sender, EventArgs e )
        {
            ribbon.ApplicationButtonDropDownControl = applicationMenu1;
        }

        private void CpmMainForm_BeginAppletLoad( object sender, BeginAppletLoadEventArgs e )
        {
        }

        private void CpmMainForm_AfterAppletSelected( object sender, AfterAppletSelectedEventArgs e )
        {
            this.ribbon.ApplicationButtonDropDownControl = null;
        }

        #endregion

        /// <summary>
        /// Shows the application-menu hint only when the mouse is over the ribbon's application
        /// button.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo( object sender, ToolTipControllerGetActiveObjectInfoEventArgs e )
        {
            if ( ribbon.CalcHitInfo( e.ControlMousePosition ).HitTest == DevExpress.XtraBars.Ribbon.ViewInfo.RibbonHitTest.ApplicationButton )
            {
                toolTipController1.ShowHint( Properties.Resources.ApplicationMenuToolTip );
            }
        }

        /// <summary>
        /// Looks for the help file in two folders, each first by two-letter language and then by
        /// full culture name. For culture fr-FR it tries the _fr name, then the _fr-FR name, under
        /// the application's Help folder, then the same two names under the per-user Help folder.
        /// If none exists the user may download it; declining falls back to the English file in the
        /// application directory.
        /// </summary>
        private void helpButtonItem_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            // Look for language specific helpfile first
            string helpFileName = string.Format("{0}_{1}.chm", "AsureID", CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
            // When the two-letter file is missing, the full-culture name is used without a second
            // existence check. The check after this block decides whether to try the per-user
            // folder.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Help\\" + helpFileName))
            {
                helpFileName = string.Format("{0}_{1}.chm", "AsureID", CultureInfo.CurrentCulture.Name);
            }
            _currentHelpfilePath = AppDomain.CurrentDomain.BaseDirectory + "Help\\" + helpFileName;

            if (!File.Exists(_currentHelpfilePath))
            {
                helpFileName = string.Format("{0}_{1}.chm", "AsureID", CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                if (!File.Exists(Global.AppDataUserPath + "Help\\" + helpFileName))
                {
                    helpFileName = string.Format("{0}_{1}.chm", "AsureID", CultureInfo.CurrentCulture.Name);
                }
                _currentHelpfilePath = Global.AppDataUserPath + "Help\\" + helpFileName;                             
            }

            if (!File.Exists(_currentHelpfilePath))
            {
                if (DialogResult.Yes == XtraMessageBox.Show(Properties.Resources.LanguageSpecificHelpFileDownloadPrompt, Properties.Resources.FileNotFound, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // The download runs on a worker while ShowDialog blocks. The using statement
                    // also stores the dialog in _progressBar, which DownloadHelpFile closes with
                    // OK when it ends, whether or not it succeeded.
                    Thread helpDownloadThread = new Thread(DownloadHelpFile);                    
                    using (ProgressBarForm progressBarForm = _progressBar = new ProgressBarForm())
                    {
                        progressBarForm.Text = Properties.Resources.DownloadingHelpFile;
                        progressBarForm.ProgressBarPercent = 0;
                        progressBarForm.StartProgressCycle();
                        helpDownloadThread.Start(CultureInfo.CurrentCulture);
                        // Cancel means the user stopped waiting. The path falls back to the bare
                        // English file name, and a thread still running is aborted.
                        if (progressBarForm.ShowDialog(this) == DialogResult.Cancel)
                        {
                            _currentHelpfilePath = "AsureID_en.chm";
                            if (helpDownloadThread.ThreadState == System.Threading.ThreadState.Running)
                            {
                                helpDownloadThread.Abort();
                            }
                        }
                    }

                }
                else
                {
                    _currentHelpfilePath = AppDomain.CurrentDomain.BaseDirectory + "Help\\AsureID_en.chm";
                }
            }
            // ShowHelp gets whatever path the steps above left, including a path set by a download
            // attempt.
            System.Windows.Forms.Help.ShowHelp(this, _currentHelpfilePath);            
        }

        /// <summary>
        /// Runs on a worker thread with the UI culture as its argument. It tries up to four
        /// downloads in order until one succeeds: two-letter name from the primary host, then the
        /// secondary host, then full culture name from the primary, then the secondary.
        /// _currentHelpfilePath is set to the target file before each attempt. If all fail it
        /// becomes the bare English file name and an error message is shown.
        /// </summary>
        private void DownloadHelpFile(object uiCultureObj)
        {
            WebClient wc = new WebClient();

            CultureInfo uiCulture = (CultureInfo)uiCultureObj;            
            string helpfileName = string.Format("{0}_{1}.chm", "AsureID", uiCulture.TwoLetterISOLanguageName);
            string helpFileDirectory = Global.AppDataUserPath + "Help";

            // If the per-user Help folder cannot be created, the error is logged and the method
            // returns at once.
            if ( !Directory.Exists( helpFileDirectory ) )
            {
                try
                {
                    Directory.CreateDirectory( helpFileDirectory );
                }
                catch ( Exception ex )
                {
                    Logging.Instance.LogEvent( this, TraceEventType.Error, "Error creating directory: " + helpFileDirectory );
                    Logging.Instance.LogException( this, TraceEventType.Error, ex );
                    return;
                }
            }

            try
            {
                _currentHelpfilePath = helpFileDirectory + "\\" + helpfileName;
                wc.DownloadFile("https://help-primary.example/lgfiles/" + helpfileName, _currentHelpfilePath);
                Logging.Instance.LogEvent(this, TraceEventType.Information, helpfileName + " downloaded from https://help-primary.example.");
            }
            catch
            {
                try
                {

                    wc.DownloadFile("https://help-secondary.example/docs/" + helpfileName, _currentHelpfilePath);
                    Logging.Instance.LogEvent(this, TraceEventType.Information, helpfileName + " downloaded from https://help-secondary.example.");
                }
                catch
                {
                    try
                    {
                        helpfileName = string.Format("{0}_{1}.chm", "AsureID", uiCulture.Name);
                        _currentHelpfilePath = helpFileDirectory + "\\" + helpfileName;
                        wc.DownloadFile("https://help-primary.example/lgfiles/" + helpfileName, _currentHelpfilePath);
                        Logging.Instance.LogEvent(this, TraceEventType.Information, helpfileName + " downloaded from https://help-primary.example.");
                    }
                    catch
                    {
                        try
                        {
                            wc.DownloadFile("https://help-secondary.example/docs/" + helpfileName, _currentHelpfilePath);
                            Logging.Instance.LogEvent(this, TraceEventType.Information, helpfileName + " downloaded from https://help-secondary.example.");
                        }
                        catch
                        {
                            _currentHelpfilePath = "AsureID_en.chm";
                            XtraMessageBox.Show(Properties.Resources.LanguageSpecificHelpFileDownloadError, Properties.Resources.HelpError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            // Closing with DialogResult.OK, marshalled to the UI thread, makes ShowDialog in
            // helpButtonItem_ItemClick return something other than Cancel, so no abort or fallback
            // is applied there.
            this.Invoke((MethodInvoker)delegate()
            {
                _progressBar.DialogResult = DialogResult.OK;
                _progressBar.Close();
            });
        }

		/// <summary>
		/// Validates the command-line user name and password without showing the dialog. On success
		/// the user is published, and the applet named on the command line opens if
		/// GetAppletAvailability allows it; an unknown applet name opens nothing. On failure the
		/// interactive login dialog is shown instead.
		/// </summary>
		private void CommandLineStartup()
		{
			bool loginOk;
			using ( LoginDialog login = new LoginDialog( this ) )
            {
				loginOk = login.ValidateUser( CmdLineInfo.UserName, CmdLineInfo.Password );
				// Unlike NewShowLoginDialog, group permissions are not copied onto the user here.
				// GetAppletAvailability still applies the group when it checks each applet.
				if ( loginOk )
				{
					// At this point, a valid user has logged in...
					m_currentUser = login.User;
					// now we can set the
                    // users options for authorized programs (making allowances for team level authorization via the group settings)
					this.SetGlobalValue( "CurrentUser", m_currentUser );
                    Global.CurrentUserID = m_currentUser.UserID;
					Global.PelveRoTenantID = m_currentUser.TemplateGroup;
				}
			}
			if ( loginOk )
			{
				UpdateAppletAvailabilityInNavBar();
				// Select the requested applet...
				IRibbonApplet user = null;
				// Matches by exact AppletName, and the first match wins.
				foreach ( IRibbonApplet applet in Applets )
				{
					if ( applet.AppletName == CmdLineInfo.Applet )
					{
						user = applet;
						break;
					}
				}

				if ( user != null )
				{
					string message = string.Empty;
					//Check to see if the Applet is enabled
					if ( GetAppletAvailability( user, out message ) == AppletAvailability.Available )
					{
						SelectApplet( user );
					}
					else
					{
						XtraMessageBox.Show( message );
					}
				}
			}
			else
			{
				NewShowLoginDialog();
			}
		}

        /// <summary>
        /// When the stars are aligned LicenseLevelSolo flows...
        /// </summary>
        private void LicenseLevelSoloStartup()
        {
            // Signs in as the admin user with no dialog and fixed record limits of 200 and 201. It
            // restores the window state from user settings and logs a successful login.
            m_currentUser = AppData.DA.User.Get( "admin" );
        	SetGlobalValue( "CurrentUser", m_currentUser );
            Global.MaxRecords = 200;
            Global.MaxQueryRecords = 201;
            Global.CurrentUserID = m_currentUser.UserID;
            Global.PelveRoTenantID = m_currentUser.TemplateGroup;
            WindowState = Properties.Settings.Default.UserWindowState.Equals(Properties.Settings.Default.WindowStateMaximized) ? FormWindowState.Maximized : FormWindowState.Normal;
            AppData.DA.ActivityLog.Add(String.Empty, 1, null, null, AppData.ActivityLog.ActivityType.LoginSuccess);
            UpdateAppletAvailabilityInNavBar();
        }

        /// <summary>
        /// Uses the admin account but shows the current Windows identity as its name; a failure to
        /// read the identity is only logged. Authentication runs on a worker started by the
        /// progress form's Load, and cancelling that form closes the main window.
        /// </summary>
        private void ActiveIdentityStartup()
        {
            m_currentUser = AppData.DA.User.Get("admin");
            try
            {
                m_currentUser.Name = WindowsIdentity.GetCurrent().Name;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            
            using (ProgressBarForm authenticatingProgressBarForm = _progressBar = new ProgressBarForm())
            {
                string cmsurl = Config.GetStringValue("ActivIdentityCMSURL");
                _progressBar.Load += new EventHandler(activIdentityProgressBar_Load);
                _progressBar.AllowCancel = true;
                _progressBar.Text = String.IsNullOrEmpty(cmsurl) ? Properties.Resources.Authenticating : String.Format(Properties.Resources.ActivIdentityAuthenticating, cmsurl);
                _progressBar.StartProgressCycle();
                _progressBar.StartPosition = FormStartPosition.CenterScreen;

                if (_progressBar.ShowDialog() == DialogResult.Cancel)
                {
                    this.Close();
                }
            }
        }
        
        /// <summary>
        /// Started from Load, so the worker begins only once the authentication dialog is showing.
        /// </summary>
        private void activIdentityProgressBar_Load(object sender, EventArgs e)
        {
            Thread activIdentityStartupThread = new Thread(ActivIdentityStartup);
            activIdentityStartupThread.Name = "ActiveIdentity Startup Thread";
            activIdentityStartupThread.Start();
        }

        /// <summary>
        /// When the stars are aligned ActivIdentity flows...
        /// </summary>
        private void ActivIdentityStartup()
        {
            // Runs on a worker thread, and every UI change is marshalled to the main form with
            // Invoke. It gets the CMS address, saves it, fetches the CMS data fields and closes
            // the progress dialog with OK. It then publishes the admin user with limits 200 and
            // 201, restores window state, refreshes the navigation bar and opens the card design
            // applet if allowed. Any exception is logged.
            try
            {
                // First get the cmsUrl
                string CMSURL = Config.GetStringValue("ActivIdentityCMSURL");
                // Keeps asking through a text-entry dialog on the UI thread while the address is
                // empty. The loop condition is rechecked after each Invoke returns.
                while (String.IsNullOrEmpty(CMSURL))
                {
                    Invoke((MethodInvoker)delegate()
                    {
                        using (TextEntryDialog entryDialog = new TextEntryDialog())
                        {
                            if (String.IsNullOrEmpty(CMSURL))
                            {
                                entryDialog.Text = Properties.Resources.ActivIdentityInvalidURL;
                            }
                            else
                            {
                                if (XtraMessageBox.Show(Properties.Resources.ActivIdentityUnableToConnect, Properties.Resources.ErrorCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                {
                                    Close();
                                    return;
                                }
                                entryDialog.TextEntry = CMSURL;
                            }

                            if (entryDialog.ShowDialog(this) == DialogResult.Cancel)
                            {
                                Close();
                                return;
                            }
                            
                            CMSURL = entryDialog.TextEntry;
                            _progressBar.Text = String.Format(Properties.Resources.ActivIdentityAuthenticating, CMSURL);
                        }
                    });
                }

                // The address is written back to config even when it came from config unchanged.
                Config.Update("ActivIdentityCMSURL", CMSURL);

                Invoke((MethodInvoker)delegate()
                {
                    _progressBar.Text = Properties.Resources.ActivIdentityUpdating;
                });
                
                // Now update the fields from the CMS.
                ActivIdentity.CMSAccess.GetCmsDataFields();

                Invoke((MethodInvoker)delegate()
                {
                    _progressBar.DialogResult = DialogResult.OK;
                _progressBar.Close();
                });


                SetGlobalValue("CurrentUser", m_currentUser);
                Global.MaxRecords = 200;
                Global.MaxQueryRecords = 201;
                Global.CurrentUserID = m_currentUser.UserID;
                Global.PelveRoTenantID = m_currentUser.TemplateGroup;
                AppData.DA.ActivityLog.Add(String.Empty, 1, null, null, AppData.ActivityLog.ActivityType.LoginSuccess);

                Invoke((MethodInvoker)delegate()
                {
                    WindowState = Properties.Settings.Default.UserWindowState.Equals(Properties.Settings.Default.WindowStateMaximized) ? FormWindowState.Maximized : FormWindowState.Normal;
                    UpdateAppletAvailabilityInNavBar();
                    //Check to see if the Applet is enabled
                    string message = string.Empty;
                    if (GetAppletAvailability(_cardDesignApplet, out message) == AppletAvailability.Available)
                    {
                        SelectApplet(_cardDesignApplet);
                    }
                    else
                    {
                        XtraMessageBox.Show(message);
                    }
                });
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            
        }
        /// <summary>
        /// Store the NavBarGroup applet setup for the specifc user....
        /// </summary>
        /// <param name="grp"></param>
        protected override void SaveSettings(NavBarGroup[] grp )
        {
            //store applet settings
            Dictionary<string, string[]> info = new Dictionary<string, string[]>();
            // For each navigation group, visible item captions are matched against the loaded
            // applets' AppletName values, and the matching applet form's Control.Name is stored.
            // Captions that match no applet are dropped.
            List<String> items = new List<String>();
            foreach (DevExpress.XtraNavBar.NavBarGroup g in grp)
            {
                items = new List<String>(); 
                foreach (DevExpress.XtraNavBar.NavBarItemLink item in g.VisibleItemLinks)
                {
                    if ((dataEntryApplet != null) && (item.Caption == dataEntryApplet.AppletName))
                    {
                        Control c = dataEntryApplet as RibbonAppletForm;
                        items.Add(c.Name);
                    }
                   
                    if ((_cardDesignApplet != null) && (item.Caption == _cardDesignApplet.AppletName))
                    {
                        Control c = _cardDesignApplet as RibbonAppletForm;
                        items.Add(c.Name);
                    }
                    if ((reportsApplet != null) && (item.Caption == reportsApplet.AppletName))
                    {
                        Control c = reportsApplet as RibbonAppletForm;
                        items.Add(c.Name);
                    }
                    if ((iClassSeKeyManagementApplet != null) && (item.Caption == iClassSeKeyManagementApplet.AppletName))
                    {
                        Control c = iClassSeKeyManagementApplet as RibbonAppletForm;
                        items.Add(c.Name);
                    }
                    if ((iClassSeWorkOrderManagerApplet != null) && (item.Caption == iClassSeWorkOrderManagerApplet.AppletName))
                    {
                         Control c = iClassSeWorkOrderManagerApplet as RibbonAppletForm;
                         items.Add(c.Name);
                    }
                    if ((iClassSeWorkReaderConfigApplet != null) && (item.Caption == iClassSeWorkReaderConfigApplet.AppletName))
                    {
                         Control c = iClassSeWorkReaderConfigApplet as RibbonAppletForm;
                         items.Add(c.Name);
                    }
                    if ((userConfigApplet != null) && (item.Caption == userConfigApplet.AppletName))
                    {
                        Control c = userConfigApplet as RibbonAppletForm;
                        items.Add(c.Name);
                    }
                }
                info.Add(g.Name, items.ToArray());

            }

            //now serialize it to the DbConfig table
            string level = LicenseTracker.Instance.LicenseLevel.ToString();
            string userID = Global.CurrentUserID;
            // The key joins license level and user ID, so each user keeps a separate layout per
            // license level. For example, level Full and user ID 42 give AppletGroupFull42.
            string key = "AppletGroup" + level + userID;
            try
            {
                // Layout format: group count as Int32, then for each group its name, item count as
                // Int32 and each item name, with BinaryWriter length-prefixing every string.
                // GetSettings reads the same sequence, so both must change together. Null names
                // are written as empty strings. Any failure is logged and nothing is saved.
                MemoryStream ms = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    writer.Write(info.Count);
                    foreach (KeyValuePair<string, string[]> entry in info)
                    {
                        writer.Write(entry.Key);
                        writer.Write(entry.Value.Length);
                        foreach (string name in entry.Value)
                        {
                            writer.Write(name ?? string.Empty);
                        }
                    }
                    writer.Flush();
                    Config.Update(key, ms.ToArray());
                }
            }
            catch(Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }
        

        /// <summary>
        /// Reverses SaveSettings for the current license level and user, then rebuilds the
        /// navigation bar through ReInitialize. When the stored value is empty or cannot be read,
        /// info stays empty and ReInitialize gets an empty list.
        /// </summary>
        protected override void GetSettings()
        {
            Control c;
            Dictionary<string, string[]> info = new Dictionary<string, string[]>();
            string level = LicenseTracker.Instance.LicenseLevel.ToString();
            string userID = Global.CurrentUserID;
            string key = "AppletGroup" + level + userID;
            byte[] buffer = Config.GetByteArrayValue(key);

            MemoryStream ms = new MemoryStream();
            try
            {
                // A null buffer makes Write throw, which the catch below logs. An empty buffer
                // leaves the stream length at 0, so nothing is read.
                ms.Write(buffer, 0, buffer.Length);
                ms.Seek(0, SeekOrigin.Begin);
                if (ms.Length > 0)
                {
                    Dictionary<string, string[]> stored = new Dictionary<string, string[]>();
                    using (BinaryReader reader = new BinaryReader(ms))
                    {
                        int groupCount = reader.ReadInt32();
                        for (int i = 0; i < groupCount; i++)
                        {
                            string groupKey = reader.ReadString();
                            string[] names = new string[reader.ReadInt32()];
                            for (int j = 0; j < names.Length; j++)
                            {
                                names[j] = reader.ReadString();
                            }
                            // Uses indexer assignment, so a repeated group name keeps its last
                            // entry.
                            stored[groupKey] = names;
                        }
                    }
                    info = stored;
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            List<RibbonAppletGroup> ribbonAppletGroups = new List<RibbonAppletGroup>();
            foreach (KeyValuePair<string, string[]> kvp in info)
            {
                string groupKey = kvp.Key;
                string[] appletNames = kvp.Value;


               List<IRibbonApplet> applets = new List<IRibbonApplet>();
                // Stored names are matched against each loaded applet form's Control.Name. Names
                // of applets not loaded under the current license are skipped.
                foreach (string item in appletNames)
                {
                   
                    if (_cardDesignApplet != null)
                    {
                        c = _cardDesignApplet as Control;
                        if (item == c.Name)
                        {
                            applets.Add(_cardDesignApplet);
                        }
                    }
                    if(dataEntryApplet!= null)
                    {
                        c = dataEntryApplet as Control;
                        if (item == c.Name)
                        {
                            applets.Add(dataEntryApplet);
                        }
                    }
                    if (reportsApplet != null)
                    {
                        c = reportsApplet as Control;
                        if (item == c.Name)
                        {
                            applets.Add(reportsApplet);
                        }
                    }
                    if (iClassSeKeyManagementApplet != null)
                    {
                        c = iClassSeKeyManagementApplet as Control;
                        if (item == c.Name)
                        {
                            applets.Add(iClassSeKeyManagementApplet);
                        }
                    }
                     if (iClassSeWorkOrderManagerApplet != null)
                    {
                        c = iClassSeWorkOrderManagerApplet as Control;
                        if (item == c.Name)
                        {
                            applets.Add(iClassSeWorkOrderManagerApplet);
                        }
                       
                    }
                     if (iClassSeWorkReaderConfigApplet != null)
                     {
                         c = iClassSeWorkReaderConfigApplet as Control;
                         if (item == c.Name)
                         {
                             applets.Add(iClassSeWorkReaderConfigApplet);
                         }
                     }
                    if (userConfigApplet != null)
                    {
                        c = userConfigApplet as Control;
                        if (item == c.Name)
                        {
                            applets.Add(userConfigApplet);
                        }
                    }
                }
                Image image = null;
                string groupName = string.Empty;

                // Known group keys get back their icon and localized caption.
                if (_home.Equals(groupKey))
                {
                    image = ELBETO.AsureID.Properties.Resources.home_16x16;
                    groupName = ELBETO.AsureID.Properties.Resources.HomeGroupCaption;
                }
                else if (_iClassEncoder.Equals(groupKey))
                {
                    image = ELBETO.AsureID.Properties.Resources.encoder_16x16;
                    groupName = ELBETO.AsureID.Properties.Resources.iClassSeEncoderGroupCaption;
                }
                else if (_advance.Equals(groupKey))
                {
                    image = ELBETO.AsureID.Properties.Resources.Wrench;
                    groupName = ELBETO.AsureID.Properties.Resources.AdvancedGroupCaption;
                }
                if (image != null || String.IsNullOrEmpty(groupName))
                {
                    ribbonAppletGroups.Add(new RibbonAppletGroup(image, groupName, applets.ToArray(), groupKey));
                }
            }

            ReInitialize(ribbonAppletGroups);
        }



        /// <summary>
        /// Starts as Available and lets the applet's case downgrade it: Disabled when the license
        /// level excludes the applet, Unavailable when the user lacks permission. The group's
        /// permissions replace the user's when the group exists. Available applets get a shortcut
        /// tooltip in the first four cases, and the three encoder applets get an empty one. The
        /// final checks overwrite the tooltip with the matching access-denied text.
        /// </summary>
        protected override AppletAvailability GetAppletAvailability( IRibbonApplet applet, out string tooltipMessage )
        {
            AppletAvailability availability = AppletAvailability.Available;
            tooltipMessage = string.Empty;
            AppData.User user = m_currentUser;
            // Now override the databse permissions with the Group permissions, if there is a group.
            if ( !string.IsNullOrEmpty( m_currentUser.GroupID ) )
            {
                AppData.User group = Group.Get( m_currentUser.GroupID );
                if ( group != null )
                {
                    user = group;
                }
            }

            // Indexes AppletCrossRef directly, so the applet must have been registered in
            // SuiteGetAppletGroups.
            switch ( AppletCrossRef[applet.AppletName] )
            {
                case AsureIDApplets.CardDesign:
                    if ( !user.CardDesignAuth )
                    {
                        availability = AppletAvailability.Unavailable;
                    }
                    else
                    {
                        tooltipMessage = string.Format( "{0} ({1})", applet.AppletName, Properties.Resources.AppletShortcutCardDesign );
                    }
                    break;
                case AsureIDApplets.DataEntry:
                    // License is checked before user rights. For V7, iClass and ActivIdentity,
                    // data entry reports Disabled even for a user whose level is None.
                    if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.V7 ||
                        LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.iClass ||
                        LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActivIdentity )
                    {
                        availability = AppletAvailability.Disabled;
                    }
                    else if ( user.DataEntryAuthLevel == (int)DevAuthLevel.None )
                    {
                        availability = AppletAvailability.Unavailable;
                    }
                    else
                    {
                        tooltipMessage = string.Format( "{0} ({1})", applet.AppletName, Properties.Resources.AppletShortcutDataEntry );
                    }
                    break;
                case AsureIDApplets.Reports:
                    if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.NoPrint ||
                        LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.V7 ||
                        LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.iClass ||
                        LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActivIdentity )
                    {
                        availability = AppletAvailability.Disabled;
                    }
                    else if ( !user.ReportsAuth )
                    {
                        availability = AppletAvailability.Unavailable;
                    }
                    else
                    {
                        tooltipMessage = string.Format( "{0} ({1})", applet.AppletName, Properties.Resources.AppletShortcutReports );
                    }
                    break;
                case AsureIDApplets.UserConfig:
                    if ( LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.NoPrint ||
                        LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActivIdentity )
                    {
                        availability = AppletAvailability.Disabled;
                    }
                    else if ( !user.UserConfigAuth )
                    {
                        availability = AppletAvailability.Unavailable;
                    }
                    else
                    {
                        tooltipMessage = string.Format( "{0} ({1})", applet.AppletName, Properties.Resources.AppletShortcutUserConfig );
                    }
                    break;
                // Work order management needs any iClassSeAuthLevel other than None, while key
                // management and reader configuration below need Admin. A user whose level is
                // neither None nor Admin gets Available here and Unavailable for the other two.
                case AsureIDApplets.WorkOrderManager:
                    if ( LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClass &&
                        LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Full &&
                        LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly )
                    {
                        availability = AppletAvailability.Disabled;
                    }
                    else if ( user.iClassSeAuthLevel == (int)DevAuthLevel.None )
                    {
                        availability = AppletAvailability.Unavailable;
                    }
                    break;
                case AsureIDApplets.KeyManagement:
                    if ( LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClass &&
                        LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Full &&
                        LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly )
                    {
                        availability = AppletAvailability.Disabled;
                    }
                    else if ( user.iClassSeAuthLevel != (int)DevAuthLevel.Admin )
                    {
                        availability = AppletAvailability.Unavailable;
                    }
                    break;
                case AsureIDApplets.ReaderConfiguration:
                    if ( LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClass &&
                        LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.Full &&
                        LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.iClassEncoderOnly )
                    {
                        availability = AppletAvailability.Disabled;
                    }
                    else if ( user.iClassSeAuthLevel != (int)DevAuthLevel.Admin )
                    {
                        availability = AppletAvailability.Unavailable;
                    }
                    break;
                default:
                    break;
            }

            // Unavailable (the user lacks the right) and Disabled (the license excludes the
            // applet) get different messages.
            if ( availability == AppletAvailability.Unavailable )
            {
                tooltipMessage = Properties.Resources.AccessDeniedUser;
            }
            else if ( availability == AppletAvailability.Disabled )
            {
                tooltipMessage = Properties.Resources.AccessDeniedLicense;
            }

            return availability;
        }

        /// <summary>
        /// Suppresses the ribbon's right-click customization menu everywhere.
        /// </summary>
        private void ribbon_ShowCustomizationMenu( object sender, RibbonCustomizationMenuEventArgs e )
        {
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Starts the update download after the user confirms, and returns quietly if there is no
        /// update or PrepareDownload yields no download object. The three progress handlers are
        /// attached before Start. The ribbon then swaps the update group for a progress bar
        /// starting at 0.
        /// </summary>
        private void bar_downloadUpdate_ItemClick( object sender, ItemClickEventArgs e )
        {
            if ( DialogResult.Yes == XtraMessageBox.Show( Properties.Resources.AsureIDAutoUpdateWarningMsg,
                Properties.Resources.AutoUpdateWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) )
            {
                if ( UpdateManager.Instance.AsureIDUpdate == null )
                {
                    return;
                }
                UpdateManager.Instance.PrepareDownload();

                if ( UpdateManager.Instance.AsureIDUpdateDownload == null )
                {
                    return;
                }
                UpdateManager.Instance.AsureIDUpdateDownload.DownloadComplete += new ELBETO.ProductUpdater.Client.Download.DownloadFinishedEventHandler( aidUpdateDownload_DownloadComplete );
                UpdateManager.Instance.AsureIDUpdateDownload.DownloadUpdated += new ELBETO.ProductUpdater.Client.Download.DownloadUpdatedEventHandler( aidUpdateDownload_DownloadUpdated );
                UpdateManager.Instance.AsureIDUpdateDownload.DownloadFailed += new ELBETO.ProductUpdater.Client.Download.DownloadFailedEventHandler( aidUpdateDownload_DownloadFailed );
                UpdateManager.Instance.AsureIDUpdateDownload.Start();

                bar_downloading.Caption = Properties.Resources.CheckForUpdatesDownloadingUpdate;
                bar_downloading.Visibility = BarItemVisibility.Always;
                barGroup_updates.Visibility = BarItemVisibility.Never;
                bar_downloading.EditValue = 0;
            }
        }

        /// <summary>
        /// Download events may arrive on another thread, so each handler runs its UI changes
        /// through Invoke when InvokeRequired and directly otherwise. A failure hides the update
        /// group, shows the update-unavailable item and logs the error.
        /// </summary>
        private void aidUpdateDownload_DownloadFailed( object sender, ELBETO.ProductUpdater.Client.DownloadEventArgs e )
        {
            Action showUpdateFailedMessage = new Action( () =>
            {
                barGroup_updates.Visibility = BarItemVisibility.Never;
                bar_updateUnavailable.Visibility = BarItemVisibility.Always;
                Logging.Instance.LogException( sender, TraceEventType.Error, e.Error );
            } );

            if ( this.InvokeRequired )
            {
                this.Invoke( showUpdateFailedMessage );
            }
            else
            {
                showUpdateFailedMessage.Invoke();
            }
        }

        /// <summary>
        /// If a failure had shown the update-unavailable item, a later progress event swaps it back
        /// to the progress bar. The tooltip shows the formatted rate and the bar shows percent
        /// complete. Exceptions while updating the display are swallowed.
        /// </summary>
        private void aidUpdateDownload_DownloadUpdated( object sender, ELBETO.ProductUpdater.Client.DownloadEventArgs e )
        {
            Action<ELBETO.ProductUpdater.Client.DownloadEventArgs> progressUpdate = new Action<ELBETO.ProductUpdater.Client.DownloadEventArgs>( ( downloadArgs ) =>
            {
                if ( bar_updateUnavailable.Visibility == BarItemVisibility.Always )
                {
                    bar_updateUnavailable.Visibility = BarItemVisibility.Never;
                    bar_downloading.Visibility = BarItemVisibility.Always;
                }

                SuperToolTip updateProgress = new SuperToolTip();
                SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
                args.Title.Text = Properties.Resources.CheckForUpdatesDownloadingUpdate;
                args.Title.Image = Properties.Resources.UpdateDownload;
                args.Contents.Text = downloadArgs.RateFormatted;
                updateProgress.Setup( args );

                bar_downloading.SuperTip = updateProgress;
                bar_downloading.EditValue = e.PercentComplete;
            } );

            try
            {
                if ( this.InvokeRequired )
                {
                    Invoke( progressUpdate, e );
                }
                else
                {
                    progressUpdate.Invoke( e );
                }
            }
            catch
            { }
        }

        /// <summary>
        /// When the download finishes, the group reappears with only the apply item, since the
        /// download, progress and update-available items are hidden.
        /// </summary>
        private void aidUpdateDownload_DownloadComplete( object sender, ELBETO.ProductUpdater.Client.DownloadEventArgs e )
        {
            // Let the user know
            Action showUpdateReadyMessage = new Action( () =>
            {
                barGroup_updates.Visibility = BarItemVisibility.Always;
                bar_applyUpdate.Visibility = BarItemVisibility.Always;
                bar_downloadUpdate.Visibility = BarItemVisibility.Never;
                bar_downloading.Visibility = BarItemVisibility.Never;
                bar_updateAvailable.Visibility = BarItemVisibility.Never;
            } );

            if ( this.InvokeRequired )
            {
                Invoke( showUpdateReadyMessage );
            }
            else
            {
                showUpdateReadyMessage.Invoke();
            }
        }

        /// <summary>
        /// Runs the downloaded installer only if the download finished and SuiteQueryAllowExit
        /// agrees. A path containing patch, in any letter case, gets silent-install arguments. The
        /// main form closes only when Process.Start succeeds; a failed start leaves the application
        /// running with no message. Only the download-complete handler makes the apply item
        /// visible, so a download object exists whenever it can be clicked.
        /// </summary>
        private void bar_applyUpdate_ItemClick( object sender, ItemClickEventArgs e )
        {
            bool errorOccurred = false;

            if ( UpdateManager.Instance.AsureIDUpdateDownload.Finished &&
                SuiteQueryAllowExit() )
            {
                ProcessStartInfo updateStartInfo = new ProcessStartInfo( UpdateManager.Instance.AsureIDUpdateDownload.LocalFilePath );

                if ( UpdateManager.Instance.AsureIDUpdateDownload.LocalFilePath.ToLower().Contains( "patch" ) )
                {
                    updateStartInfo.Arguments = "/s SILENT=TRUE LAUNCHAFTERINSTALL=TRUE";
                }

                try
                {
                    Process.Start( updateStartInfo );
                }
                catch
                {
                    errorOccurred = true;
                }
                finally
                {
                    // Close cpm if an error didn't occur so the update can proceed.
                    if ( !errorOccurred )
                    {
                        this.Close();
                    }
                }
            }
        }
    }
}
