/*
 * Builds outline and fill lists of PathGeometry.PathSegment for a shape's stroke from lists of
 * nA0X.BA0W segments. The choice depends on whether the shape is a path, whether LMIe has a solid
 * dash style, and a size equal to LMIe.Width plus KMIQ. Most methods append to lists the caller
 * supplies, while AppendVertexLists also fills the instance lists dMIm and wMIo. Before iMIF, pMVQ
 * or IMV7 read the shapes array, YMIx and fMIr are run on it with the YAJV values of the first and
 * last segment. Lambdas come from static delegate fields that are created once, on first use, with
 * ??=.
 */
using System.Collections.Generic;

namespace QMVN
{
   public partial class oMVg
   {
      /// <summary>
      /// Gives, per axis, a step of exactly threshold from `from` toward `to`, or 0 when the two
      /// coordinates are no more than threshold apart. For example, from (0,0), to (10,1) and
      /// threshold 2 give deltaX -10, so offsetX is +2, and deltaY -1, which is within 2, so
      /// offsetY is 0: the result is (2,0).
      /// </summary>
      private static global::Quaratia.Geometry.Vector2D ComputeAxisOffset(global::Quaratia.Geometry.Vector2D from, global::Quaratia.Geometry.Vector2D to, double threshold)
      {
         double offsetX = 0;
         double offsetY = 0;
         double deltaX = from.X - to.X;
         // The test is strict, so a delta exactly equal to threshold still leaves the offset at 0.
         if (System.Math.Abs(deltaX) > threshold)
         {
            offsetX = deltaX < 0 ? threshold : -threshold;
         }
         double deltaY = from.Y - to.Y;
         if (System.Math.Abs(deltaY) > threshold)
         {
            offsetY = deltaY < 0 ? threshold : -threshold;
         }
         return new global::Quaratia.Geometry.Vector2D(offsetX, offsetY);
      }
      /// <summary>
      /// True only when the list holds exactly two vertices, exactly one of them matches the
      /// ocf.oci predicate, and AV7e with the ocf.ocj delegate returns false; any other count
      /// returns false without evaluating the predicates.
      /// </summary>
      public static bool SMVs<TVertex>(List<TVertex> vertices)
         where TVertex : CAed.aAet
      {
         if (eVaz.mVap.Count<TVertex>((ICollection<TVertex>)vertices) == 2)
         {
            // Because bvd is generic, the cached predicate is built once for each TVertex type and
            // reused on later calls.
            oMVg.bvd<TVertex>.ocg ??= new System.Predicate<TVertex>(oMVg.bvd<TVertex>.ocf.oci);
            if (eVaz.mVap.Count<TVertex>((IEnumerable<TVertex>)vertices, oMVg.bvd<TVertex>.ocg) == 1)
            {
               oMVg.bvd<TVertex>.och ??= new LVaf.gVah<TVertex, bool>(oMVg.bvd<TVertex>.ocf.ocj);
               return !eVaz.mVap.AV7e<TVertex>(vertices, oMVg.bvd<TVertex>.och);
            }
         }
         return false;
      }
      /// <summary>
      /// A missing LMIe counts as solid, so callers take the solid branch when there is no stroke
      /// object.
      /// </summary>
      private bool HasSolidStroke()
      {
         return LMIe == null || LMIe.wAnE() == Quaratia.Platform.AxDashStyle.Solid;
      }
      /// <summary>
      /// Collects the stroke's colours and the fill's colours, taking the first and last stops for
      /// a gradient or the single colour otherwise, so each list ends up with one or two entries.
      /// It then reduces them to one int through mVkR and RVC5.
      /// </summary>
      private int ComputeColorKey()
      {
         oMVg.bve colors = new oMVg.bve();
         List<KABK.fABu> strokeColors = new List<KABK.fABu>(2);
         // Only the outer stops of a gradient are read; the colours of any middle stops do not
         // affect the key.
         VABn.hABv strokeGradient = LMIe.qAnO() as VABn.hABv;
         if (strokeGradient != null)
         {
            strokeColors.Add(eVaz.mVap.First<AAl4.DAl5>(strokeGradient.GetElements()).Color); //start
            strokeColors.Add(eVaz.mVap.Last<AAl4.DAl5>(strokeGradient.GetElements()).Color); //end
         }
         else
         {
            strokeColors.Add(LMIe.qAnO().Color);
         }
         // The fill colours are stored on the bve instance whose ock method becomes the selector
         // below, rather than in a local list.
         colors.fillColor = new List<KABK.fABu>(2);
         mAlW.zAl0 fillGradient = lMIY().Fill as mAlW.zAl0; //from gradient
         if (fillGradient != null)
         {
            colors.fillColor.Add(eVaz.mVap.First<AAl4.DAl5>(fillGradient.lAlK()).Color);
            colors.fillColor.Add(eVaz.mVap.Last<AAl4.DAl5>(fillGradient.lAlK()).Color);
         }
         else
         {
            colors.fillColor.Add(lMIY().Fill.Color); //solid
         }
         // Each stroke colour is mapped by colors.ock to a sequence of ints, with the flag false,
         // and RVC5 folds the combined result into the returned key.
         return eVaz.mVap.RVC5(eVaz.mVap.mVkR<KABK.fABu, int>(strokeColors, new LVaf.gVah<KABK.fABu, IEnumerable<int>>(colors.ock), false));
      }
      /// <summary>
      /// A small positive value within the 1e-5 tolerance counts as zero: 5e-6 gives true, -3 gives
      /// true, and 0.001 gives false.
      /// </summary>
      internal static bool IsNegativeOrZero(double value)
      {
         return value < 0 || global::Utilities.Numerics.NumericExtensions.IsZero(value, 1.0E-05);
      }
      /// <summary>
      /// Turns figures[index] into outlines, and possibly fills, and returns at once if yV7Q
      /// rejects the figure. A figure whose running bounds stay under size on both sides becomes a
      /// single outline made of its segments' rows. A larger figure is handed to the XACV builder,
      /// which contributes both outlines and fills.
      /// </summary>
      private void AppendFigureOutlines(List<List<nA0X.BA0W>> figures, int index, List<List<global::PathGeometry.PathSegment>> outlines, List<List<global::PathGeometry.PathSegment>> fills, List<List<CAed.aAet>> vertices)
      {
         List<nA0X.BA0W> figure = figures[index];
         if (!eVaz.mVap.yV7Q<nA0X.BA0W>(figure))
         {
            return;
         }
         // The same width-plus-KMIQ size is used here as in AppendBoundaryOutlines and
         // AppendLineOutline.
         double size = LMIe.Width + KMIQ;
         bool isSmall = true;
         global::Geometry.Rect bounds = global::Geometry.Rect.NaN;
         List<nA0X.BA0W>.Enumerator boundsEnumerator = figure.GetEnumerator();
         try
         {
            while (boundsEnumerator.MoveNext())
            {
               nA0X.BA0W segment = boundsEnumerator.Current;
               // While xA4n reports true for bounds, starting from Rect.NaN, bounds is replaced by
               // the segment's rectangle; after that, each segment's rectangle is merged in
               // through zAZk with flag true.
               if (!bounds.xA4n())
               {
                  bounds = eAZd.PAZt.zAZk(bounds, segment.IFNm(), true);
               }
               else
               {
                  bounds = segment.IFNm();
               }

               // Checked after every segment, so the loop stops at the first segment that makes
               // the union reach size in height or width. The bounds are not needed afterwards.
               isSmall = bounds.Height < size && bounds.Width < size;
               if (!isSmall)
               {
                  break;
               }
            }
         }
         finally
         {
            boundsEnumerator.Dispose();
         }

         // A small figure adds exactly one list to outlines and nothing to fills, and it ignores
         // the vertices argument.
         if (isSmall)
         {
            List<global::PathGeometry.PathSegment> points = new List<global::PathGeometry.PathSegment>();
            List<nA0X.BA0W>.Enumerator pointEnumerator = figure.GetEnumerator();
            try
            {
               while (pointEnumerator.MoveNext())
               {
                  nA0X.BA0W segment = pointEnumerator.Current;
                  // Each segment is processed with itself and 1 before its segmentRows points are read.
                  segment.BuildSegmentRows(segment, 1);
                  oMVg.bvb.nzf ??= new LVaf.gVah<CARt.FARw, global::PathGeometry.PathSegment>(oMVg.bvb.nyv.oav);
                  points.AddRange(eVaz.mVap.Select<CARt.FARw, global::PathGeometry.PathSegment>((IEnumerable<CARt.FARw>)segment.segmentRows, oMVg.bvb.nzf));
               }
            }
            finally
            {
               pointEnumerator.Dispose();
            }

            outlines.Add(points);
            return;
         }
         // cACy is called before hACt and Fill read from the builder, and vertices is passed only
         // to hACt.
         nACI.XACV builder = new nACI.XACV(figures, index, size);
         builder.cACy();
         outlines.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)builder.hACt(vertices));
         fills.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)builder.Fill());
      }
      /// <summary>
      /// Grows a bounding rectangle over the segments and reports whether it stays strictly below
      /// size in both height and width; an empty list returns true. For example, with size 4, a
      /// first rectangle of 2x2 keeps it true, and a union of 5x2 makes it false and ends the loop.
      /// </summary>
      private static bool IsBoundsSmallerThan(List<nA0X.BA0W> segments, double size)
      {
         bool isSmall = true;
         global::Geometry.Rect bounds = global::Geometry.Rect.NaN;
         List<nA0X.BA0W>.Enumerator enumerator = segments.GetEnumerator();
         try
         {
            while (enumerator.MoveNext())
            {
               nA0X.BA0W segment = enumerator.Current;
               if (!bounds.xA4n())
               {
                  // This merge passes false to zAZk, whereas the same loop in AppendFigureOutlines
                  // passes true.
                  bounds = eAZd.PAZt.zAZk(bounds, segment.IFNm(), false);
               }
               else
               {
                  bounds = segment.IFNm();
               }

               isSmall = bounds.Height < size && bounds.Width < size;
               if (!isSmall)
               {
                  break;
               }
            }
         }
         finally
         {
            enumerator.Dispose();
         }

         return isSmall;
      }
      /// <summary>
      /// Adds one reversed outline for a path, or filtered IMV7 outlines for a non-path, and adds
      /// fills according to TAgu and the dash style. The segment list must be non-empty, because
      /// First and Last read its YAJV values.
      /// </summary>
      private void AppendPathOutline(nA0X.BA0W[] shapes, bool isPath, List<nA0X.BA0W> segments, List<List<global::PathGeometry.PathSegment>> fills, List<List<global::PathGeometry.PathSegment>> outlines)
      {
         int lastIndex = eVaz.mVap.Last<nA0X.BA0W>((IList<nA0X.BA0W>)segments).YAJV;
         int firstIndex = eVaz.mVap.First<nA0X.BA0W>((IEnumerable<nA0X.BA0W>)segments).YAJV;
         bool solid = HasSolidStroke();
         // YMIx is run with 1 and then with 0 on the shapes array before any method below reads
         // it, and fMIr follows in the path branch.
         YMIx(shapes, lastIndex, firstIndex, 1);
         YMIx(shapes, lastIndex, firstIndex, 0);
         // side is 1 when lMIY().TAgu(false) is false and 0 otherwise; it selects both the pMVQ
         // side and the offsets entry checked below.
         int side = !lMIY().TAgu(false) ? 1 : 0;
         List<global::PathGeometry.PathSegment> outline;
         List<List<global::PathGeometry.PathSegment>> edges;
         List<List<global::PathGeometry.PathSegment>> boundaries;
         if (isPath)
         {
            // fMIr with 0 runs only in the solid, non-TAgu case, while fMIr with 1 runs for every
            // path.
            fMIr(shapes, lastIndex, firstIndex, 1);
            if (!lMIY().TAgu(false))
            {
               if (solid)
               {
                  fMIr(shapes, lastIndex, firstIndex, 0);
                  List<List<global::PathGeometry.PathSegment>> sides = new List<List<global::PathGeometry.PathSegment>>();
                  sides.Add(pMVQ(segments, false, true, 0, zMI0));
                  sides.Add(pMVQ(segments, true, true, 0, zMI0));
                  edges = sides;
                  // UMIg takes the list by ref and may replace it, so edges is read again only
                  // after this call.
                  UMIg<global::PathGeometry.PathSegment>(ref edges);
                  EMII<global::PathGeometry.PathSegment>(edges);
                  if (eVaz.mVap.yV7Q<List<global::PathGeometry.PathSegment>>(edges))
                  {
                     fills.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)fAkD.HAk7.JA7E(edges));
                  }
               }
               else
               {
                  boundaries = new List<List<global::PathGeometry.PathSegment>>();
                  AppendBoundaryOutlines(segments, boundaries, true);
                  fills.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)boundaries);
               }
            }
            List<global::PathGeometry.PathSegment> pathOutline;
            if (!solid)
            {
               // A dashed stroke takes its outline from iMIF over the shapes, and a solid one from
               // pMVQ on the chosen side.
               pathOutline = iMIF(shapes, firstIndex, lastIndex);
            }
            else
            {
               pathOutline = pMVQ(segments, true, true, side, zMI0);
            }
            outline = pathOutline;
            // The path outline is added in reversed segment order.
            outlines.Add(global::PathGeometry.PathSegment.ReverseAll<global::PathGeometry.PathSegment>(outline));
            return;
         }
         // A non-path with an empty iMIF stroke adds nothing to either list.
         List<global::PathGeometry.PathSegment> stroke = iMIF(shapes, firstIndex, lastIndex);
         if (!eVaz.mVap.yV7Q<global::PathGeometry.PathSegment>(stroke))
         {
            return;
         }
         double[] offsets;
         List<List<global::PathGeometry.PathSegment>> result;
         List<nA0X.BA0W>.Enumerator enumerator = segments.GetEnumerator();
         try
         {
            while (enumerator.MoveNext())
            {
               nA0X.BA0W segment = enumerator.Current;
               // Each segment runs NumberOwnMarginRows and then NumberSegmentRows before IMV7 reads the segments.
               segment.NumberOwnMarginRows();
               segment.NumberSegmentRows();
            }
         }
         finally
         {
            enumerator.Dispose();
         }

         // IMV7 also returns per-side offsets through out. The raw outlines are then filtered with
         // oaw and copied into a list so that the stroke can be appended.
         List<List<global::PathGeometry.PathSegment>> rawOutlines = IMV7(segments, side, stroke, zMI0, out offsets);
         oMVg.bvb.nzg ??= new LVaf.gVah<List<global::PathGeometry.PathSegment>, bool>(oMVg.bvb.nyv.oaw);
         result = eVaz.mVap.lVD1<List<global::PathGeometry.PathSegment>>(eVaz.mVap.CVkx<List<global::PathGeometry.PathSegment>>(rawOutlines, oMVg.bvb.nzg));
         // The stroke itself is added only when an offset exists for the chosen side and is not
         // within 1e-5 of zero, for example 0.5 but not 0.000001.
         if (offsets != null && !global::Utilities.Numerics.NumericExtensions.IsZero(offsets[side], 1.0E-05))
         {
            result.Add(stroke);
         }
         // Fills are added only when some outline survived, and the final outline filter uses oax.
         if (eVaz.mVap.yV7Q<List<global::PathGeometry.PathSegment>>(result))
         {
            AppendFillOutline(segments, fills, solid, stroke);
            oMVg.bvb.nzj ??= new LVaf.gVah<List<global::PathGeometry.PathSegment>, bool>(oMVg.bvb.nyv.oax);
            IEnumerable<List<global::PathGeometry.PathSegment>> validOutlines = eVaz.mVap.CVkx<List<global::PathGeometry.PathSegment>>(result, oMVg.bvb.nzj);
            outlines.AddRange(validOutlines);
         }
      }
      /// <summary>
      /// A dashed stroke adds boundary outlines with outer=false. A solid stroke adds the stroke
      /// and, when AV7e with oaz accepts them, the side-0 IMV7 outlines.
      /// </summary>
      private void AppendFillOutline(List<nA0X.BA0W> segments, List<List<global::PathGeometry.PathSegment>> fills, bool solid, List<global::PathGeometry.PathSegment> stroke)
      {
         List<List<global::PathGeometry.PathSegment>> boundaries;
         if (!solid)
         {
            boundaries = new List<List<global::PathGeometry.PathSegment>>();
            AppendBoundaryOutlines(segments, boundaries, false);
            fills.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)boundaries);
            return;
         }
         List<List<global::PathGeometry.PathSegment>> strokeList = new List<List<global::PathGeometry.PathSegment>>();
         strokeList.Add(stroke);
         // combined is the same list object as strokeList, so the stroke is always its first
         // entry.
         List<List<global::PathGeometry.PathSegment>> combined = strokeList;
         List<List<global::PathGeometry.PathSegment>> sideOutlines;
         double[] offsets;
         // Side 0 is always used here, whatever side the caller used, and the offsets are ignored.
         sideOutlines = IMV7(segments, 0, stroke, zMI0, out offsets);
         oMVg.bvb.nzk ??= new LVaf.gVah<List<global::PathGeometry.PathSegment>, bool>(oMVg.bvb.nyv.oaz);
         if (eVaz.mVap.AV7e<List<global::PathGeometry.PathSegment>>(sideOutlines, oMVg.bvb.nzk))
         {
            combined.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)sideOutlines);
         }
         fills.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)combined);
      }
      /// <summary>
      /// For a path, it records the segments' oba vertices in wMIo and a null-terminated copy in
      /// dMIm. For a non-path, it first adds fills from the iMIF stroke and then records the obb
      /// vertices in wMIo, adding nothing to dMIm.
      /// </summary>
      private void AppendVertexLists(nA0X.BA0W[] shapes, bool isPath, List<nA0X.BA0W> segments, List<List<global::PathGeometry.PathSegment>> fills)
      {
         List<CAed.aAet> vertices;
         List<CAed.aAet> terminatedVertices;
         if (isPath)
         {
            oMVg.bvb.nzl ??= new LVaf.gVah<nA0X.BA0W, CAed.aAet>(oMVg.bvb.nyv.oba);
            vertices = eVaz.mVap.lVD1<CAed.aAet>(eVaz.mVap.Select<nA0X.BA0W, CAed.aAet>((IEnumerable<nA0X.BA0W>)segments, oMVg.bvb.nzl));
            List<CAed.aAet> copy = new List<CAed.aAet>((IEnumerable<CAed.aAet>)vertices);
            // Only the dMIm entry gets the trailing null; the list in wMIo keeps exactly one entry
            // per segment.
            copy.Add((CAed.aAet)null);
            terminatedVertices = copy;
            dMIm.Add(terminatedVertices);
            wMIo.Add(vertices);
         }
         else
         {
            int lastIndex = eVaz.mVap.Last<nA0X.BA0W>((IList<nA0X.BA0W>)segments).YAJV;
            int firstIndex = eVaz.mVap.First<nA0X.BA0W>((IEnumerable<nA0X.BA0W>)segments).YAJV;
            YMIx(shapes, lastIndex, firstIndex, 1);
            YMIx(shapes, lastIndex, firstIndex, 0);
            List<global::PathGeometry.PathSegment> stroke = iMIF(shapes, firstIndex, lastIndex);
            // When the stroke is empty, the method returns before wMIo is touched, so the non-path
            // segments leave no vertex list.
            if (!eVaz.mVap.yV7Q<global::PathGeometry.PathSegment>(stroke))
            {
               return;
            }
            AppendFillOutline(segments, fills, HasSolidStroke(), stroke);
            List<List<CAed.aAet>> vertexLists = wMIo;
            List<nA0X.BA0W> source = segments;
            // Same cache-on-first-use pattern as the ??= assignments elsewhere, written out in
            // full.
            LVaf.gVah<nA0X.BA0W, CAed.aAet> selector = oMVg.bvb.nzm;
            if (selector == null)
            {
               selector = new LVaf.gVah<nA0X.BA0W, CAed.aAet>(oMVg.bvb.nyv.obb);
               oMVg.bvb.nzm = selector;
            }
            vertexLists.Add(eVaz.mVap.lVD1<CAed.aAet>(eVaz.mVap.Select<nA0X.BA0W, CAed.aAet>((IEnumerable<nA0X.BA0W>)source, selector)));
         }
      }
      /// <summary>
      /// Builds outlines for an open line from runs of segments. The first pass collects per-run
      /// figure outlines and arrowheads for fills, and the second pass collects inner outlines that
      /// are subtracted from the outer stroke shapes when the obd values are not near zero.
      /// </summary>
      private void AppendLineOutline(nA0X.BA0W[] shapes, List<nA0X.BA0W> segments, List<List<global::PathGeometry.PathSegment>> outlines, List<List<global::PathGeometry.PathSegment>> fills)
      {
         // The bvf instance holds the shapes array, so its ocn and oco methods can serve as
         // selectors from run indices to segments.
         oMVg.bvf display = new oMVg.bvf();
         display.shapeIndex = shapes;
         bool solid = HasSolidStroke();
         int lastIndex = eVaz.mVap.Last<nA0X.BA0W>((IList<nA0X.BA0W>)segments).YAJV;
         int firstIndex = eVaz.mVap.First<nA0X.BA0W>((IEnumerable<nA0X.BA0W>)segments).YAJV;

         YMIx(display.shapeIndex, lastIndex, firstIndex, 1);
         YMIx(display.shapeIndex, lastIndex, firstIndex, 0);
         fMIr(display.shapeIndex, lastIndex, firstIndex, 1);
         fMIr(display.shapeIndex, lastIndex, firstIndex, 0);
         List<List<global::PathGeometry.PathSegment>> innerOutlines = new List<List<global::PathGeometry.PathSegment>>();
         List<List<global::PathGeometry.PathSegment>> figureOutlines = new List<List<global::PathGeometry.PathSegment>>();
         List<List<global::PathGeometry.PathSegment>> arrowOutlines = new List<List<global::PathGeometry.PathSegment>>();
         // EMVE splits the segments into index runs of consecutive UA0e segments; each run is
         // processed on its own in both loops below.
         List<List<int>> runs = EMVE<nA0X.BA0W>(segments);
         LinkStyles.ArrowPair lineEnds = lMIY().LineEnds; //Arrow type
         bool hasArrows = !global::Quaratia.Platform.PlatformEnumExtensions.None(lineEnds.Start) || !global::Quaratia.Platform.PlatformEnumExtensions.None(lineEnds.End);
         List<List<global::PathGeometry.PathSegment>> lineOutlines;
         List<List<global::PathGeometry.PathSegment>> strokes;
         List<List<int>>.Enumerator runEnumerator = runs.GetEnumerator();
         try
         {
            while (runEnumerator.MoveNext())
            {
               List<int> run = runEnumerator.Current;
               display.ocl ??= new LVaf.gVah<int, nA0X.BA0W>(display.ocn);
               List<nA0X.BA0W> runSegments = eVaz.mVap.lVD1<nA0X.BA0W>(eVaz.mVap.Select<int, nA0X.BA0W>((IEnumerable<int>)run, display.ocl));
               // Arrowheads are built only if at least one line end is not None, and they end up
               // in fills, not outlines.
               if (hasArrows)
               {
                  EMVk(runSegments, lineEnds, arrowOutlines);
               }
               // A dashed stroke gives each run boundary outlines with outer=true, and a solid one
               // gives a single WMVd outline on side 0; a null result from WMVd is skipped.
               if (!solid)
               {
                  List<List<global::PathGeometry.PathSegment>> boundaries = new List<List<global::PathGeometry.PathSegment>>();
                  AppendBoundaryOutlines(runSegments, boundaries, true);
                  figureOutlines.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)boundaries);
               }
               else
               {
                  List<global::PathGeometry.PathSegment> outline = WMVd(runSegments, 0, zMI0, LMIe.Width + KMIQ);
                  if (outline != null)
                  {
                     figureOutlines.Add(outline);
                  }
               }
            }
         }
         finally
         {
            runEnumerator.Dispose();
         }

         // figureOutlines is passed by ref and may be replaced before it is added to fills at the
         // end.
         UMIg<global::PathGeometry.PathSegment>(ref figureOutlines);

         runEnumerator = runs.GetEnumerator();
         try
         {
            while (runEnumerator.MoveNext())
            {
               List<int> run = runEnumerator.Current;
               display.ocm ??= new LVaf.gVah<int, nA0X.BA0W>(display.oco);
               List<nA0X.BA0W> runSegments = eVaz.mVap.lVD1<nA0X.BA0W>(eVaz.mVap.Select<int, nA0X.BA0W>((IEnumerable<int>)run, display.ocm));
               // This pass runs whatever the dash style is and uses side 1, collecting only
               // non-null results.
               List<global::PathGeometry.PathSegment> outline = WMVd(runSegments, 1, zMI0, LMIe.Width + KMIQ);
               if (outline != null)
               {
                  innerOutlines.Add(outline);
               }
            }
         }
         finally
         {
            runEnumerator.Dispose();
         }

         strokes = new List<List<global::PathGeometry.PathSegment>>()
         {
            iMIF(display.shapeIndex, firstIndex, lastIndex)
         };
         oMVg.bvb.nzn ??= new LVaf.gVah<nA0X.BA0W, bool>(oMVg.bvb.nyv.obc);
         IEnumerable<nA0X.BA0W> filteredSegments = eVaz.mVap.CVkx<nA0X.BA0W>(segments, oMVg.bvb.nzn);
         oMVg.bvb.nzo ??= new LVaf.gVah<nA0X.BA0W, double>(oMVg.bvb.nyv.obd);
         // When the obd values of the obc-filtered segments reduce to about zero, the raw iMIF
         // stroke is used as the outline without any JA7E or subtraction step.
         if (global::Utilities.Numerics.NumericExtensions.IsZero(eVaz.mVap.WV7Y<double>(eVaz.mVap.Select<nA0X.BA0W, double>(filteredSegments, oMVg.bvb.nzo)), 1.0E-05))
         {
            lineOutlines = new List<List<global::PathGeometry.PathSegment>>((IEnumerable<List<global::PathGeometry.PathSegment>>)strokes);
         }
         else
         {
            UMIg<global::PathGeometry.PathSegment>(ref strokes);
            EMII<global::PathGeometry.PathSegment>(strokes);
            List<List<global::PathGeometry.PathSegment>> outerShapes;
            if (eVaz.mVap.yV7Q<List<global::PathGeometry.PathSegment>>(strokes))
            {
               outerShapes = fAkD.HAk7.JA7E(strokes);
               UMIg<global::PathGeometry.PathSegment>(ref outerShapes);
               EMII<global::PathGeometry.PathSegment>(outerShapes);
            }
            else
            {
               outerShapes = new List<List<global::PathGeometry.PathSegment>>();
            }
            UMIg<global::PathGeometry.PathSegment>(ref innerOutlines);
            EMII<global::PathGeometry.PathSegment>(innerOutlines);
            List<List<global::PathGeometry.PathSegment>> innerShapes;
            if (eVaz.mVap.yV7Q<List<global::PathGeometry.PathSegment>>(innerOutlines))
            {
               innerShapes = fAkD.HAk7.JA7E(innerOutlines);
               UMIg<global::PathGeometry.PathSegment>(ref innerShapes);
               EMII<global::PathGeometry.PathSegment>(innerShapes);
            }
            else
            {
               innerShapes = new List<List<global::PathGeometry.PathSegment>>();
            }
            // An empty outer set gives no outlines, an empty inner set leaves the outer shapes as
            // they are, and otherwise uADh combines the two sets with flag false.
            if (!eVaz.mVap.yV7Q<List<global::PathGeometry.PathSegment>>(outerShapes))
            {
               lineOutlines = new List<List<global::PathGeometry.PathSegment>>();
            }
            else if (!eVaz.mVap.yV7Q<List<global::PathGeometry.PathSegment>>(innerShapes))
            {
               lineOutlines = outerShapes;
            }
            else
            {
               lineOutlines = fAkD.HAk7.uADh<global::PathGeometry.PathSegment>(outerShapes, innerShapes, false);
            }
         }
         if (lineOutlines != null)
         {
            oMVg.bvb.nzp ??= new LVaf.gVah<List<global::PathGeometry.PathSegment>, bool>(oMVg.bvb.nyv.obe);
            if (eVaz.mVap.AV7e<List<global::PathGeometry.PathSegment>>(lineOutlines, oMVg.bvb.nzp))
            {
               outlines.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)lineOutlines);
            }
         }
         // Figure outlines and arrowheads go to fills even when no line outline passes the obe
         // check.
         fills.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)figureOutlines);
         fills.AddRange((IEnumerable<List<global::PathGeometry.PathSegment>>)arrowOutlines);
      }
      /// <summary>
      /// Walks the vertices as a ring and returns the YAJV values of each maximal run of UA0e
      /// vertices, starting from a UA0e vertex whose predecessor is not UA0e. For example, flags
      /// T,F,T,T at positions 0 to 3 (with YAJV equal to position) give a single run [2,3,0] that
      /// wraps past the end.
      /// </summary>
      public static List<List<int>> EMVE<TVertex>(List<TVertex> vertices)
         where TVertex : CAed.aAet
      {
         List<List<int>> runs = new List<List<int>>();
         TVertex previous = eVaz.mVap.Last<TVertex>((IList<TVertex>)vertices);
         bool started = false;
         List<int> run = new List<int>();
         CAed.aAet startVertex = null;
         TVertex vertex = eVaz.mVap.First<TVertex>((IEnumerable<TVertex>)vertices);
         int position = 0;
         oMVg.bvg<TVertex>.ocq ??= new LVaf.gVah<TVertex, bool>(oMVg.bvg<TVertex>.ocp.ocr);
         if (eVaz.mVap.AV7e<TVertex>(vertices, oMVg.bvg<TVertex>.ocq))
         {
            // The walk ends only when it comes back to startVertex, compared by reference, which
            // is set at the first UA0e vertex preceded by a non-UA0e one. The run that started
            // there has already been closed by the time the walk returns to it.
            while ((object)vertex != (object)startVertex)
            {
               if (vertex.UA0e)
               {
                  // previous begins as the last vertex, so the first vertex is checked against the
                  // end of the ring; a run already in progress at index 0 is not started there.
                  if (!started && !previous.UA0e)
                  {
                     startVertex = (CAed.aAet)vertex;
                     started = true;
                  }
                  if (started)
                  {
                     run.Add(vertex.YAJV);
                  }
               }
               // A run is closed at the first non-UA0e vertex after a UA0e one and is added only
               // if it is non-empty.
               if (!vertex.UA0e && previous.UA0e)
               {
                  if (eVaz.mVap.yV7Q<int>(run))
                  {
                     runs.Add(run);
                  }
                  run = new List<int>();
               }
               previous = vertex;
               int next;
               // After the last index the walk wraps to 0, which is how runs can cross the end of
               // the list.
               if (position != vertices.Count - 1)
               {
                  next = position + 1;
               }
               else
               {
                  next = 0;
               }
               position = next;
               vertex = vertices[position];
            }
         }
         return runs;
      }
      /// <summary>
      /// Fills outlines with the boundaries that oA6g.aA6r.eA6s builds from the segments; outer is
      /// true when called from the path and line code and false from AppendFillOutline.
      /// </summary>
      private void AppendBoundaryOutlines(List<nA0X.BA0W> segments, List<List<global::PathGeometry.PathSegment>> outlines, bool outer)
      {
         FA6W.fA60 settings = new FA6W.fA60();
         // Settings come from the stroke and the same width-plus-KMIQ size. Every segment's attachments
         // must be set before eA6s builds the boundaries.
         settings.oA6X(LMIe, LMIe.Width + KMIQ);
         List<nA0X.BA0W>.Enumerator enumerator = segments.GetEnumerator();
         try
         {
            while (enumerator.MoveNext())
            {
               nA0X.BA0W segment = enumerator.Current;
               // Each segment's attachments field is overwritten on the caller's objects, so any
               // earlier value is replaced.
               segment.attachments = oA6g.aA6r.VA6N(segment, settings);
            }
         }
         finally
         {
            enumerator.Dispose();
         }

         oA6g.aA6r.eA6s(segments, outlines, outer); //Calc boundary
      }
   }
}
