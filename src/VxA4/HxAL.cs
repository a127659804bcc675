/*
 * Builds arrow-end geometry from a width: per-style distances, closed outlines of straight txql
 * segments for each ArrowStyle, bounding boxes around end points, and helpers that walk a chain of
 * segments by distance to find a point and tangent. PmDE is the main builder; it takes a direction
 * and a tip, derives a perpendicular normal, and hands off to private Create* helpers. A hollow
 * style is the filled outer outline plus an inner outline from the matching Add* helper, appended
 * to the same list. Crow-shaped styles instead pass open curves to MmDF, which thickens them by
 * the width through jxuU. Every instance method reads the width from vmDc at call time, so vmDc
 * must be set before shapes are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using UxuM = global::Quaratia.SizeD;
using gxqi;
using Kxq3;
using lxqe;
using LxAn;
using NxqP;
using Oxq5;
using qxug;
using SxqS;
using vxqL = global::Geometry.Vector2D;
using VxT4;
using XxAm;
using Shared.Numerics;

namespace VxA4
{
    public class HxAL
    {
        /// <summary>
        /// Width that every instance method reads: wmDK, PmDE, its helpers and MmDF all size their
        /// output from it. It starts at 0.
        /// </summary>
        public double vmDc;

        public pxTL NmDN;

        /// <summary>
        /// Created empty by the constructor; the field is readonly, so the list reference stays
        /// fixed while its contents can still change.
        /// </summary>
        public readonly List<List<Axqg>> FmDS;

        public BoxModel imDn;

        /// <summary>
        /// Margin that grows with width. The fixed term wins for narrow widths and the proportional
        /// one for wide widths. Not large, width 2 gives max(10, 3) = 10 and width 20 gives max(28,
        /// 30) = 30. Large, width 2 gives max(17, 5) = 17; the proportional term takes over above
        /// width 10.
        /// </summary>
        public static double fmDP(double width, bool large) {
            if (!large)
                return Math.Max(8.0 + width, 1.5 * width);
            return Math.Max(15.0 + width, 2.5 * width);
        }

        public static Qxqy UmDk(vxqL location, double width, bool large) {
            // The result depends only on location, width and large. The margin from fmDP is
            // applied to a zero-size Qxqy at the location before lWMF(false) is called on it.
            double margin = fmDP(width, large);
            return (new Qxqy(location, UxuM.Zero) + margin).lWMF(false);
        }

        public HxAL() {
            FmDS = new List<List<Axqg>>();
        }

        /// <summary>
        /// Box around one or two points, grown by the fmDP margin on every side. Any other point
        /// count, including an empty list, returns null, so callers must handle null.
        /// </summary>
        protected static SxqM FmD3(List<vxqL> points, bool large, double width) {
            double margin = fmDP(width, large);
            switch (points.Count) {
                case 1: {
                        vxqL point = points[0];
                        // The point is floored first, so the square of side 2*margin is centred on
                        // the integer point. For (10.7, 4.2), width 2 and not large, margin 10
                        // gives a 20 by 20 box at (0, -6).
                        double x = Math.Floor(point.X) - margin;
                        return new SxqM(new Qxqy(x, Math.Floor(point.Y) - margin, margin * 2.0, margin * 2.0), 0.0);
                    }
                case 2: {
                        // The box is laid out axis-aligned around the midpoint, with width L +
                        // 2*margin, where L is the delta's ManhattanLength. The delta's components
                        // are passed along, whereas the one-point case passes 0.0. With L = 30,
                        // midpoint (15, 0) and margin 10, the box is (-10, -10, 50, 20).
                        vxqL delta = points[1] - points[0];
                        double length = delta.ManhattanLength();
                        vxqL center = (points[1] + points[0]) * 0.5;
                        double size = margin * 2.0;
                        return new SxqM(new Qxqy(center.X - length / 2.0 - margin, center.Y - margin, length + size, size), delta.X, delta.Y);
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Per-style distance for a given width; unlisted styles give 0. At width 2, FilledTriangle
        /// gives 2 + 3 = 5, the crow styles give 2, and LargeHollowDiamond gives 0.8. The large
        /// triangles always give 6, whatever the width.
        /// </summary>
        protected static double TmD1(ArrowStyle style, double width) {
            switch (style) {
                default:
                    return 0.0;
                case ArrowStyle.ReverseCrow:
                case ArrowStyle.SkinnyTriangle:
                case ArrowStyle.HalfReverseCrow:
                case ArrowStyle.CurvedReverseCrow:
                case ArrowStyle.Crow:
                    return width;
                case ArrowStyle.FilledTriangle:
                case ArrowStyle.HollowTriangle:
                    return 2.0 + 1.5 * width;
                case ArrowStyle.LargeHollowTriangle:
                case ArrowStyle.LargeFilledTriangle:
                    return 6.0;
                case ArrowStyle.LargeHollowDiamond:
                case ArrowStyle.LargeFilledDiamond:
                    return width * 0.4;
            }
        }

        /// <summary>
        /// Uses the instance width vmDc instead of a parameter. The result is rounded up, so for
        /// example vmDc 3 with FilledTriangle gives ceil(7) = 7, and with HalfReverseCrow gives ceil(0.9) =
        /// 1. Styles not listed give 0.
        /// </summary>
        protected double wmDK(ArrowStyle style) {
            double result = default(double);
            switch (style) {
                default:
                    return result;
                case ArrowStyle.ReverseCrow:
                case ArrowStyle.SkinnyTriangle:
                case ArrowStyle.DoubleReverseCrow:
                    result = vmDc * 0.7;
                    break;
                case ArrowStyle.FilledTriangle:
                case ArrowStyle.HollowTriangle:
                case ArrowStyle.HollowCircle:
                case ArrowStyle.HollowSquare:
                    result = vmDc + 4.0;
                    break;
                case ArrowStyle.Diamond:
                case ArrowStyle.DoubleFilledTriangle:
                case ArrowStyle.FilledCircle:
                case ArrowStyle.FilledSquare:
                    result = vmDc;
                    break;
                case ArrowStyle.HalfReverseCrow:
                    result = vmDc * 0.3;
                    break;
                case ArrowStyle.DoubleHollowTriangle:
                    result = 10.0 + vmDc;
                    break;
                case ArrowStyle.HollowDiamond:
                    result = vmDc + 5.0;
                    break;
                case ArrowStyle.CrowHollowCircle:
                case ArrowStyle.CrossBarHollowCircle:
                    result = 1.8 * vmDc + 10.0;
                    break;
                case ArrowStyle.LargeHollowTriangle:
                case ArrowStyle.LargeFilledTriangle:
                case ArrowStyle.LargeFilledDiamond:
                    result = 9.0 + vmDc * 1.5;
                    break;
                case ArrowStyle.LargeHollowDiamond:
                    // Largest case in this table: at width 2 it is 16 + 9.2 = 25.2, which the
                    // ceiling below makes 26.
                    result = 16.0 + vmDc * 4.6;
                    break;
            }
            return Math.Ceiling(result);
        }

        /// <summary>
        /// Extra spacing per style for a given width, and 0 for unlisted styles. For example, TBarReverseCrow
        /// at width 4 gives floor(2.5) = 2.
        /// </summary>
        protected static double OmDQ(ArrowStyle style, double width) {
            switch (style) {
                default:
                    return 0.0;
                case ArrowStyle.Diamond:
                case ArrowStyle.HollowDiamond:
                    return width * 0.8;
                case ArrowStyle.CrossBar:
                case ArrowStyle.DoubleCrossBar:
                case ArrowStyle.SlantedBar:
                case ArrowStyle.CrossBarHollowCircle:
                    return width + 5.0;
                case ArrowStyle.TBar:
                case ArrowStyle.TBarReverseCrow:
                    // The floor makes pairs of widths share a value: widths 3 and 4 both give 2,
                    // and width 5 gives 3.
                    return Math.Floor((width + 1.0) * 0.5);
                case ArrowStyle.FilledCircle:
                case ArrowStyle.HollowCircle:
                    return width * 0.5 + 2.5;
                case ArrowStyle.FilledSquare:
                case ArrowStyle.HollowSquare:
                    return width * 0.5 + 2.0;
                case ArrowStyle.LargeHollowDiamond:
                case ArrowStyle.LargeFilledDiamond:
                    return 8.0 + width * 2.6;
            }
        }

        /// <summary>
        /// Second per-style distance, which is nonzero only for compound styles. Every style that
        /// gets a nonzero value here is one for which PmDE returns an empty list. At width 2,
        /// DoubleCrossBar gives 14, and TBarReverseCrow gives the width itself.
        /// </summary>
        protected static double smDG(ArrowStyle style, double width) {
            switch (style) {
                default:
                    return 0.0;
                case ArrowStyle.DoubleReverseCrow:
                    return 5.0 + 0.7 * width;
                case ArrowStyle.DoubleFilledTriangle:
                case ArrowStyle.DoubleHollowTriangle:
                    return 3.0 + 2.0 * width;
                case ArrowStyle.DoubleCrossBar:
                    return 10.0 + width * 2.0;
                case ArrowStyle.CrowHollowCircle:
                case ArrowStyle.CrossBarHollowCircle:
                    return 7.0 + width * 1.8;
                case ArrowStyle.CrowCrossBar:
                    return width + 5.0;
                case ArrowStyle.TBarReverseCrow:
                    return width;
            }
        }

        /// <summary>
        /// Returns the closed outlines for one arrow end at tip, each outline a list of segments.
        /// All offsets are multiples of direction and its perpendicular, so a unit-length direction
        /// keeps them in width units. The default case and the styles that break out of the switch
        /// both return an empty list. Nothing is written to FmDS.
        /// </summary>
        protected IEnumerable<List<Axqg>> PmDE(vxqL direction, vxqL tip, ArrowStyle style) {
            vxqL normal = direction.Perpendicular(true);
            switch (style) {
                default:
                    return new List<List<Axqg>>();
                case ArrowStyle.ReverseCrow:
                    {
                        // Two 5-unit arms meet at a point 0.7*width behind the tip, and MmDF
                        // thickens this open polyline. At width 2, the arm ends sit 6.4 behind the
                        // tip and 5 to each side, and the point sits 1.4 behind.
                        vxqL left = tip - direction * (5.0 + 0.7 * vmDc) - normal * 5.0;
                        vxqL right = tip - direction * (5.0 + 0.7 * vmDc) + normal * 5.0;
                        vxqL point = direction * vmDc * -0.7 + tip;
                        return new List<List<Axqg>> {
                        MmDF(new List<xxAf>
                        {
                            new xxAf(left, point, -1),
                            new xxAf(point, right, -1)
                        })
                    };
                    }
                case ArrowStyle.FilledTriangle:
                    return CreateTriangle(tip, direction, normal);
                case ArrowStyle.SkinnyTriangle:
                    {
                        // A four-corner outline with its notch on the axis between the tip and the
                        // base. At width 2, the base is 9.4 behind the tip, its half-width is 8,
                        // and the notch is 5.8 behind.
                        vxqL baseCenter = tip - direction * (4.0 + vmDc * 2.7);
                        vxqL offset = normal * (4.0 + vmDc * 2.0);
                        vxqL left = baseCenter + offset;
                        vxqL right = baseCenter - offset;
                        vxqL notch = tip - direction * (3.0 + vmDc * 1.4);
                        return new List<List<Axqg>>
                    {
                        new List<Axqg>
                        {
                            new txql(left, tip),
                            new txql(tip, right),
                            new txql(right, notch),
                            new txql(notch, left)
                        }
                    };
                    }
                case ArrowStyle.Diamond:
                    return CreateDoubleArrow(tip, direction, normal);
                case ArrowStyle.CrossBar:
                    {
                        // The bar runs from floor(w/2) behind the tip to ceil(w/2) in front of it,
                        // because floor(-w/2) is -ceil(w/2). An integer width therefore gives a
                        // bar exactly w thick: width 3 gives 1 behind and 2 ahead.
                        vxqL front = tip - direction * Math.Floor(vmDc * 0.5);
                        vxqL back = tip - direction * Math.Floor((0.0 - vmDc) * 0.5);
                        // The half-width is 5 when NumberExtensions.IsEven holds for the width and 5.5 otherwise.
                        vxqL offset = ((!NumberExtensions.IsEven(vmDc)) ? (normal * 5.5) : (normal * 5.0));
                        vxqL p1 = front - offset;
                        vxqL p2 = front + offset;
                        vxqL p3 = back + offset;
                        vxqL p4 = back - offset;
                        return new List<List<Axqg>>
                    {
                        new List<Axqg>
                        {
                            new txql(p1, p2),
                            new txql(p2, p3),
                            new txql(p3, p4),
                            new txql(p4, p1)
                        }
                    };
                    }
                case ArrowStyle.HalfReverseCrow:
                    {
                        // A single curve from just beside the tip to one arm end, which MmDF
                        // thickens. The result is indexed at 3, so MmDF must return at least four
                        // segments for this style.
                        vxqL start = tip - direction * (0.35 * vmDc) + normal * (0.15 * vmDc);
                        vxqL end = tip - direction * (5.0 + 0.7 * vmDc) - normal * 5.0;
                        List<xxAf> curves = new List<xxAf>();
                        curves.Add(new xxAf(start, end, -1));
                        List<Axqg> outline = MmDF(curves);
                        Axqg segment = outline[3];
                        vxqL corner = tip + normal * (vmDc * 0.5);
                        // Segment 3 keeps its start and now ends at a corner half a width out from
                        // the tip. Its former end is reached by a new segment appended at the end
                        // of the list, not inserted at index 4.
                        outline[3] = new txql(segment.kWTe, corner);
                        outline.Add(new txql(corner, segment.VWT5));
                        return new List<List<Axqg>> { outline };
                    }
                case ArrowStyle.CurvedReverseCrow:
                    {
                        vxqL left = tip - direction * (5.0 + 0.7 * vmDc) - normal * 5.0;
                        vxqL right = tip - direction * (5.0 + 0.7 * vmDc) + normal * 5.0;
                        // Same arm ends and meeting point as ReverseCrow, but each arm is a
                        // Bezier. The two arms share one control point 3 units further back, and
                        // vxqL.NaN is passed for the other control point of each.
                        vxqL point = direction * (vmDc * -0.7) + tip;
                        vxqL control = tip - direction * (vmDc * 0.7 + 3.0);
                        return new List<List<Axqg>>
                    {
                        MmDF(new List<xxAf>
                        {
                            new xxAf(left, vxqL.NaN, control, point, -1),
                            new xxAf(point, control, vxqL.NaN, right, -1)
                        })
                    };
                    }
                // These styles, like the default case, fall through to the empty list returned
                // after the switch.
                case ArrowStyle.None:
                case ArrowStyle.DoubleReverseCrow:
                case ArrowStyle.DoubleFilledTriangle:
                case ArrowStyle.DoubleHollowTriangle:
                case ArrowStyle.DoubleCrossBar:
                case ArrowStyle.TBar:
                case ArrowStyle.CrowHollowCircle:
                case ArrowStyle.CrossBarHollowCircle:
                case ArrowStyle.CrowCrossBar:
                case ArrowStyle.TBarReverseCrow:
                    break;
                case ArrowStyle.Crow:
                    {
                        // The arms open the other way from ReverseCrow: their ends sit at a base
                        // just behind the tip and they meet 5 units further back. At width 2, the
                        // base is 0.6 behind and the meeting point 5.6 behind.
                        vxqL baseCenter = tip - direction * vmDc * 0.3;
                        vxqL left = baseCenter - normal * 5.0;
                        vxqL right = baseCenter + normal * 5.0;
                        vxqL point = baseCenter - direction * 5.0;
                        List<xxAf> curves = new List<xxAf>();
                        curves.Add(new xxAf(left, point, -1));
                        curves.Add(new xxAf(point, right, -1));
                        return new List<List<Axqg>> { MmDF(curves) };
                    }
                case ArrowStyle.HollowTriangle:
                    {
                        List<List<Axqg>> shapes = CreateTriangle(tip, direction, normal);
                        AddInnerTriangle(tip, direction, normal, shapes);
                        return shapes;
                    }
                case ArrowStyle.SlantedBar:
                    {
                        // front1 and back1 lie 5 - 0.7w ahead of and behind the tip, and front2
                        // and back2 lie 5 + 0.7w. The first pair is taken on the + normal side and
                        // the second on the - side, which gives a slanted quadrilateral. At width
                        // 2, these distances are 3.6 and 6.4.
                        vxqL front1 = tip - direction * (-5.0 + vmDc * 0.7);
                        vxqL front2 = tip + direction * (5.0 + vmDc * 0.7);
                        vxqL back2 = tip - direction * (5.0 + vmDc * 0.7);
                        vxqL back1 = tip - direction * (5.0 - vmDc * 0.7);
                        vxqL offset = ((!NumberExtensions.IsEven(vmDc)) ? (normal * 5.5) : (normal * 5.0));
                        vxqL p1 = front1 + offset;
                        vxqL p2 = front2 + offset;
                        vxqL p3 = back1 - offset;
                        vxqL p4 = back2 - offset;
                        return new List<List<Axqg>>
                    {
                        new List<Axqg>
                        {
                            new txql(p1, p2),
                            new txql(p2, p3),
                            new txql(p3, p4),
                            new txql(p4, p1)
                        }
                    };
                    }
                case ArrowStyle.HollowDiamond:
                    {
                        // Hollow styles build the filled outline first and then append an inner
                        // outline to the same list. Each inner polygon visits its corners in the
                        // opposite order to its outer one.
                        List<List<Axqg>> shapes = CreateDoubleArrow(tip, direction, normal);
                        AddDoubleArrowInner(tip, direction, normal, shapes);
                        return shapes;
                    }
                case ArrowStyle.FilledCircle:
                    return CreateTerminator(tip);
                case ArrowStyle.HollowCircle:
                    {
                        List<List<Axqg>> shapes = CreateTerminator(tip);
                        AddInnerTerminator(tip, shapes);
                        return shapes;
                    }
                case ArrowStyle.FilledSquare:
                    return CreateSquare(tip, direction, normal);
                case ArrowStyle.HollowSquare:
                    {
                        List<List<Axqg>> shapes = CreateSquare(tip, direction, normal);
                        AddInnerSquare(tip, direction, normal, shapes);
                        return shapes;
                    }
                case ArrowStyle.LargeHollowTriangle:
                    {
                        List<List<Axqg>> shapes = CreateWideTriangle(tip, direction, normal);
                        AddInnerWideTriangle(tip, direction, normal, shapes);
                        return shapes;
                    }
                case ArrowStyle.LargeFilledTriangle:
                    return CreateWideTriangle(tip, direction, normal);
                case ArrowStyle.LargeHollowDiamond:
                    {
                        List<List<Axqg>> shapes = CreateParallelogram(tip, direction, normal);
                        AddInnerParallelogram(tip, direction, normal, shapes);
                        return shapes;
                    }
                case ArrowStyle.LargeFilledDiamond:
                    return CreateParallelogram(tip, direction, normal);
            }
            return new List<List<Axqg>>();
        }

        /// <summary>
        /// Smaller copy of the CreateParallelogram diamond, centred on the tip. Unlike the inner
        /// triangle, square and circle, it is added for every width. At width 2, it reaches 10.2
        /// along the axis and 6.9 across, against 13.2 and 9.5 for the outer one.
        /// </summary>
        private void AddInnerParallelogram(vxqL tip, vxqL direction, vxqL normal, List<List<Axqg>> shapes) {
            vxqL length = direction * (8.0 + vmDc * 1.1);
            vxqL front = tip + length;
            vxqL back = tip - length;
            vxqL offset = normal * (5.5 + vmDc * 0.7);
            vxqL right = tip - offset;
            vxqL left = tip + offset;
            shapes.Add(new List<Axqg>
        {
            new txql(right, front),
            new txql(front, left),
            new txql(left, back),
            new txql(back, right)
        });
        }

        /// <summary>
        /// Diamond centred on the tip that reaches equally ahead of and behind it, unlike the
        /// triangles, which lie wholly behind the tip.
        /// </summary>
        private List<List<Axqg>> CreateParallelogram(vxqL tip, vxqL direction, vxqL normal) {
            vxqL length = direction * (8.0 + vmDc * 2.6);
            vxqL front = tip + length;
            vxqL back = tip - length;
            vxqL offset = normal * (5.5 + vmDc * 2.0);
            vxqL left = tip + offset;
            vxqL right = tip - offset;
            return new List<List<Axqg>>
        {
            new List<Axqg>
            {
                new txql(left, front),
                new txql(front, right),
                new txql(right, back),
                new txql(back, left)
            }
        };
        }

        private void AddInnerWideTriangle(vxqL tip, vxqL direction, vxqL normal, List<List<Axqg>> shapes) {
            vxqL point = tip - direction * (0.5 + vmDc * 1.3);
            // The base is rounded up in the same way as CreateWideTriangle. At width 2, the inner
            // point is 3.1 behind the tip and the inner base is 8 + ceil(3.2) = 12 behind with
            // half-width 5.9. The outer base is 14 behind with half-width 9.5.
            vxqL baseCenter = tip - direction * (8.0 + Math.Ceiling(vmDc * 1.6));
            vxqL offset = normal * (5.5 + vmDc * 0.2);
            vxqL left = baseCenter + offset;
            vxqL right = baseCenter - offset;
            shapes.Add(new List<Axqg>
        {
            new txql(left, right),
            new txql(right, point),
            new txql(point, left)
        });
        }

        private List<List<Axqg>> CreateWideTriangle(vxqL tip, vxqL direction, vxqL normal) {
            // The ceiling keeps the base at a whole-number distance from the tip: at width 2 it is
            // 8 + ceil(5.2) = 14.
            vxqL baseCenter = tip - direction * (8.0 + Math.Ceiling(vmDc * 2.6));
            vxqL offset = normal * (5.5 + vmDc * 2.0);
            vxqL left = baseCenter + offset;
            vxqL right = baseCenter - offset;
            return new List<List<Axqg>>
        {
            new List<Axqg>
            {
                new txql(left, tip),
                new txql(tip, right),
                new txql(right, left)
            }
        };
        }

        private void AddDoubleArrowInner(vxqL tip, vxqL direction, vxqL normal, List<List<Axqg>> shapes) {
            // The inner shape is added only below width 4.5, and its half-width 3 - 0.7w shrinks
            // as the width grows. At width 2, the inner point is 1.2 behind the tip, the base 3.2
            // behind with half-width 1.6, and the notch 5 behind.
            if (vmDc < 4.5) {
                vxqL point = tip + direction * (vmDc * -0.6);
                vxqL baseCenter = tip - direction * (3.0 + 0.1 * vmDc);
                vxqL offset = normal * (3.0 - vmDc * 0.7);
                vxqL right = baseCenter - offset;
                vxqL left = baseCenter + offset;
                vxqL notch = tip - direction * (6.0 - vmDc * 0.5);
                shapes.Add(new List<Axqg>
            {
                new txql(right, point),
                new txql(point, left),
                new txql(left, notch),
                new txql(notch, right)
            });
            }
        }

        private List<List<Axqg>> CreateDoubleArrow(vxqL tip, vxqL direction, vxqL normal) {
            // The front point lies 0.8*width ahead of the tip, so this outline overhangs the tip.
            // At width 2, the point is 1.6 ahead, the base 3.2 behind with half-width 4.4, and the
            // notch 7.8 behind.
            vxqL point = direction * vmDc * 0.8 + tip;
            vxqL baseCenter = tip - direction * (3.0 + 0.1 * vmDc);
            vxqL offset = normal * (3.0 + vmDc * 0.7);
            vxqL left = baseCenter + offset;
            vxqL right = baseCenter - offset;
            vxqL notch = tip - direction * (vmDc * 0.9 + 6.0);
            return new List<List<Axqg>>
        {
            new List<Axqg>
            {
                new txql(left, point),
                new txql(point, right),
                new txql(right, notch),
                new txql(notch, left)
            }
        };
        }

        private void AddInnerTriangle(vxqL tip, vxqL direction, vxqL normal, List<List<Axqg>> shapes) {
            // The inner triangle is drawn only while 1.1*width < 4, that is for widths below about
            // 3.64. At width 2, it has its point 3 behind the tip and its base 5 behind with
            // half-width 2.8, inside an outer base 7 behind with half-width 7.6.
            if (vmDc * 1.1 < 4.0) {
                vxqL point = tip - direction * vmDc * 1.5;
                vxqL baseCenter = tip - direction * (4.0 + Math.Ceiling(vmDc * 0.5));
                vxqL offset = normal * (5.0 - vmDc * 1.1);
                vxqL left = baseCenter + offset;
                vxqL right = baseCenter - offset;
                shapes.Add(new List<Axqg>
            {
                new txql(left, right),
                new txql(right, point),
                new txql(point, left)
            });
            }
        }

        private List<List<Axqg>> CreateTriangle(vxqL tip, vxqL direction, vxqL normal) {
            // At width 2, the outer base is 4 + ceil(3) = 7 behind the tip, and its half-width is
            // 7.6.
            vxqL baseCenter = tip - direction * (4.0 + Math.Ceiling(vmDc * 1.5));
            vxqL offset = normal * (5.0 + vmDc * 1.3);
            vxqL left = baseCenter + offset;
            vxqL right = baseCenter - offset;
            return new List<List<Axqg>>
        {
            new List<Axqg>
            {
                new txql(left, tip),
                new txql(tip, right),
                new txql(right, left)
            }
        };
        }

        private void AddInnerSquare(vxqL center, vxqL direction, vxqL normal, List<List<Axqg>> shapes) {
            // The inner half-size is 2 - w/2, against 2 + w/2 for the outer one, so widths of 4 or
            // more leave no inner square. The small threshold also drops near-zero squares. At
            // width 2, the outer square is 6 across and the inner one 2.
            double half = 2.0 - vmDc / 2.0;
            if (half > 0.0001) {
                vxqL along = direction * half;
                vxqL across = normal * half;
                shapes.Add(new List<Axqg>
            {
                new txql(center - along - across, center + along - across),
                new txql(center + along - across, center + along + across),
                new txql(center + along + across, center - along + across),
                new txql(center - along + across, center - along - across)
            });
            }
        }

        private List<List<Axqg>> CreateSquare(vxqL center, vxqL direction, vxqL normal) {
            double half = 2.0 + vmDc / 2.0;
            vxqL along = direction * half;
            vxqL across = normal * half;
            return new List<List<Axqg>>
        {
            new List<Axqg>
            {
                new txql(center - along - across, center - along + across),
                new txql(center - along + across, center + along + across),
                new txql(center + along + across, center + along - across),
                new txql(center + along - across, center - along - across)
            }
        };
        }

        private void AddInnerTerminator(vxqL center, List<List<Axqg>> shapes) {
            // Same pattern as the inner square: the radius 2.5 - w/2 reaches zero at width 5, and
            // from there on no inner circle is added. The bool passed to uW0D is false here and
            // true for the outer circle.
            double radius = 2.5 - vmDc / 2.0;
            if (radius > 0.0001) {
                shapes.Add(kxqV.uW0D(center, radius, false));
            }
        }

        private List<List<Axqg>> CreateTerminator(vxqL center) {
            double radius = 2.5 + vmDc / 2.0;
            return new List<List<Axqg>> { kxqV.uW0D(center, radius, true) };
        }

        /// <summary>
        /// Thickens an open run of curves into one contour. Each curve is wrapped in an
        /// OffsetCurve, and a closing curve from the last end back to the first start is added with
        /// LmUt turned off. The contour steps run on that closed outline, and the final contour is
        /// built from the original curves only, with miter joins at width vmDc. First and Last
        /// throw on an empty list.
        /// </summary>
        protected List<Axqg> MmDF(List<xxAf> curves) {
            List<OffsetCurve> paths = (from x in curves
                                select new OffsetCurve(x)).ToList();
            vxqL end = curves.Last().VWT5;
            vxqL start = curves.First().kWTe;
            OffsetCurve closing = new OffsetCurve(new xxAf(end, start, 0));
            closing.LmUt = false;
            List<OffsetCurve> outline = new List<OffsetCurve>(paths);
            outline.Add(closing);
            List<List<OffsetCurve>> outlines = new List<List<OffsetCurve>> { outline };
            qxug.jxuU.AdjustContours(ref outlines, true, vmDc, 0.0);
            // The array is taken from the local outline list, which the ref parameter of
            // AdjustContours cannot replace. BWqV, by contrast, receives whatever outlines holds
            // after that call.
            OffsetCurve[] array = outline.ToArray();
            qxug.jxuU.BWqV<OffsetCurve>(outlines);
            int last = array.Length - 1;
            // zWqd and eWq9 both get the index of the array's last element, followed by the index
            // 0 of its first.
            qxug.jxuU.zWqd(array, last, 0, 0);
            qxug.jxuU.eWq9(array, last, 0, 0);
            qxug.jxuU.PWq2<OffsetCurve>(paths);
            return qxug.jxuU.GenerateOverlapContour(paths, 0, LineJoin.Miter, vmDc);
        }

        protected static vxqL GmDV(object path, double distance, out vxqL tangent) {
            // Walks the margin nodes of the OffsetCurve forward through gmDf and then scales the
            // tangent to unit length. The cast throws if path is not an OffsetCurve.
            vxqL result = gmDf(from x in ((OffsetCurve)path).GetMarginNodesWithMargin(0)
                               select x.Reference, distance, out tangent, out _);
            double length = tangent.Length();
            tangent = tangent / length;
            return result;
        }

        /// <summary>
        /// For a Bezier, amnH does the work. For any other segment, a distance shorter than the
        /// length returns the fraction distance/length and sets parameter to NaN. Otherwise the
        /// method returns NaN and sets parameter to the length. With length 10, distance 4 gives
        /// 0.4, and distance 12 gives NaN with parameter 10. A distance equal to the length takes
        /// the NaN branch.
        /// </summary>
        protected static double DmD2(object segment, double distance, out double parameter) {
            switch (((mxqK)segment).hChM()) {
                case PathDataType.Bezier:
                    return ((xxAf)segment).amnH(distance, out parameter);
                default: {
                        double length = ((mxqK)segment).Length();
                        parameter = double.NaN;
                        if (distance < length)
                            return distance / length;
                        parameter = length;
                        return double.NaN;
                    }
            }
        }

        /// <summary>
        /// Subtracts whole segment lengths until the remaining distance fits in the current
        /// segment, then evaluates that segment at distance/length. With lengths 3 and 5 and
        /// distance 6, the first segment is skipped, leaving 3, and the second is evaluated at 0.6.
        /// Because the test is strict, a distance equal to a segment's length lands on that segment
        /// at ratio 1.
        /// </summary>
        protected static vxqL gmDf(IEnumerable<Axqg> segments, double distance, out vxqL tangent, out Axqg segment) {
            segment = null;
            using (IEnumerator<Axqg> enumerator = segments.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    Axqg current = enumerator.Current;
                    double length = current.Length();
                    if (length < distance) {
                        distance -= length;
                    }
                    else {
                        double ratio = distance / length;
                        tangent = current.xCxM(ratio);
                        segment = current;
                        return current.XCxR(ratio);
                    }
                    if (distance <= 0.0) {
                        break;
                    }
                }
            }
            // When the distance runs past every segment, or there are none, both the point and the
            // tangent come back as vxqL.NaN and the out segment stays null; callers must check
            // the segment for null to tell this apart from a real hit.
            tangent = vxqL.NaN;
            return vxqL.NaN;
        }

        /// <summary>
        /// Same walk as GmDV, but over the base nodes, and with the tangent negated after it is
        /// scaled to unit length. The tangent therefore points back against the direction of
        /// travel.
        /// </summary>
        protected static vxqL cmD5(object path, double distance, out vxqL tangent) {
            vxqL result = gmDf(from x in ((OffsetCurve)path).GetBaseNodesWithMargin(0)
                               select x.Reference, distance, out tangent, out _);
            double length = tangent.Length();
            tangent = -tangent / length;
            return result;
        }

        /// <summary>
        /// Mirror of gmDf that walks from the last segment toward the first, so the distance is
        /// measured from the end of the chain. The ratio 1 - distance/length counts back from each
        /// segment's end, and the tangent is negated. With lengths 3 and 5 and distance 2, the last
        /// segment is evaluated at 0.6. Running out of segments gives NaN for the point and the
        /// tangent, and the out segment stays null.
        /// </summary>
        protected static vxqL VmDe(List<Axqg> segments, double distance, out vxqL tangent, out Axqg segment) {
            segment = null;
            for (int index = segments.Count - 1; index >= 0; index--) {
                Axqg current = segments[index];
                double length = current.Length();
                if (length < distance) {
                    distance -= length;
                    if (distance <= 0.0) {
                        break;
                    }
                    continue;
                }
                double ratio = 1.0 - distance / length;
                tangent = -current.xCxM(ratio);
                segment = current;
                return current.XCxR(ratio);
            }
            tangent = vxqL.NaN;
            return vxqL.NaN;
        }
    }
}
