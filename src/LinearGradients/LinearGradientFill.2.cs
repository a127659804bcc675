/*
 * A gradient fill that adds an angle to the inherited stops. Equality compares type, angle and
 * stops pair by pair. Loading reads the angle before the base class buffers the stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GradientStops;
using Fills;
using GradientFills;
using Streams;
using SzW;

namespace LinearGradients
{
    public class LinearGradientFill : GradientFillBase
    {
        float angle;
        public float GetAngle()
        {
            return angle;
        }
        public void SetAngle(float value)
        {
            angle = value;
        }

        public LinearGradientFill(rz2 parent, Guid id)
            : base(parent, id)
        {
        }

        public override bool IsSameAs(FillBase k)
        {
            LinearGradientFill other = k as LinearGradientFill;
            if (other == null)
                return false;

            // Angles must match exactly as floats, with no tolerance.
            if (other.GetAngle() != this.GetAngle())
                return false;

            List<GradientStop> oldStops = other.GetStops().ToList<GradientStop>();
            if (oldStops.Count != this.GetStops().Count())
                return false;

            // Stops are paired by enumeration index, and both lists are in position order. Two
            // empty stop lists with equal angles count as the same.
            return !this.GetStops().Select((stop, i) => stop.DiffersFrom(oldStops[i])).Any(yn => yn != false);
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(300644); }
        }

        public override bool IsTransparent => false;

        public override void LoadObjectData()
        {
            SetAngle((float)Fngw().GetValue(fraD.xraI.qESJ(414032)));
            
            base.LoadObjectData();
        }
    }
}
