/*
 * Keeps a snapshot of each style's property values, keyed by style Guid, and later compares live
 * styles against it to mark what changed. kmRD fills the snapshot and clears all change marks.
 * pmRb then records a default-style difference through imRQ and wmRK, and collects the ids of
 * other differing styles in HmRE. BCyK answers per item from those marks, and OmR7 rebuilds a
 * style from its saved values.
 */
using System;
using System.Collections.Generic;
using dxd7;
using nxde;
using sxsw;
using VxDz;
using Wgh;
using Wzu;
using CmB;
using Gxxl = axxP.Gxxl;
using xxAk;
using HxxX;
using Sxxh;
using Quaratia.Platform.Controls;
using Jxxn;
using Xxsz;
using wxDc;
using QxsL;
using yz5;

namespace Oxxk
{
    public class dxxN : Gxxl
    {
        /// <summary>
        /// Saved property values per style id. In this class only kmRD writes them, and a later
        /// style with the same id replaces an earlier one.
        /// </summary>
        private readonly Dictionary<Guid, List<PropertyValue>> props;
        public Dictionary<Guid, List<PropertyValue>> Props
        {
            get
            {
                return props;
            }
        }
        private readonly Dictionary<Guid, zxsn> infos;
        private Dictionary<dxAN, string> typefaceToFullName;
        private Dictionary<dxAN, string> typefaceToCssName;
        private Dictionary<Guid, zxsn> Infos
        {
            get
            {
                return infos;
            }
        }
        private Dictionary<dxAN, string> TypefaceToFullName
        {
            get
            {
                return typefaceToFullName;
            }
            set
            {
                typefaceToFullName = value;
            }
        }
        public Dictionary<dxAN, string> TypefaceToCssName
        {
            get
            {
                return typefaceToCssName;
            }
            private set
            {
                typefaceToCssName = value;
            }
        }
        public dxxN(bool changed = false)
        {
            // The change flag passed in is set before the dictionaries exist, so the snapshot
            // starts empty either way.
            txDm.oWct5B();
            imRQ(changed);
            props = new Dictionary<Guid, List<PropertyValue>>();
            infos = new Dictionary<Guid, zxsn>();
            TypefaceToFullName = new Dictionary<dxAN, string>();
            TypefaceToCssName = new Dictionary<dxAN, string>();
        }
        public bool pmRb(UxdK styles, bool refresh = false)
        {
            // With refresh, the default-style flag is cleared first, so it ends true only if this
            // pass finds a difference; without it, a flag set earlier stays set because the
            // default branch ORs wmRK() in. HmRE is never cleared here, so ids from earlier passes
            // remain.
            if (refresh)
            {
                imRQ(false);
            }
            foreach(var stylePropsVals in Props)
            {
                var newStylePropsVals = stylePropsVals.Value;
                if (stylePropsVals.Key == UxdK.nm1D)
                {
                    imRQ(wmRK() | !zgc.LTqb<PropertyValue>(fxsm.Pmmz(newStylePropsVals), styles.DefaultStyle.SmBq(), false));
                }
                else
                {
                    var style = styles.GetStyle(stylePropsVals.Key, true);
                    // A style missing from styles counts as changed, as does one for which
                    // zgc.LTqb returns false against the snapshot.
                    if (style == null || !zgc.LTqb<PropertyValue>(fxsm.Pmmz(newStylePropsVals), style.SmBq(), false))
                    {
                        HmRE().Add(stylePropsVals.Key);
                    }
                }
            }
            if (wmRK())
            {
                return true;
            }
            return zgc.PTqx<Guid>(HmRE());
        }
        public void kmRD(IEnumerable<lxxp> styles)
        {
            imRQ(false);
            Props.Clear();
            Infos.Clear();
            foreach(var style in styles)
            {
                // Each property is rebuilt as a new PropertyValue from its name and LCyV value
                // rather than the style's own objects being stored.
                Props[style.Id] = zgc.ITqD<PropertyValue>(zgc.Select<PropertyValue, PropertyValue>(style.SmBq(), (prop) => PropertyValue.Create(prop.Name, prop.LCyV(), FxDB.bJku(303076))));
                Infos[style.Id] = new zxsn(style);
            }
            // After a load, both the default flag and the id set are empty, so nothing reads as
            // changed until pmRb runs.
            HmRE().Clear();
        }
        public lxxp OmR7(zxsn info, UxdK styles)
        {
            List<PropertyValue> savedProps = zgc.jT4N(Props, info.Id, null);
            // Without a snapshot for info.Id, there is nothing to rebuild from.
            if (savedProps == null)
            {
                return null;
            }
            else
            {
                // The stored zxsn is preferred; the passed info is used only when that entry is
                // null.
                return styles.Tm1x(savedProps, Infos[info.Id] ?? info);
            }
        }
        public override bool BCyK(ixxc item)
        {
            // Items without the style-name capability never count as changed.
            if (CapabilitiesHelper.StyleName(item.Capabilities))
            {
                // A changed default style marks every style-named item.
                if (wmRK())
                {
                    return true;
                }
                var styleId = item.tmx8();
                if (!nxxf.Fm3h(styleId))
                {
                    return false;
                }
                if (HmRE().Contains(styleId.Value))
                {
                    return true;
                }
                else
                {
                    // An id counts as changed if pmRb flagged it or it has no snapshot, such as
                    // one not among the styles given to kmRD.
                    return !Props.ContainsKey(styleId.Value);
                }
            }
            else 
            {
                return false;
            }
        }
        private static kmo ToJson(IEnumerable<PropertyValue> styleProps, object info, object context)
        {
            // context must be an ezq and info a kxsj; other non-null types make these casts throw
            // InvalidCastException.
            var ctx = (ezq)context;
            kmo d = new kmo();
            d.Add(FxDB.bJku(408502), (kxsj)info);
            // Each property is serialized through Build with the same context and gathered into
            // one Azg.
            d.Add(FxDB.bJku(408514), new Azg(zgc.Select<PropertyValue, kmo>(styleProps, (prop) => prop.Build(ctx))));
            return d;
        }
    }
}
