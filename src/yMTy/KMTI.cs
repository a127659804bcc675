/*
 * Defines a serializable exception derived from uMTr.jMTx; each constructor passes its arguments
 * to the base and then calls dLvA.DLvO.MTTr.
 */
using System;

namespace yMTy
{
    [Serializable]
    public class KMTI : uMTr.jMTx
    {
        /// <summary>
        /// Internal visibility lets other code in the assembly assign this field.
        /// </summary>
        static internal KMTI instance;

        public KMTI(string message, Exception innerException) : base(message, innerException)
        {
            dLvA.DLvO.MTTr();
        }

        public KMTI(string message) : base(message)
        {
            dLvA.DLvO.MTTr();
        }

        public KMTI(Exception innerException) : base(innerException)
        {
            dLvA.DLvO.MTTr();
        }

        static internal bool HasNoInstance() => instance == null;

        static internal KMTI GetInstance() => instance;
    }
}
