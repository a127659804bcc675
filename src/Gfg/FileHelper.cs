/*
 * Static helpers for file and URL paths: case-insensitive regex tests on a path or name, splitting
 * a path into folder, name and extension, and listing, sorting, copying and deleting files and
 * directories. Every regex, string value and the name list sit in readonly fields set once by the
 * static constructor, and the methods keep no other state. Name and extension slicing share
 * SegmentStart, which finds where the last segment begins for a given separator; LastSegment cuts
 * there and may then call RemoveExtension. Listing runs from GetAllFiles through
 * GetFilesByExtension to GetFileInfos, and the cleanup methods build on the recursive
 * DeleteDirectory.
 */
namespace Gfg
{
	
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;

	
	public static class FileHelper
	{
		/// <summary>
		/// Set from Path.DirectorySeparatorChar, so the path slicing below splits on the running
		/// platform's separator; the URL methods pass '/' instead.
		/// </summary>
		public static readonly char DirectorySeparator;
		public static readonly string Value1;
		public static readonly string Value2;
		public static readonly string Value3;
		public static readonly string Value4;
		public static readonly string Value5;
		public static readonly string Value6;
		public static readonly string Value7;
		/// <summary>
		/// Each pattern is built once in the static constructor with RegexOptions.IgnoreCase, so
		/// every match test below ignores letter case.
		/// </summary>
		private static readonly Regex Pattern1;
		private static readonly Regex Pattern2;
		private static readonly Regex Pattern3;
		private static readonly Regex Pattern4;
		private static readonly Regex Pattern5;
		private static readonly Regex Pattern6;
		private static readonly Regex Pattern7;
		private static readonly Regex Pattern8;
		private static readonly Regex Pattern9;
		private static readonly Regex Pattern10;
		private static readonly Regex Pattern11;
		private static readonly Regex Pattern12;
		private static readonly Regex Pattern13;
		private static readonly Regex Pattern14;
		/// <summary>
		/// Holds six entries, filled in the static constructor; it is a public array, so its
		/// contents can be written from outside despite readonly.
		/// </summary>
		public static readonly string[] NameList;
		/// <summary>
		/// Casts value to string, so a non-string throws InvalidCastException, then passes NameList
		/// and that string to FHt.jHD.D21i and returns its answer unchanged.
		/// </summary>
		public static bool IsInNameList(object value)
		{
			bool result = FHt.jHD.D21i<string>(FileHelper.NameList, (string)value);
			return result;
		}
		/// <summary>
		/// No null guard here: null passes the cast but Regex.IsMatch throws ArgumentNullException,
		/// unlike the guarded MatchesPattern3Or6 and MatchesPattern9 to 14, which return false.
		/// </summary>
		public static bool MatchesPattern1(this object value)
		{
			bool result = FileHelper.Pattern1.IsMatch((string)value);
			return result;
		}
		public static bool MatchesPattern2(this object value)
		{
			bool result = FileHelper.Pattern2.IsMatch((string)value);
			return result;
		}
		/// <summary>
		/// Pattern6 is only tried when Pattern3 fails, so for a match on Pattern3 the second regex
		/// never runs.
		/// </summary>
		public static bool MatchesPattern3Or6(this object value)
		{
			if (value == null)
			{
				return false;
			}
			if (!FileHelper.Pattern3.IsMatch((string)value))
			{
				bool result = FileHelper.Pattern6.IsMatch((string)value);
				return result;
			}
			return true;
		}
		/// <summary>
		/// Without a null check, null input throws from IsMatch instead of returning false.
		/// </summary>
		public static bool MatchesPattern4Or6(this object value)
		{
			if (!FileHelper.Pattern4.IsMatch((string)value))
			{
				bool result = FileHelper.Pattern6.IsMatch((string)value);
				return result;
			}
			return true;
		}
		public static bool MatchesPattern6Or7(this object value)
		{
			if (!FileHelper.Pattern6.IsMatch((string)value))
			{
				bool result = FileHelper.Pattern7.IsMatch((string)value);
				return result;
			}
			return true;
		}
		public static bool MatchesPattern5Or7(this object value)
		{
			if (!FileHelper.Pattern5.IsMatch((string)value))
			{
				bool result = FileHelper.Pattern7.IsMatch((string)value);
				return result;
			}
			return true;
		}
		public static bool MatchesPattern8(this object value)
		{
			bool result = FileHelper.Pattern8.IsMatch((string)value);
			return result;
		}
		/// <summary>
		/// The result is an OR with short-circuiting, so testing stops at the first success;
		/// Pattern14 is tried before Pattern13, which changes only how many regexes run, not the
		/// answer. Null gives false because each callee guards it.
		/// </summary>
		public static bool MatchesAnyOfPatterns9To14(this object value)
		{
			bool result = FileHelper.MatchesPattern9(value)
				|| FileHelper.MatchesPattern10(value)
				|| FileHelper.MatchesPattern11Or12(value)
				|| FileHelper.MatchesPattern14(value)
				|| FileHelper.MatchesPattern13(value);
			return result;
		}
		public static bool MatchesPattern9(this object value)
		{
			if (value == null)
			{
				return false;
			}
			bool result = FileHelper.Pattern9.IsMatch((string)value);
			return result;
		}
		public static bool MatchesPattern10(this object value)
		{
			if (value == null)
			{
				return false;
			}
			bool result = FileHelper.Pattern10.IsMatch((string)value);
			return result;
		}
		public static bool MatchesPattern11Or12(this object value)
		{
			if (value == null)
			{
				return false;
			}
			if (!FileHelper.Pattern11.IsMatch((string)value))
			{
				bool result = FileHelper.Pattern12.IsMatch((string)value);
				return result;
			}
			return true;
		}
		public static bool MatchesPattern13(this object value)
		{
			if (value == null)
			{
				return false;
			}
			bool result = FileHelper.Pattern13.IsMatch((string)value);
			return result;
		}
		public static bool MatchesPattern14(this object value)
		{
			if (value == null)
			{
				return false;
			}
			bool result = FileHelper.Pattern14.IsMatch((string)value);
			return result;
		}
		
