/*
 * Extension methods that climb the vg3X() parent chain of U9j objects to find the nearest CIr,
 * pick a CIr whose Repeater passes a test, or check whether one object is an ancestor of another.
 */
using E9l;
using FRF;
using KryN;
using kHp;
using mRL;
using XIe;
using Quaratia.DocumentModel.Objects;

namespace t9w
{
    public static class e9W
    {
        public static CIr ag3W(this object a)
        {
            U9j d;
            CIr r;
            // Returns a itself when it is a CIr, keeps climbing while the current object is a U9j,
            // and gives null for anything else.
            return 
            (r = a as CIr) == null
            ? ((d = a as U9j) == null
               ? null
               : d.vg3X().ag3W())
            : r;
        }

        public static bool Pg3w(this object a)
        {
            return 
                a.ag3W() != null;
        }
        
        public static NRt Yg3M(this object a, VHP<IIsolates, bool> b)
        {
            // A CIr whose Repeater fails the test is not returned; climbing goes on only through
            // U9j, and otherwise a is cast to NRt.
            return 
                a is CIr r &&
                b.Invoke(r.Repeater)
                ? r
                : a is U9j d
                  ? d.vg3X()
                    .Yg3M(b)
                  : (NRt)a;
        }

        public static bool yg3a(this object a, object b)
        {
            // b must be a U9j; the check starts at its parent and stops at the first object that
            // is not a U9j.
            NRt r = ((U9j)b).vg3X();
            while (r != null)
            {
                if (r == a)
                {
                    return true;
                }

                r = (r as U9j)?.vg3X();
            }

            return false;
        }

        public static bool Bg3H(this object a, object b)
        {
            NRt r;
            U9j d;

            // True when b's containing design is a itself, or is a U9j that has a somewhere above
            // it.
            return 
            (r = ((sR1)b).GetContainingDesign()) == a ||
            ((d = r as U9j) != null &&
             a.yg3a(d));
        }
    }
}
