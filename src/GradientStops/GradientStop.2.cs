/*
 * Represents one gradient stop with a position and a color. The position is stored truncated to
 * two decimals. Both values are written to the object's stored values on commit, and stops are
 * compared at that same two-decimal precision.
 */
using System;
using System.Security.Cryptography;
using MryA;
using SzW;

namespace GradientStops
{
    public class GradientStop : pryg
    {
        float position = 0;
        public float GetPosition()
        {
            return position;
        }
        public void SetPosition(float value)
        {
            if (value != 0)
            {
                // Truncates toward zero to hundredths: 0.456 gives (int)45.6 = 45, then 0.45, and
                // -0.456 gives -0.45.
                position = (int)(value * 100) / 100.0F;
            }
            else
            {
                position = 0;
            }
        }

        XrKJ.WrKo color;
        public XrKJ.WrKo GetColor()
        {
            return color;
        }
        public void SetColor(XrKJ.WrKo value)
        {
            color = value;
        }

        #region Constructors

        public GradientStop(rz2 parent) : base(parent)
        {
        }

        public GradientStop(rz2 parent, Guid id) : base(parent, id)
        {
        }

        #endregion

        public override void CommitObjectData()
        {
            Fngw().SetValue(fraD.xraI.qESJ(219046), Dry3.BryG.Create(GetPosition()));
            Fngw().SetValue(fraD.xraI.qESJ(270878), Dry3.BryG.Create(GetColor().VnQg()));
        }

        public bool IsSameAs(GradientStop other)
        {
            if (other == null) return false;

            // Positions match when their truncated hundredths match, so 0.451 and 0.459 count as
            // equal.
            if ((int)(GetPosition() * 100) != (int)(other.GetPosition() * 100))
                return false;

            // Colors are compared through the value VnQg returns, which is the same value
            // CommitObjectData stores.
            if (GetColor().VnQg() != other.GetColor().VnQg()) return false;

            return true;
        }

        public bool DiffersFrom(GradientStop other)
        {
            return !IsSameAs(other);
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(300588); }
        }
    }
}
