/*
 * Static string helpers built over NativeStringUtility: splitting, substrings, URL parsing,
 * comparison, templated replacement, truncation, name splitting and base64url decoding. The
 * methods share no state except the registered string provider and the lazily built set of
 * characters that disqualify a last-name part. The URL helpers work by locating markers such as
 * the question mark, hash, scheme separator and first slash. When a marker is missing they return
 * null or an empty string, so callers must check the result.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics
{
   public class CPStringUtility
   {
       private static CPStringResourceProvider _stringProvider;


        /// <summary>
        /// Holds a single static provider; each call replaces the previous one.
        /// </summary>
        public static void  RegisterStringProvider( CPStringResourceProvider provider )
        {
            _stringProvider = provider;
        }

		public static CPStringResourceProvider StringProvider {get { return _stringProvider; }}

		/// <summary>
		/// delimiters must hold at least one entry. Splitting a;b,c with comma and semicolon as
		/// delimiters first rewrites the text to a,b,c and then splits on the comma, giving a, b
		/// and c.
		/// </summary>
		public static string[] SplitString(string text, string[] delimiters)
		{
			// Currently you can only split on one character. Here we replace the other end characters with the first one and split on the first one
			string firstDel = delimiters[0];
			for (int i = 1; i < delimiters.Length; i++)
			{
				text = text.Replace(delimiters[i], firstDel);
			}
			return NativeStringUtility.Split(text, firstDel);
		}

		/// <summary>
		/// Takes everything from startIndex to the end by passing the remaining length.
		/// </summary>
		public static string Substring(string text, int startIndex)
		{
			return NativeStringUtility.Substring(text, startIndex, text.Length - startIndex);
		}

		public static string Substring(string text, int startIndex, int length)
		{
			return NativeStringUtility.Substring(text, startIndex, length);
		}
		public static string GenerateUniquieID()
		{
			return NativeStringUtility.GenerateUID();
		}

		public static CPDictionary GetQueryParametersDictionary( string urlString )
		{
			return GetQueryParametersDictionary(urlString, true);
		}

		/// <summary>
		/// Splits the query on ampersands and each pair at its first equals sign. For
		/// h/p?a=1&amp;b&amp;c=x=y#f the query is a=1&amp;b&amp;c=x=y, which gives a as 1, b as an
		/// empty string and c as x=y. A repeated key keeps its last value, and decoding, when on,
		/// applies to both key and value. A URL with no query yields an empty dictionary rather
		/// than null.
		/// </summary>
		public static CPDictionary GetQueryParametersDictionary( string urlString, bool decode)
		{            
			CPDictionary qpDict = new CPDictionary();

			string queryString = GetQueryString( urlString );

			if (queryString == null || queryString.Length == 0)
			{
				return qpDict;
			}

			string[] pairs = NativeStringUtility.Split(queryString, "&");

			foreach ( string pair in pairs)
			{
				// Look for an =
				int idx = NativeStringUtility.IndexOf(pair, "=");

				string key = idx < 0 ? pair : NativeStringUtility.SubstringToIndex(pair, 0, idx);
				string val = idx < 0 ? "" : NativeStringUtility.SubstringToIndex(pair, idx + 1, pair.Length);

				qpDict[decode ? NativeStringUtility.URLDecodeString(key) : key] = decode ? NativeStringUtility.URLDecodeString(val): val;
			}
			return qpDict;
		}
		/// <summary>
		/// Returns the text between the first question mark and the first hash after it. A URL
		/// without a question mark gives null, and one ending in a question mark gives an empty
		/// string.
		/// </summary>
		public static string GetQueryString( string urlString)
		{
			if (urlString == null)
			{
				return null;
			}

			// Find all after first ?
			int idx = NativeStringUtility.IndexOf(urlString, "?");

			if ( idx < 0)
			{
				return null;
			}

			string afterQM = Substring(urlString, idx+1);

			// Find #
			int fragIdx = NativeStringUtility.IndexOf(afterQM,"#");

			if ( fragIdx < 0)
			{
				return afterQM;
			}

			return NativeStringUtility.SubstringToIndex(afterQM, 0, fragIdx);
		}

		public static string GetURLAuthority( string urlString )
		{
			if ( urlString == null )
			{
				return null;
			}

			string sep = "://";

			int schemeIdx = NativeStringUtility.IndexOf(urlString, sep);

			if ( schemeIdx < 0)
			{
				return null;
			}

			int schemeEnd = schemeIdx + sep.Length;

			int afterSchemaIdx = NativeStringUtility.IndexOf(urlString, "/", schemeEnd);

			if ( afterSchemaIdx >= 0)
			{
				return NativeStringUtility.SubstringToIndex(urlString, schemeEnd, afterSchemaIdx);
	        }
			else
			{
				return Substring(urlString, schemeEnd);
			}
		}
		
		public static string GetPathFromURI( string urlString )
		{
			if ( urlString == null )
			{
				return null;
			}

			string sep = "://";

			int schemeIdx = NativeStringUtility.IndexOf(urlString, sep);

			if ( schemeIdx < 0 )
			{
				return null;
			}

			int schemeEnd = schemeIdx + sep.Length;

			int afterSchemaIdx = NativeStringUtility.IndexOf(urlString, "/", schemeEnd);

			if ( afterSchemaIdx >= 0)
			{
				return Substring(urlString, afterSchemaIdx);
			}
			else
			{
				return null;
			}
		}

        public static string GetPathFromURL(string urlString)
        {
            int schemeEnd = "https://".Length;
            
            string schemeTrimmed = CPStringUtility.Substring(urlString, schemeEnd);

            int endOfHost = NativeStringUtility.IndexOf(schemeTrimmed, "/");
            if (endOfHost < 0)
            {
                return "";
            }

            int queryIdx = NativeStringUtility.IndexOf(schemeTrimmed, "?");
            if (queryIdx < 0)
            {
                return CPStringUtility.Substring(schemeTrimmed, endOfHost);
            }
            return NativeStringUtility.SubstringToIndex(schemeTrimmed, endOfHost, queryIdx);
         }

        public static string URLByRemovingPath(string urlString)
        {
		    if ( urlString == null )
		    {
			    return null;
		    }

		    int schemeEnd = "https://".Length;

		    int afterSchemaIdx = NativeStringUtility.IndexOf(Substring(urlString, schemeEnd), "/");
		    if ( afterSchemaIdx < 0)
		    {
			    return urlString;
	        }
		    else
		    {
			    return NativeStringUtility.Substring(urlString, 0, afterSchemaIdx + schemeEnd);
		    }
        }
		public static bool IsNumeric(string value)
		{
			return NativeStringUtility.IsNumeric(value);
		}

        /// <summary>
        /// Builds the result by repeated concatenation; a count of zero or less gives an empty
        /// string.
        /// </summary>
        public static string Repeat(string str, int count)
        {
            string ret = "";
            for (int i = 0; i < count; i++)
            {
                ret = ret + str;
            }
            return ret;
        }

        public static bool IsNullOrEmpty(string str)
        {
            return str == null || str.Length == 0;
        }

        /// <summary>
        /// Whitespace-only strings count as blank here, unlike in IsNullOrEmpty.
        /// </summary>
        public static bool IsBlank(string str)
        {
            return str == null || NativeStringUtility.Trim(str).Length == 0;
        }

        public static string EnsureSchemeForWWWUrl(string url)
        {
            if (IsWWWUrlWithNoScheme(url))
            {
                url = "http://" + url;
            }
            return url;
        }

        public static bool IsWWWUrlWithNoScheme(string url)
        {
            if (IsNullOrEmpty(url))
            {
                return false;
            }

            url = url.ToLower();
            if (NativeStringUtility.StartsWith(url, "www."))
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// A leading at sign is rejected here, before the native validator is consulted.
		/// </summary>
		public static bool IsValidEmailAddress(string s)
		{
			if (IsNullOrEmpty(s) == true)
			{
				return false;
			}

			if (NativeStringUtility.StartsWith(s, "@"))
			{
				return false;
			}

			return NativeStringUtility.IsValidEmailAddress(s);
		}

		/// <summary>
		/// Compares the dot-separated parts numerically, left to right, so 1.10 is greater than
		/// 1.9. When one version has extra parts, they decide the result only if one of them is
		/// nonzero: 1.2 and 1.2.0 are equal, while 1.2 against 1.2.1 gives -1 because the longer
		/// array is v2.
		/// </summary>
		public static int CompareVersionString(string v1, string v2)
		{
			string[] arr1 = NativeStringUtility.Split(v1, ".");
			string[] arr2 = NativeStringUtility.Split(v2, ".");

			int minCount = arr1.Length < arr2.Length ? arr1.Length : arr2.Length;

			for (int i = 0; i < minCount; ++i)
			{
				int val1 = NativeStringUtility.ConvertToInt(arr1[i], 0);
				int val2 = NativeStringUtility.ConvertToInt(arr2[i], 0);

				if (val1 < val2)
				{
					return -1;
				}

				if (val1 > val2)
				{
					return 1;
				}
			}
    
			string[] largerArray = arr1.Length > arr2.Length ? arr1 : arr2;

			// The input arrays formatted from version properties, that last value probably (not necessarily) doesn't exist, so skip it
			for (int i = minCount; i < largerArray.Length; ++i)
			{
				if (NativeStringUtility.ConvertToInt(largerArray[i], 0) != 0 )
				{
					return (largerArray == arr2) ? - 1 : 1;
				}
			}

			return 0;
		}

		//returns true if val1 is equal to val2 or if both are null.
		//returns false otherwise.
		public static bool AreStringsEqual(string val1, string val2)
		{
			if (val1 == null)
				return val2 == null;

			if (val2 == null)
				return false;

			// Uses string.Equals, which compares ordinally and is case-sensitive.
			return val1.Equals(val2);
		}

		//returns true if val1 is equal to val2. if both are null or empty also returns true.
		//returns false otherwise in other cases.
		public static bool AreStringsEqualTreatNullsAndEmptyAsEquals(string val1, string val2)
		{
			// Null and empty are treated as the same value: null against an empty string gives
			// true, and null against a non-empty string gives false.
			if (val1 == null)
				return IsNullOrEmpty(val2);

			if (val2 == null)
				return IsNullOrEmpty(val1);

			return val1.Equals(val2);
		}

		public static string UpdateStringWithParams( string original, string param1)
		{
			return NativeStringUtility.Replace(original, "%1", param1);
		}

		/// <summary>
		/// Substitutions run in order, %1 first, so any %2 appearing inside param1 is itself
		/// replaced by param2 in the next step.
		/// </summary>
		public static string UpdateStringWithParams( string original, string param1, string param2)
		{
			return  NativeStringUtility.Replace(UpdateStringWithParams(original, param1), "%2", param2);
		}

		public static string UpdateStringWithParams( string original, string param1, string param2, string param3)
		{
			return NativeStringUtility.Replace(UpdateStringWithParams(original, param1, param2), "%3", param3);
		}

		public static string UpdateStringWithParams( string original, string param1, string param2, string param3, string param4)
		{
			return NativeStringUtility.Replace(UpdateStringWithParams(original, param1, param2, param3), "%4", param4);
		}

		/// <summary>
		/// A value longer than maxLength keeps maxLength minus 3 characters so the ellipsis fits: a
		/// 10-character value with maxLength 8 keeps 5 characters plus the three dots, 8 in all.
		/// Quotation marks, when requested, are added around that result and are not counted in
		/// maxLength. Null or empty input is returned as is.
		/// </summary>
		public static string Truncate(string value, int maxLength, bool showEllipsis, bool encloseInQuotationMarks)
		{
			if (IsNullOrEmpty(value))
			{
				return value;
			}

			string result = null;
			if (value.Length <= maxLength)
			{
				result = value;
			}
			else
			{
				result = Substring(value, 0, maxLength-3);
			}

			if (showEllipsis)
			{
				result = result + "...";
			}

			string final = result;
			if (encloseInQuotationMarks)
			{
				// Enclose in double quotation marks
				final = "\"" + result + "\"";
			}

			return final;
		}

		/// <summary>
		/// Rebuilds the string from the part before index, the new character and the part after it:
		/// abc with index 1 and X gives aXc. Index 0 skips the prefix, and the last index skips the
		/// suffix.
		/// </summary>
		public static string UpdateCharacterAtIndex(string val, int index, char c)
		{
			string research = "";
			if (index > 0)
			{
				research = NativeStringUtility.Substring(val, 0, index);
			}

			research += NativeStringUtility.CharToString(c);

			int size = val.Length;

			if (index < size - 1)
			{
				research += NativeStringUtility.Substring(val, index + 1, size - index - 1);
			}

			return research;
		}

		/// <summary>
		/// Only the first character is uppercased, through string.ToUpper with the current culture;
		/// the rest is left as is.
		/// </summary>
		public static string Capitalize(string val)
		{
			if (IsNullOrEmpty(val))
			{
				return val;
			}

			string part1 = Substring(val, 0, 1).ToUpper();
			string part2 = NativeStringUtility.Substring(val, 1, val.Length-1);

			return part1 + part2;
		}

		public static string StripNewLines(string val)
		{
			// Carriage Return line feeds are converted into multiple paragraphs in native code. 
			// This code will replace carriage return line feeds or just line feeds with spaces
			if (val != null && val.Contains("\n"))
			{
				// The carriage return and line feed pair must be replaced before lone line feeds;
				// otherwise each such line break would leave a carriage return in front of the
				// space. A lone carriage return in text with no line feed is left untouched.
				val = val.Replace("\r\n", " ");
				val = val.Replace("\n", " ");
			}
			return val;
		}

		/// <summary>
		/// Returns the first space-separated part without trimming; null input gives null.
		/// </summary>
		public static string ResolveFirstName(string name)
		{
			if ( name != null)
			{
				string[] nameParts = NativeStringUtility.Split(name, " ");
				if (nameParts.Length > 0)
				{
					return nameParts[0];
				}
			}
			return null;
		}

		/// <summary>
		/// Lazily built set of leading characters, used only through its keys, that mark a trailing
		/// part such as (Users) as not being a last name.
		/// </summary>
		private static CPDictionary _invalidStartNameChars = null;
		/// <summary>
		/// Trims the name, splits it on spaces and normally returns the last part. With three or
		/// more parts, a last part starting with an open parenthesis, bracket or dot is replaced by
		/// the second part: Ann Lee (Users) gives Lee. Names with two parts are never checked, and
		/// a single word gives null.
		/// </summary>
		public static string ResolveLastName( string name)
		{
			if ( name != null )
			{
				name = NativeStringUtility.Trim(name);			
				string[] nameParts = NativeStringUtility.Split(name, " ");
				int c = nameParts.Length;

				if ( c > 1)
				{
					string lastName = nameParts[c-1];

					if (c > 2)
					{
						// If the last element in the name is for instance "(Users)", -
						// don't output it as the last name, but the second element
						if (_invalidStartNameChars == null )
						{
							_invalidStartNameChars = new CPDictionary();
							_invalidStartNameChars["("] = "";
							_invalidStartNameChars["["] = "";
							_invalidStartNameChars["."] = "";
						}

						string firstChar = NativeStringUtility.Substring(lastName, 0, 1);

						if (NativeDictionaryUtility.ContainsKey(_invalidStartNameChars, firstChar))
						{
							lastName = nameParts[1];
						}
					}

					return lastName;
				}
			}
			return null;
		}
	    /// <summary>
	    /// Maps the URL-safe alphabet back to standard base64, underscore to slash and dash to
	    /// plus, then pads with equals signs to a multiple of four: an input of length 10 gets two.
	    /// </summary>
	    public static byte[] Base64UrlDecode( string s)
	    {
            s = NativeStringUtility.Replace(s, "_", "/");
            s = NativeStringUtility.Replace(s, "-", "+");

            int padLength = s.Length % 4;

            if ( padLength > 0)
            {
                s = s + CPStringUtility.Repeat("=", 4 - padLength);
            }

		    return NativeStringUtility.Base64Decode(s);
	    }
    }
}
