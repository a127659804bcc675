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

        /// <summary>
        /// Stores a new info for the package, replacing any info held for the same id.
        /// </summary>
        public vzf.wzO Am0W(Guid packageId, string type, string name)
        {
            vzf.wzO info = new vzf.wzO(this, Guid.NewGuid());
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

        /// <summary>Replaces any info held for the same package id.</summary>
        public void im0a(vzf.wzO info)
        {
            packageInfos[info.PackageId] = info;
        }
    }
}
