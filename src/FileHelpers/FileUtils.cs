/*
 * Provides static helpers for path strings, URLs and directories: regex tests on paths, splitting
 * out file names, folders and extensions, joining URLs, listing files by regex or extension,
 * ordering files by access time, and recursive copy, delete and age-based cleanup. Most members
 * take object and cast it to string or FileSystemInfo, so a value of another type throws
 * InvalidCastException. The name and extension helpers share GetSegmentStart, which finds where
 * the last segment begins. GetLastSegment cuts out that segment and, unless the extension is to be
 * kept, passes it through WithoutExtension. File listing goes through GetAllFiles, which
 * EnumerateFiles filters and GetFileInfos wraps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace FileHelpers
{
    public static class FileUtils
    {
        /// <summary>
        /// Platform separator used by the file-path helpers; the URL helpers pass '/' instead.
        /// </summary>
        public static readonly char PathSeparator = Path.DirectorySeparatorChar;

        public static readonly string Pattern1;

        public static readonly string Pattern2;

        public static readonly string Pattern3;

        public static readonly string Pattern4;

        public static readonly string Pattern5;

        public static readonly string Pattern6;

        public static readonly string Pattern7;

        private static readonly Regex Regex1;

        private static readonly Regex Regex2;

        private static readonly Regex Regex3;

        private static readonly Regex Regex4;

        private static readonly Regex Regex5;

        private static readonly Regex Regex6;

        private static readonly Regex Regex7;

        private static readonly Regex Regex8;

        private static readonly Regex Regex9;

        private static readonly Regex Regex10;

        private static readonly Regex Regex11;

        private static readonly Regex Regex12;

        private static readonly Regex Regex13;

        private static readonly Regex Regex14;

        public static readonly string[] KnownNames;

        /// <summary>
        /// The name is cast to string first, so a value of another type throws instead of returning
        /// false.
        /// </summary>
        public static bool IsKnownName(object name) => KnownNames.Contains((string) name);

        public static bool MatchesRegex1(this object path) => Regex1.IsMatch((string) path);

        public static bool MatchesRegex2(this object path) => Regex2.IsMatch((string) path);

        /// <summary>
        /// Returns false for null instead of passing null to IsMatch, as MatchesRegex1, 2 and 4 to
        /// 8 do; IsMatch throws ArgumentNullException on null.
        /// </summary>
        public static bool MatchesRegex3Or6(this object path)
        {
            return path != null && (Regex3.IsMatch((string) path) || Regex6.IsMatch((string) path));
        }

        public static bool MatchesRegex4Or6(this object path) => Regex4.IsMatch((string) path) || Regex6.IsMatch((string) path);

        public static bool MatchesRegex6Or7(this object path)
        {
            return Regex6.IsMatch((string) path) || Regex7.IsMatch((string) path);
        }

        public static bool MatchesRegex5Or7(this object path) => Regex5.IsMatch((string) path) || Regex7.IsMatch((string) path);

        public static bool MatchesRegex8(this object path) => Regex8.IsMatch((string) path);

        /// <summary>
        /// Checks run in the order 9, 10, 11 or 12, 14, 13 and stop at the first match; each check
        /// guards against null, so null yields false.
        /// </summary>
        public static bool MatchesAnyOfRegex9To14(this object path) => path.MatchesRegex9() || path.MatchesRegex10() || path.MatchesRegex11Or12() || path.MatchesRegex14() || path.MatchesRegex13();

        public static bool MatchesRegex9(this object path) => path != null && Regex9.IsMatch((string) path);

        public static bool MatchesRegex10(this object path) => path != null && Regex10.IsMatch((string) path);

        public static bool MatchesRegex11Or12(this object path)
        {
            return path != null && (Regex11.IsMatch((string) path) || Regex12.IsMatch((string) path));
        }

        public static bool MatchesRegex13(this object path) => path != null && Regex13.IsMatch((string) path);

        public static bool MatchesRegex14(this object path) => path != null && Regex14.IsMatch((string) path);

        public static string FileName(this object path, bool withExtension = false) => GetLastSegment(path, PathSeparator, withExtension);

        public static string FileNameWithExtension(this object path) => GetLastSegment(path, PathSeparator, true);

        /// <summary>
        /// Keeps everything before the last separator, without the separator itself; a path with no
        /// separator gives -1 from LastIndexOf, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string Folder(this object path) => ((string) path).Substring(0, ((string) path).LastIndexOf(PathSeparator));

        public static string Extension(this object path)
        {
            // The start of the last segment is passed to the search; a negative result yields an
            // empty string, otherwise the text from that index to the end.
            int startIndex = EVXj.StringExtensions.LastIndexOfAfter(path, lLQ0.ELQe.ULf1(1512), GetSegmentStart(path, PathSeparator), StringComparison.Ordinal);
            return startIndex < 0 ? "" : ((string) path).Substring(startIndex);
        }

        public static string WithoutExtension(this object path)
        {
            int length = EVXj.StringExtensions.LastIndexOfAfter(path, lLQ0.ELQe.ULf1(1512), GetSegmentStart(path, PathSeparator), StringComparison.Ordinal);
            // Uses <= 0 rather than < 0, so a result of 0 also returns the whole path, where
            // Extension would return the text from index 0.
            return length <= 0 ? (string) path : ((string) path).Remove(length);
        }

        /// <summary>
        /// Example: with separator '/', "a/b/c" gives start 4 and segment "c", which is returned
        /// unchanged when withExtension is true.
        /// </summary>
        private static string GetLastSegment(object path, char separator, bool withExtension)
        {
            int start = GetSegmentStart(path, separator);
            path = ((string) path).Substring(start);
            return !withExtension ? WithoutExtension(path) : (string) path;
        }

        private static int GetSegmentStart(object path, char separator)
        {
            int lastIndexOf = ((string) path).LastIndexOf(separator);
            // Index just past the last separator, or 0 when there is none, so the whole string is
            // the segment; for "a/b" and '/' this is 2.
            return lastIndexOf >= 0 ? lastIndexOf + 1 : 0;
        }

        public static string UrlFileName(this object url, bool withExtension = false) => GetLastSegment(url, '/', withExtension);

        public static string UrlFileNameWithExtension(this object url) => GetLastSegment(url, '/', true);

        public static string ReplaceUrlFileName(this object url, string fileName = "")
        {
            // Keeps everything up to and including the last '/' and appends fileName. With no '/',
            // LastIndexOf gives -1, the prefix is empty and only fileName is returned. The default
            // empty fileName leaves the folder URL with its trailing slash.
            return ((string) url).Substring(0, ((string) url).LastIndexOf('/') + 1) + fileName;
        }

        public static string CombineUrl(params string[] paths)
        {
            string[] parts = paths;
            int index = 0;
            StringBuilder stringBuilder = new StringBuilder();
            while (index < parts.Length)
            {
                string path = parts[index];
                stringBuilder.Append(path).Append('/');
                ++index;
            }
            // TrimEnd removes every trailing slash, including ones already on the last part.
            // Slashes between parts are not collapsed, so ("a/", "b") gives "a//b". No parts gives
            // an empty string.
            return stringBuilder.ToString().TrimEnd('/');
        }

        /// <summary>
        /// Lists only the top level, returns an empty list for a missing directory instead of
        /// throwing, and keeps files whose full path matches Regex1.
        /// </summary>
        public static IEnumerable<string> GetMatchingFiles(object directory) => !Directory.Exists((string) directory) ? (IEnumerable<string>) new List<string>() : Directory.GetFiles((string) directory).Where(file => file.MatchesRegex1());

        /// <summary>
        /// Collects this directory's files, then, when recursive, the files of each subdirectory
        /// depth first. An IOException at either step is rethrown as a plain Exception whose
        /// message is a ULf1 prefix plus the directory, with the original as the inner exception.
        /// Other exceptions, such as UnauthorizedAccessException, pass through unwrapped.
        /// </summary>
        private static IEnumerable<string> GetAllFiles(this object directory, bool recursive)
        {
            List<string> list = new List<string>();
            try
            {
                list.AddRange(Directory.GetFiles((string) directory));
            }
            catch (IOException ex)
            {
                throw new Exception(lLQ0.ELQe.ULf1(225162) + (string) directory, ex);
            }
            try
            {
                if (recursive)
                    list.AddRange(Directory.GetDirectories((string) directory).SelectMany(subDirectory => GetAllFiles(subDirectory, true)));
            }
            catch (IOException ex)
            {
                throw new Exception(lLQ0.ELQe.ULf1(225274) + (string) directory, ex);
            }
            return list;
        }

        public static IEnumerable<FileInfo> GetFileInfos(
            this object directory,
            object extension,
            bool recursive)
        {
            // Each path from EnumerateFiles is turned into a FileInfo lazily, as the result is
            // enumerated.
            return EnumerateFiles(((FileSystemInfo) directory).FullName, extension, recursive).Select(file => new FileInfo(file));
        }

        public static IEnumerable<string> EnumerateFiles(object directory, object extension, bool recursive)
        {
            string extensionText = (string) extension;
            // A leading ULf1(267464) marker sets exclude; every occurrence of that marker is then
            // removed, and the rest is lowercased for comparison.
            bool exclude = extensionText.StartsWith(lLQ0.ELQe.ULf1(267464));
            string wantedExtension = extensionText.Replace(lLQ0.ELQe.ULf1(267464), "").ToLower();
            foreach (string file in GetAllFiles(directory, recursive))
            {
                // The search covers the whole path, not only the file name, and index 0 counts as
                // no extension.
                int startIndex = file.LastIndexOf(lLQ0.ELQe.ULf1(1512), StringComparison.Ordinal);
                string fileExtension = startIndex > 0 ? file.Substring(startIndex) : "";
                // Both sides are lowercased under the current culture, so the match ignores case.
                bool matches = fileExtension.ToLower() == wantedExtension;
                if (exclude && !matches)
                    yield return file;
                if (matches)
                    yield return file;
            }
        }

        public static IEnumerable<string> SortByRecentUse(IEnumerable<string> files)
        {
            IEnumerable<string> sorted = files;
            // OrderBy is deferred, so file times are read only when the result is enumerated, with
            // two new FileInfo objects per comparison.
            return sorted.OrderBy(file => file, Comparer<string>.Create(CompareByRecentUse));
        }

        private static int CompareByRecentUse(string x, string y)
        {
            int num;
            try
            {
                FileInfo fileInfo1 = new FileInfo(x);
                FileInfo fileInfo2 = new FileInfo(y);
                // y is compared to x, so newer times sort first: last access, then last write,
                // then creation. Any exception makes the pair compare as equal.
                num = fileInfo2.LastAccessTime.CompareTo(fileInfo1.LastAccessTime);
                if (num == 0)
                {
                    int value1 = fileInfo2.LastWriteTime.CompareTo(fileInfo1.LastWriteTime);
                    num = value1 == 0 ? fileInfo2.CreationTime.CompareTo(fileInfo1.CreationTime) : value1;
                }
            }
            catch (Exception)
            {
                num = 0;
            }
            return num;
        }

        /// <summary>
        /// Fills the ULf1(225406) format with five values: last access ticks, last access, last
        /// write and creation times, and full name.
        /// </summary>
        public static string GetChangeStamp(this object file) => string.Format(lLQ0.ELQe.ULf1(225406), ((FileSystemInfo) file).LastAccessTime.Ticks, ((FileSystemInfo) file).LastAccessTime, ((FileSystemInfo) file).LastWriteTime, ((FileSystemInfo) file).CreationTime, ((FileSystemInfo) file).FullName);

        /// <summary>
        /// Sets each file at this level to Normal attributes so read-only files can be deleted, and
        /// empties subdirectories before removing the directory itself. Errors while deleting files
        /// propagate.
        /// </summary>
        public static void DeleteDirectory(object directory)
        {
            if (!Directory.Exists((string) directory))
                return;
            string[] files = Directory.GetFiles((string) directory);
            int index = 0;
            while (index < files.Length)
            {
                string path = files[index];
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
                ++index;
            }
            string[] directories = Directory.GetDirectories((string) directory);
            int index1 = 0;
            while (index1 < directories.Length)
            {
                DeleteDirectory(directories[index1]);
                ++index1;
            }
            try
            {
                // With recursive false, Delete fails if anything is left, so the loops above must
                // have emptied the directory. The two exceptions caught below go to Logger.cVzH
                // and are not rethrown.
                Directory.Delete((string) directory, false);
            }
            catch (UnauthorizedAccessException ex)
            {
                global::Logging.Logger.cVzH(ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                global::Logging.Logger.cVzH(ex);
            }
        }

        /// <summary>
        /// Age runs from each subdirectory's last write time to now, in local time. Only direct
        /// children older than days are deleted; the directory itself is kept. With the default
        /// 30.0, a child written 31 days ago is removed and one exactly 30 days old is not.
        /// </summary>
        public static void DeleteOldDirectories(object directory, double days = 30.0)
        {
            string[] directories = Directory.GetDirectories((string) directory);
            int num = 0;
            while (num < directories.Length)
            {
                string path = directories[num];
                DateTime now = DateTime.Now;
                TimeSpan timeSpan = now.Subtract(Directory.GetLastWriteTime(path));
                if (timeSpan.TotalDays > days)
                    DeleteDirectory(path);
                ++num;
            }
        }

        public static void DeleteOldFiles(object directory, double days = 30.0)
        {
            string[] files = Directory.GetFiles((string) directory);
            int index = 0;
            while (index < files.Length)
            {
                string path = files[index];
                // Each file has its own try, so a failure on one file is ignored and the loop goes
                // on to the next.
                try
                {
                    DateTime now = DateTime.Now;
                    TimeSpan timeSpan = now.Subtract(Directory.GetLastWriteTime(path));
                    if (timeSpan.TotalDays > days)
                    {
                        if (((int) File.GetAttributes(path) | 1) > 0)
                            File.SetAttributes(path, FileAttributes.Normal);
                        File.Delete(path);
                    }
                }
                catch (Exception)
                {
                }
                ++index;
            }
        }

        /// <summary>
        /// Files are copied with overwrite, so existing targets are replaced, and the target
        /// directory itself must already exist. Target subdirectories are created before recursing
        /// into them. exclude is tested on each file and directory, and an excluded directory is
        /// skipped with all its contents.
        /// </summary>
        public static void CopyDirectory(object source, object target, Predicate<FileSystemInfo> exclude = null)
        {
            FileSystemInfo[] fileSystemInfos = new DirectoryInfo((string) source).GetFileSystemInfos();
            int index = 0;
            while (index < fileSystemInfos.Length)
            {
                FileSystemInfo fileSystemInfo = fileSystemInfos[index];
                if (exclude == null || !exclude(fileSystemInfo))
                {
                    string path1 = Path.Combine((string) target, fileSystemInfo.Name);
                    if (fileSystemInfo is FileInfo)
                        File.Copy(fileSystemInfo.FullName, path1, true);
                    else
                    {
                        Directory.CreateDirectory(path1);
                        CopyDirectory(fileSystemInfo.FullName, path1, exclude);
                    }
                }
                ++index;
            }
        }

        public static void CopyFile(object source, object target)
        {
            // An existing target is deleted first, because File.Copy without the overwrite flag
            // fails on an existing file. Otherwise the target's folder is created if it is
            // missing.
            FileInfo fileInfo = new FileInfo((string) target);
            if (fileInfo.Exists)
                fileInfo.Delete();
            else if (!fileInfo.Directory.Exists)
                fileInfo.Directory.Create();
            File.Copy((string) source, (string) target);
        }
    }
}
