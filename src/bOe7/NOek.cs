/*
 * Builds two-way string maps once, at type initialization, and answers lookups in both directions.
 * Keys come from ELQe.ULf1, and values are passed through sIVi.UIVh first. fOeR goes from key to
 * value and yields null on a miss, while bOe6 goes from value to key. The nested pMpz keeps a
 * separate map that is read only by key. KOeC removes every occurrence of the qOeD string, and the
 * four entries of tOe5 are cleaned that way.
 */
namespace bOe7;

using AIVB;
using lLQ0;
using TwoWayCollections;
using zVPW;

public static class NOek
{
	/// <summary>
	/// Filled only by the static constructor; fOeR and bOe6 cast their argument to string, so any
	/// other type throws InvalidCastException.
	/// </summary>
	private static readonly TwoWayDictionary<string, string> Lookup;

	public static readonly PVPe<string> tOe5;

	/// <summary>
	/// Fetches the fragment that KOeC removes, reading it again on every call rather than caching
	/// it.
	/// </summary>
	public static string qOeD()
	{
		return ELQe.ULf1(372490);
	}

	/// <summary>
	/// Calls Replace on the cast argument, so a null text throws NullReferenceException; text with
	/// no match comes back unchanged.
	/// </summary>
	public static string KOeC(object text)
	{
		return ((string)text).Replace(qOeD(), "");
	}

	/// <summary>
	/// Uses TryGetValue so an unknown key gives null instead of an exception.
	/// </summary>
	public static string fOeR(this object key)
	{
		if (Lookup.TryGetValue((string)key, out string text))
		{
			return text;
		}
		return null;
	}

	/// <summary>
	/// Reverse direction of fOeR: finds the key stored with the given value in Lookup.
	/// </summary>
	public static string bOe6(this object value)
	{
		return Lookup.GetKeyFromValue((string)value);
	}

	/// <summary>
	/// Lookup is assigned before tOe5 is built, but KOeC depends only on qOeD and not on either
	/// field, so this order carries no hidden dependency.
	/// </summary>
	static NOek()
	{
		TwoWayDictionary<string, string> dictionary = new TwoWayDictionary<string, string>();
		dictionary.Add(ELQe.ULf1(16776), sIVi.UIVh(ELQe.ULf1(84750)));
		dictionary.Add(ELQe.ULf1(213488), sIVi.UIVh(ELQe.ULf1(246074)));
		dictionary.Add(ELQe.ULf1(309640), sIVi.UIVh(ELQe.ULf1(154654)));
		dictionary.Add(ELQe.ULf1(309688), sIVi.UIVh(ELQe.ULf1(154676)));
		dictionary.Add(ELQe.ULf1(309736), sIVi.UIVh(ELQe.ULf1(154698)));
		dictionary.Add(ELQe.ULf1(309784), sIVi.UIVh(ELQe.ULf1(154720)));
		dictionary.Add(ELQe.ULf1(309832), sIVi.UIVh(ELQe.ULf1(155462)));
		dictionary.Add(ELQe.ULf1(309880), sIVi.UIVh(ELQe.ULf1(376356)));
		dictionary.Add(ELQe.ULf1(15792), sIVi.UIVh(ELQe.ULf1(84706)));
		dictionary.Add(ELQe.ULf1(15666), sIVi.UIVh(ELQe.ULf1(84564)));
		dictionary.Add(ELQe.ULf1(16832), sIVi.UIVh(ELQe.ULf1(30072)));
		dictionary.Add(ELQe.ULf1(308156), sIVi.UIVh(ELQe.ULf1(415530)));
		dictionary.Add(ELQe.ULf1(15540), sIVi.UIVh(ELQe.ULf1(84246)));
		dictionary.Add(ELQe.ULf1(16954), sIVi.UIVh(ELQe.ULf1(84276)));
		dictionary.Add(ELQe.ULf1(309480), sIVi.UIVh(ELQe.ULf1(415568)));
		dictionary.Add(ELQe.ULf1(309560), sIVi.UIVh(ELQe.ULf1(415612)));
		dictionary.Add(ELQe.ULf1(302476), sIVi.UIVh(ELQe.ULf1(415656)));
		dictionary.Add(ELQe.ULf1(302408), sIVi.UIVh(ELQe.ULf1(415678)));
		dictionary.Add(ELQe.ULf1(16894), sIVi.UIVh(ELQe.ULf1(84232)));
		dictionary.Add(ELQe.ULf1(15342), sIVi.UIVh(ELQe.ULf1(84322)));
		dictionary.Add(ELQe.ULf1(15414), sIVi.UIVh(ELQe.ULf1(89982)));
		dictionary.Add(ELQe.ULf1(17240), sIVi.UIVh(ELQe.ULf1(84172)));
		dictionary.Add(ELQe.ULf1(15608), sIVi.UIVh(ELQe.ULf1(84606)));
		dictionary.Add(ELQe.ULf1(17016), sIVi.UIVh(ELQe.ULf1(415708)));
		dictionary.Add(ELQe.ULf1(83110), sIVi.UIVh(ELQe.ULf1(84854)));
		dictionary.Add(ELQe.ULf1(15726), sIVi.UIVh(ELQe.ULf1(84650)));
		dictionary.Add(ELQe.ULf1(307208), sIVi.UIVh(ELQe.ULf1(244908)));
		dictionary.Add(ELQe.ULf1(17080), sIVi.UIVh(ELQe.ULf1(35544)));
		dictionary.Add(ELQe.ULf1(15480), sIVi.UIVh(ELQe.ULf1(35498)));
		dictionary.Add(ELQe.ULf1(307138), sIVi.UIVh(ELQe.ULf1(415720)));
		dictionary.Add(ELQe.ULf1(15278), sIVi.UIVh(ELQe.ULf1(184198)));
		dictionary.Add(ELQe.ULf1(214416), sIVi.UIVh(ELQe.ULf1(154772)));
		dictionary.Add(ELQe.ULf1(83048), sIVi.UIVh(ELQe.ULf1(84804)));
		dictionary.Add(ELQe.ULf1(15220), sIVi.UIVh(ELQe.ULf1(84468)));
		dictionary.Add(ELQe.ULf1(15852), sIVi.UIVh(ELQe.ULf1(84518)));
		dictionary.Add(ELQe.ULf1(17168), sIVi.UIVh(ELQe.ULf1(84900)));
		dictionary.Add(ELQe.ULf1(214470), sIVi.UIVh(ELQe.ULf1(252108)));
		dictionary.Add(ELQe.ULf1(16710), sIVi.UIVh(ELQe.ULf1(84202)));
		dictionary.Add(ELQe.ULf1(307768), sIVi.UIVh(ELQe.ULf1(129962)));
		dictionary.Add(ELQe.ULf1(307700), sIVi.UIVh(ELQe.ULf1(248140)));
		dictionary.Add(ELQe.ULf1(307840), sIVi.UIVh(ELQe.ULf1(415744)));
		dictionary.Add(ELQe.ULf1(28276), sIVi.UIVh(ELQe.ULf1(415768)));
		dictionary.Add(ELQe.ULf1(28190), sIVi.UIVh(ELQe.ULf1(4142)));
		dictionary.Add(ELQe.ULf1(28092), sIVi.UIVh(ELQe.ULf1(415818)));
		dictionary.Add(ELQe.ULf1(28378), sIVi.UIVh(ELQe.ULf1(415844)));
		dictionary.Add(ELQe.ULf1(28480), sIVi.UIVh(ELQe.ULf1(156642)));
		dictionary.Add(ELQe.ULf1(12554), sIVi.UIVh(ELQe.ULf1(35566)));
		Lookup = dictionary;
		// Each entry is stored with the qOeD fragment already removed by KOeC.
		tOe5 = new PVPe<string>
		{
			KOeC(ELQe.ULf1(304838)),
			KOeC(ELQe.ULf1(304890)),
			KOeC(ELQe.ULf1(309236)),
			KOeC(ELQe.ULf1(304926))
		};
	}