		/// <summary>
		/// Same answer as MatchesPattern1, including the exception on null.
		/// </summary>
		public static bool f2RS(object path)
		{
			return FileHelper.MatchesPattern1(path);
		}
		/// <summary>
		/// Same answer as MatchesPattern5Or7, so Pattern7 is only tried when Pattern5 fails.
		/// </summary>
		public static bool K2RJ(object path)
		{
			return FileHelper.MatchesPattern5Or7(path);
		}
		
		// Returns the file name portion of a full path, by default without its extension
		public static string FileName(this object path, bool withExtension = false)
		{
			string result = FileHelper.LastSegment(path, FileHelper.DirectorySeparator, withExtension);
			return result;
		}
		
		// Returns the file name with extension portion of a full path
		public static string FileNameWithExtension(this object path)
		{
			string result = FileHelper.LastSegment(path, FileHelper.DirectorySeparator, true);
			return result;
		}
		
		// Returns just the folder portion of a file path
		public static string Folder(this object path)
		{
			// The path must contain DirectorySeparator: otherwise LastIndexOf yields -1 and
			// Substring(0, -1) throws ArgumentOutOfRangeException. The separator itself is not
			// included in the result.
			string result = ((string)path).Substring(0, ((string)path).LastIndexOf(FileHelper.DirectorySeparator));
			return result;
		}
		
		// Returns just the extension portion of a full file path
		public static string Extension(this object path)
		{
			var extension = "";
			// Searching from SegmentStart limits the hit to the last segment, so a match inside a
			// folder name before the final separator is not taken as the extension.
			int index = hUM.aUs.K2qb(path, fraD.xraI.qESJ(1512), FileHelper.SegmentStart(path, FileHelper.DirectorySeparator), StringComparison.Ordinal);
			// A negative index means no match in the last segment, and the empty string is
			// returned; otherwise the result runs from the match to the end of the path.
			if (index < 0)
			{
				string result = extension;
				return result;
			}
			extension = ((string)path).Substring(index);
			string text = extension;
			return text;
		}
		
