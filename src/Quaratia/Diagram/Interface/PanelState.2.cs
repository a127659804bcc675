using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Utility;

namespace Quaratia.Diagram.Interface
{
    /// <summary>
    /// The members of PanelState that need types the tree lacks (PackageProperties,
    /// ObjectReference/StyleReference lists and Azv.Yz2.CollectReferences), SetCanvasBounds and
    /// GetCanvasBounds, or a copying constructor of yFn.SFf that build C's files do not hold; out of
    /// build until those exist. IPackageDiagram is build C's Azv.Yz2 (first commit's ISubDiagram).
    /// </summary>
    public partial class PanelState : Azv.Yz2
    {
        public PanelState(wxsG.ixs8 doc, Guid parentPkgId, Func<gzw.qzn, Dictionary<Guid, Guid>, pJE.tJh> diagramFactory, PackageProperties properties, Dictionary<Guid, Guid> idMap)
            : base(doc, diagramFactory, parentPkgId, properties, idMap, null)
        {
        }

        protected override Rxx1.cxx5 DefaultStyle { get { return Rxx1.cxx5.fm4j; } }

        /// <summary>
        /// The base constructor calls CopyDiagram, which fills idMap with old-to-new ids. That map
        /// must be complete before the annotation fragment is copied, or the fragment would point
        /// at the original objects.
        /// </summary>
        public PanelState Duplicate(wxsG.ixs8 doc, Guid parentPkgId, out NJe.DJK frag)
        {
            var idMap = new Dictionary<Guid, Guid>();
            var copy = new PanelState(doc, parentPkgId, CopyDiagram, Properties, idMap);
            // Stores the copied diagram's canvas bounds on the new package.
            copy.SetCanvasBounds(copy.Diagram.GetCanvasBounds());
            frag = StateDiagram.FCcI().jTXn(idMap, null);
            return copy;
        }

        public void CollectReferences(out List<ObjectReference> objects, out List<StyleReference> styles)
        {
            ((Azv.Yz2)Diagram).CollectReferences(out objects, out styles);
        }

        Guid Azv.Yz2.PackageId { get { return PackageId; } }

        /// <summary>
        /// Merges the ids produced by the diagram copy into the caller's map, which Duplicate reads
        /// afterwards.
        /// </summary>
        private pJE.tJh CopyDiagram(gzw.qzn owner, Dictionary<Guid, Guid> idMap)
        {
            Dictionary<Guid, Guid> copiedIds;
            var diagram = (yYd.cYx)StateDiagram.Copy(owner, out copiedIds);
            Wgh.zgc.kT45(idMap, copiedIds);
            return diagram;
        }
    }
}
