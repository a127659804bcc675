/*
 * Filters sequences of RulerGuide with LINQ. Each method returns a deferred query, so calls can be
 * chained, for example ForView, then ByOrientation, then Positions, and no guide is tested until
 * the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using RulerGuides;
using l50;
using olb;
using dln;

namespace AIP
{
    public static class HorizontalVerticalGuidesCollectionExtension
    {
        /// <summary>
        /// viewSet and view are cast to ElV and ulx for each guide. An argument of another type
        /// throws InvalidCastException during enumeration, not when this method is called, and an
        /// empty sequence never casts.
        /// </summary>
        public static IEnumerable<RulerGuide> ForView(this IEnumerable<RulerGuide> guides, object viewSet, object view) =>
            from guide in guides
            where guide.ag5T((ElV)viewSet, (ulx)view)
            select guide;

        /// <summary>
        /// false keeps guides whose Orientation reports Horizontal(), and true keeps those
        /// reporting Vertical().
        /// </summary>
        public static IEnumerable<RulerGuide> ByOrientation(this IEnumerable<RulerGuide> guides, bool vertical) =>
            !vertical ? from guide in guides
                        where guide.Orientation.Horizontal()
                        select guide : from guide in guides
                                       where guide.Orientation.Vertical()
                                       select guide;

        public static IEnumerable<RulerGuide> Regular(this IEnumerable<RulerGuide> guides) =>
            from guide in guides
            where !guide.Kg5B()
            select guide;

        public static IEnumerable<RulerGuide> Adaptive(this IEnumerable<RulerGuide> guides) =>
            from guide in guides
            where guide.ag5C()
            select guide;

        public static IEnumerable<RulerGuide> Print(this IEnumerable<RulerGuide> guides) =>
            from guide in guides
            where guide.Dg5N()
            select guide;

        /// <summary>
        /// Subtracts offset from each Value. For example, values 120 and 250 with offset 20 yield
        /// 100 and 230, and the default 0 yields the values unchanged.
        /// </summary>
        public static IEnumerable<int> Positions(this IEnumerable<RulerGuide> guides, int offset = 0) =>
            from e in guides
            select e.Value - offset;
    }
}
