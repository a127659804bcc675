using System;

#pragma warning disable IDE1006
#pragma warning disable IDE0049, IDE0040


namespace lMo
{
	public partial class IMY : cSr.DiagramMode
	{
		/// <summary>Represents a custom shape.</summary>
		public partial class TWP : IMY.zWr
		{
			#region Methods

			/// <summary>Handles a cursor position in the canvas.</summary>
			/// <param name="x">X position of the cursor.</param>
			/// <param name="y">Y position of the cursor.</param>
			/// <param name="position">Position of the cursor.</param>
			public override void Scaled(Double x, Double y, global::Geometry.Vector2D position)
			{
				if (gyvd())
				{
					// When gyvd() holds, the stored point is reset to LWMP before the offset is
					// taken, and automatic reflow is turned off while the cursor drives the shape.
					xy6U = global::Geometry.Vector2D.Zero;
					Jy6d().AutoReflowInEditor = false;
				}
				var current = new global::Geometry.Vector2D(x, y);
				// MoveSegment takes the offset since the previous cursor position, not an absolute
				// point, so each call moves the segment only by the latest cursor step.
				Jy6d().MoveSegment(Gy6c(), current - xy6U, false);
				// Storing the current point makes the next call's offset relative to this one;
				// without it the segment would move by the full distance again on every call.
				xy6U = current;
				base.Scaled(x, y, position);
			}

			/// <summary>Called when the object is moved.</summary>
			public override void Moved(Double dx, Double dy)
			{
				ECUl(true);
				// After a move the stored point is reset to LWMP, so the next cursor offset is
				// measured from there and not from a position recorded before the move.
				xy6U = global::Geometry.Vector2D.Zero;
				base.Moved(dx, dy);
			}

			/// <summary>Draw the custom shape.</summary>
			/// <param name="dc">The drawing context.</param>
			public override void Render(Ix7j.jx7C dc)
			{
			    var rect = GetDeviceRect(dc);
			    exQj.dxQC.hmrG(dc, rect, false, Jy6d().AutoReflowInEditor, false);
			}

			#endregion
		}


		/// <summary>Represents an ellipse.</summary>
		private class XWV : IMY.zWr
		{
			#region Constructors

			/// <summary>Creates a new ellipse.</summary>
			public XWV(IMY.MWI owner) : base(owner)
			{
			    VxDz.txDm.oWct5B();
			    SetActive(true);
			    SetMovementFreedom(Quaratia.Platform.MovementFreedom.All);
			    SetStyle(OSi.xSy.tyxR());
			    SetOrder(256);
			}

			/// <summary>Gets the ellipse DrawingLibraryID.</summary>
			public override Int32 GetPriority() => 2;

			/// <summary>Gets a flag indicating that the ellipse supports flowchart connection points.</summary>
			public override Boolean WCUw() => true;

			/// <summary>Gets ellipse scaling mode.</summary>
			protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedCenter;

			public override Boolean SCUa() => base.SCUa() && G2e.a2K.hvRc(Jy6d().ConnType);

			/// <summary>Generates ellipse connection points.</summary>
			protected override void pCUc()
			{
			    // Connection points are generated around the current middle point, with 6 passed
			    // to JyvH.
			    SetRectangle(JyvH(Jy6d().MiddlePoint, 6));
			}

			#endregion

			#region Methods

			/// <summary>Handles a cursor position in the canvas.</summary>
			/// <param name="dX">X position of the cursor.</param>
			/// <param name="dY">Y position of the cursor.</param>
			/// <param name="pPosition">Position of the cursor.</param>
			public override void Scaled(Double dX, Double dY, global::Geometry.Vector2D pPosition)
			{
			    if (gyvd())
			    {
			        Jy6d().AutoReflowInEditor = false;
			    }
			    Jy6d().D0ht();
			    // The ellipse is placed by absolute position, so its middle point follows the
			    // cursor directly and no previous point is kept.
			    Jy6d().MiddlePoint = pPosition;
			    // Update runs after the middle point changes and before the base handler sees the
			    // new cursor position.
			    Update();
			    base.Scaled(dX, dY, pPosition);
			}

			/// <summary>Called when the object is moved.</summary>
			public override void Moved(Double dx, Double dy)
			{
			    ECUl(true);
			    base.Moved(dx, dy);
			}

			/// <summary>Draw the ellipse.</summary>
			/// <param name="dc">The drawing context.</param>
			public override void Render(Ix7j.jx7C dc)
			{
			    var rect = GetDeviceRect(dc);
			    exQj.dxQC.hmrG(dc, rect, false, Jy6d().AutoReflowInEditor, false);
			}

			#endregion
		}
	}
}
