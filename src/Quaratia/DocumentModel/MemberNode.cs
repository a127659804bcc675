/*
 * Keeps Annotation values in a NodeTree and supports adding, removing, searching, copying,
 * deleting by owner and merging fragments. Nodes are found either by an annotation's ObjectId or
 * by a path string built from 1-based child positions. Copy and Delete select annotations by
 * OwnerId. Copy remaps each copied owner through a Guid map. MergeRoot hangs an AnnotationList
 * fragment under the node whose annotation matches the fragment's Root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel;

public class MemberNode : NodeTree
{
    public MemberNode(Document doc)
        : base(doc)
    {
    }

    public MemberNode(Document doc, Guid id)
        : base(doc, id)
    {
    }

    public override string TypeName
    {
        get { return fraD.xraI.qESJ(290122); }
    }

    public override void OnAdopted(Node g, string gId)
    {
    }

    public override string groupId(Node p)
    {
        return fraD.xraI.qESJ(290172);
    }

    public override string getGroupIdClone(Node p)
    {
        return fraD.xraI.qESJ(290172);
    }

    protected override MyJson.JsonNode_Object JsonWrite(object
            p)
    {
        // Stored values must be ModelObject instances and the incoming JSON must be a ModelJson;
        // otherwise the casts throw InvalidCastException.
        return new ModelJson((ModelObject)p);
    }

    protected override object JsonRead(MyJson.JsonNode_Object
            json)
    {
        return ((ModelJson)json).ReadObject();
    }

    public IEnumerable<Annotation> Annotations
    {
        get
        {
            // Skips the first value that AllValues yields. Each remaining value must be an
            // Annotation, or enumeration throws InvalidCastException.
            return this.AllValues().Skip(1).Cast<Annotation>();
        }
    }

    public void Add(Annotation ann)
    {
        // The annotation is attached directly under the tree's root node, at that node's next free
        // depth position.
        this.AdoptChild(null, this.Tree, this.Tree.NextAvailableDepth(), ann);
    }

    public bool Remove(Annotation ann)
    {
        // Matches by the stored value. If that value is not in the tree, nothing changes and the
        // method returns false.
        Node node = this.FindMemberByValue(ann);

        if (node != null)
        {
            this.Remove(node);
            return true;
        }

        return false;
    }

    public AnnotationList Copy(System.Collections.Generic.Dictionary<System.Guid, System.Guid> gMap,
        Document destDoc = null)
    {
        AnnotationList list = new AnnotationList(Array.Empty<Annotation>());
        bool firstAnn = true;
        // firstAnn is passed by ref through every level of the recursion, so ann.Root is set once,
        // for the first annotation copied anywhere in the walk.
        this.RecurseCopy(list, gMap, this.Tree, null, ref firstAnn, destDoc);
        return list;
    }

    private void RecurseCopy(AnnotationList ann, System.Collections.Generic.Dictionary<System.Guid, System.Guid> map,
        Node node, Annotation parent, ref bool firstBornAnn, Document destDoc)
    {
        foreach (Node child in node.Children)
        {
            Annotation anno = (Annotation)this.ValueOf(child);
            Annotation childAnn = parent;

            // Only annotations whose OwnerId is a key in map are copied. A skipped annotation's
            // descendants are still visited and attach to the nearest copied ancestor, because
            // childAnn keeps the incoming parent. Example: A (owner mapped) contains B (not
            // mapped), which contains C (mapped); the copy of C is added under the copy of A.
            if (map.ContainsKey(anno.OwnerId))
            {
                Annotation nAnn = destDoc != null ? (Annotation)anno.Copy(destDoc) : (Annotation)anno.Copy();
                nAnn.OwnerId = map[anno.OwnerId];
                ann.Add(nAnn, parent);
                childAnn = nAnn;

                if (firstBornAnn)
                {
                    firstBornAnn = false;
                    Annotation p = this.ValueOf(node) as Annotation;
                    // Root becomes the ObjectId of the source node enclosing the first copied
                    // annotation. It is Guid.Empty when that node's value is not an Annotation.
                    ann.Root = (p != null) ? p.ObjectId : Guid.Empty;
                }
            }

            this.RecurseCopy(ann, map, child, childAnn, ref firstBornAnn, destDoc);
        }
    }

    public int Delete(List<Guid> ownerIds)
    {
        int num = 0;

        return this.RecurseDelete(ownerIds, this.Tree.Children, this.Tree, ref num);
    }

    private int RecurseDelete(List<Guid> ownerIds, IEnumerable<Node> children, Node parent, ref int depthIndex)
    {
        int num = 0;
        // The ToList snapshot is needed because the loop removes and moves nodes, which changes
        // the collection being iterated.
        foreach (Node annoNode in children.ToList<Node>())
        {
            Annotation anno = (Annotation)this.ValueOf(annoNode);
            if (ownerIds.Contains(anno.OwnerId))
            {
                this.Remove(annoNode);
                // Descendants of a removed node are processed against the same parent and the same
                // shared counter, so kept descendants move up to that parent. The count adds 1 for
                // this node plus every match found below it.
                num += 1 + this.RecurseDelete(ownerIds, annoNode.Children, parent, ref depthIndex);
            }
            else
            {
                // Each kept node is moved to parent at the next counter position, which renumbers
                // siblings in order. Its own children restart at 0 under itself. Example: under P,
                // X is deleted and holds Y, followed by Z. Y moves to P at 0 and Z to P at 1.
                annoNode.MoveTo(parent, depthIndex++);
                int childIndex = 0;
                num += this.RecurseDelete(ownerIds, annoNode.Children, annoNode, ref childIndex);
            }
        }

        return num;
    }

    public void MergeRoot(AnnotationList frag, System.Guid? ownerId)
    {
        // Falls back to the tree's root node when no annotation's ObjectId equals frag.Root.
        Node parentNode = this.Tree.Descendants().FirstOrDefault(r =>
        {
            Annotation ann = this.ValueOf(r) as Annotation;
            return ann != null && ann.ObjectId == frag.Root;
        }) ?? this.Tree;
        foreach (Annotation annotation in frag.Annotations)
        {
            DoMergeRoot(frag, ownerId, parentNode, annotation);
        }
    }

    private void DoMergeRoot(AnnotationList frag, Guid? ownerId, Node parent, Annotation ann)
    {
        if (ownerId.HasValue)
        {
            // The fragment's own Annotation objects are changed and adopted; ownerId overwrites
            // their OwnerId here.
            ann.OwnerId = ownerId.Value;
        }

        var node = this.AdoptChild(null, parent, parent.NextAvailableDepth(), ann);

        foreach (Annotation annotation in frag.ChildrenOf(ann))
        {
            DoMergeRoot(frag, ownerId, node, annotation);
        }
    }

    public Node FindById(string id)
    {
        // Linear scan that formats the path of each descendant and compares it to id; returns null
        // when nothing matches.
        foreach (Node child in this.Tree.SelectDescendants())
        {
            if (this.GetId(child) == id)
                return child;
        }

        return null;
    }

    public Node FindByGuid(Guid guid)
    {
        return RecurseByGuid(guid, this.Tree);
    }

    /// <summary>
    /// Depth-first, pre-order search that returns the first match. Every child value is cast to
    /// Annotation.
    /// </summary>
    private Node RecurseByGuid(Guid guid, Node parent)
    {
        foreach (Node childNode in parent.Children)
        {
            if (((Annotation)this.ValueOf(childNode)).ObjectId == guid)
                return childNode;
            else
            {
                var connectorNode = RecurseByGuid(guid, childNode);
                if (connectorNode != null)
                    return connectorNode;
            }
        }

        return null;
    }

    public bool Exists(Annotation ann)
    {
        return this.FindMemberByValue(ann) != null;
    }

    public override bool ResolveModelRefs(ArrayList nodes, Node parent)
    {
        // A null parent always passes.
        if (parent == null)
        {
            return true;
        }

        object parentValue = this.ValueOf(parent);
        foreach (Node node in nodes)
        {
            object value = this.ValueOf(node);
            if (NodeTree.IsInSubtree(parent, node))
            {
                return false;
            }

            // This check compares references, so it rejects a node that carries the very same
            // value object as parent.
            if (parentValue == value)
            {
                return false;
            }
        }

        return true;
    }

    public string GetId(Annotation ann)
    {
        return this.FormatPath(this.LocatePath(ann));
    }

    public string GetId(Node node)
    {
        return this.FormatPath(PathOf(node));
    }

    public string FormatPath(List<int> path)
    {
        // Prefixes every number with the separator, then Substring(1) drops the first character of
        // the result. For an empty path, Aggregate yields "" and Substring(1) throws
        // ArgumentOutOfRangeException.
        return path.Aggregate("", (str, foot) => str + fraD.xraI.qESJ(1512) + foot.ToString()).Substring(1);
    }

    public List<int> LocatePath(Annotation ann)
    {
        Node n = this.FindMemberByValue(ann);
        if (n != null)
        {
            return PathOf(n);
        }
        else
        {
            // An annotation that is not in the tree raises IndexOutOfRangeException rather than
            // returning an empty path.
            throw new System.IndexOutOfRangeException(fraD.xraI.qESJ(290190));
        }
    }

    private static List<int> PathOf(object node)
    {
        List<int> list = new List<int>();
        Node n = (Node)node;
        // Walks upward and prepends each 1-based position, so the root gives an empty list.
        // Example: the second child of the root's first child gives [1, 2].
        while (n != null && !n.IsRoot)
        {
            list.Insert(0, n.IndexInParent + 1);
            n = n.ParentNode;
        }

        return list;
    }
}
