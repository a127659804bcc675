/*
 * Holds two angles in degrees for a shape's two handles, plus a flag that chooses which field each
 * handle reads, so ScnN can let one handle pass the other by flipping the flag. Wcnb reads through
 * that mapping, and QcnC and Lcn0 are static angle conversions.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace frnk
{
	public class lrnA : lrnn.xrnx
	{
		public double ucn8;

		public double zcnt;

		private bool inverted;

		/// <summary>
		/// A pie's handles for shape a; build A's factory (NMgO.IMgU.lMgF) makes its pie from the shape alone.
		/// </summary>
		public lrnA(Shape a)
			: base(a)
		{
			Lraj.eraw.uYtZJ6();
		}

		public override bool Equals(object a)
		{
			return ccnB(a as lrnA);
		}

		protected bool ccnB(lrnA a)
		{
			if (a == null)
			{
				return false;
			}
			// Any object that is not an lrnA arrives here as null, and angles match within 1E-05.
			if (!global::MathUtilities.MathExtensions.IsClose(a.ucn8, ucn8, 1E-05))
			{
				return false;
			}
			if (!global::MathUtilities.MathExtensions.IsClose(a.zcnt, zcnt, 1E-05))
			{
				return false;
			}
			return zcnm(a);
		}

		public double Wcnb(SmartPoint a, bool b = false)
		{
			if (a == SmartPoint.Angle1 ^ inverted ^ b)
			{
				return ucn8;
			}
			return zcnt;
		}

		public void ScnN(SmartPoint a, double b, lrnA c)
		{
			double current = Wcnb(a);
			double opposite = Wcnb(a, true);
			double delta = b - current;
			// Forward means a rise of 0 to 180 or a drop of 180 or more, and moved marks a wrap
			// through 0, as in 350 to 10.
			bool forward = delta >= 0.0 && delta <= 180.0 || delta <= -180.0;
			bool moved = forward ? b < current : b > current;
			bool swap;
			if (c != null)
			{
				swap = c.inverted != inverted;
			}
			else if (forward)
			{
				// Swap when the opposite angle lies in the swept arc.
				swap = moved ? (opposite >= current || opposite < b) : (opposite >= current && opposite < b);
			}
			else
			{
				swap = moved ? (opposite <= current || opposite > b) : (opposite <= current && opposite > b);
			}
			if (swap)
			{
				// The handle's field first takes the other field's value, then the flag flip
				// points the handle at the other field, which then receives b.
				if (a == SmartPoint.Angle1 ^ inverted)
				{
					ucn8 = zcnt;
				}
				else
				{
					zcnt = ucn8;
				}
				inverted = !inverted;
			}
			if (a == SmartPoint.Angle1 ^ inverted)
			{
				ucn8 = b;
			}
			else
			{
				zcnt = b;
			}
		}

		public static double Lcn0(double a)
		{
			// Here 0 becomes 270 and 90 becomes 0.
			return (a + 270.0) % 360.0;
		}

		public static double QcnC(irxv.srxh a)
		{
			if (global::MathUtilities.MathExtensions.IsZero(a.X, 1E-05))
			{
				return 180.0;
			}
			if (global::MathUtilities.MathExtensions.IsOne(a.X, 1E-05))
			{
				return 0.0;
			}
			if (global::MathUtilities.MathExtensions.IsZero(a.Y, 1E-05))
			{
				return 270.0;
			}
			if (global::MathUtilities.MathExtensions.IsOne(a.Y, 1E-05))
			{
				return 90.0;
			}
			int quadrant;
			if (!(a.X < 0.5))
			{
				if (!(a.Y < 0.5))
				{
					quadrant = 1;
				}
				else
				{
					quadrant = 4;
				}
			}
			else if (!(a.Y < 0.5))
			{
				quadrant = 2;
			}
			else
			{
				quadrant = 3;
			}
			// Only X sets the angle and Y only picks the quadrant, so (0.25, 0.1) gives acos(-0.5)
			// of 120, which is 30 mod 90, then 120 after adding 90, and 240 after taking 360 minus
			// it.
			double angle = Math.Acos((a.X - 0.5) * 2.0) * 180.0 / Math.PI % 90.0;
			if (quadrant == 2 || quadrant == 3)
			{
				angle += 90.0;
			}
			if (quadrant == 3 || quadrant == 4)
			{
				angle = 360.0 - angle;
			}
			return angle;
		}
	}
}
