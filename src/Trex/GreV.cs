using System;
using System.Diagnostics;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.RP.Publish;
using dryh;
using ElI;
using hUM;
using Jrkg;
using nzb;
using StyleProperties;
using Platform.Versioning;

namespace Trex
{
    /// <summary>
    /// One style setting holding a value of type T. The debugger shows each instance through
    /// ToString, which lists name, value, overridden and determinate flags.
    /// </summary>
    [DebuggerDisplay("{ToString()}")]
    public class GreV<T> : TypedPropertyValue
    {
        private T currentValue;

        protected GreV()
        {
        }

        internal GreV(T value, PName name, bool overridden = true)
        {
            Name = name;
            Value = value;
            Overridden = overridden;
        }

        /// <summary>
        /// Hides the base's object Value; the base reads and writes it through GetBoxedValue and
        /// SetBoxedValue.
        /// </summary>
        public new T Value
        {
            get { return currentValue; }
            set
            {
                // Equal values are ignored, so Changed is raised only when the stored value
                // actually changes.
                if (!object.Equals(currentValue, value))
                {
                    currentValue = value;
                    OnChanged();
                }
            }
        }

        protected override Object GetBoxedValue()
        {
            return Value;
        }

        protected override void SetBoxedValue(Object value)
        {
            Value = (T) value;
        }

        /// <summary>
        /// Stores the value only while a change request is running, and then without raising
        /// Changed. Outside a change request the value is dropped.
        /// </summary>
        public override void Assign(Object value)
        {
            T newValue;
            newValue = (T) value;
            if (requestingChange && !object.Equals(currentValue, newValue))
            {
                currentValue = newValue;
            }
        }

        /// <summary>
        /// Writes the value and raises Changed. While the setting is mixed, an equal value is
        /// still written and Changed still raised, and the mixed flag is cleared (directly, so no
        /// second Changed comes from it).
        /// </summary>
        public void znyc(T value)
        {
            if (!indeterminate && object.Equals(currentValue, value))
            {
                return;
            }
            indeterminate = false;
            currentValue = value;
            OnChanged();
        }

        /// <summary>
        /// The name entry packs the name with the determinate flag (the inverse of Indeterminate)
        /// and the overridden flag, so a mixed state survives a save and load.
        /// </summary>
        public override PersistMap CreateView(TzV source)
        {
            PersistMap map;
            map = new PersistMap();
            map.Add(fraD.xraI.qESJ(408528), (Vryk) Name.ToKey(!Indeterminate, Overridden));
            map.Add(fraD.xraI.qESJ(89838), DocSerializer.toDynamicValue<T>(Value, source, Name));
            return map;
        }

        public override void ApplyTo(Vryk target, VersionNumber context)
        {
            Value = DocSerializer.toTarget<T>(target, context);
        }

        /// <summary>
        /// A mixed value is reported as null rather than the last stored value. Setting it counts
        /// as an override, null included; a null only marks the setting mixed and keeps Value.
        /// </summary>
        public override Object BaseValue
        {
            get
            {
                if (Indeterminate)
                {
                    return null;
                }
                return Value;
            }
            set
            {
                Overridden = true;
                if (value == null)
                {
                    Indeterminate = true;
                    return;
                }
                znyc((T) value);
            }
        }

        /// <summary>
        /// Sets BaseValue: marks the setting overridden, and a null marks it mixed while keeping
        /// Value (A: DataProperty.wFgc, the setter of the same property).
        /// </summary>
        public void dF5P(Object value)
        {
            BaseValue = value;
        }

        /// <summary>
        /// Like BaseValue, but setting it leaves the overridden flag untouched.
        /// </summary>
        public override Object StoredValue
        {
            get
            {
                if (Indeterminate)
                {
                    return null;
                }
                return Value;
            }
            set
            {
                if (value == null)
                {
                    Indeterminate = true;
                    return;
                }
                znyc((T) value);
            }
        }

        public override Boolean IsSupported(Capabilities capabilities)
        {
            return lrkS.ycmc(capabilities, Name, Value);
        }

        public override string ToString()
        {
            return String.Format(fraD.xraI.qESJ(408840), Name, Value, Overridden.T2qC(), (!Indeterminate).T2qC());
        }
    }
}
