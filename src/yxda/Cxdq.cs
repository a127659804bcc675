using System.Diagnostics;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using DalvoBex;
using CmB;
using fXY;
using KNC;
using uUy = global::MelsaVan.StringExtensions;
using QxsL;
using wxDc;
using Wzu;

namespace yxda
{
    /// <summary>
    /// The debugger shows each instance through ToString, which lists name, value, overridden and
    /// determinate flags.
    /// </summary>
    [DebuggerDisplay("{ToString()}")]
    public class Cxdq<T> : dxd7.PropertyValue
    {
        private T currentValue;

        protected Cxdq()
        {
        }

        internal Cxdq(T value, PName name, bool overridden = true)
        {
            this.Name = name;
            this.Value = value;
            this.Overridden = overridden;
        }

        public T Value
        {
            get => this.currentValue;
            set
            {
                // Equal values are ignored so OnChanged only runs when the stored value actually
                // changes.
                if (!object.Equals((object) this.currentValue, (object) value))
                {
                    this.currentValue = value;
                    this.OnChanged();
                }
            }
        }

        private void ApplyValue(T newValue)
        {
            // Unless busy (an edit request is being raised) the incoming value is dropped; while
            // busy the value is stored without calling OnChanged.
            if (this.busy)
            {
                if (!object.Equals((object) this.currentValue, (object) newValue))
                    this.currentValue = newValue;
            }
        }

        public override void dCyw(object value) => this.ApplyValue((T) value);

        public override object LCyV() => (object) this.Value;

        protected override void sCy7(object value) => this.Value = (T) value;

        public void jm3n(T value)
        {
            // While the value is mixed, an equal value is still written and OnChanged still runs;
            // the mixed flag is cleared directly (no change event of its own).
            if (!this.indeterminate)
            {
                if (object.Equals((object) this.currentValue, (object) value))
                    return;
            }
            this.indeterminate = false;
            this.currentValue = value;
            this.OnChanged();
        }

        public void im3Y(T value)
        {
            // The equality shortcut applies only once the setting is overridden, so the first call
            // always stores and calls OnChanged; the overridden flag is set directly.
            if (this.overridden && object.Equals((object) this.currentValue, (object) value))
                return;
            this.overridden = true;
            this.currentValue = value;
            this.OnChanged();
        }

        public override kmo Build(ezq context)
        {
            kmo kmo = new kmo();
            // The header entry records the name, whether the value is determinate, and the
            // overridden flag.
            kmo.Add(FxDB.bJku(408606), (kxsj) iNT.iTDD(this.Name, !this.Indeterminate, this.Overridden));
            kmo.Add(FxDB.bJku(90226), LxHj.BmQ5<T>(this.Value, context, this.Name));
            return kmo;
        }

        public override void HCyT(kxsj data, SXF version) => this.Value = LxHj.DmQS<T>(data, version);

        /// <summary>
        /// Reads back what Build writes: the packed key (determinate and overridden flags) and the
        /// value. The flags are set directly, so loading raises no change event.
        /// </summary>
        protected void cm3c(PName name, kmo propDict, SXF version)
        {
            this.Name = name;
            int key = (int) propDict.Vszu(FxDB.bJku(408606));
            this.indeterminate = (key & int.MinValue) == 0;
            this.overridden = (key & (1 << 30)) != 0;
            this.HCyT(propDict.Vszu(FxDB.bJku(90226)), version);
        }

        public static Cxdq<T> Load(PName name, kmo propDict, SXF version)
        {
            Cxdq<T> cxdq = new Cxdq<T>();
            cxdq.cm3c(name, propDict, version);
            return cxdq;
        }

        /// <summary>
        /// A mixed value is reported as null rather than the last stored value.
        /// </summary>
        public override object xCyo() => this.Indeterminate ? (object) null : (object) this.Value;

        public override void XCyj(object value)
        {
            // Any incoming value marks the setting overridden, null included, and null also marks
            // it mixed.
            this.Overridden = true;
            if (value == null)
            {
                this.Indeterminate = true;
            }
            else
                this.jm3n((T) value);
        }

        public override object MCyp() => this.Indeterminate ? (object) null : (object) this.Value;

        public override void UCyC(object value)
        {
            // Unlike XCyj, this leaves the overridden flag untouched.
            if (value == null)
            {
                this.Indeterminate = true;
            }
            else
            {
                this.jm3n((T) value);
            }
        }

        public override bool IsSupported(Capabilities capabilities) => Quaratia.Platform.Controls.CapabilitiesHelper.SupportsProperty(capabilities, this.Name, (object) this.Value);

        public override string ToString() => string.Format(FxDB.bJku(408918), (object) this.Name, (object) this.Value, (object) uUy.ToText(this.Overridden), (object) uUy.ToText(!this.Indeterminate));
    }
}
