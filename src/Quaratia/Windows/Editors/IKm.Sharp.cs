/*
 * Hosts an editor pane in a floating editor window, with a header row that works as a drag handle
 * and a button that switches between collapsed and expanded sizes. A mouse press on the header
 * captures the mouse and stores the start point and window rectangle on the window. Each later
 * move shifts the window by the offset from that start once it passes the window's moving
 * threshold, and release clears that state. The Window setter moves the Escape handler from the
 * old window to the new one. Close saves the clamped location back to the editor before closing,
 * disposing and detaching.
 */
using System;
using Quaratia.Constants;
using Quaratia.Dispatch;
using Quaratia.Drawing;
using Quaratia.Model.RP10;
using Quaratia.Platform;
using Quaratia.UI;
using Quaratia.Windows.Controls;
using Quaratia.Windows.Media;
using Size = global::Geometry.Size2D;
using GridLength = global::GridSizing.GridSize;
using ClickEventArgs = global::P57.H55;

namespace Quaratia.Windows.Editors {
    public class OEMWindow : Panel {
        private readonly Panel _contentContainer;
        private readonly IconButton _iconResize;
        private EditorWindow _window;
        private bool _isMoveCursorShown;
        private EditorPane _editor;

        public OEMWindow(EditorPane editor) {
            Dispatcher.CurVerify();

            Editor = editor;

            // The first row is fixed at the header's height as read at construction, and the star
            // row gives the rest to the editor body.
            SetRows(new[] { GridLength.Pixels(editor.Header.Height, double.MinValue), GridLength.Star });
            SetColumns(new[] { GridLength.Star });

            var container = new Panel();
            container.SetRows(new[] { GridLength.Star });
            // The auto column holds the header and the star column holds the resize button, which
            // is pushed to its end.
            container.SetColumns(new[] { GridLength.Auto, GridLength.Star });
            _contentContainer = container;
            _contentContainer.Add(editor.Header, true);

            // Starts with the collapse icon; ToggleExpanded swaps it to match the state it
            // applies.
            var iconResize = new IconButton(GetResizeIcon(false), (Size)(5d, 5d), false, false, (Func<Transform, Transform>)null);
            iconResize.CornerRadius = 3.0;
            iconResize.Padding = new Thickness(8d, 11d);
            iconResize.ToolTip = Strings.ToggleResize;
            _iconResize = iconResize;
            _iconResize.Click += _iconResize_OnToggle;

            var oem = _contentContainer;
            var content = new Alignment(LayoutAlignment.End, LayoutAlignment.Start, default(Thickness)) {
                Content = _iconResize
            };

            oem.Add(content, true);

            SetChildren(new Control[] { _contentContainer, editor.Editor });

            _contentContainer.MouseDown += _contentContainer_MouseDown;
            _contentContainer.MouseMove += _contentContainer_MouseMove;
            _contentContainer.MouseUp += _contentContainer_MouseUp;

            Preferences.Current.EditorExpandedChanged += Preferences_EditorExpandedChanged;
        }

        private void Preferences_EditorExpandedChanged(object sender, EventArgs e) {
            Invalidate(true, false);
        }

        /// <summary>
        /// The icon shows the action a click will take, so a collapsed editor gets the expand icon.
        /// </summary>
        private static IImageStore GetResizeIcon(bool collapsed) {
            if (collapsed) {
                return Assets.expand_editor;
            }

            return Assets.collapse_editor;
        }

        public void ToggleExpanded(bool toggle = false) {
            // With toggle false the current state is only reapplied to the window, while true
            // flips it: IsCollapsed false with toggle true gives collapsed true.
            var collapsed = toggle ? !Editor.IsCollapsed : Editor.IsCollapsed;

            _iconResize.Image = GetResizeIcon(collapsed);
            // A collapsed window cannot be resized, and its minimum becomes the collapsed size.
            Window.AllowResize = !collapsed;
            Window.SetMinSize(collapsed ? Editor.CollapsedSize : Editor.MinimumSize);

            if (collapsed) {
                Editor.Collapse();
            } else {
                Editor.Expand();
            }

            // When expanding, the size is taken from Max of the current size and ExpandedSize.
            WindowManager.SetWindowSize(Window, collapsed ? Editor.Size : Editor.Size.Max(Editor.ExpandedSize));
            WindowManager.EnsureVisible(Window);
        }

        private void _iconResize_OnToggle(object sender, ClickEventArgs e) {
            ToggleExpanded(true);
            // Releases the host's capture after the button press so it does not stay captured.
            _iconResize.Host.ReleaseCapture();
        }

