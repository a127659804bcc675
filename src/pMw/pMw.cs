/*
 * Links the action returned by fG97() to target views shown in nGAY(), keeping the action's info
 * entries and the view model from mModelResolver.GetTree() in step. IFEc builds or refreshes the
 * target view, then marks a view selected for each diagram object path of the action inside an
 * updating scope that OnTargetChanged checks. User target changes then flow through
 * OnTargetChanged into SetTargetPath or RemoveTargetPath, followed by UpdateFrameState and a
 * view-model refresh. For IxLinkFrameAction, a placeholder frame node's Disabled flag gates FFjg
 * and lFjM. Hiding the zGAe() window adds a dummy-path info entry and hands it to the view model.
 */
namespace pMw
{
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Platform;
    using System;
    using System.Linq;

    public class pMW : cMl.EMj
    {
        #region Member Variables
        private mRL.NRt mDiagram;
        private readonly uho.zh8 mModelResolver;
        /// <summary>
        /// OnTargetChanged returns at once while this is true; IFEc wraps its selection loop in a
        /// scope built from SetUpdating and this field.
        /// </summary>
        private bool mIsUpdating;

        #endregion

        public override bool AFjL() => true;

        #region Properties

        public mRL.NRt Diagram
        {
            get { return mDiagram; }
            set
            {
                mDiagram = value;
            }
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        private RMu.MM6 GetViewModel() => (RMu.MM6)mModelResolver.GetTree();

        #endregion
        #region Construtor

        /// <summary>
        /// mModelResolver is assigned before VG9G reads its Action, and before the visibility
        /// handler is subscribed, because both that handler and GetViewModel read it.
        /// </summary>
        public pMW(Ywq.Gwu widgetControlID, uho.zh8 fPanelDetailModelResolver, mRL.NRt diagram, iej.eew client)
            : base(widgetControlID, true)
        {
            Lraj.eraw.uYtZJ6();

            mModelResolver = fPanelDetailModelResolver;
            VG9G(mModelResolver.Action);
            Diagram = diagram;
            HG9s(true);

            zGAe().bYi1(new EventHandler(OnFloatingWindowVisibleChanged));
            zGAe().LYir(false);

            Client = client;
        }
        #endregion
        #region IPannel Members

        public override void IFEc()
        {
            // Only the branch that creates the view subscribes OnTargetChanged, so later IFEc
            // calls, which take the EG9i branch, do not add the handler again.
            if (nGAY() == null) {
                iG9q();
                aG9Y();

                nGAY().PPr(new EventHandler<eVe.AVr.NZ0>(OnTargetChanged));

                var action = fG97();
                var wrapper = fG97()
                    .IxMap.Ig1J() as FRF.sR1;
                // For a link-frame action, SpecialWidgets.ParentFrame is passed instead of the
                // action's own SpecialWidgets; vGxM picks the L8A from the action's type name.
                MG9r(
                    action,
                    wrapper,
                    vGxM(fG97()),
                    false,
                    Diagram,
                    fG97() is IxLinkFrameAction
                        ? SpecialWidgets.ParentFrame
                        : fG97().SpecialWidgets);
            }
            else {
                EG9i(yGmj, Diagram);
            }

            UpdateFrameState();

            // The scope is disposed in the finally block, so it is released even if the selection
            // loop throws.
            var updatingScope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdating), mIsUpdating);

            //[Action Effect] 現在の状態からアクティブの装飾を表示する。
            try {
                using (fG97().TrapActionChanged(false)) {
                    nGAY().iFra();

                    foreach (var diagramObjectPath in
                        fG97().GetDiagramObjectPaths()) {
                        // A path with no matching view (SOxE returns null) is skipped and gets no
                        // Selected state.
                        var view = nGAY().SOxE(diagramObjectPath);
                        if (view != null) {
                            view.kHT(ButtonState.Selected);
                        }
                    }
                }
            }
            finally {
                if (updatingScope != null) {
                    ((IDisposable)updatingScope).Dispose();
                }
            }

            base.IFEc();
        }

