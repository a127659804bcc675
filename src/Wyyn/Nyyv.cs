/*
 * Holds an immutable pair of 16-bit relative coordinates, set once by the constructor and read
 * back through two accessor methods.
 */
namespace Wyyn
{
    public struct Nyyv
    {
        private readonly short DyyZ;
        private readonly short SyyS;
        public Nyyv(
            short relX, short relY)
        {
            this.DyyZ = relX;
            this.SyyS = relY;
        }

        public readonly short Pyye()
        {
            return DyyZ;
        }

        public readonly short hyyW()
        {
            return SyyS;
        }
    }
}
