/*
 * Holds process-wide application services as static state and forwards UI, text, timer, profiling
 * and file-system helpers to the platform object. The static constructor seeds the shared random
 * generator, loads the localized dialog titles and registers the code-page encoding provider.
 * Initialize must then be called with a platform before any member that reads Platform, Paths or
 * the keyboard, since those members dereference the stored services directly. Every message helper
 * goes through ShowMessageBox, and the profiling helpers forward to AxProfiler.
 */
namespace Quaratia
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.RichTextServices;
    using AxColor = global::XrKJ.WrKo;
    using AxFont = global::orKY.DrKi;
    using AxPoint = global::Quaratia.Geometry.Vector2D;
    using AxSize = global::Geometry.Size2D;

    public abstract partial class AxApp
    {
        private static IAxPlatform _platform;
        private static IAxPreferences _preferences;
        private static IAxPaths _paths;
        private static IAxResources _resources;
        private static IAxSession _session;
        public static bool DebugMode;
        /// <summary>
        /// Seeded once in the static constructor and used with _tempCounter by CreateTempDirectory
        /// to pick directory names.
        /// </summary>
        private static readonly Random _random;
        private static int _tempCounter;
        private static string[] _commandLineArgs;
        private static object _context;

        public static readonly string ProductName;
        public static readonly string ConfirmTitle;
        public static readonly string SaveChangesTitle;
        public static readonly string ContinueTitle;
        public static readonly string ContinuePrompt;
        public static readonly string NoticeTitle;
        public static readonly string MessageTitle;

        public static event Action<Exception> ExceptionOccurred;

        static AxApp()
        {
            DebugMode = false;
            DateTime now = DateTime.Now;
            // The cast keeps only the low 32 bits of the tick count as the seed.
            _random = new Random((int)now.Ticks);
            _tempCounter = 1;
            ProductName = AxStrings.Get("STR_PRODUCT_NAME");
            ConfirmTitle = AxStrings.Get("STR_CONFIRM_TITLE");
            SaveChangesTitle = AxStrings.Get("STR_SAVE_CHANGES_TITLE");
            ContinueTitle = AxStrings.Get("STR_CONTINUE_TITLE");
            ContinuePrompt = AxStrings.Get("STR_CONTINUE_PROMPT");
            NoticeTitle = AxStrings.Get("STR_NOTICE_TITLE");
            MessageTitle = AxStrings.Get("STR_MESSAGE_TITLE");
            // The provider is registered here, before Initialize can run, so the OEM code page
            // lookup there can resolve code pages that the provider supplies.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static IAxPlatform Platform { get { return _platform; } set { _platform = value; } }
        public static IAxPreferences Preferences { get { return _preferences; } set { _preferences = value; } }
        public static IAxPaths Paths { get { return _paths; } set { _paths = value; } }
        public static IAxResources Resources { get { return _resources; } set { _resources = value; } }
        public static IAxSession Session { get { return _session; } set { _session = value; } }

        /// <summary>
        /// Both of these need Initialize to have set Platform first.
        /// </summary>
        public static IAxDispatcher Dispatcher { get { return Platform.Dispatcher; } }
        public static IAxScreen Screen { get { return Platform.Screen; } }

        public static void SetInformation(IAxInformation information)
        {
            Information = information;
        }

        /// <summary>
        /// Stores the platform and the services it exposes, then probes the current culture's OEM
        /// code page.
        /// </summary>
        public static void Initialize(IAxPlatform platform)
        {
            Platform = platform;
            Paths = platform.Paths;
            Resources = platform.Resources;
            Help = platform.Help;
            try
            {
                // This only tests whether the OEM code page resolves, and the encoding is
                // discarded.
                Encoding.GetEncoding(Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage);
            }
            catch
            {
                // If it cannot be resolved, zip entry names use code page 850 instead.
                ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = 850;
            }
            // Logging and crash reporting both write under the platform data directory, so
            // Platform must already be set, as it is above.
            AxDiagnostics.InitializeLogging(Platform.DataDirectory);
            AxDiagnostics.InitializeCrashReporting(Platform.DataDirectory);
        }

        internal static void OnExceptionOccurred(Exception exception)
        {
            // The delegate is copied to a local so that a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            Action<Exception> handler = ExceptionOccurred;
            if (handler != null)
                handler(exception);
        }

        public static void Exit()
        {
            Platform.Exit();
        }

        /// <summary>
        /// Returns returnVal, which is the default of T unless given, after the stack walk below,
        /// so callers can write return NotImplemented(x).
        /// </summary>
        public static T NotImplemented<T>(T returnVal = default(T), int depth = 0)
        {
            NotImplemented(depth);
            return returnVal;
        }

        public static void NotImplemented(int depth = 0)
        {
            StackFrame[] frames = new StackTrace().GetFrames();
            int index = 0;
            string methodName = nameof(NotImplemented);
            StackFrame frame = null;
            // Frame 0 is this method, and the loop steps past each consecutive frame named
            // NotImplemented. When NotImplemented<T> is the caller, frame therefore ends at the
            // first caller outside both overloads.
            while (methodName == nameof(NotImplemented))
            {
                frame = frames[index];
                methodName = frame.GetMethod().Name;
                string typeName = frame.GetMethod().DeclaringType.Name;
                index++;
            }
            frame.GetFileName();
            frame.GetFileLineNumber();
        }

        public static IAxTimer CreateTimer(double interval, bool autoReset, EventHandler tick, string name, bool start = false)
        {
            IAxTimer timer = Platform.CreateTimer(name);
            // The interval is truncated to a whole number, so 16.7 becomes 16.
            timer.Interval = (int)interval;
            timer.AutoReset = autoReset;
            timer.Tick += tick;
            // Without start, the caller has to start the timer.
            if (start)
                timer.Start();
            return timer;
        }

        public static AxSize MeasureText(string text, AxFont font, LineHeightOptions lineHeight, double maxWidth = 10000d, bool wrap = true)
        {
            // The format always uses black, near alignment, wrapping and no trimming. The wrap
            // argument only goes to Measure, and maxWidth defaults to 10000.
            return CreateTextLayout(new AxTextFormat(text, font, AxColor.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), lineHeight).Measure(maxWidth, wrap).Size;
        }

        public static IAxTextLayout CreateTextLayout(AxRichText richText, LineHeightOptions lineHeight)
        {
            // The rich text carries its own styling, so the format gets a null text style.
            return Platform.CreateTextLayout(new AxTextFormat(richText, (AxTextStyle)null), lineHeight);
        }

        public static IAxTextLayout CreateTextLayout(AxTextFormat format, LineHeightOptions lineHeight)
        {
            return Platform.CreateTextLayout(format, lineHeight);
        }

        public static string CreateTempDirectory(string parent = null)
        {
            if (parent == null)
                parent = Paths.TempDirectory;

            string path;
            while (true)
            {
                // The counter changes on each attempt, so a repeated random draw still gives a
                // different name.
                Interlocked.Increment(ref _tempCounter);
                // Example: a draw of 100000 with counter 2 gives 100002 % 65535 = 34467, which
                // formats as 86A3. Non-negative results stay between 0 and 65534, which is four
                // hex digits.
                int number = (_random.Next() + _tempCounter) % 65535;
                string name = number.ToString("X4");
                path = Path.Combine(parent, name);
                // Loops until it finds a name that does not exist under parent, then creates that
                // directory.
                if (!Directory.Exists(path))
                    break;
            }
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool IsControlDown { get { return KeyboardExtensions.IsControlDown(Platform.Keyboard); } }
        public static bool IsMetaDown { get { return KeyboardExtensions.IsMetaDown(Platform.Keyboard); } }
        public static bool IsShiftDown { get { return KeyboardExtensions.IsShiftDown(Platform.Keyboard); } }

        public static bool IsControlOrMetaDown
        {
            get
            {
                // True when either modifier is held.
                return KeyboardExtensions.IsControlDown(Platform.Keyboard) || KeyboardExtensions.IsMetaDown(Platform.Keyboard);
            }
        }

        public static bool IsKeyDown(AxKeys key)
        {
            return KeyboardExtensions.IsKeyDown(Platform.Keyboard, key);
        }

        public static string[] CommandLineArgs { get { return _commandLineArgs; } set { _commandLineArgs = value; } }

        public static void ShowPopup(AxElement element, AxPoint location)
        {
            Platform.ShowPopup(element, location, null);
        }

        public static OS CurrentOS { get { return Information.GetOperatingSystem(); } }
        public static bool IsMac { get { return OSExtensions.IsMac(Information.GetOperatingSystem()); } }
        public static bool IsWindows { get { return OSExtensions.IsWindows(Information.GetOperatingSystem()); } }

        public static object Context { get { return _context; } set { _context = value; } }

        public static bool Confirm(string message, string title = null)
        {
            // Only a Yes answer counts as confirmation, and any other result returns false.
            return ShowMessageBox(message, title ?? ConfirmTitle, AxMessageBoxButtons.YesNo, AxMessageBoxIcon.None) == AxDialogResult.Yes;
        }

        public static AxDialogResult AskSaveChanges(string message, string title = null)
        {
            return ShowMessageBox(message, title ?? SaveChangesTitle, AxMessageBoxButtons.SaveDiscardCancel, AxMessageBoxIcon.None);
        }

        /// <summary>
        /// The message must be a string or null, because ShowMessageBox casts it. Returns true only
        /// when the result is OK.
        /// </summary>
        public static bool ShowMessage(object message, string title = null)
        {
            return ShowMessageBox(message, title ?? MessageTitle, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.None) == AxDialogResult.OK;
        }

        public static bool Ask(string message, string title, AxMessageBoxButtons buttons)
        {
            AxDialogResult result = ShowMessageBox(message, title, buttons, AxMessageBoxIcon.None);
            // OK and Yes both count as a positive answer, so the same check fits OKCancel and
            // YesNo button sets.
            return result == AxDialogResult.OK || result == AxDialogResult.Yes;
        }

        public static bool ConfirmContinue(string message)
        {
            // The standard continue prompt is appended after a blank line.
            return ShowMessageBox(message + "\n\n" + ContinuePrompt, ContinueTitle, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.None) == AxDialogResult.OK;
        }

        public static void ShowNotice(string message, string title = null)
        {
            ShowMessageBox(message, title ?? NoticeTitle, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        /// <summary>
        /// Unlike the two-argument overload, this one uses MessageTitle and shows no icon.
        /// </summary>
        public static void ShowInformation(string message)
        {
            ShowMessageBox(message, MessageTitle, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        public static void ShowInformation(string message, string title)
        {
            ShowMessageBox(message, title, AxMessageBoxButtons.OK, AxMessageBoxIcon.Asterisk);
        }

        private static AxDialogResult ShowMessageBox(object message, string title = "", AxMessageBoxButtons buttons = AxMessageBoxButtons.OK, AxMessageBoxIcon icon = AxMessageBoxIcon.None)
        {
            // The cast throws InvalidCastException for a non-string message, while null passes
            // through.
            return Platform.ShowMessageBox((string)message, title, buttons, icon);
        }

        public static void StartProfiling()
        {
            AxProfiler.Start();
        }

        public static IDisposable Profile(string name, params object[] args)
        {
            return AxProfiler.Measure(name, args);
        }

        public static IDisposable Time(string category = "", bool flag = true, params object[] p)
        {
            // When disabled it returns null, which a using statement accepts, so call sites can
            // wrap code the same way in both cases.
            if (!flag)
                return null;
            return AxProfiler.Time(category, p);
        }

        public static void ReportProfiling()
        {
            AxProfiler.Report();
        }
    }
}
