/*
 * Static logging facility: entries go to per-type log files in a log directory, errors can also go
 * to a single error file and an in-memory buffer, and running app instances are tracked with one
 * file per process id. AppTemporaryPath must be set before anything is logged, because Append
 * builds its target path from LogDirectory. AppDataPath must be set before the instance methods
 * are used. Every per-type write goes through Append, under a shared write lock. ErrorLog later
 * merges the error file with the buffered errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using hUM;
using Gfg;
using xiV;
using System.Threading;
using Common.Collections;
using Lraj;
using fraD;
using zXg;

namespace Rf4 
{
    #region Types

    /// <summary>
    /// Declared abstract but has only static members, so all state is shared across the process.
    /// </summary>
    public abstract class Logger
    {
        #region Fields

        #region Private

        /// <summary>
        /// Base path from which LogDirectory and ErrorLogFile are derived when AppTemporaryPath is
        /// assigned.
        /// </summary>
        private static string appTemporaryPath;
        private static string appDataPath;
        private static string errorLogFile;
        private static string logDirectory;
        private static string instancesDirectory;
        /// <summary>
        /// Formatted entries from Error, held until ClearErrorLog swaps in a new builder; ErrorLog
        /// shows them after the error file contents.
        /// </summary>
        private static StringBuilder pendingErrors;
        /// <summary>
        /// Only the write lock is taken, in Append, so per-type file writes from different threads
        /// never interleave.
        /// </summary>
        private static readonly ReaderWriterLockSlim logLock;
        #endregion

        #region Public

        /// <summary>
        /// The value name is formatted into the per-type log file name; error is also the only type
        /// that gets the header layout in FormatEntry.
        /// </summary>
        public enum LogType
        {
            error,
            post,
            timing,
            test,
            live_objects
        }

        /// <summary>
        /// Receives one formatted line per RegisterInstance call.
        /// </summary>
        public static readonly RecentList<string> InstanceHistory;
        #endregion

        #endregion

        #region Properties

        public static string AppTemporaryPath
        {
            get
            {
                return appTemporaryPath;
            }
            // Assigning this derives both log paths; Path.Combine throws on null or invalid input,
            // and the catch then falls back to a folder under LocalApplicationData and logs the
            // rejected path.
            set
            {
                appTemporaryPath = value;
                try
                {
                    LogDirectory = Path.Combine(AppTemporaryPath, xraI.qESJ(220636));
                    ErrorLogFile = Path.Combine(LogDirectory, xraI.qESJ(220648));
                }
                catch (Exception e)
                {
                    LogDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        xraI.qESJ(68140), xraI.qESJ(220636));
                    ErrorLogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        xraI.qESJ(68140), xraI.qESJ(220680));
                    LogExceptionFormat(e, xraI.qESJ(220710), AppTemporaryPath);
                }

                // Directory creation failures are ignored, so a bad location shows up only as
                // silently dropped log writes.
                try
                {
                    DirectoryInfo directory = new DirectoryInfo(LogDirectory);
                    if (!directory.Exists)
                        directory.Create();
                }
                catch (Exception)
                {

                }
            }
        }

        public static string AppDataPath
        {
            get
            {
                return appDataPath;
            }
            // No exception handling here: a null value makes Path.Combine throw to the caller.
            set
            {
                appDataPath = value;
                InstancesDirectory = Path.Combine(appDataPath, xraI.qESJ(207482));
            }
        }

        /// <summary>
        /// File used by ErrorToFile for appends, read back by ErrorLog and deleted by
        /// ClearErrorLog.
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

        public static string InstancesDirectory
        {
            get
            {
                return instancesDirectory;
            }
            private set
            {
                instancesDirectory = value;
            }
        }

        #endregion

        #region Methods
        #region Public

        #region LOGS

        #region CONFIGURATION

        /// <summary>
        /// Creates the buffer, lock and history before any member runs; the path fields stay null
        /// until their properties are assigned.
        /// </summary>
        static Logger()
        {
            eraw.uYtZJ6();
            pendingErrors = new StringBuilder();
            logLock = new ReaderWriterLockSlim();
            InstanceHistory = new RecentList<string>(20, null);
        }
        /// <summary>
        /// Writes to the per-type error log and also buffers the entry, so ErrorLog can report it
        /// even though it never reaches ErrorLogFile.
        /// </summary>
        public static void Error(object message)
        {
            Append(message, LogType.error);

            pendingErrors.AppendLine(FormatEntry(message, LogType.error));
        }

        /// <summary>
        /// Writes to the per-type log and appends to ErrorLogFile, but not to pendingErrors;
        /// FormatEntry runs twice, so the two copies can carry slightly different timestamps.
        /// </summary>
        public static void ErrorToFile(object message)
        {
            try
            {
                Append(message, LogType.error);
                string combine = FormatEntry(message, LogType.error);
                using (StreamWriter writer = new StreamWriter(ErrorLogFile, true))
                    writer.Write(combine);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// The cast to string happens before ErrorToFile's try block, so a non-string format throws
        /// to the caller.
        /// </summary>
        public static void ErrorToFileFormat(object format, params object[] items)
        {
            ErrorToFile(string.Format((string)format, items));
        }

        /// <summary>
        /// Uses the error type, so the message gets the header layout from FormatEntry.
        /// </summary>
        public static void Write(object message)
        {
            Append(message, LogType.error); 
        }
        public static void WriteFormat(object format, params object[] args)
        {
            Append(string.Format((string)format, args), LogType.error);
        }
        /// <summary>
        /// Prefixes the message with a fixed string and stores it as an error entry, so warnings
        /// share the error file.
        /// </summary>
        public static void Warning(object message)
        {
            Append(xraI.qESJ(220792) + (string)message, LogType.error);
        }
        public static void LogException(object exception)
        {
            Append(RXS.T2dI(exception), LogType.error);
        }
        /// <summary>
        /// The original exception becomes the inner exception of a new one carrying the formatted
        /// text, so RXS.T2dI receives both.
        /// </summary>
        public static void LogExceptionFormat(object exception, object format, params object[] args)
        {
            LogException(new Exception(string.Format((string)format, args), (Exception)exception));
        }

        /// <summary>
        /// The file name formats the type and current time into a pattern, so each LogType gets its
        /// own file. If LogDirectory is still null, Path.Combine throws inside the try, the entry
        /// is dropped, and the finally still releases the lock.
        /// </summary>
        private static void Append(object message, LogType type, bool raw = false)
        {
            logLock.EnterWriteLock();
            try
            {
                using (StreamWriter writer = new StreamWriter(Path.Combine(LogDirectory, string.Format(xraI.qESJ(220820),
                    type, DateTime.Now)), true))
                {
                    writer.Write(FormatEntry(message, type, raw));
                }
            }
            catch (Exception)
            { }
            finally
            {
                logLock.ExitWriteLock();
            }
        }

        #region Format Log
        /// <summary>
        /// raw skips the header; FormatEntry only guarantees the trailing newline.
        /// </summary>
        public static void WriteRaw(object message)
        {
            Append(message, LogType.error, true);
        }
        /// <summary>
        /// Non-error types are written as given plus a newline, with no timestamp.
        /// </summary>
        public static void Post(object message)
        {
            Append(message, LogType.post);
        }
        public static void Timing(object message)
        {
            Append(message, LogType.timing);
        }
        public static void LiveObjects(object message)
        {
            Append(message, LogType.live_objects);
        }
        /// <summary>
        /// Test takes a format and arguments, while Post, Timing and LiveObjects take a finished
        /// message.
        /// </summary>
        public static void Test(object format, params object[] args)
        {
            Append(string.Format((string)format, args), LogType.test);
        }
        /// <summary>
        /// Reads counters from one Process snapshot and passes each through aUs.T2qt with true. The
        /// detailed form lists nine counters, including peaks and paged/nonpaged sizes; the default
        /// lists working set, private and virtual size.
        /// </summary>
        public static string MemoryUsage(bool detailed = false)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (detailed)
            {
                return xraI.qESJ(220876) + aUs.T2qt(currentProcess.WorkingSet64, true) +
            xraI.qESJ(220906) + aUs.T2qt(currentProcess.PeakWorkingSet64, true) +
                    xraI.qESJ(220948) + aUs.T2qt(currentProcess.PrivateMemorySize64, true) +
                    xraI.qESJ(220974) + aUs.T2qt(currentProcess.VirtualMemorySize64, true) +
                    xraI.qESJ(221000) + aUs.T2qt(currentProcess.PeakVirtualMemorySize64, true) +
                    xraI.qESJ(221034) + aUs.T2qt(currentProcess.PagedMemorySize64, true) +
                    xraI.qESJ(221056) + aUs.T2qt(currentProcess.PeakPagedMemorySize64, true) +
                    xraI.qESJ(221086) + aUs.T2qt(currentProcess.PagedSystemMemorySize64, true) +
                    xraI.qESJ(221122) + aUs.T2qt(currentProcess.NonpagedSystemMemorySize64, true) + xraI.qESJ(2700);
            }
            return xraI.qESJ(221162)
               + aUs.T2qt(currentProcess.WorkingSet64, true) + xraI.qESJ(221176)
               + aUs.T2qt(currentProcess.PrivateMemorySize64, true) +
                xraI.qESJ(221194)
               + aUs.T2qt(currentProcess.VirtualMemorySize64, true);


        }
        /// <summary>
        /// Requires message to be a string, since it is cast without checks. Example: "disk full"
        /// becomes "disk full" plus NewLine. Raw returns that text; other non-error types return it
        /// too. For the error type the newline is trimmed off again, and the text is formatted with
        /// NewLine, a fixed label, DateTime.Now and Environment.TickCount, so the pattern decides
        /// the layout.
        /// </summary>
        private static string FormatEntry(object message, LogType type, bool raw = false)
        {
            if (!((string)message).EndsWith(Environment.NewLine))
                message = (string)message + Environment.NewLine;
            if (raw)
                return (string)message;
            return (type == LogType.error) ? string.Format(xraI.qESJ(221212), Environment.NewLine,
            xraI.qESJ(221290), DateTime.Now, Environment.TickCount, ((string)message).Trim('\n', '\r')) : (string)message;
        }
        #endregion
        #region Clear Log File
        /// <summary>
        /// Goes through Error, so the exception text is buffered as well as written.
        /// </summary>
        public static void ErrorException(object exception)
        {
            Error(RXS.T2dI(exception));
        }
        public static void ErrorExceptionToFile(object exception)
        {
            ErrorToFile(RXS.T2dI(exception));
        }
        /// <summary>
        /// Removes only ErrorLogFile and the buffer; the per-type dated logs written by Append are
        /// untouched.
        /// </summary>
        public static void ClearErrorLog()
        {
            try
            {
                if (File.Exists(ErrorLogFile))
                    File.Delete(ErrorLogFile);
            }
            catch (Exception)
            { }
            pendingErrors = new StringBuilder();
        }

        #endregion


        #region Read Log Errors

        /// <summary>
        /// Starts with the buffered errors if aUs.z2qT accepts the buffer. Error-file contents,
        /// behind a separator, go in front when aUs.Y2qf accepts them. If anything throws, the text
        /// built so far is returned, so a failed file read still yields the buffered part.
        /// </summary>
        public static string ErrorLog
        {
            get
            {
                string logStr = "";
                try
                {
                    //create a header with the buffered errors
                    logStr = aUs.z2qT(pendingErrors) ? string.Format(xraI.qESJ(221374), pendingErrors) : "";
                    if (File.Exists(ErrorLogFile))
                    {
                        //Read the contents of the log file
                        StreamReader reader = File.OpenText(ErrorLogFile);
                        string logFileStr = reader.ReadToEnd();

                        reader.Close();

                        //put the log file contents, behind a separator, before the buffered errors
                        logStr = (aUs.Y2qf(logFileStr) ? xraI.qESJ(221464) + logFileStr : "") + logStr;
                    }
                    return logStr;
                }
                catch
                { return logStr; }
            }
        }
        #endregion

        #region App Instances
        /// <summary>
        /// Writes a file named from the current process id via aUs.U2Yg, overwriting any earlier
        /// one. The process name is on the first line and data follows without a newline, which is
        /// the layout FindStaleInstance reads back. History is updated before the file write, so it
        /// records the attempt even if the write fails.
        /// </summary>
        public static void RegisterInstance(string data = "")
        {
            try
            {
                if (!Directory.Exists(InstancesDirectory))
                    Directory.CreateDirectory(InstancesDirectory);

                Process current = Process.GetCurrentProcess();

                string file = Path.Combine(InstancesDirectory, aUs.U2Yg(current.Id));
                InstanceHistory.Add(string.Format(xraI.qESJ(221550), data,
                    DateTime.Now, Environment.TickCount));
                using (StreamWriter writer = new StreamWriter(file, false))
                {
                    writer.WriteLine(current.ProcessName);
                    writer.Write(data);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

        }

        /// <summary>
        /// Returns the data of the first instance file whose id has no running process, or whose
        /// running process has a different name (the id was reused). Returns "" when there is none,
        /// the folder is missing, or any error occurs. Only the first line of data is read back,
        /// and file order follows Directory.GetFiles.
        /// </summary>
        public static string FindStaleInstance()
        {
            try
            {
                if (!Directory.Exists(InstancesDirectory))
                    return "";
                Dictionary<int, Process> dictionary = new Dictionary<int, Process>();
                foreach (Process process in Process.GetProcesses())
                {
                    try
                    {
                        // Indexer assignment keeps the last process for an id instead of throwing
                        // on duplicates; a process whose Id can't be read is skipped.
                        dictionary[process.Id] = process;
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                foreach (string text in Directory.GetFiles(InstancesDirectory))
                {
                    using (StreamReader streamReader = new FileInfo(text).OpenText())
                    {
                        string processName = streamReader.ReadLine();
                        string data = streamReader.ReadLine();
                        // File names must parse as integers; a name that doesn't throws, the catch
                        // logs it and the scan ends with "".
                        int key = int.Parse(FileHelper.FileName(text, false));
                        if (!dictionary.ContainsKey(key) || dictionary[key].ProcessName != processName)
                        {
                            return data;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return "";
        }

        /// <summary>
        /// Deletes this process's own file, then calls CleanInstances with 1 to prune older files
        /// through FileHelper.DeleteOldFiles.
        /// </summary>
        public static void UnregisterInstance()
        {
            try
            {
                if (!Directory.Exists(InstancesDirectory))
                    return;

                string file = Path.Combine(InstancesDirectory, aUs.U2Yg(Process.GetCurrentProcess().Id));

                if (File.Exists(file))
                    File.Delete(file);

                CleanInstances(1);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        /// <summary>
        /// The age value is passed unchanged to FileHelper.DeleteOldFiles; failures are only
        /// logged.
        /// </summary>
        public static void CleanInstances(double age = double.MinValue)
        {
            try
            {
                if (Directory.Exists(InstancesDirectory))
                    FileHelper.DeleteOldFiles(InstancesDirectory, age);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        #endregion

        #region Stack Trace
        /// <summary>
        /// The argument must be a StackTrace. The header uses title when aUs.Y2qf accepts it. Each
        /// frame line is numbered from 1 and gives the method's declaring type and the frame text
        /// after aUs.E2qD.
        /// </summary>
        public static string FormatStackTrace(object stackTrace, string title = null)
        {
            StackFrame[] frames = ((StackTrace)stackTrace).GetFrames();
            StringBuilder stringBuilder = new StringBuilder(aUs.Y2qf(title) ? string.Concat(xraI.qESJ(221668), title, xraI.qESJ(221692)) : xraI.qESJ(221584));
            stringBuilder.AppendLine();
            int count = 0;
            for (int i = 0; i < frames.Length; i++)
            {
                // count is tested before it is incremented. For example, frames 1 to 1000 are
                // written, and the check at the 1001st frame sees 1000 and breaks, so at most 1000
                // frames appear.
                if (count++ == 1000)
                    break;
                stringBuilder.AppendFormat(xraI.qESJ(221762), count,
                    frames[i].GetMethod().DeclaringType, 
                    aUs.E2qD(frames[i].ToString(), xraI.qESJ(3272), xraI.qESJ(221794), 0));
            }
            return stringBuilder.ToString();
        }
        #endregion

        #region TEST MODE
        /// <summary>
        /// Because of the Conditional attribute, calls to this method are left out of builds
        /// without DEBUG. It reads HiK.c2mf, then reads the first three lines of a file beside the
        /// executing assembly if one exists. Every result is discarded and exceptions are
        /// swallowed.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadDebugInfo()
        {
            try
            {
                _ = HiK.c2mf;
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                FileInfo fileInfo = new FileInfo(Path.Combine(directoryName, xraI.qESJ(221806)));
                if (fileInfo.Exists)
                {
                    _ = DateTime.Now - fileInfo.LastWriteTime;
                    using (StreamReader streamReader = new StreamReader(fileInfo.OpenRead()))
                    {
                        streamReader.ReadLine();
                        streamReader.ReadLine();
                        streamReader.ReadLine();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion
    }


    #endregion
}
