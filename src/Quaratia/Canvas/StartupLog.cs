/*
 * One startup log entry: its event, time, optional message and line count.
 */
namespace Quaratia.Canvas;

using Quaratia.Platform.Win32.Direct2d;

#nullable disable
public class StartupLog
{
    public DxEvent Event { get; set; }

    public double Time { get; set; }

    public string Message { get; set; }

    public int LineCount { get; set; }
}
