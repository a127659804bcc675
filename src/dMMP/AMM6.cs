/*
 * Base for filter steps with one input node and one result node; linking a node also records the
 * step on that node, which RMMf checks before reusing a name.
 */
using System.Xml.Linq;
using HMMz;

namespace dMMP
{
    public abstract class AMM6
    {
        internal oMMp bMMJ;

        internal oMMp bMM2;

        internal void MMM5(oMMp a)
        {
            bMMJ = a;
            a.uMqg = this;
        }

        internal void cMM4(oMMp a)
        {
            bMM2 = a;
            a.fMqN = this;
        }

        public abstract XElement RFcf();

        /// <summary>
        /// Adds one attribute for each linked node, input first, and skips any node left unset.
        /// </summary>
        protected void GMM8(XElement a)
        {
            if (bMMJ != null)
            {
                XContainer inputTarget;
                inputTarget = a;
                inputTarget.Add(bMMJ.qMqx(lLQ0.ELQe.ULf1(156946)));
            }
            if (bMM2 != null)
            {
                XContainer resultTarget;
                resultTarget = a;
                resultTarget.Add(bMM2.qMqx(lLQ0.ELQe.ULf1(521490)));
            }
        }
    }
}
