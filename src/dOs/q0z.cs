using Eff;
using Quaratia.Platform;
using VxDz;
using y0m;

namespace dOs
{
    /// <summary>
    /// Image picker of build C: an image box with a clear button and a pick button beside it; the
    /// owner lays both out and wires them. Info is the popup the picker sits in, if any. Build A's
    /// twin is <c>FUkl.dUkK</c>.
    /// </summary>
    public class q0z
    {
        public v0w Qsmn;

        public wfO OsmU;

        private nfA.afH info;

        public nfA.afH Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
            }
        }

        // The pick button's label (wide or short, by the argument) is a hidden string and is not
        // set here.
        public q0z(bool a)
        {
            txDm.oWct5B();
            Qsmn = new v0w();
            Qsmn.zssn(true);
            Qsmn.Wsmt(true);
            Qsmn.Wsmy(AxDashStyle.Dash);
            Qsmn.Ass6(true);
            OsmU = new wfO();
        }
    }
}
