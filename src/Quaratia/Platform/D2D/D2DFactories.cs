/*
 * Creates one Direct2D factory and gets its Factory1 interface from it through QueryInterface, so
 * the factory has to exist before factory1 can be set.
 */
using SharpDX.Direct2D1;

namespace Quaratia.Platform.D2D
{
	public class D2DFactories
	{
		private Factory factory;
		private readonly Factory1 factory1;
		public Factory GetFactory()
		{
			return factory;
		}
		public Factory1 GetFactory1()
		{
			return factory1;
		}
		public D2DFactories()
		{
			VxDz.txDm.oWct5B();
			factory = new Factory();
			factory1 = GetFactory().QueryInterface<Factory1>();
		}
	}
}
