/*
 * Decides whether a target passes a filter built from a list of style Guids. An allow-all flag
 * passes every target. Otherwise the target must pass a capability check and then match the Guid
 * list, which xmRC replaces wholesale.
 */
using System;
using System.Collections.Generic;
using YgM;
using Jr9;
using HxxX;
using Sxxh;
using Wgh;
using RefdNo = axxP.Gxxl;

namespace axx3
{
    public class dxxV : RefdNo
    {
        /// <summary>With allowAll set, every target passes BCyK.</summary>
        public dxxV(bool allowAll)
        {
            imRQ(allowAll);
        }

        public override bool BCyK(Sxxh.ixxc target)
        {
            if (wmRK())
            {
                return true;
            }

            if (!Quaratia.Platform.Controls.CapabilitiesHelper.StyleName(target.Capabilities))
            {
                return false;
            }

            // A list entry equal to nxde.UxdK.nm1D lets every capable target pass.
            if (zgc.WTqi<Guid>(HmRE(), style => style == nxde.UxdK.nm1D))
            {
                return true;
            }

            return zgc.WTqi<Guid>(HmRE(), target.Rmxo);
        }

        public void xmRC(IEnumerable<HxxX.lxxp> styles)
        {
            HmRE().Clear();
            HmRE().Add(zgc.Select<HxxX.lxxp, Guid>(styles, style => style.Id));
        }
    }
}
