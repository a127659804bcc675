/*
 * Mutable generic struct holding two values in public fields, both set by the constructor.
 */
namespace Pairs
{
    struct Pair<TFirst, TSecond>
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
