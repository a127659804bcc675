/*
 * Exposes a shared, read-only static scale ratio on an abstract class that cannot be instantiated
 * directly.
 */
namespace MelsaVan
{
    public abstract class MyGlobals
    {
        public static readonly double scaleRatio;
    }
}
