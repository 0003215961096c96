/*
 * Numbers field data types from one, and the aliases share their targets' values.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    internal enum FieldTypes
    {
        ftShortINT = 1,
        ftLongINT,
        ftINT = ftLongINT,
        /// <summary>
        /// ftText is 3 because numbering continues from ftINT, which equals ftLongINT's 2.
        /// </summary>
        ftText,
        ftBinary,
        ftOLEobj,
        ftBoolean,
        ftSingleFloat,
        ftDoubleFloat,
        ftFloat = ftDoubleFloat,
        ftCurrency,
        ftDateTime,
        ftUnicodeStr,
        ftHyperLink,
        ftDBDate,
        ftDBTime
    }
}
