namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Where a link goes. The default is a literal URL (Url and WebUrl name the same kind); the
    /// others are a page of the project, reloading the current page and going back in history.
    /// </summary>
    public enum IxTargetType
    {
        Literal = 0,
        Url = Literal,
        WebUrl = Literal,
        Page = 1,
        ReloadPage = 2,
        BackUrl = 3
    }
}
