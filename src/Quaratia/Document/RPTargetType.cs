namespace Quaratia.Document
{
    /// <summary>Target of a link action, as the document API shows it.</summary>
    public enum RPTargetType
    {
        WebUrl,
        Page,
        ReloadPage,
        BackUrl
    }
}
