using System;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace yyi
{
    /// <summary>
    /// Action page of the scroll-to-widget action: the target picker of ibo.GbY, then the scroll
    /// direction, easing and duration, enabled only while a target widget is set. Build C's port
    /// of build A's hN5c.ScrollToWidgetActionEditor and build B's Gpm.Opp (made where A's
    /// tNDH.CaseEditorDialog and B's TALRELIA.YMt make them, as C's Ebc.hbB and wTM.fTi make
    /// this). A's page base GN7z.hN7p is C's ibo.GbY, its radio and group builders are JbL.sbj's
    /// FMG1/WMGK, its easing row is JbL.sbj.JMGO, its target row Jc8D.kc87 is oeu.Ceq. A's
    /// direction labels (ULf1(184902), ULf1(184930), ULf1(184954)) are hidden strings whose build
    /// C ids are not known, so the direction options are shown with their icons only.
    /// </summary>
    public class uyy : ibo.GbY
    {
        private readonly Eff.wfO verticalOption;

        private readonly Eff.wfO horizontalOption;

        private readonly Eff.wfO bothOption;

        private readonly Qf6.QfZ easingList;

        private readonly R0q.G07 durationInput;

        private readonly VnM.jni optionsPanel;

        /// <summary>
        /// The cast fails if the action is not a scroll-to-widget action; this page expects only
        /// that kind.
        /// </summary>
        private IxScrollToWidgetAction ScrollAction => (IxScrollToWidgetAction)PMIH;

        public uyy(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(client, diagram, action, null, false)
        {
            VxDz.txDm.oWct5B();
            AMIV = true;
            optionsPanel = new VnM.jni(true, 0.0, true, (System.Collections.Generic.IEnumerable<GnV.JnP>)null);
            optionsPanel.zsCZ(14.0);
            horizontalOption = JbL.sbj.FMG1(uvO.Hv0.scroll_horizontal, string.Empty);
            verticalOption = JbL.sbj.FMG1(uvO.Hv0.scroll_vertical, string.Empty);
            bothOption = JbL.sbj.FMG1(uvO.Hv0.scroll_both, string.Empty);
            Sns.mfz directionGroup = JbL.sbj.WMGK(new Eff.wfO[] { horizontalOption, verticalOption, bothOption });
            // Runs before the change handler is attached, so checking the saved option does not
            // write back into the action.
            UpdateDirection();
            directionGroup.Dsla(new EventHandler(OnDirectionChanged));
            optionsPanel.AddControl(directionGroup, true);
            VnM.jni easingRow = JbL.sbj.JMGO(out easingList, out durationInput, null, 18.0);
            easingList.Ms3A(IxConstants.ValidAnimationEasings());
            // The easing value is the list index, so the list order must follow the enum.
            easingList.Fsku((int)ScrollAction.Easing);
            easingList.Ns1g(new EventHandler(OnEasingChanged));
            // The duration is loaded before its handler is attached, so loading does not write back.
            durationInput.Text = ScrollAction.Duration.ToString();
            durationInput.pvXv(new EventHandler(OnDurationChanged));
            UpdateDurationEnabled();
            optionsPanel.AddControl(easingRow, true);
            HMI9.AddControl(optionsPanel, true);
        }

        private void UpdateDirection()
        {
            // With no target widget the whole options panel is disabled, and the options keep
            // whatever state they had.
            if (ScrollAction.TargetWidgetPath == null)
            {
                optionsPanel.SetActive(false);
                return;
            }

            optionsPanel.SetActive(true);
            switch (ScrollAction.Direction)
            {
                case Orientation.Horizontal:
                    horizontalOption.KsEv(true);
                    break;
                case Orientation.Vertical:
                    verticalOption.KsEv(true);
                    break;
                case Orientation.Both:
                    bothOption.KsEv(true);
                    break;
            }
        }

        private void OnDirectionChanged(object sender, EventArgs e)
        {
            // Only the first checked option in this order is used; if none is checked, Direction
            // stays as it was.
            if (verticalOption.VsE0())
            {
                ScrollAction.Direction = Orientation.Vertical;
            }
            else if (horizontalOption.VsE0())
            {
                ScrollAction.Direction = Orientation.Horizontal;
            }
            else if (bothOption.VsE0())
            {
                ScrollAction.Direction = Orientation.Both;
            }
        }

        private void OnEasingChanged(object sender, EventArgs e)
        {
            ScrollAction.Easing = (AnimationEasing)easingList.sskJ();
            UpdateDurationEnabled();
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            ScrollAction.Duration = durationInput.Value;
        }

        private void UpdateDurationEnabled()
        {
            // Any easing above none enables the duration; for none, duration has no effect.
            durationInput.SetActive((int)ScrollAction.Easing > 0);
        }

        protected override void UpdateEditors()
        {
            oeu.Ceq selection = (oeu.Ceq)uMIE().GetSelectedItem();
            // The selected widget becomes the scroll target, and an empty selection clears it,
            // which disables the options through UpdateDirection.
            ScrollAction.TargetWidgetPath = selection == null ? null : selection.VylF();
            UpdateDirection();
            base.UpdateEditors();
        }
    }
}
