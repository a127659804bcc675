/*
 * Session data for a site map tree. It supplies its type name, the editor data file name and a
 * localized display name that depends on the document type. It also gathers the Guid values held
 * by the tree's page nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quaratia.Common.Interface;
using Quaratia.Data;
using Quaratia.DocumentModel;
using Quaratia.Model;
using Quaratia.Model.ToolKit;
using Quaratia.Persist;
using Quaratia.Platform;
using Quaratia.Shapes;
using Quaratia.Utility;
using Quaratia.Widgets;
using Quaratia.Localization;

namespace Quaratia
{
    public class SiteTreeMapSessionData : TreeSessionData
    {



        public SiteTreeMapSessionData(DiagramManager manager)
            : base(manager)
        {
        }

        public SiteTreeMapSessionData(DiagramManager manager, Guid id)
            : base(manager, id)
        {
        }

        #region Overrides of SessionData
        public override string TypeName => "SiteTreeMapSessionData";

        protected override string DisplayName
        {
            get
            {
                // Widget library documents get the library variant of the localized name. Every
                // other document type falls through to the plain site map name.
                if (DocumentType == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
                {
                    return Localizer.GetString("SiteTreeMapLibraryName");
                }
                return Localizer.GetString("SiteTreeMapName");
            }
        }

        protected override string EditorDataFileName => "SiteTreeMap.xml";

        #endregion

        /// <summary>
        /// A new list is built on every get. Its order follows whatever order Tree.GetAllNodes
        /// yields.
        /// </summary>
        public List<Guid> PageIds
        {
            get
            {
                var ids = new List<Guid>();
                foreach (SiteTreeNode node in Tree.GetAllNodes())
                {
                    // Folder nodes and placeholder values are skipped. Any remaining node must
                    // hold a boxed Guid, because its value is unboxed directly on the next line.
                    if (!(node is SiteTreeFolderNode) && !(GetNodeValue(node) is DiagramPlaceholder))
                    {
                        ids.Add((Guid)GetNodeValue(node));
                    }
                }
                return ids;
            }
        }
    }
}
