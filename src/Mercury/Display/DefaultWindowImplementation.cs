/*
 * Concrete, sealed WindowImplementation that adds no members of its own.
 */
namespace Mercury.Display
{
    public sealed class DefaultWindowImplementation : WindowImplementation
    {
    }
}
