/*
 * Keeps a scroll position for a target control as a value from 0 to 1 and draws a thumb for it.
 * Orientation comes from the bounds: wider than tall means horizontal. MouseDown starts a drag,
 * MouseMove turns pointer travel into a new Value, and MouseUp ends it. UpdateHover thickens the
 * thumb while the pointer is near it. Any change to Value, hover, IsActive or Visible asks the
 * target's root to repaint the thumb area.
 */
using System;
using gxqi;
using norratra;
using ox4y;
using vxqL = global::Geometry.Vector2D;
using VxDz;
using Ix7j;
using Px4R;
using rVz;
using uxLV;

namespace Mx4Z
{
	internal class OverlayScrollBar
	{
		private jx4b target;

		private bool isActive;

		private bool visible;

		private double thumbRatio;

		private Qxqy bounds;

		private Qxqy expandedBounds;

		private bool updatingValue;

		private double currentValue;

		private readonly qVm valueChangedHandlers = new qVm();

		private bool isDragging;

		private vxqL dragOffset;

		private bool isHovered;

		private vxqL lastMousePoint;

		public OverlayScrollBar(jx4b target)
		{
			txDm.oWct5B();
			Target = target;
		}

		public jx4b Target
		{
			get
			{
				return target;
			}
			set
			{
				target = value;
			}
		}

		public bool IsActive
		{
			get
			{
				return isActive;
			}
			set
			{
				isActive = value;
				Invalidate();
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
				Invalidate();
			}
		}

		public double ThumbRatio
		{
			get
			{
				return thumbRatio;
			}
			set
			{
				thumbRatio = value;
			}
		}

		/// <summary>
		/// The getter returns the thickened rectangle, not the one last assigned; the setter keeps
		/// the raw rectangle for all layout math.
		/// </summary>
		public Qxqy Bounds
		{
			get
			{
				return expandedBounds;
			}
			set
			{
				bounds = value;
				expandedBounds = ExpandThickness(bounds, AppRuntime.AppHost.Assets.mClF() * ControlScaleExtensions.Scale(Target));
			}
		}

		/// <summary>
		/// A square rectangle counts as vertical.
		/// </summary>
		private bool IsHorizontal
		{
			get
			{
				return bounds.Width > bounds.Height;
			}
		}

		/// <summary>
		/// The distance the thumb's leading edge can move, e.g. height 200 with an 80-long thumb
		/// gives 120.
		/// </summary>
		private double TrackLength
		{
			get
			{
				global::Quaratia.SizeD thumbSize;
				if (IsHorizontal)
				{
					double width = bounds.Width;
					thumbSize = ThumbSize;
					return width - thumbSize.Width;
				}
				double height = bounds.Height;
				thumbSize = ThumbSize;
				return height - thumbSize.Height;
			}
		}

		public double Value
		{
			get
			{
				return currentValue;
			}
			set
			{
				// A ValueChanged handler that sets Value again is ignored until the first change
				// finishes.
				if (updatingValue)
				{
					return;
				}
				updatingValue = true;
				double previous = currentValue;
				currentValue = global::Shared.Numerics.NumberExtensions.Clamp(value, 0.0, 1.0);
				// The change test uses the unclamped argument, and tiny differences raise no
				// event.
				if (Math.Abs(previous - value) > 0.0001)
				{
					Invalidate();
					OnValueChanged(EventArgs.Empty);
				}
				updatingValue = false;
			}
		}

		public event EventHandler ValueChanged
		{
			add
			{
				valueChangedHandlers.Add(value, true);
			}
			remove
			{
				valueChangedHandlers.Remove(value);
			}
		}

		private void OnValueChanged(EventArgs e)
		{
			valueChangedHandlers.Raise(this, e);
		}

		private Qxqy ThumbBounds
		{
			get
			{
				Qxqy thumb = new Qxqy(ThumbLocation, ThumbSize);
				// Only a hovered thumb is widened across the track.
				if (!isHovered)
				{
					return thumb;
				}
				return ExpandThickness(thumb, AppRuntime.AppHost.Assets.tCl5() * ControlScaleExtensions.Scale(Target));
			}
		}

		private vxqL ThumbLocation
		{
			get
			{
				// Value 0.5 on a 120 track puts the thumb 60 from the start.
				double offset = global::Shared.Numerics.NumberExtensions.Clamp(Value, 0.0, 1.0) * TrackLength;
				if (IsHorizontal)
				{
					return new vxqL(bounds.X + offset, bounds.Y);
				}
				return new vxqL(bounds.X, bounds.Y + offset);
			}
		}

