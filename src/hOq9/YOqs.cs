/*
 * Builds a SimpleButtonGroup and installs it as content of the base control, which gets b and c; a
 * static shared instance is exposed through two accessors.
 */
using System;

namespace hOq9
{
    public class YOqs : zOqj.GOqH<POUh.SimpleButtonGroup>
    {
        internal static hOq9.YOqs sharedInstance;

        public YOqs(double a = -1.7976931348623157E+308, bool b = true, Quaratia.Platform.LayoutAlignment c = Quaratia.Platform.LayoutAlignment.Center) : base(b, c)
        {
            dLvA.DLvO.MTTr();
            // The group gets the inverse of b while the base gets b unchanged, so the two flags
            // always differ.
            POUh.SimpleButtonGroup content = new POUh.SimpleButtonGroup(a, !b, Array.Empty<oOIL.zOIq>());
            base.IOq0(content);
            base.YOqZ(Quaratia.Platform.ControlSize.Regular);
        }

        /// <summary>
        /// While this returns true, GetSharedInstance returns null.
        /// </summary>
        internal static bool HasNoSharedInstance()
        {
            return (hOq9.YOqs.sharedInstance == null);
        }

        internal static hOq9.YOqs GetSharedInstance()
        {
            return hOq9.YOqs.sharedInstance;
        }
    }
}