	public static class fMp8
	{
		/// <summary>
		/// Returns a fixed string from ELQe on each call.
		/// </summary>
		public static string xMpJ()
		{
			return ELQe.ULf1(546406);
		}
	}

	public abstract class pMpz
	{
		private static readonly TwoWayDictionary<string, string> Entries;

		/// <summary>
		/// Reads through the indexer instead of TryGetValue, so a missing key is handled by
		/// TwoWayDictionary's indexer rather than giving null as fOeR does.
		/// </summary>
		public static string RMzx(object key)
		{
			return Entries[(string)key];
		}

		/// <summary>
		/// Runs before the first access to a pMpz static, so Entries is filled before RMzx reads
		/// it.
		/// </summary>
		static pMpz()
		{
			TwoWayDictionary<string, string> dictionary = new TwoWayDictionary<string, string>();
			dictionary.Add(ELQe.ULf1(57494), sIVi.UIVh(ELQe.ULf1(89770)));
			dictionary.Add(ELQe.ULf1(4638), sIVi.UIVh(ELQe.ULf1(546450)));
			dictionary.Add(ELQe.ULf1(58394), sIVi.UIVh(ELQe.ULf1(90474)));
			dictionary.Add(ELQe.ULf1(58326), sIVi.UIVh(ELQe.ULf1(90462)));
			dictionary.Add(ELQe.ULf1(57358), sIVi.UIVh(ELQe.ULf1(546482)));
			dictionary.Add(ELQe.ULf1(58150), sIVi.UIVh(ELQe.ULf1(546518)));
			dictionary.Add(ELQe.ULf1(58234), sIVi.UIVh(ELQe.ULf1(546550)));
			dictionary.Add(ELQe.ULf1(60558), sIVi.UIVh(ELQe.ULf1(546590)));
			dictionary.Add(ELQe.ULf1(60372), sIVi.UIVh(ELQe.ULf1(546614)));
			Entries = dictionary;
		}
	}

	public class CMzg
	{
		public CMzg()
		{
		}
	}
}
