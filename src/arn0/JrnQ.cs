/*
 * Builds a shared list of four strings, fetched by key from fraD.xraI.qESJ, once on first use of
 * the type.
 */
using System.Collections.Generic;

namespace arn0
{
	public abstract class JrnQ
	{
		public static readonly List<string> PcIw;

		static JrnQ()
		{
			Lraj.eraw.uYtZJ6();
			PcIw = new List<string>
			{
				fraD.xraI.qESJ(526904),
				fraD.xraI.qESJ(527336),
				fraD.xraI.qESJ(527808),
				fraD.xraI.qESJ(528296)
			};
		}
	}
}
