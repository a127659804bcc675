/*
 * A partial PUQK subclass that pins two optional child controls to its right edge and shows them
 * only while Text is non-empty. qLKn adds UUQu to the base value.
 */
using System;
using b14t;
using KUQl;
using m12L;
using oOIL;
using q1JU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace fUQ0
{
	public partial class DUQe : PUQK
	{
		private readonly zOIq KUQZ;

		private readonly zOIq iUQS;

		private readonly double UUQu;

		public override double qLKn()
		{
			return base.qLKn() + UUQu;
		}

		public override void wLp8(double value)
		{
			base.wLp8(value);
		}

		protected override void OnResize(X12q e)
		{
			base.OnResize(e);
			double x;
			if (iUQS != null)
			{
				iUQS.Location = new dAPE(Width - iUQS.Width - 4.0, Height / 2.0 - iUQS.Height / 2.0 + 1.0);
				// x is the gap from iUQS's left edge to the right edge; with Width 200 and
				// iUQS.Width 16, X is 180 and x is 20, so a 16-wide KUQZ lands at X 160.
				x = Width - iUQS.X;
			}
			else
			{
				// Without iUQS, KUQZ sits 4 units from the right edge.
				x = 0.0;
			}
			if (KUQZ != null)
			{
				KUQZ.Location = new dAPE(Width - x - KUQZ.Width - 4.0, Height / 2.0 - KUQZ.Height / 2.0);
			}
		}

		protected override void qLp7(EventArgs e)
		{
			base.qLp7(e);
			if (KUQZ != null)
			{
				KUQZ.Visible = (Text != "");
			}
			if (iUQS != null)
			{
				iUQS.NO1x(Text != "");
			}
		}

		private static void xUQW(object sender, object e)
		{
			((P1J1)e).b1Jm(true);
		}

		private void wUQX(object sender, c14w e)
		{
			XUQk();
		}
	}
}
