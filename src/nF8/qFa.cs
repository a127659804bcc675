/*
 * Keeps an ordered list of oJ2 objects alongside a Guid-keyed dictionary used for membership and
 * direct lookup. It raises inserted, removed, changed and update-finished events through lazily
 * created handler lists. Batch edits run inside the scope returned by A0Wh: that call sets the
 * updating flag, and disposing the scope clears the flag and raises update-finished. Guid lookup
 * checks the local dictionary first, then searches containers, panel diagrams, referenced pages
 * and repeater base diagrams as the flags allow; R0WF can instead use a flattened index that
 * BuildObjectIndex fills and q0Wd empties. Other methods compute new z-orders around layers, put
 * objects in reading order, hit-test connector points and collect referred pages and masters.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Azv;
using FFc;
using Gxd9;
using gxqi;
using gzw;
using LJz;
using Lg5;
using global::Events;
using MmN;
using oP8;
using pJE;
using rVz;
using Tzh;
using uv8;
using UVR;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using wxDc;
using xFg;
using yFn;
using YJv;
using Shared.Numerics;
using yYd;
using zYA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace nF8
{
    /// <summary>
    /// Insert, i0WJ and Clear update both items and objectsByGuid. O0Wq, v0Wu and Sort change only
    /// items, so they reorder or replace the list without touching the dictionary.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} Count: {Count}")]
    public class qFa : IEnumerable<oJ2>, IEnumerable, IDisposable
    {
        /// <summary>
        /// Created on first subscription in U0WY. EndUpdate returns early while it is still null.
        /// </summary>
        private qVm updateFinishedHandlers;
        /// <summary>
        /// True from a successful A0Wh call until the returned scope is disposed. A0Wh reads it to
        /// decide whether to open a new batch.
        /// </summary>
        private bool isUpdating;
        
        /// <summary>
        /// Keyed by each item's EmsJ Guid and used by j0Wm and as the first step of J0Wb. A second
        /// object with the same Guid overwrites the entry, while items keeps both objects.
        /// </summary>
        private readonly Dictionary<Guid, oJ2> objectsByGuid;
        
        /// <summary>
        /// Defines the order of the collection. The indexes passed to events and the positions used
        /// by the z-order methods refer to this list.
        /// </summary>
        private readonly List<oJ2> items;
        
        private global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>> insertedHandlers;
        
        private global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>> removedHandlers;
        
        private global::Events.WeakEvent<Tvu<oJ2>> changedHandlers;
        
        /// <summary>
        /// Flattened Guid index filled by BuildObjectIndex(false). q0Wd runs
        /// BuildObjectIndex(true), which clears it and adds nothing. R0WF falls back to a recursive
        /// B0WC search while it is empty.
        /// </summary>
        private readonly Dictionary<Guid, oJ2> indexedObjects;
        
        [SpecialName]
        public Qxqy g0W5()
        {
            // The bounds come from DiagramObjectExtensions.SizingBounds applied to the whole set.
            return DiagramObjectExtensions.SizingBounds(this);
        }
        
        [SpecialName]
        public void U0WY(EventHandler value)
        {
            // The handler list is created lazily, so a collection with no subscribers carries no
            // list.
            if (updateFinishedHandlers == null)
            {
                updateFinishedHandlers = new qVm();
            }
            updateFinishedHandlers.Add(value, true);
        }
        
        [SpecialName]
        public void F0W6(EventHandler value)
        {
            // If no handler was ever added there is no list, and the call does nothing.
            if (updateFinishedHandlers != null)
            {
                updateFinishedHandlers.Remove(value);
            }
        }
        
        [SpecialName]
        public bool X0Wc()
        {
            return isUpdating;
        }
        
        [SpecialName]
        public void h0WN(bool value)
        {
            isUpdating = value;
        }
        
        public Disposables.DisposableAction A0Wh()
        {
            // For a nested batch this returns null. A using statement accepts null and disposes
            // nothing, so inner scopes do not end the outer batch or raise update-finished early.
            if (X0Wc())
            {
                return null;
            }
            h0WN(true);
            // Disposing this action runs EndUpdate, which clears the flag and then raises
            // update-finished.
            return new Disposables.DisposableAction(new Ogg(this.EndUpdate), null);
        }
        
        public qFa()
        {
            this.objectsByGuid = new Dictionary<Guid, oJ2>();
            this.items = new List<oJ2>();
            this.indexedObjects = new Dictionary<Guid, oJ2>();
        }
        
        /// <summary>
        /// Each element goes through Add and so through Insert. No handler can be subscribed during
        /// construction, so the Raise helpers return at their null checks.
        /// </summary>
        public qFa(IEnumerable<oJ2> items)
        {
            this.objectsByGuid = new Dictionary<Guid, oJ2>();
            this.items = new List<oJ2>();
            this.indexedObjects = new Dictionary<Guid, oJ2>();
            using (IEnumerator<oJ2> enumerator = items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 diagramObject = enumerator.Current;
                    this.Add(diagramObject);
                }
            }
        }

        public qFa(oJ2 item)
        {
            this.objectsByGuid = new Dictionary<Guid, oJ2>();
            this.items = new List<oJ2>();
            this.indexedObjects = new Dictionary<Guid, oJ2>();
            this.Add(item);
        }
        
        /// <summary>
        /// All items are added in one batch. Insert still raises inserted and changed once per
        /// item, and update-finished fires once at the end unless a batch was already open.
        /// </summary>
        public void f0WM(IEnumerable<oJ2> items)
        {
            using (this.A0Wh())
            {
                using (IEnumerator<oJ2> enumerator = items.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        oJ2 diagramObject = enumerator.Current;
                        this.Add(diagramObject);
                    }
                }
            }
        }
        
        /// <summary>
        /// Items not found by Remove are skipped, because Remove returns false for them without
        /// throwing.
        /// </summary>
        public void T0Wy(IEnumerable<oJ2> items)
        {
            using (this.A0Wh())
            {
                using (IEnumerator<oJ2> enumerator = items.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        oJ2 diagramObject = enumerator.Current;
                        this.Remove(diagramObject);
                    }
                }
            }
        }
        
        /// <summary>
        /// Makes the contents match the set of newItems. For example, with this {A,B} and newItems
        /// {B,C}, A is removed and C is appended, while B keeps its position and gets no events.
        /// </summary>
        public void n0WT(IEnumerable<oJ2> newItems)
        {
            qFa otherSet = DiagramObjectExtensions.ToObjectSet(newItems);
            List<oJ2> list = Wgh.zgc.ITqD(DiagramObjectExtensions.ExceptSet(this, otherSet));
            List<oJ2> list2 = Wgh.zgc.ITqD(DiagramObjectExtensions.ExceptSet(otherSet, this));
            // When nothing is to be removed or added, the method returns without opening a batch,
            // so update-finished is not raised.
            if (list.Count <= 0)
            {
                if (list2.Count <= 0)
                {
                    return;
                }
            }
            // Removals run before additions, and all of them run in one batch.
            using (this.A0Wh())
            {
                foreach (oJ2 diagramObject in list)
                {
                    this.Remove(diagramObject);
                }
                foreach (oJ2 diagramObject2 in list2)
                {
                    this.Add(diagramObject2);
                }
            }
        }
        
        /// <summary>
        /// Inserts the items at consecutive positions starting at index. For example, index 2 with
        /// [X,Y] puts X at 2 and Y at 3, because index is post-incremented after each insert.
        /// </summary>
        public void j0W0(int index, IEnumerable<oJ2> collection)
        {
            using (this.A0Wh())
            {
                using (IEnumerator<oJ2> enumerator = collection.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        oJ2 item = enumerator.Current;
                        this.Insert(index++, item);
                    }
                }
                // After the per-item inserted and changed events, one more changed event with an
                // empty Tvu marks the end of the whole range.
                this.RaiseChanged(new Tvu<oJ2>());
            }
        }
        
        [SpecialName]
        public void w0Wp(EventHandler<global::Events.IndexedValueEventArgs<oJ2>> value)
        {
            if (insertedHandlers == null)
            {
                insertedHandlers = new global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>>();
            }
            insertedHandlers.Add(value, true);
        }
        
        /// <summary>
        /// If nothing was ever subscribed there is nothing to remove, so the call returns.
        /// </summary>
        [SpecialName]
        public void Y0WX(EventHandler<global::Events.IndexedValueEventArgs<oJ2>> value)
        {
            global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>> eventClr = insertedHandlers;
            if (eventClr == null)
            {
                return;
            }
            eventClr.Remove(value);
        }
        
        [SpecialName]
        public void m0Wj(EventHandler<global::Events.IndexedValueEventArgs<oJ2>> value)
        {
            if (removedHandlers == null)
            {
                removedHandlers = new global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>>();
            }
            removedHandlers.Add(value, true);
        }
        
        [SpecialName]
        public void a0WL(EventHandler<global::Events.IndexedValueEventArgs<oJ2>> value)
        {
            global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>> eventClr = removedHandlers;
            if (eventClr == null)
            {
                return;
            }
            eventClr.Remove(value);
        }
        
        /// <summary>
        /// Passes the slot index and the object to inserted subscribers. The index matches items
        /// immediately after the insert.
        /// </summary>
        private void RaiseInserted(int index, oJ2 obj)
        {
            global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>> eventClr = this.insertedHandlers;
            if (eventClr == null)
            {
                return;
            }
            eventClr.Raise(this, new global::Events.IndexedValueEventArgs<oJ2>(index, obj));
        }
        
        /// <summary>
        /// The index passed here is the position the object held before it was removed.
        /// </summary>
        private void RaiseRemoved(int index, oJ2 obj)
        {
            global::Events.WeakEvent<global::Events.IndexedValueEventArgs<oJ2>> eventClr = this.removedHandlers;
            if (eventClr == null)
            {
                return;
            }
            eventClr.Raise(this, new global::Events.IndexedValueEventArgs<oJ2>(index, obj));
        }

        /// <summary>
        /// Disposes each element that Wgh.zgc.ATu5&lt;IDisposable&gt; yields from this collection,
        /// then calls GC.SuppressFinalize. The items stay in the list.
        /// </summary>
        public virtual void Dispose()
        {
            using (IEnumerator<IDisposable> enumerator = Wgh.zgc.ATu5<IDisposable>(this).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Dispose();
                }
            }
            GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Empties items and objectsByGuid without raising any event and leaves indexedObjects as
        /// it was. IsReadOnly is virtual, so a subclass can make this call throw.
        /// </summary>
        public virtual void Clear()
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException(FxDB.bJku(294834));
            }
            this.items.Clear();
            this.objectsByGuid.Clear();
        }
        
        /// <summary>
        /// Membership is tested by Guid, not by reference, so a different object that shares the
        /// Guid counts as contained. A null argument gives false.
        /// </summary>
        public bool j0Wm(oJ2 diagramObject)
        {
            if (diagramObject != null)
            {
                return this.objectsByGuid.ContainsKey(diagramObject.EmsJ());
            }
            return false;
        }
        
        public void C0WW(oJ2[] array, int arrayIndex)
        {
            this.items.CopyTo(array, arrayIndex);
        }
        
        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }
        
        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// List.IndexOf compares with Equals and returns -1 when the item is absent. Remove and
        /// SendToBack rely on this.
        /// </summary>
        public int M0WB(oJ2 item)
        {
            return this.items.IndexOf(item);
        }
        
        /// <summary>
        /// Appends by inserting at Count, so every Insert side effect and event applies.
        /// </summary>
        public virtual void Add(oJ2 item)
        {
            this.Insert(this.items.Count, item);
        }
        
        /// <summary>
        /// The steps run in this order: insert into the list, record the Guid, raise inserted with
        /// the index, then raise changed. item must not be null, because EmsJ is called on it.
        /// </summary>
        public void Insert(int index, oJ2 item)
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException(FxDB.bJku(294834));
            }
            this.items.Insert(index, item);
            this.objectsByGuid[item.EmsJ()] = item;
            this.RaiseInserted(index, item);
            this.RaiseChanged(new Tvu<oJ2>());
        }
        
        /// <summary>
        /// Removes by position and drops the Guid entry. It raises removed only, not changed, so
        /// the indexer setter and Remove produce no changed event for the removal itself.
        /// </summary>
        public void i0WJ(int index)
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException(FxDB.bJku(294834));
            }
            // The object is read before RemoveAt, so its Guid and the removed event can still
            // refer to it.
            oJ2 diagramObject = this[index];
            this.items.RemoveAt(index);
            this.objectsByGuid.Remove(diagramObject.EmsJ());
            this.RaiseRemoved(index, diagramObject);
        }
        
        public oJ2 this[int index]
        {
            get
            {
                return this.items[index];
            }
            set
            {
                if (this.IsReadOnly)
                {
                    throw new NotSupportedException(FxDB.bJku(294834));
                }
                // The setter is implemented as i0WJ followed by Insert at the same index, so
                // subscribers see removed, inserted and changed in that order.
                oJ2 current = this.items[index];
                // Replacing a slot counts as a change only when Equals reports the two objects
                // differ, or when exactly one side is null. An equal value leaves the slot and its
                // events untouched.
                bool changed = current != null ? !current.Equals(value) : value != null;
                if (changed)
                {
                    this.i0WJ(index);
                    this.Insert(index, value);
                }
            }
        }
        
        /// <summary>
        /// Moves one item without raising events or touching objectsByGuid. For example, with
        /// [A,B,C,D], index 0 and newIndex 9: A is removed, Count becomes 3, 9 is clamped to 3, and
        /// the result is [B,C,D,A].
        /// </summary>
        public void v0Wu(int index, int newIndex)
        {
            if (index == newIndex)
            {
                return;
            }
            oJ2 item = this.items[index];
            this.items.RemoveAt(index);
            // The target index is clamped to the bounds 0 and Count. Count is read
            // after the removal, so it is already one less than before.
            this.items.Insert(newIndex.Clamp(0, this.Count), item);
        }
        
        /// <summary>
        /// Replaces the order wholesale without events or dictionary updates. Callers such as e0WZ
        /// first limit the sequence to objects already in the set, so objectsByGuid stays
        /// consistent.
        /// </summary>
        public void O0Wq(IEnumerable<oJ2> enumerable)
        {
            this.items.Clear();
            using (IEnumerator<oJ2> enumerator = enumerable.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 item = enumerator.Current;
                    this.items.Add(item);
                }
            }
        }
        
        /// <summary>
        /// List.Sort is not stable, so items that the comparer treats as equal may change their
        /// relative order.
        /// </summary>
        public void Sort(IComparer<oJ2> comparer)
        {
            this.items.Sort(comparer);
        }
        
        /// <summary>
        /// This is the live list enumerator. Changing the collection while enumerating throws
        /// InvalidOperationException when the enumeration next advances.
        /// </summary>
        public IEnumerator<oJ2> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        
        /// <summary>
        /// Returns the underlying list itself, not a copy, so later edits to the collection show
        /// through this view.
        /// </summary>
        public IReadOnlyCollection<oJ2> n0W4()
        {
            return this.items;
        }
        
        /// <summary>
        /// The position is found by Equals through M0WB, and the removal goes through i0WJ. The
        /// method returns false without side effects when no equal item exists.
        /// </summary>
        public bool Remove(oJ2 item)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException(FxDB.bJku(294834));
            }
            int num = this.M0WB(item);
            if (num < 0)
            {
                return false;
            }
            this.i0WJ(num);
            return true;
        }
        
        [SpecialName]
        public void J0Bw(EventHandler<Tvu<oJ2>> value)
        {
            if (this.changedHandlers == null)
            {
                this.changedHandlers = new global::Events.WeakEvent<Tvu<oJ2>>();
            }
            this.changedHandlers.Add(value, true);
        }
        
        [SpecialName]
        public void h0Bt(EventHandler<Tvu<oJ2>> value)
        {
            global::Events.WeakEvent<Tvu<oJ2>> eventClr = this.changedHandlers;
            if (eventClr == null)
            {
                return;
            }
            eventClr.Remove(value);
        }
        
        private void RaiseChanged(Tvu<oJ2> e)
        {
            global::Events.WeakEvent<Tvu<oJ2>> eventClr = this.changedHandlers;
            if (eventClr == null)
            {
                return;
            }
            eventClr.Raise(this, e);
        }
        
        /// <summary>
        /// An argument that is not an oJ2 becomes null, and j0Wm returns false for it. Only with
        /// includingDescendants does the search go on, through Wgh.zgc.zT4Q over
        /// DiagramObjectExtensions.TopLevel of this set.
        /// </summary>
        public bool K0WR(MxdE other, bool includingDescendants = false)
        {
            oJ2 other2 = other as oJ2;
            if (this.j0Wm(other2))
            {
                return true;
            }
            if (includingDescendants)
            {
                return Wgh.zgc.zT4Q(DiagramObjectExtensions.TopLevel(this), other2);
            }
            return false;
        }
        
        public bool IsEmpty()
        {
            return this.Count == 0;
        }
        
        /// <summary>
        /// Copies the set into diagram through a JFB whose Children is this collection, built from
        /// the first item's Vmsi. Each original is recorded in diagramObjectToCopyMapping against
        /// its copy. An empty set returns an empty list and leaves the mapping untouched.
        /// </summary>
        public IEnumerable<oJ2> M0Wx(qzn diagram, IDictionary<oJ2, oJ2> diagramObjectToCopyMapping, bool keepGuids = false)
        {
            if (this.Count == 0)
            {
                return new List<oJ2>();
            }
            JFB copyInfo = new JFB(this[0].Vmsi());
            copyInfo.Children = this;
            Dictionary<Guid, Guid> origDiagramObjects;
            JFB copy;
            // Without keepGuids, Copy fills origDiagramObjects, which is read below with an
            // original's Guid as key to get the copy's Guid. With keepGuids, Xmsh is called and
            // the copies are looked up by the original Guids, so the dictionary stays empty.
            if (!keepGuids)
            {
                copy = (JFB)copyInfo.Copy(diagram, out origDiagramObjects);
            }
            else
            {
                origDiagramObjects = new Dictionary<Guid, Guid>();
                copy = (JFB)copyInfo.Xmsh(diagram, true);
            }
            List<oJ2> list = Wgh.zgc.ITqD(Wgh.zgc.dTqw<oJ2>(copy.Children));
            // Indexes the copies by their own Guid. Each original is then matched to its copy
            // through this dictionary, either directly or through origDiagramObjects.
            Dictionary<Guid, oJ2> dictionary = new Dictionary<Guid, oJ2>();
            foreach (oJ2 diagramObject in list)
            {
                dictionary[diagramObject.EmsJ()] = diagramObject;
            }
            using (IEnumerator<oJ2> enumerator2 = GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    oJ2 diagramObject2 = enumerator2.Current;
                    // If an original has no entry in origDiagramObjects, or its copy is missing
                    // from the dictionary, the Dictionary indexer throws KeyNotFoundException.
                    diagramObjectToCopyMapping[diagramObject2] = dictionary[keepGuids ? diagramObject2.EmsJ() : origDiagramObjects[diagramObject2.EmsJ()]];
                }
            }
            return list;
        }
        
        /// <summary>
        /// Takes only the first match from the lazy search, so connector points after it are never
        /// examined. With no match the outputs are null and Guid.Empty.
        /// </summary>
        public void d0Wi(vxqL mapfrom, double boxWidth, out oJ2 diagramObject, out Guid guid)
        {
            using (IEnumerator<ValueTypes.ValuePair<oJ2, Guid>> enumerator = this.FindConnectorPointsNear(mapfrom, boxWidth).GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    ValueTypes.ValuePair<oJ2, Guid> all = enumerator.Current;
                    diagramObject = all.First;
                    guid = all.Second;
                    return;
                }
            }
            diagramObject = null;
            guid = Guid.Empty;
        }
        
        /// <summary>
        /// Iterator: it runs only while enumerated and yields matches in collection order, and in
        /// each object's ConnectorPoints order.
        /// </summary>
        private IEnumerable<ValueTypes.ValuePair<oJ2, Guid>> FindConnectorPointsNear(vxqL p, double boxWidth)
        {
            Qxqy boxRect = p.SquareAt(boxWidth, Position.Center);
            // The cheap rectangle test with MChw against SizingRect, plus the null check on
            // ConnectorPoints, filters objects before any connector point is converted.
            foreach (oJ2 diagramObject in Wgh.zgc.bTuF(this, (oJ2 obj) => obj.SizingRect.MChw(boxRect) && obj.ConnectorPoints != null))
            {
                foreach (KeyValuePair<Guid, ConnectorPoint> connectorPoint in diagramObject.ConnectorPoints)
                {
                    // A point's UnitRelativeLocation is converted by ToAbsolute before the
                    // Contains test against the box.
                    if (boxRect.Contains(diagramObject.ToAbsolute(connectorPoint.Value.UnitRelativeLocation)))
                    {
                        yield return new ValueTypes.ValuePair<oJ2, Guid>(diagramObject, connectorPoint.Key);
                    }
                }
            }
        }
        
        /// <summary>
        /// The result holds the Hashtable keys, one per PackageId. Hashtable does not guarantee key
        /// order.
        /// </summary>
        public ArrayList t0Wg(bool recurseReferences, bool recursePanels)
        {
            Hashtable hashtable = new Hashtable();
            qFa.CollectReferredPages(this, recurseReferences, recursePanels, ref hashtable);
            return new ArrayList(hashtable.Keys);
        }
        
        /// <summary>
        /// Each referred page is recorded once under its PackageId. Because a page already in the
        /// table is neither added nor recursed into again, cycles between references end.
        /// </summary>
        private static void CollectReferredPages(IEnumerable<oJ2> diagramObjs, bool recurseReferences, bool recursePanels, ref Hashtable pageIdsReferred)
        {
            using (IEnumerator<oJ2> enumerator = diagramObjs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 diagramObject = enumerator.Current;
                    ReferenceDiagramObject referenceDiagram;
                    if ((referenceDiagram = (diagramObject as ReferenceDiagramObject)) != null)
                    {
                        if (referenceDiagram.ReferredPage != null)
                        {
                            if (!pageIdsReferred.ContainsKey(referenceDiagram.ReferredPage.PackageId))
                            {
                                pageIdsReferred.Add(referenceDiagram.ReferredPage.PackageId, referenceDiagram);
                                // Recursion into a referred page's diagram happens only when
                                // recurseReferences is set, and it passes true onward.
                                if (recurseReferences)
                                {
                                    qFa.CollectReferredPages(referenceDiagram.ReferredPage.Diagram.DiagramObjects, true, recursePanels, ref pageIdsReferred);
                                }
                            }
                        }
                    }
                    else if (diagramObject is kzc && recursePanels)
                    {
                        using (IEnumerator<Yz2> enumerator2 = ((kzc)diagramObject).SubDiagrams.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                Yz2 dPanelDiagram = enumerator2.Current;
                                global::Quaratia.Diagram.Interface.PanelState dstate;
                                qFa diagramObjects;
                                if ((dstate = (dPanelDiagram as global::Quaratia.Diagram.Interface.PanelState)) == null)
                                {
                                    // A sub-diagram that is neither a PanelState nor a tJh makes
                                    // this cast throw InvalidCastException.
                                    diagramObjects = ((tJh)dPanelDiagram).DiagramObjects;
                                }
                                else
                                {
                                    diagramObjects = dstate.Diagram.DiagramObjects;
                                }
                                qFa.CollectReferredPages(diagramObjects, recurseReferences, true, ref pageIdsReferred);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// True when any ReferenceDiagramObject in this set is a background, is placed, and has
        /// ReferredPage equal to master under ==.
        /// </summary>
        public bool h0Wk(gFU master)
        {
            return Wgh.zgc.WTqi(Wgh.zgc.ATu5<ReferenceDiagramObject>(this), (ReferenceDiagramObject rdo) => rdo.IsBackground && rdo.Placed && rdo.ReferredPage == master);
        }
        
        /// <summary>
        /// Returns the given items in this collection's reading order, including those found inside
        /// dynamic panel states and repeater base diagrams. Items that are not found are left out.
        /// </summary>
        public List<oJ2> w0W3(ICollection<oJ2> items)
        {
            List<oJ2> list = new List<oJ2>();
            this.CollectInReadingOrder(list, items);
            return list;
        }
        
        /// <summary>
        /// Walks this collection in l0WK order. Each object is added if it is wanted and is then
        /// descended into, so wanted nested objects follow their panel or repeater.
        /// </summary>
        private void CollectInReadingOrder(List<oJ2> newlyOrderedItems, ICollection<oJ2> unsortedItems)
        {
            foreach (oJ2 diagramObject in this.l0WK())
            {
                if (unsortedItems.Contains(diagramObject))
                {
                    newlyOrderedItems.Add(diagramObject);
                }
                DynamicPanel panel = diagramObject as DynamicPanel;
                Repeater rep;
                if (panel != null)
                {
                    using (IEnumerator<global::Quaratia.Diagram.Interface.PanelState> enumerator2 = panel.PanelStates.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            enumerator2.Current.StateDiagram.DiagramObjects.CollectInReadingOrder(newlyOrderedItems, unsortedItems);
                        }
                        // The continue skips the Repeater check, so an object handled as a
                        // DynamicPanel is not also walked as a Repeater.
                        continue;
                    }
                }
                if ((rep = (diagramObject as Repeater)) != null)
                {
                    rep.BaseDiagram.DiagramObjects.CollectInReadingOrder(newlyOrderedItems, unsortedItems);
                }
            }
        }
        
        /// <summary>
        /// Insertion sort by rows with a tolerance of 10 units on Y. For example, A at (50,0) and
        /// then B at (0,5): Y differs by 5 and B.X is smaller, so B goes first. C at (0,30) then
        /// matches neither and is appended, giving B,A,C.
        /// </summary>
        public List<oJ2> l0WK()
        {
            List<oJ2> list = new List<oJ2>();
            using (IEnumerator<oJ2> enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 diagramObject = enumerator.Current;
                    if (list.Count == 0)
                    {
                        list.Add(diagramObject);
                    }
                    else
                    {
                        vxqL mark = diagramObject.LocationInDiagram;
                        foreach (oJ2 diagramObject2 in list)
                        {
                            vxqL ccmp = diagramObject2.LocationInDiagram;
                            double f = mark.Y - ccmp.Y;
                            // An object goes before a listed one when its Y is at least 10 lower,
                            // or when it is within 10 on Y and lies further left.
                            if (f <= -10 || (f <= 10 && mark.X < ccmp.X))
                            {
                                list.Insert(list.IndexOf(diagramObject2), diagramObject);
                                break;
                            }
                        }
                        // Contains, which uses Equals, shows whether the loop inserted the object.
                        // If it did not, no earlier slot matched and the object goes last.
                        if (!list.Contains(diagramObject))
                        {
                            list.Add(diagramObject);
                        }
                    }
                }
            }
            return list;
        }
        
        /// <summary>
        /// obj must be in the collection, because M0WB returns -1 otherwise and items[-1] throws.
        /// Only changed is raised, with a Tvu built from WTqS(obj).
        /// </summary>
        public void SendToBack(oJ2 obj)
        {
            this.v0Wu(this.M0WB(obj), 0);
            this.RaiseChanged(new Tvu<oJ2>(Wgh.zgc.WTqS(obj)));
        }
        
        /// <summary>
        /// Computes a new order without applying it. The target is one past the last index of the
        /// first object's layer (X0TH), or Count when it has no layer. j0WE produces the list.
        /// </summary>
        public List<oJ2> X0WQ(IEnumerable<oJ2> diagramObjects)
        {
            Layer layer = Wgh.zgc.First(diagramObjects).X0TH();
            int otherIndx;
            if (layer != null)
            {
                otherIndx = layer.GetLastIndexIn(Wgh.zgc.ATu5<DiagramObject>(this)) + 1;
            }
            else
            {
                otherIndx = this.Count;
            }
            return this.j0WE(diagramObjects, otherIndx);
        }
        
        /// <summary>
        /// Also returns a list only. The target is the layer's GetNextIndexIn position, or 0
        /// without a layer.
        /// </summary>
        public List<oJ2> Y0WG(IEnumerable<oJ2> diagramObjects)
        {
            Layer layer = Wgh.zgc.First(diagramObjects).X0TH();
            int otherIndx;
            if (layer != null)
            {
                otherIndx = layer.GetNextIndexIn(Wgh.zgc.ATu5<DiagramObject>(this));
            }
            else
            {
                otherIndx = 0;
            }
            return this.j0WE(diagramObjects, otherIndx);
        }
        
        /// <summary>
        /// Selected objects that belong to this set, with layer contents flattened, are removed and
        /// reinserted together as one block. The result is a new list, and this collection is
        /// unchanged.
        /// </summary>
        public List<oJ2> j0WE(IEnumerable<oJ2> diagramObjects, int otherIndx)
        {
            List<oJ2> listSelectedObjs = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.FlattenLayers(LJz.DiagramObjectExtensions.IntersectFrom(diagramObjects, this), true));
            // The target is reduced by the number of selected objects counted in
            // Wgh.zgc.YT4w(this, otherIndx), because those are taken out of the list before the
            // block is inserted.
            int layerIndx = otherIndx - Wgh.zgc.Count(DiagramObjectExtensions.IntersectObjects(listSelectedObjs, Wgh.zgc.YT4w(this, otherIndx)));
            List<oJ2> list = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.ExceptObjects(this, listSelectedObjs));
            // The insert position is clamped to the bounds 0 and the length of the
            // reduced list.
            list.InsertRange(layerIndx.Clamp(0, list.Count), listSelectedObjs);
            return list;
        }
        
        /// <summary>
        /// Moves each selected object one step toward index 0 in a new list. Selected objects and
        /// their layer contents are first removed, then reinserted one by one in selection order.
        /// </summary>
        public List<oJ2> x0WI(IEnumerable<oJ2> diagramObjects)
        {
            List<oJ2> listSelectedObjs = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.IntersectFrom(diagramObjects, this));
            List<oJ2> list = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.ExceptObjects(this, LJz.DiagramObjectExtensions.FlattenLayers(listSelectedObjs, true)));
            Layer x0TH = Wgh.zgc.First(listSelectedObjs).X0TH();
            // Lower bound for inserts: the first position of the layer, or 0. It is later raised
            // so each object stays after the one placed before it.
            int previousIndx = ((x0TH != null) ? x0TH.GetNextIndexIn(Wgh.zgc.ATu5<DiagramObject>(this)) : 0);
            foreach (oJ2 diagramObject in listSelectedObjs)
            {
                int index = this.M0WB(diagramObject);
                // If the object just ahead of the old position is a layer (W0T2 yields one), the
                // object jumps back over all of that layer's nested objects instead of over one
                // slot.
                oJ2 previousIndxObject = Wgh.zgc.OT4l(list, index - 1);
                if (previousIndxObject != null)
                {
                    Layer previousLayer = previousIndxObject.W0T2();
                    if (previousLayer != null)
                    {
                        index -= Wgh.zgc.Count(previousLayer.GetNestedObjects(true));
                    }
                    else
                    {
                        index--;
                    }
                }
                List<oJ2> items = Wgh.zgc.ITqD(diagramObject.RecurseLayers(true));
                // The object is inserted together with its RecurseLayers contents, clamped between
                // the running lower bound and the end of the list.
                list.InsertRange(index.Clamp(previousIndx, list.Count), items);
                // The next selected object may not go before this block, which keeps the
                // selection's relative order.
                previousIndx = list.IndexOf(Wgh.zgc.Last(items)) + 1;
            }
            return list;
        }
        
        /// <summary>
        /// Moves each selected object one step toward the end in a new list, bounded by the last
        /// index of the first object's layer, or unbounded (int.MaxValue) without a layer.
        /// </summary>
        public List<oJ2> c0Wl(IEnumerable<oJ2> diagramObjects)
        {
            List<oJ2> listSelectedObjs = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.IntersectFrom(diagramObjects, this));
            List<oJ2> list = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.ExceptObjects(this, LJz.DiagramObjectExtensions.FlattenLayers(listSelectedObjs, true)));
            Layer x0TH = Wgh.zgc.First(listSelectedObjs).X0TH();
            int previousIndx = ((x0TH != null) ? x0TH.GetLastIndexIn(Wgh.zgc.ATu5<DiagramObject>(this)) : int.MaxValue);
            foreach (oJ2 diagramObject in listSelectedObjs)
            {
                int index = this.M0WB(diagramObject);
                // In the reduced list the old index already points at the object that followed the
                // moved one. A Layer there is skipped as a whole, and anything else is skipped by
                // one slot.
                Layer nextLayer = Wgh.zgc.OT4l(list, index) as Layer;
                if (nextLayer != null)
                {
                    index += Wgh.zgc.Count(nextLayer.GetNestedObjects(true));
                }
                else
                {
                    index++;
                }
                // Min with list.Count keeps the upper bound valid as the list grows, and Clamp
                // keeps the insert inside it.
                list.InsertRange(index.Clamp(0, previousIndx.Min(list.Count)), diagramObject.RecurseLayers(true));
            }
            return list;
        }
        
        /// <summary>
        /// Applies an order computed by the methods above. Objects not in this set are dropped, the
        /// list is replaced, and one changed event carries the new sequence.
        /// </summary>
        public void e0WZ(IEnumerable<oJ2> sortedObjs)
        {
            // ITqD materializes the intersection before O0Wq clears items. A lazy query read
            // against this set after the clear would find it empty.
            sortedObjs = Wgh.zgc.ITqD(LJz.DiagramObjectExtensions.IntersectWithSet(sortedObjs, this));
            this.O0Wq(sortedObjs);
            this.RaiseChanged(new Tvu<oJ2>(sortedObjs));
        }
        
        /// <summary>
        /// Guid.Empty is rejected at once. recursePanels is passed for both the panel and the
        /// repeater flags, and references are not searched.
        /// </summary>
        public oJ2 B0WC(Guid diagramObjectGuid, bool recurse = false, bool recursePanels = false, bool includingSubPanel = false)
        {
            if (diagramObjectGuid == Guid.Empty)
            {
                return null;
            }
            return this.J0Wb(diagramObjectGuid, recurse, recursePanels, false, recursePanels, includingSubPanel, null);
        }
        
        /// <summary>
        /// The local dictionary is checked first. After that the objects are scanned in order and
        /// the first hit is returned: container contents, then panel diagrams, then referred pages,
        /// then repeater base diagrams, as the flags enable. dontRecurse is shared across the whole
        /// search.
        /// </summary>
        public oJ2 J0Wb(Guid diagramObjectGuid, bool recurse, bool recursePanels, bool recurseReferences, bool recurseRepeaters, bool includingSubPanel = false, List<SFf> dontRecurse = null)
        {
            oJ2 diagramObject;
            if (this.objectsByGuid.TryGetValue(diagramObjectGuid, out diagramObject))
            {
                return diagramObject;
            }
            // With an empty dictionary, or with every search flag false, the lookup ends here.
            if (Wgh.zgc.IsEmpty(this.objectsByGuid) || (!recurse && !includingSubPanel && !recursePanels && !recurseReferences && !recurseRepeaters))
            {
                return null;
            }
            if (dontRecurse == null)
            {
                dontRecurse = new List<SFf>();
            }
            using (IEnumerator<oJ2> enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 obj = enumerator.Current;
                    if (recurse)
                    {
                        DiagramObjectContainer container;
                        if ((container = (obj as DiagramObjectContainer)) != null)
                        {
                            // Only child collections for which Wgh.zgc.tTqa reports true are
                            // searched.
                            if (Wgh.zgc.tTqa(container.DiagramObjects))
                            {
                                oJ2 myDO = container.DiagramObjects.J0Wb(diagramObjectGuid, true, recursePanels, recurseReferences, recurseRepeaters, includingSubPanel, dontRecurse);
                                if (myDO != null)
                                {
                                    return myDO;
                                }
                            }
                        }
                    }
                    if (includingSubPanel || recursePanels)
                    {
                        DynamicPanel dp;
                        if ((dp = (obj as DynamicPanel)) != null)
                        {
                            // Missing panel data stops the search with a generic Exception instead
                            // of skipping the panel.
                            if (dp.PanelDiagrams == null)
                            {
                                throw new Exception(FxDB.bJku(295032));
                            }
                            if (Wgh.zgc.WTqi(dp.PanelDiagrams, (cYx p) => p == null))
                            {
                                throw new Exception(FxDB.bJku(295078));
                            }
                            if (Wgh.zgc.WTqi(dp.PanelDiagrams, (cYx p) => p.DiagramObjects == null))
                            {
                                throw new Exception(FxDB.bJku(295126));
                            }
                            // includingSubPanel searches only CurrentPanelDiagram, passing
                            // recursePanels as false. Either branch ends with continue, so a panel
                            // is never also treated as a reference or a repeater.
                            if (includingSubPanel)
                            {
                                oJ2 dpd = dp.CurrentPanelDiagram.DiagramObjects.J0Wb(diagramObjectGuid, recurse, false, recurseReferences, recurseRepeaters, true, dontRecurse);
                                if (dpd != null)
                                {
                                    return dpd;
                                }
                                continue;
                            }
                            else
                            {
                                using (IEnumerator<cYx> enumerator2 = dp.PanelDiagrams.GetEnumerator())
                                {
                                    while (enumerator2.MoveNext())
                                    {
                                        // Here every panel diagram is searched, with recursePanels
                                        // true and includingSubPanel false.
                                        oJ2 myDO3 = enumerator2.Current.DiagramObjects.J0Wb(diagramObjectGuid, recurse, true, recurseReferences, recurseRepeaters, false, dontRecurse);
                                        if (myDO3 != null)
                                        {
                                            return myDO3;
                                        }
                                    }
                                }
                                continue;
                            }
                        }
                    }
                    if (recurseReferences)
                    {
                        ReferenceDiagramObject rdo;
                        if ((rdo = (obj as ReferenceDiagramObject)) != null)
                        {
                            // Bad masters, and pages already searched (found by reference in
                            // dontRecurse), are skipped, which prevents repeated work and cycles.
                            if (rdo.BadMaster || Wgh.zgc.WTqi(dontRecurse, (SFf rdo2) => object.ReferenceEquals(rdo2, rdo.ReferredPage)))
                            {
                                continue;
                            }
                            if (rdo.ReferredPage == null)
                            {
                                throw new Exception(FxDB.bJku(293202));
                            }
                            if (rdo.ReferredPage.Diagram == null)
                            {
                                throw new Exception(FxDB.bJku(293232) + rdo.ReferredPage.A0iZ);
                            }
                            if (rdo.ReferredPage.Diagram.DiagramObjects == null)
                            {
                                throw new Exception(FxDB.bJku(295186));
                            }
                            oJ2 myDO2 = rdo.ReferredPage.Diagram.DiagramObjects.J0Wb(diagramObjectGuid, recurse, recursePanels, true, recurseRepeaters, includingSubPanel, dontRecurse);
                            if (myDO2 != null)
                            {
                                return myDO2;
                            }
                            // A page searched without a hit is recorded, so later references to
                            // the same page are skipped.
                            dontRecurse.Add(rdo.ReferredPage);
                            continue;
                        }
                    }
                    if (recurseRepeaters)
                    {
                        Repeater rep;
                        if ((rep = (obj as Repeater)) != null)
                        {
                            // Inner repeaters are not entered. Only an outer repeater's base
                            // diagram is searched.
                            if (!rep.IsInnerRepeater)
                            {
                                if (rep.BaseDiagram == null)
                                {
                                    throw new Exception(FxDB.bJku(293152));
                                }
                                if (rep.BaseDiagram.DiagramObjects == null)
                                {
                                    throw new Exception(FxDB.bJku(295248));
                                }
                                oJ2 myDO4 = rep.BaseDiagram.DiagramObjects.J0Wb(diagramObjectGuid, recurse, recursePanels, recurseReferences, true, includingSubPanel, dontRecurse);
                                if (myDO4 != null)
                                {
                                    return myDO4;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Iterator: the work runs only when the result is enumerated. A single id delegates to
        /// B0WC and yields its result even when that result is null.
        /// </summary>
        public IEnumerable<oJ2> k0WD(List<Guid> ids, bool recurse = false, bool recursePanels = false)
        {
            if (Wgh.zgc.Count(ids) == 1)
            {
                yield return this.B0WC(Wgh.zgc.First(ids), recurse, recursePanels, false);
                yield break;
            }
            Dictionary<Guid, oJ2> guidToObject = new Dictionary<Guid, oJ2>();
            // Flattens the tree once into a Guid dictionary, where a later duplicate overwrites an
            // earlier one, so many ids cost one traversal.
            using (IEnumerator<oJ2> enumerator = LJz.DiagramObjectExtensions.FlattenObjects(this, recurse, recursePanels, false, recursePanels, false, false, null).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 diagramObject = enumerator.Current;
                    guidToObject[diagramObject.EmsJ()] = diagramObject;
                }
            }
            // Results follow the order of ids. Unknown ids are skipped, and repeated ids yield
            // repeated results.
            foreach (Guid diagramObjectGuid in ids)
            {
                if (guidToObject.ContainsKey(diagramObjectGuid))
                {
                    yield return guidToObject[diagramObjectGuid];
                }
            }
        }
        
        /// <summary>
        /// Builds the full flattened index. If that fails, the exception is passed to EV6.RTi4 and
        /// q0Wd empties the index, so R0WF falls back to recursive search.
        /// </summary>
        public void H0W7()
        {
            try
            {
                this.BuildObjectIndex(false);
            }
            catch (Exception ex)
            {
                EV6.RTi4(ex);
                this.q0Wd();
            }
        }
        
        /// <summary>
        /// Fills pkgIdToMaster in place with every master reachable from this set, then builds the
        /// index here and in each master's diagram. Disposing the returned scope empties all of
        /// these indexes again.
        /// </summary>
        public IDisposable j0Wo(Dictionary<Guid, gFU> pkgIdToMaster = null)
        {
            if (pkgIdToMaster == null)
            {
                pkgIdToMaster = new Dictionary<Guid, gFU>();
            }
            qFa.CollectMasters(this, pkgIdToMaster);
            this.H0W7();
            using (Dictionary<Guid, gFU>.ValueCollection.Enumerator enumerator = pkgIdToMaster.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Diagram.DiagramObjects.H0W7();
                }
            }
            return new Disposables.DisposableAction(new Ogg(() =>
            {
                this.q0Wd();
                foreach (gFU master in pkgIdToMaster.Values)
                {
                    master.Diagram.DiagramObjects.q0Wd();
                }
            }), null);
        }
        
        /// <summary>
        /// Each master is added once by PackageId before its diagram is visited, which stops
        /// repeated or cyclic visits.
        /// </summary>
        private static void CollectMasters(IEnumerable<oJ2> diagramObjects, Dictionary<Guid, gFU> readOnlyMasters)
        {
            using (IEnumerator<oJ2> enumerator = diagramObjects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 currentDO = enumerator.Current;
                    DynamicPanel dynamicPanel;
                    ReferenceDiagramObject referenceDiagram;
                    Repeater repeater;
                    if ((dynamicPanel = (currentDO as DynamicPanel)) != null)
                    {
                        using (IEnumerator<cYx> enumerator2 = dynamicPanel.PanelDiagrams.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                qFa.CollectMasters(enumerator2.Current.DiagramObjects, readOnlyMasters);
                            }
                        }
                    }
                    else if ((referenceDiagram = (currentDO as ReferenceDiagramObject)) != null)
                    {
                        gFU newMaster = referenceDiagram.ReferredMaster;
                        if (newMaster != null && !readOnlyMasters.ContainsKey(newMaster.PackageId))
                        {
                            readOnlyMasters.Add(newMaster.PackageId, newMaster);
                            qFa.CollectMasters(newMaster.Diagram.DiagramObjects, readOnlyMasters);
                        }
                    }
                    else if ((repeater = (currentDO as Repeater)) != null)
                    {
                        qFa.CollectMasters(repeater.BaseDiagram.DiagramObjects, readOnlyMasters);
                    }
                    // This test is separate from the chain above, so an object that is also a
                    // DiagramObjectContainer has its DiagramObjects visited too.
                    DiagramObjectContainer container;
                    if ((container = (currentDO as DiagramObjectContainer)) != null)
                    {
                        qFa.CollectMasters(container.DiagramObjects, readOnlyMasters);
                    }
                }
            }
        }
        
        /// <summary>
        /// With ignorePanelsClosed true, BuildObjectIndex clears indexedObjects here and in every
        /// nested collection it reaches and adds nothing, so this acts as a reset.
        /// </summary>
        public void q0Wd()
        {
            this.BuildObjectIndex(true);
        }
        
        /// <summary>
        /// With ignorePanelsClosed false, each object is indexed by Guid. The nested collections of
        /// panels, repeaters or containers are built first, and their indexes are passed with this
        /// one to Wgh.zgc.kT45.
        /// </summary>
        private void BuildObjectIndex(bool ignorePanelsClosed)
        {
            this.indexedObjects.Clear();
            using (IEnumerator<oJ2> enumerator = this.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 diagramObject = enumerator.Current;
                    if (!ignorePanelsClosed)
                    {
                        this.indexedObjects[diagramObject.EmsJ()] = diagramObject;
                    }
                    DynamicPanel dp;
                    if ((dp = (diagramObject as DynamicPanel)) != null)
                    {
                        using (IEnumerator<cYx> enumerator2 = dp.PanelDiagrams.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                cYx panelDiagram = enumerator2.Current;
                                this.BuildChildIndex(ignorePanelsClosed, panelDiagram.DiagramObjects);
                            }
                            // After a DynamicPanel the loop continues, so its own repeater or
                            // container contents are not indexed as well.
                            continue;
                        }
                    }
                    Repeater rep;
                    // A repeater contributes its base diagram only. The container branch applies
                    // only to objects that are not repeaters.
                    if ((rep = (diagramObject as Repeater)) != null)
                    {
                        this.BuildChildIndex(ignorePanelsClosed, rep.BaseDiagram.DiagramObjects);
                    }
                    else
                    {
                        DiagramObjectContainer container;
                        if ((container = (diagramObject as DiagramObjectContainer)) != null)
                        {
                            this.BuildChildIndex(ignorePanelsClosed, container.DiagramObjects);
                        }
                    }
                }
            }
        }
        
        private void BuildChildIndex(bool ignorePanelsClosed, qFa childObjects)
        {
            childObjects.BuildObjectIndex(ignorePanelsClosed);
            if (!ignorePanelsClosed)
            {
                Wgh.zgc.kT45(this.indexedObjects, childObjects.indexedObjects);
            }
        }
        
        /// <summary>
        /// Guid.Empty yields null. recursePanels matters only for the fallback search used while
        /// the index is empty. Otherwise the result is the indexed entry, or null via jT4N.
        /// </summary>
        public oJ2 R0WF(Guid diagramObjectGuid, bool recursePanels = false)
        {
            if (diagramObjectGuid == Guid.Empty)
            {
                return null;
            }
            if (Wgh.zgc.IsEmpty(this.indexedObjects))
            {
                return this.B0WC(diagramObjectGuid, recursePanels, true, false);
            }
            return Wgh.zgc.jT4N(this.indexedObjects, diagramObjectGuid, null);
        }
        
        /// <summary>
        /// Finds a panel diagram or repeater base diagram, rather than an object, by its Guid.
        /// </summary>
        public Em3 T0WV(Guid guid)
        {
            return qFa.FindDiagram(guid, this);
        }
        
        /// <summary>
        /// Depth-first search: each panel diagram's own Guid is tested before its contents, and a
        /// repeater base diagram is handled the same way. Other containers are not entered, and the
        /// first match wins.
        /// </summary>
        private static Em3 FindDiagram(Guid diagramObjGuid, IEnumerable<oJ2> diagramObjs)
        {
            using (IEnumerator<oJ2> enumerator = diagramObjs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    oJ2 diagramObject = enumerator.Current;
                    DynamicPanel dp;
                    if ((dp = (diagramObject as DynamicPanel)) != null)
                    {
                        using (IEnumerator<cYx> enumerator2 = dp.PanelDiagrams.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                cYx di = enumerator2.Current;
                                if (di.EmsJ() == diagramObjGuid)
                                {
                                    Em3 em = di;
                                    return em;
                                }
                                Em3 em2 = qFa.FindDiagram(diagramObjGuid, di.DiagramObjects);
                                if (em2 != null)
                                {
                                    Em3 em = em2;
                                    return em;
                                }
                            }
                        }
                    }
                    Repeater rep;
                    if ((rep = (diagramObject as Repeater)) != null)
                    {
                        yYH di2 = rep.BaseDiagram;
                        if (di2.EmsJ() == diagramObjGuid)
                        {
                            Em3 em = di2;
                            return em;
                        }
                        Em3 em3 = qFa.FindDiagram(diagramObjGuid, di2.DiagramObjects);
                        if (em3 != null)
                        {
                            Em3 em = em3;
                            return em;
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// The flag is cleared before the event is raised, so handlers see X0Wc as false and can
        /// open a new batch.
        /// </summary>
        private void EndUpdate()
        {
            this.h0WN(false);
            qVm eventFSharp = this.updateFinishedHandlers;
            if (eventFSharp == null)
            {
                return;
            }
            eventFSharp.Raise(this, EventArgs.Empty);
        }
    }
}
