using System;
using System.Windows.Forms;

namespace YxyU
{
    /// <summary>
    /// The mouse hook of the popup windows (build C; VxLC.SxLT holds one): while started it sees
    /// every mouse press, move and release that the application's message loop dispatches, in
    /// screen coordinates, before the window under the pointer does. A handler that sets the
    /// wrapper handled stops the message there.
    /// </summary>
    public class GlobalMouseHook : IMessageFilter
    {
        private const int WmMouseMove = 0x0200;
        private const int WmLButtonDown = 0x0201;
        private const int WmLButtonUp = 0x0202;
        private const int WmRButtonDown = 0x0204;
        private const int WmRButtonUp = 0x0205;
        private const int WmMButtonDown = 0x0207;
        private const int WmMButtonUp = 0x0208;
        private const int WmNcMouseMove = 0x00A0;
        private const int WmNcLButtonDown = 0x00A1;
        private const int WmNcLButtonUp = 0x00A2;
        private const int WmNcRButtonDown = 0x00A4;
        private const int WmNcRButtonUp = 0x00A5;
        private const int WmNcMButtonDown = 0x00A7;
        private const int WmNcMButtonUp = 0x00A8;

        private bool started;

        public event oxyX MouseDown;

        public event oxyX MouseMove;

        public event oxyX MouseUp;

        public void iBAN(oxyX handler)
        {
            MouseMove -= handler;
        }

        public void tBAU(oxyX handler)
        {
            MouseUp -= handler;
        }

        public void Start()
        {
            // Started once; a second Start would make every message reach the handlers twice.
            if (started)
            {
                return;
            }
            Application.AddMessageFilter(this);
            started = true;
        }

        public void Stop()
        {
            if (!started)
            {
                return;
            }
            Application.RemoveMessageFilter(this);
            started = false;
        }

        public bool PreFilterMessage(ref Message m)
        {
            oxyX handlers;
            MouseButtons button;
            switch (m.Msg)
            {
                case WmLButtonDown:
                case WmNcLButtonDown:
                    handlers = MouseDown;
                    button = MouseButtons.Left;
                    break;
                case WmRButtonDown:
                case WmNcRButtonDown:
                    handlers = MouseDown;
                    button = MouseButtons.Right;
                    break;
                case WmMButtonDown:
                case WmNcMButtonDown:
                    handlers = MouseDown;
                    button = MouseButtons.Middle;
                    break;
                case WmLButtonUp:
                case WmNcLButtonUp:
                    handlers = MouseUp;
                    button = MouseButtons.Left;
                    break;
                case WmRButtonUp:
                case WmNcRButtonUp:
                    handlers = MouseUp;
                    button = MouseButtons.Right;
                    break;
                case WmMButtonUp:
                case WmNcMButtonUp:
                    handlers = MouseUp;
                    button = MouseButtons.Middle;
                    break;
                case WmMouseMove:
                case WmNcMouseMove:
                    handlers = MouseMove;
                    button = Control.MouseButtons;
                    break;
                default:
                    return false;
            }
            if (handlers == null)
            {
                return false;
            }
            // The message's own coordinates are relative to its window; the pointer position is
            // read in screen coordinates so every handler sees the same point.
            System.Drawing.Point position = Control.MousePosition;
            Gxyp.MouseEventWrapper e = new Gxyp.MouseEventWrapper(new MouseEventArgs(button, 1, position.X, position.Y, 0));
            handlers(this, e);
            return e.IsHandled();
        }
    }
}
