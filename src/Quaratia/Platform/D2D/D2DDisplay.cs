/*
 * Display type with four constant overrides; its constructor loads fonts from an owner-supplied
 * directory into the D2DRuntime font registry, so D2DRuntime.Initialize must have run first.
 */
using norratra;
using PtI;

namespace Quaratia.Platform.D2D
{
	public class D2DDisplay : HtN
	{
		public override double aClU()
		{
			return 1.0;
		}
		public override double xClc()
		{
			return 1.0;
		}
		public override double tCl5()
		{
			return 12.0;
		}
		public override double mClF()
		{
			return 15.0;
		}
		public D2DDisplay(Ft1 owner)
			: base(owner)
		{
			VxDz.txDm.oWct5B();
			D2DRuntime.GetDisplayRegistry().LoadFontsFromDirectory(owner.eCt4().rCYa());
		}
	}
}
