/*
 * Builds the shape lists a jxuU keeps for drawing offset curves: grouped outline curves (xxAf) and
 * grouped stroke and fill shapes (Axqg), held in list fields such as xW4M and OW4T. SWun empties
 * most of those fields. EWuY refills them from a source and rescales them through nWu6 when the
 * bounds differ. bWuU, pWup, mWqt and PWqM append new groups built from paths of OffsetCurve, with
 * the stroke width taken as qW4W.Width plus xW40 and eWuL choosing between the solid and the
 * dashed branch.
 */
using System;
using System.Collections.Generic;
using G2e;
using gxAW;
using gxqi;
using exQj;
using LxAn;
using LxQh;
using Lx7f;
using lxqe;
using nxAg;
using nxqb;
using Oxq5;
using QxQ9;
using rx7U;
using Txq7;
using TxA8;
using vxqL = global::Geometry.Vector2D;
using VxT4;
using Wgh;
using XxAm;
using YgM;
using Shared.Numerics;

namespace qxug
{
    public partial class jxuU
    {
        /// <summary>
        /// Resets six of the group lists to new empty lists; OW4T is not touched, so outlines added
        /// by bWuU survive a reset.
        /// </summary>
        public void SWun()
        {
          iWqz = new List<List<Axqg>>();
          UW4w = new List<List<Axqg>>();
          pW4t = new List<List<Axqg>>();
          PW4h = new List<List<Axqg>>();
          xW4M = new List<List<xxAf>>();
          iW4y = new List<List<xxAf>>();
        }
        /// <summary>
        /// Flattens one path into a single outline group appended to OW4T: a segment with LmUt set
        /// contributes its subCurves in order, and any other segment contributes itself.
        /// </summary>
        private void bWuU(List<OffsetCurve> segments)
        {
          List<xxAf> outline = new List<xxAf>();
          foreach (OffsetCurve segment in segments)
          {
            if (segment.LmUt)
              outline.AddRange((IEnumerable<xxAf>) segment.subCurves);
            else
              outline.Add((xxAf) segment);
          }
          OW4T.Add(outline);
        }
        /// <summary>
        /// Restores all seven group lists from source. When the source's bounds equal the current
        /// dW4s bounds, the returned lists are assigned as they are; otherwise each one goes
        /// through nWu6 to map it from the old bounds to the new ones.
        /// </summary>
        private void EWuY(jxuU.exjD source)
        {
          Qxqy sourceBounds = source.MB07();
          if (sourceBounds.Equals((object) dW4s.eChA()))
          {
            iWqz = source.AB04();
            UW4w = source.CB0x();
            pW4t = source.BB0g();
            PW4h = source.OB03();
            xW4M = source.WB0Q();
            iW4y = source.wB0I();
            OW4T = source.qB0C();
            return;
          }
          Qxqy oldBounds = source.MB07();
          IPointQuad newBounds = dW4s.eChA();
          iWqz = nWu6<Axqg>(source.AB04(), (object) oldBounds, newBounds);
          UW4w = nWu6<Axqg>(source.CB0x(), (object) oldBounds, newBounds);
          pW4t = nWu6<Axqg>(source.BB0g(), (object) oldBounds, newBounds);
          PW4h = nWu6<Axqg>(source.OB03(), (object) oldBounds, newBounds);
          xW4M = nWu6<xxAf>(source.WB0Q(), (object) oldBounds, newBounds);
          iW4y = nWu6<xxAf>(source.wB0I(), (object) oldBounds, newBounds);
          OW4T = nWu6<xxAf>(source.qB0C(), (object) oldBounds, newBounds);
        }
        /// <summary>
        /// Maps every shape of every group through the bvs transform's ovk and returns new groups
        /// in the same count and order as the input. The transform stores both rectangles and the
        /// old rectangle's wChI corner once, before any shape is mapped, and its delegate is
        /// created on the first group and reused afterwards. Both bounds arrive as object and are
        /// cast to IPointQuad, so a value of any other type throws InvalidCastException.
        /// </summary>
        public static List<List<TShape>> nWu6<TShape>(List<List<TShape>> shapeGroups, object oldBounds, object newBounds) where TShape : mxqK
        {
          jxuU.bvs<TShape> transform = new jxuU.bvs<TShape>();
          transform.newRect = (IPointQuad) newBounds;
          transform.oldRect = (IPointQuad) oldBounds;
          transform.oldTopCorner = transform.oldRect.wChI();
          List<List<TShape>> result = new List<List<TShape>>();
          foreach (List<TShape> group in shapeGroups)
            result.Add(zgc.Select<TShape, TShape>(group, transform.ovj ?? (transform.ovj = new igb<TShape, TShape>(transform.ovk))).ITqD<TShape>());
          return result;
        }
        /// <summary>
        /// Maps each segment to a Qxqy with a cached selector, combines those values through
        /// dxQC.sm6X and returns the Center of the result.
        /// </summary>
        internal static vxqL oWur(IEnumerable<OffsetCurve> segments)
        {
          return dxQC.sm6X(zgc.Select<OffsetCurve, Qxqy>(segments, jxuU.bvr.osj ?? (jxuU.bvr.osj = new igb<OffsetCurve, Qxqy>(jxuU.bvr.osc.oty))), false).Center;
        }
        /// <summary>
        /// Splits path into runs of segment indices with KWqv and turns each nonempty run into one
        /// outline group appended to xW4M, adding any line-end shapes to lineEndShapes. For the run
        /// [3, 4, 5], the parts of 3 form the start, those of 5 the end and those of 4 the middle,
        /// and the group becomes start + middle + end after trimming.
        /// </summary>
        private void pWup(List<OffsetCurve> path, OffsetCurve[] segments, List<List<Axqg>> lineEndShapes, bool expandSubSegments)
        {
          List<List<int>> runs = KWqv<OffsetCurve>(path);
          pxTL lineEnds = LWqA().LineEnds;
          List<List<xxAf>> outlines = new List<List<xxAf>>();
          foreach (List<int> run in runs)
          {
            if (zgc.PTqx<int>(run))
            {
              List<xxAf> middleParts = new List<xxAf>();
              List<xxAf> startParts = (List<xxAf>) null;
              xxAf[] lastParts = new xxAf[0];
              bool isFirst = true;
              int lastIndex = zgc.Last<int>(run);
              foreach (int index in run)
              {
                OffsetCurve segment = segments[index];
                // With expandSubSegments off, or when a segment has no subCurves, the segment
                // itself is its only part.
                xxAf[] parts = !expandSubSegments || segment.subCurves == null ? new xxAf[1]
                {
                  (xxAf) segment
                } : segment.subCurves;
                // The first index always goes to the start, even when it is also the last index,
                // so a one-index run leaves lastParts empty and takes the single-run branch below.
                if (isFirst)
                  startParts = parts.ITqD<xxAf>();
                else if (index == lastIndex)
                  lastParts = parts;
                else
                  middleParts.AddRange((IEnumerable<xxAf>) parts);
                isFirst = false;
              }
              startParts.RemoveAll(jxuU.bvr.osk ?? (jxuU.bvr.osk = new Predicate<xxAf>(jxuU.bvr.osc.otz)));
              List<xxAf> endParts;
              // With one index, endParts is the same list object as startParts, so trimming or
              // capping one changes the other; the reference check before the final join relies on
              // this identity.
              if (run.Count > 1)
              {
                endParts = lastParts.ITqD<xxAf>();
                endParts.RemoveAll(jxuU.bvr.osl ?? (jxuU.bvr.osl = new Predicate<xxAf>(jxuU.bvr.osc.oua)));
              }
              else
                endParts = startParts;
              // Line ends are built only when a start style is set and start parts remain, or when
              // an end style is set and end parts remain; && binds tighter than ||, so each style
              // is paired with its own side.
              if (!a2K.None(lineEnds.fWDR) && zgc.PTqx<xxAf>(startParts) || !a2K.None(lineEnds.fWDx) && zgc.PTqx<xxAf>(endParts))
              {
                rxAa lineEndBuilder = new rxAa();
                // The builder gets the full stroke width and may replace both part lists, so the
                // lists read back from it are the ones joined below.
                lineEndBuilder.vmDc = qW4W.Width + xW40;
                lineEndBuilder.NmDN = lineEnds;
                lineEndBuilder.GmbA = startParts;
                lineEndBuilder.Qmbj = endParts;
                rxAa builder = lineEndBuilder;
                builder.Gmb6();
                lineEndShapes.AddRange((IEnumerable<List<Axqg>>) builder.FmDS);
                startParts = builder.GmbA;
                endParts = builder.Qmbj;
              }
              startParts.AddRange((IEnumerable<xxAf>) middleParts);
              // Skips the end when it is the same list as the start, which keeps a one-index run
              // from adding its parts twice.
              if (endParts != startParts)
                startParts.AddRange((IEnumerable<xxAf>) endParts);
              // A run left with no parts adds no group.
              if (zgc.PTqx<xxAf>(startParts))
                outlines.Add(startParts);
            }
          }
          xW4M.AddRange((IEnumerable<List<xxAf>>) outlines);
        }
        /// <summary>
        /// Returns a new curve whose ends are pulled toward center. The offset for kWTe is applied
        /// to kWTe and GmnU, and the offset for VWT5 to Imnn and VWT5. wWTS is passed on and LmUt
        /// is copied. segment must be both an mxqK and an xxAf, or a cast throws.
        /// </summary>
        internal static xxAf DWuX(object segment, vxqL center, double threshold)
        {
          vxqL endOffset = jxuU.EWuA(((mxqK) segment).VWT5, center, threshold);
          vxqL startOffset = jxuU.EWuA(((mxqK) segment).kWTe, center, threshold);
          return new xxAf(((mxqK) segment).kWTe + startOffset, ((xxAf) segment).GmnU + startOffset, ((xxAf) segment).Imnn + endOffset, ((mxqK) segment).VWT5 + endOffset, ((mxqK) segment).wWTS)
          {
            LmUt = ((xxAf) segment).LmUt
          };
        }
        /// <summary>
        /// On each axis, returns a shift of exactly threshold toward reference when the point lies
        /// farther than threshold from it, else 0. Example: point (10, 2), reference (0, 0) and
        /// threshold 3 give (-3, 0); a distance equal to threshold also gives 0.
        /// </summary>
        private static vxqL EWuA(vxqL point, vxqL reference, double threshold)
        {
          double offsetX = 0.0;
          double deltaX = point.X - reference.X;
          if (System.Math.Abs(deltaX) > threshold)
            offsetX = deltaX < 0.0 ? threshold : -threshold;
          double offsetY = 0.0;
          double deltaY = point.Y - reference.Y;
          if (System.Math.Abs(deltaY) > threshold)
            offsetY = deltaY < 0.0 ? threshold : -threshold;
          return new vxqL(offsetX, offsetY);
        }
        /// <summary>
        /// True only for exactly two segments where exactly one matches the first cached predicate
        /// and WTqi with the second cached predicate returns false. With any other count the
        /// &amp;&amp; stops before the predicates are evaluated.
        /// </summary>
        public static bool hWuj<TSegment>(List<TSegment> segments) where TSegment : xxAf
        {
          if (zgc.Count<TSegment>(segments) == 2 && zgc.Count<TSegment>(segments, jxuU.bvt<TSegment>.ovn ?? (jxuU.bvt<TSegment>.ovn = new igb<TSegment, bool>(jxuU.bvt<TSegment>.ovm.ovp))) == 1)
          {
            igb<TSegment, bool> predicate = jxuU.bvt<TSegment>.ovo ?? (jxuU.bvt<TSegment>.ovo = new igb<TSegment, bool>(jxuU.bvt<TSegment>.ovm.ovq));
            return !zgc.WTqi<TSegment>(segments, predicate);
          }
          return false;
        }
        /// <summary>
        /// A missing stroke counts as solid, so callers take the solid branch when qW4W is null.
        /// </summary>
        private bool eWuL()
        {
          return this.qW4W == null || this.qW4W.LmNA() == Quaratia.Platform.AxDashStyle.Solid;
        }
        /// <summary>
        /// Gathers up to two stroke colours (the first and last stop of a VxAD gradient, else the
        /// single colour) and fill colours the same way from a JxQc fill. bvu.ovr turns each stroke
        /// colour into one 0 or 1 per fill colour, and ATqM with lT4g reduces these to the returned
        /// int. Example: a plain stroke and a two-stop fill whose first stop equals the stroke give
        /// 0 and 1. qW4W is dereferenced directly here, so it must be set.
        /// </summary>
        private int nWuz()
        {
          jxuU.bvu colorSelector = new jxuU.bvu();
          List<NxAU> strokeColors = new List<NxAU>(2);
          VxAD gradientStroke = this.qW4W.GmNH() as VxAD;
          if (gradientStroke != null)
          {
            strokeColors.Add(zgc.First<WxQE>(gradientStroke.cm7K()).Color);
            strokeColors.Add(zgc.Last<WxQE>(gradientStroke.cm7K()).Color);
          }
          else
            strokeColors.Add(this.qW4W.GmNH().Color);
          colorSelector.fillColor = new List<NxAU>(2);
          JxQc gradientFill = LWqA().Fill as JxQc;
          if (gradientFill != null)
          {
            colorSelector.fillColor.Add(zgc.First<WxQE>(gradientFill.DmA4()).Color);
            colorSelector.fillColor.Add(zgc.Last<WxQE>(gradientFill.DmA4()).Color);
          }
          else
            colorSelector.fillColor.Add(LWqA().Fill.Color);
          return zgc.ATqM<NxAU, int>(strokeColors, new igb<NxAU, IEnumerable<int>>(colorSelector.ovr), false).lT4g();
        }
        /// <summary>
        /// True for negative values and for values within the 1E-05 zero tolerance, for example -3
        /// and 5E-06; false for 2E-05.
        /// </summary>
        internal static bool qWqw(double value)
        {
          return value < 0.0 || value.IsZero(1E-05);
        }
        /// <summary>
        /// Adds stroke and fill shapes for paths[pathIndex]; an empty path adds nothing. ArcFiller
        /// receives the whole paths list together with the index, not only the one path.
        /// </summary>
        private void mWqt(List<List<OffsetCurve>> paths, int pathIndex, List<List<Axqg>> strokeShapes, List<List<Axqg>> fillShapes, List<List<xxAf>> outlines)
        {
          List<OffsetCurve> path = paths[pathIndex];
          if (!zgc.PTqx<OffsetCurve>(path))
            return;
          double strokeWidth = qW4W.Width + xW40;
          bool fitsInStroke = true;
          // Bounds start from BWy2. While LWyC reports true, the segment's own box replaces them;
          // after that each box is merged in with Em6r.
          Qxqy bounds = Qxqy.BWy2;
          foreach (OffsetCurve segment in path)
          {
            Qxqy merged = !bounds.LWyC() ? dxQC.Em6r(bounds, segment.VCxa(), true) : segment.VCxa();
            bounds = merged;
            int fits;
            // A fit needs both height and width below the stroke width, and the loop stops at the
            // first failure. Example: with a stroke of 6, a 4 by 5 box fits and a 4 by 7 box does
            // not.
            if (bounds.Height < strokeWidth)
              fits = bounds.Width < strokeWidth ? 1 : 0;
            else
              fits = 0;
            bool segmentFits = fits != 0;
            fitsInStroke = segmentFits;
            if (!segmentFits)
              break;
          }
          // A path that fits inside the stroke becomes one stroke group built from every segment's
          // margin nodes through the cached selector, and it adds no fill.
          if (fitsInStroke)
          {
            List<Axqg> shapes = new List<Axqg>();
            foreach (OffsetCurve segment in path)
            {
              segment.AttachMarginNodes(segment, 1);
              List<Axqg> target = shapes;
              OffsetSegment[] points = segment.marginNodes;
              igb<OffsetSegment, Axqg> selector = jxuU.bvr.osm ?? (jxuU.bvr.osm = new igb<OffsetSegment, Axqg>(jxuU.bvr.osc.oub));
              IEnumerable<Axqg> collection = zgc.Select<OffsetSegment, Axqg>(((IEnumerable<OffsetSegment>) points), selector);
              target.AddRange(collection);
            }
            strokeShapes.Add(shapes);
          }
          else
          {
            // Otherwise ArcFiller runs FillGap, then FillStrips with outlines into the stroke
            // shapes, then Fill into the fill shapes, in that order.
            Lx7f.ArcFiller outliner = new Lx7f.ArcFiller(paths, pathIndex, strokeWidth);
            outliner.FillGap();
            strokeShapes.AddRange((IEnumerable<List<Axqg>>) outliner.FillStrips(outlines));
            fillShapes.AddRange((IEnumerable<List<Axqg>>) outliner.Fill());
          }
        }
        /// <summary>
        /// True while the merged box keeps at least one side below size. The loop stops at the
        /// first segment after which both sides are at size or more, and an empty path returns
        /// true. Unlike mWqt, one small side is enough: with size 4, a 10 by 3 box counts as small.
        /// </summary>
        private static bool SWqh(List<OffsetCurve> path, double size)
        {
          bool result = true;
          Qxqy bounds = Qxqy.BWy2;
          foreach (OffsetCurve segment in path)
          {
            Qxqy merged = !bounds.LWyC() ? dxQC.Em6r(bounds, segment.VCxa(), false) : segment.VCxa();
            bounds = merged;
            int isSmall;
            if (bounds.Height < size)
              isSmall = 1;
            else
              isSmall = bounds.Width < size ? 1 : 0;
            bool segmentSmall = isSmall != 0;
            result = segmentSmall;
            if (!segmentSmall)
              break;
          }
          return result;
        }
        /// <summary>
        /// Builds fill and stroke groups for one path, whose first and last segments give
        /// firstIndex and lastIndex through wWTS. zWqd runs for side 1 and then side 0 before
        /// anything else. side is 1 when LWqA().gmx7(false) is false, else 0, and the same test
        /// decides whether a closed path gets fill.
        /// </summary>
        private void PWqM(OffsetCurve[] segments, bool closed, List<OffsetCurve> path, List<List<Axqg>> fillShapes, List<List<Axqg>> strokeShapes)
        {
          int lastIndex = zgc.Last<OffsetCurve>(path).wWTS;
          int firstIndex = zgc.First<OffsetCurve>(path).wWTS;
          bool isSolid = eWuL();
          zWqd(segments, lastIndex, firstIndex, 1);
          zWqd(segments, lastIndex, firstIndex, 0);
          int side = !LWqA().gmx7(false) ? 1 : 0;
          // For a closed path, eWq9 always runs on side 1 and runs on side 0 only for a solid,
          // fillable path. Solid fill comes from the two QWqu sides passed through fWqH, BWqV and
          // omLT, while dashed fill comes from Union_1 with true. The stroke is one TWTr group,
          // from QWqu when solid and from MWqN when dashed.
          if (closed)
          {
            eWq9(segments, lastIndex, firstIndex, 1);
            if (!LWqA().gmx7(false))
            {
              if (isSolid)
              {
                eWq9(segments, lastIndex, firstIndex, 0);
                List<List<Axqg>> sides = new List<List<Axqg>>();
                sides.Add(QWqu(path, false, true, 0, UW4B));
                sides.Add(QWqu(path, true, true, 0, UW4B));
                fWqH<Axqg>(ref sides);
                BWqV<Axqg>(sides);
                if (zgc.PTqx<List<Axqg>>(sides))
                  fillShapes.AddRange((IEnumerable<List<Axqg>>) Jx7X.omLT(sides));
              }
              else
              {
                List<List<Axqg>> dashedFill = new List<List<Axqg>>();
                Union_1(path, dashedFill, true);
                fillShapes.AddRange((IEnumerable<List<Axqg>>) dashedFill);
              }
            }
            List<Axqg> outline = !isSolid ? MWqN(segments, firstIndex, lastIndex) : QWqu(path, true, true, side, UW4B);
            strokeShapes.Add(Axqg.TWTr<Axqg>(outline));
          }
          else
          {
            // An open path stops here, adding nothing, when MWqN yields no shapes.
            List<Axqg> outline = MWqN(segments, firstIndex, lastIndex);
            if (!zgc.PTqx<Axqg>(outline))
              return;
            // Base and margin node indices are assigned on each segment before rWqK reads them.
            foreach (OffsetCurve segment in path)
            {
              segment.AssignBaseNodeIndices();
              segment.AssignMarginNodeIndices();
            }
            double[] offsets;
            List<List<Axqg>> sides = rWqK(path, side, outline, UW4B, out offsets);
            List<List<Axqg>> list = sides.bTuF<List<Axqg>>(jxuU.bvr.osn ?? (jxuU.bvr.osn = new igb<List<Axqg>, bool>(jxuU.bvr.osc.ouc))).ITqD<List<Axqg>>();
            // The outline joins the stroke groups only when rWqK returned offsets and the offset
            // for side is not zero within 1E-05.
            if (offsets != null && !offsets[side].IsZero(1E-05))
              list.Add(outline);
            // When the list is empty the method returns before UWqy, so no fill is added either.
            if (!zgc.PTqx<List<Axqg>>(list))
              return;
            UWqy(path, fillShapes, isSolid, outline);
            strokeShapes.AddRange(list.bTuF<List<Axqg>>(jxuU.bvr.osp ?? (jxuU.bvr.osp = new igb<List<Axqg>, bool>(jxuU.bvr.osc.oud))));
          }
        }
        /// <summary>
        /// Adds fill for an open path. Dashed strokes go through Union_1 with false, where the
        /// closed branch of PWqM passes true. Solid strokes always add the outline, plus the rWqK
        /// sides for side 0 when WTqi with the cached predicate is true.
        /// </summary>
        private void UWqy(List<OffsetCurve> path, List<List<Axqg>> fillShapes, bool isSolid, List<Axqg> outline)
        {
          if (!isSolid)
          {
            List<List<Axqg>> dashedFill = new List<List<Axqg>>();
            Union_1(path, dashedFill, false);
            fillShapes.AddRange((IEnumerable<List<Axqg>>) dashedFill);
          }
          else
          {
            List<List<Axqg>> shapes = new List<List<Axqg>>()
            {
              outline
            };
            double[] offsets;
            List<List<Axqg>> sides = rWqK(path, 0, outline, UW4B, out offsets);
            if (zgc.WTqi<List<Axqg>>(sides, jxuU.bvr.osq ?? (jxuU.bvr.osq = new igb<List<Axqg>, bool>(jxuU.bvr.osc.ouf))))
              shapes.AddRange((IEnumerable<List<Axqg>>) sides);
            fillShapes.AddRange((IEnumerable<List<Axqg>>) shapes);
          }
        }

        /// <summary>
        /// Holds the fill colours gathered by nWuz so that ovr can compare each stroke colour
        /// against all of them.
        /// </summary>
        private sealed class bvu
        {
            // One value for each fill colour: 1 where it differs from the stroke colour, else 0.
            // nWuz only tells zero from nonzero, so the half-pixel inset is dropped only when every
            // stroke colour equals every fill colour (the exact key values are not known).
            internal IEnumerable<int> ovr(NxAU strokeColor)
            {
                return zgc.Select<NxAU, int>(fillColor, (NxAU fill) => fill != strokeColor ? 1 : 0);
            }

            /// <summary>
            /// Set by nWuz before ovr runs; it holds one or two colours.
            /// </summary>
            public List<NxAU> fillColor;
        }
    }
}
