/*
 * Creates a single WIC imaging factory on construction and hands out that same instance every
 * time.
 */
using SharpDX.WIC;
using VxDz;

namespace Hx4M
{
	public class WicFactory
	{
		private readonly ImagingFactory factory;

		public ImagingFactory Factory
		{
			get
			{
				return factory;
			}
		}

		public WicFactory()
		{
			txDm.oWct5B();
			factory = new ImagingFactory();
		}
	}
}
