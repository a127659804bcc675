/*
 * Wraps one native window handle and forwards each operation to a Win32 call, mostly returning
 * that call's success flag. The handle is the only state: IWindowHandleOwner.Attach sets it,
 * Detach hands it back and clears it, and a successful Destroy clears it, while every other method
 * acts on whatever handle is current. Overloads funnel inward, so SetBounds(NativeRect) goes
 * through SetBounds(ref NativeRect) and SetWindowPosition down to SetWindowPos.
 */
using Quaratia.Win32Wrapper;
using System;
using System.Text;

namespace MelsaVan.Windowing
{
	// Thin wrapper around a native window handle.
	public partial class WindowHandle : IWindowHandleOwner
	{
		/// <summary>
		/// IntPtr.Zero means no window is attached; only the protected Handle setter changes it.
		/// </summary>
		private IntPtr handle;

		public IntPtr Handle
		{
			get { return handle; }
			protected set { handle = value; }
		}

		void IWindowHandleOwner.Attach( IntPtr value )
		{
			Handle = value;
		}

		IntPtr IWindowHandleOwner.Detach()
		{
			// Reads the handle before clearing it, so the caller gets it back and this object
			// stops acting on that window.
			IntPtr detached = Handle;
			Handle = IntPtr.Zero;
			return detached;
		}

		public bool SetText( string text )
		{
			return NativeMethods.SetWindowText( Handle, text );
		}

		public string GetText()
		{
			int length = NativeMethods.GetWindowTextLength( Handle );
			if( length <= 0 )
				return string.Empty;

			StringBuilder text = new StringBuilder( length );
			// The reported length excludes the terminating null, so length + 1 gives the API room
			// for it; a 5-character title needs 6. A result of zero or less, including failure,
			// yields an empty string.
			if( NativeMethods.GetWindowText( Handle, text, length + 1 ) <= 0 )
				return string.Empty;

			return text.ToString();
		}

		public bool SetSize( NativeSize size )
		{
			return SetSize( ref size );
		}

		public bool SetSize( ref NativeSize size )
		{
			return SetSize( size.Width, size.Height );
		}

		public bool SetSize( int width, int height )
		{
			// SWP_NOMOVE makes the -1 coordinates ignored and SWP_NOZORDER makes the zero
			// insert-after handle ignored, so only width and height change, without activating the
			// window.
			return NativeMethods.SetWindowPos( Handle, IntPtr.Zero, -1, -1, width, height,
				User32.WindowPositionFlags.SWP_NOACTIVATE | User32.WindowPositionFlags.SWP_NOMOVE | User32.WindowPositionFlags.SWP_NOZORDER );
		}

		public bool SetPosition( int x, int y )
		{
			// SWP_NOSIZE makes the -1 width and height ignored, so only the position changes.
			return NativeMethods.SetWindowPos( Handle, IntPtr.Zero, x, y, -1, -1,
				User32.WindowPositionFlags.SWP_NOACTIVATE | User32.WindowPositionFlags.SWP_NOSIZE | User32.WindowPositionFlags.SWP_NOZORDER );
		}

		public bool SetBounds( int x, int y, int width, int height )
		{
			return NativeMethods.SetWindowPos( Handle, IntPtr.Zero, x, y, width, height,
				User32.WindowPositionFlags.SWP_NOACTIVATE | User32.WindowPositionFlags.SWP_NOZORDER );
		}

		/// <summary>
		/// Flags go through unchanged, so unless they include SWP_NOZORDER the zero insert-after
		/// handle is read as HWND_TOP.
		/// </summary>
		public bool SetWindowPosition( int x, int y, int width, int height, User32.WindowPositionFlags flags )
		{
			return NativeMethods.SetWindowPos( Handle, IntPtr.Zero, x, y, width, height, flags );
		}

		public bool SetWindowPosition( User32.HwndZOrder insertAfter, int x, int y, int width, int height, User32.WindowPositionFlags flags )
		{
			return ExtendedNativeMethods.SetWindowPos( Handle, insertAfter, x, y, width, height, flags );
		}

		public bool SetWindowPosition( IntPtr insertAfter, int x, int y, int width, int height, User32.WindowPositionFlags flags )
		{
			return NativeMethods.SetWindowPos( Handle, insertAfter, x, y, width, height, flags );
		}

