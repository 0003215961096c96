/*
 * Wraps the ImageCapture library's capture device so that capture runs through this SDK's own
 * forms. Each capture entry point creates an ImageCaptureCancelForm, plus a DeviceSelectionForm
 * for any-device capture, and passes it to the base implementation. The forms are disposed when
 * the call returns. The constructors only forward to the base class.
 */
using System;
using System.Collections.Generic;
using ELBETO.ImageCapture;
using System.Windows.Forms;
using System.Drawing;

namespace ELBETO.AsureID.SDK
{
    public class ImageCaptureDevice : ELBETO.ImageCapture.ImageCaptureDevice
    {
        public ImageCaptureDevice(ImageCaptureDeviceType deviceType, ImageCaptureTechnologyType technologyType) :
            base(deviceType, technologyType)
        {
        }

        public ImageCaptureDevice(ImageCaptureDeviceType deviceType, ImageCaptureTechnologyType technologyType, string photoDeviceName) :
            base(deviceType, technologyType, photoDeviceName)
        {
        }

        public ImageCaptureDevice(ImageCaptureDeviceType deviceType, ImageCaptureTechnologyType technologyType, string photoDeviceName, IntPtr parentFormHandle) :
            base(deviceType, technologyType, photoDeviceName, parentFormHandle)
        {
        }

        /// <summary>
        /// Copies the base result entry by entry into a new SortedList sized to the source's count.
        /// </summary>
        public static new SortedList<string, ImageCaptureTechnologyType> GetAllAvailablePhotoDevices()
        {
            SortedList<string, ELBETO.ImageCapture.ImageCaptureTechnologyType> availableDevices = ELBETO.ImageCapture.ImageCaptureDevice.GetAllAvailablePhotoDevices();
            SortedList<string, ImageCaptureTechnologyType> returnList = new SortedList<string, ImageCaptureTechnologyType>(availableDevices.Count);

            foreach (KeyValuePair<string, ELBETO.ImageCapture.ImageCaptureTechnologyType> kvp in availableDevices)
            {
                returnList.Add(kvp.Key, kvp.Value);
            }
            return returnList;
        }

        /// <summary>
        /// Hides the base Capture. The cancel form exists only for this call and is disposed once
        /// base.Capture returns or throws.
        /// </summary>
        public new bool Capture(ref Image image)
        {
            using (ImageCaptureCancelForm cancelForm = new ImageCaptureCancelForm())
            {
                return base.Capture(ref image, cancelForm);
            }
        }

        /// <summary>
        /// The library reports the chosen device through the out parameter, which is discarded
        /// here; only the image is returned.
        /// </summary>
        public static new Image CapturePhotoFromAnyDevice(IntPtr parentWindowHandle)
        {
            using (DeviceSelectionForm selectForm = new DeviceSelectionForm())
            {
                using (ImageCaptureCancelForm cancelForm = new ImageCaptureCancelForm())
                {
                    ELBETO.ImageCapture.ImageCaptureDevice device;
                    return ELBETO.ImageCapture.ImageCaptureDevice.CapturePhotoFromAnyDevice(parentWindowHandle, cancelForm, selectForm, out device);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for signature capture: a fresh cancel form per call, disposed
        /// afterwards.
        /// </summary>
        public static new Image CaptureTopazSignature(IntPtr parentWindowHandle)
        {
            using (ImageCaptureCancelForm cancelForm = new ImageCaptureCancelForm())
            {
                return ELBETO.ImageCapture.ImageCaptureDevice.CaptureTopazSignature(parentWindowHandle, cancelForm);
            }
            
        }


    }
}
