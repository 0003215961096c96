// Stand-in for DevExpress (not the real library): mask settings of a text editor (kept; the text is not forced).
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>Mask settings. The stand-in keeps the entered text as typed; a numeric or date mask formats the shown value.</summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = string.Empty;
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;
        public bool IgnoreMaskBlank { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public bool BeepOnError { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public CultureInfo Culture { get; set; }

        /// <summary>A RegEx or Regular mask refuses a text its expression does not match in full (an empty text passes if IgnoreMaskBlank).</summary>
        internal bool Refuses(string text)
        {
            return (MaskType == MaskType.RegEx || MaskType == MaskType.Regular) && !(text.Length == 0 && IgnoreMaskBlank) && !Regex.IsMatch(text, @"\A(?:" + EditMask + @")\z");
        }

        public void Assign(MaskProperties source)
        {
            MaskType = source.MaskType; EditMask = source.EditMask; UseMaskAsDisplayFormat = source.UseMaskAsDisplayFormat;
            SaveLiteral = source.SaveLiteral; ShowPlaceHolders = source.ShowPlaceHolders; IgnoreMaskBlank = source.IgnoreMaskBlank;
            PlaceHolder = source.PlaceHolder; BeepOnError = source.BeepOnError; AutoComplete = source.AutoComplete; Culture = source.Culture;
        }
    }
}
