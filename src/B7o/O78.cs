using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

namespace B7o
{
    /// <summary>
    /// Build B's application services: the platform services object and the providers it hands
    /// out, timers, text measuring, temporary folders, the keyboard state, message boxes and the
    /// profiler. The same class as build C's AppRuntime.AppHost.
    /// </summary>
    public abstract partial class O78
    {
        private static readonly Random random;

        private static int directoryCounter;

        private static OO6.OOH services;

        private static object messageBoxInvoker;

        /// <summary>
        /// Caption for the error box of callers that pass it to the services' message box.
        /// </summary>
        public static readonly string DqyT;

        /// <summary>
        /// Title of the yes/no question that Pq5o shows when the caller gives none.
        /// </summary>
        public static readonly string GqyW;

        /// <summary>
        /// Error text for a project file that cannot be locked for writing.
        /// </summary>
        public static readonly string fqyo;

        private static readonly string SaveChangesTitle;

        private static readonly string ContinueTitle;

        private static readonly string ContinuePrompt;

        private static readonly string WarningTitle;

        private static readonly string InformationTitle;

        /// <summary>
        /// The titles are looked up once here through the translation table, so later culture
        /// changes do not affect them. The generator behind temporary folder names is seeded from
        /// the clock ticks truncated to int; the counter starts at 1.
        /// </summary>
        static O78()
        {
            random = new Random((int)DateTime.Now.Ticks);
            directoryCounter = 1;
            DqyT = DfF.nf1.i2JE("STR_PRODUCT_NAME");
            GqyW = DfF.nf1.i2JE("STR_CONFIRM_TITLE");
            SaveChangesTitle = DfF.nf1.i2JE("STR_SAVE_CHANGES_TITLE");
            ContinueTitle = DfF.nf1.i2JE("STR_CONTINUE_TITLE");
            ContinuePrompt = DfF.nf1.i2JE("STR_CONTINUE_PROMPT");
            WarningTitle = DfF.nf1.i2JE("STR_NOTICE_TITLE");
            InformationTitle = DfF.nf1.i2JE("STR_MESSAGE_TITLE");
        }

        /// <summary>
        /// The platform services object; null until Initialize has run.
        /// </summary>
        public static OO6.OOH jq5V()
        {
            return services;
        }

        /// <summary>
        /// The system information (operating system, fonts, mouse metrics, proxy); null until set.
        /// </summary>
        public static IAppInformation Information { get; private set; }

        /// <summary>The operating system the program runs on.</summary>
        public static OS Gqyu()
        {
            return Information.MFAA();
        }

        /// <summary>Whether the program runs on Windows.</summary>
        public static bool yqy3()
        {
            return Gqyu() == OS.PC;
        }

        /// <summary>Whether the program runs on a Mac.</summary>
        public static bool HqyR()
        {
            return Gqyu() == OS.Mac;
        }

        /// <summary>
        /// The argument must be the platform services object; the cast throws InvalidCastException
        /// for anything else.
        /// </summary>
        public static void Initialize(object a)
        {
            services = (OO6.OOH)a;
        }

        /// <summary>
        /// The application controller (fonts, colours and the small UI helpers) the services own.
        /// </summary>
        public static hOX.TOf cq50()
        {
            return services.KFRx();
        }

        public static Krbg.lrbS oqyr()
        {
            return services.GFRk();
        }

        public static SOx.dOb Dq5B()
        {
            return services.CFRU();
        }

        /// <summary>
        /// The platform's keyboard rules: modifier keys and their display text.
        /// </summary>
        public static AON.eOe tqy7()
        {
            return services.rFR7();
        }

        /// <summary>
        /// Lets pending window messages run.
        /// </summary>
        public static void Bq5s()
        {
            services.NFIW();
        }

        public static T NotImplemented<T>(T returnVal = default(T), int depth = 0)
        {
            NotImplemented(depth);
            return returnVal;
        }

        /// <summary>
        /// Walks up the stack past every NotImplemented frame to the first caller. The depth
        /// argument is not used, and the file name and line number it reads are discarded.
        /// </summary>
        public static void NotImplemented(int depth = 0)
        {
            StackFrame[] frames = new StackTrace().GetFrames();
            int index = 0;
            string methodName = nameof(NotImplemented);
            StackFrame frame = null;
            while (methodName == nameof(NotImplemented))
            {
                frame = frames[index];
                methodName = frame.GetMethod().Name;
                _ = frame.GetMethod().DeclaringType.Name;
                index++;
            }
            frame.GetFileName();
            frame.GetFileLineNumber();
        }

        /// <summary>
        /// The interval is truncated to whole milliseconds by the int cast, e.g. 250.9 becomes 250;
        /// the timer is started only when onStart is true, otherwise the caller starts it.
        /// </summary>
        public static I2H.M2U pq5x(double amt, bool repeat, EventHandler f, string name, bool onStart = false)
        {
            I2H.M2U timer = services.LF7h(name);
            timer.YFxK((int)amt);
            timer.EFxr(repeat);
            timer.HFx3(f);
            if (onStart)
            {
                timer.Start();
            }
            return timer;
        }

