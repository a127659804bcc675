/*
 * Extension helpers for SortOrder: an integer view, a display string for each value, and an
 * ordered sequence of choices with optional toggle entries, which TcgN maps to their display
 * strings.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.Dialogs.Aml.Interactions.RepeatersAndDataSets;

namespace Ecrz
{
	public static class Pcrp
	{
		public static int Hcgx(this SortOrder a)
		{
			return (int)a;
		}

		public static string Ycgr(this SortOrder a)
		{
			switch (a)
			{
				case SortOrder.Ascending:
					return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(188160));
				case SortOrder.Descending:
					return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(188216));
				case SortOrder.ToggleAsc:
					return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(188274));
				case SortOrder.ToggleDesc:
					return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(188326));
			}
			// Any value outside the four cases, such as an unrelated integer cast to SortOrder,
			// yields an empty string instead of throwing.
			return "";
		}

		/// <summary>
		/// The order is fixed: Ascending and Descending come first, and the two toggle values
		/// follow only when withToggle is true, so the first two indices match in both modes.
		/// </summary>
		public static IEnumerable<SortOrder> hcgg(bool withToggle)
		{
			yield return SortOrder.Ascending;
			yield return SortOrder.Descending;
			if (withToggle)
			{
				yield return SortOrder.ToggleAsc;
				yield return SortOrder.ToggleDesc;
			}
		}

		public static IEnumerable<string> TcgN(bool withToggle)
		{
			// The sequence is lazy, so each enumeration reruns hcgg and Ycgr.
			return hcgg(withToggle).Select(sortOrder => sortOrder.Ycgr());
		}
	}
}
