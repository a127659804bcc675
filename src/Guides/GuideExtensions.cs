/*
 * Extension methods that narrow a sequence of RulerGuide with deferred LINQ queries and project
 * their values, so calls chain, e.g. ForView, then ByOrientation, then Values.
 */
using System.Collections.Generic;
using System.Linq;
using G2e;
using gmu;
using Jm8;
using TYi;

namespace Guides
{
	public static partial class GuideExtensions
	{
		public static IEnumerable<RulerGuide> ForView(this IEnumerable<RulerGuide> guides, object viewSetObject, object viewObject)
		{
			// Both casts run eagerly when ForView is called, so an argument of the wrong type
			// throws InvalidCastException before the sequence is read.
			var viewSet = (Cmq)viewSetObject;
			var view = (Pma)viewObject;
			return guides.Where((guide) => guide.AppliesTo(viewSet, view));
		}

		public static IEnumerable<RulerGuide> ByOrientation(this IEnumerable<RulerGuide> guides, bool vertical)
		{
			// Picks the a2K test once per call rather than per guide.
			return vertical ? guides.Where((guide) => a2K.Vertical(guide.Orientation)) : guides.Where((guide) => a2K.Horizontal(guide.Orientation));
		}

		public static IEnumerable<RulerGuide> Regular(this IEnumerable<RulerGuide> guides)
		{
			return guides.Where((guide) => !guide.IsGenerated());
		}

		public static IEnumerable<RulerGuide> Adaptive(this IEnumerable<RulerGuide> guides)
		{
			return guides.Where((guide) => guide.IsAdaptive());
		}

		public static IEnumerable<RulerGuide> Print(this IEnumerable<RulerGuide> guides)
		{
			// Keeps only print guides.
			return guides.Where((guide) => guide.IsPrint());
		}

		public static IEnumerable<int> Values(this IEnumerable<RulerGuide> guides, int offset = 0)
		{
			// Subtracts the offset from each value: a guide at 120 with offset 20 gives 100, and
			// the default offset of 0 gives the raw values.
			return guides.Select((guide) => guide.Value - offset);
		}
	}
}
