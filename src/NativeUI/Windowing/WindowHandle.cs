/*
 * Wraps a native window handle with direct calls to native window functions for text, position and
 * size, styles, visibility, painting, device contexts, mouse capture and destruction. Each call
 * acts on the current Handle. The handle is set and cleared only through the IWindowHandleOwner
 * attach and detach methods, by a subclass, or by a successful Destroy, which zeroes it. Many
 * overloads funnel into one SetWindowPos call with fixed flags. Pairs such as BeginPaint/EndPaint
 * and GetDC/ReleaseDC must be called together by the user.
 */
namespace NativeUI.Windowing
{
    using static Quaratia.Win32Wrapper.User32;
    using NativeUI.Abstractions;
    using NativeUI.Geometry;
    using NativeUI.Interop;
    using NativeUI.Runtime;
    using System;
    using System.Text;

    public partial class WindowHandle : IWindowHandleOwner
    {
        public WindowHandle()
        {
            RuntimeSetup.Current.Initialize();
        }

        public nint Handle { get; protected set; }

        void IWindowHandleOwner.AttachHandle(nint handle) => Handle = handle;

        /// <summary>
        /// Hands the handle back to the caller and zeroes Handle, so later calls on this object act
        /// on a zero handle instead of the detached window.
        /// </summary>
        nint IWindowHandleOwner.DetachHandle()
        {
            nint result = Handle;
            Handle = IntPtr.Zero;
            return result;
        }

        public bool SetText(string text) => NativeMethods.SetWindowText(Handle, text);

        public string GetText()
        {
            int num = NativeMethods.GetWindowTextLength(Handle);
            if (num <= 0)
            {
                return string.Empty;
            }
            // The builder gets the text length as its capacity, and GetWindowText is given length
            // + 1 so room remains for the terminating null. For a 5-character title, the buffer
            // size passed is 6. A zero or negative length, or a copy of zero characters, yields an
            // empty string.
            StringBuilder stringBuilder = new StringBuilder(num);
            return (NativeMethods.GetWindowText(Handle, stringBuilder, num + 1) > 0) ? stringBuilder.ToString() : string.Empty;
        }

        public bool SetSize(NativeSize size) => SetSize(ref size);

        public bool SetSize(ref NativeSize size) => SetSize(size.Width, size.Height);

        /// <summary>
        /// The x and y of -1 are ignored because SWP_NOMOVE is set. Only width and height apply,
        /// with no activation or z-order change.
        /// </summary>
        public bool SetSize(int width, int height) => NativeMethods.SetWindowPos(Handle, IntPtr.Zero, -1, -1, width, height, WindowPositionFlags.SWP_NOACTIVATE | WindowPositionFlags.SWP_NOMOVE | WindowPositionFlags.SWP_NOZORDER);

        /// <summary>
        /// Mirror of SetSize: the -1 width and height are ignored under SWP_NOSIZE.
        /// </summary>
        public bool MoveTo(int x, int y) => NativeMethods.SetWindowPos(Handle, IntPtr.Zero, x, y, -1, -1, WindowPositionFlags.SWP_NOACTIVATE | WindowPositionFlags.SWP_NOSIZE | WindowPositionFlags.SWP_NOZORDER);

        public bool SetBounds(int x, int y, int width, int height) => NativeMethods.SetWindowPos(Handle, IntPtr.Zero, x, y, width, height, WindowPositionFlags.SWP_NOACTIVATE | WindowPositionFlags.SWP_NOZORDER);

        public bool SetBounds(int x, int y, int width, int height, WindowPositionFlags flags) => NativeMethods.SetWindowPos(Handle, IntPtr.Zero, x, y, width, height, flags);

        /// <summary>
        /// This overload goes through MonitorMethods with an HwndZOrder value, while the nint
        /// overload below goes straight to NativeMethods.
        /// </summary>
        public bool SetWindowPosition(HwndZOrder insertAfter, int x, int y, int width, int height, WindowPositionFlags flags) => MonitorMethods.SetWindowPos(Handle, insertAfter, x, y, width, height, flags);

        public bool SetWindowPosition(nint insertAfter, int x, int y, int width, int height, WindowPositionFlags flags) => NativeMethods.SetWindowPos(Handle, insertAfter, x, y, width, height, flags);

        public bool SetBounds(NativeRect rect) => SetBounds(ref rect);

        public bool SetBounds(NativeRect rect, WindowPositionFlags flags) => SetBounds(ref rect, flags);

        /// <summary>
        /// Converts the NativeRect to a position plus a size, since SetWindowPos takes width and
        /// height rather than right and bottom.
        /// </summary>
        public bool SetBounds(ref NativeRect rect) => SetBounds(rect.Left, rect.Top, rect.Width, rect.Height, WindowPositionFlags.SWP_NOACTIVATE | WindowPositionFlags.SWP_NOZORDER);

        public bool SetBounds(ref NativeRect rect, WindowPositionFlags flags) => SetBounds(rect.Left, rect.Top, rect.Width, rect.Height, flags);

        public bool GetWindowRect(out NativeRect rect) => NativeMethods.GetWindowRect(Handle, out rect);

        public NativeRect GetWindowRect()
        {
            // The success result is dropped here; the out overload above returns it.
            NativeMethods.GetWindowRect(Handle, out NativeRect rect);
            return rect;
        }

        public bool GetClientRect(out NativeRect rect) => NativeMethods.GetClientRect(Handle, out rect);

        public NativeRect GetClientRect()
        {
            NativeMethods.GetClientRect(Handle, out NativeRect rect);
            return rect;
        }