		// Returns the given path without its extension portion
		public static string RemoveExtension(this object path)
		{
			int index = hUM.aUs.K2qb(path, fraD.xraI.qESJ(1512), FileHelper.SegmentStart(path, FileHelper.DirectorySeparator), StringComparison.Ordinal);
			string text;
			// Unlike Extension, an index of zero also counts as no extension, so the path comes
			// back unchanged there as well.
			if (index <= 0)
			{
				text = (string)path;
				return text;
			}
			text = ((string)path).Remove(index);
			string result = text;
			return result;
		}
		
		// #### SEPARATOR-Sensitive
		private static string LastSegment(object path, char separator, bool withExtension)
		{
			// Example with separator '/': for "a/b/c.txt" LastIndexOf gives 3, SegmentStart gives
			// 4 and Substring(4) leaves "c.txt"; with no separator the whole string is kept.
			int index = FileHelper.SegmentStart(path, separator);
			path = ((string)path).Substring(index);
			string text;
			if (!withExtension)
			{
				// RemoveExtension searches from the last DirectorySeparator, not from the
				// separator passed in, but it runs on the already cut segment.
				text = FileHelper.RemoveExtension(path);
				return text;
			}
			text = (string)path;
			string result = text;
			return result;
		}
		
		// #### SEPARATOR-Sensitive
		private static int SegmentStart(object path, char separator)
		{
			int index = ((string)path).LastIndexOf(separator);
			int result;
			if (index < 0)
			{
				return 0;
			}
			// Adding one skips the separator itself, so the result is the index of the segment's
			// first character; a missing separator maps to 0, the whole string.
			result = index + 1;
			return result;
		}
		
		// Returns just the file name portion of a URL
		public static string UrlFileName(this object url, bool withExtension = false)
		{
			string result = FileHelper.LastSegment(url, '/', withExtension);
			return result;
		}
		
		// Returns just the file name portion of a URL
		public static string UrlFileNameWithExtension(this object url)
		{
			string result = FileHelper.LastSegment(url, '/', true);
			return result;
		}
		
		// Returns the parent folder portion of a given URL
		public static string UrlFolder(this object url, string suffix = "")
		{
			// The slash is kept: "a/b/c.png" gives "a/b/" plus suffix. With no '/', LastIndexOf
			// gives -1, the substring is empty and only the suffix is returned.
			string result = "" + ((string)url).Substring(0, ((string)url).LastIndexOf('/') + 1) + suffix;
			return result;
		}
		
		// Joins path parts with '/'
		public static string JoinPath(params string[] paths)
		{
			// Each part gets a trailing '/', then TrimEnd strips every trailing slash, so
			// JoinPath("a", "b/") gives "a/b", while JoinPath("a/", "b") keeps "a//b"; no parts
			// give "".
			StringBuilder stringBuilder = new StringBuilder();
			foreach (string current in paths)
			{
				stringBuilder.Append(current).Append('/');
			}
			return stringBuilder.ToString().TrimEnd(new char[]
			{
				'/'
			});
		}
		
		// Lists the files of a directory that match the first pattern
		public static IEnumerable<string> GetMatchingFiles(object directory)
		{
			// A missing directory yields an empty list rather than an exception from
			// Directory.GetFiles.
			bool directoryMissing = !Directory.Exists((string)directory);
			IEnumerable<string> result;
			if (directoryMissing)
			{
				result = new List<string>();
				return result;
			}
			// Only the top-level files are passed, with MatchesPattern1 as the delegate, to
			// FHt.jHD.G2Em; subdirectories are not searched.
			result = FHt.jHD.G2Em<string>(Directory.GetFiles((string)directory), new kHp.VHP<string, bool>(FileHelper.MatchesPattern1));
			return result;
		}
		
