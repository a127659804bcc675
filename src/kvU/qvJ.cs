/*
 * Runs a multi-step guided tour in a popup that points at parts of the host window. CreateSteps
 * fills a list of TourStep texts, and currentStep indexes into it; the next and back handlers move
 * that index and call ShowCurrentStep. ShowCurrentStep fills the labels, and on the last step
 * rebuilds the layout into a completion view. It then asks GetStepTarget for the control to point
 * at and places the popup beside it through PositionAt. The PopupShape picked by UpdatePopupShape
 * is read by both the offset maths and OnPaint, which draws the shadow, the step dots and the
 * arrow toward the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using DfF;
using irxv;
using jbd;
using N7s;
using NrVy;
using P57;
using sO9;

namespace kvU
{
	public class qvJ : UIBase
	{
		private readonly iej.eew client;

		public readonly nWe.TWr H7AL;

		private readonly cwp.AwM bodyStack;

		private readonly eCr.MCy hintLabel;

		private readonly eCr.MCy bodyLabel;

		private readonly eCr.MCy noteLabel;

		private readonly eCr.MCy titleLabel;

		private readonly GridDefinitions.GridDefinition buttonBar;

		private readonly eCr.MCy backButton;

		private readonly sWC.MWO completionLabel;

		private readonly LWQ.TWm dismissControl;

		private readonly UIBase closeHost;

		private readonly Qw3.kwG nextButton;

		private readonly GridDefinitions.GridDefinition headerPanel;

		/// <summary>
		/// When set, RestoreDropdownAutoShow calls LFK6 on the canvas with the same key that
		/// IsDropdownAutoShowOn reads.
		/// </summary>
		private bool restoreDropdownAutoShow;

		/// <summary>
		/// Set by UpdatePopupShape before each placement; GetStepOffset, PaintShadow and OnPaint
		/// all branch on it.
		/// </summary>
		protected PopupShape x7AD;

		private List<qvJ.TourStep> steps;

		/// <summary>
		/// Zero-based index into steps; a value equal to steps.Count means the tour has ended.
		/// </summary>
		private int currentStep;

		/// <summary>
		/// Left and right inset used by the final-step layout for the button bar and completion
		/// label.
		/// </summary>
		private readonly int horizontalPadding;

		/// <summary>
		/// Chooses a 1-pixel border in OnPaint instead of the shadow drawn by PaintShadow.
		/// </summary>
		private readonly bool useSimpleBorder;

		private readonly sQP.HQ4 diagramEditor;

		public iej.eew Client
		{
			get
			{
				return this.client;
			}
		}

		private sQP.HQ4 DiagramEditor
		{
			get
			{
				return this.diagramEditor;
			}
		}

		/// <summary>
		/// UpdatePopupShape must run before GetStepOffset, because the offset depends on the shape
		/// it sets. A target with no Host returns early, after the owner and target are passed to
		/// H7AL but before any shape update or reposition.
		/// </summary>
		private void PositionAt(Qw3.kwG target)
		{
			this.H7AL.nYRH(this.Client.CF3A());
			this.H7AL.cYRs(target);
			if (target.Host == null)
			{
				return;
			}
			this.UpdatePopupShape(target);
			srxh location = target.Location;
			srxh screenLocation = target.HYUR(location + this.GetStepOffset(this.currentStep, target));
			this.H7AL.Hide();
			this.Show(screenLocation);
		}

		/// <summary>
		/// Gives the popup's offset from the target's location. The last step gets (0,0). For
		/// ArrowRight, x becomes -target.Width - (Width - target.Width), which is always -Width;
		/// with a 200 wide target and a 300 wide popup, remaining is 100 and x is -300. Otherwise x
		/// is the target width, which places the popup just right of the target.
		/// </summary>
		private srxh GetStepOffset(int step, Qw3.kwG target)
		{
			double x = target.Width;
			if (step == this.steps.Count - 1)
			{
				return new srxh(0.0, 0.0);
			}
			if (this.x7AD == PopupShape.ArrowRight)
			{
				double remaining = this.Width - x;
				x = x * -1.0 - remaining;
			}
			if (step == 0)
			{
				return new srxh(x, -55.0);
			}
			// Step 4 always sits one popup width to the left, whatever shape was chosen.
			if (step == 4)
			{
				return new srxh(-this.Width, -45.0);
			}
			return new srxh(x, -75.0);
		}

		private void OnNextClicked(object sender, H55 e)
		{
			this.currentStep++;
			this.ShowCurrentStep();
		}

		private void OnBackClicked(object sender, H55 e)
		{
			this.currentStep--;
			this.ShowCurrentStep();
		}

		private bool IsDropdownAutoShowOn()
		{
			bb3 canvas = this.Client.hF3f().OfType<bb3>().FirstOrDefault<bb3>();
			return canvas != null && canvas.Client.siP().UuS(fraD.xraI.qESJ(7994)).kzL;
		}

		/// <summary>
		/// Uses the same key, 7994, that IsDropdownAutoShowOn reads, and does nothing when no
		/// canvas of type bb3 is present.
		/// </summary>
		private void RestoreDropdownAutoShow()
		{
			if (this.restoreDropdownAutoShow)
			{
				bb3 canvas = this.Client.hF3f().OfType<bb3>().FirstOrDefault<bb3>();
				if (canvas != null)
				{
					canvas.Client.siP().LFK6(fraD.xraI.qESJ(7994));
				}
			}
		}

		/// <summary>
		/// An index past the end closes the tour along the same path as w7AA.
		/// </summary>
		private void ShowCurrentStep()
		{
			if (this.currentStep >= this.steps.Count)
			{
				this.H7AL.MYlo(true);
				this.RestoreDropdownAutoShow();
				this.H7AL.Hide();
				this.Visible = false;
				return;
			}
			// The IDisposable is disposed in finally, so it is released even if a label update
			// throws.
			IDisposable update = this.cYUy(true);
			try
			{
				bool alternate = false;
				// PrepareFinalStep runs before the texts are set, because its result picks the
				// alternate texts.
				if (this.currentStep == this.steps.Count - 1)
				{
					alternate = this.PrepareFinalStep();
				}
				else if (this.currentStep == 0)
				{
					this.backButton.Visible = false;
				}
				else
				{
					this.backButton.Visible = true;
				}
				qvJ.TourStep step = this.steps[this.currentStep];
				this.titleLabel.Text = step.Title;
				if (alternate)
				{
					this.bodyLabel.Text = step.AlternateText;
					this.noteLabel.Text = step.AlternateHint;
				}
				else
				{
					this.bodyLabel.Text = step.Text;
					this.noteLabel.Text = step.Hint;
				}
				// Note visibility is decided from step.Hint even when AlternateHint was the text
				// shown.
				bool visible = !hUM.aUs.D2qK(step.Hint);
				this.noteLabel.Visible = visible;
			}
			finally
			{
				if (update != null)
				{
					update.Dispose();
				}
			}
			// Placement runs after the update scope is disposed.
			this.PositionAt(this.GetStepTarget());
		}

		/// <summary>
		/// Turns the popup into a fixed 320-wide completion card with an icon beside the title and
		/// no next button. It returns true when the client's current file name differs from the
		/// value from B7o.O78, and that choice selects both the completion label text and the
		/// step's alternate texts.
		/// </summary>
		private bool PrepareFinalStep()
		{
			bool otherFile = !this.Client.MF3x().FileName.Equals(B7o.O78.jq5V().CFRU().SFsy());
			this.Width = 320.0;
			if (otherFile)
			{
				this.completionLabel.Text = nf1.i2JE(fraD.xraI.qESJ(106434));
			}
			else
			{
				this.completionLabel.Text = nf1.i2JE(fraD.xraI.qESJ(106472));
			}
			this.bodyStack.PYL2(new prKz(0.0, 0.0, 0.0, 0.0));
			this.nextButton.Visible = false;
			this.buttonBar.nFrK(this.backButton);
			this.buttonBar.nFrK(this.nextButton);
			this.buttonBar.PYL2(new prKz((double)this.horizontalPadding, 5.0, (double)this.horizontalPadding, 15.0));
			// With bodyStack 320 wide and a padding of 20, the label gets 320 - 20 - 20 = 280.
			double labelWidth = this.bodyStack.Width - this.horizontalPadding - this.horizontalPadding;
			this.completionLabel.Width = labelWidth;
			this.completionLabel.eYL5(labelWidth);
			this.hintLabel.Visible = false;
			this.headerPanel.Visible = false;
			cwp.AwM textStack = new cwp.AwM(false, 5.0, true, null);
			textStack.PYL2(new prKz((double)this.horizontalPadding, 0.0, (double)this.horizontalPadding, 0.0));
			pCw.ECW successIcon = new pCw.ECW();
			successIcon.EYqm(false);
			successIcon.HYqw(false);
			successIcon.dYYG(uBJ.YBo.qO4k(t7O.c77.valdero_success, "", 0, true));
			successIcon.LYL7(new xrnm.wrnp(20.0, 20.0));
			successIcon.HorizontalAlignment = LayoutAlignment.Center;
			UIBase iconPanel = new UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(prKz));
			iconPanel.VerticalAlignment = LayoutAlignment.Near;
			iconPanel.HorizontalAlignment = LayoutAlignment.Fit;
			iconPanel.Content = successIcon;
			this.titleLabel.PYL2(new prKz(0.0, 0.0, 0.0, 0.0));
			// Centres the icon and title in a 140-wide band; with an icon panel 20 wide this gives
			// (320 - 20 - 140) / 2 = 80 on each side.
			double sidePadding = (this.Width - iconPanel.Width - 140.0) / 2.0;
			textStack.PYL2(new prKz(sidePadding, 0.0, sidePadding, 0.0));
			cwp.AwM contentStack = new cwp.AwM(true, 0.0, true, null);
			contentStack.PYL2(new prKz(0.0, 0.0, 0.0, 0.0));
			contentStack.CornerRadius = 3.0;
			this.closeHost.HorizontalAlignment = LayoutAlignment.Far;
			this.closeHost.PYL2(new prKz(0.0, 6.0, 6.0, 0.0));
			this.bodyStack.nFrK(this.titleLabel);
			textStack.LYU6(new Qw3.kwG[]
			{
				iconPanel,
				this.titleLabel
			});
			contentStack.LYU6(new Qw3.kwG[]
			{
				this.closeHost,
				textStack
			});
			this.bodyStack.VYUh(this.headerPanel, contentStack);
			return otherFile;
		}

		/// <summary>
		/// Finds the control for the current step among the client's hF3f() items and calls
		/// siP().LFK6 on it before returning it. A step whose control is not found returns null.
		/// </summary>
		private Qw3.kwG GetStepTarget()
		{
			Qw3.kwG result = null;
			switch (this.currentStep)
			{
			case 0:
			{
				Jb5.qbF panel = this.Client.hF3f().OfType<Jb5.qbF>().FirstOrDefault<Jb5.qbF>();
				if (panel != null)
				{
					this.Client.siP().LFK6((qJV.qJK)panel, false);
					result = panel;
				}
				break;
			}
			// Returns a result only when both panels are found; only the first of them is pointed
			// at.
			case 1:
			{
				eb1.fbc firstPanel = this.Client.hF3f().OfType<eb1.fbc>().FirstOrDefault<eb1.fbc>();
				fb9.ybR secondPanel = this.Client.hF3f().OfType<fb9.ybR>().FirstOrDefault<fb9.ybR>();
				if (firstPanel != null && secondPanel != null)
				{
					this.Client.siP().LFK6((qJV.qJK)secondPanel, false);
					this.Client.siP().LFK6((qJV.qJK)firstPanel, false);
					result = firstPanel;
				}
				break;
			}
			case 2:
			{
				bb3 canvas = this.Client.hF3f().OfType<bb3>().FirstOrDefault<bb3>();
				if (canvas != null)
				{
					canvas.Client.siP().LFK6(fraD.xraI.qESJ(7916));
					result = canvas.Client.siP().UuS(fraD.xraI.qESJ(7916));
				}
				break;
			}
			case 3:
			{
				bb3 canvas = this.Client.hF3f().OfType<bb3>().FirstOrDefault<bb3>();
				if (canvas != null)
				{
					canvas.Client.siP().LFK6(fraD.xraI.qESJ(7964));
					result = canvas.Client.siP().UuS(fraD.xraI.qESJ(7964));
				}
				break;
			}
			// Calls ahM(true, false) on both members of settings.dxP and m9g on dxP, then points
			// at the gmr() member.
			case 4:
			{
				iNB.iN0 settings = this.Client.siP().Ru8;
				if (settings != null)
				{
					lNa.sNZ pair = settings.dxP;
					pair.gmr().ahM(true, false);
					pair.jmG().ahM(true, false);
					settings.dxP.m9g();
					result = pair.gmr();
				}
				break;
			}
			// The final step has no anchor control: the popup is centred on its owner and placed
			// relative to H7AL.zYR6().
			default:
				this.H7AL.nYRH(this.Client.CF3A());
				this.H7AL.nYRE(StartupLocationMode.CenterOwner);
				result = this.H7AL.zYR6();
				break;
			}
			return result;
		}

		public virtual void Show(srxh location)
		{
			B7o.O78.jq5V().iFRW(this.H7AL, location, null);
		}

		/// <summary>
		/// The last step, or a missing target, uses the Normal shape with no arrow. Otherwise the
		/// arrow points right when the target's centre lies right of the diagram editor's centre; a
		/// target centred at x 800 with the editor centred at 600 gives ArrowRight. Each arrow
		/// shape adds 15 of padding on that side of bodyStack so the arrow drawn in OnPaint does
		/// not cover content.
		/// </summary>
		private void UpdatePopupShape(Qw3.kwG target = null)
		{
			if (this.currentStep == this.steps.Count - 1 || target == null)
			{
				this.x7AD = PopupShape.Normal;
				return;
			}
			bool pointRight;
			// When Client.J35() is true, ArrowLeft is used without comparing positions.
			if (this.Client != null && this.Client.J35())
			{
				pointRight = false;
			}
			else
			{
				double targetX = qvJ.GetCenter(target).X;
				pointRight = targetX > qvJ.GetCenter(this.DiagramEditor).X;
			}
			if (pointRight)
			{
				this.x7AD = PopupShape.ArrowRight;
				this.bodyStack.PYL2(new prKz(0.0, 0.0, 15.0, 0.0));
				return;
			}
			this.x7AD = PopupShape.ArrowLeft;
			this.bodyStack.PYL2(new prKz(15.0, 0.0, 0.0, 0.0));
		}

		private void OnCloseClicked(object sender, H55 e)
		{
			this.w7AA();
		}

		public void w7AA()
		{
			this.RestoreDropdownAutoShow();
			this.H7AL.MYlo(true);
			this.H7AL.Hide();
			this.Visible = false;
		}

		private void CreateSteps()
		{
			this.steps = new List<qvJ.TourStep>();
			this.steps.Add(new qvJ.TourStep(nf1.i2JE(fraD.xraI.qESJ(106518)), nf1.i2JE(fraD.xraI.qESJ(106554)), null, null, null));
			this.steps.Add(new qvJ.TourStep(nf1.i2JE(fraD.xraI.qESJ(106724)), nf1.i2JE(fraD.xraI.qESJ(106762)), nf1.i2JE(fraD.xraI.qESJ(106880)), null, null));
			this.steps.Add(new qvJ.TourStep(nf1.i2JE(fraD.xraI.qESJ(36214)), nf1.i2JE(fraD.xraI.qESJ(106978)), null, null, null));
			this.steps.Add(new qvJ.TourStep(nf1.i2JE(fraD.xraI.qESJ(35142)), nf1.i2JE(fraD.xraI.qESJ(107130)), null, null, null));
			this.steps.Add(new qvJ.TourStep(nf1.i2JE(fraD.xraI.qESJ(107278)), nf1.i2JE(fraD.xraI.qESJ(107316)), null, null, null));
			this.steps.Add(new qvJ.TourStep(nf1.i2JE(fraD.xraI.qESJ(107482)), nf1.i2JE(fraD.xraI.qESJ(107518)), nf1.i2JE(fraD.xraI.qESJ(107646)), nf1.i2JE(fraD.xraI.qESJ(107752)), nf1.i2JE(fraD.xraI.qESJ(107884))));
		}

		/// <summary>
		/// Draws one dot fewer than there are steps, so the final step has none. With six steps the
		/// dots are 10x10 at y 21 and x 160, 175, 190, 205 and 220, and only the dot at currentStep
		/// uses the active colour.
		/// </summary>
		private void PaintStepDots(v7P c)
		{
			lrbk.FrbA frbA = c.OqSN();
			XrKJ.WrKo inactiveColor = XrKJ.WrKo.BnTe();
			XrKJ.WrKo activeColor = XrKJ.WrKo.Pnf4();
			int x = 160;
			int spacing = 15;
			int index = 0;
			while (index < this.steps.Count - 1)
			{
				XrKJ.WrKo color = inactiveColor;
				if (index == this.currentStep)
				{
					color = activeColor;
				}
				frbA.kFQ9(new FrKM.ErKs(color), ShapeGeometry.ShapePath.Ellipse(new DrxM.prxs((double)x, 21.0, 10.0, 10.0), 0.0, BoxModel.BorderBox));
				x += spacing;
				index++;
			}
		}

		/// <summary>
		/// The arrow tip and rectangle are offset by 10, matching where OnPaint draws them. For
		/// ArrowLeft the rectangle starts at x 25 so it begins where the arrow's outline begins.
		/// </summary>
		private void PaintShadow(v7P c)
		{
			lrbk.FrbA frbA = c.OqSN();
			double width = this.bodyStack.Width;
			double height = this.bodyStack.Height;
			int left = 10;
			int top = 10;
			if (this.x7AD == PopupShape.ArrowLeft)
			{
				double arrowY = this.bodyStack.YYUQ(2).Y - 10.0;
				ShapeGeometry.ShapePath path = new ShapeGeometry.ShapePath(new srxh[]
				{
					new srxh(25.0, arrowY + 10.0),
					new srxh(10.0, arrowY),
					new srxh(25.0, arrowY - 10.0)
				});
				using (lrVk.hrVA.xnvt(frbA, new VrxX.brxf(true, 0.0, 0.0, 10.0, 0.0, null), this.xYLk()))
				{
					frbA.yF5q(XrKJ.WrKo.WnfR().cnQc(3.0), path);
				}
				left = 25;
				top = 10;
			}
			if (this.x7AD == PopupShape.ArrowRight)
			{
				double arrowX = this.Width - 10.0;
				double arrowY = this.bodyStack.YYUQ(2).Y - 10.0;
				ShapeGeometry.ShapePath path = new ShapeGeometry.ShapePath(new srxh[]
				{
					new srxh(arrowX - 15.0, arrowY + 10.0),
					new srxh(arrowX, arrowY),
					new srxh(arrowX - 15.0, arrowY - 10.0)
				});
				using (lrVk.hrVA.xnvt(frbA, new VrxX.brxf(true, 0.0, 0.0, 10.0, 0.0, null), this.xYLk()))
				{
					frbA.yF5q(XrKJ.WrKo.WnfR().cnQc(3.0), path);
				}
			}
			// Each shape is drawn inside its own xnvt scope, which is disposed before the next
			// shape is drawn.
			using (lrVk.hrVA.xnvt(frbA, new VrxX.brxf(true, 0.0, 0.0, 10.0, 0.0, null), this.xYLk()))
			{
				frbA.yF5q(XrKJ.WrKo.WnfR().cnQc(3.0), ShapeGeometry.ShapePath.Rectangle(new DrxM.prxs((double)left, (double)top, width, height), 3.0, new prKz?(new prKz(0.0)), BoxModel.BorderBox, Quaratia.Platform.Position.All));
			}
		}

		/// <summary>
		/// The shadow is drawn before base.OnPaint so the content paints over it; the border and
		/// arrow come after so they stay on top.
		/// </summary>
		public override void OnPaint(v7P c)
		{
			lrbk.FrbA frbA = c.OqSN();
			double arrowX = this.Width - 10.0;
			if (!this.useSimpleBorder)
			{
				this.PaintShadow(c);
			}
			base.OnPaint(c);
			if (this.useSimpleBorder)
			{
				ShapeGeometry.ShapePath border = ShapeGeometry.ShapePath.Rectangle(this.bodyStack.xYLk(), new prKz?(new prKz(1.0)), BoxModel.BorderBox, this.bodyStack.CornerRadius);
				frbA.yF5q(new Rendering.Stroke(XrKJ.WrKo.WnfR()), border);
			}
			if (this.currentStep != this.steps.Count - 1)
			{
				this.PaintStepDots(c);
			}
			PopupShape shape = this.x7AD;
			if (shape == PopupShape.ArrowLeft)
			{
				double arrowY = this.bodyStack.YYUQ(2).Y - 10.0;
				// The fill triangle runs from the tip at x 10 to a base at x 35 with a half-height
				// of 50/3. The outline then strokes only the two edges from (25, ±10) to the tip,
				// so the arrow blends into the body colour on its base side.
				frbA.kFQ9(new FrKM.ErKs(hOX.TOf.Uqam().TourPopUpBodyColor), new ShapeGeometry.ShapePath(new srxh[]
				{
					new srxh(10.0, arrowY),
					new srxh(35.0, arrowY - 16.666666666666668),
					new srxh(35.0, arrowY + 16.666666666666668)
				}));
				ShapeGeometry.ShapePath arrow = new ShapeGeometry.ShapePath(new srxh[]
				{
					new srxh(25.0, arrowY + 10.0),
					new srxh(10.0, arrowY),
					new srxh(25.0, arrowY - 10.0)
				});
				frbA.yF5q(new Rendering.Stroke(XrKJ.WrKo.WnfR(), 1.0), arrow);
				return;
			}
			// This mirrors the left arrow, with the tip at Width - 10 and the base 25 to its left.
			if (shape == PopupShape.ArrowRight)
			{
				double arrowY = this.bodyStack.YYUQ(2).Y - 10.0;
				frbA.kFQ9(new FrKM.ErKs(hOX.TOf.Uqam().TourPopUpBodyColor), new ShapeGeometry.ShapePath(new srxh[]
				{
					new srxh(arrowX, arrowY),
					new srxh(arrowX - 25.0, arrowY - 16.666666666666668),
					new srxh(arrowX - 25.0, arrowY + 16.666666666666668)
				}));
				ShapeGeometry.ShapePath arrow = new ShapeGeometry.ShapePath(new srxh[]
				{
					new srxh(arrowX - 15.0, arrowY + 10.0),
					new srxh(arrowX, arrowY),
					new srxh(arrowX - 15.0, arrowY - 10.0)
				});
				frbA.yF5q(new Rendering.Stroke(XrKJ.WrKo.WnfR(), 1.0), arrow);
			}
		}

		/// <summary>
		/// Adds half the control's size to its location as mapped by HYUR. The argument is cast to
		/// Qw3.kwG, so any other type throws InvalidCastException.
		/// </summary>
		internal static srxh GetCenter(object control)
		{
			srxh location = ((Qw3.kwG)control).HYUR(((Qw3.kwG)control).Location);
			xrnm.wrnp size = ((Qw3.kwG)control).Size;
			return location + size.zcIi() * 0.5;
		}

		/// <summary>
		/// Holds the texts for one step; the alternate texts are only read when PrepareFinalStep
		/// returns true.
		/// </summary>
		internal class TourStep
		{
			public TourStep(string title, string text, string hint = null, string alternateText = null, string alternateHint = null)
			{
				Lraj.eraw.uYtZJ6();
				this.Title = title;
				this.Text = text;
				this.Hint = hint;
				this.AlternateText = alternateText;
				this.AlternateHint = alternateHint;
			}

			public string Title { get; }

			public string Text { get; }

			public string Hint { get; }

			public string AlternateText { get; }

			public string AlternateHint { get; }
		}
	}
}
