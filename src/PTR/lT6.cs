/*
 * Queries and edits the fired events of an IxFireEventsAction. It reports whether the target
 * supports fired and raised events and adds, checks or removes fired events, keyed either by Guid
 * or by IxEventType. Every member forwards to ntp7() and passes VylF() as the target, except the
 * overload that takes an explicit master.
 */
using System;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace PTR {
    public class lT6 : YG1.kGg<IxFireEventsAction> {
        public bool SupportsFired {
            get {
                return ntp7().SupportsFired(VylF());
            }
        }
        public bool SupportsRaised {
            get {
                return ntp7().SupportsRaised(VylF());
            }
        }
        public xFg.gFU MyMaster {
            get {
                return ntp7().MyMaster(VylF());
            }
        }
        public bool ContainsFiredEvent(Guid eventId) {
            return ntp7().ContainsFiredEvent(VylF(), eventId);
        }
        public bool ContainsFiredEvent(IxEventType eventType) {
            return ntp7().ContainsFiredEvent(VylF(), eventType);
        }
        public void AddFiredEvent(Guid eventId) {
            ntp7().AddFiredEvent(VylF(), eventId);
        }
        public void AddFiredEvent(IxEventType eventType) {
            ntp7().AddFiredEvent(VylF(), eventType);
        }
        public void RemoveFiredEvent(Guid eventId) {
            ntp7().RemoveFiredEvent(VylF(), eventId);
        }
        public void RemoveFiredEvent(IxEventType eventType) {
            ntp7().RemoveFiredEvent(VylF(), eventType);
        }
        /// <summary>
        /// Unlike the other overloads, this one does not pass VylF(); the caller supplies the
        /// master, for example a value read from MyMaster.
        /// </summary>
        public void RemoveFiredEvent(xFg.gFU master, Guid eventId) {
            ntp7().RemoveFiredEvent(master, eventId);
        }
        public lT6() {
            VxDz.txDm.oWct5B();
        }
    }
}
