/*
 * Turns document edit events into renderer updates and tracks the dynamic panel open in the
 * editor. HandleDocumentEvent branches on the event's concrete type: it re-applies selection
 * changes inside a batch, refreshes the notes or interactions panes, updates guides and adaptive
 * views, and then picks what to select. The DynamicPanel_InEditor setter ties the editing
 * properties below to that panel and raises a weakly held change event. Static helpers walk
 * containing designs upward to find a rendering diagram. The nested r8E keeps anchor, hover and
 * pressed ids along with drag state.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Only the first matching type branch runs. After it, the selection is chosen in order of
        /// priority: transient objects from GetObjectsToSelect(fireEvent), then the
        /// refreshPreSelection path, then GetObjectsToSelect(), then the preselection from
        /// rGDT(false). Each of these returns once it acts.
        /// </summary>
        private void HandleDocumentEvent(CL3.EditBase _event, bool fireEvent = false)
        {
            // Set by a composite page-state edit whose target is E92.f9C, or by a Tcz.ocl event.
            // It makes the method call DGv1 instead of the normal selection steps.
            bool refreshPreSelection = false;

            if (_event is ILU.wLJ changeSelectionEvent)
            {
                // This early return skips every selection step at the end of the method.
                if (FHt.jHD.o2eY<DynamicPanel>(changeSelectionEvent.Objects, out DynamicPanel panel) && FHt.jHD.a2ee<mRL.NRt>(panel.PanelDiagrams, Diagram))
                {
                    PGVJ(false);

                    return;
                }

                VGVx(changeSelectionEvent);
                // All four collections from the event go into one batch. EGHZ runs before the
                // batch is disposed.
                using (lrbk.FrbA batch = SGVC(true))
                {
                    TGVL(changeSelectionEvent.XgtT(), batch);
                    TGVL(changeSelectionEvent.xgtP(), batch);

                    TGVL(changeSelectionEvent.hgtw(), batch);
                    TGVL(changeSelectionEvent.wgtH(), batch);
                    EGHZ();
                }
            }
            else if (_event is yLB.CompositeEdit compositeEvent && !(_event is tLf.CompoundModelEdit))
            {
                // CompoundModelEdit is excluded above so that, if it is also a composite edit, it
                // reaches its own branch further down.
                List<CL3.EditBase> objs = FHt.jHD.c2ed<CL3.EditBase>(compositeEvent.Ag8h());
                using (lrbk.FrbA batch = SGVC(true))
                {
                    foreach (CL3.EditBase obj in objs)
                    {
                        if (obj is ILU.wLJ changeSelectionEvent1)
                        {
                            VGVx(changeSelectionEvent1);
                            TGVL(changeSelectionEvent1.XgtT(), batch);
                            TGVL(changeSelectionEvent1.xgtP(), batch);
                            TGVL(changeSelectionEvent1.hgtw(), batch);
                            TGVL(changeSelectionEvent1.wgtH(), batch);

                        }
                        else if (_event is icN.Hce && obj is DynamicPanelStatesEdit stateEditAction)
                        {
                            // This branch and the next test the outer _event, not the child. For
                            // an icN.Hce composite, every DynamicPanelStatesEdit child is passed
                            // to mGVU.
                            mGVU(stateEditAction.Panel, null);
                        }
                        else if (_event is icV.ycK repeaterEvent && !fireEvent)
                        {
                            // Runs only when fireEvent is false, once for each child not taken by
                            // an earlier branch. Each pass calls jGXQ for the BaseDiagram of the
                            // first repeater in Jqra.
                            Repeater repeater = FHt.jHD.First<Repeater>(repeaterEvent.Jqra);
                            jGXQ(repeater.BaseDiagram, null);
                        }
                    }
                }

                // A single h1u.C16 child is used. When its yqOD is not a y90.h9Q, no interactions
                // editor is shown.
                h1u.C16 stateEventWithPageStates = FHt.jHD.Q2eO<h1u.C16>(FHt.jHD.S2Eh<h1u.C16>(objs));
                var pageStates = stateEventWithPageStates?.yqOD() as y90.h9Q;
                if (pageStates is not null)
                {
                    ShowInteractionsEditor(pageStates.Ig1J());
                    // Page targets switch the final step to the DGv1 preselection refresh.
                    if (pageStates.Ig1J() is E92.f9C) refreshPreSelection = true;
                }

                if (FHt.jHD.F2en<vcx.lcb>(FHt.jHD.S2Eh<vcx.lcb>(objs)))
                {
                    // Mirrors the stand-alone vcx.lcb branch. The annotations editor opens only
                    // when SFsj is false.
                    RefreshNotesPane(!_event.SFsj());
                }
            }
            else if (_event is vcx.lcb afterInPageCopyPasteEvent)
            {
                RefreshNotesPane(!afterInPageCopyPasteEvent.SFsj());
            }
            else if (_event is h1u.C16 pageEvent)
            {
                if (pageEvent.yqOD() is y90.h9Q page)
                    ShowInteractionsEditor(page.Ig1J());
            }
            else if (_event is tLf.CompoundModelEdit targetEvent)
            {
                ShowInteractionsEditor(targetEvent.Pgzb().wgzz());
            }
            else if (_event is DLi.ELX targetChangedEvent)
            {
                // When Ggz8 is true, the interactions editor is left unchanged.
                if (!targetChangedEvent.Ggz8())
                {
                    gR7.TR5 target = targetChangedEvent.wgzz();
                    ShowInteractionsEditor(target);
                }
            }
            else if (_event is ecI.Hc9 guidesEvent)
            {
                // A guides event with null Guides changes nothing.
                if (guidesEvent.Guides is not null)
                    eGbK().LO2q(guidesEvent.Guides);
            }
            else if (_event is vL4.SizeUndoRecord || _event is T1r.H1y)
            {
                eGbK().yO2u();
                PGVJ(false);
            }
            else if (_event is VLs.ULP || _event is FLp.rLM)
            {
                // Recomputes the adaptive view set and stores it with ynOR. It then selects
                // DefaultAdaptiveView, or null when the recomputed set is null.
                olb.ElV adaptiveViewSet = N9O.N97.AdaptiveViewSet(Diagram);
                Diagram.pFVH().ynOR(adaptiveViewSet);
                mryS.bryn adaptiveViews = Diagram.pFVH();
                adaptiveViews.vnOk(adaptiveViewSet == null ? null : Diagram.pFVH().DefaultAdaptiveView, null, false);
            }
            else if (_event is Tcz.ocl)
            {
                refreshPreSelection = true;
            }

            // Transient objects win over every later selection source. When the chosen one is a
            // TableCell, its CgOT is also passed to mGVU before DGV9.
            List<FRF.sR1> transientSelection = FHt.jHD.j2ek<FRF.sR1>(_event.GetObjectsToSelect(fireEvent));
            if (FHt.jHD.L2ec<FRF.sR1>(transientSelection))
            {
                TGvF(transientSelection, false, true);

                if (FHt.jHD.Q2eO<FRF.sR1>(transientSelection) is TableCell tableCell)
                {
                    mGVU(tableCell.CgOT(), null);
                }
                DGV9(transientSelection, null);
                return;
            }

            if (refreshPreSelection)
            {
                // Replaces the normal selection; neither UpdateEditors nor DGV9 runs on this path.
                DGv1(false, false);
                return;
            }

            // Same call as above but with the parameter's default value.
            List<FRF.sR1> selection = FHt.jHD.j2ek<FRF.sR1>(_event.GetObjectsToSelect());
            if (FHt.jHD.F2en<FRF.sR1>(selection))
            {
                UpdateEditors();
                DGV9(selection, null);
                return;
            }
            // Last fallback. When this preselection is empty too, editors are not updated and
            // nothing is selected.
            List<FRF.sR1> preSelection = FHt.jHD.c2ed<FRF.sR1>(rGDT(false));
            if (FHt.jHD.F2en<FRF.sR1>(preSelection))
            {
                UpdateEditors();
                DGV9(preSelection, null);
            }
        }

        private void ShowDefaultPane()
        {
            // Uses the same qESJ argument, 7916, as ShowInteractionsEditor.
            Client.siP().LFK6(fraD.xraI.qESJ(7916));
        }

        private void RefreshNotesPane(bool showAnnotationsEditor)
        {
            // The flag can only turn the annotations editor on; false leaves its current value as
            // it is.
            Client.siP().LFK6(fraD.xraI.qESJ(7964));
            if (showAnnotationsEditor)
            {
                Client.KF3R().ShowAnnotationsEditor.Info.Value = true;
            }
        }

        /// <summary>
        /// Checks run in order. Page types are tested first, and repeaters only when sFYo is
        /// XIe.CIr. A Repeater under any other sFYo, and every other target, falls through to ucKo.
        /// </summary>
        public void ShowInteractionsEditor(gR7.TR5 target)
        {
            Client.siP().LFK6(fraD.xraI.qESJ(7916));
            if (target is E92.f9C)
            {
                Client.KF3R().ShowPageInteractionsEditor.Info.Value = true;
                return;
            }

            if (target is Repeater && Client.sFYo() is XIe.CIr)
            {
                Client.KF3R().ShowRepeaterInteractionsEditor.Info.Value = true;
                return;
            }

            Client.KF3R().ucKo().Info.Value = true;
        }

        /// <summary>
        /// Removes all four handlers from the sending edit, including itself on Finished, so each
        /// edit is unhooked once it finishes. A sender that is not an EditBase makes the cast
        /// throw.
        /// </summary>
        private void DetachEditEventHandlers(object sender, EventArgs e)
        {
            var editEvent = (CL3.EditBase)sender;
            editEvent.Committed -= NGBm;
            editEvent.RolledBack -= wGBU;
            editEvent.Finished -= DetachEditEventHandlers;
            editEvent.ErrorOccurred -= QGpx;
        }

        /// <summary>
        /// The WeakEvent is created on the first subscription. Removing a handler before any has
        /// been added does nothing.
        /// </summary>
        public event EventHandler DynamicPanelInEditorChanged
        {
            add
            {
                if (gO7y == null)
                    gO7y = new EventHelpers.WeakEvent();
                gO7y.Add(value, true);
            }
            remove
            {
                gO7y?.Remove(value);
            }
        }

        private void OnDynamicPanelInEditorChanged(EventArgs e)
        {
            // With no WeakEvent created yet, raising does nothing.
            gO7y?.Raise(this, e);
        }

        public bool IsDynamicPanelInEditorSelected
        {
            get
            {
                // False when o2eY yields no DynamicPanel from Selection; otherwise the found panel
                // is compared with == against the panel in the editor.
                if (!FHt.jHD.o2eY<DynamicPanel>(Selection, out DynamicPanel selectedPanel))
                    return false;
                return selectedPanel == DynamicPanel_InEditor;
            }
        }

        public DynamicPanel DynamicPanel_InEditor
        {
            get => RO7J;
            // Setting the same panel does nothing. Otherwise HOyb runs for the old panel and kOyB
            // for the new one, and the new panel is forced into all-states mode. BF3d and the
            // change event follow even when the value is cleared to null.
            private set
            {
                if (RO7J == value) return;

                if (RO7J != null)
                {
                    cGbw().HOyb();
                }

                RO7J = value;
                if (RO7J != null)
                {
                    RO7J.InAllStatesMode = true;
                    cGbw().kOyB();
                }

                Client.BF3d();
                OnDynamicPanelInEditorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Null whenever no dynamic panel is open in the editor.
        /// </summary>
        internal EIy.G9z PanelDiagram_InEditor => DynamicPanel_InEditor?.CurrentPanelDiagram;

        internal bool InDynamicPanelState => DynamicPanel_InEditor != null;

        internal bool InEditingState
        {
            get
            {
                if (!InDynamicPanelState) return false;

                return t9w.e9W.Pg3w(PanelDiagram_InEditor);
            }
        }

        /// <summary>
        /// Never true together with InEditingState: it returns false whenever Pg3w holds, and only
        /// then defers to gG8t.
        /// </summary>
        internal bool InFragmentMode
        {
            get
            {
                if (!InDynamicPanelState) return false;
                if (t9w.e9W.Pg3w(PanelDiagram_InEditor)) return false;
                return gG8t();
            }
        }

        internal void EnterAllStatesMode(DynamicPanel dynamicPanel)
        {
            // Sets the flag directly on the given panel without going through the
            // DynamicPanel_InEditor setter, so that setter's steps and the change event are
            // skipped.
            dynamicPanel.InAllStatesMode = true;
            jGXQ(dynamicPanel.CurrentPanelDiagram, null);
        }

        public static EIy.G9z GetRenderDiagram(object value)
        {
            // Throws when value is not an FRF.sR1. A containing design that is not an E9l.U9j
            // becomes null, which yields null.
            return FindRenderDiagram(((FRF.sR1)value).GetContainingDesign() as E9l.U9j);
        }

        /// <summary>
        /// Climbs one level per pass. It returns the first G9z whose EgFu is true; otherwise it
        /// moves to the design containing the EFsg object. It returns null once that object, its
        /// design, or the U9j conversion gives null.
        /// </summary>
        public static EIy.G9z FindRenderDiagram(object component)
        {
            mRL.NRt NRt;
            while (component != null)
            {
                if (component is EIy.G9z renderDiagram && renderDiagram.EgFu())
                {
                    return renderDiagram;
                }
                FRF.sR1 renderableObject = ((E9l.U9j)component).EFsg();
                NRt = renderableObject is null ? null : renderableObject.GetContainingDesign();
                component = NRt as E9l.U9j;
            }
            return null;
        }

        private bool CanConnectInConnectedEdges(FRF.sR1 renderableObject)
        {
            // Rejects objects that fail CgGw, connectors, and nG8B itself before testing
            // membership in SGNI.
            if (!renderableObject.CgGw() || renderableObject is Connector || renderableObject == nG8B())
                return false;
            return SGNI().Contains(renderableObject.CgOT());
        }

        private bool IsNotPanelDiagramInEditor(EIy.G9z diagram)
        {
            return diagram != PanelDiagram_InEditor;
        }

        private bool IsNotCurrentDynamicPanel(DynamicPanel panel)
        {
            return panel != dG8D();
        }

        private void SetReadOnlyOpened(bool isReadOnlyOpened)
        {
            POrs = isReadOnlyOpened;
        }

        private bool IsInConnectedEdges(FRF.sR1 renderableObject)
        {
            // The same SGNI membership test without the exclusions above.
            return SGNI().Contains(renderableObject.CgOT());
        }

        private bool IsRenderableObjectConnector(FRF.sR1 renderableObject)
        {
            return KGDP(renderableObject, false, true);
        }

        private void SetZOrderingEnabled(bool enabled)
        {
            UOjq = enabled;
        }

        private void SetEscapeEnabled(bool enabled)
        {
            sOjY = enabled;
        }

        private void SetMarqueeEnable(bool isenable)
        {
            qOjO = isenable;
        }

        private bool IsRenderableObjectNotCovered(FRF.sR1 renderableObject)
        {
            DrxM.prxs boundingRect = renderableObject.SizingRect.BoundingRect;
            // Compares against the same line as IsRenderableObjectAccessible. With EG8k().Y 100
            // and pGtr().Y 20 the line is 120: a rect spanning 130 to 160 passes here, one
            // spanning 50 to 110 passes there, and one spanning 100 to 140 passes neither.
            return boundingRect.Top >= EG8k().Y + pGtr().Y;
        }

        private bool IsRenderableObjectAccessible(FRF.sR1 renderableObject)
        {
            DrxM.prxs boundingRect = renderableObject.SizingRect.BoundingRect;
            return boundingRect.Bottom <= EG8k().Y + pGtr().Y;
        }

        private bool IsRenderDiagramInContentRect(EIy.G9z diagram)
        {
            // Tests whether the point mOj3 lies inside the diagram's fitted bounding rect.
            return diagram.FitBoundingRectInEditor().Contains(mOj3);
        }

        private void LockImageSelect(bool isLock)
        {
            dOjp = isLock;
        }

        private void ResetState()
        {
            LGtn(false);
        }

        private void MoveObjectsWithConnectors(ref HQ4.uk transformMacroInfo)
        {
            // The connectors returned by BqGe are added to the objects, so they move by the same
            // offset. Each Move receives the whole list, and the returned object is disposed even
            // if a Move throws.
            var error = NOjz.BqGe(out List<Connector> connectors);
            try
            {
                transformMacroInfo.objects.Add((IEnumerable<FRF.sR1>)connectors);
                foreach (var obj2 in transformMacroInfo.objects)
                    obj2.Move(transformMacroInfo.offset, transformMacroInfo.objects, Diagram.pFVH().EditAllAdaptive, false, true);
            }
            finally
            {
                ((IDisposable)error)?.Dispose();
            }
        }

        private void SetFirstDrag(bool isFirstDrag)
        {
            BOjG = isFirstDrag;
        }

        internal partial class r8E : HQ4.n84
        {
            private Guid _anchorId;
            private irxv.srxh _anchorPoint;
            private Guid _hoverId;
            private Guid _pressedId;
            private static readonly PName[] _trackedProperties;
            private irxv.srxh _dragStart;
            private bool _isDragging;

            /// <summary>
            /// 2 on Mac, 1 on every other platform.
            /// </summary>
            private static double PlatformScale => B7o.O78.Gqyu() == Quaratia.Platform.OS.Mac ? 2 : 1;

            /// <summary>
            /// Ids start empty and the anchor point starts at BcjK, the same values ResetAnchor
            /// restores. gODF and CODS are registered on the editor's aGzN.
            /// </summary>
            public r8E(HQ4 objectsRenderer)
                : base(objectsRenderer)
            {
                Lraj.eraw.uYtZJ6();
                _anchorId = Guid.Empty;
                _anchorPoint = irxv.srxh.BcjK;
                _hoverId = Guid.Empty;
                _pressedId = Guid.Empty;
                Editor.aGzN.VYh6(gODF);
                Editor.aGzN.xYhd(CODS);
            }

            public void ResetAnchor()
            {
                // The id and point are always cleared together.
                _anchorId = Guid.Empty;
                _anchorPoint = irxv.srxh.BcjK;
            }

            private DrxM.prxs TableRect => Editor.oGCf();

            public bool Copy(bool copyText = false)
            {
                // Needs a non-empty Selection. When CGbp copies the first item, that result is
                // used; otherwise vOD2 copies the whole selection.
                if (Editor.CGbp().Copy(Selection[0])) return true;
                return vOD2(Client, Diagram, Selection, Editor.pG0I(), copyText);
            }
        }
    }
}
