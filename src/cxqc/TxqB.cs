/*
 * Builds the geometry of a rectangular box whose corners may be rounded and whose sides may be
 * hidden. VWmx, called from Init, decides which sides show, which corners round, and the clamped
 * corner radius. XChs then turns that state into a fill outline, border paths and, for
 * placeholders, two crossing diagonals. CreateSegments does the shared work: it yields arcs and
 * lines in the order top-left, top, top-right, right, bottom-right, bottom, bottom-left, left.
 * CreateBorderPaths splits that stream into strokes at hidden sides, while CreateOutline keeps all
 * four sides. XChs reads the corner lists and inner bounds that VWmx sets, so VWmx must run first.
 */
namespace cxqc
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Data;
    using global::System.Diagnostics;
    using global::System.Drawing;
    using global::System.Linq;
    using global::System.Text;
    using global::Quaratia;
    using global::Quaratia.Platform;

    public class TxqB : jxqo.yxqY
    {
        /// <summary>
        /// innerTop, innerBottom, innerLeft and innerRight are the bounds pulled in by cornerRadius
        /// on every side; CreateSegments uses them as the arc centres and the arc end coordinates.
        /// </summary>
        private double innerTop;

        private double innerBottom;

        private double innerLeft;

        private double innerRight;

        /// <summary>
        /// The requested radius from sWse(), clamped by VWmx so that opposite rounded corners
        /// cannot overlap.
        /// </summary>
        private double cornerRadius;

        /// <summary>
        /// Shared fallback for both corner lists when the radius is zero or the border rule fails.
        /// CreateSegments indexes four entries in whichever list it receives.
        /// </summary>
        private static readonly List<bool> noCorners;

        /// <summary>
        /// Corner flags for the fill outline, indexed 0 top-left, 1 top-right, 2 bottom-right, 3
        /// bottom-left, matching the arcs built in CreateSegments.
        /// </summary>
        private List<bool> roundedCorners;

        /// <summary>
        /// Corner flags for border strokes, in the same order as roundedCorners.
        /// </summary>
        private List<bool> roundedBorderCorners;

        /// <summary>
        /// Side flags, indexed 0 top, 1 right, 2 bottom, 3 left, as CreateSegments applies them to
        /// the insets.
        /// </summary>
        private bool[] visibleSides;

        public static readonly List<global::Geometry.Vector2D> eWmZ;

        protected override void Init(global::Overrides.OverridableValue<Sxxh.ixxc> data, Shape shape, gxqi.Qxqy bounds, double value, BoxModel boxModel, double secondValue, bool option, qxu8.vxua context)
        {
            base.Init(data, shape, bounds, value, boxModel, secondValue, option, context);
            // The twin falls back to the default style tWmB when data is null; tWmB is not written
            // yet (its style name is a hidden string), and base.Init reads data.Value first anyway.
            Sxxh.ixxc settings = data.Value;
            Position borderVisibility = settings.BorderVisibility;
            Position cornerVisibility = settings.CornerVisibility;
            // VWmx also reads base.Type and the radius and inset values, so it is called after
            // base.Init.
            VWmx(bounds, borderVisibility, cornerVisibility);
        }

        internal void VWmx(gxqi.Qxqy bounds, Position borderVisibility, Position cornerVisibility)
        {
            // Fixed shape types override the given visibility; other shapes keep the values passed
            // in. The shape values (2 to 5 and 10) are those of build B's twin (IrxD/nrxI); 13 is
            // TopFill, 14 LeftFill.
            switch (base.Type)
            {
                case Shape.Top:
                    cornerVisibility = (Position)13;
                    borderVisibility = (Position)13;
                    break;
                case Shape.Bottom:
                    cornerVisibility = (Position)7;
                    borderVisibility = (Position)7;
                    break;
                case Shape.Left:
                    cornerVisibility = (Position)14;
                    borderVisibility = (Position)14;
                    break;
                case Shape.Right:
                    cornerVisibility = (Position)11;
                    borderVisibility = (Position)11;
                    break;
                case (Shape)10:
                    cornerVisibility = (Position)15;
                    borderVisibility = (Position)15;
                    break;
            }

            // visibleSides is filled from the BorderVisibility property right after zWmJ is
            // updated, so any forced value from the switch takes part in it.
            this.zWmJ.BorderVisibility = borderVisibility;
            this.visibleSides = new bool[] { G2e.a2K.Rvx6(BorderVisibility), G2e.a2K.ivxp(BorderVisibility), G2e.a2K.HvxA(BorderVisibility), G2e.a2K.HvxU(BorderVisibility) };
            // These flags test whether the radius reaches the border inset XWsz or the fill inset
            // HWmw. The border test gates all border rounding below; the fill test only matters
            // next to visible sides.
            bool coversBorder = this.sWse() >= this.XWsz;
            bool coversFill = this.sWse() >= this.HWmw;
            // A fill corner rounds only if cornerVisibility allows it and both adjacent sides
            // share the same visibility. When the earlier side is visible, the radius must also
            // reach the fill inset. A zero radius (within 1e-5) rounds nothing.
            this.roundedCorners = (!global::Shared.Numerics.NumberExtensions.IsZero(this.sWse(), 1E-05) ? new List<bool>
            {
                G2e.a2K.Yva0(cornerVisibility) && this.visibleSides[3] == this.visibleSides[0] && (coversFill || !this.visibleSides[3]),
                G2e.a2K.avav(cornerVisibility) && this.visibleSides[0] == this.visibleSides[1] && (coversFill || !this.visibleSides[0]),
                G2e.a2K.Wvas(cornerVisibility) && this.visibleSides[1] == this.visibleSides[2] && (coversFill || !this.visibleSides[1]),
                G2e.a2K.nvam(cornerVisibility) && this.visibleSides[2] == this.visibleSides[3] && (coversFill || !this.visibleSides[2])
            } : TxqB.noCorners);
            // A border corner needs both adjacent sides visible, since an arc joins two strokes.
            // It also needs a nonzero radius that reaches the border inset.
            this.roundedBorderCorners = ((coversBorder && !global::Shared.Numerics.NumberExtensions.IsZero(this.sWse(), 1E-05)) ? new List<bool>
            {
                G2e.a2K.Yva0(cornerVisibility) && this.visibleSides[3] && this.visibleSides[0],
                G2e.a2K.avav(cornerVisibility) && this.visibleSides[0] && this.visibleSides[1],
                G2e.a2K.Wvas(cornerVisibility) && this.visibleSides[1] && this.visibleSides[2],
                G2e.a2K.nvam(cornerVisibility) && this.visibleSides[2] && this.visibleSides[3]
            } : TxqB.noCorners);
            // The radius is halved along an axis where both corners on one side are rounded.
            // Example: for a 100×40 box with sWse() 30 and all corners rounded, the limits are 20
            // and 50, so cornerRadius becomes 20.
            double maxVertical = ((this.roundedCorners[0] && this.roundedCorners[3] || this.roundedCorners[1] && this.roundedCorners[2]) ? (bounds.Height / 2.0) : bounds.Height);
            double maxHorizontal = ((this.roundedCorners[0] && this.roundedCorners[1] || this.roundedCorners[3] && this.roundedCorners[2]) ? (bounds.Width / 2.0) : bounds.Width);
            double maxRadius = Math.Min(maxVertical, maxHorizontal);
            this.cornerRadius = Math.Min(this.sWse(), maxRadius);
            // With that example and Top 0, innerTop is 20 and innerBottom 20, so the top and
            // bottom arcs meet and the side between them has zero length.
            this.innerTop = bounds.Top + this.cornerRadius;
            this.innerBottom = bounds.Bottom - this.cornerRadius;
            this.innerLeft = bounds.Left + this.cornerRadius;
            this.innerRight = bounds.Right - this.cornerRadius;
        }

        public override void XChs()
        {
            // The fill outline at inset HWmw is built only when wWmy is set.
            if (this.wWmy)
            {
                this.BWvZ(this.CreateOutline(this.HWmw, false));
            }

            // Border strokes are built at inset XWsz from roundedBorderCorners, one path per run
            // of visible sides.
            this.CWsX.AddRange(this.CreateBorderPaths(this.XWsz));
            // With every side visible, the strokes stay in CWsX and their PWvi result goes to
            // lWsr. With any side hidden, the strokes move to iWsA and gWsp, and CWsX and lWsr are
            // emptied.
            if (this.BorderVisibility == Position.All)
            {
                this.lWsr.AddRange((IEnumerable<List<rxAc.PathData.PathDataItem>>)jxqo.yxqY.PWvi(this.CWsX, this.BorderWidth));
                if (this.WCh6())
                {
                    // The extra outline at inset rWmt is reversed and then mapped by HCxc into one
                    // path-data list appended to lWsr.
                    List<lxqe.mxqK> outline = this.CreateOutline(this.rWmt, true);
                    this.lWsr.Add(Wgh.zgc.ITqD(Wgh.zgc.Select(outline, new YgM.igb<lxqe.mxqK, rxAc.PathData.PathDataItem>(segment => segment.HCxc()))));
                }
            }
            else
            {
                this.iWsA.AddRange(this.CWsX);
                this.gWsp = jxqo.yxqY.PWvi(this.CWsX, this.BorderWidth);
                this.CWsX.Clear();
                this.lWsr.Clear();
            }

            // Everything below runs only for the placeholder shape.
            if (this.Type != Shape.Placeholder)
            {
                return;
            }

            double halfBorder;
            // Half the border width is passed to tWmP only when TvRF accepts kWms; otherwise 0 is
            // passed.
            if (!G2e.a2K.TvRF(this.kWms))
            {
                halfBorder = 0.0;
            }
            else
            {
                halfBorder = this.BorderWidth * 0.5;
            }

            // near and far = 1 - near are symmetric unit coordinates, scaled through QWmh to the
            // four corner points.
            double near = TxqB.tWmP(this.UWsD(), halfBorder);
            double far = 1.0 - near;
            global::Geometry.Vector2D topLeft = this.QWmh * new global::Geometry.Vector2D(near, near);
            global::Geometry.Vector2D topRight = this.QWmh * new global::Geometry.Vector2D(far, near);
            global::Geometry.Vector2D bottomLeft = this.QWmh * new global::Geometry.Vector2D(near, far);
            global::Geometry.Vector2D bottomRight = this.QWmh * new global::Geometry.Vector2D(far, far);
            // iWsA is replaced by two single-segment paths, one per diagonal, so the border
            // strokes placed there earlier are discarded.
            this.iWsA = new List<List<lxqe.mxqK>>
            {
                new List<lxqe.mxqK>
                {
                    new NxqP.txql(topLeft, bottomRight)
                },
                new List<lxqe.mxqK>
                {
                    new NxqP.txql(topRight, bottomLeft)
                }
            };
            // gWsp is recomputed from the diagonals so it matches the new iWsA.
            this.gWsp = jxqo.yxqY.PWvi(this.iWsA, this.BorderWidth);
        }

        private IEnumerable<List<lxqe.mxqK>> CreateBorderPaths(double inset)
        {
            // Hidden sides come back as null entries because includeHiddenSides is false.
            IEnumerable<lxqe.mxqK> segments = this.CreateSegments(inset, this.roundedBorderCorners, false);
            List<lxqe.mxqK> current = new List<lxqe.mxqK>();
            List<List<lxqe.mxqK>> paths = new List<List<lxqe.mxqK>>
            {
                current
            };

            foreach (lxqe.mxqK segment in segments)
            {
                if (segment != null)
                {
                    current.Add(segment);
                }
                else if (Wgh.zgc.PTqx(current))
                {
                    current = new List<lxqe.mxqK>();
                    paths.Add(current);
                }
            }

            // The trailing path is dropped when PTqx rejects it, for example after a hidden final
            // side.
            List<lxqe.mxqK> lastPath = Wgh.zgc.Last(paths);
            if (!Wgh.zgc.PTqx(lastPath))
            {
                paths.Remove(lastPath);
            }

            // Top and left are adjacent across the start of the sequence, so the last path
            // continues into the first. Example: with only the bottom hidden, the paths [top-left
            // arc, top, top-right arc, right] and [left] merge into [left, top-left arc, top,
            // top-right arc, right].
            if (paths.Count > 1 && this.visibleSides[0] && this.visibleSides[3])
            {
                List<lxqe.mxqK> wrapped = Wgh.zgc.Last(paths);
                paths.Remove(wrapped);
                wrapped.AddRange(paths[0]);
                paths[0] = wrapped;
            }

            return paths;
        }

        private List<lxqe.mxqK> CreateOutline(double inset, bool reverse)
        {
            // The outline keeps every side, so there are no nulls to split on; the corner flags
            // are copied into a new list before use.
            List<bool> corners = new List<bool>(this.roundedCorners);
            List<lxqe.mxqK> segments = Wgh.zgc.ITqD(this.CreateSegments(inset, corners, true));
            List<lxqe.mxqK> ordered = (reverse ? Oxq5.Axqg.TWTr(segments) : segments);
            // Segments for which SCxS(0.01) holds are filtered out after the optional reversal.
            YgM.igb<lxqe.mxqK, bool> isNotTiny = new YgM.igb<lxqe.mxqK, bool>(segment => !segment.SCxS(0.01));
            return Wgh.zgc.ITqD(Wgh.zgc.bTuF(ordered, isNotTiny));
        }

        private IEnumerable<lxqe.mxqK> CreateSegments(double inset, IList<bool> corners, bool includeHiddenSides)
        {
            Kxq3.kxqV[] arcs = new Kxq3.kxqV[4];
            global::Geometry.Vector2D[] cornerPoints = new global::Geometry.Vector2D[]
            {
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN
            };
            // A hidden side gets no inset, so the edge stays on the bounds there.
            double topInset = (!this.visibleSides[0] ? 0.0 : inset);
            double rightInset = (!this.visibleSides[1] ? 0.0 : inset);
            double bottomInset = (!this.visibleSides[2] ? 0.0 : inset);
            double leftInset = (!this.visibleSides[3] ? 0.0 : inset);
            gxqi.Qxqy bounds = this.UWsD();
            double left = bounds.Left + leftInset;
            bounds = this.UWsD();
            double top = bounds.Top + topInset;
            bounds = this.UWsD();
            double right = bounds.Right - rightInset;
            bounds = this.UWsD();
            double bottom = bounds.Bottom - bottomInset;
            // Each rounded corner becomes an arc centred on an inner corner point. Its radius is
            // cornerRadius minus the inset of the top or bottom side it touches. A sharp corner
            // instead keeps the inset corner point.
            if (corners[0])
            {
                arcs[0] = new Kxq3.kxqV(new global::Geometry.Vector2D(left, this.innerTop), new global::Geometry.Vector2D(this.innerLeft, top), new global::Geometry.Vector2D(this.innerLeft, this.innerTop), this.cornerRadius - topInset, false);
            }
            else
            {
                cornerPoints[0] = new global::Geometry.Vector2D(left, top);
            }

            if (corners[1])
            {
                arcs[1] = new Kxq3.kxqV(new global::Geometry.Vector2D(this.innerRight, top), new global::Geometry.Vector2D(right, this.innerTop), new global::Geometry.Vector2D(this.innerRight, this.innerTop), this.cornerRadius - topInset, false);
            }
            else
            {
                cornerPoints[1] = new global::Geometry.Vector2D(right, top);
            }

            if (corners[2])
            {
                arcs[2] = new Kxq3.kxqV(new global::Geometry.Vector2D(right, this.innerBottom), new global::Geometry.Vector2D(this.innerRight, bottom), new global::Geometry.Vector2D(this.innerRight, this.innerBottom), this.cornerRadius - bottomInset, false);
            }
            else
            {
                cornerPoints[2] = new global::Geometry.Vector2D(right, bottom);
            }

            if (corners[3])
            {
                arcs[3] = new Kxq3.kxqV(new global::Geometry.Vector2D(this.innerLeft, bottom), new global::Geometry.Vector2D(left, this.innerBottom), new global::Geometry.Vector2D(this.innerLeft, this.innerBottom), this.cornerRadius - bottomInset, false);
            }
            else
            {
                cornerPoints[3] = new global::Geometry.Vector2D(left, bottom);
            }

            // previous starts at 3, so corner 0 also supplies the end of the left side and the
            // contour closes.
            int previous = 3;
            List<Oxq5.Axqg> segments = new List<Oxq5.Axqg>();
            global::Geometry.Vector2D[] starts = new global::Geometry.Vector2D[]
            {
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN
            };
            global::Geometry.Vector2D[] ends = new global::Geometry.Vector2D[]
            {
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN,
                global::Geometry.Vector2D.NaN
            };
            // A side runs from the point a corner gives as its start to the point the next corner
            // gives as its end: the arc's VWT5 and kWTe, or the sharp corner point for both.
            for (int corner = 0; corner < 4; corner++)
            {
                if (corners[corner])
                {
                    starts[corner] = arcs[corner].VWT5;
                    ends[previous] = arcs[corner].kWTe;
                }
                else
                {
                    ends[previous] = cornerPoints[corner];
                    starts[corner] = cornerPoints[corner];
                }

                previous = corner;
            }

            // Each rounded corner's arc is emitted before the side that leaves it.
            for (int side = 0; side < 4; side++)
            {
                if (corners[side])
                {
                    segments.Add(arcs[side]);
                }

                // A hidden side yields null unless includeHiddenSides is set; CreateBorderPaths
                // relies on that null as its split marker.
                NxqP.txql line = ((!this.visibleSides[side] && !includeHiddenSides) ? null : new NxqP.txql(starts[side], ends[side]));
                segments.Add(line);
            }

            return segments;
        }
    }
}
