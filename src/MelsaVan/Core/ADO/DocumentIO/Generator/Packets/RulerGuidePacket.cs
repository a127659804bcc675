/*
 * Holds a read-only snapshot of one ruler guide: its id, orientation, position, lock and shared
 * flags, and the ids of the adaptive view set and view it belongs to. The constructor turns the
 * view set and view objects into ids once, so the packet keeps no reference to either object. The
 * RulerGuide constructor that takes a packet copies these values into a new guide.
 */
using System;
using Quaratia.Platform;
using COnD;
using dLvA;
using iOnT;

namespace MelsaVan.Core.ADO.DocumentIO.Generator.Packets
{
    public class RulerGuidePacket
    {
        private readonly Orientation orientation;

        private readonly bool locked;

        /// <summary>
        /// Guide position, exposed as Value; it is stored as given, with no range check.
        /// </summary>
        private readonly int guideValue;

        private readonly Guid rulerGuideId;

        /// <summary>
        /// Holds Guid.Empty when the constructor receives a null view set.
        /// </summary>
        private readonly Guid adaptiveViewSetId;

        /// <summary>
        /// Holds eOn7.bOeu, not Guid.Empty, when the constructor receives a null view.
        /// </summary>
        private readonly Guid viewId;

        private readonly bool isShared;

        public Orientation Orientation
        {
            get
            {
                return orientation;
            }
        }

        public bool Locked
        {
            get
            {
                return locked;
            }
        }

        public int Value
        {
            get
            {
                return guideValue;
            }
        }

        public Guid RulerGuideId
        {
            get
            {
                return rulerGuideId;
            }
        }

        public Guid AdaptiveViewSetId
        {
            get
            {
                return adaptiveViewSetId;
            }
        }

        public Guid ViewId
        {
            get
            {
                return viewId;
            }
        }

        public bool IsShared
        {
            get
            {
                return isShared;
            }
        }

        public RulerGuidePacket(Guid guideId, AdaptiveViewSet viewSet, eOn7 view, Orientation guideOrientation, int position, bool isLocked, bool shared)
        {
            DLvO.MTTr();
            rulerGuideId = guideId;
            Guid setId;
            // A null view set does not throw; it becomes Guid.Empty, so a packet can describe a
            // guide that has no view set.
            if (viewSet != null)
            {
                setId = viewSet.Id;
            }
            else
            {
                setId = Guid.Empty;
            }
            adaptiveViewSetId = setId;
            Guid id;
            // A null view falls back to eOn7.bOeu, which is the same default that RulerGuide gives
            // viewId before it reads a packet.
            if (view != null)
            {
                id = view.Id;
            }
            else
            {
                id = eOn7.bOeu;
            }
            viewId = id;
            orientation = guideOrientation;
            guideValue = position;
            locked = isLocked;
            isShared = shared;
        }
    }
}
