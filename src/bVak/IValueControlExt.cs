namespace bVak
{
    /// <summary>
    /// Marks a control that edits one value of the selection (OpacityEditors.OpacityEditor). No
    /// caller reaches a member through it.
    /// </summary>
    public interface IValueControlExt
    {
    }
}
