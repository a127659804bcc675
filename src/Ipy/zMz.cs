/*
 * Accepts a selection only when the base check passes and the selected item is a target node whose
 * diagram object fails both of two lookups.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.ArdCrypto;
using Quaratia.DocumentModel.Serialization;
using AZb;

namespace Ipy
{
	public class zMz : hpe.Kpr
	{
		protected override void hFj1()
		{
			base.hFj1();
			// Runs after the base step, so the MZB(false) call takes effect last.
			nGAY().MZB(false);
		}

		protected override bool lFjM()
		{
			if (!base.lFjM())
			{
				return false;
			}
			TargetNode bfa = nGAY().fZq() as TargetNode;
			if (bfa == null || bfa.DiagramObject == null)
			{
				return false;
			}
			// Either lookup succeeding rejects the node; the keys come from qESJ.
			if (dRW.BR2.Ogqv(bfa.DiagramObject, fraD.xraI.qESJ(17778)))
			{
				return false;
			}
			return !dRW.BR2.Ogqv(bfa.DiagramObject, fraD.xraI.qESJ(18186));
		}
	}
}
