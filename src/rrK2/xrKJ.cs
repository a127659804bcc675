/*
 * rruL subclass whose dLZ3 returns the bound package's zOlz value; WLZG and construction keep base
 * behavior.
 */
using dLvA;
using YruF;

namespace rrK2
{
    public class xrKJ : rruL
    {
        public override string dLZ3()
        {
            return DLuH ().zOlz ();
        }

        public override void WLZG(string value)
        {
            base.WLZG (value);
        }

        public xrKJ()
        {
            DLvO.MTTr ();
        }
    }
}
