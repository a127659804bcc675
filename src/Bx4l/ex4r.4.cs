using System;
using System.Windows.Forms;
using Quaratia.Win32Wrapper.Windows;
using vxqL = global::Geometry.Vector2D;

namespace Bx4l
{
    public partial class ex4r
    {
        private static Quaratia.Platform.AxMouseButtons ToButton(MouseButton button)
        {
            switch (button)
            {
            case MouseButton.Left:
                return Quaratia.Platform.AxMouseButtons.Left;
            case MouseButton.Right:
                return Quaratia.Platform.AxMouseButtons.Right;
            case MouseButton.Middle:
                return Quaratia.Platform.AxMouseButtons.Middle;
            default:
                return Quaratia.Platform.AxMouseButtons.None;
            }
        }

        /// <summary>
        /// A press inside the editor focuses it, captures the mouse and places the caret. A release
        /// ends the drag; it is handled outside the editor too while a drag runs, so the drag can
        /// finish.
        /// </summary>
        public override bool eCSz(CxiR.Nxi6 window, ref pxMi.cxMy message)
        {
            vxqL point = new vxqL(message.Point.SJib, message.Point.XJiD);
            bool inside = HitTest(point, out vxqL local);
            Quaratia.Platform.AxMouseButtons button = ToButton(message.NJh8());
            if (message.RJhH())
            {
                if (!inside)
                {
                    // A press elsewhere in the window takes the focus from the editor.
                    if (IsFocused())
                    {
                        LoseFocus();
                    }
                    return false;
                }
                SB1c();
                Host.oCHf();
                dragging = true;
                return Press(local, button, (Control.ModifierKeys & Keys.Shift) != 0);
            }
            if (!dragging)
            {
                return false;
            }
            dragging = false;
            Host.DCHN();
            Release(local, button);
            return true;
        }

        /// <summary>
        /// While the left or right button that a press set is down, the caret follows the pointer
        /// and extends the selection. Moves outside the editor are handled only during a drag.
        /// </summary>
        public override bool QCMc(CxiR.Nxi6 window, ref wxMb.gxMR message)
        {
            vxqL point = new vxqL(message.Point.SJib, message.Point.XJiD);
            if (!HitTest(point, out vxqL local) && !dragging)
            {
                return false;
            }
            if (leftDown)
            {
                PlaceCaret(local, true);
            }
            return true;
        }

        /// <summary>
        /// Shows the caret and raises the focus request; unless a handler cancels it, the got-focus
        /// handlers are told.
        /// </summary>
        private void TakeFocus()
        {
            SetFocused(true);
            RestartCaret();
            Host?.Root?.Invalidate(GetCaretRect());
            h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
            focusRequested.Raise(this, args);
            if (args.Value)
            {
                return;
            }
            gotFocus.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Hides the caret and raises the leave request. When a handler cancels, the editor stays
        /// focused, its caret keeps blinking and false is returned; otherwise the lost-focus
        /// handlers are told. A request raised from inside a handler returns true at once.
        /// </summary>
        private bool LoseFocus()
        {
            SetFocused(false);
            RestartCaret();
            Host?.Root?.Invalidate(GetCaretRect());
            if (closing)
                return true;
            closing = true;
            try
            {
                h2J.VariableEventArgs args = new h2J.VariableEventArgs(false);
                unfocusRequested.Raise(this, args);
                if (!args.Value)
                {
                    lostFocus.Raise(this, EventArgs.Empty);
                    return true;
                }
                caretTimer?.Start();
                return false;
            }
            finally
            {
                closing = false;
            }
        }

        /// <summary>
        /// Ends the state of the released button. A right release also asks for the context menu
        /// at the point.
        /// </summary>
        private void Release(vxqL point, Quaratia.Platform.AxMouseButtons button)
        {
            if (button == Quaratia.Platform.AxMouseButtons.Left)
            {
                leftDown = false;
            }
            else if (button == Quaratia.Platform.AxMouseButtons.Right)
            {
                leftDown = false;
                OnContextMenuRequested(new S29.PointEventArgs { Point = point });
            }
        }
    }
}
