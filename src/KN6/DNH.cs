/*
 * Wraps a text link, built by CreateLink and passed to the base with an initial value. Size reads
 * and writes, and zFvX, go to the control read back from emX.
 */
using System;
using Quaratia.Platform;

namespace KN6
{
	public partial class DNH : iNU.PNJ
	{
		private sWC.MWO Link => (sWC.MWO)emX;

		public DNH(BrbP.Jrb4 shape, string text, double initialValue)
			: base(shape, CreateLink(text), initialValue)
		{
			Lraj.eraw.uYtZJ6();
		}

		protected override void WFvV()
		{
			qYrN(new GridSizing.GridSize[1] { GridSizing.GridSize.Fit });
			CYrC(new GridSizing.GridSize[2] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
		}

		private static sWC.MWO CreateLink(object text)
		{
			sWC.MWO link = new sWC.MWO();
			link.Text = (string)text;
			link.Link = true;
			return link;
		}

		public ControlSize bmz()
		{
			return Link.eYdW();
		}

		public void HUr(ControlSize size)
		{
			Link.fYdw(size);
		}

		public override void zFvX(EventArgs e)
		{
			// The base handles the event before the link receives it.
			base.zFvX(e);
			Link.zFvX(e);
		}
	}
}
