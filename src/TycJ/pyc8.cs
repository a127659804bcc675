using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using byyy;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;

namespace TycJ
{
    /// <summary>
    /// Build A's interaction map of a widget, page or master: a tree whose first level holds the
    /// events, the second the cases of each event and the third the actions of each case. It
    /// belongs to one element (GyV4), which decides the event types it offers. Build B holds the
    /// same class as y90.h9Q, build C as IFe.lFK.
    /// </summary>
    public class pyc8 : cy9b.uy9j
    {
        private static readonly IxEventType[] packageModeEventTypes = new IxEventType[] { IxEventType.OnLoad };
        private BIpd.yIpt target;
        private bool packageMode;

        /// <summary>A new, empty map of target.</summary>
        public pyc8(cOam.GOad owner, BIpd.yIpt target)
            : base(owner)
        {
            myV8(target);
        }

        /// <summary>A map being loaded.</summary>
        public pyc8(cOam.GOad owner, Guid id)
            : base(owner, id)
        {
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(303816);
            }
        }

        /// <summary>The element that owns the map.</summary>
        public BIpd.yIpt GyV4()
        {
            return target;
        }

        /// <summary>
        /// Sets the element that owns the map and raises the changed event. Setting the same
        /// element again does nothing.
        /// </summary>
        public void myV8(BIpd.yIpt value)
        {
            if (ReferenceEquals(target, value))
            {
                return;
            }
            target = value;
            RaiseChanged();
        }

        /// <summary>A package map (a screenshot's preview map) offers the load event only.</summary>
        public bool PackageMode
        {
            get
            {
                return packageMode;
            }
            set
            {
                packageMode = value;
            }
        }

        /// <summary>The event types the owner supports; a package map offers OnLoad only.</summary>
        public IEnumerable<IxEventType> DyVz()
        {
            if (PackageMode)
            {
                return packageModeEventTypes;
            }
            if (target is eI6b.FI6j widget)
            {
                return widget.SupportedIxEventTypes;
            }
            if (target is oyUQ.gyUo page)
            {
                return page.QyAO();
            }
            return new List<IxEventType>();
        }

        /// <summary>The events a referenced master raises, which the map can handle.</summary>
        public IEnumerable<IxRaisedEventInfo> JyIr()
        {
            ReferenceDiagramObject reference = target as ReferenceDiagramObject;
            if (reference != null && reference.ReferredMaster != null)
            {
                return reference.ReferredMaster.GetRaisedEvents();
            }
            return new List<IxRaisedEventInfo>();
        }

        /// <summary>
        /// The master the owner refers to, or null when the owner is no master reference or its
        /// master is missing.
        /// </summary>
        public MasterEvents.MasterRootObject Wyc2()
        {
            ReferenceDiagramObject reference = target as ReferenceDiagramObject;
            if (reference == null || reference.ReferredMaster == null || reference.ReferredMaster.FmMK())
            {
                return null;
            }
            return reference.ReferredMaster;
        }

        /// <summary>Binds an item and points events, cases and actions back at this map.</summary>
        public override void KL6B(NyyI node, object item)
        {
            base.KL6B(node, item);
            if (item is IxEvent ixEvent)
            {
                ixEvent.IxMap = this;
            }
            else if (item is IxCase ixCase)
            {
                ixCase.IxMap = this;
            }
            else if (item is IxAction ixAction)
            {
                ixAction.IxMap = this;
            }
        }

        /// <summary>
        /// A copy with new ids; it keeps the owner, and its raised events keep their masters.
        /// </summary>
        public override wORE.RORG Copy(cOam.GOad newOwner, out Dictionary<Guid, Guid> oldIdsToNewIds)
        {
            pyc8 copy = (pyc8)base.Copy(newOwner, out oldIdsToNewIds);
            CopyRaisedEventMasters(copy, oldIdsToNewIds);
            return copy;
        }

        /// <summary>A copy that keeps the ids; it keeps the owner and the raised events' masters.</summary>
        public override wORE.RORG PL6Y()
        {
            pyc8 copy = (pyc8)base.PL6Y();
            CopyRaisedEventMasters(copy, null);
            return copy;
        }

