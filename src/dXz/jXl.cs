namespace dXz
{
    /// <summary>
    /// Build B's common base of the small marker and element classes (Components.MarkedComponent,
    /// Placeholders.EmptyComponent, NamedElements.NamedElement and the like). It holds only the
    /// optional name that NamedElement's string constructor stores; the other subclasses leave it
    /// unset.
    /// </summary>
    public class jXl
    {
        protected string o29Z;
    }
}