        /// <summary>
        /// Maps the action's TypeName to an L8A, and any unlisted name yields null. The cast throws
        /// InvalidCastException when the action is not MryA.pryg. A "FireEvents" action gives an
        /// L8A only if it is an IxFireEventsAction whose Raised is false, so a raised one yields
        /// null.
        /// </summary>
        public static L8A vGxM(object action) =>
            ((MryA.pryg)action).TypeName switch
            {
                "SetText" => new L8A(zp9.mpR.DGQB),
                "SwitchToNextState" => new L8A(MpZ.xpB.kGUf),
                "ShowModal" => new L8A(GA0.zAm<bkC.gkO>.xjNj),
                "Show" => new L8A(GA0.zAm<KkW.Nk2>.xjNj),
                "Hide" => new L8A(GA0.zAm<gkj.Ukw>.xjNj),
                "SetImage" => new L8A(GA0.zAm<tkT.Wkv>.xjNj),
                "SetPanelState" => new L8A(GA0.zAm<Okz.ykl>.xjNj),
                "SetSelected" => new L8A(GA0.zAm<Jhr.hhy>.xjNj),
                "SetPanelStateToNext" => new L8A(GA0.zAm<lhV.AhK>.xjNj),
                "SetRadioButtonGroupSelected" => new L8A(GA0.zAm<fhN.the>.xjNj),
                "SetCheckboxSelected" => new L8A(GA0.zAm<yhB.Eh0>.xjNj),
                "SetSelectedOptionInDropdown" => new L8A(GA0.zAm<BkF.Rk1>.xjNj),
                "SetValue" => new L8A(GA0.zAm<khA.Fhg>.xjNj),
                "SetDateValue" => new L8A(GA0.zAm<ghh.bhk>.xjNj),
                "SetLocation" => new L8A(GA0.zAm<Mk7.Fk5>.xjNj),
                "SetSize" => new L8A(GA0.zAm<JhT.Ahv>.xjNj),
                "SetWidgetRotation" => new L8A(GA0.zAm<yha.BhZ>.xjNj),
                "SetOpacity" => new L8A(GA0.zAm<Bhs.qhP>.xjNj),
                "SetVisibility" => new L8A(GA0.zAm<Ohp.dhM>.xjNj),
                "SetAdaptiveView" => new L8A(GA0.zAm<ghQ.uhm>.xjNj),

                "SetCursor" => new L8A(tmu.Fm6.oGPI),

                "LinkToWebsite" => new L8A(kmd.xm3.mGPx),

                "OpenLink" => new L8A(umD.amI.uGW2),

                "FireEvents" => action is IxFireEventsAction fireEventsAction && !fireEventsAction.Raised
                    ? new L8A(GA0.zAm<uks.akP>.xjNj)
                    : null,

                _ => null,
            };

        /// <summary>
        /// With a placeholder frame, nothing happens if KZ5() has any item or the frame is
        /// disabled. Otherwise the frame is enabled, a lone empty info is cleared, the action
        /// switches to its parent frame, the target goes to the view model and the window hides,
        /// and base.FFjg is skipped. Without a placeholder, a non-child frame's target info is
        /// deleted before base.FFjg runs.
        /// </summary>
        protected override void FFjg(object sender, B5z.g5l e)
        {
            if (fG97() is IxLinkFrameAction linkFrameAction) {
                if (nGAY().fZq() is CZg.PlaceholderTargetNode frame) {
                    if (nGAY().KZ5().Any() ||
                        frame.Disabled) {
                        return;
                    }

                    using (linkFrameAction.TrapActionChanged(null)) {
                        frame.Disabled = false;
                        InfoToAction();
                        linkFrameAction.SwitchToParentFrame();
                        GetViewModel().AG69(
                            linkFrameAction.Target.vngU(),
                            mModelResolver);

                        GetViewModel().kfT(false);
                        zGAe().Hide();
                    }

                    return;
                }

                if (linkFrameAction.IsChildFrame == false) {
                    using (linkFrameAction.TrapActionChanged(false)) {
                        fG97()
                            .DeleteActionInfo(
                                linkFrameAction.Target.vngU(),
                                false);
                        GetViewModel().DG6U(mModelResolver.LHz().First());
                    }
                }
            }

            base.FFjg(sender, e);
        }

        /// <summary>
        /// Returns false when YO9a() is false and true when fZq() is not a placeholder frame.
        /// Otherwise it returns true only if the placeholder is not disabled.
        /// </summary>
        protected override bool lFjM()
        {
            if (nGAY().YO9a() == false) {
                return false;
            }

            var frame = nGAY().fZq() as CZg.PlaceholderTargetNode;
            if (frame == null) {
                return true;
            }

            return !frame.Disabled;
        }

        #endregion
        #region Private UI Events

