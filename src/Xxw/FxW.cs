/*
 * Works out one flag and applies it to both a select list and the ljy0 member, so the two always
 * agree.
 */
using System.Collections.Generic;
using Quaratia.Platform.Controls;
using cwp;
using EH4;
using FHt;
using Gryj;
using Jrkg;
using qreK;
using sWC;
using Vrr4;
using wWE;

namespace Xxw
{
    public class FxW : AwM
    {
        public readonly MWO ljy0;

        #region     == Updat
        
        /// <summary>
        /// The flag is false when StyleName rejects the capabilities or there is no custom style.
        /// It is yYLP() when FnYe accepts the style. Otherwise it is yYLP() combined with F2en over
        /// the new property values.
        /// </summary>
        public void Update(mWT selectList, GroupElement customStyle, 
                    Capabilities capabilities, bHT<List<PropertyValue>> newProps)
        {
            bool flg;
            if (!lrkS.StyleName(capabilities) || customStyle == null)
            {
                var master = ljy0;
                var list = selectList;
                bool can = false;
                flg = can;
                list.qY5v(can);
                master.VYLW(flg);
            }
            else if (sryw.FnYe(customStyle))
            {
                var master = ljy0;
                var list = selectList;
                bool can = yYLP();
                flg = can;
                list.qY5v(can);
                master.VYLW(flg);
            }
            else
            {
                var master = ljy0;
                var list = selectList;
                bool can;
                // newProps is invoked only here, after yYLP() returns true, so the other cases
                // never build the property list.
                if (yYLP())
                {
                    can = jHD.F2en<PropertyValue>(newProps());
                }
                else
                {
                    can = false;
                }
                flg = can;
                list.qY5v(can);
                master.VYLW(flg);
            }
        } 
        
        #endregion
    }
}
