/*
 * Captures a still image through Windows Image Acquisition, either directly from a named device or
 * through the common acquisition dialog. The constructor fills a cache of DeviceInfo objects.
 * DeviceCount, DeviceList and the name lookup all read that cache, so devices attached later
 * appear only after another UpdateDeviceList call. CaptureImage tries DefaultDevice first and then
 * falls back to the dialog. Both paths copy the transferred file data into a GDI+ Image kept in
 * TheImage.
 */
using System;
using System.Collections.Generic;
using WIA;
using System.Collections.ObjectModel;

using System.Windows.Forms;
using System.Drawing;
using System.IO;

using System.Runtime.InteropServices;

namespace ELBETO.ImageCapture
    {       
    public class WIALib : IMultiDeviceImageCaptureLib
        {
        #region Member Variables
        const uint wiameta_S_NO_DEVICE_AVAILABLE = 0x80210015;

        /// <summary>
        /// Format ID passed to both ShowAcquireImage and Item.Transfer, so both capture paths
        /// request the same file format.
        /// </summary>
        public const string wiaFormatBMP = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
        /// <summary>
        /// Command ID sent through Device.ExecuteCommand in CaptureImage(string) to have the device
        /// take a new picture.
        /// </summary>
        public const string wiaCommandTakePicture = "{AF933CAC-ACAD-11D2-A093-00C04F72DC3C}";

        private Image m_theImage;
        private string m_defaultDevice;

        /// <summary>
        /// Device cache cleared and refilled by UpdateDeviceList; it is never null, only empty.
        /// </summary>
        private List<WIA.DeviceInfo> m_deviceList = new List<WIA.DeviceInfo>();
        private WIA.WiaDeviceType m_deviceType = WIA.WiaDeviceType.CameraDeviceType;

        /// <summary>
        /// Frees the GDI bitmap handle created by Bitmap.GetHbitmap, which garbage collection does
        /// not release.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        #endregion
        /// <summary>
        /// class constructor
        /// </summary>
        public WIALib()
            {
            // Fills the cache up front so that DeviceList, DeviceCount and named capture work
            // without an explicit refresh.
            UpdateDeviceList();
            }

        #region IMultiDeviceImageCaptureLib Members

        public Image TheImage
            {
            get { return m_theImage; }
            }

        public ImageCaptureTechnologyType TechnologyType
            {
            get { return ImageCaptureTechnologyType.WIA; }
            }

        public bool CaptureImage()
            {
            ImageFile imgFile;
            Image image = null;
            WIA.CommonDialog wiaCommonDialog;

            try
                {
                // Creating the COM dialog object throws if WIA is not available; that ends capture
                // with false before any device is tried.
                wiaCommonDialog = new WIA.CommonDialog();
                if (wiaCommonDialog == null)
                    return false;
                }
            catch (Exception ex)
                {
                ex.Message.ToString();
                return false;
                }
            imgFile = null;

            // A null default also passes this test. Whenever the direct capture returns false,
            // control falls through to the dialog.
            if (m_defaultDevice != "")
                {
                if (CaptureImage(m_defaultDevice))
                    return true;
                }
            try
                {
                /*
                 * We ask the user to select a WIA device. We then say that we want a color photo. Finally, we do not want to show the WIA camera dialog,
                 * we just show the default dialog.
                 */

                imgFile = wiaCommonDialog.ShowAcquireImage(WIA.WiaDeviceType.UnspecifiedDeviceType,
                                                           WIA.WiaImageIntent.ColorIntent,
                                                           WIA.WiaImageBias.MaximizeQuality,
                                                           wiaFormatBMP,
                                                           true,
                                                           true,
                                                           false);
                }
            catch (COMException ex)
                {               
                // Only COMException is caught here, and it ends the capture with false.
                ex.Message.ToString();
                return false;
                }
            if (imgFile != null)
                {
                // The image is copied through an HBITMAP so the result no longer depends on
                // memoryStream. Image.FromStream needs its stream open for the image's lifetime,
                // so the copy is what allows the stream to be closed.
                MemoryStream memoryStream = new MemoryStream((byte[])imgFile.FileData.get_BinaryData());
                using (Image streamImage = Image.FromStream(memoryStream))
                using (Bitmap bitmap = new Bitmap(streamImage))
                    {
                    IntPtr hBitmap = bitmap.GetHbitmap();
                    try { image = Image.FromHbitmap(hBitmap); }
                    finally { DeleteObject(hBitmap); }
                    }
                m_theImage = image;
                memoryStream.Close();
                return true;
                }
            // Reached when the dialog returns no file. TheImage is then null if the default-device
            // attempt ran, since CaptureImage(string) clears it; otherwise it keeps its previous
            // value.
            return false;
            }

        /// <summary>
        /// Uses the same HBITMAP copy as CaptureImage, for the named-device path. If the data
        /// cannot be decoded, Image.FromStream throws and the exception passes to the caller.
        /// </summary>
        private Image GetImageFromFile(ImageFile imageFile)
            {
            MemoryStream memoryStream = new MemoryStream((byte[])imageFile.FileData.get_BinaryData());
            Image image;
            using (Image streamImage = Image.FromStream(memoryStream))
            using (Bitmap bitmap = new Bitmap(streamImage))
                {
                IntPtr hBitmap = bitmap.GetHbitmap();
                try { image = Image.FromHbitmap(hBitmap); }
                finally { DeleteObject(hBitmap); }
                }
            memoryStream.Close();
            return image;
            }

        /// <summary>
        /// Linear search of the cached devices for the first one whose Name property equals the
        /// given string exactly, with a case-sensitive ordinal match. Returns null when nothing
        /// matches, including when the cache is empty.
        /// </summary>
        private DeviceInfo GetDeviceInfo(string deviceInfoString)
            {
            foreach (WIA.DeviceInfo deviceInfo in m_deviceList)
                {
                foreach (Property prop in deviceInfo.Properties)
                    {
                    if (prop.Name == "Name")
                        {
                        if (((string)prop.Value) == deviceInfoString)
                            {
                            return deviceInfo;
                            }
                        }
                    }
                }
            return null; 
            }

        public string DefaultDevice
            {
            get { return m_defaultDevice; }
            set { m_defaultDevice = value; }
            }

        public uint DeviceCount
            {
            get { return (uint)m_deviceList.Count; }
            }
      
        public ReadOnlyCollection<string> DeviceList
            {
            // Rebuilt from the cache on every read without refreshing it. It takes the first Name
            // property of each device, and concatenation turns a null value into an empty string.
            // Devices without a Name property are skipped, so this list can be shorter than
            // DeviceCount.
            get
                {
                List<string> retVal = new List<string>();
                foreach (WIA.DeviceInfo deviceInfo in m_deviceList)
                    {
                    foreach (Property prop in deviceInfo.Properties)
                        {
                        if (prop.Name == "Name")
                            {
                            retVal.Add("" + prop.Value);
                            break;
                            }
                        }
                    }
                return (retVal.AsReadOnly());
                }
            }

        public void UpdateDeviceList()
            {
            // Clearing comes first, so if DeviceManager cannot be created the cache is left empty
            // rather than holding stale devices.
            m_deviceList.Clear();
            WIA.DeviceManager deviceManager;
            WIA.DeviceInfos deviceInfos = null;

            try
                {
                deviceManager = new WIA.DeviceManager();
                if (deviceManager == null)
                    return;
                }
            catch (Exception)
                {
                return;
                }
            deviceInfos = deviceManager.DeviceInfos;
            if (deviceInfos != null)
                {
                foreach (DeviceInfo scannerInfo in deviceInfos)
                    {
                    // Each DeviceInfo is kept whole so CaptureImage(string) can later call Connect
                    // on the entry GetDeviceInfo returns.
                    m_deviceList.Add(scannerInfo);
                    WIA.Properties properties = scannerInfo.Properties;
                    }
                }
            }
        #endregion

        #region IASynchCaptureLib Members

        /// <summary>
        /// Capture runs to completion on the calling thread; this reports false, and SetASynchMode
        /// cannot change it.
        /// </summary>
        public bool IsAsycnronous
            {
            get { return false; }
            }

        public bool CanSetMode
            {
            get { return false; }
            }

        public void CancelCapture()
            {
            }

        public void SetASynchMode(bool ASynch)
            {
            }
        public event ImageEventHandler ImageEvent;

        public WIA.WiaDeviceType DeviceType
            {
            get { return this.m_deviceType; }
            set { this.m_deviceType = value; }
            }

        /// <summary>
        /// Connects to the named device, asks it to take a new picture and transfers it as BMP.
        /// TheImage is cleared first, so any failure leaves it null.
        /// </summary>
        public bool CaptureImage(string deviceName)
            {
            m_theImage = null;
            DeviceInfo devInfo = null;

            // An empty name skips the lookup and fails; a name not found in the cache fails the
            // same way.
            if (deviceName != "")
                devInfo = GetDeviceInfo(deviceName);

            if (devInfo == null)
                return false;

            // Only ExecuteCommand below is wrapped in try/catch, so an exception from Connect or
            // Transfer reaches the caller.
            WIA.Device dev = devInfo.Connect();
            if (dev == null)
                return false;
            Item item = null;
            try
                {
                item = dev.ExecuteCommand(wiaCommandTakePicture);
                }
            catch (Exception)
                {                
                return false;
                }

            if (item == null)
                return false;
            // "as" leaves imageFile null when Transfer returns some other type, and the method
            // then reports false.
            ImageFile imageFile = item.Transfer(wiaFormatBMP) as ImageFile;
            if (imageFile != null)
                {
                m_theImage = GetImageFromFile(imageFile);

                }
            // The result mirrors whether a newly decoded image was stored.
            return m_theImage != null;
            }
 

        #endregion
        }
    }
