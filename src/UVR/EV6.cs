/*
 * Static logging service that writes text entries to a log folder, keeps error text in memory,
 * appends some errors to a debug log file, and tracks running processes through per-process marker
 * files. OTiD must run first: it derives the log folder and debug file path that the write methods
 * use. yTio sets the marker folder that dTiG, cTiE, iTiI and xTil work in. Every public logging
 * method goes through Write, which holds one shared write lock, and FormatEntry, which normalizes
 * the text. File and I/O failures are caught and never reach callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using Wintellect.PowerCollections;
using System.Threading;
using static global::MelsaVan.StringExtensions;
using wxDc;
using iNq;

namespace UVR
{
    // logging
    public abstract class EV6
    {
        /// <summary>
        /// Kind of entry. Only error entries get the separator, timestamp and tick-count header in
        /// FormatEntry; every other kind is written as plain text.
        /// </summary>
        public enum LogType {error, post, timing, test, live_objects};

        /// <summary>
        /// Each dTiG call adds one formatted marker line here, alongside the marker file it writes;
        /// 20 is passed to the list's constructor.
        /// </summary>
        public static readonly Common.Collections.RecentList<string> pTiX = new Common.Collections.RecentList<string>(20);
        
        static string appTemporaryPath;
        public static string dTib() { return appTemporaryPath; }
        /// <summary>
        /// The log folder must be set before the debug file, because the debug file path is built
        /// from YTiF(). If either step throws (for example, a null or malformed temp path), both
        /// paths fall back to a folder under LocalApplicationData, and the bad path is then
        /// reported.
        /// </summary>
        public static void OTiD(object a) { appTemporaryPath = (string) a;

            try
            {
                SetLogFolder(Path.Combine(dTib(),"Log"));
                SetDebugLogFile(Path.Combine(YTiF(),"uvrdbg.txt"));
            }
            catch (Exception ex)
            {
                SetLogFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), wxDc.FxDB.bJku(68528), "Log"));
                SetDebugLogFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), wxDc.FxDB.bJku(68528), "uvrdbg.txt"));
                CTiO(ex, "The TempFolder '{0}' is bad.", dTib());
            }

            // Creates the log folder if it is missing; any failure is ignored, and later writes
            // fail silently in Write.
            try
            {
                var d = new DirectoryInfo(YTiF());
                if (!d.Exists) d.Create();
            }
            catch (Exception)
            {
            }
        }

        static string perfPath;
        public static string ITi7() { return perfPath; }
        /// <summary>
        /// The combined path is used as a directory: dTiG creates it and puts one file per process
        /// id inside it.
        /// </summary>
        public static void yTio(object a) { perfPath = (string) a;
            SetProcessMarkerFolder(Path.Combine(perfPath,  "UVRPerf.log"));
        }

        static string debugLogFile;
        static string GetDebugLogFile() { return debugLogFile; }
        static void SetDebugLogFile(object a) { debugLogFile = (string) a; }

        static string logFolder;
        public static string YTiF() { return logFolder; }
        static void SetLogFolder(object a) {
            logFolder = (string)a;
        }

        static string processMarkerFolder;
        public static string tTif() { return processMarkerFolder; }
        static void SetProcessMarkerFolder(object a) { processMarkerFolder = (string) a; }

        /// <summary>
        /// In-memory copy of error entries from gTim only; cTic reads it and jTiQ resets it.
        /// </summary>
        static StringBuilder errorBuffer = new StringBuilder();

        public static void gTim(object a) { Write(a, LogType.error); errorBuffer.AppendLine(FormatEntry(a, LogType.error)); }
        /// <summary>
        /// Writes the entry to the log, then appends the same formatted error text to the debug log
        /// file. Any exception is swallowed, so a failure while logging can't trigger another
        /// logging attempt.
        /// </summary>
        public static void CTiW(object a) {
            try
            {
                Write(a, LogType.error);
                var str = FormatEntry(a, LogType.error);
                StreamWriter f = new StreamWriter(GetDebugLogFile(), true);
                f.Write(str);
                f.Close();
            }
            catch (Exception)
            {
                // silence and avoid exception handling recursion
            }
        }
        public static void oTiB(object a, params object[] items) { CTiW(string.Format((string)a, items)); }
        public static void nTiJ(object a) { Write(a, LogType.error); }
        public static void sTiu(object a, params object[] args) { Write(string.Format((string)a, args), LogType.error); }
        public static void fTiq(object a) { Write(wxDc.FxDB.bJku(221148) + (string)a, LogType.error); }
        public static void RTi4(object a) { Write(Errors.ExceptionExtensions.ToDetailedString(a), LogType.error); }
        /// <summary>
        /// The formatted message becomes a new exception whose inner exception is a, so the
        /// detailed string shows both the message and the original failure.
        /// </summary>
        public static void CTiO(object a, object b, params object[] args) { RTi4(new Exception(string.Format((string)b, args), (Exception)a)); }

        /// <summary>
        /// Serializes all log writes across threads with the shared write lock. Exceptions from
        /// opening or writing the stream are swallowed, and the lock is released in finally even
        /// when they occur.
        /// </summary>
        private static void Write(object a, LogType b, bool c = false)
        {
            logLock.EnterWriteLock();

            try
            {
                var fs = new StreamWriter(Path.Combine(YTiF(), string.Format("//== {0}: {1} ========" + System.Environment.NewLine, b, DateTime.Now)), true);
                try
                {
                    fs.Write(FormatEntry(a, b, c));
                }
                finally
                {
                    if (fs != null) ((IDisposable) fs).Dispose();
                }
            }

            catch (Exception)
            {
            }
            finally
            {
                logLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Passing true makes FormatEntry return the text with only a trailing newline, skipping
        /// the error header.
        /// </summary>
        public static void kTix(object a) { Write(a, LogType.error, true); }
        public static void KTia(object a) { Write(a, LogType.post); }
        // Time stamps
        public static void gTii(object a) { Write(a, LogType.timing); }
        // objects/memory
        public static void uTig(object a) { Write(a, LogType.live_objects); }

        public static void fTiP(object a, params object[] args) { Write(string.Format((string)a, args), LogType.test); }

        /// <summary>
        /// With a true it returns a multi-line breakdown of every process memory counter; otherwise
        /// it returns a one-line summary of three counters. All values are converted by
        /// ToMegabytes.
        /// </summary>
        public static string wTik(bool a = false)
        {
            Process curr = Process.GetCurrentProcess();
            if (a)
                return "Process Memory Working Set64: " + curr.WorkingSet64.ToMegabytes(true) +
                "\nPeak Working Set64: " + curr.PeakWorkingSet64.ToMegabytes(true) +
                "\nPrivate Memory Size64: " + curr.PrivateMemorySize64.ToMegabytes(true) +
                "\nVirtual Memory Size64: " + curr.VirtualMemorySize64.ToMegabytes(true) +
                "\nPeak Virtual Memory Size64: " + curr.PeakVirtualMemorySize64.ToMegabytes(true) +
                "\nPaged Memory Size64: " + curr.PagedMemorySize64.ToMegabytes(true) +
                "\nPeak Paged Memory Size64: " + curr.PeakPagedMemorySize64.ToMegabytes(true) +
                "\nPaged System Memory Size64: " + curr.PagedSystemMemorySize64.ToMegabytes(true) +
                "\nNonpaged System Memory Size64: " + curr.NonpagedSystemMemorySize64.ToMegabytes(true) +
                "\n";
            return "Private Memory: " + curr.WorkingSet64.ToMegabytes(true) +
                ", Managed Memory: " + curr.PrivateMemorySize64.ToMegabytes(true) +
                ", Virtual Memory: " + curr.VirtualMemorySize64.ToMegabytes(true);
        }

        /// <summary>
        /// The loop first ensures a trailing newline, then continues once and picks an output.
        /// Example: error entry "disk full" becomes "disk full" + NewLine, and the result is a
        /// blank line, a row of '=' characters, and then "&lt;full date/time&gt; @ &lt;tick
        /// count&gt; ms: disk full" with the line breaks trimmed off. The input must be a string,
        /// because it is cast.
        /// </summary>
        static string FormatEntry(object a, LogType b, bool c = false)
        {
            while (true)
            {
                if (((string)a).EndsWith(System.Environment.NewLine) == false) { a = ((string)a) + System.Environment.NewLine; continue; }

                if (c)
                {
                    return (string)a;
                }

                if (b != LogType.error) return (string)a;

                return string.Format("{0}==============================================================================" + System.Environment.NewLine + "{1:F} @ {2} ms: {3}",
                    System.Environment.NewLine, DateTime.Now, Environment.TickCount, ((string)a).Trim(new char[] { '\n', '\r' }));
            }
        }

        public static void CTi1(object a) {
            gTim(Errors.ExceptionExtensions.ToDetailedString(a)); 
        }
        public static void xTiK(object a) { CTiW(Errors.ExceptionExtensions.ToDetailedString(a)); }
        /// <summary>
        /// Resets the error state by deleting the debug log file and discarding the buffered error
        /// text; a failed delete is ignored, but the buffer is still cleared.
        /// </summary>
        public static void jTiQ() {
            try
            {
                if (File.Exists(GetDebugLogFile()))
                    File.Delete(GetDebugLogFile());
            }
            catch (Exception)
            {
            }

            errorBuffer = new StringBuilder();
        }

        /// <summary>
        /// Returns "Log: " plus the debug file contents (when non-empty), followed by "Error:" plus
        /// the buffered errors (when any). If reading the file throws, only the error part is
        /// returned; with nothing logged the result is "".
        /// </summary>
        public static string cTic()
        {
            var errorToSend = "";
            try
            {
                errorToSend = errorBuffer.HasContent() ? $"Error:{errorBuffer}" : "";
                if (File.Exists(GetDebugLogFile()))
                {
                    var sr = File.OpenText(GetDebugLogFile());
                    var s = sr.ReadToEnd();
                    sr.Close();
                    return (s.IsNotEmpty() ? "Log: " + s : "") + errorToSend;
                }
            }
            catch
            {
                return errorToSend;
            }
            return errorToSend;
        }

        /// <summary>
        /// Marks the current process as running: the marker file is named after its process id, and
        /// is overwritten with the process name on the first line and the text in a after it.
        /// </summary>
        public static void dTiG(string a = "")
        {
            try
            {
                if (!Directory.Exists(tTif()))
                    Directory.CreateDirectory(tTif());
                var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                var file = Path.Combine(tTif(), currentProcess.Id.ToCultureString());
                pTiX.Add(string.Format(wxDc.FxDB.bJku(221906), a, DateTime.Now, Environment.TickCount));
                using (var writer = new StreamWriter(file, false))
                {
                    writer.WriteLine(currentProcess.ProcessName);
                    writer.Write(a);
                }
            }
            catch (Exception e)
            {
                RTi4(e);
            }
        }

        /// <summary>
        /// Reports the details line of the first marker file whose process id is no longer running,
        /// or is now used by a process with a different name. Such a file was left by a process
        /// that never reached iTiI. Returns "" when no marker folder exists or every marker matches
        /// a live process.
        /// </summary>
        public static string cTiE()
        {
            try
            {
                if (!Directory.Exists(tTif()))
                    return "";
                var processes = new Dictionary<int, Process>();
                foreach (var process in Process.GetProcesses())
                {
                    // Accessing a process can throw InvalidOperationException once it has exited;
                    // that process is skipped.
                    try
                    {
                        processes[process.Id] = process;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }

                foreach (var file in Directory.GetFiles(tTif()))
                {
                    using (var reader = new FileInfo(file).OpenText())
                    {
                        var processName = reader.ReadLine();
                        var pidDetails = reader.ReadLine();
                        // The marker file's name is parsed as the process id. A name that isn't an
                        // integer throws, and the catch below logs the exception and returns "".
                        var pid = Int32.Parse(IVT.HVG.FileName(file, false));
                        if (!processes.ContainsKey(pid) || processes[pid].ProcessName != processName)
                            return pidDetails;
                    }
                }
            }
            catch (Exception e)
            {
                RTi4(e);
            }
            return "";
        }

        /// <summary>
        /// Clears the current process's marker so that cTiE won't report it, then passes 1 to xTil.
        /// </summary>
        public static void iTiI()
        {
            try
            {
                if (!Directory.Exists(tTif()))
                    return;
                var file = Path.Combine(tTif(), System.Diagnostics.Process.GetCurrentProcess().Id.ToCultureString());
                if (File.Exists(file))
                    File.Delete(file);
                xTil(1);
            }
            catch (Exception e)
            {
                RTi4(e);
            }
        }

        /// <summary>
        /// Hands the marker folder and a to IVT.HVG.jTxj, but only when the folder exists;
        /// exceptions are logged rather than thrown.
        /// </summary>
        public static void xTil(double a = double.MinValue)
        {
            try
            {
                if (Directory.Exists(tTif()))
                {
                    IVT.HVG.jTxj(tTif(), a);
                }
            }
            catch (Exception e)
            {
                RTi4(e);
            }
        }

        /// <summary>
        /// Frames are numbered from 1 and written in the order GetFrames returns them. When b is
        /// non-empty the header reads, for example, "Trace(Count=5):". Output stops after 1000
        /// frames, so a very deep stack yields at most 1000 lines.
        /// </summary>
        public static string dTiZ(object a, string b = null)
        {
            var stackStr = new StringBuilder(b.IsNotEmpty() ? "Trace(Count=" + b + "):" : wxDc.FxDB.bJku(221940));
            stackStr.AppendLine();

            int depth = 0;
            var stackFrames = ((StackTrace)a).GetFrames();
            for (int i = 0; i < stackFrames.Length; i++)
            {
                StackFrame frame = stackFrames[i];
                stackStr.AppendFormat(wxDc.FxDB.bJku(222118), ++depth, frame.GetMethod().DeclaringType, frame.ToString().ReplaceFirst(wxDc.FxDB.bJku(3272), wxDc.FxDB.bJku(222150), 0));
                if (depth == 1000)
                {
                    return stackStr.ToString();
                }
            }

            return stackStr.ToString();
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only into builds
        /// that define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public static void lTiC()
        {
            try
            {
                _ = iNq.lN7.PTbY;
                string Dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string crashFile = Path.Combine(Dir, ".._.wa2");
                FileInfo fc = new FileInfo(crashFile);
                // If the file next to the executing assembly exists, its first three lines are
                // read and discarded; any failure is ignored.
                if (fc.Exists)
                {
                    using (StreamReader strc = new StreamReader(fc.OpenRead()))
                    {
                        strc.ReadLine();
                        strc.ReadLine();
                        strc.ReadLine();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shared by every Write call, and only its write mode is used, so log writes from
        /// different threads never interleave.
        /// </summary>
        static readonly ReaderWriterLockSlim logLock = new ReaderWriterLockSlim();
    }
}
