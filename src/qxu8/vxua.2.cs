namespace qxu8
{
    using System;
    using G2e;
    using Quaratia.Platform;
    using Quaratia.Platform.Drawing;
    using Shared.Numerics;

    /// <summary>
    /// The drag limits of the smart handles; kept apart because the speech-bubble limits read
    /// Shapes.Speech.SpeechBubble.
    /// </summary>
    public partial class vxua
    {
        /// <summary>
        /// The rectangle, in the units of rect, within which handle point may be dragged, given
        /// the edge side the handle sits on and the corner inset (build A's IMgU.tMgj).
        /// </summary>
        public gxqi.Qxqy lWB3(SmartPoint point, Direction side, gxqi.Qxqy rect, double inset)
        {
            double top = 0.0;
            double left = 0.0;
            double bottom = 0.0;
            double right = 0.0;
            switch (point)
            {
                case SmartPoint.RightArrow:
                case SmartPoint.LeftArrow:
                    // Single-arrow handles stay in the left-to-right span and the upper half of
                    // the shape.
                    right = rect.Width;
                    bottom = rect.Height * 0.5;
                    break;
                case SmartPoint.LeftDoubleArrow:
                    // Neither double-arrow handle may pass the other's X, so the pair cannot
                    // cross.
                    right = rect.Width * JWBG[SmartPoint.RightDoubleArrow].X;
                    bottom = rect.Height * 0.5;
                    break;
                case SmartPoint.RightDoubleArrow:
                    left = rect.Width * JWBG[SmartPoint.LeftDoubleArrow].X;
                    right = rect.Width;
                    bottom = rect.Height * 0.5;
                    break;
                case SmartPoint.SpeechAnchor1:
                case SmartPoint.SpeechAnchor2:
                {
                    gxqi.Qxqy bubble = ((Shapes.Speech.SpeechBubble)this).Bounds;
                    global::Geometry.Vector2D notch = JWBG[SmartPoint.SpeechNotchPoint];
                    if (side.cvxt() || side.fvxM())
                    {
                        // With no inset the handle may use the full edge.
                        if (inset.IsZero(1e-05))
                        {
                            left = bubble.Left * rect.Width;
                            right = bubble.Right * rect.Width;
                        }
                        else
                        {
                            global::Geometry.Vector2D notchPosition = notch * rect.Size;
                            double edgeY = side.cvxt() ? bubble.Top * rect.Height + inset : bubble.Bottom * rect.Height - inset;
                            if (side.dvxw())
                            {
                                left = bubble.Left * rect.Width;
                            }
                            else
                            {
                                double innerLeft = bubble.Left * rect.Width + inset;
                                left = innerLeft - CornerExtent(new global::Geometry.Vector2D(innerLeft, edgeY), notchPosition, inset, side.cvxt(), false);
                            }
                            if (side.Bvxh())
                            {
                                right = bubble.Right * rect.Width;
                            }
                            else
                            {
                                double innerRight = bubble.Right * rect.Width - inset;
                                right = innerRight + CornerExtent(new global::Geometry.Vector2D(innerRight, edgeY), notchPosition, inset, side.fvxM(), false);
                            }
                        }
                    }
                    else if (side.dvxw())
                    {
                        // A handle on a vertical edge is pinned to one X.
                        left = right = bubble.Left * rect.Width;
                    }
                    else
                    {
                        left = right = bubble.Right * rect.Width;
                    }
                    if (side.dvxw() || side.Bvxh())
                    {
                        if (inset.IsZero(1e-05))
                        {
                            top = bubble.Top * rect.Height;
                            bottom = bubble.Bottom * rect.Height;
                        }
                        else
                        {
                            global::Geometry.Vector2D notchPosition = notch * rect.Size;
                            double edgeX = side.dvxw() ? bubble.Left * rect.Width + inset : bubble.Right * rect.Width - inset;
                            if (side.cvxt())
                            {
                                top = bubble.Top * rect.Height;
                            }
                            else
                            {
                                double innerTop = bubble.Top * rect.Height + inset;
                                top = innerTop - CornerExtent(new global::Geometry.Vector2D(edgeX, innerTop), notchPosition, inset, side.Bvxh(), true);
                            }
                            if (side.fvxM())
                            {
                                bottom = bubble.Bottom * rect.Height;
                            }
                            else
                            {
                                double innerBottom = bubble.Bottom * rect.Height - inset;
                                bottom = innerBottom + CornerExtent(new global::Geometry.Vector2D(edgeX, innerBottom), notchPosition, inset, side.dvxw(), true);
                            }
                        }
                    }
                    else if (side.cvxt())
                    {
                        top = bottom = bubble.Top * rect.Height;
                    }
                    else
                    {
                        top = bottom = bubble.Bottom * rect.Height;
                    }
                    break;
                }
                case SmartPoint.SpeechNotchPoint:
                {
                    // A one-unit margin lets the notch reach just past the bubble outline.
                    gxqi.Qxqy bubble = ((Shapes.Speech.SpeechBubble)this).Bounds;
                    left = bubble.Left * rect.Width - 1.0;
                    right = bubble.Right * rect.Width + 1.0;
                    top = bubble.Top * rect.Height - 1.0;
                    bottom = bubble.Bottom * rect.Height + 1.0;
                    break;
                }
            }
            // Every bound left unset stays 0.
            return new gxqi.Qxqy(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// How far the anchor range may reach past the inset corner, given the notch position and
        /// the inset; between 0 and inset.
        /// </summary>
        private static double CornerExtent(global::Geometry.Vector2D corner, global::Geometry.Vector2D notch, double inset, bool addSlope, bool verticalEdge)
        {
            global::Geometry.Vector2D difference = corner - notch;
            double lengthSquared = difference.LengthSquared();
            double ratio = (lengthSquared - inset * inset) / lengthSquared;
            // Vertical edges use -dy/dx and horizontal edges dx/dy, so one formula serves both.
            double slope = verticalEdge ? (-difference.Y / difference.X) : (difference.X / difference.Y);
            double angle = addSlope ? (Math.Asin(Math.Sqrt(ratio)) + Math.Atan(slope)) : (Math.Asin(Math.Sqrt(ratio)) - Math.Atan(slope));
            if (angle <= Math.PI / 4.0)
            {
                return Math.Tan(angle) * inset;
            }
            return inset;
        }
    }
}
