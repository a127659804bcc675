using System.Collections.Generic;
using sxQR;

namespace hxQV
{
	/// <summary>
	/// Shape group; KmXA holds its child elements in order.
	/// </summary>
	public class bxQP : fxQ6
	{
		public readonly List<fxQ6> KmXA;

        public bxQP()
        {
            KmXA = new List<fxQ6>();
        }
	}
}
