/*
 * Holds process-wide debug options in static members. The values come from plain-text lines split
 * at '=' and are then used to find files and folders on disk. Initialize records a base directory
 * and reads a settings file that must start with a fixed header line, and only a matching header
 * makes RunDebug true. LoadUserSettings reads a stored address line and a second settings file
 * without the header check, and SaveAddress rewrites that address line. ResolvePaths, which does
 * nothing unless RunDebug is true, turns configured names into existing paths by searching several
 * directories in a fixed order. Loading and resolving swallow exceptions, so settings read before
 * a failure stay in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace DebugTools
{
    public static class DebugSettings
    {
        public static string StringSetting1;
        public static string StringSetting2;
        public static string StringSetting3;
        public static string StringSetting4;
        public static string StringSetting5;
        public static bool FlagSetting1;
        /// <summary>
        /// Set only by LoadFile when the header line matches, and cleared by each Initialize call.
        /// </summary>
        private static bool runDebug;
        /// <summary>
        /// Root searched by FindPath; Initialize must set it before ResolvePaths, or Path.Combine
        /// receives null and the resolve is silently abandoned.
        /// </summary>
        private static string baseDirectory;
        public static string SettingsFilePath;
        private static string secondaryDirectory;
        private static string sourceDirectory;
        /// <summary>
        /// Raw values from the settings file; ResolveFilePaths turns them into ResolvedFilePath and
        /// ResolvedSecondFilePath.
        /// </summary>
        private static string firstPathSetting;
        private static string secondPathSetting;
        public static bool FlagSetting2;
        public static bool FlagSetting3;
        public static bool FlagSetting4;
        public static bool FlagSetting5;
        public static bool FlagSetting6;
        public static bool FlagSetting7;
        public static bool FlagSetting8;
        public static bool FlagSetting9;
        public static bool FlagSetting10;
        /// <summary>
        /// Backing field for Switch8, whose getter also takes FlagSetting11 into account.
        /// </summary>
        private static bool switch8;
        public static bool FlagSetting11;
        public static bool FlagSetting12;
        private static string folderSetting;
        public static int IntSetting;
        /// <summary>
        /// Recorded by LoadAddress even when the directory is missing; SaveAddress writes only
        /// where this directory exists.
        /// </summary>
        private static string addressDirectory;
        public static string Address;
        public static bool AddressFlag;
        public static bool AddressFileFound;

        /// <summary>
        /// Runs before the first access to any member, so these defaults are in place before any
        /// file is read. FlagSetting3 starts true here, but Initialize clears it again before
        /// loading.
        /// </summary>
        static DebugSettings()
        {
            Bootstrap.Initialize();
            Switch1 = true;
            Switch2 = true;
            FlagSetting3 = true;
            FlagSetting7 = true;
            FlagSetting8 = false;
            FlagSetting9 = false;
            FlagSetting10 = false;
            DebugFlag3 = false;
            DebugFlag2 = false;
            DebugFlag4 = false;
            DebugFlag1 = true;
            StringSetting1 = null;
            StringSetting2 = null;
            StringSetting3 = null;
            StringSetting5 = null;
        }

        public static bool DebugFlag1 { get; }

        public static bool DebugFlag2 { get; }

        public static bool DebugFlag3 { get; }

        public static bool DebugFlag4 { get; }

        public static bool Switch1 { get; private set; }

        public static bool Switch2 { get; private set; }

        /// <summary>
        /// Must run before ResolvePaths, because it supplies baseDirectory and is the only path
        /// that can turn RunDebug on.
        /// </summary>
        public static void Initialize(object directory)
        {
            runDebug = false;
            baseDirectory = (string)directory;
            FlagSetting3 = false;
            LoadFile(directory, StringTable.Get(257950), true);
        }

        /// <summary>
        /// A missing directory or file returns quietly. With requireHeader, the first line must
        /// equal a fixed header, or nothing is applied and RunDebug stays false. Only lines
        /// containing a fixed marker text reach ApplyLine. Any exception ends the read, but the
        /// lines already applied keep their values.
        /// </summary>
        private static void LoadFile(object directory, object fileName, bool requireHeader = false)
        {
            try
            {
                if (!Directory.Exists((string)directory))
                    return;
                string path = Path.Combine((string)directory, (string)fileName);
                if (!File.Exists(path))
                    return;
                using (StreamReader reader = new FileInfo(path).OpenText())
                {
                    if (requireHeader)
                    {
                        if (reader.ReadLine() != StringTable.Get(257972))
                            return;
                        runDebug = true;
                        SettingsFilePath = path;
                    }
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Contains(StringTable.Get(79126)))
                            ApplyLine(line);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The key is the text before the first '=', trimmed by Unquote and lower-cased. The value
        /// is the text between the first and second '=', so anything after a second '=' is dropped.
        /// For example, "Key" = 'v' gives key "key" and value "v". A line without '=' makes index 1
        /// throw, which stops LoadFile. Repeated keys overwrite, so the last one wins.
        /// </summary>
        private static void ApplyLine(object line)
        {
            string key = ((string)line).Split('=')[0].Unquote().ToLower();
            string value = ((string)line).Split('=')[1].Unquote();

            if (key == StringTable.Get(258558))
                StringSetting1 = value;
            else if (key == StringTable.Get(258588) || key == StringTable.Get(258620))
                StringSetting2 = value;
            else if (key == StringTable.Get(258654))
                StringSetting3 = value;
            else if (key == StringTable.Get(258684))
                StringSetting5 = value;
            else if (key == StringTable.Get(258786))
                StringSetting6 = value;
            else if (key == StringTable.Get(13382))
                firstPathSetting = value;
            else if (key == StringTable.Get(257992))
                secondPathSetting = value;
            else if (key == StringTable.Get(258216))
                folderSetting = value;
            else if (key == StringTable.Get(258248))
                IntSetting = int.Parse(value);
            else if (key == StringTable.Get(259018))
                Number1 = int.Parse(value);
            else if (key == StringTable.Get(259066))
                Number2 = int.Parse(value);
            else if (key == StringTable.Get(259102))
                Number3 = int.Parse(value);
            else if (key == StringTable.Get(259142))
                Number4 = int.Parse(value);
            else if (key == StringTable.Get(259184))
                Number5 = int.Parse(value);
            else if (key == StringTable.Get(259228))
                Number6 = int.Parse(value);
            else if (key == StringTable.Get(259268))
                Number7 = int.Parse(value);
            else if (key == StringTable.Get(259312))
                Number8 = int.Parse(value);
            else if (key == StringTable.Get(258128))
                FlagSetting2 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258280))
                FlagSetting3 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258330))
                FlagSetting4 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258382))
                FlagSetting5 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258422))
                FlagSetting6 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259582))
                FlagSetting7 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259612))
                FlagSetting8 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259638))
                FlagSetting9 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259674))
                FlagSetting10 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258482))
                FlagSetting11 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258512))
                FlagSetting12 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258906))
                Switch1 = value.ToLower() != StringTable.Get(61196);
            else if (key == StringTable.Get(258964))
                Switch2 = value.ToLower() != StringTable.Get(61196);
            else if (key == StringTable.Get(258018))
                Switch3 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258044))
                Switch4 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258088))
                Switch5 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258174))
                Switch6 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(73006))
                Switch7 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258456))
                Switch8 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258816) || key == StringTable.Get(258846))
                Switch9 = true;
            else if (key == StringTable.Get(258716))
                Switch10 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258750))
                Switch11 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(258874))
                Switch12 = true;
            else if (key == StringTable.Get(259006))
                Switch13 = value.ToLower() != StringTable.Get(61196);
            else if (key == StringTable.Get(259356))
                Switch14 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259390))
                Switch15 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259438))
                Switch16 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259494))
                Switch17 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259538))
                Switch18 = value.ToLower() == StringTable.Get(1678);
            else if (key == StringTable.Get(259706))
                Switch19 = value.ToLower() == StringTable.Get(1678);
        }

        /// <summary>
        /// Trims spaces, tabs and both quote characters from each end only, so inner quotes stay.
        /// </summary>
        private static string Unquote(this object value)
        {
            return ((string)value).Trim(new char[] { ' ', '\t', '"', '\'' });
        }

        /// <summary>
        /// Stores the two extra search roots before resolving, because FindPath reads them. Errors
        /// are swallowed, so one failing lookup can leave the later ResolvedFolder unset.
        /// </summary>
        public static void ResolvePaths(object secondary, object source)
        {
            try
            {
                if (!RunDebug)
                    return;
                secondaryDirectory = (string)secondary;
                sourceDirectory = (string)source;
                ResolveFilePaths();
                ResolvedFolder = ResolveFolder();
            }
            catch (Exception)
            {
            }
        }

        public static bool RunDebug => runDebug;

        public static string ResolvedFilePath { get; private set; }

        public static string ResolvedSecondFilePath { get; private set; }

        /// <summary>
        /// A configured path is used as given only when it is rooted and the file exists. A
        /// relative path that exists relative to the working directory still goes through FindPath,
        /// and a failed search stores null.
        /// </summary>
        private static void ResolveFilePaths()
        {
            if (!RunDebug)
                return;
            // When no first path was configured and DebugFlag3 is on, a built-in default name is
            // searched for.
            if (DebugFlag3 && firstPathSetting == null)
                firstPathSetting = StringTable.Get(259754);

            if (!string.IsNullOrEmpty(firstPathSetting))
            {
                ResolvedFilePath = Path.IsPathRooted(firstPathSetting) && File.Exists(firstPathSetting)
                    ? firstPathSetting
                    : FindPath(firstPathSetting, true);
            }

            if (string.IsNullOrEmpty(secondPathSetting))
                return;
            ResolvedSecondFilePath = Path.IsPathRooted(secondPathSetting) && File.Exists(secondPathSetting)
                ? secondPathSetting
                : FindPath(secondPathSetting, true);
        }

        public static bool Switch3 { get; private set; }

        public static bool Switch4 { get; private set; }

        public static bool Switch5 { get; private set; }

        public static bool Switch6 { get; set; }

        public static bool Switch7 { get; private set; }

        public static bool Switch8
        {
            // Reads true while FlagSetting11 is true, even after the setter stores false.
            get => switch8 || FlagSetting11;
            set => switch8 = value;
        }

        public static bool Switch9 { get; private set; }

        public static string ResolvedFolder { get; private set; }

        public static bool Switch10 { get; private set; }

        public static bool Switch11 { get; private set; }

        public static string StringSetting6 { get; set; }

        public static bool Switch12 { get; private set; }

        public static bool Switch13 { get; private set; }

        public static int? Number1 { get; private set; }

        public static int? Number2 { get; private set; }

        public static int? Number3 { get; private set; }

        public static int? Number4 { get; private set; }

        public static int? Number5 { get; private set; }

        public static int? Number6 { get; private set; }

        public static int? Number7 { get; private set; }

        public static int? Number8 { get; private set; }

        public static bool Switch14 { get; private set; }

        public static bool Switch15 { get; private set; }

        public static bool Switch16 { get; private set; }

        public static bool Switch17 { get; set; }

        public static bool Switch18 { get; set; }

        public static bool Switch19 { get; set; }

        /// <summary>
        /// Returns null when nothing is configured, the setting itself when it names an existing
        /// directory (including a relative one), and otherwise whatever FlagSetting search finds.
        /// </summary>
        private static string ResolveFolder()
        {
            if (string.IsNullOrEmpty(folderSetting))
                return null;
            if (Directory.Exists(folderSetting))
                return folderSetting;
            return FindPath(folderSetting, false);
        }

        /// <summary>
        /// The first existing candidate wins. For files, the order is the source directory, the
        /// base directory, a fixed subfolder of the base, then the secondary directory, and the
        /// last three also try the name with a fixed suffix appended. Folders skip the
        /// source-directory step. Returns null when nothing matches.
        /// </summary>
        private static string FindPath(object name, bool isFile)
        {
            string path;
            if (isFile)
            {
                // HasExtension guarantees a dot, so LastIndexOf cannot return -1 here. For
                // example, "a.b" is looked up as sourceDirectory/a/a.b.
                if (Path.HasExtension((string)name))
                {
                    path = Path.Combine(sourceDirectory, ((string)name).Remove(((string)name).LastIndexOf('.')), (string)name);
                    if (File.Exists(path))
                        return path;
                }
                // Tries a folder named after the file that holds the name plus a fixed suffix.
                path = Path.Combine(sourceDirectory, (string)name, (string)name + StringTable.Get(142576));
                if (File.Exists(path))
                    return path;
            }

            path = Path.Combine(baseDirectory, (string)name);
            if (isFile)
            {
                if (File.Exists(path))
                    return path;
                if (File.Exists(path + StringTable.Get(8570)))
                    return path + StringTable.Get(8570);
            }
            else if (Directory.Exists(path))
                return path;

            path = Path.Combine(baseDirectory, StringTable.Get(259778), (string)name);
            if (isFile)
            {
                if (File.Exists(path))
                    return path;
                if (File.Exists(path + StringTable.Get(8570)))
                    return path + StringTable.Get(8570);
            }
            else if (Directory.Exists(path))
                return path;

            path = Path.Combine(secondaryDirectory, (string)name);
            if (isFile)
            {
                if (File.Exists(path))
                    return path;
                if (File.Exists(path + StringTable.Get(8570)))
                    return path + StringTable.Get(8570);
            }
            else if (Directory.Exists(path))
                return path;

            return null;
        }

        public static void Print(object format, params object[] args)
        {
        }

        public static void PrintError(object format, params object[] args)
        {
        }

        public static void PrintIf(bool condition, object message)
        {
        }

        public static void PrintInfo(object format, params object[] args)
        {
        }

        /// <summary>
        /// Appends only when the target file already exists, so logging stays off until someone
        /// creates it.
        /// </summary>
        public static void WriteLog(object text, bool flag = false)
        {
            if (!File.Exists(StringTable.Get(259802)))
                return;
            StreamWriter writer = new StreamWriter(File.Open(StringTable.Get(259802), FileMode.Append, FileAccess.Write));
            writer.WriteLine((string)text);
            writer.Close();
        }

        /// <summary>
        /// Compares public instance properties by reflection and skips the names in ignore. If
        /// either argument is null, the result is reference equality, so two nulls give true and
        /// one null gives false.
        /// </summary>
        public static bool PropertiesEqual<T>(T first, T second, params string[] ignore) where T : class
        {
            if (first != null && second != null)
            {
                Type type = typeof(T);
                List<string> ignoreList = new List<string>(ignore);
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (ignoreList.Contains(property.Name))
                        continue;
                    object firstValue = type.GetProperty(property.Name).GetValue(first, null);
                    object secondValue = type.GetProperty(property.Name).GetValue(second, null);
                    // The != is a reference test on boxed values, so equal value types such as two
                    // boxed 5s fail it and are then decided by Equals.
                    if (firstValue != secondValue && (firstValue == null || !firstValue.Equals(secondValue)))
                        return false;
                }
                return true;
            }
            return first == second;
        }

        /// <summary>
        /// Does nothing until LoadAddress has recorded an existing directory. The file is created
        /// if absent, and only its first line is replaced, so any later lines are kept.
        /// </summary>
        public static void SaveAddress(object address, bool flag)
        {
            try
            {
                if (!Directory.Exists(addressDirectory))
                    return;
                string path = Path.Combine(addressDirectory, StringTable.Get(259850));
                if (!File.Exists(path))
                    File.Create(path).Dispose();
                // Trailing slashes are removed before storing, matching what LoadAddress does when
                // reading.
                address = address.Unquote().TrimEnd('/');
                List<string> lines = File.ReadAllLines(path).ToList();
                // The flag is written with bool.ToString, so it appears as True or False.
                string line = StringTable.Get(259890) + (string)address + StringTable.Get(259922) + flag.ToString();
                if (lines.Count == 0)
                    lines.Add(line);
                else
                    lines[0] = line;
                File.WriteAllLines(path, lines);
                Address = (string)address;
                AddressFlag = flag;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets the address state first, so any early return or failure leaves an empty address
        /// and both flags false.
        /// </summary>
        private static void LoadAddress(object directory)
        {
            try
            {
                AddressFileFound = false;
                AddressFlag = false;
                Address = "";
                addressDirectory = (string)directory;
                if (!Directory.Exists((string)directory))
                    return;
                string path = Path.Combine((string)directory, StringTable.Get(259850));
                if (!File.Exists(path))
                    return;
                // Set as soon as the file exists, even if its first line is empty or does not
                // match.
                AddressFileFound = true;
                string line;
                using (StreamReader reader = new FileInfo(path).OpenText())
                    line = reader.ReadLine();
                if (line == null)
                    return;
                // Only the first line is examined. Capture group 1 becomes the address, and
                // AddressFlag is true unless a second pattern matches that line.
                Match match = Regex.Match(line, StringTable.Get(259944), RegexOptions.IgnoreCase);
                if (!match.Success)
                    return;
                Address = match.Groups[1].Value.TrimEnd('/');
                AddressFlag = !Regex.IsMatch(line, StringTable.Get(260004), RegexOptions.IgnoreCase);
            }
            catch (Exception)
            {
            }
        }

        public static bool IsEnabled()
        {
            return false;
        }

        /// <summary>
        /// No header is required here, so RunDebug is left unchanged. Keys in this file overwrite
        /// values from Initialize when this call comes later, and the reverse holds when Initialize
        /// comes later.
        /// </summary>
        public static void LoadUserSettings(object directory)
        {
            LoadAddress(directory);
            LoadFile(directory, StringTable.Get(260054), false);
        }
    }
}
