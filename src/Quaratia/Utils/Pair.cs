/*
 * Bundles two values of any types in a struct, copied whole on assignment.
 */
namespace Quaratia.Utils
{
    public struct Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
