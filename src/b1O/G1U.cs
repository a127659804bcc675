/*
 * Extension that builds a u1q.P1M from a KABK.fABu by copying R, A and B, then applying NAYn()
 * through P1E.
 */
namespace b1O
{
    internal static class G1U
    {
        public static u1q.P1M X1A(this KABK.fABu source)
        {
			u1q.P1M color = new u1q.P1M
			{
				R = source.R,
				A = source.A,
				B = source.B
			};
			color.P1E(source.NAYn());
			return color;
        }
    }
}
