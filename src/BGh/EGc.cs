/*
 * Derives from HGE with two constructors that take a parent, a string and widget-specific
 * properties, plus static accessors for the Yuc field.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using mG9;
using hGr;
using BmV;
using YJv;
using Quaratia.DocumentModel.Objects;
using Gxd9;
using GnV;
using rJw;

namespace BGh
{
    public class EGc: HGE
    {
		private static EGc Yuc;

		public EGc(HGE a, string b, params WidgetSpecificProps[] props): this(a, b, (IEnumerable<WidgetSpecificProps>)props)
        {
			VxDz.txDm.oWct5B();
		}

		/// <summary>
		/// Passes null as the second base argument and b as both the third and the fourth.
		/// </summary>
		public EGc(HGE a, string b, IEnumerable<WidgetSpecificProps> c): base(a, (string)null, b, b, c)
        {
			VxDz.txDm.oWct5B();
		}

		internal static bool suD()
		{
			return Yuc == null;
		}

		internal static EGc OuB()
		{
			return Yuc;
		}
	}
}
