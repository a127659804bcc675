/*
 * Holds process-wide diagnostic settings as static fields that are filled from text settings files
 * and read back through small getter and setter methods. XTQ1 records the root directory and reads
 * a settings file there. Only a matching first line turns on RunDebug, and xTQE requires RunDebug
 * before it stores the base and package directories and turns configured names into existing file
 * and directory paths. GTQH loads a server address from one file and reads a second settings file
 * without the header check, and VTQ8 rewrites the address line. Because every value is static, a
 * key read later overwrites the same key read earlier.
 */
#pragma warning disable

// ReSharper disable UseIndexFromEndExpression
// ReSharper disable StringIndexOfIsCultureSpecific.1

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using wxDc;

namespace a3j
{
    public static partial class f3C
    {
        /// <summary>
        /// These four are readonly and are fixed in the static constructor (trace on; console,
        /// logging and error output off), so their getters return the same values for the life of
        /// the process.
        /// </summary>
        private static readonly bool traceEnabled;
        private static readonly bool consoleEnabled;
        private static readonly bool loggingEnabled;
        private static readonly bool errorOutputEnabled;

        /// <summary>
        /// Public string settings copied straight from matching keys; each stays null until a key
        /// sets it.
        /// </summary>
        public static string UTEx;
        public static string LTEa;
        public static string bTEi;
        public static string RTEg;
        public static bool yTEP;
        /// <summary>
        /// Starts true in the static constructor and is assigned through isNotFalse, so only the
        /// one specific "off" value turns it off.
        /// </summary>
        private static bool defaultOnOption1;
        private static bool defaultOnOption2;
        /// <summary>
        /// Becomes true only after XTQ1 finds a settings file with the expected first line; xTQE
        /// and ResolveFilePaths do nothing while it is false.
        /// </summary>
        private static bool runDebug;
        /// <summary>
        /// Set by XTQ1 and searched first by FindPath; it must be non-null before FindPath runs,
        /// because Path.Combine throws on a null argument.
        /// </summary>
        private static string rootDirectory;
        /// <summary>
        /// Full path of the settings file whose header turned runDebug on.
        /// </summary>
        public static string kTEQ;
        /// <summary>
        /// Stored by xTQE; FindPath uses baseDirectory as the last fallback and packageDirectory
        /// for the package-style file lookups.
        /// </summary>
        private static string baseDirectory;
        private static string packageDirectory;
        /// <summary>
        /// Raw names read from settings; ResolveFilePaths turns them into firstFilePath and
        /// secondFilePath, which stay null when a name cannot be found.
        /// </summary>
        private static string firstFileSetting;
        private static string secondFileSetting;
        private static string firstFilePath;
        private static string secondFilePath;
        private static bool debugOption1;
        private static bool debugOption2;
        private static bool debugOption3;
        public static bool OTEo;
        private static bool debugOption4;
        private static bool debugOption5;
        public static bool JTE9;
        public static bool iTEH;
        public static bool kTEF;
        public static bool FTEV;
        public static bool eTE2;
        public static bool WTEf;
        private static bool debugOption6;
        public static bool MTEe;
        public static bool oTEc;
        private static bool debugOption7;
        /// <summary>
        /// Raw directory name from settings; ResolveDirectory stores the existing directory it
        /// finds in resolvedDirectory.
        /// </summary>
        private static string directorySetting;
        private static string resolvedDirectory;
        private static bool debugOption8;
        private static bool debugOption9;
        private static string debugText;
        private static bool debugOption10;
        /// <summary>
        /// Not assigned in the static constructor, so it starts false, but once its key appears any
        /// value other than the "off" word turns it on.
        /// </summary>
        private static bool defaultOnOption3;
        /// <summary>
        /// Null means the key was never read; a present key is converted with int.Parse.
        /// </summary>
        private static int? debugValue1;
        private static int? debugValue2;
        private static int? debugValue3;
        private static int? debugValue4;
        private static int? debugValue5;
        private static int? debugValue6;
        private static int? debugValue7;
        private static bool debugOption11;
        private static bool debugOption12;
        private static bool debugOption13;
        private static bool debugOption14;
        private static bool debugOption15;
        /// <summary>
        /// Stays 0 until its key is read and parsed with int.Parse.
        /// </summary>
        public static int VTIv;
        /// <summary>
        /// Stored by LoadServerAddress even when the directory does not exist; VTQ8 writes the
        /// address file here and checks for the directory again.
        /// </summary>
        private static string settingsDirectory;
        /// <summary>
        /// Server address taken from the first line of the address file, with trailing slashes
        /// removed; it is "" when nothing was loaded.
        /// </summary>
        public static string hTIm;
        public static bool VTIW;
        /// <summary>
        /// True whenever the address file exists, even if its first line is empty or does not match
        /// the address pattern.
        /// </summary>
        public static bool wTIB;

