/*
 * Holds process-wide debug and configuration values as static fields, filled by parsing key and
 * value lines from settings files. Load reads a file whose first line must equal a fixed header;
 * only then is RunDebug true and ConfigFilePath set, and only then does SetDirectories resolve the
 * configured file and directory names against the package, base and resource directories.
 * LoadFromDirectory first reads a server settings file, whose first line gives ServerAddress and
 * ServerFlag, and then reads a second settings file with no header check. SaveServerAddress
 * rewrites that first line and needs LoadFromDirectory to have run first. File and parse errors
 * are caught and dropped, so earlier values stay in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace OXk
{
    public static class DebugSettings
    {
        /// <summary>
        /// These four are readonly, so the values given in the static constructor hold for the life
        /// of the process and no settings key can change them.
        /// </summary>
        private static readonly bool warningOutput;
        private static readonly bool verboseOutput;
        private static readonly bool logOutput;
        private static readonly bool traceOutput;
        public static string Text1;
        public static string Text2;
        public static string Text3;
        public static string Text4;
        public static bool Flag0;
        /// <summary>
        /// Runs once, before the first use of any member. Flag2 starts true here, but Load sets it
        /// to false before reading, so it stays true only when Load is never called.
        /// </summary>
        static DebugSettings()
        {
            Flag2 = true;
            Lraj.eraw.uYtZJ6();
            Text4 = null;
            verboseOutput = false;
            option1 = true;
            Text3 = null;
            Flag6 = true;
            traceOutput = false;
            option2 = true;
            Text1 = null;
            Flag7 = false;
            Text2 = null;
            warningOutput = true;
            logOutput = false;
        }
        
        /// <summary>
        /// Both start true. Their keys turn them off only when the lowercased value equals one
        /// fixed string, so any other value, even a misspelling, leaves them on.
        /// </summary>
        private static bool option1;
        private static bool option2;
        /// <summary>
        /// Becomes true only when Load finds the expected header line. It gates SetDirectories and
        /// ResolveFiles through RunDebug.
        /// </summary>
        private static bool debugEnabled;

        /// <summary>
        /// Set by Load. ResolvePath searches it second and third, after the package directory
        /// candidates.
        /// </summary>
        private static string baseDirectory;

        /// <summary>
        /// Full path of the header-checked settings file. It is left unchanged when the header does
        /// not match.
        /// </summary>
        public static string ConfigFilePath;

        private static string resourceDirectory;

        private static string packageDirectory;

        /// <summary>
        /// Raw names as written in the settings; ResolveFiles turns them into the resolved paths
        /// below.
        /// </summary>
        private static string secondaryFile;

        private static string primaryFile;

        private static string resolvedSecondaryFile;

        private static string resolvedPrimaryFile;

        private static bool option3;

        private static bool option4;

        private static bool option5;

        public static bool Flag1;

        private static bool option6;

        private static bool option7;

        public static bool Flag2;

        public static bool Flag3;

        public static bool Flag4;

        public static bool Flag5;

        public static bool Flag6;

        public static bool Flag7;

        private static bool option8;

        public static bool Flag8;

        public static bool Flag9;

        private static bool option9;

        private static string overrideDirectory;

        private static string resolvedOverrideDirectory;

        private static bool option10;

        private static bool option11;

        private static string text5;

        private static bool option12;

        private static bool option13;

        /// <summary>
        /// Null means the matching key was never read. A key that was read always gives a value,
        /// because int.Parse either succeeds or throws.
        /// </summary>
        private static int? value1;

        private static int? value2;

        private static int? value3;

        private static int? value4;

        private static int? value5;

        private static int? value6;

        private static int? value7;

        private static bool option14;

        private static bool option15;

        private static bool option16;

        private static bool option17;

        public static int Value8;

        /// <summary>
        /// Assigned by LoadServerSettings even when the directory does not exist; SaveServerAddress
        /// does nothing until this names an existing directory.
        /// </summary>
        private static string serverSettingsDirectory;

        public static string ServerAddress;

        public static bool ServerFlag;

        public static bool ServerSettingsFound;

        public static bool IsWarningOutputEnabled() => warningOutput;
        public static bool IsVerboseOutputEnabled() => verboseOutput;
        public static bool IsLogOutputEnabled() => logOutput;
        public static bool IsTraceOutputEnabled() => traceOutput;
        public static bool GetOption1() => option1;
        private static void SetOption1(bool value) => option1 = value;
        public static bool GetOption2() => option2;
        private static void SetOption2(bool value) => option2 = value;

        /// <summary>
        /// Clears debugEnabled and Flag2 before reading, so a second Load from a directory without
        /// a valid header turns debug off again. Values read earlier by ApplySetting are not reset.
        /// </summary>
        public static void Load(object directory)
        {
            debugEnabled = false;
            baseDirectory = (string)directory;
            Flag2 = false;
            ReadSettingsFile(directory, fraD.xraI.qESJ(251380), true);
        }

        /// <summary>
        /// Returns silently when the directory or file is missing. With requireHeader, the first
        /// line must equal a fixed string exactly; on a mismatch nothing is applied, although
        /// finally still disposes the reader. Any exception, including one thrown by ApplySetting,
        /// is caught here and stops reading at that line, while settings applied from earlier lines
        /// are kept.
        /// </summary>
        private static void ReadSettingsFile(object directory, object fileName, bool requireHeader = false)
        {
            try
            {
                if (!Directory.Exists((string)directory))
                    return;

                var combine = Path.Combine((string)directory, (string)fileName);

                if (!File.Exists(combine))
                {
                    return;
                }

                var streamReader = new FileInfo(combine).OpenText();

                try
                {
                    String line;

                    if (requireHeader)
                    {
                        if (streamReader.ReadLine() == fraD.xraI.qESJ(251402))
                        {
                            debugEnabled = true;
                            ConfigFilePath = combine;
                        }
                        else
                        {
                            return;
                        }
                    }

                    // Only lines that contain a fixed marker substring reach ApplySetting; other
                    // lines are skipped. A key that appears twice ends with the later value.
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        if (line.Contains(fraD.xraI.qESJ(79654)))
                        {
                            ApplySetting(line);
                        }
                    }
                }
                finally
                {
                    if (streamReader != null)
                        streamReader.Dispose();
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// The key is the text before the first '=', trimmed and lowercased. The value is the text
        /// between the first and second '=', trimmed but keeping its case. For example, ` Key =
        /// "abc" ` splits into " Key " and ` "abc" `, which gives key "key" and value "abc";
        /// "a=b=c" gives value "b". A line with no '=' makes index [1] throw. Keys that match no
        /// branch are ignored.
        /// </summary>
        private static void ApplySetting(object line)
        {
            string key = TrimValue(((string)line).Split('=')[0]).ToLower();
            string value = TrimValue(((string)line).Split('=')[1]);

            // Most boolean keys become true only when the lowercased value equals one fixed
            // string. Option1, option2 and option13 instead stay true unless the value equals a
            // different fixed string. Two keys set option9, and one sets option12, to true
            // whatever their value is.
            if (key == fraD.xraI.qESJ(251988))
                Text1 = value;
            else if (key == fraD.xraI.qESJ(252018))
                Text2 = value;
            else if (key == fraD.xraI.qESJ(252050))
                Text3 = value;
            else if (key == fraD.xraI.qESJ(252080))
                Text4 = value;
            else if (key == fraD.xraI.qESJ(252302))
                SetOption1(value.ToLower() != fraD.xraI.qESJ(61790));
            else if (key == fraD.xraI.qESJ(252360))
                SetOption2(value.ToLower() != fraD.xraI.qESJ(61790));
            else if (key == fraD.xraI.qESJ(14328))
                secondaryFile = TrimValue(value);
            else if (key == fraD.xraI.qESJ(251422))
                primaryFile = TrimValue(value);
            else if (key == fraD.xraI.qESJ(251448))
                SetOption3(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(251474))
                SetOption4(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(251518))
                SetOption5(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(251558))
                Flag1 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(251604))
                SetOption6(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(73534))
                SetOption7(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(251710))
                Flag2 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(251760))
                Flag3 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(251812))
                Flag4 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(251852))
                Flag5 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(252894))
                Flag6 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(251886))
                SetOption8(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(251912))
                Flag8 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(251942))
                Flag9 = value.ToLower() == fraD.xraI.qESJ(1678);
            else if (key == fraD.xraI.qESJ(252212) || key == fraD.xraI.qESJ(252242))
                SetOption9(true);
            else if (key == fraD.xraI.qESJ(251646))
                overrideDirectory = TrimValue(value);
            else if (key == fraD.xraI.qESJ(252112))
                SetOption10(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(252146))
                SetOption11(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(252182))
                SetText5(value);
            else if (key == fraD.xraI.qESJ(252270))
                SetOption12(true);
            else if (key == fraD.xraI.qESJ(252402))
                SetOption13(value.ToLower() != fraD.xraI.qESJ(61790));
            else if (key == fraD.xraI.qESJ(252414))
                SetValue1(new int?(int.Parse(TrimValue(value))));
            else if (key == fraD.xraI.qESJ(252462))
                SetValue2(new int?(int.Parse(TrimValue(value))));
            else if (key == fraD.xraI.qESJ(252498))
                SetValue3(new int?(int.Parse(TrimValue(value))));
            else if (key == fraD.xraI.qESJ(252538))
                SetValue4(new int?(int.Parse(TrimValue(value))));
            else if (key == fraD.xraI.qESJ(252580))
                SetValue5(new int?(int.Parse(TrimValue(value))));
            else if (key == fraD.xraI.qESJ(252624))
                SetValue6(new int?(int.Parse(TrimValue(value))));
            else if (key == fraD.xraI.qESJ(252668))
                SetValue7(new int?(int.Parse(TrimValue(value))));
            else if (key == fraD.xraI.qESJ(252712))
                SetOption14(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(252746))
                SetOption15(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(252794))
                SetOption16(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(252850))
                SetOption17(value.ToLower() == fraD.xraI.qESJ(1678));
            else if (key == fraD.xraI.qESJ(251678))
                Value8 = int.Parse(TrimValue(value));
        }

        /// <summary>
        /// Casts to string, so a value that is not a string throws InvalidCastException and null
        /// throws on Trim. Any run of space, tab, double quote or single quote is stripped from
        /// both ends, so `'"x"'` becomes `x`.
        /// </summary>
        private static string TrimValue(this object value) => ((string)value).Trim(' ', '\t', '"', '\'');

        /// <summary>
        /// Has no effect unless Load has already seen a valid header, so it must be called after
        /// Load. The directories are stored before ResolveFiles and ResolveOverrideDirectory
        /// because ResolvePath reads them. An exception partway through is dropped and leaves the
        /// later resolved values unset.
        /// </summary>
        public static void SetDirectories(object resource, object package)
        {
            try
            {
                if (RunDebug)
                {
                    resourceDirectory = (string)resource;
                    packageDirectory = (string)package;
                    ResolveFiles();
                    SetResolvedOverrideDirectory(ResolveOverrideDirectory());
                }
            }
            catch (Exception)
            {
            }
        }

        public static bool RunDebug => debugEnabled;

        public static string GetResolvedSecondaryFile() => resolvedSecondaryFile;
        private static void SetResolvedSecondaryFile(object value) => resolvedSecondaryFile = (string)value;
        public static string GetResolvedPrimaryFile() => resolvedPrimaryFile;
        private static void SetResolvedPrimaryFile(object value) => resolvedPrimaryFile = (string)value;

        /// <summary>
        /// Each name that passes the hUM.aUs.Y2qf check is used as written if it passes
        /// Gfg.FileHelper.f2RS and the file exists; otherwise it is searched for with ResolvePath.
        /// A failed search stores null. The secondary file is resolved first, so when the primary
        /// name fails the check, only the secondary result changes.
        /// </summary>
        private static void ResolveFiles()
        {
            string str;

            if (!RunDebug)
                return;

            if (IsLogOutputEnabled() && secondaryFile == null)
            {
                secondaryFile = fraD.xraI.qESJ(252924);
            }

            if (hUM.aUs.Y2qf(secondaryFile))
            {
                if (Gfg.FileHelper.f2RS(secondaryFile) && File.Exists(secondaryFile))
                {
                    str = secondaryFile;
                }
                else
                {
                    str = ResolvePath(secondaryFile, true);
                }

                SetResolvedSecondaryFile(str);
            }

            if (!hUM.aUs.Y2qf(primaryFile))
                return;

            string path1;

            if (Gfg.FileHelper.f2RS(primaryFile) && File.Exists(primaryFile))
            {
                path1 = primaryFile;
            }
            else
            {
                path1 = ResolvePath(primaryFile, true);
            }

            SetResolvedPrimaryFile(path1);
        }

        public static bool GetOption3() => option3;
        private static void SetOption3(bool value) => option3 = value;
        public static bool GetOption4() => option4;
        private static void SetOption4(bool value) => option4 = value;
        public static bool GetOption5() => option5;
        private static void SetOption5(bool value) => option5 = value;
        public static bool GetOption6() => option6;
        public static void SetOption6(bool value) => option6 = value;
        public static bool GetOption7() => option7;
        private static void SetOption7(bool value) => option7 = value;
        /// <summary>
        /// Returns true whenever option8 is set; otherwise it returns Flag8. So option8 true gives
        /// true, and option8 false gives the value of Flag8.
        /// </summary>
        public static bool IsFlag8Active()
        {
            if (!option8)
                return Flag8;

            return true;
        }

        public static void SetOption8(bool value) => option8 = value;
        public static bool GetOption9() => option9;
        /// <summary>
        /// Build B's callers' name for GetOption9 (the switch two keys turn on; A's readable twin's
        /// Switch9, C's IsLoggerEnabled): log lines are written only while it is set.
        /// </summary>
        public static bool I2kc() => GetOption9();
        private static void SetOption9(bool value) => option9 = value;
        public static string GetResolvedOverrideDirectory() => resolvedOverrideDirectory;

        private static void SetResolvedOverrideDirectory(object value)
        {
            resolvedOverrideDirectory = (string)value;
        }

        public static bool GetOption10() => option10;
        private static void SetOption10(bool value) => option10 = value;
        public static bool GetOption11() => option11;
        private static void SetOption11(bool value) => option11 = value;
        public static string GetText5() => text5;

        public static void SetText5(object value)
        {
            text5 = (string)value;
        }

        public static bool GetOption12() => option12;
        private static void SetOption12(bool value) => option12 = value;
        public static bool GetOption13() => option13;
        private static void SetOption13(bool value) => option13 = value;
        public static int? GetValue1() => value1;
        private static void SetValue1(int? value) => value1 = value;
        public static int? GetValue2() => value2;
        private static void SetValue2(int? value) => value2 = value;
        public static int? GetValue3() => value3;
        private static void SetValue3(int? value) => value3 = value;
        public static int? GetValue4() => value4;
        private static void SetValue4(int? value) => value4 = value;
        public static int? GetValue5() => value5;
        private static void SetValue5(int? value) => value5 = value;
        public static int? GetValue6() => value6;
        private static void SetValue6(int? value) => value6 = value;
        public static int? GetValue7() => value7;
        private static void SetValue7(int? value) => value7 = value;
        public static bool GetOption14() => option14;
        private static void SetOption14(bool value) => option14 = value;
        public static bool GetOption15() => option15;
        private static void SetOption15(bool value) => option15 = value;
        public static bool GetOption16() => option16;
        private static void SetOption16(bool value) => option16 = value;
        public static bool GetOption17() => option17;
        public static void SetOption17(bool value) => option17 = value;

        /// <summary>
        /// Returns null when hUM.aUs.D2qK holds for the configured name. A directory that already
        /// exists as written is returned unchanged. Otherwise the name is searched without the
        /// file-only package candidates.
        /// </summary>
        private static string ResolveOverrideDirectory()
        {
            if (hUM.aUs.D2qK(overrideDirectory))
                return null;

            if (Directory.Exists(overrideDirectory))
                return overrideDirectory;

            return ResolvePath(overrideDirectory, false);
        }

        /// <summary>
        /// Tries candidates in order and returns the first that exists, or null. For files it tries
        /// packageDirectory/&lt;name without its last extension&gt;/&lt;name&gt; (when
        /// Gfg.FileHelper.K2RJ holds), so "tool.ext" becomes package/tool/tool.ext, and then
        /// packageDirectory/&lt;name&gt;/&lt;name plus a fixed suffix&gt;. For files and
        /// directories alike it then tries baseDirectory/name, baseDirectory/&lt;fixed
        /// subfolder&gt;/name and resourceDirectory/name. Path.Combine throws if any of these
        /// directories is null.
        /// </summary>
        private static string ResolvePath(object name, bool isFile)
        {
            string str;

            if (isFile)
            {
                if (Gfg.FileHelper.K2RJ(name))
                {
                    // If the name has no '.', LastIndexOf returns -1 and Remove throws;
                    // SetDirectories catches that exception.
                    str = Path.Combine(packageDirectory, ((string)name).Remove(((string)name).LastIndexOf('.')), (string)name);

                    if (File.Exists(str))
                    {
                        return str;
                    }
                }

                str = Path.Combine(packageDirectory, (string)name, (string)name + fraD.xraI.qESJ(144154));

                if (File.Exists(str))
                {
                    return str;
                }
            }

            str = FindExisting(Path.Combine(baseDirectory, (string)name), isFile);

            if (str != null)
            {
                return str;
            }

            str = FindExisting(Path.Combine(baseDirectory, fraD.xraI.qESJ(252948), (string)name), isFile);

            if (str != null)
            {
                return str;
            }

            return FindExisting(Path.Combine(resourceDirectory, (string)name), isFile);
        }

        /// <summary>
        /// A directory must exist exactly at the path. A file is accepted at the path itself, or
        /// else at the path with a fixed suffix appended, and that suffixed path is what gets
        /// returned.
        /// </summary>
        private static string FindExisting(string path, bool isFile)
        {
            if (!isFile)
            {
                return Directory.Exists(path) ? path : null;
            }

            if (File.Exists(path))
            {
                return path;
            }

            if (File.Exists(path + fraD.xraI.qESJ(8480)))
            {
                return path + fraD.xraI.qESJ(8480);
            }

            return null;
        }
        
        public static void Print(object format, params object[] args)
        {
            if (!IsLogOutputEnabled())
                return;

            IsVerboseOutputEnabled();
        }

        public static void Trace(object format, params object[] args)
        {
            if (!IsLogOutputEnabled())
            {
                return;
            }

            if (!IsVerboseOutputEnabled())
            {
                return;
            }

            IsTraceOutputEnabled();
        }

        public static void Log(bool flag, object message)
        {
            if (!IsLogOutputEnabled()) 
            {
                return;
            }
        }

        public static void Warn(object format, params object[] args)
        {
            if (IsLogOutputEnabled())
            {
                if (IsWarningOutputEnabled())
                    return;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Appends only when the file at the fixed path already exists; this method never creates
        /// it. The line is written with WriteLine, so it ends with a newline.
        /// </summary>
        public static void AppendLine(object text, bool flag = false)
        {
            if (File.Exists(fraD.xraI.qESJ(252972)))
            {
                StreamWriter streamWriter = new StreamWriter(File.Open(fraD.xraI.qESJ(252972), FileMode.Append, FileAccess.Write));
                streamWriter.WriteLine((string)text);
                streamWriter.Close();
            }
        }

        /// <summary>
        /// Both null gives true; only one null gives false. Only the public instance properties of
        /// the static type T are compared, not those of a derived runtime type, and names listed in
        /// ignore are skipped. Boxed value types are never reference-equal, so they fall through to
        /// Equals: two boxed 5s pass. A null in first against a value in second fails. A property
        /// with an index parameter makes GetValue throw.
        /// </summary>
        public static bool PropertiesEqual<T>(T first, T second, params string[] ignore) where T : class
        {
            if (first == null || second == null)
                return first == second;

            Type t = typeof (T);
            var ep = new List<string>(ignore);
            foreach (PropertyInfo prop in t.GetProperties(BindingFlags.Public | BindingFlags.Instance)) 
            {
                if (ep.Contains(prop.Name))
                    continue;

                object obj1 = t.GetProperty(prop.Name).GetValue(first, null);
                object obj2 = t.GetProperty(prop.Name).GetValue(second, null);

                if (obj1 == obj2)
                    continue;

                if (obj1 == null || !obj1.Equals(obj2))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Works only after LoadServerSettings has stored an existing directory. If the file is
        /// missing it creates an empty one. The address is trimmed, and all trailing '/' are
        /// removed, so " 'host:80//' " becomes "host:80". Only the first line is replaced, and any
        /// later lines are kept. The public fields change only after the write succeeds; on any
        /// exception they keep their old values.
        /// </summary>
        public static void SaveServerAddress(object address, bool flag)
        {
            try
            {
                if (!Directory.Exists(serverSettingsDirectory))
                {
                    return;
                }

                var path = Path.Combine(serverSettingsDirectory, fraD.xraI.qESJ(253020));

                if (!File.Exists(path))
                    File.Create(path).Dispose();

                address = TrimValue(address).TrimEnd('/');

                var listLines = FHt.jHD.c2ed<string>(File.ReadAllLines(path));
                // The line is built as a fixed prefix, the address, a fixed separator and the flag
                // written by bool.ToString as "True" or "False".
                var lineData = string.Concat(fraD.xraI.qESJ(253060), (string)address, fraD.xraI.qESJ(253092), flag.ToString());
               
                if (listLines.Count == 0)
                    listLines.Add(lineData);
                else
                    listLines[0] = lineData;

                File.WriteAllLines(path, listLines);

                ServerAddress = (string)address;
                ServerFlag = flag;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Resets the three public fields first, so a missing directory or file leaves
        /// ServerSettingsFound false, ServerFlag false and ServerAddress empty. ServerSettingsFound
        /// becomes true as soon as the file exists, even if its first line is empty or does not
        /// match. Only the first line is read.
        /// </summary>
        private static void LoadServerSettings(object directory)
        {
            try
            {
                ServerSettingsFound = false;
                ServerFlag = false;
                ServerAddress = "";
                serverSettingsDirectory = (string)directory;

                if (!Directory.Exists((string)directory))
                {
                    return;
                }

                var settingsPath = Path.Combine((string)directory, fraD.xraI.qESJ(253020));

                if (!File.Exists(settingsPath))
                {
                    return;
                }

                ServerSettingsFound = true;

                string data;

                using (var reader = new FileInfo(settingsPath).OpenText())
                {
                    data = reader.ReadLine();
                }

                if (data == null)
                {
                    return;
                }

                var match = Regex.Match(data, fraD.xraI.qESJ(253114), RegexOptions.IgnoreCase);

                if (!match.Success)
                {
                    return;
                }

                // Capture group 1 of a fixed case-insensitive pattern gives the address, with
                // every trailing '/' removed.
                ServerAddress = match.Groups[1].Value.TrimEnd('/');

                // ServerFlag is true unless the first line matches a second fixed pattern, so a
                // line that holds an address but does not match this pattern gives true.
                ServerFlag = !Regex.IsMatch(data, fraD.xraI.qESJ(253174), RegexOptions.IgnoreCase);
            }
            catch (Exception)
            {
            }
        }

        public static bool IsSupported()
        {
            return false;
        }

        /// <summary>
        /// Server settings are read first. The second file is read without a header check, so its
        /// keys are applied without setting debugEnabled or ConfigFilePath. Whichever of Load and
        /// this method runs later wins for any key that both files set.
        /// </summary>
        public static void LoadFromDirectory(object directory)
        {
            LoadServerSettings(directory);

            ReadSettingsFile(directory, fraD.xraI.qESJ(253224));
        }
    }
}
