/*
 * Renders the visual layers of a diagram grid definition: a background grid of dots or lines
 * snapped to multiples of the grid size, measurement guides with end marks and numeric labels
 * between two rectangles, an outline of the diagram's fixed size, and the diagram's objects
 * filtered against the visible regions. Drawing helpers wrap their pen and text calls in a scope
 * from vcOf that is disposed in a finally block, so it ends even when drawing throws. DcUh is the
 * object-rendering entry and chooses between panel-by-panel rendering and a single region-filtered
 * pass. ycUw decides which gaps to measure and hands each one to WcUd or YcUt.
 */
namespace Lc1K {

    public partial class Mc1u : WUWq.GridDefinition {

        // draws the grid
        private void NcUY(xAkU.PAk1 graphics, global::Geometry.Rect bounds) {
            // dots bundles the graphics and, set further down, the brush, alongside fdj, the
            // callback handed to OVRL with the point array.
            Mc1u.sj dots = new Mc1u.sj();
            dots.gfx = graphics;
            // Nothing is drawn when GridSize is empty.
            if (GridSize.IsEmpty())
                return;

            double width = GridSize.Width;
            double height = GridSize.Height;
            // The (int) cast truncates toward zero, which snaps the start to a multiple of the
            // step: bounds.X = 25 with width 10 gives 2.5, then 2, so startX = 20 and the first
            // column sits just left of the visible area.
            double startX = (((int)((bounds.X / width)))*width);
            double startY = (((int)((bounds.Y / height)))*height);
            // Only the Dots and Lines styles draw; any other style draws nothing. The Lines branch
            // passes skipOrigin false, so lines at zero are drawn too.
            Quaratia.Platform.GridStyle style = GridStyle;
            if (style == Quaratia.Platform.GridStyle.Dots) {
                System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> points = new System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D>();
                // Columns and rows run up to and including the right and bottom edges, so a grid
                // point lying exactly on an edge is kept.
                for (double x = startX; x <= bounds.Right; x += width) {
                    for (double y = startY; y <= bounds.Bottom; y += height) {
                        points.Add(new global::Quaratia.Geometry.Vector2D(x, y));
                    }
                }
                global::Quaratia.Geometry.Vector2D[] pointArray = points.ToArray();
                // nFg4 receives the array with the Page and World coordinate spaces before the
                // same array is drawn below.
                dots.gfx.nFg4(Quaratia.Platform.Drawing.AxCoordinateSpace.Page, Quaratia.Platform.Drawing.AxCoordinateSpace.World, pointArray);
                {
                    System.IDisposable scope = default;

                    // The scope from vcOf is disposed in the finally block, so it ends even if
                    // drawing a point throws.
                    scope = vcOf(dots.gfx, false);
                    try {
                        // The brush is set on dots before OVRL is given dots.fdj, so it is in
                        // place for every point.
                        dots.brush = new oABs.ColorBrush(GridDotColor);
                        eVaz.mVap.OVRL<global::Quaratia.Geometry.Vector2D>(pointArray, new System.Action<global::Quaratia.Geometry.Vector2D>(dots.fdj));
                    }
                    finally {
                        if ((scope!=null))
                            scope.Dispose();
                    }
                }
            }
            else if (style == Quaratia.Platform.GridStyle.Lines)
                kcU3(dots.gfx, bounds, width, height, GridLineColor, false);
        }

