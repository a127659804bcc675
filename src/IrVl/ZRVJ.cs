/*
 * A QrVC step holding one point, wn01: on0e builds a BrxG.Trxq from the caller's start to it and
 * moves start there for the next step.
 */
using RrV2;

namespace IrVl
{
	public class zrVj : QrVC
	{
		public irxv.srxh wn01;

		public zrVj(irxv.srxh point)
		{
			Lraj.eraw.uYtZJ6();
			wn01 = point.Bcj1();
		}

		public override irxv.srxh DFWo()
		{
			return wn01;
		}

		public LrK2.ErKC on0e(ref irxv.srxh start)
		{
			BrxG.Trxq trxq = new BrxG.Trxq(start, wn01);
			start = wn01;
			return trxq.ycGv();
		}

		public override string oFWl()
		{
			return fraD.xraI.qESJ(526170) + wn01.Icjl() + fraD.xraI.qESJ(3272);
		}
	}
}
