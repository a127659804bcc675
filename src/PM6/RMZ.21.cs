/*
 * Handles the in-place text editor's life cycle, the end of drags and moves with optional
 * snapping, mouse-up handling, and queries about which dynamic panel, repeater or layer is open
 * for editing. BeginEdit registers a control through fMLm and EndEdit clears it again; both raise
 * the capability change through XMS1. A move is tracked by the Eyhx flag and the start point dyhQ,
 * and both FinishDrag and HandleMouseUp settle it through CompleteMove. Most container queries
 * start from the open diagram Pyho, and the list builders walk outward from the innermost open
 * container through host diagrams.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// Capabilities are computed before the control is shown when it is a GOm.vOw, and again
        /// after focus only if the MTuN check on it passes. In that second case an H0b text box
        /// also gets its whole text selected.
        /// </summary>
        public void BeginEdit(GnV.JnP editControl)
        {
            fMLm(editControl);
            if (editControl is GOm.vOw)
            {
                UpdateEditCapabilities();
            }

            editControl.Visible = true;
            XMS1(EventArgs.Empty);
            Host.Focus(editControl);
            // When this check fails the method stops here, so neither the second capability update
            // nor the text selection happens.
            if (!Wgh.zgc.MTuN<GOm.vOw>(editControl))
            {
                return;
            }

            UpdateEditCapabilities();
            if (editControl is P0y.H0b textBox)
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Sets the editor's read-only state from IsEditable, then hands the editor's namespace
        /// state to Controller.BWDa before copying its Capabilities. Any change BWDa makes to that
        /// state is therefore reflected in Capabilities. This assumes vMLB returns an editor; a
        /// null one throws at the ReadOnly assignment.
        /// </summary>
        private void UpdateEditCapabilities()
        {
            JOT.cOG editor = vMLB();
            editor.ReadOnly = !IsEditable();
            DxT6.rxTZ state = ((vxTb.INamespaceContainer)editor).GetNamespace();
            Controller.BWDa(state);
            Capabilities = state.Capabilities;
        }

        public void RefreshActiveHandler()
        {
            // eMLu can return null, and bounds are only recomputed when a handler exists.
            TextEditProxies.TextEditProxy handler = eMLu();
            if (handler != null)
            {
                handler.UpdateEditorBounds();
            }
        }

        /// <summary>
        /// Returns false and leaves Return to the editor when there is no editor or it accepts
        /// Return. Otherwise it ends the edit, moves focus back to this control and reports the key
        /// as handled.
        /// </summary>
        private bool TryEndEditOnReturn()
        {
            JOT.cOG editor = vMLB();
            if (editor == null || editor.AcceptsReturn)
            {
                return false;
            }

            EndEdit(true);
            Focus();
            return true;
        }

        /// <summary>
        /// Does nothing when lyhb is set or no text edit is active. Otherwise it gives the
        /// controller the editor's namespace state, hides the edit control, clears what BeginEdit
        /// passed to fMLm and raises XMS1 and aMSj. It finishes with kMST on the current selection.
        /// </summary>
        public void EndEdit(bool commit = true)
        {
            if (lyhb || !IsTextEditing())
            {
                return;
            }

            kxTi.KxTy controller = Controller;
            vxTb.INamespaceContainer editor = (vxTb.INamespaceContainer)vMLB();
            // Unlike UpdateEditCapabilities, this tolerates a missing editor, in which case pWDg
            // receives null.
            DxT6.rxTZ state = editor == null ? null : editor.GetNamespace();
            controller.pWDg(state);
            eMLs().Blur();
            eMLs().Visible = false;
            XMLq(null);
            fMLm(null);
            XMS1(EventArgs.Empty);
            aMSj(EventArgs.Empty);
            kMST(Selection, null);
        }

        /// <summary>
        /// Raises the capability change (Eywn, whose handlers AddHandlerTwo registers); starting or
        /// ending a text edit changes what the editor can do.
        /// </summary>
        private void XMS1(EventArgs e)
        {
            Eywn.Raise(this, e);
        }

        /// <summary>
        /// When GetOptionA is set, it clears that mode and lets a PWn widget finish through gyjT.
        /// Otherwise, if a move is pending on a widget, WMLU and then CompleteMove apply it. In
        /// every case it resets the drag state, including Eyhx, which covers the branches that
        /// never reach CompleteMove.
        /// </summary>
        public void FinishDrag()
        {
            if (GetOptionA())
            {
                SetOptionA(false);
                uMjq(null);
                UKd.SKx.PWn widget = vMjj() as UKd.SKx.PWn;
                if (widget != null)
                {
                    widget.gyjT();
                }
            }
            else if (Eyhx && vMjj() != null)
            {
                WMLU(mMzT());
                CompleteMove(null);
            }

            cMLX(null);
            Eyhx = false;
            KMjL(null);
        }

        /// <summary>
        /// Edit controls in oyw2 are asked in order, and the first one that handles the mouse-up
        /// stops the walk, so later ones are not called.
        /// </summary>
        private bool DispatchToEditControls(QvZ.Sv4 args, Ix7j.jx7C context)
        {
            foreach (cSr.DiagramMode editControl in oyw2)
            {
                if (editControl.MouseUp(args, context))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false unless a move is pending on a widget. The target is the current point
        /// dMLn(), shifted by a snap adjustment only when the eCtG check fails, a snap option is on
        /// and the widget's WCUw allows it. Example: point (10,20) with adjustment (2,-1) gives
        /// target (12,19), and with dyhQ at (4,5) Moved receives (8,14).
        /// </summary>
        private bool CompleteMove(Ix7j.jx7C context = null)
        {
            if (!Eyhx || vMjj() == null)
            {
                return false;
            }

            // Whatever GetOrCreateContext returns is disposed in the finally block even if the
            // move throws; a null return leaves nothing to dispose.
            Ix7j.jx7C scope = GetOrCreateContext(ref context);
            try
            {
                global::Geometry.Vector2D target;
                if (!AppRuntime.AppHost.Services.eCtG(AppRuntime.AppHost.SitePageFileLookup.VCnX())
                    && (SnapToGrid || SnapToGuides || SnapToObjects)
                    && vMjj().WCUw())
                {
                    if (vMjj() is UKd.SKx.PWn widget)
                    {
                        // PWn widgets snap through AMY0, using the EMYT form of the current point
                        // and the widget's position; other widgets use bMYw.
                        target = dMLn() + AMY0(EMYT(dMLn()), G2e.a2K.Ivay(widget.Position), context, true, true);
                    }
                    else
                    {
                        target = dMLn() + bMYw(dMLn(), context);
                    }
                }
                else
                {
                    target = dMLn();
                }

                // Eyhx is cleared before Moved runs, so a nested CompleteMove call during Moved
                // returns false.
                Eyhx = false;
                global::Geometry.Vector2D delta = target - dyhQ;
                vMjj().Moved(delta.X, delta.Y);
                NM6C();
            }
            finally
            {
                if (scope != null)
                {
                    scope.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the zone under the current point and always tries to complete a pending move
        /// first. The zone's left-button and right-button handlers are then combined into the
        /// result. If the zone is also the current widget, its own button handling and, failing
        /// that, a right-click context menu can still claim the event.
        /// </summary>
        private bool HandleMouseUp(QvZ.Sv4 args, Ix7j.jx7C context)
        {
            LSO.Zone hit = wMS2(dMLn()) as LSO.Zone;
            bool handled = CompleteMove(context);
            if (hit != null)
            {
                if (G2e.a2K.Left(args.HvP5()))
                {
                    // The non-short-circuit | lets vCUg and CCUr run even when handled is already
                    // true.
                    handled = handled | hit.vCUg();
                }

                if (G2e.a2K.Right(args.HvP5()))
                {
                    handled = handled | hit.CCUr();
                }
            }

            if (ReferenceEquals(vMjj(), hit) && hit != null)
            {
                // This early return reports false even after a completed move, and it skips the
                // KMjL(null) reset at the end.
                if (!IsEditable() && !vMjj().lCSo())
                {
                    return false;
                }

                handled = handled | vMjj().HandlesButton(args.HvP5());
                if (!handled && G2e.a2K.Right(args.HvP5()) && vMjj().GetTag() != null)
                {
                    // The menu appears only when nothing else handled the event, the right button
                    // was released and the widget has a tag. Its position, Hyh3 minus GMrN()
                    // scaled by BMAA(), is converted to screen coordinates through mywd.
                    global::Geometry.Vector2D menuLocation = mywd.PointToScreen(Hyh3 - GMrN() * BMAA());
                    Client.ShowContextMenu(vMjj().GetTag(), menuLocation);
                    handled = true;
                }
            }

            KMjL(null);
            return handled;
        }

        /// <summary>
        /// When the OMLw flag is set, it clears the flag before calling XMNA.
        /// </summary>
        private void ExitEditingIfActive()
        {
            if (OMLw())
            {
                OMLt(false);
                XMNA();
            }
        }

        /// <summary>
        /// When pCUv reports true, it clears the flag and returns false without asking JCSI.
        /// Otherwise it returns false if the flag was already clear, or clears it and returns what
        /// JCSI reports.
        /// </summary>
        private bool TryExitEditing()
        {
            if (cMjt().pCUv())
            {
                OMLt(false);
                return false;
            }

            if (!OMLw())
            {
                return false;
            }

            OMLt(false);
            return cMjt().JCSI();
        }

        /// <summary>
        /// Returns Selection itself when the PTqx check on it passes or no container is open.
        /// Otherwise it returns a new one-item list holding the open panel or repeater.
        /// </summary>
        public hF7.SameContainerObjectList GetEffectiveSelection()
        {
            if (Wgh.zgc.PTqx<YJv.oJ2>(Selection) || GetOpenContainerWidget() == null)
            {
                return Selection;
            }

            return new hF7.SameContainerObjectList(GetOpenContainerWidget());
        }

        public YJv.oJ2 GetSingleSelectedWidget()
        {
            if (GetEffectiveSelection().Count == 1)
            {
                return GetEffectiveSelection()[0];
            }

            return null;
        }

        public pJE.tJh GetOpenDiagram()
        {
            return Pyho;
        }

        /// <summary>
        /// Guid.Empty stands for no open diagram.
        /// </summary>
        public Guid GetOpenDiagramId()
        {
            if (Pyho != null)
            {
                return Pyho.EmsJ();
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Prefers the open diagram Pyho and falls back to Diagram.
        /// </summary>
        public pJE.tJh GetActiveDiagram()
        {
            pJE.tJh diagram = Pyho;
            if (diagram is null)
            {
                diagram = Diagram;
            }

            return diagram;
        }

        public DynamicPanel GetOpenDynamicPanel()
        {
            yYd.cYx panelDiagram = Pyho as yYd.cYx;
            if (panelDiagram is null)
            {
                return null;
            }

            return panelDiagram.j0gK();
        }

        public Repeater GetOpenRepeater()
        {
            zYA.yYH templateDiagram = Pyho as zYA.yYH;
            if (templateDiagram is null)
            {
                return null;
            }

            return templateDiagram.Repeater;
        }

        /// <summary>
        /// A dynamic panel takes precedence over a repeater; both are derived from Pyho.
        /// </summary>
        public YJv.oJ2 GetOpenContainerWidget()
        {
            if (GetOpenDynamicPanel() != null)
            {
                return GetOpenDynamicPanel();
            }

            if (GetOpenRepeater() != null)
            {
                return GetOpenRepeater();
            }

            return null;
        }

        public bool IsInRepeater()
        {
            return GetOpenRepeater() is not null;
        }

        /// <summary>
        /// Unlike IsInRepeater, this checks the active diagram, so it also looks at Diagram when
        /// nothing is open.
        /// </summary>
        public bool IsInRepeaterTemplate()
        {
            pJE.tJh diagram = GetActiveDiagram();
            zYA.yYH templateDiagram = diagram is null ? null : vFm.MFw.AsDiagramObjectSet(diagram);
            return templateDiagram is not null;
        }

        public bool IsInRepeaterContext()
        {
            if (IsInRepeater())
            {
                return true;
            }

            return IsInRepeaterTemplate();
        }

        public bool IsRepeaterEditing()
        {
            return IsInRepeaterContext();
        }

        /// <summary>
        /// Returns the negated offset of the open container. A panel in all-states mode uses its
        /// current panel diagram's SCYu. Other containers use W0Tq, plus PaddingLocation for a
        /// repeater. Example: W0Tq (5,5) and padding (2,3) give (-7,-8); with no container the
        /// result is zero.
        /// </summary>
        public global::Geometry.Vector2D GetContainerPaddingOffset()
        {
            global::Geometry.Vector2D offset = global::Geometry.Vector2D.Zero;
            if (GetOpenDynamicPanel() != null && GetOpenDynamicPanel().InAllStatesMode)
            {
                offset = GetOpenDynamicPanel().CurrentPanelDiagram.SCYu();
                return -offset;
            }

            if (GetOpenContainerWidget() != null)
            {
                offset = GetOpenContainerWidget().W0Tq();
                if (GetOpenContainerWidget() is Repeater repeater)
                {
                    offset = offset + repeater.PaddingLocation;
                }
            }

            return -offset;
        }

        /// <summary>
        /// Collects dynamic panels innermost first, moving from each widget to its host diagram's
        /// PCYZ widget. The walk stops when a host is not an oFz.
        /// </summary>
        internal List<DynamicPanel> GetOpenDynamicPanels()
        {
            var panels = new List<DynamicPanel>();
            YJv.oJ2 container = GetOpenContainerWidget();
            if (container != null)
            {
                YJv.oJ2 current = container;
                while (current != null)
                {
                    if (current is DynamicPanel panel)
                    {
                        panels.Add(panel);
                    }

                    if (current.M0TD() is OYs.oFz hostDiagram)
                    {
                        current = hostDiagram.PCYZ();
                    }
                    else
                    {
                        current = null;
                    }
                }
            }

            return panels;
        }

        /// <summary>
        /// The same outward walk as GetOpenDynamicPanels, collecting repeaters instead.
        /// </summary>
        private List<Repeater> GetOpenRepeaters()
        {
            var repeaters = new List<Repeater>();
            YJv.oJ2 container = GetOpenContainerWidget();
            if (container != null)
            {
                YJv.oJ2 current = container;
                while (current != null)
                {
                    if (current is Repeater repeater)
                    {
                        repeaters.Add(repeater);
                    }

                    if (current.M0TD() is OYs.oFz hostDiagram)
                    {
                        current = hostDiagram.PCYZ();
                    }
                    else
                    {
                        current = null;
                    }
                }
            }

            return repeaters;
        }

        /// <summary>
        /// Adds each container from the current one outward. A container that is not a widget but
        /// is an oFz diagram continues from its PCYZ widget. The widget's layer comes next when it
        /// has one; otherwise the enclosing panel or repeater does. The chain ends at the root
        /// Diagram.
        /// </summary>
        public List<IEditContainer> GetOpenEditContainers()
        {
            var containers = new List<IEditContainer>();
            IEditContainer editContainer = GetCurrentEditContainer();
            if (editContainer != null)
            {
                IEditContainer current = editContainer;
                while (current != null)
                {
                    containers.Add(current);
                    YJv.oJ2 widget = current as YJv.oJ2;
                    if (!(current is YJv.oJ2))
                    {
                        if (current is OYs.oFz diagram)
                        {
                            widget = diagram.PCYZ();
                        }
                        else
                        {
                            widget = null;
                        }
                    }

                    Layer layer = widget.X0TH();
                    if (layer != null)
                    {
                        current = layer;
                    }
                    else
                    {
                        yYd.cYx panelDiagram = widget.M0TD() as yYd.cYx;
                        if (panelDiagram != null && panelDiagram != Diagram)
                        {
                            // In all-states mode the panel diagram itself is the next container;
                            // otherwise the panel widget is.
                            if (panelDiagram.j0gK().InAllStatesMode)
                            {
                                current = panelDiagram;
                            }
                            else
                            {
                                current = panelDiagram.j0gK();
                            }
                        }
                        else
                        {
                            zYA.yYH templateDiagram = widget.M0TD() as zYA.yYH;
                            if (templateDiagram == null || templateDiagram == Diagram)
                            {
                                // A host diagram that is the root Diagram, or neither a panel nor
                                // a template diagram, ends the chain.
                                break;
                            }

                            current = templateDiagram.Repeater;
                        }
                    }
                }
            }

            return containers;
        }

        public Layer GetActiveLayer()
        {
            pJE.tJh diagram = GetActiveDiagram();
            if (diagram is null)
            {
                return null;
            }

            return diagram.o0ti();
        }

        public global::Geometry.Vector2D GetOrigin()
        {
            // A NaN in the stored origin Pyh8 means none is set. The double negation returns the
            // container's positive offset, so a repeater offset of (-7,-8) yields (7,8).
            if (Pyh8.HasNaN())
            {
                return -GetContainerPaddingOffset();
            }

            return Pyh8;
        }

        public IEditContainer GetCurrentEditContainer()
        {
            // The active layer wins, then the open panel or repeater, then mMz1.
            IEditContainer container = GetActiveLayer();
            if (container != null)
            {
                return container;
            }

            container = (IEditContainer)GetOpenContainerWidget();
            if (container != null)
            {
                return container;
            }

            return mMz1();
        }

        /// <summary>
        /// Clears OpenChildContainer along the whole edit-container chain, then turns off X0wj on
        /// the active diagram. Each open panel is reset to panel index 0 and refreshed through
        /// u0hF, and each open repeater's cached evaluations are dropped. All three lists are built
        /// from Pyho's state at the time of the call.
        /// </summary>
        private void CloseOpenContainers()
        {
            foreach (IEditContainer container in GetOpenEditContainers())
            {
                container.OpenChildContainer = null;
            }

            GetActiveDiagram().X0wj(false);
            foreach (DynamicPanel panel in GetOpenDynamicPanels())
            {
                panel.CurrentPanelDiagram.m0tw(false);
                panel.CurrentPanelIndex = 0;
                panel.u0hF(true, true);
            }

            foreach (Repeater repeater in GetOpenRepeaters())
            {
                repeater.BaseDiagram.m0tw(false);
                repeater.ClearEvalCacheAllKeys();
            }
        }
    }
}
