/*
 * A centre control that keeps two independent flags, CenterHorizontal and CenterVertical, in its
 * own field instead of the base single selection. The face is divided by diagonals through the
 * centre: clicks in the left or right triangle toggle the horizontal flag, and clicks anywhere
 * else toggle the vertical flag. Mouse moves track which region is hovered to choose the tooltip
 * and highlight. Painting fills the background, draws the hover highlight, then both centre lines,
 * with the selected line drawn last.
 */
using System;
using Quaratia.Core;

namespace Quaratia.Components
{
    internal class ResizeCornerEx : ResizeCorner
    {
        /// <summary>
        /// Backing store for the overridden Position; any mix of the two centre flags can be held
        /// here.
        /// </summary>
        private Quaratia.Platform.Position m_Bits;
        private bool m_OverHorizontal;
        private bool m_OverVertical;

        public ResizeCornerEx() : base(Quaratia.Platform.Position.Center)
        {
        }

        protected override void OnMouseClick(MouseButtonEvent eventArgs)
        {
            if (!Enabled)
            {
                return;
            }
            if (!IsInHorizontalArea(eventArgs.Location))
            {
                // XOR flips only the clicked flag. For example, with CenterHorizontal set, a click
                // in the top triangle gives CenterHorizontal|CenterVertical.
                Position ^= Quaratia.Platform.Position.CenterVertical;
            }
            else
            {
                Position ^= Quaratia.Platform.Position.CenterHorizontal;
            }
        }

        private bool IsInHorizontalArea(Vector location)
        {
            // Two triangles share their apex at the centre, one against the left edge and one
            // against the right. Points in the top or bottom triangles return false.
            return Geometry.IsPointInTriangle(location, Bounds.TopLeft, Bounds.Center, Bounds.BottomLeft)
                || Geometry.IsPointInTriangle(location, Bounds.TopRight, Bounds.Center, Bounds.BottomRight);
        }

        public void SetHorizontal(bool h)
        {
            // Sets or clears only the horizontal bit and leaves the vertical bit as it was.
            Position = h
                ? Position | Quaratia.Platform.Position.CenterHorizontal
                : Position & ~Quaratia.Platform.Position.CenterHorizontal;
        }

        public void SetVertical(bool v)
        {
            Position = v
                ? Position | Quaratia.Platform.Position.CenterVertical
                : Position & ~Quaratia.Platform.Position.CenterVertical;
        }

        public override Quaratia.Platform.Position Position
        {
            get => m_Bits;
            protected set
            {
                // Skips the repaint and the event when nothing changed.
                if (m_Bits == value) return;

                m_Bits = value;
                Invalidate(false, false);
                OnPositionChanged();
            }
        }

        /// <summary>
        /// Clears both flags at once, raising a single PositionChanged if either was set.
        /// </summary>
        public override void Reset() => Position = Quaratia.Platform.Position.None;

        /// <summary>
        /// Yields either CenterHorizontal or None.
        /// </summary>
        public Quaratia.Platform.Position Horizontal => Position & Quaratia.Platform.Position.CenterHorizontal;

        public Quaratia.Platform.Position Vertical => Position & Quaratia.Platform.Position.CenterVertical;

        protected override void OnHoverChanged(EventArgs eventArgs)
        {
            base.OnHoverChanged(eventArgs);
            // Leaving the control clears both hover flags so no highlight remains after the
            // pointer is gone.
            if (!MouseIn)
            {
                m_OverHorizontal = false;
                m_OverVertical = false;
            }
            Invalidate(false, false);
        }

        public override void OnMouseMove(MouseMoveEvent mouseMoveEvent)
        {
            base.OnMouseMove(mouseMoveEvent);
            var wasOverHorizontal = m_OverHorizontal;
            var wasOverVertical = m_OverVertical;
            m_OverHorizontal = IsInHorizontalArea(mouseMoveEvent.Location);
            // After any move exactly one of the two flags is true; both are false only after the
            // pointer leaves.
            m_OverVertical = !m_OverHorizontal;
            if (wasOverHorizontal != m_OverHorizontal || wasOverVertical != m_OverVertical)
            {
                // Updated only when the hovered region changes; the refresh lets the new text show
                // while the pointer stays over the control.
                ToolTip = GetToolTip(m_OverHorizontal ? Quaratia.Platform.Position.CenterHorizontal : Quaratia.Platform.Position.CenterVertical);
                Invalidate(false, false);
                ToolTipManager.Refresh();
            }
        }

        public override void OnPaint(PaintContext context)
        {
            var color = UiColors.Current.SoftContrastUiColor;
            if (!Enabled)
            {
                color = UiColors.Current.ToDisabled(color);
            }
            // Fully opaque fill, so the background hides whatever lies behind the control.
            context.Canvas.FillRectangle(color.WithOpacity(1d), Bounds);
            if (Enabled)
            {
                if (m_OverHorizontal)
                {
                    // Inset 2 rather than the lines' 3, so the highlight reaches one pixel past
                    // each end of the line.
                    context.Canvas.DrawLine(HighlightStroke,
                        Bounds.LeftCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(2d, 0d),
                        Bounds.RightCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(2d, 0d));
                }
                else if (m_OverVertical)
                {
                    context.Canvas.DrawLine(HighlightStroke,
                        Bounds.TopCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(0d, 2d),
                        Bounds.BottomCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(0d, 2d));
                }
            }
            // The selected line's thicker stroke is drawn last so it lies on top at the crossing.
            // When both flags are set, the horizontal line ends up on top.
            if (HasHorizontal(Position))
            {
                DrawVerticalLine(context);
                DrawHorizontalLine(context);
            }
            else
            {
                DrawHorizontalLine(context);
                DrawVerticalLine(context);
            }
        }

        private void DrawHorizontalLine(PaintContext context)
        {
            // Inset 3 at both ends, unlike a single side, whose inset differs between its two
            // ends.
            context.Canvas.DrawLine(GetLineStroke(HasHorizontal(Position), Enabled),
                Bounds.LeftCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(3d, 0d),
                Bounds.RightCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(3d, 0d));
        }

        private void DrawVerticalLine(PaintContext context)
        {
            context.Canvas.DrawLine(GetLineStroke(HasVertical(Position), Enabled),
                Bounds.TopCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(0d, 3d),
                Bounds.BottomCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(0d, 3d));
        }
    }
}
