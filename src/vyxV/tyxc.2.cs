using System;
using System.Collections.Generic;
using eI6b;

namespace vyxV
{
    public partial class tyxc
    {
        /// <summary>
        /// The panel state diagram or repeater diagram with the id, searched through the panels
        /// and repeaters here and the objects inside them; null when there is none.
        /// </summary>
        public SIDp.xID2 Iyxa(Guid guid)
        {
            return tyxc.FindDiagram(guid, this);
        }

        private static SIDp.xID2 FindDiagram(Guid id, IEnumerable<FI6j> diagramObjects)
        {
            foreach (FI6j diagramObject in diagramObjects)
            {
                global::Quaratia.DocumentModel.Objects.DynamicPanel panel = diagramObject as global::Quaratia.DocumentModel.Objects.DynamicPanel;
                if (panel != null)
                {
                    foreach (SyMy.ByMI panelDiagram in panel.PanelDiagrams)
                    {
                        // Panel diagrams are matched by their own id before their contents are
                        // searched.
                        if (panelDiagram.bORZ() == id)
                        {
                            return panelDiagram;
                        }
                        SIDp.xID2 found = tyxc.FindDiagram(id, panelDiagram.DiagramObjects);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }
                global::Quaratia.DocumentModel.Objects.Repeater repeater = diagramObject as global::Quaratia.DocumentModel.Objects.Repeater;
                if (repeater != null)
                {
                    SIDp.xID2 itemDiagram = repeater.BaseDiagram;
                    if (itemDiagram.bORZ() == id)
                    {
                        return itemDiagram;
                    }
                    SIDp.xID2 found = tyxc.FindDiagram(id, itemDiagram.DiagramObjects);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
