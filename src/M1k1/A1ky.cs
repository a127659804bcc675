/*
 * Holds an immutable hyperlink span made of a start offset and a length. Adding an integer yields
 * a copy with the start shifted, and two spans are equal when start, length and hyperlink all
 * match.
 */
using eVaz;
using g1kx;
using nIFf;

namespace M1k1
{
	public class A1ky
	{
		public A1ky(e1az hl, int a, int b)
		{
			hyperlink = hl;
			start = a;
			length = b;
		}

		private readonly e1az hyperlink;

		private readonly int start;

		private readonly int length;

        public e1az Hyperlink => hyperlink;
        public int Start => start;
        public int Length => length;

        /// <summary>
        /// Returns the span moved by a, with the same length.
        /// </summary>
        public KIFQ K1kU(int a = 0) => (Start+a, Length);

        public static A1ky operator +(A1ky a, int b) => new A1ky(a.Hyperlink, a.Start+b, a.Length);

		public static bool operator ==(A1ky a, A1ky b) => a is null ? b is null : a.X1kO(b);
		public static bool operator !=(A1ky a, A1ky b) => !(a==b);

		public override bool Equals(object a)=>X1kO(a as A1ky);

		public bool X1kO(A1ky a)=> 
			!(a is null) && Start == a.Start && 
		 	Length == a.Length && Hyperlink == a.Hyperlink;
	}
}
