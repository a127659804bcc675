/*
 * Holds one gradient stop: a position kept to two decimal places and a colour. Every set truncates
 * the position toward zero, including the set that sLCA makes on load. IsSameAs compares positions
 * at that same hundredths precision together with the colour's packed TAB8 value. TLCO and sLCA
 * store and restore the two values under separate keys.
 */
using System;

namespace Basic.Common
{
    public class GradientStop : wORE.RORG
    {
        private float position;

        private KABK.fABu color;

        public float GetPosition()
        {
            return position;
        }

        public void SetPosition(float a)
        {
            if (a == 0f)
            {
                position = 0f;
                return;
            }

            // This truncates rather than rounds: 0.456 gives (int)45.6 = 45, so 0.45, and -0.456
            // gives -0.45.
            position = (int)(a * 100f) / 100f;
        }

        public KABK.fABu GetColor()
        {
            return color;
        }

        public void SetColor(KABK.fABu a)
        {
            color = a;
        }

        public GradientStop(cOam.GOad a)
            : base(a)
        {
        }

        public GradientStop(cOam.GOad a, Guid b)
            : base(a, b)
        {
        }

        public override void TLCO()
        {
            qOR6().COZ3(lLQ0.ELQe.ULf1(224698), YOPF.mOPL.Create(GetPosition()));
            qOR6().COZ3(lLQ0.ELQe.ULf1(277688), YOPF.mOPL.Create(GetColor().TAB8()));
        }

        /// <summary>Reads back what TLCO wrote: the position and the colour as its packed value.</summary>
        public override void sLCA()
        {
            SetPosition((float)qOR6().rOZE(lLQ0.ELQe.ULf1(224698)));
            SetColor(KABK.fABu.wAB5((int)qOR6().rOZE(lLQ0.ELQe.ULf1(277688))));
        }

        public bool IsSameAs(GradientStop a)
        {
            if (a == null)
            {
                return false;
            }

            var b = GetColor();
            var tab = b.TAB8();
            b = a.GetColor();
            // Two colours count as equal when their packed values match, and the position check
            // runs only after that.
            if (tab != b.TAB8())
            {
                return false;
            }

            // Both sides are truncated to hundredths, so 0.451 and 0.459 count as the same
            // position (45 == 45).
            return (int)(GetPosition() * 100f) == (int)(a.GetPosition() * 100f);
        }

        public bool IsDifferentFrom(GradientStop a)
        {
            return !IsSameAs(a);
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(308670);
            }
        }
    }
}
