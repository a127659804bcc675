/*
 * Carries a tree text run and an adaptive flag as event data; both are fixed in the constructor
 * and exposed read-only.
 */
using System;

namespace Quaratia
{
    public class FireEventsEventArgs : EventArgs
    {
        private readonly TreeTextRun _type;
        private readonly bool _isAdaptive;

        public FireEventsEventArgs(TreeTextRun type, bool isAdaptive)
        {
            this._type = type;
            this._isAdaptive = isAdaptive;
        }

        public TreeTextRun Type
        {
            get { return _type; }
        }

        public bool IsAdaptive
        {
            get { return _isAdaptive; }
        }
    }
}
