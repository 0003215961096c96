/*
 * Adapts a DirectShow webcam library to the multi-device capture interface. Device names and the
 * device count come from the static Devices helper. The chosen device is kept in a static field of
 * the capture form. A capture is a modal dialog, and its result image is read afterwards through
 * TheImage. Capture is synchronous only, so the asynchronous members do nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using DXWebCamLib;

namespace ELBETO.ImageCapture
{
    public class DXWebCamCaptureLib : IMultiDeviceImageCaptureLib
    {
        /// <summary>
        /// One capture form is created per library and reused for every capture, so TheImage gives
        /// whatever that form last returned.
        /// </summary>
        private DXWebCamCaptureForm Capture1 = new DXWebCamCaptureForm();

        private CapturePreview preview = new CapturePreview();

        private IWin32Window _parentWindow;

        public DXWebCamCaptureLib(IWin32Window parentWindow)
        {
            _parentWindow = parentWindow;
        }

        #region IMultiDeviceImageCaptureLib Members

        public uint DeviceCount
        {
            get
            {
                // Device names are enumerated before the count is read, and the returned name list
                // itself is discarded here.
                DXWebCamLib.Devices.GetDeviceNames();
                return (uint) DXWebCamLib.Devices.DeviceCount;
            }
        }

        public ReadOnlyCollection<string> DeviceList
        {
            get { return DXWebCamLib.Devices.GetDeviceNames().AsReadOnly();}
        }

        public string DefaultDevice
        {
            get
            {
                // DefaultDevice reads and writes a static field of the form class, so every
                // instance of this library shares it.
                return DXWebCamCaptureForm._DeviceName;
            }
            set
            {
                DXWebCamCaptureForm._DeviceName = value;
            }
        }

        public void UpdateDeviceList()
        {
            DXWebCamLib.Devices.GetDeviceNames();
        }

        #endregion

        #region IImageCaptureLib Members

        public ImageCaptureTechnologyType TechnologyType
        {
            get { return ImageCaptureTechnologyType.DirectShow; }
        }

        public System.Drawing.Image TheImage
        {
            get { return Capture1.ReturnImage; }
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK. When a parent window was given, that
        /// window owns the dialog.
        /// </summary>
        public bool CaptureImage()
        {
            if (_parentWindow != null)
            {
                if (Capture1.ShowDialog(_parentWindow) == DialogResult.OK)
                {
                    return true;
                }
            }
            else
            {
                if (Capture1.ShowDialog() == DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region IASynchCaptureLib Members

        public bool IsAsycnronous
        {
            get { return false; }
        }

        public bool CanSetMode
        {
            get { return false; }
        }

        public void SetASynchMode(bool ASynch)
        {
        }

        /// <summary>
        /// Never raised, because capture here is always synchronous.
        /// </summary>
        public event ImageEventHandler ImageEvent;

        public void CancelCapture()
        {
            return;
        }

        #endregion
    }
}
