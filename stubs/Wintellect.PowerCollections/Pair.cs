// Stand-in for the outside library Wintellect.PowerCollections (no package registry here serves
// it), written from its callers in this project: two values carried together (an image and its
// name, a row and column index, a path and its event info).
namespace Wintellect.PowerCollections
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