		private global::Quaratia.SizeD ThumbSize
		{
			get
			{
				global::Quaratia.SizeD size = bounds.Size;
				double length = IsHorizontal ? size.Width : size.Height;
				double thumbLength = Math.Min(ThumbRatio, 1.0) * length;
				// Thumb length is the ratio, capped at 1, times the length, raised to at least 80
				// unless the whole length is 80 or less; e.g. ratio 0.1 on 300 gives 30, raised to
				// 80, while on 60 it stays 6.
				double result = length <= 80.0 ? thumbLength : Math.Max(thumbLength, 80.0);
				if (IsHorizontal)
				{
					return new global::Quaratia.SizeD(result, size.Height);
				}
				return new global::Quaratia.SizeD(size.Width, result);
			}
		}

		private vxqL ToLocal(vxqL point)
		{
			return point - bounds.Location;
		}

		/// <summary>
		/// Gives the fraction of the whole bounds length, not the track, so a click at 100 in a
		/// 200-long bar gives 0.5.
		/// </summary>
		private double ValueAt(vxqL point)
		{
			point = ToLocal(point);
			vxqL relative = point / bounds.Size;
			if (IsHorizontal)
			{
				return relative.X;
			}
			return relative.Y;
		}

		public void MouseDown(vxqL mousePoint)
		{
			Qxqy thumb = ThumbBounds;
			// A click off the thumb jumps to that point first; a drag starts either way, and
			// dragOffset is taken after the jump so the grabbed point stays under the pointer.
			if (!thumb.Contains(mousePoint))
			{
				Value = ValueAt(mousePoint);
			}
			isDragging = true;
			dragOffset = mousePoint - ThumbLocation;
		}

		public void MouseMove(vxqL mousePoint)
		{
			if (!isDragging)
			{
				return;
			}
			// Removing the grab offset gives the thumb's new offset, and dividing by TrackLength
			// turns it into a value.
			vxqL relative = (ToLocal(mousePoint) - dragOffset) / TrackLength;
			Value = IsHorizontal ? relative.X : relative.Y;
		}

		public void MouseUp()
		{
			isDragging = false;
			// Hover was not updated during the drag, so it is checked again at the last point
			// recorded then.
			UpdateHover(lastMousePoint);
		}

		public void Invalidate()
		{
			oxLP root = Target.Root;
			if (root != null)
			{
				root.Invalidate(ThumbBounds);
			}
		}

		public void Draw(jx7C context)
		{
			// A drag keeps the thumb drawn even when it is inactive or hidden.
			if ((IsActive && Visible) || isDragging)
			{
				HtN.Current.mvcG(context, ThumbBounds, isHovered ? AppRuntime.AppHost.Assets.xClc() : 0.0, false);
			}
		}

		/// <summary>
		/// Sets the rectangle's cross-axis thickness to the given amount, moving only the leading
		/// edge; e.g. a vertical rect at x 100, width 6, thickness 10 becomes x 96, width 10, and a
		/// smaller thickness shrinks it.
		/// </summary>
		private Qxqy ExpandThickness(Qxqy rect, double thickness)
		{
			double growth = thickness - (IsHorizontal ? rect.Height : rect.Width);
			vxqL offset = IsHorizontal ? new vxqL(0.0, growth) : new vxqL(growth, 0.0);
			vxqL location = rect.Location - offset;
			global::Quaratia.SizeD sizeGrowth = IsHorizontal ? new global::Quaratia.SizeD(0.0, growth) : new global::Quaratia.SizeD(growth, 0.0);
			return new Qxqy(location, rect.Size + sizeGrowth);
		}

		private Qxqy HoverBounds
		{
			get
			{
				return ExpandThickness(new Qxqy(ThumbLocation, ThumbSize), AppRuntime.AppHost.Assets.mClF() * ControlScaleExtensions.Scale(Target));
			}
		}

		internal void UpdateHover(vxqL mousePoint)
		{
			// While dragging, only the point is stored for MouseUp.
			if (isDragging)
			{
				lastMousePoint = mousePoint;
				return;
			}
			bool hovered = HoverBounds.Contains(mousePoint);
			if (isHovered != hovered)
			{
				isHovered = hovered;
				Invalidate();
			}
		}
	}
}
