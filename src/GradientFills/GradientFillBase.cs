/*
 * Keeps a fill's gradient stops in a collection ordered by stop position, so enumerating them
 * yields stops from lowest to highest position. Loading runs in two phases: LoadObjectData reads
 * stops from the object's stored values into a separate buffer. The stops join the ordered
 * collection only when OnLoadComplete or ApplyLoadedStops runs.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;
using MryA;
using SzW;
using Fills;
using GradientStops;
using Streams;

namespace GradientFills
{
    public abstract class GradientFillBase : FillBase
    {
        /// <summary>
        /// This is a bag rather than a set, so two stops at the same position are both kept, since
        /// ties compare as equal.
        /// </summary>
        readonly OrderedBag<GradientStop> stops = new OrderedBag<GradientStop>((x, y) => x.GetPosition().CompareTo(y.GetPosition()));
        readonly List<GradientStop> loadedStops = new List<GradientStop>();

        protected GradientFillBase(rz2 parent) : base(parent)
        {
        }

        protected GradientFillBase(rz2 parent, Guid id)
            : base(parent, id)
        {
        }

        public void AddStop(GradientStop stop)
        {
            stops.Add(stop);
        }

        public IEnumerable<GradientStop> GetStops()
        {
            return stops;
        }

        public void SetStops(IEnumerable<GradientStop> value) 
        {
            stops.Clear();
            stops.AddMany(value);
        }

        public override void LoadObjectData()
        {
            LzU.lzJ cachedStops = (LzU.lzJ)Fngw().GetValue(fraD.xraI.qESJ(285440));
            // Clearing first means a repeated load replaces the buffer instead of appending to it.
            loadedStops.Clear();

            foreach (uzg.SzS currentStop in cachedStops)
            {                
                loadedStops.Add((GradientStop)currentStop.cFVa());
            }
        }

        public void ApplyLoadedStops()
        {
            foreach (GradientStop curStop in loadedStops)
            {
                AddStop(curStop);
            }
            loadedStops.Clear();
        }

        protected override void OnLoadComplete()
        {
            foreach (GradientStop curStop in loadedStops)
            {
                AddStop(curStop);
            }
            // Either this method or ApplyLoadedStops empties the buffer, so running both still
            // adds each loaded stop only once.
            loadedStops.Clear();
            base.OnLoadComplete();
        }
    }
}
