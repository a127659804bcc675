/*
 * Adds arrow markers to both ends of a path, held as a list of urxJ segments, and shortens the
 * path so its line stops where the markers begin. Bnm6 drives the work: it handles the start end
 * first, then the end. Each pass reads the shared inmZ list, appends marker geometry to the
 * inherited dnUn list, may add a short sub-path to hnmT, and finally replaces inmZ with a trimmed
 * list. Because the end pass runs second, it measures along the path the start pass already
 * trimmed. Static helpers compute one marker's outline and bounding rectangle without touching
 * this state, and Xnmo turns segment lists into closed shape paths.
 */
namespace irKk
{
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Platform;
    using DrxM;
    using GrxU;
    using irxv;
    using Rendering;
    using l50;
    using lrbk;
    using NrVy;
    using MathUtilities;
    using qrxm;
    using ShapeGeometry;
    using vrx0;
    using xrnm;

    public class prKA : CrKv.RrKh
    {
        /// <summary>
        /// Sub-paths kept for the two hollow-circle styles; Bnm6 starts it empty on every call.
        /// </summary>
        public List<List<urxJ>> hnmT;

        /// <summary>
        /// The path being decorated. It must be assigned before Bnm6, which replaces it with
        /// trimmed lists.
        /// </summary>
        public List<urxJ> inmZ;

        public void Bnm6()
        {
            this.hnmT = new List<List<urxJ>>();
            this.ProcessStartArrow();
            this.ProcessEndArrow();
        }

        private void ProcessStartArrow()
        {
            // Segments for which kFQR(0.001) is true are dropped before anything is measured. If
            // none remain, this end gets no marker and inmZ stays an empty list.
            this.inmZ.RemoveAll(x => x.kFQR(0.001));
            if (!this.inmZ.Any())
            {
                return;
            }

            urxJ first = this.inmZ.First();
            srxh direction = first.WFQ8(0);
            srxh point = first.ucO7;
            if (znUY.Icms == ArrowStyle.None)
            {
                return;
            }

            // If the head length is 0.0001 or less, the marker sits at the path's start with the
            // tangent of the first segment at parameter 0. Otherwise OnUO walks headLength along
            // the whole list and supplies both the point and the direction.
            double headLength = CrKv.RrKh.EnmH(znUY.Icms, cnUq);
            if (headLength > 0.0001)
            {
                point = CrKv.RrKh.OnUO(this.inmZ, headLength, out direction, out _);
            }

            // If either value fails jcjQ, this end is abandoned entirely: no marker is added and
            // no trim is applied.
            if (point.jcjQ() || direction.jcjQ())
            {
                return;
            }

            // Scaled to unit length so that inmD receives a pure direction; it is negated in the
            // call below.
            double norm = direction.VcjF();
            direction = direction / norm;
            ArrowStyle headStyle = l50.i5Q.Tqli(znUY.Icms);
            dnUn.AddRange(inmD(-direction, point, headStyle));
            // For these two styles, a piece of path 5 + 1.8 * cnUq long, measured from the start,
            // goes into hnmT. With cnUq = 2 that piece is 8.6 long.
            if (znUY.Icms == ArrowStyle.CrowHollowCircle || znUY.Icms == ArrowStyle.CrossBarHollowCircle)
            {
                this.hnmT.Add(HeadFromStart(this.inmZ, 5 + 1.8 * cnUq));
            }

            // The trimmed list is computed here but stored only at the end, so the line marker
            // below is still placed on the untrimmed path.
            List<urxJ> trimmed = this.inmZ;
            double trim = Gnma(znUY.Icms);
            if (!MathExtensions.IsZero(trim, 1e-05))
            {
                trimmed = TrimStart(this.inmZ, trim);
            }

            ArrowStyle lineStyle = l50.i5Q.Eql3(znUY.Icms);
            if (lineStyle != ArrowStyle.None)
            {
                // The line marker is placed lineLength from the start, separately from the head.
                // If its point or direction fails jcjQ, only this marker is skipped.
                double lineLength = CrKv.RrKh.InmV(znUY.Icms, cnUq);
                srxh linePoint = CrKv.RrKh.OnUO(this.inmZ, lineLength, out srxh lineDirection, out _);
                if (!linePoint.jcjQ() && !lineDirection.jcjQ())
                {
                    double lineNorm = lineDirection.VcjF();
                    dnUn.AddRange(inmD(-lineDirection / lineNorm, linePoint, lineStyle));
                }
            }

            this.inmZ = trimmed;
        }