        /// <summary>
        /// Acts only when the window becomes hidden, the resolver is set, and HH0() is false. If
        /// QV4() is true, dFdO runs and the new info is not passed to AG69.
        /// </summary>
        private void OnFloatingWindowVisibleChanged(object sender, EventArgs e)
        {
            if (zGAe().Visible) {
                return;
            }

            if (mModelResolver == null) {
                return;
            }
            if (mModelResolver.HH0()) {
                return;
            }

            var actionInfo = fG97().AddActionInfoWithDummyPath();

            if (mModelResolver.QV4()) {
                GetViewModel().dFdO();
                return;
            }

            GetViewModel().AG69(
                actionInfo.vngU(),
                mModelResolver);

            GetViewModel().kfT(false);
        }

        private void OnTargetChanged(object sender, eVe.AVr.NZ0 e)
        {
            if (mIsUpdating) {
                return;
            }

            // The cast throws if the event's item is not an AZb.TargetNode.
            var view = (AZb.TargetNode)e.tOUo();

            using (fG97().TrapActionChanged(null)) {
                // When PHP() is true, InfoToAction first removes a lone info whose path satisfies
                // jgcz, so the new path does not sit beside it.
                if (view.PHP()) {
                    // 対象の未指定箇所削除。
                    InfoToAction();
                    SetTargetPath(view.GetTargetInfo());
                }
                else {
                    RemoveTargetPath(view.GetTargetInfo());
                }

                UpdateFrameState();
                GetViewModel().kfT(false);
            }
        }

        private void RemoveTargetPath(J9E.k9T path)
        {
            // The info id is resolved from the path before the entry is deleted, and the same id
            // is then passed to l7l6 for the view-model removal.
            var infoId =
                fG97()
                    .GetInfoIdFromPath(path);

            fG97()
                .DeleteActionInfo(infoId, false);
            GetViewModel().NG6m(mModelResolver.l7l6(infoId));
        }

        private void InfoToAction()
        {
            // Runs only with exactly one info; for example, InfoCounts of 0 or 2 gives null, and
            // the method returns without changes.
            var info = fG97().InfoCounts == 1
                ? fG97().GetActionInfos().First()
                : null;

            if (info == null) {
                return;
            }

            var path = fG97().GetPathFromInfoId(info.vngU());

            // The lone info is deleted, and the view model gets DG6U with the first LHz() item,
            // only when its path satisfies jgcz.
            if (path.jgcz()) {
                fG97().DeleteActionInfo(info.vngU(), false);
                GetViewModel().DG6U(mModelResolver.LHz().First());
            }
        }

        /// <summary>
        /// Panel上のtarget（parent）とUpdate Contorlが保有している選択pathを同期させる。
        /// </summary>
        /// <param name="path"></param>
        private void SetTargetPath(J9E.k9T path)
        {
            // A dummy-path info is added first, and its id registers it with the view model
            // through AG69. Only then can the combo box receive the real path.
            var actionInfo = fG97().AddActionInfoWithDummyPath();

            // This cast throws if RFmR() returns something other than xkQ.dkm, while the combo box
            // below is checked with as and skipped when null.
            var selectLinkedDiagramObjectViewModel = (xkQ.dkm)
                GetViewModel().AG69(
                    actionInfo.vngU(),
                    mModelResolver)
                    .RFmR();

            selectLinkedDiagramObjectViewModel.R7Yl();

            var comboBoxViewModel =
                selectLinkedDiagramObjectViewModel
                .r7YA() as aMA.wMS<J9E.k9T>;

            if (comboBoxViewModel == null) {
                return;
            }

            comboBoxViewModel.YFjo(path);
        }

        private void UpdateFrameState()
        {
            if (nGAY().PO9F() == false) {
                return;
            }

            var action = fG97() as IxLinkFrameAction;
            if (action == null) {
                return;
            }

            var frame = (CZg.PlaceholderTargetNode)nGAY().oO9W();

            // A child frame is disabled when it has infos, unless the only info's first path
            // satisfies jgcz. For example, IsChildFrame true with InfoCounts 2 gives true,
            // InfoCounts 1 with a jgcz path gives false, and IsChildFrame false always gives
            // false.
            bool disabled = action.IsChildFrame
                && action.InfoCounts != 0
                && !(action.InfoCounts == 1 && action.GetDiagramObjectPaths().First().jgcz());

            // The flag is written, and hfC is called, only when the value changes.
            if (frame.Disabled == disabled) {
                return;
            }

            frame.Disabled = disabled;
            nGAY().hfC(frame, -1);
        }

        /// <summary>
        /// Passed as the setter delegate to the updating scope in IFEc.
        /// </summary>
        private void SetUpdating(bool isUpdating)
        {
            mIsUpdating = isUpdating;
        }

        #endregion

    }
}
