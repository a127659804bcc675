using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using eI6b;

namespace vyxV
{
    /// <summary>
    /// Build A's ordered collection of diagram objects (a diagram's DiagramObjects), with a map
    /// from object id to object for lookups. Build C holds the same class as nF8.qFa.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} Count: {Count}")]
    public partial class tyxc : IEnumerable<FI6j>, IEnumerable, IDisposable
    {
        private readonly Dictionary<Guid, FI6j> objectsByGuid;

        private readonly List<FI6j> items;

        private lIy9.WeakEvent<LVWU.GVWy<FI6j>> insertedHandlers;

        private lIy9.WeakEvent<LVWU.GVWy<FI6j>> removedHandlers;

        private lIy9.WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>> changedHandlers;

        public tyxc()
        {
            this.objectsByGuid = new Dictionary<Guid, FI6j>();
            this.items = new List<FI6j>();
        }

        public tyxc(IEnumerable<FI6j> items) : this()
        {
            foreach (FI6j diagramObject in items)
            {
                this.Add(diagramObject);
            }
        }

        public tyxc(FI6j item) : this()
        {
            this.Add(item);
        }

        public virtual void Dispose()
        {
            // Disposes the items in this collection that implement IDisposable.
            foreach (FI6j item in this.items)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            GC.SuppressFinalize(this);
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

        public virtual void Add(FI6j item)
        {
            this.Insert(this.items.Count, item);
        }

        /// <summary>Adds every object in turn, as Add does.</summary>
        public void ayxy(IEnumerable<FI6j> items)
        {
            foreach (FI6j diagramObject in items)
            {
                this.Add(diagramObject);
            }
        }

        /// <summary>Removes every object in turn, as Remove does; objects not listed are skipped.</summary>
        public void wyx1(IEnumerable<FI6j> items)
        {
            foreach (FI6j diagramObject in items)
            {
                this.Remove(diagramObject);
            }
        }

        public bool IsEmpty()
        {
            return this.Count == 0;
        }

        /// <summary>
        /// Finds an object by id: first in this list's id map, then, when any recursion is asked
        /// for, through the nested objects (containers with recurse, panel diagrams and repeaters
        /// with recursePanels or includingSubPanel). Masters are not entered.
        /// </summary>
        public FI6j eyxn(Guid diagramObjectGuid, bool recurse = false, bool recursePanels = false, bool includingSubPanel = false)
        {
            if (diagramObjectGuid == Guid.Empty)
            {
                return null;
            }
            FI6j diagramObject;
            if (this.objectsByGuid.TryGetValue(diagramObjectGuid, out diagramObject))
            {
                return diagramObject;
            }
            if (this.objectsByGuid.Count == 0 || (!recurse && !recursePanels && !includingSubPanel))
            {
                return null;
            }
            bool panels = recursePanels || includingSubPanel;
            foreach (FI6j nested in eIpl.DiagramObjectExtensions.Descendants(this, recurse, panels, false, panels, false, false, null))
            {
                if (nested != null && nested.bORZ() == diagramObjectGuid)
                {
                    return nested;
                }
            }
            return null;
        }

        /// <summary>
        /// The package ids of the pages that reference objects here refer to, each once; with
        /// recurseReferences the referred pages are searched too, with recursePanels the panel
        /// diagrams.
        /// </summary>
        public ArrayList uyx3(bool recurseReferences, bool recursePanels)
        {
            Hashtable hashtable = new Hashtable();
            tyxc.CollectReferredPages(this, recurseReferences, recursePanels, hashtable);
            return new ArrayList(hashtable.Keys);
        }

        private static void CollectReferredPages(IEnumerable<FI6j> diagramObjs, bool recurseReferences, bool recursePanels, Hashtable pageIdsReferred)
        {
            foreach (FI6j diagramObject in eIpl.DiagramObjectExtensions.Descendants(diagramObjs, false, recursePanels, false, false, false, false, null))
            {
                global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceDiagram = diagramObject as global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
                if (referenceDiagram == null || referenceDiagram.ReferredPage == null)
                {
                    continue;
                }
                // A page is recorded only the first time it is seen, which also stops the
                // recursion on pages that refer back to each other.
                if (!pageIdsReferred.ContainsKey(referenceDiagram.ReferredPage.PackageId))
                {
                    pageIdsReferred.Add(referenceDiagram.ReferredPage.PackageId, referenceDiagram);
                    if (recurseReferences)
                    {
                        tyxc.CollectReferredPages(referenceDiagram.ReferredPage.DiagramObjects, true, recursePanels, pageIdsReferred);
                    }
                }
            }
        }

        public List<FI6j> nyxd()
        {
            return this.items;
        }

        /// <summary>
        /// Inserts the objects in their given order starting at index.
        /// </summary>
        public void EyxO(int index, IEnumerable<FI6j> collection)
        {
            foreach (FI6j item in collection)
            {
                this.Insert(index++, item);
            }
            // A further changed event is raised once after all the inserts.
            this.RaiseChanged(new QuaratiaRP.Shapes.TooltipEventArgs<FI6j>());
        }

        public void SendToBack(FI6j obj)
        {
            this.Cyx9(this.dyxF(obj), 0);
            // The changed event carries only the moved object.
            this.RaiseChanged(new QuaratiaRP.Shapes.TooltipEventArgs<FI6j>(obj));
        }

        public int dyxF(FI6j item)
        {
            return this.items.IndexOf(item);
        }

        public void Insert(int index, FI6j item)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }
            this.items.Insert(index, item);
            this.objectsByGuid[item.bORZ()] = item;
            // An inserted event is raised and then a changed event, once for each object.
            this.RaiseInserted(index, item);
            this.RaiseChanged(new QuaratiaRP.Shapes.TooltipEventArgs<FI6j>());
        }

