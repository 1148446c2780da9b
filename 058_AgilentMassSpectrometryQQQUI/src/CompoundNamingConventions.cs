using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	/// <summary>
	/// A class to hold the standard syntaxes for compound names. This
	/// code is no rocket surgery; it is simply static methods for
	/// parsing and constructing compound names.
	///
	/// The current syntax is:
	/// CMPD_NAME&lt;TAG:VALUE&gt;
	/// Where CMPD_NAME is an arbitrary expression and 0 or more
	/// tags+values follow it.  The "&lt;" or "&gt;" characters are immediately follows each other,
	/// with no whitespace between them.
	///
	/// Example:
	///		MyMajestaticCompound&lt;blah1:000area&gt;&lt;blah2:_/so bliss=3294&gt;
	///
	/// Tags can be used to encode any data or meta data desired
	/// (names are case-insensitive).
	///
	///		&lt;Istd:x&gt;
	///
	/// Specifies that this compound is used as a reference standard.
	/// The value must be the name of the ISTD. For example, if
	/// you have a compound "Glutarap" that uses the internal standard
	/// ISTD_GLUTARAP, then the compound must be named
	///
	///		Glutarap&lt;Istd:ISTD_GLUTARAP&gt;
	///
	/// The CompoundNamingConventions class below can be used to
	/// parse and construct such names.
	///
	/// </summary>
	class CompoundNamingConventions
	{
        public static string COMPOUNDNAME_TAG_START			= "<";
        public static string COMPOUNDNAME_TAG_CLOSE			= ">";
        public static string COMPOUNDNAME_TAG_SEP				= ":";
        public static string COMPOUNDNAME_TAG_ISTD			=		"istd";
        public static string COMPOUNDNAME_TAG_QUALIFIER	=		"q";
        public static string COMPOUNDNAME_TAG_GROUP			=		"g";

		/// <summary>
		/// On success nStart indexes the first value character after "&lt;tag:" and nEnd indexes
		/// the next "&gt;". Only the first matching tag counts, and the tag match ignores case.
		/// </summary>
		static bool getStartEnd(string compoundName, string tag, out int nStart, out int nEnd)
		{
			nStart = -1;
			nEnd = -1;
			tag = COMPOUNDNAME_TAG_START + tag + COMPOUNDNAME_TAG_SEP;
			nStart = compoundName.IndexOf(tag, StringComparison.CurrentCultureIgnoreCase);
			if (nStart < 0)
			{
				return false;
			}
			nStart = nStart + tag.Length;
			nEnd = compoundName.IndexOf(COMPOUNDNAME_TAG_CLOSE, nStart, StringComparison.CurrentCultureIgnoreCase);
			if (nEnd < 0)
			{
				return false;
			}
			return true;
		}

		public class Tag
		{
			/// <summary>
			/// Returns the trimmed value, or empty when the tag is missing or has no closing
			/// bracket.
			/// </summary>
			public static string Get( string compoundName, string tag )
			{
				int nStart;
				int nEnd;
				if( !getStartEnd( compoundName, tag, out nStart, out nEnd ) )
				{
					return string.Empty;
				}
				string v = compoundName.Substring(nStart, nEnd-nStart );
				return v.Trim();
			}

			public static string Add( string compoundName, string tag, string value )
			{
				int nStart;
				int nEnd;
				string prefix = COMPOUNDNAME_TAG_START + tag + COMPOUNDNAME_TAG_SEP;
				// An existing tag is cut out whole, with its prefix and the closing bracket. The
				// new tag is then always appended at the end, so the tag order can change.
				if( getStartEnd( compoundName, tag, out nStart, out nEnd ) )
				{
					int tagStart = nStart - prefix.Length;
					compoundName = compoundName.Remove(tagStart, nEnd - tagStart + COMPOUNDNAME_TAG_CLOSE.Length);
				}
				// Example: Add("X<istd:A>", "istd", "B") gives "X<istd:B>".
				return compoundName + prefix + value + COMPOUNDNAME_TAG_CLOSE;
			}

			/// <summary>
			/// The whole tag is cut out, with its prefix and the closing bracket.
			/// When the tag is missing, the name is returned unchanged.
			/// </summary>
			public static string Remove( string compoundName, string tag )
			{
				int nStart;
				int nEnd;
				if( !getStartEnd( compoundName, tag, out nStart, out nEnd ) )
				{
					return compoundName;
				}
				int tagStart = nStart - (COMPOUNDNAME_TAG_START + tag + COMPOUNDNAME_TAG_SEP).Length;
				return compoundName.Remove(tagStart, nEnd - tagStart + COMPOUNDNAME_TAG_CLOSE.Length);
			}
		}

		public class ISTD
		{
			public static string Get(string compoundName)
			{
				return Tag.Get(compoundName, COMPOUNDNAME_TAG_ISTD);
			}

			public static string Add(string compoundName, string istdName)
			{
				return Tag.Add(compoundName, COMPOUNDNAME_TAG_ISTD, istdName);
			}

			public static string Remove(string compoundName)
			{
				return Tag.Remove(compoundName, COMPOUNDNAME_TAG_ISTD);
			}
		}

		public class Group
		{
			public static string Get(string compoundName)
			{
				return Tag.Get(compoundName, COMPOUNDNAME_TAG_GROUP);
			}

			public static string Add(string compoundName, string groupName)
			{
				return Tag.Add(compoundName, COMPOUNDNAME_TAG_GROUP, groupName);
			}

			public static string Remove(string compoundName)
			{
				return Tag.Remove(compoundName, COMPOUNDNAME_TAG_GROUP);
			}
		}

		public class HeavyLight
		{
			/// <summary>
			/// Strips every "_Heavy" and "_Light" anywhere in the name, not only at the end, and
			/// the match is case-sensitive.
			/// </summary>
			public static string Get( string compoundName )
			{
				string n = compoundName.Replace( "_Heavy", string.Empty );
				n = n.Replace( "_Light", string.Empty );
				return n;
			}


		}
	}
}
