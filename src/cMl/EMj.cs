/*
 * Holds an action and an optional node filter. MG9r stores both, limits selectable items to types
 * the action allows, then calls EG9i. The validation check adds an action-path rule on top of the
 * base check.
 */
using Quaratia.DocumentModel.ArdCrypto;
using Quaratia.DocumentModel.Characteristic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Presentation;
using Quaratia.Presentation.Dialog;
using MelsaVan;
using FRF;
using mRL;
using Nrec;
using OZk.tZA;

namespace cMl
{
	public class EMj : hpe.Kpr
	{
		private L8A nodeFilter;
		private IxAction action;

		public EMj(string a)
			: base(a, ControlSize.Regular)
		{
		}

		public EMj(Ywq.Gwu a, bool b)
			: base(a, b)
		{
		}

		public IxAction fG97()
		{
			return action;
		}

		public void VG9G(IxAction a)
		{
			action = a;
		}

		public void MG9r(IxAction a, sR1 b, L8A c, bool d, NRt e, SpecialWidgets? f = null)
		{
			VG9G(a);
			nodeFilter = c;
			// The filter is hooked only when c is non-null, and a null f falls back to
			// a.SpecialWidgets.
			if (c != null)
			{
				nGAY().JOxC(FilterNode);
			}
			LG9l(f ?? a.SpecialWidgets, a.SpecialSelectable, Quaratia.Platform.Containers.All, (ereL obj) => a.AllowType(dRW.BR2.Igqp(obj)));
			if (nGAY() != null)
			{
				EG9i(b, e);
			}
		}

		private jVJ.OVo FilterNode(ereL a, jVJ.OVo b)
		{
			// Passes this editor as the delegate's third argument.
			return nodeFilter(a, b, this);
		}

		protected override bool lFjM()
		{
			if (base.lFjM())
			{
				AZb.TargetNode eZV = nGAY().fZq() as AZb.TargetNode;
				// A missing target node, or one whose target info passes PgcB for GG9h(), is
				// accepted.
				if (eZV == null || eZV.GetTargetInfo().PgcB(GG9h()))
				{
					return true;
				}
				// Otherwise an action-path node is rejected only when it contains an action path.
				if (eZV is tkB.ActionPathNode ek0)
				{
					return !ek0.ContainsActionPath();
				}
				return true;
			}
			return false;
		}

		public delegate jVJ.OVo L8A(ereL obj, jVJ.OVo parentNode, EMj editor);
	}
}
