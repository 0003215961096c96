/*
 * Reformats a string by a small mask language: literal text is copied as it is, and a bracketed
 * character set such as [0-9] or [a-z], optionally followed by {n}, {m,n}, {m,}, {,n} or *, takes
 * matching characters from the input in order. ApplyMaskToString first parses the mask into a list
 * of sections, then walks them, using RecurGetMinChars to keep enough input for later sections.
 * Any exception in either phase returns the input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ELBETO.AsureID.Template
{
    public class RegexMask
    {
        /// <summary>
        /// One parsed piece of the mask: either literal characters to emit, or a character set with
        /// the least and most input characters it takes.
        /// </summary>
        internal struct RegexSection
        {
            internal List<char> MaskChars;
            internal int? MinChars;
            internal int MaxChars;
            internal bool DisplayMaskChars;

            internal RegexSection(List<char> maskChars, int? minChars, int maxChars)
            {
                this.MaskChars = maskChars;
                this.MinChars = minChars;
                this.MaxChars = maxChars;
                this.DisplayMaskChars = false;
            }

            /// <summary>
            /// Builds a literal section: its characters are emitted as they are and both counts are
            /// zero.
            /// </summary>
            internal RegexSection(List<char> maskChars, bool displayMaskChars)
            {
                this.MaskChars = maskChars;
                this.MinChars = 0;
                this.MaxChars = 0;
                this.DisplayMaskChars = true;
            }
        }

        /// <summary>
        /// A null or empty mask returns targetString as it is. Example: mask [0-9]{3}-[0-9]{4} on
        /// 555 1234 gives 555-1234: three digits, the literal dash, then the space is skipped and
        /// four digits taken. Literals are emitted even after the input runs out, so 55 gives 55-.
        /// </summary>
        public static string ApplyMaskToString(string mask, string targetString)
        {
            if (string.IsNullOrEmpty(mask))
                return targetString;

            List<RegexSection> regexSections = new List<RegexSection>();
            StringBuilder sbReturn = new StringBuilder();
            int maskIndex = 0;
            int targetStringIndex = 0;

            try
            {
                //populate the sections list
                while (maskIndex < mask.Length)
                {
                    StringBuilder sb = new StringBuilder();
                    while (maskIndex < mask.Length && mask[maskIndex] != '[')
                    {
                        sb.Append(mask[maskIndex++]);
                    }

                    if (sb.Length > 0)
                    {
                        regexSections.Add(new RegexSection(new List<char>(sb.ToString().ToCharArray()), true));
                    }

                    if (maskIndex < mask.Length && mask[maskIndex++] == '[')
                    {
                        List<char> chars = new List<char>();

                        char previousChar = ' ';
                        //process the mask chars
                        while (maskIndex < mask.Length && mask[maskIndex] != ']')
                        {
                            // A '-' is not added itself; the character after it extends the set
                            // from the last added character up to itself, so [a-c] holds a, b and
                            // c. A descending range such as [c-a] adds only c, and a trailing '-'
                            // as in [a-] leaves only a.
                            char curChar = mask[maskIndex++];

                            //if a - is in the mask...
                            if (previousChar == '-')
                            {
                                //if the current char index is > than the
                                //previous char and there is a char before previous char
                                if (curChar > previousChar && chars.Count > 0)
                                    for (char chIndex = (char)(chars[chars.Count - 1] + 1);
                                        chIndex <= curChar; ++chIndex)
                                        chars.Add(chIndex);
                            }
                            else if (curChar != '-')
                            {
                                chars.Add(curChar);
                            }

                            previousChar = curChar;
                        }

                        // If the mask ends before ']', this index is past the end and the
                        // exception makes the method return targetString.
                        if (mask[maskIndex++] == ']')
                        {
                            //read counts

                            int minChars = 1;
                            // Parsing leaves the first number in maxChars and the second in
                            // minChars, and the constructor call below passes them swapped, so the
                            // section's MinChars is the first number and MaxChars the second.
                            // Results: none gives 0 and 1, {3} gives 3 and 3, {2,5} gives 2 and 5,
                            // {2,} gives 2 and int.MaxValue, {,4} gives 0 and 4, * gives 0 and
                            // int.MaxValue.
                            int maxChars = -1;

                            if (maskIndex < mask.Length && mask[maskIndex] == '{')
                            {
                                ++maskIndex;

                                StringBuilder sbCount = new StringBuilder();
                                string minCountString = string.Empty;
                                string maxCountString = string.Empty;
                                bool foundComma = false;

                                while (maskIndex < mask.Length && mask[maskIndex] != '}')
                                {
                                    char curChar = mask[maskIndex++];
                                    // Only digits and commas count; any other character inside the
                                    // braces is ignored, and the loop also stops at the mask's end
                                    // when no '}' follows.
                                    if (char.IsNumber(curChar))
                                    {
                                        sbCount.Append(curChar);
                                    }
                                    else if (curChar == ',')
                                    {
                                        maxCountString = sbCount.ToString();
                                        sbCount.Clear();
                                        foundComma = true;
                                    }
                                }
                                if (maskIndex < mask.Length && mask[maskIndex] == '}')
                                {
                                    ++maskIndex;
                                }

                                if (!foundComma)
                                {
                                    maxCountString = sbCount.ToString();
                                }

                                // A number too large for int fails TryParse, which sets the value
                                // to 0.
                                if (maxCountString.Length > 0)
                                    int.TryParse(maxCountString, out maxChars);

                                if (foundComma)
                                {
                                    if (sbCount.Length > 0)
                                    {
                                        minCountString = sbCount.ToString();
                                        int.TryParse(minCountString, out minChars);
                                    }
                                    else
                                    {
                                        minChars = int.MaxValue;
                                    }
                                }
                                else
                                {
                                    minChars = maxChars;
                                }
                            }
                            else if (maskIndex < mask.Length && mask[maskIndex] == '*')
                            {
                                minChars = int.MaxValue;
                                ++maskIndex;
                            }

                            regexSections.Add(new RegexSection(chars, maxChars > -1 ? maxChars : 0, minChars));
                        }
                    }
                }

                // Second phase: emit literals, and fill each character section from the input in
                // order.
                for (int i = 0; i < regexSections.Count; ++i)
                {
                    RegexSection regSection = regexSections[i];
                    if (regSection.DisplayMaskChars)
                    {
                        sbReturn.Append(regSection.MaskChars.ToArray());
                    }
                    else
                    {
                        // Sum of MinChars over all later sections, literals counting 0; once this
                        // section has its own minimum, it stops when no more characters remain
                        // than this sum. Example: [a-z]*[0-9]{2} on ab12 keeps 2 back, so the
                        // first section stops after ab.
                        int minCharsForSection = RecurGetMinChars(i + 1, regexSections);
                        for (uint nIndex = 0; nIndex < regSection.MaxChars; ++nIndex)
                        {
                            if (targetStringIndex >= targetString.Length)
                                break;

                            //if we are outside the min number of chars
                            //move on
                            if (regSection.MinChars != null && nIndex >= regSection.MinChars)
                            {
                                //if there is another section after this 
                                //and we don't have the required characters for the next section, move on
                                if (targetStringIndex + minCharsForSection >= targetString.Length)
                                    break;
                            }

                            //get the next char that matches
                            while (targetStringIndex < targetString.Length)
                            {
                                // Input characters outside the set are consumed and dropped while
                                // searching; if none matches before the end, nothing is added and
                                // the next iteration stops.
                                char curChar = targetString[targetStringIndex++];
                                if (regSection.MaskChars.Contains(curChar))
                                {
                                    sbReturn.Append(curChar);

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Covers both phases, such as an unclosed '[' or a null targetString reaching a
                // character section.
                return targetString;
            }

            return sbReturn.ToString();
        }

        /// <summary>
        /// Recursive sum of MinChars from sectionIndex to the end, with null counted as 0 and 0
        /// past the end; recursion depth equals the number of sections left.
        /// </summary>
        private static int RecurGetMinChars(int sectionIndex, List<RegexSection> regexSections)
        {
            if (sectionIndex >= regexSections.Count)
            {
                return 0;
            }
            else
            {
                int min = 0;
                if (regexSections[sectionIndex].MinChars != null) min = regexSections[sectionIndex].MinChars.Value;
                return min + RecurGetMinChars(sectionIndex + 1, regexSections);
            }
        }
    }
}