        private void ProcessEndArrow()
        {
            // Same cleanup as the start pass, applied to the list that pass left behind.
            this.inmZ.RemoveAll(x => x.kFQR(0.001));
            if (!this.inmZ.Any())
            {
                return;
            }

            urxJ last = this.inmZ.Last();
            srxh direction = last.WFQ8(1);
            srxh point = last.UcOj;
            if (znUY.dcmx == ArrowStyle.None)
            {
                return;
            }

            double headLength = CrKv.RrKh.EnmH(znUY.dcmx, cnUq);
            if (headLength > 0.0001)
            {
                // CnUg measures headLength back from the end. The direction it returns is negated
                // before use, while the fallback tangent WFQ8(1) is used unchanged.
                point = CrKv.RrKh.CnUg(this.inmZ, headLength, out direction, out _);
                direction = -direction;
            }

            if (point.jcjQ() || direction.jcjQ())
            {
                return;
            }

            double norm = direction.VcjF();
            direction = direction / norm;
            ArrowStyle headStyle = l50.i5Q.Tqli(znUY.dcmx);
            // Unlike the start pass, the direction goes to inmD without negation.
            dnUn.AddRange(inmD(direction, point, headStyle));
            if (znUY.dcmx == ArrowStyle.CrowHollowCircle || znUY.dcmx == ArrowStyle.CrossBarHollowCircle)
            {
                // Same length as at the start, but this piece is the last part of the path.
                this.hnmT.Add(TailFromEnd(this.inmZ, 5 + 1.8 * cnUq));
            }

            List<urxJ> trimmed = this.inmZ;
            double trim = Gnma(znUY.dcmx);
            if (!MathExtensions.IsZero(trim, 1e-05))
            {
                trimmed = TrimEnd(this.inmZ, trim, false);
            }

            ArrowStyle lineStyle = l50.i5Q.Eql3(znUY.dcmx);
            if (lineStyle != ArrowStyle.None)
            {
                double lineLength = CrKv.RrKh.InmV(znUY.dcmx, cnUq);
                srxh linePoint = CrKv.RrKh.CnUg(this.inmZ, lineLength, out srxh lineDirection, out _);
                if (!linePoint.jcjQ() && !lineDirection.jcjQ())
                {
                    double lineNorm = lineDirection.VcjF();
                    dnUn.AddRange(inmD(-lineDirection / lineNorm, linePoint, lineStyle));
                }
            }

            this.inmZ = trimmed;
        }

        /// <summary>
        /// Builds the outline of one marker at the start of curve a, which is cast to CrxQ, using
        /// style b and size c. Apart from the early return, the list always ends up with two
        /// points. The first is the head position pushed inmM along the unit tangent. The second is
        /// either one unit further along that tangent or, when the style has a line part, the line
        /// position pushed the same way. Both points go to knmw with the style's GqlF value.
        /// </summary>
        public static Irxp wnm9(object a, ArrowStyle b, double c)
        {
            var curve = (CrxQ)a;
            srxh direction = curve.WFQ8(0);
            srxh point = curve.ucO7;
            // With no style, or a curve for which kFQR(0.0001) holds, it returns an Irxp built
            // from the start point, wrnp.qcIZ and 0, and computes no lengths.
            if (b == ArrowStyle.None || curve.kFQR(0.0001))
            {
                return new Irxp(new prxs(point, xrnm.wrnp.qcIZ), 0);
            }

            var points = new List<srxh>(2);
            double headLength = CrKv.RrKh.EnmH(b, c);
            if (headLength > 0.0001)
            {
                // UnUG turns the head length into a curve parameter, and the point and tangent are
                // re-read at that parameter.
                double headT = CrKv.RrKh.UnUG(a, headLength, out _);
                point = curve.hFQZ(headT);
                direction = curve.WFQ8(headT);
            }

            double norm = direction.VcjF();
            direction = direction / norm;
            ArrowStyle headStyle = l50.i5Q.Tqli(b);
            points.Add(direction * CrKv.RrKh.inmM(headStyle, c) + point);
            ArrowStyle lineStyle = l50.i5Q.Eql3(b);
            if (lineStyle == ArrowStyle.None)
            {
                // The second point lies exactly one unit beyond the first along the unit
                // direction.
                srxh firstPoint = points[0];
                points.Add(direction + firstPoint);
            }
            else
            {
                double lineLength = CrKv.RrKh.InmV(b, c);
                double lineT = CrKv.RrKh.UnUG(a, lineLength, out _);
                srxh linePoint = curve.hFQZ(lineT);
                srxh lineDirection = curve.WFQ8(lineT);
                if (!linePoint.Kcjm())
                {
                    norm = lineDirection.VcjF();
                }

                points.Add(lineDirection * (CrKv.RrKh.inmM(lineStyle, c) / norm) + linePoint);
            }

            return CrKv.RrKh.knmw(points, l50.i5Q.GqlF(b), c);
        }

