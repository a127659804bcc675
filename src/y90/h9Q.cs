/*
 * Keeps an interaction map as a three-level tree under Tree: event nodes at the top, case nodes
 * under each event and action nodes under each case, with agJs(node) giving the object stored at a
 * node. Read methods walk that tree in order. The editing paths (GenerateModel, MergeEventsFrom
 * and the private Add helpers) copy cases and actions into a target map, first finding or creating
 * a matching event through GetOrAddMatchingEvent. CopyNodes packs a full copy of the map plus the
 * chosen items into an FRJ.cRo state and passes it to StoreCopiedData, and GenerateModel reads
 * that state back with the same string argument. Which events may be created depends on
 * SelectedNode and PackageMode. OnLoadComplete upgrades older content according to yngD() and then
 * sets isLoaded, which gates UpdateConditionalCases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Legacy;
using Quaratia.DocumentModel.Objects;
using BGc;
using C5a;
using CL3;
using dryh;
using WeakEvents;
using fIG;
using gD8;
using gR7;
using J9E;
using MLr;
using MryA;
using P9J;
using s9X;
using SzW;

namespace y90
{
    /// <summary>
    /// Every tree call here (Tree, agJs, SgJm, SgJf, SgJZ) is made on the instance itself, and the
    /// code casts node data by depth: IxEvent under the root, IxCase under an event, IxAction under
    /// a case. Many of those casts throw if a node breaks that shape, so inserts must keep it.
    /// </summary>
    public class h9Q : OIq
    {

        /// <summary>
        /// Created on the first subscription only, so while no handler has ever been added the
        /// remove accessor and the raise in the SelectedNode setter do nothing.
        /// </summary>
        private WeakEvent<j5B<TR5>> selectedNodeChangedHandlers;
        private TR5 selectedNode;
        private bool isPackageMode = false;
        /// <summary>
        /// This is the only event type offered while PackageMode is on; SupportedEventTypes returns
        /// this array instead of asking the selected node.
        /// </summary>
        private readonly IxEventType[] packageModeEventTypes = new IxEventType[1]
        {
      IxEventType.OnLoad
        };
        /// <summary>
        /// Stays false until the end of OnLoadComplete, so SelectedNode changes made during loading
        /// do not refresh the data sets of conditional cases.
        /// </summary>
        private bool isLoaded = false;

        public h9Q(rz2 owner, Guid id)
          : base(owner, id)
        {
        }

        /// <summary>
        /// Handlers are stored in selectedNodeChangedHandlers and are raised only by the
        /// SelectedNode setter, and only when the new value is a different reference.
        /// </summary>
        public event EventHandler<j5B<TR5>> SelectedNodeChanged
        {
            add
            {
                if (this.selectedNodeChangedHandlers == null)
                    this.selectedNodeChangedHandlers = new WeakEvent<j5B<TR5>>();
                this.selectedNodeChangedHandlers.Add(value, true);
            }
            remove
            {
                this.selectedNodeChangedHandlers?.Remove(value);
            }
        }

        public TR5 SelectedNode
        {
            get
            {
                return this.selectedNode;
            }
            set
            {
                // This is a reference comparison, so assigning the current node again does
                // nothing: no event is raised and no cases are refreshed.
                if ((object)this.SelectedNode == (object)value)
                    return;
                this.selectedNode = value;
                // Handlers run before the cases refresh. UpdateConditionalCases then returns early
                // while loading is unfinished or when the new node is null.
                this.selectedNodeChangedHandlers?.Raise(this, new j5B<TR5>(this.SelectedNode));
                this.UpdateConditionalCases();
            }
        }

        public f9o GetReferencedPageMaster()
        {
            // Only a ReferenceDiagramObject selection has a referred master. Any other selection,
            // including null, gives null.
            ReferenceDiagramObject selectedNode = this.SelectedNode as ReferenceDiagramObject;
            if (selectedNode == null)
                return null;
            // Returns null both when the master is missing and when it has been disposed (FmMK).
            if (selectedNode.ReferredMaster == null || selectedNode.ReferredMaster.FmMK())
                return null;
            return selectedNode.ReferredMaster;
        }

        public bool PackageMode
        {
            get
            {
                return this.isPackageMode;
            }
            set
            {
                this.isPackageMode = value;
            }
        }

        public IEnumerable<IxEventType> SupportedEventTypes
        {
            get
            {
                // Checks run in a fixed order: package mode wins, then a selected FRF.sR1 supplies
                // its own list, then an E92.f9C supplies jg3g(), and anything else gets a new
                // empty list. GetOrAddMatchingEvent and GetOrAddDefaultEvent consult this to
                // decide which event types may be created.
                if (this.PackageMode)
                    return this.packageModeEventTypes;
                FRF.sR1 page = this.SelectedNode as FRF.sR1;
                if (page != null)
                    return page.SupportedIxEventTypes;
                E92.f9C referenceMaster = this.SelectedNode as E92.f9C;
                if (referenceMaster != null)
                    return referenceMaster.jg3g();
                return new List<IxEventType>();
            }
        }

        public IEnumerable<IxRaisedEventInfo> RaisableEventInfos
        {
            get
            {
                // Non-empty only when the selection is a ReferenceDiagramObject with a referred
                // master. GetOrAddMatchingEvent and GetOrAddDefaultEvent rely on this when they
                // cast SelectedNode.
                ReferenceDiagramObject selectedNode = this.SelectedNode as ReferenceDiagramObject;
                if (selectedNode != null && selectedNode.ReferredMaster != null)
                    return selectedNode.ReferredMaster.r0O0();
                return new List<IxRaisedEventInfo>();
            }
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(295734);
            }
        }

        public override void LFif(g9f node, object data)
        {
            // After the base handling, the node's data is linked back to this map so that events,
            // cases and actions added through LFif have their IxMap set.
            base.LFif(node, data);
            this.SetReferences(data);
        }

        public override pryg Copy(
          rz2 newOwner,
          out Dictionary<Guid, Guid> oldIdsToNewIds)
        {
            // The base copy fills oldIdsToNewIds. The copy then receives the same selection
            // through the SelectedNode setter.
            h9Q copy = (h9Q)base.Copy(newOwner, out oldIdsToNewIds);
            copy.SelectedNode = this.SelectedNode;
            List<IxEvent> raisedEvents = this.GetAllEvents().Where(e => e.MasterContainingRaisedEvent != null).ToList();
            // Only copied events with a non-empty MasterContainingRaisedEventId are indexed. Each
            // source event with a master is looked up through the id map, so with A mapped to A2
            // its counterpart is copiedEventsById[A2]. An id missing from either dictionary throws
            // KeyNotFoundException.
            Dictionary<Guid, IxEvent> copiedEventsById = copy.GetAllEvents().Where(e => e.MasterContainingRaisedEventId != Guid.Empty).ToDictionary(e => e.vngU(), e => e);
            // The master object itself is assigned to the counterpart, so the copy refers to the
            // same master instance as the source.
            foreach (IxEvent ixEvent in raisedEvents)
                copiedEventsById[oldIdsToNewIds[ixEvent.vngU()]].MasterContainingRaisedEvent = ixEvent.MasterContainingRaisedEvent;
            return copy;
        }

        public override pryg UFi4()
        {
            // This path does the same master fix-up as Copy but has no id map.
            h9Q copy = (h9Q)base.UFi4();
            copy.SelectedNode = this.SelectedNode;
            List<IxEvent> raisedEvents = this.GetAllEvents().Where(e => e.MasterContainingRaisedEvent != null).ToList();
            Dictionary<Guid, IxEvent> copiedEventsById = copy.GetAllEvents().Where(e => e.MasterContainingRaisedEventId != Guid.Empty).ToDictionary(e => e.vngU(), e => e);
            // Each copied event is looked up under the source event's own id, so this path
            // requires base.UFi4 to keep element ids unchanged.
            foreach (IxEvent ixEvent in raisedEvents)
                copiedEventsById[ixEvent.vngU()].MasterContainingRaisedEvent = ixEvent.MasterContainingRaisedEvent;
            return copy;
        }

        private void SetReferences(object data)
        {
            // Accepts any object. Only IxEvent, IxCase and IxAction have IxMap pointed at this
            // map; any other value, null included, is ignored. It runs both when node data is
            // attached (LFif) and when data is restored (cFZW).
            IxEvent ixEvent = data as IxEvent;
            if (ixEvent != null)
            {
                ixEvent.IxMap = this;
                return;
            }
            IxCase ixCase = data as IxCase;
            if (ixCase != null)
            {
                ixCase.IxMap = this;
                return;
            }
            IxAction ixAction = data as IxAction;
            if (ixAction != null)
                ixAction.IxMap = this;
        }

        public bool IsEmpty()
        {
            // True when no event has any case, even if event nodes exist.
            return !this.GetAllCases().Any();
        }

        public Dictionary<IxEventType, g9f> GetEventsToNodesMap()
        {
            Dictionary<IxEventType, g9f> eventsToNodesMap = new Dictionary<IxEventType, g9f>();
            if (this.Tree.ygum())
                return eventsToNodesMap;
            // Assumes every top-level node holds an IxEvent, since the cast throws otherwise. When
            // two events share a type, as raised events for different masters can, the later node
            // overwrites the earlier one in the dictionary.
            foreach (g9f child in this.Tree.Children)
            {
                IxEvent childData = (IxEvent)this.agJs(child);
                eventsToNodesMap[childData.EventType] = child;
            }
            return eventsToNodesMap;
        }

        public IEnumerable<IxEvent> GetAllEvents()
        {
            if (this.Tree.ygum())
                return Enumerable.Empty<IxEvent>();
            // OfType skips top-level data that is not an IxEvent instead of throwing, unlike the
            // cast-based lookups in this class.
            return this.Tree.Children.Select(node => this.agJs(node)).OfType<IxEvent>();
        }

        public IxEvent GetEvent(
          IxEventType eventType,
          Guid masterId = default(Guid),
          Guid raisedEventInfoId = default(Guid))
        {
            if (this.Tree.ygum())
                return null;
            foreach (g9f node in this.Tree.Children)
            {
                IxEvent ixEvent = (IxEvent)this.agJs(node);
                // For non-Raised types the first node of the type matches and the Guid arguments
                // are ignored. For Raised, both ids must equal the arguments, so the default empty
                // Guids match only a raised event whose ids are both empty.
                if (ixEvent.EventType != eventType)
                    continue;
                if (ixEvent.EventType != IxEventType.Raised)
                    return ixEvent;
                if (ixEvent.MasterContainingRaisedEventId.Equals(masterId) && ixEvent.RaisedEventInfoId.Equals(raisedEventInfoId))
                    return ixEvent;
            }
            return null;
        }

        public bool HasConditionalCase(g9f targetNode)
        {
            // Climbs one level from a case node or two levels from an action node to reach the
            // event node. Any other node is used as it is and gives false unless it holds an
            // event.
            object childData = this.agJs(targetNode);
            if (childData is IxCase)
                targetNode = targetNode.ParentNode;
            if (childData is IxAction)
                targetNode = targetNode.ParentNode.ParentNode;
            IxEvent ixEvent = this.agJs(targetNode) as IxEvent;
            if (ixEvent == null)
                return false;
            // One case with a Condition makes the whole event conditional. GetConditionDescription
            // uses this to decide whether any case text gets condition wording.
            return this.GetAllCasesForEvent(ixEvent).Any(kase => kase.Condition != null);
        }

        public IEnumerable<IxCase> GetChildCases(IxEventType eventType)
        {
            // GetEventNodeByEventType takes the first event node of the type, so for Raised this
            // returns the cases of whichever raised event comes first in the tree.
            return this.GetChildrenCasesOfNode(this.GetEventNodeByEventType(eventType));
        }

        public IEnumerable<IxCase> GetAllCasesForEvent(IxEvent ev)
        {
            return this.GetChildrenCasesOfNode(this.SgJm(ev));
        }

        private IEnumerable<IxCase> GetChildrenCasesOfNode(g9f node)
        {
            // A null node, or one for which ygum() is true, yields an empty sequence instead of
            // touching Children.
            if (!(node == null) && !node.ygum())
                return node.Children.Select(child => this.agJs(child)).OfType<IxCase>();
            return Enumerable.Empty<IxCase>();
        }

        public IEnumerable<IxAction> GetAllActions()
        {
            // Lazy: each iteration walks events, then cases, then actions in tree order, so the
            // result reflects the tree at the moment it is enumerated.
            return this.GetAllCases().SelectMany(kase => this.GetActionsFromCase(kase));
        }

        public IEnumerable<IxCase> GetAllCases()
        {
            return this.GetAllEvents().SelectMany(ev => this.GetAllCasesForEvent(ev));
        }

        public IxCase FindCaseById(Guid id)
        {
            // A linear search over every case of every event; it returns null when no case has the
            // id.
            return this.GetAllCases().FirstOrDefault(kase => kase.vngU().Equals(id));
        }

        public IEnumerable<IxAction> GetActionsFromCase(IxCase kase)
        {
            g9f node = this.SgJm(kase);
            if (!(node == null) && !node.ygum())
                return node.Children.Select(child => this.agJs(child)).OfType<IxAction>();
            return Enumerable.Empty<IxAction>();
        }

        public g9f GetEventNodeByEventType(IxEventType eventType)
        {
            if (this.Tree.ygum())
                return null;
            // The lambda casts every top-level node's data to IxEvent, so a non-event node there
            // throws.
            return this.Tree.Children.FirstOrDefault(node => ((IxEvent)this.agJs(node)).EventType == eventType);
        }

        public g9f GetOrAddEventNode(IxEventType eventType)
        {
            g9f node = this.GetEventNodeByEventType(eventType);
            if (node != null)
                return node;
            // Creates a new event of the type, owned by TngZ(), under the root at position
            // Tree.tguf(), the same position the other event inserts in this class use.
            return this.SgJf(null, this.Tree, this.Tree.tguf(), new IxEvent(this.TngZ(), eventType));
        }

        public g9f GetOrAddNodeWithId(Guid masterId, Guid infoId)
        {
            g9f node = this.GetNodeWithId(masterId, infoId);
            if (node != null)
                return node;
            // A raised event is created only when a live referenced master exists. It takes that
            // master and infoId; masterId is used only for the lookup above.
            f9o referencedMaster = this.GetReferencedPageMaster();
            if (referencedMaster == null)
                return null;
            IxEvent raisedEvent = new IxEvent(this.TngZ(), IxEventType.Raised);
            raisedEvent.MasterContainingRaisedEvent = referencedMaster;
            raisedEvent.RaisedEventInfoId = infoId;
            return this.SgJf(null, this.Tree, this.Tree.tguf(), raisedEvent);
        }

        public g9f GetNodeWithId(Guid masterId, Guid infoId)
        {
            if (this.Tree.ygum())
                return null;
            foreach (g9f node in this.Tree.Children)
            {
                IxEvent ixEvent = (IxEvent)this.agJs(node);
                if (ixEvent.EventType != IxEventType.Raised)
                    continue;
                if (ixEvent.MasterContainingRaisedEventId.Equals(masterId) && ixEvent.RaisedEventInfoId.Equals(infoId))
                    return node;
            }
            return null;
        }

        public IxEvent GetParentEvent(IxCase iCase)
        {
            // Each parent lookup assumes the item sits at the expected depth in this map's tree,
            // and the casts throw if the parent holds another kind of data.
            g9f eventNode = this.SgJm(iCase).ParentNode;
            return (IxEvent)this.agJs(eventNode);
        }

        public IxEvent GetParentEvent(IxAction iAction)
        {
            g9f eventNode = this.SgJm(iAction).ParentNode.ParentNode;
            return (IxEvent)this.agJs(eventNode);
        }

        public IxCase GetParentCase(IxAction iAction)
        {
            g9f iCaseNode = this.SgJm(iAction).ParentNode;
            return (IxCase)this.agJs(iCaseNode);
        }

        public override void dFZx(g9f node, string label)
        {
            // Only case labels are editable. Labels for event or action nodes, or for any other
            // data, are dropped.
            object data = this.agJs(node);
            if (data is IxEvent || data is IxAction)
                return;
            IxCase ixCase = data as IxCase;
            if (ixCase == null)
                return;
            ixCase.Description = label;
        }

        public override string CFZV(g9f node)
        {
            // Returns the label for each kind: the event type description, the case description or
            // the action display name, and an empty string for anything else.
            object data = this.agJs(node);
            IxEvent ixEvent = data as IxEvent;
            if (ixEvent != null)
                return ixEvent.EventTypeDescription;
            IxCase ixCase = data as IxCase;
            if (ixCase != null)
                return ixCase.Description;
            IxAction ixAction = data as IxAction;
            if (ixAction != null)
                return ixAction.DisplayName;
            return "";
        }

        public override string gFZ5(g9f node)
        {
            // Same mapping as CFZV. GetChildrenNames and AddClipNodeToApp use this form to collect
            // sibling labels.
            object data = this.agJs(node);
            IxEvent ixEvent = data as IxEvent;
            if (ixEvent != null)
                return ixEvent.EventTypeDescription;
            IxCase ixCase = data as IxCase;
            if (ixCase != null)
                return ixCase.Description;
            IxAction ixAction = data as IxAction;
            if (ixAction != null)
                return ixAction.DisplayName;
            return "";
        }

        public IGt<string> GetChildrenNames(g9f node)
        {
            IGt<string> childrenNames = new IGt<string>();
            // Collects the gFZ5 label of each direct child in order; node must not be null.
            if (!node.ygum())
            {
                foreach (g9f child in node.Children)
                    childrenNames.Add(this.gFZ5(child));
            }
            return childrenNames;
        }

        public bool IsFirstCase(IxCase iCase)
        {
            // Position 0 under the event marks the first case. GetConditionDescription treats it,
            // like IsNewIfGroup, as the start of a group.
            return this.SgJm(iCase).IndexInParent == 0;
        }

        public bool RemoveEventIfEmpty(IxEventType eventType)
        {
            // The event node is deleted only when IsEventNodeEmpty holds. The result is false when
            // there is no such node or it still has content.
            g9f eventNode = this.GetEventNodeByEventType(eventType);
            if (eventNode == null)
                return false;
            if (!this.IsEventNodeEmpty(eventNode))
                return false;
            this.SgJZ(eventNode);
            return true;
        }

        public bool HasSingleEmptyCase(
          g9f eventNode,
          out IEnumerable<IxCase> cases)
        {
            // The out parameter is set even when the result is false, so callers such as
            // AddActionsToEvent can reuse the cases. Count() and First() each enumerate the lazy
            // sequence again.
            cases = this.GetChildrenCasesOfNode(eventNode);
            if (cases.Count() != 1)
                return false;
            return cases.First().IsEmpty;
        }

        public bool IsEventNodeEmpty(g9f eventNode)
        {
            // Empty means one of three things: no node or no children; a single case that is
            // IsEmpty and whose node passes ygum(); or no cases at all. A lone IsEmpty case whose
            // node still has children does not count as empty.
            if (eventNode == null || eventNode.ygum())
                return true;
            IEnumerable<IxCase> cases;
            if (this.HasSingleEmptyCase(eventNode, out cases) && eventNode.Children.First().ygum())
                return true;
            return !cases.Any();
        }

        public string GetFullConditionDescription(
          IxCase kase,
          bool scenarioMode,
          bool summary = false)
        {
            // When hUM.aUs.D2qK holds for the condition text, only the case description is
            // returned. Otherwise the description and the condition are joined with two fixed
            // pieces around the condition.
            string condition = this.GetConditionDescription(kase, scenarioMode, summary);
            if (hUM.aUs.D2qK(condition))
                return kase.Description;
            return string.Concat(kase.Description, fraD.xraI.qESJ(295786), condition, fraD.xraI.qESJ(22070));
        }

        public string GetConditionDescription(
          IxCase kase,
          bool scenarioMode,
          bool summary = false)
        {
            // Returns an empty string when no case of this case's event has a Condition, so
            // unconditional events show no condition text at all.
            if (!this.HasConditionalCase(this.SgJm(kase)))
                return "";
            // A case without a Condition gets one of two localized texts: one when it opens a
            // group (IsNewIfGroup or first position) and another otherwise.
            if (kase.Condition == null)
            {
                if (kase.IsNewIfGroup || this.IsFirstCase(kase))
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(295824));
                return DfF.nf1.i2JE(fraD.xraI.qESJ(295796));
            }
            // A conditioned case that opens a group returns its own full description; a later one
            // gets a localized prefix first.
            if (kase.IsNewIfGroup || this.IsFirstCase(kase))
                return kase.GetFullConditionDescription(scenarioMode, summary);
            return string.Concat(DfF.nf1.i2JE(fraD.xraI.qESJ(295842)), kase.GetFullConditionDescription(scenarioMode, summary));
        }

        public string GenerateActionString(IxEvent e)
        {
            // The text grows by passing the running text and one new piece to DfF.nf1.K2JI with a
            // fixed format. The event description comes first, then, for each case, its full
            // condition description in scenario mode with one fixed piece replaced, then each of
            // its actions.
            string text = "";
            List<IxCase> cases = this.GetAllCasesForEvent(e).ToList();
            // text is still empty here, so an event without cases yields an empty string.
            if (!cases.Any())
                return text.TrimEnd('\n');
            text = DfF.nf1.K2JI(fraD.xraI.qESJ(295856), new object[] { text, e.EventTypeDescription });
            foreach (IxCase ixCase in cases)
            {
                string description = this.GetFullConditionDescription(ixCase, true, false);
                if (!hUM.aUs.D2qK(description))
                    text = DfF.nf1.K2JI(fraD.xraI.qESJ(295876), new object[] { text, description.Replace(fraD.xraI.qESJ(2700), fraD.xraI.qESJ(295900)) });
                foreach (IxAction action in this.GetActionsFromCase(ixCase))
                {
                    IxExprAction exprAction = action as IxExprAction;
                    // IxExprAction contributes FullDescription; every other action contributes
                    // Description.
                    if (exprAction != null)
                        text = DfF.nf1.K2JI(fraD.xraI.qESJ(295908), new object[] { text, exprAction.FullDescription });
                    else
                        text = DfF.nf1.K2JI(fraD.xraI.qESJ(295908), new object[] { text, action.Description });
                }
            }
            return text.TrimEnd('\n');
        }

        public string EventCaseMapToString()
        {
            StringBuilder builder = new StringBuilder();
            // Only events for which IsBeforeItemLoad holds are included. Each non-empty block is
            // followed by a fixed separator, and trailing newlines and whitespace are trimmed at
            // the end.
            foreach (IxEvent ixEvent in this.GetAllEvents().Where(ev => PiS.EventTypeExtensions.IsBeforeItemLoad(ev.EventType)))
            {
                string text = this.GenerateActionString(ixEvent);
                if (!string.IsNullOrEmpty(text))
                    builder.Append(text + fraD.xraI.qESJ(2700));
            }
            return builder.ToString().TrimEnd('\n').Trim();
        }

        protected override Vryk HFZQ(object data)
        {
            // Wraps a pryg in uzg.SzS. cFZW reverses this and re-links the restored item to this
            // map through SetReferences.
            return new uzg.SzS((pryg)data);
        }

        protected override object cFZW(Vryk data)
        {
            object obj = ((uzg.SzS)data).cFVa();
            this.SetReferences(obj);
            return obj;
        }

        protected override string NFi2(
          g9f node,
          object obj,
          IGt<string> childrenLabels,
          string append = null)
        {
            // Events show their type description. A case with a null Description is named by
            // OIq.NgJw from IxCase.CASE_TEXT and the given labels, or gets an empty string when
            // there are no labels. Everything else goes to the base.
            IxEvent ixEvent = obj as IxEvent;
            if (ixEvent != null)
                return ixEvent.EventTypeDescription;
            IxCase ixCase = obj as IxCase;
            if (ixCase != null)
            {
                string description = ixCase.Description;
                if (description == null)
                {
                    if (childrenLabels.Any())
                        return OIq.NgJw(IxCase.CASE_TEXT, childrenLabels);
                    description = "";
                }
                return description;
            }
            return base.NFi2(node, obj, childrenLabels, append);
        }

        public override Guid bFit(g9f node)
        {
            // Casts node data to pryg, so it throws for data of any other type.
            return ((pryg)this.agJs(node)).vngU();
        }

        public override bool lFdk(ArrayList nodes, g9f node)
        {
            // Decides whether nodes may be dropped under node: at the root (node null) only
            // events, under an event only cases, under a case only actions, and never under an
            // action.
            Guid parentId = node != null ? this.bFit(node) : Guid.Empty;
            object targetData = node != null ? this.agJs(node) : null;
            if (targetData is IxAction)
                return false;
            bool targetIsCase = targetData is IxCase;
            bool targetIsEvent = targetData is IxEvent;
            foreach (g9f movedNode in nodes)
            {
                Guid movedId = this.bFit(movedNode);
                object movedData = this.agJs(movedNode);
                if (node == null)
                {
                    if (!(movedData is IxEvent))
                        return false;
                }
                else if (targetIsEvent)
                {
                    if (!(movedData is IxCase))
                        return false;
                }
                else if (targetIsCase)
                {
                    if (!(movedData is IxAction))
                        return false;
                }
                else
                {
                    return false;
                }
                // A set is also refused when OIq.xgJH(node, movedNode) holds or a moved node has
                // the target's id. One failing node rejects the whole set; an empty list is
                // accepted.
                if (node != null && OIq.xgJH(node, movedNode))
                    return false;
                if (parentId == movedId)
                    return false;
            }
            return true;
        }

        private void UpdateConditionalCases()
        {
            // Runs only after load has finished and while a node is selected. Each case with a
            // Condition then has UpdateDataSet called.
            if (!this.isLoaded)
                return;
            if (this.selectedNode == null)
                return;
            foreach (IxCase ixCase in this.GetAllCases().Where(c => c.Condition != null))
                ixCase.UpdateDataSet();
        }

        public EditBase GenerateModel(
          eDa converter,
          g9f currentNode,
          Dictionary<string, double> durations,
          bool packageMode = false,
          bool singleCaseMode = false,
          h9Q ixMap = null,
          Dictionary<Guid, Guid> lotsOfGuids = null)
        {
            // Reads the stored state through ytZ.TtB.cgfW with the string argument StoreCopiedData
            // writes under, and returns null when nothing usable is there.
            FRJ.cRo data = (FRJ.cRo)ytZ.TtB.cgfW(converter, fraD.xraI.qESJ(295934), this.TngZ());
            if (data == null)
                return null;
            // lotsOfGuids is filled only here. When the caller supplies ixMap, it keeps whatever
            // was passed, and AddActions treats a null map as leaving case ids unchanged.
            if (ixMap == null)
                ixMap = (h9Q)this.Copy(this.TngZ(), out lotsOfGuids);
            // Stored events take priority over stored cases, and cases over actions. Package mode
            // always pastes only the actions. Several events, unless singleCaseMode is set, are
            // merged event by event; otherwise the cases are pasted relative to currentNode.
            if (data.y2NC().Any())
            {
                if (packageMode)
                    this.AddActions(data.y2NC().SelectMany(ev => data.x2Nb().GetAllCasesForEvent(ev)).SelectMany(kase => data.x2Nb().GetActionsFromCase(kase)), currentNode, ixMap, lotsOfGuids, durations);
                else if (data.y2NC().Count > 1 && !singleCaseMode)
                    this.AddEventsToMap(data.y2NC(), data.x2Nb(), ixMap, durations);
                else
                    this.AddCases(data.y2NC().SelectMany(ev => data.x2Nb().GetAllCasesForEvent(ev)), currentNode, ixMap, data.x2Nb(), durations);
            }
            else if (data.n2Nz().Any())
            {
                if (packageMode)
                    this.AddActions(data.n2Nz().SelectMany(kase => data.x2Nb().GetActionsFromCase(kase)), currentNode, ixMap, lotsOfGuids, durations);
                else
                    this.AddCases(data.n2Nz(), currentNode, ixMap, data.x2Nb(), durations);
            }
            else
            {
                // With no events, cases or actions in the state, nothing is changed and null is
                // returned.
                if (!data.E207().Any())
                    return null;
                this.AddActions(data.E207(), currentNode, ixMap, lotsOfGuids, durations);
            }
            // The returned DLi.ELX receives both this map and the edited copy, together with the
            // id map and the document settings.
            return new DLi.ELX(this.SelectedNode, this, ixMap, lotsOfGuids, converter.DocumentSettings, packageMode, default(Guid), false);
        }

        public void MergeEventsFrom(h9Q ixMap)
        {
            // For each source event, the matching event here is found or created, falling back to
            // the default event. The source's cases are then appended with their data sets left
            // alone (updateDataSet false) and no durations.
            foreach (IxEvent sourceEvent in ixMap.GetAllEvents())
            {
                IxEvent targetEvent = GetOrAddMatchingEvent(this, sourceEvent, false);
                if (targetEvent != null)
                {
                    this.SgJm(targetEvent).tguf();
                    this.AddCasesToEvent(ixMap.GetAllCasesForEvent(sourceEvent), targetEvent, -1, this, ixMap, null, false);
                }
            }
        }

        private void AddEventsToMap(
          IEnumerable<IxEvent> events,
          h9Q sourceMap,
          h9Q targetMap,
          Dictionary<string, double> durations)
        {
            // Source events whose node is empty are skipped. The cases come from
            // sourceEvent.GetCaseEvents() rather than from a walk of the source tree.
            foreach (IxEvent sourceEvent in events)
            {
                g9f sourceEventNode = sourceMap.SgJm(sourceEvent);
                IxEvent targetEvent = GetOrAddMatchingEvent(targetMap, sourceEvent, false);
                if (!(targetEvent == null) && !sourceMap.IsEventNodeEmpty(sourceEventNode))
                    this.AddCasesToEvent(sourceEvent.GetCaseEvents(), targetEvent, -1, targetMap, sourceMap, durations, true);
            }
        }

        private void AddCasesToMap(
          IEnumerable<IxCase> cases,
          h9Q targetMap,
          int index,
          IxEvent targetEvent)
        {
            // Case copies go in at consecutive positions from index, and each copy's actions go
            // under it from position 0; for example, index 2 with two cases places them at 2 and
            // 3.
            foreach (IxCase kase in cases)
            {
                IxCase caseCopy = (IxCase)kase.Copy(this.TngZ());
                AddClipNodeToApp(targetMap, caseCopy, targetEvent, index);
                ++index;
                int actionIndex = 0;
                foreach (IxAction action in kase.IxActions())
                {
                    AddClipNodeToApp(targetMap, action.Copy(this.TngZ()), caseCopy, actionIndex);
                    ++actionIndex;
                }
            }
        }

        private void AddCasesToEvent(
          IEnumerable<IxCase> cases,
          IxEvent targetEvent,
          int index,
          h9Q targetMap,
          h9Q sourceMap,
          Dictionary<string, double> durations,
          bool updateDataSet = true)
        {
            // Decision order: empty input or a null target does nothing; an empty source event is
            // skipped; a lone empty case has its actions merged into the target directly; an empty
            // target gets the cases from 0; a target holding one empty case gets them from 1,
            // after it; otherwise at index.
            if (cases == null || !cases.Any() || targetEvent == null)
                return;
            // The source event is taken from the first case alone, so every case passed is
            // expected to belong to that same event.
            IxEvent sourceEvent = cases.First().GetParentEvent();
            g9f sourceEventNode = sourceMap.SgJm(sourceEvent);
            if (sourceMap.IsEventNodeEmpty(sourceEventNode))
                return;
            bool onlyEmptyCase;
            if (cases.Count() == 1)
                onlyEmptyCase = cases.First().IsEmpty;
            else
                onlyEmptyCase = false;
            if (onlyEmptyCase)
            {
                this.AddActionsToEvent(cases.First().IxActions(), targetEvent, targetMap, durations, updateDataSet);
                return;
            }
            g9f targetEventNode = targetMap.SgJm(targetEvent);
            if (targetEventNode.ygum())
            {
                this.AddCasesToMap(cases, targetMap, 0, targetEvent);
                return;
            }
            IEnumerable<IxCase> existingCases;
            if (targetMap.HasSingleEmptyCase(targetEventNode, out existingCases))
            {
                this.AddCasesToMap(cases, targetMap, 1, targetEvent);
                return;
            }
            // -1 means position targetEventNode.tguf(), the value used for appending elsewhere in
            // this class.
            if (index == -1)
                index = targetEventNode.tguf();
            this.AddCasesToMap(cases, targetMap, index, targetEvent);
        }

        private void AddCases(
          IEnumerable<IxCase> cases,
          g9f currentNode,
          h9Q targetMap,
          h9Q sourceMap,
          Dictionary<string, double> durations)
        {
            if (!cases.Any())
                return;
            IxEvent targetEvent;
            int index;
            // With no current node, the first case's parent event is matched in targetMap and
            // index -1 appends the cases.
            if (currentNode == null)
            {
                IxEvent parentEvent = cases.First().GetParentEvent();
                targetEvent = GetOrAddMatchingEvent(targetMap, parentEvent, false);
                if (targetEvent == null)
                    return;
                index = -1;
            }
            else
            {
                // An event node appends to that event. A case node inserts right after that case.
                // An action node inserts right after the case that holds the action.
                object data = this.agJs(currentNode);
                IxEvent currentEvent = data as IxEvent;
                if (currentEvent != null)
                {
                    targetEvent = currentEvent;
                    index = -1;
                }
                else if (data is IxCase)
                {
                    targetEvent = (IxEvent)this.agJs(currentNode.ParentNode);
                    index = currentNode.IndexInParent + 1;
                }
                else
                {
                    targetEvent = (IxEvent)this.agJs(currentNode.ParentNode.ParentNode);
                    index = currentNode.ParentNode.IndexInParent + 1;
                }
                // The event from this map is re-found in targetMap by type and raised ids. The
                // result may be null, and AddCasesToEvent then does nothing.
                targetEvent = targetMap.GetEvent(targetEvent.EventType, targetEvent.MasterContainingRaisedEventId, targetEvent.RaisedEventInfoId);
            }
            this.AddCasesToEvent(cases, targetEvent, index, targetMap, sourceMap, durations, true);
        }

        private void AddActions(
          IEnumerable<IxAction> actions,
          g9f currentNode,
          h9Q targetMap,
          IDictionary<Guid, Guid> oldIdsToNewIds,
          Dictionary<string, double> durations)
        {
            // Actions the owner does not allow are dropped before anything is placed.
            List<IxAction> allowedActions = actions.Where(this.IsActionAllowedInOwner).ToList();
            if (!allowedActions.Any())
                return;
            // Without currentNode, the actions go into the match of their own parent event. On an
            // event node they go into the matching event of targetMap.
            if (currentNode == null)
            {
                this.AddActionsToParentEvent(allowedActions, targetMap, durations);
                return;
            }
            object data = this.agJs(currentNode);
            IxEvent currentEvent = data as IxEvent;
            if (currentEvent != null)
            {
                IxEvent targetEvent = GetOrAddMatchingEvent(targetMap, currentEvent, false);
                this.AddActionsToEvent(allowedActions, targetEvent, targetMap, durations, true);
                return;
            }
            IxCase currentCase = data as IxCase;
            Guid caseId;
            int index;
            // On a case node the actions are placed at position currentNode.tguf() of that case.
            // On an action node they go right after that action within its case.
            if (currentCase != null)
            {
                caseId = currentCase.vngU();
                index = currentNode.tguf();
            }
            else
            {
                caseId = ((IxCase)this.agJs(currentNode.ParentNode)).vngU();
                index = currentNode.IndexInParent + 1;
            }
            // The case id is translated because the target is normally a copy. An id absent from a
            // non-null map throws KeyNotFoundException, and if FindCaseById returns null,
            // AddClipNodeToApp skips every insert.
            caseId = oldIdsToNewIds == null ? caseId : oldIdsToNewIds[caseId];
            IxCase targetCase = targetMap.FindCaseById(caseId);
            foreach (IxAction action in allowedActions)
            {
                IxAction actionCopy = (IxAction)action.Copy(this.TngZ());
                actionCopy.UpdateDataSet(action.DataSet);
                actionCopy.Durations = durations;
                AddClipNodeToApp(targetMap, actionCopy, targetCase, index);
                ++index;
            }
        }

        private bool IsActionAllowedInOwner(IxAction action)
        {
            // When the owner TngZ() is an f9o, only IxSetAdaptiveViewAction is rejected.
            // Elsewhere, only an IxFireEventsAction with Raised set is rejected.
            if (this.TngZ() is f9o)
                return !(action is IxSetAdaptiveViewAction);
            IxFireEventsAction ixFireEventsAction = action as IxFireEventsAction;
            if (ixFireEventsAction == null)
                return true;
            return !ixFireEventsAction.Raised;
        }

        private bool AddActionsToParentEvent(
          IEnumerable<IxAction> actions,
          h9Q targetMap,
          Dictionary<string, double> durations)
        {
            // Empty input counts as success; otherwise the first action's parent event decides the
            // target event for all of them.
            if (!actions.Any())
                return true;
            IxEvent parentEvent = actions.First().GetParentEvent();
            IxEvent targetEvent = GetOrAddMatchingEvent(targetMap, parentEvent, false);
            return this.AddActionsToEvent(actions, targetEvent, targetMap, durations, true);
        }

        private bool AddActionsToEvent(
          IEnumerable<IxAction> actions,
          IxEvent target,
          h9Q targetMap,
          Dictionary<string, double> durations,
          bool updateDataSet = true)
        {
            if (!actions.Any())
                return true;
            if (target == null)
                return false;
            IxCase ixCase;
            int index = 0;
            g9f eventNode = targetMap.SgJm(target);
            IEnumerable<IxCase> existingCases;
            // When the event holds a single empty case, the actions join that case after its
            // current children. Otherwise a new case is created and appended under the event, and
            // the actions start at 0.
            if (targetMap.HasSingleEmptyCase(eventNode, out existingCases))
            {
                ixCase = existingCases.First();
                index = eventNode.Children.First().tguf();
            }
            else
            {
                ixCase = new IxCase(this.TngZ());
                // The new case shares the target event's IxMap instead of pointing at this map.
                ixCase.IxMap = target.IxMap;
                // When sibling cases exist, NFi2 names the new case from their descriptions;
                // otherwise it keeps its default description.
                if (existingCases.Any())
                    ixCase.Description = this.NFi2(null, ixCase, new IGt<string>(existingCases.Select(c => c.Description)), null);
                AddClipNodeToApp(targetMap, ixCase, target, eventNode.tguf());
            }
            foreach (IxAction action in actions)
            {
                IxAction actionCopy = (IxAction)action.Copy(this.TngZ());
                // With updateDataSet false, copies keep whatever DataSet and Durations Copy gave
                // them; MergeEventsFrom takes this path.
                if (updateDataSet)
                {
                    actionCopy.UpdateDataSet(action.DataSet);
                    actionCopy.Durations = durations;
                }
                AddClipNodeToApp(targetMap, actionCopy, ixCase, index);
                ++index;
            }
            return true;
        }

        private static void AddClipNodeToApp(
          object targetApp,
          object data,
          object parentData,
          int index)
        {
            // Does nothing when parentData is null or has no node in the target map. Otherwise it
            // inserts data under that node at index through egJo, passing the current sibling
            // labels.
            if (parentData == null)
                return;
            OIq targetMap = (OIq)targetApp;
            g9f parentNode = targetMap.SgJm(parentData);
            if (parentNode == null)
                return;
            targetMap.egJo(null, parentNode, index, data, new IGt<string>(parentNode.Children.Select(child => targetMap.gFZ5(child))), null);
        }

        private static IxEvent GetOrAddMatchingEvent(
          object targetApp,
          object originalEvent,
          bool exactOnly = false)
        {
            h9Q targetMap = (h9Q)targetApp;
            IxEvent original = (IxEvent)originalEvent;
            IxEventType eventType = original.EventType;
            // Search order: an exact match by type and raised ids; a new event of the same type if
            // it is supported; a new raised event on the selected reference's master when the
            // original's RaisedEventInfoId is raisable here; finally, unless exactOnly is set, the
            // default event.
            IxEvent ixEvent = targetMap.GetEvent(eventType, original.MasterContainingRaisedEventId, original.RaisedEventInfoId);
            if (ixEvent != null)
                return ixEvent;
            if (targetMap.SupportedEventTypes.Contains(eventType))
            {
                ixEvent = new IxEvent(targetMap.TngZ(), eventType);
                targetMap.SgJf(null, targetMap.Tree, targetMap.Tree.tguf(), ixEvent);
                return ixEvent;
            }
            IxRaisedEventInfo raisedEventInfo = null;
            if (original.RaisedEventInfoId != Guid.Empty)
                raisedEventInfo = targetMap.RaisableEventInfos.FirstOrDefault(info => info.RaisedEventInfoId == original.RaisedEventInfoId);
            if (raisedEventInfo != null)
            {
                ixEvent = new IxEvent(targetMap.TngZ(), IxEventType.Raised);
                // The cast holds because RaisableEventInfos is non-empty only when SelectedNode is
                // a ReferenceDiagramObject with a master.
                ixEvent.MasterContainingRaisedEvent = ((ReferenceDiagramObject)targetMap.SelectedNode).ReferredMaster;
                ixEvent.RaisedEventInfoId = original.RaisedEventInfoId;
                targetMap.SgJf(null, targetMap.Tree, targetMap.Tree.tguf(), ixEvent);
                return ixEvent;
            }
            if (exactOnly)
                return null;
            return GetOrAddDefaultEvent(targetApp);
        }

        private static IxEvent GetOrAddDefaultEvent(object targetApp)
        {
            h9Q targetMap = (h9Q)targetApp;
            IxEvent ixEvent = null;
            // Returns the first existing event whenever the tree has any. Otherwise it creates the
            // first supported type, or else a raised event for the first raisable info. With none
            // of these the result is null.
            if (!targetMap.Tree.ygum())
                return targetMap.GetAllEvents().First();
            if (targetMap.SupportedEventTypes.Any())
            {
                ixEvent = new IxEvent(targetMap.TngZ(), targetMap.SupportedEventTypes.First());
                targetMap.SgJf(null, targetMap.Tree, targetMap.Tree.tguf(), ixEvent);
                return ixEvent;
            }
            if (targetMap.RaisableEventInfos.Any())
            {
                ixEvent = new IxEvent(targetMap.TngZ(), IxEventType.Raised);
                ixEvent.MasterContainingRaisedEvent = ((ReferenceDiagramObject)targetMap.SelectedNode).ReferredMaster;
                ixEvent.RaisedEventInfoId = targetMap.RaisableEventInfos.First().RaisedEventInfoId;
                targetMap.SgJf(null, targetMap.Tree, targetMap.Tree.tguf(), ixEvent);
            }
            return ixEvent;
        }

        public void CopyNodes(g9f node, IEnumerable<g9f> newNodes)
        {
            // The kind of node decides the kind of every new node, and each is cast to that type,
            // so a mixed selection throws when the sequence is enumerated.
            object dataOfNode = this.agJs(node);
            if (dataOfNode is IxEvent)
            {
                this.CopyEvents(newNodes.Select(n => (IxEvent)this.agJs(n)));
                return;
            }
            if (dataOfNode is IxCase)
            {
                this.CopyCases(newNodes.Select(n => (IxCase)this.agJs(n)));
                return;
            }
            if (dataOfNode is IxAction)
                this.CopyActions(newNodes.Select(n => (IxAction)this.agJs(n)));
        }

        private void CopyEvents(IEnumerable<IxEvent> events)
        {
            if (events.Any())
                StoreCopiedData(this.CreateEventsData(events));
        }

        private FRJ.cRo CreateEventsData(IEnumerable<IxEvent> events)
        {
            Dictionary<Guid, Guid> oldIdsToNewIds;
            // The state holds a full copy of the map plus the copied counterparts of the chosen
            // events, found by new id: selecting event A stores the copy whose id is
            // oldIdsToNewIds[A]. Counterparts not found are dropped.
            FRJ.cRo state = new FRJ.cRo(this.TngZ());
            state.z2NN((h9Q)this.Copy(this.TngZ(), out oldIdsToNewIds));
            state.l2N8(events.Select(ev => state.x2Nb().GetAllEvents().FirstOrDefault(copied => copied.vngU() == oldIdsToNewIds[ev.vngU()])).Where(ev => ev != null).ToList());
            return state;
        }

        private void CopyCases(IEnumerable<IxCase> cases)
        {
            if (cases.Any())
                StoreCopiedData(this.CreateCasesData(cases));
        }

        private FRJ.cRo CreateCasesData(IEnumerable<IxCase> cases)
        {
            Dictionary<Guid, Guid> oldToNewIds;
            FRJ.cRo state = new FRJ.cRo(this.TngZ());
            state.z2NN((h9Q)this.Copy(this.TngZ(), out oldToNewIds));
            List<IxCase> copiedCases = new List<IxCase>();
            // Chosen cases are located in the copy through the id map, in selection order, and any
            // case not found there is skipped.
            foreach (Guid id in cases.Select(c => oldToNewIds[c.vngU()]))
            {
                IxCase copiedCase = state.x2Nb().GetAllCases().FirstOrDefault(c => c.vngU().Equals(id));
                if (copiedCase != null)
                    copiedCases.Add(copiedCase);
            }
            state.u20r(copiedCases);
            return state;
        }

        private void CopyActions(IEnumerable<IxAction> actions)
        {
            if (actions.Any())
                StoreCopiedData(this.CreateActionsData(actions));
        }

        private FRJ.cRo CreateActionsData(IEnumerable<IxAction> actions)
        {
            Dictionary<Guid, Guid> oldToNewIds;
            FRJ.cRo state = new FRJ.cRo(this.TngZ());
            state.z2NN((h9Q)this.Copy(this.TngZ(), out oldToNewIds));
            List<IxAction> copiedActions = new List<IxAction>();
            // Actions are searched across every case of the copy; an id absent from the map throws
            // KeyNotFoundException.
            foreach (Guid id in actions.Select(a => oldToNewIds[a.vngU()]))
            {
                IxAction copiedAction = state.x2Nb().GetAllCases().SelectMany(kase => state.x2Nb().GetActionsFromCase(kase)).FirstOrDefault(a => a.vngU().Equals(id));
                if (copiedAction != null)
                    copiedActions.Add(copiedAction);
            }
            state.R20G(copiedActions);
            return state;
        }

        private static void StoreCopiedData(object data)
        {
            // Writes under the same string argument GenerateModel reads with.
            ytZ.TtB.IgfP(data, fraD.xraI.qESJ(295934));
        }

        public void ConvertLegacyActions()
        {
            // Replaces each IxExprAction with one IxActionSetFunction per sub-expression, inserted
            // from the removed action's position onward. Each oLy is replaced by a single
            // IxActionSetFunction that wraps one call per entry of xgDu(). Only action nodes are
            // removed and added.
            foreach (IxCase kase in this.GetAllCases())
            {
                foreach (IxExprAction exprAction in this.GetActionsFromCase(kase).OfType<IxExprAction>())
                {
                    g9f actionNode = this.SgJm(exprAction);
                    int index = actionNode.IndexInParent;
                    this.SgJZ(actionNode);
                    foreach (Expr expr in exprAction.Action.SubExpressions)
                    {
                        // Every sub-expression is expected to be an FCall; the cast throws
                        // otherwise.
                        FCall call = (FCall)expr;
                        Block block = new Block(this.TngZ());
                        // Calls with one particular function name are rebuilt with a path literal
                        // from k9T.sgcV and the call's second argument (GetArg(1)). All other
                        // calls are copied as they are.
                        if (call.FunctionName == fraD.xraI.qESJ(88458))
                        {
                            FCall replacement = new FCall(this.TngZ(), fraD.xraI.qESJ(1602), new Expr[] { new DiagramObjectPathLiteral(this.TngZ(), k9T.sgcV(this.TngZ())), call.GetArg(1) });
                            block.AddSubExpression(replacement);
                        }
                        else
                        {
                            block.AddSubExpression((Expr)call.Copy(this.TngZ()));
                        }
                        IxActionSetFunction setFunction = new IxActionSetFunction(this.TngZ(), call.FunctionName);
                        setFunction.Action = block;
                        // index++ keeps the generated functions in the same order as the
                        // sub-expressions, all at the position the old action held.
                        this.SgJf(null, this.SgJm(kase), index++, setFunction);
                    }
                }
                foreach (oLy legacyAction in this.GetActionsFromCase(kase).OfType<oLy>())
                {
                    g9f actionNode = this.SgJm(legacyAction);
                    int index = actionNode.IndexInParent;
                    this.SgJZ(actionNode);
                    Block block = new Block(this.TngZ());
                    foreach (KeyValuePair<k9T, StylePropertyValueSetActionType> pair in legacyAction.xgDu())
                    {
                        string value = "";
                        // Each selection kind maps to a fixed string literal; any other value
                        // leaves the empty string.
                        switch (pair.Value)
                        {
                            case StylePropertyValueSetActionType.NotSelected:
                                value = fraD.xraI.qESJ(61790);
                                break;
                            case StylePropertyValueSetActionType.Selected:
                                value = fraD.xraI.qESJ(1678);
                                break;
                            case StylePropertyValueSetActionType.ToggleSelected:
                                value = fraD.xraI.qESJ(1690);
                                break;
                        }
                        FCall call = new FCall(this.TngZ(), fraD.xraI.qESJ(1534), new Expr[] { new DiagramObjectPathLiteral(this.TngZ(), pair.Key), new StringLiteral(this.TngZ(), value, (Q98.Q9a)null, (OR9.TRR)null, (OR9.TRR)null) });
                        block.AddSubExpression(call);
                    }
                    IxActionSetFunction setFunction = new IxActionSetFunction(this.TngZ(), fraD.xraI.qESJ(1534));
                    setFunction.Action = block;
                    this.SgJf(null, this.SgJm(kase), index, setFunction);
                }
            }
        }

        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            // Content at exactly version X2m2 has the first IxOnLoadVariableAction of each case
            // moved to position 0 of that case.
            if (this.yngD() == xiV.HiK.X2m2)
            {
                foreach (IxCase kase in this.GetAllEvents().SelectMany(ev => this.GetChildCases(ev.EventType)))
                {
                    g9f actionNode = this.GetActionsFromCase(kase).OfType<IxOnLoadVariableAction>().Select(action => this.SgJm(action)).FirstOrDefault();
                    if (actionNode != null && actionNode.IndexInParent != 0)
                        actionNode.eguA(this.SgJm(kase), 0);
                }
            }
            // Content older than h2mn has the first IxOnLoadVariableAction of each case replaced,
            // at the same position, by an IxExprAction. That action calls one fixed function with
            // a global variable, found or created under a localized name, and the old action's
            // StringValue.
            if (this.yngD() < xiV.HiK.h2mn)
            {
                foreach (IxCase kase in this.GetAllEvents().SelectMany(ev => this.GetChildCases(ev.EventType)))
                {
                    IxOnLoadVariableAction onLoadAction = this.GetActionsFromCase(kase).OfType<IxOnLoadVariableAction>().FirstOrDefault();
                    if (onLoadAction == null)
                        continue;
                    g9f actionNode = this.SgJm(onLoadAction);
                    ql6.llH variable = this.pFVH().GlobalVariableSet.bY0a(DfF.nf1.i2JE(fraD.xraI.qESJ(291576)), false);
                    if (variable == null)
                        variable = this.pFVH().GlobalVariableSet.BY0V(DfF.nf1.i2JE(fraD.xraI.qESJ(291576)), "");
                    Block block = new Block(this.TngZ());
                    block.AddSubExpression(new FCall(this.TngZ(), fraD.xraI.qESJ(59388), new Expr[] { new GlobalVariableLiteral(this.TngZ(), (srMT.irMv)variable), new StringLiteral(this.TngZ(), onLoadAction.StringValue, (Q98.Q9a)null, (OR9.TRR)null, (OR9.TRR)null) }));
                    int index = actionNode.IndexInParent;
                    this.SgJZ(actionNode);
                    IxExprAction exprAction = new IxExprAction(this.TngZ());
                    exprAction.Action = block;
                    this.SgJf(null, this.SgJm(kase), index, exprAction);
                }
            }
            // Content older than p2mQ is cleaned up: event nodes with tguf() 0 are removed, and
            // for those with tguf() 1, a single case without a Condition whose Description equals
            // one localized text has the description cleared, with its event removed when the case
            // node passes ygum().
            if (this.yngD() < xiV.HiK.p2mQ && !this.Tree.ygum())
            {
                using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => this.cg4F = value), this.cg4F))
                {
                    // ToList takes a snapshot first because the loop removes event nodes from
                    // Tree.Children.
                    foreach (g9f eventNode in this.Tree.Children.Where(node => node.tguf() <= 1).ToList())
                    {
                        if (eventNode.tguf() == 0)
                        {
                            this.SgJZ(eventNode);
                            continue;
                        }
                        g9f caseNode = eventNode.Children.First();
                        IxCase ixCase = (IxCase)this.agJs(caseNode);
                        if (ixCase.Condition == null && ixCase.Description == DfF.nf1.i2JE(fraD.xraI.qESJ(296018)))
                        {
                            ixCase.Description = "";
                            if (caseNode.ygum())
                                this.SgJZ(eventNode);
                        }
                    }
                }
            }
            // Set only after the migrations. From now on SelectedNode changes refresh conditional
            // cases, and the call below does so once for the current selection.
            this.isLoaded = true;
            this.UpdateConditionalCases();
        }
    }
}
