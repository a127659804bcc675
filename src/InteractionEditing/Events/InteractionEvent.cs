/*
 * Wraps a document-model interaction event that belongs to an InteractionSet, and exposes its
 * event type, descriptions and cases. Description is not read from the event; it is computed
 * through the owning set, which is passed the underlying event. Cases are wrapped on demand, with
 * this event as their parent.
 */
using Quaratia.Document;
using Quaratia.DocumentModel.Interaction;
using IFe;
using InteractionEditing.Cases;
using InteractionEditing.Conversion;
using InteractionEditing.Interactions;
using System.Collections.Generic;
using txn;

namespace InteractionEditing.Events
{
    public class InteractionEvent : gxf
    {
        private readonly InteractionSet owner;

        internal InteractionEvent(IxEvent xIXEvent, InteractionSet xITabOrderInteraction) : base(xIXEvent)
        {
            this.owner = xITabOrderInteraction;
        }

        public RPEventType EventType => this.q0F<IxEvent>().EventType.ToRPEventType();

        public string EventTypeDescription => this.q0F<IxEvent>().EventTypeDescription;

        public string Description
        {
            get
            {
                var event2 = this.q0F<IxEvent>();
                return this.owner.q0F<lFK>().k04y(event2);
            }
        }

        internal IEnumerable<InteractionCase> GetCases()
        {
            var event2 = this.q0F<IxEvent>();
            // This iterator is lazy, so nothing is read until the result is enumerated, and each
            // pass yields new InteractionCase objects.
            foreach (var @case in event2.GetCaseEvents())
                yield return new InteractionCase(@case, this);
        }
    }
}
