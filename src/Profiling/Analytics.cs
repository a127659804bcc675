using Quaratia.Platform.Win32.Direct2d;
using Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Profiling
{
    public class Analytics
    {
        public static string CsvPath;
        public static string TxtPath;
        public static List<DebugLogEntry> Entries;
        static Analytics()
        {
            CsvPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "DebugLog.csv");
            Entries = new List<DebugLogEntry>();
        }

        public static void FlushLoop()
        {
            while (true)
            {
                // The list is swapped rather than cleared so entries added during the write land
                // in the fresh list.
                var popped = Entries;
                Entries = new List<DebugLogEntry>();
                using (var fs = File.Open(TxtPath, FileMode.Append))
                using (var writer = new StreamWriter(fs))
                {
                    // The pause after swapping lets scopes still holding the old list finish
                    // before it is written.
                    Thread.Sleep(1000);
                    foreach (var entry in popped)
                        writer.WriteLine(string.Format("{0}\t{1}\t{2}\t{3}",
                            (int)entry.Event,
                            entry.GetDuration(),
                            entry.GetMessage() ?? "",
                            entry.GetChildCount()
                            )
                        );
                }
                Thread.Sleep(4000);
            }
        }

        public static IDisposable StartLog(DxEvent e, string message = null)
        {
            // The list captured here may be swapped out by the flush loop before the scope ends.
            var startLog = Entries;
            var startLogLength = startLog.Count;
            var entry = new DebugLogEntry {
                Event = e
            };
            entry.SetMessage(message);
            var timer = Stopwatch.StartNew();
            // Disposing the returned scope records the duration and child count.
            return new Quaratia.Utils.DisposableAction(delegate {
                var current = Entries;
                // When the list was swapped, entries added before the swap plus all in the new
                // list are counted; for example 10 at start, 14 at swap and 3 since gives 7.
                if (startLog != current)
                    entry.SetChildCount(startLog.Count - startLogLength + current.Count);
                else
                    entry.SetChildCount(Entries.Count - startLogLength);
                timer.Stop();
                entry.SetDuration(timer.Elapsed.TotalMilliseconds);
            });
        }
    }
}
