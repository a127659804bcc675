namespace VIph
{
    /// <summary>
    /// Build A's interface of an object that belongs to a package (a widget, a page): it names the
    /// package that owns it.
    /// </summary>
    public interface eIpm
    {
        /// <summary>The package (cOam.GOad) that owns the object.</summary>
        cOam.GOad dLRx();
    }
}