		public bool SetBounds( NativeRect bounds )
		{
			return SetBounds( ref bounds );
		}

		public bool SetBounds( NativeRect bounds, User32.WindowPositionFlags flags )
		{
			return SetBounds( ref bounds, flags );
		}

		public bool SetBounds( ref NativeRect bounds )
		{
			return SetWindowPosition( bounds.Left, bounds.Top, bounds.Width, bounds.Height,
				User32.WindowPositionFlags.SWP_NOACTIVATE | User32.WindowPositionFlags.SWP_NOZORDER );
		}

		public bool SetBounds( ref NativeRect bounds, User32.WindowPositionFlags flags )
		{
			return SetWindowPosition( bounds.Left, bounds.Top, bounds.Width, bounds.Height, flags );
		}

		public bool TryGetWindowRect( out NativeRect rect )
		{
			return NativeMethods.GetWindowRect( Handle, out rect );
		}

		/// <summary>
		/// Unlike TryGetWindowRect, the success flag is dropped; call the Try form when the result
		/// must be checked.
		/// </summary>
		public NativeRect GetWindowRect()
		{
			NativeRect rect;
			NativeMethods.GetWindowRect( Handle, out rect );
			return rect;
		}

		public bool TryGetClientRect( out NativeRect rect )
		{
			return NativeMethods.GetClientRect( Handle, out rect );
		}

		public NativeRect GetClientRect()
		{
			NativeRect rect;
			NativeMethods.GetClientRect( Handle, out rect );
			return rect;
		}

		public NativeSize GetClientSize()
		{
			NativeRect rect;
			TryGetClientRect( out rect );
			// Only the extents are copied; the success flag of TryGetClientRect is not passed on.
			NativeSize size = default( NativeSize );
			size.Width = rect.Width;
			size.Height = rect.Height;
			return size;
		}

		public NativeSize GetWindowSize()
		{
			NativeRect rect;
			TryGetWindowRect( out rect );
			NativeSize size = default( NativeSize );
			size.Width = rect.Width;
			size.Height = rect.Height;
			return size;
		}

		public bool Update()
		{
			return NativeMethods.UpdateWindow( Handle );
		}

		public bool IsVisible()
		{
			return NativeMethods.IsWindowVisible( Handle );
		}

		public IntPtr SetWindowLong( User32.WindowLongFlags index, IntPtr value )
		{
			return NativeMethods.SetWindowLongPtr( Handle, (int)index, value );
		}

		public IntPtr GetWindowLong( User32.WindowLongFlags index )
		{
			return NativeMethods.GetWindowLongPtr( Handle, (int)index );
		}

		public User32.WindowStyles GetStyle()
		{
			// The pointer-sized value is narrowed to 32 bits before the cast to the style enum.
			return (User32.WindowStyles)PointerConversions.ToInt32( GetWindowLong( User32.WindowLongFlags.GWL_STYLE ) );
		}

		public User32.WindowExStyles GetExtendedStyle()
		{
			return (User32.WindowExStyles)PointerConversions.ToInt32( GetWindowLong( User32.WindowLongFlags.GWL_EXSTYLE ) );
		}

		public User32.WindowStyles SetStyle( User32.WindowStyles style )
		{
			// SetWindowLongPtr returns the previous value, so this returns the style in force
			// before the change.
			return (User32.WindowStyles)SetWindowLong( User32.WindowLongFlags.GWL_STYLE, new IntPtr( (int)style ) ).ToInt32();
		}

		public User32.WindowExStyles SetExtendedStyle( User32.WindowExStyles style )
		{
			return (User32.WindowExStyles)SetWindowLong( User32.WindowLongFlags.GWL_EXSTYLE, new IntPtr( (int)style ) ).ToInt32();
		}

		public bool Show()
		{
			return NativeMethods.ShowWindow( Handle, User32.ShowWindowCommands.SW_SHOW );
		}

		public bool Hide()
		{
			return NativeMethods.ShowWindow( Handle, User32.ShowWindowCommands.SW_HIDE );
		}

