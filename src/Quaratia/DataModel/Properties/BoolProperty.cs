/*
 * Presents a BoolOverride-valued data property as a plain boolean, converting through nI9b.oI9j in
 * both directions, and loads saved instances along a path that depends on the stored version.
 */
using System.Runtime.CompilerServices;
using Quaratia.Constants;

namespace Quaratia.DataModel.Properties
{
    public partial class BoolProperty : DataProperty<BoolOverride>
    {
        private BoolProperty()
        {
        }

        internal BoolProperty(BoolOverride value, PName name, bool overridden = true)
            : base(value, name, overridden)
        {
        }

        [SpecialName]
        public bool GetIsTrue()
        {
            return nI9b.oI9j.True(Value);
        }

        [SpecialName]
        public void SetIsTrue(bool a)
        {
            Value = nI9b.oI9j.VIHq(a);
        }

        public bool Placed
        {
            get { return nI9b.oI9j.True(Value); }
        }

        public static BoolProperty Load(PName name, object dict, object version)
        {
            // Data saved before version xIFu.xIFS.aIsq is handed to EAUW; newer data fills a fresh
            // instance through NAUE.
            if ((tV0a.TV0l)version < xIFu.xIFS.aIsq) return EAUW(dict, version);
            var r = new BoolProperty();
            r.NAUE(name, (qOZB.iOZi)dict, (tV0a.TV0l)version);
            return r;
        }
    }
}
