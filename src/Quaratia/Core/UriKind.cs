namespace Quaratia.Core
{
    /// <summary>
    /// Whether a URI string is taken as absolute, relative or either (the values of
    /// System.UriKind).
    /// </summary>
    public enum UriKind
    {
        RelativeOrAbsolute = 0,
        Absolute = 1,
        Relative = 2
    }
}
