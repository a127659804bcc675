using System;
using System.Diagnostics;
using System.Text;

namespace RUm
{
    /// <summary>
    /// Build B's run report of the test and diagnostic modes (build C holds it as aUS.hUM): notes
    /// are collected in order and written out to the trace listeners when the report is sent
    /// (T2YM).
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
