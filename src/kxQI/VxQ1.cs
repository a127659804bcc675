/*
 * An abstract path shape in which subclasses turn a rectangle into Bézier points through XCxi.
 * tmXX picks that rectangle, optionally widened for the stroke, and passes the points through
 * AmrY's tWaI when AmrY is not null.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using CxA6;
using FxQy;

namespace kxQI
{
	public abstract partial class VxQ1 : CPathDataCommon
	{
        protected abstract IEnumerable<lxAZ> XCxi(gxqi.Qxqy r);

        public IEnumerable<lxAZ> tmXX(bool includeStroke = true)
        {
            var r = this.rmpw;
            if(includeStroke)
            {
                // Centered adds half the stroke width and Outwards adds all of it, e.g. WmpP 4
                // widens by 2 or 4. Any other alignment, or includeStroke false, uses rmpw
                // unchanged.
                switch(this.vmpl)
                {
                    case StrokeAlignment.Centered:
                        r = this.rmpw + this.WmpP*0.5;
                        break;
                    case StrokeAlignment.Outwards:
                        r = this.rmpw + this.WmpP;
                        break;
                    default:
                        break;
                }
            }
            var enumerable = this.XCxi(r);
            if(this.AmrY() != null)
            {
                var emrp = this.AmrY().tWaI(enumerable);
                return emrp;
            }
            return enumerable;
        }
    }
}
