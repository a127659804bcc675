/*
 * FIAp extends hIFM.HIFA, calls dLvA.DLvO.MTTr on each construction, and exposes its private
 * static instance field through two accessors.
 */
namespace EIAz
{
    public class FIAp : hIFM.HIFA
    {
        static FIAp instance;

        public FIAp()
        {
            dLvA.DLvO.MTTr();
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static FIAp GetInstance()
        {
            return instance;
        }
    }
}
