/*
 * Builds a fresh Sxh from an NxAU, copying its fields and passing OmoQ's result to V0Q.
 */
using LxE;
using nxAg;

namespace Cxc
{
	internal static class GxB
	{
		public static Sxh Convert(this NxAU source)
		{
			Sxh result = default(Sxh);
			result.A = source.A;
			result.B = source.B;
			result.V0Q(source.OmoQ());
			result.R = source.R;
			return result;
		}
	}
}
