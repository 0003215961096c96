using System;
using System.Text.RegularExpressions;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// A class which converts wildcards (* or ?) to Regular expression search pattern
    /// </summary>
    public class WildcardAsRegex : Regex
    {
        #region Constructors
        public WildcardAsRegex(string pattern) : base(WildcardToRegex(pattern)) { }
        public WildcardAsRegex(string pattern, RegexOptions options) : base(WildcardToRegex(pattern), options) { }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// The pattern is escaped first so that other regex characters match literally. Then \*
        /// becomes .* and \? becomes ., anchored to the whole input. For example, "a*.txt" gives
        /// "^a.*\.txt$".
        /// </summary>
        public static string WildcardToRegex(string pattern)
        {
            return "^" + Regex.Escape(pattern).
            Replace(@"\*", ".*").
            Replace(@"\?", ".")  //for question marks
            + "$";
        }
        #endregion Methods
    }
}
