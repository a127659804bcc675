using System;
using System.Collections.Generic;

namespace MzC
{
    /// <summary>
    /// The design document's entry for one package (a page, master or resource): the package's
    /// id, its name and the type name it is stored under (build C: vzf.wzO). Changing the name
    /// raises the changed handlers.
    /// </summary>
    public partial class xzO : MryA.pryg
    {
        private Guid packageId;
        private string name;
        private string packageTypeName;
        private EventHandler changedHandlers;
        private List<yOlc.Dependency> dependencies = new List<yOlc.Dependency>();

        /// <summary>
        /// The package's sub-package records (nested diagrams) by sub-package id, as build C's
        /// twin vzf.wzO keeps them.
        /// </summary>
        private readonly Dictionary<Guid, KryN.Jrye> subPackages = new Dictionary<Guid, KryN.Jrye>();

        public xzO(SzW.rz2 document) : base(document)
        {
            Lraj.eraw.uYtZJ6();
        }

        public xzO(SzW.rz2 document, Guid id) : base(document, id)
        {
            Lraj.eraw.uYtZJ6();
        }

        public override string TypeName => fraD.xraI.qESJ(299886);

        public Guid PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        /// <summary>The package's name.</summary>
        public string jnjj() => name;

        public void inj7(string value)
        {
            if (name == value)
            {
                return;
            }
            name = value;
            changedHandlers?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The type name the package is stored under.</summary>
        public string fnrt() => packageTypeName;

        public void fnrz(string value) => packageTypeName = value;

        public void BnjF(EventHandler handler) => changedHandlers += handler;

        public void nnjS(EventHandler handler) => changedHandlers -= handler;

        /// <summary>The short text of PackageId in radix 36, as page links use it.</summary>
        public string MnrC() => Shared.Radix.RadixEncoder.EncodeGuidShort(PackageId, 36u);

        /// <summary>
        /// Gives the package a fresh id without touching its dependencies. Other packages that
        /// point to the old id keep that old id.
        /// </summary>
        public void RegenerateId()
        {
            PackageId = Guid.NewGuid();
        }

        /// <summary>
        /// The record of the nested diagram with the given id, or null when the package holds none
        /// (build C: vzf.wzO.mmhi).
        /// </summary>
        public KryN.Jrye YnrZ(Guid id) => subPackages.TryGetValue(id, out KryN.Jrye record) ? record : null;

        /// <summary>The packages this one links to (build A: uOlo.mOlh.hOa1).</summary>
        public IReadOnlyList<yOlc.Dependency> Wnje() => dependencies;

        /// <summary>
        /// The ids of the packages this one links to directly: strong links when includeStrong
        /// is set, weak links when includeWeak is.
        /// </summary>
        public HashSet<Guid> nnrQ(bool includeStrong = true, bool includeWeak = true)
        {
            HashSet<Guid> ids = new HashSet<Guid>();
            foreach (yOlc.Dependency dependency in dependencies)
            {
                if (includeStrong && dependency.IsStrong || includeWeak && dependency.IsWeak)
                {
                    ids.Add(dependency.PackageId);
                }
            }
            return ids;
        }

        /// <summary>True when the package links the page strongly and directly.</summary>
        public bool HasPage(Guid pageId) => nnrQ(true, false).Contains(pageId);

        /// <summary>
        /// Points links at new ids after a copy. Ids missing from idMap keep their current
        /// target.
        /// </summary>
        public void anrT(IDictionary<Guid, Guid> idMap)
        {
            foreach (yOlc.Dependency dependency in dependencies)
            {
                if (idMap.ContainsKey(dependency.PackageId))
                {
                    dependency.PackageId = idMap[dependency.PackageId];
                }
            }
        }
    }
}
