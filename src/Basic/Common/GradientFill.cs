/*
 * Keeps a fill's gradient stops in a bag sorted by position and moves them through a two-step
 * load. TLCO writes the sorted stops as object references. sLCA reads those references into
 * pendingStops without touching the live bag, and the stops join the bag only when
 * ApplyPendingStops or yLCi runs. Both of those add to the stops already present, so to get only
 * the loaded stops the bag must be empty first.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;

namespace Basic.Common
{
    public abstract class GradientFill : Fill
    {
        /// <summary>
        /// The comparer looks only at position, and a bag keeps equal items, so adding two stops at
        /// 0.5 leaves two entries.
        /// </summary>
        private readonly OrderedBag<GradientStop> stops;

        private readonly List<GradientStop> pendingStops;

        protected GradientFill(cOam.GOad a)
            : base(a)
        {
            stops = new OrderedBag<GradientStop>((GradientStop x, GradientStop y) => x.GetPosition().CompareTo(y.GetPosition()));
            pendingStops = new List<GradientStop>();
        }

        protected GradientFill(cOam.GOad a, Guid b)
            : base(a, b)
        {
            stops = new OrderedBag<GradientStop>((GradientStop x, GradientStop y) => x.GetPosition().CompareTo(y.GetPosition()));
            pendingStops = new List<GradientStop>();
        }

        public void AddStop(GradientStop a)
        {
            stops.Add(a);
        }

        public IEnumerable<GradientStop> GetStops()
        {
            // Returns the bag itself rather than a snapshot, so the caller sees stops added later.
            return stops;
        }

        public void SetStops(IEnumerable<GradientStop> a)
        {
            // Clearing first makes this a replacement, whereas AddStop and ApplyPendingStops
            // append.
            stops.Clear();
            stops.AddMany(a);
        }

        /// <summary>Writes the stops, in sorted order, as references under the key sLCA reads.</summary>
        public override void TLCO()
        {
            var storedStops = new ValueModel.ValueList();
            qOR6().COZ3(lLQ0.ELQe.ULf1(291632), storedStops);
            foreach (GradientStop stop in stops)
            {
                storedStops.Append(new QOuy.InternalObjectReference(stop));
            }
        }

        public override void sLCA()
        {
            var storedStops = (ValueModel.ValueList)qOR6().rOZE(lLQ0.ELQe.ULf1(291632));
            // Only the pending list is reset here; the live bag keeps its stops until the pending
            // ones are applied.
            pendingStops.Clear();
            foreach (QOuy.InternalObjectReference current in storedStops)
            {
                pendingStops.Add((GradientStop)current.GetBlob());
            }
        }

        public void ApplyPendingStops()
        {
            foreach (var stop in pendingStops)
            {
                AddStop(stop);
            }

            pendingStops.Clear();
        }

        protected override void yLCi()
        {
            foreach (var stop in pendingStops)
            {
                AddStop(stop);
            }

            pendingStops.Clear();
            // Pending stops are merged and cleared before the base step runs.
            base.yLCi();
        }
    }
}
