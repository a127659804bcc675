using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace q9n
{
    /// <summary>
    /// Build B's ordered collection of diagram objects (a diagram's DiagramObjects), with a map
    /// from object id to object for lookups. Build A holds the same class as vyxV.tyxc, build C
    /// as nF8.qFa.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} Count: {Count}")]
    public partial class i9x : IEnumerable<FRF.sR1>, IEnumerable, IDisposable
    {
        private WeakEvents.WeakEvent<EventArgs> updateFinishedHandlers;

        private bool isUpdating;

        private readonly Dictionary<Guid, FRF.sR1> objectsByGuid;

        private readonly List<FRF.sR1> items;

        private WeakEvents.WeakEvent<KJL.UJD<FRF.sR1>> insertedHandlers;

        private WeakEvents.WeakEvent<KJL.UJD<FRF.sR1>> removedHandlers;

        private WeakEvents.WeakEvent<u7n.R7b<FRF.sR1>> changedHandlers;

        public i9x()
        {
            this.objectsByGuid = new Dictionary<Guid, FRF.sR1>();
            this.items = new List<FRF.sR1>();
        }

        public i9x(IEnumerable<FRF.sR1> items) : this()
        {
            foreach (FRF.sR1 diagramObject in items)
            {
                this.Add(diagramObject);
            }
        }

        public void YgnT(EventHandler value)
        {
            if (updateFinishedHandlers == null)
            {
                updateFinishedHandlers = new WeakEvents.WeakEvent<EventArgs>();
            }
            updateFinishedHandlers.Add(value, true);
        }

        public void BgnZ(EventHandler value)
        {
            if (updateFinishedHandlers != null)
            {
                updateFinishedHandlers.Remove(value);
            }
        }

        public bool VgnL()
        {
            return isUpdating;
        }

        /// <summary>
        /// Starts a batched update. It returns null while a batch is already open, so in nested
        /// batches only the outermost scope ends the update and raises the update-finished event.
        /// </summary>
        private IDisposable BeginUpdate()
        {
            if (VgnL())
            {
                return null;
            }
            isUpdating = true;
            return new UpdateScope(this);
        }

        private sealed class UpdateScope : IDisposable
        {
            private i9x owner;

            public UpdateScope(i9x owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                if (owner != null)
                {
                    owner.EndUpdate();
                    owner = null;
                }
            }
        }

        public void bgYX(IEnumerable<FRF.sR1> items)
        {
            using (this.BeginUpdate())
            {
                foreach (FRF.sR1 diagramObject in items)
                {
                    this.Add(diagramObject);
                }
            }
        }

        public void ugYB(IEnumerable<FRF.sR1> items)
        {
            using (this.BeginUpdate())
            {
                foreach (FRF.sR1 diagramObject in items)
                {
                    this.Remove(diagramObject);
                }
            }
        }

        public void lgYN(int index, IEnumerable<FRF.sR1> collection)
        {
            using (this.BeginUpdate())
            {
                foreach (FRF.sR1 item in collection)
                {
                    // The index is incremented after each insert, so the items keep their given
                    // order starting at index.
                    this.Insert(index++, item);
                }
                // A further changed event with no objects is raised once after all the inserts.
                this.RaiseChanged(new u7n.R7b<FRF.sR1>());
            }
        }

        public void wgnW(EventHandler<KJL.UJD<FRF.sR1>> value)
        {
            if (insertedHandlers == null)
            {
                insertedHandlers = new WeakEvents.WeakEvent<KJL.UJD<FRF.sR1>>();
            }
            insertedHandlers.Add(value, true);
        }

        public void Lgnw(EventHandler<KJL.UJD<FRF.sR1>> value)
        {
            insertedHandlers?.Remove(value);
        }

        public void Qgna(EventHandler<KJL.UJD<FRF.sR1>> value)
        {
            if (removedHandlers == null)
            {
                removedHandlers = new WeakEvents.WeakEvent<KJL.UJD<FRF.sR1>>();
            }
            removedHandlers.Add(value, true);
        }

        public void DgnH(EventHandler<KJL.UJD<FRF.sR1>> value)
        {
            removedHandlers?.Remove(value);
        }

        public void sgnD(EventHandler<u7n.R7b<FRF.sR1>> value)
        {
            if (changedHandlers == null)
            {
                changedHandlers = new WeakEvents.WeakEvent<u7n.R7b<FRF.sR1>>();
            }
            changedHandlers.Add(value, true);
        }

        public void Ggnp(EventHandler<u7n.R7b<FRF.sR1>> value)
        {
            changedHandlers?.Remove(value);
        }

        private void RaiseInserted(int index, FRF.sR1 obj)
        {
            insertedHandlers?.Raise(this, new KJL.UJD<FRF.sR1>(index, obj));
        }

        private void RaiseRemoved(int index, FRF.sR1 obj)
        {
            removedHandlers?.Raise(this, new KJL.UJD<FRF.sR1>(index, obj));
        }

        private void RaiseChanged(u7n.R7b<FRF.sR1> e)
        {
            changedHandlers?.Raise(this, e);
        }

        public virtual void Dispose()
        {
            // Disposes the items in this collection that implement IDisposable.
            foreach (IDisposable disposable in this.items.OfType<IDisposable>().ToList())
            {
                disposable.Dispose();
            }
            GC.SuppressFinalize(this);
        }

        public virtual void Clear()
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }
            this.items.Clear();
            this.objectsByGuid.Clear();
        }

        public bool HgY8(FRF.sR1 diagramObject)
        {
            if (diagramObject != null)
            {
                return this.objectsByGuid.ContainsKey(diagramObject.vngU());
            }
            return false;
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public int BgYz(FRF.sR1 item)
        {
            return this.items.IndexOf(item);
        }

        public virtual void Add(FRF.sR1 item)
        {
            this.Insert(this.items.Count, item);
        }

        public void Insert(int index, FRF.sR1 item)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }
            this.items.Insert(index, item);
            // Inserting a second object with the same id replaces the map entry for the first,
            // while the list keeps both.
            this.objectsByGuid[item.vngU()] = item;
            // An inserted event and then a changed event are raised for each object, even inside
            // a batch.
            this.RaiseInserted(index, item);
            this.RaiseChanged(new u7n.R7b<FRF.sR1>());
        }

        private void RemoveAt(int index)
        {
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }
            FRF.sR1 diagramObject = this.items[index];
            this.items.RemoveAt(index);
            this.objectsByGuid.Remove(diagramObject.vngU());
            this.RaiseRemoved(index, diagramObject);
        }

        public FRF.sR1 this[int index]
        {
            get { return this.items[index]; }
        }

        public IEnumerator<FRF.sR1> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public bool Remove(FRF.sR1 item)
        {
            int index = this.BgYz(item);
            if (index < 0)
            {
                return false;
            }
            this.RemoveAt(index);
            return true;
        }

        public bool IsEmpty()
        {
            return this.Count == 0;
        }

        /// <summary>
        /// The objects in reading order: an object counts as being in the same row as a listed
        /// one when their Y values differ by less than 10, and within a row the smaller X comes
        /// first.
        /// </summary>
        public List<FRF.sR1> lgn1()
        {
            List<FRF.sR1> list = new List<FRF.sR1>();
            foreach (FRF.sR1 diagramObject in this)
            {
                irxv.srxh mark = diagramObject.LocationInDiagram;
                foreach (FRF.sR1 listed in list)
                {
                    irxv.srxh other = listed.LocationInDiagram;
                    double f = mark.Y - other.Y;
                    if (f <= -10 || (f <= 10 && mark.X < other.X))
                    {
                        list.Insert(list.IndexOf(listed), diagramObject);
                        break;
                    }
                }
                if (!list.Contains(diagramObject))
                {
                    list.Add(diagramObject);
                }
            }
            return list;
        }

        /// <summary>
        /// Reorders the list to the given order, keeping only objects of this collection; the id
        /// map is left as it is, and one changed event carries the new order.
        /// </summary>
        public void EgnF(IEnumerable<FRF.sR1> sortedObjs)
        {
            List<FRF.sR1> sorted = sortedObjs.Where(this.HgY8).ToList();
            this.items.Clear();
            this.items.AddRange(sorted);
            this.RaiseChanged(new u7n.R7b<FRF.sR1>(sorted));
        }

        /// <summary>The given objects that are in this collection, in this collection's order.</summary>
        public List<FRF.sR1> MgnE(IEnumerable<FRF.sR1> diagramObjects)
        {
            HashSet<FRF.sR1> wanted = new HashSet<FRF.sR1>(diagramObjects);
            return this.items.Where(wanted.Contains).ToList();
        }

        private void EndUpdate()
        {
            // The flag is cleared before the handlers run, so a handler can open a new batch.
            isUpdating = false;
            updateFinishedHandlers?.Raise(this, EventArgs.Empty);
        }
    }
}