        private void CopyRaisedEventMasters(pyc8 copy, Dictionary<Guid, Guid> ids)
        {
            copy.target = target;
            foreach (IxEvent ixEvent in GyVx())
            {
                if (ixEvent.MasterContainingRaisedEvent == null)
                {
                    continue;
                }
                Guid id = ids == null ? ixEvent.bORZ() : ids[ixEvent.bORZ()];
                if (copy.oy9h(id) is IxEvent copied)
                {
                    copied.MasterContainingRaisedEvent = ixEvent.MasterContainingRaisedEvent;
                }
            }
        }

        /// <summary>
        /// Events show their type, cases their description and actions their name.
        /// </summary>
        protected override string GetLabel(NyyI node)
        {
            object item = dy9E(node);
            if (item is IxEvent ixEvent)
            {
                return ixEvent.EventTypeDescription;
            }
            if (item is IxCase ixCase)
            {
                return ixCase.Description;
            }
            if (item is IxAction ixAction)
            {
                return ixAction.DisplayName;
            }
            return "";
        }

        /// <summary>Only a case can be renamed; event and action labels are derived.</summary>
        protected override void SetLabel(NyyI node, string label)
        {
            if (dy9E(node) is IxCase ixCase)
            {
                ixCase.Description = label;
            }
        }

        /// <summary>
        /// A case without a description is named apart from its siblings' labels; with no
        /// siblings it keeps an empty one.
        /// </summary>
        protected override string NewNodeName(NyyI node, object item, zVPW.PVPe<string> usedNames, string baseName)
        {
            if (item is IxEvent ixEvent)
            {
                return ixEvent.EventTypeDescription;
            }
            if (item is IxCase ixCase)
            {
                if (ixCase.Description != null)
                {
                    return ixCase.Description;
                }
                return usedNames.Count > 0 ? uy9Z(IxCase.A1gb, usedNames) : "";
            }
            return base.NewNodeName(node, item, usedNames, baseName);
        }

        /// <summary>All events of the map, in order.</summary>
        public IEnumerable<IxEvent> GyVx()
        {
            if (Tree.Myyj())
            {
                return Enumerable.Empty<IxEvent>();
            }
            return Tree.Children.Select(node => dy9E(node)).OfType<IxEvent>();
        }

        /// <summary>
        /// The event of the type. Raised events also need the master and the event info to match.
        /// </summary>
        public IxEvent uyVr(IxEventType eventType, Guid masterId = default(Guid), Guid raisedEventInfoId = default(Guid))
        {
            foreach (IxEvent ixEvent in GyVx())
            {
                if (ixEvent.EventType != eventType)
                {
                    continue;
                }
                if (eventType != IxEventType.Raised)
                {
                    return ixEvent;
                }
                if (ixEvent.MasterContainingRaisedEventId.Equals(masterId) && ixEvent.RaisedEventInfoId.Equals(raisedEventInfoId))
                {
                    return ixEvent;
                }
            }
            return null;
        }

        /// <summary>The node of the first event of the type, or null.</summary>
        public NyyI qyVO(IxEventType eventType)
        {
            if (Tree.Myyj())
            {
                return null;
            }
            return Tree.Children.FirstOrDefault(node => ((IxEvent)dy9E(node)).EventType == eventType);
        }

        /// <summary>The node of the event of the type, added at the end when there is none.</summary>
        public NyyI GyVA(IxEventType eventType)
        {
            NyyI node = qyVO(eventType);
            if (node != null)
            {
                return node;
            }
            return fy9n(null, Tree, Tree.MyyE(), new IxEvent(FORD(), eventType));
        }

        /// <summary>The node of the raised event of the master and event info, or null.</summary>
        public NyyI XyVq(Guid masterId, Guid raisedEventInfoId)
        {
            if (Tree.Myyj())
            {
                return null;
            }
            foreach (NyyI node in Tree.Children)
            {
                IxEvent ixEvent = (IxEvent)dy9E(node);
                if (ixEvent.EventType == IxEventType.Raised
                    && ixEvent.MasterContainingRaisedEventId.Equals(masterId)
                    && ixEvent.RaisedEventInfoId.Equals(raisedEventInfoId))
                {
                    return node;
                }
            }
            return null;
        }

        private IEnumerable<IxCase> CasesOfNode(NyyI node)
        {
            if (node == null || node.Myyj())
            {
                return Enumerable.Empty<IxCase>();
            }
            return node.Children.Select(child => dy9E(child)).OfType<IxCase>();
        }

