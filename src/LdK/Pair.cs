/*
 * Mutable value type holding two independently typed public fields, set together by the
 * constructor.
 */
namespace LdK
{
    internal struct Pair<TFirst, TSecond>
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
