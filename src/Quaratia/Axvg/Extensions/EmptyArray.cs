/*
 * Shares one cached zero-length array per element type, avoiding repeated allocations.
 */
namespace Quaratia.Axvg.Extensions
{
    internal static class EmptyArray<T>
    {
        public static readonly T[] Instance = new T[0];
    }
}
