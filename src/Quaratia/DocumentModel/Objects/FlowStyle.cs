/*
 * Two flow styles, Tree and CenterOfChildren; Tree holds 0, so default(FlowStyle) is Tree.
 */
namespace Quaratia.DocumentModel.Objects
{
    public enum FlowStyle
    {
        Tree, CenterOfChildren
    }
}
