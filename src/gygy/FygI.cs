/*
 * Null equals only null; otherwise both sides are cast to AygU and compared with wygs.
 */
using iygO;

namespace gygy
{
	public static class FygI
	{
		public static bool Wyg1(this object left, object right)
		{
			if (left == null)
			{
				return right == null;
			}
			return ((AygU)left).wygs((AygU)right);
		}
	}
}
