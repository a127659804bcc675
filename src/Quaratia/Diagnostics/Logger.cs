/*
 * Writes console log lines for named scopes, timed sections, tags and errors, and marks timed work
 * with macOS kdebug signposts. Scopes live on a shared static stack, and each open scope owns a
 * list of timing entries. Only one section is tracked at a time, through a single static field.
 * Timed is the main entry point: it opens a section and a signpost, runs the action, closes both,
 * and records the duration under the scope on top of the stack. Fatal flushes the section and
 * every open scope, then kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Config = a3j.f3C;
using ExceptionExt = Errors.ExceptionExtensions;

namespace Quaratia.Diagnostics
{
    public abstract class Logger
    {

        /// <summary>
        /// Names of open scopes, innermost on top; Timed reads the top entry to decide where a
        /// duration is stored.
        /// </summary>
        private static readonly Stack<string> scopes;

        /// <summary>
        /// Holds the one active section name, so sections do not nest; it is null when no section
        /// is open.
        /// </summary>
        private static string currentSection;

        /// <summary>
        /// Maps each scope name to (section name, elapsed milliseconds) entries. PushScope resets a
        /// name's list.
        /// </summary>
        private static Dictionary<string, List<(string message, double elapsedtime)>> timings;

        static Logger()
        {
            scopes = new Stack<string>();
            timings = new Dictionary<string, List<(string message, double elapsedtime)>>();
        }

        /// <summary>
        /// These three imports bind the kdebug signpost functions in libSystem. BeginSignpost and
        /// EndSignpost call them only when the development-dump setting is exactly true.
        /// </summary>
        [DllImport("/usr/lib/libSystem.dylib", EntryPoint = "kdebug_signpost_start")]
        public static extern int SignpostStart(uint code, ulong arg1, ulong arg2, ulong arg3, SignPostColor color);

        [DllImport("/usr/lib/libSystem.dylib", EntryPoint = "kdebug_signpost_end")]
        public static extern int SignpostEnd(uint code, ulong arg1, ulong arg2, ulong arg3, SignPostColor color);

        [DllImport("/usr/lib/libSystem.dylib", EntryPoint = "kdebug_signpost")]
        public static extern void Signpost(uint code, nuint arg1 = default(nuint), nuint arg2 = default(nuint), nuint arg3 = default(nuint), nuint arg4 = default(nuint));

        private static (ushort, SignPostColor) GetSignpostCode(object name, SignPostColor color)
        {
            // The hash is reduced modulo 16383, and a null name gives code 0. For example, a hash
            // of 20000 gives 20000 % 16383 = 3617.
            var code = (name == null) ? 0u : (uint)name.GetHashCode() % 16383u;
            // NameBased picks a color from the code: 3617 % 5 = 2, which is Purple. Any explicit
            // color is kept as given.
            color = ((color != SignPostColor.NameBased) ? color : ((SignPostColor)(int)(code % 5u)));
            return ((ushort)code, color);
        }

        public static void BeginSignpost(object name, SignPostColor color = SignPostColor.NameBased)
        {
            if (Config.IsDevelopmentDump is true)
            {
                var (ushort_, signPostColor_) = GetSignpostCode(name, color);
                SignpostStart(ushort_, 0uL, 0uL, 0uL, signPostColor_);
            }
        }

        public static void EndSignpost(object name, SignPostColor color = SignPostColor.NameBased)
        {
            if (Config.IsDevelopmentDump is true)
            {
                var (ushort_, signPostColor_) = GetSignpostCode(name, color);
                SignpostEnd(ushort_, 0uL, 0uL, 0uL, signPostColor_);
            }
        }

        private static string FormatTimestamp(DateTime time)
        {
            string str;
            // Only the Hours part of the UTC offset is used. A +05:30 offset prints as +0500.
            var timeSpan = TimeZone.CurrentTimeZone.GetUtcOffset(time);
            var num = timeSpan.Hours;
            if (num >= 0)
            {
                str = "+" + num.ToString().PadLeft(2, '0');
            }
            else
            {
                var num2 = num * -1;
                str = "-" + num2.ToString().PadLeft(2, '0');
            }
            // The sign and two digits are padded to five characters, so an offset of -5 becomes
            // "-0500". This is appended after "ss." as literal text in the format string.
            return time.ToString("yyyy-MM-ddTHH:mm:ss." + str.PadRight(5, '0'));
        }

        private static string FormatUtcNow()
        {
            // "hh" is the 12-hour clock, and no AM/PM marker is written.
            return $"[{DateTime.UtcNow:yyyy-MM-dd hh:mm:ss fff}]";
        }

        private static void WriteTimestamped(object format, params object[] args)
        {
            // A null setting counts as disabled, because `is true` matches only true.
            if (Config.IsLoggerEnabled is true)
            {
                Console.Out.WriteLine($"{FormatTimestamp(DateTime.Now)} {string.Format(format as string, args)}");
            }
        }

        private static void WriteRaw(object format, params object[] args)
        {
            if (Config.IsLoggerEnabled is true)
            {
                Console.Out.WriteLine($"{string.Format(format as string, args)}");
            }
        }

        private static string Escape(object text)
        {
            // The tilde replacements go through placeholder tokens and come back to tildes. After
            // that, < and > become &lt; and &gt;, so escaped text cannot contain the raw brackets
            // that tag lines use.
            return (text as string).Replace("~~", "hnC67VdQC0FUb1OYUO2BQRIQfUco4aoa").Replace("~", "LtKmt60MwSDzoba3Vf26srQxZrUz6MOP").Replace("hnC67VdQC0FUb1OYUO2BQRIQfUco4aoa", "~~").Replace("LtKmt60MwSDzoba3Vf26srQxZrUz6MOP", "~")
                .Replace("<", "&lt;").Replace(">", "&gt;");
        }

        public static void Message(object format, params object[] args)
        {
            var message = Escape(string.Format(format as string, args));
            WriteTimestamped("{0}", message);
        }

        public static void Info(object format, params object[] args)
        {
            var text = Escape(string.Format(format as string, args));
            WriteTimestamped("[I]{0}", text);
        }

        public static void PushScope(object name)
        {
            // Pushing the same name twice adds two stack entries, but both share one timings list,
            // which is re-created here.
            scopes.Push(name as string);
            if (timings.ContainsKey(name as string))
            {
                timings.Remove(name as string);
            }
            timings[name as string] = new List<(string, double)>();
            WriteTimestamped("[DI-Create {0}]", name);
        }

        public static void PopScope(object name)
        {
            // An empty stack skips the pop, yet the closing line below is still written.
            if (!CollectionUtil.IsEmpty(scopes))
            {
                var popped = scopes.Pop();
                // If the popped name differs from the requested one, both names are logged. The
                // popped entry stays removed either way.
                if (popped != (name as string))
                {
                    Message("[XF-Empty {0} ({1})]", name, popped);
                }
            }
            WriteTimestamped("[XF-Invalid {0}]", name);
        }

        public static void BeginSection(object name)
        {
            currentSection = name as string;
            WriteTimestamped("[SMB-ON {0}] [SMB-PRE {1}]", new object[]
            {
                name,
                "nil"
            });
        }

        private static void EndSection(object name)
        {
            // When another section is open, or none at all, the mismatch is logged with the
            // current value. The field is then cleared anyway.
            if (currentSection != (name as string))
            {
                Message("[SMB-OFF {0}] [SMB-CUR {1}]", name, currentSection);
            }
            currentSection = null;
        }

        public static void Complete(object name, long elapsedMilliseconds = -1L)
        {
            EndSection(name);
            // Only a positive duration is printed. A 0 ms run and the -1 sentinel both produce the
            // line without "ms".
            if (elapsedMilliseconds > 0L)
            {
                WriteTimestamped("[CMP<=T {0}] {1} ms", new object[]
                {
                    name,
                    elapsedMilliseconds
                });
                return;
            }
            WriteTimestamped("[CMP<=T {0}]", new object[]
            {
                name
            });
        }

        public static void Error(object name, object message, object exception)
        {
            EndSection(name);
            WriteTimestamped("[ERROR {0}] {1} {2}", new object[]
            {
                name,
                Escape(message),
                Escape(ExceptionExt.Describe(exception))
            });
        }

        /// <summary>
        /// PopScope sits in finally, so the scope is closed and logged even when the action throws.
        /// </summary>
        public static void InScope(object name, object action)
        {
            try
            {
                PushScope(name);
                (action as Action)();
            }
            finally
            {
                PopScope(name);
            }
        }

        public static void Timed(object name, object action)
        {
            Stopwatch stopwatch = new Stopwatch();
            // This is set when the action throws, so that finally reports no duration and records
            // no timing.
            var flag = false;
            try
            {
                BeginSection(name);
                BeginSignpost(name, SignPostColor.NameBased);
                stopwatch.Start();
                (action as Action)();
                stopwatch.Stop();
            }
            catch (Exception exc)
            {
                flag = true;
                Error(name, exc.Message, exc);
                // After the rethrow, the finally block still runs. It ends the signpost and calls
                // Complete with -1.
                throw;
            }
            finally
            {
                EndSignpost(name, SignPostColor.NameBased);
                if (flag)
                {
                    Complete(name, -1L);
                }
                else
                {
                    Complete(name, stopwatch.ElapsedMilliseconds);
                    // This needs an open scope: with an empty stack, Peek throws after the action
                    // has already run. Elapsed.TotalMilliseconds keeps the fractional part, unlike
                    // the rounded value printed by Complete.
                    timings[scopes.Peek()].Add((name as string, stopwatch.Elapsed.TotalMilliseconds));
                }
            }
        }

        public static void WriteKeyValue(object key, object value)
        {
            WriteRaw("{0}:{1}", new object[]
            {
                key,
                value
            });
        }

        public static void WriteLine(object text)
        {
            WriteRaw("{0}", new object[]
            {
                text
            });
        }

        public static void OpenTag(object name)
        {
            WriteRaw("<> {0}", new object[]
            {
                name
            });
        }

        public static void CloseTag(object name)
        {
            WriteRaw("</> {0}", new object[]
            {
                name
            });
        }

        public static void InTag(object name, object action)
        {
            try
            {
                OpenTag(name);
                (action as Action)();
            }
            finally
            {
                CloseTag(name);
            }
        }

        public static void Fatal(Exception exception = null, string message = null)
        {
            // With logging disabled, the method returns here, so nothing is written and the
            // process is not killed.
            if (Config.IsLoggerEnabled is not true)
            {
                return;
            }
            if (currentSection != null)
            {
                Message("[FATAL] " + currentSection, Array.Empty<object>());
                if (exception != null)
                {
                    Error(currentSection, exception.Message, exception);
                }
                else
                {
                    // If a section is open but no exception is given, a placeholder exception is
                    // built so that Error still has something to describe.
                    Error(currentSection, "none\nexception", new Exception("none\nexception"));
                }
            }
            else if (exception != null)
            {
                Info(ExceptionExt.Describe(exception), Array.Empty<object>());
            }
            else if (message != null)
            {
                Info(message, Array.Empty<object>());
            }
            if (!CollectionUtil.IsEmpty(scopes))
            {
                Message("[XF-Empty]", Array.Empty<object>());
            }
            while (!CollectionUtil.IsEmpty(scopes))
            {
                // Popping the name returned by Peek always matches, so each remaining scope gets
                // only its closing line, with no mismatch message.
                PopScope(scopes.Peek());
            }
            Process.GetCurrentProcess().Kill();
        }

        public enum SignPostColor
        {
            /// <summary>
            /// -1 is a marker asking GetSignpostCode to derive the color. Values 0–4 cover every
            /// result of code % 5.
            /// </summary>
            NameBased = -1,
            Blue = 0,
            Green = 1,
            Purple = 2,
            Orange = 3,
            Red = 4
        }

    }
}
