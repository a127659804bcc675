/*
 * Defines the shared base for editor interaction states and a state used while dragging a
 * connector. InteractionState reads everything through the editor field: points, selection,
 * layers, highlighter and snapper. It also remembers which state to return to, selects objects on
 * a click, and hit-tests with a per-point cache and a walk down into containers to the deepest
 * selectable object. DragConnectState marks the connector in hygr as edited when it becomes active
 * and clears that mark when it leaves. Its click, JCSI and kCSZ handlers call the editor's qMnf.
 */
using System.Collections.Generic;
using YJv;
using Quaratia.Platform;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using vxqL = global::Geometry.Vector2D;
using Jr9;
using QvZ;
using PM6;
using LJz;
using gxqi;
using Ix7j;
using uSF;
using jSk;
using exQj;
using pJE;
using hF7;
using HSE;
using cSr;
using lMo;
using UKd;
using bxT8;
using Rln;
using norratra;

namespace uSF
{
    public abstract partial class InteractionState
    {
        public virtual bool aCUm() { return false; }
        /// <summary>
        /// The properties and getters from here to IsClick only forward to the editor field, so
        /// they work only after the constructor or uCMR has set it.
        /// </summary>
        internal tJh Diagram
        {
            get
            {
                return this.editor.Diagram; 
            }
        }
        internal IEnumerable<oJ2> DiagramObjects
        {
            get
            {
                return this.editor.DiagramObjects;
            }
        }
        private brh<oJ2> GetHitTestObjects()
        {
            return this.editor.cMpc();
        }
        internal Layer GetCurrentLayer()
        {
            return this.editor.GetActiveLayer();
        }
        internal IEditContainer GetEditContainer()
        {
            return this.editor.GetCurrentEditContainer();
        }
        internal SameContainerObjectList Selection
        {
            get
            {
                return this.editor.Selection; 
            }
        }
        internal IEnumerable<oJ2> GetSelectableObjects()
        {
            return this.editor.GetSelectedObjects(true);
        }
        internal EditorTools GetStates()
        {
            return this.editor.xMjy();
        }
        internal IEnumerable<DiagramMode> GetHandles()
        {
            return this.editor.oyw2;
        }
        internal IMY GetHighlighter()
        {
            return this.editor.pMp3();
        }
        internal SKx GetSnapper()
        {
            return this.editor.AMpW();
        }
        internal vxqL GetMousePoint()
        {
            return this.editor.DMLM();
        }
        internal vxqL GetDownPoint()
        {
            return this.editor.eyhP;
        }
        internal vxqL GetStartPoint()
        {
            return this.editor.mMzT();
        }
        internal vxqL GetLastPoint()
        {
            return this.editor.dMLn();
        }
        /// <summary>
        /// The rectangle spans the current mouse point and the start point, so it stays valid
        /// whichever direction the drag goes.
        /// </summary>
        internal Qxqy GetDragRect()
        {
            return this.GetMousePoint().RectTo(this.GetStartPoint()); 
        }
        internal bool IsMouseDown()
        {
            return this.editor.OMLw();
        }
        internal bool IsClick()
        {
            return this.editor.aMjY();
        }
        public virtual rxTa jCUE()
        {
            return rxTa.sWCc(); 
        }
        public virtual bool pCUv() { return false; }
        public virtual bool wCUA() { return false; }
        public virtual bool vCUQ() { return false; }
        public virtual bool fCUM() { return false; }
        /// <summary>
        /// Returns the state recorded by vCUk, or the first tool when nothing has been recorded
        /// yet.
        /// </summary>
        public InteractionState Vyge()
        {
            InteractionState obj = this.previousState;
            bool flag = obj == null;
            if (flag)
            {
                obj = this.GetStates().FirstTool;
            }
            return obj;
        }
        /// <summary>
        /// States that pass any of the five DiagramModeExtMethods checks are never recorded, so
        /// returning from one of them goes back to the state that was active before it.
        /// </summary>
        public virtual void vCUk(InteractionState state)
        {
            bool flag = DiagramModeExtMethods.Pan(state) || DiagramModeExtMethods.EditConnectorPoints(state) || DiagramModeExtMethods.Pen(state) || DiagramModeExtMethods.Shape(state) || DiagramModeExtMethods.hygT(state);
            if (flag)
            {
                return;
            }
            this.previousState = state;
        }
        /// <summary>
        /// Switches the editor to the state chosen by Vyge.
        /// </summary>
        public void iygm()
        {
            this.editor.bMnV(this.Vyge(), false, false);
        }
        /// <summary>
        /// A secondary press or anything that is not a click returns false at once, and anchorPoint
        /// is reset only after both checks pass.
        /// </summary>
        public virtual bool gCSu(AxMouseButtons button, bool secondary = false, bool extend = false, bool forwarded = false)
        {
            bool flag = secondary;
            if (flag)
            {
                return false;
            }
            bool flag2 = this.IsClick();
            if (!flag2)
            {
                return false;
            }
            this.anchorPoint = vxqL.Zero;
            // The hovered object is picked only if it is still under the mouse and the eTDt check
            // on the app services passes.
            bool flag3 = this.hoverObject != null && this.hoverObject.IsAtPoint(this.GetMousePoint(), false) && DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE());
            if (flag3)
            {
                this.editor.SelectOnlyObject(this.hoverObject, false, false);
            }
            else
            {
                Layer layer;
                // When rTqR yields a Layer from the selection, that layer's nested objects are
                // flattened and hit-tested, and a hit is selected and reported as handled at once.
                bool flag4 = Wgh.zgc.rTqR<Layer>(this.Selection, out layer);
                if (flag4)
                {
                    oJ2 hit = this.GetObjectAtPoint(LJz.DiagramObjectExtensions.FlattenContainers(layer.GetNestedObjects(false)), this.GetMousePoint());
                    bool flag5 = hit != null;
                    if (flag5)
                    {
                        this.editor.SelectOnlyObject(hit, false, false);
                        return true;
                    }
                }
            }
            // The hover branch also reaches this point: after SelectOnlyObject the selection holds
            // one object under the mouse, so its result comes from pMYU rather than a direct true.
            bool flag6 = this.Selection.Count == 1;
            if (!flag6)
            {
                return false;
            }
            bool flag7 = this.Selection[0].IsAtPoint(this.GetMousePoint(), false);
            if (!flag7)
            {
                return false;
            }
            return this.editor.pMYU(false, false);
        }
        /// <summary>
        /// Results are stored per exact point, null included, so a repeated query for the same
        /// point skips the hit test.
        /// </summary>
        internal oJ2 GetObjectAtPointCached(vxqL point)
        {
            oJ2 oJ2;
            bool flag = this.hitCache.MTRB(point);
            bool flag2 = flag;
            if (flag2)
            {
                oJ2 = this.hitCache[point];
            }
            else
            {
                bl0<vxqL, oJ2> cache = this.hitCache;
                vxqL key = point;
                oJ2 oJ = this.GetObjectAtPoint(this.GetHitTestObjects(), point);
                oJ2 = oJ;
                cache[key] = oJ;
            }
            return oJ2;
        }
        /// <summary>
        /// Takes the first object at the point within the current edit container, then descends
        /// through containers with ResolveDeepest.
        /// </summary>
        internal oJ2 GetObjectAtPoint(IEnumerable<oJ2> objects, vxqL point)
        {
            oJ2 firstAtPoint = LJz.DiagramObjectExtensions.ObjectAtPoint(objects, point, this.GetEditContainer());
            return ResolveDeepest(point, firstAtPoint, firstAtPoint);
        }
        /// <summary>
        /// Only objects that pass m0yf and whose hit rects touch the part of the panel inside the
        /// aMjO rectangle are searched.
        /// </summary>
        private IEnumerable<oJ2> GetVisiblePanelObjects(DynamicPanel panel)
        {
            Qxqy region = panel.BoundingRectInEditorDiagram().Intersection(this.editor.aMjO());
            return Wgh.zgc.bTuF<oJ2>(panel.DiagramObjects, (oJ2 obj) => obj.m0yf() && obj.IntersectsHitRects(region));
        }
        /// <summary>
        /// With enterPanels set and current a DynamicPanel, the search covers only the panel's own
        /// objects that pass m0yf and IntersectsHitRects against the visible region, and it never falls through
        /// to the general hit-test list. Otherwise the search starts from current within the
        /// hit-test objects.
        /// </summary>
        internal oJ2 FindObjectAtPoint(vxqL point, oJ2 current, bool enterPanels = false)
        {
            bool flag = enterPanels;
            if (flag)
            {
                DynamicPanel dynamicPanel = current as DynamicPanel;
                bool flag2 = dynamicPanel != null;
                if (flag2)
                {
                    oJ2 oJ = LJz.DiagramObjectExtensions.ObjectAtPoint(this.GetVisiblePanelObjects(dynamicPanel), point, null);
                    bool flag3 = oJ != null;
                    if (flag3)
                    {
                        // eM6m is called with the panel's current diagram only when something was
                        // hit.
                        this.editor.eM6m(dynamicPanel.CurrentPanelDiagram, null);
                    }
                    // When nothing was hit, oJ is null and ResolveDeepest returns null.
                    return ResolveDeepest(point, oJ, oJ);
                }
            }
            oJ2 oJ3 = LJz.DiagramObjectExtensions.NextObjectAtPoint(this.GetHitTestObjects(), point, current);
            return ResolveDeepest(point, oJ3, oJ3);
        }
        /// <summary>
        /// Recurses into containers and keeps the deepest selectable object found at the point.
        /// Example: group G holds a non-selectable S, which holds a selectable X. The call (G, G)
        /// finds S and passes (S, G), then finds X and passes (X, X), so the result is X. Without X
        /// the result would be G. A non-container candidate returns fallback, not itself.
        /// </summary>
        private static oJ2 ResolveDeepest(vxqL point, object candidate, object fallback)
        {
            IDiagramObjectContainer diagramObjectContainer = candidate as IDiagramObjectContainer;
            bool flag = diagramObjectContainer == null;
            bool flag2 = flag;
            oJ2 oJ2;
            if (flag2)
            {
                oJ2 = fallback as oJ2;
            }
            else
            {
                oJ2 oJ = LJz.DiagramObjectExtensions.GetSingleObjectAtPoint(diagramObjectContainer.DiagramObjects, point, null);
                bool flag3 = oJ == null;
                bool flag4 = flag3;
                if (flag4)
                {
                    oJ2 = fallback as oJ2;
                }
                else
                {
                    // A child that cannot be selected is still searched, but the last selectable
                    // ancestor is kept as the fallback.
                    oJ2 = InteractionState.ResolveDeepest(point, oJ, oJ.CanBeSelected ? oJ : fallback);
                }
            }
            return oJ2;
        }

