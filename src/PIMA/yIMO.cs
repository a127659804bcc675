/*
 * yIMO extends hIFM.HIFA under the eIMV.RIMc attribute, calls dLvA.DLvO.MTTr when constructed, and
 * reads back its private static instance field.
 */
namespace PIMA
{
    [eIMV.RIMc]
    public class yIMO : hIFM.HIFA
    {
        static yIMO instance;

        public yIMO()
        {
            dLvA.DLvO.MTTr();
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static yIMO GetInstance()
        {
            return instance;
        }

    }
}