		// Lists the files within a directory, optionally with those of its subdirectories
		private static IEnumerable<string> GetAllFiles(this object directory, bool recurse)
		{
			// Collects depth first: this directory's own files come first, then each
			// subdirectory's full list in the order GetDirectories returns them.
			List<string> files = new List<string>();
			try
			{
				files.AddRange(Directory.GetFiles((string)directory));
			}
			catch (IOException ex)
			{
				// Only IOException is wrapped, with a message built from a stored string plus the
				// directory; other exceptions such as UnauthorizedAccessException propagate as
				// they are.
				throw new Exception(fraD.xraI.qESJ(219510) + (string)directory, ex);
			}
			try
			{
				if (recurse)
				{
					string[] directories = Directory.GetDirectories((string)directory);
					int i = 0;
					while (i < directories.Length)
					{
						string text = directories[i];
						// A failure deeper down arrives here already wrapped as a plain Exception,
						// which the IOException handler below does not catch, so it is not wrapped
						// a second time.
						files.AddRange(FileHelper.GetAllFiles(text, true));
						i++;
					}
				}
			}
			catch (IOException ex2)
			{
				throw new Exception(fraD.xraI.qESJ(219622) + (string)directory, ex2);
			}
			return files;
		}
		
		// Lists files of a directory by extension
		public static IEnumerable<FileInfo> GetFileInfos(this object directory, object extension, bool recurse)
		{
			// Takes the FullName of the FileSystemInfo, so the argument must be one, and creates a
			// new FileInfo for each matching path.
			return FHt.jHD.Select<string, FileInfo>(FileHelper.GetFilesByExtension(((FileSystemInfo)directory).FullName, extension, recurse), new kHp.VHP<string, FileInfo>(file => new FileInfo(file)));
		}
		
		// Lists files of a directory whose extension matches, or with the exclusion prefix, does not match
		public static IEnumerable<string> GetFilesByExtension(object directory, object extension, bool recurse)
		{
			// A leading marker string switches to exclude mode; the marker is removed from the
			// wanted extension and the rest is lowercased for the comparison.
			bool exclude = ((string)extension).StartsWith(fraD.xraI.qESJ(260634));
			string wantedExtension = ((string)extension).Replace(fraD.xraI.qESJ(260634), "").ToLower();
			// Being an iterator, nothing is read until enumeration starts, and exceptions from
			// GetAllFiles surface on the first MoveNext, not at the call.
			foreach (string text in FileHelper.GetAllFiles((string)directory, recurse))
			{
				// The search covers the whole path, and an index of zero is treated as no
				// extension, which then compares as the empty string.
				int num = text.LastIndexOf(fraD.xraI.qESJ(1512), StringComparison.Ordinal);
				string text2;
				if (num > 0)
				{
					text2 = text.Substring(num);
				}
				else
				{
					text2 = "";
				}
				string text3 = text2;
				bool matches = text3.ToLower() == wantedExtension;
				if (exclude)
				{
					if (!matches)
					{
						yield return text;
					}
				}
				else
				{
					if (matches)
					{
						yield return text;
					}
				}
			}
		}
		
		// Sorts files by their access, write and creation times, newest first
		public static IEnumerable<string> SortByFileTimes(IEnumerable<string> files)
		{
			// Passes CompareByFileTimes as the comparison to FHt.jHD.Y2e6.
			return FHt.jHD.Y2e6<string>(files, new lHZ.KHm<string, string, int>(FileHelper.CompareByFileTimes));
		}
		
		/// <summary>
		/// Comparing y with x reverses the order, so newer times come first; write time breaks ties
		/// in access time, then creation time breaks ties in write time. Any exception counts the
		/// pair as equal, returning 0.
		/// </summary>
		private static int CompareByFileTimes(string x, string y)
		{
			int result;
			try
			{
				FileInfo fileInfo = new FileInfo(x);
				FileInfo fileInfo2 = new FileInfo(y);
				int num = fileInfo2.LastAccessTime.CompareTo(fileInfo.LastAccessTime);
				if (num == 0)
				{
					num = fileInfo2.LastWriteTime.CompareTo(fileInfo.LastWriteTime);
					if (num == 0)
					{
						num = fileInfo2.CreationTime.CompareTo(fileInfo.CreationTime);
					}
				}
				result = num;
			}
			catch (Exception)
			{
				result = 0;
			}
			return result;
		}
		
