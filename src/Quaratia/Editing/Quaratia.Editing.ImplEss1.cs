/*
 * Reacts to a committed document change by updating which editors are shown and which objects are
 * reselected, and manages the dynamic panel currently being edited. RefreshSelection branches on
 * the concrete change type. Selection edits are replayed through a scoped builder, composite edits
 * are unpacked into sub-changes, and text, widget, guide and adaptive-view changes each update one
 * editor or view. It then chooses objects to reselect from the change or the remaining set, or
 * shows the whole container. CurrentDynamicPanel's setter ties panel switching to all-states mode,
 * document settings and an event, and ActiveContainer and its related flags derive from that
 * panel.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Editing
{
    public partial class EditOperationState : WUWq.GridDefinition
    {
        /// <summary>
        /// trimSelectionModeChanges is passed to ELC1 in the reselection tail, and in the composite
        /// branch it also suppresses the repeater handling.
        /// </summary>
        private void RefreshSelection(R1w1.D1wy change, bool trimSelectionModeChanges = false)
        {
            bool refreshEditors = false;
            if (change is s1G4.ObjectsEditAction selectionChange)
            {
                // When the edited objects give a DynamicPanel through EV7h and its PanelDiagrams
                // contain the current Diagram, only UcUp(false) runs and the method returns,
                // skipping the reselection tail entirely.
                if (eVaz.mVap.EV7h<Quaratia.DocumentModel.Objects.DynamicPanel>(selectionChange.Objects, out var selection)
                    && eVaz.mVap.cV7S<SIDp.xID2>(selection.PanelDiagrams, Diagram))
                {
                    UcUp(false);
                    return;
                }
                OcOV(selectionChange);
                // The builder is shared by the four PcOO calls and is disposed at the end of this
                // if block, after AcUs has run.
                using var sb = JcOo(true);
                PcOO(selectionChange.g1Em(), sb);
                PcOO(selectionChange.F1Eo(), sb);
                PcOO(selectionChange.A1Ef(), sb);
                PcOO(selectionChange.N1Ee(), sb);
                AcUs();
            }
            else if (change is v1Gq.CompositeEdit objectMoveChange && !(change is x1wR.n1wC))
            {
                // n1wC changes are kept out of this branch by the test above so they reach their
                // own branch below. The sub-changes are materialized once because they are
                // enumerated three times: by the loop, by the text search and by the annotation
                // check.
                var subChanges = eVaz.mVap.lVD1<R1w1.D1wy>(objectMoveChange.L1GT());
                using (var sb = JcOo(true))
                {
                    foreach (R1w1.D1wy subChange in subChanges)
                    {
                        if (subChange is s1G4.ObjectsEditAction subSelection)
                        {
                            OcOV(subSelection);
                            PcOO(subSelection.g1Em(), sb);
                            PcOO(subSelection.F1Eo(), sb);
                            PcOO(subSelection.A1Ef(), sb);
                            PcOO(subSelection.N1Ee(), sb);
                        }
                        else
                        {
                            // Inside this branch change is already a CompositeEdit, so this test
                            // always passes and every DynamicPanelStatesEdit sub-change sends its
                            // panel to hcO1.
                            if (change is U1dy.r1dI || change is v1Gq.CompositeEdit)
                            {
                                if (subChange is Quaratia.DocumentModel.Objects.DynamicPanelStatesEdit statesEdit)
                                {
                                    hcO1(statesEdit.Panel, null);
                                    continue;
                                }
                            }
                            // Other sub-changes are acted on only when the outer change is an e1dU
                            // and trimming is off; then the base diagram of the first repeater in
                            // R1dA goes to RcLH.
                            if (!(change is w1dO.e1dU repeaterChange))
                            {
                                continue;
                            }
                            if (trimSelectionModeChanges)
                            {
                                continue;
                            }
                            Quaratia.DocumentModel.Objects.Repeater repeater = eVaz.mVap.First<Quaratia.DocumentModel.Objects.Repeater>((IEnumerable<Quaratia.DocumentModel.Objects.Repeater>)repeaterChange.R1dA);
                            RcLH(repeater.BaseDiagram, null);
                        }
                    }
                }
                // WV7Y picks one d1fh sub-change, and the null check below covers the case where
                // none is found.
                E1fo.d1fh textChange = eVaz.mVap.WV7Y<E1fo.d1fh>(eVaz.mVap.qVk1<E1fo.d1fh>(subChanges));
                cy9b.uy9j viewModel;
                if (textChange == null)
                {
                    viewModel = null;
                }
                else
                {
                    viewModel = textChange.a1fa();
                }
                if (viewModel is TycJ.pyc8 textViewModel)
                {
                    SetInteractionsEditor(textViewModel.GyV4());
                    // A gyUo widget also sets refreshEditors, so the tail ends in WcM4 unless ELC1
                    // already produced objects to reselect.
                    if (textViewModel.GyV4() is oyUQ.gyUo)
                    {
                        refreshEditors = true;
                    }
                }
                if (eVaz.mVap.yV7Q<E1dq.f1dM>(eVaz.mVap.qVk1<E1dq.f1dM>(subChanges)))
                {
                    // The annotations editor is always switched to, but it is shown only when the
                    // outer change's iL5i is false.
                    SetAnnotationsEditor(!change.iL5i());
                }
            }
            else if (change is E1dq.f1dM annotationTextChange)
            {
                SetAnnotationsEditor(!annotationTextChange.iL5i());
            }
            else if (change is E1fo.d1fh htmlChange)
            {
                if (htmlChange.a1fa() is TycJ.pyc8 htmlViewModel)
                {
                    SetInteractionsEditor(htmlViewModel.GyV4());
                }
            }
            else if (change is x1wR.n1wC nestedChange)
            {
                // n1wC composites land here because the composite branch above excludes them.
                SetInteractionsEditor(nestedChange.x1w6().K1wz());
            }
            else if (change is Q1wJ.C1w8 widgetChange)
            {
                // Widget edits switch to the interactions editor only when U1w2 is false.
                if (!widgetChange.U1w2())
                {
                    SetInteractionsEditor(widgetChange.K1wz());
                }
            }
            else if (change is t1hW.V1h0 guidesChange)
            {
                if (guidesChange.Guides is not null)
                {
                    HcsE().Vcw9(guidesChange.Guides);
                }
            }
            else if (change is y13n.d13v || change is K1oJ.b1o8)
            {
                // Unlike the early return for panel selections, this branch still falls through to
                // the reselection tail after resetting HcsE and calling UcUp(false).
                HcsE().ncw3();
                UcUp(false);
            }
            else if (change is y13l.x13K || change is x135.v13P)
            {
                var adaptiveViewSet = lyUF.QyUL.AdaptiveViewSet(Diagram);
                Diagram.rFrX().AODB(adaptiveViewSet);
                // A null adaptive view set clears the current view; otherwise the diagram's
                // DefaultAdaptiveView is applied.
                Diagram.rFrX().RODo(wORE.RORG.op_Equality(adaptiveViewSet, null) ? null : Diagram.rFrX().DefaultAdaptiveView, null, false);
            }
            else if (change is m1o4.O1o5)
            {
                // This change type only marks editors for refresh; the decision is made in the
                // tail below.
                refreshEditors = true;
            }

            // The tail tries each source in turn and returns after the first one that applies:
            // ELC1 objects, then refreshEditors, then EL5b objects, then rcAT(false), then the
            // whole container. For example, a change with no ELC1 objects and refreshEditors set
            // ends in WcM4(false, false) without consulting EL5b.
            List<eI6b.FI6j> justObjects = eVaz.mVap.QVDO<eI6b.FI6j>(change.ELC1(trimSelectionModeChanges));
            if (eVaz.mVap.jV7v<eI6b.FI6j>(justObjects))
            {
                ncMp(justObjects, false, !eIpl.DiagramObjectExtensions.BIzX(justObjects));
                // When the picked object is a TableCell, its iI83 is also passed to hcO1 before
                // the objects are reselected.
                if (eVaz.mVap.WV7Y<eI6b.FI6j>(justObjects) is Quaratia.DocumentModel.Objects.TableCell cell)
                {
                    hcO1(cell.iI83(), null);
                }
                UcOI(justObjects, null);
                return;
            }
            if (refreshEditors)
            {
                WcM4(false, false);
                return;
            }
            justObjects = eVaz.mVap.QVDO<eI6b.FI6j>(change.EL5b());
            if (eVaz.mVap.yV7Q<eI6b.FI6j>(justObjects))
            {
                UpdateEditors();
                UcOI(justObjects, null);
                return;
            }
            List<eI6b.FI6j> remaining = eVaz.mVap.lVD1<eI6b.FI6j>(rcAT(false));
            if (eVaz.mVap.yV7Q<eI6b.FI6j>(remaining))
            {
                UpdateEditors();
                UcOI(remaining, null);
                return;
            }
            // This is reached only when nothing else matched, and vcOF(null) then shows the entire
            // active container.
            if (CanShowEntireContainer)
            {
                UpdateEditors();
                vcOF(null);
            }
        }

        /// <summary>
        /// Sends the same ULf1(8006) value as SetInteractionsEditor but sets no Show flag.
        /// </summary>
        private void SetAnnEditor()
        {
            Client.zHb().DLvv(lLQ0.ELQe.ULf1(8006));
        }

        private void SetAnnotationsEditor(bool showAnnotations)
        {
            // The ULf1(8054) message is sent even when showAnnotations is false; only the Show
            // flag depends on it.
            Client.zHb().DLvv(lLQ0.ELQe.ULf1(8054));
            if (showAnnotations)
            {
                Client.qLnu().ShowAnnotationsEditor.Info.Value = true;
            }
        }

        /// <summary>
        /// Checked in order: gyUo sets the page flag; Repeater sets the repeater flag only while
        /// Client.fLer() is ayMD; anything else, including null, sets the nMei flag.
        /// </summary>
        public void SetInteractionsEditor(BIpd.yIpt widget)
        {
            Client.zHb().DLvv(lLQ0.ELQe.ULf1(8006));
            if (widget is oyUQ.gyUo)
            {
                Client.qLnu().ShowPageInteractionsEditor.Info.Value = true;
            }
            else if (widget is Quaratia.DocumentModel.Objects.Repeater && Client.fLer() is uyMC.ayMD)
            {
                Client.qLnu().ShowRepeaterInteractionsEditor.Info.Value = true;
            }
            else
            {
                Client.qLnu().nMei().Info.Value = true;
            }
        }

        private void Changed(object sender, System.EventArgs e)
        {
            // The sender must be the change itself, because any other type throws
            // InvalidCastException on this cast. Its handlers hcFT, ycFj, Changed and xcMA are
            // then handed to the change through four calls, in that order.
            R1w1.D1wy change = (R1w1.D1wy)sender;
            change.k1wE(new System.EventHandler(hcFT));
            change.s1wd(new System.EventHandler(ycFj));
            change.C1wo(new System.EventHandler(Changed));
            change.Y1wv(new System.EventHandler<R1w1.D1wy.m1lL>(xcMA));
        }

        public event System.EventHandler CurrentDynamicPanelChanged
        {
            add
            {
                // The event store is created on the first subscription only, so removing a handler
                // before any add is a no-op.
                if (cc3H == null)
                {
                    cc3H = new pIyO.SimpleWeakEvent();
                }
                cc3H.Add(value, true);
            }
            remove
            {
                if (cc3H != null)
                {
                    cc3H.Remove(value);
                }
            }
        }

        private void RaiseCurrentPanelDiagramChanged(System.EventArgs e)
        {
            // Raising the event before anyone has subscribed does nothing.
            if (cc3H != null)
            {
                cc3H.vIyi(this, e);
            }
        }

        public Quaratia.DocumentModel.Objects.DynamicPanel CurrentDynamicPanel
        {
            get
            {
                return bc3T;
            }
            private set
            {
                // Assigning the same panel returns early, so no teardown, setup or event happens.
                if (!wORE.RORG.op_Inequality(bc3T, value))
                {
                    return;
                }
                // The steps run in a fixed order: editors refresh if the selection spans diagrams,
                // the old panel is torn down through Fck5, the field is replaced, and a non-null
                // new panel is put into all-states mode and set up through yckR. Client.DLnw and
                // the event always run last. Setting null tears down the old panel and skips
                // setup.
                if (eIpl.DiagramObjectExtensions.SpansMultipleDiagrams(Selection))
                {
                    WcM4(false, false);
                }
                if (wORE.RORG.op_Inequality(bc3T, null))
                {
                    Bcso().Fck5();
                }
                bc3T = value;
                if (wORE.RORG.op_Inequality(bc3T, null))
                {
                    UpdateDynamicPanelSettingsInAllStatesMode(bc3T, true);
                    Bcso().yckR();
                }
                Client.DLnw();
                RaiseCurrentPanelDiagramChanged(System.EventArgs.Empty);
            }
        }

        public void UpdateDynamicPanelSettingsInAllStatesMode(Quaratia.DocumentModel.Objects.DynamicPanel panel, bool inAllStatesMode)
        {
            // The panel flag is always set, but document settings keyed by bORZ are written only
            // when Client.NTI() is false.
            panel.InAllStatesMode = inAllStatesMode;
            if (Client.NTI())
            {
                return;
            }
            if (inAllStatesMode)
            {
                Client.DocumentSettings.Sywf(panel.bORZ());
            }
            else
            {
                Client.DocumentSettings.nywv(panel.bORZ());
            }
        }

        public void UpdateAllStatesModeForDynamicPanel(Quaratia.DocumentModel.Objects.DynamicPanel panel)
        {
            // Reads the flag back from document settings, reversing
            // UpdateDynamicPanelSettingsInAllStatesMode.
            panel.InAllStatesMode = Client.DocumentSettings.Uywn(panel.bORZ());
        }

        internal bool CanShowEntireContainer
        {
            get
            {
                // Returns true only when a container exists, acjm() equals it, and either nothing
                // is selected or the selected dynamic panel is the current one.
                if (!wORE.RORG.op_Inequality(ActiveContainer, null))
                {
                    return false;
                }
                if (!wORE.RORG.op_Equality(acjm(), ActiveContainer))
                {
                    return false;
                }
                if (Selection.IsEmpty())
                {
                    return true;
                }
                return HasDynamicPanelSelected;
            }
        }

        internal bool HasDynamicPanelSelected
        {
            get
            {
                if (eVaz.mVap.EV7h<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection, out var selectedPanel))
                {
                    return wORE.RORG.op_Equality(selectedPanel, CurrentDynamicPanel);
                }
                return false;
            }
        }

        internal SyMy.ByMI ActiveContainer
        {
            get
            {
                Quaratia.DocumentModel.Objects.DynamicPanel currentDynamicPanel = CurrentDynamicPanel;
                if (currentDynamicPanel is null)
                {
                    return null;
                }
                return currentDynamicPanel.CurrentPanelDiagram;
            }
        }

        internal bool HasActiveContainer
        {
            get
            {
                // Tests the panel, not its CurrentPanelDiagram, so this can be true while
                // ActiveContainer is null.
                return wORE.RORG.op_Inequality(CurrentDynamicPanel, null);
            }
        }

        internal bool IsActiveContainerInAllStates
        {
            get
            {
                if (HasActiveContainer)
                {
                    return pyA7.AyAk.SyAC(ActiveContainer);
                }
                return false;
            }
        }

        internal bool IsShowTileInContainer
        {
            get
            {
                // Returns false without a panel or when SyAC reports all states; otherwise the
                // result of zcja().
                if (!HasActiveContainer)
                {
                    return false;
                }
                if (pyA7.AyAk.SyAC(ActiveContainer))
                {
                    return false;
                }
                return zcja();
            }
        }

        internal void EditDynamicPanel(Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel)
        {
            // All-states mode is turned on before RcLH opens the panel's current diagram;
            // CurrentDynamicPanel itself is not assigned here.
            UpdateDynamicPanelSettingsInAllStatesMode(dynamicPanel, true);
            RcLH(dynamicPanel.CurrentPanelDiagram, null);
        }

        public static SyMy.ByMI ToBoard(object floatingLayer)
        {
            // A non-FI6j argument throws on the cast. When OI4z is not an lyA4, FindBoard receives
            // null and returns null.
            return FindBoard(((eI6b.FI6j)floatingLayer).OI4z() as HyA8.lyA4);
        }

        public static SyMy.ByMI FindBoard(object parent)
        {
            // The loop walks up the ownership chain, returning the first ByMI whose IyMt is true.
            // An initial value that is neither null nor an lyA4 throws on the cast below; later
            // values come from as and are always lyA4 or null, so the walk ends with null when the
            // chain runs out.
            while (wORE.RORG.op_Inequality(parent, null))
            {
                SyMy.ByMI board = parent as SyMy.ByMI;
                if (board is not null && board.IyMt())
                {
                    return board;
                }
                eI6b.FI6j owner = ((HyA8.lyA4)parent).pL6W();
                SIDp.xID2 diagram;
                if (owner is not null)
                {
                    diagram = owner.OI4z();
                }
                else
                {
                    diagram = null;
                }
                parent = diagram as HyA8.lyA4;
            }
            return null;
        }

        private static void FloatOverMasterBoardsToImages(IEnumerable<eI6b.FI6j> objs, global::Quaratia.Geometry.Vector2D position, ref se state)
        {
            // A zero offset returns before stayInSamePlaceInEditor is created, so that state is
            // built lazily, once, only for real moves.
            if (position == global::Quaratia.Geometry.Vector2D.Zero)
            {
                return;
            }
            if (state.stayInSamePlaceInEditor == null)
            {
                state.stayInSamePlaceInEditor = new F1oj.o1oT(state.newObjects);
            }
            foreach (eI6b.FI6j obj in objs)
            {
                // Each object is looked up in oldToNew, and its clone is moved by position using
                // the target diagram's EditAllAdaptive setting.
                state.oldToNew[obj].lL6g(position, state.newObjects, state.targetDiagram.rFrX().EditAllAdaptive);
            }
        }

        private bool DifferentBoards(SyMy.ByMI board)
        {
            // Also true when no panel is active and board is non-null, since ActiveContainer is
            // then null.
            return wORE.RORG.op_Inequality(board, ActiveContainer);
        }

        private void SetIsPastedOrDuplicated(bool value)
        {
            OcBY = value;
        }

        private bool IsOnMasterInstance(eI6b.FI6j obj)
        {
            return acsz().Contains(obj.iI83());
        }

        private bool ShouldPasteAsIs(eI6b.FI6j obj)
        {
            return pcAb(obj, false, true);
        }

        private void SetHideMetrics(bool value)
        {
            TcYr = value;
        }

        private void SetIsEndMove(bool value)
        {
            scYg = value;
        }

        private void SetIsEndResize(bool value)
        {
            xcBp = value;
        }

        private bool ObjectOutsideViewFromTop(eI6b.FI6j obj)
        {
            global::Geometry.Rect boundingRect = obj.SizingRect.BoundingRect;
            // Both view checks compare against the same line, ScjF().Y + bcjC().Y, and equality
            // counts as outside in each.
            return boundingRect.Top >= ScjF().Y + bcjC().Y;
        }

        private bool ObjectOutsideViewFromBottom(eI6b.FI6j obj)
        {
            global::Geometry.Rect boundingRect = obj.SizingRect.BoundingRect;
            return boundingRect.Bottom <= ScjF().Y + bcjC().Y;
        }

        private R1nc.A1nN FindSubtreeCloneRoot(Quaratia.DocumentModel.Objects.Layer layer)
        {
            // Both trailing flags are true, and the annotations are gathered by tcMM with
            // RetainAnn.Children.
            return new R1nc.A1nN(layer.OI4z(), layer.DiagramObjects, layer, layer.yI8y(), tcMM(layer, Quaratia.DocumentModel.RetainAnn.Children), true, true);
        }

        private R1w1.D1wy GroupObjectsIntoShape(
            IEnumerable<eI6b.FI6j> objects,
            SIDp.xID2 diagram,
            Quaratia.DocumentModel.Objects.Layer hostBoardForPasting)
        {
            System.Guid[] reservedGuids;
            // The clone is disposed only after kcqq has returned, so everything built from it is
            // consumed inside this block. Null is returned when Eci5.oVH3 cannot rebuild objects
            // from the clone.
            using (ayq1.iyqy clone = KcO5(diagram, objects, false, out reservedGuids, false, false))
            {
                if (!Eci5.oVH3(diagram, clone, out vyxV.tyxc newRootObject, out List<eI6b.FI6j> newObjects, out Dictionary<eI6b.FI6j, eI6b.FI6j> oldToNew, default(global::Quaratia.Geometry.Vector2D)))
                {
                    return null;
                }
                // New objects are numbered after the clone's highest index; if uyqo returns 4,
                // numbering starts at 5.
                int nextIndex = clone.uyqo() + 1;
                global::Quaratia.Geometry.Vector2D position = global::Quaratia.Geometry.Vector2D.Zero + 10;
                return kcqq(diagram, hostBoardForPasting, newObjects, position, clone.ByqD(), clone.AnnTreeFrag, oldToNew, nextIndex, false);
            }
        }

        private bool CanBePasted(SyMy.ByMI board)
        {
            // True when wcYq is among the board's mL6S entries.
            return board.mL6S().Contains(wcYq);
        }

        private void SetIsPastingOnBoard(bool value)
        {
            QcYK = value;
        }

        private void EndEditing()
        {
            Dcjp(false);
        }
    }
}
