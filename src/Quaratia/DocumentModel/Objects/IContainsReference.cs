namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Objects that show another package (a master reference, a screenshot, a repeater). After an
    /// import the owner asks each of them to bind its reference again (see DynamicPanel.OnPostImport).
    /// </summary>
    public interface IContainsReference
    {
        void ResolveReference();
    }
}
