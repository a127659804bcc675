/*
 * Keeps annotations in a tree and supports adding, removing, searching and dotted-path lookup over
 * it. Each annotation is tied to a widget through its OwnerId. The base class owns the tree and
 * the mapping between nodes and data. createState and getDataOfState convert between stored model
 * objects and AnnotationState. DeepCopy and AddFragment work as a pair: DeepCopy copies the
 * annotations of given widgets into an IdMap fragment that keeps their nesting, and AddFragment
 * grafts such a fragment back under the annotation recorded as its root. RemoveForWidgets deletes
 * the annotations of given widgets and moves up their unaffected descendants.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Annotations;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.DocumentModel
{
    public class AnnSection : Known
    {
        #region Constructors

        public AnnSection(AnonContext context) : base(context)
        {
        }

        public AnnSection(AnonContext context, Guid id) : base(context, id)
        {
        }

        #endregion Constructors

        #region Specific

        public override string TypeName => "Section";

        public override void HandleNodeEvent(PluginTreeNode node, string eventType)
        {
        }

        #endregion Specific

        #region Auxiliary

        /// <summary>
        /// Every node gets the same category, both here and in CategoryForExport.
        /// </summary>
        public override string CategoryFor(PluginTreeNode node)
        {
            return "Notes";
        }

        public override string CategoryForExport(PluginTreeNode node)
        {
            return "Notes";
        }

        #endregion Auxiliary

        #region Virtual methods

        /// <summary>
        /// Wraps the stored model object as an AnnotationState; getDataOfState below does the
        /// reverse through WriteToObjectGraph.
        /// </summary>
        protected override Launch createState(object c)
        {
            return new AnnotationState((ModelObject)c);
        }

        protected override object getDataOfState(Launch a)
        {
            return ((AnnotationState)a).WriteToObjectGraph();
        }

        #endregion Virtual methods

        #region Annotations container

        /// <summary>
        /// The first item of AllData() is left out and the rest are cast lazily, so a
        /// non-annotation item throws only when enumeration reaches it.
        /// </summary>
        public IEnumerable<IAnnotation> Annotations => AllData().Skip(1).Cast<IAnnotation>();

        public void Add(IAnnotation ann)
        {
            // Appends at the end of the top level (index Tree.Count), never nested.
            AddToContainer(null, Tree, Tree.Count, ann);
        }

        public bool Remove(IAnnotation ann)
        {
            var node = GetNodeOfData(ann);
            // An annotation without a node leaves the tree untouched and gives false.
            if (node != null)
            {
                RemoveNode(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The fragment holds copies of every annotation whose OwnerId is a key of idMap, with
        /// OwnerId replaced by the mapped value; the source tree is not changed.
        /// </summary>
        public IdMap DeepCopy(Dictionary<Guid, Guid> idMap, AnonContext ctx = null)
        {
            var ret = new IdMap(new IAnnotation[0]);
            var isFirst = true;
            DeepCopy(ret, idMap, Tree, null, ref isFirst, ctx);
            return ret;
        }

        /// <summary>
        /// Walks depth first. Each copy becomes the parent of copies found below it, and
        /// descendants of an uncopied annotation attach to the nearest copied ancestor, or the
        /// fragment top level. isFirst is shared by ref so Root is set once. Example: top-level A
        /// (owner w1) holding B (owner w2), idMap keyed only by w2: A is skipped, B is copied to
        /// the fragment top level, and Root becomes A's Id.
        /// </summary>
        private void DeepCopy(IdMap frag, Dictionary<Guid, Guid> idMap, PluginTreeNode origNode, IAnnotation parent, ref bool isFirst, AnonContext ctx)
        {
            foreach (var child in origNode.Children)
            {
                var origAnn = (IAnnotation)GetDataOfNode(child);
                var ann = parent;
                if (idMap.ContainsKey(origAnn.OwnerId))
                {
                    // create a copy, where we adjust the widget id
                    var myCopy = ctx != null ? (IAnnotation)origAnn.Copy(ctx) : (IAnnotation)origAnn.Copy();
                    myCopy.OwnerId = idMap[origAnn.OwnerId];
                    frag.AddTo(myCopy, parent);
                    ann = myCopy;

                    if (isFirst)
                    {
                        isFirst = false;
                        // set the top level when the first annotation is added
                        var parentAnn = GetDataOfNode(origNode) as IAnnotation;
                        // Guid.Empty when the original's parent node holds no IAnnotation.
                        frag.Root = parentAnn?.Id ?? Guid.Empty;
                    }
                }

                // in any case, process children as well
                DeepCopy(frag, idMap, child, ann, ref isFirst, ctx);
            }
        }

        // recursively removes annotation nodes for given widgets
        public int RemoveForWidgets(List<Guid> wgts)
        {
            // count is the running insert position inside the top-level container.
            var count = 0;
            return RemoveForWidgets(wgts, Tree.Children, Tree, ref count);
        }

        /// <summary>
        /// Returns how many nodes were removed. Example with wgts [w1], top level A (w1, children B
        /// w2 and C w1) then D (w2): A is removed, B is re-added to the top level at index 0, C is
        /// removed, and D goes to index 1; the result is 2 with B, D left.
        /// </summary>
        private int RemoveForWidgets(List<Guid> wgts, IEnumerable<PluginTreeNode> chs, PluginTreeNode container, ref int idx)
        {
            var removed = 0;
            // ToList takes a snapshot because RemoveNode and AddTo change the collection being
            // walked.
            foreach (var ch in chs.ToList())
            {
                var ann = (IAnnotation)GetDataOfNode(ch);
                if (wgts.Contains(ann.OwnerId))
                {
                    RemoveNode(ch);
                    // Children of a removed node reuse its container and idx, so the kept ones are
                    // spliced into its place in order.
                    removed += 1 + RemoveForWidgets(wgts, ch.Children, container, ref idx);
                }
                else
                {
                    // A kept node is re-added at the next position, closing gaps left by removed
                    // siblings; its own children restart at index 0 inside it.
                    ch.AddTo(container, idx++);
                    var zero = 0;
                    removed += RemoveForWidgets(wgts, ch.Children, ch, ref zero);
                }
            }
            return removed;
        }

        public void AddFragment(IdMap frag, Guid? newOwner)
        {
            // find the parent for the root extracted from the fragment; if we don't have it, use the tree root container
            var frgRootNode = Tree.DfsNodes().FirstOrDefault(node => (GetDataOfNode(node) as IAnnotation)?.Id == frag.Root);
            var parentNode = frgRootNode ?? Tree;

            // Items are appended after parentNode's existing children, keeping fragment order.
            foreach (var item in frag.Items)
                addFragmentRecur(frag, newOwner, parentNode, item);
        }

        private void addFragmentRecur(IdMap frag, Guid? newOwner, PluginTreeNode parentNode, IAnnotation item)
        {
            if (newOwner.HasValue)
                // adjust the owner of the top level = this is to keep the association to the copied widget.
                // Note that otherwise, the file would be inconsistent because the annotation would point
                // to a widget that doesn't even exist (whereas the actual new widget has a different id)
                item.OwnerId = newOwner.Value;

            // add item to parent, and iterate children
            var node = AddToContainer(null, parentNode, parentNode.Count, item);
            // Children go under the node just created, rebuilding the fragment's nesting.
            foreach (var child in frag.ChildrenOf(item))
                addFragmentRecur(frag, newOwner, node, child);
        }

        #endregion Annotations container

        #region Utility functions

        public PluginTreeNode FindByPath(string path)
        {
            // Linear scan that builds and compares the dotted path of each descendant; null when
            // none matches.
            foreach (var node in Tree.Descendants())
            {
                if (PathToString(node) == path)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// May return null, which means the object is not in the tree anymore.
        /// </summary>
        public PluginTreeNode FindById(Guid id)
        {
            return FindById(id, Tree);
        }

        private PluginTreeNode FindById(Guid id, PluginTreeNode parent)
        {
            // Preorder search: the first node whose annotation Id matches wins, and null means no
            // match in this subtree.
            foreach (var child in parent.Children)
            {
                if (((IAnnotation)GetDataOfNode(child)).Id == id)
                {
                    return child;
                }

                var found = FindById(id, child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public bool IsInTree(IAnnotation a)
        {
            return !Equals(GetNodeOfData(a), null);
        }

        public override bool CanContain(ArrayList selNds, PluginTreeNode dstNd)
        {
            // A null destination is always accepted.
            if (Equals(dstNd, null))
            {
                return true;
            }

            var parentAttrib = GetDataOfNode(dstNd);
            foreach (PluginTreeNode selNd in selNds)
            {
                var childAttrib = GetDataOfNode(selNd);

                // The drop is refused as soon as any selected node makes IsSelfOrDescendant true
                // with the destination or shares its data object.
                if (IsSelfOrDescendant(dstNd, selNd))
                {
                    return false;
                }

                if (parentAttrib == childAttrib)
                {
                    return false;
                }
            }

            return true;
        }

#endregion Utility functions

#region PathTo...

        public string PathToString(IAnnotation ann)
        {
            return PathToString(PathToAnnotation(ann));
        }

        public string PathToString(PluginTreeNode node)
        {
            return PathToString(PathToNode(node));
        }

        public string PathToString(List<int> path)
        {
            // Example: [1, 2] aggregates to ".1.2", and Substring(1) drops the leading dot to give
            // "1.2"; an empty path gives "", where Substring(1) throws
            // ArgumentOutOfRangeException.
            var str = path.Aggregate("", (current, foot) => current + "." + foot.ToString()).Substring(1);
            return str;
        }
        
        public List<int> PathToAnnotation(IAnnotation ann)
        {
            PluginTreeNode node = GetNodeOfData(ann);
            if (node != null)
            {
                return PathToNode(node);
            }
            // An annotation without a node raises IndexOutOfRangeException instead of yielding an
            // empty path.
            throw new IndexOutOfRangeException(Strings.QTreeEx_AttributeNotFoundAtGivenPath);
        }

        #endregion PathTo...

        #region Static auxiliaries

        /// <summary>
        /// Climbs to the root, inserting at the front so the list reads top-down; each step is
        /// IndexInParent + 1, and the root adds no step.
        /// </summary>
        private static List<int> PathToNode(object node)
        {
            var path = new List<int>();
            var n = (PluginTreeNode)node;
            while (n != null && !n.IsRoot)
            {
                path.Insert(0, n.IndexInParent + 1);
                n = n.ParentNode;
            }
            return path;
        }

#endregion Static auxiliaries
    }
}