		// #### Listing Sorting ####
		// Returns a string containing the access ticks, access, write and creation times, and full name of a file
		public static string DescribeFileTimes(this object fileSystemInfo)
		{
			// The format string is stored elsewhere; its placeholders {0} to {4} get, in order,
			// the access time in ticks, the access, write and creation times, and the full name.
			string format = fraD.xraI.qESJ(219754);
			object[] array = new object[5];
			object[] array2 = array;
			int num = 0;
			DateTime lastAccessTime = ((FileSystemInfo)fileSystemInfo).LastAccessTime;
			array2[num] = lastAccessTime.Ticks;
			array[1] = ((FileSystemInfo)fileSystemInfo).LastAccessTime;
			array[2] = ((FileSystemInfo)fileSystemInfo).LastWriteTime;
			array[3] = ((FileSystemInfo)fileSystemInfo).CreationTime;
			array[4] = ((FileSystemInfo)fileSystemInfo).FullName;
			return string.Format(format, array);
		}
		
		// Deletes a directory with all its files and subdirectories.
		public static void DeleteDirectory(object path)
		{
			// A missing directory is left alone without error.
			if (!Directory.Exists((string)path))
			{
				return;
			}
			string[] files = Directory.GetFiles((string)path);
			int i = 0;
			while (i < files.Length)
			{
				string text = files[i];
				// Attributes are reset to Normal first because File.Delete throws on read-only
				// files; exceptions from deleting files are not caught and stop the whole
				// deletion.
				File.SetAttributes(text, FileAttributes.Normal);
				File.Delete(text);
				i++;
			}
			string[] directories = Directory.GetDirectories((string)path);
			int j = 0;
			while (j < directories.Length)
			{
				FileHelper.DeleteDirectory(directories[j]);
				j++;
			}
			try
			{
				// Subdirectories were emptied and removed above, so the non-recursive delete can
				// succeed; only access and not-found errors here are logged through Rf4.Logger
				// instead of thrown.
				Directory.Delete((string)path, false);
			}
			catch (UnauthorizedAccessException ex)
			{
				Rf4.Logger.LogException(ex);
			}
			catch (DirectoryNotFoundException ex2)
			{
				Rf4.Logger.LogException(ex2);
			}
		}
		
		// Deletes the subdirectories of the given directory that are older than the given number of days.
		public static void DeleteOldDirectories(object path, double days = 30.0)
		{
			string[] directories = Directory.GetDirectories((string)path);
			for (int i = 0; i < directories.Length; i++)
			{
				string text = directories[i];
				DateTime now = DateTime.Now;
				// Age is measured from the directory's own last write time, and the comparison is
				// strict: with days 30, a directory written 30.5 days ago is deleted and one
				// written 29 days ago is kept.
				if (now.Subtract(Directory.GetLastWriteTime(text)).TotalDays > days)
				{
					FileHelper.DeleteDirectory(text);
				}
			}
		}
		
		// Delete files within the given working directory that is older than the given number of days.
		public static void DeleteOldFiles(object path, double days = 30.0)
		{
			// Only files directly in path are considered; subdirectories are not entered.
			string[] files = Directory.GetFiles((string)path);
			for (int i = 0; i < files.Length; i++)
			{
				string text = files[i];
				// Every error for a file is swallowed, so one locked or vanished file does not
				// stop the loop over the rest.
				try
				{
					DateTime now = DateTime.Now;
					if (now.Subtract(Directory.GetLastWriteTime(text)).TotalDays > days)
					{
						if (((int)File.GetAttributes(text) | 1) > 0)
						{
							File.SetAttributes(text, FileAttributes.Normal);
						}
						File.Delete(text);
					}
				}
				catch (Exception)
				{
				}
			}
		}
		
		// Copies the source directory into a new destination.
		// If a filter is given, entries for which it returns true are skipped.
		public static void CopyDirectory(object source, object destination, Predicate<FileSystemInfo> filter = null)
		{
			// The destination folder itself must already exist, since File.Copy does not create
			// it; nested folders are created below before recursing into them.
			FileSystemInfo[] fileSystemInfos = new DirectoryInfo((string)source).GetFileSystemInfos();
			int i = 0;
			while (i < fileSystemInfos.Length)
			{
				FileSystemInfo fileSystemInfo = fileSystemInfos[i];
				// The filter is applied at every level, and a directory it rejects is skipped
				// together with its whole subtree.
				if (filter == null || !filter(fileSystemInfo))
				{
					string text = Path.Combine((string)destination, fileSystemInfo.Name);
					if (fileSystemInfo is FileInfo)
					{
						File.Copy(fileSystemInfo.FullName, text, true);
					}
					else
					{
						Directory.CreateDirectory(text);
						FileHelper.CopyDirectory(fileSystemInfo.FullName, text, filter);
					}
				}
				i++;
			}
		}
		
