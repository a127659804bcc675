/*
 * Turns error codes, license states and version data into user-facing messages, and loads the
 * translation table and key remapping those messages pass through. MessageText picks a template
 * key from ProtectedStrings for each case and hands it to Localizer.Get or Localizer.Format. These
 * return the translated text when the shared translations dictionary has an entry for that key,
 * and the key itself otherwise. Localizer.Load fills that dictionary and the key map from files
 * beside the entry assembly. MessageText's Text fields are resolved once, when the type
 * initializes, so Load must have run by then for them to come out translated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Quaratia.Constants;

namespace Quaratia.International
{
	public abstract class MessageText
	{
		/// <summary>
		/// Builds a header from two templates chosen by addTimeTrace and by whether the list has
		/// exactly two entries, then appends every entry passed through a per-name template. For
		/// {"A","B","C"}, count is 3, so the header gets "A" and element 1, "B". For one entry,
		/// Math.Max(-1, 0) is 0, so both arguments are that entry. An empty list makes First throw.
		/// logInfo is enumerated up to four times.
		/// </summary>
		public static string BuildTrace(IEnumerable<string> logInfo, bool addTimeTrace)
		{
			int count = logInfo.Count<string>();
			string str;
			if (addTimeTrace)
			{
				if (count != 2)
				{
					str = Localizer.Format(ProtectedStrings.Get(230262), new object[]
					{
						logInfo.First<string>(),
						logInfo.ElementAt(Math.Max(count - 2, 0))
					});
				}
				else
				{
					str = Localizer.Get(ProtectedStrings.Get(230458));
				}
			}
			else
			{
				if (count != 2)
				{
					str = Localizer.Format(ProtectedStrings.Get(230600), new object[]
					{
						logInfo.First<string>(),
						logInfo.ElementAt(Math.Max(count - 2, 0))
					});
				}
				else
				{
					str = Localizer.Get(ProtectedStrings.Get(230780));
				}
			}
			string curStr = str;
			// TrimEnd strips any trailing run of '=', '>', newline and space characters, not a
			// fixed suffix, so such characters at the end of the last name are removed too.
			return curStr + string.Concat(from name in logInfo
			select Localizer.Format(ProtectedStrings.Get(268272), new object[]
			{
				name
			})).TrimEnd(new char[]
			{
				'=',
				'>',
				'\n',
				' '
			});
		}

		/// <summary>
		/// Maps each error type to a localized message. fileName and noApprovedPublishFolder are
		/// used only by cases whose template takes them. Any unlisted value returns fileName
		/// unchanged, so with the defaults it returns an empty string.
		/// </summary>
		public static string GetValderoErrorMessage(ValderoErrorType valderoErrorType, string fileName = "", string noApprovedPublishFolder = "")
		{
			string result;
			switch (valderoErrorType)
			{
			case ValderoErrorType.AskAbortUpload:
			case ValderoErrorType.AskAbortDownload:
			case ValderoErrorType.AskAbortSync:
				result = Localizer.Format(ProtectedStrings.Get(230886), new object[] { fileName });
				break;
			case ValderoErrorType.AskDiscardManageChanges:
			case ValderoErrorType.AskDiscardEditChangesForNewfile:
				result = Localizer.Get(ProtectedStrings.Get(231152));
				break;
			case ValderoErrorType.AskDiscardEditChanges:
				result = Localizer.Format(ProtectedStrings.Get(231252), new object[] { fileName });
				break;
			case ValderoErrorType.FileNotFound:
				result = Localizer.Format(ProtectedStrings.Get(236054), new object[]
				{
					string.IsNullOrEmpty(fileName) ? Localizer.Get(ProtectedStrings.Get(236296)) : fileName
				});
				break;
			case ValderoErrorType.PublishNoApproval:
				result = Localizer.Format(ProtectedStrings.Get(231934), new object[] { noApprovedPublishFolder });
				break;
			case ValderoErrorType.ExceedSpace:
				result = Localizer.Format(ProtectedStrings.Get(234344), new object[] { fileName });
				break;
			case ValderoErrorType.PublishFolderNotFound:
				result = Localizer.Format(ProtectedStrings.Get(232224), new object[] { noApprovedPublishFolder });
				break;
			case ValderoErrorType.PublishFolderNoPermission:
				result = Localizer.Format(ProtectedStrings.Get(232310), new object[] { noApprovedPublishFolder });
				break;
			case ValderoErrorType.PublishFolderLocked:
				result = Localizer.Format(ProtectedStrings.Get(232402), new object[] { noApprovedPublishFolder });
				break;
			case ValderoErrorType.ReadDirectoryError:
				result = Localizer.Format(ProtectedStrings.Get(231794), new object[] { fileName });
				break;
			case ValderoErrorType.AskResetAccount:
				result = Localizer.Get(ProtectedStrings.Get(231380));
				break;
			case ValderoErrorType.AskDeleteFile:
				result = Localizer.Get(ProtectedStrings.Get(234270));
				break;
			case ValderoErrorType.DataMimeTypeError:
			case ValderoErrorType.DataFormatError:
				result = Localizer.Get(ProtectedStrings.Get(231510));
				break;
			case ValderoErrorType.ServerOrNetError:
				result = Localizer.Get(ProtectedStrings.Get(231582));
				break;
			case ValderoErrorType.TopFolderProjectLimitExceeded:
				result = Localizer.Format(ProtectedStrings.Get(233338), new object[] { fileName });
				break;
			case ValderoErrorType.SubFolderProjectLimitExceeded:
				result = Localizer.Format(ProtectedStrings.Get(233470), new object[] { fileName });
				break;
			case ValderoErrorType.ProjectNumberLimitExceeded:
				result = Localizer.Format(ProtectedStrings.Get(233786), new object[] { fileName });
				break;
			case ValderoErrorType.SessionDestroyed:
				result = Localizer.Get(ProtectedStrings.Get(234452));
				break;
			case ValderoErrorType.LocalTokenInvalid:
				result = Localizer.Get(ProtectedStrings.Get(235948));
				break;
			case ValderoErrorType.SamlInvalidUserTeam:
				result = Localizer.Get(ProtectedStrings.Get(232488));
				break;
			case ValderoErrorType.InvalidProjectName:
				// An empty name selects a second template with no argument, not the first template
				// with a blank in it.
				if (!string.IsNullOrEmpty(fileName))
				{
					result = Localizer.Format(ProtectedStrings.Get(232656), new object[] { fileName });
				}
				else
				{
					result = Localizer.Get(ProtectedStrings.Get(232812));
				}
				break;
			case ValderoErrorType.ProjectLocked:
				result = Localizer.Format(ProtectedStrings.Get(232976), new object[] { fileName });
				break;
			case ValderoErrorType.ProjectSpaceLimitExceeded:
				// The second argument is two localized words combined by AppText.JoinList.
				result = Localizer.Format(ProtectedStrings.Get(235406), new object[]
				{
					fileName,
					AppText.JoinList(new string[]
					{
						Localizer.Get(ProtectedStrings.Get(20936)),
						Localizer.Get(ProtectedStrings.Get(235906))
					})
				});
				break;
			case ValderoErrorType.PublishNoPermission:
				result = Localizer.Format(ProtectedStrings.Get(234578), new object[] { fileName });
				break;
			case ValderoErrorType.WorkspaceNotFound:
				result = Localizer.Get(ProtectedStrings.Get(234842));
				break;
			case ValderoErrorType.WorkspaceNoPermission:
				result = Localizer.Format(ProtectedStrings.Get(234978), new object[] { fileName });
				break;
			case ValderoErrorType.AccountLocked:
				result = Localizer.Get(ProtectedStrings.Get(234394));
				break;
			case ValderoErrorType.FileCheckedOut:
				result = Localizer.Format(ProtectedStrings.Get(236396), new object[] { fileName });
				break;
			case ValderoErrorType.MergeConflict:
				result = Localizer.Get(ProtectedStrings.Get(236626));
				break;
			case ValderoErrorType.FileMoved:
				// The folder fills placeholder 0 and the file name fills placeholder 1, which is
				// the reverse of the parameter order.
				result = Localizer.Format(ProtectedStrings.Get(236812), new object[] { noApprovedPublishFolder, fileName });
				break;
			case ValderoErrorType.SsoLoginRequired:
			case ValderoErrorType.SsoLoginFailed:
				result = Localizer.Get(ProtectedStrings.Get(236674));
				break;
			case ValderoErrorType.EmailNotVerified:
				result = Localizer.Get(ProtectedStrings.Get(236886));
				break;
			case ValderoErrorType.UploadCanceled:
				result = Localizer.Get(ProtectedStrings.Get(237202));
				break;
			case ValderoErrorType.UploadTimeout:
				result = Localizer.Get(ProtectedStrings.Get(237328));
				break;
			case ValderoErrorType.DownloadFailed:
				result = Localizer.Get(ProtectedStrings.Get(237448));
				break;
			case ValderoErrorType.DownloadCanceled:
				result = Localizer.Get(ProtectedStrings.Get(237558));
				break;
			case ValderoErrorType.InvalidProjectId:
				result = Localizer.Get(ProtectedStrings.Get(237684));
				break;
			case ValderoErrorType.InvalidShortcut:
				result = Localizer.Get(ProtectedStrings.Get(237736));
				break;
			case ValderoErrorType.ServerMaintenance:
				result = Localizer.Get(ProtectedStrings.Get(237802));
				break;
			case ValderoErrorType.RpDowngrade:
				// Unlike the other cases, formatting happens before lookup: the key given to
				// Localizer.Get is the finished text with the folder, file name and major assembly
				// version already inserted. Get therefore returns it unchanged unless the
				// translation file has an entry for that exact text.
				result = Localizer.Get(string.Format(ProtectedStrings.Get(238292), noApprovedPublishFolder, fileName, AppVersion.AssemblyVersion.Major) + ProtectedStrings.Get(238500) + fileName + ProtectedStrings.Get(238572));
				break;
			case ValderoErrorType.ShouldNotPublishToTeam:
				result = Localizer.Format(ProtectedStrings.Get(237862), new object[] { noApprovedPublishFolder });
				break;
			case ValderoErrorType.SamlCannotResetPassword:
				result = Localizer.Get(ProtectedStrings.Get(238150));
				break;
			default:
				result = fileName;
				break;
			}
			return result;
		}

		public static string GetLicenseTrackMessage(object licenseTrackStr)
		{
			// The argument goes through string.Format, so its ToString text is used, and a null
			// argument becomes empty.
			return Localizer.Format(ProtectedStrings.Get(238820), new object[]
			{
				licenseTrackStr
			});
		}

		public static string GetLicenseTrackDetail(object licenseTrackStr)
		{
			return Localizer.Format(ProtectedStrings.Get(238920), new object[]
			{
				licenseTrackStr
			});
		}

		/// <summary>
		/// Only UnvalidSN inserts dataStr. Unlisted values yield an empty string rather than a
		/// fallback message.
		/// </summary>
		public static string GetLicenseErrorMessage(LicenseErrorType licenseErrorType, string dataStr = "")
		{
			string result;
			switch (licenseErrorType)
			{
			case LicenseErrorType.UnsupportPlatform:
				result = Localizer.Get(ProtectedStrings.Get(239072));
				break;
			case LicenseErrorType.UnvalidSN:
				result = Localizer.Format(ProtectedStrings.Get(239204), new object[] { dataStr });
				break;
			case LicenseErrorType.UnvalidHardId:
				result = Localizer.Get(ProtectedStrings.Get(239394));
				break;
			case LicenseErrorType.DataTypeError:
				result = Localizer.Get(ProtectedStrings.Get(239002));
				break;
			case LicenseErrorType.NoTokenHasGot:
				result = Localizer.Get(ProtectedStrings.Get(239456));
				break;
			default:
				result = "";
				break;
			}
			return result;
		}

		public static string GetVersionMismatchMessage(object version, bool isDebug = false)
		{
			// version must be a VersionUtil.VersionModel or the cast throws. The code num comes
			// from comparing it with the running version, and both versions are then rendered with
			// that same code.
			int num = ((VersionUtil.VersionModel)version).GetReleaseVersionCode(AppVersion.Current());
			return Localizer.Format(ProtectedStrings.Get(239548), new object[]
			{
				((VersionUtil.VersionModel)version).GetReleaseString(num),
				AppVersion.Current().GetReleaseString(num),
				isDebug ? AppText.DebugLabel : AppText.ReleaseLabel
			});
		}

		/// <summary>
		/// Each Text field is looked up once, during type initialization. A later Load or Reset
		/// does not change it.
		/// </summary>
		public static readonly string Text01 = Localizer.Get(ProtectedStrings.Get(239880));

		public static readonly string Text02 = Localizer.Get(ProtectedStrings.Get(239926));

		public static readonly string Text03 = Localizer.Get(ProtectedStrings.Get(239968));

		public static readonly string Text04 = Localizer.Get(ProtectedStrings.Get(240008));

		public static readonly string Text05 = Localizer.Get(ProtectedStrings.Get(240056));

		public static readonly string Text06 = Localizer.Get(ProtectedStrings.Get(240170));

		/// <summary>
		/// Uses the same key as Text05, so the two fields hold identical text.
		/// </summary>
		public static readonly string Text07 = Localizer.Get(ProtectedStrings.Get(240056));

		public static readonly string Text08 = Localizer.Get(ProtectedStrings.Get(240224));

		public static readonly string Text09 = Localizer.Get(ProtectedStrings.Get(240398));

		public static readonly string Text10 = Localizer.Get(ProtectedStrings.Get(240500));

		public static readonly string Text11 = Localizer.Get(ProtectedStrings.Get(240616));

		public static readonly string Text12 = Localizer.Get(ProtectedStrings.Get(240768));

		public static readonly string Text13 = Localizer.Get(ProtectedStrings.Get(240916));

		public static readonly string Text14 = Localizer.Get(ProtectedStrings.Get(241046));

		public static readonly string Text15 = Localizer.Get(ProtectedStrings.Get(241206));

		public static readonly string Text16 = Localizer.Get(ProtectedStrings.Get(241412));

		public static readonly string Text17 = Localizer.Get(ProtectedStrings.Get(241580));

		public static readonly string Text18 = Localizer.Get(ProtectedStrings.Get(241672));

		/// <summary>
		/// Only the template is localized; the inserted ProtectedStrings value is passed in raw.
		/// </summary>
		public static readonly string Text19 = Localizer.Format(ProtectedStrings.Get(241730), new object[]
		{
			ProtectedStrings.Get(241844)
		});

		public static readonly string Text20 = Localizer.Get(ProtectedStrings.Get(241882));

		/// <summary>
		/// As with Text19, both inserted values skip Localizer and appear untranslated.
		/// </summary>
		public static readonly string Text21 = Localizer.Format(ProtectedStrings.Get(242002), new object[]
		{
			ProtectedStrings.Get(242238),
			ProtectedStrings.Get(241844)
		});

		public static readonly string Text22 = Localizer.Get(ProtectedStrings.Get(242272));
	}

	/// <summary>
	/// Holds process-wide static state with no locking. Load and Reset replace whole dictionaries
	/// rather than editing them in place.
	/// </summary>
	public static class Localizer
	{
		/// <summary>
		/// Maps source text to its translation. AddEntry stores only entries whose translation
		/// differs from the source and is not the skip marker.
		/// </summary>
		private static Dictionary<string, string> translations = new Dictionary<string, string>();

		private static Dictionary<AxKeys, AxKeys> keyMap = new Dictionary<AxKeys, AxKeys>();

		/// <summary>
		/// Set by ReadHeaderLine when a header line carries the matching key; otherwise it stays
		/// null.
		/// </summary>
		public static string LanguageTag;

		/// <summary>
		/// Starts true, and only a header line can turn it off. Reset leaves it as it is.
		/// </summary>
		private static bool languageEnabled = true;

		public static bool UseTranslation
		{
			get
			{
				// Get and Format do not consult this property; they use whatever translations are
				// loaded.
				return languageEnabled && AppText.SupportsLocalization();
			}
		}

		/// <summary>
		/// Picks files by the current UI culture name, for example a folder entry named after the
		/// culture, and falls back to a default file name when that file is absent. If there is no
		/// entry assembly, nothing is loaded.
		/// </summary>
		public static void Load()
		{
			try
			{
				string name = Thread.CurrentThread.CurrentUICulture.Name;
				Assembly entryAssembly = Assembly.GetEntryAssembly();
				if (entryAssembly != null)
				{
					var directory = new FileInfo(entryAssembly.Location).Directory;
					string path = Path.Combine(directory.FullName, ProtectedStrings.Get(242416), name);
					if (!File.Exists(path))
					{
						path = Path.Combine(directory.FullName, ProtectedStrings.Get(242416), ProtectedStrings.Get(228522));
					}
					if (File.Exists(path))
					{
						// translations is assigned before errorStr is checked, so a failed read
						// leaves it null. The finally block then sets it to an empty dictionary
						// while the exception propagates, and the key map is never loaded.
						translations = ReadTranslations(path, out var errorStr);
						if (errorStr != null)
						{
							throw new Exception(errorStr);
						}
					}
					string path2 = Path.Combine(directory.FullName, ProtectedStrings.Get(242428) + name + ProtectedStrings.Get(242442));
					if (!File.Exists(path2))
					{
						path2 = Path.Combine(directory.FullName, ProtectedStrings.Get(242466));
					}
					if (File.Exists(path2))
					{
						keyMap = KeyMapping.KeyMapFile.Load(path2, out var errorStr2);
						if (errorStr2 != null)
						{
							throw new Exception(errorStr2);
						}
					}
				}
			}
			finally
			{
				if (translations == null)
				{
					translations = new Dictionary<string, string>();
				}
			}
		}

		/// <summary>
		/// A missing file gives an empty dictionary and a null errorStr. Any exception during
		/// parsing becomes an error text carrying the counter num and the exception message, with a
		/// null return.
		/// </summary>
		public static Dictionary<string, string> ReadTranslations(object path, out string errorStr)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			int num = 1;
			try
			{
				if (File.Exists((string)path))
				{
					using (StreamReader streamReader = new FileInfo((string)path).OpenText())
					{
						string text = streamReader.ReadLine();
						// A first line equal to the marker opens a header block. Each header line
						// goes through both ReadHeaderLine and AddEntry, until the marker repeats,
						// a second marker appears, or the file ends.
						if (text == ProtectedStrings.Get(242514))
						{
							while ((text = streamReader.ReadLine()) != null && text != ProtectedStrings.Get(242514) && text != ProtectedStrings.Get(242624))
							{
								num++;
								ReadHeaderLine(text);
								AddEntry(text, dictionary);
							}
						}
						// Here text is either the line that ended the header block or, with no
						// header, the first line of the file. Either way it is parsed as an entry,
						// and AddEntry ignores it if it lacks the separator.
						if (text != null)
						{
							AddEntry(text, dictionary);
						}
						while ((text = streamReader.ReadLine()) != null)
						{
							num++;
							AddEntry(text, dictionary);
						}
					}
				}
			}
			catch (Exception ex)
			{
				errorStr = string.Format(ProtectedStrings.Get(242736), num, ex.Message);
				return null;
			}
			errorStr = null;
			return dictionary;
		}

		/// <summary>
		/// Ignores lines without the marker substring. Otherwise it splits on '=', keeps only the
		/// first two parts, trims them and compares the key case-sensitively. The first key shares
		/// its string id with the folder name used in Load.
		/// </summary>
		private static void ReadHeaderLine(string str)
		{
			if (!str.Contains(ProtectedStrings.Get(79126)))
			{
				return;
			}
			string[] array = str.Split('=');
			string key = array[0].Trim();
			string value = array[1].Trim();
			if (key == ProtectedStrings.Get(242416))
			{
				LanguageTag = value;
			}
			else if (key == ProtectedStrings.Get(242784))
			{
				// Only a value equal to that one string after ToLower disables translation; any
				// other value re-enables it.
				languageEnabled = value.ToLower() != ProtectedStrings.Get(61196);
			}
		}

		/// <summary>
		/// Skips lines without the separator, such as blank lines. The separator is used as a Regex
		/// pattern, and a line that splits into anything other than two parts throws. When a source
		/// text repeats, the later entry overwrites the earlier one.
		/// </summary>
		private static void AddEntry(string indexStr, Dictionary<string, string> dict)
		{
			if (!indexStr.Contains(ProtectedStrings.Get(242818)))
			{
				return;
			}
			string[] array = Regex.Split(indexStr, ProtectedStrings.Get(242818));
			if (array.Length != 2)
			{
				throw new Exception(string.Format(ProtectedStrings.Get(242826), array.Length));
			}
			string text = array[0].Unquote();
			string text2 = array[1].Unquote();
			if (text2 != ProtectedStrings.Get(67674) && text2 != text)
			{
				dict[text] = text2;
			}
		}

		/// <summary>
		/// Trims the text and passes the skip marker through untouched, so AddEntry can recognize
		/// it. Anything else must begin and end with the quote string or an exception is thrown;
		/// the first and last characters are removed before unescaping.
		/// </summary>
		private static string Unquote(this string rawStr)
		{
			rawStr = rawStr.Trim();
			if (rawStr == ProtectedStrings.Get(67674))
			{
				return rawStr;
			}
			if (!rawStr.StartsWith(ProtectedStrings.Get(37130)) || !rawStr.EndsWith(ProtectedStrings.Get(37130)))
			{
				throw new Exception(ProtectedStrings.Get(242890));
			}
			return rawStr.Substring(1, rawStr.Length - 2).Unescape();
		}

		private static string Unescape(this string rawStr)
		{
			// The replacements run in sequence, each on the result of the one before, so their
			// order decides what a combined escape sequence turns into.
			return rawStr.Replace(ProtectedStrings.Get(226216), ProtectedStrings.Get(28650)).Replace(ProtectedStrings.Get(242970), ProtectedStrings.Get(92130)).Replace(ProtectedStrings.Get(226224), ProtectedStrings.Get(37130)).Replace(ProtectedStrings.Get(221496), ProtectedStrings.Get(2700)).Replace(ProtectedStrings.Get(221504), ProtectedStrings.Get(7670)).Replace(ProtectedStrings.Get(226248), ProtectedStrings.Get(213462));
		}

		/// <summary>
		/// Clears both tables but keeps LanguageTag, languageEnabled and any Text fields already
		/// computed.
		/// </summary>
		public static void Reset()
		{
			translations = new Dictionary<string, string>();
			keyMap = new Dictionary<AxKeys, AxKeys>();
		}

		public static bool HasTranslations
		{
			get
			{
				return translations.Any<KeyValuePair<string, string>>();
			}
		}

		/// <summary>
		/// The translated template must use only placeholders within args, or string.Format throws
		/// FormatException.
		/// </summary>
		public static string Format(object key, params object[] args)
		{
			return string.Format(Localizer.Get(key), args);
		}

		/// <summary>
		/// A non-string key makes the cast throw, and a null key makes TryGetValue throw. A missing
		/// key is returned as its own text.
		/// </summary>
		public static string Get(object key)
		{
			string text;
			if (translations.TryGetValue((string)key, out text))
			{
				return text;
			}
			return (string)key;
		}

		/// <summary>
		/// Returns the key unchanged when the loaded key map has no entry for it, including when no
		/// key map file was found.
		/// </summary>
		public static AxKeys MapKey(AxKeys key)
		{
			AxKeys result;
			if (keyMap.TryGetValue(key, out result))
			{
				return result;
			}
			return key;
		}
	}
}
