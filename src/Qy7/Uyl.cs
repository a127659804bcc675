/*
 * An immutable pair of two independently typed values, set only by the constructor.
 */
namespace Qy7
{
    public struct Uyl<TFirst, TSecond>
    {
        public readonly TFirst Vy4;
        public readonly TSecond Oy8;

        public Uyl(TFirst first, TSecond second)
        {
            Vy4 = first;
            Oy8 = second;
        }
    }
}
