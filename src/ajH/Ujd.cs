/*
 * Package contents step for pages that keeps the base defaults, including registering the
 * SelectMasters step.
 */
using bC0;
using MCz;
using VxDz;

namespace ajH
{
	internal class Ujd : zCm
	{
		public Ujd(jCt context) : base(context)
		{
			txDm.oWct5B();
		}
	}
}
