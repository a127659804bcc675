using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using BrZ;
using orJ;
using qrw;
using y90;


namespace jru
{
	public class Cr6 : urW
	{
        private List<yro> events;

        internal Cr6(h9Q model) : base(model)
        {
        }

        /// <summary>
        /// Built once on first read and cached; later changes to the model's events are not
        /// reflected in this list.
        /// </summary>
        public IEnumerable<yro> Events
        {
            get
            {
                if (events == null)
                {
                    var model = sgZ<h9Q>();
                    events = new List<yro>();
                    // Events whose type IsBeforeItemLoad accepts are left out of the list.
                    foreach (var ixEvent in FHt.jHD.n2EQ<IxEvent>(model.sges(), e => PiS.EventTypeExtensions.IsBeforeItemLoad(e.EventType)))
                    {
                        events.Add(new yro(ixEvent, this));
                    }
                }
                return events;
            }
        }

        public string G28()
        {
            return sgZ<h9Q>().Vgeb();
        }

        /// <summary>
        /// Returns null when no event of this type exists or when IsBeforeItemLoad accepts its type, matching
        /// the filter used by Events.
        /// </summary>
        private yro FindEvent(IxEventType eventType)
        {
            IxEvent ixEvent = sgZ<h9Q>().rgex(eventType, default(Guid), default(Guid));
            if (ixEvent == null || PiS.EventTypeExtensions.IsBeforeItemLoad(ixEvent.EventType))
            {
                return null;
            }
            return new yro(ixEvent, this);
        }

        /// <summary>
        /// Never returns null; a missing or filtered-out event yields an empty list.
        /// </summary>
        internal IEnumerable<IrB> K20(IxEventType eventType)
        {
            var found = FindEvent(eventType);
            return
                found == null ? new List<IrB>() : found.I2a();
        }
    }
}
