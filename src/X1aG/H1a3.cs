/*
 * Extension helpers on plain object that cast to element types: emptiness checks that treat null
 * as empty.
 */
using System.Linq;
using c17M;
using J1aX;
using KEcq;
using Y1ko;
using Z1am;
using Z4bX;
using z1af;
using z1am;

namespace X1aG
{
    public static class H1a3
    {
        public static bool t1aE(this object a)
        {
            if (a == null)
            {
                return true;
            }

            return ((P17A)a).IsEmpty();
        }

        public static bool F1aw(this object a) =>
            !t1aE(a);

        public static bool q1at(this object a)
        {
            var size = ((J1ad)a).oL56().Size;
            // True when any run after the first has a different Size from oL56's, for example
            // sizes 10, 10, 12.
            return ((J1ad)a).YL5R().Skip(1).Any(run => !(run.Size == size));
        }
    }
}
