/*
 * Holds process-wide application state and helpers as static members: Initialize stores a services
 * object and reads storage, asset and workspace objects from it, while SetInformation stores an
 * options object. Most other members reach those objects through Services or Options, so both must
 * be set before the members that use them run, or those members throw NullReferenceException. The
 * dialog helpers all funnel into one private ShowMessageBox, each picking its own buttons, icon
 * and default title. Timers and text measurement are also built through Services, exceptions reach
 * subscribers through ExceptionOccurred, and performance timing is forwarded to d3M.d3i.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Quaratia.Constants;
using Quaratia.Platform;
using ICSharpCode.SharpZipLib.Zip;

namespace AppRuntime
{
    public abstract partial class AppHost
    {
        /// <summary>
        /// Added to directoryCounter to choose names for temporary directories.
        /// </summary>
        private static readonly Random random;

        /// <summary>
        /// Incremented atomically on every naming attempt, so successive attempts produce different
        /// sums.
        /// </summary>
        private static int directoryCounter;

        public static bool GlobalFlag;

        public static readonly string DefaultCaption;

        /// <summary>
        /// These titles stand in whenever a message helper receives a null title.
        /// </summary>
        public static readonly string QuestionTitle;

        public static readonly string SaveChangesTitle;

        public static readonly string MissingResourceTitle;

        public static readonly string MissingResourceMessage;

        public static readonly string WarningTitle;

        public static readonly string InformationTitle;

        /// <summary>
        /// Set by Initialize; most members dereference it on every call.
        /// </summary>
        public static PtI.Ft1 Services { get; set; }

        public static Jtq.xt7 Options { get; set; }

        public static jta.Jtu Storage { get; set; }

        public static norratra.HtN Assets { get; set; }

        public static Wt3.WtV Workspace { get; set; }

        public static bx7T.vx7G DebugConsole
        {
            // Fetched from Services on every read rather than cached.
            get
            {
                return Services.sCt6();
            }
        }

        public static CtQ.ptA SitePageFileLookup
        {
            get
            {
                return Services.KCtS();
            }
        }

        public static void SetInformation(object a)
        {
            // The cast throws InvalidCastException for any argument that is not a Jtq.xt7;
            // OperatingSystem, IsWindows and IsMac read this value.
            Options = (Jtq.xt7)a;
        }

        public static void Initialize(object a)
        {
            // Services is stored first, and the other three come from the same argument, so all
            // four refer to one services object after this call.
            Services = (PtI.Ft1)a;
            Storage = ((PtI.Ft1)a).eCt4();
            Assets = ((PtI.Ft1)a).UCtF();
            Workspace = ((PtI.Ft1)a).Help;
            try
            {
                // Only probes whether the culture's OEM code page is available; the returned
                // encoding is not kept.
                Encoding.GetEncoding(Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage);
            }
            catch
            {
                // When that lookup throws, SharpZipLib is set to use code page 850 for zip entry
                // names.
                ZipStrings.CodePage = 850;
            }
            // Both calls take the WClC result from the services stored above, so they rely on
            // Services being assigned first.
            a3j.f3C.XTQ1(Services.WClC());
            a3j.f3C.GTQH(Services.WClC());
        }

        public static event Action<Exception> ExceptionOccurred;

        internal static void RaiseException(object exception)
        {
            // Copying the delegate to a local stops a handler removed on another thread between
            // the check and the call from causing a NullReferenceException.
            Action<Exception> exceptionOccurred = ExceptionOccurred;
            if (exceptionOccurred != null)
            {
                // The cast only runs when a subscriber exists; a non-Exception argument then
                // throws InvalidCastException.
                exceptionOccurred((Exception)exception);
            }
        }

        public static void Flush()
        {
            Services.VC6Y();
        }

        public static T NotImplemented<T>(T returnVal = default(T), int depth = 0)
        {
            // Runs the stack inspection, then hands back returnVal so a caller can write return
            // NotImplemented(value).
            NotImplemented(depth);
            return returnVal;
        }

        public static void NotImplemented(int depth = 0)
        {
            StackFrame[] frames = new StackTrace().GetFrames();
            int index = 0;
            string name = wxDc.FxDB.bJku(369400);
            StackFrame stackFrame = null;
            // Walks frames from the top of the current stack until one has a method name different
            // from the bJku(369400) string; stackFrame ends as that frame.
            while (name == wxDc.FxDB.bJku(369400))
            {
                stackFrame = frames[index];
                name = stackFrame.GetMethod().Name;
                _ = stackFrame.GetMethod().DeclaringType.Name;
                index++;
            }
            stackFrame.GetFileName();
            stackFrame.GetFileLineNumber();
        }

        public static LO1.jO5 TimeoutInvoke(double amt, bool opacity, EventHandler f, object fm, bool onStart = false)
        {
            // The timer is created by Services from fm, which must be a string.
            LO1.jO5 timer = Services.BCl9((string)fm);
            // The interval is truncated to int, so 250.9 becomes 250.
            timer.hCG7((int)amt);
            timer.MCGT(opacity);
            timer.KCGw((EventHandler)f);
            // Without onStart the timer is set up but not running, and the caller must call Start.
            if (onStart)
            {
                timer.Start();
            }
            return timer;
        }

        public static global::Quaratia.SizeD MeasureString(object a, object b, Quaratia.Platform.RichTextServices.LineHeightOptions c, double d = 10000.0, bool e = true)
        {
            // Wraps text and font in a y2G.f28 that is black, near-aligned, wrapping and
            // untrimmed, measures it, then lays it out with ECSA using d (default 10000.0) and e
            // before taking Size.
            return RichTextMeasureString(new y2G.f28((string)a, (pxAF.gxAJ)b, nxAg.NxAU.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), c).ECSA(d, e).Size;
        }

        public static YwE.hwh MeasureRichText(object a, Quaratia.Platform.RichTextServices.LineHeightOptions b)
        {
            // The second y2G.f28 constructor argument is passed as null.
            return Services.WCt1(new y2G.f28((Y2a.I2u)a, (ixuW.hxuD)null), b);
        }

        public static YwE.hwh RichTextMeasureString(object a, Quaratia.Platform.RichTextServices.LineHeightOptions b)
        {
            return Services.WCt1((y2G.f28)a, b);
        }

        public static string CreateTemporaryDirectoryForCurrentExecutable(string a = null)
        {
            if (a == null)
            {
                // With no base path given, the directory is created under the path from
                // Storage.WCYU.
                a = Storage.WCYU();
            }
            string path;
            do
            {
                Interlocked.Increment(ref directoryCounter);
                // Example: if random.Next() returns 100000 and the counter is 1, num is 100001 %
                // 65535 = 34466.
                int num = (random.Next() + directoryCounter) % 65535;
                path = Path.Combine(a, num.ToString(wxDc.FxDB.bJku(31858)));
            }
            while (Directory.Exists(path));
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool IsControlKeyDown
        {
            get
            {
                // Each key property reads the key state from Services.yCtE on every access and
                // tests it with DNa.wNu.
                return DNa.wNu.eTDt(Services.yCtE());
            }
        }

        public static bool IsShiftKeyDown
        {
            get
            {
                return DNa.wNu.aTbz(Services.yCtE());
            }
        }

        public static bool IsAltKeyDown
        {
            get
            {
                return DNa.wNu.HTDM(Services.yCtE());
            }
        }

        public static bool IsControlOrShiftKeyDown
        {
            get
            {
                // Short-circuits: the Shift state is queried only when Control is not down.
                return IsControlKeyDown || IsShiftKeyDown;
            }
        }

        public static bool IsKeyDown(AxKeys key)
        {
            return DNa.wNu.QTbL(Services.yCtE(), key);
        }

        public static string[] CommandLineArgs { get; set; }

        public static void Execute(object a, global::Geometry.Vector2D b)
        {
            // The third argument to xCti is always null here.
            Services.xCti((nfA.afH)a, b, null);
        }

        public static OS OperatingSystem
        {
            get
            {
                // Reads Options on every access, so SetInformation must have run first.
                return Options.wCns();
            }
        }

        public static bool IsWindows
        {
            get
            {
                return G2e.a2K.OvxN(Options.wCns());
            }
        }

        public static bool IsMac
        {
            get
            {
                return G2e.a2K.zvxc(Options.wCns());
            }
        }

        public static object MessageBoxInvoker { get; set; }

        public static bool AskYesQuestion(object message, string title = null)
        {
            object text = message;
            string title2 = title;
            // Only null is replaced by the default title; an empty string is passed through
            // unchanged.
            if (title == null)
            {
                title2 = QuestionTitle;
            }
            // Any result other than Yes gives false.
            return ShowMessageBox(text, title2, AxMessageBoxButtons.YesNo, AxMessageBoxIcon.None) == AxDialogResult.Yes;
        }

        public static AxDialogResult AskYesNoCancelQuestion(object message, string title = null)
        {
            object text = message;
            string title2 = title;
            if (title == null)
            {
                title2 = SaveChangesTitle;
            }
            // Uses Save/Discard/Cancel buttons and returns the raw result, so callers can tell all
            // three apart.
            return ShowMessageBox(text, title2, AxMessageBoxButtons.SaveDiscardCancel, AxMessageBoxIcon.None);
        }

        public static bool ShowMessage(object message, string title = null)
        {
            object text = message;
            string title2 = title;
            if (title == null)
            {
                title2 = InformationTitle;
            }
            // True only for OK; Cancel and any other result give false.
            return ShowMessageBox(text, title2, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.None) == AxDialogResult.OK;
        }

        public static bool TrueOrOkOnlyMessage(object message, object title, AxMessageBoxButtons buttons)
        {
            AxDialogResult axDialogResult = ShowMessageBox(message, (string)title, buttons, AxMessageBoxIcon.None);
            // Yes and OK both count as success, so the result fits either YesNo or OK-style
            // buttons.
            return axDialogResult == AxDialogResult.Yes || axDialogResult == AxDialogResult.OK;
        }

        public static bool WarnResourceMissingQuestion(object missingResourceName)
        {
            // The message is the resource name, then the bJku(13720) string, then
            // MissingResourceMessage; true only when OK is chosen.
            return ShowMessageBox(string.Concat((string)missingResourceName, wxDc.FxDB.bJku(13720), MissingResourceMessage), MissingResourceTitle, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.None) == AxDialogResult.OK;
        }

        public static void ShowWarningMessage(object message, string title = null)
        {
            object text = message;
            string title2 = title;
            if (title == null)
            {
                title2 = WarningTitle;
            }
            ShowMessageBox(text, title2, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        public static void ShowInformationMessage(object message)
        {
            ShowMessageBox(message, InformationTitle, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        public static void ShowErrorMessage(object message, object title)
        {
            // The only helper that uses the Asterisk icon; the title must be a string.
            ShowMessageBox(message, (string)title, AxMessageBoxButtons.OK, AxMessageBoxIcon.Asterisk);
        }

        private static AxDialogResult ShowMessageBox(object text, string title = "", AxMessageBoxButtons buttons = AxMessageBoxButtons.OK, AxMessageBoxIcon icon = AxMessageBoxIcon.None)
        {
            // Every dialog helper ends here; text is cast to string, so a non-string message
            // throws InvalidCastException.
            return Services.dCth((string)text, title, buttons, icon);
        }

        public static void BeginPerformanceCheck()
        {
            // Forwards to d3M.d3i, as StartPCheck, Time and EndPerformanceCheck also do.
            d3M.d3i.VTIi();
        }

        public static IDisposable StartPCheck(object checkpoint, params object[] args)
        {
            // The IDisposable comes straight from d3M.d3i.bTIg with checkpoint and args.
            return d3M.d3i.bTIg(checkpoint, args);
        }

        public static IDisposable Time(string category = "", bool flag = true, params object[] p)
        {
            if (!flag)
            {
                // Returning null when flag is false still works in a using statement, which skips
                // disposing a null resource.
                return null;
            }
            return d3M.d3i.Time(category, p);
        }

        public static void EndPerformanceCheck()
        {
            d3M.d3i.iTIP();
        }
    }
}
