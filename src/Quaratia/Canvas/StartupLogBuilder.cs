/*
 * Buffers startup log entries in a shared static list that WriteLog, in an endless loop, appends
 * to LogFile in batches about every five seconds, so LogFile must be set before WriteLog runs.
 */
namespace Quaratia.Canvas;

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Quaratia.Platform.Win32.Direct2d;

#nullable disable
public class StartupLogBuilder
{
    public static string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "");

    public static string LogFile;

    public static List<StartupLog> Log = new List<StartupLog>();

    public static void WriteLog()
    {
        while (true)
        {
            // Swapping in a new list sends entries added from here on to the next batch.
            var entries = Log;
            Log = new List<StartupLog>();
            using (var file = File.Open(LogFile, FileMode.Append))
            using (var writer = new StreamWriter(file))
            {
                Thread.Sleep(1000);
                foreach (var entry in entries)
                {
                    // For example, event 3, time 12.5, a null message and count 4 give " 3:
                    // 12.500 |  | 4".
                    writer.WriteLine(string.Format("{0,2}: {1,14:f3} | {2} | {3}",
                        (int)entry.Event, entry.Time, entry.Message ?? "", entry.LineCount));
                }
            }

            Thread.Sleep(4000);
        }
    }

    public static IDisposable Record(DxEvent e, string message = null)
    {
        return null;
    }
}
