using System;
using Quaratia.Localization;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Constants;
using JetBrains.Annotations;
using QuaratiaRP;

namespace Quaratia.DocumentModel.Interaction
{
    public class FireEventsActionInfo : ActionInfo
    {
        private readonly List<Guid> _raisedEvents;
        private readonly List<IxEventType> _firedEvents;
        private bool _raised;
        private IxFireEventsAction _parentAction;

        /// <summary>
        /// This overload sets Raised from its argument. The Guid overload leaves it false.
        /// </summary>
        public FireEventsActionInfo(gzw.qzn axElement, CF6.oFZ gdp, bool raised)
            : base(axElement)
        {
            _raisedEvents = new List<Guid>();
            _firedEvents = new List<IxEventType>();
            Raised = raised;
        }

        public FireEventsActionInfo(gzw.qzn axElement, Guid gdp)
            : base(axElement, gdp)
        {
            _raisedEvents = new List<Guid>();
            _firedEvents = new List<IxEventType>();
        }

        public override string TypeName
        {
            get { return Strings.Document_Actions_FireEvents; }
        }

        public override string GetText(CF6.oFZ path = null)
        {
            return string.Format(Localizer.Translate("Widget_Events_Info"), Raised ? Localizer.Translate("Widget_Events_Raised") : Localizer.Translate("Widget_Events_Fired"), GetEventNames(path));
        }

        public override string GetInfoText(string oldToolTipString, CF6.oFZ path)
        {
            return oldToolTipString + GetText(path);
        }

        public string GetEventNames(CF6.oFZ eventInfoPath)
        {
            var path = eventInfoPath;
            var eventNames = new List<string>();
            var isPage = IsPage(path);
            eventNames.AddRange(_firedEvents.Select(eventType => IxEvent.GetNoteByEventType(eventType, isPage)));
            // This call can prune or clear _raisedEvents as a side effect, so building a label may
            // change the stored raised events.
            var master = GetSelectedMaster(path);
            if (master != null)
                eventNames.AddRange(_raisedEvents.Select(raisedEventId => GetRaisedEventName(master, raisedEventId)).ToList());
            // An empty list covers both no fired events and no raised events that still resolve.
            if (!eventNames.Any())
                return Localizer.Translate("Failed_to_get_Target_Page_(No_Page_Selected)");
            // The names are joined with ", " and no separator goes before the first one. For
            // example, names A and B give "A, B".
            return eventNames.Aggregate("", (all, eventName) => (string.IsNullOrEmpty(all) ? "" : all + ", ") + eventName);
        }

        private static string GetRaisedEventName(object master, Guid raisedEventId)
        {
            var raisedEventsInMaster = ((xFg.gFU) master);
            var raisedEvent = raisedEventsInMaster.GetRaisedEventById(raisedEventId);
            // An id the master no longer defines yields an empty name rather than null.
            return raisedEvent == null ? "" : raisedEvent.Name;
        }

        /// <summary>
        /// is the event triggered (Raised) by the action, or the other side (Fired)?
        /// </summary>
        public bool Raised
        {
            get { return _raised; }
            set
            {
                _raised = value;
            }
        }

        public bool IsPage(CF6.oFZ path)
        {
            return path.Q0JD();
        }

        public bool IsReferenceDiagramObject(CF6.oFZ path)
        {
            // On a page this is true only when the owner itself is a master.
            if (IsPage(path))
                return OwnerMaster != null;
            return path.j0JW(null) is ReferenceDiagramObject;
        }

        public bool IsNotReferenceDiagramObject(CF6.oFZ path)
        {
            return IsPage(path) || !IsReferenceDiagramObject(path);
        }

        /// <summary>
        /// ids of the raised events of the master that the action fires
        /// </summary>
        public IEnumerable<Guid> RaisedEvents
        {
            get { return _raisedEvents; }
        }

        public IEnumerable<IxEventType> FiredEvents
        {
            get { return _firedEvents; }
        }

        public void AddRaised(Guid raisedEvent)
        {
            // Duplicates are ignored, and RaiseInfoChanged runs only when the list actually changes.
            if (_raisedEvents.Contains(raisedEvent)) return;
            _raisedEvents.Add(raisedEvent);
            RaiseInfoChanged();
        }

        public void AddFired(IxEventType firedEvent)
        {
            if (_firedEvents.Contains(firedEvent)) return;
            _firedEvents.Add(firedEvent);
            RaiseInfoChanged();
        }

        public void RemoveRaised(Guid raisedEvent)
        {
            // RaiseInfoChanged runs only if the id was present.
            if (!_raisedEvents.Remove(raisedEvent)) return;
            RaiseInfoChanged();
        }

        public void RemoveFired(IxEventType firedEvent)
        {
            if (_firedEvents.Remove(firedEvent))
                RaiseInfoChanged();
        }

        [CanBeNull]
        public xFg.gFU GetMasterByPath(CF6.oFZ path)
        {
            // On a page the master is this info's owner, and it is null when the owner is not a
            // Master.
            xFg.gFU master = OwnerMaster;
            if (IsPage(path))
                return master;
            // Otherwise the master comes from the referenced diagram object. If the path is null
            // or the object is not a ReferenceDiagramObject, the result is null.
            var referenceDiagram = path?.j0JW(null) as ReferenceDiagramObject;
            var referredMaster = referenceDiagram?.ReferredMaster;
            master = referredMaster;
            return master;
        }

        /// <summary>
        /// the owner of this info when it is a master
        /// </summary>
        private xFg.gFU OwnerMaster
        {
            get { return Vmsi() as xFg.gFU; }
        }

        /// <summary>
        /// the IxFireEventsAction that holds this info
        /// </summary>
        public IxFireEventsAction ParentAction
        {
            get { return _parentAction; }
            set
            {
                _parentAction = value;
            }
        }

        /// <summary>
        /// gets the master of the path and drops the raised events it no longer has.
        /// if there is no master, clears the raised events and returns null.
        /// </summary>
        /// <returns></returns>
        public xFg.gFU GetSelectedMaster(CF6.oFZ path)
        {
            // Raised event ids are kept only while the master still defines them. A master that is
            // still loading may not have all its events yet, so pruning is skipped then to avoid
            // dropping valid ids.
            xFg.gFU result = GetMasterByPath(path);
            if (result != null)
            {
                if (!result.YmsR())
                    _raisedEvents.RemoveAll(raisedEventId =>
                        result.GetRaisedEventById(raisedEventId) == null);
                return result;
            }
            // With no master the raised ids cannot be resolved. They are cleared, and the early
            // return skips the clear when the list is already empty.
            if (_raisedEvents.Count == 0) return null;
            _raisedEvents.Clear();
            return null;
        }

        public void UpdatePathAndMaster(CF6.oFZ path, xFg.gFU master, Guid raisedEvent)
        {
            // The event is removed only when the given master is the one this path resolves to.
            // Unlike the other removals, this does not call RaiseInfoChanged.
            if (master == GetMasterByPath(path))
            {
                _raisedEvents.Remove(raisedEvent);
            }
        }
    }
}
