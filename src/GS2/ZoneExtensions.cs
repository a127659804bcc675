/*
 * Filters zone sequences with LINQ. The visibility filters keep zones whose Visible is true,
 * FirstVisibleAt also hit-tests GetBounds, and the dictionary overload flattens every list before
 * filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cSr;
using LSO;
using vxqL = global::Geometry.Vector2D;

namespace GS2
{
    public static class ZoneExtensions
    {
        /// <summary>
        /// Returns null when no visible zone contains the point. Over a ZoneCollection, the first
        /// match is the one with the highest Order.
        /// </summary>
        public static Zone FirstVisibleAt(this IEnumerable<Zone> zones, vxqL point)
        {
            return zones.FirstOrDefault(zone => zone.Visible && zone.GetBounds().Contains(point));
        }

        public static IEnumerable<T> Visible<T>(this IEnumerable<T> zones) where T : Zone
        {
            return zones.Where(zone => zone.Visible);
        }

        public static IEnumerable<Zone> Visible(this IDictionary<int, List<Zone>> passToZones)
        {
            return passToZones.Values.SelectMany(zones => zones).Visible();
        }

        public static IEnumerable<DiagramMode> Enabled(this IEnumerable<DiagramMode> extensions)
        {
            return extensions.Where(ext => ext.wyi3());
        }
    }
}
