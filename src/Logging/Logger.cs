/*
 * A static logger appends text entries to one file per entry type under a log directory derived
 * from AppTemporaryPath, and keeps a separate error log file plus an in-memory buffer of errors.
 * It also records the current process's status in files under a directory derived from DataPath.
 * Both paths start null, so callers set them before logging or writing status. Most public methods
 * go through WriteToLog, which holds a shared write lock while FormatEntry shapes the text, and
 * only non-raw error entries get a header. Most failures are swallowed or passed back into the
 * log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Logging
{
    public abstract class Logger
    {
        /// <summary>
        /// Root folder set through AppTemporaryPath, whose setter derives LogDirectory and
        /// ErrorLogFile from it.
        /// </summary>
        private static string appTemporaryPath;

        private static string dataPath;

        private static string errorLogFile;

        private static string logDirectory;

        private static string processStatusDirectory;

        /// <summary>
        /// In-memory copy of entries given to AppendLog since startup or the last ClearErrorLog.
        /// CollectedErrors reads it, but nothing here writes it to disk.
        /// </summary>
        private static StringBuilder collectedErrors;

        /// <summary>
        /// WriteToLog takes this in write mode around each file append, so concurrent WriteToLog
        /// calls in this process write one at a time.
        /// </summary>
        private static readonly ReaderWriterLockSlim logLock;

        /// <summary>
        /// Receives one formatted line per SetProcessStatus call, added before the status file is
        /// written.
        /// </summary>
        public static readonly Common.Collections.RecentList<string> RecentStatuses;

        static Logger()
        {
            dLvA.DLvO.MTTr();
            collectedErrors = new StringBuilder();
            logLock = new ReaderWriterLockSlim();
            RecentStatuses = new Common.Collections.RecentList<string>(20, null);
        }

        public static string AppTemporaryPath
        {
            get
            {
                return appTemporaryPath;
            }
            // If Path.Combine throws, for example on a null or invalid value, both paths fall back
            // to a folder under LocalApplicationData.
            set
            {
                appTemporaryPath = value;
                try
                {
                    LogDirectory = System.IO.Path.Combine(AppTemporaryPath, lLQ0.ELQe.ULf1(226288));
                    ErrorLogFile = System.IO.Path.Combine(LogDirectory, lLQ0.ELQe.ULf1(226300));
                }
                catch (Exception c)
                {
                    LogDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), lLQ0.ELQe.ULf1(67444), lLQ0.ELQe.ULf1(226288));
                    ErrorLogFile = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), lLQ0.ELQe.ULf1(67444), lLQ0.ELQe.ULf1(226332));
                    // LogDirectory already holds the fallback here, so this entry is written into
                    // the fallback folder.
                    LogExceptionFormat(c, lLQ0.ELQe.ULf1(226362), new object[]
                    {
                        AppTemporaryPath
                    });
                }

                // A failure to create the folder is ignored; later writes then fail silently
                // inside WriteToLog.
                try
                {
                    DirectoryInfo b = new DirectoryInfo(LogDirectory);
                    if (!b.Exists)
                    {
                        b.Create();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public static string DataPath
        {
            get
            {
                return dataPath;
            }
            // No folder is created here; SetProcessStatus creates ProcessStatusDirectory when it
            // is first needed.
            set
            {
                dataPath = value;
                ProcessStatusDirectory = System.IO.Path.Combine(dataPath, lLQ0.ELQe.ULf1(212680));
            }
        }

        /// <summary>
        /// The file that WriteLog appends to, ClearErrorLog deletes and CollectedErrors reads back.
        /// </summary>
        private static string ErrorLogFile
        {
            get
            {
                return errorLogFile;
            }
            set
            {
                errorLogFile = value;
            }
        }

        public static string LogDirectory
        {
            get
            {
                return logDirectory;
            }
            private set
            {
                logDirectory = value;
            }
        }

        public static string ProcessStatusDirectory
        {
            get
            {
                return processStatusDirectory;
            }
            private set
            {
                processStatusDirectory = value;
            }
        }

        /// <summary>
        /// Appends the log.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void AppendLog(object message)
        {
            // Writes to the per-type error file and keeps a copy in memory, but does not touch
            // ErrorLogFile. FormatEntry runs twice, so the two timestamps can differ.
            WriteToLog(message, Logger.LogType.error);
            collectedErrors.AppendLine(FormatEntry(message, Logger.LogType.error));
        }

        /// <summary>
        /// Writes the log.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteLog(object message)
        {
            // The same entry goes to the per-type error file and then to ErrorLogFile. Any failure
            // in either write is dropped without notice.
            try
            {
                WriteToLog(message, Logger.LogType.error);
                string b = FormatEntry(message, Logger.LogType.error);
                StreamWriter c = new StreamWriter(ErrorLogFile, append: true);
                c.Write(b);
                c.Close();
            }
            catch (Exception)
            {
            }
        }

        public static void WriteLogFormat(object format, params object[] items)
        {
            // The cast and the string.Format call run before WriteLog's try, so a non-string
            // format or a bad placeholder throws to the caller.
            WriteLog(string.Format((string)format, items));
        }

        public static void LogError(object message)
        {
            WriteToLog(message, Logger.LogType.error);
        }

        public static void LogErrorFormat(object format, params object[] args)
        {
            WriteToLog(string.Format((string)format, args), Logger.LogType.error);
        }

        public static void LogPrefixedError(object message)
        {
            // Prepends a fixed prefix to the message before logging it. A non-string message
            // throws InvalidCastException here, outside any catch.
            WriteToLog(lLQ0.ELQe.ULf1(226444) + (string)message, Logger.LogType.error);
        }

        public static void LogException(object exception)
        {
            WriteToLog(nIy6.ExceptionExtensions.ToDetailedString(exception), Logger.LogType.error);
        }

        public static void LogExceptionFormat(object exception, object format, params object[] args)
        {
            // The formatted text becomes the message of a new exception, with the given exception
            // as its InnerException.
            LogException(new Exception(string.Format((string)format, args), (Exception)exception));
        }

        /// <summary>
        /// The file name comes from a format string applied to the log type and the current time.
        /// The lock is always released in the finally block. Any error while opening, formatting or
        /// writing is swallowed, including a non-string message failing its cast inside
        /// FormatEntry.
        /// </summary>
        private static void WriteToLog(object message, Logger.LogType type, bool raw = false)
        {
            logLock.EnterWriteLock();
            try
            {
                try
                {
                    // With append set to true the file is created if missing and otherwise
                    // extended.
                    StreamWriter i = new StreamWriter(System.IO.Path.Combine(LogDirectory, string.Format(lLQ0.ELQe.ULf1(226472), type, DateTime.Now)), append: true);
                    try
                    {
                        i.Write(FormatEntry(message, type, raw));
                    }
                    finally
                    {
                        if (i != null)
                        {
                            i.Dispose();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                logLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Appends the log.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void LogRaw(object message)
        {
            // Setting raw skips the error header, so the message is written as given, plus a
            // newline if it lacks one.
            WriteToLog(message, Logger.LogType.error, raw: true);
        }

        public static void LogPost(object message)
        {
            WriteToLog(message, Logger.LogType.post);
        }

        public static void LogTiming(object message)
        {
            WriteToLog(message, Logger.LogType.timing);
        }

        public static void LogLiveObjects(object message)
        {
            WriteToLog(message, Logger.LogType.live_objects);
        }

        /// <summary>
        /// Appends the log.
        /// </summary>
        /// <param name="format">The message format.</param>
        /// <param name="args">The args.</param>
        public static void LogTest(object format, params object[] args)
        {
            // string.Format runs outside WriteToLog's catch, so format errors reach the caller.
            WriteToLog(string.Format((string)format, args), Logger.LogType.test);
        }

        public static string GetMemoryUsage(bool detailed = false)
        {
            // The detailed form reports nine memory figures of the current process and the short
            // form three: working set, private and virtual size.
            Process currentProcess = Process.GetCurrentProcess();
            if (detailed)
            {
                return string.Concat(lLQ0.ELQe.ULf1(226528), EVXj.StringExtensions.FormatMegabytes(currentProcess.WorkingSet64, withUnit: true), lLQ0.ELQe.ULf1(226558), EVXj.StringExtensions.FormatMegabytes(currentProcess.PeakWorkingSet64, withUnit: true), lLQ0.ELQe.ULf1(226600), EVXj.StringExtensions.FormatMegabytes(currentProcess.PrivateMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(226626), EVXj.StringExtensions.FormatMegabytes(currentProcess.VirtualMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(226652), EVXj.StringExtensions.FormatMegabytes(currentProcess.PeakVirtualMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(226686), EVXj.StringExtensions.FormatMegabytes(currentProcess.PagedMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(226708), EVXj.StringExtensions.FormatMegabytes(currentProcess.PeakPagedMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(226738), EVXj.StringExtensions.FormatMegabytes(currentProcess.PagedSystemMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(226774), EVXj.StringExtensions.FormatMegabytes(currentProcess.NonpagedSystemMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(2700));
            }

            return string.Concat(lLQ0.ELQe.ULf1(226814), EVXj.StringExtensions.FormatMegabytes(currentProcess.WorkingSet64, withUnit: true), lLQ0.ELQe.ULf1(226828), EVXj.StringExtensions.FormatMegabytes(currentProcess.PrivateMemorySize64, withUnit: true), lLQ0.ELQe.ULf1(226846), EVXj.StringExtensions.FormatMegabytes(currentProcess.VirtualMemorySize64, withUnit: true));
        }

        /// <summary>
        /// The message is cast to string, so a null message throws on EndsWith. First a trailing
        /// newline is ensured, then, for non-raw error entries, CR and LF are trimmed from both
        /// ends and the text goes into a header format with the time and TickCount. For example,
        /// "disk full" becomes "disk full" plus NewLine for a post entry, while an error entry
        /// passes "disk full" into the header format.
        /// </summary>
        private static string FormatEntry(object message, Logger.LogType type, bool raw = false)
        {
            if (!((string)message).EndsWith(Environment.NewLine))
            {
                message = (string)message + Environment.NewLine;
            }

            if (!raw && type == Logger.LogType.error)
            {
                return string.Format(lLQ0.ELQe.ULf1(226864), Environment.NewLine, lLQ0.ELQe.ULf1(226942), DateTime.Now, Environment.TickCount, ((string)message).Trim(new char[] { '\n', '\r' }));
            }

            return (string)message;
        }

        public static void AppendException(object exception)
        {
            AppendLog(nIy6.ExceptionExtensions.ToDetailedString(exception));
        }

        public static void WriteException(object exception)
        {
            WriteLog(nIy6.ExceptionExtensions.ToDetailedString(exception));
        }

        /// <summary>
        /// The in-memory buffer is reset even if deleting the file fails.
        /// </summary>
        public static void ClearErrorLog()
        {
            try
            {
                if (File.Exists(ErrorLogFile))
                {
                    File.Delete(ErrorLogFile);
                }
            }
            catch (Exception)
            {
            }

            collectedErrors = new StringBuilder();
        }

        /// <summary>
        /// Returns the file contents behind a fixed heading, followed by the formatted in-memory
        /// buffer. If the file is missing or cannot be read, only the buffer part is returned. With
        /// an empty file and an empty buffer the result is "".
        /// </summary>
        public static string CollectedErrors
        {
            get
            {
                string result;
                string fileText;
                string collected = "";
                try
                {
                    string text;
                    if (EVXj.StringExtensions.HasContent(collectedErrors))
                    {
                        text = string.Format(lLQ0.ELQe.ULf1(227026), collectedErrors);
                    }
                    else
                    {
                        text = "";
                    }

                    collected = text;
                    if (!File.Exists(ErrorLogFile))
                    {
                        result = collected;
                    }
                    else
                    {
                        StreamReader streamReader = File.OpenText(ErrorLogFile);
                        fileText = streamReader.ReadToEnd();
                        streamReader.Close();
                        string fileSection;
                        if (!EVXj.StringExtensions.IsNotNullOrEmpty(fileText))
                        {
                            fileSection = "";
                        }
                        else
                        {
                            fileSection = lLQ0.ELQe.ULf1(227116) + fileText;
                        }

                        result = string.Concat(fileSection, collected);
                    }
                }
                catch
                {
                    result = collected;
                }

                return result;
            }
        }

        /// <summary>
        /// Overwrites a file named after the current process id with two lines: the process name,
        /// then the status. If DataPath was never set, CreateDirectory fails on a null path, and
        /// the exception is caught and logged.
        /// </summary>
        public static void SetProcessStatus(string status = "")
        {
            try
            {
                if (!Directory.Exists(ProcessStatusDirectory))
                {
                    Directory.CreateDirectory(ProcessStatusDirectory);
                }

                Process currentProcess = Process.GetCurrentProcess();
                string d = Path.Combine(ProcessStatusDirectory, EVXj.StringExtensions.ToInvariantString(currentProcess.Id));
                RecentStatuses.Add(string.Format(lLQ0.ELQe.ULf1(227202), status, DateTime.Now, Environment.TickCount));
                StreamWriter c = new StreamWriter(d, append: false);
                try
                {
                    c.WriteLine(currentProcess.ProcessName);
                    c.Write(status);
                }
                finally
                {
                    if (c != null)
                    {
                        c.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Returns the status from the first file that points to a dead process, or "" if there is
        /// none. A file points to a dead process when its id is not running, or is running under a
        /// different name, meaning the id was reused. Example: a file for 4120 holds "app" and
        /// "saving", but process 4120 now has another name, so "saving" is returned. The order of
        /// Directory.GetFiles is not defined, so with several such files any of them may be
        /// returned.
        /// </summary>
        public static string GetStaleProcessStatus()
        {
            try
            {
                if (!Directory.Exists(ProcessStatusDirectory))
                {
                    return "";
                }

                Dictionary<int, Process> dictionary = new Dictionary<int, Process>();
                Process[] processes = Process.GetProcesses();
                for (int i = 0; i < processes.Length; i++)
                {
                    Process process = processes[i];
                    try
                    {
                        // Reading Id can throw InvalidOperationException for a process that has
                        // exited; skipping it keeps the rest of the map.
                        dictionary[process.Id] = process;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }

                string[] files = Directory.GetFiles(ProcessStatusDirectory);
                for (int i = 0; i < files.Length; i++)
                {
                    string path = files[i];
                    StreamReader streamReader = new FileInfo(path).OpenText();
                    try
                    {
                        string text = streamReader.ReadLine();
                        string status = streamReader.ReadLine();
                        // The name FileUtils.FileName returns for the path must parse as an
                        // integer. Otherwise the FormatException is logged and "" is returned.
                        int key = int.Parse(FileHelpers.FileUtils.FileName(path, false));
                        if (!dictionary.ContainsKey(key)
                            || dictionary[key].ProcessName != text)
                        {
                            return status;
                        }
                    }
                    finally
                    {
                        if (streamReader != null)
                        {
                            streamReader.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }

            return "";
        }

        /// <summary>
        /// Deletes this process's own status file, then calls PurgeProcessStatus with an age of 1.
        /// </summary>
        public static void RemoveProcessStatus()
        {
            try
            {
                if (Directory.Exists(ProcessStatusDirectory))
                {
                    string path = Path.Combine(ProcessStatusDirectory, EVXj.StringExtensions.ToInvariantString(Process.GetCurrentProcess().Id));
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    PurgeProcessStatus(1d);
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// The default is double.MinValue, which is passed unchanged to FileUtils.DeleteOldFiles.
        /// </summary>
        public static void PurgeProcessStatus(double age = -1.7976931348623157E+308)
        {
            try
            {
                if (Directory.Exists(ProcessStatusDirectory))
                {
                    FileHelpers.FileUtils.DeleteOldFiles(ProcessStatusDirectory, age);
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Each frame line shows a 1-based index, the declaring type and the frame text, with the
        /// first match of a fixed string replaced.
        /// </summary>
        public static string FormatStackTrace(object stackTrace, string header = null)
        {
            string text;
            if (EVXj.StringExtensions.IsNotNullOrEmpty(header))
            {
                text = lLQ0.ELQe.ULf1(227320) + header + lLQ0.ELQe.ULf1(227344);
            }
            else
            {
                text = lLQ0.ELQe.ULf1(227236);
            }

            StringBuilder stringBuilder = new StringBuilder(text);
            stringBuilder.AppendLine();
            int count = 0;
            StackFrame[] frames = ((StackTrace)stackTrace).GetFrames();
            for (int i = 0; i < frames.Length; i++)
            {
                StackFrame stackFrame = frames[i];
                // The check runs before the increment, so frames 1 to 1000 are written and the
                // 1001st stops the loop, giving at most 1000 lines.
                if (count++ == 1000)
                {
                    break;
                }

                stringBuilder.AppendFormat(lLQ0.ELQe.ULf1(227414), count, stackFrame.GetMethod().DeclaringType, EVXj.StringExtensions.ReplaceFirst(stackFrame.ToString(), lLQ0.ELQe.ULf1(3272), lLQ0.ELQe.ULf1(227446), 0));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from callers compiled without DEBUG
        /// defined.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadDebugFile()
        {
            try
            {
                _ = xIFu.xIFS.cIsQ;
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                TimeSpan maxValue = TimeSpan.MaxValue;
                // The file is looked for next to the executing assembly; if it is missing the
                // method returns at once, and any error is ignored.
                FileInfo fileInfo = new FileInfo(Path.Combine(directoryName, lLQ0.ELQe.ULf1(227458)));
                if (!fileInfo.Exists)
                {
                    return;
                }
                TimeSpan age = DateTime.Now - fileInfo.LastWriteTime;
                StreamReader streamReader = new StreamReader(fileInfo.OpenRead());
                try
                {
                    streamReader.ReadLine();
                    streamReader.ReadLine();
                    streamReader.ReadLine();
                }
                finally
                {
                    streamReader.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        // The names below are the ones build A's callers use (they knew this class as global::Logging.Logger);
        // each is the member above of the same meaning.

        public static void cVzH(object exception)
        {
            LogException(exception);
        }

        public static void JVzT(object exception, object format, params object[] args)
        {
            LogExceptionFormat(exception, format, args);
        }

        public static void zVzF(object message)
        {
            LogError(message);
        }

        public static void YVzs(object format, params object[] args)
        {
            LogErrorFormat(format, args);
        }

        public static void nVzi(object message)
        {
            LogPost(message);
        }

        public static void wVz3(object message)
        {
            WriteLog(message);
        }

        /// <summary>
        /// A call with only one argument binds to the single-parameter overload above, because C#
        /// prefers the normal form over the expanded params form.
        /// </summary>
        public static void wVz3(object format, params object[] items)
        {
            WriteLogFormat(format, items);
        }

        public static void PVzq(object message)
        {
            AppendLog(message);
        }

        public static string IVzG(bool detailed = false)
        {
            return GetMemoryUsage(detailed);
        }

        public static string HVzf(object stackTrace, string header = null)
        {
            return FormatStackTrace(stackTrace, header);
        }

        public static string LVzK()
        {
            return LogDirectory;
        }

        public static void nVzm(string status = "")
        {
            SetProcessStatus(status);
        }

        public static string EVzh()
        {
            return GetStaleProcessStatus();
        }

        public static void xVzQ(double age = -1.7976931348623157E+308)
        {
            PurgeProcessStatus(age);
        }

        /// <summary>
        /// Each value is passed to the file-name format in WriteToLog, and error is the only type
        /// that FormatEntry gives a header to.
        /// </summary>
        public enum LogType : int
        {
            error = 0,
            post = 1,
            timing = 2,
            test = 3,
            live_objects = 4
        }
    }
}
