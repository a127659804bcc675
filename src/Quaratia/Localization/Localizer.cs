/*
 * Loads a translation table and a key-remapping table for the current UI culture from files beside
 * the entry assembly, and keeps them in static, process-wide fields. LoadTranslations picks each
 * file by culture name, falling back to a fixed name. ReadTranslations parses an optional header
 * block and then key/value lines, and the header also sets LanguageName and the option flag.
 * Translate and MapKey return the stored value or the input unchanged, and every forwarding method
 * and the Lookup instance ends in one of these two. The static constructor fills empty tables, so
 * lookups already work before any load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Quaratia.Constants;
using wxDc;
namespace Quaratia.Localization {
	public static class Localizer {
		/// <summary>
		/// Maps source text to translated text. LoadTranslations replaces the table as a whole, and
		/// its finally block keeps it from being left null.
		/// </summary>
		private static Dictionary<string, string> translations;
		private static Dictionary<AxKeys, AxKeys> keyMappings;
		public static string LanguageName;
		/// <summary>
		/// Set to true by the static constructor, and changed only by a header line in a
		/// translation file.
		/// </summary>
		private static bool optionEnabled;
		public static bool IsOptionEnabled
		{
			get
			{
				// When the flag is off the result is false; when it is on, the answer still comes
				// from the external check.
				if (optionEnabled)
				{
					return yV0.hVt.sT1o();
				}
				return false;
			}
		}
		public static void LoadTranslations()
		{
			try
			{
				var currentUiCulture = Thread.CurrentThread.CurrentUICulture.Name;
				var entryAssembly = Assembly.GetEntryAssembly();
				if (entryAssembly != null)
				{
					var directoryName = new FileInfo(entryAssembly.Location).Directory;
					// The translation file is named by the culture inside a fixed subfolder. If
					// that file is absent, a fixed fallback name in the same folder is tried.
					string text2 = Path.Combine(directoryName.FullName, FxDB.bJku(236272), currentUiCulture);
					if (!File.Exists(text2))
					{
						text2 = Path.Combine(directoryName.FullName, FxDB.bJku(236272), FxDB.bJku(223226));
					}
					if (File.Exists(text2))
					{
						string errorMessage;
						translations = ReadTranslations(text2, out errorMessage);
						if (errorMessage != null)
						{
							// A parse error comes back as a message and is rethrown here. The
							// key-map step is then skipped, while the finally block still runs.
							throw new Exception(errorMessage);
						}
					}
					// The key-map file name is a prefix, the culture name and a suffix, with a
					// fixed fallback name beside the executable.
					var path = Path.Combine(directoryName.FullName, FxDB.bJku(236284) + currentUiCulture + FxDB.bJku(236298));
					if (!File.Exists(path))
					{
						path = Path.Combine(directoryName.FullName, FxDB.bJku(236322));
					}
					if (File.Exists(path))
					{
						string a;
						keyMappings = KeyMapping.KeyMapFile.Load(path, out a);
						if (a != null)
						{
							throw new Exception(a);
						}
					}
				}
			}
			finally
			{
				// ReadTranslations returns null on error. This restores an empty table so
				// Translate still works, while the exception goes on to the caller.
				if (translations == null)
				{
					translations = new Dictionary<string, string>();
				}
			}
		}
		public static Dictionary<string, string> ReadTranslations(object path, out string error)
		{
			var dictionary = new Dictionary<string, string>();
			// Line counter used only in the error message.
			var num = 1;
			try
			{
				if (File.Exists((string)path))
				{
					var stream = new FileInfo((string)path).OpenText();
					var str = stream.ReadLine();
					// When the first line is the header marker, the lines after it are read as
					// header lines until a closing marker, another marker or the end of the file.
					// Each of these lines is also tried as an entry.
					if (str == FxDB.bJku(236370))
					{
						str = stream.ReadLine();
						while (str != null && str != FxDB.bJku(236370) && str != FxDB.bJku(236480))
						{
							num++;
							ReadHeaderLine(str);
							ReadEntryLine(str, dictionary);
							str = stream.ReadLine();
						}
					}
					// Handles the line that ended the header loop, or the first line of the file
					// when there was no header, as an ordinary entry line.
					if (str != null)
					{
						ReadEntryLine(str, dictionary);
					}
					str = stream.ReadLine();
					while (str != null)
					{
						num++;
						ReadEntryLine(str, dictionary);
						str = stream.ReadLine();
					}
					stream.Close();
				}
			}
			catch (Exception exception)
			{
				// Any failure, including one malformed entry, drops everything read so far and
				// returns null together with a formatted message.
				error = string.Format(FxDB.bJku(236592), num, exception.Message);
				return null;
			}
			error = null;
			return dictionary;
		}
		private static void ReadHeaderLine(object line)
		{
			var str1 = (string)line;
			if (str1.Contains(FxDB.bJku(80042)))
			{
				// Only the first two '='-separated parts are used, so any text after a second '='
				// is dropped.
				var strArray = str1.Split('=');
				var trim = strArray[0].Trim();
				var str2 = strArray[1].Trim();
				if (trim == FxDB.bJku(236272))
				{
					LanguageName = str2;
				}
				if (trim == FxDB.bJku(236640))
				{
					// Any value other than that one token, compared in lower case, turns the
					// option on.
					optionEnabled = str2.ToLower() != FxDB.bJku(62178);
				}
			}
		}
		private static void ReadEntryLine(object line, Dictionary<string, string> entries)
		{
			var str1 = (string)line;
			if (str1.Contains(FxDB.bJku(236674)))
			{
				// Regex.Split treats the separator as a pattern. A line containing it more than
				// once gives more than two parts and throws.
				var strArray = Regex.Split(str1, FxDB.bJku(236674));
				if (strArray.Length != 2)
				{
					throw new Exception(string.Format(FxDB.bJku(236682), strArray.Length));
				}
				var str2 = ParseValue(strArray[0]);
				var str3 = ParseValue(strArray[1]);
				// A value equal to the bare token or to its own key adds nothing, so lookups
				// return the source text. A repeated key keeps its later value.
				if (str3 != FxDB.bJku(68758) && str3 != str2)
				{
					entries[str2] = str3;
				}
			}
		}
		private static string ParseValue(this object value)
		{
			var str1 = ((string)value).Trim();
			if (str1 == FxDB.bJku(68758))
			{
				return str1;
			}
			// A quoted value must open and close with the same delimiter. That outer pair is
			// stripped before unescaping.
			if (!str1.StartsWith(FxDB.bJku(38276)) || !str1.EndsWith(FxDB.bJku(38276)))
			{
				throw new Exception(FxDB.bJku(236746));
			}
			return Unescape(str1.Substring(1, str1.Length - 2));
		}
		private static string Unescape(this object value)
		{
			// Each Replace works on the output of the previous one, so changing their order
			// changes the result wherever sequences overlap.
			return ((string)value).Replace(FxDB.bJku(220920), FxDB.bJku(29814)).Replace(FxDB.bJku(236826), FxDB.bJku(93046)).Replace(FxDB.bJku(220928), FxDB.bJku(38276)).Replace(FxDB.bJku(216262), FxDB.bJku(2700)).Replace(FxDB.bJku(216270), FxDB.bJku(7580)).Replace(FxDB.bJku(220952), FxDB.bJku(208620));
		}
		public static void Reset()
		{
			// LanguageName and the option flag are left as they are.
			translations = new Dictionary<string, string>();
			keyMappings = new Dictionary<AxKeys, AxKeys>();
		}
		public static bool HasTranslations
		{
			get
			{
				return Wgh.zgc.PTqx(translations);
			}
		}
		public static string TranslateFormat(object text, params object[] args)
		{
			// The translated template is what gets formatted, so a translation must use
			// placeholders that args can fill, or string.Format throws FormatException.
			return string.Format(Translate(text), args);
		}
		// The readable files call the same lookup under other names; these forward to it.
		public static string Format(object text, params object[] args)
		{
			return TranslateFormat(text, args);
		}
		public static string Localize(object text)
		{
			return Translate(text);
		}
		public static string GetString(object text)
		{
			return Translate(text);
		}
		public static string Get(object text)
		{
			return Translate(text);
		}
		public static string GetText(object text)
		{
			return Translate(text);
		}
		/// <summary>
		/// Whether translated texts may be shown: the lookup's option flag (build B's update window
		/// asks nf1.j2J1 at the place where the readable one asks IsLoaded).
		/// </summary>
		public static bool IsLoaded()
		{
			return IsOptionEnabled;
		}
		/// <summary>The language the loaded table names (what builds A, B and C send as the language).</summary>
		public static string Language
		{
			get { return LanguageName; }
		}
		/// <summary>The same lookup, for callers that reach it through an instance.</summary>
		public static readonly Lookup Instance = new Lookup();
		/// <summary>
		/// Same object as Instance.
		/// </summary>
		public static readonly Lookup Current = Instance;
		public sealed class Lookup
		{
			public string Translate(object text)
			{
				return Localizer.Translate(text);
			}
			public string Localize(object text)
			{
				return Localizer.Translate(text);
			}
			public string GetText(object text)
			{
				return Localizer.Translate(text);
			}
			public string Format(object text, params object[] args)
			{
				return Localizer.TranslateFormat(text, args);
			}
			/// <summary>The language the loaded table names, as build C's ping sends it (VV2.iT1E).</summary>
			public string LanguageFile
			{
				get { return Localizer.LanguageName; }
			}
		}
		public static string Translate(object text)
		{
			// Needs an exact, case-sensitive match. A non-string argument fails the cast, and null
			// throws from TryGetValue.
			if (translations.TryGetValue((string)text, out var bit1))
			{
				return bit1;
			}
			return (string)text;
		}
		public static AxKeys MapKey(AxKeys key)
		{
			// Keys without a mapping come back unchanged.
			if (keyMappings.TryGetValue(key, out var keys))
			{
				return keys;
			}
			return key;
		}
		static Localizer()
		{
			// The external call runs first. After it, both tables start empty and the option is
			// on, so lookups return their input until a load.
			VxDz.txDm.oWct5B();
			translations = new Dictionary<string, string>();
			keyMappings = new Dictionary<AxKeys, AxKeys>();
			optionEnabled = true;
		}
	}
}
