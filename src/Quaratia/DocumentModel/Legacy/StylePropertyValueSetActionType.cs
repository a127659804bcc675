namespace Quaratia.DocumentModel.Legacy
{
    /// <summary>
    /// What a legacy set-style action does to a widget's selected state; the interaction maps turn
    /// each kind into a set-selected call.
    /// </summary>
    public enum StylePropertyValueSetActionType
    {
        NotSelected,
        Selected,
        ToggleSelected
    }
}