        /// <summary>The cases of the first event of the type.</summary>
        public IEnumerable<IxCase> RyVN(IxEventType eventType)
        {
            return CasesOfNode(qyVO(eventType));
        }

        /// <summary>The cases of the event.</summary>
        public IEnumerable<IxCase> zyVc(IxEvent ixEvent)
        {
            return CasesOfNode(qy9d(ixEvent));
        }

        /// <summary>The cases of all events.</summary>
        public IEnumerable<IxCase> NyVy()
        {
            return GyVx().SelectMany(zyVc);
        }

        /// <summary>The actions of the case.</summary>
        public IEnumerable<IxAction> qyVU(IxCase ixCase)
        {
            NyyI node = qy9d(ixCase);
            if (node == null || node.Myyj())
            {
                return Enumerable.Empty<IxAction>();
            }
            return node.Children.Select(child => dy9E(child)).OfType<IxAction>();
        }

        /// <summary>The actions of all cases.</summary>
        public IEnumerable<IxAction> yyVI()
        {
            return NyVy().SelectMany(qyVU);
        }

        public IxCase PyV1(Guid id)
        {
            return NyVy().FirstOrDefault(ixCase => ixCase.bORZ().Equals(id));
        }

        /// <summary>The labels of a node's children.</summary>
        public zVPW.PVPe<string> UyV9(NyyI node)
        {
            zVPW.PVPe<string> names = new zVPW.PVPe<string>();
            if (!node.Myyj())
            {
                foreach (NyyI child in node.Children)
                {
                    names.Add(GetLabel(child));
                }
            }
            return names;
        }

        /// <summary>
        /// True when the event node has exactly one case and that case is empty; cases gives the
        /// event's cases either way.
        /// </summary>
        public bool LyVj(NyyI eventNode, out IEnumerable<IxCase> cases)
        {
            cases = CasesOfNode(eventNode);
            if (cases.Count() != 1)
            {
                return false;
            }
            return cases.First().IsEmpty;
        }

        /// <summary>
        /// An event node is empty with no cases, or with one empty case that has no actions.
        /// </summary>
        private bool IsEventNodeEmpty(NyyI eventNode)
        {
            if (eventNode == null || eventNode.Myyj())
            {
                return true;
            }
            IEnumerable<IxCase> cases;
            if (LyVj(eventNode, out cases) && eventNode.Children.First().Myyj())
            {
                return true;
            }
            return !cases.Any();
        }

        /// <summary>Removes the event of the type when it is empty; true when it was removed.</summary>
        public bool YyVT(IxEventType eventType)
        {
            NyyI eventNode = qyVO(eventType);
            if (eventNode == null || !IsEventNodeEmpty(eventNode))
            {
                return false;
            }
            dy90(eventNode);
            return true;
        }

        /// <summary>
        /// The events, cases and actions as text: per event with cases a header line, then each
        /// case's description and its actions, one a line.
        /// </summary>
        public string JyV3()
        {
            StringBuilder builder = new StringBuilder();
            foreach (IxEvent ixEvent in GyVx())
            {
                List<IxCase> cases = zyVc(ixEvent).ToList();
                if (cases.Count == 0)
                {
                    continue;
                }
                builder.Append(ixEvent.EventTypeDescription).Append('\n');
                foreach (IxCase ixCase in cases)
                {
                    if (!string.IsNullOrEmpty(ixCase.Description))
                    {
                        builder.Append(ixCase.Description).Append('\n');
                    }
                    foreach (IxAction ixAction in qyVU(ixCase))
                    {
                        builder.Append(ixAction is IxExprAction exprAction ? exprAction.FullDescription : ixAction.Description).Append('\n');
                    }
                }
            }
            return builder.ToString().TrimEnd('\n').Trim();
        }

        /// <summary>
        /// Adds the events of another map to this one: each event is matched by type (or added),
        /// and the other map's cases are appended to it.
        /// </summary>
        public void AyVw(pyc8 other)
        {
            if (other == null)
            {
                return;
            }
            foreach (IxEvent sourceEvent in other.GyVx())
            {
                IxEvent targetEvent = GetOrAddMatchingEvent(sourceEvent);
                if (targetEvent != null)
                {
                    AddCasesToEvent(other, other.zyVc(sourceEvent).ToList(), targetEvent);
                }
            }
        }

