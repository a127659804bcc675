using System;
using System.Drawing;
using System.Windows.Forms;
using Quaratia.Win32Wrapper;
using Quaratia.Win32Wrapper.Windows;
using static Quaratia.Win32Wrapper.User32;

namespace UVmF;

/// <summary>
/// Mouse controller that forwards left-button presses on the window's non-client
/// area (title bar, borders) to the window and keeps the cursor shape in sync there.
/// </summary>
internal class hVmL : xLVQ.tLVo
{
	private const uint WM_SETCURSOR = 0x0020;
	private const uint WM_NCHITTEST = 0x0084;
	private const uint WM_NCLBUTTONDOWN = 0x00A1;
	private const int WM_MOUSEMOVE = 0x0200;

	private readonly TqOI.DqOV window;
	private bool overNonClientArea;

	public hVmL(TqOI.DqOV item)
	{
		window = item;
	}

	public override bool WL7o(pLcp.mLc2 args, ref wLUp.ALU2 results)
	{
		// Only left-button presses are forwarded to the non-client area
		if (results.MLOy() == MouseButton.Left && results.qLOO())
		{
			// Screen coordinates are read because WM_NCHITTEST expects screen, not client,
			// positions.
			var screenPos = System.Windows.Forms.Cursor.Position;
			var result = ForwardNonClientClick(screenPos);
			results.WLO9(result 
				? MouseButtonResult.Handled 
				: MouseButtonResult.NotHandled);
			return result;
		}
		return base.WL7o(args, ref results);
	}

	private bool ForwardNonClientClick(Point screenPos)
	{
		var handle = ((Control)window).Handle;
		var lParam = new IntPtr(EL9N.fL9g.DL9v(screenPos.X, screenPos.Y));
		var hitTestResult = (HitTestResult)(int)hLHR.dLHC.VLbS(handle, WM_NCHITTEST, IntPtr.Zero, lParam);
		// Presses in the client area or outside the window stay unhandled and go to the base
		// controller.
		if (hitTestResult == HitTestResult.HTNOWHERE || hitTestResult == HitTestResult.HTCLIENT)
		{
			return false;
		}
		// The press is on the frame, title bar or borders - let the window handle it
		hLHR.dLHC.KLbK(handle, WM_NCLBUTTONDOWN, new IntPtr((int)hitTestResult), lParam);
		return true;
	}

	public override bool TL0C(pLcp.mLc2 args, ref XLUl.nLUK results)
	{
		UpdateCursor(Cursor.Position);
		return base.TL0C(args, ref results);
	}

	private void UpdateCursor(Point screenPos)
	{
		var handle = ((Control)window).Handle;
		var lParam = new IntPtr(EL9N.fL9g.DL9v(screenPos.X, screenPos.Y));
		var hitTestResult = (HitTestResult)(int)hLHR.dLHC.VLbS(handle, WM_NCHITTEST, IntPtr.Zero, lParam);
		// Over the client area nothing is sent, except once right after leaving the frame, so the
		// client cursor is restored instead of keeping a resize arrow.
		if (hitTestResult == HitTestResult.HTCLIENT && !overNonClientArea)
		{
			return;
		}
		// WM_SETCURSOR's lParam carries the hit-test code in the low word and the triggering mouse
		// message in the high word, so the window picks the cursor for that frame area.
		var cursorParam = EL9N.fL9g.DL9v((int)hitTestResult, WM_MOUSEMOVE);
		hLHR.dLHC.VLbS(handle, WM_SETCURSOR, handle, new IntPtr(cursorParam));
		// Remembered so the next client-area move knows whether it just crossed from the frame.
		overNonClientArea = hitTestResult != HitTestResult.HTCLIENT;
	}
}
