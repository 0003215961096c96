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

        /// <summary> Compound field made of other fields</summary>
        CompoundField   = 0x2E22,

        /// <summary> Field that copies the value of another field</summary>
        CloneField      = 0x2E23,

        /// <summary> Multi-line text</summary>
        Memo            = 0x2E24,

        /// <summary> Value computed from other fields</summary>
        Calculation     = 0x2E25,

        /// <summary> Time of day</summary>
        Time            = 0x2E26,

        /// <summary> Hexadecimal text</summary>
        Hex             = 0x2E27,

        /// <summary> Field kept only for export</summary>
        ExportOnly      = 0x2E28,

        /// <summary> Letters and digits</summary>
        AlphaNumeric    = 0x2E29,

        /// <summary> List allowing several choices</summary>
        MultiPicklist   = 0x2E2B,

        /// <summary> List whose shown entries map to stored codes</summary>
        MappedPicklist  = 0x2E2C,

        /// <summary> Small copy of a photo</summary>
        PhotoThumbnail  = 0x2E2D,

        /// <summary> Hand-drawn image</summary>
        Sketch          = 0x2E2E,

        /// <summary> Single-line text a DataStrip barcode offers besides the other types</summary>
        SingleLine      = 0x2E2F,

        // Names callers use for the types above.
        String = Text, DataText = Text, DataTextField = Text,
        Alpha = Text, PIV_TEXT = Text,
        CredentialID = Text, TextAsDatagrid = Text, FieldText = Text, Ascii8Bits = Text,
        Ascii8BitsPrintable = Text, MultiLineCalendared = Memo, UShortHex = Hex,
        // Data Entry's mandatory check tests a text field as CustString.
        CustString = Text,
        Integer = Number32, Int = Number32, Number = Number32,
        Numeric32Bits = Number32, FieldNum = Number32, DataNumericField = Number32,
        Num64 = Number64, Numeric = Number64, Int64 = Number64, Numeric64Bits = Number64, FieldNum64 = Number64,
        AutoIncrement = Number64, DataNumericSequenceField = Number64, STATIC_NUM = Number64,
        DATE_TIME = Date, DataDateField = Date, FieldDate = Date, TimeStamp = Date,
        StaticText = Label, STATIC = Label, TextLabel = Label, TextField = Label,
        // The static text dialog of the card designer gives its labels this type.
        Char = Label,
        Picklist = List, DataListField = List, FieldList = List,
        Boolean = Bool, BOOLEAN = Bool, CheckBox = Bool, DataBooleanField = Bool, FieldBool = Bool,
        IMAGE = Image, Picture = Image, Bitmap = Image, ImageBmp = Image, OleImage = Image, Logo = Image,
        SystemImage = Image, FieldImage = Image, BitStreamImage = Image, STREAM = Image,
        // The card designer's image tool: a fixed image kept in the template, not a data field.
        BackgroundImage = Image,
        Portrait = Photo, PhotoField = Photo, DT_PHOTO = Photo, EMPLOYEE_PHOTO = Photo,
        FieldImagePrinted = Photo,
        ImageSignature = Signature, EMPLOYEE_SIGNATURE = Signature, FieldImageAuthorise = Signature,
        BarCode = Barcode,
        // The field types the magnetic stripe dialog lets its tracks take: letters and digits
        // (track 1) and numbers (tracks 2 and 3).
        MAGSTRIPE_TRACK_1 = Text, MAGSTRIPE_TRACK_2_3 = Number64,
        Biometric = Biometrics, Fingerprint = Biometrics, FingerPrint = Biometrics,
        OEMFingerprint = Biometrics, EMPLOYEE_FINGERPRINT_1 = Biometrics,
        DynamicText = CompoundField,
        // The card designer's data field tool creates a text field.
        NotDefined = Text,
        NoData = Unknown, Dummy = Unknown,

    }
}
