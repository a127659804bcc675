/*
 * Writes timestamped, HTML-tagged log lines to the console, keeps a stack of named logs and the
 * page currently running, records each page's elapsed time under the log open at that moment, and
 * marks pages with macOS kdebug signposts. LogBlock and BeginLog push a name and reset its timing
 * list. PageBlock, run inside an open log, sets currentPage, wraps the action in a signpost and
 * stopwatch, and on success adds the time to the list of the log on top of the stack. Quit reports
 * the page or error in progress, ends every open log and then kills the process. The other
 * namespaces add JsonWriter helpers and an options class for an OverridableAction.
 */
using Quaratia.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Logging {
    /// <summary>
    /// Class containing various logging methods.
    /// </summary>
    public abstract class RPProcess {
        /// <summary>
        /// Stack containing the names of the logs that are currently open.
        /// </summary>
        static readonly Stack<string> logStack = new Stack<string>();
        /// <summary>
        /// String containing the name of the page that is currently being processed.
        /// </summary>
        static string currentPage;
        /// <summary>
        /// Dictionary containing, for each log, the amount of time required to process the pages run inside it.
        /// </summary>
        static Dictionary<string, List<(string, double)>> pageTimes = new Dictionary<string, List<(string, double)>>();
        /// <summary>
        /// Values indicating what color signpost should be used.
        /// </summary>
        public enum SignPostColor : int {
            /// <summary>
            /// NameBased is -1, so it never equals a real color. GetSignpost replaces it with one
            /// of the five colors 0 to 4.
            /// </summary>
            NameBased = -1,
            Blue = 0,
            Green = 1,
            Purple = 2,
            Orange = 3,
            Red = 4
        }
        /// <summary>
        /// BeginSignpost and EndSignpost derive the code from the same key, so a start and its end
        /// carry the same code and color.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("/usr/lib/libSystem.dylib", EntryPoint = "kdebug_signpost_start")]
        public static extern int SignpostStart(uint code, UInt64 arg1, UInt64 arg2, UInt64 arg3, SignPostColor color);
        [System.Runtime.InteropServices.DllImport("/usr/lib/libSystem.dylib", EntryPoint = "kdebug_signpost_end")]
        public static extern int SignpostEnd(uint code, UInt64 arg1, UInt64 arg2, UInt64 arg3, SignPostColor color);
        [System.Runtime.InteropServices.DllImport("/usr/lib/libSystem.dylib", EntryPoint = "kdebug_signpost")]
        public static extern void Signpost(uint code, nuint arg1 = 0, nuint arg2 = 0, nuint arg3 = 0, nuint arg4 = 0);
        static (UInt16, SignPostColor) GetSignpost(object key, SignPostColor color) {
            // The hash is cast to UInt32 before the modulo, so a negative hash still gives a code
            // in 0..0x3ffe, which fits the UInt16 cast. A null key gives 0. For example, a hash of
            // 74565 gives 74565 % 16383 = 9033.
            var code = key != null ? (UInt32)key.GetHashCode() % 0x3fff : 0;
            // A derived color depends only on the code, so one key always gets one color. Code
            // 9033 gives 9033 % 5 = 3, which is Orange.
            color = color == SignPostColor.NameBased ? (SignPostColor)(code % 5) : color;
            return ((UInt16)code, color);
        }
        public static void BeginSignpost(object key, SignPostColor color = SignPostColor.NameBased) {
            // When OXk.DebugSettings.GetOption12() is false, no native call is made.
            if (OXk.DebugSettings.GetOption12()) {
                var signpost = GetSignpost(key, color);
                SignpostStart((UInt16)signpost.Item1, 0, 0, 0, signpost.Item2);
            }
        }
        public static void EndSignpost(object key, SignPostColor color = SignPostColor.NameBased) {
            if (OXk.DebugSettings.GetOption12()) {
                var signpost = GetSignpost(key, color);
                SignpostEnd((UInt16)signpost.Item1, 0, 0, 0, signpost.Item2);
            }
        }
        /// <summary>
        /// Only offset.Hours is used, so the minutes of the offset are dropped. PadRight fills the
        /// zone out to five characters: +9 hours gives "+0900" and -5 hours gives "-0500".
        /// </summary>
        static string FormatTime(DateTime time) {
            var offset = TimeZone.CurrentTimeZone.GetUtcOffset(time);
            // A zero offset takes this branch and gives "+0000".
            if (offset.Hours >= 0) {
                var zone = "+" + offset.Hours.ToString().PadLeft(2, '0');
                return time.ToString("yyyy/MM/dd HH:mm:ss.fff" + zone.PadRight(5, '0'));
            } else {
                // The hours are negated so that PadLeft pads only digits and the sign is written
                // once.
                var hours = offset.Hours * -1;
                var zone = "-" + hours.ToString().PadLeft(2, '0');
                return time.ToString("yyyy/MM/dd HH:mm:ss.fff" + zone.PadRight(5, '0'));
            }
        }
        /// <summary>
        /// The name is the prefix followed by the current UTC time in the current culture's default
        /// format.
        /// </summary>
        static string GetRunnerName() => $"RPRUNNER{DateTime.UtcNow}";
        /// <summary>
        /// No output is written unless OXk.DebugSettings.I2kc() is true. The format is cast to
        /// string, so any other type throws InvalidCastException.
        /// </summary>
        static void Log(object format, params object[] args) {
            if (!OXk.DebugSettings.I2kc())
                return;
            Console.Out.WriteLine("[{0}] {1}", FormatTime(DateTime.Now), string.Format((string)format, args));
        }
        static void LogRaw(object format, params object[] args) {
            if (!OXk.DebugSettings.I2kc())
                return;
            Console.Out.WriteLine("{0}", string.Format((string)format, args));
        }
        /// <summary>
        /// Newlines become literal \n and \r so each entry stays on one console line. Angle
        /// brackets are escaped first, and then the three allowed tags (br and the red font open
        /// and close) are turned back. For example, "a&lt;b&gt;\n" becomes "a&amp;lt;b&amp;gt;\n".
        /// </summary>
        static string Escape(object text) => ((string)text).Replace("\n", "\\n").Replace("\r", "\\r").Replace("<", "&lt;").Replace(">", "&gt;").Replace("&lt;br/&gt;", "<br/>").Replace("&lt;font color='red'&gt;", "<font color='red'>").Replace("&lt;/font&gt;", "</font>");
        public static void Message(object format, params object[] args) {
            var line = Escape(string.Format((string)format, args));
            // The escaped text is passed as an argument, not as a format, so braces in the message
            // are not parsed a second time.
            Log("{0}", new object[] { line });
        }
        public static void Error(object format, params object[] args) {
            var text = Escape(string.Format((string)format, args));
            Log("<font color='red'>[{0}]</font>", new object[] { text });
        }
        /// <summary>
        /// Opening a name that already has timings replaces its list, so times recorded under an
        /// earlier log of the same name are lost.
        /// </summary>
        public static void BeginLog(object name) {
            logStack.Push((string)name);
            if (pageTimes.ContainsKey((string)name))
                pageTimes.Remove((string)name);
            pageTimes[(string)name] = new List<(string, double)>();
            Log("<font color='blue'>START</font>: {0}", new object[] { name });
        }
        public static void EndLog(object name) {
            // The top of the stack is popped whatever name is passed. A mismatch is only reported.
            // With an empty stack nothing is popped, but END is still logged. pageTimes is left as
            // it is.
            if (!FHt.jHD.IsEmpty(logStack)) {
                var started = logStack.Pop();
                if (started != (string)name) {
                    Message("End Log {0} but start log is {1}", name, started);
                }
            }
            Log("<font color='blue'>END</font>: {0}", new object[] { name });
        }
        public static void BeginPage(object page) {
            // Only one page is held, so a nested BeginPage replaces the outer page's name.
            currentPage = (string)page;
            Log("<font color='blue'>PAGE</font>: {0} {1}", new object[] { page, "START" });
        }
        /// <summary>
        /// currentPage is cleared even on a mismatch, so a later Quit sees no page in progress.
        /// </summary>
        static void CheckPage(object page) {
            if (currentPage != (string)page) {
                Message("Page FAIL {0} but is {1}", page, currentPage);
            }
            currentPage = null;
        }
        public static void EndPage(object page, long elapsed = -1) {
            CheckPage(page);
            // An elapsed time of zero or less, including the default of -1, takes the FAIL branch.
            if(elapsed > 0)
                Log("<font color='blue'>PAGE</font>: {0} DONE  {1}ms", new object[] { page, elapsed });
            else
                Log("<font color='blue'>PAGE</font>: {0} FAIL ", new object[] { page });
        }
        public static void FailPage(object page, object message, object exception) {
            CheckPage(page);
            // The page name appears twice through {0}. The message and the text from zXg.RXS.T2dI
            // are escaped, so their newlines show as \n.
            Log("<font color='red'>PAGE</font>: {0} FAIL {1}\n{0} STACKTRACE\n=================\n{2}=================", new object[] { page, Escape(message), Escape(zXg.RXS.T2dI(exception)) });
        }
        /// <summary>
        /// The finally block runs EndLog even when the action throws, so the push from BeginLog is
        /// always matched by a pop. The action must be an Action, or the cast throws.
        /// </summary>
        public static void LogBlock(object name, object action) {
            try {
                BeginLog(name);
                ((Action)action)();
            } finally {
                EndLog(name);
            }
        }
        public static void PageBlock(object page, object action) {
            var stopwatch = new Stopwatch();
            // The flag lets the finally block choose between the FAIL line and the timed DONE
            // line.
            var error = false;
            try {
                BeginPage(page);
                // The signpost is keyed by the page object, so EndSignpost in the finally block
                // closes the same interval on both success and failure.
                BeginSignpost(page);
                stopwatch.Start();
                ((Action)action)();
                stopwatch.Stop();
            } catch (Exception ex) {
                error = true;
                FailPage(page, ex.Message, ex);
                // The rethrow keeps the original stack trace, and the finally block still ends the
                // signpost and the page.
                throw;
            } finally {
                EndSignpost(page);
                if (error) {
                    EndPage(page);
                } else {
                    EndPage(page, stopwatch.ElapsedMilliseconds);
                    // Fractional milliseconds are stored under the log now on top of the stack.
                    // Peek on an empty Stack throws InvalidOperationException, so a PageBlock
                    // needs an enclosing BeginLog or LogBlock.
                    pageTimes[logStack.Peek()].Add(((string)page, stopwatch.Elapsed.TotalMilliseconds));
                }
            }
        }
        /// <summary>
        /// Trace output has no timestamp and is not escaped.
        /// </summary>
        public static void Trace(object name, object value) {
            LogRaw("{0} :: {1}", new object[] { name, value });
        }
        /// <summary>
        /// This writes the same marker as PushIndent.
        /// </summary>
        public static void IncreaseIndent(object name) {
            LogRaw("{0} <indent+>", new object[] { name });
        }
        public static void PushIndent(object name) {
            LogRaw("{0} <indent+>", new object[] { name });
        }
        public static void PopIndent(object name) {
            LogRaw("{0} <indent->", new object[] { name });
        }
        /// <summary>
        /// PopIndent sits in the finally block, so the closing marker is written even if the action
        /// throws.
        /// </summary>
        public static void Indented(object name, object action) {
            try {
                PushIndent(name);
                ((Action)action)();
            } finally {
                PopIndent(name);
            }
        }
        /// <summary>
        /// When OXk.DebugSettings.I2kc() is false, Quit returns at once and the process is not
        /// killed.
        /// </summary>
        public static void Quit(Exception ex = null, string message = null) {
            if (!OXk.DebugSettings.I2kc())
                return;
            // A page in progress takes precedence over ex, and ex takes precedence over message.
            // When a page is open, message is not used.
            if (currentPage != null) {
                Message("INPAGE:" + currentPage);
                if (ex != null) {
                    FailPage(currentPage, ex.Message, ex);
                } else {
                    // A placeholder exception gives FailPage something to format when no exception
                    // was passed.
                    FailPage(currentPage, "ex = null", new Exception("ex = null"));
                }
            } else if (ex != null) {
                Error(zXg.RXS.T2dI(ex));
            } else if (message != null) {
                Error(message);
            }
            if (!FHt.jHD.IsEmpty(logStack)) {
                Message("closing open logs");
                while (!FHt.jHD.IsEmpty(logStack)) {
                    // Each EndLog pops one entry, so the loop ends. Passing Peek means the name
                    // always matches and no mismatch message is written.
                    EndLog(logStack.Peek());
                }
            }
            // The process is killed only after the END lines for open logs have been written.
            Process.GetCurrentProcess().Kill();
        }
    }
}
namespace JsonHelpers {
    /// <summary>
    /// Class containing extension methods for <see cref="JsonWriter" />.
    /// </summary>
    public static class JsonWriterExtensions {
        /// <summary>
        /// The start of the object is written at once. The returned object holds a lambda that
        /// writes the matching end.
        /// </summary>
        public static IDisposable BeginObject(this object target) {
            JsonWriter writer = (JsonWriter)target;
            writer.WriteStartObject();
            return new Disposal.DisposableAction(new gHU.FHJ(() => {
                writer.WriteEndObject();
            }), null);
        }
        public static IDisposable BeginArray(this object target) {
            JsonWriter writer = (JsonWriter)target;
            writer.WriteStartArray();
            return new Disposal.DisposableAction(new gHU.FHJ(() => {
                writer.WriteEndArray();
            }), null);
        }
        /// <summary>
        /// A null value writes nothing unless writeNull is true, in which case the property is
        /// written with a JSON null.
        /// </summary>
        public static void WriteString(this object target, object name, object text, bool writeNull = false) {
            JsonWriter writer = (JsonWriter)target;
            string propertyName = (string)name;
            string value = (string)text;
            if(value != null) {
                writer.WritePropertyName(propertyName);
                writer.WriteValue(value);
            } else if(writeNull) {
                writer.WritePropertyName(propertyName);
                writer.WriteValue(value);
            }
        }
        /// <summary>
        /// The property is always written, since an int cannot be null.
        /// </summary>
        public static void WriteInt(this object target, object name, int number) {
            JsonWriter writer = (JsonWriter)target;
            string propertyName = (string)name;
            int value = (int)number;
            writer.WritePropertyName(propertyName);
            writer.WriteValue(value);
        }
        public static void WriteLong(this object target, object name, long number) {
            JsonWriter writer = (JsonWriter)target;
            string propertyName = (string)name;
            long value = (long)number;
            writer.WritePropertyName(propertyName);
            writer.WriteValue(value);
        }
    }
}
namespace Interactions {
    /// <summary>
    /// Options for an <see cref="OverridableAction"/>.
    /// </summary>
    public class OverrideOptions {
        /// <summary>
        /// All four fields are readonly and set only in the constructor.
        /// </summary>
        public readonly OverridableAction Action;
        public readonly int Delay;
        public readonly bool Highlight;
        public readonly bool WaitForHover;
        /// <summary>
        /// Value indicating whether an <see cref="OverridableAction.Override"/> action should be
        /// taken.
        /// </summary>
        public bool Override => this.Action == OverridableAction.Override;
        /// <summary>
        /// Value indicating whether a <see cref="OverridableAction.Disable"/> action should be
        /// taken.
        /// </summary>
        public bool Disable => this.Action == OverridableAction.Disable;
        /// <summary>
        /// Value indicating whether an <see cref="OverridableAction.Enable"/> action should be
        /// taken.
        /// </summary>
        public bool Enable => this.Action == OverridableAction.Enable;
        /// <summary>
        /// Value indicating whether an <see cref="OverridableAction.Reset"/> or 
        /// <see cref="OverridableAction.HardReset"/> action should be taken.
        /// </summary>
        public bool Reset {
            // Reset is true for both Reset and HardReset, so a HardReset makes both Reset and
            // IsHardReset() true.
            get {
                if(this.Action == OverridableAction.Reset) {
                    return true;
                }
                return this.Action == OverridableAction.HardReset;
            }
        }
        /// <summary>
        /// Value indicating whether a <see cref="OverridableAction.HardReset"/> action should be
        /// taken.
        /// </summary>
        public bool IsHardReset() => this.Action == OverridableAction.HardReset;
        /// <summary>
        /// Initializes this class.
        /// </summary>
        public OverrideOptions(OverridableAction action, int delay, bool highlight = false, bool waitForHover = true) {
            // By default highlight is false and waitForHover is true.
            this.Action = action;
            Delay = delay;
            this.Highlight = highlight;
            this.WaitForHover = waitForHover;
        }

        // Build B's callers know the members below by these names: K2nr is the layer the
        // action applies to (the Delay field), s2nj whether a disabled layer's values are dropped
        // (Highlight), K2n7 whether the action is passed on to contained objects (WaitForHover).

        public int K2nr => this.Delay;

        public bool s2nj => this.Highlight;

        public bool K2n7 => this.WaitForHover;

        /// <summary>
        /// C2Y8 returns the same result as IsHardReset(): true only for HardReset.
        /// </summary>
        public bool C2Y8() => this.IsHardReset();
    }
}