		// Copies a file, creating the destination folder if it doesn't exist and
		// replacing the destination file if one already exists.
		// Both paths must be file paths (not directories).
		public static void CopyFile(object source, object destination)
		{
			FileInfo fileInfo = new FileInfo((string)destination);
			if (fileInfo.Exists)
			{
				// Deleting first is what lets the File.Copy below, which does not overwrite,
				// succeed when the destination already exists.
				fileInfo.Delete();
			}
			bool exists = fileInfo.Directory.Exists;
			if (!exists)
			{
				fileInfo.Directory.Create();
			}
			File.Copy((string)source, (string)destination);
		}
		
		/// <summary>
		/// Runs once before the first use of FileHelper and fills every static field: the separator
		/// from Path, the string values, the case-insensitive regexes and the name list, each text
		/// fetched through fraD.xraI.qESJ by its numeric key.
		/// </summary>
		static FileHelper()
		{
			FileHelper.DirectorySeparator = Path.DirectorySeparatorChar;
			FileHelper.Value1 = fraD.xraI.qESJ(219850);
			FileHelper.Value2 = fraD.xraI.qESJ(219890);
			FileHelper.Value3 = fraD.xraI.qESJ(24130);
			FileHelper.Value4 = fraD.xraI.qESJ(220010);
			FileHelper.Value5 = fraD.xraI.qESJ(220030);
			FileHelper.Value6 = fraD.xraI.qESJ(220072);
			FileHelper.Value7 = fraD.xraI.qESJ(210772);
			FileHelper.Pattern1 = new Regex(fraD.xraI.qESJ(220116), RegexOptions.IgnoreCase);
			FileHelper.Pattern2 = new Regex(fraD.xraI.qESJ(220192), RegexOptions.IgnoreCase);
			FileHelper.Pattern3 = new Regex(fraD.xraI.qESJ(220210), RegexOptions.IgnoreCase);
			FileHelper.Pattern4 = new Regex(fraD.xraI.qESJ(220234), RegexOptions.IgnoreCase);
			FileHelper.Pattern5 = new Regex(fraD.xraI.qESJ(220260), RegexOptions.IgnoreCase);
			FileHelper.Pattern6 = new Regex(fraD.xraI.qESJ(220284), RegexOptions.IgnoreCase);
			FileHelper.Pattern7 = new Regex(fraD.xraI.qESJ(220316), RegexOptions.IgnoreCase);
			FileHelper.Pattern8 = new Regex(fraD.xraI.qESJ(220346), RegexOptions.IgnoreCase);
			FileHelper.Pattern9 = new Regex(fraD.xraI.qESJ(220366), RegexOptions.IgnoreCase);
			FileHelper.Pattern10 = new Regex(fraD.xraI.qESJ(220386), RegexOptions.IgnoreCase);
			FileHelper.Pattern11 = new Regex(fraD.xraI.qESJ(220406), RegexOptions.IgnoreCase);
			FileHelper.Pattern12 = new Regex(fraD.xraI.qESJ(220426), RegexOptions.IgnoreCase);
			FileHelper.Pattern13 = new Regex(fraD.xraI.qESJ(220448), RegexOptions.IgnoreCase);
			FileHelper.Pattern14 = new Regex(fraD.xraI.qESJ(220466), RegexOptions.IgnoreCase);
			FileHelper.NameList = new string[]
			{
				fraD.xraI.qESJ(72166),
				fraD.xraI.qESJ(72222),
				fraD.xraI.qESJ(72234),
				fraD.xraI.qESJ(2594),
				fraD.xraI.qESJ(79818),
				fraD.xraI.qESJ(2606)
			};
		}
	}
}
