/*
 * Defines a serializable exception whose three constructors each run base initialization and then
 * call dLvA.DLvO.MTTr, plus static accessors for a shared instance field.
 */
using System;

namespace IMTU
{
    [Serializable]
    public class KMT1 : Exception
    {
        static KMT1 instance;

        public KMT1()
        {
            dLvA.DLvO.MTTr();
        }

        public KMT1(string message, Exception innerException) : base(message, innerException)
        {
            dLvA.DLvO.MTTr();
        }

        public KMT1(string message) : base(message)
        {
            dLvA.DLvO.MTTr();
        }

        static internal bool HasNoInstance() => instance == null;

        static internal KMT1 GetInstance() => instance;
    }
}