        /// <summary>
        /// Computes an axis-aligned rectangle around one marker placed at a and pointing toward b,
        /// with style c and size d. The last two constructor arguments are right - left and bottom
        /// - top.
        /// </summary>
        public static DrxM.prxs Jnmm(irxv.srxh a, irxv.srxh b, Quaratia.Platform.ArrowStyle c, double d)
        {
            double margin = CrKv.RrKh.RnmP(d, l50.i5Q.GqlF(c));
            // Each part reaches as far as its placement length plus its own inmM extent. Without a
            // line part the two reaches are equal, so the span along the axis shrinks to a single
            // value before the margin is added.
            double headLength = CrKv.RrKh.EnmH(c, d) + CrKv.RrKh.inmM(l50.i5Q.Tqli(c), d);
            ArrowStyle lineStyle = l50.i5Q.Eql3(c);
            double lineLength = lineStyle == ArrowStyle.None
                ? headLength
                : CrKv.RrKh.InmV(c, d) + CrKv.RrKh.inmM(lineStyle, d);

            double left;
            double top;
            double right;
            double bottom;
            // When Jcjc holds, the box is narrow in X around a.X and extends in Y; otherwise the
            // two axes swap roles. The span runs between the two reach ends, not from a itself.
            // Example: a = (10.3, 5), b.Y = 50, margin 2, head reach 8, line reach 12. Then sign
            // is 1, headEnd is 13 and lineEnd is 17, giving top 11, bottom 19, left 8 and right
            // 13.
            if (a.Jcjc(b))
            {
                left = MathExtensions.Floor(a.X) - margin;
                right = MathExtensions.Ceiling(a.X) + margin;
                int sign = a.Y < b.Y ? 1 : -1;
                double headEnd = a.Y + sign * headLength;
                double lineEnd = a.Y + sign * lineLength;
                double low;
                double high;
                // Orders the two ends so that Floor and Ceiling widen the span outward, whichever
                // way sign points.
                if (headEnd < lineEnd)
                {
                    low = headEnd;
                    high = lineEnd;
                }
                else
                {
                    low = lineEnd;
                    high = headEnd;
                }

                top = MathExtensions.Floor(low) - margin;
                bottom = MathExtensions.Ceiling(high) + margin;
            }
            else
            {
                top = MathExtensions.Floor(a.Y) - margin;
                bottom = MathExtensions.Ceiling(a.Y) + margin;
                int sign = a.X < b.X ? 1 : -1;
                double headEnd = a.X + sign * headLength;
                double lineEnd = a.X + sign * lineLength;
                double low;
                double high;
                if (headEnd < lineEnd)
                {
                    low = headEnd;
                    high = lineEnd;
                }
                else
                {
                    low = lineEnd;
                    high = headEnd;
                }

                left = MathExtensions.Floor(low) - margin;
                right = MathExtensions.Ceiling(high) + margin;
            }

            return new DrxM.prxs(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Returns a new list and leaves a unchanged. If OnUO finds no segment at length b, the
        /// result is empty. If the point falls beyond the first segment, only that first segment is
        /// dropped. Otherwise the first segment is replaced by the last piece ycOI produces at the
        /// point, unless the point is already its start.
        /// </summary>
        private static List<urxJ> TrimStart(List<urxJ> a, double b)
        {
            var point = CrKv.RrKh.OnUO(a, b, out _, out var t0);

            if (t0 == null)
            {
                return new List<urxJ>();
            }

            if (t0 != a[0])
            {
                return a.GetRange(1, a.Count - 1);
            }

            var replacement = new List<urxJ>(a);
            var curve = replacement[0];
            if (point != curve.ucO7)
            {
                var links = curve.ycOI(point).Last();
                replacement[0] = links;
            }

            return replacement;
        }

        /// <summary>
        /// Collects the segments from the one that holds the point b before the end through to the
        /// last segment. The result is empty when CnUg finds no segment.
        /// </summary>
        private static List<urxJ> TailFromEnd(List<urxJ> a, double b)
        {
            var result = new List<urxJ>();
            urxJ urxJ;
            var point = CrKv.RrKh.CnUg(a, b, out _, out urxJ);
            if (urxJ == null)
            {
                return result;
            }

            bool found = false;
            foreach (var link in a)
            {
                if (urxJ == link)
                {
                    // If the point equals the segment's start, the whole segment is kept;
                    // otherwise only the last piece from ycOI is kept.
                    if (point == link.ucO7)
                    {
                        result.Add(link);
                    }
                    else
                    {
                        var lasturxJ = link.ycOI(point).Last();
                        result.Add(lasturxJ);
                    }

                    found = true;
                }
                else if (found)
                {
                    result.Add(link);
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors TrimStart at the end of the path. Only the last segment is ever dropped or cut,
        /// and ycOI's first piece is the one kept.
        /// </summary>
        private static List<urxJ> TrimEnd(List<urxJ> a, double b, bool c)
        {
            var lengthOffset = CrKv.RrKh.CnUg(a, b, out _, out var t0);
            if (t0 == null)
            {
                return new List<urxJ>();
            }

            // Index of the last segment, also used as the count for GetRange, so that call drops
            // exactly that segment.
            int lengthOffset1 = a.Count - 1;
            if (t0 != a[lengthOffset1])
            {
                return a.GetRange(0, lengthOffset1);
            }

            var replacement = new List<urxJ>(a);
            var curve = replacement[lengthOffset1];
            if (lengthOffset != curve.UcOj)
            {
                var links = curve.ycOI(lengthOffset).First();
                replacement[lengthOffset1] = links;
            }

            return replacement;
        }

        /// <summary>
        /// Mirrors TailFromEnd from the start: it keeps every segment up to the one holding the
        /// point at distance b, cutting that segment to the first piece from ycOI.
        /// </summary>
        private static List<urxJ> HeadFromStart(List<urxJ> a, double b)
        {
            var result = new List<urxJ>();
            urxJ urxJ;
            var point = CrKv.RrKh.OnUO(a, b, out _, out urxJ);
            if (urxJ == null)
            {
                return result;
            }

            // found starts true and turns false at the matching segment, which excludes every
            // later segment.
            bool found = true;
            foreach (var link in a)
            {
                if (urxJ == link)
                {
                    if (point == link.UcOj)
                    {
                        result.Add(link);
                    }
                    else
                    {
                        var firsturxJ = link.ycOI(point).First();
                        result.Add(firsturxJ);
                    }

                    found = false;
                }
                else if (found)
                {
                    result.Add(link);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one closed shape per segment list and passes the shapes, with the stroke's SnaC
        /// value, to field.GFQl. With no lists, GFQl is not called.
        /// </summary>
        public void Xnmo(FrbA field, IEnumerable<List<urxJ>> urximal, Rendering.Stroke rdoc)
        {
            var urxJs = urximal.Select(this.ToPath).ToList();
            if (urxJs.Any())
            {
                field.GFQl(rdoc.SnaC(), urxJs);
            }
        }

        /// <summary>
        /// Each shape takes this object's ynUc box model and a prKz built from cnUq. Its points
        /// come from xFQx on every segment, and the path is then closed.
        /// </summary>
        private ShapeGeometry.ShapePath CreatePath(List<CrxQ> url7Pairs)
        {
            var result = new ShapeGeometry.ShapePath(null, BoxModel.BorderBox)
            {
                BoxModel = this.ynUc
            };
            result.AddClosePath(url7Pairs.Select(x => x.xFQx()).ToList());
            result.ClosePath();
            result.Snas(new prKz(this.cnUq));
            return result;
        }

        /// <summary>
        /// Leaves inmZ null, so it must be assigned before Bnm6, whose passes call RemoveAll on it.
        /// </summary>
        public prKA()
        {
        }

        /// <summary>
        /// Casts each urxJ to CrxQ so that CreatePath can read xFQx from it.
        /// </summary>
        private ShapeGeometry.ShapePath ToPath(List<urxJ> link)
        {
            return this.CreatePath(link.Select(y => (CrxQ)y).ToList());
        }
    }
}
