/*
 * Holds one color and uses it everywhere: pFWS wraps it in a drawing object, Equals compares it,
 * VFW5 returns it and vFWQ scales its alpha. IFWV exports it as a key-value dictionary with no
 * separate definition element.
 */
using GrVi;
using System.Xml.Linq;
using System.Collections.Generic;
using hUM;
using MrSQ;
using Mrn8;
using XrKJ;
using MathUtilities;
using zrxP;
namespace ArSa
{
    public class PrSZ : brSm
    {
        public WrKo dcim;
        public override drVX pFWS(Erx4 context) { return new Xrna(dcim); }
        public PrSZ (WrKo color) { dcim = color; }
        public override bool Equals(object obj)
        {
            PrSZ other = obj as PrSZ; if ((other != null)) { return dcim == other.dcim; } return false;
        }
        public override WrKo VFW5() { return dcim; }
        internal override void vFWQ (double factor)
        {
            dcim = kci5(factor, dcim);
        }
        internal override Dictionary<string, string> IFWV(bool primary, out XElement definition)
        {
            // The primary flag swaps which key gets the color and which gets the none value. An
            // opacity entry is added only when the alpha differs from 1 by more than 1e-05.
            string colorKey, opacityKey, noneKey; if ((primary)) { colorKey = fraD.xraI.qESJ(532500); opacityKey = fraD.xraI.qESJ(532516); noneKey = fraD.xraI.qESJ(270808); } else { colorKey = fraD.xraI.qESJ(270808); opacityKey = fraD.xraI.qESJ(403960); noneKey = fraD.xraI.qESJ(532500); } Dictionary<string, string> result = new Dictionary<string, string>() { { colorKey, dcim.anQS() }, { noneKey, fraD.xraI.qESJ(271030) } }; if ((!(MathExtensions.IsOne(dcim.tnQW(), 1e-05)))) { result[opacityKey] = aUs.f2Y2(dcim.tnQW()); } definition = null; return result;
        }
    }
}
