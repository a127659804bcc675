/*
 * Edits one Ohp.dhM object reached through BjNc(), with two value rows (each a text box plus a
 * function button), a PmV anchor picker, an easing list and a duration spinner. InitializeContent
 * builds the controls once and wires each one to a handler that writes straight back to BjNc().
 * QFwD copies the object's current values into the controls, so any handler that fires during that
 * load writes back values it has just read. The edit buttons open ejNY with a callback that stores
 * the returned info and text, then writes them to the object.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using B5z;
using cwp;
using hOX;
using P57;
using FormatPanels;
using System;
using System.Windows.Forms;
using GridDefinitions;

using Qmb;
using Tmn;
using Quaratia;
using Q98;
using fraD;
using wWE;
using sys = System;
using sysCol = System.Collections.Generic;
using Quaratia.Platform;

namespace Tmn
{
    public class Qmx : xAo.HAa<Ohp.dhM>
	{
	    /// <summary>
	    /// Kept from the constructor only to pass to ejNY from the two edit buttons.
	    /// </summary>
	    private readonly iej.eew context;
	    /// <summary>
	    /// Info paired with each text box; L71R and Y71i receive it with the text, and
	    /// ApplyFirstValue or ApplySecondValue replace it.
	    /// </summary>
	    private Q98.Q9a	 firstValueInfo;
        private Q98.Q9a	 secondValueInfo;
		private nCs.HCP	 firstValueBox;
		private QuaratiaRPHelper.RPComponents.Contexts.FunctionButton	 firstValueButton;
        private nCs.HCP  secondValueBox;
        private QuaratiaRPHelper.RPComponents.Contexts.FunctionButton  secondValueButton;
        private Qmb.PmV  anchorPicker;
		
		private wWE.mWT 	  easingList;
		private Quaratia.NumericSpinBox		  durationBox;
		private static Qmx sentinel;

		
		public Qmx(iej.eew context)
	    {
	     Lraj.eraw.uYtZJ6();
	     
	     this.context = context;
	     this.InitializeContent();
	    }

	    private void InitializeContent()
        {
            cwp.AwM panel = new cwp.AwM(true, 0.0, true, (sysCol.IEnumerable<Qw3.kwG>)null);
            panel.NYxC(14.0);
            this.Content = panel;
            GridDefinitions.GridDefinition firstRow = FormatPanels.FormatPanel.CreateCheckBoxRow(DfF.nf1.i2JE(fraD.xraI.qESJ(182556)), out this.firstValueBox, out this.firstValueButton, 54.0);
            this.firstValueBox.uq8N(new EventHandler(this.OnFirstValueChanged));
            this.firstValueButton.eYmH(new EventHandler<P57.H55>(this.OnFirstValueEditClick));
            GridDefinitions.GridDefinition secondRow = FormatPanels.FormatPanel.CreateCheckBoxRow(DfF.nf1.i2JE(fraD.xraI.qESJ(182562)), out this.secondValueBox, out this.secondValueButton, 54.0);
            this.secondValueBox.uq8N(new EventHandler(this.OnSecondValueChanged));
            this.secondValueButton.eYmH(new EventHandler<P57.H55>(this.OnSecondValueEditClick));
            // CreateSpinnerGrid combines both value rows with a new PmV, whose selection changes
            // then drive OnAnchorChanged.
            GridDefinitions.GridDefinition valuesRow = FormatPanels.FormatPanel.CreateSpinnerGrid(firstRow, secondRow, out this.anchorPicker);
            this.anchorPicker.bGTg(new EventHandler<sys.EventArgs>(this.OnAnchorChanged));
            this.Content.lYUx(FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(182568)), valuesRow, true), true);
            cwp.AwM animationRow = FormatPanels.FormatPanel.CreateValueSection(out this.easingList, out this.durationBox, null, 18.0);
            // Items come from ValidAnimationEasings, and QFwD and OnEasingChanged treat the list
            // index as the AnimationEasing value, so the list order must match the enum values.
            this.easingList.bYyf(IxConstants.ValidAnimationEasings());
            this.easingList.WYJE(new EventHandler<B5z.g5l>(this.OnEasingChanged));
            this.durationBox.AddTextChangedHandler(new EventHandler(this.OnDurationChanged));
            this.Content.lYUx(animationRow, true);
        }

		private void OnAnchorChanged(object sender, EventArgs e)
        {
            // Copies the picked AGTn string to Anchor.
            this.BjNc().Anchor = this.anchorPicker.yGf8();
        }
		
        protected override void QFwD()
        {
            if (this.BjNc() != null)
            {
                // The info fields are loaded before the text boxes, so if assigning Text runs
                // OnFirstValueChanged or OnSecondValueChanged, L71R and Y71i receive the matching
                // info.
                this.firstValueInfo = this.BjNc().S71S();
                this.secondValueInfo = this.BjNc().J714();
                this.firstValueBox.Text = this.BjNc().j713();
                this.secondValueBox.Text = this.BjNc().J71y();
                // When D2qK rejects the stored Anchor, the picker is set to the qESJ(57616)
                // string, which is also the first AGTn entry.
                this.anchorPicker.NGft(!hUM.aUs.D2qK(this.BjNc().Anchor) ? this.BjNc().Anchor : fraD.xraI.qESJ(57616));
                // The easing's numeric value selects the list index; for example, enum value 2
                // selects the third item.
                this.easingList.fYS0((int)this.BjNc().Easing);
                this.durationBox.Value = this.BjNc().Duration;
            }
        }
		
		private void OnFirstValueChanged(object sender, EventArgs e)
        {
            this.BjNc().L71R(this.firstValueBox.Text, this.firstValueInfo);
        }

        private void OnFirstValueEditClick(object sender, P57.H55 e)
        {
            this.ejNY(this.context, this.firstValueInfo, this.firstValueBox.Text, false, new Action<Q98.Q9a, string>(this.ApplyFirstValue));
        }

        private void OnSecondValueChanged(object sender, EventArgs e)
        {
            this.BjNc().Y71i(this.secondValueBox.Text, this.secondValueInfo);
        }
        private void OnSecondValueEditClick(object sender, P57.H55 e)
        {
           this.ejNY(this.context, this.secondValueInfo, this.secondValueBox.Text, false, new Action<Q98.Q9a, string>(this.ApplySecondValue));
        }
		
		 private void OnEasingChanged(object sender, B5z.g5l e)
        {
            this.BjNc().Easing = (Quaratia.DocumentModel.Expressions.AnimationEasing)this.easingList.sYSN();
            // Duration stays enabled only for a non-zero easing; the zero value of AnimationEasing
            // disables it.
            this.durationBox.VYLW(this.BjNc().Easing != 0);
        }

        private void OnDurationChanged(object sender, EventArgs e)
        {
            this.BjNc().Duration = this.durationBox.Value;
        }
		
        private void ApplyFirstValue(Q98.Q9a info, string text)
        {
            // Info is stored before Text, the same order QFwD uses, and the write below runs even
            // when the text is unchanged.
            this.firstValueInfo = info;
            this.firstValueBox.Text = text;
            this.BjNc().L71R(this.firstValueBox.Text, this.firstValueInfo);
        }

        private void ApplySecondValue(Q98.Q9a info, string text)
        {
           this.secondValueInfo = info;
           this.secondValueBox.Text = text;
           this.BjNc().Y71i(this.secondValueBox.Text, this.secondValueInfo);
        }
		internal static bool C4l()
	    {
	        return Qmx.sentinel == null;
	    }
	    internal static Qmx B4r()
	    {
	        return Qmx.sentinel;
	    }		
		
	}
}
