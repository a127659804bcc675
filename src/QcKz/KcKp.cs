/*
 * Extension helpers that pass predicates to mVap to filter zones by visibility, find a visible
 * zone whose zoom-adjusted bounds contain a point, flatten per-pass zone lists and filter
 * extensions by kcSR.
 */
using System.Collections.Generic;
using ecly;
using eVaz;
using dAPE = global::Quaratia.Geometry.Vector2D;
using xcSS;

namespace QcKz
{
    public static class KcKp
    {
        /// <summary>
        /// The hit test uses ccl3, the zoom-adjusted bounds, rather than the raw stored rectangle.
        /// </summary>
        public static jclI Kclx(this IEnumerable<jclI> zones, dAPE point) => mVap.vV7G<jclI>(zones, zone => zone.Visible && zone.ccl3().Contains(point));
        public static IEnumerable<T> Visible<T>(this IEnumerable<T> zones) where T : jclI => mVap.CVkx<T>(zones, zone => zone.Visible);
        public static IEnumerable<jclI> Visible(this IDictionary<int, List<jclI>> passToZones) => Visible<jclI>(mVap.FVkD<jclI>(passToZones.Values));
        public static IEnumerable<tcSZ> Tclr(this IEnumerable<tcSZ> extensions) => mVap.CVkx<tcSZ>(extensions, ext => ext.kcSR());
    }
}
