/*
 * Turns mouse presses, releases, rubber-band drags and draw requests into selection changes on the
 * editor. gCSu runs once with commit false on the press and again with commit true on the release.
 * When the press cannot decide, it sets allowPick so the release carries on. Clicks on objects or
 * on empty space go through Cygj, which picks what becomes selected and records anchorPoint. A
 * later click compared against anchorPoint may defer its selection to a one-shot timer handled by
 * OnDelayedSelectTick. JCSI applies a finished drag rectangle, and oCS9 previews the same
 * filtering while the mouse is down; both read Intersect.
 */
namespace iSc
{
    using Quaratia;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using G2e;
    using gxqi;
    using HgT;
    using hF7;
    using Jr9;
    using LJz;
    using nF8;
    using AppRuntime;
    using PM6;
    using pxsC;
    using Ix7j;
    using System.Collections.Generic;
    using pJE;
    using uSF;
    using VxDz;
    using System;
    using System.Windows.Forms;
    using wxDc;
    using Wgh;
    using YgM;
    using YJv;
    using yYd;
    using exQj;

    public class ySB : InteractionState
    {
        /// <summary>
        /// Passed to FilterInRect by both JCSI and oCS9, so the drawn preview and the applied drag
        /// agree; starts true.
        /// </summary>
        private bool intersect = true;
        /// <summary>
        /// Set together with delayedSelectTimer when Cygj defers a repeat click;
        /// OnDelayedSelectTick reads it when the timer fires.
        /// </summary>
        private oJ2 delayedSelectTarget;
        private LO1.jO5 delayedSelectTimer;

        internal ySB(RMZ editor) : base(editor)
        {
        }

        /// <summary>
        /// The setter calls editor.sMnH only on an actual change, so assigning the current value
        /// triggers nothing.
        /// </summary>
        internal bool Intersect
        {
            get
            {
                return this.intersect;
            }
            set
            {
                if (this.intersect != value)
                {
                    this.intersect = value;
                    editor.sMnH();
                }
            }
        }

        /// <summary>
        /// Order: the property setter (which may call sMnH), then bMnV on this state, then the same
        /// flag copied into pdN.Yd3.yBC.
        /// </summary>
        public void zygp(bool enabled)
        {
            this.Intersect = enabled;
            this.editor.bMnV(this, true, false);
            pdN.Yd3.yBC = enabled;
        }

        /// <summary>
        /// Requires a non-null GetOpenContainerWidget, which gCSu checks first. For a Repeater both
        /// editor calls run inside the scope from bM6u(); for anything else the using gets null,
        /// which C# accepts and disposes nothing.
        /// </summary>
        private void EnterEditedItem()
        {
            oJ2 item = this.editor.GetOpenContainerWidget();
            using (item is Repeater ? this.editor.bM6u() : null)
            {
                this.editor.eM6m(item.M0TD(), item.X0TH());
                this.editor.SelectOnlyObject(item, false, true);
            }
        }

