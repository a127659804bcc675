/*
 * Keeps an interaction map as a three-level tree under Tree: root children hold IxEvent values,
 * event nodes hold IxCase children and case nodes hold IxAction children. The finders (T0qF, Y0q5,
 * u0qn, M0qN, g0qU, s0qV, x0qr) walk that tree through J01S and H01Y. X0qY, e0q6 and the static
 * FindOrCreateEvent append missing events after the last root child. y04g puts a full copy of the
 * map on the clipboard with the selected items remapped through the old-to-new id dictionary. S04v
 * reads that data back, pastes it into a copy of this map and returns an edit command. The member
 * diagram object reference decides which event types and raised events are offered. Setting the
 * reference notifies subscribers and, after OnLoadComplete, refreshes the conditional cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IFe
{
    //############################################################
    public class lFK : wYP.wYl
    {
        /// <summary>
        /// Created on the first subscription and null until then, so removing and raising both
        /// check for null first.
        /// </summary>
        global::Events.WeakEvent<S2p.ValueEventArgs<uJ0.ILifeCycleItem>> referenceChangedHandlers     = null;
        /// <summary>
        /// Backing field for MemberDiagramObjectReference. Only N04o writes it, so every change,
        /// including the one made by the first constructor, goes through the change notification
        /// and the case refresh.
        /// </summary>
        uJ0.ILifeCycleItem                   memberDiagramObjectReference = null;
        /// <summary>
        /// When true, V04H offers only the types in packageModeEventTypes, whatever the reference
        /// is.
        /// </summary>
        bool                      packageMode                  = false;
        readonly Quaratia.Constants.IxEventType[] packageModeEventTypes = { Quaratia.Constants.IxEventType.OnLoad };
        /// <summary>
        /// Stays false until the end of OnLoadComplete. Until then UpdateConditionalCases does
        /// nothing, so reference changes made while loading leave case data sets untouched.
        /// </summary>
        bool loadCompleted;
        //########################################################
        public lFK(gzw.qzn p, uJ0.ILifeCycleItem rd) : 
              base(p)
        { N04o(rd); }
        //########################################################
        public lFK(gzw.qzn p, System.Guid recycleText) :
              base(p, recycleText) {}
        //########################################################
        public event EventHandler<S2p.ValueEventArgs<uJ0.ILifeCycleItem>> MemberDiagramObjectReferenceChanged
        {
          add
          {
            // The handler list is created on the first add, so a map nobody listens to never
            // allocates one.
            if ( referenceChangedHandlers == null ) { referenceChangedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<uJ0.ILifeCycleItem>>(); }
            referenceChangedHandlers.Add(value, true);
          }
          remove
          {
            // The field is read into a local once, so the null check and the removal use the same
            // instance. Removing before any add does nothing.
            var handlers = referenceChangedHandlers;
            if ( handlers == null ) { return; }
            handlers.Remove(value);
          }
        }
        //########################################################
        public uJ0.ILifeCycleItem MemberDiagramObjectReference { get { return memberDiagramObjectReference; } set { N04o(value); } }
        //########################################################
        public void N04o(uJ0.ILifeCycleItem n) 
        {
          // Assigning the instance already held, including null over null, returns early. No event
          // is raised and no case is refreshed.
          if ( ReferenceEquals(MemberDiagramObjectReference, n) ) { return; }

          memberDiagramObjectReference = n;

          var handlers = referenceChangedHandlers;
          if ( handlers != null ) {
              // The field is already updated when handlers run, so reading
              // MemberDiagramObjectReference inside a handler gives the new value.
              handlers.Raise(this, new S2p.ValueEventArgs<uJ0.ILifeCycleItem>(MemberDiagramObjectReference));
          }

          // Runs after the handlers, so they still see case data sets from before this refresh.
          UpdateConditionalCases();
        }
        //########################################################
        public xFg.gFU f0qd() 
        {
          // The referred master is returned only when the reference is a ReferenceDiagramObject,
          // its ReferredMaster is non-null and FmMK() on it is false. Each other case gives null.
          var referenceObj = MemberDiagramObjectReference as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
            
          // bad type
          if ( referenceObj == null )
          {
            return null;
          }
          if ( referenceObj.ReferredMaster == null )
          {
            return null;
          }
          if ( referenceObj.ReferredMaster.FmMK() )
          {
            return null;
          }
          return referenceObj.ReferredMaster;
        }
        /// <summary>
        /// Plain flag with no side effects. In this class it is read only by V04H.
        /// </summary>
        public bool PackageMode { get { return packageMode; } set { packageMode = value; } }
        //########################################################
        public IEnumerable<Quaratia.Constants.IxEventType> V04H() 
        {
          // The checks run in order: package mode wins over the reference type, then an oJ2
          // reference, then an SFf reference. Any other reference, or null, gives a new empty list
          // rather than null.
          if (PackageMode) { return packageModeEventTypes; }
          if (MemberDiagramObjectReference is YJv.oJ2 page ) { return page.SupportedIxEventTypes; }
          if (MemberDiagramObjectReference is yFn.SFf mDiagramObj) { return mDiagramObj.u0ix(); }
          return new List<Quaratia.Constants.IxEventType>();
        }
        //########################################################
        public IEnumerable<Quaratia.DocumentModel.Interaction.IxRaisedEventInfo> e04V() 
        {
          // Raised event infos come only from the referred master of a ReferenceDiagramObject
          // reference. FindOrCreateEvent relies on this when it casts the reference after finding
          // a match here. Otherwise a new empty list is returned, never null.
          var reference = MemberDiagramObjectReference as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
          if ( reference is not null && reference.ReferredMaster != null )
          {
            return reference.ReferredMaster.r0O0();
          }
          else{
            return new List<Quaratia.DocumentModel.Interaction.IxRaisedEventInfo>();
          }
        }
        //########################################################
        public override string TypeName { get { return "InteractionMap"; } }
        //########################################################
        public override void WCa1(iFk.TreeMapNode t, object v)
        {
          // After the base has handled the node, the value is tied to this map if it is an event,
          // case or action.
          base.WCa1(t, v); AssignInteractionMap(v);
        }
        //########################################################
        public override pxsC.gxsT Copy(
                                      gzw.qzn                      newOwner,
                                      out Dictionary<System.Guid, System.Guid> oldIdsToNewIds
                                      )
        {
          // The base copy fills oldIdsToNewIds with each original id mapped to its copy's id. The
          // copy is given the same reference instance as this map, so it raises its own change
          // event and refresh.
          var mapCopy = (lFK)base.Copy(newOwner, out oldIdsToNewIds);
          mapCopy.N04o(MemberDiagramObjectReference);
          // Only events that point at a master are collected, so that the matching copied event
          // can be given the same MasterContainingRaisedEvent below.
          var eventsToCopy = T0qF().Where(e => e.MasterContainingRaisedEvent != null)
                             .ToList();
          // Copied events with a non-empty master id are indexed by their own id. ToDictionary
          // throws if two of them share an id.
          var eventsById = mapCopy.T0qF().Where(e => e.MasterContainingRaisedEventId != System.Guid.Empty)
                                 .Select(e => new KeyValuePair<Guid, Quaratia.DocumentModel.Interaction.IxEvent>(e.EmsJ(), e))
                                 .ToDictionary(p => p.Key, p => p.Value);
          foreach(var ev in eventsToCopy)
          {
            // Each original event's id is translated through oldIdsToNewIds to find its copy. An
            // original without a mapped id, or whose copy is missing from eventsById, makes the
            // lookup throw KeyNotFoundException.
            eventsById[oldIdsToNewIds[ev.EmsJ()]].MasterContainingRaisedEvent = ev.MasterContainingRaisedEvent;
          }
          return mapCopy;
        }
        //################################################################
        public override pxsC.gxsT XCaG()
        {
          // No id map is produced here. Each original event is looked up in the copy under its own
          // EmsJ value, so the lookup finds the copies only if they carry the same ids as the
          // originals.
          var interactionMapCopy = (lFK)base.XCaG(); interactionMapCopy.N04o(MemberDiagramObjectReference);
          var eventsToCopy = T0qF().Where(ev => ev.MasterContainingRaisedEvent != null)
                                   .ToList();
          var eventsById = interactionMapCopy.T0qF().Where(ev => ev.MasterContainingRaisedEventId != System.Guid.Empty)
                                 .Select(e => new KeyValuePair<Guid, Quaratia.DocumentModel.Interaction.IxEvent>(e.EmsJ(), e))
                                 .ToDictionary(p => p.Key, p => p.Value);

          foreach(var ev in eventsToCopy)
          {
            eventsById[ev.EmsJ()].MasterContainingRaisedEvent = ev.MasterContainingRaisedEvent;
          }

          return interactionMapCopy;
        }
        //########################################################
        void AssignInteractionMap(object v)
        {
          // Only these three types are tied to the map. The checks exclude each other, so the
          // first match wins, and any other value is ignored.
          if ( v is Quaratia.DocumentModel.Interaction.IxEvent ev ) { ev.IxMap = this; }
          else if ( v is Quaratia.DocumentModel.Interaction.IxCase kase ) { kase.IxMap = this; }
          else if ( v is Quaratia.DocumentModel.Interaction.IxAction action) { action.IxMap = this; }
        }
        //############################################################
        //  Functions

        public bool IsEmpty() { return !M0qN().Any(); }

        //################################################################
        //#   Finders
        //################################################################
        public System.Collections.Generic.Dictionary<Quaratia.Constants.IxEventType, iFk.TreeMapNode> G0qH()
        {
          // Maps each event type to its root child. If two events share a type, as raised events
          // from different masters can, the later child overwrites the earlier entry.
          System.Collections.Generic.Dictionary<Quaratia.Constants.IxEventType, iFk.TreeMapNode> result = new ();
          
          // A root with no children gives an empty dictionary.
          if ( Tree.IsLeafNode() ) { return result; }
          
          foreach(var node in Tree.Children)
          {
            // Every root child must hold an IxEvent, otherwise the cast throws.
            var c = (Quaratia.DocumentModel.Interaction.IxEvent)J01S(node);
            result[c.EventType] = node;
          }
          return result;
        }
        //################################################################
        public System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxEvent> T0qF()
        {
          // Lazy projection over the root's children that is re-run on each enumeration. Loops
          // that change the tree, such as in Copy, first take a snapshot with ToList. Cast throws
          // on a child that is not an IxEvent.
          if ( !Tree.IsLeafNode() ) { return Tree.Children.Select(child => J01S(child))
                                              .Cast<Quaratia.DocumentModel.Interaction.IxEvent>();
                              }
          else { System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxEvent> results = new List<Quaratia.DocumentModel.Interaction.IxEvent>(); 
                 return results;
               }
        }
        //################################################################
        public Quaratia.DocumentModel.Interaction.IxEvent s0qV(
                                                            Quaratia.Constants.IxEventType                 eventType,
                                                            System.Guid                                 masterContainingRaisedEventId = new System.Guid(),
                                                            System.Guid                                 raisedEventInfoId   = new System.Guid()
                                                           )
        {
          if ( Tree.IsLeafNode() ) { return null; }
          
          foreach(var child in Tree.Children)
          {
            var ev = (Quaratia.DocumentModel.Interaction.IxEvent)J01S(child);

            // For a type other than Raised, the first child with that type is returned and both id
            // arguments are ignored. For Raised, the master id and the info id must both match.
            if ( ev.EventType  != eventType               ) { continue;                        }

            if ( ev.EventType != Quaratia.Constants.IxEventType.Raised ) { return ev; } // Local event is found

            // Both id arguments default to Guid.Empty, so a Raised lookup without ids matches only
            // an event whose master id and info id are both empty.
            if ( !ev.MasterContainingRaisedEventId.Equals(masterContainingRaisedEventId) ) { continue; }
            
            if ( ev.RaisedEventInfoId.Equals(raisedEventInfoId) ) { return ev; } // Raised event is found
          }
          return null;
        }
        //################################################################
        public bool P0q2(iFk.TreeMapNode n)
        {
          var data = J01S(n);

          // case lives in an event, action lives in a case
          if (data is Quaratia.DocumentModel.Interaction.IxCase) { n = n.ParentNode; }
          // Moves n up to its event node: a case climbs one level and an action two, following the
          // event, case, action nesting.
          if (data is Quaratia.DocumentModel.Interaction.IxAction) { n = n.ParentNode.ParentNode; }

          var containing_event = J01S(n) as Quaratia.DocumentModel.Interaction.IxEvent;
          // Any other value, such as the root's, gives false.
          if ( containing_event == null ) { return false; }

          // True when at least one case of that event has a condition. z04M uses this to decide
          // whether any case of the event shows condition text.
          return Y0q5(containing_event).Any(kase => kase.Condition != null);
        }
        //################################################################
        public IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> X0qf(Quaratia.Constants.IxEventType eventType)
        {
          // Only the first event node of the type, found by g0qU, is used. Cases of other events
          // with the same type are not included.
          return CasesOfNode(g0qU(eventType));
        }
        //################################################################
        public IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> Y0q5(Quaratia.DocumentModel.Interaction.IxEvent v)
        {
          // The event's own node is looked up, so this works for any of several events that share
          // a type.
          return CasesOfNode(H01Y(v)) ;
        }
        //################################################################
        private IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> CasesOfNode(
                                                                        iFk.TreeMapNode n
                                                                        )
        {
          // A null node or one without children gives an empty list. OfType skips any child that
          // is not a case.
          if (n != null && !n.IsLeafNode())
          { 
            return n.Children.Select(child => J01S(child))
                    .OfType<Quaratia.DocumentModel.Interaction.IxCase>();
          }
          else { System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> results = new List<Quaratia.DocumentModel.Interaction.IxCase>(); 
                 return results;
               }
        }
        //################################################################
        public IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> o0qc()
        {
          // All actions of the map in tree order: event by event, then case by case, then each
          // case's actions.
          return M0qN().SelectMany(u0qn);
        }
        //################################################################
        public IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> M0qN()
        {
          // Flattens the cases of every event. IsEmpty is built on this, so a map whose events
          // have no cases counts as empty.
          return T0qF().SelectMany(Y0q5);
        }
        //################################################################
        public Quaratia.DocumentModel.Interaction.IxCase n0qS(System.Guid id)
        {
          // Linear search over every case of every event.
          return M0qN().Where(kase => kase.EmsJ().Equals(id)).FirstOrDefault(); // Returns null if not found
        }
        //################################################################
        public IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> u0qn(Quaratia.DocumentModel.Interaction.IxCase c)
        {
          // The case's own node is looked up, because a case's children are its actions.
          var parent = H01Y(c);
          if (parent != null && !parent.IsLeafNode())
          { 
            return parent.Children.Select(child => J01S(child)).OfType<Quaratia.DocumentModel.Interaction.IxAction>(); 
          }
          else {System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> results = new List<Quaratia.DocumentModel.Interaction.IxAction>(); 
                return results;
                }
        }
        //################################################################
        public iFk.TreeMapNode g0qU(Quaratia.Constants.IxEventType eventType)
        {
          if ( Tree.IsLeafNode() ) { return null; }

          // The cast throws if a root child is not an IxEvent.
          return Tree.Children.FirstOrDefault(node => ((Quaratia.DocumentModel.Interaction.IxEvent)J01S(node)).EventType == eventType); // Returns null when none found
        }
        //################################################################
        public iFk.TreeMapNode X0qY(Quaratia.Constants.IxEventType t)
        {
          // Returns the existing first event node of the type, or appends a new event of that
          // type.
          iFk.TreeMapNode e = g0qU(t);
          if ( e != null ) { return e; }
          // The current child count is passed as the position, so the new event goes after all
          // existing events. Example: with 3 events, the new one lands at index 3.
          return A01L(null, Tree, Tree.GetChildrenCount(), new Quaratia.DocumentModel.Interaction.IxEvent(Vmsi(), t));
        }
        //################################################################
        public iFk.TreeMapNode e0q6(System.Guid masterContainingRaisedEventId, System.Guid raisedEventInfoId)
        {
          // An existing raised event matching both ids is reused. Otherwise one is created only
          // when f0qd yields a master, and null is returned if it does not.
          var ev_node = x0qr(masterContainingRaisedEventId, raisedEventInfoId);
          if ( ev_node != null) return ev_node;
          else{ // couldn't find it. add it instead
            xFg.gFU page = f0qd();
            if (page == null) { return null; }

            // The new raised event points at the master from f0qd and stores the requested info
            // id. The masterContainingRaisedEventId argument is not assigned on it here.
            Quaratia.DocumentModel.Interaction.IxEvent new_event = new(Vmsi(), Quaratia.Constants.IxEventType.Raised)
            {
              MasterContainingRaisedEvent = page,
              RaisedEventInfoId = raisedEventInfoId,
            };
            return A01L(null, Tree, Tree.GetChildrenCount(), new_event);
          }
        }
        //################################################################
        public iFk.TreeMapNode x0qr(System.Guid masterContainingRaisedEventId, System.Guid raisedEventInfoId)
        {
          if (Tree.IsLeafNode()) { return null; }

          foreach(var node in Tree.Children)
          {
            var ev = (Quaratia.DocumentModel.Interaction.IxEvent)J01S(node);
            // Unlike s0qV, this returns the node rather than the event and never matches a
            // non-raised event.
            if (ev.EventType != Quaratia.Constants.IxEventType.Raised) { continue; }

            if ( !ev.MasterContainingRaisedEventId.Equals(masterContainingRaisedEventId) ) { continue; }
            
            if ( ev.RaisedEventInfoId.Equals(raisedEventInfoId) ) { return node; }
          }
          return null;
        }
        //################################################################
        public Quaratia.DocumentModel.Interaction.IxEvent i0qp(Quaratia.DocumentModel.Interaction.IxCase c)
        {
          // A case's parent node holds its event.
          iFk.TreeMapNode p = H01Y(c).ParentNode;
          return (Quaratia.DocumentModel.Interaction.IxEvent)J01S(p);
        }
        //################################################################
        public Quaratia.DocumentModel.Interaction.IxEvent G0qX(Quaratia.DocumentModel.Interaction.IxAction a)
        {
          // An action sits two levels below its event: action node, then case node, then event
          // node.
          iFk.TreeMapNode p = H01Y(a).ParentNode.ParentNode;
          return (Quaratia.DocumentModel.Interaction.IxEvent)J01S(p);
        }
        //################################################################
        public Quaratia.DocumentModel.Interaction.IxCase L0qA(Quaratia.DocumentModel.Interaction.IxAction a)
        {
          iFk.TreeMapNode p = H01Y(a).ParentNode;
          return (Quaratia.DocumentModel.Interaction.IxCase)J01S(p);
        }
        //################################################################
        //#   Text
        //################################################################
        public override void QCFF(
                                 iFk.TreeMapNode n,
                                 System.String text
                                ) 
        {
          object o = J01S(n);

          // Only case descriptions can be changed through text. Event nodes, action nodes and any
          // other value ignore it.
          if ( o is Quaratia.DocumentModel.Interaction.IxEvent )  { return; }
          if ( o is Quaratia.DocumentModel.Interaction.IxAction ) { return; }
          if ( o is Quaratia.DocumentModel.Interaction.IxCase kase ) { kase.Description = text; } // write
        }
        //################################################################
        public override string lCFc(iFk.TreeMapNode n)
        {
          // Events show their type description, cases their description and actions their display
          // name. Any other value gives an empty string.
          object o = J01S(n);

          if ( o is Quaratia.DocumentModel.Interaction.IxEvent ) { return ((Quaratia.DocumentModel.Interaction.IxEvent)o).EventTypeDescription; }
          else
          {  
            if (o is Quaratia.DocumentModel.Interaction.IxCase ){ return  ((Quaratia.DocumentModel.Interaction.IxCase)o).Description;  }
            else
            { 
              if (o is Quaratia.DocumentModel.Interaction.IxAction) { return  ((Quaratia.DocumentModel.Interaction.IxAction)o).DisplayName;  }
            }
          }
          return "";
        }
        //################################################################
        public override string xCFa(iFk.TreeMapNode n)
        {
          // Same mapping as lCFc. InsertChild and k0qj use this one to collect the texts of a
          // node's children.
          object o = J01S(n);

          if ( o is Quaratia.DocumentModel.Interaction.IxEvent ) { return ((Quaratia.DocumentModel.Interaction.IxEvent)o).EventTypeDescription;  }

          else
          { 
            if (o is Quaratia.DocumentModel.Interaction.IxCase ){ return ((Quaratia.DocumentModel.Interaction.IxCase)o).Description; }
            else
            { 
              if (o is Quaratia.DocumentModel.Interaction.IxAction) { return ((Quaratia.DocumentModel.Interaction.IxAction)o).DisplayName; }
            }
          }
          return "";
        }
        //################################################################
        public Jr9.brh<System.String> k0qj(iFk.TreeMapNode n)
        {
          // One cell per direct child of n, in child order. A leaf node gives an empty list.
          Jr9.brh<System.String> cells = new ();

          if ( !n.IsLeafNode() )
          {
            foreach(var child in n.Children)
            {  
              cells.Add(xCFa(child));
            }
          }
          return cells;
        }
        //################################################################
        //#  readers
        //################################################################
        public bool a0qL(Quaratia.DocumentModel.Interaction.IxCase c) { return H01Y(c).IndexInParent == 0; }
        //################################################################
        public bool isLastElseInIfSequence(Quaratia.DocumentModel.Interaction.IxCase c)
        {
          // The sequence ends at c when no case follows it in its event or the next case starts a
          // new if-group.
          var node = H01Y(c);
          var siblings = node.ParentNode.Children;
          var next = node.IndexInParent + 1;
          // Example: with cases at indices 0, 1 and 2 under one event, c at index 2 gives next =
          // 3, which is past the end, so the result is true. c at index 0 ends the sequence only
          // if the case at index 1 has IsNewIfGroup set.
          return next >= siblings.Count || CaseOf(siblings[next]).IsNewIfGroup;
        }
        //################################################################
        public bool q0qz(Quaratia.Constants.IxEventType eventType)
        {
          // Only the first event node of the type is checked. It is handed to a0Kw and true is
          // returned only when J04t counts it as empty. A missing event gives false.
          var n = g0qU(eventType);
          if ( n != null ) 
          { 
            if ( J04t(n)) {a0Kw(n);  return true; }
          }
          return false;
        }
        //################################################################
        public bool L04w(iFk.TreeMapNode node, out IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> r)
        {
          // r is always assigned, even when false is returned, so callers can still use the cases.
          // True means exactly one case and that case reports IsEmpty. Count() runs the whole lazy
          // sequence.
          r = CasesOfNode(node);
          if (r.Count() == 1 ) { return r.First().IsEmpty; }
          return false;
        }
        //################################################################
        public bool J04t(iFk.TreeMapNode n)
        {
          // invalid or empty are effectively equivalent
          if ( n == null ) {  return true; }
          // A node with no children also counts as empty.
          if ( n.IsLeafNode()  ) {  return true; }

          IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> cases = default;
          // A single empty case that itself has no actions makes the event empty. A single empty
          // case that holds actions does not.
          if ( L04w(n, out cases) && n.Children.First().IsLeafNode() ) { return true; }
          // Otherwise the node is empty only when none of its children are cases.
          return !cases.Any();
        }
        //################################################################
        public string W04h(
                         Quaratia.DocumentModel.Interaction.IxCase c,
                         System.Boolean includeConditionText,
                         System.Boolean usesSameCaseFormatting = false)
        {
          // When z04M gives a non-empty prefix P for a case whose description is D, the result is
          // D (P). An empty prefix gives D alone.
          var result = z04M(c, includeConditionText, usesSameCaseFormatting);
          if ( global::MelsaVan.StringExtensions.IsEmpty(result) )
          {
            return c.Description;
          }
          else
          {
            return $"{c.Description} ({result})";
          }
        }
        //################################################################
        public string z04M(
                           Quaratia.DocumentModel.Interaction.IxCase c,
                           System.Boolean includeConditionText,
                           System.Boolean usesSameCaseFormatting = false)
        {
          // No prefix at all unless the case's event has at least one conditional case, so events
          // with only unconditional cases show bare descriptions.
          if ( !P0q2(H01Y(c)) ) { return ""; }

          if (c.Condition != null) 
          {
            // A case that starts a new group, or is first in its event, shows its condition as it
            // is. A later case in the same group gets the DT1g text for If in front of it.
            if ( c.IsNewIfGroup || a0qL(c) ) { return c.GetFullConditionDescription(includeConditionText, usesSameCaseFormatting); }
            else { return hVv.VV2.DT1g("If ")+c.GetFullConditionDescription(includeConditionText, usesSameCaseFormatting); }
          }
          else
          {
            // Without a condition, the first or group-starting case shows the placeholder from
            // DT1g("If ... ") and any later case the one from DT1g("Else If ... ").
            if ( c.IsNewIfGroup || a0qL(c) ) { return hVv.VV2.DT1g("If ... "); }
            else { return hVv.VV2.DT1g("Else If ... "); }
          }
        }
       //################################################################
        public string k04y(Quaratia.DocumentModel.Interaction.IxEvent v)
        {
          // Builds one block per event: a header line from the event type description, then for
          // each case an optional description line followed by one line per action.
          var result = "";

          var kases = Y0q5(v).ToList();
          // An event without cases produces an empty string, which I04T skips. The header is built
          // by IT1i from a looked-up format, the text so far and the type description.
          if ( kases.Any() ){ result = hVv.VV2.IT1i(wxDc.FxDB.bJku(296206), result, v.EventTypeDescription);
                                    foreach(var kase in kases )
                                      {
                                        // line for case description if it exists
                                        var descriptionIfExists = W04h(kase, true, false);
                                        // Cases whose W04h text is empty get no description line.
                                        // Newlines inside the text are replaced with a looked-up
                                        // string before it is appended.
                                        if ( !(global::MelsaVan.StringExtensions.IsEmpty(descriptionIfExists))) 
                                        { 
                                          result = hVv.VV2.IT1i("{0}{1}\n", result, descriptionIfExists.Replace("\n", wxDc.FxDB.bJku(296250)));
                                        }
                                        foreach(var action in u0qn(kase))
                                        {
                                          // Expression actions contribute their FullDescription.
                                          // Every other action type uses Description.
                                          switch (action)
                                          {
                                            case Quaratia.DocumentModel.Interaction.IxExprAction exprAction:
                                              result = hVv.VV2.IT1i("{0}{1}\n", result, exprAction.FullDescription);
                                              break;
                                            default:
                                              result = hVv.VV2.IT1i("{0}{1}\n", result, action.Description);
                                              break;
                                          }
                                        }
                                      }
                         }
          // Each appended line ends with a newline, so only the trailing ones are trimmed.
          return result.TrimEnd('\n');
        }
        //################################################################
        public string I04T()
        {
          System.Text.StringBuilder result = new();
          string eventStr;

          // Only events whose type passes kNG.oN8.nTDC are included. Their blocks are joined with
          // newlines, and the result is trimmed of trailing newlines and surrounding whitespace.
          foreach(Quaratia.DocumentModel.Interaction.IxEvent ev in T0qF().Where(e => kNG.oN8.nTDC(e.EventType)) )
          {
            eventStr = k04y(ev);
            // An event that yields an empty block adds nothing, so no blank line appears between
            // blocks.
            if ( !string.IsNullOrEmpty(eventStr) ) { result.Append(eventStr + '\n'); }
          }
          return result.ToString().TrimEnd('\n').Trim();
        }
        //################################################################
        //#   Tree data conversion
        //################################################################
        protected override QxsL.kxsj BCFY(object o) { return new hzT.FzG((pxsC.gxsT)o); }
        //################################################################
        protected override object PCFi(QxsL.kxsj e)
        {
          // Values read back from tree data are tied to this map, just like values assigned
          // through WCa1.
          object o = ((hzT.FzG)e).vCE1();
          AssignInteractionMap(o);
          return o;
        }
        //################################################################
        protected override string DCaE(
                                       iFk.TreeMapNode n,
                                       object v,
                                       Jr9.brh<string> c, 
                                       System.String forThisPath = null)
        {
           // Event nodes are named by their type description. Values that are neither events nor
           // cases fall through to the base.
           if ( v is Quaratia.DocumentModel.Interaction.IxEvent ev) { return ev.EventTypeDescription; }
           if ( v is Quaratia.DocumentModel.Interaction.IxCase kase)  
           { 
             var description = kase.Description;
             // A case without a description gets a generated name from the case name text and its sibling
             // texts in c. An empty description is returned as is and is not replaced.
             if ( description == null )
             {
               if ( c.Any() ) { return wYP.wYl.D0KM(Quaratia.DocumentModel.Interaction.WidgetModelStrings.IxCase, c); }
               description = "";
             }
             return description;
           }
          return base.DCaE(n, v, c, forThisPath);
        }
        //################################################################
        public override System.Guid SCay(iFk.TreeMapNode n) { return ((pxsC.gxsT)J01S(n)).EmsJ(); }
        //################################################################
        public override bool BCR6(
                                 System.Collections.ArrayList f,
                                 iFk.TreeMapNode d)
        {
          // A null target means the drop goes onto the root. It then has Guid.Empty as its id and
          // no data.
          var emsJ = d != null ? SCay(d) : System.Guid.Empty;
          var dataSet = d != null ? J01S(d) : null;

          // nothing can be dropped onto an action
          if ( dataSet is Quaratia.DocumentModel.Interaction.IxAction ) { return false; }

          // Allowed drops follow the nesting: events onto the root, cases onto an event and
          // actions onto a case. A single node that does not fit rejects the whole drop.
          var isDataSetCase  = dataSet is Quaratia.DocumentModel.Interaction.IxCase;
          var isDataSetEvent = dataSet is Quaratia.DocumentModel.Interaction.IxEvent;

          foreach(iFk.TreeMapNode node in f)
          {
            var nodeId = SCay(node);
            var p = J01S(node);

            if ( d == null )
            {
              if ( !(p is Quaratia.DocumentModel.Interaction.IxEvent) ) { return false; } // only events go into the root
            }
            else if ( isDataSetEvent )
            {
              if ( !(p is Quaratia.DocumentModel.Interaction.IxCase) ) { return false; }
            }
            else if ( isDataSetCase )
            {
              if ( !(p is Quaratia.DocumentModel.Interaction.IxAction) ) { return false; }
            }
            else
            {
              // A target holding any other kind of value rejects every drop.
              return false;
            }

            // A true answer from j0K0 for the target and a dropped node rejects the drop. Dropping
            // a node onto itself is caught by the id comparison.
            if ( d != null && wYP.wYl.j0K0(d, node) ) { return false; }
            if ( emsJ == nodeId ) { return false; }
          }
          // Reached when every node passed. An empty list of dropped nodes is therefore accepted.
          return true;
        }
        //################################################################
        void UpdateConditionalCases()
        {
          // Nothing happens before the load completes or while there is no reference. After that,
          // UpdateDataSet is called on each case that has a condition.
          if ( loadCompleted && memberDiagramObjectReference != null )
          {
            foreach(var kase in M0qN().Where(c => c.Condition != null))
            {
              kase.UpdateDataSet();
            }
          }
        }
        //################################################################
        //#    Paste
        //################################################################
        public global::MelsaVanLib.Edits.CommandEditBase S04v(
                          qoX.Dop doc, 
                          iFk.TreeMapNode n, 
                          System.Collections.Generic.Dictionary<System.String, System.Double> durations, 
                          System.Boolean  asSingleAction   = false, 
                          System.Boolean  isAction         = false, 
                          lFK             prebuddyInt      = null, 
                          System.Collections.Generic.Dictionary<System.Guid, System.Guid> oldIdsToNewIds = null
                          )
        {
          // Reads the clipboard under the same looked-up format key that PutOnClipboard writes
          // with. A null result ends the paste with null and no command.
          var selection = (YJg.rJU)eBW.OBD.j0Fh(doc, wxDc.FxDB.bJku(296284), Vmsi());
          if ( selection == null ) { return null; }

          // Without a prepared map, the paste goes into a fresh copy of this map, and that copy's
          // id map replaces whatever was passed in oldIdsToNewIds.
          if ( prebuddyInt == null ) { prebuddyInt = (lFK)Copy(Vmsi(), out oldIdsToNewIds); }

          // The selection is checked in order: events, then cases, then actions. The first
          // non-empty group decides the paste and the others are ignored.
          if ( selection.vTAm() is not null && selection.vTAm().Any())
          {
            // Copy an action or event to just one action
            if (asSingleAction) 
            {
              // With asSingleAction, every action of every case of the selected events is pasted
              // as one flat list of actions.
              PasteActions(selection.vTAm().SelectMany(selection.yTA0().Y0q5).SelectMany(selection.yTA0().u0qn), n, prebuddyInt, oldIdsToNewIds, durations); 
            }
            else
            {
              // Several events are pasted event by event unless isAction is set. A single event,
              // or isAction, pastes the cases of the selected events at n.
              if ( selection.vTAm().Count() > 1 && !isAction )
              { 
                PasteEvents(selection.vTAm(), selection.yTA0(),  prebuddyInt, durations);
              }
              else
              {
                 PasteCasesAt(selection.vTAm().SelectMany(selection.yTA0().Y0q5), n, prebuddyInt, selection.yTA0(), durations);
              }
            }
          }
          else
          {
            if ( selection.mTAJ() is not null && selection.mTAJ().Any())
            {
              if (asSingleAction) {PasteActions(selection.mTAJ().SelectMany(selection.yTA0().u0qn), n,          prebuddyInt, oldIdsToNewIds,  durations);}
              else
              {
                PasteCasesAt(selection.mTAJ(), n, prebuddyInt, selection.yTA0(), durations);
              }
            }
            else
            {
              // An empty selection gives null and no command.
              if ( selection.RTA4() is null || !selection.RTA4().Any()) { return null; }
              else
              {
                PasteActions(selection.RTA4(), n, prebuddyInt, oldIdsToNewIds, durations);
              }
            }
          }
          // All the edits above were made on prebuddyInt, not on this map. The command receives
          // both maps together with the id map.
          return new tcJ.hck( MemberDiagramObjectReference, this, prebuddyInt, oldIdsToNewIds, doc.DocumentSettings, asSingleAction, new Guid(), false);
        }
        //################################################################
        public void O04s(lFK a)
        {
          // Merges map a into this one: each event of a is matched or created here and its cases
          // are pasted into it.
          foreach(var ev in a.T0qF())
          {
            var raised = FindOrCreateEvent(this, ev);
            if ( raised == null) { continue;}

            // The count returned by GetChildrenCount is discarded here, so this call has no effect on the
            // paste below.
            H01Y(raised).GetChildrenCount();
            // a is passed as the source, so the emptiness checks look at a's tree. -1 asks for the
            // cases to be appended after the existing ones.
            PasteCasesIntoEvent(a.Y0q5(ev), raised, -1, this, a, null, false);
          }
        }
        //################################################################
        void PasteEvents(IEnumerable<Quaratia.DocumentModel.Interaction.IxEvent> a, lFK y, lFK b, System.Collections.Generic.Dictionary<System.String, System.Double> z)
        {
          foreach(var ev in a)
          {
            // The source event's node is taken from map y, and events that J04t finds empty there
            // are skipped.
            var n = y.H01Y(ev);
            var raised = FindOrCreateEvent(b, ev);

            if (raised == null || y.J04t(n)) { continue; }

            // The cases come from the event's own GetCaseEvents rather than from the source map's
            // lookup, and data values are updated.
            PasteCasesIntoEvent(ev.GetCaseEvents(), raised, -1, b, y, z, true);
          }
        }
        //################################################################
        void PasteCases(IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> cases, lFK p, int t, Quaratia.DocumentModel.Interaction.IxEvent e)
        {
          // Case copies go in at t, t+1 and so on, each followed by copies of its actions at 0, 1,
          // ... in their original order. Example: two cases pasted at t = 2 land at indices 2 and
          // 3.
          foreach(Quaratia.DocumentModel.Interaction.IxCase kase in cases)
          {
            Quaratia.DocumentModel.Interaction.IxCase caseCopy = (Quaratia.DocumentModel.Interaction.IxCase) kase.Copy(Vmsi());
            InsertChild(p, caseCopy, e, t);
            t = t +1;
            int j = 0;
            foreach(var action in kase.IxActions())
            { 
              InsertChild(p, action.Copy(Vmsi()), caseCopy, j);
              j = j+1;
            }
          }
        }
        //################################################################
        void PasteCasesIntoEvent(IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> c, Quaratia.DocumentModel.Interaction.IxEvent r, int n, lFK g, lFK s, System.Collections.Generic.Dictionary<System.String, System.Double> z, System.Boolean updateDataValues = true)
        {
          // Nothing happens without cases or without a target event. Only the first case's event
          // is checked for emptiness in the source map s.
          if ( c.Count() == 0 || r == null) { return; }
          var ev = c.First().ParentEvent();

          var node = s.H01Y(ev);
          if ( s.J04t(node)) { return; }

          // A lone empty source case is not copied as a case. Its actions are merged into the
          // target event instead.
          var conditionsIsEmpty = c.Count() == 1 && c.First().IsEmpty;
          if (conditionsIsEmpty)
          {
            PasteActionsIntoEvent(c.First().IxActions(), r, g, z, updateDataValues);
            return;
          }

          var emptyEvent = g.H01Y(r);
          // When the target event has no cases, the pasted cases start at index 0.
          if ( emptyEvent.IsLeafNode()) // Is empty
          {
            PasteCases(c, g, 0, r);
            return;
          }

          // When the target has a single empty case, the pasted cases go after it, starting at
          // index 1.
          if (g.L04w(emptyEvent, out var cases))
          {
            PasteCases(c, g, 1, r);
            return;
          }

          // -1 means append. Example: a target with 3 cases and n = -1 places the first pasted
          // case at index 3.
          if ( n == -1 ) { n = emptyEvent.GetChildrenCount(); }
          PasteCases(c, g, n, r);
        }
        //################################################################
        void PasteCasesAt(IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> a, iFk.TreeMapNode n, lFK p, lFK x, System.Collections.Generic.Dictionary<System.String, System.Double> y)
        {
          if (!a.Any()) { return; }
          Quaratia.DocumentModel.Interaction.IxEvent e;
          // r stays -1, meaning append, unless the target node holds a case or an action.
          var r = -1;
          if ( n == null )
          {
            // Without a target node, the cases go to p's matching event, found or created from the
            // first case's event.
            var ev = a.First().ParentEvent();
            e = FindOrCreateEvent(p, ev);
            if (e == null) { return; }
          }
          else
          {
            var containingInteraction = J01S(n);
            if (containingInteraction is Quaratia.DocumentModel.Interaction.IxEvent evi) { e = evi; }
            else
            {
              if (containingInteraction is Quaratia.DocumentModel.Interaction.IxCase)
              {
                e = (Quaratia.DocumentModel.Interaction.IxEvent)J01S(n.ParentNode);
                // Pasting onto a case inserts right after it. Example: onto the case at index 1,
                // the new cases start at index 2.
                r = n.IndexInParent + 1;
              }
              else // Paste on top of action
              {
                e = (Quaratia.DocumentModel.Interaction.IxEvent)J01S(n.ParentNode.ParentNode);
                // Pasting onto an action inserts the cases right after that action's case.
                r = n.ParentNode.IndexInParent + 1;
              }
            }
            // n belongs to this map's tree, so the event is looked up again in p by type and ids.
            // Without a match this gives null, and PasteCasesIntoEvent then does nothing.
            e = p.s0qV(e.EventType, e.MasterContainingRaisedEventId, e.RaisedEventInfoId);
          }
          PasteCasesIntoEvent(a, e, r, p, x, y, true);
        }
        //################################################################
        void PasteActions(IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> a, iFk.TreeMapNode n, lFK x, System.Collections.Generic.IDictionary<System.Guid, System.Guid> oldIdsToNewIds,  System.Collections.Generic.Dictionary<System.String, System.Double> durations)
        {
          // Actions rejected by IsPastableAction are dropped. If none remain, nothing is pasted.
          List<Quaratia.DocumentModel.Interaction.IxAction> actions = a.Where(IsPastableAction)
                                              .ToList();
          if ( !actions.Any() ) { return; }

          if ( n == null ) { PasteActionsIntoOwnEvent(actions, x, durations); return;} // pasting a whole action row

          var dataVaue = J01S(n);
          Quaratia.DocumentModel.Interaction.IxEvent ev = dataVaue as Quaratia.DocumentModel.Interaction.IxEvent;
          int ind;
          Guid id;
          Quaratia.DocumentModel.Interaction.IxCase kase;

          if (ev is not null) { PasteActionsIntoEvent(actions, FindOrCreateEvent(x, ev), x, durations, true); return; } // pasting on top of an event
          else
          {
            kase = dataVaue as Quaratia.DocumentModel.Interaction.IxCase;
            if ( kase != null )
            {
              id = kase.EmsJ();
              // Onto a case, the actions are appended after its existing actions.
              ind = n.GetChildrenCount();
            }
            else // pasting on top of action
            {
              id = ((Quaratia.DocumentModel.Interaction.IxCase)J01S(n.ParentNode)).EmsJ();
              // Onto an action, they go right after that action inside the same case.
              ind = n.IndexInParent + 1;
            }

            // The id comes from this map's tree while the actions go into x, so it is translated
            // when an id map is given. A missing entry throws KeyNotFoundException.
            if (oldIdsToNewIds != null)
              id = oldIdsToNewIds[id];

            // If x has no case with this id, the result is null and InsertChild skips each action.
            var copyCase = x.n0qS(id);

            foreach (Quaratia.DocumentModel.Interaction.IxAction action in actions)
            {
              Quaratia.DocumentModel.Interaction.IxAction actionCopy = (Quaratia.DocumentModel.Interaction.IxAction)action.Copy(Vmsi());
              // The copy takes the source action's data set and the given durations.
              actionCopy.UpdateDataSet(action.DataSet);
              actionCopy.Durations = durations;
              InsertChild(x, actionCopy, copyCase, ind);
              ind = ind + 1;
            }
          }
        }
        //################################################################
        bool IsPastableAction(Quaratia.DocumentModel.Interaction.IxAction a)
        {
          // When Vmsi() is an xFg.gFU, only IxSetAdaptiveViewAction is rejected. Otherwise raised
          // fire-events actions are rejected and every other action passes.
          if ( Vmsi() is xFg.gFU )
          {
            return (a as Quaratia.DocumentModel.Interaction.IxSetAdaptiveViewAction) == null;
          }

          var fireEventsAction = a as Quaratia.DocumentModel.Interaction.IxFireEventsAction;
          if ( fireEventsAction != null ) { return !fireEventsAction.Raised; }
          return true;
        }
        //################################################################
        bool PasteActionsIntoOwnEvent(IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> a, lFK y, System.Collections.Generic.Dictionary<System.String, System.Double> z)
        {
          if ( !a.Any() ) { return true; }
          // The target event is the one the first action belongs to, so all actions go into the
          // event matched or created for it.
          Quaratia.DocumentModel.Interaction.IxEvent v = a.First().GetIxEvent();

          Quaratia.DocumentModel.Interaction.IxEvent ev = FindOrCreateEvent(y, v);
          return PasteActionsIntoEvent(a, ev, y, z, true);
        }
        //################################################################
        bool PasteActionsIntoEvent(IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> a, Quaratia.DocumentModel.Interaction.IxEvent e, lFK g, System.Collections.Generic.Dictionary<System.String, System.Double> d, System.Boolean updateDataValues = true)
        {
          // Adds a new case when the event has no single empty case
          if ( !a.Any() ) { return true; } 
          // A null event reports failure. An empty action list reports success before this,
          // without touching the tree.
          if ( e == null ) { return false; }

          Quaratia.DocumentModel.Interaction.IxCase kase;
          var i = 0;
          iFk.TreeMapNode emptyEvent = g.H01Y(e);
          // An event with exactly one empty case receives the actions after that case's existing
          // actions.
          if (g.L04w(emptyEvent, out var cases))
          {
            kase = cases.First();
            i = emptyEvent.Children.First().GetChildrenCount();
          }
          else
          {
            // Otherwise a new case is appended after the last case. When the event already has
            // cases, DCaE gives it a name built from their descriptions.
            kase = new Quaratia.DocumentModel.Interaction.IxCase(Vmsi()) { IxMap = e.IxMap };
            if (cases.Any()) { kase.Description = DCaE(null, kase, new Jr9.brh<string>(cases.Select(c => c.Description))); }
            InsertChild(g, kase, e, emptyEvent.GetChildrenCount());
          }

          foreach (var action in a)
          {
            Quaratia.DocumentModel.Interaction.IxAction actionCopy = (Quaratia.DocumentModel.Interaction.IxAction)action.Copy(Vmsi());
            // Only with updateDataValues does the copy take over the source data set and
            // durations.
            if (updateDataValues)
            {
              actionCopy.UpdateDataSet(action.DataSet);
              actionCopy.Durations = d;
            }
            InsertChild(g, actionCopy, kase, i);
            i++;
          }
          return true;
        }
        //################################################################
        static void InsertChild(object o, object t, object p, int i)
        {
          // A null parent, or a parent without a node in o, leaves the tree unchanged.
          if ( p == null ) { return; }

          // The texts of the parent's current children are passed along with the insert.
          var n = ((wYP.wYl)o).H01Y(p);
          if ( n != null )
          {
            ((wYP.wYl)o).m01A(null, n, i, t, new Jr9.brh<string>(n.Children.Select(((wYP.wYl)o).xCFa)));
          }
        }
        //################################################################
        static Quaratia.DocumentModel.Interaction.IxEvent FindOrCreateEvent(object o, object e, System.Boolean strict = false)
        {
          // Tried in order: an existing event with the same type and ids, then a new event of that
          // type if o offers the type, then a new raised event if the referred master knows the
          // info id, and finally the default event unless strict is set.
          Quaratia.DocumentModel.Interaction.IxEvent ev = (Quaratia.DocumentModel.Interaction.IxEvent)e;
          Quaratia.DocumentModel.Interaction.IxEvent r;
          var t = ev.EventType;

          r = ((lFK)o).s0qV(t, ev.MasterContainingRaisedEventId, ev.RaisedEventInfoId);
          if ( r != null )
          {
            return r;
          }

          // Events created here are appended after all existing root children.
          if ( Enumerable.Contains(((lFK)o).V04H(), t))
          {
            r = new Quaratia.DocumentModel.Interaction.IxEvent(((pxsC.gxsT)o).Vmsi(),t);
            ((wYP.wYl)o).A01L(null, ((wYP.wYl)o).Tree, ((wYP.wYl)o).Tree.GetChildrenCount(), r);
            return r;
          }

          Quaratia.DocumentModel.Interaction.IxRaisedEventInfo info = null;
          if ( ev.RaisedEventInfoId != System.Guid.Empty )
          {
            info = ((lFK)o).e04V().FirstOrDefault(raisedInfo => raisedInfo.RaisedEventInfoId == ev.RaisedEventInfoId);
          }
          if (info != null)
          {
            r = new Quaratia.DocumentModel.Interaction.IxEvent(((pxsC.gxsT)o).Vmsi(), Quaratia.Constants.IxEventType.Raised);
            // The cast holds because e04V only yields a match for a ReferenceDiagramObject
            // reference with a referred master.
            r.MasterContainingRaisedEvent = ((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)((lFK)o).MemberDiagramObjectReference).ReferredMaster;
            r.RaisedEventInfoId          = ev.RaisedEventInfoId;
            ((wYP.wYl)o).A01L(null, ((wYP.wYl)o).Tree, ((wYP.wYl)o).Tree.GetChildrenCount(), r);
            return r;
          }

          if (strict) { return null;}
          return FindOrCreateDefaultEvent(o);
        }
        //################################################################
        static Quaratia.DocumentModel.Interaction.IxEvent FindOrCreateDefaultEvent(object o)
        {
          Quaratia.DocumentModel.Interaction.IxEvent r = null;
          // If any events exist, the first one is used. Otherwise an event is created from the
          // first offered type, or else a raised event for the first raised info. The result is
          // null when neither exists.
          if ( !((wYP.wYl)o).Tree.IsLeafNode())
          {
             r = ((lFK)o).T0qF().First();
          }
          else
          {
            if (((lFK)o).V04H().Any()) // If there's a predefined event to create
            {
              r = new Quaratia.DocumentModel.Interaction.IxEvent(((pxsC.gxsT)o).Vmsi(), ((lFK)o).V04H().First());
              ((wYP.wYl)o).A01L(null, ((wYP.wYl)o).Tree, ((wYP.wYl)o).Tree.GetChildrenCount(), r);
            }
            else
            {
              if (((lFK)o).e04V().Any()) // If there's a referenced master with a raised event
              {
                r = new Quaratia.DocumentModel.Interaction.IxEvent(((pxsC.gxsT)o).Vmsi(), Quaratia.Constants.IxEventType.Raised)
                {
                  MasterContainingRaisedEvent = ((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)((lFK)o).MemberDiagramObjectReference).ReferredMaster,
                  RaisedEventInfoId = ((lFK)o).e04V().First().RaisedEventInfoId,
                };
                ((wYP.wYl)o).A01L(null, ((wYP.wYl)o).Tree, ((wYP.wYl)o).Tree.GetChildrenCount(), r);
              }
            }
          }
          return r;
        }
        //################################################################
        //#    Copy
        //################################################################
        public void y04g(iFk.TreeMapNode n, IEnumerable<iFk.TreeMapNode> f)
        {
          // The kind of n decides how the whole selection f is read. Every node in f is cast to
          // that same kind, so a mixed selection throws. A value of any other kind copies nothing.
          var name = J01S(n);
          switch(name)
          {
            case Quaratia.DocumentModel.Interaction.IxEvent: 
              CopyEvents(f.Select(EventOf));
              break;
            case Quaratia.DocumentModel.Interaction.IxCase :
              CopyCases(f.Select(CaseOf));
              break;
            case Quaratia.DocumentModel.Interaction.IxAction : 
              CopyActions(f.Select(ActionOf));
              break;
          }
        }
        //################################################################
        void CopyEvents(IEnumerable<Quaratia.DocumentModel.Interaction.IxEvent> e) 
        { if (e.Any()) { PutOnClipboard(CreateEventsClipboardData(e)); }}
        //################################################################
        YJg.rJU CreateEventsClipboardData(IEnumerable<Quaratia.DocumentModel.Interaction.IxEvent> e)
        {
          Dictionary<System.Guid, System.Guid> oldIdsToNewIds  = default;

          // The clipboard data holds a full copy of the map plus the copied counterparts of the
          // selected events, found through the id map. An id missing from the map throws, and an
          // event without a counterpart is dropped.
          var data = new YJg.rJU(Vmsi());
          data.ATAv((lFK)Copy(Vmsi(), out oldIdsToNewIds));
          data.ATAW(e.Select(ev=> data.yTA0().T0qF().FirstOrDefault(c => c.EmsJ() == oldIdsToNewIds[ev.EmsJ()]))
                     .Where(c=>c != null)
                     .ToList());
          return data;
        }
        //################################################################
        void CopyCases(IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> c) { if ( c.Any() ) { PutOnClipboard(CreateCasesClipboardData(c)); } }
        //################################################################
        YJg.rJU CreateCasesClipboardData(IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> j)
        {
          Dictionary<Guid, Guid> oldToNewIds = default;

          var data = new YJg.rJU(Vmsi());
          data.ATAv((lFK)Copy(Vmsi(), out oldToNewIds));
          var cases = new List<Quaratia.DocumentModel.Interaction.IxCase>();
          // Each selected case id is translated before all cases of the copy are searched. An id
          // missing from the map throws, and a case not found is skipped.
          foreach (var id in j.Select(c => oldToNewIds[c.EmsJ()]))
          {
            var kase = data.yTA0().M0qN().FirstOrDefault(k => k.EmsJ().Equals(id));
            if ( kase != null ) { cases.Add(kase); }
          }
          data.zTAu(cases);
          return data;
        }
        //################################################################
        void CopyActions(IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> j) { if (j.Any()) { PutOnClipboard(CreateActionsClipboardData(j)); } }
        //################################################################
        YJg.rJU CreateActionsClipboardData(IEnumerable<Quaratia.DocumentModel.Interaction.IxAction> j)
        {
          Dictionary<Guid, Guid> oldToNewIds = default;

          var data = new YJg.rJU(Vmsi());
          data.ATAv((lFK)Copy(Vmsi(), out oldToNewIds));
          var actions = new List<Quaratia.DocumentModel.Interaction.IxAction>();
          foreach (var id in j.Select(a => oldToNewIds[a.EmsJ()]))
          {
            // Every action of the copied map is searched for the translated id.
            var action = data.yTA0().M0qN().SelectMany(data.yTA0().u0qn).FirstOrDefault(x => x.EmsJ().Equals(id));
            if ( action != null ) { actions.Add(action); }
          }
          data.JTAO(actions);
          return data;
        }
        //################################################################
        static void PutOnClipboard(object o) { eBW.OBD.d0Ft(o,wxDc.FxDB.bJku(296284)); }

        //################################################################
        //#    Post-processing
        //################################################################
        public void a04E()
        {
          foreach(var kase in T0qF().SelectMany(Y0q5))
          {
            // Each expression action becomes one set function action per sub expression
            foreach(var exprAction in u0qn(kase).OfType<Quaratia.DocumentModel.Interaction.IxExprAction>())
            {
              // The expression action's index is kept before its node is handed to a0Kw, so the
              // replacements are inserted from that same position.
              var actionNode = H01Y(exprAction);
              var index = actionNode.IndexInParent;
              a0Kw(actionNode);

              // The cast requires every sub expression to be an FCall.
              foreach(Quaratia.DocumentModel.Expressions.FCall p in exprAction.Action.SubExpressions )
              {
                var u0Jv1 = new Quaratia.DocumentModel.Expressions.Block(Vmsi());
                // A call with this looked-up name is rebuilt as a different call taking a path
                // literal from CF6.oFZ.e0Bz and p.GetArg(1). Any other call is copied unchanged
                // into its block.
                if ( p.FunctionName == wxDc.FxDB.bJku(88846) )
                { 
                  u0Jv1.AddSubExpression(new Quaratia.DocumentModel.Expressions.FCall(Vmsi(),
                                             wxDc.FxDB.bJku(1602), 
                                             new  Quaratia.DocumentModel.Expressions.Expr[] 
                                             { 
                                               new Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral(Vmsi(), CF6.oFZ.e0Bz(Vmsi())), 
                                               p.GetArg(1)
                                              })
                      ) ;
                }
                else
                {
                  u0Jv1.AddSubExpression((Quaratia.DocumentModel.Expressions.Expr)p.Copy(Vmsi()));
                }
                var actionUseEvalExpr = new Quaratia.DocumentModel.Interaction.IxActionSetFunction(Vmsi(), p.FunctionName)
                {
                  Action = u0Jv1,
                };
                  
                // index++ keeps the new set function actions in the order of the sub expressions.
                A01L(null, H01Y(kase), index++, actionUseEvalExpr);
              }
            }

            // Each zcH.kcd action becomes one set function action whose block has one call per
            // style entry, inserted at the old action's index.
            foreach(var legacyAction in u0qn(kase).OfType<zcH.kcd>())
            {
              var actionNode = H01Y(legacyAction);
              var actionData = actionNode.IndexInParent;
              a0Kw(actionNode);

              var u0Jv = new Quaratia.DocumentModel.Expressions.Block(Vmsi());

              foreach(var styleWithValue in legacyAction.A0nD())
              { var styleValue = default(string); 
                // A style value outside the three handled ones becomes an empty string literal.
                switch (styleWithValue.Value)
                { 
                  case Quaratia.DocumentModel.Legacy.StylePropertyValueSetActionType.NotSelected:
                    styleValue = wxDc.FxDB.bJku(62178);
                    break;
                  case Quaratia.DocumentModel.Legacy.StylePropertyValueSetActionType.Selected:
                    styleValue = wxDc.FxDB.bJku(1678);
                    break;
                  case Quaratia.DocumentModel.Legacy.StylePropertyValueSetActionType.ToggleSelected:
                    styleValue = wxDc.FxDB.bJku(1690);
                    break;
                  default : styleValue = "";break;
                }
                     u0Jv.AddSubExpression(new Quaratia.DocumentModel.Expressions.FCall(
                                                                           Vmsi(), wxDc.FxDB.bJku(1534), 
                                                                           new    Quaratia.DocumentModel.Expressions.Expr[] 
                                                                           {new Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral(
                                                                                Vmsi(),styleWithValue.Key),
                                                                            new Quaratia.DocumentModel.Expressions.StringLiteral(Vmsi(), styleValue)
                                                                            })
                     );
              }

              var actionUseEvalExpr = new Quaratia.DocumentModel.Interaction.IxActionSetFunction(Vmsi(), wxDc.FxDB.bJku(1534)) {
                Action = u0Jv,
              };
              A01L(null, H01Y(kase), actionData, actionUseEvalExpr);
            }
          }
        }
        //################################################################
        protected override void OnLoadComplete()
        {
          // The base load completes first, so the tree is available for the rewrites below.
          base.OnLoadComplete();

          // Move the on load variable action to the top of its case
          if (LmsG() == iNq.lN7.MTbx)
          {
            // The break means only the first on-load variable action of each case is looked at. It
            // is moved to index 0 if it is not there already. Cases come from the first event of
            // each type.
            foreach(var kase in T0qF().SelectMany(CasesForEvent))
            {
              foreach(var actionNode in u0qn(kase).OfType<Quaratia.DocumentModel.Interaction.IxOnLoadVariableAction>().Select(a => H01Y(a)))
              {
                if (actionNode.IndexInParent != 0) { actionNode.MoveTo(H01Y(kase), 0); }
                break;
              }
            }
          }

          // Replace the on load variable action with an expression action
          if (LmsG() < iNq.lN7.bTbP)
          {
            // In each case, at most the first on-load variable action is replaced by an expression
            // action at the same index.
            foreach(var kase in T0qF().SelectMany(CasesOfEvent))
            {
              foreach(var v in u0qn(kase).OfType<Quaratia.DocumentModel.Interaction.IxOnLoadVariableAction>())
              {
                var containingAction = H01Y(v);
                // The global variable with the looked-up name is reused when hsj1 finds it.
                // Otherwise AsjQ is called with the same name to create it.
                var literalKey = uCEn().GlobalVariableSet.hsj1(hVv.VV2.DT1g(wxDc.FxDB.bJku(291926)), false) ?? uCEn().GlobalVariableSet.AsjQ(hVv.VV2.DT1g(wxDc.FxDB.bJku(291926)), "");
                var exprActionCO = new Quaratia.DocumentModel.Expressions.Block(Vmsi());
                exprActionCO.AddSubExpression(new Quaratia.DocumentModel.Expressions.FCall(
                                                                             Vmsi(), wxDc.FxDB.bJku(59776), 
                                                                             new Quaratia.DocumentModel.Expressions.Expr[] {
                                                                               new Quaratia.DocumentModel.Expressions.GlobalVariableLiteral(
                                                                                 Vmsi(), literalKey),
                                                                               new Quaratia.DocumentModel.Expressions.StringLiteral(Vmsi(), v.StringValue)
                                                                               })
                                   );
                var ind = containingAction.IndexInParent;
                a0Kw(containingAction);
                var actionExpr = new Quaratia.DocumentModel.Interaction.IxExprAction(Vmsi())
                {
                  Action = exprActionCO,
                };
                A01L(null, H01Y(kase), ind, actionExpr);
                break;
              }
            }
          }

          // Remove empty events and clear the placeholder description of unconditional cases
          if (LmsG() < iNq.lN7.LTbc && !Tree.IsLeafNode())
          {
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetBaseFlag), F0K9))
            {
              // ToList takes a snapshot because event nodes are handed to a0Kw while looping. Only
              // events with zero or one case are considered.
              foreach (var eventNode in Tree.Children.Where(node => node.GetChildrenCount() <= 1).ToList())
              {
                if (eventNode.GetChildrenCount() == 0) { a0Kw(eventNode); continue; }

                var caseNode = eventNode.Children.First();
                var kase = (Quaratia.DocumentModel.Interaction.IxCase)J01S(caseNode);
                // Only a single unconditional case with the placeholder description has its
                // description cleared. Its event is then handed to a0Kw as well if the case has no
                // actions.
                if (kase.Condition != null) { continue; }
                if (kase.Description != hVv.VV2.DT1g("If ...")) { continue; }

                kase.Description = "";
                if (caseNode.IsLeafNode()) { a0Kw(eventNode); }
              }
            }
          }

          // Set only after all the load-time rewrites, so the conditional cases are refreshed
          // once, on the final tree.
          loadCompleted = true;
          UpdateConditionalCases();
        }
        //################################################################
        //#    Helpers
        //################################################################
        Quaratia.DocumentModel.Interaction.IxEvent EventOf(iFk.TreeMapNode n) { return (Quaratia.DocumentModel.Interaction.IxEvent)J01S(n); }
        //################################################################
        Quaratia.DocumentModel.Interaction.IxCase  CaseOf(iFk.TreeMapNode n) { return (Quaratia.DocumentModel.Interaction.IxCase)J01S(n); }
        //################################################################
        Quaratia.DocumentModel.Interaction.IxAction ActionOf(iFk.TreeMapNode n) { return (Quaratia.DocumentModel.Interaction.IxAction)J01S(n); }
        //################################################################
        System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> CasesForEvent(Quaratia.DocumentModel.Interaction.IxEvent e) { return X0qf(e.EventType); }
        System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Interaction.IxCase> CasesOfEvent(Quaratia.DocumentModel.Interaction.IxEvent e) { return X0qf(e.EventType); }
        //################################################################
        void SetBaseFlag(System.Boolean v) { F0K9 = v; }
    }
 }
