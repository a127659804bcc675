/*
 * A gradient stop editor: `strip` holds every stop sorted by position, with one padding stop at
 * -0.1 and one at 1.1 whose colors copy their inner neighbours, and each stop between them has a
 * StopButton child in `stripPanel`. A left click on the strip adds a stop with the interpolated
 * color there; dragging a button moves its stop, and dragging it far enough away removes it while
 * more than two user stops exist. `rotate` holds the gradient's control points; LinearGradient and
 * RadialGradient combine them with Stops. Changes are reported through `fillOwner`.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pbk
{
	public class GradientStopEditor : GridDefinitions.GridDefinition
	{
		/// <summary>
		/// Sorted by position; indices 1 to Count-2 are the user stops, and the two ends are
		/// padding stops.
		/// </summary>
		private List<jrVc.SrVL> strip;
		/// <summary>
		/// One button per user stop, matched to `strip` entries by reference in FromStop.
		/// </summary>
		private List<StopButton> buttons;
		private StopButton selButton;

		private static readonly srkn.frkx cursorAdd = srkn.frkx.Add;
		private static readonly srkn.frkx cursorDel = srkn.frkx.Remove;

		private Ywq.Gwu stripPanel;
		private sWC.MWO rotateButton;

		internal zrxP.Erx4 transf;
		private readonly rbg.abS fillOwner;
		/// <summary>
		/// Gradient control points: LinearGradient uses the first two, and RadialGradient needs
		/// exactly three.
		/// </summary>
		private irxv.srxh[] rotate;

		/// <summary>
		/// Ratio taken by Fit when called with measure set, and used again when Fit rebuilds the
		/// third point.
		/// </summary>
		private double stretch;

		private void InitializeComponent()
		{
			this.Size = new xrnm.wrnp(199, 14);
			this.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
			this.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
			this.tYj7(6);

			this.stripPanel = new Ywq.Gwu();

			rotateButton = new sWC.MWO();
			rotateButton.Image = t7O.c77.rotate;
			rotateButton.LYL7(rotateButton.Size = new xrnm.wrnp(14, 14));
			rotateButton.uYkm(false);
			rotateButton.NYkL(false);
			rotateButton.PYL2(new NrVy.prKz(0, 0, 4, 0));

			rotateButton.eYmH(this.RotateBag);

			this.LYU6(new Qw3.kwG[] { stripPanel, rotateButton });
		}

		/// <summary>
		/// Replaces the two endpoints with points symmetric about their midpoint, offset by IcjR of
		/// the half-vector, then pushes the rebuilt linear gradient to `fillOwner`.
		/// </summary>
		private void RotateBag(object sender, P57.H55 e)
		{
			var pos = (rotate[0] + rotate[1]) * 0.5;
			var off = pos - rotate[0];
			var d = off.IcjR(true);

			rotate[0] = pos - d;
			rotate[1] = pos + d;

			fillOwner.jbB(this.LinearGradient);
			fillOwner.Sbv();
		}

		/// <summary>
		/// Each Add sorts with fewer than four stops, so UpdateStops is skipped until both padding
		/// stops exist.
		/// </summary>
		private void SetupStops()
		{
			this.Add(1, XrKJ.WrKo.Black);
			this.Add(0, XrKJ.WrKo.WnfR());

			this.strip.Add(new jrVc.SrVL(-0.1, XrKJ.WrKo.WnfR()));
			this.strip.Add(new jrVc.SrVL(1.1, XrKJ.WrKo.Black));

			this.SortStops();
			this.stripPanel.SYhT(this.PaintStrip);
			this.stripPanel.eYmH(this.Button_ClickedInside);
		}

		/// <summary>
		/// Yields the user stops only, passing each through cnNP and clamping its position to 0..1.
		/// </summary>
		public IEnumerable<jrVc.SrVL> Stops {
			get {
				for (int i = 1; i < this.strip.Count - 1; i++)
				{
					var stop = this.strip[i].cnNP();
					if (stop.gnNW() < 0)
						stop.qnNw(0);
					else if (stop.gnNW() > 1)
						stop.qnNw(1);
					yield return stop;
				}
			}
			// Rebuilds `strip` and one button per stop from scratch, and clears the selection
			// first so no old button stays selected.
			set {
				this.strip.Clear();
				this.buttons.Clear();
				this.SelectedButton = null;
				this.strip.Add(new jrVc.SrVL(-0.1, XrKJ.WrKo.WnfR()));
				foreach (var stop in value)
				{
					this.strip.Add(stop.cnNP());
				}

				this.strip.Add(new jrVc.SrVL(1.1, XrKJ.WrKo.Black));
				this.SortStops();
				this.stripPanel.oFSc();
				for (int i = 1; i < this.strip.Count - 1; i++)
				{
					var button = new StopButton(this, this.strip[i]);
					this.stripPanel.lYUx(button, true);
					this.buttons.Add(button);
					button.eYhR(this.OnEntered);
				}

				this.strip[0].qnNw(-0.1);
				this.strip[this.strip.Count - 1].qnNw(1.1);
				this.InvalidateStrip();
			}
		}

		private void InvalidateStrip()
		{
			this.stripPanel.WYUT(false, false);
		}

		/// <summary>
		/// Returns the 1.1 padding stop when the strip is set up, or null when it is null or empty.
		/// </summary>
		internal jrVc.SrVL LastStop()
		{
			if (this.strip == null || !this.strip.Any())
				return null;

			return this.strip.Last();
		}

		internal void SetRotateButtonHidden(bool hidden)
		{
			this.rotateButton.VYLW(!hidden);
		}

		public irxv.srxh[] Rotate {
			get {
				return this.rotate;
			}
			set {
				this.rotate = value.ToArray();
			}
		}

		/// <summary>
		/// Index among user stops, that is, the strip index minus 1; with no selection,
		/// IndexOf(null) gives -1, so the getter returns -2.
		/// </summary>
		public int SelectedIndex {
			get {
				var button = this.SelectedButton;
				return this.strip.IndexOf(button != null ? button.Stop : null) - 1;
			}
			set {
				// Any out-of-range value clears the selection instead of throwing.
				if (value < 0 || value >= this.buttons.Count)
				{
					this.SelectedButton = null;
				}
				else
				{
					var stop = this.strip[value + 1];
					this.SelectedButton = this.FromStop(stop);
				}

				this.WYUT(true, false);
			}
		}

		private StopButton FromStop(jrVc.SrVL stop)
		{
			// Throws if no button holds this exact stop instance.
			return this.buttons.First(button => button.Stop == stop);
		}

		internal jrVc.SrVL SelectedStop {
			get {
				var button = this.SelectedButton;
				if (button == null)
					return null;
				return button.Stop;
			}
		}

		private StopButton SelectedButton {
			get {
				return this.selButton;
			}
			// Deselects the old button before the new one is stored, so at most one button shows
			// as selected.
			set {
				if (this.selButton == value)
					return;

				this.SetButtonSelected(false);
				this.selButton = value;
				this.SetButtonSelected(true);
			}
		}

		private void SetButtonSelected(bool selected)
		{
			if (this.selButton != null)
				this.selButton.Selected = selected;
		}

		public void Fit(bool force, bool measure)
		{
			if (this.transf == null)
				return;

			// The measure path reads rotate[2], so it needs at least three points; it stores the
			// ratio of VcjF of (p2 - p0) to VcjF of (p1 - p0), taken after the transform.
			if (measure)
			{
				var matrix = this.transf.qFWI();
				var points = this.rotate.Select(point => matrix * point).ToArray();
				this.stretch = (points[2] - points[0]).VcjF() / (points[1] - points[0]).VcjF();
				return;
			}

			if (this.rotate == null || this.rotate.Length < 2)
				return;

			// A NaN or near-zero ratio falls back to 1 so the rebuilt third point does not
			// collapse onto the first.
			if (global::MathUtilities.MathExtensions.IsNaN(this.stretch) || global::MathUtilities.MathExtensions.IsZero(this.stretch, 0.00001))
				this.stretch = 1.0;

			var transform = this.transf.qFWI();
			var transformed = this.rotate.Select(point => transform * point).ToArray();

			var axis = transformed[1] - transformed[0];
			var offset = axis.IcjR(true) * this.stretch;
			var center = transform.D2c8() * (transformed[0] + offset);

			this.rotate = new irxv.srxh[] {
				this.rotate[0], this.rotate[1], center
			};
		}

		public UrbB.lrb0 LinearGradient {
			get {
				// Any point count other than 2 or 3 is replaced by the defaults, which are stored
				// back into `rotate`.
				if (this.rotate == null || (this.rotate.Length != 2 && this.rotate.Length != 3))
					this.rotate = UrbB.lrb0.Bn0M.ToArray();

				var bag = new UrbB.lrb0(new irxv.srxh[] { this.rotate[0], this.rotate[1] });
				bag.GnNm(new List<jrVc.SrVL>(this.Stops));
				return bag;
			}
		}

		public Irba.RadialGradient RadialGradient {
			get {
				if (this.rotate == null || this.rotate.Length != 3)
					this.rotate = Irba.RadialGradient.DefaultPoints.ToArray();

				var bag = new Irba.RadialGradient(this.rotate);
				bag.GnNm(new List<jrVc.SrVL>(this.Stops));
				return bag;
			}
		}

		private bool CanRemoveStop {
			get {
				// Four strip entries are two padding stops plus two user stops, so removal leaves
				// at least two user stops.
				return this.strip.Count > 4;
			}
		}

		public bool RemoveSelected()
		{
			var button = this.SelectedButton;
			if (!this.CanRemoveStop)
				return false;

			if (button == null)
				return false;

			// The button keeps a detached copy and stays in `buttons`; only the strip entry and
			// the panel child go.
			var stop = button.Stop.cnNP();
			this.strip.Remove(button.Stop);
			button.Stop = stop;
			button.Removed = true;
			this.stripPanel.nFrK(button);
			this.SelectStopAt(stop.gnNW());
			this.InvalidateStrip();
			this.WYUT(false, false);
			return true;
		}

		private void SelectStopAt(double position)
		{
			this.SortStops();
			// Picks the last stop at or before `position`; the check against 0 leaves out the -0.1
			// padding stop. Example: with stops at 0, 0.4 and 1, a position of 0.6 selects 0.4;
			// with no match it falls back to strip[1].
			var before = this.strip.Where(stop => stop.gnNW() >= 0 && stop.gnNW() <= position).ToList();
			var nearest = before.Count > 0 ? before.Last() : this.strip[1];
			this.SelectedButton = this.FromStop(nearest);
			this.fillOwner.rbp(true);
		}

		public void SetColor(XrKJ.WrKo color, bool commit)
		{
			// With nothing selected, the lowest-positioned button is recoloured.
			var button = this.SelectedButton ?? this.GetFirstButton();
			button.Stop.Color = color;
			this.UpdateStops();
			button.WYUT(false, false);
			this.InvalidateStrip();
		}

		private void UpdateStops()
		{
			// Padding stops copy the end colors so the painted strip stays flat beyond the outer
			// stops.
			this.strip[0].Color = this.strip[1].Color;
			this.strip[strip.Count - 1].Color = this.strip[strip.Count - 2].Color;
		}

		private StopButton GetFirstButton()
		{
			// Stays null when there are no buttons.
			StopButton first = null;

			foreach (var button in this.buttons)
			{
				if (first == null || button.Stop.gnNW() < first.Stop.gnNW())
				{
					first = button;
				}
			}

			return first;
		}

		private void Add(double position, XrKJ.WrKo color)
		{
			var stop = new jrVc.SrVL(position, color);
			this.strip.Add(stop);
			this.SortStops();

			// The new stop's button becomes the selection.
			this.SelectedButton = new StopButton(this, stop);
			this.stripPanel.lYUx(this.SelectedButton, true);
			this.buttons.Add(this.SelectedButton);
			this.SelectedButton.eYhR(this.OnEntered);
			this.InvalidateStrip();
			this.fillOwner.rbp(true);
		}

		private void RemoveButton(StopButton button)
		{
			// Only refuses when the stop is still in the strip; a stop already detached by
			// dragging out is always let go.
			if (!this.CanRemoveStop && this.strip.Contains(button.Stop))
				return;

			this.strip.Remove(button.Stop);
			this.stripPanel.nFrK(button);
			this.buttons.Remove(button);
			this.Host.VYT1();
			this.Host.DFV6();
			this.SortStops();
			this.SelectStopAt(button.Stop.gnNW());
			this.InvalidateStrip();
		}

		private void OnEntered(object sender, EventArgs e)
		{
			this.fillOwner.hbX(true);
		}

		private void Button_ClickedInside(object sender, P57.H55 e)
		{
			if (e.hqFc() != Quaratia.Platform.AxMouseButtons.Left)
				return;

			var x = e.GqFY();
			// The click's x is turned into a strip position by the same mapping that StopButton
			// uses, then clamped to 0..1.
			var fraction = global::MathUtilities.MathExtensions.Clamp(StopButton.PositionFromX(x.X, this.stripPanel.Width), 0.0, 1.0);

			var color = GetColorFor(fraction);
			this.Add(fraction, color);
			this.SortStops();
		}

		/// <summary>
		/// Needs at least one stop. Positions beyond the end stops take their color; otherwise each
		/// channel is interpolated linearly and then truncated. Example: R=0 at 0.2 and R=200 at
		/// 0.6 with x=0.3 gives f1=0.75 and f2=0.25, so R=50.
		/// </summary>
		private XrKJ.WrKo GetColorFor(double x)
		{
			var stops = this.Stops.ToList();

			var stop0 = stops[0];
			if (x < stop0.gnNW())
				return stop0.Color;

			var stopK = stops[stops.Count - 1];
			if (x > stopK.gnNW())
				return stopK.Color;

			foreach (var stop in stops)
			{
				var position = stop.gnNW();
				if (position < x)
				{
					stop0 = stop;
				}
				else if (position == x)
				{
					return stop.Color;
				}
				else
				{
					stopK = stop;
					break;
				}
			}

			var s1 = stop0.Color;
			var s2 = stopK.Color;
			var f1 = (stopK.gnNW() - x) / (stopK.gnNW() - stop0.gnNW());
			var f2 = (x - stop0.gnNW()) / (stopK.gnNW() - stop0.gnNW());
			var A = s1.A * f1 + s2.A * f2;
			var R = s1.R * f1 + s2.R * f2;
			var G = s1.lnQH() * f1 + s2.lnQH() * f2;
			var B = s1.B * f1 + s2.B * f2;
			return XrKJ.WrKo.snU8((int)A, (int)R, (int)G, (int)B);
		}

		private void SortStops()
		{
			// Builds a new list, so earlier references to the old `strip` list no longer see
			// changes; OrderBy keeps the order of equal positions.
			this.strip = this.strip.OrderBy(stop => stop.gnNW()).ToList();
			// UpdateStops reads strip[1] and strip[Count-2], so it waits until both padding stops
			// and at least two user stops exist.
			if (this.strip.Count < 4)
				return;

			this.UpdateStops();
		}

		private void PaintStrip(object sender, N7s.v7P e)
		{
			var graphics = e.OqSN();
			var bounds = this.stripPanel.CYQ8();
			var shape = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
			shape.RoundedRectangle(bounds, 2.0, Quaratia.Platform.Position.All);
			var background = XrKJ.WrKo.unfx().mnQn();
			var gradient = new crKZ.LinearGradient(bounds, 0.0, this.Stops.ToArray());
			// The background is filled first so the gradient's alpha shows over it.
			graphics.kFQ9(background, shape);
			graphics.kFQ9(gradient, shape);
		}

		private class StopButton : Ywq.Gwu
		{
			/// <summary>
			/// The instance in `strip`, or a detached copy while the button is removed or dragged
			/// out.
			/// </summary>
			public jrVc.SrVL Stop;
			private readonly GradientStopEditor owner;
			private bool selected;
			/// <summary>
			/// When set, the button paints nothing.
			/// </summary>
			public bool Removed;
			private bool draggedOut;

			public StopButton(GradientStopEditor owner, jrVc.SrVL stop)
			{
				this.Width = 15;
				this.Height = 15;
				this.Stop = stop;
				this.owner = owner;
			}

			public bool Selected {
				private get {
					return this.selected;
				}
				set {
					if (this.selected == value)
						return;

					this.selected = value;
					this.WYUT(false, false);
				}
			}

			public override void OnGotFocus(EventArgs e)
			{
				base.OnGotFocus(e);
				this.owner.SelectedButton = this;
				this.owner.fillOwner.rbp(true);
			}

			protected override void IFEa(EventArgs e)
			{
				if (this.xYQN() == null)
					return;

				this.UpdateLocation();
				this.xYQN().iYhF(this.Parent_Changed);
				this.xYQN().XYoD(this.Parent_Changed);
			}

			private void Parent_Changed(object sender, EventArgs e)
			{
				this.UpdateLocation();
			}

			private void UpdateLocation()
			{
				double width = this.owner.stripPanel.Width;
				// The inverse of PositionFromX: at width 215 and position 0.5, Location.X is 100.
				this.Location = new irxv.srxh((width - 15.0) * this.Stop.gnNW(), 0.0);
			}

			public override void GFvf(K7T.C7v e)
			{
				this.Focus();
				this.jYQP(true);
				this.owner.Cursor = srkn.frkx.Default;
			}

			public override void bFrM(K7T.C7v e)
			{
				this.Host.VYT1();
				this.owner.Cursor = cursorAdd;
				// A button that ends in the dragged-out state is removed for good.
				if (this.CYQZ() && this.draggedOut)
					this.owner.RemoveButton(this);

				base.bFrM(e);
			}

			public override void OnMouseEnter(K7T.C7v e)
			{
				this.Cursor = srkn.frkx.Default;
				base.OnMouseEnter(e);
			}

			public override void zFvX(EventArgs e)
			{
				this.Cursor = cursorAdd;
				base.zFvX(e);
			}

			public override void PFvW(K7T.C7v e)
			{
				// When CYQZ() is false, the drag state is reset and the stop is not moved.
				if (!this.CYQZ())
				{
					this.Host.VYT1();
					this.draggedOut = false;
					return;
				}

				var point = this.HYUR(e.Location);
				var panel = this.owner.stripPanel;
				var local = panel.yYUi(point);
				// The stop is moved only while the pointer is left of width - 11, and it is kept
				// at least 11 from the left edge.
				if (local.X <= panel.Width - 11.0)
				{
					local.X = Math.Max(local.X, 11.0);
					this.Stop.qnNw(PositionFromX(local.X, panel.Width));
					point = panel.HYUR(local);
					var parentPoint = this.xYQN().yYUi(point);
					this.Location = new irxv.srxh(parentPoint.X - 11.0, this.Location.Y);
					this.owner.SortStops();
					this.owner.WYUT(false, false);
					this.owner.InvalidateStrip();
				}

				var mouse = e.Location;
				// More than 10 units outside the button detaches its stop from `strip` and hides
				// the button, unless that would leave fewer than two user stops.
				if (mouse.Y > this.Height + 10.0 || mouse.Y < -10.0 || mouse.X < -10.0 || mouse.X > this.Width + 10.0)
				{
					if (!this.owner.CanRemoveStop)
						return;

					this.Host.IYTe(cursorDel, false);
					this.draggedOut = true;
					var copy = this.Stop.cnNP();
					this.owner.strip.Remove(this.Stop);
					this.Stop = copy;
					this.Removed = true;
					this.WYUT(false, false);
					this.owner.SortStops();
					this.owner.InvalidateStrip();
					return;
				}

				this.Host.VYT1();
				this.draggedOut = false;
				// Coming back within range puts the same stop back into `strip` and shows the
				// button again.
				if (this.owner.strip.Contains(this.Stop))
					return;

				this.owner.strip.Add(this.Stop);
				this.owner.SortStops();
				this.Removed = false;
				this.WYUT(false, false);
				this.owner.InvalidateStrip();
			}

			internal static double PositionFromX(double x, double width)
			{
				// x is measured 11 from the button's left edge. Example: at width 215, x=111 gives
				// 0.5.
				return (x - 11.0) / (width - 15.0);
			}

			protected override void OnLocationChanged(EventArgs e)
			{
				base.OnLocationChanged(e);
				this.WYUT(false, false);
			}

			public override void OnPaint(N7s.v7P e)
			{
				base.OnPaint(e);
				if (this.Removed)
					return;

				var graphics = e.OqSN();
				// A selected button draws over its full bounds; otherwise the ellipse is inset by
				// 2. In both cases it is moved up by 1.
				var bounds = this.Selected ? this.CYQ8() : this.CYQ8() - 2.0;
				bounds = bounds - new irxv.srxh(0.0, 1.0);
				var shape = new ShapeGeometry.ShapePath(0.0, Quaratia.Platform.BoxModel.BorderBox);
				shape.Ellipse(bounds);
				using (lrVk.hrVA.vnvb(graphics, default(irxv.srxh), double.NaN, double.NaN))
				{
					graphics.gFQJ(0.0, 0.0, 4.0, XrKJ.WrKo.Black, true);
					graphics.yF5q(new Rendering.Stroke(XrKJ.WrKo.WnfR(), this.Selected ? 2.9 : 2.5), shape);
				}
			}
		}
	}
}
