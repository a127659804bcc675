/*
 * Maps each supported shape to the handle kinds it exposes, and stores a position vector for each
 * handle on every instance. Factories pick a subclass by shape: bMgG for right speech bubbles,
 * JMgf for pies, and the base class otherwise. qMg9 keeps or replaces an instance when the shape
 * changes, then seeds its handles either from fixed fractional defaults or from bMgG.LMgd. AMgT
 * moves a handle and keeps linked handles in step, and tMgj returns the rectangle a handle may
 * move within. Lookups see only the shapes that InitializeSmartPoints has registered in the shared
 * static map.
 */
using System.Collections.Generic;
using pA5n = global::Geometry.Rect;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using dAPE = global::Quaratia.Geometry.Vector2D;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using NA5v;
using qOZB;
using eVaz;
using Utilities.Numerics;
using MMgv;
using kMgE;
using static System.Math;

namespace NMgO
{
    public partial class IMgU
    {
        /// <summary>
        /// Shared across all instances: the ordered handle kinds for each shape. The list order
        /// decides which position JMgL assigns to which handle.
        /// </summary>
        public static readonly Dictionary<Shape, List<SmartPoint>> iMgi;
        private readonly Shape shape;
        /// <summary>
        /// Current position of each handle, keyed by handle kind. tMgj multiplies these by the
        /// target size, so they are used as fractions of the shape's bounds.
        /// </summary>
        public readonly Dictionary<SmartPoint, dAPE> hMgY;
        private static readonly double angleHandleOffset;

        /// <summary>
        /// An unregistered shape yields a new empty list, never null, so callers can iterate or
        /// count without checking.
        /// </summary>
        public static List<SmartPoint> VMgA(Shape a)
        {
            if (!iMgi.ContainsKey(a))
            {
                return new List<SmartPoint>();
            }
            return iMgi[a];
        }

        /// <summary>
        /// Only this instance's keys are passed to the predicate, so handles that exist only in a
        /// do not cause a false result.
        /// </summary>
        protected bool VMgM(IMgU a)
        {
            if (a.shape != shape)
            {
                return false;
            }
            // The predicate flags a key that a lacks or that a holds with a different vector, and
            // the result is the negation of mVap.AV7e over those keys.
            return !mVap.AV7e(hMgY.Keys, (SmartPoint smartPoint) => !a.hMgY.ContainsKey(smartPoint) || a.hMgY[smartPoint] != hMgY[smartPoint]);
        }

        /// <summary>
        /// Registers five shapes. Any other shape has no handles, and qMg9 then sets its instance
        /// to null.
        /// </summary>
        private static void InitializeSmartPoints()
        {
            iMgi[Shape.RightEllipse] = new List<SmartPoint>
            {
                SmartPoint.RightArrow
            };
            iMgi[Shape.LeftEllipse] = new List<SmartPoint>
            {
                SmartPoint.LeftArrow
            };
            iMgi[Shape.LeftRightEllipse] = new List<SmartPoint>
            {
                SmartPoint.LeftDoubleArrow,
                SmartPoint.RightDoubleArrow
            };
            iMgi[Shape.Pie] = new List<SmartPoint>
            {
                SmartPoint.Angle1,
                SmartPoint.Angle2
            };
            iMgi[Shape.SpeechBubbleRight] = new List<SmartPoint>
            {
                SmartPoint.SpeechAnchor1,
                SmartPoint.SpeechAnchor2,
                SmartPoint.SpeechNotchPoint
            };
        }

        /// <summary>
        /// Starts with no handle positions. Callers fill them later through JMgL or AMgT.
        /// </summary>
        protected IMgU(Shape a)
        {
            hMgY = new Dictionary<SmartPoint, dAPE>();
            shape = a;
        }

        public IMgU Copy()
        {
            // Rebuilds through DMgs, so the copy gets the same subclass as the shape would select.
            return DMgs(shape, sFcG());
        }

