/*
 * Applies one change to a list of tree nodes as an undoable edit: expansion, inserting a sibling
 * or child, deleting, moving up or down, indenting, outdenting, or changing the icon. Commit
 * switches on the kind fixed at construction, and RollBack has a matching case that reverses it.
 * RollBack uses state that Commit recorded: previous expansion flags, the nodes it created, the
 * original parent with each node's original index, or previous icons. The structural kinds look up
 * every node's index in the first node's parent. GetObjectsToSelect returns SelectOnCommit when it
 * is set, otherwise the edited nodes.
 */
using Quaratia.Utils;
namespace Quaratia.DocumentModel.Objects;

using System ;
using System.Collections ;
using System.Collections.Generic ;
using System.Linq ;

using Quaratia.Utilities ;
using MelsaVanLib.Edits ;
using ImageData = BmV.ImageAsset ;

/// <summary>
/// One undoable step on a set of tree nodes, with its kind fixed at construction. Commit may run
/// again after RollBack (redo), so state captured on the first Commit is reused rather than
/// captured again.
/// </summary>
public class TreeNodeObjectEdit : CommandEditBase
{
    #region Fields (10)

    /// <summary>
    /// Copy of the nodes passed in, so later changes to the caller's sequence do not affect undo or
    /// redo.
    /// </summary>
    private readonly List<DiagramObject> mTreeNodeObjects ;
    private readonly TreeNodeObjectEditType modificationType ;
    /// <summary>
    /// Maps each node to its expansion flag from before Commit; it is refilled on every Commit of
    /// the Expanded kind.
    /// </summary>
    private Hashtable expandStates = new () ;
    private bool mNewExpanded = false ;
    /// <summary>
    /// Maps each selected node to the node created for it on the first Commit, so a redo reinserts
    /// that same object instead of making a new copy.
    /// </summary>
    private readonly Dictionary<TreeNodeObject, TreeNodeObject> mDuplicateObjectHash = new () ;
    private TreeNodeObject mParentObject ;
    /// <summary>
    /// Maps original index within mParentObject to node. It is sorted so enumeration runs in
    /// ascending index order, which the move and restore steps rely on.
    /// </summary>
    private readonly SortedDictionary<int, TreeNodeObject> mSummaryTable = new () ;
    /// <summary>
    /// Holds each node's icon as it was before the Icon commit; RollBack writes these back.
    /// </summary>
    private readonly Dictionary<TreeNodeObject, ImageData> mNewImages = new () ;
    private ImageData mNewImage ;
    /// <summary>
    /// Optional selection for GetObjectsToSelect; null means the edited nodes are selected.
    /// </summary>
    private IEnumerable<DiagramObject> ?selectOnCommit ;

    #endregion Fields

    #region Properties (2)

    public bool NewExpanded
    {
        get => mNewExpanded ;
        set => mNewExpanded = value ;
    }

    public ImageData NewImage
    {
        get => mNewImage ;
        set => mNewImage = value ;
    }

    #endregion Properties

    #region Constructors (1)

    public TreeNodeObjectEdit ( IEnumerable<DiagramObject> treeNodeObjects , TreeNodeObjectEditType modificationType)
        : base (true)
    {
        this.mTreeNodeObjects = treeNodeObjects.ToList () ;
        this.modificationType = modificationType ;
    }

    #endregion Constructors

    #region Methods (2)

    // Public Methods (2) 

