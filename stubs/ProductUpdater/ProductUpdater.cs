// Stand-in for the ELBETO product update web-service client (ELBETO.ProductUpdater.*), which
// asks the maker's update server for newer versions. That server can't be had here: a request
// always completes with no product updates, so the program reports that it is up to date and
// nothing is ever downloaded.
using System;
using System.Collections.Concurrent;

namespace ELBETO.ProductUpdater.Client.ProductUpdateService
{
    /// <summary>A product and the version installed, as sent to the update service.</summary>
    public class Product
    {
        public int ProductID { get; set; }
        public string Version { get; set; }
    }

    /// <summary>What the update check sends: the operating system and the installed products.</summary>
    public class ProductUpdateRequest
    {
        public bool OS64Bit { get; set; }
        public string OSVersion { get; set; }
        public Product[] Products { get; set; }
    }

    /// <summary>One product update the service offers.</summary>
    public class ProductUpdate
    {
        public int ProductID { get; set; }
        public string Name { get; set; }
        public Version NewVersion { get; set; }
        public string DownloadURI { get; set; }
        public bool Error { get; set; }
    }
}

namespace ELBETO.ProductUpdater.Client
{
    using ELBETO.ProductUpdater.Client.ProductUpdateService;

    /// <summary>The answer to an update request; null updates mean none are available.</summary>
    public class ProductUpdateEventArgs : EventArgs
    {
        public ConcurrentBag<ProductUpdate> ProductUpdates { get; set; }
    }

    public class DownloadEventArgs : EventArgs
    {
        public Exception Error { get; set; }
        public string RateFormatted { get; set; }
        public int PercentComplete { get; set; }
    }

    /// <summary>A download of an update; with no update service there is never one to fetch.</summary>
    public class Download
    {
        public delegate void DownloadFinishedEventHandler(object sender, DownloadEventArgs e);
        public delegate void DownloadUpdatedEventHandler(object sender, DownloadEventArgs e);
        public delegate void DownloadFailedEventHandler(object sender, DownloadEventArgs e);

        public event DownloadFinishedEventHandler DownloadComplete;
        public event DownloadUpdatedEventHandler DownloadUpdated;
        public event DownloadFailedEventHandler DownloadFailed;

        public bool Finished { get; set; }
        public int PercentComplete { get; set; }
        public string LocalFilePath { get; set; }

        public long GetRemoteFileSize()
        {
            return -1;
        }

        /// <summary>The update server can't be reached: the download fails at once.</summary>
        public void Start()
        {
            if (DownloadFailed != null)
            {
                DownloadFailed(this, new DownloadEventArgs { Error = new InvalidOperationException("The product update service is not available.") });
            }
        }
    }

    public delegate void RequestProductUpdatesCompleteEventHandler(object sender, ProductUpdateEventArgs e);

    /// <summary>Asks the update service for updates; this stand-in always answers "none".</summary>
    public class ProductUpdateManager
    {
        public event RequestProductUpdatesCompleteEventHandler RequestProductUpdatesComplete;

        public ProductUpdateManager(string downloadDirectory, int maxDownloads)
        {
            DownloadDirectory = downloadDirectory;
        }

        public string DownloadDirectory { get; private set; }

        public void RequestProductUpdates(ProductUpdateRequest request, string serviceUrl)
        {
            if (RequestProductUpdatesComplete != null)
            {
                RequestProductUpdatesComplete(this, new ProductUpdateEventArgs());
            }
        }

        public static Download GetDownload(ProductUpdate update, string downloadLocation, string credentials)
        {
            return new Download { LocalFilePath = downloadLocation };
        }
    }
}
