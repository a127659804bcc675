/*
 * Helpers, mostly extension methods on object that cast their argument to string, FileSystemInfo
 * or FileInfo, test text against fixed regular expressions, split local paths and URLs into
 * folder, name and extension, and list, sort, copy and delete files and folders. The name and
 * extension helpers share GetSegmentStart, so local paths (split on Separator) and URLs (split on
 * '/') follow the same rules. File listing goes through GetAllFiles, which gathers paths eagerly;
 * the extension filter and the FileInfo wrapper build on it. An argument of the wrong type fails
 * at the cast with InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Utilities
{
	public static class FileUtils
	{
		/// <summary>
		/// Splits local paths in FileName, FileNameWithExtension, Folder, Extension and
		/// RemoveExtension.
		/// </summary>
		public static readonly char Separator = Path.DirectorySeparatorChar;

		public static readonly string PathA;

		public static readonly string PathB;

		public static readonly string PathC;

		public static readonly string PathD;

		public static readonly string PathE;

		public static readonly string PathF;

		public static readonly string PathG;

		private static readonly Regex PatternA;

		private static readonly Regex PatternB;

		private static readonly Regex PatternC;

		private static readonly Regex PatternD;

		private static readonly Regex PatternE;

		private static readonly Regex PatternF;

		private static readonly Regex PatternG;

		private static readonly Regex PatternH;

		private static readonly Regex PatternI;

		private static readonly Regex PatternJ;

		private static readonly Regex PatternK;

		private static readonly Regex PatternL;

		private static readonly Regex PatternM;

		private static readonly Regex PatternN;

		public static readonly string[] KnownNames;

		public static bool IsKnownName(object name)
		{
			// Uses LINQ Contains on the array, so comparison is ordinal string equality; null is
			// found only if the array holds a null entry.
			return KnownNames.Contains((string)name);
		}

		public static bool MatchesA(this object text)
		{
			return PatternA.IsMatch((string)text);
		}

		public static bool MatchesB(this object text)
		{
			return PatternB.IsMatch((string)text);
		}

		/// <summary>
		/// Returns false for null before any regex runs; PatternF is tried only when PatternC
		/// fails.
		/// </summary>
		public static bool MatchesCOrF(this object text)
		{
			if (text == null)
			{
				return false;
			}
			if (!PatternC.IsMatch((string)text))
			{
				return PatternF.IsMatch((string)text);
			}
			return true;
		}

		public static bool MatchesDOrF(this object text)
		{
			// No null check here, so null reaches Regex.IsMatch, which throws
			// ArgumentNullException; the same holds for MatchesA, MatchesB, MatchesFOrG,
			// MatchesEOrG and MatchesH.
			if (!PatternD.IsMatch((string)text))
			{
				return PatternF.IsMatch((string)text);
			}
			return true;
		}

		public static bool MatchesFOrG(this object text)
		{
			if (!PatternF.IsMatch((string)text))
			{
				return PatternG.IsMatch((string)text);
			}
			return true;
		}

		public static bool MatchesEOrG(this object text)
		{
			if (!PatternE.IsMatch((string)text))
			{
				return PatternG.IsMatch((string)text);
			}
			return true;
		}

		public static bool MatchesH(this object text)
		{
			return PatternH.IsMatch((string)text);
		}

		public static bool MatchesAnyOfIToN(this object text)
		{
			// Short-circuits in order I, J, K or L, N, then M; each of these returns false for
			// null, so null gives false overall.
			if (!MatchesI(text) && !MatchesJ(text) && !MatchesKOrL(text) && !MatchesN(text))
			{
				return MatchesM(text);
			}
			return true;
		}

		public static bool MatchesI(this object text)
		{
			if (text == null)
			{
				return false;
			}
			return PatternI.IsMatch((string)text);
		}

		public static bool MatchesJ(this object text)
		{
			if (text == null)
			{
				return false;
			}
			return PatternJ.IsMatch((string)text);
		}

		public static bool MatchesKOrL(this object text)
		{
			if (text != null)
			{
				if (PatternK.IsMatch((string)text))
				{
					return true;
				}
				return PatternL.IsMatch((string)text);
			}
			return false;
		}

		public static bool MatchesM(this object text)
		{
			if (text == null)
			{
				return false;
			}
			return PatternM.IsMatch((string)text);
		}

		public static bool MatchesN(this object text)
		{
			if (text == null)
			{
				return false;
			}
			return PatternN.IsMatch((string)text);
		}

		public static string FileName(this object path, bool withExtension = false)
		{
			return GetLastSegment(path, Separator, withExtension);
		}

		public static string FileNameWithExtension(this object path)
		{
			return GetLastSegment(path, Separator, true);
		}

		/// <summary>
		/// Needs at least one Separator in the path: without one LastIndexOf gives -1 and Substring
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public static string Folder(this object path)
		{
			return ((string)path).Substring(0, ((string)path).LastIndexOf(Separator));
		}

		public static string Extension(this object path)
		{
			// Searches for the first dot of the last segment only, so "dir/a.tar.gz" gives
			// ".tar.gz" and a dot inside a folder name is ignored.
			int index = ((string)path).IndexOf(".", GetSegmentStart(path, Separator), StringComparison.Ordinal);
			if (index >= 0)
			{
				return ((string)path).Substring(index);
			}
			return "";
		}

		public static string RemoveExtension(this object path)
		{
			int index = ((string)path).IndexOf(".", GetSegmentStart(path, Separator), StringComparison.Ordinal);
			// An index of 0 means a leading dot in a path with no separator, so ".hidden" is
			// returned whole rather than emptied.
			if (index <= 0)
			{
				return (string)path;
			}
			return ((string)path).Remove(index);
		}

		private static string GetLastSegment(object path, char separator, bool withExtension)
		{
			int start = GetSegmentStart(path, separator);
			// Extension removal runs on the segment alone, so a dot at its start is at index 0 and
			// the name survives: "dir/.hidden" gives ".hidden".
			path = ((string)path).Substring(start);
			if (withExtension)
			{
				return (string)path;
			}
			return RemoveExtension(path);
		}

		private static int GetSegmentStart(object path, char separator)
		{
			// Returns the index just after the last separator, or 0 when there is none, so the
			// whole string counts as the segment.
			int index = ((string)path).LastIndexOf(separator);
			if (index >= 0)
			{
				return index + 1;
			}
			return 0;
		}

		public static string UrlFileName(this object url, bool withExtension = false)
		{
			return GetLastSegment(url, '/', withExtension);
		}

		public static string UrlFileNameWithExtension(this object url)
		{
			return GetLastSegment(url, '/', true);
		}

		public static string ReplaceUrlFileName(this object url, string fileName = "")
		{
			// Keeps everything up to and including the last slash: "x/y/a.png" with "b.png" gives
			// "x/y/b.png"; with no slash LastIndexOf is -1, so only fileName is returned.
			return ((string)url).Substring(0, ((string)url).LastIndexOf('/') + 1) + fileName;
		}

		public static string CombineUrl(params string[] paths)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string[] parts = paths;
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				// Every part gets a trailing slash and TrimEnd then strips all trailing slashes:
				// ("a", "b/") builds "a/b//" and returns "a/b"; an empty array gives "".
				stringBuilder.Append(part).Append('/');
			}
			return stringBuilder.ToString().TrimEnd('/');
		}

		public static IEnumerable<string> GetMatchingFiles(object folder)
		{
			if (!Directory.Exists((string)folder))
			{
				// A missing folder yields an empty list instead of letting Directory.GetFiles
				// throw.
				List<string> list = new List<string>();
				return list;
			}
			// Only top-level files are listed; MatchesA filters lazily as the result is
			// enumerated.
			return Directory.GetFiles((string)folder).Where(MatchesA);
		}

		private static IEnumerable<string> GetAllFiles(this object folder, bool recurse)
		{
			List<string> list = new List<string>();
			try
			{
				list.AddRange(Directory.GetFiles((string)folder));
			}
			catch (IOException ex)
			{
				// Only IOException is wrapped with the folder name; UnauthorizedAccessException is
				// not an IOException and propagates unchanged.
				throw new Exception("Failed to get access to folder: " + (string)folder, ex);
			}
			try
			{
				if (recurse)
				{
					// Files of a folder come before those of its subfolders, which are walked
					// depth first.
					string[] directories = Directory.GetDirectories((string)folder);
					foreach (string subFolder in directories)
					{
						list.AddRange(GetAllFiles(subFolder, recurse: true));
					}
				}
			}
			catch (IOException ex)
			{
				throw new Exception("Failed to get access to folder: " + (string)folder, ex);
			}
			return list;
		}

		public static IEnumerable<FileInfo> GetFilesWithExtension(this object directory, object extension, bool recurse)
		{
			// Wraps each matching path in a new FileInfo as the result is enumerated.
			return GetFilePathsWithExtension(((FileSystemInfo)directory).FullName, extension, recurse).Select(file => new FileInfo(file));
		}

		public static IEnumerable<string> GetFilePathsWithExtension(object directory, object extension, bool recurse)
		{
			return EnumerateFilePathsWithExtension((string)directory, (string)extension, recurse);
		}

		private static IEnumerable<string> EnumerateFilePathsWithExtension(string directory, string extension, bool recurse)
		{
			// A leading "*" makes the filter pass every file: a file is yielded at the first yield
			// when its extension differs and at the second when it matches, so each appears once.
			bool matchAll = extension.StartsWith("*");
			string wantedExtension = extension.Replace("*", "").ToLower();
			// Because this is an iterator, GetAllFiles and its exceptions run on the first
			// MoveNext, not when GetFilePathsWithExtension is called.
			foreach (string file in GetAllFiles(directory, recurse))
			{
				int index = file.LastIndexOf(".", StringComparison.Ordinal);
				// The extension is taken from the last dot in the full path and compared in lower
				// case, so "a/B.TXT" matches ".txt".
				string fileExtension = index <= 0 ? "" : file.Substring(index);
				bool matches = fileExtension.ToLower() == wantedExtension;
				if (matchAll && !matches)
				{
					yield return file;
				}
				if (matches)
				{
					yield return file;
				}
			}
		}

		public static IEnumerable<string> SortByRecentAccess(IEnumerable<string> paths)
		{
			// Each path is its own sort key; the comparer reads file times from disk on every
			// comparison.
			return paths.OrderBy(path => path, Comparer<string>.Create(CompareByRecentAccess));
		}

		private static int CompareByRecentAccess(string x, string y)
		{
			try
			{
				FileInfo first = new FileInfo(x);
				FileInfo second = new FileInfo(y);
				// Operands are compared second to first, so the newest access comes first; ties
				// fall to last write time and then creation time.
				int result = second.LastAccessTime.CompareTo(first.LastAccessTime);
				if (result != 0)
				{
					return result;
				}
				result = second.LastWriteTime.CompareTo(first.LastWriteTime);
				if (result != 0)
				{
					return result;
				}
				return second.CreationTime.CompareTo(first.CreationTime);
			}
			catch (Exception)
			{
				// Any failure reading either file treats the pair as equal, so OrderBy, being
				// stable, keeps their input order.
				return 0;
			}
		}

		public static string DescribeTimes(this object file)
		{
			return string.Format("LastAccessTimeTicks: {0}, LastAccessTime: {1}, lastWriteTime: {2}, creationTime: {3}, name: {4}", ((FileSystemInfo)file).LastAccessTime.Ticks, ((FileSystemInfo)file).LastAccessTime, ((FileSystemInfo)file).LastWriteTime, ((FileSystemInfo)file).CreationTime, ((FileSystemInfo)file).FullName);
		}

		public static void DeleteDirectory(object folder)
		{
			if (!Directory.Exists((string)folder))
			{
				return;
			}
			string[] files = Directory.GetFiles((string)folder);
			for (int i = 0; i < files.Length; i++)
			{
				string text = files[i];
				// Resetting attributes to Normal lets read-only files be deleted; a failure here
				// or in File.Delete propagates to the caller.
				File.SetAttributes(text, FileAttributes.Normal);
				File.Delete(text);
			}
			string[] directories = Directory.GetDirectories((string)folder);
			for (int i = 0; i < directories.Length; i++)
			{
				// Subfolders are emptied and removed first, so the final non-recursive
				// Directory.Delete finds an empty folder.
				DeleteDirectory(directories[i]);
			}
			try
			{
				Directory.Delete((string)folder, recursive: false);
			}
			catch (UnauthorizedAccessException ex)
			{
				ErrorLog.Instance.Write(ex);
			}
			catch (DirectoryNotFoundException ex)
			{
				ErrorLog.Instance.Write(ex);
			}
		}

		public static void DeleteOldDirectories(object folder, double maxAgeDays = 30.0)
		{
			string[] directories = Directory.GetDirectories((string)folder);
			for (int i = 0; i < directories.Length; i++)
			{
				string path = directories[i];
				DateTime now = DateTime.Now;
				// Age is measured against local time from the folder's last write time and must
				// strictly exceed maxAgeDays: written 30.5 days ago with the default 30 means
				// deletion.
				TimeSpan timeSpan = now.Subtract(Directory.GetLastWriteTime(path));
				if (timeSpan.TotalDays > maxAgeDays)
				{
					DeleteDirectory(path);
				}
			}
		}

		public static void DeleteOldFiles(object folder, double maxAgeDays = 30.0)
		{
			string[] files = Directory.GetFiles((string)folder);
			foreach (string path in files)
			{
				try
				{
					DateTime now = DateTime.Now;
					TimeSpan timeSpan = now.Subtract(Directory.GetLastWriteTime(path));
					if (!(timeSpan.TotalDays > maxAgeDays))
					{
						continue;
					}
					if ((File.GetAttributes(path) | FileAttributes.ReadOnly) > 0)
					{
						// Attributes are reset to Normal before deletion so a read-only file can
						// be removed.
						File.SetAttributes(path, FileAttributes.Normal);
					}
					File.Delete(path);
				}
				catch (Exception)
				{
				}
			}
		}

		public static void CopyDirectory(object source, object target, Predicate<FileSystemInfo> skip = null)
		{
			FileSystemInfo[] fileSystemInfos = new DirectoryInfo((string)source).GetFileSystemInfos();
			FileSystemInfo[] array = fileSystemInfos;
			foreach (FileSystemInfo fileSystemInfo in array)
			{
				// A skipped directory is not descended into, so nothing below it is copied.
				if (skip != null && skip(fileSystemInfo))
				{
					continue;
				}
				string text = Path.Combine((string)target, fileSystemInfo.Name);
				if (fileSystemInfo is FileInfo)
				{
					// Existing target files are overwritten; the top-level target folder must
					// already exist, since only subfolders are created here.
					File.Copy(fileSystemInfo.FullName, text, overwrite: true);
				}
				else
				{
					Directory.CreateDirectory(text);
					CopyDirectory(fileSystemInfo.FullName, text, skip);
				}
			}
		}

		public static void CopyFile(object source, object target)
		{
			FileInfo fileInfo = new FileInfo((string)target);
			if (fileInfo.Exists)
			{
				// The target is removed first because the File.Copy below does not overwrite, and
				// its parent folder is created if missing.
				fileInfo.Delete();
			}
			if (!fileInfo.Directory.Exists)
			{
				fileInfo.Directory.Create();
			}
			File.Copy((string)source, (string)target);
		}
	}
}
