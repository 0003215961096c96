/*
 * Checks a remote update service for a newer build of this application, reports the outcome
 * through events, and manages installers already downloaded to disk. A lazily created singleton
 * owns a ProductUpdateManager whose completion event is routed to a static handler.
 * CheckForUpdates builds and sends the request. The handler filters the reply through
 * ProcessUpdateResults and stores any newer update in the singleton's asureIDUpdate field.
 * PrepareDownload later turns that stored update into a Download inside a per-version folder, and
 * RemoveOldUpdates prunes older version folders after each check.
 */
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Properties;
using ELBETO.ProductUpdater;
using ELBETO.ProductUpdater.Client;
using ELBETO.ProductUpdater.Client.ProductUpdateService;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ELBETO.AsureID
{
    class UpdateManager
    {

        /// <summary>
        /// Sent as the only product in each request and matched against the returned updates.
        /// </summary>
        const int PRODUCT_ID = 42955;

        //Singleton code
        static volatile UpdateManager instance = null;
        static object syncRoot = new object();
        public static UpdateManager Instance
        {
            get
            {
                // Double-checked locking: the volatile field lets the unlocked check see an
                // instance published by another thread, and the inner check stops a second
                // construction.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new UpdateManager();

                        // Wires the manager's completion event to the static handler, which is the
                        // only path by which check results reach the GUI events. Reading Instance
                        // here returns at once, because instance is already set.
                        Instance.ProductUpdateManager.RequestProductUpdatesComplete += (ProductUpdateManager_RequestProductUpdatesComplete);
                    }
                }

                return instance;
            }
        }

        #region EVENTS
        
        //When updates are available notify the GUI through an event
        public delegate void NewUpdatesAvailableEventHandler(object sender, EventArgs e);
        public event NewUpdatesAvailableEventHandler NewUpdatesAvailable;

        public delegate void ProductsUpToDateEventHandler(object sender, EventArgs e);
        public event ProductsUpToDateEventHandler ProductsUpToDate;

        public delegate void CheckingForUpdatesEventHandler(object sender, EventArgs e);
        public event CheckingForUpdatesEventHandler CheckingForUpdates;

        public delegate void CheckingForUpdatesCompleteEventHandler(object sender, EventArgs e);
        public event CheckingForUpdatesCompleteEventHandler CheckingForUpdatesComplete;

        #endregion

        #region COMMANDS
        
        /// <summary>
        /// A null argument or a null update list is reported as up to date rather than as an error.
        /// </summary>
        internal static void ProductUpdateManager_RequestProductUpdatesComplete(object sender, ProductUpdateEventArgs e)
        {
            if (e == null || e.ProductUpdates == null)
            {
                //No updates available
                if (Instance.ProductsUpToDate != null)
                    Instance.ProductsUpToDate(null, new EventArgs());

                return;
            }
            
            // The out argument writes straight into the singleton's field. Because
            // ProcessUpdateResults first sets it to null, a reply with no newer version clears any
            // update stored by an earlier check.
            if(ProcessUpdateResults(e.ProductUpdates, out UpdateManager.instance.asureIDUpdate))
            {
                if (Instance.NewUpdatesAvailable != null)
                    Instance.NewUpdatesAvailable(null, new EventArgs());
            }
            else
            {
                if (Instance.ProductsUpToDate != null)
                    Instance.ProductsUpToDate(null, new EventArgs());
            }
        }

        internal static void CheckForUpdates(bool ForceCheck = false, bool CheckingOnStartup = false)
        {
            // Trial and Exception license levels never check automatically; only a forced check
            // goes ahead for them.
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Trial || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Exception)
            {
                //If someone forces a check, proceed with update check
                if (!ForceCheck)
                    return;
            }

            bool checkForUpdates = DA.Config.GetBoolValue("CheckForUpdates");
            DA.Config.GetBoolValue("AutoDownloadUpdates");

            // A check that is not forced runs only on startup and only when the CheckForUpdates
            // setting is true, so later unforced calls do nothing.
            if (ForceCheck || (CheckingOnStartup & checkForUpdates))
            {
                string productUpdateService = ConfigurationManager.AppSettings["ProductUpdateService"];
                ProductUpdateRequest updateCheckRequest = new ProductUpdateRequest();
                updateCheckRequest.OS64Bit = Environment.Is64BitOperatingSystem;
                updateCheckRequest.OSVersion = Environment.OSVersion.Version.ToString();
                // Reports the running application's version so the service can judge what is
                // newer.
                updateCheckRequest.Products = new Product[] { new Product { ProductID = PRODUCT_ID, Version = Application.ProductVersion } };

                if (Instance.CheckingForUpdates != null)
                    Instance.CheckingForUpdates(null, new EventArgs());
                Instance.ProductUpdateManager.RequestProductUpdates(updateCheckRequest, productUpdateService);

                // Runs right after the request is issued, independent of what the reply contains.
                RemoveOldUpdates();
            }
        }

        /// <summary>
        /// Returns true only when no entry in the batch has Error set, an entry for PRODUCT_ID
        /// exists, and its NewVersion is strictly greater than the installed version. An error on
        /// any product rejects the whole batch.
        /// </summary>
        internal static bool ProcessUpdateResults(ConcurrentBag<ProductUpdate> updates, out ProductUpdate AsureIDUpdateResult)
        {
            AsureIDUpdateResult = null;

            //Look for an error
            if (updates == null || updates.Any(u => u.Error))
                return false;
            
            //First check if an update exists for AsureID
            var aid = updates.Where(u => u.ProductID == PRODUCT_ID).FirstOrDefault();
            if (aid == null || aid.Error)
                return false;
            
            //An update exists for AsureID, check the version, compare to what's installed currently
            Version aidInstalledVersion = new Version(Application.ProductVersion);
            if(aid.NewVersion > aidInstalledVersion)
            {
                AsureIDUpdateResult = aid;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Expects AsureIDUpdate to have been set by a check that found a newer version, because
        /// GetDownload reads its URI, name and version.
        /// </summary>
        public void PrepareDownload()
        {
            aidUpdateDownload = GetDownload(AsureIDUpdate);
        }

        internal static void RemoveOldUpdates()
        {
            if (!UpdatesExist())
                return;

            DirectoryInfo productDirectory = new DirectoryInfo(Path.Combine(Instance.ProductUpdateManager.DownloadDirectory, Resources.Application_Name));
            // Only executables larger than 100,000,000 bytes count as installers, and the most
            // recently written one is taken as the newest.
            var exes = productDirectory.GetFiles("*.exe", SearchOption.AllDirectories).Where(f => f.Length > (100 * 1000 * 1000)).OrderByDescending(f => f.LastWriteTime).ToList();
            if (exes == null || exes.Count == 0)
                return;

            Version newestVersion = null;
            // The newest installer's parent folder name must parse as a Version; otherwise nothing
            // is deleted.
            if (!Version.TryParse(exes.FirstOrDefault().Directory.Name, out newestVersion))
                return;

            List<Version> updateVersions = new List<Version>();
            // Only folders directly under the product directory whose names parse as versions are
            // considered.
            foreach (var dir in Directory.GetDirectories(productDirectory.FullName))
            {
                Version updateVersion = null;
                if (Version.TryParse(Path.GetFileName(dir), out updateVersion))
                    updateVersions.Add(updateVersion);
            }

            foreach (var updateVersion in updateVersions)
            {
                if (updateVersion < newestVersion)
                {
                    DirectoryInfo old = productDirectory.GetDirectories().Where(d => d.Name.Contains(updateVersion.ToString())).FirstOrDefault();
                    if (old != null)
                        old.Delete(true);
                }
            }
        }

        #endregion

        #region QUERIES

        /// <summary>
        /// True only when the download directory is configured, exists and holds at least one file
        /// at any depth.
        /// </summary>
        private static bool UpdatesExist()
        {
            if (string.IsNullOrEmpty(Instance.ProductUpdateManager.DownloadDirectory))
                return false;

            if (!Directory.Exists(Instance.ProductUpdateManager.DownloadDirectory))
                return false;

            if (Directory.GetFiles(Instance.ProductUpdateManager.DownloadDirectory, "*", System.IO.SearchOption.AllDirectories).Count() > 0)
                return true;

            return false;
        }

        private static ELBETO.ProductUpdater.Client.Download GetDownload(ProductUpdate update)
        {
            Uri uri = new Uri(update.DownloadURI);
            // The file name is the last segment of the URI path, so a path ending in
            // /files/setup.exe yields setup.exe.
            string fileName = Path.GetFileName(uri.AbsolutePath);
            // Gives the same DownloadDirectory/Name/Version layout that RemoveOldUpdates parses
            // when it prunes folders.
            string path = Path.Combine(Instance.ProductUpdateManager.DownloadDirectory, update.Name, update.NewVersion.ToString());
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            string downloadLocation = Path.Combine(path, fileName);

            Download download = ProductUpdateManager.GetDownload(update, downloadLocation, "");

            if (File.Exists(downloadLocation))
            {
                FileInfo fi = new FileInfo(downloadLocation);
                // A file already on disk is marked finished only when its length equals the remote
                // size; a file of any other size is left for the download to handle.
                if (download.GetRemoteFileSize() == fi.Length)
                {
                    download.Finished = true;
                    download.PercentComplete = 100;
                }
            }

            return download;
        }

        #endregion

        #region PROPERTIES

        //Define the ProductUpdateManager
        private ProductUpdateManager productUpdateManager = new ProductUpdateManager(Path.Combine(Global.AppDataUserPath, "Downloads"), 1);

        /// <summary>
        /// Internal rather than private so that the static handler can pass it directly as an out
        /// argument.
        /// </summary>
        internal ProductUpdate asureIDUpdate;

        public ProductUpdate AsureIDUpdate
        {
            get { return asureIDUpdate; }
            set { asureIDUpdate = value; }
        }

        public ProductUpdateManager ProductUpdateManager
        {
            get { return productUpdateManager; }
        }

        /// <summary>
        /// Set only by PrepareDownload; it stays null until that is called.
        /// </summary>
        Download aidUpdateDownload;

        public Download AsureIDUpdateDownload
        {
            get { return aidUpdateDownload; }
        }

        #endregion
    }
}
