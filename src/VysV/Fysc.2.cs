using System;
using Quaratia.Platform;

namespace VysV
{
    public partial class Fysc
    {
        public Fysc(Guid rulerGuideId, iOnT.AdaptiveViewSet viewSet, COnD.eOn7 view, Orientation orientation, int value, bool locked, bool isGlobal)
        {
            this.rulerGuideId = rulerGuideId;
            // A null view set gives Guid.Empty and a null view eOn7.bOeu, a RulerGuide's own
            // defaults, so a snapshot without a view round-trips.
            adaptiveViewSetId = cOvH.nOv9.eOvb(viewSet);
            viewId = cOvH.nOv9.jOvj(view);
            this.orientation = orientation;
            this.value = value;
            this.locked = locked;
            this.isGlobal = isGlobal;
        }
    }
}