        public void Close() {
            if (Window != null) {
                // Clears the popup parent only when this editor holds it.
                if (Editor.Client.PopupParent == Editor) {
                    Editor.Client.AssignPopupParent(null, null);
                }

                // Must run before Window is set to null, because UpdateWindowLocation reads
                // Window.
                UpdateWindowLocation();
                Editor.Hide();
                Deactivate();
                Window.CloseWindow();

                (Window as IDisposable)?.Dispose();

                // Goes through the setter, which unhooks the Escape handler from the closed
                // window.
                Window = null;

                var parent = Parent;
                parent?.RemoveChild(this);
            }

            Window = null;
        }

        public void UpdateWindowLocation() {
            // The working-area-clamped position becomes the editor's stored location.
            Editor.Location = Window.WindowManager.ClampToWorkingArea(Window);
            Editor.UpdateClientLocation();
        }

        private void _contentContainer_MouseUp(object sender, MouseEventArgs e) {
            _contentContainer.Capture = false;
            IsMoveCursorShown = false;

            // Resets the drag snapshot so the next move without a press is ignored.
            Window.HeaderMouseDownScreenLoc = Point.Empty;
            Window.MouseDownWindowRect = Rect.Empty;
            Window.IsMoving = false;
        }

        private void _contentContainer_MouseMove(object sender, MouseEventArgs setterAction) {
            // Moves only act during a drag started by a mouse press.
            if (Window == null || !Window.IsMoving) return;

            var location = ((Control)sender).TranslateToParent(setterAction.Location);

            _contentContainerMouseMove(location);
        }

        public void _contentContainerMouseMove(Point mouseLocation) {
            // Down at (100,50) and now at (103,54) gives a delta of (3,4), a distance of 5; with a
            // threshold of 5 or more the window stays put.
            var delta = mouseLocation - Window.HeaderMouseDownScreenLoc;

            if (delta.Distance(Point.Empty) <= Window.MovingThreshold)
                return;

            // Offsets from the snapshot taken at mouse down, so moves do not add up across events.
            Window.Location = Window.MouseDownWindowRect.Location + delta;

            Host.SetCursor(Cursors.GetSizeAll(), true);
            IsMoveCursorShown = true;
        }

        private void _contentContainer_MouseDown(object sender, MouseEventArgs e) {
            _contentContainerMouseDown(((Control)sender).TranslateToParent(e.Location));
        }

        public void _contentContainerMouseDown(Point mouseDownLocation) {
            // Capture keeps move and up events coming even when the pointer leaves the header.
            _contentContainer.Capture = true;

            Window.HeaderMouseDownScreenLoc = mouseDownLocation;
            // Snapshots the rectangle so every move is measured from where the drag began.
            Window.MouseDownWindowRect = Window.Rect;
            Window.IsMoving = true;

            IsMoveCursorShown = true;
        }

        public WindowManager WindowManager => Window?.WindowManager;

        public EditorWindow Window {
            get => _window;

            set {
                // Unhooking first stops a reassigned window from keeping a handler, and stops the
                // handler being attached twice.
                if (_window != null) {
                    _window.CommandKeyPressed -= OEMWindow_CommandKeyPressed;
                }

                _window = value;

                if (_window != null) {
                    _window.CommandKeyPressed += OEMWindow_CommandKeyPressed;
                }
            }
        }

        private void OEMWindow_CommandKeyPressed(object sender, CommandKeyEventArgs e) {
            // Acts only on Escape that no earlier handler has marked handled.
            if (e.Handled || Quaratia.Constants.AxKeys.Escape != e.Command)
                return;

            // Only a DocumentClient client has its edit cancelled; others ignore Escape here.
            if (Editor?.Client is DocumentClient client) {
                client.Editor.CancelEdit();
            }
        }

        private bool IsMoveCursorShown {
            get => _isMoveCursorShown;

            set {
                // Skipping equal values means the cursor is set or reset only on a real change.
                if (_isMoveCursorShown == value)
                    return;

                _isMoveCursorShown = value;

                if (_isMoveCursorShown) {
                    Host.SetCursor(Cursors.GetSizeAll(), false);
                } else {
                    Host.ResetCursor();
                }
            }
        }

        public bool HasWindow => Window != null;

        public EditorPane Editor {
            get => _editor;

            private set => _editor = value;
        }

        protected override void OnResize(ResizeEventArgs a) {
            base.OnResize(a);

            // Leaves room in the header for the resize button.
            Editor.Header.SetWidth(Width - _iconResize.Width);

            Editor.Size = Size;
        }

        public override void Dispose() {
            // Detaches from the shared preferences so they no longer hold this panel or invalidate
            // it after disposal.
            Preferences.Current.EditorExpandedChanged -= Preferences_EditorExpandedChanged;

            base.Dispose();

            Editor = null;
        }
    }
}
