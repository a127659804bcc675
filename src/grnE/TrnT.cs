/*
 * Holds a named set of drawing settings (size, border width, corner radius, corner and border
 * visibility, a sketch factor and a flag) with field-by-field value equality, a hash over the same
 * fields and a copy constructor.
 */
using Quaratia.Platform;

namespace grnE
{
	public class trnT
	{
		private string name;

		private xrnm.wrnp size;

		private double borderWidth;

		private double cornerRadius;

		/// <summary>
		/// Both visibility fields start at Position.All; every other field keeps its default, so a
		/// new trnT has a null name and zero widths.
		/// </summary>
		private Position cornerVisibility = Position.All;

		private Position borderVisibility = Position.All;

		private double sketchFactor;

		private bool flag;

		public string JccY()
		{
			return name;
		}

		public void Gccn(string a)
		{
			name = a;
		}

		public xrnm.wrnp Size
		{
			// The getter is private, so outside code can set Size but only this class reads it, as
			// lccq and the copy constructor do.
			private get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		public double BorderWidth
		{
			internal get
			{
				return borderWidth;
			}
			set
			{
				borderWidth = value;
			}
		}

		public double CornerRadius
		{
			internal get
			{
				return cornerRadius;
			}
			set
			{
				cornerRadius = value;
			}
		}

		public Position CornerVisibility
		{
			internal get
			{
				return cornerVisibility;
			}
			set
			{
				cornerVisibility = value;
			}
		}

		public Position BorderVisibility
		{
			internal get
			{
				return borderVisibility;
			}
			set
			{
				borderVisibility = value;
			}
		}

		public double SketchFactor
		{
			internal get
			{
				return sketchFactor;
			}
			set
			{
				sketchFactor = value;
			}
		}

		private bool GetFlag()
		{
			return flag;
		}

		public void tccJ(bool a)
		{
			flag = a;
		}

		protected bool lccq(trnT a)
		{
			if (a == null)
			{
				return false;
			}
			// String == compares by value; the doubles below match within 1E-05, while the enums
			// and the flag must match exactly.
			if (!(a.JccY() == JccY()))
			{
				return false;
			}
			if (!(a.Size == Size))
			{
				return false;
			}
			if (!global::MathUtilities.MathExtensions.IsClose(a.BorderWidth, BorderWidth, 1E-05))
			{
				return false;
			}
			if (!global::MathUtilities.MathExtensions.IsClose(a.CornerRadius, CornerRadius, 1E-05))
			{
				return false;
			}
			if (a.CornerVisibility != CornerVisibility)
			{
				return false;
			}
			if (a.BorderVisibility != BorderVisibility)
			{
				return false;
			}
			if (!global::MathUtilities.MathExtensions.IsClose(a.SketchFactor, SketchFactor, 1E-05))
			{
				return false;
			}
			return a.GetFlag() == GetFlag();
		}

		public override bool Equals(object a)
		{
			return lccq(a as trnT);
		}

		public override int GetHashCode()
		{
			int hash = JccY().GetHashCode();
			// Each step multiplies by 397 and XORs in the next field, in the same order lccq
			// checks them.
			hash = (hash * 397) ^ Size.GetHashCode();
			hash = (hash * 397) ^ BorderWidth.GetHashCode();
			hash = (hash * 397) ^ CornerRadius.GetHashCode();
			hash = (hash * 397) ^ CornerVisibility.GetHashCode();
			hash = (hash * 397) ^ BorderVisibility.GetHashCode();
			hash = (hash * 397) ^ SketchFactor.GetHashCode();
			return (hash * 397) ^ GetFlag().GetHashCode();
		}

		internal trnT(trnT a)
		{
			Lraj.eraw.uYtZJ6();
			// Copies each of the eight fields through its accessors.
			Gccn(a.JccY());
			Size = a.Size;
			BorderWidth = a.BorderWidth;
			CornerRadius = a.CornerRadius;
			CornerVisibility = a.CornerVisibility;
			BorderVisibility = a.BorderVisibility;
			SketchFactor = a.SketchFactor;
			tccJ(a.GetFlag());
		}

		internal trnT()
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
