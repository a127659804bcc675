/*
 * Wraps actions in timing and trace logs, with optional macOS kdebug signposts, and can shut the
 * process down on a crash. CatchPoint opens a named profile on a stack of labels. ProfilerStart
 * calls inside it time an action and add a (label, ms) entry to the list of the profile on top of
 * that stack. Console logging is gated by DebugSettings.Switch9 and signposts by Switch12.
 * CrashIfPatchMessage reports the running label or the exception, ends each open profile and kills
 * the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace WVZH
{
    // profiling utils
    public abstract class gVZ9
    {
        /// <summary>
        /// NameBased is replaced by one of the five real colours in PrepareSignPostArgs before
        /// signpost_start and signpost_end make the native call.
        /// </summary>
        public enum SignPostColor
        {
            NameBased = -1,
            Blue = 0,
            Green = 1,
            Purple = 2,
            Orange = 3,
            Red = 4
        }

        [DllImport("/usr/lib/libSystem.dylib")]
        public static extern int kdebug_signpost_start(uint code, ulong arg1, ulong arg2, ulong arg3, SignPostColor color);

        [DllImport("/usr/lib/libSystem.dylib")]
        public static extern int kdebug_signpost_end(uint code, ulong arg1, ulong arg2, ulong arg3, SignPostColor color);

        [DllImport("/usr/lib/libSystem.dylib")]
        public static extern void kdebug_signpost(uint code, nuint p1 = default, nuint p2 = default, nuint p3 = default, nuint p4 = default);

        /// <summary>
        /// Maps any object to a code below 16383 by its hash, with null giving 0, and resolves
        /// NameBased to colour code % 5, so equal labels keep one colour. For example, hash -1
        /// becomes 4294967295 unchecked, which gives code 15 and colour 0 (Blue); hash 16390 gives
        /// code 7 and colour 2 (Purple).
        /// </summary>
        static (ushort, SignPostColor) PrepareSignPostArgs(object a, SignPostColor b)
        {
            // NOTE: sign posts are easier to read with 5 colors in a round robins fashion.
            var code = a != default ? unchecked((uint)a.GetHashCode()) % 16383u : 0u;
            b = b == SignPostColor.NameBased ? (SignPostColor)(int)(code % 5u) : b;
            // The code is always below 16383, so the ushort cast keeps its value.
            return ((ushort)code, b);
        }

        public static void signpost_start(object a, SignPostColor b = SignPostColor.NameBased)
        {
            // Returns before any native call unless Switch12 is on.
            if (!DebugTools.DebugSettings.Switch12)
                return;
            var (code, color) = PrepareSignPostArgs(a, b);
            kdebug_signpost_start(code, 0, 0, 0, color);
        }

        public static void signpost_end(object a, SignPostColor b = SignPostColor.NameBased)
        {
            if (!DebugTools.DebugSettings.Switch12)
                return;
            // Derives the same code and colour as signpost_start for the same label, so the start
            // and end signposts match in the trace.
            var (code, color) = PrepareSignPostArgs(a, b);
            kdebug_signpost_end(code, 0, 0, 0, color);
        }

        /// <summary>
        /// Builds a suffix from the local zone's whole-hour offset: a sign, two digits, then zeros
        /// up to five characters, e.g. UTC-5 gives "-05" and then "-0500". Minutes of the offset
        /// are not used.
        /// </summary>
        static string GetCurrentTimeOffset(DateTime date)
        {
            var offset = TimeZone.CurrentTimeZone.GetUtcOffset(date);

            var s = "";
            int h;

            // The hours are made positive so the sign comes only from s.
            if (offset.Hours < 0)
            {
                h = offset.Hours * -1;
                s = "-";
            }
            else
            {
                h = offset.Hours;
                s = "+";
            }

            s += h.ToString().PadLeft(2, '0');

            return date.ToString("o" + s.PadRight(5, '0'));
        }

        static string Now()
        {
            return string.Format("{0:o}", DateTime.UtcNow);
        }

        /// <summary>
        /// Prefixes each line with a local timestamp; a is cast to string and used as the format,
        /// so its placeholders must match args.
        /// </summary>
        static void Print(object a, params object[] args)
        {
            if (!DebugTools.DebugSettings.Switch9)
                return;
            Console.Out.WriteLine("{0} - {1}", GetCurrentTimeOffset(DateTime.Now), string.Format((string)a, args));
        }

        /// <summary>
        /// Uses the same gate as Print but writes no timestamp; the Patch and profile_f trace calls
        /// go through it.
        /// </summary>
        static void console_print(object a, params object[] args)
        {
            if (!DebugTools.DebugSettings.Switch9)
                return;
            Console.Out.WriteLine(string.Format((string)a, args));
        }

        /// <summary>
        /// Turns control characters and quotes into visible backslash sequences, so a message stays
        /// on one log line; a real newline becomes the two characters \n.
        /// </summary>
        static string Filter_Message(object a)
        {
            return ((string)a)
                .Replace("\t", "\\t")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n")
                .Replace("\'", "\\'")
                .Replace("\"", "\\\"")
                .Replace("\0", "\\0");
        }

        public static void Message(object format, params object[] args)
        {
            // The text is formatted before escaping and passed as the argument to "{0}", so braces
            // inside the message are not parsed a second time.
            var message = Filter_Message(string.Format((string)format, args));
            Print("{0}", message);
        }

        public static void Profile_Message(object format, params object[] args)
        {
            var message = Filter_Message(string.Format((string)format, args));
            Print("PROFILER: {0}", message);
        }


        /// <summary>
        /// Labels of open ProfileStart calls, with the innermost on top.
        /// </summary>
        static readonly Stack<string> profilings = new Stack<string>();
        /// <summary>
        /// Label of the ProfilerStart call that is running; a nested call overwrites it.
        /// </summary>
        static string profilingLabel;
        /// <summary>
        /// For each profile label, the (label, ms) entries timed inside it.
        /// </summary>
        static Dictionary<string, List<(string, double)>> profilers = new Dictionary<string, List<(string, double)>>();


        public static void ProfileStart(object a)
        {
            // Starting a label again discards its earlier timings and pushes the label a second
            // time.
            if (profilers.ContainsKey((string)a))
            {
                profilers.Remove((string)a);
            }
            profilers[(string)a] = new List<(string, double)>();
            profilings.Push((string)a);
            Print("Start profiling {0}", a);
        }

        public static void profile_end(object a)
        {
            // Pops even when the top is a different label, so a mismatch is logged but the stack
            // still shrinks by one; on an empty stack only the end line is printed.
            if (!eVaz.mVap.IsEmpty(profilings))
            {
                var b = profilings.Pop();
                if (b != (string)a)
                {
                    Message("Error in profiling {0}, popping a different profile {1}", a, b);
                }
            }
            Print("End profiling {0}", a);
        }

        public static void profile_enter(object a)
        {
            profilingLabel = (string)a;
            Print("Enter profiling {0} ({1})", a, "label");
        }

        static void profile_depart(object a)
        {
            // Checks that the label being closed is the one profile_enter set, then clears it.
            if (profilingLabel != (string)a)
            {
                Message("Error in profiling {0}, label not in place {1}", a, profilingLabel);
            }
            profilingLabel = null;
        }

        public static void profile(object a, long b = -1)
        {
            profile_depart(a);
            // A value of 0 or -1 takes the error branch. ElapsedMilliseconds counts whole
            // milliseconds, so a run under 1 ms lands there too.
            if (b > 0)
            {
                Print("Finished profiling '{0}' within {1}ms", a, b);
            }
            else
            {
                Print("Error in profiling {0}, no time reference", a);
            }
        }

        public static void profile(object a, object b, object c)
        {
            profile_depart(a);
            Print("Exception in {0} - {1} {2}", a, Filter_Message(b), Filter_Message(nIy6.ExceptionExtensions.ToDetailedString(c)));
        }

        /// <summary>
        /// Runs b, which must be an Action, inside a named profile and ends the profile even if b
        /// throws, keeping the stack balanced.
        /// </summary>
        public static void CatchPoint(object a, object b)
        {
            try
            {
                ProfileStart(a);
                ((Action)b).Invoke();
            }
            finally
            {
                profile_end(a);
            }
        }

        public static void ProfilerStart(object a, object b)
        {
            var timer = new Stopwatch();
            // Tells the finally block whether the catch already reported a failure, so only runs
            // that succeed are timed and recorded.
            var throw_late = false;
            try
            {
                profile_enter(a);
                signpost_start(a, SignPostColor.NameBased);
                timer.Start();
                ((Action)b).Invoke();
                timer.Stop();
            }
            catch (Exception e)
            {
                throw_late = true;
                profile(a, e.Message, e);
                throw;
            }
            finally
            {
                // Runs in finally, so the signpost interval is closed even when b throws.
                signpost_end(a, SignPostColor.NameBased);

                if (throw_late)
                    profile(a, -1L);
                else
                {
                    profile(a, timer.ElapsedMilliseconds);
                    // Adds the entry to the profile on top of the stack, so this needs an
                    // enclosing ProfileStart; Peek on an empty Stack throws
                    // InvalidOperationException.
                    profilers[profilings.Peek()].Add(((string)a, timer.Elapsed.TotalMilliseconds));
                }
            }
        }

        public static void PatchEnter(object a, object b)
        {
            console_print("Enter {0} from {1}", a, b);
        }

        public static void PatchDepart(object a)
        {
            console_print("Depart {0}", a);
        }

        public static void profile_f_start(object a)
        {
            console_print("Start {0}", a);
        }

        public static void profile_f_end(object a)
        {
            console_print("End {0}", a);
        }

        /// <summary>
        /// Like CatchPoint, but it only prints start and end lines and keeps no state.
        /// </summary>
        public static void profile_f(object a, object b)
        {
            try
            {
                profile_f_start(a);
                ((Action)b).Invoke();
            }
            finally
            {
                profile_f_end(a);
            }
        }

        public static void CrashIfPatchMessage(System.Exception a = null, string b = null)
        {
            // When Switch9 is off this returns at once, so there is no logging and no kill.
            if (!DebugTools.DebugSettings.Switch9)
                return;

            // A set label means a ProfilerStart call was running, so the crash is reported against
            // it; without an exception, a new one labelled "User Generated Crash" is reported.
            if (profilingLabel != null)
            {
                Message("Crash while profiling " + profilingLabel);
                if (a is not null)
                {
                    profile(profilingLabel, a.Message, a);
                }
                else
                {
                    profile(profilingLabel, "User Generated Crash", new Exception("User Generated Crash"));
                }
            }
            else if (a is not null)
            {
                Profile_Message(nIy6.ExceptionExtensions.ToDetailedString(a));
            }
            else if (b is not null)
            {
                Profile_Message(b);
            }

            if (!eVaz.mVap.IsEmpty(profilings))
            {
                Message("Closing open profiles");
            }

            // Each profile_end pops one label, so the loop ends once the stack is empty.
            while (!eVaz.mVap.IsEmpty(profilings))
            {
                profile_end(profilings.Peek());
            }

            // Kill ends the process, so no code after this call runs.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
