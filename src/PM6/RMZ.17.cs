/*
 * Computes how far a selection should step in a direction and turns a dragged handle point into
 * resized selection bounds. XMYh builds a target for each edge the direction involves from the
 * grid, the printable page boundaries and the guide lines. It reads the SnapToGrid,
 * ShowPrintGuides and SnapToGuides settings, and asks IMYy for the guide next to an edge in a
 * sorted copy of the guide list. EMYT reads the current selection and active handle, can force
 * corner drags to keep the selection's proportions, then moves only the edges that handle
 * controls. PMYM clears Mytj when its sender is hidden.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using static UKd.SKx;
using gxqi;
using Shared.Numerics;
using vxqL = global::Geometry.Vector2D;
using SnapEvaluation = global::Quaratia.Events.SnapEvaluation;
using AppRuntime;
using DNa;
using G2e;
using nfA;
using wxDc;
using global::MelsaVan.Models.Grid;
using Jr9;

namespace PM6
{
	public partial class RMZ : GridTrackSizeList
	{
		/// <summary>
		/// The horizontal guide list serves the Y edges and the vertical list serves the X edges.
		/// If a direction passes more than one test on the same axis, the later block overwrites
		/// the earlier offset. snappedToGuide reports whether any guide replaced the grid or page
		/// target.
		/// </summary>
		public vxqL XMYh(Qxqy bounds, Direction direction, out bool snappedToGuide)
		{
			brh<int> horizontalGuides = GetGuidePositions(false);
			brh<int> verticalGuides = GetGuidePositions(true);

			snappedToGuide = false;

			vxqL offset = vxqL.Zero;
			double pageHeight = GetPrintableHeight();
			double pageWidth = GetPrintableWidth();

			if (a2K.fvxM(direction))
			{
				double bottom;
				if (SnapToGrid)
				{
					// Rounds to the nearest grid line, with halves going away from zero. With
					// Bottom 25 and grid height 10, 2.5 rounds to 3, giving 30. Bottom 24 gives
					// 20, which the next check pushes to 30.
					bottom = NumberExtensions.Round(bounds.Bottom / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
				}
				else
				{
					bottom = bounds.Bottom + 10.0;
				}
				// The target must lie strictly beyond the edge, so an edge already on a grid line,
				// such as Bottom 30, moves to 40.
				if (bottom <= bounds.Bottom)
				{
					bottom += GridSize.Height;
				}
				if (ShowPrintGuides)
				{
					// This is the next page boundary at or below the edge. If the edge sits
					// exactly on a boundary this equals Bottom, so the offset becomes zero until
					// the final check adds a grid height.
					double pageBottom = NumberExtensions.Ceiling(bounds.Bottom / pageHeight) * pageHeight;
					if (pageBottom < bottom)
					{
						bottom = pageBottom;
					}
				}
				if (SnapToGuides)
				{
					int guide = IMYy(new List<int>(horizontalGuides), bounds.Bottom, wxDc.FxDB.bJku(189780));
					// The guide wins a tie. When IMYy finds no guide it returns 1000000 or
					// -1000000, and that distance keeps the grid or page target.
					if (Math.Abs(bottom - bounds.Bottom) >= Math.Abs(guide - bounds.Bottom))
					{
						snappedToGuide = true;
						bottom = guide;
					}
				}
				offset.Y = bottom - bounds.Bottom;
				// Ensures a step always moves more than half a unit, so it never stalls in place.
				if (offset.Y <= 0.5)
				{
					offset.Y += GridSize.Height;
				}
			}

			if (a2K.cvxt(direction))
			{
				double top;
				if (SnapToGrid)
				{
					top = NumberExtensions.Round(bounds.Top / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
				}
				else
				{
					top = bounds.Top - 10.0;
				}
				// Mirrors the bottom case: the target must lie strictly above the edge.
				if (top >= bounds.Top)
				{
					top -= GridSize.Height;
				}
				if (ShowPrintGuides)
				{
					double pageTop = NumberExtensions.Floor(bounds.Top / pageHeight) * pageHeight;
					if (pageTop > top)
					{
						top = pageTop;
					}
				}
				if (SnapToGuides)
				{
					int guide = IMYy(new List<int>(horizontalGuides), bounds.Top, wxDc.FxDB.bJku(189796));
					if (Math.Abs(top - bounds.Top) >= Math.Abs(guide - bounds.Top))
					{
						snappedToGuide = true;
						top = guide;
					}
				}
				offset.Y = top - bounds.Top;
				if (offset.Y >= -0.5)
				{
					offset.Y -= GridSize.Height;
				}
			}

			if (a2K.dvxw(direction))
			{
				double left;
				if (SnapToGrid)
				{
					left = NumberExtensions.Round(bounds.Left / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
				}
				else
				{
					left = bounds.Left - 10.0;
				}
				if (left >= bounds.Left)
				{
					left -= GridSize.Width;
				}
				if (ShowPrintGuides)
				{
					double pageLeft = NumberExtensions.Floor(bounds.Left / pageWidth) * pageWidth;
					if (pageLeft > left)
					{
						left = pageLeft;
					}
				}
				if (SnapToGuides)
				{
					// Left uses the same IMYy mode as the top edge, which returns the last guide
					// strictly before the edge.
					int guide = IMYy(new List<int>(verticalGuides), bounds.Left, wxDc.FxDB.bJku(189796));
					if (Math.Abs(left - bounds.Left) >= Math.Abs(guide - bounds.Left))
					{
						snappedToGuide = true;
						left = guide;
					}
				}
				offset.X = left - bounds.Left;
				if (offset.X >= -0.5)
				{
					offset.X -= GridSize.Width;
				}
			}

			if (a2K.Bvxh(direction))
			{
				double right;
				if (SnapToGrid)
				{
					right = NumberExtensions.Round(bounds.Right / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
				}
				else
				{
					right = bounds.Right + 10.0;
				}
				if (right <= bounds.Right)
				{
					right += GridSize.Width;
				}
				if (ShowPrintGuides)
				{
					double pageRight = NumberExtensions.Ceiling(bounds.Right / pageWidth) * pageWidth;
					if (pageRight < right)
					{
						right = pageRight;
					}
				}
				if (SnapToGuides)
				{
					int guide = IMYy(new List<int>(verticalGuides), bounds.Right, wxDc.FxDB.bJku(189780));
					if (Math.Abs(right - bounds.Right) >= Math.Abs(guide - bounds.Right))
					{
						snappedToGuide = true;
						right = guide;
					}
				}
				offset.X = right - bounds.Right;
				if (offset.X <= 0.5)
				{
					offset.X += GridSize.Width;
				}
			}
			return offset;
		}

		private void PMYM(object sender, EventArgs e)
		{
			// The cast throws if the sender is not an afH.
			if (!((afH)sender).Visible)
			{
				Mytj = null;
			}
		}

		/// <summary>
		/// num2 holds the last value passed and num its distance. With the 189780 mode it returns
		/// the first value strictly greater than position, or 1000000 if there is none. With the
		/// 189796 mode it returns the last value strictly less than position, or -1000000 if there
		/// is none. Any other mode returns the closest value, taking the lower one on a tie. For
		/// example, with values {10, 40} and position 40, the first mode gives 1000000 and the
		/// second gives 10.
		/// </summary>
		private int IMYy(IEnumerable<int> values, double position, string mode)
		{
			List<int> list = new List<int>(values);
			list.Sort();
			double num = 1000000.0;
			int num2 = -1000000;
			foreach (int current in list)
			{
				if (current >= position)
				{
					if (mode == wxDc.FxDB.bJku(189780))
					{
						if (current > position)
						{
							return current;
						}
						num2 = current;
						num = Math.Abs(position - num2);
					}
					else if (mode == wxDc.FxDB.bJku(189796))
					{
						return num2;
					}
					else
					{
						return (Math.Abs(position - current) < num) ? current : num2;
					}
				}
				else
				{
					num2 = current;
					num = Math.Abs(position - num2);
				}
			}
			if (mode == wxDc.FxDB.bJku(189780) && num2 <= position)
			{
				return 1000000;
			}
			return num2;
		}

		/// <summary>
		/// Turns a dragged point into new selection bounds for the active handle. It returns
		/// SnapEvaluation.NoClip when the drag crosses the opposite edge and the handle cannot collapse to zero
		/// size on that axis.
		/// </summary>
		private Qxqy EMYT(vxqL point)
		{
			Qxqy bounds = Selection.g0W5();
			// Taken from the bounds before any change and used to keep corner drags proportional.
			double aspectRatio = bounds.Height / bounds.Width;
			PWn handle = (PWn)vMjj();
			// Rotates the handle's position by its rotation, so the edge tests below act on the
			// rotated role.
			Position position = a2K.Rotate(a2K.Ivay(handle.Position), handle.Rotation);
			bool collapsedHorizontally = false;

			// Only corner handles are constrained, and only when wNu.aTbz returns true.
			if (wNu.aTbz(AppHost.Services.yCtE())
				&& (position == Position.TopLeft || position == Position.TopRight || position == Position.BottomRight || position == Position.BottomLeft))
			{
				// Width and height are measured from the edge opposite the handle, and the larger
				// proportional size wins. For bounds of 100 by 50 (ratio 0.5) dragged to width 80
				// and height 60, 80 × 0.5 = 40 is less than 60, so X moves until the width is 60 /
				// 0.5 = 120.
				double width = a2K.HvxU(position) ? point.X - bounds.X : bounds.Right - point.X;
				double height = a2K.Rvx6(position) ? point.Y - bounds.Y : bounds.Bottom - point.Y;
				if (width * aspectRatio > height)
				{
					double y = a2K.Rvx6(position) ? bounds.Y + width * aspectRatio : bounds.Bottom - width * aspectRatio;
					point = new vxqL(point.X, y);
				}
				else if (height > width * aspectRatio)
				{
					double x = a2K.HvxU(position) ? bounds.X + height / aspectRatio : bounds.Right - height / aspectRatio;
					point = new vxqL(x, point.Y);
				}
			}

			if (a2K.HvxU(position))
			{
				// Reaching the opposite edge, not only crossing it, counts here. The width
				// collapses to zero only if the handle may also move vertically.
				if (point.X <= bounds.Left)
				{
					if (!a2K.Vertical(handle.GetMovementFreedom()))
					{
						return SnapEvaluation.NoClip;
					}
					collapsedHorizontally = true;
					bounds = new Qxqy(bounds.Left, bounds.Y, 0.0, bounds.Height);
				}
				else
				{
					bounds = new Qxqy(bounds.X, bounds.Y, point.X - bounds.X, bounds.Height);
				}
			}
			else if (a2K.ivxp(position))
			{
				if (point.X >= bounds.Right)
				{
					if (!a2K.Vertical(handle.GetMovementFreedom()))
					{
						return SnapEvaluation.NoClip;
					}
					collapsedHorizontally = true;
					bounds = new Qxqy(bounds.Right, bounds.Y, 0.0, bounds.Height);
				}
				else
				{
					bounds = new Qxqy(point.X, bounds.Y, bounds.Right - point.X, bounds.Height);
				}
			}

			if (a2K.Rvx6(position))
			{
				if (point.Y <= bounds.Top)
				{
					// Collapsing both axes is refused, so a point at or past both opposite edges
					// yields NoClip.
					if (collapsedHorizontally || !a2K.Horizontal(handle.GetMovementFreedom()))
					{
						return SnapEvaluation.NoClip;
					}
					return new Qxqy(bounds.X, bounds.Y, bounds.Width, 0.0);
				}
				// Returns at once, so a position that passes Rvx6 never reaches the HvxA test.
				return new Qxqy(bounds.X, bounds.Y, bounds.Width, point.Y - bounds.Y);
			}
			if (a2K.HvxA(position))
			{
				if (point.Y >= bounds.Bottom)
				{
					if (collapsedHorizontally || !a2K.Horizontal(handle.GetMovementFreedom()))
					{
						return SnapEvaluation.NoClip;
					}
					return new Qxqy(bounds.X, bounds.Bottom, bounds.Width, 0.0);
				}
				return new Qxqy(bounds.X, point.Y, bounds.Width, bounds.Bottom - point.Y);
			}
			// Reached when neither vertical test matches, so only the horizontal change applies.
			return bounds;
		}
	}
}
