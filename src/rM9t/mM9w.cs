/*
 * Equality helpers for byte arrays passed as object. A cast fails if an argument is not a byte
 * array.
 */
using System;
using dLvA;

namespace rM9t
{
	internal class mM9w
	{
		/// <summary>
		/// Compares only the first four bytes, so both arrays need at least four elements.
		/// </summary>
		internal static bool fM9d(object a, object b)
		{
			byte[] left = (byte[])a;
			byte[] right = (byte[])b;
			if (left[0] != right[0])
			{
				return false;
			}
			if (left[1] != right[1])
			{
				return false;
			}
			if (left[2] != right[2])
			{
				return false;
			}
			return left[3] == right[3];
		}

		/// <summary>
		/// Arrays of different lengths are unequal; otherwise the bytes are compared one by one.
		/// </summary>
		internal static bool aM9m(object a, object b)
		{
			if (((Array)a).Length != ((Array)b).Length)
			{
				return false;
			}
			for (int i = 0; i < ((Array)a).Length; i++)
			{
				if (((byte[])a)[i] != ((byte[])b)[i])
				{
					return false;
				}
			}
			return true;
		}

		public mM9w()
		{
			DLvO.MTTr();
		}
	}
}