    public override void Commit()
    {
        switch(modificationType)
        {
            case TreeNodeObjectEditType.Expanded:
                expandStates = new () ;
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    // The old flag is stored before it is overwritten so RollBack can restore each
                    // node separately; every node gets the same NewExpanded value.
                    expandStates [tno] = tno.IsExpanded ;
                    tno.IsExpanded = NewExpanded ;
                }
                break ;
            case TreeNodeObjectEditType.InsertSiblingBefore:
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    // On redo, the node made by the first Commit goes in at the selected node's
                    // current index, which puts it just before that node.
                    if (mDuplicateObjectHash.ContainsKey (tno))
                        tno.ParentNode.AddChildNode (tno.ParentNode.IndexOfTreeNode (tno), mDuplicateObjectHash [tno]) ;
                    else
                    {
                        // First Commit: a new node is added at the selected node's index, pushing
                        // the selected node one place down, and copies that node's state.
                        TreeNodeObject newNode = tno.ParentNode.AddChildNode (tno.ParentNode.IndexOfTreeNode (tno)) ;
                        newNode.CopyNodeState (tno) ;
                        mDuplicateObjectHash.Add (tno, newNode) ;
                    }
                }
                break ;
            case TreeNodeObjectEditType.InsertSiblingAfter:
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    if (mDuplicateObjectHash.ContainsKey (tno))
                        tno.ParentNode.AddChildNode (tno.ParentNode.IndexOfTreeNode (tno) + 1 , mDuplicateObjectHash [tno]) ;
                    else
                    {
                        // The + 1 puts the new node directly after the selected one.
                        TreeNodeObject newNode = tno.ParentNode.AddChildNode (tno.ParentNode.IndexOfTreeNode (tno) + 1) ;
                        newNode.CopyNodeState (tno) ;
                        mDuplicateObjectHash.Add (tno, newNode) ;
                    }
                }
                break ;
            case TreeNodeObjectEditType.InsertChild:
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    if (mDuplicateObjectHash.ContainsKey (tno))
                        tno.AddChildNode (tno.NumberChildren , mDuplicateObjectHash [tno]) ;
                    else
                    {
                        // The new node is appended as the last child, which is where RollBack
                        // removes it from.
                        TreeNodeObject newNode = tno.AddChildNode () ;
                        newNode.CopyNodeState (tno) ;
                        mDuplicateObjectHash.Add (tno, newNode) ;
                    }
                }
                break ;
            case TreeNodeObjectEditType.Delete:
                // Delete, like the other structural kinds, takes its parent from the first node in
                // the list.
                TreeNodeObject ?tempNode=(TreeNodeObject ?)mTreeNodeObjects [0] ;
                // Parent and original indexes are recorded only on the first Commit. On redo the
                // nodes are gone from the parent, so IndexOfTreeNode could not find them.
                if (mParentObject == null)
                {
                    mParentObject = tempNode.ParentNode ;
                    foreach (TreeNodeObject tno in mTreeNodeObjects)
                    {
                        // Example: nodes at indexes 3 and 1 are stored as keys 1 and 3.
                        mSummaryTable.Add (mParentObject.IndexOfTreeNode (tno), tno) ;
                    }
                }
                mParentObject.RemoveChildNodes (mTreeNodeObjects) ;
                break ;
            case TreeNodeObjectEditType.MoveUp:
                tempNode = ( TreeNodeObject ?)mTreeNodeObjects [0] ;
                if (mParentObject == null)
                {
                    mParentObject = tempNode.ParentNode ;
                    foreach (TreeNodeObject tno in mTreeNodeObjects)
                    {
                        mSummaryTable.Add (mParentObject.IndexOfTreeNode (tno), tno) ;
                    }
                }
                List<Pair<TreeNodeObject, int>> children = new () ;
                // Each node moves one place up: original indexes 2 and 4 become targets 1 and 3,
                // passed in ascending order.
                foreach (int key in mSummaryTable.Keys)
                    children.Add (new Pair<TreeNodeObject, int> (mSummaryTable [key] , key - 1)) ;
                tempNode.ParentNode.ReorganizeChildNodes (children , mParentObject) ;
                break ;
            case TreeNodeObjectEditType.MoveDown:
                tempNode = ( TreeNodeObject ?)mTreeNodeObjects [0] ;
                if (mParentObject == null)
                {
                    mParentObject = tempNode.ParentNode ;
                    foreach (TreeNodeObject tno in mTreeNodeObjects)
                    {
                        mSummaryTable.Add (mParentObject.IndexOfTreeNode (tno), tno) ;
                    }
                }
                children = new () ;
                foreach (int key in mSummaryTable.Keys)
                    children.Add (new Pair<TreeNodeObject, int> (mSummaryTable [key] , key + 1)) ;
                // Targets are key + 1, and reversing passes the highest index first: indexes 2 and
                // 4 give (4 to 5), then (2 to 3).
                children.Reverse () ;
                tempNode.ParentNode.ReorganizeChildNodes (children , mParentObject) ;
                break ;
            case TreeNodeObjectEditType.Indent:
                tempNode = ( TreeNodeObject ?)mTreeNodeObjects [0] ;
                if (mParentObject == null)
                {
                    mParentObject = tempNode.ParentNode ;
                    foreach (TreeNodeObject tno in mTreeNodeObjects)
                    {
                        mSummaryTable.Add (mParentObject.IndexOfTreeNode (tno), tno) ;
                    }
                }
                TreeNodeObject ?parentOutlineObject = null ;
                // The first value of the sorted table is the node with the lowest original index,
                // and its preceding sibling becomes the new parent; the loop stops after one item.
                foreach (TreeNodeObject tno in mSummaryTable.Values)
                {
                    parentOutlineObject = tno.SiblingBefore ;
                    break ;
                }
                children = new () ;
                int index = 0 ;
                // The nodes get consecutive targets from 0 under the new parent, in their original
                // order.
                foreach (int key in mSummaryTable.Keys)
                {
                    children.Add (new Pair<TreeNodeObject, int> (mSummaryTable [key] , index)) ;
                    index++ ;
                }
                tempNode.ParentNode.ReorganizeChildNodes (children , parentOutlineObject) ;
                break ;
            case TreeNodeObjectEditType.Outdent:
                tempNode = ( TreeNodeObject ?)mTreeNodeObjects [0] ;
                if (mParentObject == null)
                {
                    mParentObject = tempNode.ParentNode ;
                    foreach (TreeNodeObject tno in mTreeNodeObjects)
                    {
                        mSummaryTable.Add (mParentObject.IndexOfTreeNode (tno), tno) ;
                    }
                }
                TreeNodeObject ?newParentOutlineObject = mParentObject.ParentNode ;
                // The old parent's position in the grandparent; the moved nodes follow it.
                // Example: with the old parent at index 2 and two nodes, the targets are 3 and 4.
                int newParentIndex = newParentOutlineObject.IndexOfTreeNode (mParentObject) ;
                children = new () ;
                index = 1 ;
                foreach (int key in mSummaryTable.Keys)
                {
                    children.Add (new Pair<TreeNodeObject, int> (mSummaryTable [key] , newParentIndex+index)) ;
                    index++ ;
                }
                tempNode.ParentNode.ReorganizeChildNodes (children , newParentOutlineObject) ;
                break ;
            case TreeNodeObjectEditType.Icon:
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    // The current image is saved before NewImage replaces it.
                    mNewImages [tno] = tno.IconImageBox.Image ;
                    tno.IconImageBox.Image = NewImage ;
                }
                break ;
        }
        base.Commit () ;
    }

    public override void RollBack()
    {
        switch (modificationType)
        {
            case TreeNodeObjectEditType.Expanded:
                // The cast relies on Commit having recorded a flag for this node.
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                    tno.IsExpanded = ( bool )expandStates [tno] ;
                break ;
            case TreeNodeObjectEditType.InsertSiblingBefore:
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    // The inserted sibling sits directly before the node, at index - 1.
                    int index = tno.ParentNode.IndexOfTreeNode (tno);
                    tno.ParentNode.RemoveChildNode (index - 1) ;
                }
                break ;
            case TreeNodeObjectEditType.InsertSiblingAfter:
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    int index = tno.ParentNode.IndexOfTreeNode (tno) ;
                    // The inserted sibling sits directly after the node, at index + 1.
                    tno.ParentNode.RemoveChildNode (index + 1) ;
                }
                break ;
            case TreeNodeObjectEditType.InsertChild:
                foreach (TreeNodeObject tno in mTreeNodeObjects)
                {
                    // The child added by Commit was appended, so it is the last child.
                    tno.RemoveChildNode (tno.NumberChildren - 1) ;
                }
                break ;
            case TreeNodeObjectEditType.Delete:
                // Ascending reinsertion keeps each stored index valid: with keys 1 and 3, the node
                // at 1 is restored first, so the insert at 3 lands correctly.
                foreach (int key in mSummaryTable.Keys)
                {
                    TreeNodeObject ?toInsert = mSummaryTable [key] ;
                    mParentObject.AddChildNode (key , toInsert) ;
                }
                break ;
            case TreeNodeObjectEditType.MoveUp:
                // Every node goes back to its original index. MoveUp passes the pairs in
                // descending order and MoveDown in ascending order, the reverse of each Commit's
                // order.
                List<Pair<TreeNodeObject, int>> children = new () ;
                foreach (int key in mSummaryTable.Keys)
                    children.Add (new Pair<TreeNodeObject, int> (mSummaryTable [key] , key)) ;
                children.Reverse () ;
                mParentObject.ReorganizeChildNodes (children , mParentObject) ;
                break ;
            case TreeNodeObjectEditType.MoveDown:
                children = new () ;
                foreach (int key in mSummaryTable.Keys)
                    children.Add (new Pair<TreeNodeObject, int> (mSummaryTable [key] , key)) ;
                mParentObject.ReorganizeChildNodes (children , mParentObject) ;
                break ;
            case TreeNodeObjectEditType.Indent:
            case TreeNodeObjectEditType.Outdent:
                // After Indent or Outdent the first node's parent is its new parent; the pairs
                // send each node back to mParentObject at its original index.
                TreeNodeObject ?tempNode = ( TreeNodeObject ?)mTreeNodeObjects [0] ;
                children = new () ;
                foreach (int key in mSummaryTable.Keys)
                    children.Add (new Pair<TreeNodeObject, int> (mSummaryTable [key] , key)) ;
                tempNode.ParentNode.ReorganizeChildNodes (children , mParentObject) ;
                break ;
            case TreeNodeObjectEditType.Icon:
                // Only the nodes whose images Commit recorded are restored.
                foreach (TreeNodeObject tno in mNewImages.Keys)
                    tno.IconImageBox.Image = mNewImages [tno] ;
                break ;
        }
        base.RollBack () ;
    }

    #endregion Methods

    #region Properties (1)

    public IEnumerable<DiagramObject> SelectOnCommit
    {
        get => selectOnCommit ;
        set => selectOnCommit = value ;
    }

    public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool pForce = false)
    {
        // pForce returns the edited nodes even when SelectOnCommit is set.
        if (pForce || (null == SelectOnCommit))
            return mTreeNodeObjects ;
        return SelectOnCommit ;
    }

    #endregion Properties
}
