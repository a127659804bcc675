/*
 * Converts the three filter combination kinds to and from integer indices, and to display strings
 * held in static fields that the static constructor fills once. RGTo and vGTK are inverses over
 * indices 0 to 2, so an index comes back to the same kind. Any other value throws
 * ArgumentException.
 */
using System;
using Quaratia.DocumentModel.Interaction;

namespace Hmv
{
    public static class Jmh
	{
		private static readonly string smartText;
		private static readonly string allText;
		private static readonly string anyText;
		private static readonly string thirdOptionText;
		private static readonly string secondOptionText;
		private static readonly string firstOptionText;

		/// <summary>
		/// Each text field is set here once, before any of the extension methods can read it.
		/// </summary>
		static Jmh()
		{
			Lraj.eraw.uYtZJ6();
			smartText = DfF.nf1.i2JE(fraD.xraI.qESJ(182858));
			allText = DfF.nf1.i2JE(fraD.xraI.qESJ(183048));
			anyText = DfF.nf1.i2JE(fraD.xraI.qESJ(183158));
			thirdOptionText = DfF.nf1.i2JE(fraD.xraI.qESJ(183262));
			secondOptionText = DfF.nf1.i2JE(fraD.xraI.qESJ(183276));
			firstOptionText = DfF.nf1.i2JE(fraD.xraI.qESJ(183298));
		}

		/// <summary>
		/// Smart maps to 2, All to 1 and Any to 0. For example, All.RGTo() gives 1, and 1.vGTK()
		/// gives All back.
		/// </summary>
		public static int RGTo(this Quaratia.DocumentModel.Interaction.FilterComboType type)
		{
			switch (type)
			{
			case FilterComboType.Smart:
				return 2;
			case FilterComboType.All:
				return 1;
			case FilterComboType.Any:
				return 0;
			default:
				throw new ArgumentException(fraD.xraI.qESJ(182724));
			}
		}

		public static FilterComboType vGTK(this int index)
		{
			switch (index)
			{
			case 0:
				return FilterComboType.Any;
			case 1:
				return FilterComboType.All;
			case 2:
				return FilterComboType.Smart;
			default:
				break;
			}
			throw new ArgumentException(fraD.xraI.qESJ(182788));
		}

		public static string Description(this Quaratia.DocumentModel.Interaction.FilterComboType type)
		{
			string result;
			switch (type)
			{
			case FilterComboType.Smart:
				result = smartText;
				break;
			case FilterComboType.All:
				result = allText;
				break;
			case FilterComboType.Any:
				result = anyText;
				break;
			default:
				throw new ArgumentException(fraD.xraI.qESJ(182724));
			}
			return result;
		}

		/// <summary>
		/// Looks up by position rather than by kind. Index 0 gives firstOptionText, which is a
		/// separate field from anyText, the text that Description returns for Any.
		/// </summary>
		public static string bGTf(this int type)
		{
			string result;
			switch (type)
			{
			case 0:
				result = firstOptionText;
				break;
			case 1:
				result = secondOptionText;
				break;
			case 2:
				result = thirdOptionText;
				break;
			default:
				throw new ArgumentException(fraD.xraI.qESJ(182788));
			}
			return result;
		}
	}
}