        public virtual bool JCSI() { return false; }
        public virtual void oCS9(jx7C graphics) { }
        /// <summary>
        /// Converts bounds with Cmr0, then fills the rectangle with a colour at alpha 30 and
        /// outlines it with a pen of width 1.0 inside the scope opened by km68.
        /// </summary>
        protected static void Byg4(object graphics, Qxqy bounds)
        {
            Qxqy rect = dxQC.Cmr0(bounds, graphics);
            using (dxQC.km68(graphics, default(vxqL), double.NaN, double.NaN))
            {
                ((jx7C)graphics).jCyk();
                ((jx7C)graphics).tCym(HtN.avcn().EvE9().WithAlpha(30).Pm7S(), rect);
                ((jx7C)graphics).JCyH(HtN.avcn().pvE2().lm7n(1.0), rect);
            }
        }
        public virtual bool ECUp(RMZ editor, Sv4 args, jx7C graphics)
        {
            return false;
        }
        public virtual bool aCSL(RMZ editor, Sv4 args, jx7C graphics)
        {
            return false;
        }
        public virtual bool zCUV(RMZ editor, Sv4 args, jx7C graphics)
        {
            return false;
        }
        public virtual bool kCUC(RMZ editor, Sv4 args, jx7C graphics)
        {
            return false;
        }
        public virtual bool kCSZ(RMZ editor)
        {
            return false;
        }
        public virtual bool DCSf(RMZ editor)
        {
            return false;
        }
        public virtual void sCSN(RMZ editor, jx7C graphics)
        {
        }
        public virtual void xCUR(RMZ editor, InteractionState next)
        {
        }
        /// <summary>
        /// Overrides must call this first, because the editor getters above read the field it sets.
        /// </summary>
        public virtual void uCMR(RMZ editor)
        {
            this.editor = editor;
        }
        public virtual bool FCU2(RMZ editor, AxKeys keys)
        {
            return false;
        }



