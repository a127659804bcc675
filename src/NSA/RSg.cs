/*
 * Tree node for panel diagram objects. It shows them in the panel colour, in the B7o font weight
 * when cH3() holds, and refreshes the tree whenever a bound DynamicPanel raises PanelStateMoved.
 */
using System;
using Quaratia.DocumentModel.Objects;
using qSS;

namespace NSA
{
	public class RSg : LSn
	{
		public RSg()
		{
			Lraj.eraw.uYtZJ6();
		}

		public DynamicPanel jjoX()
		{
			return xFIJ() as DynamicPanel;
		}

		public WrNr.VrNy cjob()
		{
			return xFIJ() as WrNr.VrNy;
		}

		public override FRF.sR1 xFIJ()
		{
			return base.xFIJ();
		}

		public override void UFIB(FRF.sR1 value)
		{
			// The handler is removed before base.UFIB runs, because afterwards jjoX returns the
			// new object and the old panel can no longer be reached.
			DynamicPanel panel = jjoX();
			if (MryA.pryg.op_Inequality((object)panel, (object)null))
			{
				panel.PanelStateMoved -= new EventHandler(OnPanelStateMoved);
			}
			base.UFIB(value);
			panel = jjoX();
			if (MryA.pryg.op_Inequality((object)panel, (object)null))
			{
				panel.PanelStateMoved += new EventHandler(OnPanelStateMoved);
			}
		}

		private void OnPanelStateMoved(object a, EventArgs b)
		{
			GetTree().dFdO();
		}

		public override t5S.a5n RenderString
		{
			get
			{
				t5S.a5n result = base.RenderString;
				result.Color = hOX.TOf.Uqam().PanelUIColor;
				if (cH3())
				{
					result.FontWeight = B7o.O78.cq50().dqaT();
				}
				return result;
			}
		}
	}
}
