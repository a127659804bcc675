/*
 * Wraps the fire-events action for interactive callers, forwarding each query and edit to IxAction
 * together with the inherited Node. Fired events can be checked, added and removed either by event
 * id or by IxEventType, and the action also reports whether it supports fired and raised events
 * and which master it belongs to. The class keeps no state of its own between calls.
 */
using System;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia
{
    public class FireEventsProperty : UniqueFidelityAction<IxFireEventsAction>
    {
        public bool InteractiveSupportsFired
        {
            get { return IxAction.SupportsFired(Node); }
        }

        public bool InteractiveSupportsRaised
        {
            get { return IxAction.SupportsRaised(Node); }
        }

        public FormControlOrMasterWidgetInstance InteractiveMyMaster
        {
            get { return IxAction.MyMaster(Node); }
        }

        public bool InteractiveContainsFiredEvent(System.Guid eventID)
        {
            return IxAction.ContainsFiredEvent(Node, eventID);
        }

        public bool InteractiveContainsFiredEvent(Quaratia.Constants.IxEventType eventType)
        {
            return IxAction.ContainsFiredEvent(Node, eventType);
        }

        public void InteractiveAddFiredEvent(System.Guid eventID)
        {
            IxAction.AddFiredEvent(Node, eventID);
        }

        public void InteractiveAddFiredEvent(Quaratia.Constants.IxEventType eventType)
        {
            IxAction.AddFiredEvent(Node, eventType);
        }

        public void InteractiveRemoveFiredEvent(System.Guid eventID)
        {
            IxAction.RemoveFiredEvent(Node, eventID);
        }

        public void InteractiveRemoveFiredEvent(Quaratia.Constants.IxEventType eventType)
        {
            IxAction.RemoveFiredEvent(Node, eventType);
        }

        /// <summary>
        /// Unlike every other member, this overload passes the given master instead of Node, so the
        /// event is removed from that master.
        /// </summary>
        public void InteractiveRemoveFiredEvent(FormControlOrMasterWidgetInstance master, System.Guid eventID)
        {
            IxAction.RemoveFiredEvent(master, eventID);
        }

        public FireEventsProperty()
        {

        }

    }
}