        public override bool gCSu(AxMouseButtons button, bool commit = false, bool retain = false, bool defaultResult = false)
        {
            if (base.gCSu(button, commit, retain, false))
            {
                return true;
            }
            // On commit, continue only if the press set allowPick; otherwise the press already finished
            // the work and nothing remains.
            if (commit && !this.allowPick)
            {
                return false;
            }
            // Cleared here so one allowPick covers only a single press/release pair.
            this.allowPick = false;
            if (this.IsClick())
            {
                if (this.editor.GetOpenContainerWidget() != null)
                {
                    this.EnterEditedItem();
                    return true;
                }
                return false;
            }
            if (G2e.a2K.Middle(button))
            {
                return false;
            }
            if (G2e.a2K.Right(button))
            {
                // A right press only sets allowPick; the context target is chosen on the release.
                if (!commit)
                {
                    this.allowPick = true;
                    return false;
                }
                oJ2 target = LJz.DiagramObjectExtensions.GetSingleObjectAtPoint(this.Selection, this.GetMousePoint(), null);
                if (target != null)
                {
                    // When every selected object is a Layer, the first selected object is used
                    // instead of the one under the mouse.
                    if (Wgh.zgc.All<oJ2>(this.Selection, new igb<oJ2, bool>(o => o is Layer)))
                    {
                        target = Wgh.zgc.First<oJ2>(this.Selection);
                    }
                    else if (this.Selection.Count == 1)
                    {
                        // With one object selected, a cached hit that differs from target and
                        // passes R0sz with it is selected through Cygj as a right click and then
                        // used as the target. The local is assigned directly, whatever Cygj
                        // returns.
                        oJ2 commentableAncestor = base.GetObjectAtPointCached(this.GetMousePoint());
                        if (commentableAncestor != null && commentableAncestor != target && rJw.PJn.R0sz(commentableAncestor, target))
                        {
                            this.Cygj(commentableAncestor, true);
                            target = commentableAncestor;
                        }
                    }
                    // When no selected object is under the mouse, the right release falls through
                    // to the general hit handling below.
                    this.editor.IM6q(target);
                    return true;
                }
            }
            else if (!commit && LJz.DiagramObjectExtensions.GetSingleObjectAtPoint(this.Selection, this.GetMousePoint(), null) != null)
            {
                // A non-right press on an already selected object: with retain it records the down
                // point and ends; without retain it defers to the release.
                if (retain)
                {
                    this.anchorPoint = this.GetDownPoint();
                }
                this.allowPick = !retain;
                return false;
            }

            oJ2 hit = base.GetObjectAtPointCached(this.GetMousePoint());
            // Any leavesContext case is deferred to the release unless PMzt is true.
            if (!commit)
            {
                // With a hit, the press leaves the context when the hit lies on another diagram
                // than GetActiveDiagram and FMzQ is false; without a hit, when GetOpenDynamicPanel is non-null.
                bool leavesContext = hit != null
                    ? hit.M0TD() != this.editor.GetActiveDiagram() && !this.editor.FMzQ()
                    : this.editor.GetOpenDynamicPanel() != null;
                if (leavesContext && !this.editor.PMzt())
                {
                    this.allowPick = true;
                    return false;
                }
            }

            // Keeps the single current selection as the hover object instead of the hit. This
            // requires the mouse to be over it, a hit to exist, it to be unlocked, and its
            // Rect.pWy1() to be below 250000.
            oJ2 pressedItem = null;
            if (this.Selection.Count == 1)
            {
                oJ2 selected = this.Selection[0];
                if (selected.IsAtPoint(this.GetMousePoint(), false)
                    && hit != null
                    && (hit.Q0Tn() || !rJw.PJn.R0sz(hit.JCa9(), selected))
                    && !selected.IsLocked
                    && selected.Rect.pWy1() < 250000d)
                {
                    pressedItem = selected;
                }
            }

            // A press on empty space while a current layer is set, or on a locked object, is
            // deferred to the release.
            if (!commit)
            {
                if (hit == null && this.GetCurrentLayer() != null)
                {
                    this.allowPick = true;
                    return false;
                }
                if (hit != null && hit.IsLocked)
                {
                    this.allowPick = true;
                    return false;
                }
            }

            // Cygj may return the hit itself, a parent, a deeper object found under the mouse, or
            // null.
            hit = this.Cygj(hit, G2e.a2K.Right(button));
            // A Layer is never kept as the hover object.
            base.hoverObject = pressedItem ?? hit;
            if (base.hoverObject is Layer)
            {
                base.hoverObject = null;
            }
            if (G2e.a2K.Right(button))
            {
                // With exactly one object selected, that object gets IM6q; otherwise the hit does,
                // possibly null.
                this.editor.IM6q(this.Selection.Count != 1 ? hit : this.Selection[0]);
            }
            // The base call always receives false, so only this method passes the caller's
            // defaultResult back.
            return defaultResult;
        }

