/*
 * GIMI extends hIFM.HIFA, carries the eIMV.RIMc attribute, and calls dLvA.DLvO.MTTr in its
 * constructor; its static instance field is internal.
 */
namespace EIMy
{
    [eIMV.RIMc]
    public class GIMI : hIFM.HIFA
    {
        internal static GIMI instance;
        public GIMI()
        {
            dLvA.DLvO.MTTr();
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static GIMI GetInstance()
        {
            return instance;
        }
    }
}