        // draws the grid
        private void kcU3(xAkU.PAk1 graphics, global::Geometry.Rect bounds, double stepX, double stepY, KABK.fABu color, bool skipOrigin = false) {
            // Endpoints are stored in pairs, start then end, and every line adds exactly two
            // points, which is what lets the drawing loop below read them two at a time.
            System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> points = new System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D>();
            global::Quaratia.Geometry.Vector2D[] pointArray;
            {
                double left;

                // Vertical lines use the same truncating snap as NcUY, and each spans the full
                // height of bounds from Top to Bottom.
                for((left = (((int)((bounds.X / stepX)))*stepX)); left <= bounds.Right; left += stepX) {
                    // With skipOrigin set, a line within 1E-05 of zero is left out, e.g. the
                    // column at x = 0 but not the one at x = 10.
                    if (global::Utilities.Numerics.NumericExtensions.IsZero(left, 1E-05) && skipOrigin)
                        continue;
        
                    points.Add(new global::Quaratia.Geometry.Vector2D(left, bounds.Top));
                    points.Add(new global::Quaratia.Geometry.Vector2D(left, bounds.Bottom));
                }
    
                double top;
                // Horizontal lines follow, each spanning the full width of bounds from Left to
                // Right.
                for((top = (((int)((bounds.Y / stepY)))*stepY)); top <= bounds.Bottom; top += stepY) {
                    if (global::Utilities.Numerics.NumericExtensions.IsZero(top, 1E-05) && skipOrigin)
                        continue;
        
                    points.Add(new global::Quaratia.Geometry.Vector2D(bounds.Left, top));
                    points.Add(new global::Quaratia.Geometry.Vector2D(bounds.Right, top));
                }
    
                pointArray = points.ToArray();
                graphics.nFg4(Quaratia.Platform.Drawing.AxCoordinateSpace.Page, Quaratia.Platform.Drawing.AxCoordinateSpace.World, pointArray);
            }
            {
                System.IDisposable scope = default;

                scope = vcOf(graphics, false);
                try {
                    // index steps by 2 over the start/end pairs; an empty array draws nothing.
                    for(int index = 0; index < pointArray.Length; index += 2) {
                        // A new 1-wide pen in the requested color is built for each line.
                        AxShape.AxLinePen pen = new AxShape.AxLinePen(color, 1);
                        global::Quaratia.Geometry.Vector2D start = pointArray[index + 0];
                        global::Quaratia.Geometry.Vector2D end = pointArray[index + 1];
                        // Coordinates are rounded to whole units with halves going away from zero,
                        // so 12.5 becomes 13 and -12.5 becomes -13.
                        graphics.GFgX(pen, global::Utilities.Numerics.NumericExtensions.Round(start.X, 0, System.MidpointRounding.AwayFromZero), global::Utilities.Numerics.NumericExtensions.Round(start.Y, 0, System.MidpointRounding.AwayFromZero), global::Utilities.Numerics.NumericExtensions.Round(end.X, 0, System.MidpointRounding.AwayFromZero), global::Utilities.Numerics.NumericExtensions.Round(end.Y, 0, System.MidpointRounding.AwayFromZero));
                    }
                }
                finally {
                    if ((scope!=null))
                        scope.Dispose();
                }
            }
        }

        private void scUG(xAkU.PAk1 graphics) {
            McTM().cLk3(graphics);
        }

        /// <summary>
        /// Draws the given objects that are not already selected: layers one at a time through
        /// qc14, then the lVD1 result in a single Cc18 call.
        /// </summary>
        internal void bcUE(xAkU.PAk1 graphics, System.Collections.Generic.IEnumerable<eI6b.FI6j> objects) {
            // Nothing is drawn when hcTO() holds or when cAZP(dcYf, pcYQ, 3) holds.
            if (hcTO())
                return;

            if(eAZd.PAZt.cAZP(dcYf, pcYQ, 3))
                return;

            zVPW.PVPe<eI6b.FI6j> objectSet = eVaz.mVap.hVCN<eI6b.FI6j>(objects);

            System.Collections.Generic.IEnumerable<eI6b.FI6j> selected;
            // When scFC() is null, the set first goes through qcMz with the AddToSelection setting
            // from ecbG(); otherwise it is used as is. Either way, members of Selection are
            // excluded.
            if(scFC() == null)
                selected = eIpl.DiagramObjectExtensions.WhereNotIn<eI6b.FI6j>(qcMz(objectSet, false, false, ecbG().AddToSelection), Selection);
            else
                selected = eIpl.DiagramObjectExtensions.WhereNotIn<eI6b.FI6j>(objectSet, Selection);

            System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Layer> layers = eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.Layer>(selected);
            {
                foreach (Quaratia.DocumentModel.Objects.Layer layer in layers) {
                    qc14(graphics, layer, true);
                }
            }

            System.Collections.Generic.IEnumerable<eI6b.FI6j> others = eVaz.mVap.lVD1<eI6b.FI6j>(selected);
            Cc18(graphics, others, true);
        }

