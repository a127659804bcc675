using LxE;
using nxAg;

namespace Cxc
{
	internal static class GxB
	{
		/// <summary>
		/// Copies A, G, B and R; the green value comes through NxAU.OmoQ.
		/// </summary>
		public static RPColor Convert(this NxAU source)
		{
			RPColor result = default(RPColor);
			result.A = source.A;
			result.B = source.B;
			result.G = source.OmoQ();
			result.R = source.R;
			return result;
		}
	}
}