        public void Tyxp(EventHandler<LVWU.GVWy<FI6j>> value)
        {
            if (insertedHandlers == null)
            {
                insertedHandlers = new lIy9.WeakEvent<LVWU.GVWy<FI6j>>();
            }
            insertedHandlers.Add(value, true);
        }

        public void uyxz(EventHandler<LVWU.GVWy<FI6j>> value)
        {
            if (insertedHandlers != null)
            {
                insertedHandlers.Remove(value);
            }
        }

        public void syrr(EventHandler<LVWU.GVWy<FI6j>> value)
        {
            if (removedHandlers == null)
            {
                removedHandlers = new lIy9.WeakEvent<LVWU.GVWy<FI6j>>();
            }
            removedHandlers.Add(value, true);
        }

        public void xyrg(EventHandler<LVWU.GVWy<FI6j>> value)
        {
            if (removedHandlers != null)
            {
                removedHandlers.Remove(value);
            }
        }

        public void byrc(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>> value)
        {
            if (changedHandlers == null)
            {
                changedHandlers = new lIy9.WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>>();
            }
            changedHandlers.Add(value, true);
        }

        public void DyrV(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>> value)
        {
            if (changedHandlers != null)
            {
                changedHandlers.Remove(value);
            }
        }

        private void RaiseInserted(int index, FI6j obj)
        {
            if (insertedHandlers != null)
            {
                insertedHandlers.Raise(this, new LVWU.GVWy<FI6j>(index, obj));
            }
        }

        private void RaiseRemoved(int index, FI6j obj)
        {
            if (removedHandlers != null)
            {
                removedHandlers.Raise(this, new LVWU.GVWy<FI6j>(index, obj));
            }
        }

        private void RaiseChanged(QuaratiaRP.Shapes.TooltipEventArgs<FI6j> e)
        {
            if (changedHandlers != null)
            {
                changedHandlers.Raise(this, e);
            }
        }

