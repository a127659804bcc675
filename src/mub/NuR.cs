/*
 * Field editor whose input control is a J0x.m0s set to RegularDoubleTall, with cvrs(true) and
 * OvrJ(10); everything else comes from duG.
 */
using Quaratia.Platform;
using GnV;
using luT;

namespace mub
{
    public class NuR : duG
    {
        public NuR(string name) : base(name)
        {
            VxDz.txDm.oWct5B();
        }
       
        protected override JnP qCDx()
        {
            J0x.m0s editor = new J0x.m0s();
            editor.dvrT(Quaratia.Platform.ControlSize.RegularDoubleTall);
            editor.cvrs(true);
            editor.OvrJ(1.0E+01);
            return editor;
        }
    }
}
