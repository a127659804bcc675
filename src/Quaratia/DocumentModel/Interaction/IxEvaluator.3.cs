/*
 * Computes where rectangles land when an object is resized or its parent panel changes size.
 * ScaleRect scales a drag delta into the current rectangle's frame and keeps the rectangle's
 * relative place inside the original. The PinInfo overload of ApplyPinning then corrects each axis
 * by the object's pin rules against the old and new parent rectangles. The long ApplyPinning
 * overload chains these two and fits the result for rotation. CalculateSpacing runs that overload
 * for every nested object of a resized panel and shifts each result by an offset chosen from the
 * anchor string.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Newtonsoft.Json;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Interaction
{
	using RectD = gxqi.Qxqy;
	using SizeD = global::Quaratia.SizeD;
	public partial class IxEvaluator
	{
		public static RectD ScaleRect(RectD originalRect, RectD currentRect, PointD delta, Position resizeEdge, MovementFreedom freedom, out PointD scaledDelta, bool unconstrained = false)
		{
			// Scales the delta by the ratio of current to original size. For example, a delta of
			// (10, 0) with original width 100 and current width 50 gives a scaled X of 5.
			scaledDelta = delta * currentRect.Size / originalRect.Size;
			if (!unconstrained)
			{
				// When unconstrained is true, the axis restriction is skipped and both components
				// of the scaled delta are kept.
				scaledDelta.Restrict(freedom);
			}
			scaledDelta.Mirror(G2e.a2K.Ivay(resizeEdge));
			RectD result = currentRect.tWM5(scaledDelta.ToSize(), G2e.a2K.Ivay(resizeEdge));

			// deltaX and deltaY use the unscaled delta, because they resize originalRect itself
			// rather than currentRect. An axis that freedom does not allow contributes 0. Edges
			// for which ivxp holds (GetOppositeEdge maps these to Left) negate X; edges for which
			// HvxA holds negate Y.
			double deltaX;
			if (!freedom.Horizontal())
			{
				deltaX = 0d;
			}
			else if (G2e.a2K.ivxp(resizeEdge))
			{
				deltaX = -delta.X;
			}
			else
			{
				deltaX = delta.X;
			}

			double deltaY;
			if (!freedom.Vertical())
			{
				deltaY = 0d;
			}
			else if (G2e.a2K.HvxA(resizeEdge))
			{
				deltaY = -delta.Y;
			}
			else
			{
				deltaY = delta.Y;
			}

			// This is currentRect's offset as a fraction of the original size. It is re-applied to
			// the resized original, so the rectangle keeps its proportional position. For example,
			// with original X 0, width 100 and current X 50, the fraction is 0.5. If the resized
			// original has width 120, the new X is 60 plus its X. A zero original width or height
			// makes the division non-finite.
			PointD relativeLocation = (currentRect.Location - originalRect.Location) / originalRect.Size;
			RectD scaledOriginal = originalRect.tWM5(new SizeD(deltaX, deltaY), G2e.a2K.Ivay(resizeEdge));
			result.Location = relativeLocation * scaledOriginal.Size + scaledOriginal.Location;
			return result;
		}

		public static RectD ApplyPinning(object pinInfo, RectD originalRect, RectD currentRect, Position resizeEdge)
		{
			// Throws InvalidCastException unless pinInfo is a PinInfo.
			PinInfo pin = (PinInfo)pinInfo;
			RectD newParent = pin.NewParentRect;
			RectD parentChange = newParent - pin.OriginalParentRect;
			SizeD parentSizeChange = parentChange.Size;
			RectD change = currentRect - originalRect;
			PointD locationChange = change.Location;
			SizeD sizeChange = change.Size;
			RectD result = currentRect;

			// Fixed sizes are restored before the switches, so the Left and Right branches below
			// position a rectangle that already has its original width or height.
			if (pin.FixedWidth)
			{
				result.Width = originalRect.Width;
			}
			if (pin.FixedHeight)
			{
				result.Height = originalRect.Height;
			}

			double offsetX;
			switch (pin.PinHorizontal)
			{
				case Position.None:
					// With no horizontal pin, the object follows the parent's left edge, its right
					// edge, or their average. For example, if the left edge moves +10 and the
					// right edge +30, a resize edge that matches neither test shifts X by +20.
					if (G2e.a2K.HvxU(resizeEdge))
					{
						result.X += pin.NewParentRect.X - pin.OriginalParentRect.X;
					}
					else if (G2e.a2K.ivxp(resizeEdge))
					{
						result.X += pin.NewParentRect.Right - pin.OriginalParentRect.Right;
					}
					else
					{
						result.X += (pin.NewParentRect.X - pin.OriginalParentRect.X + pin.NewParentRect.Right - pin.OriginalParentRect.Right) / 2d;
					}
					break;
				case Position.Left:
					offsetX = originalRect.Left - pin.OriginalParentRect.Left;
					if (pin.FixedWidth)
					{
						result.X = newParent.Left + offsetX;
					}
					else if (G2e.a2K.ivxp(resizeEdge))
					{
						// The new right edge is placed at the same fraction of the parent's right
						// coordinate as before. X is capped at the parent's right, and the width
						// is clamped to between 1 and the parent's width.
						double ratio = originalRect.Right / pin.OriginalParentRect.Right;
						result.X = Math.Min(newParent.Left + offsetX, newParent.Right);
						result.Width = MathUtil.Clamp(ratio * newParent.Right - result.X, 1d, newParent.Width);
					}
					else
					{
						double previousX = result.X;
						result.Width = MathUtil.Clamp(result.Width + previousX - result.X, 1d, newParent.Width);
						result.X = newParent.Left + offsetX;
					}
					break;
				case Position.Right:
					// Right pins keep the original gap to the parent's right edge.
					offsetX = pin.OriginalParentRect.Right - originalRect.Right;
					if (pin.FixedWidth)
					{
						result.X = newParent.Right - offsetX - result.Width;
					}
					else if (!G2e.a2K.HvxU(resizeEdge))
					{
						result.X = newParent.Right - offsetX - result.Width;
					}
					else
					{
						// The remaining shift is shared between width and X, in proportion to how
						// much each already moved. For example, with a width change of 10 and an X
						// change of 30, a shift of 8 adds 2 to the width and 6 to X. When nothing
						// moved, total is 0 and the rectangle is left unchanged. The width never
						// drops below 0, and X never goes left of the parent.
						double total = Math.Abs(sizeChange.Width) + Math.Abs(locationChange.X);
						if (total != 0d)
						{
							double shift = newParent.Right - offsetX - result.Right;
							double widthShare = Math.Abs((originalRect.Width - result.Width) / total);
							double xShare = Math.Abs((originalRect.X - result.X) / total);
							result.Width = Math.Max(widthShare * shift + result.Width, 0d);
							result.X = Math.Max(xShare * shift + result.X, newParent.X);
						}
					}
					break;
				case Position.FillHorizontal:
					// A fill pin grows the width by exactly the parent's width change and keeps
					// the left offset.
					result.Width = originalRect.Width + parentSizeChange.Width;
					offsetX = originalRect.Left - pin.OriginalParentRect.Left;
					result.X = newParent.Left + offsetX;
					break;
				case Position.CenterHorizontal:
					// A centre pin keeps the distance between centres, then backs off half the
					// current width.
					offsetX = originalRect.Center.X - pin.OriginalParentRect.Center.X;
					result.X = newParent.Center.X + offsetX - result.Width / 2d;
					break;
			}

			double offsetY;
			switch (pin.PinVertical)
			{
				// The vertical pass mirrors the horizontal one. Rvx6 plays the part of HvxU, and
				// HvxA the part of ivxp.
				case Position.None:
					if (G2e.a2K.Rvx6(resizeEdge))
					{
						result.Y += pin.NewParentRect.Y - pin.OriginalParentRect.Y;
					}
					else if (G2e.a2K.HvxA(resizeEdge))
					{
						result.Y += pin.NewParentRect.Bottom - pin.OriginalParentRect.Bottom;
					}
					else
					{
						result.Y += (pin.NewParentRect.Y - pin.OriginalParentRect.Y + pin.NewParentRect.Bottom - pin.OriginalParentRect.Bottom) / 2d;
					}
					break;
				case Position.Top:
					offsetY = originalRect.Top - pin.OriginalParentRect.Top;
					if (pin.FixedHeight)
					{
						result.Y = newParent.Top + offsetY;
					}
					else if (G2e.a2K.HvxA(resizeEdge))
					{
						double ratio = originalRect.Bottom / pin.OriginalParentRect.Bottom;
						result.Y = Math.Min(newParent.Top + offsetY, newParent.Bottom);
						result.Height = MathUtil.Clamp(ratio * newParent.Bottom - result.Y, 1d, newParent.Height);
					}
					else
					{
						double previousY = result.Y;
						result.Height = MathUtil.Clamp(result.Height + previousY - result.Y, 1d, newParent.Height);
						result.Y = newParent.Top + offsetY;
					}
					break;
				case Position.Bottom:
					offsetY = pin.OriginalParentRect.Bottom - originalRect.Bottom;
					if (pin.FixedHeight)
					{
						result.Y = newParent.Bottom - offsetY - result.Height;
					}
					else if (!G2e.a2K.Rvx6(resizeEdge))
					{
						result.Y = newParent.Bottom - offsetY - result.Height;
					}
					else
					{
						// As in the Right case, the shift is split between height and Y in
						// proportion to their existing changes. When total is 0, the rectangle is
						// left unchanged.
						double total = Math.Abs(sizeChange.Height) + Math.Abs(locationChange.Y);
						if (total != 0d)
						{
							double shift = newParent.Bottom - offsetY - result.Bottom;
							double heightShare = Math.Abs((originalRect.Height - result.Height) / total);
							double yShare = Math.Abs((originalRect.Y - result.Y) / total);
							result.Height = Math.Max(heightShare * shift + result.Height, 0d);
							result.Y = Math.Max(yShare * shift + result.Y, newParent.Y);
						}
					}
					break;
				case Position.FillVertical:
					result.Height = originalRect.Height + parentSizeChange.Height;
					offsetY = originalRect.Top - pin.OriginalParentRect.Top;
					result.Y = newParent.Top + offsetY;
					break;
				case Position.CenterVertical:
					offsetY = originalRect.Center.Y - pin.OriginalParentRect.Center.Y;
					result.Y = newParent.Center.Y + offsetY - result.Height / 2d;
					break;
			}

			return result;
		}

		public static Dictionary<YJv.oJ2, gxqi.Qxqy> CalculateSpacing(object dynamicPanelState, SizeD size, object anchor)
		{
			var transforms = new Dictionary<YJv.oJ2, gxqi.Qxqy>();

			var startingBounds = ((DiagramObject)dynamicPanelState).BoundingRect;

			// The growth of the panel's bounding rectangle toward the requested size, expressed as
			// a point.
			var delta = (size - startingBounds.Size).ToPoint();

			var change = new global::Geometry.Vector2D();
			var anchorString = (string)anchor;

			// Centre anchors split the growth evenly: a 40-unit gain in width shifts children
			// left by 20. Right-side anchors take the full growth. The anchor ids are build A's
			// (the first-commit closure ayl in IxEvaluator.15, as SetSize in IxEvaluator.22).
			if (anchorString == lLQ0.ELQe.ULf1(80002) || anchorString == lLQ0.ELQe.ULf1(184886) || anchorString == lLQ0.ELQe.ULf1(80038))
				change.X = change.X - delta.X / 2;
			else if (anchorString == lLQ0.ELQe.ULf1(186938) || anchorString == lLQ0.ELQe.ULf1(80024) || anchorString == lLQ0.ELQe.ULf1(186986))
				change.X = change.X - delta.X;

			// The same scheme applies vertically: the first group of ids shifts by half of
			// delta.Y, and the second by all of it. Anchors in neither group leave that axis at 0.
			if (anchorString == lLQ0.ELQe.ULf1(80012) || anchorString == lLQ0.ELQe.ULf1(184886) || anchorString == lLQ0.ELQe.ULf1(80024))
				change.Y = change.Y - delta.Y / 2;
			else if (anchorString == lLQ0.ELQe.ULf1(186960) || anchorString == lLQ0.ELQe.ULf1(80038) || anchorString == lLQ0.ELQe.ULf1(186986))
				change.Y = change.Y - delta.Y;

			// Each child is laid out against the panel's old bounds with a BottomRight resize,
			// full freedom, atDesignTime false and no PinInfo. The anchor offset is added
			// afterwards. A child appearing twice would keep only its last entry.
			foreach (var panelObject in ((Layer)dynamicPanelState).GetNestedObjects(false))
			{
				var rect = ApplyPinning(panelObject, panelObject.Rect, panelObject.SizingRect.BoundingRect,
										 delta, startingBounds, Position.BottomRight, MovementFreedom.All, false, Orientation.None, null);
				transforms[panelObject] = rect + change;
			}

			return transforms;
		}

		public static RectD ApplyPinning(object diagramObject, RectD rect, RectD sizingRect, PointD anchor, RectD parentBounds,
											  Position pinning, MovementFreedom movement, bool atDesignTime, Orientation locked = Orientation.None, PinInfo pinInfo = null)
		{
			// With the aspect kept (callers pass keepAspectRatio here) the anchor is mirrored to the
			// pin's opposite corner, fitted to the parent's aspect, then mirrored back.
			if (atDesignTime)
			{
				var oppositePin = G2e.a2K.Ivay(pinning);
				// At design time, freedom is forced to All, and ScaleRect below also runs
				// unconstrained. An explicit locked orientation overrides the one that svaJ
				// derives from the pin.
				movement = MovementFreedom.All;
				anchor.Mirror(oppositePin);
				anchor.ConstrainToAspect(parentBounds, movement, locked != Orientation.None ? locked : G2e.a2K.svaJ(pinning));
				anchor.Mirror(oppositePin);
			}

			var angle = ((DiagramObject)diagramObject).Rotation;

			// designPinSize receives ScaleRect's mirrored, scaled delta, which the rotation fit
			// uses later.
			var pinnedRect = ScaleRect(parentBounds, sizingRect, anchor, pinning, movement, out var designPinSize, atDesignTime);

			if (pinInfo != null)
				pinnedRect = ApplyPinning(pinInfo, sizingRect, pinnedRect, pinning);

			// For multiples of 90, including 0, the bounding rectangle of the pinned rectangle
			// rotated by -angle is returned directly.
			if (angle % 90 == 0)
				return new SxqS.SxqM(pinnedRect, -angle).BoundingRect;

			var rotatedParent = new SxqS.SxqM(parentBounds, angle);
			var sin = rotatedParent.kChT();
			var cos = rotatedParent.aChq();
			var rotatedPin = G2e.a2K.Ivay(G2e.a2K.Rotate(pinning, -angle));
			var pinOffset = exQj.dxQC.umr9(designPinSize, PointD.Zero, -sin, cos);
			pinOffset.Mirror(rotatedPin);
			var rotatedParentBounds = rotatedParent.BoundingRect;

			// The aspect ratio is taken from the unrotated rect, adjusted by the rotated pin
			// offset relative to the rotated parent's bounds.
			var aspect = (rect.Width + pinOffset.X / rotatedParentBounds.Width) / (rect.Height + pinOffset.Y / rotatedParentBounds.Height);

			// The height is chosen so that, with width equal to aspect times height, the rotated
			// box matches pinnedRect's height.
			var height = pinnedRect.Height / (Math.Abs(aspect * sin) + Math.Abs(cos));
			var width = aspect * height;
			var newRect = new SxqS.SxqM(new RectD(0, 0, width, height), angle).BoundingRect;

			// If fitting to the height makes the rotated box too wide, the fit is redone from the
			// width instead.
			if (newRect.Width > pinnedRect.Width)
			{
				width = pinnedRect.Width / (Math.Abs(sin / aspect) + Math.Abs(cos));
				height = width / aspect;
				newRect = new SxqS.SxqM(new RectD(0, 0, width, height), angle).BoundingRect;
			}

			var x = pinnedRect.X - newRect.X;
			var y = pinnedRect.Y - newRect.Y;

			// By default the result aligns to pinnedRect's top-left. The branches below move it to
			// the far side when the pinning edge satisfies ivxp or HvxA.
			if (G2e.a2K.ivxp(pinning))
				x = x + pinnedRect.Width - newRect.Width;

			if (G2e.a2K.HvxA(pinning))
				y = y + pinnedRect.Height - newRect.Height;

			return new RectD(x, y, width, height);
		}

		/// <summary>
		/// Returns the edge across from the given one on an axis that orientation allows, checking
		/// the horizontal axis first. It returns None when no allowed axis matches.
		/// </summary>
		private static Position GetOppositeEdge(Position edge, Orientation orientation)
		{
			if (orientation.Horizontal())
			{
				if (G2e.a2K.ivxp(edge))
				{
					return Position.Left;
				}
				if (G2e.a2K.HvxU(edge))
				{
					return Position.Right;
				}
			}
			if (orientation.Vertical())
			{
				if (G2e.a2K.HvxA(edge))
				{
					return Position.Top;
				}
				if (G2e.a2K.Rvx6(edge))
				{
					return Position.Bottom;
				}
			}
			return Position.None;
		}
	}
}