        public virtual void Clear()
        {
            // Clears the list and the id map.
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }
            this.items.Clear();
            this.objectsByGuid.Clear();
        }

        public bool Yyxq(FI6j diagramObject)
        {
            if (diagramObject != null)
            {
                return this.objectsByGuid.ContainsKey(diagramObject.bORZ());
            }
            return false;
        }

        private void RemoveAtIndex(int index)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }
            FI6j diagramObject = this[index];
            this.items.RemoveAt(index);
            // This removes the id entry even if another object in the list shares that id.
            this.objectsByGuid.Remove(diagramObject.bORZ());
            this.RaiseRemoved(index, diagramObject);
        }

        public bool Remove(FI6j item)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }
            int index = this.dyxF(item);
            if (index < 0)
            {
                return false;
            }
            this.RemoveAtIndex(index);
            return true;
        }

        public FI6j this[int index]
        {
            get
            {
                return this.items[index];
            }
            set
            {
                if (this.IsReadOnly)
                {
                    throw new NotSupportedException();
                }
                FI6j current = this.items[index];
                // Replacing a slot counts as a change only when the two objects differ, or when
                // exactly one side is null.
                bool changed = current != null ? !current.zORd(value) : value != null;
                if (changed)
                {
                    this.RemoveAtIndex(index);
                    this.Insert(index, value);
                }
            }
        }

        /// <summary>
        /// Moves an item within the list. The id map is left as it is.
        /// </summary>
        public void Cyx9(int index, int newIndex)
        {
            if (index == newIndex)
            {
                return;
            }
            FI6j item = this.items[index];
            this.items.RemoveAt(index);
            // The target index is clamped to 0..Count, Count being read after the removal.
            this.items.Insert(Math.Max(0, Math.Min(newIndex, this.Count)), item);
        }

        /// <summary>
        /// Gives a new order in which the objects (with their layers' contents) sit at otherIndx of
        /// this list. The collection itself is not changed.
        /// </summary>
        public List<FI6j> vyxo(IEnumerable<FI6j> diagramObjects, int otherIndx)
        {
            List<FI6j> listSelectedObjs = Enumerable.ToList(eIpl.DiagramObjectExtensions.FlattenLayers(eIpl.DiagramObjectExtensions.IntersectFrom(diagramObjects, this), true));
            // The selected objects will be taken out of the list, so the target index is reduced
            // by the number of them that lie before otherIndx.
            int layerIndx = otherIndx - Enumerable.Count(eIpl.DiagramObjectExtensions.IntersectObjects(listSelectedObjs, Enumerable.Take(this, otherIndx)));
            List<FI6j> list = Enumerable.ToList(eIpl.DiagramObjectExtensions.ExceptObjects(this, listSelectedObjs));
            list.InsertRange(Math.Max(0, Math.Min(layerIndx, list.Count)), listSelectedObjs);
            return list;
        }

        /// <summary>
        /// Fills pkgIdToMaster (a new one when none is given) with every master reached from these
        /// objects, keyed by package id: through panel diagrams, repeaters, layers, containers
        /// and the masters themselves. Lookups here walk the tree (see eyxn), so the returned
        /// scope has no index to clear.
        /// </summary>
        public IDisposable hyxX(Dictionary<Guid, MasterEvents.MasterRootObject> pkgIdToMaster = null)
        {
            if (pkgIdToMaster == null)
            {
                pkgIdToMaster = new Dictionary<Guid, MasterEvents.MasterRootObject>();
            }
            tyxc.CollectMasters(this, pkgIdToMaster);
            return new YVS5.dVSP(() => { });
        }

        private static void CollectMasters(IEnumerable<FI6j> diagramObjects, Dictionary<Guid, MasterEvents.MasterRootObject> masters)
        {
            foreach (FI6j diagramObject in eIpl.DiagramObjectExtensions.Descendants(diagramObjects, true, true, false, true, true, false, null))
            {
                global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceDiagram = diagramObject as global::Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
                if (referenceDiagram == null)
                {
                    continue;
                }
                MasterEvents.MasterRootObject master = referenceDiagram.ReferredMaster;
                // Each master is added once, which also ends the recursion when masters refer to
                // each other.
                if (master != null && !masters.ContainsKey(master.PackageId))
                {
                    masters.Add(master.PackageId, master);
                    tyxc.CollectMasters(master.Diagram.DiagramObjects, masters);
                }
            }
        }

        public IEnumerator<FI6j> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
