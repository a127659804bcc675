/*
 * Hook implementation whose only member, the virtual tCda, returns false unless a subclass
 * overrides it.
 */
using gxqi;
using Ix7j;
using IxiF;
using Qxik;
using System.Collections.Generic;
using bxLI;

namespace Quaratia.Platform.WF
{
	public class WinFormsPlatformHooks : RxiJ, pxL1, VxiN
	{
		public virtual bool tCda(jx7C target, List<Qxqy> items)
		{
			return false;
		}
		public WinFormsPlatformHooks()
		{
			VxDz.txDm.oWct5B();
		}
	}
}
