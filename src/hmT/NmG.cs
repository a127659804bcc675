/*
 * Holds a two-way string map between names and values, plus a small string collection, both built
 * once in the static constructor from strings fetched by number through FxDB.bJku. Names are
 * looked up with XsAJ and values are turned back into names with asAu. hsAB removes every
 * occurrence of the marker string from WsAW and is used to prepare the DsA4 entries. The nested
 * classes each hold a static reference, with one method that tests it for null and another that
 * returns it.
 */
using hVv;
using Jr9;
using wxDc;
using TwoWayCollections;

namespace hmT;

public static partial class NmG
{
	public static class sxCw
	{
		public static string gBtz() { return FxDB.bJku(558158); }
	}
	public abstract class Exjs
	{
		static readonly global::TwoWayCollections.TwoWayDictionary<string, string> lookup;
		private static Exjs instance;

		/// <summary>
		/// Casts key to string, so a non-string key throws InvalidCastException.
		/// </summary>
		public static string XBhw (object key) { return lookup[(string)key]; }

		/// <summary>
		/// True until the static instance reference has been set.
		/// </summary>
		internal static bool lI1n()
		{
			return instance == null;
		}

		internal static Exjs rI1b()
		{
			return instance;
		}
	}
	public class xxjx
	{
		internal static xxjx sI1m;

		/// <summary>
		/// Calls VxDz.txDm.oWct5B on each construction, as the static constructor does before it
		/// builds the tables.
		/// </summary>
		public xxjx()
		{
			VxDz.txDm.oWct5B();
		}

		internal static bool gI14()
		{
			return sI1m == null;
		}

		internal static xxjx eI1q()
		{
			return sI1m;
		}
	}

	public static string WsAW()
	{
		return FxDB.bJku(364428);
	}

	/// <summary>
	/// String.Replace removes every occurrence, so a text holding the marker twice loses both
	/// copies.
	/// </summary>
	public static string hsAB(object text)
	{
		return ((string)text).Replace(WsAW(), "");
	}

	/// <summary>
	/// Keys are strings fetched by number from FxDB.bJku; each value is such a string passed
	/// through VV2.DT1g.
	/// </summary>
	private static readonly global::TwoWayCollections.TwoWayDictionary<string, string> nameMap;
	public static readonly brh<string> DsA4;

	/// <summary>
	/// Returns null instead of throwing when the key is absent, so callers must check for null.
	/// </summary>
	public static string XsAJ(this object key)
	{
		if (nameMap.TryGetValue((string)key, out string result)) return result;
		return null;
	}

	/// <summary>
	/// Reverse lookup from a mapped value to its key, using the TwoWayDictionary's value index.
	/// </summary>
	public static string asAu(this object value)
	{
		return nameMap.GetKeyFromValue((string)value);
	}

