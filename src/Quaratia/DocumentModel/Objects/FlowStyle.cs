namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Tree lays children out as a tree; CenterOfChildren's meaning is not defined here.
    /// Standard and ReferencePage are the two choices of the flow style dialogs (build A's
    /// FlowStyleForm, build C's FlowStyleDialog); FlowGenerator lays Standard out as an indented list.
    /// </summary>
    public enum FlowStyle
    {
        Tree, CenterOfChildren, Standard, ReferencePage
    }
}
