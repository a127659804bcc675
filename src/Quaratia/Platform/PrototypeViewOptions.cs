/*
 * Three view options: Default (0), PagesOpen and PlayerMinimized.
 */
namespace Quaratia.Platform
{
    public enum PrototypeViewOptions
    {
        Default,
        PagesOpen,
        PlayerMinimized
    }
}
