/*
 * A toggle control for one side of a box (left, top, right or bottom) that the user selects or
 * clears by clicking. A click flips Selected, and each real change repaints the control and raises
 * PositionChanged. Position reports the stored side only while selected and None otherwise.
 * Painting draws a line across the control: accent-coloured and thicker when selected, with a
 * wider highlight stroke underneath while hovered and enabled.
 */
using System;
using Quaratia.Core;
using Quaratia.Localization;

namespace Quaratia.Components
{
    internal class ResizeCorner : Mouse
    {
        /// <summary>
        /// The side this control stands for, fixed at construction; Position and painting compare
        /// against it.
        /// </summary>
        protected readonly Quaratia.Platform.Position m_Position;
        /// <summary>
        /// Created on the first subscription and null until then, which is why remove and
        /// OnPositionChanged use null-conditional access.
        /// </summary>
        private HandlerCollection m_PositionChanged;
        private bool m_Selected;

        public ResizeCorner(Quaratia.Platform.Position position)
        {
            m_Position = position;
            // The tooltip is built once here from the English label that GetToolTip returns for
            // this side.
            ToolTip = Localizer.Translate(GetToolTip(position));
        }

        /// <summary>
        /// Returns an English label for the six single positions listed; any other value, including
        /// combined flags, gives an empty string.
        /// </summary>
        protected static string GetToolTip(Quaratia.Platform.Position position)
        {
            return position switch
            {
                Quaratia.Platform.Position.Left => "Left",
                Quaratia.Platform.Position.Top => "Top",
                Quaratia.Platform.Position.Right => "Right",
                Quaratia.Platform.Position.Bottom => "Bottom",
                Quaratia.Platform.Position.CenterVertical => "Center Vertical",
                Quaratia.Platform.Position.CenterHorizontal => "Center Horizontal",
                _ => string.Empty,
            };
        }

        protected override void OnMouseClick(MouseButtonEvent eventArgs)
        {
            // A disabled control ignores clicks, so its selection cannot change.
            if (!Enabled)
            {
                return;
            }
            Selected = !Selected;
        }

        protected override void OnHoverChanged(EventArgs eventArgs)
        {
            base.OnHoverChanged(eventArgs);
            // Repaints so the hover highlight in OnPaint appears or disappears.
            Invalidate(false, false);
        }

        public event EventHandler PositionChanged
        {
            add
            {
                if (m_PositionChanged == null)
                {
                    m_PositionChanged = new HandlerCollection();
                }
                m_PositionChanged.Add(value, true);
            }
            remove => m_PositionChanged?.Remove(value);
        }

        protected void OnPositionChanged()
        {
            m_PositionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal bool Selected
        {
            get => m_Selected;
            set
            {
                // Acts only on a real change, so setting the same value twice neither repaints nor
                // raises PositionChanged.
                if (m_Selected != value)
                {
                    m_Selected = value;
                    Invalidate(false, false);
                    OnPositionChanged();
                }
            }
        }

        public virtual Quaratia.Platform.Position Position
        {
            // For example, a Top control reports Top while selected and None otherwise.
            get => Selected ? m_Position : Quaratia.Platform.Position.None;
            // Selects when the given flags include this side. For example, Top|Left passed to a
            // Top control selects it, and None clears it.
            protected set => Selected = value.HasFlag(m_Position);
        }

        public virtual void Reset() => Selected = false;

        protected bool HasVertical(Quaratia.Platform.Position position) => position.Top() || position.Bottom() || position.CenterVertical();

        protected bool HasHorizontal(Quaratia.Platform.Position position) => position.Left() || position.Right() || position.CenterHorizontal();

        public override void OnPaint(PaintContext context)
        {
            // Position equals m_Position only through selection, so the stroke follows the
            // selected state.
            var stroke = GetLineStroke(Position == m_Position, Enabled);
            var start = Vector.Zero;
            var end = Vector.Zero;
            // Only the four sides set the endpoints; any other position leaves both at zero.
            switch (m_Position)
            {
                case Quaratia.Platform.Position.Left:
                    // The inset is 3 on the edge named by the side and 1 on the opposite edge. For
                    // example, bounds spanning x 0 to 20 at centre y 10 give a line from (3,10) to
                    // (19,10).
                    start = Bounds.LeftCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(3d, 0d);
                    end = Bounds.RightCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(1d, 0d);
                    break;
                case Quaratia.Platform.Position.Top:
                    start = Bounds.TopCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(0d, 3d);
                    end = Bounds.BottomCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(0d, 1d);
                    break;
                case Quaratia.Platform.Position.Right:
                    start = Bounds.LeftCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(1d, 0d);
                    end = Bounds.RightCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(3d, 0d);
                    break;
                case Quaratia.Platform.Position.Bottom:
                    start = Bounds.TopCenter.Round(0, MidpointRounding.AwayFromZero) + new Vector(0d, 1d);
                    end = Bounds.BottomCenter.Round(0, MidpointRounding.AwayFromZero) - new Vector(0d, 3d);
                    break;
            }
            if (MouseIn && Enabled)
            {
                var orientation = m_Position.DirectionOrPointOrientation();
                // Unit vector along the vertical or horizontal axis, chosen from the orientation,
                // used to stretch the highlight one pixel past each end.
                var direction = new Vector(orientation.Vertical() ? 0d : 1d, orientation.Vertical() ? 1d : 0d);
                context.Canvas.DrawLine(HighlightStroke, start - direction, end + direction);
            }
            // Drawn after the highlight so the main stroke sits on top of it.
            context.Canvas.DrawLine(stroke, start, end);
            base.OnPaint(context);
        }

        protected static StrokeStyle GetLineStroke(bool selected, bool enabled)
        {
            // Selected lines use the accent colour, others the soft contrast colour; disabled
            // lines get the disabled variant of either.
            var color = selected ? UiColors.Current.PrimaryUiAccentColor : UiColors.Current.SoftContrastUiColor;
            if (!enabled)
            {
                color = UiColors.Current.ToDisabled(color);
            }

            return new StrokeStyle(color, selected ? 4d : 2d);
        }

        /// <summary>
        /// At 6 wide it is broader than both line strokes (4 and 2), so it shows as an outline
        /// around them.
        /// </summary>
        protected StrokeStyle HighlightStroke => new StrokeStyle(UiColors.Current.HighlightColor, 6d);
    }
}
