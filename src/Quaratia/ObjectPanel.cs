/*
 * Shows a diagram view's objects in a tree and reports which one the user picks. Setting View
 * binds the tree to the diagram and rebuilds it, and Predicate decides which items are visible and
 * which items may become the tree's This and Target. The show flags for references, dynamic
 * panels, repeaters and layers are stored in the tree, and both the event handlers and target
 * enumeration read them from there. The constructor builds the tree first, so setters that use
 * m_Tree work after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utils;
using Quaratia.Widgets;
using XTreeView;
using Quaratia.Constants;
using Quaratia.Services;
using Quaratia.SitemapControls;
using Size = global::Geometry.Size2D;

namespace Quaratia
{
    public class ObjectPanel : Panel
    {
        private DiagramView m_View;
        /// <summary>
        /// The default accepts every item, so nothing is filtered until Predicate is assigned.
        /// </summary>
        private Predicate<IDiagramItem> m_Predicate = delegate { return true; };
        private SearchBox m_Search;
        private UltraTree m_Tree;
        /// <summary>
        /// Set through Target; lastTarget is the matching field for Target2.
        /// </summary>
        private DiagramItem m_Target;

        public SearchBox Search
        {
            get { return m_Search; }
            set
            {
                // Only a different box is handled: the old box is detached, the tree's search is
                // cleared by matching every node with empty text, and then the new box is
                // attached.
                if (m_Search != value)
                {
                    if (m_Search != null) m_Search.SetTree(null);
                    m_Search = value;
                    m_Tree.Search(node => true, "", false);
                    m_Search.SetTree(m_Tree);
                }
            }
        }


        /// <summary>
        /// The panel owns its search box and disposes it after the base, unless it is already
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if(Search != null)
            {
                if(!Search.IsDisposed) Search.Dispose();
            }
        }

        /// <summary>
        /// The tree fills a 290x244 area inside the 290x320 panel; its ExecutingCommand feeds
        /// PageChanged and its ExecutedCommand feeds TargetChanged.
        /// </summary>
        void InitControl(IUrlHandler clipboard)
        {
            HasBorder = false;
            Size = new Size(290, 320);
            m_Tree = new UltraTree();
            m_Tree.Size = new Size(290, 244);
            m_Tree.FullRowSelect = true;
            m_Tree.Client = clipboard;
            m_Tree.ExecutingCommand += new EventHandler<CommandExecutingEventArgs>(tree_ExecutingCommand);
            m_Tree.ExecutedCommand += new EventHandler(tree_ExecutedCommand);
            Content = m_Tree;
        }

        public void Refresh()
        {
            // Rebinds the tree to the current View before rebuilding, so View must already be set.
            m_Tree.SetView(View);
            m_Tree.Rebuild();
        }

        public DiagramView View
        {
            get { return m_View; }
            set
            {
                m_View = value;
                // The value is dereferenced, so a null view fails here; the rebuild runs only
                // after both diagram and objects are assigned.
                m_Tree.SetDiagram(value.Diagram);
                m_Tree.DiagramObjects = value.DiagramObjects;
                m_Tree.Rebuild();
            }
        }

        protected internal override void OnCanvasKeyDown(CanvasKeyEventArgs args)
        {
            // Enter activates only when at least one node is selected, and the key is marked
            // handled before the base sees it.
            if (args.KeyCode == AxKeys.Enter && !m_Tree.GetSelectedNodes().IsEmpty())
            {
                ActivateNode();
                args.Handled = true;
            }

            base.OnCanvasKeyDown(args);
        }

        private readonly EventList<PageEventArgs> pageChanged = new EventList<PageEventArgs>();
        public event EventHandler<PageEventArgs> PageChanged
        {
            add { pageChanged.Add(value, true); }
            remove { pageChanged.Remove(value); }
        }
        void tree_ExecutingCommand(object sender, CommandExecutingEventArgs e)
        {
            ActivateNode();
        }

        void ActivateNode()
        {
            // Uses the node under the cursor, not the selection; for example, a Layer node while
            // ShowLayers is false raises nothing.
            ObjectNode node = m_Tree.ObjectUnderCursor as ObjectNode;
            if (node == null) return;
            if (node.DiagramObject is ReferenceDiagramObject && !ShowReferences) return;
            if (node.DiagramObject is DynamicPanel && !ShowPanels) return;
            if (node.DiagramObject is Repeater && !ShowRepeaters) return;
            if (node.DiagramObject is Layer && !ShowLayers) return;
            pageChanged.Raise(this, new PageEventArgs(node.GetTarget()));
        }

        private readonly EventList<PageEventArgs> targetChanged = new EventList<PageEventArgs>();
        public event EventHandler<PageEventArgs> TargetChanged
        {
            add { targetChanged.Add(value, true); }
            remove { targetChanged.Remove(value); }
        }
        void tree_ExecutedCommand(object sender, EventArgs e)
        {
            // Same kind filtering as ActivateNode, but raises TargetChanged, so one tree command
            // raises PageChanged before it runs and TargetChanged after it.
            ObjectNode node = m_Tree.ObjectUnderCursor as ObjectNode;
            if (node == null) return;
            if (node.DiagramObject is ReferenceDiagramObject && !ShowReferences) return;
            if (node.DiagramObject is DynamicPanel && !ShowPanels) return;
            if (node.DiagramObject is Repeater && !ShowRepeaters) return;
            if (node.DiagramObject is Layer && !ShowLayers) return;
            targetChanged.Raise(this, new PageEventArgs(node.GetTarget()));
        }

        public DiagramTarget GetFirstTarget()
        {
            // Gives the default value when the tree yields no targets; only the first node is
            // visited because enumeration is lazy.
            return GetTargets().FirstOrDefault();
        }

        public IEnumerable<DiagramTarget> GetTargets()
        {
            // Starts at the top-level nodes, each cast to ObjectNode, and the cast throws for any
            // other node type.
            return FindTargets(m_Tree.Children.Cast<ObjectNode>());
        }

        public DiagramTarget SelectedTarget
        {
            set
            {
                ObjectNode node = m_Tree.FindNode(value);
                m_Tree.SelectNode(node);
            }
        }

        public IModelObject Target
        {
            set
            {
                // A value that is not a DiagramItem, null included, is ignored and the previous
                // m_Target stays.
                DiagramItem obj = value as DiagramItem;
                if (obj == null) return;
                m_Target = obj;
                UpdateThis();
            }
        }

        public IDiagramItem Target2
        {
            set
            {
                // Works like Target but stores into lastTarget and updates the tree's Target.
                DiagramItem obj = value as DiagramItem;
                if (obj == null) return;
                lastTarget = obj;
                UpdateTarget();
            }
        }

        private void UpdateThis()
        {
            // The tree's This becomes null when the stored item fails the current predicate.
            m_Tree.This = FilterMenuObject(m_Target);
        }

        private void UpdateTarget()
        {
            m_Tree.Target = FilterMenuObject(lastTarget);
        }

        private IDiagramItem FilterMenuObject(IDiagramItem obj)
        {
            // For example, an item for which Predicate returns false becomes null, and so does a
            // null item.
            return (obj != null && Predicate(obj)) ? obj : null;
        }

        IDiagramItem lastTarget;

        public ObjectPanel(IUrlHandler clipboard)
        {
            InitControl(clipboard);
        }


        public Predicate<IDiagramItem> Predicate
        {
            get
            {
                return m_Predicate;
            }
            set
            {
                // The new predicate is pushed to the tree, then This and Target are filtered
                // again, and the rebuild comes last so it sees all of them.
                m_Predicate = value;

                m_Tree.SetVisible(value);
                UpdateThis();
                UpdateTarget();
                m_Tree.Rebuild();
            }
        }

        private IEnumerable<DiagramTarget> FindTargets(IEnumerable<ObjectNode> nodes)
        {
            foreach (var node in nodes)
            {
                // A reference contributes its own target only when references are shown, but its
                // children are always searched.
                if (node.DiagramObject is ReferenceDiagramObject)
                {
                    if (ShowReferences) yield return node.GetTarget();
                    foreach (var child in FindTargets(node.Nodes.Cast<ObjectNode>()))
                    {
                        yield return child;
                    }
                }
                else if (node.DiagramObject is DynamicPanel)
                {
                    // Dynamic panels follow the same rule using ShowPanels.
                    if (ShowPanels) yield return node.GetTarget();
                    foreach (var child in FindTargets(node.Nodes.Cast<ObjectNode>()))
                    {
                        yield return child;
                    }
                }
                else if (node.DiagramObject is Repeater)
                {
                    // Repeaters follow the same rule using ShowRepeaters.
                    if (ShowRepeaters) yield return node.GetTarget();
                    foreach (var child in FindTargets(node.Nodes.Cast<ObjectNode>()))
                    {
                        yield return child;
                    }
                }
                else if (node.DiagramObject is Layer)
                {
                    // Layers follow the same rule using ShowLayers.
                    if (ShowLayers) yield return node.GetTarget();
                    foreach (var child in FindTargets(node.Nodes.Cast<ObjectNode>()))
                    {
                        yield return child;
                    }
                }
                else
                {
                    // Any other node yields only its own target, and its children are not visited;
                    // for example, Layer L holding shapes A and B with layers hidden yields A then
                    // B.
                    yield return node.GetTarget();
                }
            }
        }

        public void FilterAll(object sender, EventArgs e)
        {
            // Applies the search box's filter to the whole tree with empty text, so Search must be
            // set first.
            m_Tree.Search(Search.GetFilter(null), "", false);
        }

        public bool ShowLayers
        {
            // The panel keeps no copy of this flag; it reads and writes the tree.
            get { return m_Tree.ShowLayers(); }
            set
            {
                m_Tree.SetShowLayers(value);
            }
        }

        public bool ShowRepeaters
        {
            get { return m_Tree.ShowRepeaters(); }
            set
            {
                m_Tree.SetShowRepeaters(value);
            }
        }

        public bool ShowPanels
        {
            get { return m_Tree.ShowPanels(); }
            set
            {
                m_Tree.SetShowPanels(value);
            }
        }

        public bool ShowReferences
        {
            get { return m_Tree.ShowReferences(); }
            set
            {
                m_Tree.SetShowReferences(value);
            }
        }

        IEnumerable<DiagramItem> FilterChildren(IEnumerable<DiagramItem> objs)
        {
            // Flattens first and then keeps the items the predicate accepts, so a rejected table
            // can still have accepted cells.
            return ExpandChildren(objs).Where(e => Predicate((IDiagramItem)e));
        }

        IEnumerable<DiagramItem> ExpandChildren(IEnumerable<DiagramItem> objs)
        {
            foreach (var obj in objs)
            {
                // Each item comes before what it contains, so the output is depth-first in
                // pre-order.
                yield return obj;
                // A table is followed by all of its cells.
                if(obj is Table)
                {
                    foreach(TableCell cell in (obj as Table).AllTableCells)
                    {
                        yield return cell;
                    }
                }
                // A menu is followed by the cells of its contained table and any submenus.
                if (obj is MenuObject)
                {
                    foreach (var child in ExpandChildren((obj as MenuObject)))
                    {
                        yield return child;
                    }
                }
            }
        }
        
        /// <summary>
        /// expands table objects
        /// </summary>
        IEnumerable<DiagramItem> ExpandChildren(MenuObject menu)
        {
            // The contained table is dereferenced without a check, so a menu without one fails
            // here.
            Table table = menu.ContainedTable;
            foreach (TableCell cell in table.AllTableCells)
            {
                yield return cell;
                // Each cell is followed at once by the cells of its submenu, if it has one; for
                // example, cells c1 and c2 where c1 has submenu cell s1 give c1, s1, c2.
                MenuObject subMenu = menu.GetSubMenuObject(cell);

                if (subMenu != null)
                {
                    foreach (var child in ExpandChildren(subMenu))
                    {
                        yield return child;
                    }
                }
            }
        }
    }
}
