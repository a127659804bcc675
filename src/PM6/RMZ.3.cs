/*
 * Paints background layers around a diagram: translucent bands over area outside the page or
 * adaptive view, a mask around a frame, tiled grid and hatch images, and items that are not in
 * Selection. The two tile images are built on first use into hywg and iywP. Each is rendered into
 * an offscreen bitmap sized by BMAA(), then repeated over the current clip by aMNx. When mMzW() is
 * true, painters save the graphics state, apply a scale and translation, and restore it
 * afterwards. Grid and hatch geometry is gathered as page-unit points, converted to world units,
 * then drawn inside EnterContext(graphics, false).
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace PM6 {
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList {
        /// <summary>
        /// Shades the parts of the aMjO() bounds that lie above y = 0, left of x = 0 and right of
        /// the EMNW() width, all with one brush. Example: bounds (-50,-20,400,300) with page width
        /// 300 give a top band (-50,-20,400,20), a left band (-50,0,50,280) and a right band
        /// (300,0,50,280).
        /// </summary>
        private void EMNm(Ix7j.jx7C graphics, bool skipTop) {
            if (Object.ReferenceEquals(Diagram, null)) {
                return;
            }

            // FMzQ() also switches MMNB to its own color and gates the hatch tile in MMNa, so the
            // guides give way to that mode.
            if (!ShowAdaptiveGuides || NMzu() || FMzQ()) {
                return;
            }

            using (IDisposable drawGuides = EnterContext(graphics, true)) {
                var size = EMNW();
                double pageWidth = size.Width;
                // A non-adaptive client makes EMNW() return SizeD.Zero, so hasHeight is false and
                // pageWidth is 0, which disables the right band entirely.
                var hasHeight = size.Height > 0.0;
                // The brush switches between two fixed colors depending on whether OMNV() exceeds
                // 0.8, the same test EMNq uses.
                var color = !(OMNV() > 0.8) ? nxAg.NxAU.Um7f(0x29FFFFFF) : nxAg.NxAU.Um7f(0x19000000);
                var drawBrush = color.Pm7S();
                gxqi.Qxqy bounds = aMjO();

                gxqi.Qxqy topArea;
                gxqi.Qxqy leftArea;
                Qx74.Nx7L savedState = null;
                // With mMzW() true, the graphics is scaled by ryhL / BMAA() and translated. bounds
                // is rebuilt at cyMw / ryhL with its size rescaled by BMAA() / ryhL, so the band
                // arithmetic below runs in that transformed space.
                if (mMzW()) {
                    savedState = graphics.Save();
                    graphics.LCxJ(ryhL / BMAA(), ryhL / BMAA());
                    graphics.BCxN(-cyMw / ryhL + bounds.Location * BMAA() / ryhL);
                    var location = cyMw / ryhL;
                    var scaled = bounds * BMAA() / ryhL;
                    bounds = new gxqi.Qxqy(location, scaled.Size);
                }

                var topHeight = 0.0;
                if (bounds.Y < 0) {
                    topArea = new gxqi.Qxqy(bounds.X, bounds.Y, bounds.Width, -bounds.Y);
                    // topHeight is kept even when skipTop suppresses the top band, so the side
                    // bands still start below it and never overlap it.
                    topHeight = topArea.Height;
                    if (!skipTop) {
                        graphics.tCym(drawBrush, topArea);
                    }
                }

                bool centered = Diagram.aCcJ().qmkI().Value == LayoutAlignment.Center;
                // With skipTop false, the left band is drawn when there is a height or the
                // alignment is not centered. With skipTop true, it is drawn only when centered and
                // there is no height.
                bool shadeLeft = (!skipTop & hasHeight) || (!centered & !skipTop) || (centered & skipTop & !hasHeight);
                if (shadeLeft && bounds.X < 0) {
                    leftArea = new gxqi.Qxqy(bounds.X, bounds.Y + topHeight, -bounds.X, bounds.Height - topHeight);
                    graphics.tCym(drawBrush, leftArea);
                }

                // With skipTop false the right band needs a positive height, and with skipTop true
                // it needs no height. In both cases the positive pageWidth check must also pass.
                bool shadeRight = (!skipTop & hasHeight) || (skipTop & !hasHeight);
                if (shadeRight && pageWidth > 0.0 && bounds.Right > pageWidth) {
                    var rightArea = new gxqi.Qxqy(pageWidth, bounds.Y + topHeight, bounds.Right - pageWidth, bounds.Height - topHeight);
                    graphics.tCym(drawBrush, rightArea);
                }

                if (mMzW()) {
                    if (savedState != null) {
                        graphics.kCyG(savedState);
                    }
                }
            }
        }

        /// <summary>
        /// Returns SizeD.Zero unless Client.cCAx() is a dFt.oFv. Otherwise it takes the size of
        /// X0xG(Diagram) and replaces both dimensions with the current adaptive view's when such a
        /// view exists and W0is() holds.
        /// </summary>
        public global::Quaratia.SizeD EMNW() {
            if (!(Client.cCAx() is dFt.oFv)) {
                return global::Quaratia.SizeD.Zero;
            }

            global::Quaratia.SizeD size = Diagram != null ? RFO.SF0.X0xG(Diagram).Size : global::Quaratia.SizeD.Zero;
            var currentAdaptiveView = Client.rCA5().CurrentAdaptiveView;
            if (currentAdaptiveView != null && RFO.SF0.X0xG(Diagram).W0is()) {
                size.Width = currentAdaptiveView.Width;
                size.Height = currentAdaptiveView.Height;
            }

            return size;
        }


        /// <summary>
        /// Resolves the background color in order: FMzQ() wins with avcn().OvIx(). Hidden
        /// background styles, a null Diagram or a transparent style give gmHA(). A page reads its
        /// style through h0gM() instead of itself. The style color is adjusted by nm7U with a
        /// saturation from Diagram.i0wY() only when IsOwnerEnabled().
        /// </summary>
        private nxAg.NxAU MMNB() {
            if (FMzQ()) { 
                return norratra.HtN.avcn().OvIx();
            }

            if (!ShowBackgroundStyles) {
                return nxAg.NxAU.gmHA();
            }

            if (Object.ReferenceEquals(Diagram, null)) {
                return nxAg.NxAU.gmHA();
            }

            var page = Diagram as OYs.oFz;
            GxQJ.NxQk backgroundStyle = page != null ? page.h0gM().BCFz() : Diagram.BCFz();
            if (backgroundStyle.IsTransparent) {
                return nxAg.NxAU.gmHA();
            }

            if (!IsOwnerEnabled()) {
                return backgroundStyle.Color;
            }

            nxAg.NxAU color = backgroundStyle.Color;
            color = color.nm7U(Xxsz.fxsm.ColorSaturation(Diagram.i0wY()));
            return color;
        }

        /// <summary>
        /// Forwards the graphics carried by the event arguments to YMNu.
        /// </summary>
        void dMNJ(object sender, rvy.pvb e) {
            YMNu(e.uvkq());
        }

        /// <summary>
        /// Exits when BMzE() is true or AML7() is false. Unlike EMNm, this translates before
        /// scaling, and its offset -cyMw + location * BMAA() is not divided by ryhL.
        /// </summary>
        private void YMNu(Ix7j.jx7C graphics) {
            if (BMzE()) {
                return;
            }

            if (!AML7()) {
                return;
            }

            Qx74.Nx7L savedState = null;
            if (mMzW()) {
                savedState = graphics.Save();
                graphics.BCxN(-cyMw + aMjO().Location * BMAA());
                graphics.LCxJ(ryhL / BMAA(), ryhL / BMAA());
            }

            gxqi.Qxqy frame = RMN9(true);
            EMNq(graphics, frame);

            if (mMzW() && savedState != null) {
                graphics.kCyG(savedState);
            }
        }

        /// <summary>
        /// Fills the four bands of PMXo() outside frame. Example: PMXo() (0,0,1000,800) and frame
        /// (100,50,600,500) give above (0,0,1000,50), below (0,550,1000,250), left (0,50,100,500)
        /// and right (700,50,300,500). Any band whose frame edge lies past PMXo() is clamped to
        /// zero size.
        /// </summary>
        private void EMNq(Ix7j.jx7C graphics, gxqi.Qxqy frame) {
            var above = PMXo();
            above.Height = Math.Max(0.0, frame.Top - above.Top);
            var below = PMXo();
            below.Y = Math.Min(below.Bottom, frame.Bottom);
            // PMXo() is read again because moving below.Y has already shifted below.Bottom.
            below.Height = Math.Max(0.0, PMXo().Bottom - frame.Bottom);
            gxqi.Qxqy left = new gxqi.Qxqy(above.X, above.Bottom, Math.Max(0.0, frame.X - above.X), frame.Height);
            gxqi.Qxqy right = new gxqi.Qxqy(frame.Right, above.Bottom, Math.Max(0.0, PMXo().Right - frame.Right), frame.Height);
            var color = !(OMNV() > 0.8) ? nxAg.NxAU.tmV8() : nxAg.NxAU.GmV7();
            yxAb.GxAR brush = color.Pm7S();
            graphics.tCym(brush, above);
            graphics.tCym(brush, below);
            graphics.tCym(brush, left);
            graphics.tCym(brush, right);
        }

        public void aMN4() {
            XMNA();
        }

        /// <summary>
        /// Returns a wrapped graphics from LWuE when IsOwnerEnabled(), otherwise the same instance,
        /// so callers must draw on the returned value.
        /// </summary>
        private Ix7j.jx7C FMNO(Ix7j.jx7C graphics) {
            if (IsOwnerEnabled()) {
                return ixuW.hxuD.LWuE(graphics, Diagram.i0wY(), true);
            }

            return graphics;
        }

        /// <summary>
        /// The grid tile is built before the visibility, ShowGrid and GridSize checks, so the first
        /// call builds it even when nothing is drawn. Later calls reuse hywg unchanged.
        /// </summary>
        private void AMNR(Ix7j.jx7C graphics) {
            if (hywg == null) {
                QMNP();
            }

            gxqi.Qxqy visibleRect = Host.ss2q();
            if (visibleRect.IsEmpty(false)) {
                return;
            }

            if (!ShowGrid) {
                return;
            }

            global::Quaratia.SizeD size = GridSize;
            if (size.IsEmpty()) {
                return;
            }

            aMNx(graphics, hywg);
        }

        /// <summary>
        /// The clip from dCyR() divided by BMAA() becomes the target rectangle, and the tile is
        /// repeated across it.
        /// </summary>
        private void aMNx(Ix7j.jx7C graphics, ox7b.IImage tile) {
            gxqi.Qxqy clip = graphics.dCyR();
            gxqi.Qxqy target = clip / BMAA();
            XxQT.oxQG texturePaint = default(XxQT.oxQG);
            texturePaint.zm6D = kxTj.XxTC.Default;
            texturePaint.sm6o = ImageRepeat.Repeat;
            exQj.dxQC.rmro(graphics, tile, target, clip, texturePaint);
        }

        /// <summary>
        /// Builds iywP once, then draws it only when the visible rectangle is non-empty and FMzQ()
        /// is true.
        /// </summary>
        private void MMNa(Ix7j.jx7C graphics) {
            if (iywP == null) {
                iywP = QMNi();
            }

            gxqi.Qxqy visibleRect = Host.ss2q();
            if (visibleRect.IsEmpty(false)) {
                return;
            }

            if (!FMzQ()) {
                return;
            }

            aMNx(graphics, iywP);
        }

        /// <summary>
        /// Example: the tile is 10x10 units. A 2000x1200 visible area at BMAA() 1 halves to
        /// 1000x600, already multiples of 10. The smaller side, 600, is raised to the 700 floor,
        /// giving a 700x700 bitmap scaled by BMAA().
        /// </summary>
        private ox7b.IImage QMNi() {
            int spacing = 10;
            int squareWidth = 1;
            var tileSize = new global::Quaratia.SizeD(spacing * squareWidth, spacing * squareWidth);
            var visibleRect = Host.ss2q();
            global::Quaratia.SizeD gridSize = visibleRect.Size / (2.0 * BMAA());
            gridSize = gridSize.Snap(tileSize);
            global::Quaratia.SizeD cells = gridSize.Max(tileSize);
            var side = global::Shared.Numerics.NumberExtensions.Max(global::Shared.Numerics.NumberExtensions.Min(cells.Width, cells.Height), 700.0);
            var bitmapSize = new global::Quaratia.SizeD(side, side);
            using (ox7b.IImage bitmap = AppRuntime.AppHost.DebugConsole.iCx8(bitmapSize * BMAA(), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out var graphics, false, true)) {
                using (IDisposable disabled = EnterContext(graphics, true)) {
                    JMNg(graphics, new gxqi.Qxqy(0.0, 0.0, bitmapSize.Width, bitmapSize.Height), squareWidth, spacing);
                }

                // The drawing surface from iCx8 is released before tvCF converts the bitmap, and
                // the bitmap is released afterwards by its using block.
                graphics.Dispose();
                return lvt.gvv.tvCF(bitmap);
            }
        }

        /// <summary>
        /// Lays out a diagonal hatch of dots. Each column is offset one squareWidth further down
        /// than the column to its right, and the offset wraps after spacing columns.
        /// </summary>
        private void JMNg(Ix7j.jx7C graphics, gxqi.Qxqy bounds, int squareWidth, int spacing) {
            RMZ.sj context = new RMZ.sj();
            context.gfx = graphics;
            context.squareWidth = squareWidth;
            var list = new List<global::Geometry.Vector2D>();
            var start = bounds.Y;
            // Trace with squareWidth 1 and spacing 10: column x = W-1 gets y = 0,10,20…, column
            // W-2 gets y = 1,11…, and after ten columns start returns to bounds.Y.
            for (var x = bounds.Width - context.squareWidth; x >= bounds.X; x -= context.squareWidth) {
                for (var y = start; y <= bounds.Bottom; y += spacing * context.squareWidth) {
                    list.Add(new global::Geometry.Vector2D(x, y));
                }

                start += context.squareWidth;
                if (start - bounds.Y >= spacing * context.squareWidth) {
                    start = bounds.Y;
                }
            }

            var pagePoints = list.ToArray();
            // Points are gathered in page units and converted to world units before drawing inside
            // EnterContext(…, false).
            context.gfx.UCxu(AxCoordinateSpace.Page, AxCoordinateSpace.World, pagePoints);
            using (IDisposable disabled = EnterContext(context.gfx, false)) {
                context.brush = nxAg.NxAU.vm72(0xFFCFCFCF).Pm7S();
                // Each converted point is passed to context.fes, with gfx, squareWidth and brush
                // carried in context.
                Wgh.zgc.IT4E<global::Geometry.Vector2D>(pagePoints, context.fes);
            }
        }

        /// <summary>
        /// Sizes the grid tile like QMNi, but snaps to GridSize with no 700 floor, then caches the
        /// result in hywg.
        /// </summary>
        private void QMNP() {
            var visibleRect = Host.ss2q();
            global::Quaratia.SizeD gridSize = visibleRect.Size / (2.0 * BMAA());
            gridSize = gridSize.Snap(GridSize);
            global::Quaratia.SizeD cells = gridSize.Max(GridSize);
            using (ox7b.IImage bitmap = AppRuntime.AppHost.DebugConsole.iCx8(cells * BMAA(), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out var graphics, false, true)) {
                using (IDisposable disabled = EnterContext(graphics, true)) {
                    fMNk(graphics, new gxqi.Qxqy(0.0, 0.0, cells.Width, cells.Height));
                }

                graphics.Dispose();
                hywg = lvt.gvv.tvCF(bitmap);
            }
        }

        private void fMNk(Ix7j.jx7C graphics, gxqi.Qxqy bounds) {
            RMZ.sk context = new RMZ.sk();
            context.gfx = graphics;
            global::Quaratia.SizeD gridSize = GridSize;
            if (gridSize.IsEmpty()) {
                return;
            }

            var width = GridSize.Width;
            var height = GridSize.Height;
            // Integer truncation rounds left and top toward zero onto grid multiples; QMNP passes
            // bounds at the origin, so both are 0 there.
            var left = (int)(bounds.X / width) * width;
            var top = (int)(bounds.Y / height) * height;
            GridStyle gridStyle = GridStyle;
            // Example: GridSize 10x10 and bounds (0,0,30,20) give x 0,10,20,30 and y 0,10,20,
            // which is 12 dots including the right and bottom edges.
            if (gridStyle == GridStyle.Dots) {
                var list = new List<global::Geometry.Vector2D>();
                for (var x = left; x <= bounds.Right; x += width) {
                    for (var y = top; y <= bounds.Bottom; y += height) {
                        list.Add(new global::Geometry.Vector2D(x, y));
                    }
                }

                var pagePoints = list.ToArray();
                context.gfx.UCxu(AxCoordinateSpace.Page, AxCoordinateSpace.World, pagePoints);
                using (IDisposable disabled = EnterContext(context.gfx, false)) {
                    context.brush = new bxAi.MxAy(GridDotColor);
                    Wgh.zgc.IT4E<global::Geometry.Vector2D>(pagePoints, context.fet);
                }

                return;
            }

            // Grid styles other than Dots and Lines draw nothing.
            if (gridStyle == GridStyle.Lines) {
                wMN3(context.gfx, bounds, width, height, GridLineColor, false);
            }
        }

        private void wMN3(Ix7j.jx7C graphics, gxqi.Qxqy bounds, double cellWidth, double cellHeight, nxAg.NxAU color, bool skipOrigin = false) {
            var left = (int)(bounds.X / cellWidth) * cellWidth;
            var top = (int)(bounds.Y / cellHeight) * cellHeight;
            var list = new List<global::Geometry.Vector2D>();
            for (var x = left; x <= bounds.Right; x += cellWidth) {
                // With skipOrigin true, the line at coordinate 0 (within 1E-05) is skipped; fMNk
                // always passes false.
                if (global::Shared.Numerics.NumberExtensions.IsZero(x, 1E-05) & skipOrigin) {
                    continue;
                }

                list.Add(new global::Geometry.Vector2D(x, bounds.Top));
                list.Add(new global::Geometry.Vector2D(x, bounds.Bottom));
            }

            for (var y = top; y <= bounds.Bottom; y += cellHeight) {
                if (!(global::Shared.Numerics.NumberExtensions.IsZero(y, 1E-05) & skipOrigin)) {
                    list.Add(new global::Geometry.Vector2D(bounds.Left, y));
                    list.Add(new global::Geometry.Vector2D(bounds.Right, y));
                }
            }

            var pagePoints = list.ToArray();
            graphics.UCxu(AxCoordinateSpace.Page, AxCoordinateSpace.World, pagePoints);
            using (IDisposable disabled = EnterContext(graphics, false)) {
                // Points were stored as start/end pairs, so the loop steps by two and draws one
                // 1.0-width segment per pair.
                for (var i = 0; i < pagePoints.Length; i += 2) {
                    var pen = new global::Strokes.StrokePen(color, 1.0);
                    var start = pagePoints[i];
                    var end = pagePoints[i + 1];
                    // Endpoints are rounded away from zero to whole world units after conversion,
                    // so 12.5 becomes 13 and -12.5 becomes -13.
                    graphics.oCyy(pen, global::Shared.Numerics.NumberExtensions.Round(start.X, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(start.Y, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(end.X, 0, MidpointRounding.AwayFromZero), global::Shared.Numerics.NumberExtensions.Round(end.Y, 0, MidpointRounding.AwayFromZero));
                }
            }
        }

        private void nMN1(Ix7j.jx7C graphics) {
            cMjt().oCS9(graphics);
        }

        /// <summary>
        /// Draws only when JMAz() is false and Im6z(syhk, eyhP, 3.0) is false. items is
        /// materialized once by jTqX, so the set difference below reads a fixed list.
        /// </summary>
        internal void BMNK(Ix7j.jx7C graphics, IEnumerable<YJv.oJ2> items) {
            if (!JMAz() && !exQj.dxQC.Im6z(syhk, eyhP, 3.0)) {
                var itemList = Wgh.zgc.jTqX<YJv.oJ2>(items);
                // Without NMr7(), items first pass through BuildSelection before being matched against
                // Selection.
                IEnumerable<YJv.oJ2> source = Object.ReferenceEquals(NMr7(), null) ? LJz.DiagramObjectExtensions.ExceptSet<YJv.oJ2>(BuildSelection(itemList, true, false, false), Selection) : LJz.DiagramObjectExtensions.ExceptSet<YJv.oJ2>(itemList, Selection);
                // Each Layer from ATu5 over source is drawn with BMcr. Then ITqD of the same
                // source goes to xMcp, and both calls pass true.
                foreach (Quaratia.DocumentModel.Objects.Layer hostLayer in Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Layer>(source)) {
                    BMcr(graphics, hostLayer, true);
                }

                xMcp(graphics, Wgh.zgc.ITqD<YJv.oJ2>(source), true);
            }
        }
    }
}
