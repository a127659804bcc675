namespace Quaratia.Client.WindowlessControls
{
    /// <summary>
    /// What a selectable menu item shows when it is on: a check mark, a radio dot, or its
    /// alternative text.
    /// </summary>
    public enum SelectedType
    {
        CheckBox,
        Radio,
        AltText
    }
}
