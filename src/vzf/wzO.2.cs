// Half of vzf.wzO that needs build C's diagram pJE.tJh, whose file is out of the build while the core
// object model is out; the rest of wzO is built.
using System;
using System.Collections.Generic;

namespace vzf
{
    public partial class wzO
    {
        /// <summary>
        /// Rebuilds the links from the package's diagram (build A: mOlh.HOlZ): each master placed on
        /// it, in panel states and repeaters too, is a strong link and each page shown in a
        /// screenshot a weak one. A link that stays keeps its entry. The list is replaced rather
        /// than edited, so a list returned earlier by wmhY still shows the old links. Both builds'
        /// callers pass false for the flag, which A's twin does not have; it is not used here.
        /// </summary>
        public void omhg(pJE.tJh diagram, bool flag)
        {
            Dictionary<(Guid, bool), UzB.xzo> current = new Dictionary<(Guid, bool), UzB.xzo>();
            foreach (UzB.xzo dependency in dependencies)
            {
                current[(dependency.Emhw(), dependency.IsStrong)] = dependency;
            }
            List<(Guid, bool)> links = new List<(Guid, bool)>();
            foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject master in diagram.T0wv<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(true, false, true))
            {
                links.Add((master.ReferredPackageId, true));
            }
            foreach (Quaratia.DocumentModel.Objects.Screenshot screenshot in diagram.T0wv<Quaratia.DocumentModel.Objects.Screenshot>(true, false, true))
            {
                links.Add((screenshot.ReferredPackageId, false));
            }
            List<UzB.xzo> result = new List<UzB.xzo>();
            foreach ((Guid, bool) link in new HashSet<(Guid, bool)>(links))
            {
                result.Add(current.TryGetValue(link, out UzB.xzo kept) ? kept : new UzB.xzo(link.Item1, link.Item2 ? Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.StrongPackage : Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.WeakPackage));
            }
            dependencies = result;
        }
    }
}