        /// <summary>
        /// Positions are matched to handle kinds by index. a may not be longer than the shape's
        /// handle list, or b[i] throws; an unregistered shape has an empty list, so any non-empty a
        /// throws.
        /// </summary>
        public void JMgL(List<dAPE> a)
        {
            List<SmartPoint> b = VMgA(shape);
            for (int i = 0; i < a.Count; i++)
            {
                hMgY[b[i]] = a[i];
            }
        }

        /// <summary>
        /// Only the speech-bubble subclass receives the rectangle b; pies and other shapes ignore
        /// it.
        /// </summary>
        public static IMgU lMgF(Shape a, pA5n b)
        {
            if (a == Shape.SpeechBubbleRight)
            {
                return new bMgG(a, b);
            }
            if (a == Shape.Pie)
            {
                return new JMgf(a);
            }
            return new IMgU(a);
        }

        /// <summary>
        /// b is cast to iOZi for every shape, so an object of another type throws here.
        /// </summary>
        public static IMgU DMgs(Shape a, object b)
        {
            if (a != Shape.SpeechBubbleRight)
            {
                if (a != Shape.Pie)
                {
                    return new IMgU(a, (iOZi)b);
                }
                return new JMgf(a, (iOZi)b);
            }
            return new bMgG(a, (iOZi)b);
        }

        /// <summary>
        /// A left speech bubble is handled as a right one, with isLeftBubble passed on to LMgd as
        /// the negated flag. The method then returns SpeechBubbleRight, not the shape it was given.
        /// </summary>
        public static Shape qMg9(object a, double b, ref IMgU c, Shape d)
        {
            bool isLeftBubble = false;
            if (d == Shape.SpeechBubbleLeft)
            {
                isLeftBubble = true;
                d = Shape.SpeechBubbleRight;
            }
            if (!mVap.IVRU(iMgi.Keys, d))
            {
                c = null;
                return d;
            }
            List<SmartPoint> newSmartPointTypes = iMgi[d];
            // The existing instance is kept when mVap.All holds for its keys against the new
            // shape's handle kinds.
            if (c != null && mVap.All(c.hMgY.Keys, (SmartPoint smartPoint) => newSmartPointTypes.Contains(smartPoint)))
            {
                return d;
            }
            // a must be a GA5f; its mFcV result becomes the rectangle given to the bubble
            // subclass.
            c = lMgF(d, ((GA5f)a).mFcV());
            if (d != Shape.SpeechBubbleRight)
            {
                c.JMgL(mVap.lVD1(mVap.Select(newSmartPointTypes, GetDefaultPosition)));
                return d;
            }
            // Bubble handles come from LMgd rather than GetDefaultPosition; NV6B then picks them
            // out in the registered order, so JMgL pairs each with its kind.
            Dictionary<SmartPoint, dAPE> positions = bMgG.LMgd(a, b, !isLeftBubble, out double _);
            c.JMgL(mVap.lVD1(mVap.NV6B(positions, newSmartPointTypes)));
            return d;
        }

        /// <summary>
        /// Returns fractional positions. For example, an angleHandleOffset of 0.2 puts Angle1 at
        /// (0.45, 0.25) and Angle2 at (0.25, 0.45). Kinds without a case get the zero vector.
        /// </summary>
        private static dAPE GetDefaultPosition(SmartPoint a)
        {
            switch (a)
            {
                case SmartPoint.RightArrow:
                case SmartPoint.RightDoubleArrow:
                    return new dAPE(0.7, 0.27);
                case SmartPoint.LeftArrow:
                case SmartPoint.LeftDoubleArrow:
                    return new dAPE(0.3, 0.27);
                case SmartPoint.Angle1:
                    return new dAPE(0.5 - angleHandleOffset / 4.0, 0.25);
                case SmartPoint.Angle2:
                    return new dAPE(0.25, 0.5 - angleHandleOffset / 4.0);
                default:
                    return dAPE.Zero;
            }
        }

