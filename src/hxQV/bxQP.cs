/*
 * A widget that owns a list of child widgets, created empty in its only constructor.
 */
using System.Collections.Generic;
using sxQR;

namespace hxQV
{
	public class bxQP : CWidgetBase
	{
		public readonly List<CWidgetBase> KmXA;

        public bxQP()
        {
            KmXA = new List<CWidgetBase>();
        }
	}
}
