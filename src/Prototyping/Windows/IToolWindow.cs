/*
 * Tool window contract for placement, sizing, opacity and closing, hosting a toolbox container
 * under a settable window manager. The settable MouseDown properties hold the header location,
 * window rectangle and attached windows named for the mouse-down moment, for use alongside
 * IsMoving, MovingThreshold and AllowResize while moving or resizing.
 */
using System;
using System.Collections.Generic;

using Cvq;
using Jr9;
using vHC;
using v7X;
using gxqi;
using UxuM = global::Quaratia.SizeD;
using vxqL = global::Geometry.Vector2D;

namespace Prototyping.Windows
{
	public interface IToolWindow
	{
		event EventHandler<gv7> CommandKeyPressed;

		vxqL Location { get; set; }

		UxuM Size { get; }

		Qxqy Rect { get; }

		UxuM ClientSize { get; }

		A7p ToolboxContainer { get; }

		void SetMinSize(UxuM min);

		rHT WindowManager { get; set; }

		vxqL HeaderMouseDownScreenLoc { get; set; }

		IEnumerable<IToolWindow> MouseDownAttachedWindowsForMove { get; set; }

		brh<IToolWindow> MouseDownAttachedBottomForResize { get; set; }

		brh<IToolWindow> MouseDownAttachedRightForResize { get; set; }

		Qxqy MouseDownWindowRect { get; set; }

		bool IsMoving { get; set; }

		double MovingThreshold { get; }

		void SetRectangle(Qxqy newRect);

		void CloseWindow();

		void SetOpacity(double opacity);

		void BeforeDrag();

		bool AllowResize { get; set; }

		bool CanDropAndSnap { get; }
	}
}