        /// <summary>
        /// The hit cache starts empty, with a capacity of 1000 entries.
        /// </summary>
        protected InteractionState(RMZ editor)
        {
            this.editor = editor;
            this.hitCache = new bl0<vxqL, oJ2>(1000, null, false);
        }

        internal RMZ editor;

        /// <summary>
        /// Reset to Zero by gCSu on each accepted click.
        /// </summary>
        internal vxqL anchorPoint;

        /// <summary>
        /// Written by vCUk and read by Vyge.
        /// </summary>
        private InteractionState previousState;

        internal bool allowPick;

        /// <summary>
        /// When set and still under the mouse, gCSu selects this object first.
        /// </summary>
        internal oJ2 hoverObject;

        /// <summary>
        /// Filled only by GetObjectAtPointCached.
        /// </summary>
        internal readonly bl0<vxqL, oJ2> hitCache;

    }
}
namespace WSo
{
    public class DragConnectState : InteractionState {
        /// <summary>
        /// The connector marked as edited through the highlighter while this state is active.
        /// </summary>
        public oJ2 hygr;

        internal DragConnectState(RMZ editor) : base(editor)
        {
        }
        /// <summary>
        /// The base call has to come first so that GetHighlighter and GetSnapper read the editor
        /// just passed in.
        /// </summary>
        public override void uCMR(RMZ editor)
        {
            base.uCMR(editor);
            this.GetHighlighter().SetEditedConnector(this.hygr);
            this.GetSnapper().XykR();
        }
        public override void xCUR(RMZ editor, InteractionState next)
        {
            // The highlight is kept only when the next state passes DiagramModeExtMethods.Pan. For any other state
            // it is cleared.
            bool flag = DiagramModeExtMethods.Pan(next);
            bool flag2 = flag;
            if (!flag2)
            {
                this.GetHighlighter().SetEditedConnector(null);
            }
            base.xCUR(editor, next);
        }
        /// <summary>
        /// Hands the click to the first tool with forwarded set to true, and calls qMnf only when
        /// that tool reports it handled the click.
        /// </summary>
        public override bool gCSu(AxMouseButtons button, bool secondary = false, bool extend = false, bool forwarded = false)
        {
            bool flag = this.GetStates().FirstTool.gCSu(button, secondary, extend, true);
            bool flag2 = flag;
            bool result;
            if (flag2)
            {
                this.editor.qMnf();
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// JCSI always calls qMnf and reports success.
        /// </summary>
        public override bool JCSI()
        {
            this.editor.qMnf();
            return true;
        }
        /// <summary>
        /// kCSZ always calls qMnf and reports success, whatever the editor argument holds.
        /// </summary>
        public override bool kCSZ(RMZ editor)
        {
            this.editor.qMnf();
            return true;
        }
    }

}
