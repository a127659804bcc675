/*
 * Adds a rotation angle to the gradient fill and never reports itself transparent. TLCO and sLCA
 * handle the angle and then hand over to GradientFill, so on load the angle is set at once while
 * the stops wait in the pending list. IsSameAs requires an exactly equal angle and stops that
 * match pair by pair.
 */
using System;
using Basic.Common;

namespace Modules.Breadcrumb
{
    public class LinearGradientFill : GradientFill
    {
        private float angle;

        public float GetAngle()
        {
            return angle;
        }

        public void SetAngle(float a)
        {
            angle = a;
        }

        public LinearGradientFill(cOam.GOad a, Guid b)
            : base(a, b)
        {
        }

        public override bool IsSameAs(Fill a)
        {
            var other = a as LinearGradientFill;
            if (other == null)
            {
                return false;
            }

            if (other.GetAngle() != GetAngle())
            {
                return false;
            }

            // Each stop of this fill is checked against the other fill's stop at the same index.
            // Both bags are sorted by position, so the stops pair off in position order.
            var oldStops = eVaz.mVap.lVD1<GradientStop>(other.GetStops());
            return !eVaz.mVap.yV7Q<GradientStop>(eVaz.mVap.MVkg<GradientStop>(eVaz.mVap.lVD1<GradientStop>(GetStops()), (GradientStop stop, int i) => stop.IsDifferentFrom(oldStops[i])));
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(308726);
            }
        }

        public override bool IsTransparent
        {
            get
            {
                return false;
            }
        }

        public override void TLCO()
        {
            qOR6().COZ3(lLQ0.ELQe.ULf1(424930), YOPF.mOPL.Create(GetAngle()));
            base.TLCO();
        }

        public override void sLCA()
        {
            SetAngle((float)qOR6().rOZE(lLQ0.ELQe.ULf1(424930)));
            base.sLCA();
        }
    }
}
