/*
 * A package item that sits inside an ordered panel and hands most of its state to the diagram it
 * owns. The diagram it creates is an OrderedPanelDiagram, and PanelDiagram casts back to that
 * type. That diagram supplies the item's name, references and panel link. Duplicate builds a new
 * item with CopyDiagram as the diagram factory, which fills a shared id map. The same map is then
 * used to build a fragment from this item's content, so the copied content's ids match the new
 * diagram.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Actions;
using Quaratia.DocumentModel.Dictionaries;
using Quaratia.DocumentModel.Forms;
using Quaratia.DocumentModel.Logic;
using Quaratia.DocumentModel.Objects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using QuaratiaRP;
using BaseDiagram = global::pJE.tJh;

namespace Quaratia.DocumentModel.Objects
{
    public class OrderedWidgetPanelItemObject : DocumentPackage, IPackageItem
    {
        public bool IsExpanded;

        public DynamicPanel OrderedPanel
        {
            get
            {
                return PanelDiagram.OrderedPanel;
            }
            set
            {
                // The panel is stored on the diagram first. The item is then moved under the
                // panel's parent package so the two stay in the same package. A null value throws
                // when ParentPackage is read.
                PanelDiagram.OrderedPanel = value;
                SetParentPackage(value.ParentPackage);
            }
        }

        public OrderedPanelDiagram PanelDiagram
        {
            get
            {
                // This throws InvalidCastException if Diagram is not an OrderedPanelDiagram.
                // CreateDiagram always produces one.
                return (OrderedPanelDiagram)Diagram;
            }
        }

        public OrderedWidgetPanelItemObject(Guid id, Guid parentPkgId) : base(id, parentPkgId)
        { }

        public OrderedWidgetPanelItemObject(Document doc, Guid parentPkgId, Func<DocumentPackage, Dictionary<Guid, Guid>, BaseDiagram> diagramFactory, PackageProperties properties, Dictionary<Guid, Guid> idMap)
            : base(doc, diagramFactory, parentPkgId, properties, idMap, null)
        { }

        public override bool IsSubPackage
        {
            get
            {
                return true;
            }
        }

        protected override BaseDiagram CreateDiagram()
        {
            return new OrderedPanelDiagram((IResourceOwner)this);
        }

        public override string TypeName
        {
            get
            {
                return "orderedWidgetPanelItem";
            }
        }

        protected override WidgetStyle DefaultStyle
        {
            get
            {
                return DefaultWidgetStyles.OrderedPanelItem;
            }
        }

        public OrderedWidgetPanelItemObject Duplicate(Document doc, Guid parentPkgId, out Fragment frag)
        {
            Dictionary<Guid, Guid> idMap = new Dictionary<Guid, Guid>();
            // The constructor receives idMap together with CopyDiagram. CopyDiagram adds the ids
            // from the diagram copy to idMap, and the next lines read that map.
            OrderedWidgetPanelItemObject copy = new OrderedWidgetPanelItemObject(doc, parentPkgId, CopyDiagram, GetProperties(), idMap);
            // The copy's style is taken from its own copied diagram, not from this item.
            copy.SetStyle(copy.Diagram.GetStyle());
            // The fragment is built from this item's content, and its ids are translated through
            // idMap so it points at the copy's objects.
            frag = PanelDiagram.GetContent().CreateFragment(idMap, null);
            return copy;
        }

        public override string Name
        {
            get
            {
                return PanelDiagram.Name;
            }
            set
            {
                PanelDiagram.Name = value;
            }
        }

        public void GetReferences(out List<ObjectReference> objectReferences, out List<PageReference> pageReferences)
        {
            ((IPackageItem)Diagram).GetReferences(out objectReferences, out pageReferences);
        }

        public int Index
        {
            get
            {
                // The index is looked up in the panel on every read rather than stored, so it
                // follows any reordering of the panel.
                return OrderedPanel.IndexOfItem(this);
            }
        }

        Guid IPackageItem.PackageId
        {
            get
            {
                return PackageId;
            }
        }

        private BaseDiagram CopyDiagram(DocumentPackage package, Dictionary<Guid, Guid> idMap)
        {
            Dictionary<Guid, Guid> copiedIds;
            OrderedPanelDiagram diagram = (OrderedPanelDiagram)PanelDiagram.Copy((IResourceOwner)package, out copiedIds);
            // The ids returned by the diagram copy are merged into the map the caller passed in,
            // which is how Duplicate sees them.
            idMap.AddRange(copiedIds);
            return diagram;
        }
    }
}
