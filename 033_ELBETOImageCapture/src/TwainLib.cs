using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

using Leadtools;
using Leadtools.Codecs;
using Leadtools.Twain;
using System.Windows.Forms;

using System.Diagnostics;

namespace ELBETO.ImageCapture
    {
    /// <summary>
    /// TWAIN capture through LEADTOOLS. The session is opened once in the constructor, and each
    /// transferred page reaches TheImage through the AcquirePage handler.
    /// </summary>
    public class TwainLib : IMultiDeviceImageCaptureLib
        {
        #region Member Variables

        private TwainSession TwainSession; //use Leadtools.Twain namespace
        private RasterCodecs _codecs;

        private IWin32Window m_WindowHandle;
        private Image m_theImage;
        private bool m_asynchMode;
        #endregion

        #region Constructor For Form
        //when windows handle is called here, you need to use m_WindowHandle.Handle
        public TwainLib(IWin32Window parentWindow)
            {
            // TwainSession is created only when TWAIN is available, and otherwise stays null. In
            // that case CaptureImage returns false and UpdateDeviceList yields an empty list,
            // because both catch the resulting exception.
            m_WindowHandle = parentWindow;
            //Setup Lead Codecs
            RasterCodecs.Startup();
            _codecs = new RasterCodecs();
            if (TwainSession.IsAvailable(m_WindowHandle)) //if Src or Control could not be opened, false is returned
                {
                TwainSession = new TwainSession();
                TwainSession.Startup(m_WindowHandle, "Example Vendor", "Asure ID", "Version 6.0", "Asure ID", TwainStartupFlags.None);
                // Attached once per session and run for every transferred page, so after a
                // multi-page transfer TheImage holds the last page.
                TwainSession.AcquirePage += new EventHandler<Leadtools.Twain.TwainAcquirePageEventArgs>(TwainSession_AcquirePage);
                }
            }

        /// <summary>
        /// The page is first made GDI+ compatible so that ConvertToGdiPlusImage below gets a pixel
        /// format GDI+ can hold.
        /// </summary>
        void TwainSession_AcquirePage(object sender, Leadtools.Twain.TwainAcquirePageEventArgs e)
            {
            if (e.Image.TestGdiPlusCompatible(false) != RasterGdiPlusIncompatibleReason.Compatible)
                {
                //heavy operation, better to do one time
                e.Image.MakeGdiPlusCompatible(e.Image.NearestGdiPlusPixelFormat, false);
                }
            //Check the Resolution of the Image and if it's not set, fix it.
            //This is a work around for the TWAIN module on some scanners.
            if (m_WindowHandle is Control)
                {
                // A zero resolution is replaced with the parent control's screen DPI, for example
                // 96 x 96. A parent that is not a Control leaves it at zero.
                if (e.Image.XResolution == 0 || e.Image.YResolution == 0)
                    {
                    Graphics g = (m_WindowHandle as Control).CreateGraphics();
                    e.Image.XResolution = (int)g.DpiX;
                    e.Image.YResolution = (int)g.DpiY;
                    g.Dispose();
                    }
                }
            m_theImage = e.Image.ConvertToGdiPlusImage();
            }


        #endregion

        #region IMultiDeviceImageCaptureLib Members

        /// <summary>
        /// Runs on the finalizer thread and shuts the session down only if one was created.
        /// </summary>
        ~TwainLib()
            {
            if (TwainSession != null)
                {
                TwainSession.Shutdown();
                }
            }
        public Image TheImage
            {
            get { return m_theImage; }
            }

        public ImageCaptureTechnologyType TechnologyType
            {
            get { return ImageCaptureTechnologyType.TWAIN; }
            }

        public uint DeviceCount
            {
            get { return (uint)m_DeviceList.Count; }
            }
        /// <summary>
        /// Filled only by UpdateDeviceList and null until then, so DeviceCount needs DeviceList or
        /// UpdateDeviceList to have run first.
        /// </summary>
        public List<string> m_DeviceList
            {
            get;
            set;
            }

        /// <summary>
        /// Re-queries the sources on every read, replacing m_DeviceList each time.
        /// </summary>
        public ReadOnlyCollection<string> DeviceList
            {
            get {
                UpdateDeviceList();
                return m_DeviceList.AsReadOnly();
                }
            }

        public string DefaultDevice
            {
            get;
            set;
            }

        private event EventHandler ImageReady;

        /// <summary>
        /// retrieves the list of installed Twain devices.
        /// The twain session must be initialized.
        /// </summary>
        public void UpdateDeviceList()
            {
            // A fresh list is made before the query, so a failed query leaves an empty list rather
            // than null or the previous names.
            m_DeviceList = new List<string>();
            try
                {
                m_DeviceList.Clear();
                // Only source names are kept, and duplicate names stay as separate entries.
                TwainSourceInformation[] tempList = TwainSession.QuerySourceInformation();
                for (int idx = 0; idx < tempList.Length; idx++)
                    {
                    m_DeviceList.Add(tempList[idx].Name);
                    }
                }
            catch (Exception)
                {
                }
            }

        /// <summary>
        /// opens the twain selection UI so user can select another device
        /// </summary>
        /// <returns></returns>
        public bool SelectDevice()
            {
            return OpenSelectSourceUI();
            }
        /// <summary>
        /// This captures an image from the current Twain Source
        /// </summary>
        /// <returns></returns>
        public bool CaptureImage()
            {
            try
                {
                // With a default device set, SetSourceID is tried first and the selection dialog
                // opens only if it returns false. Without one, the dialog always opens. A
                // cancelled dialog or any exception yields false.
                if (!string.IsNullOrEmpty(DefaultDevice))
                    {
                    //Set Twain Source To the Default Device
                    if (!SetSourceID(DefaultDevice))
                        {
                        if (!OpenSelectSourceUI())
                            return false;
                        }
                    return AcquirePicture();
                    }
                if (OpenSelectSourceUI())
                    {
                    return AcquirePicture();
                    }

                }
            catch
                {

                }
            return false;
            }

        private void SetTransferMode()
            {
            using (TwainCapability cap = new TwainCapability())
                {
                try
                    {
                    //Set ICAP_IMAGETRANSFERMECHANISM to Native Transfer
                    //This is done without the TwainSession.Properties object
                    //purely as a demonstration for other properties that are not defined by
                    //TwainPropertyIds
                    cap.Information.Type = TwainCapabilityType.ImageTransferMechanism;
                    cap.Information.ContainerType = TwainContainerType.OneValue;
                    // ICAP_IMAGETRANSFERMECHANISM is a 16-bit TWAIN value, so the item type must
                    // be Uint16.
                    cap.OneValueCapability.ItemType = TwainItemType.Uint16;
                    cap.OneValueCapability.Value = (ushort)0;
                    // A source that rejects the setting throws here. The error is caught and
                    // acquisition continues with the source's current mechanism.
                    TwainSession.SetCapability(cap, TwainSetCapabilityMode.Set);
                    }
                catch (Exception ex)
                    {
                    System.String.Format("Error set TwainCapabilityType.ImageTranserMechanism is {0}", ex.Message);
                    }
                }
            }

        /// <summary>
        /// Acquire a picture from the Twain Device by presenting the Default UI
        /// </summary>
        /// <returns></returns>

        private bool AcquirePicture()
            {
            try
                {
                // Set before every acquisition so that it applies to whichever source is currently
                // selected.
                SetTransferMode();
                // Acquire shows the source's own UI. TheImage is filled by the AcquirePage handler
                // during this call.
                if (TwainSession.Acquire(TwainUserInterfaceFlags.Show) == System.Windows.Forms.DialogResult.OK)
                    {
                    return TheImage != null;
                    }
                }
            catch (Exception ex)
                {
                Trace.TraceError("An Error occurred retrieving the Image: {0}", ex.Message);
                }
            return false;
            }

        /// <summary>
        /// Close the twain session and free system resources
        /// </summary>
        public void CloseSession()
            {
            if (TwainSession != null)
                TwainSession.Shutdown();
            }

        #endregion

        #region Private Methods
        private bool IsSourceOpen()
            {
            return TwainSession.IsAvailable(m_WindowHandle);
            }

        /// <summary>
        /// Records the name as DefaultDevice and reports false, so CaptureImage goes on to the
        /// selection dialog.
        /// </summary>
        private bool SetSourceID(string defaultDevice)
            {
            DefaultDevice = defaultDevice;
            return false;
            }

        /*******************************************************************************
         ********************************************************************************
         **
         ** Name:       OpenSelectSourceUI
         **
         ** Purpose:    Opens the Twain Source selection UI
         **
         ** Returns:    true if a source was selected
         **
         ******************************************************************************
         *******************************************************************************/
        internal bool OpenSelectSourceUI()
            {

            // The dialog opens with DefaultDevice preselected. On OK, the chosen source name
            // replaces DefaultDevice for later captures.
            if (TwainSession.SelectSource(DefaultDevice) == System.Windows.Forms.DialogResult.OK)
                {
                DefaultDevice = TwainSession.SelectedSourceName();
                return true;
                }
            else
                return false;
            }

        #endregion

        #region IASynchCaptureLib Members

        public event ImageEventHandler ImageEvent;
        void RaiseImageEvent(CaptureResult result)
            {
            if (this.ImageEvent != null)
                {
                ImageEventArgs args = new ImageEventArgs(result);
                ImageEvent(this, args);
                }
            }

        public bool IsAsycnronous
            {
            get { return m_asynchMode; }
            }

        public void SetASynchMode(bool value)
            {
            m_asynchMode = value;
            }

        public bool CanSetMode
            {
            get { return true; }
            }

        /// <summary>
        /// Shuts the whole session down. The constructor is the only place that starts one, so
        /// capturing again needs a new instance.
        /// </summary>
        public void CancelCapture()
            {
            if (TwainSession != null)
                TwainSession.Shutdown();
            }

        #endregion
        }
    }
