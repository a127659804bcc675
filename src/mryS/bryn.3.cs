using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;

namespace mryS
{
    /// <summary>
    /// The document's package infos: one MzC.xzO for each package of the project, keyed by the
    /// package id (build C keeps them the same way in wxsG.ixs8, build A in uODH.DOD9), and the
    /// document's kind and current adaptive view set.
    /// </summary>
    public abstract partial class bryn
    {
        private readonly Dictionary<Guid, MzC.xzO> packageInfos = new Dictionary<Guid, MzC.xzO>();

        /// <summary>
        /// Stores a new info for the package, replacing any info held for the same id.
        /// </summary>
        public MzC.xzO YnO9(Guid packageId, string type, string name)
        {
            // A master's entry also keeps the master's mode.
            MzC.xzO info = type == fraD.xraI.qESJ(2338) ? new uze.pzr(this, Guid.NewGuid()) : new MzC.xzO(this, Guid.NewGuid());
            info.PackageId = packageId;
            info.fnrz(type);
            info.inj7(name);
            packageInfos[packageId] = info;
            return info;
        }

        /// <summary>Null when the document has no package with that id.</summary>
        public MzC.xzO UnOh(Guid packageId) => packageInfos.TryGetValue(packageId, out MzC.xzO info) ? info : null;

        public IEnumerable<MzC.xzO> qnOK() => packageInfos.Values;

        /// <summary>An unknown id throws.</summary>
        public void bnOf(Guid packageId)
        {
            MzC.xzO info = packageInfos[packageId];
            packageInfos.Remove(info.PackageId);
        }

        /// <summary>Replaces any info held for the same package id.</summary>
        public void GnOT(MzC.xzO info)
        {
            packageInfos[info.PackageId] = info;
        }

        /// <summary>Whether the document is a widget library.</summary>
        public bool znOW() => DocumentType == DesignDocumentType.WidgetLibrary;

        /// <summary>Runs before OnLoadComplete once the document and its packages are read.</summary>
        public virtual void PreLoadComplete()
        {
        }

        /// <summary>The view set of the current layout, or null.</summary>
        public olb.ElV Cn2r() => adaptiveViewSet;

        public olb.ElV CnOS(Guid setId) => adaptiveViewSets.FirstOrDefault(set => set.Id == setId);
    }
}
