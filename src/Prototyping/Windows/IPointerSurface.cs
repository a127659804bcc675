/*
 * Surface that raises mouse down, up, move and double-click events, plus command key press and
 * release, with explicit pointer capture and release.
 */
using System;

using Cvq;
using QvZ;

namespace Prototyping.Windows {
	public interface IPointerSurface {
		event EventHandler<Sv4> MouseDown;

		event EventHandler<Sv4> MouseUp;

		event EventHandler<Sv4> MouseMove;

		event EventHandler<Sv4> DoubleClick;

		event EventHandler<gv7> CommandKeyPressed;

		event EventHandler<gv7> CommandKeyReleased;

		void CapturePointer();

		void ReleasePointer();
	}
}
