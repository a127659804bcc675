/*
 * Mouse hook recipient that DoShowPopup adds to every open ManagedForm while a modal popup is
 * shown. A point counts as outside only when the popup allows closing on outer clicks and the
 * point misses the popup bounds, its added windows, the descriptor's hit test and the content
 * windows. An outside mouse-down is consumed when the descriptor says the click should be
 * captured. An outside mouse-up whose result was already handled focuses the popup if needed,
 * closes it and marks the result handled.
 */
using Quaratia.PortableFoundation.Components.Facades.ExtendedWindows;
using Quaratia.PortableFoundation.Components.Facades.UserInput;
using Quaratia.PortableFoundation.Components.Implementations.ExtendedWindows;
using Quaratia.PortableFoundation.Components.Implementations.UserInput;
using Quaratia.Win32Wrapper.Windows;
using RectangleD = global::Geometry.Rect;

namespace Quaratia.RP.SiteIntegration.Site.QuaratiaRpSite
{
    public partial class PopupWindow
    {
        public class PopupWindowMouseFilter : Win32MouseHookRecipient
        {
            private PopupWindow popup;

            public PopupWindowMouseFilter(PopupWindow ppopup)
            {
                popup = ppopup;
            }

            /// <summary>
            /// Any of the checks matching means the click belongs to the popup and must not close
            /// it.
            /// </summary>
            private bool IsOutsideClick(PlatformPoint point)
            {
                if (!popup.CloseOnOuterMouseClick)
                {
                    return false;
                }
                var popupArea = new RectangleD(popup.Left, popup.Top, popup.Width, popup.Height);
                if (popupArea.Contains(point))
                {
                    return false;
                }
                if (popup.PopupContains(point))
                {
                    return false;
                }
                if (popup.ContainerInfo.HitTest(point, false))
                {
                    return false;
                }
                if (popup.ContentsContains(point))
                {
                    return false;
                }
                return true;
            }

            public override bool WindowsMouseDown(Win32MouseHook sender, ref MouseEventInfo eventArgs)
            {
                var location = GetEventPos(sender, eventArgs.Point);
                // Returning true consumes the mouse-down; every other case is left to the base
                // recipient.
                if (IsOutsideClick(location) && popup.ContainerInfo.ShouldCaptureClick(location, false))
                {
                    return true;
                }
                return base.WindowsMouseDown(sender, ref eventArgs);
            }

            public override bool WindowsMouseUp(Win32MouseHook sender, ref MouseEventInfoWithResult eventArgs)
            {
                // Only mouse-ups that already carry a handled result can close the popup.
                if (!eventArgs.MouseButtonResultHandled())
                {
                    return base.WindowsMouseUp(sender, ref eventArgs);
                }
                var location = GetEventPos(sender, eventArgs.Point);
                if (!IsOutsideClick(location))
                {
                    return base.WindowsMouseUp(sender, ref eventArgs);
                }
                if (popup.HitTestOnAllProcesses())
                {
                    popup.Focus();
                }
                popup.ClosePopup();
                // The result is marked handled, and the capture rule decides whether this hook
                // also consumes the event.
                eventArgs.SetMouseButtonResult(MouseButtonResult.Handled);
                return popup.ContainerInfo.ShouldCaptureClick(location, false);
            }

            /// <summary>
            /// Maps a zero-size rectangle at the point through the sender window; its top-left is
            /// the screen point. The sender must be a Win32Window or the cast throws.
            /// </summary>
            private static PlatformPoint GetEventPos(object sender, Win32Point point)
            {
                var rect = new Win32Rect(point.X, point.Y, point.X, point.Y);
                var screenRect = ((Win32Window)sender).MapToScreen(ref rect);
                return (PlatformPoint)((double)screenRect.Left, (double)screenRect.Top);
            }
        }
    }
}
