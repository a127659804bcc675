namespace Quaratia.Client.WindowlessControls
{
    /// <summary>
    /// How a run of text in an interaction tree is drawn: plain, as a case name or as an action.
    /// </summary>
    public enum TreeTextRunStyle
    {
        Regular,
        Case,
        Action
    }
}
