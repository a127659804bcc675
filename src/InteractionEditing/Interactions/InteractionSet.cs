/*
 * Wraps an lFK and exposes its events as InteractionEvent objects, its display name, and the cases
 * of one event chosen by IxEventType. Every event wrapper created here gets this set as its owner,
 * which InteractionEvent.Description relies on.
 */
using Quaratia.DocumentModel.Interaction;
using IFe;
using InteractionEditing.Cases;
using InteractionEditing.Events;
using System.Collections.Generic;
using System.Linq;
using txn;

namespace InteractionEditing.Interactions
{
    public class InteractionSet : gxf
    {
        /// <summary>
        /// Built on the first read of Events and then kept; null means it has not been built yet.
        /// </summary>
        private List<InteractionEvent> eventList;

        internal InteractionSet(lFK xIXTabOrderInteraction) : base(xIXTabOrderInteraction)
        {
        }

        public IEnumerable<InteractionEvent> Events
        {
            get
            {
                // The list is filled only once. Events added to the lFK after the first read do
                // not appear, and every later call returns the same list instance.
                if (this.eventList == null)
                {
                    var xITabOrderInteraction = this.q0F<lFK>();
                    this.eventList = new List<InteractionEvent>();
                    var events = xITabOrderInteraction.T0qF();
                    // Only events whose EventType passes kNG.oN8.nTDC are kept.
                    foreach (var current in events.Where(e => kNG.oN8.nTDC(e.EventType)))
                    {
                        this.eventList.Add(new InteractionEvent(current, this));
                    }
                }
                return this.eventList;
            }
        }

        public string DisplayName
        {
            get
            {
                var actionItemTargetByNameProvider = this.q0F<lFK>();
                return actionItemTargetByNameProvider.I04T();
            }
        }

        private InteractionEvent FindEvent(Quaratia.Constants.IxEventType ixEventType)
        {
            var ixActionItemTargetProvider = this.q0F<lFK>();
            IxEvent ixEvent = ixActionItemTargetProvider.s0qV(ixEventType, default(System.Guid), default(System.Guid));
            // Returns null when no event is found, or when the found event's EventType passes the
            // nTDC test.
            if (ixEvent == null || kNG.oN8.nTDC(ixEvent.EventType))
            {
                return null;
            }
            return new InteractionEvent(ixEvent, this);
        }

        internal IEnumerable<InteractionCase> GetCases(Quaratia.Constants.IxEventType ixEventType)
        {
            var eventAction = this.FindEvent(ixEventType);
            if (eventAction != null)
            {
                return eventAction.GetCases();
            }

            // Returning an empty list instead of null lets callers enumerate the result without
            // checking it first.
            return new List<InteractionCase>();
        }
    }
}
