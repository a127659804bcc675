/*
 * An immutable value pair whose two fields are set only by the constructor; default(Pair) leaves
 * both at their type defaults.
 */
namespace InteractionEditing.Common
{
    public struct Pair<TFirst, TSecond>
    {
        public readonly TFirst First;
        public readonly TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            this.First = first;
            this.Second = second;
        }
    }
}
