using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// This class console several conventions used in methods to define some properties about compounds.
    /// Compound's name is stored in the method as compound name followed by an xml piece containing information.
    /// This class defines methods to read this info from compound names.
    public class CompoundNamingConventions
    {
        /// String used to identify start of a tag in the name which contains specialized info. Example "<" in "D7-Id_Endo<istd:D6-d_Endo>"
        public static string COMPOUNDNAME_TAG_START = "<";

        /// String used to identify end of a tag in the name which contains specialized info. Example ">" in "D7-Id_Endo<istd:D6-d_Endo>"
        public static string COMPOUNDNAME_TAG_CLOSE = ">";

        /// String used to separate tagname from value. Example ":" in "D7-Id_Endo<istd:D6-d_Endo>"
        public static string COMPOUNDNAME_TAG_SEP = ":";

        /// String used to identify the tag in ISTD tags. Example "istd" in "D7-Id_Endo<istd:D6-d_Endo>"
        public static string COMPOUNDNAME_TAG_ISTD = "istd";

        /// String used to identify the tag in Qualifier tags. Example "q" in "D7-Id_Endo - OH Id_Endo Acetate<(q):OH Id-?-Endo Acetate>"
        public static string COMPOUNDNAME_TAG_QUALIFIER = "q";

        /// String used to identify the tag in Group tags. Example "g" in "Codeine-6-glucuronide<g:Codeine",
        public static string COMPOUNDNAME_TAG_GROUP = "g";

        /// Utility class which provides methods to read/write collapse tags in compoundnames
        internal class Tag
        {
            /// Gets value corresponding to specified tagname from the compoundname. Returns empty string if tag/value is not present.
            public static string Get(string compoundName, string tag)
            {
                int nStart, nEnd;
                if (!getStartEnd(compoundName, tag, out nStart, out nEnd))
                    return string.Empty;

                // Only the value between "<tag:" and ">" is returned, trimmed. The tag name and
                // the delimiters are never part of it.
                string sTag = compoundName.Substring(nStart, nEnd - nStart);
                return sTag.Trim();
            }

            /// Adds new tag/value pair to compound name at the end. If tagname is pre-existing, it replaces the old tagvalue.
            public static string Add(string compoundName, string tag, string value)
            {
                // If tag is pre-existing, replace its value
                int startIndex, endIndex;
                // Replacing reuses the existing delimiters and swaps only the text between them,
                // so the tag keeps its original spelling and case. The new value goes in as given,
                // untrimmed.
                if (getStartEnd(compoundName, tag, out startIndex, out endIndex))
                {
                    return compoundName.Substring(0, startIndex) + value + compoundName.Substring(endIndex);
                }

                // A new tag is appended right after the last character. For example, "Codeine"
                // with tag "g" and value "Opiates" gives "Codeine<g:Opiates>".
                compoundName += COMPOUNDNAME_TAG_START + tag + COMPOUNDNAME_TAG_SEP + value + COMPOUNDNAME_TAG_CLOSE;
                return compoundName;
            }

            /// Removes tag/value from compound name and returns resulting string
            public static string Remove(string compoundName, string tag)
            {
                int nStart, nEnd;
                // When the tag is absent or has no closing ">", the name is returned unchanged.
                if (!getStartEnd(compoundName, tag, out nStart, out nEnd))
                    return compoundName;

                // The whole tag is cut, from "<tag:" to ">". So "X<istd:Y>" becomes "X".
                int nTagStart = nStart - (COMPOUNDNAME_TAG_START + tag + COMPOUNDNAME_TAG_SEP).Length;
                return compoundName.Remove(nTagStart, nEnd + COMPOUNDNAME_TAG_CLOSE.Length - nTagStart);
            }
        }

        /// <summary>
        /// Locates the value of a tag. On success, nStart is the first index after "&lt;tag:" and
        /// nEnd is the index of the first "&gt;" after it. For "D7-Id_Endo&lt;istd:D6-d_Endo&gt;"
        /// with "istd", "&lt;istd:" is at 10, nStart is 16 and nEnd is 25, giving "D6-d_Endo". When
        /// this returns false, the indices must not be used.
        /// </summary>
        private static bool getStartEnd(string compoundName, string tag, out int nStart, out int nEnd)
        {
            nStart = -1;
            nEnd = -1;

            // Including the separator in the search keeps "g" from matching a tag such as
            // "<group:".
            tag = COMPOUNDNAME_TAG_START + tag + COMPOUNDNAME_TAG_SEP;
            // The search ignores case and finds only the first occurrence. So "<ISTD:" matches
            // "istd", and a second copy of the same tag is never seen.
            nStart = compoundName.IndexOf(tag, StringComparison.CurrentCultureIgnoreCase);
            // No tag
            if (nStart < 0)
                return false;

            nStart = nStart + tag.Length;

            nEnd = compoundName.IndexOf(COMPOUNDNAME_TAG_CLOSE, nStart, StringComparison.CurrentCultureIgnoreCase);
            // No closing tag
            if (nEnd < 0)
                return false;

            return true;
        }

        /// Utility class which provides methods to read/write ISTD tags in compoundnames
        public class ISTD
        {
            /// Gets value of ISTD tag from compound name
            public static string Get(string compoundName)
            {
                return CompoundNamingConventions.Tag.Get(compoundName, COMPOUNDNAME_TAG_ISTD);
            }

            /// Adds ISTD tag to compound name and returns resulting string. If pre-existing ISTD tag is present, it is replaced.
            public static string Add(string compoundName, string istdName)
            {
                return CompoundNamingConventions.Tag.Add(compoundName, COMPOUNDNAME_TAG_ISTD, istdName);
            }

            /// Removes ISTD tag from compound name and returns resulting string
            public static string Remove(string compoundName)
            {
                return CompoundNamingConventions.Tag.Remove(compoundName, COMPOUNDNAME_TAG_ISTD);
            }
        }

        /// Utility class which provides methods to read/write group tags in compoundnames
        public class Group
        {
            /// Gets value of group tag from compound name
            public static string Get(string compoundName)
            {
                return CompoundNamingConventions.Tag.Get(compoundName, COMPOUNDNAME_TAG_GROUP);
            }

            /// Adds group tag to compound name and returns resulting string. If pre-existing group tag is present, it is replaced.
            public static string Add(string compoundName, string groupName)
            {
                return CompoundNamingConventions.Tag.Add(compoundName, COMPOUNDNAME_TAG_GROUP, groupName);
            }

            /// Removes group tag from compound name and returns resulting string
            public static string Remove(string compoundName)
            {
                return CompoundNamingConventions.Tag.Remove(compoundName, COMPOUNDNAME_TAG_GROUP);
            }
        }

        /// Utility class which provides methods to read heavy and light variations of a compound. We assume following convention for this in compound names:
        ///     <CompoundName>_Heavy for heavy variation of a compound
        ///     <CompoundName>_Light for light variation of the compound
        public class HeavyLight
        {
            /// Gets the general name of the compound without the Heavy or Light tags: i.e., Amitriptyline_Light -> Amitriptyline, Amitriptyline_Heavy -> Amitriptyline
            public static string Get(string compoundName)
            {
                // Every occurrence anywhere in the name is removed, not only a suffix, and the
                // match is case-sensitive. "Amitriptyline_Heavy_IS" gives "Amitriptyline_IS",
                // while "Amitriptyline_heavy" is unchanged.
                string sCompoundName = compoundName.Replace("_Heavy", string.Empty);
                sCompoundName = sCompoundName.Replace("_Light", string.Empty);
                return sCompoundName;
            }
        }
    };
}
