/*
 * Draws the editor's background and overlay visuals for this grid definition: a tiled grid image,
 * grid dots or lines, object snap highlights, distance measurements between two rectangles, the
 * page outline and the backgrounds of objects and active edit containers. CreateGridBackground
 * renders a single tile through RenderGrid into an offscreen bitmap and keeps the result in kGzo.
 * RenderGrid hands line drawing to RenderGridLines. RenderDistanceMeasurements works out gap
 * lengths and passes them to RenderHorizontalMeasurement or RenderVerticalMeasurement, which draw
 * tick-capped lines with a numeric label. RenderObjectBackgrounds picks panel-diagram rendering or
 * RenderEditContainerBackgrounds, and the latter consults AdjustsPanelBounds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Drawing;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// The tile starts at half the view size divided by xGCy(), is adjusted against GridSize by
        /// BcI1 and EcIn, and the bitmap is then allocated at tileSize times xGCy(). For example,
        /// an 800x600 view with xGCy() of 1 gives 400x300 before adjustment.
        /// </summary>
        private void CreateGridBackground()
        {
            DrxM.prxs viewBounds = Host.hYZf();
            xrnm.wrnp tileSize = viewBounds.Size / (2d * xGCy());
            tileSize = tileSize.BcI1(GridSize);
            tileSize = tileSize.EcIn(GridSize);
            lrbk.FrbA gfx;
            using (BrbP.Jrb4 bitmap = B7o.O78.oqyr().dFWL(tileSize * xGCy(), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out gfx, false, true))
            {
                using (eGVt(gfx, true))
                {
                    // The grid is drawn from the tile's origin across exactly one tile's size, so
                    // the bitmap holds a single repeatable grid cell pattern.
                    RenderGrid(gfx, new DrxM.prxs(0d, 0d, tileSize.Width, tileSize.Height));
                }
                // The graphics object is disposed before the bitmap is passed to Hq9J. The using
                // block then disposes the bitmap once kGzo holds the converted result.
                gfx.Dispose();
                kGzo = U75.t7F.Hq9J(bitmap);
            }
        }

        /// <summary>
        /// Builds the grid for the given viewport in the style chosen by GridStyle. If the style is
        /// neither Dots nor Lines, nothing is drawn.
        /// </summary>
        private void RenderGrid(lrbk.FrbA gfx, DrxM.prxs viewport)
        {
            HQ4.st dots = new HQ4.st();
            dots.gfx = gfx;
            xrnm.wrnp cellSize = GridSize;
            // An empty GridSize ends the method here, which also keeps the divisions below from
            // using a zero cell size.
            if (cellSize.IsEmpty())
                return;
            double width = cellSize.Width;
            double height = cellSize.Height;
            // The start is moved back to a whole multiple of the cell size by truncating the
            // quotient. With X = 25 and width = 10, (int)2.5 = 2 gives left = 20. With X = -25,
            // truncation toward zero gives -20.
            double left = (int)(viewport.X / width) * width;
            double top = (int)(viewport.Y / height) * height;
            Quaratia.Platform.GridStyle style = GridStyle;
            if (style == Quaratia.Platform.GridStyle.Dots)
            {
                List<irxv.srxh> points = new List<irxv.srxh>();
                // Both loops include the right and bottom edges, so a dot that lands exactly on
                // the far border is still drawn.
                for (double x = left; x <= viewport.Right; x += width)
                {
                    for (double y = top; y <= viewport.Bottom; y += height)
                    {
                        points.Add(new irxv.srxh(x, y));
                    }
                }
                irxv.srxh[] pointArray = points.ToArray();
                // The points are collected in page coordinates and handed to MFQg with Page and
                // World before drawing. The same array is then used for output.
                dots.gfx.MFQg(AxCoordinateSpace.Page, AxCoordinateSpace.World, pointArray);
                using (eGVt(dots.gfx, false))
                {
                    dots.brush = new FrKM.ErKs(GridDotColor);
                    // The brush is stored on the helper object before y21F runs, because dots.fdx
                    // is called once per point and reads both gfx and brush from that object.
                    FHt.jHD.y21F<irxv.srxh>(pointArray, new Action<irxv.srxh>(dots.fdx));
                }
            }
            else if (style == Quaratia.Platform.GridStyle.Lines)
            {
                RenderGridLines(dots.gfx, viewport, width, height, GridLineColor, false);
            }
        }

        /// <summary>
        /// Every line is stored as two consecutive points: all vertical lines first, then all
        /// horizontal lines. The drawing loop below steps through them in pairs. For a viewport
        /// spanning 0 to 30 with width 10, x takes the values 0, 10, 20 and 30, giving four
        /// vertical lines and eight points.
        /// </summary>
        private void RenderGridLines(lrbk.FrbA ctx,
                             DrxM.prxs viewport,
                             double width,
                             double height,
                             XrKJ.WrKo lineColor,
                             bool pixelAlign = false)
        {
            double left = (int)(viewport.X / width) * width;
            double top = (int)(viewport.Y / height) * height;
            List<irxv.srxh> points = new List<irxv.srxh>();
            for (double x = left; x <= viewport.Right; x += width)
            {
                // With pixelAlign set, lines within 1e-05 of coordinate zero are skipped. The only
                // caller passes false.
                if (pixelAlign && global::MathUtilities.MathExtensions.IsZero(x, 1e-05))
                    continue;
                points.Add(new irxv.srxh(x, viewport.Top));
                points.Add(new irxv.srxh(x, viewport.Bottom));
            }
            for (double y = top; y <= viewport.Bottom; y += height)
            {
                if (pixelAlign && global::MathUtilities.MathExtensions.IsZero(y, 1e-05))
                    continue;
                points.Add(new irxv.srxh(viewport.Left, y));
                points.Add(new irxv.srxh(viewport.Right, y));
            }
            irxv.srxh[] sData = points.ToArray();
            ctx.MFQg(AxCoordinateSpace.Page, AxCoordinateSpace.World, sData);
            using (eGVt(ctx, false))
            {
                // Because points are always added in pairs, the array length is even and i + 1
                // stays in range.
                for (int i = 0; i < sData.Length - 1; i += 2)
                {
                    Rendering.Stroke pen = new Rendering.Stroke(lineColor, 1d);
                    irxv.srxh p1 = sData[i];
                    irxv.srxh pt2 = sData[i + 1];
                    // Endpoints are rounded to whole units, with midpoints rounded away from zero:
                    // 12.5 becomes 13 and -12.5 becomes -13.
                    ctx.dF52(pen,
                        global::MathUtilities.MathExtensions.Round(p1.X, 0, MidpointRounding.AwayFromZero),
                        global::MathUtilities.MathExtensions.Round(p1.Y, 0, MidpointRounding.AwayFromZero),
                        global::MathUtilities.MathExtensions.Round(pt2.X, 0, MidpointRounding.AwayFromZero),
                        global::MathUtilities.MathExtensions.Round(pt2.Y, 0, MidpointRounding.AwayFromZero));
                }
            }
        }

        private void RenderActiveOverlay(lrbk.FrbA gfx)
        {
            dGCA().fF8F(gfx);
        }

        /// <summary>
        /// Nothing is drawn when PGCd() is true or when lrVk.hrVA.pnXl reports true for HOjf and
        /// dOjK with the value 3.
        /// </summary>
        internal void RenderObjectSnaps(lrbk.FrbA gfx,
                               IEnumerable<FRF.sR1> selection)
        {
            if (PGCd())
                return;
            if (lrVk.hrVA.pnXl(HOjf, dOjK, 3d))
                return;
            // The selection is materialised once with I2eH, so the later calls share the same
            // snapshot.
            BGc.IGt<FRF.sR1> objects = FHt.jHD.I2eH<FRF.sR1>(selection);
            IEnumerable<FRF.sR1> affected;
            // When NGbj() is null, the objects are first expanded through PGvS before filtering.
            // In both branches, anything already in Selection is excluded.
            if (NGbj() == null)
                affected = CRj.LogicExtensions.WhereNotIn<FRF.sR1>(PGvS(objects, true, false, false), Selection);
            else
                affected = CRj.LogicExtensions.WhereNotIn<FRF.sR1>(objects, Selection);
            // Layers are drawn one by one through mGHF. The remaining affected objects are then
            // passed together to PGHS.
            foreach (Quaratia.DocumentModel.Objects.Layer layer in FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Layer>(affected))
            {
                mGHF(gfx, layer, true);
            }
            PGHS(gfx, FHt.jHD.c2ed<FRF.sR1>(affected), true);
        }

        /// <summary>
        /// centerX is the middle of the horizontal overlap of the two rectangles, or the target's
        /// own center when they do not overlap. For a target spanning 0 to 100 and a reference
        /// spanning 50 to 200, the overlap is 50 to 100, so centerX is 75.
        /// </summary>
        private void RenderDistanceMeasurements(lrbk.FrbA gfx, DrxM.prxs reference, DrxM.prxs target, bool vertical = true, bool horizontal = true)
        {
            double overlapLeft = Math.Max(target.Left, reference.Left);
            double overlapRight = Math.Min(target.Right, reference.Right);
            double centerX = overlapRight >= overlapLeft
                ? overlapLeft + (overlapRight - overlapLeft) / 2d
                : target.Left + target.Width / 2d;
            double overlapTop = Math.Max(target.Top, reference.Top);
            double overlapBottom = Math.Min(target.Bottom, reference.Bottom);
            double centerY = overlapBottom >= overlapTop
                ? overlapTop + (overlapBottom - overlapTop) / 2d
                : target.Top + target.Height / 2d;

            if (vertical)
            {
                // This block measures the upper side. If the target lies entirely below the
                // reference, it measures the gap from the reference bottom to the target top.
                // Otherwise it measures the offset between the two top edges. With reference 0 to
                // 50 and target 80 to 120, the start is 50 and the distance is 30.
                if (target.Bottom > reference.Top)
                {
                    double start, distance;
                    if (target.Top > reference.Bottom)
                    {
                        start = reference.Bottom;
                        distance = target.Top - reference.Bottom;
                    }
                    else
                    {
                        start = Math.Min(target.Top, reference.Top);
                        distance = Math.Abs(reference.Top - target.Top);
                    }
                    // A zero distance draws nothing, so edges that are exactly aligned produce no
                    // measurement.
                    if (distance > 0d)
                        RenderVerticalMeasurement(gfx, centerX, start, distance);
                }
                // This block mirrors the one above for the lower side, comparing bottom edges or
                // the gap beneath the target.
                if (target.Top < reference.Bottom)
                {
                    double start, distance;
                    if (target.Bottom < reference.Top)
                    {
                        start = target.Bottom;
                        distance = reference.Top - target.Bottom;
                    }
                    else
                    {
                        start = Math.Min(target.Bottom, reference.Bottom);
                        distance = Math.Abs(reference.Bottom - target.Bottom);
                    }
                    if (distance > 0d)
                        RenderVerticalMeasurement(gfx, centerX, start, distance);
                }
            }

            // The horizontal pass mirrors the vertical one, using left and right edges and
            // centerY.
            if (!horizontal)
                return;

            if (target.Right > reference.Left)
            {
                double start, distance;
                if (target.Left > reference.Right)
                {
                    start = reference.Right;
                    distance = target.Left - reference.Right;
                }
                else
                {
                    start = Math.Min(target.Left, reference.Left);
                    distance = Math.Abs(reference.Left - target.Left);
                }
                if (distance > 0d)
                    RenderHorizontalMeasurement(gfx, start, centerY, distance);
            }
            if (target.Left < reference.Right)
            {
                double start, distance;
                if (target.Right < reference.Left)
                {
                    start = target.Right;
                    distance = reference.Left - target.Right;
                }
                else
                {
                    start = Math.Min(target.Right, reference.Right);
                    distance = Math.Abs(reference.Right - target.Right);
                }
                if (distance > 0d)
                    RenderHorizontalMeasurement(gfx, start, centerY, distance);
            }
        }

        /// <summary>
        /// A new pen is created on every access. Its Width also drives the line-snapping check in
        /// both measurement methods.
        /// </summary>
        private Rendering.Stroke MeasurementPen
        {
            get { return new Rendering.Stroke(Gei.deX.ObjectSnapLineColor); }
        }

        private PrKP.xrK4 MeasurementTextBrush
        {
            get { return new FrKM.ErKs(Gei.deX.ObjectSnapLineColor); }
        }

        /// <summary>
        /// Both endpoints go through lrVk.hrVA.mnXs with the graphics object. The far end is left +
        /// width - 1.
        /// </summary>
        private void RenderHorizontalMeasurement(lrbk.FrbA gfx, double left, double y, double width)
        {
            irxv.srxh p1 = lrVk.hrVA.mnXs(new irxv.srxh(left, y), gfx);
            irxv.srxh p2 = lrVk.hrVA.mnXs(new irxv.srxh(left + width - 1d, y), gfx);
            using (eGVt(gfx, false))
            {
                double lineY = p1.Y;
                // When IsOddMultiple holds for the pen width and the line's y coordinate is
                // fractional, y is floored to a whole unit.
                if (global::MathUtilities.MathExtensions.IsOddMultiple(MeasurementPen.Width) && !global::MathUtilities.MathExtensions.IsZero(lineY % 1d, 1e-05))
                {
                    lineY = Math.Floor(lineY);
                }
                // Each end tick runs from 3 above the line to 4 below it.
                gfx.dF52(MeasurementPen, p1.X, lineY - 3d, p1.X, lineY + 3d + 1d);
                gfx.dF52(MeasurementPen, p2.X, lineY - 3d, p2.X, lineY + 3d + 1d);
                gfx.dF52(MeasurementPen, p1.X, lineY, p2.X, lineY);
                // The label box starts 10 to the left of the segment's midpoint and 20 above the
                // line, and measures 1000 by 30. With p1.X = 100 and p2.X = 200, it starts at x =
                // 140. The printed number is the width as passed in, formatted with the invariant
                // culture.
                DrxM.prxs rect = new DrxM.prxs((p1.X + p2.X) * 0.5 - 10d, lineY - 20d, 1000d, 30d);
                gfx.FFQe(string.Format(CultureInfo.InvariantCulture, fraD.xraI.qESJ(188850), width),
                    B7o.O78.cq50().uqHr(), MeasurementTextBrush, rect);
            }
        }

        /// <summary>
        /// This is the vertical counterpart of RenderHorizontalMeasurement. The far end is top +
        /// height - 1, the ticks are horizontal, and the label sits 10 to the right of the line,
        /// starting 6 above its midpoint.
        /// </summary>
        private void RenderVerticalMeasurement(lrbk.FrbA gfx, double x, double top, double height)
        {
            irxv.srxh p1 = lrVk.hrVA.mnXs(new irxv.srxh(x, top), gfx);
            irxv.srxh p2 = lrVk.hrVA.mnXs(new irxv.srxh(x, top + height - 1d), gfx);
            using (eGVt(gfx, false))
            {
                double lineX = p1.X;
                if (global::MathUtilities.MathExtensions.IsOddMultiple(MeasurementPen.Width) && !global::MathUtilities.MathExtensions.IsZero(lineX % 1d, 1e-05))
                {
                    lineX = Math.Floor(lineX);
                }
                gfx.dF52(MeasurementPen, lineX - 3d, p1.Y, lineX + 3d + 1d, p1.Y);
                gfx.dF52(MeasurementPen, lineX - 3d, p2.Y, lineX + 3d + 1d, p2.Y);
                gfx.dF52(MeasurementPen, lineX, p1.Y, lineX, p2.Y);
                DrxM.prxs rect = new DrxM.prxs(lineX + 10d, (p1.Y + p2.Y) * 0.5 - 6d, 1000d, 30d);
                gfx.FFQe(string.Format(CultureInfo.InvariantCulture, fraD.xraI.qESJ(188850), height),
                    B7o.O78.cq50().uqHr(), MeasurementTextBrush, rect);
            }
        }

        /// <summary>
        /// Returns early when LGto() is true, when Diagram is not an EIy.G9z, or when the page is
        /// set to fit its content. Otherwise it outlines the page size with a dashed pen of width
        /// 1.
        /// </summary>
        private void RenderPageBounds(lrbk.FrbA gfx)
        {
            if (LGto())
                return;
            EIy.G9z page = Diagram as EIy.G9z;
            if (page == null || page.PgFn().FitToContent)
                return;
            Rendering.Stroke pen = Rendering.Stroke.CreateDashed(XrKJ.WrKo.qnL4(), 1d);
            xrnm.wrnp size = page.PgFn().Size;
            DrxM.prxs bounds = size.CcIg();
            gfx.yF5q(pen, ShapeGeometry.ShapePath.PlainRectangle(bounds.wcj8(false), 1d, Diagram.pFVH().BoxModel));
        }

        /// <summary>
        /// Clip rectangles are read once from GF5b. When MGta() holds and either nG8B() equals
        /// yGtZ() or hGC7() is false, each panel diagram of yGtZ() that passes xGBw is rendered
        /// through kGH8, followed by qGtw(). Otherwise the objects from WGNd() go through
        /// RenderEditContainerBackgrounds. LGVe always runs last, with a new empty dictionary.
        /// </summary>
        private void RenderObjectBackgrounds(p9P.e94 renderer, ICollection<FRF.sR1> extraObjects, bool unused)
        {
            lrbk.FrbA gfx = renderer.UgIt().pF57();
            List<IEditContainer> activeEditContainers = eGXx();
            BGc.IGt<DrxM.prxs> clipRects = FHt.jHD.I2eH<DrxM.prxs>(gfx.GF5b());
            if (MGta() && (nG8B() == yGtZ() || !hGC7()))
            {
                foreach (EIy.G9z panelDiagram in FHt.jHD.G2Em<EIy.G9z>(yGtZ().PanelDiagrams, new kHp.VHP<EIy.G9z, bool>(xGBw)))
                {
                    kGH8(renderer, panelDiagram, clipRects, activeEditContainers, extraObjects);
                }
                kGH8(renderer, qGtw(), clipRects, activeEditContainers, extraObjects);
            }
            else
            {
                RenderEditContainerBackgrounds(renderer, WGNd(), clipRects, activeEditContainers, extraObjects);
            }
            LGVe(gfx, new SortedDictionary<int, List<s02.u0C>>());
        }

        /// <summary>
        /// This is true only when tGCN() is false, at least one of TGNO() or LGNj() is true, and
        /// dG8D() returns non-null.
        /// </summary>
        private bool AdjustsPanelBounds
        {
            get
            {
                if (tGCN())
                    return false;
                if (!TGNO() && !LGNj())
                    return false;
                return dG8D() != null;
            }
        }

        private void RenderEditContainerBackgrounds(p9P.e94 renderer,
                                 IEnumerable<FRF.sR1> renderableObjects, 
                                 BGc.IGt<DrxM.prxs> clipRects, 
                                 List<Quaratia.DocumentModel.Objects.IEditContainer> activeEditContainers,
                                 ICollection<FRF.sR1> extraObjects)
        {
            // Only objects hit by the clip rectangles and active edit containers are kept.
            BGc.IGt<FRF.sR1> all = FHt.jHD.I2eH<FRF.sR1>(CRj.LogicExtensions.HitTest(renderableObjects,
                clipRects,
                activeEditContainers, 
                null));
            if (extraObjects != null)
            {
                // Extra objects are appended after the hit test, so they are processed even if
                // they lie outside the clip rectangles.
                all.Add((IEnumerable<FRF.sR1>)extraObjects);
            }
            foreach (FRF.sR1 io in all)
            {
                IEditContainer editContainer = io as IEditContainer;
                if (editContainer != null &&
                    (activeEditContainers.Contains(editContainer)))
                {
                    DrxM.prxs target = editContainer.FitBoundingRectInEditor();

                    // For DynamicPanel or EIy.G9z containers, the fitted rectangle is passed
                    // through YnXc with nG87() before the background is drawn.
                    if (AdjustsPanelBounds)
                    {
                        if ((editContainer is DynamicPanel) || (editContainer is EIy.G9z))
                        {
                            target = lrVk.hrVA.YnXc(target, this.nG87(), true);
                        }
                    }
                    editContainer.RenderBackgroundToRect(renderer, target);
                }
                // BGHz runs for every object, including edit containers, after any container
                // background has been drawn.
                BGHz(io, renderer);
            }
        }
    }
}
