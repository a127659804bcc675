using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;

namespace cyO
{
    /// <summary>
    /// Editor for a move action: move behaviour, X and Y values with their scopes, easing,
    /// duration and trajectory. Build C's port of build B's jp2.bpC (A's twin tNpM.jNpA); the
    /// (context, section) constructor and LGo0 (here AMdI, which C's lyb.GyR calls where B's
    /// CpM.Tps calls jp2.bpC.LGo0) match B's. B's resize-mode row and boundary rows are not
    /// ported: they read resize/anchor state and build boundary texts that no build C member or
    /// pinned hidden string holds.
    /// </summary>
    public class ly0 : jGp.oGD<MoveWidgetActionViewModels.MoveWidgetActionViewModel>
    {
        private readonly Qf6.QfZ moveTypeBox;
        private readonly P0y.H0b xBox;
        private readonly Kfp.bfW xExpressionButton;
        private readonly P0y.H0b yBox;
        private readonly Kfp.bfW yExpressionButton;
        private readonly Qf6.QfZ easingBox;
        private readonly R0q.G07 durationBox;
        private readonly Qf6.QfZ trajectoryBox;
        private readonly hdw.Xdn editorContext;
        private lFX.aFp xScope;
        private lFX.aFp yScope;
        private IxEventType eventType;

