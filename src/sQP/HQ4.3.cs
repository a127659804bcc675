/*
 * Paints a grid-style diagram editor surface in two passes. The background pass clears to a
 * computed color and draws adaptive guides. Unless lGt9() holds, it then draws a tiled stripe
 * image or a tiled grid image, and optionally calls qGVr. The foreground pass shades everything
 * outside VGV2's visible area. Stripe and grid tiles are cached in KGzK and kGzo, each built on
 * first use. When lGt9() is true, the guide painters save the graphics state, apply a transform
 * scaled by eO7u / xGCy(), and restore it before returning.
 */
using System;
using System.Collections.Generic;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// True only when MGta() holds and xGCy() is at least 0.45; for example, 0.4 makes
        /// PaintBackgroundColor fall back to the grid.
        /// </summary>
        private bool CanPaintStripes
        {
            get
            {
                if (!MGta())
                    return false;
                return xGCy() >= 0.45;
            }
        }

        /// <summary>
        /// Paints only when background styles are on and the diagram is an XIe.CIr, drawing through
        /// the graphics that ApplyDesignColorTransform returns.
        /// </summary>
        private void PaintBackgroundsStylesAndImage(lrbk.FrbA g)
        {
            if (!ShowBackgroundStyles)
                return;

            var repeaterDiagram = Diagram as XIe.CIr;
            if (repeaterDiagram == null)
                return;

            // Paint background
            var background = ApplyDesignColorTransform(g);
            using (eGVt(background, true))
            {
                repeaterDiagram.Repeater.PaintBackground(background,
                    WGb9().hYZf() / xGCy(), true, true);
            }
        }

        /// <summary>
        /// Clear runs first so every later layer draws over the background color. Returning on
        /// lGt9() skips tGHd, the stripes or grid, and qGVr. Stripes take priority over the grid.
        /// </summary>
        private void PaintBackgroundColor(object sender, N7s.v7P e)
        {
            var g = e.OqSN();
            g.Clear(GetBackgroundColor());

            PaintAdaptiveGuides(g, true);

            if (lGt9())
                return;

            tGHd(g);

            if (CanPaintStripes)
            {
                PaintStripes(g);
            }
            else if (ShowGrid)
            {
                PaintGrid(g);
            }

            if (!yOrN)
                return;

            using (eGVt(g, true))
            {
                qGVr(g);
            }
        }

        /// <summary>
        /// Shades the strips of the guide bounds that fall outside the adaptive artboard, with
        /// left, right and top strips chosen by pass. In the background pass the top strip is never
        /// filled. The left strip is filled only for a centered layout with no artboard height, and
        /// the right strip only when there is no artboard height.
        /// </summary>
        private void PaintAdaptiveGuides(lrbk.FrbA g, bool isBackgroundPass)
        {
            if (Diagram == null || !ShowAdaptiveGuides)
                return;
            if (PGtQ() || MGta())
                return;

            using (eGVt(g, true))
            {
                var adaptiveArtboardSize = GetAdaptiveArtboardSize();
                var artboardWidth = adaptiveArtboardSize.Width;
                var hasArtboardHeight = adaptiveArtboardSize.Height > 0d;

                var color = tGVY() > 0.8
                    ? XrKJ.WrKo.rnQO(419430400)
                    : XrKJ.WrKo.rnQO(704643071);
                var brush = color.mnQn();
                var bounds = oGCf();

                Brbv.Jrbh state = null;
                // Remaps bounds so the location becomes TO7R / eO7u and the size is scaled by
                // xGCy() / eO7u, matching the transform just applied; the saved state is restored
                // at the end.
                if (lGt9())
                {
                    state = g.Save();
                    g.NFQp(eO7u / xGCy(), eO7u / xGCy());
                    g.jFQu(-TO7R / eO7u + bounds.Location * xGCy() / eO7u);
                    var location = TO7R / eO7u;
                    var scaledBounds = bounds * xGCy() / eO7u;
                    bounds = new DrxM.prxs(location, scaledBounds.Size);
                }

                double topHeight = 0d;
                // A negative Y means the bounds reach above the origin. For Y = -40 the top strip
                // is 40 tall, and the side strips start 40 lower and are 40 shorter so they do not
                // overlap it.
                if (bounds.Y < 0d)
                {
                    var topArea = new DrxM.prxs(bounds.X, bounds.Y, bounds.Width, -bounds.Y);
                    topHeight = topArea.Height;
                    if (!isBackgroundPass)
                        g.FFQD(brush, topArea);
                }

                var isCentered = Diagram.IFbu().dnSp().Value == Quaratia.Platform.LayoutAlignment.Center;

                // Outside the background pass, an artboard height always enables the left strip.
                // Otherwise a centered layout paints it only in the background pass without a
                // height, and a non-centered layout paints it only outside the background pass.
                bool paintLeft;
                if (!isBackgroundPass && hasArtboardHeight)
                    paintLeft = true;
                else if (isCentered)
                    paintLeft = isBackgroundPass && !hasArtboardHeight;
                else
                    paintLeft = !isBackgroundPass;

                if (paintLeft && bounds.X < 0d)
                {
                    var leftArea = new DrxM.prxs(bounds.X, bounds.Y + topHeight, -bounds.X, bounds.Height - topHeight);
                    g.FFQD(brush, leftArea);
                }

                var paintRight = isBackgroundPass ? !hasArtboardHeight : hasArtboardHeight;
                // The right strip starts at the artboard width; a width of 375 with bounds.Right
                // at 1000 gives a strip 625 wide.
                if (paintRight && artboardWidth > 0d && bounds.Right > artboardWidth)
                {
                    var rightArea = new DrxM.prxs(artboardWidth, bounds.Y + topHeight, bounds.Right - artboardWidth, bounds.Height - topHeight);
                    g.FFQD(brush, rightArea);
                }

                if (lGt9() && state != null)
                    g.MF5f(state);
            }
        }

        /// <summary>
        /// Returns xrnm.wrnp.ncIT unless Client.sFYo() is a K95.f9F. When a current adaptive view
        /// exists and egiC() holds, that view's width and height replace the diagram size.
        /// </summary>
        public xrnm.wrnp GetAdaptiveArtboardSize()
        {
            if (!(Client.sFYo() is K95.f9F))
                return xrnm.wrnp.ncIT;

            var size = Diagram != null
                ? N9O.N97.hgRl(Diagram).Size
                : xrnm.wrnp.ncIT;

            var adaptiveView = Client.bF35().CurrentAdaptiveView;
            if (adaptiveView != null && N9O.N97.hgRl(Diagram).egiC())
            {
                size.Width = adaptiveView.Width;
                size.Height = adaptiveView.Height;
            }

            return size;
        }

        /// <summary>
        /// Checked in order: MGta() gives the hOX.TOf color, missing styles or diagram give WnfR(),
        /// and a page reads its background through vg3X(). A transparent background also gives
        /// WnfR(). When pG0I() holds, the color is adjusted by the diagram's saturation.
        /// </summary>
        private XrKJ.WrKo GetBackgroundColor()
        {
            if (MGta())
                return hOX.TOf.Uqam().kqAt();

            if (!ShowBackgroundStyles || Diagram == null)
                return XrKJ.WrKo.WnfR();

            var page = Diagram as E9l.U9j;
            GrVi.drVX background = page != null
                ? page.vg3X().xFbp()
                : Diagram.xFbp();

            if (background.IsTransparent)
                return XrKJ.WrKo.WnfR();

            if (!pG0I())
                return background.Color;

            return background.Color.hnQI(Gryj.sryw.ColorSaturation(Diagram.e2zf()));
        }

        private void PaintForeground(object sender, N7s.v7P e)
        {
            PaintGuides(e.OqSN());
        }

        private void PaintGuides(lrbk.FrbA g)
        {
            if (mGtV())
                return;
            if (!gG8t())
                return;

            Brbv.Jrbh state = null;
            if (lGt9())
            {
                state = g.Save();
                // Here the translation is applied before the scale, the reverse of the order in
                // PaintAdaptiveGuides.
                g.jFQu(-TO7R + oGCf().Location * xGCy());
                g.NFQp(eO7u / xGCy(), eO7u / xGCy());
            }

            var visibleArea = VGV2(true);
            FillOutsideArea(g, visibleArea);

            if (lGt9() && state != null)
                g.MF5f(state);
        }

        /// <summary>
        /// Builds four non-overlapping bands inside xG07() around area. With xG07() at
        /// (0,0,1000,800) and area at (100,50,600,500), the top band is 50 tall and the bottom band
        /// starts at 550 and is 250 tall. The left band is 100 wide and the right band starts at
        /// 700 and is 300 wide. Math.Max clamps each band to zero when area reaches past xG07().
        /// </summary>
        private void FillOutsideArea(lrbk.FrbA g, DrxM.prxs area)
        {
            var topArea = xG07();
            topArea.Height = Math.Max(0d, area.Top - topArea.Top);

            var bottomArea = xG07();
            bottomArea.Y = Math.Min(bottomArea.Bottom, area.Bottom);
            bottomArea.Height = Math.Max(0d, xG07().Bottom - area.Bottom);

            var leftArea = new DrxM.prxs(topArea.X, topArea.Bottom, Math.Max(0d, area.X - topArea.X), area.Height);
            var rightArea = new DrxM.prxs(area.Right, topArea.Bottom, Math.Max(0d, xG07().Right - area.Right), area.Height);

            var brush = tGVY() > 0.8
                ? new FrKM.ErKs(XrKJ.WrKo.rnQO(536870912))
                : new FrKM.ErKs(XrKJ.WrKo.rnQO(1358954495));

            g.FFQD((PrKP.xrK4)brush, topArea);
            g.FFQD((PrKP.xrK4)brush, bottomArea);
            g.FFQD((PrKP.xrK4)brush, leftArea);
            g.FFQD((PrKP.xrK4)brush, rightArea);
        }

        public void OnDirtyBackgroundColor() => qGVy();

        /// <summary>
        /// Returns g unchanged unless pG0I() holds.
        /// </summary>
        private lrbk.FrbA ApplyDesignColorTransform(lrbk.FrbA g)
        {
            if (!pG0I())
                return g;
            return qrnZ.BrnB.YcIM(g, Diagram.e2zf(), true);
        }

        private void PaintGrid(lrbk.FrbA g)
        {
            // The grid tile is built before the emptiness checks, so it exists after the first
            // call even if nothing is painted.
            if (kGzo == null)
                IGHV();

            var renderingArea = Host.hYZf();
            if (renderingArea.IsEmpty(false))
                return;

            if (!ShowGrid)
                return;

            var gridSize = GridSize;
            if (gridSize.IsEmpty())
                return;

            PaintTiledImage(g, kGzo);
        }

        /// <summary>
        /// Tiles image over the clip bounds from gF5Z(), using those bounds divided by xGCy() as
        /// the source rectangle.
        /// </summary>
        private void PaintTiledImage(lrbk.FrbA g, BrbP.Jrb4 image)
        {
            var bounds = g.gF5Z();
            var scaledBounds = bounds / xGCy();
            var attributes = default(xrVg.YrVS);
            attributes.Ynvv = Orkk.AlignmentPair.Default;
            attributes.AnvB = Quaratia.Platform.ImageRepeat.Repeat;
            lrVk.hrVA.YnXB(g, image, scaledBounds, bounds, attributes);
        }

        private void PaintStripes(lrbk.FrbA g)
        {
            // Built on the first call and reused by every later call.
            if (KGzK == null)
                KGzK = GetRepeatingImagesBackground();

            var renderingArea = Host.hYZf();
            if (renderingArea.IsEmpty(false))
                return;

            if (MGta())
                PaintTiledImage(g, KGzK);
        }

        private BrbP.Jrb4 GetRepeatingImagesBackground()
        {
            int repeatAcrossCount = 10, squareWidth = 1;
            var tileSize = new xrnm.wrnp(repeatAcrossCount * squareWidth, repeatAcrossCount * squareWidth);

            var renderingArea = Host.hYZf();
            // Halves the host size and divides it by xGCy() before fitting it to the 10-by-10
            // tile.
            var halfSize = renderingArea.Size / (2d * xGCy());
            halfSize = halfSize.BcI1(tileSize);
            var characteristics = halfSize.EcIn(tileSize);

            // The side is the smaller characteristic dimension but never below 700, and the image
            // pixel size is that side times xGCy().
            var side = global::MathUtilities.MathExtensions.Max(global::MathUtilities.MathExtensions.Min(characteristics.Width, characteristics.Height), 700d);
            var sizableF = new xrnm.wrnp(side, side);

            using (var image = B7o.O78.oqyr().dFWL(sizableF * xGCy(), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out var graphics, false, true))
            {
                // Render to image
                using (eGVt(graphics, true))
                {
                    PaintImageInImage(graphics, new DrxM.prxs(0d, 0d, sizableF.Width, sizableF.Height), squareWidth,
                        repeatAcrossCount);
                }

                // The drawing graphics is disposed before Hq9J converts the image, and the image
                // itself is disposed by the using block after the result is built.
                graphics.Dispose();
                return U75.t7F.Hq9J(image);
            }
        }

        /// <summary>
        /// Lays out a diagonal dot pattern. Columns run right to left from Width - squareWidth, and
        /// each column places points every repeatAcrossCount * squareWidth down from startY. startY
        /// moves down by one squareWidth per column and wraps after repeatAcrossCount columns. With
        /// squareWidth 1 and count 10, column 699 uses y = 0, 10, 20 and column 698 uses 1, 11, 21,
        /// while column 689 starts at 0 again.
        /// </summary>
        private void PaintImageInImage(lrbk.FrbA gfx, DrxM.prxs bounds, int squareWidth, int repeatAcrossCount)
        {
            var state = new sr();
            state.gfx = gfx;
            state.squareWidth = squareWidth;

            var list = new List<irxv.srxh>();
            double x = bounds.Width - state.squareWidth;
            double startY = bounds.Y;
            while (x >= bounds.X)
            {
                double y = startY;
                while (y <= bounds.Bottom)
                {
                    list.Add(new irxv.srxh(x, y));
                    y = y + repeatAcrossCount * state.squareWidth;
                }

                startY = startY + state.squareWidth;
                if (startY - bounds.Y >= repeatAcrossCount * state.squareWidth)
                    startY = bounds.Y;
                x = x - state.squareWidth;
            }

            irxv.srxh[] array = list.ToArray();
            // Converts the collected points from Page to World coordinates in place before they
            // are drawn.
            state.gfx.MFQg(Quaratia.Platform.Drawing.AxCoordinateSpace.Page, Quaratia.Platform.Drawing.AxCoordinateSpace.World, array);

            using (eGVt(state.gfx, false))
            {
                var color = XrKJ.WrKo.QnQG(4291809231u);
                state.brush = color.mnQn();
                // Runs state.fdw once per point, with the brush stored on state.
                FHt.jHD.y21F<irxv.srxh>(array, new Action<irxv.srxh>(state.fdw));
            }
        }
    }
}
