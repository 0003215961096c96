using System;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// Enumerates valid Field Types.
    /// </summary>
    [Serializable]
    public enum DataFieldType : int
    {
        /// <summary> Unknown</summary>
        Unknown         = 0x0000,

        /// <summary> Text field type</summary>
        Text            = 0x2B66,

        /// <summary> Number field type (used to also be Integer)</summary>
        Number32        = 0x2B67,

        /// <summary> Number field type, used store a 64 bit value.</summary>
        Number64        = 0x2B6E,

        /// <summary> Date field type</summary>
        Date            = 0x2B68,

        /// <summary> Static (plain text) type</summary>
        Label           = 0x2B69,

        /// <summary> Static RTF (Rich Text Format) label type.</summary>
        RTFLabel        = 0x2B6D,

        /// <summary> List type</summary>
        List            = 0x2B6A,

        /// <summary> Bool type</summary>
        Bool            = 0x2B6B,

        /// <summary> Image type</summary>
        Image           = 0x2BC0,

        /// <summary> Background image type</summary>
        Background      = 0x2BCA,

        /// <summary> Photo image type</summary>
        Photo           = 0x2C38,

        /// <summary> Signature image type</summary>
        Signature       = 0x2CA6,

        /// <summary> Bar code type</summary>
        Barcode         = 0x2C24,

        /// <summary> Mag Stripe type</summary>
        MagStripe       = 0x2C88,

        /// <summary> Chip type</summary>
        Chip            = 0x2CEC,
        
        /// <summary> Biometrics type</summary>
        Biometrics      = 0x2DBE,

    }
}
