/*
 * Draws outline overlays and background decorations for a diagram canvas. Object outlines go from
 * Cc18 through Ac12, which gets bounds from Dc1J, applies rotation and clips to any state panel,
 * to Gc1p, which picks a color and strokes the shape; qc14 does the same for a layer. Cc1z is a
 * paint handler that draws interaction highlights and sorted overlay layers, then paints child
 * controls. The background image path in pcUx needs fcim (built lazily by ycUg) and Icid, which
 * ocUN computes in zoomed units along with Gcih; ocUI and RcUy decide when kcOr(null) runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        /// <summary>
        /// Strokes a layer's bounds, 1.5 wide when emphasized and 1 otherwise.
        /// </summary>
        private void qc14(xAkU.PAk1 graphics, Quaratia.DocumentModel.Objects.Layer layer, bool emphasized = false)
        {
            Quaratia.DocumentModel.Objects.DynamicPanel panel;
            // When TryGetStatePanel finds no panel, clip is null, and the C# using statement
            // accepts null and disposes nothing, so the layer is drawn unclipped.
            System.IDisposable clip = !qIpQ.WidgetTreeExtensions.TryGetStatePanel(layer, out panel) ? null :
                eAZd.PAZt.bAZo(graphics, panel.OI4D(), Quaratia.Platform.Drawing.CombineMode.Intersect, default(global::Quaratia.Geometry.Vector2D));
            using (clip)
            {
                global::Geometry.Rect bounds = layer.OI4D();
                // The color checks run in order: a hidden layer that is forced visible gets a
                // color derived with factor 0.25 even if locked; otherwise locked layers get one
                // color and all others the default.
                KABK.fABu color = !layer.YI49() && layer.ForceVisible ? gUig.yUir.zUBD().vUNZ().hAYq(KABK.fABu.GAti(), 0.25) :
                    layer.Locked(true, true) ? gUig.yUir.zUBD().cUN7() : gUig.yUir.zUBD().qUNQ();
                eAZd.PAZt.LASX(graphics, bounds, emphasized ? 1.5 : 1, color, Client.hLn7().BoxModel, false);
            }
        }

        /// <summary>
        /// The preview branch runs only when scFC() is non-null. It outlines only placed connectors
        /// from the flattened layers, each shifted by an offset accumulated through the Dcit chain.
        /// Otherwise non-layer objects are outlined directly and layers are passed to OVRL. Inline
        /// link rectangles are drawn after either branch.
        /// </summary>
        private void Cc18(xAkU.PAk1 graphics, IReadOnlyCollection<eI6b.FI6j> objects, bool preview = false)
        {
            // The state object carries this instance, the graphics and the preview flag; eyn and
            // eyo are filled on first use, so each delegate is created once and reused by later
            // iterations.
            sg state = new sg();
            state.eym = this;
            state.gfx = graphics;
            state.preview = preview;
            // The set is built once and passed to Ac12 so the lock check can test membership
            // without rescanning the collection.
            zVPW.PVPe<eI6b.FI6j> objectSet = eVaz.mVap.hVCN<eI6b.FI6j>(objects);
            if (state.preview && scFC() != null)
            {
                foreach (eI6b.FI6j connector in eIpl.DiagramObjectExtensions.SelectionTypeFilter<Quaratia.DocumentModel.Objects.Connector>(eIpl.DiagramObjectExtensions.Placed(eIpl.DiagramObjectExtensions.FlattenLayers(objects, false))))
                {
                    global::Quaratia.Geometry.Vector2D offset = global::Quaratia.Geometry.Vector2D.Zero;
                    // The offset stays zero unless Dcit is non-null and passes yV7Q.
                    if (Dcit != null && eVaz.mVap.yV7Q<Guid>(Dcit))
                    {
                        SIDp.xID2 diagram = Diagram;
                        // Each id is read as a reference inside the current diagram. Its
                        // LocationInDiagram plus FLRY(diagram) is added, then the walk moves into
                        // that reference's diagram. Two references at (10,0) and (5,5), each with
                        // zero FLRY, give an offset of (15,5).
                        foreach (Guid id in Dcit)
                        {
                            Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference = (Quaratia.DocumentModel.Objects.ReferenceDiagramObject)
                                diagram.DiagramObjects.eyxn(id, false);
                            offset = offset + (reference.LocationInDiagram + reference.FLRY(diagram));
                            diagram = reference.Diagram;
                        }
                    }
                    // Preview is passed as true, so every connector here gets the 1.5 stroke width
                    // and, unless another flag wins, the preview color.
                    Ac12(state.gfx, connector, true, objectSet, offset);
                }
            }
            else
            {
                foreach (eI6b.FI6j item in eVaz.mVap.CVkx(objects, state.eyn ?? (state.eyn = state.eyp)))
                {
                    if (!(item is Quaratia.DocumentModel.Objects.Layer layer))
                    {
                        Ac12(state.gfx, item, state.preview, objectSet);
                    }
                    else
                    {
                        eVaz.mVap.OVRL(layer.ALRX(false), state.eyo ?? (state.eyo = state.eyq));
                    }
                }
            }
            // Each rectangle is shifted by the link's iLRZ().nI4W() position; with all type flags
            // false, Gc1p picks the locked, preview or default color from the flags alone.
            foreach (Quaratia.DocumentModel.Objects.InlineLink link in eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.InlineLink>(objects))
            {
                foreach (FA45.EA4P rectangle in link.oyRU)
                {
                    Gc1p(state.gfx, rectangle + link.iLRZ().nI4W(), state.preview, false, false, false, false, false);
                }
            }
        }

        /// <summary>
        /// A dynamic panel in all-states mode with a preview selection override takes the
        /// override's rectangle and ignores the offset. Every other item uses sLRb() plus
        /// FLRY(null) plus the offset.
        /// </summary>
        private global::Geometry.Rect Dc1J(eI6b.FI6j item, global::Quaratia.Geometry.Vector2D offset)
        {
            Quaratia.DocumentModel.Objects.DynamicPanel panel;
            return (panel = item as Quaratia.DocumentModel.Objects.DynamicPanel) != null && panel.InAllStatesMode &&
                panel.PreviewSelectionDiagramOverride != null ?
            panel.PreviewSelectionDiagramOverride.mL6S() :
            item.sLRb() + item.FLRY(null) + offset;
        }

        private void Ac12(xAkU.PAk1 graphics, eI6b.FI6j item, bool preview, zVPW.PVPe<eI6b.FI6j> selection = null, global::Quaratia.Geometry.Vector2D offset = default(global::Quaratia.Geometry.Vector2D))
        {
            global::Geometry.Rect bounds = Dc1J(item, offset);
            NA5v.GA5f shape = (NA5v.GA5f)bounds.lA5l(0);
            // Rotations within 1e-5 of zero count as none, so the axis-aligned rectangle is kept
            // rather than wrapped in a rotated shape.
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(item.Rotation, 1e-5))
            {
                shape = new FA45.EA4P((global::Geometry.Rect)shape, item.Rotation);
            }
            Quaratia.DocumentModel.Objects.DynamicPanel panel;
            using (System.IDisposable clip = !qIpQ.WidgetTreeExtensions.TryGetStatePanel(item, out panel) ? null :
                eAZd.PAZt.bAZo(graphics, panel.OI4D(), Quaratia.Platform.Drawing.CombineMode.Intersect, default(global::Quaratia.Geometry.Vector2D)))
            {
                // The lock test receives false when selection is null, because the
                // null-conditional result is compared with true.
                Gc1p(graphics, shape, preview, item.Locked(true, selection?.Contains(item) == true), !item.YI49() && item.ForceVisible, item is Quaratia.DocumentModel.Objects.DynamicPanel, item is Quaratia.DocumentModel.Objects.Repeater, item is Quaratia.DocumentModel.Objects.ReferenceDiagramObject);
            }
        }

        /// <summary>
        /// Color priority runs locked, dynamic panel, repeater, reference, preview, then default;
        /// the first true flag wins, so a locked repeater gets the locked color. The forcedVisible
        /// flag does not affect color here.
        /// </summary>
        private void Gc1p(xAkU.PAk1 graphics, NA5v.GA5f shape, bool preview, bool locked, bool forcedVisible, bool isDynamicPanel, bool isRepeater, bool isReference)
        {
            KABK.fABu color = locked ? gUig.yUir.zUBD().cUN7() :
                isDynamicPanel ? OUrW.oUr0.GUNC() :
                isRepeater ? gUig.yUir.zUBD().HUcs() : isReference ? gUig.yUir.zUBD().tUcj() :
                preview ? gUig.yUir.zUBD().AUNv() : gUig.yUir.zUBD().qUNQ();
            eAZd.PAZt.LASX(graphics, shape, preview ? 1.5 : 1,
                color, Client.hLn7().BoxModel, true);
        }

        private void Cc1z(object sender, f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            // Rect.NaN is the starting value when no branch below assigns an area; kcO0 runs only
            // when xA4n() is false for the area.
            global::Geometry.Rect area = global::Geometry.Rect.NaN;
            // The branches are exclusive and checked in order; the first draws ycOe inside a vcOf
            // scope before taking its area from PcTP().
            if ((lcsk() || rcsP()) && OcYm)
            {
                using (vcOf(graphics, true))
                {
                    ycOe(graphics);
                }
                area = PcTP();
            }
            else if (dcsK())
            {
                acOS(graphics);
                area = eIpl.DiagramObjectExtensions.WidgetRect(Wcs3().QcaY).BoundingRect;
            }
            else if (GcYI)
            {
                area = global::eIpl.DiagramObjectExtensions.OutlineBounds(Selection);
            }
            if (!area.xA4n())
            {
                using (vcOf(graphics, true))
                {
                    kcO0(graphics, area);
                }
            }

            var layers = new SortedDictionary<int, List<ecly.jclI>>();
            if (Bcum.mcud.lcuh(McTM()))
            {
                using (vcOf(graphics, true))
                {
                    JcUl(graphics, layers);
                }
            }
            // The dictionary is reset to empty, then mcUR fills it from each Tclr(Eci8) item;
            // SortedDictionary keeps its int keys in ascending order.
            layers = new SortedDictionary<int, List<ecly.jclI>>();
            foreach (xcSS.tcSZ item in QcKz.KcKp.Tclr(Eci8))
            {
                mcUR(layers, item, graphics);
            }
            foreach (ecly.jclI layer in QcKz.KcKp.Visible(layers))
            {
                layer.KLZy(graphics);
            }
            // Child controls are painted last, translated by CanvasOrigin * Zoom, so they sit on
            // top of every overlay drawn above.
            using (eAZd.PAZt.iAZm(e.a1Jl(), CanvasOrigin * Zoom, double.NaN, double.NaN))
            {
                global::Prototype.Library.Core.ControlExtensions.Paint(eVaz.mVap.gVkc(HciR.mOsB(), sh.eys ?? (sh.eys = sh.eyr.fba)), e.a1Jl(), HciR.GO90().mA4m());
            }
        }

        /// <summary>
        /// Nothing is drawn when background styles are off, there is no diagram, TcbS() is true, or
        /// the style has no image.
        /// </summary>
        private void pcUx(xAkU.PAk1 graphics)
        {
            if (!ShowBackgroundStyles || Diagram == null || TcbS())
            {
                return;
            }
            iA1F.HA1L style = Diagram.VIRW();
            if (style == null || style.Image.IsEmpty())
            {
                return;
            }
            SOWk.CacheableImageSource image = style.Image;
            using (vcOf(graphics, true))
            {
                // When G16g is false, the image is drawn through the fcim cache, with fcim built
                // on first use.
                if (!global::Quaratia.Platform.PlatformEnumExtensions.G16g(style.EAyC().Value))
                {
                    if (fcim == null)
                    {
                        ycUg();
                    }
                    if (Diagram is HyA8.lyA4 transformed)
                    {
                        // For an lyA4 diagram this translation applies the negated pL6W().eI4Z()
                        // before the bounds are read.
                        graphics.jFgP(-transformed.pL6W().eI4Z());
                    }
                    global::Geometry.Rect bounds = graphics.dFgj();
                    global::Geometry.Size2D size = Icid.ToSize();
                    global::Geometry.Rect scaledBounds = bounds / Zoom - size;
                    global::Geometry.Rect offsetBounds = bounds - size / Zoom;
                    // Icid is stored in scaled units by ocUN, so it is divided by Zoom to match
                    // this unscaled drawing.
                    graphics.jFgP(Icid / Zoom);
                    eAZd.PAZt.OASh(graphics, fcim, scaledBounds, offsetBounds, new pAZ3.PAZY
                    {
                        qAZG = global::Alignment.AlignmentPair.Default,
                        UAZw = style.EAyC().Value,
                        XAZE = image.Size,
                    });
                }
                else
                {
                    // When G16g is true, no cache is used: WASG places the image within the area
                    // from wcUr, and the image is drawn straight onto the ucU9 target.
                    global::Geometry.Rect area = eAZd.PAZt.WASG<OOzw.gOzE>(wcUr(style),
                        style, image.Size);
                    image.Draw(ucU9(graphics), area, 1d, false);
                }
            }
        }

        /// <summary>
        /// When hcUA() has a positive height, the result is a rectangle of that size whose top is
        /// the viewport top clamped to at least 0. Otherwise left is 0 for centered alignment and
        /// min(X, 0) for any other, and up is min(Y, 0). For X = -20 and Y = -10 with non-centered
        /// alignment, the added rectangle is (20, 10, -20, -10); positive X or Y contribute zero.
        /// </summary>
        private global::Geometry.Rect wcUr(iA1F.HA1L style)
        {
            global::Geometry.Rect bounds = Hcsj().ViewportBounds / Zoom;
            global::Geometry.Size2D size = hcUA();
            if (size.Height > 0d)
            {
                double top = Math.Max(bounds.Y, 0d);
                bounds = size.ToRect();
                bounds.Y = top;
                return bounds;
            }
            double left;
            if (style.AAyS().Value == Quaratia.Platform.LayoutAlignment.Center)
            {
                left = 0d;
            }
            else
            {
                left = Math.Min(bounds.X, 0d);
            }
            double up = Math.Min(bounds.Y, 0d);
            return bounds + new global::Geometry.Rect(-left, -up, left, up);
        }

        private void ycUg()
        {
            // fcim is cleared first, so with no diagram the cache stays empty rather than holding
            // an image from an earlier diagram.
            fcim = null;
            if (Diagram != null)
            {
                iA1F.HA1L style = Diagram.VIRW();
                fcim = eAZd.PAZt.gASt<OOzw.gOzE>(style, Diagram.TIRU(), Rc92());
            }
        }

        /// <summary>
        /// Icid and Gcih are computed in zoomed units and kept for pcUx. The method returns early,
        /// leaving both unchanged, on an empty viewport, hidden styles, no diagram, jc9j() being
        /// true, or a missing style or image.
        /// </summary>
        private void ocUN()
        {
            global::Geometry.Size2D frame = HciR.Host.ViewportSize;
            if (frame.IsEmpty() || !ShowBackgroundStyles || Diagram == null || jc9j())
            {
                return;
            }
            iA1F.HA1L style = Diagram.VIRW();
            if (style == null)
            {
                return;
            }
            SOWk.CacheableImageSource image = style.Image;
            if (image.IsEmpty())
            {
                return;
            }
            // In G16g mode both vectors are zeroed and kcOr(null) is called.
            if (global::Quaratia.Platform.PlatformEnumExtensions.G16g(style.EAyC().Value))
            {
                Icid = global::Quaratia.Geometry.Vector2D.Zero;
                Gcih = global::Quaratia.Geometry.Vector2D.Zero;
                kcOr(null);
                return;
            }
            global::Geometry.Rect bounds = wcUr(style);
            // X and Y are clamped to at most 0 only when the vertical alignment equals its default
            // value.
            if (style.wAy7().Value.Vertical == default)
            {
                bounds.X = Math.Min(bounds.X, 0d);
                bounds.Y = Math.Min(bounds.Y, 0d);
            }
            global::Quaratia.Geometry.Vector2D origin = eAZd.PAZt.MASQ<OOzw.gOzE>(style, bounds * Zoom, true, Zoom, out global::Quaratia.Geometry.Vector2D extent);
            Icid = origin;
            // Gcih is the far corner: an origin of (5,5) with an extent of (100,50) gives
            // (105,55).
            Gcih = extent + origin;
        }

        private void jcUc(object sender, QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> e)
        {
            // The event arguments are ignored; any tooltip event triggers a full recompute.
            ocUN();
        }

        /// <summary>
        /// Draws a master diagram's placeholder background, skipping it when the fill is missing or
        /// transparent and there is no image. A FitToContent placeholder spans the viewport in
        /// unzoomed units; any other uses its own rectangle.
        /// </summary>
        private void JcUV(xAkU.PAk1 graphics)
        {
            if (!ShowBackgroundStyles)
            {
                return;
            }
            SyMy.ByMI master = Diagram as SyMy.ByMI;
            if (master == null)
            {
                return;
            }
            iA1F.HA1L style = master.hyME();
            global::QuaratiaRP.QMc4 fill = style.sAyK().Value as global::QuaratiaRP.QMc4;
            SOWk.CacheableImageSource image = style.rAya().Value;
            if ((fill == null || fill.IsTransparent) && image.IsEmpty())
            {
                return;
            }
            Quaratia.DocumentModel.Objects.DynamicPanel placeholder = master.dyMB();
            xAkU.PAk1 target = ucU9(graphics);
            using (vcOf(target, true))
            {
                global::Geometry.Rect bounds = placeholder.FitToContent ?
                    Hcsj().ViewportBounds / Zoom : placeholder.Rect.mA4m();
                placeholder.HyDN(target, bounds, master);
            }
        }

        /// <summary>
        /// kcOr(null) is reached only for a master diagram with a non-empty image whose EAyC value
        /// passes G16g.
        /// </summary>
        private void ocUI()
        {
            if (HciR.Host.ViewportSize.IsEmpty() || !ShowBackgroundStyles || Diagram == null || jc9j())
            {
                return;
            }
            SyMy.ByMI master = Diagram as SyMy.ByMI;
            if (master == null)
            {
                return;
            }
            iA1F.HA1L style = master.hyME();
            SOWk.CacheableImageSource image = style.rAya().Value;
            if (image.IsEmpty())
            {
                return;
            }
            if (global::Quaratia.Platform.PlatformEnumExtensions.G16g(style.EAyC().Value))
            {
                kcOr(null);
            }
        }

        /// <summary>
        /// kcOr(null) runs when the diagram's own style has an image. Without one, it runs only for
        /// a master whose TLCn style has an image and whose horizontal and vertical alignments are
        /// not both Near.
        /// </summary>
        private void RcUy()
        {
            global::Geometry.Size2D frame = HciR.Host.ViewportSize;
            if (frame.IsEmpty() || !ShowBackgroundStyles || Diagram == null || jc9j())
            {
                return;
            }
            SOWk.CacheableImageSource image = Diagram.VIRW().rAya().Value;
            if (!image.HasValue())
            {
                if (!(Diagram is SyMy.ByMI))
                {
                    return;
                }
                image = Diagram.TLCn().rAya().Value;
                if (!image.HasValue())
                {
                    return;
                }
                if (global::Quaratia.Platform.PlatformEnumExtensions.Near(Diagram.TLCn().wAy7().Value.Horizontal) && global::Quaratia.Platform.PlatformEnumExtensions.Near(Diagram.TLCn().wAy7().Value.Vertical))
                {
                    return;
                }
            }
            kcOr(null);
        }

        private void UcU1(xAkU.PAk1 graphics)
        {
            xAkU.PAk1 target;
            uyMC.ayMD repeatingDiagram;
            // Only diagrams of type ayMD get a repeater background; it fills the viewport divided
            // by Zoom on the ucU9 target.
            if (ShowBackgroundStyles && (repeatingDiagram = Diagram as uyMC.ayMD) != null)
            {
                target = ucU9(graphics);
                using (vcOf(target, true))
                {
                    repeatingDiagram.Repeater.gy5L(target, Hcsj().ViewportBounds / Zoom, true, true);
                }
            }
        }
    }
}
