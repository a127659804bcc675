// Ported from build B's twin Tmn.Qmx (the editor of the set-size action, B's model Ohp.dhM, which
// is the readable WidgetSizeActionViewModels.SetWidgetSizeActionViewModel here), in the style of
// this build's editors lyb.GyR and Bbk.kbN.
//
// The two value captions and the values group's caption (B's 182556, 182562, 182568) are hidden
// strings whose build C ids are not known, so they are left empty.
// B 57616 -> C 58004: not by offset but the same context, the first anchor name of both lists
// (used as the anchor when the action has none).
using System;
using System.Collections.Generic;

namespace Yiu
{
    /// <summary>
    /// Editor for a set-size action: two value fields (width and height) with expression-edit
    /// buttons, the anchor grid, easing and duration.
    /// </summary>
    public class ziq : jGp.oGD<WidgetSizeActionViewModels.SetWidgetSizeActionViewModel>
    {
        private readonly hdw.Xdn context;
        private lFX.aFp firstValueScope;
        private lFX.aFp secondValueScope;
        private P0y.H0b firstValueBox;
        private Kfp.bfW firstValueButton;
        private P0y.H0b secondValueBox;
        private Kfp.bfW secondValueButton;
        private Editors.Positioning.PositionPicker anchorPicker;
        private Qf6.QfZ easingList;
        private R0q.G07 durationBox;

        public ziq(hdw.Xdn context)
        {
            VxDz.txDm.oWct5B();
            this.context = context;
            InitializeContent();
        }

        private void InitializeContent()
        {
            VnM.jni panel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            panel.zsCZ(14d);
            Content = panel;
            global::MelsaVan.Models.Grid.GridTrackSizeList firstRow = JbL.sbj.bMGB(string.Empty, out firstValueBox, out firstValueButton, 54d);
            firstValueBox.qvzJ(new EventHandler(OnFirstValueChanged));
            firstValueButton.osDP(new EventHandler<C20.a2t>(OnFirstValueEditClick));
            global::MelsaVan.Models.Grid.GridTrackSizeList secondRow = JbL.sbj.bMGB(string.Empty, out secondValueBox, out secondValueButton, 54d);
            secondValueBox.qvzJ(new EventHandler(OnSecondValueChanged));
            secondValueButton.osDP(new EventHandler<C20.a2t>(OnSecondValueEditClick));
            global::MelsaVan.Models.Grid.GridTrackSizeList valuesRow = JbL.sbj.PMGG(firstRow, secondRow, out anchorPicker);
            anchorPicker.SelectionChanged += new EventHandler<EventArgs>(OnAnchorChanged);
            Content.AddControl(JbL.sbj.IMGv(string.Empty, valuesRow, true), true);
            VnM.jni animationRow = JbL.sbj.JMGO(out easingList, out durationBox, null, 18d);
            easingList.Ms3A(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            easingList.Bs1I(new EventHandler<tvx.evs>(OnEasingChanged));
            durationBox.pvXv(new EventHandler(OnDurationChanged));
            Content.AddControl(animationRow, true);
        }

        private void OnAnchorChanged(object sender, EventArgs e)
        {
            // The refresh sets the picker too; the guard keeps that from being written back.
            if (btpb)
                return;
            // Writes the selected anchor name to the action; it is an empty string when no cell is
            // selected.
            Itpl().Anchor = anchorPicker.SelectedPosition;
        }

        /// <summary>
        /// Copies the action's values into the controls; does nothing when no action is bound.
        /// </summary>
        protected override void jC6O()
        {
            if (Itpl() == null)
                return;

            // Text and scope are loaded together, because later edits send both back.
            firstValueScope = Itpl().GetWidthScope();
            secondValueScope = Itpl().GetHeightScope();
            firstValueBox.Text = Itpl().GetWidthValue();
            secondValueBox.Text = Itpl().GetHeightValue();
            // An empty or missing anchor falls back to the first anchor name.
            anchorPicker.SelectedPosition = !global::MelsaVan.StringExtensions.IsEmpty(Itpl().Anchor) ? Itpl().Anchor : wxDc.FxDB.bJku(58004);
            easingList.Fsku((int)Itpl().Easing);
            durationBox.Value = Itpl().Duration;
            UpdateDurationEnabled();
        }

        private void OnFirstValueChanged(object sender, EventArgs e)
        {
            if (btpb)
                return;
            Itpl().SetWidth(firstValueBox.Text, firstValueScope);
        }

        private void OnFirstValueEditClick(object sender, C20.a2t e)
        {
            // The expression editor returns through ApplyFirstValue, which stores both the scope
            // and the text and then writes them to the action.
            utpE(context, firstValueScope, firstValueBox.Text, false, new Action<lFX.aFp, string>(ApplyFirstValue));
        }

        private void OnSecondValueChanged(object sender, EventArgs e)
        {
            if (btpb)
                return;
            Itpl().SetHeight(secondValueBox.Text, secondValueScope);
        }

        private void OnSecondValueEditClick(object sender, C20.a2t e)
        {
            utpE(context, secondValueScope, secondValueBox.Text, false, new Action<lFX.aFp, string>(ApplySecondValue));
        }

        private void OnEasingChanged(object sender, tvx.evs e)
        {
            if (btpb)
                return;
            Itpl().Easing = (Quaratia.DocumentModel.Expressions.AnimationEasing)easingList.sskJ();
            UpdateDurationEnabled();
        }

        /// <summary>
        /// Duration is enabled only when easing is not the zero value, the first entry in the
        /// easing list.
        /// </summary>
        private void UpdateDurationEnabled()
        {
            durationBox.SetActive(Itpl().Easing != 0);
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            if (btpb)
                return;
            Itpl().Duration = durationBox.Value;
        }

        /// <summary>
        /// The scope is stored before the text is set, so any change handler the text raises writes
        /// the new scope rather than the old.
        /// </summary>
        private void ApplyFirstValue(lFX.aFp scope, string text)
        {
            firstValueScope = scope;
            firstValueBox.Text = text;
            Itpl().SetWidth(firstValueBox.Text, firstValueScope);
        }

        private void ApplySecondValue(lFX.aFp scope, string text)
        {
            secondValueScope = scope;
            secondValueBox.Text = text;
            Itpl().SetHeight(secondValueBox.Text, secondValueScope);
        }
    }
}
