/*
 * LINQ-style extension helpers over zones and extensions. MOSU passes i2e2 a test for a visible
 * zone whose fOSb area contains the point and returns its result. The Visible overloads keep
 * visible zones, and iOSQ keeps extensions for which NO3f returns true.
 */
using System.Collections.Generic;

namespace u05
{
    public static class c0F
    {
        public static s02.u0C MOSU(this IEnumerable<s02.u0C> zones, irxv.srxh point)
        {
            return FHt.jHD.i2e2<s02.u0C>(zones, new rHg.wHn<s02.u0C>(zone => zone.Visible && zone.fOSb().Contains(point)));
        }

        public static IEnumerable<T> Visible<T>(this IEnumerable<T> zones) where T : s02.u0C
        {
            return FHt.jHD.G2Em<T>(zones, new kHp.VHP<T, bool>(zone => zone.Visible));
        }

        public static IEnumerable<s02.u0C> Visible(this IDictionary<int, List<s02.u0C>> passToZones)
        {
            // Flattens the lists of every key into one sequence with D2Eb, ignoring the keys, then
            // keeps only the visible zones.
            return Visible<s02.u0C>(FHt.jHD.D2Eb<s02.u0C>(passToZones.Values));
        }

        public static IEnumerable<E0G.Q0q> iOSQ(this IEnumerable<E0G.Q0q> extensions)
        {
            return FHt.jHD.G2Em<E0G.Q0q>(extensions, new kHp.VHP<E0G.Q0q, bool>(ext => ext.NO3f()));
        }
    }
}
