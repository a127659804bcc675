using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;

namespace yYd
{
    /// <summary>
    /// Build C's diagram of one dynamic panel state; it knows the panel it belongs to. Build B
    /// holds the same class as EIy.G9z; the readable twin is PanelStateDiagram.
    /// </summary>
    public class cYx : OYs.oFz, IEditContainer
    {
        private DynamicPanel dynamicPanel;
        private pJE.tJh lastPanelDiagram;
        private global::Geometry.Vector2D locationInDiagram;

        public cYx(gzw.qzn owner) : base(owner)
        {
        }

        public cYx(gzw.qzn owner, Guid id) : base(owner, id)
        {
        }

        /// <summary>The dynamic panel this state belongs to.</summary>
        public DynamicPanel j0gK()
        {
            return dynamicPanel;
        }

        /// <summary>
        /// When the panel is detached, its current diagram is remembered so NCYN still has one to
        /// return; attaching a panel clears it again.
        /// </summary>
        public void SetPanel(DynamicPanel panel)
        {
            if (dynamicPanel != null)
            {
                lastPanelDiagram = (object)dynamicPanel.CurrentPanelDiagram as pJE.tJh;
            }
            dynamicPanel = panel;
            if (dynamicPanel != null)
            {
                lastPanelDiagram = null;
            }
        }

        /// <summary>The state object this diagram belongs to.</summary>
        public global::Quaratia.Diagram.Interface.PanelState State
        {
            get { return (global::Quaratia.Diagram.Interface.PanelState)(object)Vmsi(); }
        }

        /// <summary>True while the panel shows all its states at once.</summary>
        public bool p0gZ()
        {
            return j0gK().InAllStatesMode;
        }

        /// <summary>
        /// In all-states mode each state keeps its own location (set by LFsM); otherwise every
        /// state shares the panel's location.
        /// </summary>
        public global::Geometry.Vector2D LocationInDiagram
        {
            get { return p0gZ() ? locationInDiagram : E0gT(); }
        }

        /// <summary>
        /// The origin of the state's content in the editor's diagram: its location moved by the
        /// offset to the editor diagram (build B's G9z.HFsF, the readable twin's
        /// PanelStateDiagram.Origin). The editor uses it as the container offset in all-states
        /// mode.
        /// </summary>
        public global::Geometry.Vector2D GetOrigin()
        {
            return LocationInDiagram + OffsetToEditorDiagram(null);
        }

        /// <summary>The state's own origin (GetOrigin), as build B's G9z overrides HFsF.</summary>
        public override global::Geometry.Vector2D SCYu()
        {
            return GetOrigin();
        }

        /// <summary>
        /// In all-states mode each state is laid out on the editor diagram directly, so its offset
        /// is zero (build B's G9z.OffsetToEditorDiagram).
        /// </summary>
        public override global::Geometry.Vector2D OffsetToEditorDiagram(pJE.tJh diagram = null)
        {
            return p0gZ() ? global::Geometry.Vector2D.Zero : base.OffsetToEditorDiagram(diagram);
        }

        public void LFsM(global::Geometry.Vector2D location)
        {
            locationInDiagram = location;
        }

        public gxqi.Qxqy BoundingRect
        {
            get { return S0w0(false); }
        }

        /// <summary>The shadow drawn round a state in all-states mode (build B's G9z.EgFJ).</summary>
        public readonly Uxqk.uxqN q0gF = new Uxqk.uxqN(true, 2.0, 2.0, 3.0, 0.0, null);

        /// <summary>The rect grown by the shadow.</summary>
        public gxqi.Qxqy H0g1(gxqi.Qxqy rect, Uxqk.uxqN shadow)
        {
            return YJv.oJ2.w0h2(rect, shadow, 0.0);
        }

        /// <summary>
        /// The editor bounds of this state joined with the invalid rects of its objects (build B's
        /// G9z.InvalidRect, the readable GetObjectsBounds): an object with an unplaced override
        /// counts when it is visible (Y0yS), any other one when it is also placed on a shown layer
        /// (h0yX). In all-states mode the result grows by the state frame q0gF, which is drawn
        /// outside the state.
        /// </summary>
        public gxqi.Qxqy InvalidRect(bool footnote = true)
        {
            gxqi.Qxqy rect = FitBoundingRectInEditor();
            foreach (YJv.oJ2 obj in DiagramObjects)
            {
                if (obj.UnplacedOverride ? obj.Y0yS() : (obj.h0yX() && obj.Y0yS()))
                {
                    rect = exQj.dxQC.Em6r(rect, obj.InvalidRect(footnote), true);
                }
            }
            return p0gZ() ? H0g1(rect, q0gF) : rect;
        }

