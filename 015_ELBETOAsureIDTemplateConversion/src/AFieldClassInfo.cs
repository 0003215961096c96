/*
 * Numeric codes for template object classes, read from the type field of each field record in an
 * ATP template file to pick which object to build.
 */
namespace ELBETO.AsureID.TemplateConversion
{
    public enum AFieldClassInfo
    {
        /// <summary>
        /// Field records with this code are skipped when a template is loaded.
        /// </summary>
        UNKNOWN = 0,
        BASE = 9000,
        OBJ = 10000,
        DATA = 11100,
        TEXT = 11110,
        /// <summary>
        /// Objects of this class are built as 64-bit numbers and stored as NUMBER64.
        /// </summary>
        NUMBER = 11111,
        DATE = 11112,	// not supported
        LABEL = 11113,
        LIST = 11114,
        BOOL = 11115,
        CON = 11116,
        RICHTEXT_LABEL = 11117,
        NUMBER64 = 11118,
        PASSWORD = 11119,
        IMAGE = 11200,
        BK = 11210,
        PHOTO = 11320,
        SIGNATURE = 11430,
        DOC = 11540,
        BARCODE = 11300,
        BARCODE_LINEAR = 11601,
        BARCODE_PDF = 11602,
        BARCODE_DS = 11603,
        MAGSTRIPE = 11400,
        CHIP = 11500,
        BINARY = 11700,
        BIOMETRICS = 11710,
    };
}
