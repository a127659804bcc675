using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;

namespace B12G
{
    /// <summary>
    /// Build A's application services: the platform services object and the providers it hands
    /// out, the system information, timers, text measuring, temporary folders, the keyboard state,
    /// message boxes and the profiler. The same class as build C's AppRuntime.AppHost and build
    /// B's B7o.O78.
    /// </summary>
    public abstract class C123
    {
        private static readonly Random random;

        private static int directoryCounter;

        private static lUbR.LUbC services;

        private static y1l8.k1l4 storage;

        private static gUig.yUir assets;

        private static string[] commandLineArgs;

        private static object messageBoxInvoker;

        /// <summary>
        /// Caption that callers pass as the title of their own question boxes.
        /// </summary>
        public static readonly string P1pu;

        /// <summary>
        /// Error text for a project file that cannot be locked for writing.
        /// </summary>
        public static readonly string i1pe;

        private static readonly string QuestionTitle;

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
        static C123()
        {
            random = new Random((int)DateTime.Now.Ticks);
            directoryCounter = 1;
            P1pu = AIVB.sIVi.UIVh("STR_PRODUCT_NAME");
            QuestionTitle = AIVB.sIVi.UIVh("STR_CONFIRM_TITLE");
            SaveChangesTitle = AIVB.sIVi.UIVh("STR_SAVE_CHANGES_TITLE");
            ContinueTitle = AIVB.sIVi.UIVh("STR_CONTINUE_TITLE");
            ContinuePrompt = AIVB.sIVi.UIVh("STR_CONTINUE_PROMPT");
            WarningTitle = AIVB.sIVi.UIVh("STR_NOTICE_TITLE");
            InformationTitle = AIVB.sIVi.UIVh("STR_MESSAGE_TITLE");
        }

        /// <summary>
        /// The platform services object (NqIa.jqIl on Windows); null until Initialize has run.
        /// </summary>
        public static lUbR.LUbC O127()
        {
            return services;
        }

        /// <summary>
        /// The storage paths (data, settings and temporary folders) the services own, kept from
        /// Initialize.
        /// </summary>
        public static y1l8.k1l4 n12P()
        {
            return storage;
        }

        /// <summary>
        /// The application's look (fonts, colours and control metrics) the services own, kept from
        /// Initialize.
        /// </summary>
        public static gUig.yUir v128()
        {
            return assets;
        }

        /// <summary>
        /// The image services: creating, scaling, cropping and loading images and their graphics.
        /// </summary>
        public static UAky.SAkI D1px()
        {
            return services.NL2o();
        }

        /// <summary>
        /// The platform's conventions: which modifier keys do what and how shortcuts are shown.
        /// </summary>
        public static xUTo.yUTh D1pg()
        {
            return services.QL2n();
        }

        /// <summary>
        /// The system information (operating system, fonts, mouse metrics, proxy); null until
        /// SetInformation has run, since Initialize does not set it.
        /// </summary>
        public static IAppInformation Information { get; private set; }

        public static void SetInformation(object a)
        {
            Information = (IAppInformation)a;
        }

        /// <summary>
        /// The argument must be the platform services object; the cast throws InvalidCastException
        /// for anything else, before anything is set.
        /// </summary>
        public static void Initialize(object a)
        {
            services = (lUbR.LUbC)a;
            storage = services.HL2Q();
            assets = services.mL20();
            // If the current culture's OEM code page has no encoding, zip entry names fall back to
            // code page 850 so the zip library can still read and write archives.
            try
            {
                Encoding.GetEncoding(Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage);
            }
            catch
            {
                ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = 850;
            }
        }

