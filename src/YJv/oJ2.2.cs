/*
 * Works out where a diagram object sits and what area it covers, and draws it.
 * OffsetToEditorDiagram walks up the container chain to turn the object's own rectangles into
 * editor-diagram coordinates. BoundingRect, the hit rects and the invalid rects are all built from
 * GetEnclosingRects, whose lists and unions are cached in M0sP and l0sg under a key of the include
 * flags, the override key scope and the current view id. u0hF empties those caches on this object,
 * its ancestors, its layer and a state container's j0gK, so it must run after any change to
 * geometry. k0hn chooses visible, shadowed or hidden rendering, and the static N0sZ switches
 * shadow rendering on or off for every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.RP;
using Rect = gxqi.Qxqy;
using Vector = global::Geometry.Vector2D;
using SizeRect = nxqb.IPointQuad;

namespace YJv
{
    using Dm = Quaratia.DocumentModel.Objects;

    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        #region 相对于编辑器图的偏移

        /// <summary>
        /// 目标相对与编辑器的偏移
        /// </summary>
        /// <param name="relativeContainer">额外指定容器，未指定时取默认容器</param>
        public Vector OffsetToEditorDiagram(pJE.tJh relativeContainer = null)
        {
            if (relativeContainer == null)
                relativeContainer = uCEn().zm0D() as pJE.tJh;

            var r = Vector.Zero;
            var container = M0TD() as OYs.oFz;
            // Walks outward one container at a time and stops at relativeContainer, at the top, or
            // at a state container for which p0gZ() holds. For an object in a group at (10,20)
            // whose own container is the editor container, the result is (10,20).
            while (container != null && container != relativeContainer)
            {
                oJ2 parent = container.PCYZ();
                if (parent == null)
                    break;

                // A state container for which p0gZ() holds gives its whole remaining offset
                // through SCYu(), so the walk ends there.
                if (container is yYd.cYx state && state.p0gZ())
                {
                    r += state.SCYu();
                    break;
                }

                r += parent.LocationInDiagram;

                if (parent is Dm.Repeater repeater)
                    r += repeater.PaddingLocation;//目标相对于母版的始终偏移

                container = parent.M0TD() as OYs.oFz;
            }

            return r;
        }

        public Vector GetLocationInDocument()
        {
            var container = M0TD() as OYs.oFz;
            if (container == null)
                return LocationInDiagram;
            // Adds each enclosing parent's LocationInDiagram recursively until an object has no
            // oFz container.
            return LocationInDiagram + container.PCYZ().GetLocationInDocument();
        }

        public Rect GetRectInOwner()
        {
            var owner = R0Tc() as pJE.tJh;
            var rect = Rect;
            // The owner's S0tN is applied only when R0Tc() is a pJE.tJh, so for any other owner
            // the rect is returned as it is.
            if (owner != null)
                return rect + owner.S0tN;
            return Rect;
        }

        public Vector GetOwnerOffset()
        {
            var owner = R0Tc() as pJE.tJh;
            if (owner != null)
                return owner.S0tN;
            return Vector.Zero;
        }

        /// <summary>
        /// Builds the quad from Rect and Rotation, so it is in the object's own coordinates. The
        /// next property shifts Rect into editor-diagram coordinates first.
        /// </summary>
        public virtual SizeRect SizingRect => SxqS.SxqM.YWyU(Rect, Rotation);
        public virtual SizeRect SizingRectInEditorDiagram => SxqS.SxqM.YWyU(Rect + OffsetToEditorDiagram(), Rotation);

        #endregion
        #region InvalidRect

        public void InvalidateArea()
        {
            // Merges the current invalid rect into the pending area l0si with Em6r, the same call
            // c0h5 uses to grow its union.
            l0si = exQj.dxQC.Em6r(l0si, InvalidRect(true), true);
        }
        public void e0h8(Rect rect)
        {
            l0si = exQj.dxQC.Em6r(l0si, rect, true);
        }

        /// <summary>
        /// The merged area is taken before l0si is reset to Rect.rWyH, the value c0h5 also starts
        /// its union from. The reset clears the area that was returned.
        /// </summary>
        public Rect GetAndClearInvalidArea()
        {
            var r = exQj.dxQC.Em6r(l0si, InvalidRect(true), true);
            l0si = Rect.rWyH;
            return r;
        }

        public virtual Rect InvalidRect(bool includeState = true)
        {
            // Uses every flag except the caller's includeState, then moves the local rect into
            // editor-diagram coordinates.
            var r = w0h9(true, true, includeState, true, true) + OffsetToEditorDiagram();
            return r;
        }

        public virtual Rect GetInvalidRect(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image) => InvalidRect(true);

        public Rect InvalidRectInContainer()
        {
            // When there is a JCa9() parent, the parent's W0Tq() is subtracted. Without one,
            // subtracting the same offset InvalidRect added gives back the rect in the object's
            // own container.
            if (JCa9() != null)
                return InvalidRect(true) - JCa9().W0Tq();
            return InvalidRect(true) - OffsetToEditorDiagram();
        }
        /// <inheritdoc cref="InvalidRectInContainer"/>
        public Rect GetInvalidRectInContainer(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image)
        {
            if (JCa9() != null)
                return GetInvalidRect(image) - JCa9().W0Tq();
            return GetInvalidRect(image) - OffsetToEditorDiagram();
        }

        public Rect BoundingRectInEditorDiagram() => BoundingRect + OffsetToEditorDiagram();

        #endregion
        #region BoundingRect

        public Rect BoundingRect
        {
            get
            {
                // Leaves out children, outer shadow and states, but keeps hidden parts and events.
                return w0h9(false, false, false, true, true);
            }
        }

        public Rect w0h9(bool includeChildren = true, bool includeOuterShadow = true, bool includeStates = true, bool includeHidden = true, bool includeEvents = true)
        {
            // The key holds the override key and the view id, so each key scope and adaptive view
            // gets its own union. Entries stay until InternalClearCache.
            var key = new BEm(includeChildren, includeOuterShadow, includeStates, includeHidden, includeEvents, GetOverrideKey(), r0vu());
            if (!l0sg.TryGetValue(key, out var rect))
            {
                rect = exQj.dxQC.em6p(GetEnclosingRects(includeChildren, includeOuterShadow, includeStates, includeHidden, includeEvents));
                l0sg[key] = rect;
            }
            return rect;
        }

        /// <summary>
        /// Uses the same flags as BoundingRect, so hit-testing and the bounding box agree. Each
        /// shape is mapped through n0yT.
        /// </summary>
        public IEnumerable<SizeRect> GetHitRects() => GetEnclosingRects(false, false, false, true, true).Select(n0yT);

        public virtual void u0hF(bool layout = true, bool states = true)
        {
            // The object itself drops its state data if asked. Ancestors only drop layout data,
            // because their unions include this object's rects.
            InternalClearCache(layout, states);
            for (oJ2 parent = JCa9(); parent != null; parent = parent.JCa9())
                parent.InternalClearCache(layout, false);

            // The layer and a state container's j0gK are refreshed last. Each of those calls walks
            // its own ancestors again.
            var layer = X0TH();
            if (layer != null)
                layer.u0hF(false, false);

            var container = M0TD() as yYd.cYx;
            if (container != null && container.j0gK() != null)
                container.j0gK().u0hF(false, true);
        }

        #endregion
        #region 渲染缓存

        internal virtual void InternalClearCache(bool layout = true, bool states = true)
        {
            // Resolved values are cleared only for objects that are not IsContained. All four
            // caches below are reset whatever the flags are.
            if (layout && !IsContained)
            {
                r00O().ClearResolved();
                foreach (var state in h00J().qTWP())
                    state.ClearResolved();
            }
            K0sm = default;
            M0sP.Clear();
            l0sg.Clear();
            Q0sa.Clear();
        }

        public bool Overridden { get { return h00J().Overridden; } }

        internal string GetOverrideKey()
        {
            // Returning null when the object is not overridden lets every key scope share one
            // cache entry.
            if (h00J().Overridden)
            {
                return global::KeyScopes.KeyScope.CurrentKey;
            }
            return null;
        }

        /// <summary>
        /// The id of the view the caches are kept for: the current adaptive view's, or BaseId when
        /// there is none (build A's WIJa, readable DiagramObject.3's CurModelID).
        /// </summary>
        internal Guid r0vu()
        {
            var view = CurrentAdaptiveView;
            return view == null ? Jm8.Pma.BaseId : view.Id;
        }

        public IEnumerable<SizeRect> GetEnclosingRects(bool includeChildren, bool includeOuterShadow, bool includeStates, bool includeHidden, bool includeEvents)
        {
            var key = new BEm(includeChildren, includeOuterShadow, includeStates, includeHidden, includeEvents, GetOverrideKey(), r0vu());
            if (M0sP.TryGetValue(key, out var rects)) return rects;
            // With includeHidden false, an object for which Y0yS() or h0yX() fails yields an empty
            // list. The empty list is cached like any other.
            if (!includeHidden && (!Y0yS() || !h0yX()))
                rects = new List<SizeRect>();
            else
                rects = EnclosingRectsInternal(includeChildren, includeOuterShadow, includeStates, includeHidden, includeEvents).ToList();
            M0sP[key] = rects;
            return rects;
        }

        /// <summary>
        /// The shapes GetEnclosingRects caches: the object's outline, grown by the border and, when
        /// asked, by the shadows (GetAllShapes). Subclasses add their own rects (readable
        /// TextRectObject and ReferenceDiagramObject override build A's twin rLRh). The base body
        /// is in no build; the child, state and event flags are only passed on to overrides here.
        /// </summary>
        protected virtual IEnumerable<SizeRect> EnclosingRectsInternal(bool includeChildren, bool includeOuterShadow, bool includeStates, bool includeHidden, bool includeEvents)
        {
            return GetAllShapes(true, includeOuterShadow);
        }

        public static Rect w0h2(Rect rect, object margin, double spread)
        {
            // The cast expects margin to be a Uxqk.uxqN, and eW02 turns it into an extent for this
            // rect.
            var extent = ((Uxqk.uxqN)margin).eW02(rect);
            if (extent.IsEmpty(false))
                return rect;
            // A spread within 1e-05 of zero counts as zero. With spread 0.000001, for example, the
            // extent is merged unchanged.
            if (!global::Shared.Numerics.NumberExtensions.IsZero(spread, 1e-05))
                return exQj.dxQC.Em6r(rect, extent + spread, true);
            return exQj.dxQC.Em6r(rect, extent, true);
        }

        protected void PaintBoxModel(Ix7j.jx7C painter)
        {
            // The debug outlines are drawn only while a3j.f3C.kTEF is set: BoundingRect with a
            // 3-unit pen, then each enclosing shape with every flag on, using a 2-unit pen.
            if (a3j.f3C.kTEF)
            {
                painter.JCyH(new global::Strokes.StrokePen(nxAg.NxAU.ImHq(), 3d), BoundingRect);
                foreach (var rect in GetEnclosingRects(true, true, true, true, true))
                {
                    painter.tCyd(new global::Strokes.StrokePen(nxAg.NxAU.Emoi(), 2d), rxAc.PathData.FromRectangle(rect, 2d, Quaratia.Platform.BoxModel.BorderBox));
                }
            }
        }

        #endregion
        #region 布局，重排，...

        public virtual Vector FootnoteLocation => SizingRect.dCh9();

        /// <summary>
        /// Runs c0h5 with children included and throws the marker list away, so only the union is
        /// kept.
        /// </summary>
        public Rect GetStatesAndEventsRect() => c0h5(new List<ValueTypes.ValuePair<string, Rect>>(), true);

        /// <summary>The footnote markers of this object alone (readable twin: GetFootnoteBounds).</summary>
        public Rect R0he() => c0h5(new List<ValueTypes.ValuePair<string, Rect>>(), false);

        /// <summary>
        /// Adds a marker rect, with its number, for each note this object owns, and with
        /// includeChildren those of the objects inside it; returns the union of the rects added.
        /// No build holds the body: the 18×18 marker and the 2-unit gap are those of
        /// Footnotes.FootnoteMarkerPainter. A marker on the corner is centred on FootnoteLocation,
        /// one inside the corner lies below and left of it; further markers step left.
        /// </summary>
        public Rect c0h5(List<ValueTypes.ValuePair<string, Rect>> notes, bool includeChildren)
        {
            Rect bounds = Rect.rWyH;
            // With no M0TD() diagram this object adds no markers of its own, but the children are
            // still visited below.
            pJE.tJh diagram = M0TD();
            if (diagram != null)
            {
                Vector corner = FootnoteLocation;
                // Example: with FootnoteLocation at (100,50) on the corner, the first marker is at
                // (91,41) and the next at (71,41). Inside the corner they are at (82,50) and
                // (62,50).
                double x = FootnoteOrientation == Quaratia.Platform.FootnoteOrientation.OnCorner ? corner.X - 9.0 : corner.X - 18.0;
                double y = FootnoteOrientation == Quaratia.Platform.FootnoteOrientation.OnCorner ? corner.Y - 9.0 : corner.Y;
                foreach (YJW.mJD note in a0v1())
                {
                    Rect marker = new Rect(x, y, 18.0, 18.0);
                    notes.Add(new ValueTypes.ValuePair<string, Rect>(diagram.j0wK(note), marker));
                    bounds = exQj.dxQC.Em6r(bounds, marker, true);
                    x -= 20.0;
                }
            }
            if (includeChildren && this is Quaratia.DocumentModel.Objects.DiagramObjectContainer container)
            {
                // Children add to the same notes list, so it ends up holding the markers of the
                // whole subtree.
                foreach (oJ2 child in container.DiagramObjects)
                    bounds = exQj.dxQC.Em6r(bounds, child.c0h5(notes, true), true);
            }
            return bounds;
        }

        public bool IntersectsHitRects(Rect area)
        {
            return GetHitRects().Any(rect => rect.MChw(area));
        }
        public bool IntersectsInvalidRect(Rect area) => InvalidRect(true).MChw(area);

        public bool IntersectsInvalidRect(Rect area, global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image) => GetInvalidRectInContainer(image).MChw(area);

        public virtual bool IsAtPoint(Vector point, bool contained = false)
        {
            bool anyContains(IEnumerable<SizeRect> rects)
            {
                foreach (var rect in rects)
                {
                    if (rect.Contains(point))
                        return true;
                }
                return false;
            }

            // The hit shapes are tried first. Connector points are checked only when contained is
            // true.
            if (anyContains(GetHitRects()))
                return true;

            if (contained)
                return HasConnectorPointAt(point);
            return false;
        }

        public bool IsStateVisible() => r00O().gmx7(false);

        #endregion
        #region 缓存与渲染

        public void k0hn(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image)
        {
            // Forced visibility needs both ForceVisible and image.v0up(). Objects that are neither
            // visible nor Q0Tn() are not drawn at all.
            if (IsForcedVisible(image) || W0TY().Y0yS())
                RenderVisible(image);
            else if (Q0Tn())
                RenderInvisible(image);
        }
        protected bool IsForcedVisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image) => ForceVisible && image.v0up();

        protected void RenderVisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image)
        {
            // N0sZ is static, so it turns shadow rendering on or off for every object at once.
            // Contained objects and objects without a shadow are drawn directly.
            if (N0sZ && !IsContained && (OuterShadow.On || InnerShadow.On))
                RenderWithShadow(image);
            else
                Render(image);
        }

        public static IDisposable ShadowRenderingScope() => Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => N0sZ = value), N0sZ);

        protected void RenderWithShadow(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image)
        {
            var bounds = BoundingRect;
            // The shadow rect comes from the outer-shadow settings. Its offset and size ratio
            // against the object's own rect place the bitmap.
            var shadowRect = image.z0uW().ACxj(Rect, OuterShadow);
            var offset = shadowRect.Location - Location;
            var scale = shadowRect.Size / Size;
            // The bitmap is four times the bounds, times the shadow scale; bounds of 50×20 at
            // scale 1 give 200×80.
            var bitmapSize = bounds.Size * 4d * scale;

            using (var bitmap = AppRuntime.AppHost.DebugConsole.iCx8(bitmapSize, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out var graphics, true, true))
            {
                graphics.tCym(new bxAi.MxAy(nxAg.NxAU.Lmoe()), 0d, 0d, bitmap.Width, bitmap.Height);
                graphics.LCxJ(4d, 4d);
                // After the fill and the 4× scale, the translation puts the bounds corner, shifted
                // back by the shadow offset, at the bitmap's origin.
                graphics.BCxN(-bounds.Location - offset);

                var fd = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(graphics, false, false, null);
                Render(fd);
                // The graphics are disposed before the bitmap is drawn into the target at the
                // shadow's location and size.
                graphics.Dispose();
                image.z0uW().yCxI(lvt.gvv.tvCF(bitmap), new Rect(Location + offset, shadowRect.Size));
            }
        }

        public virtual void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext painter)
        {
            // Each overlay needs l0uO() and a pJE.tJh owner. When both I0uQ() and R0uZ() hold, the
            // V0sE fill is drawn over the c0sG fill.
            if (painter.I0uQ() && painter.l0uO() && R0Tc() is pJE.tJh)
                FillOverlay(painter.U0uJ(), c0sG);

            if (painter.R0uZ() && painter.l0uO() && R0Tc() is pJE.tJh)
                FillOverlay(painter.U0uJ(), V0sE);
        }
        public virtual void RenderInvisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext image)
        {
            // Hidden objects are masked only when the context asks for it.
            if (!image.MaskHiddenObjects)
                return;

            FillOverlay(image.U0uJ(), J0s1);
        }
        /// <summary>
        /// Fills the object's own Rect, with no container offset applied.
        /// </summary>
        protected void FillOverlay(Ix7j.jx7C render, bxAi.MxAy color) => i0hX(render, color, Rect);

        #endregion
    }
}
