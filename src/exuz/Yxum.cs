/*
 * Clip step for Rxas: the path in AWxs, its combine mode in VWxv, and KWxm, which forces
 * replacement.
 */
using Quaratia.Platform.Drawing;

namespace exuz
{
	internal class Yxum : Uxu0.Cxut
	{
		public Yxum()
		{
		}
		internal static bool wd6G()
		{
			return id6a == null;
		}

		internal static Yxum jd6e()
		{
			return id6a;
		}

		internal CombineMode VWxv;

		internal vxQD.Path AWxs;

		internal bool KWxm;
		internal static Yxum id6a;
    }
}