        /// <summary>
        /// Measures plain text as black, near-aligned, wrapping text with no trimming; d is the
        /// width passed on to the layout, 10000 by default.
        /// </summary>
        public static xrnm.wrnp yq59(object a, object b, LineHeightOptions c, double d = 10000.0, bool e = true)
        {
            return Lq5U(new t5S.a5n((string)a, (orKY.DrKi)b, XrKJ.WrKo.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), c).xF8j(d, e).Size;
        }

        public static fjL.fjt wq5m(object a, LineHeightOptions b)
        {
            return services.IFRf(new t5S.a5n((P5x.t5b)a, (qrnZ.BrnB)null), b);
        }

        public static fjL.fjt Lq5U(object a, LineHeightOptions b)
        {
            return services.IFRf((t5S.a5n)a, b);
        }

        /// <summary>
        /// Falls back to the storage's temporary folder when no parent is given, and retries until
        /// a name not already on disk is found.
        /// </summary>
        public static string wq5Q(string a = null)
        {
            if (a == null)
            {
                a = Dq5B().AppTemporaryPath;
            }
            string path;
            do
            {
                // The counter goes up on each try, so a retry gets a different number even if
                // Random repeats a value; the remainder keeps names within 0 to 65534, written as
                // four hex digits.
                Interlocked.Increment(ref directoryCounter);
                int num = (random.Next() + directoryCounter) % 65535;
                path = Path.Combine(a, num.ToString("X4"));
            }
            while (Directory.Exists(path));
            // Another process can create the same folder between the check and this call; the
            // folder is then shared.
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool bqyO()
        {
            return Dix.KeyExtensions.HasControl(services.TFR2());
        }

        public static bool cqyg()
        {
            return Dix.KeyExtensions.HasShift(services.TFR2());
        }

        public static bool EqyY()
        {
            return Dix.KeyExtensions.HasAlt(services.TFR2());
        }

        /// <summary>
        /// Control is checked first, so Shift is read only when Control is up.
        /// </summary>
        public static bool Yqyc()
        {
            return bqyO() || cqyg();
        }

        public static bool Mq5L(Quaratia.Constants.AxKeys key)
        {
            return Dix.KeyExtensions.HasKeys(services.TFR2(), key);
        }

        /// <summary>
        /// The form that message boxes are shown over, or null.
        /// </summary>
        public static object BqyS()
        {
            return messageBoxInvoker;
        }

        public static void lqy5(object value)
        {
            messageBoxInvoker = value;
        }

        /// <summary>
        /// Only Yes counts as agreement; No or closing the box gives false.
        /// </summary>
        public static bool Pq5o(object message, string title = null)
        {
            return ShowMessageBox(message, title ?? GqyW, AxMessageBoxButtons.YesNo, AxMessageBoxIcon.None) == AxDialogResult.Yes;
        }

        /// <summary>
        /// Returns the raw result so callers can tell save, discard and cancel apart.
        /// </summary>
        public static AxDialogResult pq5K(object message, string title = null)
        {
            return ShowMessageBox(message, title ?? SaveChangesTitle, AxMessageBoxButtons.SaveDiscardCancel, AxMessageBoxIcon.None);
        }

        /// <summary>
        /// Either OK or Yes counts as acceptance, so one call serves both YesNo and OKCancel.
        /// </summary>
        public static bool qq5f(object message, object title, AxMessageBoxButtons buttons)
        {
            AxDialogResult result = ShowMessageBox(message, (string)title, buttons, AxMessageBoxIcon.None);
            return result == AxDialogResult.Yes || result == AxDialogResult.OK;
        }

        /// <summary>
        /// Shows the message with the continue prompt under it; true when the user picks OK.
        /// </summary>
        public static bool Eq5T(object message)
        {
            return ShowMessageBox(string.Concat((string)message, "\n\n", ContinuePrompt), ContinueTitle, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.None) == AxDialogResult.OK;
        }

        public static void fq5Z(object message, string title = null)
        {
            ShowMessageBox(message, title ?? WarningTitle, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        public static void bq5P(object message)
        {
            ShowMessageBox(message, InformationTitle, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        /// <summary>
        /// Unlike bq5P, this takes the title and shows the Asterisk icon.
        /// </summary>
        public static void oq5W(object message, object title)
        {
            ShowMessageBox(message, (string)title, AxMessageBoxButtons.OK, AxMessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The message must be a string or null; any other type throws InvalidCastException.
        /// </summary>
        private static AxDialogResult ShowMessageBox(object message, string title = "", AxMessageBoxButtons buttons = AxMessageBoxButtons.OK, AxMessageBoxIcon icon = AxMessageBoxIcon.None)
        {
            return services.kFRq((string)message, title, buttons, icon);
        }

        public static void eq5M()
        {
            Profiling.Profiler.Begin();
        }

        /// <summary>
        /// When flag is false this returns null, so callers should use a null-tolerant using block
        /// or check the result.
        /// </summary>
        public static IDisposable Time(string category = "", bool flag = true, params object[] p)
        {
            if (!flag)
            {
                return null;
            }
            return Profiling.Profiler.Time(category, p);
        }

        public static void sq5H()
        {
            Profiling.Profiler.Report();
        }
    }
}
