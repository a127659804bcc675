using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Diagram;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Styles;
using Quaratia.DocumentModel.Utility;

namespace Quaratia.Diagram.Interface
{
    /// <summary>
    /// One state of a dynamic panel; its diagram is always a yYd.cYx (build C's panel state
    /// diagram), which StateDiagram casts to.
    /// </summary>
    public class PanelState : yFn.SFf, IPackageDiagram
    {
        public bool IsExpanded;

        public DynamicPanel DynamicPanel
        {
            get { return StateDiagram.j0gK(); }
            // The value must not be null; it also re-parents this package under the panel's
            // package.
            set
            {
                StateDiagram.SetPanel(value);
                hmMk(value.WCEd());
            }
        }

        public yYd.cYx StateDiagram { get { return (yYd.cYx)Diagram; } }

        public PanelState(Guid id, Guid parentPackageId) : base(id, parentPackageId)
        {
        }

        public PanelState(wxsG.ixs8 doc, Guid parentPkgId, Func<gzw.qzn, Dictionary<Guid, Guid>, pJE.tJh> diagramFactory, PackageProperties properties, Dictionary<Guid, Guid> idMap)
            : base(doc, diagramFactory, parentPkgId, properties, idMap, null)
        {
        }

        public override bool IsSubPackage { get { return true; } }

        protected override pJE.tJh CreateDiagram()
        {
            return new yYd.cYx(this);
        }

        public override string TypeName { get { return StringTable.Get(18378); } }

        protected override Style DefaultStyle { get { return DefaultStyles.PanelState; } }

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

        public override string Name
        {
            get { return StateDiagram.Name; }
            set { StateDiagram.Name = value; }
        }

        public void CollectReferences(out List<ObjectReference> objects, out List<StyleReference> styles)
        {
            ((IPackageDiagram)Diagram).CollectReferences(out objects, out styles);
        }

        /// <summary>
        /// Position of this state within its panel; needs DynamicPanel to be set.
        /// </summary>
        public int StateIndex { get { return DynamicPanel.GetPanelStateIndex(this); } }

        Guid IPackageDiagram.PackageId { get { return PackageId; } }

        /// <summary>
        /// Merges the ids produced by the diagram copy into the caller's map, which Duplicate reads
        /// afterwards.
        /// </summary>
        private pJE.tJh CopyDiagram(gzw.qzn owner, Dictionary<Guid, Guid> idMap)
        {
            Dictionary<Guid, Guid> copiedIds;
            var diagram = (yYd.cYx)StateDiagram.Copy(owner, out copiedIds);
            DictionaryUtil.AddRange(idMap, copiedIds);
            return diagram;
        }
    }
}
