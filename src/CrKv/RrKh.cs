namespace CrKv
{
    using LrK2;
    using Quaratia.Platform;
    using vrx0;
    using GrxU;
    using DrxM;
    using qrxm;
    using BrxG;
    using irxv;
    using Quaratia.Platform.Drawing;
    using System.Linq;
    using System.Collections.Generic;
    using QrKw;
    using drnJ;
    using System;
    using Rrkv;
    using xrnm;

    public class RrKh
    {
        /// <summary>
        /// Line width shared by all instance shape builders; none of them takes the width as a
        /// parameter, so changing it between calls changes the size of the next shape built.
        /// </summary>
        public double cnUq;
        public frkh znUY;
        public readonly List<List<urxJ>> dnUn;
        public BoxModel ynUc;

        /// <summary>
        /// Margin around a point or segment, used by knmw and SnmW. Not wide: max(8 + w, 1.5w), so
        /// the fixed 8 wins below width 16; w = 2 gives 10 and w = 20 gives 30. Wide: max(15 + w,
        /// 2.5w), crossing at width 10; w = 4 gives 19 and w = 12 gives 30.
        /// </summary>
        public static double RnmP(double lineWidth, bool wide)
        {
            if (!wide)
            {
                return Math.Max(8 + lineWidth, lineWidth * 1.5);
            }
            else
            {
                return Math.Max(15 + lineWidth, lineWidth * 2.5);
            }
        }

        public static prxs SnmW(srxh point, double lineWidth, bool wide)
        {
            // Pairs the point with wrnp.ncIT into a prxs, applies the RnmP margin through prxs's +
            // operator and returns the wcj8(false) result, so the margin matches the one knmw uses
            // for the same width and flag.
            return (new prxs(point, wrnp.ncIT) + RnmP(lineWidth, wide)).wcj8(false);
        }

        public RrKh()
        {
            Lraj.eraw.uYtZJ6();
            // cnUq stays 0 until a caller sets it; at width 0 the builders still produce the
            // fixed-size part of each shape.
            this.dnUn = new List<List<urxJ>>();
        }


        #region Arrows' Shapes

        /// <summary>
        /// Hit box for one point or one segment, padded by RnmP; any other point count gives null.
        /// </summary>
        protected static Irxp knmw(List<srxh> points, bool wide, double lineWidth)
        {
            var num = RnmP(lineWidth, wide);
            switch (points.Count)
            {
                case 1:
                    {
                        // A square of side 2 × margin around the floored point. Example: point
                        // (10.7, 3.2), width 2, not wide: margin 10, box from (0, −7), size 20 ×
                        // 20.
                        return new Irxp(new prxs(Math.Floor(points[0].X) - num, Math.Floor(points[0].Y) - num, num * 2, num * 2), 0.0);
                    }
                case 2:
                    {
                        // The box is laid out unrotated around the midpoint, with its long side
                        // equal to Kcj3 of the difference plus twice the margin; the difference's
                        // X and Y go to Irxp alongside it.
                        var vector = points[1] - points[0];
                        var length = vector.Kcj3();
                        var vector2 = (points[1] + points[0]) * 0.5;
                        var num2 = num * 2;
                        // Example: points (0,0) and (10,0), margin 10; if Kcj3 gives 10, the
                        // midpoint (5,0) gives a box from (−10, −10), 30 wide and 20 high.
                        return new Irxp(new prxs(vector2.X - length / 2 - num, vector2.Y - num, length + num2, num2), vector.X, vector.Y);
                    }
            }
            return null;
        }

        /// <summary>
        /// Per-style distance, scaled by line width, for the line end relative to the head. Styles
        /// not listed get 0. The two large triangle styles use a fixed 6 whatever the width.
        /// </summary>
        protected static double inmM(ArrowStyle style, double lineWidth)
        {
            switch (style)
            {
                case ArrowStyle.ReverseCrow:
                case ArrowStyle.SkinnyTriangle:
                case ArrowStyle.HalfReverseCrow:
                case ArrowStyle.CurvedReverseCrow:
                case ArrowStyle.Crow: return lineWidth;
                case ArrowStyle.FilledTriangle:
                // Example: width 2 gives 2 + 3 = 5 for either triangle.
                case ArrowStyle.HollowTriangle: return 2 + 1.5 * lineWidth;
                case ArrowStyle.LargeHollowTriangle:
                case ArrowStyle.LargeFilledTriangle: return 6;
                case ArrowStyle.LargeHollowDiamond:
                // Example: width 5 gives 2 for either large diamond.
                case ArrowStyle.LargeFilledDiamond: return lineWidth * 0.4;
                default: return 0;
            }
        }

        /// <summary>
        /// Per-style extent taken from the current line width cnUq. It is rounded up so the result
        /// is a whole number. Example: ReverseCrow with cnUq = 3 gives 2.1, which becomes 3.
        /// </summary>
        protected double Gnma(ArrowStyle style)
        {
            double num;
            // Unlike inmM, EnmH and InmV, this reads the instance width cnUq rather than taking it
            // as an argument.
            switch (style)
            {
                case ArrowStyle.ReverseCrow:
                case ArrowStyle.SkinnyTriangle:
                case ArrowStyle.DoubleReverseCrow: num = cnUq * 0.7; break;
                case ArrowStyle.FilledTriangle:
                case ArrowStyle.HollowTriangle:
                case ArrowStyle.HollowCircle:
                case ArrowStyle.HollowSquare: num = cnUq + 4.0; break;
                case ArrowStyle.Diamond:
                case ArrowStyle.DoubleFilledTriangle:
                case ArrowStyle.FilledCircle:
                case ArrowStyle.FilledSquare: num = cnUq; break;
                case ArrowStyle.HalfReverseCrow: num = cnUq * 0.3; break;
                case ArrowStyle.DoubleHollowTriangle: num = 10 + cnUq; break;
                case ArrowStyle.HollowDiamond: num = cnUq + 5; break;
                case ArrowStyle.CrowHollowCircle:
                case ArrowStyle.CrossBarHollowCircle: num = 1.8 * cnUq + 10.0; break;
                case ArrowStyle.LargeHollowTriangle:
                case ArrowStyle.LargeFilledTriangle:
                case ArrowStyle.LargeFilledDiamond: num = 9 + cnUq * 1.5; break;
                case ArrowStyle.LargeHollowDiamond: num = 16 + cnUq * 4.6; break;
                default: num = 0.0; break;
            }
            // Example: LargeHollowDiamond with cnUq = 1 gives 20.6, rounded up to 21; unlisted
            // styles stay 0.
            return Math.Ceiling(num);
        }

        /// <summary>
        /// Second per-style offset, scaled by line width. Styles not listed get 0. TBar and
        /// TBarReverseCrow round down half of (width + 1), so width 4 gives 2.
        /// </summary>
        protected static double EnmH(ArrowStyle style, double lineWidth)
        {
            switch (style)
            {
                case ArrowStyle.Diamond:
                // Matches how far CreateKite places its front point ahead of the tip (0.8 ×
                // width).
                case ArrowStyle.HollowDiamond: return lineWidth * 0.8;
                case ArrowStyle.CrossBar:
                case ArrowStyle.DoubleCrossBar:
                case ArrowStyle.SlantedBar:
                case ArrowStyle.CrossBarHollowCircle: return lineWidth + 5.0;
                case ArrowStyle.TBar:
                case ArrowStyle.TBarReverseCrow: return Math.Floor((lineWidth + 1.0) * 0.5);
                case ArrowStyle.FilledCircle:
                // Equals the circle radius CreateCircle uses, 2.5 + width / 2.
                case ArrowStyle.HollowCircle: return 2.5 + lineWidth * 0.5;
                case ArrowStyle.FilledSquare:
                // Equals the half side of the square CreateSquare builds, 2 + width / 2.
                case ArrowStyle.HollowSquare: return lineWidth * 0.5 + 2.0;
                case ArrowStyle.LargeHollowDiamond:
                // Equals the half length along the direction that CreateDiamond uses, 8 + 2.6 ×
                // width.
                case ArrowStyle.LargeFilledDiamond: return 8 + lineWidth * 2.6;
                default: return 0.0;
            }
        }

        /// <summary>
        /// Third per-style offset, set only for the compound styles listed (double heads, crow or
        /// bar combined with a circle or bar) and 0 for all others. DoubleReverseCrow's 5 + 0.7 ×
        /// width is the same back offset inmD uses for ReverseCrow wings. Example: width 2 gives
        /// DoubleCrossBar 14 and CrowCrossBar 7.
        /// </summary>
        protected static double InmV(ArrowStyle style, double lineWidth)
        {
            switch (style)
            {
                case ArrowStyle.DoubleReverseCrow: return 5.0 + 0.7 * lineWidth;
                case ArrowStyle.DoubleFilledTriangle:
                case ArrowStyle.DoubleHollowTriangle: return 3.0 + 2.0 * lineWidth;
                case ArrowStyle.DoubleCrossBar: return 10.0 + lineWidth * 2.0;
                case ArrowStyle.CrowHollowCircle:
                case ArrowStyle.CrossBarHollowCircle: return 7.0 + lineWidth * 1.8;
                case ArrowStyle.CrowCrossBar: return lineWidth + 5.0;
                case ArrowStyle.TBarReverseCrow: return lineWidth;
                default: return 0.0;
            }
        }

        /// <summary>
        /// Returns the outlines for one arrowhead; hollow styles return the outer outline first and
        /// the inner one second. None and any style without a case here give an empty list.
        /// </summary>
        protected IEnumerable<List<urxJ>> inmD(srxh dir, srxh tip, ArrowStyle style)
        {
            // IcjR(true) of dir serves as the side axis; the helpers receive it as normal and
            // measure half-widths along it while measuring lengths along dir.
            var vector = dir.IcjR(true);
            switch (style)
            {
                case ArrowStyle.None:
                    return new List<List<urxJ>>();
                case ArrowStyle.ReverseCrow:
                    {
                        // Two wing points sit 5 + 0.7 × width behind the tip and 5 to either side,
                        // and the apex sits 0.7 × width behind the tip. Example: cnUq = 2 puts the
                        // wings 6.4 back and the apex 1.4 back. The open wing–apex–wing path goes
                        // through anUj with the current width.
                        var vectorarray = tip - dir * (5.0 + 0.7 * cnUq) - vector * 5.0;
                        var vectorarray2 = tip - dir * (5.0 + 0.7 * cnUq) + vector * 5.0;
                        var vectorarray3 = dir * cnUq * -0.7 + tip;
                        var list1 = new List<List<urxJ>>
                        {
                            anUj(new List<ErKC>
                            {
                                new ErKC(vectorarray, vectorarray3, -1),
                                new ErKC(vectorarray3, vectorarray2, -1)
                            })
                        };
                        return list1;
                    }
                case ArrowStyle.FilledTriangle:
                    return CreateTriangle(tip, dir, vector);
                case ArrowStyle.SkinnyTriangle:
                    {
                        // Base corners sit 4 + 2.7 × width behind the tip, 4 + 2 × width to either
                        // side. The back point sits at 3 + 1.4 × width, so the rear edge is
                        // notched toward the tip. Example: width 1 gives base 6.7 back, half-width
                        // 6 and notch 4.4 back.
                        var vectorarray = tip - dir * (4.0 + cnUq * 2.7);
                        var vectorarray2 = vector * (4.0 + cnUq * 2.0);
                        var vectorarray3 = vectorarray + vectorarray2;
                        var vectorarray4 = vectorarray - vectorarray2;
                        var vectorarray5 = tip - dir * (3.0 + cnUq * 1.4);

                        var list1 = new List<List<urxJ>>
                        {
                            new List<urxJ>
                            {
                                // Order is corner, tip, other corner, notch, then back to the
                                // first corner, closing the outline.
                                new Trxq(vectorarray3, tip),
                                new Trxq(tip, vectorarray4),
                                new Trxq(vectorarray4, vectorarray5),
                                new Trxq(vectorarray5, vectorarray3)
                            }
                        };
                        return list1;
                    }
                case ArrowStyle.Diamond:
                    return CreateKite(tip, dir, vector);
                case ArrowStyle.CrossBar:
                    {
                        // The bar spans floor(w/2) behind the tip to ceil(w/2) ahead, since
                        // floor(−w/2) is −ceil(w/2), so its thickness along dir equals a
                        // whole-number width. Example: w = 3 spans from 1 behind to 2 ahead.
                        var vectorb1 = tip - dir * Math.Floor(cnUq * 0.5);
                        var vectorb2 = tip - dir * Math.Floor(-cnUq * 0.5);

                        // The half-length across the line is 5.0 when
                        // MathExtensions.IsEvenMultiple(cnUq) holds and 5.5 otherwise.
                        vector *= global::MathUtilities.MathExtensions.IsEvenMultiple(cnUq) ? 5.0 : 5.5;

                        var vectorarray3 = vectorb1 - vector;
                        var vectorarray4 = vectorb1 + vector;
                        var vectorarray5 = vectorb2 + vector;
                        var vectorarray6 = vectorb2 - vector;

                        var list1 = new List<List<urxJ>>
                        {
                            new List<urxJ>
                            {
                                new Trxq(vectorarray3, vectorarray4),
                                new Trxq(vectorarray4, vectorarray5),
                                new Trxq(vectorarray5, vectorarray6),
                                new Trxq(vectorarray6, vectorarray3)
                            }
                        };
                        return list1;
                    }
                case ArrowStyle.HalfReverseCrow:
                    {
                        // The base of the single stroke sits 0.35 × width behind the tip and is
                        // shifted 0.15 × width along the side axis; the stroke runs to one
                        // ReverseCrow wing point.
                        var arrowBase = tip - dir * (cnUq * 0.35);
                        arrowBase += vector * (cnUq * 0.15);

                        var vectorLine = tip - dir * (5.0 + 0.7 * cnUq) - vector * 5.0;

                        // make pointing lines.
                        var line = anUj(new List<ErKC>
                        {
                            new ErKC(arrowBase, vectorLine, -1),
                        });

                        // Indexing line[3] needs anUj to return at least four segments for this
                        // one-segment input. That edge is split at a point half a width to the
                        // side of the tip: the replacement runs from the edge's start (ucO7) to
                        // that point, and the appended segment runs from there to the old end
                        // (UcOj).
                        var lastLine = line[3];
                        var vectorCenterLine = tip + vector * (cnUq * 0.5);
                        line[3] = new Trxq(lastLine.ucO7, vectorCenterLine);
                        line.Add(new Trxq(vectorCenterLine, lastLine.UcOj));

                        return new List<List<urxJ>> { line };
                    }
                case ArrowStyle.CurvedReverseCrow:
                    {
                        // Wings and apex are placed as for ReverseCrow; the fourth point sits 3
                        // further back than the apex. Each half uses the longer ErKC form with
                        // dirVector[3] and srxh.TcjZ in the middle slots, swapped in the second
                        // half so the halves mirror each other about the apex.
                        var dirVector = new srxh[]
                        {
                        tip - dir * (5.0 + 0.7 * cnUq) - vector * 5.0,
                        tip - dir * (5.0 + 0.7 * cnUq) + vector * 5.0,
                        dir * (cnUq * -0.7) + tip,
                        tip - dir * (cnUq * 0.7 + 3.0)
                        };
                        var list1 = new List<List<urxJ>>
                        {
                            anUj(new List<ErKC>
                            {
                                new ErKC(dirVector[0], srxh.TcjZ, dirVector[3], dirVector[2], -1),
                                new ErKC(dirVector[2], dirVector[3], srxh.TcjZ, dirVector[1], -1)
                            })
                        };
                        return list1;
                    }
                case ArrowStyle.Crow:
                    {
                        // The base sits 0.3 × width behind the tip with wings 5 to either side,
                        // and both strokes meet 5 behind the base, so they spread toward the tip,
                        // the reverse of ReverseCrow.
                        var vectorBase = tip - dir * cnUq * 0.3;
                        var vectorarray = vectorBase - vector * 5.0;
                        var vectorarray2 = vectorBase + vector * 5.0;
                        var vectorarray3 = vectorBase - dir * 5.0;
                        var list1 = new List<List<urxJ>>
                        {
                            anUj(new List<ErKC>
                            {
                                new ErKC(vectorarray, vectorarray3, -1),
                                new ErKC(vectorarray3, vectorarray2, -1)
                            })
                        };
                        return list1;
                    }
                case ArrowStyle.HollowTriangle:
                    {
                        var list1 = CreateTriangle(tip, dir, vector);
                        AddInnerTriangle(tip, dir, vector, list1);
                        return list1;
                    }
                case ArrowStyle.SlantedBar:
                    {
                        // Along dir the + side edge spans 5 − 0.7w to 5 + 0.7w ahead of the tip
                        // and the − side edge spans the same range behind it, which slants the
                        // bar. Example: w = 2 gives 3.6 to 6.4 ahead on one side and 3.6 to 6.4
                        // behind on the other.
                        var vectorarray = tip - dir * (-5.0 + cnUq * 0.7);
                        var vectorarray2 = tip + dir * (5.0 + cnUq * 0.7);
                        var vectorarray3 = tip - dir * (5.0 + cnUq * 0.7);
                        var vectorarray4 = tip - dir * (5.0 - cnUq * 0.7);
                        // Same width-dependent half-width as CrossBar, applied to the normal
                        // before the corners are offset.
                        vector *= global::MathUtilities.MathExtensions.IsEvenMultiple(cnUq) ? 5.0 : 5.5;

                        var vectorarray5 = vectorarray + vector;
                        var vectorarray6 = vectorarray2 + vector;
                        var vectorarray7 = vectorarray4 - vector;
                        var vectorarray8 = vectorarray3 - vector;

                        var list1 = new List<List<urxJ>>
                        {
                            new List<urxJ>
                            {
                                new Trxq(vectorarray5, vectorarray6),
                                new Trxq(vectorarray6, vectorarray7),
                                new Trxq(vectorarray7, vectorarray8),
                                new Trxq(vectorarray8, vectorarray5)
                            }
                        };
                        return list1;
                    }
                case ArrowStyle.HollowDiamond:
                    {
                        var list1 = CreateKite(tip, dir, vector);
                        AddInnerKite(tip, dir, vector, list1);
                        return list1;
                    }
                case ArrowStyle.FilledCircle:
                    return CreateCircle(tip);
                case ArrowStyle.HollowCircle:
                    {
                        var list1 = CreateCircle(tip);
                        AddInnerCircle(tip, list1);
                        return list1;
                    }
                case ArrowStyle.FilledSquare:
                    return CreateSquare(tip, dir, vector);
                case ArrowStyle.HollowSquare:
                    {
                        var list1 = CreateSquare(tip, dir, vector);
                        AddInnerSquare(tip, dir, vector, list1);
                        return list1;
                    }
                case ArrowStyle.LargeHollowTriangle:
                    {
                        var list1 = CreateLongTriangle(tip, dir, vector);
                        AddInnerLongTriangle(tip, dir, vector, list1);
                        return list1;
                    }
                case ArrowStyle.LargeFilledTriangle:
                    return CreateLongTriangle(tip, dir, vector);
                case ArrowStyle.LargeHollowDiamond:
                    {
                        var list1 = CreateDiamond(tip, dir, vector);
                        AddInnerDiamond(tip, dir, vector, list1);
                        return list1;
                    }
                case ArrowStyle.LargeFilledDiamond:
                    return CreateDiamond(tip, dir, vector);
            }
            return new List<List<urxJ>>();
        }

        private void AddInnerDiamond(srxh tip, srxh dir, srxh normal, List<List<urxJ>> shapes)
        {
            // The inner outline always appears: half-length 8 + 1.1w and half-width 5.5 + 0.7w,
            // against the outer 8 + 2.6w and 5.5 + 2w. Example: w = 2 gives outer ±13.2 and ±9.5,
            // inner ±10.2 and ±6.9.
            var vector = dir * (8.0 + cnUq * 1.1);

            var vectorarray = tip + vector;
            var vectorarray2 = tip - vector;
            var vectorarray3 = normal * (5.5 + cnUq * 0.7);
            var vectorarray4 = tip - vectorarray3;
            var vectorarray5 = tip + vectorarray3;

            // Traced side, front, other side, back, starting from the − side, the reverse of
            // CreateDiamond's order; every inner helper here reverses its outer shape's order in
            // the same way.
            var list1 = new List<urxJ>
            {
                new Trxq(vectorarray4, vectorarray),
                new Trxq(vectorarray, vectorarray5),
                new Trxq(vectorarray5, vectorarray2),
                new Trxq(vectorarray2, vectorarray4)
            };
            shapes.Add(list1);
        }

        private List<List<urxJ>> CreateDiamond(srxh tip, srxh dir, srxh normal)
        {
            var vector = dir * (8 + cnUq * 2.6);

            var vectorarray = tip + vector;
            var vectorarray2 = tip - vector;
            var vectorarray3 = normal * (5.5 + cnUq * 2);
            var vectorarray4 = tip + vectorarray3;
            var vectorarray5 = tip - vectorarray3;

            var list1 = new List<urxJ>
            {
                new Trxq(vectorarray4, vectorarray),
                new Trxq(vectorarray, vectorarray5),
                new Trxq(vectorarray5, vectorarray2),
                new Trxq(vectorarray2, vectorarray4)
            };
            return new() { list1 };
        }

        private void AddInnerLongTriangle(srxh tip, srxh dir, srxh normal, List<List<urxJ>> shapes)
        {
            // Inner apex 0.5 + 1.3w behind the tip, base 8 + ceil(1.6w) behind, half-width 5.5 +
            // 0.2w; it is added at any width. Example: w = 2 gives apex 3.1, base 12, half-width
            // 5.9.
            var vector2 = tip - dir * (0.5 + cnUq * 1.3);
            var vector = tip - dir * (8.0 + Math.Ceiling(cnUq * 1.6));
            var vector3 = normal * (5.5 + cnUq * 0.2);
            var arrowb = vector + vector3;
            var arrow = vector - vector3;
            var list1 = new List<urxJ>
            {
                new Trxq(arrowb, arrow),
                new Trxq(arrow, vector2),
                new Trxq(vector2, arrowb)
            };
            shapes.Add(list1);
        }

        private List<List<urxJ>> CreateLongTriangle(srxh tip, srxh dir, srxh normal)
        {
            // Base 8 + ceil(2.6w) behind the tip with half-width 5.5 + 2w. Example: w = 2 gives
            // base 14 behind and half-width 9.5.
            var vector = tip - dir * (8.0 + Math.Ceiling(cnUq * 2.6));
            var vector3 = normal * (5.5 + cnUq * 2.0);
            var arrowb = vector + vector3;
            var arrow = vector - vector3;
            var list1 = new List<urxJ>
            {
                new Trxq(arrowb, tip),
                new Trxq(tip, arrow),
                new Trxq(arrow, arrowb)
            };
            return new() { list1 };
        }

        private void AddInnerKite(srxh tip, srxh dir, srxh normal, List<List<urxJ>> shapes)
        {
            // Only drawn below width 4.5; above that, HollowDiamond gives only the outer kite.
            // Inner points: front 0.6w behind the tip, sides 3 + 0.1w behind at half-width 3 −
            // 0.7w, back 6 − 0.5w behind. Example: w = 1 gives front 0.6, sides ±2.3, back 5.5; w
            // = 4 leaves a half-width of only 0.2.
            if (cnUq < 4.5)
            {
                var vector = tip + dir * (cnUq * -0.6);
                var vector2 = tip - dir * (3.0 + 0.1 * cnUq);
                var vector3 = normal * (3.0 - cnUq * 0.7);
                var vectorarray = vector2 - vector3;
                var vectorarray2 = vector2 + vector3;
                var vectorarray3 = tip - dir * (6.0 - cnUq * 0.5);

                var list1 = new List<urxJ>
                {
                    new Trxq(vectorarray, vector),
                    new Trxq(vector, vectorarray2),
                    new Trxq(vectorarray2, vectorarray3),
                    new Trxq(vectorarray3, vectorarray)
                };
                shapes.Add(list1);
            }
        }

        private List<List<urxJ>> CreateKite(srxh tip, srxh dir, srxh normal)
        {
            // Front point 0.8w ahead of the tip, side points 3 + 0.1w behind at half-width 3 +
            // 0.7w, back point 6 + 0.9w behind. Example: w = 1 gives front 0.8 ahead, sides ±3.7
            // at 3.1 back, back 6.9.
            var vectorarray1 = dir * cnUq * 0.8 + tip;
            var vectorarray2 = tip - dir * (3 + 0.1 * cnUq);
            var vectorarray3 = normal * (3 + cnUq * 0.7);
            var vectorarray4 = vectorarray2 + vectorarray3;
            var vectorarray5 = vectorarray2 - vectorarray3;
            var vectorarray6 = tip - dir * (cnUq * 0.9 + 6);

            var list1 = new List<urxJ>
            {
                new Trxq(vectorarray4, vectorarray1),
                new Trxq(vectorarray1, vectorarray5),
                new Trxq(vectorarray5, vectorarray6),
                new Trxq(vectorarray6, vectorarray4)
            };
            return new() { list1 };
        }

        private void AddInnerTriangle(srxh tip, srxh dir, srxh normal, List<List<urxJ>> shapes)
        {
            // The guard keeps the inner half-width 5 − 1.1w above 1; from about width 3.64 up,
            // HollowTriangle gives only the outer triangle. Example: w = 2 gives inner apex 3
            // behind, base 5 behind, half-width 2.8.
            if (cnUq * 1.1 < 4.0)
            {
                var vectorarray = tip - dir * cnUq * 1.5;
                var vectorarray2 = tip - dir * (4.0 + Math.Ceiling(cnUq * 0.5));
                var vectorarray3 = normal * (5.0 - cnUq * 1.1);
                var vectorarray4 = vectorarray2 + vectorarray3;
                var vectorarray5 = vectorarray2 - vectorarray3;

                var list1 = new List<urxJ>
                {
                    new Trxq(vectorarray4, vectorarray5),
                    new Trxq(vectorarray5, vectorarray),
                    new Trxq(vectorarray, vectorarray4)
                };
                shapes.Add(list1);
            }
        }

        private List<List<urxJ>> CreateTriangle(srxh tip, srxh dir, srxh normal)
        {
            // Base 4 + ceil(1.5w) behind the tip with half-width 5 + 1.3w. Example: w = 2 gives
            // base 7 behind and half-width 7.6.
            var vector = tip - dir * (4.0 + Math.Ceiling(cnUq * 1.5));
            var vector3 = normal * (5.0 + cnUq * 1.3);
            var arrowb = vector + vector3;
            var arrow = vector - vector3;
            var list1 = new List<urxJ>
            {
                new Trxq(arrowb, tip),
                new Trxq(tip, arrow),
                new Trxq(arrow, arrowb)
            };
            return new() { list1 };
        }

        private void AddInnerSquare(srxh tip, srxh dir, srxh normal, List<List<urxJ>> shapes)
        {
            // The inner half side is 2 − w/2, so the rim left between outer and inner squares is w
            // thick. The threshold skips the inner square from width 4 up. Example: w = 2 gives a
            // 2 × 2 hole inside a 6 × 6 square.
            var num = 2.0 - cnUq / 2.0;
            if (num > 0.0001)
            {
                var vector = dir * num;
                var vector2 = normal * num;

                var list1 = new List<urxJ>
                {
                    new Trxq(tip - vector - vector2, tip + vector - vector2),
                    new Trxq(tip + vector - vector2, tip + vector + vector2),
                    new Trxq(tip + vector + vector2, tip - vector + vector2),
                    new Trxq(tip - vector + vector2, tip - vector - vector2)
                };
                shapes.Add(list1);
            }
        }

        private List<List<urxJ>> CreateSquare(srxh tip, srxh dir, srxh normal)
        {
            // Square centred on the tip with half side 2 + w/2 along both dir and normal. Example:
            // w = 2 gives a 6 × 6 square.
            var num = 2.0 + cnUq / 2.0;
            var vector = dir * num;
            var vector2 = normal * num;

            var list1 = new List<urxJ>
            {
                new Trxq(tip - vector - vector2, tip - vector + vector2),
                new Trxq(tip - vector + vector2, tip + vector + vector2),
                new Trxq(tip + vector + vector2, tip + vector - vector2),
                new Trxq(tip + vector - vector2, tip - vector - vector2)
            };
            return new() { list1 };
        }

        private void AddInnerCircle(srxh center, List<List<urxJ>> shapes)
        {
            // The inner radius is 2.5 − w/2, so the ring is w thick, and it is skipped from width
            // 5 up; the outer circle passes true to bcOv where this passes false.
            var num = 2.5 - cnUq / 2.0;
            if (num > 0.0001)
            {
                shapes.Add(Vrxd.Qrx3.bcOv(center, num, false));
            }
        }

        private List<List<urxJ>> CreateCircle(srxh center)
        {
            // Radius 2.5 + w/2; width 1 gives 3.
            var num = 2.5 + cnUq / 2.0;
            var list1 = Vrxd.Qrx3.bcOv(center, num, true);
            var list2 = new List<List<urxJ>>
            {
                list1
            };
            return list2;
        }

        protected List<urxJ> anUj(List<ErKC> segments)
        {
            // Each ErKC is wrapped in a vrKW. An empty segments list makes Last() and First()
            // throw InvalidOperationException.
            var list = segments.Select(x => new vrKW(x)).ToList();
            var vector = segments.Last().UcOj;
            var vector2 = segments.First().ucO7;

            // The closing segment runs from the last segment's end (UcOj) back to the first one's
            // start (ucO7) and has KnDi cleared.
            var closingSegment = new vrKW(new ErKC(vector, vector2, 0))
            {
                KnDi = false
            };
            // The closing segment goes into list2 only. The trno calls on list2, list3 and array
            // see it, while lcEz and the final wcEd work on list, which holds only the caller's
            // segments.
            var list2 = new List<vrKW>(list)
            {
                closingSegment
            };
            var list3 = new List<List<vrKW>>
            {
                list2
            };

            trno.hcEA(ref list3, true, cnUq, 0.0);
            var array = list2.ToArray();
            trno.icEt<vrKW>(list3);
            // lastIndex is the closing segment's slot in the array copy.
            var lastIndex = array.Length - 1;
            trno.IcEN(array, lastIndex, 0, 0);
            trno.AcE0(array, lastIndex, 0, 0);
            trno.lcEz<vrKW>(list);

            // The result comes from wcEd with a miter join and the current width cnUq.
            return trno.wcEd(list, 0, LineJoin.Miter, cnUq);
        }

        protected static srxh AnU7(object path, double distance, out srxh tangent)
        {
            // path must be a vrKW, or the cast throws. The segments come from EnD5(0), are walked
            // forward by OnUO and the tangent is divided by its VcjF value.
            var vector = OnUO(((vrKW)path).EnD5(0).Select(x => x.bnzs), distance, out tangent, out var _);
            var length = tangent.VcjF();
            tangent = tangent / length;
            return vector;
        }

        /// <summary>
        /// For a non-Bezier segment: a distance inside it returns the fraction distance / length
        /// and sets length to NaN; otherwise it returns NaN and reports the segment length, so the
        /// caller can subtract it and move on. Example: length 10 and distance 4 give 0.4; distance
        /// 12 gives NaN with length 10. Bezier segments must also be ErKC and are delegated to
        /// MnVC.
        /// </summary>
        protected static double UnUG(object segment, double distance, out double length)
        {
            if ((((CrxQ)segment).HFW8()) != PathDataType.Bezier)
            {
                var num = ((CrxQ)segment).Length();
                length = double.NaN;
                if (!(distance < num))
                {
                    length = num;
                    return double.NaN;
                }
                return distance / num;
            }
            else
            {
                return ((ErKC)segment).MnVC(distance, out length);
            }
        }

        /// <summary>
        /// Walks forward, subtracting each segment's length until the remaining distance fits, then
        /// evaluates that segment at fraction distance / length. Example: lengths 3 and 5 with
        /// distance 6 land on the second segment at 0.6. A distance equal to a segment's length
        /// lands on that segment at fraction 1. Past the total length it returns TcjZ for point and
        /// tangent, with segment null.
        /// </summary>
        protected static srxh OnUO(IEnumerable<urxJ> segments, double distance, out srxh tangent, out urxJ segment)
        {
            segment = null;
            foreach (var item in segments)
            {
                var length = item.Length();
                if (length < distance)
                {
                    distance -= length;
                }
                else
                {
                    var arg = distance / length;
                    tangent = item.WFQ8(arg);
                    segment = item;
                    return item.hFQZ(arg);
                }
                if (distance <= 0.0)
                {
                    break;
                }
            }
            tangent = srxh.TcjZ;
            return srxh.TcjZ;
        }

        protected static srxh qnU2(object path, double distance, out srxh tangent)
        {
            // Same as AnU7 but the segments come from hnDS(0) and the tangent is negated as well
            // as scaled.
            var vector = OnUO(((vrKW)path).hnDS(0).Select(x => x.bnzs), distance, out tangent, out var _);
            var length = tangent.VcjF();
            tangent = -tangent / length;
            return vector;
        }


        /// <summary>
        /// Mirrors OnUO from the end: segments are taken last to first and the fraction is 1 −
        /// distance / length, so it is measured back from each segment's end. The tangent is
        /// negated to point back along the path. Example: a last segment of length 5 and distance 2
        /// give fraction 0.6 on it.
        /// </summary>
        protected static srxh CnUg(List<urxJ> segments, double distance, out srxh tangent, out urxJ segment)
        {
            segment = null;
            for (var i = segments.Count - 1; i >= 0; i--)
            {
                var item = segments[i];
                var length = item.Length();
                if (length < distance)
                {
                    distance -= length;
                }
                else
                {
                    var arg = 1.0 - distance / length;
                    tangent = -item.WFQ8(arg);
                    segment = item;
                    return item.hFQZ(arg);
                }
                if (distance <= 0.0)
                {
                    break;
                }
            }
            tangent = srxh.TcjZ;
            return srxh.TcjZ;
        }
        #endregion
    }
}
