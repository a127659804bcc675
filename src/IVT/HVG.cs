using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace IVT
{
    /// <summary>
    /// Build C's static helpers for splitting paths and URLs, listing, sorting and deleting files.
    /// Build B holds the same class as Gfg.FileHelper. Every object parameter is cast to string (or
    /// FileSystemInfo), so any other type throws InvalidCastException.
    /// </summary>
    public static class HVG
    {
        private static readonly char DirectorySeparator = Path.DirectorySeparatorChar;

        /// <summary>
        /// The extensions JTxE accepts: the same list as TGH.zGd's.
        /// </summary>
        private static readonly string[] NameList = new string[]
        {
            wxDc.FxDB.bJku(72554),
            wxDc.FxDB.bJku(72610),
            wxDc.FxDB.bJku(72622),
            wxDc.FxDB.bJku(2594),
            wxDc.FxDB.bJku(80206),
            wxDc.FxDB.bJku(2606)
        };

        /// <summary>
        /// The open and save dialogs' filter pattern for prototype files, paired with the label
        /// bJku(9026). iHA's Save As passes the same string (24130) inline after that label, and
        /// build B's twin Gfg.FileHelper holds it as its third filter (qESJ(24130)). The other
        /// filters the open dialogs read here (XTah, TTaT, ATa0, NTav, GTat, tTay) are hidden
        /// strings no file of this build holds, so they are not written.
        /// </summary>
        public static readonly string PTaM = wxDc.FxDB.bJku(24130);

        public static bool JTxE(object value)
        {
            return NameList.Contains((string)value);
        }

        /// <summary>
        /// Whether the path names a document the program opens: a project file or a team project
        /// file, by its extension, ignoring case. The extensions are the ones the welcome screen
        /// draws the file and team file icons for; libraries do not count. Null gives false.
        /// </summary>
        public static bool qTxI(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(8480)) || kTxC(path);
        }

        /// <summary>
        /// Whether the path names a team project file (either of its two extensions, ignoring
        /// case). Null gives false.
        /// </summary>
        public static bool kTxC(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(10366)) || HasExtension(path, wxDc.FxDB.bJku(144504));
        }

        /// <summary>
        /// Whether the path names a widget library file, by the library extension
        /// (Quaratia.Define.CustomLibExtensionName), ignoring case. Null gives false.
        /// </summary>
        public static bool sTxD(object path)
        {
            return HasExtension(path, Quaratia.Define.CustomLibExtensionName);
        }

        /// <summary>
        /// Whether the path (or a bare extension) is an SVG file, by its extension ignoring case:
        /// the extension vxu2 gives the SVG it writes. Null gives false.
        /// </summary>
        public static bool yTxF(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(2606));
        }

        /// <summary>
        /// Whether the path (or a bare extension) is a PNG file, by its extension ignoring case: the
        /// extension given to images held as PNG. Null gives false.
        /// </summary>
        public static bool rTx8(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(2594));
        }

        /// <summary>
        /// Whether the path is a JPEG file, by either JPEG extension of NameList (72610, 72622),
        /// ignoring case: Fxjf names its JPEG stream 72610, and the HTML server serves both with
        /// one content type (72636). Null gives false.
        /// </summary>
        public static bool KTx9(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(72610)) || HasExtension(path, wxDc.FxDB.bJku(72622));
        }

        /// <summary>
        /// Whether the path is a GIF file, by the first extension of NameList (72554), ignoring
        /// case: build B's twin list (Gfg.FileHelper.NameList) starts with the extension HQ4 gives
        /// GIF images (qESJ(72166)). Null gives false.
        /// </summary>
        public static bool VTxd(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(72554));
        }

        /// <summary>
        /// Whether the path names an autosave copy, by the autosave extension (the one iHA gives
        /// the backups of team files), ignoring case. Null gives false.
        /// </summary>
        public static bool DetectAutoSaveFile(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(10384));
        }

        /// <summary>
        /// Whether a file is at the path. The clipboard data (NxZH.yxZd) tests a dropped file with
        /// this before it opens it with FileMode.Open, whose missing-file error it does not catch.
        /// </summary>
        public static bool qTxo(object path)
        {
            return File.Exists((string)path);
        }

        /// <summary>
        /// Whether the path names a project file, by the project extension, ignoring case. Null
        /// gives false.
        /// </summary>
        public static bool DetectProjectRtpFile(object path)
        {
            return HasExtension(path, wxDc.FxDB.bJku(8480));
        }

        private static bool HasExtension(object path, string extension)
        {
            // EndsWith rather than Path.GetExtension, which throws on characters a path cannot hold.
            return path != null && ((string)path).EndsWith(extension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The project and team project files (qTxI) directly in the folder; a missing folder gives
        /// none. Build B's twin is Gfg.FileHelper.GetMatchingFiles.
        /// </summary>
        public static IEnumerable<string> TTxn(object directory)
        {
            if (!Directory.Exists((string)directory))
            {
                return new List<string>();
            }
            return Directory.GetFiles((string)directory).Where(file => qTxI(file)).ToList();
        }

        /// <summary>The file name portion of a full path, by default without its extension.</summary>
        public static string FileName(this object path, bool withExtension = false)
        {
            return LastSegment(path, DirectorySeparator, withExtension);
        }

        /// <summary>
        /// The folder portion of a file path. Throws ArgumentOutOfRangeException when the path has
        /// no separator.
        /// </summary>
        public static string Folder(this object path)
        {
            return ((string)path).Substring(0, ((string)path).LastIndexOf(DirectorySeparator));
        }

        /// <summary>
        /// The extension portion of a full file path, from its last dot; no dot gives "".
        /// </summary>
        public static string Extension(this object path)
        {
            int index = LastDot(path);
            return index < 0 ? "" : ((string)path).Substring(index);
        }

        /// <summary>
        /// The path without its extension; a path with no extension is kept whole.
        /// </summary>
        public static string RemoveExtension(object path)
        {
            int index = LastDot(path);
            return index <= 0 ? (string)path : ((string)path).Remove(index);
        }

        /// <summary>
        /// The last dot after the name's first character, or -1: the search runs back from the end
        /// over the last segment, so a dot in a folder name, or one that starts the name, is not
        /// taken (as build B's Gfg.FileHelper and build A's FileUtils, whose LastIndexOf from the
        /// end stops short of the segment's first character).
        /// </summary>
        private static int LastDot(object path)
        {
            int start = SegmentStart(path, DirectorySeparator);
            int index = ((string)path).LastIndexOf(wxDc.FxDB.bJku(1512), StringComparison.Ordinal);
            return index > start ? index : -1;
        }

        private static string LastSegment(object path, char separator, bool withExtension)
        {
            path = ((string)path).Substring(SegmentStart(path, separator));
            return withExtension ? (string)path : RemoveExtension(path);
        }

        /// <summary>The index just past the last separator, or 0 when there is none.</summary>
        private static int SegmentStart(object path, char separator)
        {
            int index = ((string)path).LastIndexOf(separator);
            return index < 0 ? 0 : index + 1;
        }

        /// <summary>The file name portion of a URL.</summary>
        public static string zTxe(this object url, bool withExtension = false)
        {
            return LastSegment(url, '/', withExtension);
        }

        /// <summary>
        /// Joins path parts with '/'. The trailing '/' is trimmed from the whole result; no parts
        /// give an empty string.
        /// </summary>
        public static string tTxS(params string[] paths)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string part in paths)
            {
                builder.Append(part).Append('/');
            }
            return builder.ToString().TrimEnd('/');
        }

        /// <summary>The files of a directory, with those of its subdirectories depth-first when asked.</summary>
        private static IEnumerable<string> GetAllFiles(object directory, bool recurse)
        {
            List<string> files = new List<string>(Directory.GetFiles((string)directory));
            if (recurse)
            {
                foreach (string subdirectory in Directory.GetDirectories((string)directory))
                {
                    files.AddRange(GetAllFiles(subdirectory, true));
                }
            }
            return files;
        }

        /// <summary>The files of a directory (a DirectoryInfo) whose extension matches.</summary>
        public static IEnumerable<FileInfo> XTxY(this object directory, object extension, bool recurse)
        {
            return pTx6(((FileSystemInfo)directory).FullName, extension, recurse).Select(file => new FileInfo(file));
        }

        /// <summary>
        /// The files of a directory whose extension matches, compared lower-cased on both sides.
        /// Files are listed only when enumeration starts. Unlike Extension, the dot is searched in
        /// the whole path; a dot at position 0, or none, counts as no extension.
        /// </summary>
        public static IEnumerable<string> pTx6(object directory, object extension, bool recurse)
        {
            string wanted = ((string)extension).ToLower();
            foreach (string file in GetAllFiles(directory, recurse))
            {
                int index = file.LastIndexOf(wxDc.FxDB.bJku(1512), StringComparison.Ordinal);
                string fileExtension = index > 0 ? file.Substring(index) : "";
                if (fileExtension.ToLower() == wanted)
                {
                    yield return file;
                }
            }
        }

        /// <summary>Sorts files by their access, write and creation times, newest first.</summary>
        public static IEnumerable<string> BTxr(IEnumerable<string> files)
        {
            List<string> sorted = new List<string>(files);
            sorted.Sort(CompareByFileTimes);
            return sorted;
        }

        /// <summary>
        /// Arguments are reversed so newer times sort first; ties fall through from access time to
        /// write time to creation time. A file that cannot be read compares equal.
        /// </summary>
        private static int CompareByFileTimes(string x, string y)
        {
            try
            {
                FileInfo first = new FileInfo(x);
                FileInfo second = new FileInfo(y);
                int result = second.LastAccessTime.CompareTo(first.LastAccessTime);
                if (result == 0)
                {
                    result = second.LastWriteTime.CompareTo(first.LastWriteTime);
                    if (result == 0)
                    {
                        result = second.CreationTime.CompareTo(first.CreationTime);
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes the files of the directory last written more than the given number of days ago.
        /// Attributes are reset first, so read-only files go too; a file that cannot be deleted is
        /// skipped.
        /// </summary>
        public static void jTxj(object path, double days = 30.0)
        {
            foreach (string file in Directory.GetFiles((string)path))
            {
                try
                {
                    if (DateTime.Now.Subtract(File.GetLastWriteTime(file)).TotalDays > days)
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Deletes a directory with all its files and subdirectories. Attributes are reset first,
        /// since File.Delete throws on a read-only file; a directory that is locked or already gone
        /// is logged instead of aborting the caller.
        /// </summary>
        public static void VTxX(object path)
        {
            if (!Directory.Exists((string)path))
            {
                return;
            }
            foreach (string file in Directory.GetFiles((string)path))
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
            foreach (string directory in Directory.GetDirectories((string)path))
            {
                VTxX(directory);
            }
            try
            {
                Directory.Delete((string)path, false);
            }
            catch (UnauthorizedAccessException ex)
            {
                UVR.EV6.RTi4(ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                UVR.EV6.RTi4(ex);
            }
        }
    }
}
