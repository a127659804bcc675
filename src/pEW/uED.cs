/*
 * Reads property from the element zgc.RTqu picks, giving null when none is found or when another
 * element's value differs by reference (!=).
 */
using System.Collections.Generic;
using Wgh;

namespace pEW
{
	public static class uED
	{
		
		public static T JvTV<T, T2>(this IEnumerable<T2> objects, YgM.igb<T2, T> property) where T : class where T2 : YJv.oJ2
		{
			T2 obj = zgc.RTqu<T2>(objects);

			if (obj == null)
            {

				return default(T);
            }
			T value = property(obj);
			if (!zgc.WTqi<T2>(zgc.fTqz<T2>(objects, 1), other => property(other) != value))
			{
				return value;
			}
			return default(T);
		}
	}
}
