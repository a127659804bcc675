using Vector2D = global::Geometry.Vector2D;
using Qxqy = gxqi.Qxqy;

namespace Quaratia.Platform
{
    /// <summary>
    /// Draws the scroll-bar chrome that the readable model shows on widgets (spinner buttons,
    /// drop-down arrows, the scroll bars of dynamic panels) on build C's canvas Ix7j.jx7C, in the
    /// flat light-grey look of the system scroll bar. Build A's arrow painter is eAZd.PAZt.eAS9;
    /// build C has none.
    /// </summary>
    public static class RenderUtilities
    {
        static readonly nxAg.NxAU FaceColor = nxAg.NxAU.vm72(0xFFF0F0F0u);
        static readonly nxAg.NxAU PressedFaceColor = nxAg.NxAU.vm72(0xFFDADADAu);
        static readonly nxAg.NxAU BorderColor = nxAg.NxAU.vm72(0xFFA0A0A0u);
        static readonly nxAg.NxAU TrackColor = nxAg.NxAU.vm72(0xFFE8E8E8u);
        static readonly nxAg.NxAU ThumbColor = nxAg.NxAU.vm72(0xFFCDCDCDu);
        static readonly nxAg.NxAU ArrowColor = nxAg.NxAU.vm72(0xFF606060u);
        static readonly nxAg.NxAU DisabledArrowColor = nxAg.NxAU.vm72(0xFFBFBFBFu);

        /// <summary>The side of a square arrow button: the system's vertical scroll bar width.</summary>
        public static int GetArrowSize()
        {
            return AppRuntime.AppHost.Options.LCn2();
        }

        /// <summary>A button face with a one-pixel border; a pressed or hot button is drawn darker.</summary>
        public static void DrawButton(Ix7j.jx7C g, Qxqy bounds, bool pressed, bool hot)
        {
            g.tCym(new bxAi.MxAy(pressed || hot ? PressedFaceColor : FaceColor), bounds);
            g.JCyH(new global::Strokes.StrokePen(BorderColor, 1d), bounds);
        }

        /// <summary>
        /// A filled triangle pointing in the given direction, centred in the bounds, half as wide as
        /// the smaller side of the bounds.
        /// </summary>
        public static void DrawArrow(Ix7j.jx7C g, Qxqy bounds, Direction direction, bool disabled)
        {
            Vector2D c = bounds.Center;
            double h = System.Math.Min(bounds.Width, bounds.Height) / 4d;
            Vector2D[] points;
            switch (direction)
            {
                case Direction.Up:
                    points = new[] { new Vector2D(c.X - h, c.Y + h / 2d), new Vector2D(c.X + h, c.Y + h / 2d), new Vector2D(c.X, c.Y - h / 2d) };
                    break;
                case Direction.Down:
                    points = new[] { new Vector2D(c.X - h, c.Y - h / 2d), new Vector2D(c.X + h, c.Y - h / 2d), new Vector2D(c.X, c.Y + h / 2d) };
                    break;
                case Direction.Left:
                    points = new[] { new Vector2D(c.X + h / 2d, c.Y - h), new Vector2D(c.X + h / 2d, c.Y + h), new Vector2D(c.X - h / 2d, c.Y) };
                    break;
                default:
                    points = new[] { new Vector2D(c.X - h / 2d, c.Y - h), new Vector2D(c.X - h / 2d, c.Y + h), new Vector2D(c.X + h / 2d, c.Y) };
                    break;
            }
            g.gCy3(new bxAi.MxAy(disabled ? DisabledArrowColor : ArrowColor), rxAc.PathData.FromPoints(points));
        }

        /// <summary>The trough of a scroll bar; a disabled track gets no border.</summary>
        public static void DrawScrollTrack(Ix7j.jx7C g, Qxqy bounds, bool horizontal, bool enabled)
        {
            g.tCym(new bxAi.MxAy(TrackColor), bounds);
            if (enabled)
                g.JCyH(new global::Strokes.StrokePen(BorderColor, 1d), bounds);
        }

        /// <summary>One arrow button of a scroll bar.</summary>
        public static void DrawScrollArrow(Ix7j.jx7C g, Qxqy bounds, Direction direction, bool pressed)
        {
            DrawButton(g, bounds, pressed, false);
            DrawArrow(g, bounds, direction, false);
        }

        /// <summary>
        /// A whole scroll bar: the track, an arrow button at each end and a thumb at the start of
        /// the track, a third of the room between the buttons long.
        /// </summary>
        public static void DrawScrollbar(Ix7j.jx7C g, Qxqy bounds, bool horizontal)
        {
            DrawScrollTrack(g, bounds, horizontal, true);
            if (horizontal)
            {
                double side = System.Math.Min(bounds.Height, bounds.Width / 2d);
                DrawScrollArrow(g, new Qxqy(bounds.X, bounds.Y, side, bounds.Height), Direction.Left, false);
                DrawScrollArrow(g, new Qxqy(bounds.Right - side, bounds.Y, side, bounds.Height), Direction.Right, false);
                g.tCym(new bxAi.MxAy(ThumbColor), new Qxqy(bounds.X + side, bounds.Y, (bounds.Width - 2d * side) / 3d, bounds.Height));
                return;
            }

            double size = System.Math.Min(bounds.Width, bounds.Height / 2d);
            DrawScrollArrow(g, new Qxqy(bounds.X, bounds.Y, bounds.Width, size), Direction.Up, false);
            DrawScrollArrow(g, new Qxqy(bounds.X, bounds.Bottom - size, bounds.Width, size), Direction.Down, false);
            g.tCym(new bxAi.MxAy(ThumbColor), new Qxqy(bounds.X, bounds.Y + size, bounds.Width, (bounds.Height - 2d * size) / 3d));
        }
    }
}
