using System;
using System.Collections.Generic;

namespace uv8
{
    /// <summary>
    /// Event data that carries a sequence of items, such as the properties that changed or the
    /// objects a collection lost. Build A's twin is QuaratiaRP.Shapes.TooltipEventArgs.
    /// </summary>
    public class Tvu<T> : EventArgs
    {
        private readonly IEnumerable<T> items;

        /// <summary>
        /// The sequence is stored without copying or a null check, so later changes to the source
        /// show through here.
        /// </summary>
        public Tvu(IEnumerable<T> items)
        {
            VxDz.txDm.oWct5B();
            this.items = items;
        }

        public Tvu(params T[] items)
            : this((IEnumerable<T>)items)
        {
        }

        /// <summary>
        /// The items the event is about.
        /// </summary>
        public IEnumerable<T> TvPH()
        {
            return items;
        }

        /// <summary>
        /// Whether the items include the element.
        /// </summary>
        public bool FvP9(T element)
        {
            return Wgh.zgc.zT4Q<T>(items, element);
        }

        /// <summary>
        /// Emptiness is checked on the sequence as an object, so a null sequence is passed straight
        /// to that check.
        /// </summary>
        public bool IsEmpty()
        {
            return Wgh.zgc.IsEmpty((object)items);
        }
    }
}
