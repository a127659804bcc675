/*
 * Holds one named, typed value along with its Overridden and Indeterminate flags. Untyped object
 * accessors cast to TValue and pass through to Value, ForceValue or a guarded direct write. Writes
 * that change the value call XA1n, except the GAUy-gated path. Serialization builds a dictionary
 * with a name/flags entry and a value entry, and Load rebuilds an instance from such a dictionary.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.Platform.Controls;

namespace Quaratia.DataModel.Properties
{
    [DebuggerDisplay("{ToString()}")]
    public partial class DataProperty<TValue> : tA1v.lA1f
    {
        /// <summary>
        /// Backing store for Value; ApplyValueIfOverridden writes here without calling XA1n.
        /// </summary>
        private TValue currentValue;

        protected DataProperty()
        {
        }

        internal DataProperty(TValue value, PName name, bool overridden = true)
        {
            // Name is assigned before Value, so an XA1n call from the setter already sees it.
            Name = name;
            Value = value;
            Overridden = overridden;
        }

        public TValue Value
        {
            get { return currentValue; }
            set
            {
                // object.Equals treats two nulls as equal, so a repeated value leaves state
                // unchanged and skips XA1n.
                if (!object.Equals(currentValue, value))
                {
                    currentValue = value;
                    XA1n();
                }
            }
        }

        private void ApplyValueIfOverridden(TValue newValue) {
            // The value is written only while GAUy is true, and XA1n is not called on this path.
            if (GAUy && !object.Equals(currentValue, newValue))
            {
                currentValue = newValue;
            }
        }

        public override void xFgU(object aAUW)

      {
          // An argument that is not a TValue makes this cast throw.
          ApplyValueIfOverridden((TValue)aAUW);
      }


        [SpecialName]
        public override object SFgy()
      {
          return Value;
      }

        [SpecialName]
        protected override void AFg1(object yAUE)

      {
          Value = (TValue)yAUE;
      }

        [SpecialName]
        public void ForceValue(TValue newValue)
        {
            // While KAUO is true the write and XA1n happen even for an equal value; clearing KAUO
            // makes a repeat with the same value a no-op.
            if (KAUO || !object.Equals(currentValue, newValue))
            {
                KAUO = false;
                currentValue = newValue;
                XA1n();
            }
        }

        [SpecialName]
        public void SetValueAndFlag(TValue newValue)
        {

                // The first call always writes and sets kAUA; later calls write only when the
                // value differs.
                if (!kAUA || !object.Equals(currentValue, newValue))
                {
                    kAUA = true;
                    currentValue = newValue;
                    XA1n();
                }

        }

        public override qOZB.iOZi mFgA(hOS0.ProjectObjectReference context)
{
            qOZB.iOZi oAUF = new qOZB.iOZi();
            // The first entry packs Name with the defined flag (not Indeterminate) and Overridden;
            // the second holds Value converted using context.
            oAUF.Add(lLQ0.ELQe.ULf1(419426), (jO6I.xO6V)nI9b.oI9j.cI9B(Name, !Indeterminate, Overridden));

            oAUF.Add(lLQ0.ELQe.ULf1(89310), DAqb.rAqj.mAq3<TValue>(Value, context, Name));
            return oAUF;
        }

        public override void VFgM(jO6I.xO6V dAUf, tV0a.TV0l nAUj) {
            Value = DAqb.rAqj.WAqQ<TValue>(dAUf, nAUj);
        }

        public static DataProperty<TValue> Load(PName name, qOZB.iOZi propDict, tV0a.TV0l version)
        {
            var r = new DataProperty<TValue>();
            // The protected constructor leaves Name and the flags unset, so NAUE must fill them
            // from propDict.
            r.NAUE(name, propDict, version);
            return r;
        }

        [SpecialName]
        public override object QFgN()
        {
            // Indeterminate reads as null, the same as a stored null Value.
            if (Indeterminate) return null;
            return Value;
        }

        [SpecialName]
        public override void wFgc(object vAUO)
      {
          // Overridden is set even for null; null marks Indeterminate and leaves Value as it was.
          Overridden = true;
          if (vAUO != null)
          {
              ForceValue((TValue)vAUO);
          }
          else
          {
              Indeterminate = true;
          }
      }

        [SpecialName]
        public override object dFgV()
      {
          if (Indeterminate) return null;
          return Value;
      }

        [SpecialName]
        public override void sFgI(object fAUF)
        {
            // Same as wFgc except Overridden is left unchanged.
            if (fAUF != null)
            {
                ForceValue((TValue)fAUF);
            }
            else
            {
                Indeterminate = true;
            }

        }

        public override bool jFgO(Capabilities VAUl)
      {
          return StyleSupport.CapabilityExtensions.SupportsProperty(VAUl, Name, Value);
      }

        public override string ToString()
        {
            return string.Format(lLQ0.ELQe.ULf1(419738), new object[] { Name, Value, EVXj.StringExtensions.ToFlagText(Overridden), EVXj.StringExtensions.ToFlagText(!Indeterminate) });
        }
    }
}