        /// <summary>
        /// Measures the gaps between bounds and other and draws each nonzero one as a guide.
        /// Vertical guides sit at centerX and horizontal ones at centerY.
        /// </summary>
        private void ycUw(xAkU.PAk1 graphics, global::Geometry.Rect other, global::Geometry.Rect bounds, bool showVertical = true, bool showHorizontal = true) {
            // centerX is the middle of the horizontal overlap of the two rectangles, or of bounds
            // alone when they do not overlap: bounds 0..100 and other 50..200 overlap on 50..100,
            // giving 75.
            double overlapLeft = System.Math.Max(bounds.Left, other.Left);
            double overlapRight = System.Math.Min(bounds.Right, other.Right);
            double centerX;
            if (overlapRight >= overlapLeft)
                centerX = overlapLeft + ((overlapRight - overlapLeft) / 2);
            else
                centerX = bounds.Left + (bounds.Width / 2);

            // centerY is found the same way from the vertical overlap.
            double overlapTop = System.Math.Max(bounds.Top, other.Top);
            double overlapBottom = System.Math.Min(bounds.Bottom, other.Bottom);
            double centerY;
            if (overlapBottom >= overlapTop)
                centerY = overlapTop + ((overlapBottom - overlapTop) / 2);
            else
                centerY = bounds.Top + (bounds.Height / 2);

            double start;
            double distance;

            if (showVertical) {
                // First vertical case: when bounds lies wholly past other's bottom, the gap from
                // other.Bottom to bounds.Top is measured; otherwise the offset between the two Top
                // edges is measured, starting at the smaller one.
                if (bounds.Bottom > other.Top) {
                    if (bounds.Top > other.Bottom) {
                        start = other.Bottom;
                        distance = bounds.Top - other.Bottom;
                    }else{
                        start = System.Math.Min(bounds.Top, other.Top);
                        distance = System.Math.Abs((other.Top - bounds.Top));
                    }
                    // A zero distance, such as two aligned edges, draws no guide.
                    if (distance > 0)
                        WcUd(graphics, centerX, start, distance);
                }
                // This second case mirrors the first for the Bottom edges. Both cases can fire:
                // bounds 10..50 against other 0..40 gives a top offset of 10 from 0 and a bottom
                // offset of 10 from 40, so two guides are drawn.
                if (bounds.Top < other.Bottom) {
                    if (bounds.Bottom < other.Top) {
                        start = bounds.Bottom;
                        distance = other.Top - bounds.Bottom;
                    }else{
                        start = System.Math.Min(bounds.Bottom, other.Bottom);
                        distance = System.Math.Abs((other.Bottom - bounds.Bottom));
                    }
                    if (distance > 0)
                        WcUd(graphics, centerX, start, distance);
                }
            }

            if (showHorizontal) {
                // Horizontal guides follow the same two cases, with Left and Right edges in place
                // of Top and Bottom.
                if (bounds.Right > other.Left) {
                    if (bounds.Left > other.Right) {
                        start = other.Right;
                        distance = bounds.Left - other.Right;
                    }else{
                        start = System.Math.Min(bounds.Left, other.Left);
                        distance = System.Math.Abs((other.Left - bounds.Left));
                    }
                    if (distance > 0)
                        YcUt(graphics, start, centerY, distance);
                }
                if (bounds.Left < other.Right) {
                    if (bounds.Right < other.Left) {
                        start = bounds.Right;
                        distance = other.Left - bounds.Right;
                    }else{
                        start = System.Math.Min(bounds.Right, other.Right);
                        distance = System.Math.Abs((other.Right - bounds.Right));
                    }
                    if (distance > 0)
                        YcUt(graphics, start, centerY, distance);
                }
            }
        }
        /// <summary>
        /// Each call builds a new pen in the object snap line color, so every drawing call below
        /// gets its own instance.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private AxShape.AxLinePen mcFJ() {
            return new AxShape.AxLinePen(Quaratia.Client.ClientSettings.ObjectSnapLineColor);
        }
        /// <summary>
        /// Each call likewise builds a new brush in the snap line color; it colors the distance
        /// labels.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private uABq.BrushBase LcFp() {
            return new oABs.ColorBrush(Quaratia.Client.ClientSettings.ObjectSnapLineColor);
        }
        /// <summary>
        /// Draws a horizontal guide of the given length starting at (x, y): a line with short
        /// vertical end marks and the distance printed as a label.
        /// </summary>
        private void YcUt(xAkU.PAk1 graphics, double x, double y, double distance) {
            global::Quaratia.Geometry.Vector2D end;
            // Both ends go through RASI with the graphics. The far end is at x + distance - 1, so
            // a distance of 10 from x = 5 ends at 14, covering 10 units inclusively.
            global::Quaratia.Geometry.Vector2D start = eAZd.PAZt.RASI(new global::Quaratia.Geometry.Vector2D(x, y), graphics);
            end = eAZd.PAZt.RASI(new global::Quaratia.Geometry.Vector2D((x+(distance-1)), y), graphics);
            {
                System.IDisposable scope = default;
                double lineY;
                global::Geometry.Rect labelBounds;

                scope = vcOf(graphics, false);
                try {
                    // lineY comes from the converted start, and the end marks drawn below span
                    // from lineY - 3 to lineY + 4.
                    lineY = start.Y;

                    // With an odd pen width a fractional y is floored, e.g. 40.5 becomes 40, while
                    // a whole y is left as is.
                    if(global::Utilities.Numerics.NumericExtensions.IsOdd(mcFJ().Width)) {
                        if(!global::Utilities.Numerics.NumericExtensions.IsZero((lineY%1), 1E-05))
                            lineY = System.Math.Floor(lineY);
                    }

                    // draw left terminal
                    graphics.GFgX(mcFJ(), start.X, (lineY-3), start.X, lineY+3+1);
                    // draw right terminal
                    graphics.GFgX(mcFJ(), end.X, (lineY-3), end.X, lineY+3+1);
                    // draw the connection line
                    graphics.GFgX(mcFJ(), start.X, lineY, end.X, lineY);
                    // draw the label
                    labelBounds = new global::Geometry.Rect(((start.X+end.X)/2.0d)-10, lineY-20, 1000, 30);
                    // The label prints the distance as passed in, before any RASI conversion. It
                    // is formatted with the invariant culture, so a fraction uses a period. Its
                    // box starts 10 left of the midpoint and 20 above the line.
                    graphics.PFgp(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", distance), B12G.C123.v128().iUY9(), LcFp(), labelBounds);
                }
                finally {
                    if ((scope!=null))
                        scope.Dispose();
                }
            }
        }
        /// <summary>
        /// Vertical counterpart of YcUt: the end marks run across the line from lineX - 3 to lineX
        /// + 4, the far end sits at y + distance - 1, and the label box starts 10 to the right of
        /// the line and 6 above the midpoint.
        /// </summary>
        private void WcUd(xAkU.PAk1 graphics, double x, double y, double distance) {
            global::Quaratia.Geometry.Vector2D end;
            double lineX;
            global::Geometry.Rect labelBounds;

            global::Quaratia.Geometry.Vector2D start = eAZd.PAZt.RASI(new global::Quaratia.Geometry.Vector2D(x, y), graphics);
            end = eAZd.PAZt.RASI(new global::Quaratia.Geometry.Vector2D(x, ((y+distance)-1)), graphics);
            {
                System.IDisposable scope = default;

                scope = vcOf(graphics, false);
                try {
                    lineX = start.X;
                    // The same odd-width flooring as in YcUt, applied here to x.
                    if((global::Utilities.Numerics.NumericExtensions.IsOdd(mcFJ().Width) && !global::Utilities.Numerics.NumericExtensions.IsZero((lineX%1), 1E-05)))
                        lineX = System.Math.Floor(lineX);

                    // draw top terminal
                    graphics.GFgX(mcFJ(), (lineX-3), start.Y, lineX+3+1, start.Y);
                    // draw bottom terminal
                    graphics.GFgX(mcFJ(), (lineX-3), end.Y, lineX+3+1, end.Y);
                    // draw the connection line
                    graphics.GFgX(mcFJ(), lineX, start.Y, lineX, end.Y);
                    // draw the label
                    labelBounds = new global::Geometry.Rect(lineX+10, ((start.Y+end.Y)/2.0d)-6, 1000, 30);
                    graphics.PFgp(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", distance), B12G.C123.v128().iUY9(), LcFp(), labelBounds);
                }
                finally {
                    if ((scope!=null))
                        scope.Dispose();
                }
            }
        }

        /// <summary>
        /// Outlines the diagram's fixed size with a 1-wide pen. It is skipped when hcbh() holds,
        /// when Diagram is not a ByMI, or when its dyMB() settings fit to content.
        /// </summary>
        private void ecUm(xAkU.PAk1 graphics) {
            SyMy.ByMI diagram;
            if (hcbh())
                return;

            diagram = (Diagram as SyMy.ByMI);
            if((diagram==null || diagram.dyMB().FitToContent))
                return;

            global::Geometry.Rect size = diagram.dyMB().Size.ToRect();
            graphics.nFgu(AxShape.AxLinePen.sAnr(KABK.fABu.KA3L(), 1), AAfl.ShapePath.CreateRectangle(size.WA5K(false), 1, Diagram.rFrX().BoxModel));
        }

        private void DcUh(cyNs.RenderContext context, System.Collections.Generic.ICollection<eI6b.FI6j> extraObjects, bool option) {
            xAkU.PAk1 graphics = context.GetRenderModel().pFgw();
            System.Collections.Generic.List<Quaratia.DocumentModel.Objects.IEditContainer> containers = xcLL();
            zVPW.PVPe<global::Geometry.Rect> regions = eVaz.mVap.hVCN<global::Geometry.Rect>(graphics.KFgb());
            // When TcbS() holds and either jcjX() is zcbQ() or vcHk() is false, each panel diagram
            // of zcbQ() that passes dcFo is rendered first with the last flag false, then rcbX()
            // with the flag from Acsx(). Otherwise the objects from Qc9M() go through a single
            // RcUQ pass.
            if(TcbS() && (jcjX() == zcbQ() || !vcHk())) {
                {
                    System.Collections.Generic.IEnumerator<SyMy.ByMI> panels = eVaz.mVap.CVkx<SyMy.ByMI>(zcbQ().PanelDiagrams, new LVaf.gVah<SyMy.ByMI, bool>(dcFo)).GetEnumerator();
                    try {
                        while (panels.MoveNext()) {
                            SyMy.ByMI panelDiagram = panels.Current;
                            IcUo(context, panelDiagram, regions, containers, extraObjects, false);
                        }
                    }
                    finally {
                        if ((panels!=null))
                            panels.Dispose();
                    }
                }

                IcUo(context, rcbX(), regions, containers, extraObjects, Acsx());
            }else
                RcUQ(context, Qc9M(), regions, containers, extraObjects);

            // tcU7 runs last, on a fresh empty sorted dictionary.
            tcU7(graphics, new System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<ecly.jclI>>());
        }
        /// <summary>
        /// True only when CcTX() is false, at least one of rcsP() and AcsC() holds, and Ucjn()
        /// returns non-null.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private bool Acsx() {
            if (CcTX())
                return false;

            if (!rcsP() && !AcsC())
                return false;

            return (Ucjn() != null);
        }

        private void RcUQ(cyNs.RenderContext context, System.Collections.Generic.IEnumerable<eI6b.FI6j> objects, zVPW.PVPe<global::Geometry.Rect> regions, System.Collections.Generic.List<Quaratia.DocumentModel.Objects.IEditContainer> containers, System.Collections.Generic.ICollection<eI6b.FI6j> extraObjects) {
            // Only objects intersecting a region, with containers passed along, are kept.
            // extraObjects are added afterwards without that test, so they render even outside the
            // regions.
            System.Collections.Generic.IEnumerable<eI6b.FI6j> visible = eIpl.DiagramObjectExtensions.ObjectsIntersecting(objects, regions, containers, null);
            zVPW.PVPe<eI6b.FI6j> toRender = eVaz.mVap.hVCN<eI6b.FI6j>(visible);
            if((extraObjects!=null))
                toRender.Add(extraObjects);

            {
                System.Collections.Generic.IEnumerator<eI6b.FI6j> items = toRender.GetEnumerator();
                try {
                    while (items.MoveNext()) {
                        eI6b.FI6j item = items.Current;
                        Quaratia.DocumentModel.Objects.IEditContainer container = (item as Quaratia.DocumentModel.Objects.IEditContainer);
                        // A container object listed in containers gets hL6Z with its bounds before
                        // the object itself is rendered through xcUf; all other objects skip that
                        // step.
                        if((container!=null && containers.Contains(container))) {
                            global::Geometry.Rect containerBounds = container.mL6S();
                            // When Acsx() holds, the bounds of a DynamicPanel or ByMI container
                            // are adjusted by zAZk with PcTR(). Acsx() is evaluated again for
                            // every such container.
                            if(Acsx()) {
                                if(((container is Quaratia.DocumentModel.Objects.DynamicPanel) || (container is SyMy.ByMI)))
                                    containerBounds = eAZd.PAZt.zAZk(containerBounds, PcTR(), true);
                            }
                            container.hL6Z(context, containerBounds);
                        }
                        xcUf(item, context);
                    }
                }
                finally {
                    if ((items!=null))
                        items.Dispose();
                }
            }
        }
        /// <summary>
        /// Both parameters are typed object and cast, so anything other than an FI6j item and a
        /// RenderContext context throws InvalidCastException. The scope from iAZm, built from the
        /// parent model and the item's FLRY(null) with NaN for both numbers, is disposed after uI51
        /// returns or throws.
        /// </summary>
        private static void xcUf(object item, object context) {
            using (eAZd.PAZt.iAZm(((cyNs.RenderContext)context).GetParentModel(), ((eI6b.FI6j)item).FLRY(null), double.NaN, double.NaN))
                ((eI6b.FI6j)item).uI51(((cyNs.RenderContext)context), false);
        }
        /// <summary>
        /// gcUk fills a sorted dictionary of item lists keyed by int, and each item yielded by
        /// Visible over it is drawn with KLZy, in the order Visible yields them.
        /// </summary>
        private void ocUv(xAkU.PAk1 graphics) {
            System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<ecly.jclI>> layers = new System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<ecly.jclI>>();
            gcUk(graphics, layers);
            foreach (ecly.jclI item in QcKz.KcKp.Visible(layers)) {
                item.KLZy(graphics);
            }
        }
    }
}
