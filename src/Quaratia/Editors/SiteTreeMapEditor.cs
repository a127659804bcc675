/*
 * Records a change of diagram type over the diagram objects behind a widget library's site tree
 * nodes, so that the change can be committed or undone. The constructor resolves each node's value
 * through the session manager and keeps each found object with its current type. Nodes whose Guid
 * resolves to nothing only set a repair flag. Commit logs a repair message when that flag is set
 * and, for Change edits, applies the type given through NewType to every collected object;
 * RollBack restores the recorded types. Both finish by calling the base editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.Data;
using Quaratia.DocumentModel;
using Quaratia.Model;
using Quaratia.Platform;

namespace Quaratia.Editors
{
    public class SiteTreeMapEditor : AbstractEditor
    {
        private readonly bool isDirty;
        private readonly Hashtable oldDic;
        private readonly ArrayList listWidget;

        private DiagramType _newType;
        private readonly SiteTreeMapEditType _type;
        private readonly List<SiteTreeNode> widgetLibraryNodes;

        /// <summary>
        /// Nodes whose value is not a Guid are skipped with no effect; only a Guid that resolves to
        /// no object marks the map for repair.
        /// </summary>
        public SiteTreeMapEditor(SiteTreeMapSessionData sessionData, List<SiteTreeNode> widgetLibraryNodes, SiteTreeMapEditType type) : base(true)
        {
            this.widgetLibraryNodes = widgetLibraryNodes;
            _type = type;

            oldDic = new Hashtable();

            listWidget = new ArrayList();
            foreach (SiteTreeNode node in this.WidgetLibraryNodes)
            {
                var nodeId = sessionData.GetNodeValue(node);
                if (nodeId is Guid)
                {
                    Guid id = (Guid)nodeId;
                    var diagramObject = sessionData.SessionManager.GetDiagramObject(id);
                    if (diagramObject == null)
                    {
                        isDirty = true;
                    }
                    else
                    {
                        listWidget.Add(diagramObject);
                        oldDic[diagramObject] = diagramObject.GetDiagramType();
                    }
                }
            }
        }


        public SiteTreeMapEditType Type => _type;

        public List<SiteTreeNode> WidgetLibraryNodes => widgetLibraryNodes;

        /// <summary>
        /// Write-only; for a Change edit set it before Commit, or the default DiagramType value is
        /// applied to every object.
        /// </summary>
        public DiagramType NewType
        {
            set { _newType = value; }
        }

        #region Overrides of AbstractEditor

        public override void Commit()
        {
            if (isDirty)
            {
                LogMessage(StringTable.SiteTreeMapRepair);
            }
            if (Type == SiteTreeMapEditType.Change)
            {
                foreach (DiagramObject obj in listWidget)
                {
                    obj.SetDiagramType(_newType);
                }
            }
            base.Commit();
        }

        public override void RollBack()
        {
            if (Type == SiteTreeMapEditType.Change)
            {
                foreach (DiagramObject obj in listWidget)
                {
                    obj.SetDiagramType((DiagramType)oldDic[obj]);
                }
            }
            base.RollBack();
        }

        #endregion
    }
}