        /// <summary>
        /// Walks outward through h0gM while target is an OYs.oFz. It stops at a cYx whose p0gZ is
        /// true, at a zYA.yYH, or at the first non-adapter. It returns null when the chain reaches
        /// null.
        /// </summary>
        private static pJE.tJh FindEditableDiagram(object target)
        {
            while (target != null)
            {
                cYx editor = target as cYx;
                if (editor != null && editor.p0gZ())
                {
                    return (tJh)target;
                }
                if (target is zYA.yYH)
                {
                    return (tJh)target;
                }
                OYs.oFz documentAdapter = target as OYs.oFz;
                if (documentAdapter == null)
                {
                    return (tJh)target;
                }
                target = documentAdapter.h0gM();
            }
            return null;
        }

        /// <summary>
        /// Applies a click on item (null for empty space) to the selection and returns the object
        /// actually chosen. Every call ends by moving anchorPoint to the down point.
        /// </summary>
        public oJ2 Cygj(oJ2 item, bool rightButton = false)
        {
            if (item == null)
            {
                // With Ctrl or Shift held, a click on empty space changes nothing.
                if (!AppRuntime.AppHost.IsControlOrShiftKeyDown)
                {
                    this.editor.ClearSelection(false, false);
                    if (!rightButton)
                    {
                        pJE.tJh diagram = FindEditableDiagram(this.editor.GetActiveDiagram());
                        cYx panelDiagram = diagram as cYx;
                        if (panelDiagram != null && panelDiagram.p0gZ())
                        {
                            // Inside a panel diagram, the panel diagram picked by dTqq with
                            // ContainsCursor as the test is opened; when that yields null, the
                            // found panel diagram is used.
                            cYx hoveredDiagram = Wgh.zgc.dTqq<cYx>(this.editor.zMzx().PanelDiagrams, new ag8<cYx>(this.ContainsCursor));
                            this.editor.eM6m(hoveredDiagram ?? panelDiagram, null);
                        }
                        else
                        {
                            this.editor.eM6m(diagram ?? base.Diagram, null);
                        }
                    }
                }
            }
            else if (!rightButton && AppRuntime.AppHost.IsShiftKeyDown)
            {
                // Shift-click: an item found by zT4Q among the selectable objects goes to
                // SelectObject. Otherwise it goes to its W0TY parent if that parent is selected,
                // is added if it shares the selection's container, or else moves the selection up
                // one level.
                if (Wgh.zgc.zT4Q<oJ2>(this.GetSelectableObjects(), item))
                {
                    this.editor.SelectObject(item, true);
                }
                else
                {
                    oJ2 parent = item.W0TY();
                    if (this.Selection.j0Wm(parent))
                    {
                        item = parent;
                        this.editor.SelectObject(item, true);
                    }
                    else if (this.Selection.HasSameContainer(item))
                    {
                        this.editor.AddObjectToSelection(item);
                    }
                    else
                    {
                        item = parent;
                        // Example: selection [A, B] and a click on C elsewhere gives
                        // SelectOnly([A.W0TY(), B.W0TY(), C.W0TY()]), and the parent of C is
                        // returned.
                        brh<oJ2> items = new brh<oJ2>(Wgh.zgc.Select<oJ2, oJ2>(this.Selection, new igb<oJ2, oJ2>(o => o.W0TY())));
                        items.Add(item);
                        this.editor.SelectOnly(items, false, true);
                    }
                }
            }
            else
            {
                // A reclicked Layer counts as reclickedLayer and reclickedContainer both. It
                // therefore skips the delayed branch and is handled by the container branch.
                bool reclicked = this.Selection.Count == 1 && item == this.Selection[0];
                bool reclickedLayer = reclicked && item is Layer;
                bool reclickedContainer = reclicked && (item is Layer || item is DynamicPanel);

                // When Im6z with tolerance 3.0 holds for anchorPoint and the down point, selection
                // is not changed now. The deeper object is stored and selected by the timer after
                // the smaller of RCnD() and 200 (RCnD 500 gives 200, RCnD 150 gives 150).
                if (!rightButton && this.Selection.Count == 1 && exQj.dxQC.Im6z(this.anchorPoint, this.GetDownPoint(), 3.0) && !reclickedLayer)
                {
                    item = base.FindObjectAtPoint(this.GetMousePoint(), this.Selection[0], false) ?? item;
                    this.delayedSelectTarget = item;
                    this.delayedSelectTimer = AppRuntime.AppHost.TimeoutInvoke(Math.Min(AppRuntime.AppHost.Options.RCnD(), 200), false, new EventHandler(this.OnDelayedSelectTick), wxDc.FxDB.bJku(197568), false);
                    this.delayedSelectTimer.Start();
                }
                else if (!rightButton && reclickedContainer)
                {
                    // Passing true to FindObjectAtPoint searches from the reclicked layer or panel
                    // for an object under the mouse, keeping item when nothing is found.
                    item = base.FindObjectAtPoint(this.GetMousePoint(), this.Selection[0], true) ?? item;
                    this.editor.SelectOnlyObject(item, false, false);
                }
                else if (!rightButton && this.editor.PMzt())
                {
                    // When PMzt is true, the item is moved into the current panel diagram of a
                    // selected DynamicPanel, or into the open cYx diagram, before being selected.
                    DynamicPanel panel;
                    if (Wgh.zgc.rTqR<DynamicPanel>(this.Selection, out panel))
                    {
                        this.editor.XMjI(true);
                        this.editor.eM6m(panel.CurrentPanelDiagram, null);
                        this.editor.kMcf(Wgh.zgc.OTqY<oJ2>(item), panel.CurrentPanelDiagram);
                    }
                    else
                    {
                        cYx editedDiagram = this.editor.GetOpenDiagram() as cYx;
                        if (editedDiagram != null)
                        {
                            this.editor.XMjI(true);
                            this.editor.kMcf(Wgh.zgc.OTqY<oJ2>(item), editedDiagram);
                        }
                    }
                    this.editor.SelectOnlyObject(item, false, false);
                }
                else
                {
                    IEditContainer container = item as IEditContainer;
                    // Clicking a container already in the GetOpenEditContainers set enters it and selects nothing
                    // inside; layers never enter.
                    if (container != null && this.editor.GetOpenEditContainers().Contains(container) && !(item is Layer))
                    {
                        // An open DynamicPanel opens its CurrentPanelDiagram and an open Repeater
                        // its BaseDiagram; null is then both selected and returned.
                        DynamicPanel panem = container as DynamicPanel;
                        if (panem != null)
                        {
                            this.editor.eM6m(panem.CurrentPanelDiagram, null);
                        }
                        else
                        {
                            Repeater repeater = container as Repeater;
                            if (repeater != null)
                            {
                                this.editor.eM6m(repeater.BaseDiagram, null);
                            }
                        }
                        item = null;
                    }
                    this.editor.SelectOnlyObject(item, false, false);
                }
            }
            // Runs on every path; the next call's Im6z check and OnDelayedSelectTick both rely on
            // this value.
            this.anchorPoint = this.GetDownPoint();
            return item;
        }

