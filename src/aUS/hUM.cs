using System;
using System.Diagnostics;
using System.Text;

namespace aUS
{
    /// <summary>
    /// The run report of the test and diagnostic modes: notes are collected in order and written
    /// out to the trace listeners when the report is sent (FTmr). As build A's WVZH.gVZ9, it records only while the diagnostic switch
    /// (a3j.f3C.fTGa) is on.
    /// </summary>
    public static class hUM
    {
        private static readonly object sync = new object();

        private static readonly StringBuilder report = new StringBuilder();

        /// <summary>
        /// Records a note.
        /// </summary>
        public static void QTmn(string text)
        {
            Append(text);
        }

        /// <summary>
        /// Sends the report: the message and the exception, when given, are added last, the whole
        /// report goes to the trace listeners and the process ends, as build A's
        /// gVZ9.CrashIfPatchMessage; with the diagnostic switch off it does nothing.
        /// </summary>
        public static void FTmr(Exception exception, string message)
        {
            if (!a3j.f3C.fTGa())
            {
                return;
            }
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
            Trace.Write(text);
            Trace.Flush();
            Process.GetCurrentProcess().Kill();
        }

        private static void Append(string text)
        {
            if (!a3j.f3C.fTGa())
            {
                return;
            }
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