        /// <summary>
        /// Every list keeps Location and Delta at positions 0 and 1. UpdateValueEditors compares
        /// the selected index against 1 and depends on this order, so new behaviors must be
        /// appended after them.
        /// </summary>
        private static readonly MoveBehavior[] basicBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta };
        private static readonly MoveBehavior[] dragEventBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta, MoveBehavior.Drag, MoveBehavior.DragX, MoveBehavior.DragY, MoveBehavior.LocationBeforeDrag };
        private static readonly MoveBehavior[] moveEventBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta, MoveBehavior.WithThis };
        private static readonly MoveBehavior[] allBehaviors = new[] { MoveBehavior.Location, MoveBehavior.Delta, MoveBehavior.WithThis, MoveBehavior.Drag, MoveBehavior.DragX, MoveBehavior.DragY, MoveBehavior.LocationBeforeDrag };

        public ly0(hdw.Xdn context, global::Quaratia.Platform.CollapsibleHeaderPanel container)
        {
            VxDz.txDm.oWct5B();
            editorContext = context;
            VnM.jni layout = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            layout.zsCZ(14d);
            Content = layout;

            global::MelsaVan.Models.Grid.GridTrackSizeList moveTypeGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            moveTypeGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            moveTypeGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            moveTypeGrid.eshP(18d);

            Qf6.QfZ moveType = new Qf6.QfZ();
            moveType.zskA(false);
            moveType.ys3i(true);
            moveType.Cs1s(true);
            // The basic list is shown until an event type is assigned.
            moveType.Ms3A(AMdI(basicBehaviors));
            moveType.Width = 40d;
            moveTypeBox = moveType;
            moveTypeBox.Bs1I(new EventHandler<tvx.evs>(OnMoveTypeChanged));

            global::MelsaVan.Models.Grid.GridTrackSizeList xRow = JbL.sbj.bMGB(hVv.VV2.DT1g(wxDc.FxDB.bJku(80828)), out xBox, out xExpressionButton, double.MaxValue);
            xBox.qvzJ(new EventHandler(OnXChanged));
            xExpressionButton.osDP(new EventHandler<C20.a2t>(OnEditXClicked));
            global::MelsaVan.Models.Grid.GridTrackSizeList yRow = JbL.sbj.bMGB(hVv.VV2.DT1g(wxDc.FxDB.bJku(80834)), out yBox, out yExpressionButton, double.MaxValue);
            yBox.qvzJ(new EventHandler(OnYChanged));
            yExpressionButton.osDP(new EventHandler<C20.a2t>(OnEditYClicked));
            moveTypeGrid.AddControls(new GnV.JnP[] { moveTypeBox, xRow, yRow });
            // B titles this section with a hidden string (qESJ(90838)) whose build C id is not
            // known, so the section is added without its caption.
            layout.AddControl(JbL.sbj.gMGs(moveTypeGrid, null), true);

            VnM.jni animationRow = JbL.sbj.JMGO(out easingBox, out durationBox, null, 18d);
            easingBox.Bs1I(new EventHandler<tvx.evs>(OnEasingChanged));
            durationBox.pvXv(new EventHandler(OnDurationChanged));
            easingBox.Ms3A(IxConstants.ValidAnimationEasings());
            layout.AddControl(animationRow, true);

            Qf6.QfZ trajectory = new Qf6.QfZ();
            trajectory.zskA(false);
            trajectory.ys3i(true);
            trajectory.Cs1s(true);
            trajectory.Ms3A(IxConstants.ValidMoveTrajectories());
            trajectoryBox = trajectory;
            trajectoryBox.Bs1I(new EventHandler<tvx.evs>(OnTrajectoryChanged));
            // B's caption for this row (qESJ(181758)) is a hidden string whose build C id is not
            // known either.
            container.GEZ().AddControl(JbL.sbj.gMGs(trajectoryBox, null), true);
            layout.AddControl(container, true);
        }

        /// <summary>
        /// Keeps the order of the given behaviors. Positions in the combo box therefore match
        /// positions in the source array.
        /// </summary>
        public static IEnumerable<string> AMdI(IEnumerable<MoveBehavior> behaviors)
        {
            return Wgh.zgc.Select<MoveBehavior, string>(behaviors, behavior => IxConstants.ToDisplayString(behavior));
        }

        /// <summary>
        /// Setting the event type decides which behaviors are offered and how wide the drop-down
        /// is. The editor is then reloaded so the selection matches the new list.
        /// </summary>
        public IxEventType EventType
        {
            get { return eventType; }
            set
            {
                eventType = value;
                switch (EventType)
                {
                    case IxEventType.OnDrag:
                    case IxEventType.OnDragDrop:
                        moveTypeBox.Ms3A(AMdI(dragEventBehaviors));
                        // The minimum width and the width are set to the same value so the box
                        // neither shrinks nor grows.
                        moveTypeBox.MinimumWidth = 90d;
                        moveTypeBox.Width = 90d;
                        break;
                    case IxEventType.OnMove:
                        moveTypeBox.Ms3A(AMdI(moveEventBehaviors));
                        moveTypeBox.MinimumWidth = 75d;
                        moveTypeBox.Width = 75d;
                        break;
                    case IxEventType.Raised:
                        moveTypeBox.Ms3A(AMdI(allBehaviors));
                        moveTypeBox.MinimumWidth = 90d;
                        moveTypeBox.Width = 90d;
                        break;
                    // Resize events keep the current item list and only widen the box.
                    case IxEventType.OnResize:
                        moveTypeBox.MinimumWidth = 75d;
                        moveTypeBox.Width = 75d;
                        break;
                    default:
                        moveTypeBox.MinimumWidth = 40d;
                        moveTypeBox.Width = 40d;
                        break;
                }
                KtpZ(Itpl());
            }
        }

        protected override void jC6O()
        {
            if (Itpl() == null)
            {
                xBox.Text = "";
                yBox.Text = "";
                moveTypeBox.Fsku(-1);
                easingBox.Fsku(-1);
                trajectoryBox.Fsku(-1);
                durationBox.Text = "";
                return;
            }
            xScope = Itpl().GetXScope();
            yScope = Itpl().GetYScope();
            xBox.Text = Itpl().XValue;
            yBox.Text = Itpl().YValue;
            SelectStoredMoveType();
            easingBox.Fsku(Itpl().GetEasingIndex());
            trajectoryBox.Fsku(Itpl().Trajectory);
            durationBox.Text = Itpl().GetDurationText();
            // Loading sets the boxes, which raises their change events. Every handler returns
            // while btpb is set, so this is cleared only after all boxes are filled.
            btpb = false;
            UpdateValueEditors();
        }

        /// <summary>
        /// B's UpdateSizeMode without its resize-mode branch: a stored move type missing from the
        /// current list, for example a drag behavior on a non-drag event, falls back to Delta.
        /// </summary>
        private void SelectStoredMoveType()
        {
            moveTypeBox.SskE(moveTypeBox.zsPc(Itpl().GetMoveTypeText()) ? Itpl().GetMoveTypeText() : IxConstants.ToDisplayString(MoveBehavior.Delta));
        }

        private void UpdateValueEditors()
        {
            // Index 0 and 1 are Location and Delta in every behavior list, so the x/y editors are
            // enabled only for those two. A selection of -1 (nothing chosen) also passes this test.
            bool editable = moveTypeBox.sskJ() <= 1;
            xBox.SetActive(editable);
            yBox.SetActive(editable);
            xExpressionButton.SetActive(editable);
            yExpressionButton.SetActive(editable);
            // This test compares display strings, not enum values.
            if (Itpl().GetMoveTypeText() == IxConstants.ToDisplayString(MoveBehavior.WithThis))
            {
                // With WithThis, easing is forced back to the first entry and locked.
                easingBox.Fsku(0);
                easingBox.SetActive(false);
                durationBox.SetActive(false);
            }
            else
            {
                easingBox.SetActive(true);
                durationBox.SetActive(true);
            }
            // This runs last, so the duration box ends up enabled only when the easing index is
            // above 0, whatever the branch above set.
            UpdateDurationEnabled();
        }

        private void UpdateDurationEnabled()
        {
            durationBox.SetActive(Itpl().GetEasingIndex() > 0);
        }

        private void OnMoveTypeChanged(object sender, tvx.evs e)
        {
            if (Itpl() == null || btpb)
                return;
            using (GtpQ(null))
                ApplyMoveType();
        }

        private void ApplyMoveType()
        {
            Itpl().SetMoveTypeText(moveTypeBox.bskG());
            UpdateValueEditors();
        }

        private void OnXChanged(object sender, EventArgs e)
        {
            if (Itpl() == null || btpb)
                return;
            using (GtpQ(null))
                Itpl().SetXValue(xBox.Text, xScope);
        }

        private void OnYChanged(object sender, EventArgs e)
        {
            if (Itpl() == null || btpb)
                return;
            using (GtpQ(null))
                Itpl()?.SetYValue(yBox.Text, yScope);
        }

        private void OnEditXClicked(object sender, C20.a2t e)
        {
            utpE(editorContext, xScope, xBox.Text, false, new Action<lFX.aFp, string>(ApplyXExpression));
        }

        private void OnEditYClicked(object sender, C20.a2t e)
        {
            utpE(editorContext, yScope, yBox.Text, false, new Action<lFX.aFp, string>(ApplyYExpression));
        }

        private void OnEasingChanged(object sender, tvx.evs e)
        {
            if (btpb)
                return;
            Itpl().SetEasingIndex(easingBox.sskJ());
            UpdateDurationEnabled();
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            if (!btpb)
                Itpl().SetDuration(durationBox.Value);
        }

        private void OnTrajectoryChanged(object sender, tvx.evs e)
        {
            if (!btpb)
                Itpl().SetTrajectory(trajectoryBox.sskJ());
        }

        /// <summary>
        /// The scope is assigned before the text so any handler reacting to the text sees the
        /// matching scope. The model is then written directly, even when the text did not change.
        /// </summary>
        private void ApplyXExpression(lFX.aFp scope, string text)
        {
            xScope = scope;
            xBox.Text = text;
            Itpl().SetXValue(xBox.Text, xScope);
        }

        private void ApplyYExpression(lFX.aFp scope, string text)
        {
            yScope = scope;
            yBox.Text = text;
            Itpl().SetYValue(yBox.Text, yScope);
        }
    }
}
