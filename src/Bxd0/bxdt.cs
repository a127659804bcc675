namespace Bxd0
{
    /// <summary>
    /// A placement record that holds child objects, as build C's web publisher sees it (its
    /// ContainerRecord). Callers only name it in a base list; the children are read through the
    /// record's own Children.
    /// </summary>
    public interface bxdt
    {
    }
}
