using System;
using Quaratia.Platform;

namespace VysV
{
    /// <summary>
    /// A ruler guide's state, taken to add the guide back later (build A's twin of the readable
    /// rYS.RulerGuideInfo). dysM tells a global guide from a page guide.
    /// </summary>
    public partial class Fysc
    {
        private readonly Orientation orientation;
        private readonly bool locked;
        private readonly int value;
        private readonly Guid rulerGuideId;
        private readonly Guid adaptiveViewSetId;
        private readonly Guid viewId;
        private readonly bool isGlobal;

        public Orientation Orientation { get { return orientation; } }

        public bool Locked { get { return locked; } }

        public int Value { get { return value; } }

        public bool dysM()
        {
            return isGlobal;
        }
    }
}
