/*
 * A QrVC step holding only the point Un0E, which DFWo returns and oFWl embeds between two qESJ
 * strings.
 */
using RrV2;

namespace MrVw
{
	public class trVW : QrVC
	{
		public irxv.srxh Un0E;

		public trVW(irxv.srxh point)
		{
			Lraj.eraw.uYtZJ6();
			Un0E = point.Bcj1();
		}

		public override irxv.srxh DFWo()
		{
			return Un0E;
		}

		public override string oFWl()
		{
			return fraD.xraI.qESJ(526162) + Un0E.Icjl() + fraD.xraI.qESJ(3272);
		}
	}
}
