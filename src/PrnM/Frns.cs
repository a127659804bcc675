/*
 * Pairs a Shape with an lrnn.xrnx element on top of the lrnI.brn9 base, and gives the pair value
 * equality and a matching hash; the copy constructor copies both references after the base copy.
 */
using System;
using Quaratia.Platform;

namespace PrnM
{
	public class Frns : lrnI.brn9
	{
		private Shape shape;

		private lrnn.xrnx element;

		internal Shape Hcct()
		{
			return shape;
		}

		internal void Jccz(Shape v)
		{
			shape = v;
		}

		internal lrnn.xrnx RcIj()
		{
			return element;
		}

		internal void ccI7(lrnn.xrnx v)
		{
			element = v;
		}

		/// <summary>
		/// Elements match when both are null or Equals holds; the shape is compared with !=, and
		/// the base check cc1E runs last.
		/// </summary>
		protected bool ecc8(Frns a)
		{
			if (a == null)
			{
				return false;
			}
			if (a.RcIj() != null)
			{
				if (!a.RcIj().Equals(RcIj()))
				{
					return false;
				}
			}
			else if (RcIj() != null)
			{
				return false;
			}
			if (a.Hcct() != Hcct())
			{
				return false;
			}
			return cc1E(a);
		}

		internal Frns(Frns a)
			: base(a)
		{
			Lraj.eraw.uYtZJ6();
			Jccz(a.Hcct());
			ccI7(a.RcIj());
		}

		internal Frns()
		{
			Lraj.eraw.uYtZJ6();
		}

		public override bool Equals(object a)
		{
			return ecc8(a as Frns);
		}

		public override int GetHashCode()
		{
			int hash = base.GetHashCode();
			if (RcIj() != null)
			{
				hash = hash * 397 ^ RcIj().GetHashCode();
			}
			return (hash * 397) ^ Hcct().GetHashCode();
		}
	}
}
