using System;
using System.Diagnostics;
using System.Text;

namespace RUm
{
    /// <summary>
    /// Build B's run report of the test and diagnostic modes (build C holds it as aUS.hUM): notes,
    /// messages, timed steps, test cases and values are collected in order and written out to the
    /// trace listeners when the report is sent (T2YM).
    /// </summary>
    public static class PUp
    {
        private static readonly object sync = new object();

        private static readonly StringBuilder report = new StringBuilder();

        /// <summary>Records a note.</summary>
        public static void A2YZ(string text)
        {
            Append(text);
        }

        /// <summary>Records a message; the arguments fill the format's placeholders.</summary>
        public static void Message(string format, params object[] args)
        {
            Append(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>Records a named value, such as the memory used after a file.</summary>
        public static void R2YT(string name, string value)
        {
            Append(name + ": " + value);
        }

        /// <summary>
        /// Runs a step and records how long it took; an exception from the step reaches the caller
        /// after the time is recorded.
        /// </summary>
        public static void b2Yf(string name, Action step)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                step();
            }
            finally
            {
                stopwatch.Stop();
                Append(name + ": " + stopwatch.ElapsedMilliseconds + " ms");
            }
        }

        /// <summary>
        /// Runs a test case; a failure is recorded and sent with the report, and the run goes on
        /// with the next case.
        /// </summary>
        public static void V2YK(string name, Action test)
        {
            Append(name);
            try
            {
                test();
            }
            catch (Exception ex)
            {
                T2YM(ex, name);
            }
        }

        /// <summary>
        /// Sends the report: the message and the exception, when given, are added last, the whole
        /// report goes to the trace listeners and a new report starts.
        /// </summary>
        public static void T2YM(Exception exception, string message)
        {
            string text;
            lock (sync)
            {
                if (message != null)
                {
                    AppendLine(message);
                }
                if (exception != null)
                {
                    AppendLine(exception.ToString());
                }
                text = report.ToString();
                report.Clear();
            }
            if (text.Length == 0)
            {
                return;
            }
            Trace.Write(text);
            Trace.Flush();
        }

        private static void Append(string text)
        {
            lock (sync)
            {
                AppendLine(text);
            }
        }

        private static void AppendLine(string text)
        {
            report.Append(DateTime.Now.ToString("o")).Append(' ').AppendLine(text);
        }
    }
}
