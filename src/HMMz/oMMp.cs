/*
 * Named node shared by steps; records which step reads it and which step writes it.
 */
using System.Xml.Linq;
using dMMP;

namespace HMMz
{
    public class oMMp
    {
        internal string xMqr;

        internal AMM6 uMqg;

        internal AMM6 fMqN;

        internal XAttribute qMqx(string a)
        {
            return new XAttribute(a, xMqr);
        }
    }
}