	static NmG()
	{
		// Runs before either table is built.
		VxDz.txDm.oWct5B();
		nameMap = new global::TwoWayCollections.TwoWayDictionary<string, string>
		{
			{ FxDB.bJku(17722), VV2.DT1g(FxDB.bJku(85666)) },
			{ FxDB.bJku(208646), VV2.DT1g(FxDB.bJku(239930)) },
			{ FxDB.bJku(301908), VV2.DT1g(FxDB.bJku(156612)) },
			{ FxDB.bJku(301956), VV2.DT1g(FxDB.bJku(156634)) },
			{ FxDB.bJku(302004), VV2.DT1g(FxDB.bJku(156656)) },
			{ FxDB.bJku(302052), VV2.DT1g(FxDB.bJku(156678)) },
			{ FxDB.bJku(302100), VV2.DT1g(FxDB.bJku(157420)) },
			{ FxDB.bJku(302148), VV2.DT1g(FxDB.bJku(368234)) },

			{ FxDB.bJku(16738), VV2.DT1g(FxDB.bJku(85622)) },
			{ FxDB.bJku(16612), VV2.DT1g(FxDB.bJku(85480)) },
			{ FxDB.bJku(17778), VV2.DT1g(FxDB.bJku(31306)) },
			{ FxDB.bJku(300424), VV2.DT1g(FxDB.bJku(404504)) },
			{ FxDB.bJku(16486), VV2.DT1g(FxDB.bJku(85162)) },
			{ FxDB.bJku(17900), VV2.DT1g(FxDB.bJku(85192)) },

			{ FxDB.bJku(301748), VV2.DT1g(FxDB.bJku(404542)) },
			{ FxDB.bJku(301828), VV2.DT1g(FxDB.bJku(404586)) },
			{ FxDB.bJku(294744), VV2.DT1g(FxDB.bJku(404630)) },
			{ FxDB.bJku(294676), VV2.DT1g(FxDB.bJku(404652)) },
			{ FxDB.bJku(17840), VV2.DT1g(FxDB.bJku(85148)) },
			{ FxDB.bJku(16288), VV2.DT1g(FxDB.bJku(85238)) },
			{ FxDB.bJku(16360), VV2.DT1g(FxDB.bJku(90898)) },
			{ FxDB.bJku(18186), VV2.DT1g(FxDB.bJku(85088)) },
			{ FxDB.bJku(16554), VV2.DT1g(FxDB.bJku(85522)) },
			{ FxDB.bJku(17962), VV2.DT1g(FxDB.bJku(404682)) },

			{ FxDB.bJku(84026), VV2.DT1g(FxDB.bJku(85770)) },
			{ FxDB.bJku(16672), VV2.DT1g(FxDB.bJku(85566)) },
			{ FxDB.bJku(299476), VV2.DT1g(FxDB.bJku(238764)) },
			{ FxDB.bJku(18026), VV2.DT1g(FxDB.bJku(36690)) },
			{ FxDB.bJku(16426), VV2.DT1g(FxDB.bJku(36644)) },
			{ FxDB.bJku(299406), VV2.DT1g(FxDB.bJku(404694)) },
			{ FxDB.bJku(16224), VV2.DT1g(FxDB.bJku(180090)) },
			{ FxDB.bJku(209364), VV2.DT1g(FxDB.bJku(156730)) },
			{ FxDB.bJku(83964), VV2.DT1g(FxDB.bJku(85720)) },
			{ FxDB.bJku(16166), VV2.DT1g(FxDB.bJku(85384)) },
			{ FxDB.bJku(16798), VV2.DT1g(FxDB.bJku(85434)) },
			{ FxDB.bJku(18114), VV2.DT1g(FxDB.bJku(85816)) },
			{ FxDB.bJku(209418), VV2.DT1g(FxDB.bJku(245964)) },
			{ FxDB.bJku(17656), VV2.DT1g(FxDB.bJku(85118)) }, { FxDB.bJku(300036), VV2.DT1g(FxDB.bJku(131198)) },
			{ FxDB.bJku(299968), VV2.DT1g(FxDB.bJku(241996)) }, { FxDB.bJku(300108), VV2.DT1g(FxDB.bJku(404718)) },
			{ FxDB.bJku(29440), VV2.DT1g(FxDB.bJku(404742)) }, { FxDB.bJku(29354), VV2.DT1g(FxDB.bJku(4142)) },
			{ FxDB.bJku(29256), VV2.DT1g(FxDB.bJku(404792)) }, { FxDB.bJku(29542), VV2.DT1g(FxDB.bJku(404818)) },
			{ FxDB.bJku(29644), VV2.DT1g(FxDB.bJku(158614)) }, { FxDB.bJku(13500), VV2.DT1g(FxDB.bJku(36712)) },
		};
		// Each entry has the WsAW marker stripped by hsAB before it is stored.
		DsA4 = new brh<string>
		{
			hsAB(FxDB.bJku(297106)), hsAB(FxDB.bJku(297158)), hsAB(FxDB.bJku(301504)), hsAB(FxDB.bJku(297194))
		};
	}
}
