using System;
using System.Collections.Generic;

namespace wxsG
{
    /// <summary>
    /// The document's package infos: one vzf.wzO for each package of the project, keyed by the
    /// package id (build A keeps them the same way in uODH.DOD9).
    /// </summary>
    public abstract partial class ixs8
    {
        private readonly Dictionary<Guid, vzf.wzO> packageInfos = new Dictionary<Guid, vzf.wzO>();

        private readonly global::Events.WeakEvent<Bxsq.vxs7> packageRemovedHandlers = new global::Events.WeakEvent<Bxsq.vxs7>();

        /// <summary>The document's own name; it has no package entry of its own (build A: DOD9.Name).</summary>
        public override string Name { get; set; }

        /// <summary>
        /// Stores a new info for the package, replacing any info held for the same id; a master's
        /// info (type bJku(2338)) is a czA.DzH, which also keeps the master's mode (readable twin:
        /// AbstractDomain.PackageUpdated).
        /// </summary>
        public vzf.wzO Am0W(Guid packageId, string type, string name)
        {
            vzf.wzO info = type == wxDc.FxDB.bJku(2338) ? new czA.DzH(this, Guid.NewGuid()) : new vzf.wzO(this, Guid.NewGuid());
            info.PackageId = packageId;
            info.Mmhd(type);
            info.QmhF(name);
            packageInfos[packageId] = info;
            return info;
        }

        /// <summary>Null when the document has no package with that id.</summary>
        public vzf.wzO Wm04(Guid packageId) => packageInfos.TryGetValue(packageId, out vzf.wzO info) ? info : null;

        public IEnumerable<vzf.wzO> Dm0R() => packageInfos.Values;

        /// <summary>An unknown id throws.</summary>
        public void im0x(Guid packageId)
        {
            vzf.wzO info = packageInfos[packageId];
            packageInfos.Remove(info.PackageId);
            // Handlers are told after the entry is gone, so a lookup from a handler no longer
            // finds the package.
            packageRemovedHandlers.Raise(this, new Bxsq.vxs7(info));
        }

        /// <summary>Adds a handler told of each package info that im0x removes.</summary>
        public void Umvu(EventHandler<Bxsq.vxs7> handler) => packageRemovedHandlers.Add(handler, true);

        /// <summary>Removes a handler that Umvu added.</summary>
        public void Omvq(EventHandler<Bxsq.vxs7> handler) => packageRemovedHandlers.Remove(handler);

        /// <summary>
        /// Searches a chain of package links leading from startId back to targetId (build A's
        /// DOD9.zODj). A found path reads the target first, then the chain from the start back to
        /// the target; with searchReferenced the search goes on through the packages startId links to.
        /// </summary>
        public bool UmT6(Guid targetId, Guid startId, bool searchReferenced, out List<Guid> path)
        {
            path = new List<Guid> { targetId };
            // The visited list is shared by the whole search, so each package is expanded at most
            // once even when links form cycles.
            bool found = FindReferencePath(targetId, startId, new List<Guid>(), path);
            if (!searchReferenced || found)
                return found;
            path = null;
            vzf.wzO package = Wm04(startId);
            if (package != null)
            {
                foreach (Guid referencedId in package.Bmhu(true, true))
                {
                    found = UmT6(startId, referencedId, true, out path);
                    if (found)
                        break;
                }
            }
            return found;
        }

        private bool FindReferencePath(Guid targetId, Guid currentId, List<Guid> visited, List<Guid> path)
        {
            if (currentId == targetId)
            {
                path.Add(currentId);
                return true;
            }
            // The id is pushed before its links are explored and popped on failure, so the path
            // only holds the chain that led to a match.
            path.Add(currentId);
            visited.Add(currentId);
            vzf.wzO package = Wm04(currentId);
            if (package != null)
            {
                foreach (Guid referencedId in package.Bmhu(true, true))
                {
                    if (!visited.Contains(referencedId) && FindReferencePath(targetId, referencedId, visited, path))
                        return true;
                }
            }
            path.RemoveAt(path.Count - 1);
            return false;
        }

        /// <summary>Replaces any info held for the same package id.</summary>
        public void im0a(vzf.wzO info)
        {
            packageInfos[info.PackageId] = info;
        }
    }
}
