/*
 * Builds an editor panel with a target text box and pick button, plus an easing and duration row,
 * and writes each user edit back through calls on the object that Itpl() returns. The text, easing
 * and duration handlers return early while btpb is true. The pick button instead opens utpE with
 * the current target and text, and its callback stores the chosen target and writes it back. jC6O
 * fills the controls from Itpl(), or clears them when Itpl() returns null. The duration box is
 * enabled only while the easing index read from Itpl().shBn() is above zero.
 */
using System;
using System.Collections.Generic;

namespace Bbk
{
    public class kbN : jGp.oGD<FTv.UT2>
    {
        private readonly hdw.Xdn client;
        /// <summary>
        /// Kept beside the target text so that both can be passed together to qhBV; it is set by
        /// jC6O and by OnTargetPicked.
        /// </summary>
        private lFX.aFp selectedTarget;
        private P0y.H0b targetBox;
        private Kfp.bfW pickButton;
        private Qf6.QfZ easingBox;
        private R0q.G07 durationBox;

        public kbN(hdw.Xdn client)
        {
            VxDz.txDm.oWct5B();
            this.client = client;
            BuildContent();
        }

        private void BuildContent()
        {
            var valueEditor = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            valueEditor.zsCZ(14d);
            // Content must be assigned here, because the AddControl calls below go through it.
            Content = valueEditor;
            // bMGB hands back the text box and button through out parameters, so those fields
            // exist only after this call and before the handlers below are attached.
            var targetRow = JbL.sbj.bMGB(hVv.VV2.DT1g(wxDc.FxDB.bJku(19288)), out targetBox, out pickButton, double.MaxValue);
            targetBox.qvzJ(new EventHandler(OnTargetTextChanged));
            pickButton.osDP(new EventHandler<C20.a2t>(OnPickTargetClicked));
            var targetPanel = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(56586)), targetRow, true);
            Content.AddControl(targetPanel, true);
            var animationRow = JbL.sbj.JMGO(out easingBox, out durationBox, null, 18d);
            // The easing choices are loaded before OnEasingChanged is attached, so loading them
            // cannot reach that handler.
            easingBox.Ms3A(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            easingBox.Bs1I(new EventHandler<tvx.evs>(OnEasingChanged));
            durationBox.pvXv(new EventHandler(OnDurationChanged));
            Content.AddControl(animationRow, true);
        }

        private void OnTargetTextChanged(object sender, EventArgs e)
        {
            if (btpb)
            {
                return;
            }
            Itpl().qhBV(targetBox.Text, selectedTarget);
        }

        private void OnPickTargetClicked(object sender, C20.a2t e)
        {
            // The picked result arrives later in OnTargetPicked rather than as a return value.
            utpE(client, selectedTarget, targetBox.Text, false, new Action<lFX.aFp, string>(OnTargetPicked));
        }

        private void OnEasingChanged(object sender, tvx.evs e)
        {
            if (btpb)
            {
                return;
            }
            Itpl().xhB2(easingBox.sskJ());
            // Enablement is recomputed from the index read back through Itpl(), not from the box.
            UpdateDurationEnabled();
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            if (btpb)
            {
                return;
            }
            Itpl().mhBf(durationBox.Value);
        }

        protected override void jC6O()
        {
            if (Itpl() == null)
            {
                // The empty state passes -1 to Fsku and blank text to both boxes.
                targetBox.Text = "";
                easingBox.Fsku(-1);
                durationBox.Text = "";
                return;
            }

            selectedTarget = Itpl().ShBN();
            targetBox.Text = Itpl().thB5();
            easingBox.Fsku(Itpl().shBn());
            durationBox.Text = Itpl().PhBY();
            // Reached only on the non-null path, since UpdateDurationEnabled calls Itpl() without
            // a null check.
            UpdateDurationEnabled();
        }

        private void UpdateDurationEnabled()
        {
            // An easing index of 0 disables the duration box, while 1 or higher enables it.
            durationBox.SetActive(Itpl().shBn() > 0);
        }

        private void OnTargetPicked(lFX.aFp target, string text)
        {
            selectedTarget = target;
            targetBox.Text = text;
            // Writes back without the btpb check that the other handlers use.
            Itpl().qhBV(targetBox.Text, selectedTarget);
        }
    }
}