        public NativeSize GetClientSize()
        {
            GetClientRect(out NativeRect rect);
            NativeSize result = default(NativeSize);
            result.Width = rect.Width;
            result.Height = rect.Height;
            return result;
        }

        public NativeSize GetWindowSize()
        {
            GetWindowRect(out NativeRect rect);
            NativeSize result = default(NativeSize);
            result.Width = rect.Width;
            result.Height = rect.Height;
            return result;
        }

        public bool IsVisible() => NativeMethods.IsWindowVisible(Handle);

        public bool IsEnabled() => NativeMethods.IsWindowEnabled(Handle);

        public nint SetWindowLong(WindowLongFlags index, nint value) => NativeMethods.SetWindowLongPtr(Handle, (int)index, value);

        public nint GetWindowLong(WindowLongFlags index) => NativeMethods.GetWindowLongPtr(Handle, (int)index);

        /// <summary>
        /// Style values are 32-bit, so the pointer-sized window long is narrowed with ToInt32Safe
        /// before the cast.
        /// </summary>
        public WindowStyles GetStyle() => (WindowStyles)IntPtrHelper.ToInt32Safe(GetWindowLong(WindowLongFlags.GWL_STYLE));

        public WindowExStyles GetExStyle() => (WindowExStyles)IntPtrHelper.ToInt32Safe(GetWindowLong(WindowLongFlags.GWL_EXSTYLE));

        /// <summary>
        /// Returns the previous style, since SetWindowLongPtr returns the value it replaced.
        /// </summary>
        public WindowStyles SetStyle(WindowStyles style) => (WindowStyles)(int)SetWindowLong(WindowLongFlags.GWL_STYLE, (nint)(int)style);

        public WindowExStyles SetExStyle(WindowExStyles exStyle) => (WindowExStyles)(int)SetWindowLong(WindowLongFlags.GWL_EXSTYLE, (nint)(int)exStyle);

        public bool Show() => NativeMethods.ShowWindow(Handle, ShowWindowCommands.SW_SHOW);

        public bool Hide() => NativeMethods.ShowWindow(Handle, ShowWindowCommands.SW_HIDE);

        public nint BeginPaint(out PaintStruct paintStruct) => NativeMethods.BeginPaint(Handle, out paintStruct);

        public void EndPaint(ref PaintStruct paintStruct)
        {
            NativeMethods.EndPaint(Handle, ref paintStruct);
        }

        public void RedrawFrame()
        {
            // The zero rectangle's position and size are ignored because of SWP_NOMOVE and
            // SWP_NOSIZE. SWP_DRAWFRAME makes the window redraw its frame.
            SetBounds(default(NativeRect), WindowPositionFlags.SWP_DRAWFRAME | WindowPositionFlags.SWP_NOMOVE | WindowPositionFlags.SWP_NOSIZE);
        }

        public nint GetDC() => NativeMethods.GetDC(Handle);

        public nint GetWindowDC() => NativeMethods.GetWindowDC(Handle);

        public bool ReleaseDC(nint deviceContext) => NativeMethods.ReleaseDC(Handle, deviceContext);

        public bool ShowWindow(ShowWindowCommands command) => NativeMethods.ShowWindow(Handle, command);

        public bool ValidateRect(ref NativeRect rect) => NativeMethods.ValidateRect(Handle, ref rect);

        /// <summary>
        /// Passing a zero pointer instead of a rectangle makes Win32 act on the whole client area;
        /// Invalidate below does the same.
        /// </summary>
        public bool Validate() => NativeMethods.ValidateRect(Handle, IntPtr.Zero);

        public bool InvalidateRect(ref NativeRect rect, bool erase = false) => NativeMethods.InvalidateRect(Handle, ref rect, erase);

        public bool Invalidate(bool erase = false) => NativeMethods.InvalidateRect(Handle, IntPtr.Zero, erase);

        /// <summary>
        /// True only when the window holding mouse capture for this thread is this Handle.
        /// </summary>
        public bool HasCapture => NativeMethods.GetCapture() == Handle;

        public virtual void CaptureMouse() => NativeMethods.SetCapture(Handle);

        public virtual void ReleaseMouseCapture() => NativeMethods.ReleaseCapture();

        public NativeRect ClientToScreen(ref NativeRect rect)
        {
            MapClientToScreen(ref rect, out NativeRect result);
            return result;
        }

        public NativeRect ScreenToClient(ref NativeRect rect)
        {
            MapScreenToClient(ref rect, out NativeRect result);
            return result;
        }

        public void CenterOnMonitor(bool useWorkArea = true)
        {
            // Uses the monitor nearest the window, so a window that lies off every screen still
            // centers on one.
            MonitorMethods.GetMonitorInfo(NativeMethods.MonitorFromWindow(Handle, MonitorFlag.MONITOR_DEFAULTTONEAREST), out MonitorInfo monitorInfo);
            NativeRect area = useWorkArea ? monitorInfo.WorkArea : monitorInfo.MonitorArea;
            int num = area.Left + area.Width / 2;
            int num2 = area.Top + area.Height / 2;
            NativeSize size = GetWindowSize();
            // Worked example: a work area at 0,0 of 1920x1040 gives a center of 960,520, so an
            // 800x600 window moves to 560,220. Integer division drops odd halves.
            MoveTo(num - size.Width / 2, num2 - size.Height / 2);
        }

        public bool Destroy()
        {
            // Handle is zeroed only on success. On failure it keeps the old value, so the object
            // still refers to the window.
            if (NativeMethods.DestroyWindow(Handle))
            {
                Handle = IntPtr.Zero;
                return true;
            }
            return false;
        }
    }
}
