using System;

namespace ELBETO.ImageCapture
    {
    public enum ImageCaptureDeviceType
    {
        Photo = 0,
        Signature
    }

    /// <summary>
    /// Enum for the available technologies supported by this library.
    /// </summary>
    public enum ImageCaptureTechnologyType
    {
        /// <summary>
        /// Values start at 0 and follow declaration order. Add new technologies at the end if these
        /// numbers are stored anywhere.
        /// </summary>
        TWAIN = 0,
        WIA, 
        TOPAZ,
        INK,
        VFW, 
        DirectShow,
        Lumidigm,
        GenericSignature,
        WacomSignature,
        File,
        Twain = TWAIN,
        Topaz = TOPAZ,
        TopazPad = TOPAZ,
        InkTab = INK,
        InkPad = INK,
        WebCam = DirectShow
    }

    #region ImageCaptureDeviceInfo

    /// <summary>
    /// The intent of this structure is to provide an easy mechanims
    /// to enumerate the available devices on the system.
    /// </summary>
    public struct ImageCaptureDeviceInfo
        {
        public string DeviceName;
        public ImageCaptureTechnologyType TechnologyType;
        }
    #endregion
    }
