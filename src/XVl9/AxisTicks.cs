/*
 * Holds a list of axis ticks and filters their values against an optional visible window. Derived
 * classes add ticks through AddTick, callers set the window with SetVisibleRange, and then read
 * the values back through VisibleValues or VisibleMajorValues. A NaN bound leaves that side of the
 * window open.
 */
using System.Collections.Generic;
using System.Linq;

namespace XVl9
{
    public abstract class AxisTicks
    {
        public void SetVisibleRange(double min, double max)
        {
        VisibleMin = min;
        VisibleMax = max;
        }

        public static bool IsInRange(double value, double bound1, double bound2)
        {
        // Ordering the bounds first makes their order irrelevant, so IsInRange(5, 10, 0) is true;
        // both ends are inclusive.
        global::Utilities.Numerics.NumericExtensions.Order(bound1, bound2, out double small, out double big);
        return value >= small && value <= big;
        }
        protected readonly global::Algebra.Polynomial Axis;
        protected List<Tick> Ticks;
        protected AxisTicks(global::Algebra.Polynomial axis)
        {
        // Every bound starts as NaN, which the visible filters treat as no limit until
        // SetVisibleRange is called.
        WorldMin = WorldMax = PhysicalMin = PhysicalMax = VisibleMax = VisibleMin = double.NaN;
        Ticks = new List<Tick>();
        Axis = axis;
        IsReady = false;
        }

        protected virtual void AddTick(double value, int index = 1)
        {
        // Odd indices are major: the default index 1 gives a major tick, while index 2 gives a
        // minor one.
        bool major = (index%2)==1;
        Tick t = new Tick() {Value=value, Index=index, IsMajor=major};
        Ticks.Add(t);
        }

        public bool IsReady;

        public IEnumerable<double> VisibleValues()
        {
        // Bounds are inclusive here, and each filter applies only when its bound is not NaN; the
        // result is a lazy query evaluated when enumerated.
        var visibleData = (!double.IsNaN(VisibleMin) ? Ticks.Where((x) => x.Value >= VisibleMin) : Ticks);
        visibleData = (!double.IsNaN(VisibleMax) ? visibleData.Where((x) => x.Value <= VisibleMax) : visibleData);
        var values = visibleData.Select((x) => x.Value);
        return values;
        }

        public IEnumerable<double> VisibleMajorValues()
        {
        // Unlike VisibleValues, these bounds are exclusive, so a major tick lying exactly on
        // VisibleMin or VisibleMax is left out.
        var visibleData = (!double.IsNaN(VisibleMin) ? Ticks.Where((x) => x.Value > VisibleMin) : Ticks);
        visibleData = (!double.IsNaN(VisibleMax) ? visibleData.Where((x) => x.Value < VisibleMax) : visibleData);
        var values = visibleData.Where((x) => x.IsMajor).Select((x) => x.Value);
        return values;
        }

        protected double WorldMin;

        protected double WorldMax;

        protected double PhysicalMin;

        protected double PhysicalMax;

        protected double VisibleMin;

        protected double VisibleMax;

        protected class Tick
        {
            public double Value;

            public double Coordinate;

            public double Extent;

            internal int Index;

            public bool IsMajor;
        }
    }
}
