/*
 * Chooses and drives a capture library for photos or signatures. The constructor maps a device
 * type and technology onto one concrete library, refreshes photo device lists and picks a default
 * device. Capture then runs that library either synchronously or, for asynchronous libraries,
 * alongside a modal cancel form. Static helpers merge the device names of every photo technology
 * into one sorted list, let the user pick when more than one device exists, and turn images into
 * bytes. WindowWrapper turns a raw window handle into a dialog owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.ImageCapture
{
    public class ImageCaptureDevice
    {
        public ImageCaptureDeviceType DeviceType { get; private set; }
        public ImageCaptureTechnologyType TechnologyType { get; private set; }

        /// <summary>
        /// Order matters: when two technologies report the same device name, the earlier entry in
        /// this list keeps it.
        /// </summary>
        public static List<ImageCaptureTechnologyType> PhotoTechTypeList = new List<ImageCaptureTechnologyType>
            {
                ImageCaptureTechnologyType.DirectShow,
                ImageCaptureTechnologyType.TWAIN,
                ImageCaptureTechnologyType.WIA,
                ImageCaptureTechnologyType.Lumidigm
            };

        /// <summary>
        /// Only one of the two library fields is set, according to DeviceType; the other stays
        /// null.
        /// </summary>
        private IMultiDeviceImageCaptureLib _photoCaptureLib;
        public IMultiDeviceImageCaptureLib PhotoCaptureLib
        {
            get { return _photoCaptureLib; }
        }
        private IImageCaptureLib _signatureCaptureLib;

        public List<string> GetDeviceListForCurrentPhotoLib()
        {
            // Signature devices have no device list, so an empty list is returned.
            if (this.DeviceType == ImageCaptureDeviceType.Photo)
            {
                return new List<string>(this._photoCaptureLib.DeviceList);
            }
            else
            {
                return new List<string>(0);
            }
        }

        /// <summary>
        /// Each technology is built without a parent window. A technology whose construction or
        /// enumeration throws is skipped. Each name maps to its technology, not to a device
        /// instance.
        /// </summary>
        public static SortedList<string, ImageCaptureTechnologyType> GetAllAvailablePhotoDevices()
        {
            SortedList<string, ImageCaptureTechnologyType> consolidatedDevices = new SortedList<string, ImageCaptureTechnologyType>();
            foreach (ImageCaptureTechnologyType techType in PhotoTechTypeList)
            {
                try
                {
                    ImageCaptureDevice device = new ImageCaptureDevice(ImageCaptureDeviceType.Photo, techType);
                    foreach (var dev in device.GetDeviceListForCurrentPhotoLib())
                    {
                        if (!consolidatedDevices.ContainsKey(dev))
                        {
                            consolidatedDevices.Add(dev, techType);
                        }
                    }
                }
                catch (Exception) { } //Don't add drivers that aren't really there
            }

            return consolidatedDevices;
        }


        /// <summary>
        /// Ignored for signature devices.
        /// </summary>
        public void SetCurrentDevice(string deviceName)
        {
            if (this.DeviceType == ImageCaptureDeviceType.Photo)
            {
                this._photoCaptureLib.DefaultDevice = deviceName;
            }
        }

        public ImageCaptureDevice(ImageCaptureDeviceType deviceType, ImageCaptureTechnologyType technologyType,
                                  string photoDeviceName, IntPtr parentFormHandle)
        {
            this.DeviceType = deviceType;
            this.TechnologyType = technologyType;
            
            switch (DeviceType)
            {
                case ImageCaptureDeviceType.Photo:
                    // Any photo technology not matched here, such as File, falls through to TWAIN.
                    switch (TechnologyType)
                    {
                        case ImageCaptureTechnologyType.WIA:
                            _photoCaptureLib = new WIALib();
                            break;
                        case ImageCaptureTechnologyType.DirectShow:
                            _photoCaptureLib = new DXWebCamCaptureLib(new WindowWrapper(parentFormHandle));
                            break;
                        case ImageCaptureTechnologyType.Lumidigm:
                            _photoCaptureLib = new LumidigmLib();
                            break;
                        case ImageCaptureTechnologyType.TWAIN:
                        default:
                            _photoCaptureLib = new TwainLib(new WindowWrapper(parentFormHandle));
                            break;
                    }
                    // The list is refreshed before the checks below. A requested name that is not
                    // found leaves the library's default untouched. With no name given, a default
                    // is set only when exactly one device exists.
                    _photoCaptureLib.UpdateDeviceList();
                    if (photoDeviceName != null)
                    {
                        if (_photoCaptureLib.DeviceList.Contains(photoDeviceName))
                        {
                            _photoCaptureLib.DefaultDevice = photoDeviceName;
                        }
                    }
                    else
                    {
                        if (_photoCaptureLib.DeviceList.Count == 1)
                        {
                            _photoCaptureLib.DefaultDevice = _photoCaptureLib.DeviceList[0];
                        }
                    }
                    break;
                case ImageCaptureDeviceType.Signature:
                    switch (TechnologyType)
                    {
                        case ImageCaptureTechnologyType.INK:
                            _signatureCaptureLib = new InkTabCaptureLib();
                            break;
                        case ImageCaptureTechnologyType.TOPAZ:
                        // Any signature technology other than INK gets Topaz.
                        default:
                            _signatureCaptureLib = new TopazCaptureLib();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Defaults to a DirectShow photo device with no parent window.
        /// </summary>
        public ImageCaptureDevice() : this(ImageCaptureDeviceType.Photo, ImageCaptureTechnologyType.DirectShow)
        {
        }

        public ImageCaptureDevice(ImageCaptureDeviceType deviceType, ImageCaptureTechnologyType technologyType, IntPtr parentFormHandle)
            : this(deviceType, technologyType, null, parentFormHandle)
        {
        }
        public ImageCaptureDevice(ImageCaptureDeviceType deviceType, ImageCaptureTechnologyType technologyType, string photoDeviceName)
            : this(deviceType, technologyType, photoDeviceName, IntPtr.Zero)
        {
        }

        public ImageCaptureDevice(ImageCaptureDeviceType deviceType, ImageCaptureTechnologyType technologyType)
            : this(deviceType, technologyType, null, IntPtr.Zero)
        {
        }

        public bool Capture(ref Image image, IImageCaptureCancelForm imageCaptureCancelForm)
        {
            bool success = false;
            // The library is chosen by DeviceType; photo libraries are used through their
            // single-device interface.
            IImageCaptureLib library = ((DeviceType == ImageCaptureDeviceType.Photo) ? (IImageCaptureLib)_photoCaptureLib : _signatureCaptureLib);

            //First, for asynchronous devices Start the device and then Show a modal form from which the device can be cancelled
            if (library.IsAsycnronous)
            {
                // If CaptureImage returns false or no cancel form is given, image is left as the
                // caller passed it, and success follows that value.
                if (library.CaptureImage() && imageCaptureCancelForm != null)    //Start the asynchronous capture
                {
                    library.ImageEvent += imageCaptureCancelForm.CloseForm;  //Hook up a method to be called when an image is returned
                    if (imageCaptureCancelForm.ShowDialog() == DialogResult.OK)   //Show the Cancel form
                    {
                        image = library.TheImage;   //If the form result is OK, then get the image, or else return null
                        library.CancelCapture();  //Must cancel this or else we leave the library running (i.e. Topaz will remain open)
                    }
                    else
                    {
                        image = null;
                        library.CancelCapture(); //Must cancel this or else we leave the library running (i.e. Topaz will remain open)
                    }
                    library.ImageEvent -= imageCaptureCancelForm.CloseForm; //Unhook the image returning method
                }
                if (image != null)
                {
                    success = true;
                }
            }
            //Now for synchronous devices
            else
            {
                // Synchronous libraries finish inside CaptureImage, so the image can be read right
                // after it returns.
                if (library.CaptureImage())
                {
                    image = library.TheImage;
                    if (image != null)
                    {
                        success = true;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Returns null when the Topaz capture fails or yields no image.
        /// </summary>
        public static Image CaptureTopazSignature(IntPtr parentWindowHandle, IImageCaptureCancelForm imageCaptureCancelForm)
        {
            ImageCaptureDevice device = new ImageCaptureDevice(ImageCaptureDeviceType.Signature,
                                                               ImageCaptureTechnologyType.TOPAZ, parentWindowHandle);
            Image imageToReturn = null;
            if (device.Capture(ref imageToReturn, imageCaptureCancelForm))
            {
                return imageToReturn;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetAllAvailablePhotoDevices, there is no exception handling here, so a failing
        /// technology stops the whole call. Each device name maps to an instance already built with
        /// the parent window. With no devices, null is returned and the selector is never shown.
        /// </summary>
        public static Image CapturePhotoFromAnyDevice(IntPtr parentWindowHandle, 
                                                      IImageCaptureCancelForm imageCaptureCancelForm,
                                                      IDeviceSelector deviceSelectionForm, out ImageCaptureDevice selectedDevice)
        {
            Image imageToReturn = null;
            SortedList<string, ImageCaptureDevice> consolidatedDevices = new SortedList<string, ImageCaptureDevice>();
            selectedDevice = null;

            //Get the list of devices
            foreach (ImageCaptureTechnologyType techType in PhotoTechTypeList)
            {
                ImageCaptureDevice capDevice = new ImageCaptureDevice(ImageCaptureDeviceType.Photo, techType, parentWindowHandle);
                foreach (var dev in capDevice.GetDeviceListForCurrentPhotoLib())
                {
                    if (!consolidatedDevices.ContainsKey(dev))
                    {
                        consolidatedDevices.Add(dev, capDevice);
                    }
                }
            }

            //If 1 -> Construct the device and get the image
            if (consolidatedDevices.Count == 1)
            {
                // With exactly one device found, for example a single webcam, it is used directly
                // and the selector is skipped.
                selectedDevice = consolidatedDevices.Values[0];
                selectedDevice.SetCurrentDevice(consolidatedDevices.Keys[0]);
            }
            else if (consolidatedDevices.Count > 1)
            {
                deviceSelectionForm.DeviceList = consolidatedDevices;
                if (deviceSelectionForm.ShowDialog(new WindowWrapper(parentWindowHandle)) == DialogResult.OK)
                {
                    // A name that is not a key leaves selectedDevice null, so null is returned
                    // without capturing.
                    if (consolidatedDevices.ContainsKey(deviceSelectionForm.SelectedDeviceName))
                    {
                        selectedDevice = consolidatedDevices[deviceSelectionForm.SelectedDeviceName];
                        selectedDevice.SetCurrentDevice(deviceSelectionForm.SelectedDeviceName);
                    }
                }
            }
            
            if (selectedDevice != null && selectedDevice.Capture(ref imageToReturn, imageCaptureCancelForm))
            {
                return imageToReturn;
            }
            return null;
        }      

        /// <summary>
        /// The image is copied into a new Bitmap before saving. A null image or any failure gives
        /// an empty array, never null.
        /// </summary>
        public static byte[] GetImageBytes(Image image, System.Drawing.Imaging.ImageFormat imageFormat)
        {
            if (image != null)
            {
                try
                {
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        using (Image imageToSave = new Bitmap(image))
                        {
                            imageToSave.Save(ms, imageFormat);
                            return ms.ToArray();
                        }
                    }
                }
                catch
                {
                    return new byte[0];
                }
            }
            return new byte[0];
        }

    }

    /// <summary>
    /// Lets a raw handle, including IntPtr.Zero, serve as the owner window for dialogs.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        #region IWin32Window Members

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        #endregion
    }
}
