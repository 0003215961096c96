/*
 * Bundles a data field's prefix, suffix, padding-character and forced-case options into public
 * fields. Each Use flag marks whether its paired value applies.
 */
using System;

using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class DataPrefixSuffixProperties
    {
        public bool UsePrefix;
        public bool UseSuffix;
        public bool UseLeadingChar;
        public bool UseTrailingChar;
        /// <summary>
        /// Padding characters default to a space and the prefix and suffix to empty strings. The
        /// parameterless constructor keeps these defaults, while the full constructor overwrites
        /// every field with whatever is passed, null strings included.
        /// </summary>
        public char LeadingChar = ' ';
        public String Prefix= "";
        public String Suffix = "";
        public ForcedCharacterCase ForcedCase;
        public char TrailingChar = ' ';


        public DataPrefixSuffixProperties(bool usePrefix, string prefix, bool useSuffix, string suffix, bool useLeadingChar, char leadingChar, ForcedCharacterCase forcedCase, bool useTrailingChar, char trailingChar)
        {
            UsePrefix = usePrefix;
            Prefix = prefix;
            UseSuffix = useSuffix;
            Suffix = suffix;
            UseLeadingChar = useLeadingChar;
            LeadingChar = leadingChar;
            ForcedCase = forcedCase;
            UseTrailingChar = useTrailingChar;
            TrailingChar = trailingChar;
        }

        public DataPrefixSuffixProperties()
        { }
    }
}