        /// <summary>
        /// The outline of the state's box (build B's G9z.LgFj, the readable GetClipShape): a
        /// positive corner radius gives a rounded box on the corners the style names, with no
        /// explicit thickness; otherwise a plain box of thickness 0 when no border shows (width 0
        /// or less, or a transparent border fill) and 1 when one does.
        /// </summary>
        public rxAc.PathData GetOutlineGeometry(gxqi.Qxqy rect)
        {
            IxxO.hxx0 style = aCcJ();
            bool borderHidden = style.dmkc().Value <= 0d || style.emkS().Value.IsTransparent;
            double radius = style.jmkU().Value;
            Quaratia.Platform.Position position = style.smkp().Value;
            if (radius > 0d)
            {
                var box = new rxAc.PathData((global::Quaratia.RectD?)null, Quaratia.Platform.BoxModel.BorderBox);
                box.AddRoundedRectangle((nxqb.IPointQuad)rect, radius, position);
                return box;
            }
            return rxAc.PathData.FromRoundedRectangle(rect, new global::Quaratia.RectD(borderHidden ? 0d : 1d), Quaratia.Platform.BoxModel.BorderBox, 0d);
        }

        /// <summary>
        /// The shapes of the state's content (build B's G9z.BgF2, the readable
        /// EnumerateContentBounds): the bounds of the placed objects, normalized, moved to this
        /// state's location and grown by the state's outer shadow when shadow is set, with a floor
        /// of 1×1 when there are objects and the panel's DefaultFitSize when there are none; then
        /// the panel's footnote and state markers when footnote is set. hidden and fixed are not
        /// read, as in build B.
        /// </summary>
        public IEnumerable<nxqb.IPointQuad> GetShapes(bool shadow, bool border, bool footnote, bool hidden, bool @fixed)
        {
            gxqi.Qxqy contentRect = LJz.DiagramObjectExtensions.BoundingRect(p0tW(), shadow, border, false, false, false);
            gxqi.Qxqy offsetRect = contentRect.Normalized() + LocationInDiagram;
            Uxqk.uxqN outerShadow = ((yxda.Cxdq<Uxqk.uxqN>)aCcJ().tmkA()).Value;
            gxqi.Qxqy expanded = DynamicPanel.AdjustShapeForShadow(shadow, outerShadow, (nxqb.IPointQuad)offsetRect).BoundingRect;
            global::Quaratia.SizeD floor = Wgh.zgc.PTqx(p0tW()) ? global::Quaratia.SizeD.One : DynamicPanel.DefaultFitSize;
            yield return (nxqb.IPointQuad)new gxqi.Qxqy(expanded.Location, new global::Quaratia.SizeD(Math.Max(expanded.Width, floor.Width), Math.Max(expanded.Height, floor.Height)));
            if (footnote)
            {
                yield return (nxqb.IPointQuad)j0gK().GetStatesAndEventsRect();
            }
        }

        /// <summary>
        /// True only in all-states mode, and only for the state that is the panel's current
        /// diagram.
        /// </summary>
        public bool j2zw()
        {
            return p0gZ() && (object)j0gK().CurrentPanelDiagram == this;
        }

        /// <summary>
        /// The panel rect in diagram space. Outside all-states mode it is the panel's own rect. In
        /// all-states mode it is either fitted to the state's content or the panel rect moved to
        /// this state's location.
        /// </summary>
        public gxqi.Qxqy Y0gO()
        {
            if (!p0gZ())
            {
                return PCYZ().BoundingRect;
            }
            return j0gK().FitToContent ? exQj.dxQC.em6p(GetShapes(false, false, false, false, false)) : new gxqi.Qxqy(LocationInDiagram, PCYZ().BoundingRect.Size);
        }

        /// <summary>The panel rect in the editor's diagram.</summary>
        public gxqi.Qxqy qgFG()
        {
            return Y0gO() + OffsetToEditorDiagram(null);
        }

        /// <summary>
        /// The panel rect joined with this state's own bounds, so content outside the panel still
        /// counts.
        /// </summary>
        public gxqi.Qxqy j0gx()
        {
            return exQj.dxQC.Em6r(Y0gO(), BoundingRect + LocationInDiagram, true);
        }

        /// <summary>j0gx in the editor's diagram, joined with an open child container's (build B's G9z.FitBoundingRectInEditor).</summary>
        public gxqi.Qxqy FitBoundingRectInEditor()
        {
            gxqi.Qxqy rect = j0gx() + OffsetToEditorDiagram(null);
            return OpenChildContainer != null ? exQj.dxQC.Em6r(rect, OpenChildContainer.FitBoundingRectInEditor(), true) : rect;
        }

        /// <summary>
        /// Which edges of the content spill past the editor rect, as (left, top, right, bottom).
        /// With no objects, all four are false. With FitToContent on, right and bottom are always
        /// false, since the panel grows to fit them.
        /// </summary>
        public ValueTuple<bool, bool, bool, bool> J0gu()
        {
            if (!Wgh.zgc.PTqx(p0tW()))
            {
                return new ValueTuple<bool, bool, bool, bool>(false, false, false, false);
            }
            gxqi.Qxqy editorRect = qgFG();
            gxqi.Qxqy contentRect = Bounds;
            bool left = contentRect.Left < editorRect.Left;
            bool top = contentRect.Top < editorRect.Top;
            bool right = !j0gK().FitToContent && contentRect.Right > editorRect.Right;
            bool bottom = !j0gK().FitToContent && contentRect.Bottom > editorRect.Bottom;
            return new ValueTuple<bool, bool, bool, bool>(left, top, right, bottom);
        }

