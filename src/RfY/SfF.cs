/*
 * A small footnote-styled item: the number of dots in its text sets an indent, and it resizes on
 * every text change and paints indent bars, a selection fill and a border.
 */
namespace RfY
{
	public class SfF : P0y.H0b
	{

		private double indentLevel = 0;
		private bool isSelected;


		public override bool QCD6 ()
		{
			return false;
		}

		public SfF ()
		{
VxDz.txDm.oWct5B();
			nvLH (Quaratia.Platform.ControlSize.Micro);
			LvLE (Quaratia.Platform.ControlContext.Footnote);
			sCl3 (4);
			KvL2 (4);
		}

		public override bool sCUf ()
		{
			return false;
		}

		public override string Text {

			get {
				return base.Text;
			}
			set {
				// The indent level is the dot count, so "a.b.c" gives 2, and each level adds 3
				// units.
				indentLevel = value.Split('.').Length - 1;
				base.Text = value;
				global::Quaratia.SizeD textSize = GnV.JnP.AsDf(Text, Font, 10000, true);
				// Text narrower than 10 units counts as 10, and half the gap is added to the KvL2
				// value; width 6 gives 4 + 2 = 6.
				if (textSize.Width < 10) {
					KvL2 (4 + indentLevel * 3 + System.Math.Ceiling((10 - textSize.Width) * 0.5));
					textSize.Width = 10;
				}
				else {
					KvL2 (4 + indentLevel * 3);
				}

				global::Quaratia.SizeD checkboxSize = textSize + new global::Quaratia.SizeD(8, 0);
				// The width is the text plus 8 plus the indent, and the height is always 20.
				global::Quaratia.SizeD size = new global::Quaratia.SizeD(checkboxSize.Width + indentLevel * 3, 20);
				Size = size;
				MinimumSize = size;
			}
		}

		public bool isQh ()
		{
			return isSelected;
		}

		public void tsQM (bool selected)
		{
			isSelected = selected;
			Invalidate (false, false);
		}

		public override void OnPaint (rvy.pvb e)
		{
			var g = e.uvkq();
			gxqi.Qxqy rect = ClientRectangle + (indentLevel > 0 ? new global::Geometry.Vector2D(indentLevel * 3 + 1, 0) : global::Geometry.Vector2D.Zero) + new gxqi.Qxqy(0, 0, -indentLevel * 3, -2);

			// Draws one 2-unit bar for each indent level, spaced 3 units apart.
			for (var i = 0; i < indentLevel; i++) {
				g.tCym(norratra.HtN.avcn().fCef().Pm7S(), new gxqi.Qxqy(i * 3 + 1, 0, 2, ClientRectangle.Height - 2));
			}

			if (isQh ()) {
				g.tCym (norratra.HtN.avcn().fCef().Pm7S(), rect);
			}
			else {
				g.tCym (norratra.HtN.avcn().NvIz().Pm7S(), rect);
			}

			g.JCyH (nxAg.NxAU.smFS().lm7n(1), rect);

			// Base text painting runs only when the item is not selected.
			if (!isQh ()) {
				base.OnPaint (e);
			}
		}

		protected override void sClE (System.EventArgs e)
		{
			base.sClE (e);
			Yvjx (Text);
		}

	}
}
