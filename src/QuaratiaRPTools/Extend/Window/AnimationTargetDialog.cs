/*
 * Dialog over the item BjNc() returns, for choosing an animation target, easing and duration. QFwD
 * copies the item's values into the controls, and each control's handler writes its value back to
 * BjNc(). The target can also be set through a picker that reports to OnTargetPicked. The duration
 * control's enabled state follows the item's e7Is() value.
 */
#region Packages
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using cwp;
using Quaratia;
using DWZ = QuaratiaRPHelper.RPComponents.Contexts.FunctionButton;
using iej;
using Mk7;
using nCs;
using Q98;
using FormatPanels;
using GridDefinitions;
using wWE;
using xAo;
#endregion

namespace QuaratiaRPTools.Extend.Window
{
    public class AnimationTargetDialog : HAa<Fk5>
    {
        private readonly eew mContext;
        private Q9a mTarget;
        private HCP mTargetText;
        private DWZ mTargetPicker;
        private mWT mEasing;
        private NumericSpinBox mDuration;

        public AnimationTargetDialog(eew context)
        {
            mContext = context;
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            AwM panel = new AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            panel.NYxC(14d);
            Content = panel;

            GridDefinitions.GridDefinition targetRow = FormatPanel.CreateCheckBoxRow(DfF.nf1.i2JE(fraD.xraI.qESJ(19288)), out mTargetText, out mTargetPicker, double.MaxValue);
            mTargetText.uq8N(new EventHandler(TargetText_Changed));
            mTargetPicker.eYmH(new EventHandler<P57.H55>(TargetPicker_Click));
            AwM targetSection = FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(56222)), targetRow, true);
            Content.lYUx(targetSection, true);

            AwM animationSection = FormatPanel.CreateValueSection(out mEasing, out mDuration, null, 18d);
            mEasing.bYyf(IxConstants.ValidAnimationEasings());
            mEasing.WYJE(new EventHandler<B5z.g5l>(Easing_SelectionChanged));
            mDuration.AddTextChangedHandler(new EventHandler(Duration_ValueChanged));
            Content.lYUx(animationSection, true);
        }

        /// <summary>
        /// Each handler writes to BjNc() only while tjNe is false. The controls QFwD assigns are
        /// the same ones these handlers watch.
        /// </summary>
        private void TargetText_Changed(object sender, EventArgs e)
        {
            if (!tjNe)
            {
                BjNc().e7I5(mTargetText.Text, mTarget);
            }
        }

        private void TargetPicker_Click(object sender, P57.H55 e)
        {
            // The picker gets the current target and text. Its choice comes back through
            // OnTargetPicked, which writes to BjNc() without the tjNe check.
            ejNY(mContext, mTarget, mTargetText.Text, false, new Action<Q9a, string>(OnTargetPicked));
        }

        private void Easing_SelectionChanged(object sender, B5z.g5l e)
        {
            if (!tjNe)
            {
                BjNc().V7Iy(mEasing.sYSN());
                UpdateDurationEnabled();
            }
        }

        private void Duration_ValueChanged(object sender, EventArgs e)
        {
            if (!tjNe)
            {
                BjNc().O7IJ(mDuration.Value);
            }
        }

        protected override void QFwD()
        {
            // With no item, the controls are blanked and fYS0 gets -1. mTarget keeps its previous
            // value, and UpdateDurationEnabled is skipped since it reads BjNc().
            if (BjNc() == null)
            {
                mTargetText.Text = "";
                mEasing.fYS0(-1);
                mDuration.Text = "";
                return;
            }

            mTarget = BjNc().j7IA();
            mTargetText.Text = BjNc().y7I4();
            mEasing.fYS0(BjNc().e7Is());
            mDuration.Text = BjNc().D7I9();
            UpdateDurationEnabled();
        }

        /// <summary>
        /// Needs a non-null BjNc(). VYLW gets true only when e7Is() is above zero: 0 or -1 gives
        /// false, 1 or more gives true.
        /// </summary>
        private void UpdateDurationEnabled()
        {
            mDuration.VYLW(BjNc().e7Is() > 0);
        }

        private void OnTargetPicked(Q9a target, string text)
        {
            mTarget = target;
            mTargetText.Text = text;
            BjNc().e7I5(mTargetText.Text, mTarget);
        }
    }
}
