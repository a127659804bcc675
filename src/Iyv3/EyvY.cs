/*
 * Carries an array of OyvQ.byvo items and a message string through plain getter and setter pairs;
 * the constructor only calls DLvO.MTTr().
 */
using System.Runtime.CompilerServices;
using dLvA;

namespace Iyv3
{
    public class EyvY
    {
        private OyvQ.byvo[] items;
        private string message;
        internal static EyvY rsPB;

        /// <summary>
        /// Returns the stored array reference itself, so element changes are seen by every holder
        /// of it.
        /// </summary>
        [SpecialName]
        public OyvQ.byvo[] VyvG() => this.items;

        [SpecialName]
        public void zyvE(OyvQ.byvo[] value)
        {
            this.items = value;
        }

        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
            }
        }

        public EyvY()
        {
            DLvO.MTTr();
        }

        internal static bool XsPY()
        {
            return rsPB == null;
        }

        internal static EyvY SsP3()
        {
            return rsPB;
        }
    }
}
