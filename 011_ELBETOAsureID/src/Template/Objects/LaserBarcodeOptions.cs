using System;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// Flags enumeration that represents available options pertaining to Laser Barcodes.
    /// </summary>
    [Flags]
    public enum LaserBarcodeOptions
    {
        /// <summary>
        /// When this option is active the object's columns and rows are recalculated when the height or with
        /// property of object is changed to ensure an aspects ratio of 1:1.
        /// </summary>
        EnforceAspectRatio  = 0x01,

        /// <summary>
        /// When this option is active information added to the barcode string will allow it to read back in EdgeWise.
        /// </summary>
        LaserObject         = 0x02,

        /// <summary>
        /// No options
        /// </summary>
        None                = 0x00
    }
} 