		public IntPtr BeginPaint( out PaintStruct paint )
		{
			// The returned device context is valid until EndPaint is called with the same
			// PaintStruct.
			return NativeMethods.BeginPaint( Handle, out paint );
		}

		public void EndPaint( ref PaintStruct paint )
		{
			NativeMethods.EndPaint( Handle, ref paint );
		}

		public void UpdateFrame()
		{
			// The zero rectangle is ignored because of SWP_NOMOVE and SWP_NOSIZE, and
			// SWP_DRAWFRAME makes the system redraw the frame, as a change through SetStyle needs.
			// SWP_NOZORDER is not among these flags, so the zero insert-after handle, HWND_TOP, is
			// applied.
			SetBounds( default( NativeRect ),
				User32.WindowPositionFlags.SWP_DRAWFRAME | User32.WindowPositionFlags.SWP_NOMOVE | User32.WindowPositionFlags.SWP_NOSIZE );
		}

		/// <summary>
		/// A device context from here or from GetWindowDC is handed back through ReleaseDC with
		/// this same handle.
		/// </summary>
		public IntPtr GetDC()
		{
			return NativeMethods.GetDC( Handle );
		}

		public IntPtr GetWindowDC()
		{
			return NativeMethods.GetWindowDC( Handle );
		}

		public bool ReleaseDC( IntPtr deviceContext )
		{
			return NativeMethods.ReleaseDC( Handle, deviceContext );
		}

		public bool ShowWindow( User32.ShowWindowCommands command )
		{
			return NativeMethods.ShowWindow( Handle, command );
		}

		public bool ValidateRect( ref NativeRect rect )
		{
			return NativeMethods.ValidateRect( Handle, ref rect );
		}

		public bool Validate()
		{
			// A zero region handle stands for the whole client area; Invalidate below uses the
			// same convention.
			return NativeMethods.ValidateRgn( Handle, IntPtr.Zero );
		}

		public bool InvalidateRect( ref NativeRect rect, bool erase = false )
		{
			return NativeMethods.InvalidateRect( Handle, ref rect, erase );
		}

		public bool Invalidate( bool erase = false )
		{
			return NativeMethods.InvalidateRgn( Handle, IntPtr.Zero, erase );
		}

		public bool HasCapture
		{
			// GetCapture reports the capturing window of the calling thread, so this is true only
			// when that window is this handle.
			get { return NativeMethods.GetCapture() == Handle; }
		}

		public virtual void CaptureMouse()
		{
			NativeMethods.SetCapture( Handle );
		}

		public virtual void ReleaseMouse()
		{
			// ReleaseCapture frees capture for the thread whether or not this window holds it.
			NativeMethods.ReleaseCapture();
		}

		public NativeRect ScreenToClient( ref NativeRect rect )
		{
			NativeRect result;
			MapScreenToClient( ref rect, out result );
			return result;
		}

		public NativeRect ClientToScreen( ref NativeRect rect )
		{
			NativeRect result;
			MapClientToScreen( ref rect, out result );
			return result;
		}

		public void CenterOnMonitor( bool useWorkArea = true )
		{
			MonitorInfo monitor;
			// MONITOR_DEFAULTTONEAREST picks a monitor even if the window lies off every screen;
			// the success flag of GetMonitorInfo is not checked.
			ExtendedNativeMethods.GetMonitorInfo( NativeMethods.MonitorFromWindow( Handle, User32.MonitorFlag.MONITOR_DEFAULTTONEAREST ), out monitor );

			NativeRect area = useWorkArea ? monitor.WorkArea : monitor.MonitorArea;
			int centerX = area.Left + area.Width / 2;
			int centerY = area.Top + area.Height / 2;
			NativeSize size = GetWindowSize();
			// Example: a work area at Left 0, Width 1920 gives centerX 960, and an 800-wide window
			// is placed at x 960 - 400 = 560; y follows the same way.
			SetPosition( centerX - size.Width / 2, centerY - size.Height / 2 );
		}

		public bool Destroy()
		{
			if( !NativeMethods.DestroyWindow( Handle ) )
				return false;

			// The handle is cleared only on success, so after a failed call it still refers to the
			// window.
			Handle = IntPtr.Zero;
			return true;
		}
	}
}
