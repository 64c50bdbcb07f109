using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace ZallaFen {
	/// <summary>
	/// Walks through strings
	/// </summary>
	public class StringUtilities {
		#region String Replacement
		/// <summary>
		/// Case Insensitively replaces a char with another char
		/// </summary>
		/// <param name="val"></param>
		/// <param name="charToReplace"></param>
		/// <param name="replacement"></param>
		/// <returns></returns>
		public static string CaseInsenstiveReplace (string val, char charToReplace, char replacement) {
			// The char is escaped, so metacharacters such as '.' or '*' match only the literal char.
			Regex r = new Regex (Regex.Escape (charToReplace.ToString ()), RegexOptions.IgnoreCase | RegexOptions.Multiline);
			return r.Replace (val, replacement.ToString ());
		}

		/// <summary>
		/// Case Insensitively replaces a string with another string
		/// </summary>
		/// <param name="val"></param>
		/// <param name="stringToReplace"></param>
		/// <param name="replacement"></param>
		/// <returns></returns>
		public static string CaseInsenstiveReplace (string val, string stringToReplace, string replacement) {
			// Both texts are taken literally: characters like '(' or '.' match only themselves, and
			// a '$' in the replacement is no group reference.
			Regex r = new Regex (Regex.Escape (stringToReplace), RegexOptions.IgnoreCase | RegexOptions.Multiline);
			return r.Replace (val, replacement.Replace ("$", "$$"));
		}

		/// <summary>
		/// Replaces the first occourance of a char
		/// </summary>
		/// <param name="val"></param>
		/// <param name="charToReplace"></param>
		/// <param name="replacement"></param>
		/// <returns></returns>
		public static string ReplaceFirst (string val, string stringToReplace, string replacement) {
			// Only the first match is replaced because of the count of 1 passed to Replace. Both
			// texts are taken literally and case-sensitive, as in ReplaceLast.
			Regex r = new Regex (Regex.Escape (stringToReplace), RegexOptions.Multiline);
			return r.Replace (val, replacement.Replace ("$", "$$"), 1);
		}
		public static string ReplaceFirst (string val, char charToReplace, char replacement) {
			// The char is escaped, so a metacharacter char is matched literally.
			Regex r = new Regex (Regex.Escape (charToReplace.ToString ()), RegexOptions.Multiline);
			return r.Replace (val, replacement.ToString (), 1);
		}

		/// <summary>
		/// Replaces the last occourance of a char that matches the char sent in
		/// </summary>
		/// <param name="val"></param>
		/// <param name="charToReplace"></param>
		/// <param name="replacement"></param>
		/// <returns></returns>
		public static string ReplaceLast (string val, char charToReplace, char replacement) {
			// Get the index of the last occourance
			int i = val.LastIndexOf (charToReplace);

			// Return the default if nothing matches
			if (i < 0)
				return val;

			// Put it all back together!
			StringBuilder sb = new StringBuilder (val.Length);
			sb.Append (val.Substring (0, i));
			sb.Append (replacement);
			// Takes everything after the replaced char; for "a.b.c" with '.', i is 3 and this
			// appends "c".
			sb.Append (val.Substring (i + 1, val.Length - i - 1));
			return sb.ToString ();
		}
		/// <summary>
		/// Replaces the last occourance of a string that matches the string sent in
		/// </summary>
		/// <param name="val"></param>
		/// <param name="charToReplace"></param>
		/// <param name="replacement"></param>
		/// <returns></returns>
		public static string ReplaceLast (string val, string stringToReplace, string replacement) {
			// Get the index of the last occourance
			int i = val.LastIndexOf (stringToReplace);

			// Return the default if nothing matches
			if (i < 0)
				return val;

			// Put it all back together!
			StringBuilder sb = new StringBuilder (val.Length - stringToReplace.Length + replacement.Length);
			sb.Append (val.Substring (0, i));
			sb.Append (replacement);
			// Skips the matched text; for "abcabc" replacing "bc" with "X", i is 4 and the result
			// is "abcaX".
			sb.Append (val.Substring (i + stringToReplace.Length, val.Length - i - stringToReplace.Length));
			return sb.ToString ();
		}

		/// <summary>
		/// Replaces a given length, starting at the given index, with the sent in word
		/// </summary>
		/// <param name="val"></param>
		/// <param name="index"></param>
		/// <param name="length"></param>
		/// <param name="replace"></param>
		/// <returns></returns>
		public static string ReplaceAt (string str, int index, int length, string replace) {
			// Math.Min clamps the removed span at the end of the string, so ("abc", 1, 10, "Z")
			// gives "aZ" instead of throwing.
			return str.Remove (index, Math.Min (length, str.Length - index)).Insert (index, replace);
		}

		/// <summary>
		/// Counts the occourances of a given char in a String
		/// </summary>
		/// <param name="val"></param>
		/// <param name="char2Count"></param>
		/// <returns></returns>
		public static int CountChars (string val, char char2Count) {
			// Split yields one more piece than separators, so "a,b,c" with ',' gives 3 pieces and
			// a count of 2.
			return val.Split (char2Count).Length - 1;
		}		
		#endregion

		#region Filtering

		public static bool IsNumeric (string val) {
			float numVal;

			// Parsing uses the current culture, so whether "1,5" counts as numeric depends on the
			// machine's decimal separator.
			bool isNum = float.TryParse (val, out numVal);

			return isNum;
		}

		/// <summary>
		/// Removes words from a sentence.
		/// </summary>
		/// <param name="val"></param>
		/// <param name="matches"></param>
		/// <returns></returns>
		public static string RemoveWords (string val, params string[] filterWords) {
			// A '\0' mask tells MaskWords to remove matches rather than mask them.
			return MaskWords (val, '\0', filterWords);
		}

		/// <summary>
		/// Removes words from a sentence and replaces them with the given mask per char.
		/// </summary>
		/// <param name="val"></param>
		/// <param name="matches"></param>
		/// <param name="mask"></param>
		/// <returns></returns>
		public static string MaskWords (string val, char mask, params string[] filterWords) {
			// Check if we are looking to mask or remove
			string maskText = string.Compare (mask.ToString (), '\0'.ToString (), false) == 0 ? string.Empty : mask.ToString ();
			
			// Create the mask text once
			string maskThis = maskText;

			// Walk through my list of replacement words and create a regex out of them
			foreach (string word in filterWords) {
				// Create my reg expression to replace with
				Regex r = new Regex (word, RegexOptions.IgnoreCase | RegexOptions.Multiline);

				// Check whether we should be using mask text or not (as it's an option in this method)
				if (maskText.Length > 0) {
					// Builds one mask char per char of the filter word, so "bad" with '*' is
					// replaced by "***" whatever the length of the actual match.
					for (int i = 1; i < word.Length; i++) {
						maskThis += maskText;
					}
				}

				// Replace with our regex
				val = r.Replace (val, maskThis);

				// Reset my mask text
				maskThis = maskText;
			}

			// Return our results
			return val;
		}
		#endregion

		#region Generation
		/// <summary>
		/// Given an int, and char, this will quickly fill in a string. This is most useful when you 
		/// need to create a certain length of mask or fill.
		/// </summary>
		/// <param name="Init">String to start off with</param>
		/// <param name="Count">How large should the filled string be?</param>
		/// <param name="Char">What do you want to fill in with?</param>
		/// <returns></returns>
		public static string Fill (string Init, int Count, char Char) {
			string szRet = "";
			try {
				// Use a string builder to speed things up a bit
				StringBuilder sb = new StringBuilder (Count);

				// add the initial string
				sb.Append (Init);

				// Fill in the rest of the area with our char
				if (Count > Init.Length) {
					// Appends only the shortfall; an Init already at or beyond Count is returned
					// unchanged, not shortened.
					sb.Append (Char, (Count - Init.Length));
				}

				// Return the filled string.
				szRet = sb.ToString ();
			}
			catch {}
			// Any failure, such as a null Init or a negative Count, yields an empty string instead
			// of an exception.
			return szRet;
		}
		#endregion

		#region String Length
		/// <summary>
		/// Truncates a string to a specific length
		/// </summary>
		/// <param name="s"></param>
		/// <param name="iChars"></param>
		/// <returns></returns>
		public static string Truncate(string s, int iChars) {
			// A zero or negative length leaves the string untouched.
			if (iChars > 0) {
				if (s.Length > iChars) {
					return (s.Substring(0, iChars));
				} else {
					return s;
				}
			} else {
				return s;
			}
		}
		public static string RemovePartString(string org, string delimiterLeft, string delimiterRight) {
			string sRemoved = org;
			try{
				int iLeft = org.IndexOf(delimiterLeft);
				// Searching for the right delimiter from iLeft finds the first one at or after the
				// left delimiter.
				int iRight = org.IndexOf(delimiterRight, iLeft);
				if (iRight > iLeft) {
					// Any exception here, such as a missing delimiter, makes the method return the
					// input unchanged.
					sRemoved = (org.Substring(0, iLeft) + org.Substring(iRight + delimiterRight.Length));
				}
				return sRemoved;
			} catch { 
				return org; 
			}
		}
		#endregion

		#region Padding
		/// <summary>
		/// Pads a value to a given width using the pad value
		/// </summary>
		/// <example>PadLeft("Test", "#", 10);
		/// Result would be: "Test######"
		/// </example>
		/// <param name="val"></param>
		/// <param name="pad"></param>
		/// <param name="totalWidth"></param>
		/// <returns></returns>
		public static string PadLeft (string val, string pad, int totalWidth) {
			return PadLeft (val, pad, totalWidth, false);
		}

		/// <summary>
		/// Pads a value to a given width using the pad value with an option to cut off 
		/// what lies outside the totalWidth defined
		/// </summary>
		/// <example>PadLeft("Test", "#", 10, false);
		/// Result would be: "Test######"
		/// 
		/// PadLeft("Test", "#", 10, true);
		/// Result would be:"Test######"
		/// </example>
		/// <param name="val"></param>
		/// <param name="pad"></param>
		/// <param name="totalWidth"></param>
		/// <param name="CutOff"></param>
		/// <returns></returns>
		public static string PadLeft (string val, string pad, int totalWidth, bool cutOff) {
			// A value already at or over the width is returned as is even when cutOff is true.
			if (val.Length >= totalWidth) {
				return val;
			}

			int padLength = pad.Length;
			string result = val;

			// Appends whole pad strings, so without cutOff the result can exceed totalWidth;
			// ("Test", "##", 5) gives "Test##".
			while (result.Length < totalWidth) {
				result += pad;
			}

			if (cutOff) {
				result = result.Substring (0, totalWidth);
			}
			return result;
		}

		/// <summary>
		/// Pads a value to a given width using the pad value
		/// </summary>
		/// <example>PadRight("Test", "#", 10, false);
		/// Result would be:"######Test"
		/// </example>
		/// <param name="val"></param>
		/// <param name="pad"></param>
		/// <param name="totalWidth"></param>
		/// <returns></returns>
		public static string PadRight (string val, string pad, int totalWidth) {
			return PadRight (val, pad, totalWidth, false);
		}

		/// <summary>
		/// Pads a value to a given width using the pad value with an option to shorten 
		/// what lies outside the totalWidth defined
		/// </summary>
		/// <example>PadRight("Test", "#", 10, false);
		/// Result would be:"######Test"
		/// </example>
		/// <param name="val"></param>
		/// <param name="pad"></param>
		/// <param name="totalWidth"></param>
		/// <param name="CutOff"></param>
		/// <returns></returns>
		public static string PadRight (string val, string pad, int totalWidth, bool cutOff) {
			if (val.Length >= totalWidth)
				return val;

			string res = string.Empty;
			// Builds the prefix in whole pad strings; ("Test", "##", 5) gives a prefix of "##" and
			// "##Test" unless cutOff trims it to "#".
			while (res.Length < (totalWidth - val.Length)) {
				res += pad;
			}

			if (cutOff) {
				res = res.Substring (0, (totalWidth - val.Length));
			}

			res += val;
			return res;
		}
		#endregion

		#region Striping / Cuting
		public static string ReplaceDoubleQuotes(string sText) {
			string sRes;

			sRes = sText.Replace("\"", "");
			sRes = sRes.Replace(@"""", "");

			return sRes;
		}

		public static string AddDoubleQuotes(string sText) {
			string sRes = sText;

			// An empty string, or a lone quote, becomes a pair of quotes.
			if (sRes.Length == 0 || sRes.Substring(0,1) != @"""") {
				sRes = @"""" + sRes;
			}

			if (sRes.Length == 1 || sRes.Substring(sRes.Length-1,1) != @"""") {
				sRes = sRes + @"""";
			}

			return sRes;
		}

		/// <summary>
		/// Removes any new lines from the text
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string RemoveNewLines (string val) {
			return RemoveNewLines (val, false);
		}

		/// <summary>
		/// Removes any new lines from the text
		/// </summary>
		/// <param name="input"></param>
		/// <param name="addSpace"></param>
		/// <returns></returns>
		public static string RemoveNewLines (string input, bool addSpace) {
			string rep = addSpace ? " " : string.Empty;
			Regex r = new Regex (@"[\r\n]", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			return r.Replace (input, rep);
		}

		public static string RemoveNonNumeric(string s) {
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < s.Length; i++) {
				// Char.IsNumber accepts any Unicode numeric char, not only 0-9.
				if (Char.IsNumber(s[i])) {
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		public static string RemoveNumeric (string s) {
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < s.Length; i++) {
				if (!Char.IsNumber(s[i])) {
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}
		#endregion

		#region Manipulation
		/// <summary>
		/// Generates a random string of given length
		/// </summary>
		/// <param name="length"></param>
		/// <returns></returns>
		public static string Random (int length) {
			string pool = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			char[] chars = new char[length];
			byte[] data = new byte[length];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
				rng.GetBytes(data);
			}
			for(int i = 0; i < chars.Length; i++) {
				// A byte ranges 0-255 and the pool has 62 chars, so the first 8 pool chars are
				// picked slightly more often (256 = 4*62 + 8).
				chars[i] = pool[data[i] % pool.Length];
			}
			return new string(chars);
		}

		/// <summary>
		/// Reverses a string
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string Reverse (string val) {
			char[] tmp = new char[val.Length];
			int i = 0;
			int j = val.Length - 1;
			while (i < val.Length) {
				// A surrogate pair is copied in its original order so the reversed string keeps
				// valid UTF-16.
				if(Char.IsSurrogate(val[j])) {
					tmp[i + 1] = val[j--];
					tmp[i++] = val[j];
				} else {
					tmp[i] = val[j];
				}
				i++;
				j--;
			}
			return new string(tmp);
		}

		/// <summary>
		/// Removes unnecessary white space from a string.
		/// </summary>
		/// <example>Passing in:     "This    has    extra space. "
		/// yeilds:               "This has extra space. "
		/// Note: The trailing space at the end is not removed for you.
		/// </example>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string TrimIntraWords (string val) {
			// Any run of whitespace, including tabs and line breaks, collapses to one space.
			Regex r = new Regex ("[\\s]+");
			return r.Replace (val, " ");
		}

		#endregion

		#region Word Wrapping
		/// <summary>
		/// Wraps a given block of text within a charCount
		/// </summary>
		/// <example>Example phrase: the quick brown goose jumped over the lazy pig.
		/// Passing in 16 gives you the bolowing phrase: the quick brown goose
		///                                              jumped over the lazy pig.
		/// Note: New line chars are attached at the end of the word that passes the
		/// cut off value.
		/// </example>
		/// <param name="val"></param>
		/// <param name="CharCount"></param>
		/// <returns></returns>
		public static string WordWrap (string val, int charCount) {
			return WordWrap (val, charCount, false, Environment.NewLine);
		}

		/// <summary>
		/// Wraps a given block of text within a charCount
		/// </summary>
		/// <example>Example phrase: the quick brown goose jumped over the lazy pig.
		/// Passing in 16 gives you the bolowing phrase: the quick brown goose
		///                                              jumped over the lazy pig.
		/// Note: New line chars are attached at the end of the word that passes the
		/// cut off value.
		/// </example>
		/// <param name="val"></param>
		/// <param name="CharCount"></param>
		/// <param name="cutOff"></param>
		/// <returns></returns>
		public static string WordWrap (string val, int charCount, bool cutOff) {
			return WordWrap (val, charCount, cutOff, Environment.NewLine);
		}

		private static string WordWrap (string val, int charCount, bool cutOff, string breakText) {
			StringBuilder wrappedText = new StringBuilder (val.Length + 100);
			int currentLineLength = 0;

			// Run through and cut off lines where specified...
			if (cutOff) {
				for (int j = 0; j < val.Length; j += charCount) {
					// Every full chunk of charCount chars is followed by breakText; the last,
					// shorter chunk is not.
					if ((val.Length) > (j + charCount)) {
						wrappedText.Append (val.Substring (j, charCount));
						wrappedText.Append (breakText);
					} else {
						wrappedText.Append (val.Substring (j));
					}
				}
				// ELSE - Run through and do not split any words
			} else {
				string[] words = val.Split (' ');
				for (int n = 0; n < words.Length; n++) {
					// The +1 counts the space appended after each word.
					currentLineLength += words [n].Length + 1;
					// The first word is never preceded by a break, so a word longer than charCount
					// stays on line one.
					if (n != 0 && currentLineLength > charCount) {
						wrappedText.Append (breakText);
						// The new line starts with this word.
						currentLineLength = words [n].Length + 1;
					}

					wrappedText.Append (words [n] + ' ');
				}
			}

			// TrimEnd drops the trailing space added after the last word.
			return wrappedText.ToString ().TrimEnd ();
		}
		#endregion

		#region Uppercase first
		/// <summary>
		/// Uppercases the first letter of the string
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static string UppercaseFirst (string s) {
			if (string.IsNullOrEmpty (s)) {
				return string.Empty;
			}
			char[] a = s.ToCharArray ();
			a [0] = char.ToUpper (a [0]);
			return new string (a);
		}
		#endregion

		#region List and .CSV
		public static string ByteArrayToString (byte[] ba) {
			StringBuilder hex = new StringBuilder (ba.Length * 2);
			foreach (byte b in ba)
				hex.AppendFormat ("{0:x2}", b);
			return hex.ToString ().ToUpper ();
		}

		public static string ByteArrayToString (object[] ba) {
			StringBuilder hex = new StringBuilder (ba.Length * 2);
			// Each element is unboxed as byte, so elements of any other boxed type throw
			// InvalidCastException.
			foreach (byte b in ba)
				hex.AppendFormat ("{0:x2}", b);
			return hex.ToString ().ToUpper ();
		}

		/// <summary>
		/// Creates a ';' seperated list for a given List(string)
		/// </summary>
		/// <example>Calling with values ("filter1", "filter2") results in: "filter1; filter2"</example>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string ToCSV (IEnumerable<string> val, bool insertSpaces) {
			List<string> l = new List<string> ();
			foreach (string item in val) {
				l.Add (item.ToString ());
			}

			if (insertSpaces) {
				return string.Join ("; ", l.ToArray ());
			} else {
				return string.Join (";", l.ToArray ());
			}
		}

		/// <summary>
		/// Creates a given character deliminated list from a
		/// List (string)
		/// </summary>
		/// <example>Calling with values ("filter1", "filter2"), and char ':' results in: "filter1:filter2"</example>
		/// <param name="val"></param>
		/// <param name="seperator"></param>
		/// <returns></returns>
		public static string ToCSV (IEnumerable<string> val, string seperator, bool insertSpaces) {
			List<string> l = new List<string> ();
			foreach (string item in val) {
				l.Add (item.ToString ());
			}
			if (insertSpaces) {
				return string.Join (seperator + " ", l.ToArray ());
			} else {
				return string.Join (seperator, l.ToArray ());
			}
		}

		/// <summary>
		/// Creates a ';' seperated list for a given List(char)
		/// </summary>
		/// <example>Calling with values ("filter1", "filter2") results in: "filter1; filter2"</example>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string ToCSV (IEnumerable<char> val, bool insertSpaces) {
			List<string> l = new List<string> ();
			foreach (char item in val) {
				l.Add (item.ToString ());
			}

			if (insertSpaces) {
				return string.Join ("; ", l.ToArray ());
			} else {
				return string.Join (";", l.ToArray ());
			}
		}

		/// <summary>
		/// Creates a given character deliminated list from a
		/// List (char)
		/// </summary>
		/// <example>Calling with values ("filter1", "filter2"), and char ':' results in: "filter1:filter2"</example>
		/// <param name="val"></param>
		/// <param name="seperator"></param>
		/// <returns></returns>
		public static string ToCSV (IEnumerable<char> val, string seperator, bool insertSpaces) {
			List<string> l = new List<string> ();
			foreach (char item in val) {
				l.Add (item.ToString ());
			}
			if (insertSpaces) {
				return string.Join (seperator + " ", l.ToArray ());
			} else {
				return string.Join (seperator, l.ToArray ());
			}
		}

		/// <summary>
		/// Take a ';' deliminated string and turn it into a List (string) w/ 
		/// each value.
		/// </summary>
		/// <example>
		/// "filter1; filter2; filter3" is turned into { "filter1", "filter2", "filter3" }
		/// </example>
		/// <param name="val"></param>
		/// <returns></returns>
		public static IEnumerable<string> ListFromCSV (string val) {
			// Split it up - check by ;
			string[] arr = val.Split (';');

			// Remove any trailing / lining white space
			for (int i = 0; i < arr.Length; i++) {
				// Surrounding whitespace is trimmed, so "a; b" gives "a" and "b"; empty entries
				// are kept.
				arr [i] = arr [i].Trim ();
			}

			// Return the list
			return new List<string> (arr);
		}

		/// <summary>
		/// Take a given character deliminted string and turn it into a List (string) w/ 
		/// each value.
		/// </summary>
		/// <example>
		/// "filter1: filter2: filter3" with the split character ':' yeilds 
		/// { "filter1", "filter2", "filter3" }
		/// </example>
		/// <param name="val"></param>
		/// <returns></returns>
		public static IEnumerable<string> ListFromCSV (string val, string seperator) {
			// Split it up - check by argument value
			string[] arr = val.Split (seperator.ToCharArray ());

			// Remove any trailing / lining white space
			for (int i = 0; i < arr.Length; i++) {
				arr [i] = arr [i].Trim ();
			}

			// Return the list
			return new List<string> (arr);
		}
		#endregion

		#region Serialization

		/// <summary>
		/// Serializes a given string to a given file
		/// </summary>
		/// <param name="val"></param>
		/// <param name="filePath"></param>
		public static void Serialize (string val, string filePath) {
			try {
				// The stream is closed on success and on an exception from Serialize.
				using (Stream s = new FileStream (filePath, FileMode.Create, FileAccess.Write)) {
					System.Runtime.Serialization.IFormatter formatter = new BinaryFormatter ();
					formatter.Serialize (s, val);
				}
			}
			catch (Exception ex) {
				// Rethrowing with "throw ex" resets the stack trace to this line.
				throw ex;
			}
		}
		#endregion

		#region Streaming

		/// <summary>
		/// Returns a string as a Stream object
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static Stream ToStream (string s) {
			MemoryStream stream = new MemoryStream ();
			// The writer is not disposed because that would close the MemoryStream being returned.
			StreamWriter writer = new StreamWriter (stream);
			writer.Write (s);
			writer.Flush ();
			// Rewinding lets the caller read from the start.
			stream.Position = 0;
			return stream;
		}

		#endregion

		#region Encoding / Decoding

		/// <summary>
		/// Returns a Base64 encoded string for the given string
		/// </summary>
		/// <example>
		/// Passing in:  test
		/// Yeilds:      dGVzdA==
		/// </example>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string Base64StringEncode (string val) {
			// Get the bytes 
			byte[] b = System.Text.Encoding.UTF8.GetBytes (val);

			// Encode them
			string encoded = System.Convert.ToBase64String (b);

			// Cough up the goods
			return encoded;
		}

		/// <summary>
		/// Decodes a given Base64 encoded string
		/// </summary>
		/// <example>
		/// Passing in:  dGVzdA==
		/// Yeilds:      test
		/// </example>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string Base64StringDecode (string val) {
			// Decode it first bytes up
			byte[] b = System.Convert.FromBase64String (val);

			// Turn it back into text; UTF-8 reads ASCII alike and keeps any other char.
			string decoded = System.Text.Encoding.UTF8.GetString (b);

			return decoded;
		}
		#endregion

		#region Hashing
		/// <summary>
		/// Generates an MD5 hash value for the given string
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string MD5String (string val) {
			// Create an MD5 hasher
			MD5 md5Hasher = System.Security.Cryptography.MD5.Create ();

			// Get the string's bytes
			byte[] data = md5Hasher.ComputeHash (Encoding.Default.GetBytes (val));

			// Create a return value sb
			StringBuilder sb = new StringBuilder ();

			// Loop through, fill it up
			for( int i = 0; i < data.Length; i++ ) {
				// Convert to hex
				sb.Append (data [i].ToString ("x2"));
			}

			return sb.ToString ();
		}

		/// <summary>
		/// Verifies an MD5 string
		/// </summary>
		/// <param name="val"></param>
		/// <param name="hash"></param>
		/// <returns></returns>
		public static bool VerifyMD5String (string val, string hash) {
			// Get our string's MD5 hash
			string newHash = MD5String (val);

			// Create a string comparer
			StringComparer comparer = StringComparer.OrdinalIgnoreCase;

			// The compare ignores case, so an uppercase hex hash still verifies.
			if (comparer.Compare (newHash, hash) != 0) {
				return false;
			}

			return true;
		}
		#endregion

		#region Conditional Replacement
		/// <summary>
		/// Replaces any space characters with html nbsp, typically used
		/// for cross-browser compatability.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string SpaceToNbsp (string val) {
			string rep = "&nbsp;";
			return val.Replace (" ", rep);
		}
		#endregion

		#region HTML Stripping

		/// <summary>
		/// Strips any <> tags from the text w/ some basic HTML conversion
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string StripTags (string val) {
			// The first pattern removes tags that span lines; the second catches any remaining
			// single-line tags.
			string str = Regex.Replace (val, @"<(.|\n)+?>", string.Empty);
			str = Regex.Replace (str, @"<[^>]*>", string.Empty);
			// Removes lines left empty after tag removal.
			str = Regex.Replace (str, @"^\s*$\n", string.Empty, RegexOptions.Multiline);
			// Removes "&nbsp;" with its semicolon, and "&nbsp" written without one.
			return str.Replace ("&nbsp;", "").Replace ("&nbsp", "");
		}
		#endregion

		#region HTML Conversions

		/// <summary>
		/// Converts new line chars into <br/> for use in Confirm and Alert messages in HTML
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string NewLineToBreak (string val) {
			Regex r = new Regex (@"[\n\r]+");
			return r.Replace (val, "<br/>");
		}
		#endregion

		#region Barcode
		/// <summary>
		/// Returns a code 39 barcode string for a given value
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string BarcodeCode39 (string val) {
            // Return it w/ starts / stops
			return "*" + val + "*";
		}
        
		/// <summary>
		/// Generates a code 128 barcode for the given val.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static string BarcodeCode128 (string val) {
			// start
			char Start = 'Ì';
			// The start char is the Code 128 set B start glyph in a font mapped this way and is
			// paired with this stop glyph.
			char Stop_char = 'Î';
            
			char[] s = val.ToCharArray ();
			string t = Start.ToString ();
            
			int sum = 1;
			// The checksum starts at 104, the Code 128 set B start value, and each char adds its
			// value times its 1-based position.
			int check = 104;
            
			foreach (char m in s) {
				// Only printable ASCII 32-126 can be encoded in set B; any other char makes the
				// whole result empty.
				if (m < 32 || m > 126)
					return ""; //error char out of range
				t += m.ToString ();
				check += (m - 32) * sum;
				sum += 1;
			}
            
			// For "A" the check is (104 + 33*1) % 103 = 34, mapped to char 66, 'B'.
			check %= 103;
			// Values above 94 map to the font's high glyphs at +100, the rest to printable chars
			// at +32.
			if (check > 94) {
				check += 100;
			} else {
				check += 32;
			}
            
			t += ((char)check).ToString () + Stop_char;
			return t;
		}
        
		#endregion
	}
}
