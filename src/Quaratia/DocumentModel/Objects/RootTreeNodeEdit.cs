/*
 * Undoable edit of a tree node's root display settings: whether the expand button and icon show,
 * and the collapsed and expanded images. The constructor records the node's current values next to
 * the requested ones. Commit applies the requested set and RollBack writes the recorded set back,
 * each then calling the base method. GetEdit skips making an edit when nothing would change.
 */
namespace Quaratia.DocumentModel.Objects;

using System.Collections.Generic ;

using MelsaVanLib.Edits ;
using ImageData = BmV.ImageAsset ;

public class RootTreeNodeEdit : CommandEditBase
{
#region Fields (9)

    private readonly bool mOldShowExpandButton;
    private readonly bool mOldShowIcon;
    private readonly bool mShowExpandButton;
    private readonly bool mShowIcon;
    private readonly ImageData mOldCollapsedImage;
    private readonly ImageData mOldExpandedImage;
    private readonly ImageData mCollapsedImage;
    private readonly ImageData mExpandedImage;
    private readonly TreeNodeObject mTreeNodeObject;

#endregion Fields

#region Properties (1)

    public TreeNodeObject TreeNodeObject => mTreeNodeObject;

#endregion Properties

#region Constructors (1)

    /// <summary>
    /// Old values are read from the node here, so the edit must be built before these settings
    /// change; building it afterward would make RollBack restore the new values.
    /// </summary>
    public RootTreeNodeEdit ( TreeNodeObject node , bool showExpand , bool showIcon , ImageData collapsedImage , ImageData expandedImage )
	    : base ( true )
    {
	    mTreeNodeObject = node;
	    mOldShowExpandButton = node.RootShowPlusMinus;
	    mOldShowIcon = node.RootShowIcon;
	    mOldCollapsedImage = node.RootPlusImage;
	    mOldExpandedImage = node.RootMinusImage;
	    mShowExpandButton = showExpand;
	    mShowIcon = showIcon;
	    mCollapsedImage = collapsedImage;
	    mExpandedImage = expandedImage;
    }

#endregion Constructors

#region Methods (4)

// Public Methods (4) 

    public override void Commit()
    {
	    TreeNodeObject.RootShowPlusMinus = mShowExpandButton;
	    TreeNodeObject.RootShowIcon = mShowIcon;
	    // The two images are written on RootNode, while the two flags are set on the node itself.
	    this.TreeNodeObject.RootNode.RootPlusImage = mCollapsedImage;
	    this.TreeNodeObject.RootNode.RootMinusImage = mExpandedImage;
        base.Commit ();
    }

    public override void RollBack()
    {
	    TreeNodeObject.RootShowPlusMinus = mOldShowExpandButton;
	    TreeNodeObject.RootShowIcon = mOldShowIcon;
	    this.TreeNodeObject.RootNode.RootPlusImage = mOldCollapsedImage;
	    this.TreeNodeObject.RootNode.RootMinusImage = mOldExpandedImage;
        base.RollBack ();
    }

    /// <summary>
    /// To save space and not have so many edits, see if nothing happened
    /// </summary>
    /// <param name="node"></param>
    /// <param name="expanded"></param>
    /// <param name="showIcon"></param>
    /// <param name="expandedImage"></param>
    /// <param name="collapsedImage"></param>
    public static CommandEditBase GetEdit ( object node , bool expanded , bool showIcon , ImageData collapsedImage , ImageData expandedImage )
    {
	    // All four requested values must match for no edit. One difference, such as only a new
	    // expanded image, gives a full edit that also rewrites the three unchanged values. The
	    // node argument is cast at each use, so anything other than a TreeNodeObject throws.
	    if ( expanded == ( ( TreeNodeObject )node).RootShowPlusMinus  &&
		    collapsedImage == ( ( TreeNodeObject )node).RootNode.RootPlusImage &&
		    expandedImage == ( ( TreeNodeObject )node).RootNode.RootMinusImage &&
		    showIcon == ( ( TreeNodeObject )node).RootShowIcon )
	    {
		    // Callers get null for a no-op request and must check for it before committing.
		    return null ;
	    }
	    return new RootTreeNodeEdit ((TreeNodeObject)node, expanded, showIcon, collapsedImage, expandedImage) ;
    }

    public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
    {
	    yield return TreeNodeObject;
    }

#endregion Methods
}
