/*
 * Event data pairing a tree element with a flag; VT7 raises its item-selected event only when the
 * flag is false.
 */
using System;
using tQX;

namespace VTQ
{
    public class WTA : EventArgs
    {
        readonly ElementBase item;
        readonly bool handled;

        public WTA(ElementBase item, bool handled)
        {
            this.item = item;
            this.handled = handled;
        }

        public ElementBase GhT3() => item;

        public bool ChTK() => handled;
    }
}