        /// <summary>
        /// Lets pending window messages run.
        /// </summary>
        public static void a12d()
        {
            services.TLu8();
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
        public static zUR5.xURP h12m(double amt, bool repeat, EventHandler f, string name, bool onStart = false)
        {
            zUR5.xURP timer = services.JLpI(name);
            timer.bFxM((int)amt);
            timer.BFxs(repeat);
            timer.sFxq(f);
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
        public static global::Geometry.Size2D I12h(object a, object b, LineHeightOptions c, double d = 10000.0, bool e = true)
        {
            return T12Q(new T1Db.CompositeTextSpan((string)a, (FontServices.FontSpec)b, KABK.fABu.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None), c).Layout(d, e).Size;
        }

        /// <summary>
        /// Lays out a rich text with no text properties of its own.
        /// </summary>
        public static TextRendering.TextRendererBase g12o(object a, LineHeightOptions b)
        {
            return services.hL2k(new T1Db.CompositeTextSpan((c17M.P17A)a, (VMcZ.XMcX)null), b);
        }

        public static TextRendering.TextRendererBase T12Q(object a, LineHeightOptions b)
        {
            return services.hL2k((T1Db.CompositeTextSpan)a, b);
        }

        /// <summary>
        /// Falls back to the storage's temporary folder when no parent is given, and retries until
        /// a name not already on disk is found.
        /// </summary>
        public static string s12f(string a = null)
        {
            if (a == null)
            {
                a = storage.AppTemporaryPath;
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

        public static bool M1pI()
        {
            return AxKeysExtensions.HasShiftKey(services.UL2D());
        }

        public static bool B1pc()
        {
            return AxKeysExtensions.HasControlKey(services.UL2D());
        }

        public static bool C1p1()
        {
            return AxKeysExtensions.HasAltKey(services.UL2D());
        }

        /// <summary>
        /// Control is checked first, so Shift is read only when Control is up.
        /// </summary>
        public static bool t1pO()
        {
            return B1pc() || M1pI();
        }

        public static bool D12v(AxKeys key)
        {
            return AxKeysExtensions.KeyCombination(services.UL2D(), key);
        }

        public static string[] e1pM()
        {
            return commandLineArgs;
        }

        /// <summary>
        /// Needs SetInformation to have been called; Initialize does not set Information.
        /// </summary>
        public static OS G1pF()
        {
            return Information.oLJQ();
        }

        public static bool d1pT()
        {
            return PlatformEnumExtensions.X16b(Information.oLJQ());
        }

        public static bool j1p9()
        {
            return PlatformEnumExtensions.U16i(Information.oLJQ());
        }

        /// <summary>
        /// The form that message boxes are shown over, or null.
        /// </summary>
        public static object C1pb()
        {
            return messageBoxInvoker;
        }

        public static void l1pi(object value)
        {
            messageBoxInvoker = value;
        }

        /// <summary>
        /// Only Yes counts as agreement; No or closing the box gives false.
        /// </summary>
        public static bool S12e(object message, string title = null)
        {
            return ShowMessageBox(message, title ?? QuestionTitle, AxMessageBoxButtons.YesNo, AxMessageBoxIcon.None) == AxDialogResult.Yes;
        }

        /// <summary>
        /// Returns the raw result so callers can tell save, discard and cancel apart.
        /// </summary>
        public static AxDialogResult Q120(object message, string title = null)
        {
            return ShowMessageBox(message, title ?? SaveChangesTitle, AxMessageBoxButtons.SaveDiscardCancel, AxMessageBoxIcon.None);
        }

        public static bool ShowMessage(object message, string title = null)
        {
            return ShowMessageBox(message, title ?? InformationTitle, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.None) == AxDialogResult.OK;
        }

        /// <summary>
        /// Either OK or Yes counts as acceptance, so one call serves both YesNo and OKCancel.
        /// </summary>
        public static bool Q12W(object message, object title, AxMessageBoxButtons buttons)
        {
            AxDialogResult result = ShowMessageBox(message, (string)title, buttons, AxMessageBoxIcon.None);
            return result == AxDialogResult.Yes || result == AxDialogResult.OK;
        }

        /// <summary>
        /// Shows the message with the continue prompt under it; true when the user picks OK.
        /// </summary>
        public static bool y12X(object message)
        {
            return ShowMessageBox(string.Concat((string)message, "\n\n", ContinuePrompt), ContinueTitle, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.None) == AxDialogResult.OK;
        }

        public static void X12Z(object message, string title = null)
        {
            ShowMessageBox(message, title ?? WarningTitle, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        public static void u12S(object message)
        {
            ShowMessageBox(message, InformationTitle, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        /// <summary>
        /// Unlike u12S, this takes the title and shows the Asterisk icon.
        /// </summary>
        public static void o12u(object message, object title)
        {
            ShowMessageBox(message, (string)title, AxMessageBoxButtons.OK, AxMessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The message must be a string or null; any other type throws InvalidCastException.
        /// </summary>
        private static AxDialogResult ShowMessageBox(object message, string title = "", AxMessageBoxButtons buttons = AxMessageBoxButtons.OK, AxMessageBoxIcon icon = AxMessageBoxIcon.None)
        {
            return services.aL26((string)message, title, buttons, icon);
        }

        /// <summary>
        /// Starts a profiling run: the collected timings are cleared.
        /// </summary>
        public static void n12l()
        {
            Profiling.Profiler.Reset();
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

        /// <summary>
        /// Ends a profiling run with the report of the collected timings.
        /// </summary>
        public static void A12k()
        {
            Profiling.Profiler.CreateReport();
        }
    }
}
