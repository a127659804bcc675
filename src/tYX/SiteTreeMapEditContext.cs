/*
 * Wraps a site tree map edit as an undoable command that can switch the diagram type of the pages
 * behind a set of tree nodes. The constructor resolves each node's Guid id to a page and records
 * that page's current type. Commit applies the type given through DiagramType, and RollBack writes
 * the recorded types back. Both touch pages only when the edit type is ChangeTemplate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using iFk;

namespace tYX {
    public class SiteTreeMapEditContext : global::MelsaVanLib.Edits.CommandEditBase {
        /// <summary>
        /// Set when a node has a Guid id but the page lookup returns null. Such pages are left out
        /// of the edit and only reported at Commit.
        /// </summary>
        private readonly bool _pagesNotFound;
        private readonly Hashtable _originalDiagramTypes;
        private readonly ArrayList _pages;
        private Quaratia.Platform.DiagramType _diagramType;
        private readonly Quaratia.DocumentModel.SiteTreeMapEditType _type;
        private readonly List<TreeMapNode> _nodes;

        public SiteTreeMapEditContext(yYg.SiteTreeMap siteMap, List<TreeMapNode> nodes, Quaratia.DocumentModel.SiteTreeMapEditType type) : base(true) {
            _nodes = nodes;
            _type = type;
            _originalDiagramTypes = new Hashtable();
            _pages = new ArrayList();

            foreach (var node in Nodes) {
                // Nodes whose id is not a Guid are skipped and do not count as missing.
                if (siteMap.J01S(node) is Guid pageId) {
                    var page = siteMap.uCEn().Wm04(pageId);
                    if (page == null) {
                        _pagesNotFound = true;
                    }
                    else {
                        _pages.Add(page);
                        _originalDiagramTypes[page] = page.umh5();
                    }
                }
            }
        }

        public Quaratia.DocumentModel.SiteTreeMapEditType Type {
            get {
                return _type;
            }
        }

        public List<TreeMapNode> Nodes {
            get {
                return _nodes;
            }
        }

        public Quaratia.Platform.DiagramType DiagramType {
            set {
                _diagramType = value;
            }
        }

        public override void Commit() {
            if (_pagesNotFound) {
                ReportMessage("Some searched pages could not be found.");
            }

            // _diagramType must be set through DiagramType before Commit; otherwise the pages get
            // the enum's default value.
            if (Type == Quaratia.DocumentModel.SiteTreeMapEditType.ChangeTemplate) {
                foreach (vzf.wzO page in _pages)
                    page.Amhe(_diagramType);
            }

            base.Commit();
        }

        public override void RollBack() {
            if (Type == Quaratia.DocumentModel.SiteTreeMapEditType.ChangeTemplate) {
                foreach (vzf.wzO page in _pages)
                    page.Amhe((Quaratia.Platform.DiagramType)_originalDiagramTypes[page]);
            }

            base.RollBack();
        }
    }
}
