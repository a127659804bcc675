/*
 * qIM1 extends hIFM.HIFA, carries the eIMV.RIMc attribute, and calls dLvA.DLvO.MTTr from its
 * constructor; static accessors read its private instance field.
 */
namespace YIMU
{
    [eIMV.RIMc]
    public class qIM1 : hIFM.HIFA
    {
        static qIM1 instance;

        public qIM1()
        {
            dLvA.DLvO.MTTr();
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static qIM1 GetInstance()
        {
            return instance;
        }
    }
}
