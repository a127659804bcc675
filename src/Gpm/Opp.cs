/*
 * Edits the options of a scroll-to-widget action: the direction (horizontal, vertical or both),
 * the easing and the duration. The constructor builds three tab buttons and an easing/duration
 * section, and fills them from the action before attaching their handlers. Each handler writes one
 * control's value back to ScrollAction. UpdateEditors takes the currently selected node as the
 * action's target path, then shows or hides the options panel according to whether a target
 * exists.
 */
using System;

namespace Gpm
{
    internal class Opp : fMD.nMI
    {
        private readonly sWC.MWO verticalRadio;

        private readonly sWC.MWO horizontalRadio;

        private readonly sWC.MWO bothRadio;

        private readonly wWE.mWT easingCombo;

        private readonly Quaratia.NumericSpinBox durationTextBox;

        private cwp.AwM optionsPanel;

        internal static Opp instance;

        /// <summary>
        /// Each access casts base.CGsg, so an action of any other type throws InvalidCastException
        /// here.
        /// </summary>
        private Quaratia.DocumentModel.Interaction.IxScrollToWidgetAction ScrollAction
        {
            get
            {
                return (Quaratia.DocumentModel.Interaction.IxScrollToWidgetAction)base.CGsg;
            }
        }

        public Opp(mRL.NRt owner, Quaratia.DocumentModel.Interaction.IxAction action, iej.eew context) : base(context, owner, action, null, false)
        {
            Lraj.eraw.uYtZJ6();
            yGsY = true;
            cwp.AwM awM = new cwp.AwM(true, 0d, true, null);
            awM.NYxC(14.0);
            optionsPanel = awM;
            horizontalRadio = FormatPanels.FormatPanel.CreateIconTabButton(t7O.c77.scroll_horizontal, DfF.nf1.i2JE(fraD.xraI.qESJ(180444)));
            verticalRadio = FormatPanels.FormatPanel.CreateIconTabButton(t7O.c77.scroll_vertical, DfF.nf1.i2JE(fraD.xraI.qESJ(180472)));
            bothRadio = FormatPanels.FormatPanel.CreateIconTabButton(t7O.c77.scroll_both, DfF.nf1.i2JE(fraD.xraI.qESJ(180496)));
            // The tab bar holds the buttons in the order horizontal, vertical, both.
            oWl.uWj directionGroup = FormatPanels.FormatPanel.CreateTabBar(new sWC.MWO[]
            {
                horizontalRadio,
                verticalRadio,
                bothRadio
            });
            // The initial selection is made before TY6w attaches OnDirectionChanged, so it is not
            // written back through that handler.
            this.UpdateDirection();
            directionGroup.TY6w(new EventHandler(OnDirectionChanged));
            optionsPanel.lYUx(directionGroup, true);
            cwp.AwM easingPanel = FormatPanels.FormatPanel.CreateValueSection(out easingCombo, out durationTextBox, null, 18d);
            easingCombo.bYyf(Quaratia.DocumentModel.Expressions.IxConstants.ValidAnimationEasings());
            // The easing enum is used as a combo index, and the handler is attached only after
            // this initial value is set.
            easingCombo.fYS0((int)this.ScrollAction.Easing);
            easingCombo.TYJG(new EventHandler(OnEasingChanged));
            durationTextBox.Text = this.ScrollAction.Duration.ToString();
            durationTextBox.AddTextChangedHandler(new EventHandler(OnDurationChanged));
            this.UpdateDurationEnabled();
            optionsPanel.lYUx(easingPanel, true);
            oGs2.lYUx(optionsPanel, true);
        }

        private void UpdateDirection()
        {
            // Without a target path the whole options panel is hidden and the tab buttons are left
            // as they were.
            if (this.ScrollAction.TargetWidgetPath == null)
            {
                this.optionsPanel.VYLW(false);
                return;
            }
            this.optionsPanel.VYLW(true);
            Quaratia.Platform.Orientation direction = this.ScrollAction.Direction;
            // Any Orientation outside these three cases leaves every button unchanged.
            switch (direction)
            {
                case Quaratia.Platform.Orientation.Horizontal:
                    this.horizontalRadio.lYka(true);
                    break;
                case Quaratia.Platform.Orientation.Vertical:
                    this.verticalRadio.lYka(true);
                    break;
                case Quaratia.Platform.Orientation.Both:
                    this.bothRadio.lYka(true);
                    break;
            }
        }

        private void OnDirectionChanged(object sender, EventArgs e)
        {
            // Vertical is checked first. If no button is checked, Direction keeps its previous
            // value.
            if (this.verticalRadio.EYkM())
            {
                this.ScrollAction.Direction = Quaratia.Platform.Orientation.Vertical;
            }
            else if (this.horizontalRadio.EYkM())
            {
                this.ScrollAction.Direction = Quaratia.Platform.Orientation.Horizontal;
            }
            else if (this.bothRadio.EYkM())
            {
                this.ScrollAction.Direction = Quaratia.Platform.Orientation.Both;
            }
        }

        private void OnEasingChanged(object sender, EventArgs e)
        {
            // Combo index i becomes AnimationEasing value i, the reverse of the mapping used in
            // the constructor.
            this.ScrollAction.Easing = (Quaratia.DocumentModel.Expressions.AnimationEasing)this.easingCombo.sYSN();
            this.UpdateDurationEnabled();
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            this.ScrollAction.Duration = this.durationTextBox.Value;
        }

        private void UpdateDurationEnabled()
        {
            // The duration box is enabled only for easings above none.
            this.durationTextBox.VYLW(this.ScrollAction.Easing > Quaratia.DocumentModel.Expressions.AnimationEasing.none);
        }

        protected override void UpdateEditors()
        {
            // The selected node is cast to TargetNode. A null node clears TargetWidgetPath, and
            // UpdateDirection then hides the options panel.
            AZb.TargetNode widget = (AZb.TargetNode)gG6N().fZq();
            this.ScrollAction.TargetWidgetPath = (widget != null) ? widget.GetTargetInfo() : null;
            this.UpdateDirection();
            base.UpdateEditors();
        }

        internal static bool HasNoInstance()
        {
            return Opp.instance == null;
        }

        internal static Opp GetInstance()
        {
            return Opp.instance;
        }
    }
}