        /// <summary>
        /// Runs once, before the class is first used, and is the only place the readonly switches
        /// can be assigned. JTE9 starts true here, but XTQ1 clears it before reading settings.
        /// </summary>
        static f3C()
        {
            JTE9 = true;
            VxDz.txDm.oWct5B();
            RTEg = null;
            consoleEnabled = false;
            defaultOnOption1 = true;
            bTEi = null;
            eTE2 = true;
            errorOutputEnabled = false;
            defaultOnOption2 = true;
            UTEx = null;
            WTEf = false;
            LTEa = null;
            traceEnabled = true;
            loggingEnabled = false;
        }

        public static bool WTQF()
        {
            return traceEnabled;
        }

        public static bool QTQ2()
        {
            return consoleEnabled;
        }

        /// <summary>
        /// Always false, because loggingEnabled is readonly and set to false in the static
        /// constructor; ResolveFilePaths and the logging helpers below test it.
        /// </summary>
        public static bool pTQ5()
        {
            return loggingEnabled;
        }

        public static bool OTQc()
        {
            return errorOutputEnabled;
        }

        public static bool oTQS()
        {
            return defaultOnOption1;
        }

        private static void SetDefaultOnOption1(bool value)
        {
            defaultOnOption1 = value;
        }

        public static bool TTQY()
        {
            return defaultOnOption2;
        }

        private static void SetDefaultOnOption2(bool value)
        {
            defaultOnOption2 = value;
        }

        /// <summary>
        /// Starts a fresh load from rootPath. runDebug and JTE9 are cleared first, so only a file
        /// with the right header can turn runDebug on and only the file's own key can turn JTE9
        /// back on. It must run before xTQE and before any FindPath call, both of which rely on
        /// rootDirectory.
        /// </summary>
        public static void XTQ1(object rootPath)
        {
            runDebug = false;
            rootDirectory = (string)rootPath;
            JTE9 = false;
            ReadSettingsFile(rootPath, FxDB.bJku(251680), true);
        }