        private void OnDelayedSelectTick(object sender, EventArgs e)
        {
            // The delayed target is applied only when the check on anchorPoint returns false; the timer
            // is disposed and cleared on every tick, so it fires once.
            if (!anchorPoint.IsZero())
            {
                this.editor.SelectOnlyObject(this.delayedSelectTarget, false, false);
            }
            delayedSelectTimer.Dispose();
            delayedSelectTimer = null;
        }

        /// <summary>
        /// Applies the drag rectangle on release and returns false only when the rectangle is
        /// empty.
        /// </summary>
        public override bool JCSI()
        {
            gxqi.Qxqy bounds = GetDragRect();
            if (bounds.IsEmpty(true))
            {
                return false;
            }

            bool additive = AppRuntime.AppHost.IsControlOrShiftKeyDown;
            // The objects go through FlattenContainers, WhereType<Layer> and FilterInRect (with
            // Intersect and the current layer), then keep only those on the active diagram.
            List<oJ2> items = Wgh.zgc.ITqD<oJ2>(LJz.DiagramObjectExtensions.FilterInRect(LJz.DiagramObjectExtensions.WhereType<Layer>(LJz.DiagramObjectExtensions.FlattenContainers(this.DiagramObjects)), bounds, this.Intersect, this.GetCurrentLayer()));
            items = Wgh.zgc.ITqD<oJ2>(Wgh.zgc.bTuF<oJ2>(items, new igb<oJ2, bool>(this.IsOnCurrentDiagram)));
            // Example: items {A, B} and selection {B, C} give SetSelection({B}, true) and then
            // AddToSelection({A}).
            if (additive)
            {
                qFa currentSelection = LJz.DiagramObjectExtensions.ToObjectSet(this.GetSelectableObjects());
                this.editor.SetSelection(LJz.DiagramObjectExtensions.IntersectWithSet(items, currentSelection), true);
                this.editor.AddToSelection(LJz.DiagramObjectExtensions.ExceptSet<oJ2>(items, currentSelection));
            }
            else
            {
                // When prs(items) holds, SelectOnly runs inside the scope returned by XM6J, which
                // the finally block disposes even if SelectOnly throws.
                if (Wgh.zgc.prs(items))
                {
                    IDisposable disposable = this.editor.XM6J();
                    try
                    {
                        editor.SelectOnly(items, false, true);
                    }
                    finally
                    {
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
                else
                {
                    editor.SelectOnly(items, false, true);
                }

                // If the drag selected nothing while a current layer is set, go back to the current diagram.
                if (this.editor.SelectionCount() == 0 && this.GetCurrentLayer() != null)
                {
                    this.editor.eM6m(this.editor.GetActiveDiagram(), null);
                }
            }

            // Runs for both additive and replacing drags.
            this.editor.XMNA();

            // An empty non-additive drag passes the bounds to each handle.
            if (!additive && this.Selection.Count == 0)
            {
                foreach (cSr.DiagramMode item in this.GetHandles())
                {
                    item.ViewChanged(bounds);
                }
            }
            return true;
        }

        public override void oCS9(jx7C context)
        {
            // Draw the highlight only while the mouse is down; base drawing is skipped too.
            if (!this.IsMouseDown())
            {
                return;
            }

            gxqi.Qxqy bounds = GetDragRect();
            if (!bounds.IsEmpty(true))
            {
                InteractionState.Byg4(context, bounds);
                List<oJ2> items = Wgh.zgc.ITqD<oJ2>(LJz.DiagramObjectExtensions.FilterInRect(LJz.DiagramObjectExtensions.WhereType<Layer>(LJz.DiagramObjectExtensions.FlattenContainers(this.DiagramObjects)), bounds, this.Intersect, this.GetCurrentLayer()));
                // Uses the same chain as JCSI. IsOnActiveDiagram and IsOnCurrentDiagram both
                // compare M0TD with GetActiveDiagram, so the highlighted objects match what the
                // drag will select.
                items = Wgh.zgc.ITqD<oJ2>(Wgh.zgc.bTuF<oJ2>(items, new igb<oJ2, bool>(this.IsOnActiveDiagram)));
                this.editor.BMNK(context, items);
            }
            // Reached on every mouse-down draw, including an empty rectangle, where only base
            // drawing happens.
            base.oCS9(context);
        }

        /// <summary>
        /// Test passed to dTqq in Cygj to pick the panel diagram under the mouse.
        /// </summary>
        private bool ContainsCursor(cYx diagram)
        {
            return diagram.D0gP(this.GetMousePoint());
        }

        private bool IsOnCurrentDiagram(oJ2 item)
        {
            return (item.M0TD() == this.editor.GetActiveDiagram());
        }

        private bool IsOnActiveDiagram(oJ2 item)
        {
            return (item.M0TD() == this.editor.GetActiveDiagram());
        }
    }
}
