/*
 * Switches which diagram and layer the editor is editing and keeps open dynamic panels, repeaters
 * and edit containers in step with that switch. eM6m is the entry point: it ends editing, closes
 * open containers, stores the new diagram in Pyho, calls iM6v to realign the open container chain,
 * then refreshes and raises Mywh if anything changed. A flag set by XM6J and cleared when its
 * result is disposed makes eM6m return at once while a guarded step runs. The rest handles a
 * pointer event dispatch chain, context menus, moving items and the pointer position in diagram
 * coordinates.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Util;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// Realigns open containers after the active diagram changed: the open dynamic panel is set
        /// to the state holding Pyho, and every other open panel is set to the state containing the
        /// diagram of the container visited before it, starting from the open container widget.
        /// </summary>
        private void iM6v()
        {
            GetActiveDiagram().X0wj(true);
            GetActiveDiagram().Update(Qwt.awv.Normal(wMpA(), true, false, false, true));
            if (GetOpenDynamicPanel() != null)
            {
                GetOpenDynamicPanel().CurrentPanelIndex = GetOpenDynamicPanel().GetPanelStateDiagramIndex(Pyho.EmsJ());
                GetOpenDynamicPanel().CurrentPanelDiagram.m0tw(true);
                GetOpenDynamicPanel().u0hF(true, true);
            }

            List<DynamicPanel> dynamicPanelList = GetOpenDynamicPanels();
            YJv.oJ2 child = GetOpenContainerWidget();
            foreach (DynamicPanel dynamicPanel in dynamicPanelList)
            {
                // That panel was already set from Pyho above, so it is skipped here.
                if (dynamicPanel == GetOpenDynamicPanel())
                    continue;
                pJE.tJh childDiagram = child.M0TD();
                zYA.yYH repeaterDiagram = childDiagram as zYA.yYH;
                // When the child's diagram belongs to a repeater, the repeater's own diagram is
                // used so the lookup finds the panel state that holds the repeater.
                if (repeaterDiagram != null)
                    childDiagram = repeaterDiagram.Repeater.M0TD();
                dynamicPanel.CurrentPanelIndex = dynamicPanel.GetPanelStateDiagramIndex(childDiagram.EmsJ());
                dynamicPanel.CurrentPanelDiagram.m0tw(true);
                dynamicPanel.u0hF(true, true);
                // Advances the chain so the next panel resolves its state from this panel.
                child = dynamicPanel;
            }

            foreach (Repeater repeater in GetOpenRepeaters())
            {
                repeater.BaseDiagram.m0tw(true);
                repeater.ClearEvalCacheAllKeys();
            }

            List<IEditContainer> editContainerList = GetOpenEditContainers();
            IEditContainer openChild = null;
            // Links each edit container to the one before it in list order; the first gets null.
            foreach (IEditContainer editContainer in editContainerList)
            {
                editContainer.OpenChildContainer = openChild;
                openChild = editContainer;
            }
        }

        /// <summary>
        /// Re-enters the current edit container's diagram and layer; the suspension from bM6u is
        /// taken only when the selection is updated and the container is a Repeater.
        /// </summary>
        internal void BM6s(bool updateSelection)
        {
            YJv.oJ2 selected = GetCurrentEditContainer() as YJv.oJ2;
            IDisposable suspension = updateSelection && selected is Repeater ? bM6u() : null;
            // A null suspension is allowed here, and using then disposes nothing.
            using (suspension)
            {
                if (selected != null)
                    eM6m(selected.M0TD(), selected.X0TH());
                if (updateSelection)
                    SelectOnlyObject(selected, false, true);
            }
        }

        /// <summary>
        /// Does nothing while the XM6J flag is set, so calls made during EndEdit or the selection
        /// reset below cannot start a nested switch.
        /// </summary>
        public void eM6m(pJE.tJh diagram, Layer layer)
        {
            if (tMLc())
                return;

            // Kept NaN for the whole switch and set to the negated container padding offset only
            // on the normal path at the end; the early return for a null diagram leaves it NaN.
            Pyh8 = global::Geometry.Vector2D.NaN;
            bool changed = false;
            if (GetActiveDiagram() != diagram)
            {
                using (XM6J())
                {
                    EndEdit(true);
                }
                CloseOpenContainers();
                if (Pyho != null)
                    Pyho.G0tg(null);
                // Null in Pyho stands for the top-level Diagram, so only nested diagrams are
                // stored.
                Pyho = diagram == Diagram ? null : diagram;
                // A null diagram closes everything, hides the uMpO view and returns without
                // raising Mywh.
                if (diagram == null)
                {
                    if (FMzQ())
                        fMza(null);
                    uMpO().Hide();
                    GMNj(true);
                    pMSf(true);
                    return;
                }
                iM6v();
                // The selection is cleared when it is empty or j0Wm reports the open container
                // widget, under XM6J so it cannot re-enter this method.
                if (GetOpenContainerWidget() != null && (Selection.IsEmpty() || Selection.j0Wm(GetOpenContainerWidget())))
                {
                    using (XM6J())
                    {
                        SelectOnlyObject(null, false, true);
                    }
                }
                uMpO().Update();
                GetActiveDiagram().X0wj(true);
                changed = true;
            }

            if (GetActiveDiagram() != null && GetActiveDiagram().o0ti() != layer)
            {
                GetActiveDiagram().G0tg(layer);
                changed = true;
            }

            // Leaves all-states mode and clears the zMzx panel when it is in that mode and no
            // diagram is active or the active one corresponds to it, or whenever it is not in that
            // mode.
            if (FMzQ() && (!zMzx().InAllStatesMode || GetActiveDiagram() == null || vFm.MFw.CorrespondsTo(GetActiveDiagram(), zMzx())))
            {
                zMzx().InAllStatesMode = false;
                fMza(null);
                changed = true;
            }

            // If the opened diagram sits in a panel host whose panel differs from zMzx, that panel
            // becomes the one passed to fMza.
            yYd.cYx panelHost = vMrx(GetOpenDiagram() as OYs.oFz);
            DynamicPanel hostPanel = panelHost != null ? panelHost.j0gK() : null;
            if (hostPanel != null && hostPanel != zMzx())
            {
                fMza(hostPanel);
                changed = true;
            }

            // Any of the four branches above sets changed; only then are views refreshed and Mywh
            // raised.
            if (changed)
            {
                bMpi().dyTD();
                pMSf(true);
                mMnd(GetOpenContainerWidget() != null ? RMN9(false) : gxqi.Qxqy.BWy2);
                GMNj(true);
                SywF.IynW();
                mM6W(EventArgs.Empty);
            }
            Pyh8 = -GetContainerPaddingOffset();
        }

        public event EventHandler Mywh
        {
            add
            {
                Qyhd.Add(value, true);
            }
            remove
            {
                Qyhd.Remove(value);
            }
        }

        private void mM6W(EventArgs e)
        {
            Qyhd.Raise(this, e);
        }

        private void JMS3(mS1.DiagramObjectEventArgs e)
        {
            Ryw5.Raise(this, e);
        }

        /// <summary>
        /// Returns early when nMph is true, when the diagram is neither the top-level Diagram nor
        /// null, or when a layer is given and more than one DynamicPanel, Repeater or qSK container
        /// is open.
        /// </summary>
        private void PM6B(pJE.tJh diagram, Layer layer)
        {
            if (nMph())
                return;
            if (diagram != Diagram && diagram != null)
                return;
            if (layer != null)
            {
                int nestedCount = 0;
                foreach (IEditContainer editContainer in GetOpenEditContainers())
                {
                    if (editContainer is DynamicPanel || editContainer is Repeater || editContainer is nSe.qSK)
                    {
                        nestedCount++;
                        if (nestedCount > 1)
                            return;
                    }
                }
            }
            if (!DMrU())
                return;
            xMrS(new global::Geometry.Vector2D(0d, 0d));
            zMrY(false);
            MMnI();
        }

        private bool tMLc()
        {
            return uyh9;
        }

        private void HMLN(bool value)
        {
            uyh9 = value;
        }

        private void WMrC()
        {
            HMLN(false);
        }

        /// <summary>
        /// Returns null when the flag is already set, so a nested caller's using disposes nothing
        /// and only the outermost scope clears the flag.
        /// </summary>
        public Disposables.DisposableAction XM6J()
        {
            if (tMLc())
                return null;
            HMLN(true);
            return new Disposables.DisposableAction(new Lg5.Ogg(WMrC), null);
        }

        public IDisposable bM6u()
        {
            return uMpO().HyQk();
        }

        public void IM6q(YJv.oJ2 item)
        {
            // The stored pointer position Hyh3, offset by GMrN scaled by BMAA, is converted to
            // screen coordinates.
            global::Geometry.Vector2D location = mywd.PointToScreen(Hyh3 - GMrN() * BMAA());
            if (item != null)
            {
                yxTX.GxTp contextMenu = gM2.bM9.kyB6(item);
                if (contextMenu != null)
                {
                    // A menu from kyB6 takes priority; otherwise, or for a null item, the Ryw5
                    // event is raised with the item and location.
                    Client.ShowContextMenu(contextMenu, location);
                    return;
                }
            }
            JMS3(new mS1.DiagramObjectEventArgs(item, location));
        }

        public void VM64(nfA.afH movingItem, global::Geometry.Vector2D location)
        {
            // Positions the item at the location minus GMrN, scaled by BMAA, before registering
            // it.
            movingItem.ssxQ((location - GMrN()) * BMAA());
            mywd.Register(movingItem);
        }

        public global::Geometry.Vector2D dMLn()
        {
            return GyhH;
        }

        private void WMLU(global::Geometry.Vector2D value)
        {
            GyhH = value;
        }

        public global::Geometry.Vector2D fML6()
        {
            // Rounds to whole numbers with midpoints away from zero, so 2.5 becomes 3 and -2.5
            // becomes -3.
            return dMLn().Round(0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Records the pointer position, then tries in order exiting editing, edit controls,
        /// HandleMouseUp and the mode from cMjt, stopping at the first that handles the event; kCUC
        /// gets it otherwise.
        /// </summary>
        private void fM6O(object sender, QvZ.Sv4 e)
        {
            mywd.SetFocused(false);
            iMjX(false);
            if (Diagram == null || !AllowsInteraction())
                return;

            qyhI = null;
            SetOptionA(false);
            Hyh3 = e.Location;
            using (Ix7j.jx7C context = CreateContext(true))
            {
                WMLU(exQj.dxQC.ymrJ(Hyh3, context));
                bool handled = false;
                // When fCUM is true the whole chain is skipped and the event goes straight to
                // kCUC.
                if (!cMjt().fCUM())
                {
                    handled = TryExitEditing();
                    if (!handled)
                        handled = DispatchToEditControls(e, context);
                    if (!handled)
                        handled = HandleMouseUp(e, context);
                    if (!handled)
                    {
                        Layer layerBefore = GetActiveLayer();
                        handled = cMjt().gCSu(e.HvP5(), true, false, false);
                        Layer layerAfter = GetActiveLayer();
                        // Comparing the active layer before and after tells whether the mode's
                        // handling switched layers.
                        if (layerBefore != layerAfter)
                            iMjX(true);
                    }
                }
                if (!handled)
                    cMjt().kCUC(this, e, context);
            }
            // Runs whether or not the event was handled, but not after the early return for no
            // diagram or no interaction.
            FM6V();
            XMNA();
        }

        private bool yM6R(QvZ.Sv4 e, Ix7j.jx7C context)
        {
            // Tools are asked in list order and the first to return true stops the search.
            foreach (cSr.DiagramMode tool in oyw2)
            {
                if (tool.MouseMove(e, context))
                    return true;
            }
            return false;
        }

        public void BM6x(IEnumerable<YJv.oJ2> items, GeometryEditType editType)
        {
            // The sizing rectangle of all items is converted and sent with the edit type through
            // nMSE.
            gxqi.Qxqy bounds = LJz.DiagramObjectExtensions.SizingRect(items).RCh7();
            nMSE(new S2p.ValueEventArgs<ValueTuple<gxqi.Qxqy, GeometryEditType>>(
                new ValueTuple<gxqi.Qxqy, GeometryEditType>(bounds.lWMF(false), editType)));
        }

        private LSO.Zone gMLp()
        {
            return myhF;
        }
    }
}
