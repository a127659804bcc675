/*
 * Cxut subclass holding a double in GWxT and an XElement list in HWx0.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace sxuw
{
	internal class Vxun : Uxu0.Cxut
	{

		public Vxun()
		{
		}
		internal static bool Ed6O()
		{
			return Cd6r == null;
		}

		internal static Vxun id61()
		{
			return Cd6r;
		}

		internal double GWxT;

		internal List<XElement> HWx0;
		internal static Vxun Cd6r;
    }
}
