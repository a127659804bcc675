/*
 * Tracks selected Guid ids in two independent collections. A dictionary maps each selected id to
 * the isMasterFrame flag, and a separate ordered set changes only through SelectOrdered, the
 * renaming Select and deselection. The three-argument Select adds an id to the dictionary alone,
 * but deselecting removes it from both collections. RefreshSelection walks the dictionary keys
 * against a page, then raises SelectionChanged unless notify is false. Handlers are registered
 * with a SimpleWeakEvent, not a plain delegate field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelsaVan.DataStructures
{
    public class OrderedSelectionManager
    {
        private readonly Dictionary<Guid, bool> dict;
        private readonly zVPW.PVPe<Guid> orderedSet;
        private readonly pIyO.SimpleWeakEvent selectionChangedHandlers;

        public OrderedSelectionManager()
        {
            dLvA.DLvO.MTTr();

            dict = new Dictionary<Guid, bool>();
            orderedSet = new zVPW.PVPe<Guid>();
            selectionChangedHandlers = new pIyO.SimpleWeakEvent();
        }

        public event EventHandler SelectionChanged
        {
#pragma warning disable ERP022 // Unobservable exception in callback.
            add => selectionChangedHandlers.Add(value, true);
            remove => selectionChangedHandlers.Remove(value);
#pragma warning restore ERP022 // Unobservable exception in callback.
        }

        public IEnumerable<Guid> KeySet() => dict.Keys;

        public void Select(Guid oldId, Guid newId)
        {
            // Renaming keeps the stored flag: {A:true} with Select(A, B) becomes {B:true}. If
            // oldId is absent, nothing is added for newId.
            if (dict.TryGetValue(oldId, out var isMasterFrame))
            {
                dict.Remove(oldId);
                dict[newId] = isMasterFrame;
            }

            // The ordered set is renamed on its own, so newId is added only if oldId was there,
            // whatever the dictionary held.
            if (orderedSet.Remove(oldId))
                orderedSet.Add(newId);
        }

        public void SelectOrdered(Guid id, bool selected)
        {
            if (selected)
                orderedSet.Add(id);
            else
                orderedSet.Remove(id);
        }

        // update selection of master frame
        public void Select(Guid id, bool selected, bool isMasterFrame = false)
        {
            if (selected)
            {
                // Selecting an already selected id just overwrites its flag. It never touches the
                // ordered set.
                dict[id] = isMasterFrame;
            }
            else
            {
                // Deselection clears both collections, whereas SelectOrdered(id, false) leaves the
                // dictionary untouched.
                dict.Remove(id);
                orderedSet.Remove(id);
            }
        }

        public bool IsSelectedID(Guid id) => dict.ContainsKey(id);

        public bool IsSelectedID2(Guid id) => orderedSet.Contains(id);

        public void RaiseSelectionChanged()
        {
            selectionChangedHandlers.Raise(this, EventArgs.Empty);
        }

        public void RefreshSelection<T>(SZF.TZL page, bool notify = true) where T : SZF.TZL
        {
            // The loop runs inside the scope returned by page.lZa(). That scope is disposed before
            // the event is raised.
            using (page.lZa())
            {
                foreach (var id in eVaz.mVap.lVD1<Guid>(KeySet()))
                {
                    // Ids whose lookup is not a vgT4<T> are skipped silently.
                    if (page.vZ9(id) is cgTJ.vgT4<T> wrapper)
                        wrapper.NLKH(false, false);
                }
            }

            if (notify)
                RaiseSelectionChanged();
        }

        public void Clear()
        {
            orderedSet.Clear();
            dict.Clear();
        }

        public bool IsSelectedMasterFrame(Guid id)
        {
            // An unknown id leaves yes false, so it reports false rather than throwing.
            dict.TryGetValue(id, out var yes);
            return yes && true;
        }

        public bool IsMasterFrameSelected(IEnumerable<Guid> ids)
        {
            return eVaz.mVap.lV7l<Guid>(dict.Keys, ids);
        }
    }
}
