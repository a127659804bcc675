/*
 * A static entry point that plugin code uses to reach the host process. SetRpApi must run first:
 * it stores the IRPProcess host and copies its services, and most members then read RPProcess on
 * every call. The static constructor resolves the localized strings once; the dialog helpers use
 * them as default titles and all route through ShowMessageBox to the host. Text measurement builds
 * TextRun objects and measures them through the host. The remaining members create timers, read
 * modifier-key state, make unique directories and wrap statistics.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Quaratia.Constants;
using Quaratia.Plugin;
using Quaratia.Logging;
using Quaratia.Models;
using Quaratia.Platform;
using Quaratia.Support;
using Quaratia.Support.Diagnostics;
using Quaratia.Support.FontDesign;
using Quaratia.Localization;

namespace Quaratia.PluginEngine
{
    public abstract partial class RpApi
    {
        private static Quaratia.Plugin.CefHost g_CefHost;
        private static Quaratia.Eon.FileUtils g_FileUtils;
        private static Quaratia.Support.WebDownload g_WebDownload;
        private static Quaratia.UX.Screen.UiThreadCheck g_ThreadChecker;
        public static bool IsWpfWindows = false;

        /// <summary>
        /// Receives whatever ProcessException is given; when nothing is subscribed, the exception
        /// is dropped silently.
        /// </summary>
        public static event Action<Exception> ExceptionHandler;

        /// <summary>
        /// Seeded once from the clock in the static constructor and combined with _sequenceSeed in
        /// MakeUniqueDir to pick directory names.
        /// </summary>
        static readonly Random m_randomSeeed;
        static int _sequenceSeed = 1;

        public static readonly string StartupSrcName;
        public static readonly string StartupSrcPrefixOrSuffix0;
        public static readonly string StartupSrcPrefixOrSuffix1;
        public static readonly string StartupSrcPrefixOrSuffix2;
        public static readonly string HighFidelity;
        public static readonly string TempRp;
        public static readonly string RpTemp;

        /// <summary>
        /// Runs once, before the first access to any static member, so the localized strings are
        /// fixed for the life of the process.
        /// </summary>
        static RpApi()
        {
            LogDispatcher.Initialize();
            m_randomSeeed = new Random((int)DateTime.Now.Ticks);
            StartupSrcName = Localizer.Translate("StartupSrc.rpx");
            StartupSrcPrefixOrSuffix0 = Localizer.Translate("StartupSrc");
            StartupSrcPrefixOrSuffix1 = Localizer.Translate("_SrcFilesStartupSrc");
            StartupSrcPrefixOrSuffix2 = Localizer.Translate("_files");
            HighFidelity = Localizer.Translate("PLUGIN exception");
            TempRp = Localizer.Translate(".rpx");
            RpTemp = Localizer.Translate(".rp.temp");

            // Makes legacy code pages available to Encoding.GetEncoding, which SetRpApi probes for
            // the OEM code page.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Null until SetRpApi runs, so any member that reads it through the host throws
        /// NullReferenceException before then.
        /// </summary>
        public static IRPProcess RPProcess
        {
            get;
            set;

        }

        public static Quaratia.Plugin.CefHost CefHost
        {
            get { return g_CefHost; }
            set { g_CefHost = value; }
        }

        public static Quaratia.Eon.FileUtils FileUtils
        {
            get { return g_FileUtils; }
            set { g_FileUtils = value; }
        }

        public static Quaratia.Support.WebDownload WebDownload
        {
            get { return g_WebDownload; }
            set { g_WebDownload = value; }
        }

        public static Quaratia.UX.Screen.UiThreadCheck ThreadChecker
        {
            get { return g_ThreadChecker; }
            set { g_ThreadChecker = value; }
        }

        /// <summary>
        /// Read through the host on every access rather than cached, so it follows a replaced
        /// RPProcess.
        /// </summary>
        public static Quaratia.Support.TaskScheduler TaskScheduler
        {
            get { return RPProcess.TaskScheduler; }
        }

        public static Quaratia.Graphics.Text TextRendering
        {
            get { return RPProcess.TextRendering; }
        }

        public static void SetInformation(object information)
        {
            Information = information;
        }

        /// <summary>
        /// The argument must implement IRPProcess, or the cast throws InvalidCastException.
        /// RPProcess is assigned first because the service copies and the plugin hook calls below
        /// read it.
        /// </summary>
        public static void SetRpApi(object o)
        {
            var x = (Quaratia.Plugin.IRPProcess)o;

            RPProcess = x;
            FileUtils = x.FileUtils;
            WebDownload = x.WebDownload;
            Help = x.Help;

            try
            {

                // Only the exception matters here; the encoding is discarded. If the culture's OEM
                // code page can't be loaded, SharpZipLib falls back to code page 850 for entry
                // names.
                Encoding.GetEncoding(System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage);

            }
            catch
            {
                ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = 850;
            }

            // Registration comes before activation, and both use the same host.
            PluginHooks.Register(RPProcess.PluginHost);
            PluginHooks.Activate(RPProcess.PluginHost);
        }

        internal static void ProcessException(object e)
        {
            // Copying the delegate first keeps the null check and the call on the same list of
            // subscribers, even if another thread unsubscribes in between.
            var handler = ExceptionHandler;
            if (handler != null)
            {
                // A null argument passes through as null; a non-Exception object throws
                // InvalidCastException.
                handler((Exception)e);
            }
        }

        public static void FinishOutstandingRPTasks()
        {
            RPProcess.FinishOutstandingTasks();
        }

        #region NotImplemented

        /// <summary>
        /// Runs the stack walk and then returns returnVal unchanged, so the call can stand in for a
        /// value inside an expression.
        /// </summary>
        public static T NotImplemented<T>(T returnVal = default(T), int depth = 0)
        {
            NotImplemented(depth);
            return returnVal;
        }

        public static void NotImplemented(int depth = 0)

        {
            string placeHolder = "..";
            StackFrame[] frames = new StackTrace().GetFrames();
            int d = 0;
            string method = placeHolder;
            StackFrame frame = null;

            // Steps down the captured frames from index 0 until a method name differs from the
            // placeholder.
            while (method == placeHolder)
            {
                frame = frames[d];
                method = frame.GetMethod().Name;
                _ = frame.GetMethod().DeclaringType.Name;
                d++;
            }

            frame.GetFileName();
            frame.GetFileLineNumber();
        }

        #endregion


        /// <summary>
        /// The tag is cast to string and names the timer on the host. The interval is truncated, so
        /// 250.9 becomes 250 ms. ev must be an EventHandler. The timer only starts here when start
        /// is true; otherwise the caller must call Start.
        /// </summary>
        public static Quaratia.Support.TimerEx CreateTimer(double interval, bool autoReset, object ev, object tag, bool start = false)
        {
            var timer = RPProcess.CreateTimer((string)tag);

            timer.Interval = (int)interval;
            timer.AutoReset = autoReset;

            timer.Tick += (EventHandler)ev;



            if (start)
            {
                timer.Start();
            }

            return timer;
        }

        /// <summary>
        /// Wraps the text in a black, near-aligned, word-wrapped, untrimmed run, lays it out
        /// through the host, and returns the size measured at wrapWidth. The default of 10000
        /// leaves practically unlimited width.
        /// </summary>
        public static SizeF AxStringSize(object text, object font, Quaratia.Platform.RichTextServices.LineHeightOptions p, double wrapWidth = 10000d, bool alwaysWrap = true)
        {

            return ConfigureTextLayout(new Quaratia.Models.RichTextModels.TextRun((string)text, (Quaratia.Models.FontModels.Font)font, Quaratia.Graphics.AxColor.Black, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxWordWrapping.Wrap, Quaratia.Platform.AxStringTrimming.None), p)


                .Measure(wrapWidth, alwaysWrap).Size;



        }

        public static Quaratia.Models.MeasuredTextRun PreMeasureText(object text, Quaratia.Platform.RichTextServices.LineHeightOptions p)
        {
            // Casts text to DocString and passes a null style.
            return RPProcess.MeasureText(new Quaratia.Models.RichTextModels.TextRun((Quaratia.Models.DocumentModels.DocString)text, (Quaratia.Models.RichTextModels.TextStyle)null), p);
        }

        public static Quaratia.Models.MeasuredTextRun ConfigureTextLayout(object text, Quaratia.Platform.RichTextServices.LineHeightOptions p)
        {
            // Casts text to TextRun, so a non-TextRun argument throws InvalidCastException.
            return RPProcess.MeasureText((Quaratia.Models.RichTextModels.TextRun)text, p);
        }



        public static string MakeUniqueDir(string prefix = default(string))
        {
            // Passing no prefix uses the temp directory from FileUtils.
            prefix = prefix ?? FileUtils.GetTempDir();

            string retVal;

            do
            {
                // The atomic increment changes the candidate on each try, even when the random
                // source repeats.
                Interlocked.Increment(ref _sequenceSeed);
                // For example, Next() = 100000 with a counter of 2 gives 100002 % 65535 = 34467.
                int sequence = (m_randomSeeed.Next() + _sequenceSeed) % 65535;
                retVal = Path.Combine(prefix, sequence.ToString());
            }
            while (Directory.Exists(retVal));

            Directory.CreateDirectory(retVal);

            return retVal;

        }

        /// <summary>
        /// Each modifier property reads the host's current ModifierKeys at the moment of access.
        /// </summary>
        public static bool ControlKeyDown
        {
            get { return KeyboardModifiersOps.IsControl(RPProcess.ModifierKeys); }
        }

        public static bool CommandKeyDown
        {
            get { return KeyboardModifiersOps.IsCommand(RPProcess.ModifierKeys); }
        }

        public static bool ShiftKeyDown
        {
            get { return KeyboardModifiersOps.IsShift(RPProcess.ModifierKeys); }
        }

        public static bool ControlOrCommandKeyDown
        {
            // True when either Control or Command is held, so one check covers both platform
            // conventions.
            get
            {
                if (KeyboardModifiersOps.IsControl(RPProcess.ModifierKeys))
                {
                    return true;
                }

                return KeyboardModifiersOps.IsCommand(RPProcess.ModifierKeys);
            }
        }

        public static bool WindowsModifierKey(Quaratia.Constants.AxKeys keys)
        {
            // True when the given keys are set in the host's current modifier state.
            return KeyboardModifiersOps.IsSet(RPProcess.ModifierKeys, keys);
        }

        public static string[] Arguments
        {
            get;
            set;
        }

        public static void MarshalProcessEvent(object e, Quaratia.Platform.IOs os)
        {
            // e must be an ActionEvent; the third argument is always null here.
            RPProcess.MarshalEvent((Quaratia.Platform.ActionEvent)e, os, null);
        }

        public static Quaratia.Platform.OS OS
        {
            get { return Information.OS; }
        }

        public static bool RunningMono
        {
            get { return OSOps.IsMono(Information.OS); }
        }

        public static bool RunningOSX
        {
            get { return OSOps.IsOSX(Information.OS); }
        }

        public static object LogProvider
        {

            get;
            set;
        }

        /// <summary>
        /// True only for Yes; No or any other result returns false.
        /// </summary>
        public static bool AskYesNo(object message, string title = null)
        {
            if (title == null)
            {
                title = StartupSrcPrefixOrSuffix0;
            }

            return ShowMessageBox(message, title, Quaratia.Platform.AxMessageBoxButtons.YesNo, Quaratia.Platform.AxMessageBoxIcon.None) == Quaratia.Platform.AxDialogResult.Yes;
        }

        /// <summary>
        /// Returns the raw result, so the caller can tell Save, Discard and Cancel apart.
        /// </summary>
        public static Quaratia.Platform.AxDialogResult AskSaveDiscardCancel(object message, string title = null)
        {
            if (title == null)
            {
                title = StartupSrcPrefixOrSuffix1;
            }

            return ShowMessageBox(message, title, Quaratia.Platform.AxMessageBoxButtons.SaveDiscardCancel, Quaratia.Platform.AxMessageBoxIcon.None);
        }

        public static bool ShowMessage(object message, string title = null)
        {
            if (title == null)
            {
                title = RpTemp;
            }

            // True only for OK.
            return ShowMessageBox(message, title, Quaratia.Platform.AxMessageBoxButtons.OKCancel, Quaratia.Platform.AxMessageBoxIcon.None) == Quaratia.Platform.AxDialogResult.OK;
        }

        public static bool Confirm(object message, object title, Quaratia.Platform.AxMessageBoxButtons buttons)
        {
            var result = ShowMessageBox(message, (string)title, buttons, Quaratia.Platform.AxMessageBoxIcon.None);

            // OK and Yes both count as confirmation, so the same call works with OKCancel and
            // YesNo buttons.
            if (result == Quaratia.Platform.AxDialogResult.OK)
            {
                return true;
            }

            return result == Quaratia.Platform.AxDialogResult.Yes;
        }

        public static bool ConfirmWithNote(object message)
        {
            // Adds HighFidelity to the message on a new line, under a fixed title.
            return ShowMessageBox(string.Concat((string)message, Environment.NewLine, HighFidelity), StartupSrcPrefixOrSuffix2, Quaratia.Platform.AxMessageBoxButtons.OKCancel, Quaratia.Platform.AxMessageBoxIcon.None) == Quaratia.Platform.AxDialogResult.OK;
        }

        public static void ShowInfo(object message, string title = null)
        {
            if (title == null)
            {
                title = TempRp;
            }

            ShowMessageBox(message, title, Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.None);
        }

        public static void ShowNotice(object message)
        {
            ShowMessageBox(message, RpTemp, Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.None);
        }

        public static void ShowInformation(object message, object title)
        {
            // The only helper here that shows the Asterisk icon.
            ShowMessageBox(message, (string)title, Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Every dialog helper above funnels through here. The message is cast to string, so a
        /// non-string, non-null message throws InvalidCastException.
        /// </summary>
        private static Quaratia.Platform.AxDialogResult ShowMessageBox(object message, string title = "", Quaratia.Platform.AxMessageBoxButtons buttons = Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon icon = Quaratia.Platform.AxMessageBoxIcon.None)
        {
            return RPProcess.ShowMessageBox((string)message, title, buttons, icon);
        }

        public static void ResetStatistics()
        {
            Statistics.Reset();
        }

        public static IDisposable Measure(object category, params object[] args)
        {
            return Statistics.Measure(category, args);
        }

        public static IDisposable Time(string category = "", bool flag = true, params object[] p)
        {
            // Returning null lets callers write using (Time(...)) and switch timing off with flag,
            // because using accepts a null resource.
            if (!flag)
            {
                return null;
            }

            return Statistics.Time(category, p);
        }

        public static void ReportStatistics()
        {
            Statistics.Report();
        }
    }
}

namespace Quaratia.PluginEngine.Extensions
{
    /// <summary>
    /// Extension methods on object, available on any value once this namespace is imported.
    /// </summary>
    public static class RpExtensions
    {
        public static void QueueWork(this object a)
        {
            // Forwards to ProcessException, so the same rules apply: the value reaches subscribers
            // cast to Exception.
            Quaratia.PluginEngine.RpApi.ProcessException(a);
        }

        public static bool FileInfoSize(this object a)
        {
            // The receiver must be a FileInfo; the host decides whether it is a zip archive.
            return Quaratia.PluginEngine.RpApi.RPProcess.IsZipArchive((System.IO.FileInfo)a);
        }
    }
}