        /// <summary>
        /// For a double-arrow handle, the partner must already be in hMgY, or the lookup throws.
        /// </summary>
        public void AMgT(SmartPoint a, dAPE b, IMgU c)
        {
            hMgY[a] = b;
            switch (a)
            {
                // Both double-arrow handles share one Y: moving either copies its Y into the other
                // and writes the changed partner back to the dictionary.
                case SmartPoint.LeftDoubleArrow:
                    {
                        dAPE partner = hMgY[SmartPoint.RightDoubleArrow];
                        partner.Y = b.Y;
                        hMgY[SmartPoint.RightDoubleArrow] = partner;
                        return;
                    }
                case SmartPoint.RightDoubleArrow:
                    {
                        dAPE partner = hMgY[SmartPoint.LeftDoubleArrow];
                        partner.Y = b.Y;
                        hMgY[SmartPoint.LeftDoubleArrow] = partner;
                        return;
                    }
                // Angle handles require this and c to both be JMgf. Otherwise the casts throw.
                case SmartPoint.Angle1:
                case SmartPoint.Angle2:
                    {
                        ((JMgf)this).RMg0(a, JMgf.NMgX(b), (JMgf)c);
                        return;
                    }
                default:
                    return;
            }
        }

        /// <summary>
        /// Builds the drag bounds in c's units as left, top, right and bottom, then returns them as
        /// a rectangle. A kind with no case keeps all four at zero and gives an empty rectangle at
        /// the origin.
        /// </summary>
        public pA5n tMgj(SmartPoint a, Direction b, pA5n c, double d)
        {
            double top = 0.0;
            double left = 0.0;
            double bottom = 0.0;
            double right = 0.0;
            switch (a)
            {
                // Single arrows may move across the full width but only in the upper half of the
                // height.
                case SmartPoint.RightArrow:
                case SmartPoint.LeftArrow:
                    right = c.Width;
                    bottom = c.Height * 0.5;
                    break;
                // Each double-arrow handle is limited by the other. With width 200 and the right
                // handle at X 0.7, the left handle's range is 0 to 140.
                case SmartPoint.LeftDoubleArrow:
                    right = c.Width * hMgY[SmartPoint.RightDoubleArrow].X;
                    bottom = c.Height * 0.5;
                    break;
                case SmartPoint.RightDoubleArrow:
                    left = c.Width * hMgY[SmartPoint.LeftDoubleArrow].X;
                    right = c.Width;
                    bottom = c.Height * 0.5;
                    break;
                case SmartPoint.SpeechAnchor1:
                case SmartPoint.SpeechAnchor2:
                    {
                        pA5n bubble = ((bMgG)this).JMgQ;
                        dAPE notch = hMgY[SmartPoint.SpeechNotchPoint];

                        // When o1Rv or q1Re holds for b, the anchor slides horizontally along the
                        // bubble edge. Otherwise its horizontal range collapses to the left or
                        // right bubble edge.
                        if (l1RN.o1Rv(b) || l1RN.q1Re(b))
                        {
                            // A d within 1e-05 of zero needs no inset, so the range is simply the
                            // scaled bubble edges.
                            if (NumericExtensions.IsZero(d, 1e-05))
                            {
                                left = bubble.Left * c.Width;
                                right = bubble.Right * c.Width;
                            }
                            else
                            {
                                dAPE notchPosition = notch * c.Size;
                                // The edge line is inset by d from the bubble top or bottom,
                                // depending on o1Rv.
                                double edgeY = l1RN.o1Rv(b) ? bubble.Top * c.Height + d : bubble.Bottom * c.Height - d;
                                if (l1RN.n1Rf(b))
                                {
                                    left = bubble.Left * c.Width;
                                }
                                else
                                {
                                    double innerLeft = bubble.Left * c.Width + d;
                                    // Starting from the point inset by d, the limit extends
                                    // outward by iMgb's offset, which is at most d, toward the
                                    // notch position.
                                    left = innerLeft - iMgb(new dAPE(innerLeft, edgeY), notchPosition, d, l1RN.o1Rv(b), false);
                                }
                                if (l1RN.q1Rn(b))
                                {
                                    right = bubble.Right * c.Width;
                                }
                                else
                                {
                                    double innerRight = bubble.Right * c.Width - d;
                                    right = innerRight + iMgb(new dAPE(innerRight, edgeY), notchPosition, d, l1RN.q1Re(b), false);
                                }
                            }
                        }
                        else if (l1RN.n1Rf(b))
                        {
                            left = right = bubble.Left * c.Width;
                        }
                        else
                        {
                            left = right = bubble.Right * c.Width;
                        }

                        // Vertical extent mirrors the horizontal case, with the axis flag true so
                        // iMgb uses the slope for that axis.
                        if (l1RN.n1Rf(b) || l1RN.q1Rn(b))
                        {
                            if (NumericExtensions.IsZero(d, 1e-05))
                            {
                                top = bubble.Top * c.Height;
                                bottom = bubble.Bottom * c.Height;
                            }
                            else
                            {
                                dAPE notchPosition = notch * c.Size;
                                double edgeX = l1RN.n1Rf(b) ? bubble.Left * c.Width + d : bubble.Right * c.Width - d;
                                if (l1RN.o1Rv(b))
                                {
                                    top = bubble.Top * c.Height;
                                }
                                else
                                {
                                    double innerTop = bubble.Top * c.Height + d;
                                    top = innerTop - iMgb(new dAPE(edgeX, innerTop), notchPosition, d, l1RN.q1Rn(b), true);
                                }
                                if (l1RN.q1Re(b))
                                {
                                    bottom = bubble.Bottom * c.Height;
                                }
                                else
                                {
                                    double innerBottom = bubble.Bottom * c.Height - d;
                                    bottom = innerBottom + iMgb(new dAPE(edgeX, innerBottom), notchPosition, d, l1RN.n1Rf(b), true);
                                }
                            }
                        }
                        else if (l1RN.o1Rv(b))
                        {
                            top = bottom = bubble.Top * c.Height;
                        }
                        else
                        {
                            top = bottom = bubble.Bottom * c.Height;
                        }
                        break;
                    }
                case SmartPoint.SpeechNotchPoint:
                    {
                        pA5n bubble = ((bMgG)this).JMgQ;
                        // The notch may move one unit beyond each side of the scaled bubble
                        // rectangle.
                        left = bubble.Left * c.Width - 1.0;
                        right = bubble.Right * c.Width + 1.0;
                        top = bubble.Top * c.Height - 1.0;
                        bottom = bubble.Bottom * c.Height + 1.0;
                        break;
                    }
            }

            return new pA5n(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Returns c's multiple of tan(angle), capped at c. For a-b = (20, 20), c = 10, d and e
        /// false: ratio is 700/800, asin(0.935) is about 1.209, minus atan(1) gives 0.424, and the
        /// result is about 4.5.
        /// </summary>
        private static double iMgb(dAPE a, dAPE b, double c, bool d, bool e)
        {
            dAPE difference = a - b;
            double lengthSquared = difference.LengthSquared();
            // When a is closer to b than c, or at b, ratio is negative or NaN. num is then NaN,
            // the comparison below fails, and the method returns c.
            double ratio = (lengthSquared - c * c) / lengthSquared;
            double slope = e ? (-difference.Y / difference.X) : (difference.X / difference.Y);
            double num = d ? (Asin(Sqrt(ratio)) + Atan(slope)) : (Asin(Sqrt(ratio)) - Atan(slope));
            // At π/4, tan equals 1, so the cap at c joins the tangent branch without a jump.
            if (num <= PI / 4.0)
            {
                return Tan(num) * c;
            }
            return c;
        }
    }
}
