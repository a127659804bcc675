/*
 * An abstract panel base for an AVr-derived model that shows a title button and, after j7Yz
 * supplies a content control, lays out that control with a link-style button (D7ns), an OK button
 * (W7nA) and a badge (H7n6) centred on the title's bottom edge. K7Yt must run before j7Yz, P7Y8 or
 * the hit tests, because it creates those three controls and they are used without null checks.
 * Whether content is set (R7ni) drives the height, the child list, the separator line and the
 * badge's hover visibility. Button clicks go to the cko<TModel> returned by T7nO.
 */
namespace Cku
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using Quaratia.Platform;
	using CkU;
	using DrxM;
	using e7a;
	using eCr;
	using eVe;
	using FrKM;
	using iej;
	using irxv;
	using jVJ;
	using K7T;
	using N7s;
	using NrVy;
	using MathUtilities;
	using orKY;
	using P57;
	using pkR;
	using Qw3;
	using sWC;
	using xrnm;

	public abstract class FkH<TModel> : Mki<TModel> where TModel : AVr
	{
		private MCy titleButton;
		
		protected kwG a7nd;
		
		private kwG contentControl;
		
		protected MWO W7nA;
		
		protected kwG H7n6;
		
		protected MWO D7ns;
		
		/// <summary>
		/// Lower bound for the content area height in N7ny; j7Yz sets it.
		/// </summary>
		private double minimumContentHeight;
		
		[SpecialName]
		protected abstract double uFwO();
		
		public abstract void VFwK();
		
		[SpecialName]
		protected cko<TModel> T7nO(){
			cko<TModel> return_v = null;
			// A direct cast, so an a7ci() result of another type throws InvalidCastException.
			return_v = (cko<TModel>)(a7ci());
			return return_v;
		}
		
		[SpecialName]
		protected eew X7ng(){
			eew return_v = null;
			return_v = JM0().GetTree().Client;
			return return_v;
		}
		
		[SpecialName]
		public static DrKi N7nY(){
			DrKi return_v = null;
			return_v = hOX.TOf.Current.uqHr();
			return return_v;
		}
		
		[SpecialName]
		public bool x7nc(){
			bool return_v = false;
			return_v = T7nO().v7Yw();
			return return_v;
		}
		
		[SpecialName]
		public override bool HFdY(){
			bool return_v = false;
			return_v = T7nO().HFdY();
			return return_v;
		}
		
		protected FkH(OVo owner) : base (owner){
			Lraj.eraw.uYtZJ6();
		}
		
		[SpecialName]
		protected MCy x7nE(){
			MCy return_v = null;
			return_v = titleButton;
			return return_v;
		}
		
		[SpecialName]
		protected void X7ne(MCy value){
			titleButton = value;
		}
		
		public void l7YX(){
			// VFwK runs only when the content-present state and HFdY disagree.
			if (R7ni() != HFdY()) {
				VFwK();
			}
		}
		
		protected void z7YB(object sender, EventArgs e){
			// Does nothing when EYZp() is null or JM0() is already current; otherwise it calls jZY
			// only if this panel is EYZp() or PYU3 reports it.
			if (Host.EYZp() == null) {
				
			} else if (JM0().Current) {
				
			} else if ((Host.EYZp() == this) || Host.EYZp().PYU3(this)) {
				JM0().GetTree().jZY(JM0());
			}
		}
		
		public virtual bool AFw0(srxh point){
			bool return_v = false;
			return_v = true;
			return return_v;
		}
		
		protected void c7Yb(string text = ""){
			// The title button is stored before the handlers are attached, because they reach it
			// through x7nE().
			MCy button = new MCy(text, N7nY(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
			button.FF7y(fraD.xraI.qESJ(63370));
			X7ne(button);
			x7nE().jYoy(new EventHandler(TitleButton_Changed));
			x7nE().MouseDown += new EventHandler<C7v>(R7YN);
			lYUx(x7nE(), true);
		}
		
		protected void R7YN(object sender, C7v e){
			// Acts only when wFjP() holds and the model is not already HFdY; if X7nb() then
			// reports false, the mouse event is flagged with fqSw(true).
			if (!Qa2().wFjP()) {
				
			} else if (!HFdY()) {
				T7nO().BFwM(true, false);
				((AVr)T7cF()).ufb(T7nO());
				if (!T7nO().X7nb()) {
					e.fqSw(true);
				}
			}
		}
		
		private void TitleButton_Changed(object sender, EventArgs e){
			MCy button = x7nE();
			bool highlighted;
			// While content is shown, the title button is never highlighted.
			if (R7ni()) {
				highlighted = false;
			} else if (x7nE().FYQh()) {
				highlighted = yYLP();
			} else {
				highlighted = false;
			}
			button.iqBu(highlighted);
			x7nE().WYUT(false, false);
		}
		
		public override void VFrn(C7v e){
			base.VFrn(e);
		}
		
		protected override bool PFmp(srxh point){
			// Checks the title button first, then the badge if visible, then a7nd, which may be
			// null.
			prxs bounds = x7nE().xYLk();
			if (bounds.Contains(point)) {
				return true;
			}
			if (H7n6.Visible) {
				bounds = H7n6.xYLk();
				if (bounds.Contains(point)) {
					return true;
				}
			}
			if (a7nd == null) {
				return false;
			}
			if (!a7nd.Visible) {
				return false;
			}
			bounds = a7nd.xYLk();
			return bounds.Contains(point);
		}
		
		internal override void PFdq(srxh point){
			base.PFdq(point);
			if (HFdY() && H7n6.Visible) {
				W7nA.ManualDrag();
			}
		}
		
		private void OkButton_Click(object sender, H55 e){
			T7nO().D7YW();
		}
		
		public virtual void HFwr(object sender, H55 e){
			T7nO().dFwe();
		}
		
		protected override void OnResize(X7Z e){
			base.OnResize(e);
		}
		
		protected void P7Y8(){
			w7nu().Width = Width - 32d;
			w7nu().Location = new srxh(16d, uFwO() + 10d);
			D7ns.X = 16d;
			D7ns.Y = (w7nu().Bottom + 50d) - D7ns.Height - 14d;
			W7nA.X = w7nu().Right - W7nA.Width;
			W7nA.Y = (w7nu().Bottom + 50d) - W7nA.Height - 12d;
			// With Width 300, uFwO 40 and content height 100: the content is 268 wide at (16, 50)
			// with Bottom 150, D7ns.Y is 200 - its height - 14, and the badge is at (127, 23).
			H7n6.Location = new srxh(MathExtensions.Floor((Width / 2d) - (H7n6.Width / 2d)), uFwO() - H7n6.Height);
		}
		
		public override void OnPaint(v7P e){
			base.OnPaint(e);
			if (R7ni()) {
				// The separator under the title is drawn only when content exists.
				e.OqSN().dF52(new Rendering.Stroke(hOX.TOf.Uqam().DataGridLineColor, 1d), new srxh(0d, uFwO()), new srxh(Width, uFwO()));
			}
			// A7YD gets a 2-pixel accent border, otherwise HFdY gets a 1-pixel grid-coloured one.
			if (T7nO().A7YD()) {
				e.OqSN().rF5z(new Rendering.Stroke(hOX.TOf.Uqam().PrimaryUiAccentColor, 2d), new prxs(0d, (double)a7ci().v7cO(), Width, Height - a7ci().l7cY()));
			} else if (T7nO().HFdY()) {
				e.OqSN().rF5z(new Rendering.Stroke(hOX.TOf.Uqam().DataGridLineColor, 1d), new prxs(0d, (double)a7ci().v7cO(), Width, Height - a7ci().l7cY()));
			}
		}
		
		[SpecialName]
		protected kwG w7nu(){
			kwG return_v = null;
			return_v = contentControl;
			return return_v;
		}
		
		[SpecialName]
		protected void q7nl(kwG value){
			// The old control is removed as a child before the new one is added, so only one
			// content child exists at a time.
			if (contentControl != null) {
				nFrK(contentControl);
			}
			contentControl = value;
			if (contentControl != null) {
				lYUx(contentControl, true);
			}
		}
		
		[SpecialName]
		public bool R7ni(){
			bool return_v = false;
			return_v = w7nu() != null;
			return return_v;
		}
		
		[SpecialName]
		public double n7nF(){
			return minimumContentHeight;
		}
		
		[SpecialName]
		private void SetMinimumContentHeight(double value){
			minimumContentHeight = value;
		}
		
		protected void K7Yt(){
			// The badge is 46 by 17 pixels, and all three controls start hidden.
			H7n6 = new kwG(){Size = new wrnp(46d, 17d)};
			W7nA = new MWO();
			W7nA.bYLx(false);
			W7nA.OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.OK);
			W7nA.Width = 74d;
			D7ns = new MWO("", Quaratia.Platform.ControlSize.Mini, false, true, Quaratia.Platform.ControlContext.Panel){Link = true};
			D7ns.BYkK(true);
			D7ns.eYmH(new EventHandler<H55>(HFwr));
			LYU6(new kwG[]{D7ns, W7nA, H7n6});
			H7n6.SYhT(new EventHandler<v7P>(Badge_Paint));
			W7nA.eYmH(new EventHandler<H55>(OkButton_Click));
			H7n6.Visible = W7nA.Visible = D7ns.Visible = false;
		}
		
		public void j7Yz(kwG content, bool alternate = false, double minHeight = 0d){
			// The minimum height is stored before the swap, so a later N7ny sees it; the alternate
			// flag switches both button texts to other resource strings.
			SetMinimumContentHeight(minHeight);
			q7nl(content);
			if (content == null) {
				W7nA.Visible = D7ns.Visible = H7n6.Visible = false;
			} else {
				// The badge stays hidden until UFdz sees the pointer inside the title band.
				H7n6.Visible = false;
				W7nA.Visible = D7ns.Visible = true;
				W7nA.Text = alternate ? DfF.nf1.i2JE(fraD.xraI.qESJ(92580)) : DfF.nf1.i2JE(fraD.xraI.qESJ(92568));
				D7ns.Text = alternate ? DfF.nf1.i2JE(fraD.xraI.qESJ(68598)) : DfF.nf1.i2JE(fraD.xraI.qESJ(37436));
				P7Y8();
			}
		}
		
		private void Badge_Paint(object sender, v7P e){
			lrbk.FrbA graphics = e.OqSN();
			prxs bounds = H7n6.CYQ8();
			graphics.kFQ9(new ErKs(hOX.TOf.Uqam().PrimaryUiAccentColor), ShapeGeometry.ShapePath.Rectangle((object)bounds, 3d, new System.Nullable<prKz>(new prKz(0d)), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.TopLeft));
			Rendering.Stroke pen = new Rendering.Stroke(XrKJ.WrKo.WnfR(), 1.5);
			// A 6 by 3 box, 6 pixels in from the left edge; the two strokes below run from a
			// shared top point to its bottom-left and bottom-right corners.
			prxs arrow = new prxs(bounds.X + 6d, (bounds.Cc7L() - 1d), 6d, 3d);
			graphics.dF52(pen, MathExtensions.Floor(arrow.wc7U()), arrow.Y, arrow.Left, arrow.Bottom);
			graphics.dF52(pen, MathExtensions.Floor(arrow.wc7U()), arrow.Y, arrow.Right, arrow.Bottom);
			// The text rectangle is shifted 12 pixels right and made 12 narrower, leaving room for
			// the arrow.
			graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(92568)), FormatPanels.FormatPanel.HeaderFont, hOX.TOf.Uqam().PrimaryButtonTextColor.mnQn(), bounds + new prxs(12d, 0d, -12d, 0d), TextFormatting.TextFormat.Centered());
		}
		
		public bool T7nj(srxh point){
			prxs bounds = default;
			// Only visible buttons count as hits.
			if (D7ns.Visible) {
				bounds = D7ns.xYLk();
				if (bounds.Contains(point)) {
					return true;
				}
			}
			if (!W7nA.Visible) {
				return false;
			}
			bounds = W7nA.xYLk();
			return bounds.Contains(point);
		}
		
		protected bool S7n7(double y){
			// A title band of zero or negative height never matches.
			if (uFwO() > 0d) {
				
			} else {
				return false;
			}
			return y < uFwO();
		}
		
		[SpecialName]
		protected double N7ny(){
			if (R7ni()) {
				// With content height 80 and a minimum of 120, this gives 120 + 50 + 10 = 180;
				// without content it is 0.
				return (MathExtensions.Max(w7nu().Height, n7nF()) + 50d) + 10d;
			}
			return 0d;
		}
		
		public double N7nG(){
			// Total height is the title band plus the content area plus the model's l7cY() margin.
			return (uFwO() + N7ny()) + T7nO().l7cY();
		}
		
		[SpecialName]
		public override IEnumerable<kwG> zFwd(){
			// With content, the title button is left out of the children.
			if (!R7ni()) {
				
			} else {
				return new kwG[]{w7nu(), D7ns, W7nA
				};
			}
			return new MCy[]{x7nE()
			};
		}
		
		internal override void UFdz(srxh point){
			base.UFdz(point);
			// The badge follows the pointer only while content is shown.
			if (R7ni()) {
				
			} else {
				return;
			}
			H7n6.Visible = S7n7(point.Y);
		}
		
		internal override void mFmo(){
			base.mFmo();
			// Hides the badge, so it never stays visible after mFmo runs.
			H7n6.Visible = false;
		}
	}
}
