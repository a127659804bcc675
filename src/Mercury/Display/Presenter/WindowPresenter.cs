/*
 * Base set of window creation parameters, each a virtual property that subclasses override:
 * coordinates and size return int.MinValue, class and window names return IntPtr.Zero, and class
 * styles return zero.
 */
using System;
using Quaratia.Win32Wrapper;

namespace Mercury.Display.Presenter
{
	public class WindowPresenter
	{
		public virtual int X
		{
			get { return int.MinValue; }
		}

		public virtual int Y
		{
			get { return int.MinValue; }
		}

	    public virtual int Width
		{
			get { return int.MinValue; }
		}

	    public virtual int Height
		{
			get { return int.MinValue; }
		}

		public virtual IntPtr WinClassName
		{
			get { return IntPtr.Zero; }
		}

		public virtual IntPtr WindowName
		{
			get { return IntPtr.Zero; }
		}

		public virtual User32.WindowStyles Styles
		{
			// WS_OVERLAPPED and WS_EX_LEFT are both zero, so by default no style bits are set.
			get { return User32.WindowStyles.WS_OVERLAPPED; }
		}

		public virtual uint ClassStyles
		{
			get { return 0; }
		}

		public virtual User32.WindowExStyles ExStyles
		{
			get { return User32.WindowExStyles.WS_EX_LEFT; }
		}
	}
}