        /// <summary>
        /// The event matching original, added when the owner supports its type or raises it;
        /// else the first event, or a new one of the first supported type, or of the first event
        /// the referenced master raises.
        /// </summary>
        private IxEvent GetOrAddMatchingEvent(IxEvent original)
        {
            IxEvent ixEvent = uyVr(original.EventType, original.MasterContainingRaisedEventId, original.RaisedEventInfoId);
            if (ixEvent != null)
            {
                return ixEvent;
            }
            if (DyVz().Contains(original.EventType))
            {
                ixEvent = new IxEvent(FORD(), original.EventType);
                fy9n(null, Tree, Tree.MyyE(), ixEvent);
                return ixEvent;
            }
            if (original.RaisedEventInfoId != Guid.Empty && Wyc2() != null
                && JyIr().Any(info => info.RaisedEventInfoId == original.RaisedEventInfoId))
            {
                ixEvent = new IxEvent(FORD(), IxEventType.Raised);
                ixEvent.MasterContainingRaisedEvent = Wyc2();
                ixEvent.RaisedEventInfoId = original.RaisedEventInfoId;
                fy9n(null, Tree, Tree.MyyE(), ixEvent);
                return ixEvent;
            }
            if (!Tree.Myyj())
            {
                return GyVx().First();
            }
            if (DyVz().Any())
            {
                ixEvent = new IxEvent(FORD(), DyVz().First());
                fy9n(null, Tree, Tree.MyyE(), ixEvent);
                return ixEvent;
            }
            if (JyIr().Any())
            {
                ixEvent = new IxEvent(FORD(), IxEventType.Raised);
                ixEvent.MasterContainingRaisedEvent = Wyc2();
                ixEvent.RaisedEventInfoId = JyIr().First().RaisedEventInfoId;
                fy9n(null, Tree, Tree.MyyE(), ixEvent);
                return ixEvent;
            }
            return null;
        }

        /// <summary>
        /// Copies cases under the event. A lone empty case is not copied: its actions join the
        /// event's own single empty case, or a new case. When the event holds only an empty case,
        /// the copies go after it.
        /// </summary>
        private void AddCasesToEvent(pyc8 source, List<IxCase> cases, IxEvent targetEvent)
        {
            if (cases.Count == 0 || targetEvent == null)
            {
                return;
            }
            // The cases are taken to share the event of the first one; an empty event adds nothing.
            NyyI sourceCaseNode = source.qy9d(cases[0]);
            if (sourceCaseNode == null || source.IsEventNodeEmpty(sourceCaseNode.ParentNode))
            {
                return;
            }
            NyyI eventNode = qy9d(targetEvent);
            IEnumerable<IxCase> existing;
            bool singleEmpty = LyVj(eventNode, out existing);
            if (cases.Count == 1 && cases[0].IsEmpty)
            {
                IxCase targetCase;
                int actionIndex = 0;
                if (singleEmpty)
                {
                    targetCase = existing.First();
                    actionIndex = eventNode.Children.First().MyyE();
                }
                else
                {
                    targetCase = new IxCase(FORD());
                    AddCopy(targetCase, targetEvent, eventNode.MyyE());
                }
                foreach (IxAction action in source.qyVU(cases[0]))
                {
                    AddCopy(action.Copy(FORD()), targetCase, actionIndex++);
                }
                return;
            }
            int index = eventNode.Myyj() ? 0 : singleEmpty ? 1 : eventNode.MyyE();
            foreach (IxCase ixCase in cases)
            {
                IxCase caseCopy = (IxCase)ixCase.Copy(FORD());
                AddCopy(caseCopy, targetEvent, index++);
                int actionIndex = 0;
                foreach (IxAction action in source.qyVU(ixCase))
                {
                    AddCopy(action.Copy(FORD()), caseCopy, actionIndex++);
                }
            }
        }

        /// <summary>Inserts item under the node of parentItem, named apart from its siblings.</summary>
        private void AddCopy(object item, object parentItem, int index)
        {
            NyyI parentNode = qy9d(parentItem);
            if (parentNode == null)
            {
                return;
            }
            fy9f(null, parentNode, index, item, UyV9(parentNode));
        }
    }
}