        public bool D0gP(global::Geometry.Vector2D point)
        {
            return FitBoundingRectInEditor().Contains(point);
        }

        /// <summary>
        /// A full redraw is needed when a fit-to-content panel has a background image that depends
        /// on the whole content size: one not aligned to the near edges, or one stretched,
        /// contained or covered. A fixed-size panel never needs one.
        /// </summary>
        public bool ShouldInvalidateFullBounds
        {
            get
            {
                if (!j0gK().FitToContent) return false;
                IxxO.hxx0 style = aCcJ();
                if (style.Image.IsEmpty()) return false;
                if (!G2e.a2K.Near(style.umk7().Value.Horizontal) || !G2e.a2K.Near(style.umk7().Value.Vertical)) return true;
                Quaratia.Platform.ImageRepeat repeat = style.Cmk8().Value;
                return repeat == Quaratia.Platform.ImageRepeat.Stretch || repeat == Quaratia.Platform.ImageRepeat.StretchContain || repeat == Quaratia.Platform.ImageRepeat.StretchCover;
            }
        }

        /// <summary>All-states mode always has something to paint, since a fallback fill is used there.</summary>
        public bool HasBackgroundToRender
        {
            get { return !Fill.IsTransparent || !aCcJ().Image.IsEmpty() || p0gZ(); }
        }

        /// <summary>
        /// Four cases. Outside all-states mode, a fit-to-content panel clips to everything right
        /// and below its editor origin, and a fixed-size panel uses its own editor rect. In
        /// all-states mode, fit-to-content clips to the fitted editor bounds, and a fixed-size
        /// panel uses the editor panel rect.
        /// </summary>
        private gxqi.Qxqy ClipBackgroundRect(gxqi.Qxqy rect)
        {
            if (!p0gZ())
            {
                return j0gK().FitToContent ? rect.Intersection(new gxqi.Qxqy(SCYu(), new global::Quaratia.SizeD(double.MaxValue, double.MaxValue))) : j0gK().BoundingRectInEditorDiagram();
            }
            return j0gK().FitToContent ? rect.Intersection(FitBoundingRectInEditor()) : qgFG();
        }

        /// <summary>
        /// Paint order matters: all-states fallback colour, then the panel's fill and image, then
        /// the shadow, each over the last. The outer scope applies the panel's override opacity to
        /// all of them.
        /// </summary>
        public void RenderBackgroundToRect(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, gxqi.Qxqy rect)
        {
            gxqi.Qxqy backgroundRect = ClipBackgroundRect(rect);
            Ix7j.jx7C gfx = context.Document;
            using (exQj.dxQC.km68(gfx, default(global::Geometry.Vector2D), j0gK().OverrideOpacity, double.NaN))
            {
                // In all-states mode a state with a transparent fill would show nothing, so it
                // gets the theme's soft contrast colour instead and stays visible.
                if (p0gZ() && Fill.IsTransparent)
                {
                    gfx.tCym(new bxAi.MxAy(norratra.HtN.avcn().SoftContrastUiColor), rect);
                }
                j0gK().RenderBackground(gfx, backgroundRect, this);
                // Only all-states mode draws a shadow, because only then are states drawn as
                // separate boxes.
                if (p0gZ())
                {
                    DynamicPanel.DrawOuterShadow(gfx, q0gF, new rxAc.PathData(rect), rect);
                }
            }
            // Recorded after painting so a later redraw can compare against the area actually
            // drawn.
            LastBoundsRendered = rect;
        }

        public bool Contains(YJv.oJ2 diagramObject)
        {
            return DiagramObjects.j0Wm(diagramObject);
        }

        public gxqi.Qxqy LastBoundsRendered { get; set; }

        public IEditContainer OpenChildContainer { get; set; }

        IEnumerable<DiagramObject> IEditContainer.DiagramObjects
        {
            get { return DiagramObjects.Cast<DiagramObject>(); }
        }

        protected override pJE.tJh NCYN()
        {
            return lastPanelDiagram;
        }

        public override YJv.oJ2 PCYZ()
        {
            return (object)j0gK() as YJv.oJ2;
        }

        /// <summary>A state is stored in the package of the state object that owns it.</summary>
        public override Guid PackageId
        {
            get { return Vmsi().PackageId; }
        }

        public override string TypeName
        {
            get { return wxDc.FxDB.bJku(18288); }
        }

        public override bool IsSubPackage
        {
            get { return true; }
        }

        /// <summary>
        /// The state's name. The other builds put the panel's name (or a default panel name) and a
        /// separator before it (B: qESJ(303262), qESJ(68370)). The separator is C's 68758 (C's
        /// StringExtensions.Collapse replaces with it where B's aUs.j2qU uses 68370), but the
        /// default name's build C id is not known, so both are left out.
        /// </summary>
        public override string NCYJ()
        {
            return Name;
        }
    }
}
