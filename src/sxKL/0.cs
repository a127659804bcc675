using System;

namespace sxKL
{
    /// <summary>
    /// Timer callback receiving a window handle, a message, an event id and a tick count in
    /// milliseconds.
    /// </summary>
    public delegate void TimerProc(nint hWnd, uint uMsg, nint nIdEvent, uint dwTickCountMillis);
}