        /// <summary>
        /// Returns quietly when the directory or the file is missing. Any exception, such as a
        /// failed int.Parse inside ApplySetting, is swallowed and ends the read, so settings
        /// applied up to that line remain in effect and later lines are skipped.
        /// </summary>
        private static void ReadSettingsFile(object directory, object fileName, bool checkHeader = false)
        {
            try
            {
                if (!Directory.Exists((string)directory))
                {
                    return;
                }

                string path = Path.Combine((string)directory, (string)fileName);
                if (!File.Exists(path))
                {
                    return;
                }

                using (StreamReader reader = new FileInfo(path).OpenText())
                {
                    // With checkHeader set, the first line must equal a fixed string, or nothing
                    // in the file is applied.
                    if (checkHeader)
                    {
                        if (reader.ReadLine() != FxDB.bJku(251702))
                        {
                            return;
                        }

                        // Set only after the header matches, so a file with a wrong first line
                        // leaves runDebug as it was and kTEQ unchanged.
                        runDebug = true;
                        kTEQ = path;
                    }

                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Only lines containing the fixed marker are passed on; blank lines and
                        // other lines are skipped.
                        if (line.Contains(FxDB.bJku(80042)))
                        {
                            ApplySetting(line);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Splits one line into a key and a value and, through a chain of else-if branches, stores
        /// the value in the field that matches the key. A key that matches no branch is ignored. A
        /// key repeated later in the same file or in a later file overwrites the earlier value.
        /// </summary>
        private static void ApplySetting(object line)
        {
            // Example: the line  'Name' = "On"  gives key "name" and value "On". For a=b=c only
            // "b" is kept. A line without '=' makes index [1] throw, which ends the read in
            // ReadSettingsFile.
            string key = ((string)line).Split(new[] { '=' }, StringSplitOptions.None)[0].TrimQuotes().ToLower();
            string value = ((string)line).Split(new[] { '=' }, StringSplitOptions.None)[1].TrimQuotes();
            // isTrue holds only when the lowercased value equals one fixed word. isNotFalse holds
            // for every value except another fixed word, so default-on options stay on for values
            // that are not recognized.
            bool isTrue = value.ToLower() == FxDB.bJku(1678);
            bool isNotFalse = value.ToLower() != FxDB.bJku(62178);

            if (key == FxDB.bJku(252412))
            {
                SetDebugOption8(isTrue);
            }
            else if (key == FxDB.bJku(251774))
            {
                SetDebugOption2(isTrue);
            }
            else if (key == FxDB.bJku(252880))
            {
                // int.Parse throws on non-numeric text or values outside the int range; the
                // exception is caught in ReadSettingsFile, which stops reading the file.
                SetDebugValue5(new int?(int.Parse(value)));
            }
            else if (key == FxDB.bJku(251978))
            {
                VTIv = int.Parse(value);
            }
            else if (key == FxDB.bJku(14328))
            {
                firstFileSetting = value;
            }
            else if (key == FxDB.bJku(252152))
            {
                FTEV = isTrue;
            }
            else if (key == FxDB.bJku(253268))
            {
                WTEf = isTrue;
            }
            else if (key == FxDB.bJku(252350))
            {
                bTEi = value;
            }
            else if (key == FxDB.bJku(251748))
            {
                SetDebugOption1(isTrue);
            }
            else if (key == FxDB.bJku(253012))
            {
                SetDebugOption11(isTrue);
            }
            else if (key == FxDB.bJku(252010))
            {
                JTE9 = isTrue;
            }
            else if (key == FxDB.bJku(252318))
            {
                LTEa = value;
            }
            else if (key == FxDB.bJku(252242))
            {
                oTEc = isTrue;
            }
            else if (key == FxDB.bJku(252212))
            {
                MTEe = isTrue;
            }
            else if (key == FxDB.bJku(251946))
            {
                directorySetting = value;
            }
            else if (key == FxDB.bJku(251904))
            {
                // TTGB is the public setter for debugOption4, so other code can change that value
                // as well.
                TTGB(isTrue);
            }
            else if (key == FxDB.bJku(252482))
            {
                tTGZ(value);
            }
            else if (key == FxDB.bJku(252924))
            {
                SetDebugValue6(new int?(int.Parse(value)));
            }
            else if (key == FxDB.bJku(252602))
            {
                SetDefaultOnOption1(isNotFalse);
            }
            else if (key == FxDB.bJku(252838))
            {
                SetDebugValue4(new int?(int.Parse(value)));
            }
            else if (key == FxDB.bJku(253150))
            {
                OTEm(isTrue);
            }
            else if (key == FxDB.bJku(253094))
            {
                SetDebugOption13(isTrue);
            }
            else if (key == FxDB.bJku(252542) || key == FxDB.bJku(252512))
            {
                // Either of two keys turns debugOption7 on whatever its value, so no line in a
                // settings file can turn it off again.
                SetDebugOption7(true);
            }
            else if (key == FxDB.bJku(252798))
            {
                SetDebugValue3(new int?(int.Parse(value)));
            }
            else if (key == FxDB.bJku(73922))
            {
                SetDebugOption5(isTrue);
            }
            else if (key == FxDB.bJku(252288))
            {
                UTEx = value;
            }
            else if (key == FxDB.bJku(252380))
            {
                RTEg = value;
            }
            else if (key == FxDB.bJku(252060))
            {
                iTEH = isTrue;
            }
            else if (key == FxDB.bJku(251722))
            {
                secondFileSetting = value;
            }
            else if (key == FxDB.bJku(252762))
            {
                SetDebugValue2(new int?(int.Parse(value)));
            }
            else if (key == FxDB.bJku(252186))
            {
                UTGR(isTrue);
            }
            else if (key == FxDB.bJku(253238))
            {
                eTE2 = isTrue;
            }
            else if (key == FxDB.bJku(252968))
            {
                SetDebugValue7(new int?(int.Parse(value)));
            }
            else if (key == FxDB.bJku(252702))
            {
                SetDefaultOnOption3(isNotFalse);
            }
            else if (key == FxDB.bJku(252714))
            {
                SetDebugValue1(new int?(int.Parse(value)));
            }
            else if (key == FxDB.bJku(252112))
            {
                kTEF = isTrue;
            }
            else if (key == FxDB.bJku(252446))
            {
                SetDebugOption9(isTrue);
            }
            else if (key == FxDB.bJku(252660))
            {
                SetDefaultOnOption2(isNotFalse);
            }
            else if (key == FxDB.bJku(251818))
            {
                SetDebugOption3(isTrue);
            }
            else if (key == FxDB.bJku(251858))
            {
                OTEo = isTrue;
            }
            else if (key == FxDB.bJku(252570))
            {
                // The value is ignored here too: the key's presence alone sets debugOption10 to
                // true.
                SetDebugOption10(true);
            }
            else if (key == FxDB.bJku(253194))
            {
                UTEJ(isTrue);
            }
            else if (key == FxDB.bJku(253046))
            {
                SetDebugOption12(isTrue);
            }
        }

        /// <summary>
        /// Trims spaces, tabs and both quote characters from the ends only, so  "it's"  becomes
        /// it's and inner quotes are kept.
        /// </summary>
        private static string TrimQuotes(this object text)
        {
            return ((string)text).Trim(new char[] { ' ', '\t', '"', '\'' });
        }

        /// <summary>
        /// Does nothing unless RunDebug is true, so it must follow an XTQ1 call that found the
        /// header. Exceptions are swallowed, so a lookup failure leaves the paths it had not yet
        /// reached at their previous values.
        /// </summary>
        public static void xTQE(object basePath, object packagePath)
        {
            try
            {
                if (!RunDebug)
                {
                    return;
                }

                baseDirectory = (string)basePath;
                packageDirectory = (string)packagePath;
                // File paths are resolved before the directory; if ResolveFilePaths throws,
                // SetResolvedDirectory is skipped and resolvedDirectory keeps its old value.
                ResolveFilePaths();
                SetResolvedDirectory(ResolveDirectory());
            }
            catch (Exception)
            {
            }
        }

        public static bool RunDebug
        {
            get
            {
                return runDebug;
            }
        }

        public static string bTQX()
        {
            return firstFilePath;
        }

        private static void SetFirstFilePath(object value)
        {
            firstFilePath = (string)value;
        }

        public static string LTQL()
        {
            return secondFilePath;
        }

        private static void SetSecondFilePath(object value)
        {
            secondFilePath = (string)value;
        }

        private static void ResolveFilePaths()
        {
            if (!RunDebug)
            {
                return;
            }

            // Gives firstFileSetting a fixed default only when pTQ5 is true and no key has set it.
            if (pTQ5() && firstFileSetting == null)
            {
                firstFileSetting = FxDB.bJku(253294);
            }

            // When the setting is empty, the resolved path keeps its previous value rather than
            // being cleared.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(firstFileSetting))
            {
                SetFirstFilePath(ResolveFile(firstFileSetting));
            }

            if (global::MelsaVan.StringExtensions.IsNotEmpty(secondFileSetting))
            {
                SetSecondFilePath(ResolveFile(secondFileSetting));
            }
        }

        /// <summary>
        /// Returns the setting unchanged when the qTxI check passes and a file exists at that path.
        /// Otherwise it searches the known directories through FindPath, which returns null when
        /// nothing is found.
        /// </summary>
        private static string ResolveFile(string setting)
        {
            if (IVT.HVG.qTxI(setting) && File.Exists(setting))
            {
                return setting;
            }

            return FindPath(setting, true);
        }

        public static bool iTGt()
        {
            return debugOption1;
        }

        private static void SetDebugOption1(bool value)
        {
            debugOption1 = value;
        }

        public static bool hTGy()
        {
            return debugOption2;
        }

        private static void SetDebugOption2(bool value)
        {
            debugOption2 = value;
        }

        public static bool CTGv()
        {
            return debugOption3;
        }

        private static void SetDebugOption3(bool value)
        {
            debugOption3 = value;
        }

        public static bool CTGW()
        {
            return debugOption4;
        }

        public static void TTGB(bool value)
        {
            debugOption4 = value;
        }

        public static bool zTGu()
        {
            return debugOption5;
        }

        private static void SetDebugOption5(bool value)
        {
            debugOption5 = value;
        }

        /// <summary>
        /// True when either debugOption6 or MTEe is set, so clearing one of the two keys is not
        /// enough while the other is still set.
        /// </summary>
        public static bool nTGO()
        {
            return debugOption6 || MTEe;
        }

        public static void UTGR(bool value)
        {
            debugOption6 = value;
        }

        public static bool fTGa()
        {
            return debugOption7;
        }

        /// <summary>
        /// Quaratia.Diagnostics.Logger reads fTGa under this name: as A's WVZH.gVZ9 (Switch9) and
        /// B's Logging.RPProcess (I2kc), it prints log lines only while the switch is set.
        /// </summary>
        public static bool IsLoggerEnabled => fTGa();

        private static void SetDebugOption7(bool value)
        {
            debugOption7 = value;
        }

        public static string dTGP()
        {
            return resolvedDirectory;
        }

        private static void SetResolvedDirectory(object value)
        {
            resolvedDirectory = (string)value;
        }

        public static bool hTG1()
        {
            return debugOption8;
        }

        private static void SetDebugOption8(bool value)
        {
            debugOption8 = value;
        }

        public static bool vTGG()
        {
            return debugOption9;
        }

        private static void SetDebugOption9(bool value)
        {
            debugOption9 = value;
        }

        public static string DTGl()
        {
            return debugText;
        }

        public static void tTGZ(object value)
        {
            debugText = (string)value;
        }

        public static bool hTGb()
        {
            return debugOption10;
        }

        /// <summary>
        /// Quaratia.Diagnostics.Logger reads hTGb under this name: as A's WVZH.gVZ9 (Switch12) and
        /// B's Logging.RPProcess (GetOption12), it sends signposts only while the switch is set.
        /// </summary>
        public static bool IsDevelopmentDump => hTGb();

        private static void SetDebugOption10(bool value)
        {
            debugOption10 = value;
        }

        public static bool qTGo()
        {
            return defaultOnOption3;
        }

        private static void SetDefaultOnOption3(bool value)
        {
            defaultOnOption3 = value;
        }

        public static int? PTG9()
        {
            return debugValue1;
        }

        private static void SetDebugValue1(int? value)
        {
            debugValue1 = value;
        }

        public static int? lTGV()
        {
            return debugValue2;
        }

        private static void SetDebugValue2(int? value)
        {
            debugValue2 = value;
        }

        public static int? KTG5()
        {
            return debugValue3;
        }

        private static void SetDebugValue3(int? value)
        {
            debugValue3 = value;
        }

        public static int? ATGN()
        {
            return debugValue4;
        }

        private static void SetDebugValue4(int? value)
        {
            debugValue4 = value;
        }

        public static int? STGU()
        {
            return debugValue5;
        }

        private static void SetDebugValue5(int? value)
        {
            debugValue5 = value;
        }

        public static int? dTGr()
        {
            return debugValue6;
        }

        private static void SetDebugValue6(int? value)
        {
            debugValue6 = value;
        }

        public static int? STGA()
        {
            return debugValue7;
        }

        private static void SetDebugValue7(int? value)
        {
            debugValue7 = value;
        }

        public static bool CTGz()
        {
            return debugOption11;
        }

        private static void SetDebugOption11(bool value)
        {
            debugOption11 = value;
        }

        public static bool VTEh()
        {
            return debugOption12;
        }

        private static void SetDebugOption12(bool value)
        {
            debugOption12 = value;
        }

        public static bool JTET()
        {
            return debugOption13;
        }

        private static void SetDebugOption13(bool value)
        {
            debugOption13 = value;
        }

        public static bool zTEs()
        {
            return debugOption14;
        }

        public static void OTEm(bool value)
        {
            debugOption14 = value;
        }

        public static bool hTEB()
        {
            return debugOption15;
        }

        public static void UTEJ(bool value)
        {
            debugOption15 = value;
        }

        /// <summary>
        /// Null or empty setting gives null. An existing directory is returned as given. Any other
        /// name is searched for under the root and base directories.
        /// </summary>
        private static string ResolveDirectory()
        {
            if (global::MelsaVan.StringExtensions.IsEmpty(directorySetting))
            {
                return null;
            }

            if (Directory.Exists(directorySetting))
            {
                return directorySetting;
            }

            return FindPath(directorySetting, false);
        }

        /// <summary>
        /// For directories it tries rootDirectory/name, then rootDirectory/fixed subfolder/name,
        /// then baseDirectory/name, and returns the first that exists or null. Path.Combine
        /// discards earlier parts when the name is rooted, so an absolute name is simply checked as
        /// it stands.
        /// </summary>
        private static string FindPath(object name, bool isFile)
        {
            string fileName = (string)name;

            if (!isFile)
            {
                string candidate = Path.Combine(rootDirectory, fileName);
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }

                candidate = Path.Combine(rootDirectory, FxDB.bJku(253318), fileName);
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }

                candidate = Path.Combine(baseDirectory, fileName);
                return Directory.Exists(candidate) ? candidate : null;
            }

            string path;
            if (IVT.HVG.kTxC(name))
            {
                // Example: tool.cfg is looked for at packageDirectory/tool/tool.cfg, that is, in a
                // folder named after the file without its last extension.
                path = Path.Combine(packageDirectory, fileName.Remove(fileName.LastIndexOf('.')), fileName);
                if (File.Exists(path))
                {
                    return path;
                }
            }

            // Next tries a file inside a folder with the same name, with a fixed suffix appended
            // to the file name.
            path = Path.Combine(packageDirectory, fileName, string.Concat(fileName, FxDB.bJku(144504)));
            if (File.Exists(path))
            {
                return path;
            }

            // Falls back to the same three locations used for directories. Each location is tried
            // with and without a suffix, and the first hit wins; the result is null if all fail.
            return FindFile(Path.Combine(rootDirectory, fileName))
                ?? FindFile(Path.Combine(rootDirectory, FxDB.bJku(253318), fileName))
                ?? FindFile(Path.Combine(baseDirectory, fileName));
        }

        /// <summary>
        /// Tries the exact path first, then the path with a fixed suffix appended, and returns
        /// whichever exists first or null.
        /// </summary>
        private static string FindFile(string path)
        {
            if (File.Exists(path))
            {
                return path;
            }

            if (File.Exists(string.Concat(path, FxDB.bJku(8480))))
            {
                return string.Concat(path, FxDB.bJku(8480));
            }

            return null;
        }

        public static void Print(object format, params object[] args)
        {
            if (pTQ5())
            {
                QTQ2();
            }
        }

        public static void VTQC(object message, params object[] args)
        {
            if (pTQ5() && QTQ2())
            {
                OTQc();
            }
        }

        public static void jTQb(bool condition, object message)
        {
            pTQ5();
        }

        public static void VTQD(object message, params object[] args)
        {
            if (pTQ5())
            {
                WTQF();
            }
        }

        /// <summary>
        /// Appends the message as one line to a fixed log file, but only when that file already
        /// exists, so creating the file is what turns this output on. The file is opened and closed
        /// again on every call.
        /// </summary>
        public static void CTQ7(object message, bool flag = false)
        {
            string logPath = FxDB.bJku(253342);
            if (!File.Exists(logPath))
            {
                return;
            }

            using (StreamWriter writer = new StreamWriter(File.Open(logPath, FileMode.Append, FileAccess.Write)))
            {
                writer.WriteLine((string)message);
            }
        }

        /// <summary>
        /// Compares two objects property by property through reflection, skipping public instance
        /// properties whose names are in ignore. The result is true only when every compared value
        /// is equal.
        /// </summary>
        public static bool LTQo<T>(T first, T second, params string[] ignore) where T : class
        {
            if (first != null && second != null)
            {
                Type type = typeof(T);
                List<string> ignoreList = new List<string>(ignore);
                PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo property in properties)
                {
                    if (ignoreList.Contains(property.Name))
                    {
                        continue;
                    }

                    object firstValue = type.GetProperty(property.Name).GetValue(first, null);
                    object secondValue = type.GetProperty(property.Name).GetValue(second, null);
                    // The != test compares references, so the same instance or two nulls count as
                    // equal. Otherwise Equals decides: two separately boxed ints of 5 are
                    // different references but compare equal. A null first value against a
                    // non-null second value returns false.
                    if (firstValue != secondValue && (firstValue == null || !firstValue.Equals(secondValue)))
                    {
                        return false;
                    }
                }

                return true;
            }

            // When either argument is null, reference equality applies: both null gives true, and
            // exactly one null gives false.
            return (object)first == (object)second;
        }

        /// <summary>
        /// Writes an address and flag into the first line of the address file in settingsDirectory,
        /// creating the file if it does not exist. It silently does nothing when GTQH has not
        /// supplied an existing directory. Any exception is swallowed.
        /// </summary>
        public static void VTQ8(object address, bool flag)
        {
            try
            {
                if (!Directory.Exists(settingsDirectory))
                {
                    return;
                }

                string path = Path.Combine(settingsDirectory, FxDB.bJku(253390));
                if (!File.Exists(path))
                {
                    // File.Create returns an open stream; disposing it at once releases the file
                    // so the ReadAllLines and WriteAllLines calls below can open it.
                    File.Create(path).Dispose();
                }

                // Example:  "host/" , with spaces and quotes around it, becomes host. TrimEnd
                // removes every trailing slash, not just one.
                string trimmedAddress = address.TrimQuotes().TrimEnd('/');
                List<string> lines = Wgh.zgc.ITqD<string>(File.ReadAllLines(path));
                // flag.ToString() writes True or False into the line.
                string firstLine = string.Concat(FxDB.bJku(253430), trimmedAddress, FxDB.bJku(253462), flag.ToString());
                // An empty file gets the line added. Otherwise only the first line is replaced and
                // every later line is written back unchanged.
                if (lines.Count == 0)
                {
                    lines.Add(firstLine);
                }
                else
                {
                    lines[0] = firstLine;
                }

                File.WriteAllLines(path, lines);
                // The in-memory copies change only after WriteAllLines succeeds, because an
                // exception skips these assignments.
                hTIm = trimmedAddress;
                VTIW = flag;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets the address state first, so a missing directory, missing file, empty first line
        /// or failed match all leave hTIm as "" and VTIW false. Only the first line of the file is
        /// read.
        /// </summary>
        private static void LoadServerAddress(object directory)
        {
            try
            {
                wTIB = false;
                VTIW = false;
                hTIm = "";
                // Stored before the existence check, so VTQ8 uses this directory even if it is
                // created later.
                settingsDirectory = (string)directory;
                if (!Directory.Exists((string)directory))
                {
                    return;
                }

                string path = Path.Combine((string)directory, FxDB.bJku(253390));
                if (!File.Exists(path))
                {
                    return;
                }

                wTIB = true;
                string firstLine;
                using (StreamReader reader = new FileInfo(path).OpenText())
                {
                    firstLine = reader.ReadLine();
                }

                if (firstLine == null)
                {
                    return;
                }

                // Capture group 1 of the fixed pattern supplies the address; a line that does not
                // match leaves the reset values in place.
                Match match = Regex.Match(firstLine, FxDB.bJku(253484), RegexOptions.IgnoreCase);
                if (!match.Success)
                {
                    return;
                }

                hTIm = match.Groups[1].Value.TrimEnd('/');
                // VTIW is set to true only when a second fixed pattern does not occur anywhere in
                // the line.
                VTIW = !Regex.IsMatch(firstLine, FxDB.bJku(253544), RegexOptions.IgnoreCase);
            }
            catch (Exception)
            {
            }
        }

        public static bool vTQ9()
        {
            return false;
        }

        /// <summary>
        /// Loads the address file first, which also records settingsDirectory for VTQ8, then reads
        /// a settings file from the same directory without the header check. That read cannot
        /// change runDebug or kTEQ, but its keys overwrite values set by an earlier XTQ1 load.
        /// </summary>
        public static void GTQH(object directory)
        {
            LoadServerAddress(directory);
            ReadSettingsFile(directory, FxDB.bJku(253594), false);
        }

        /// <summary>
        /// The obfuscator's instance slot that uygi checks (not the program's logic); nothing sets
        /// it, so uygi is always true.
        /// </summary>
        private static object Uygt;

        internal static bool uygi()
        {
            return Uygt == null;
        }
    }
}
