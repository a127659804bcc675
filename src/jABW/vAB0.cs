using AAl4;
using PAB3;
using System;
using uABq;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace jABW {
    public class vAB0 : ShapeBrush {
		public dAPE mABS;
		protected override BrushBase CreateWithAlpha(double saturation) {
			vAB0 res = new vAB0();
			res.SetMatrix(GetMatrix());
			res.SetElements(eVaz.mVap.lVD1<DAl5>(eVaz.mVap.Select<DAl5, DAl5>(GetElements(), (DAl5 stop) => {
				return new DAl5(stop.yAl2(), stop.Color.tAYx(saturation));
			})));
			res.Points = eVaz.mVap.eVCO<dAPE>(Points);
			// mABS is copied along with the handles, so the copy keeps the extra point.
			res.mABS = mABS;
			return res;
		}

        public static bool rABX(dAPE a, dAPE b, out dAPE c, out dAPE d)
        {
            c = a;
            d = b;
            // A vector shorter than 0.001 is replaced by dAPE.Zero and returned at once; the other
            // vector is kept as given.
            if (a.ManhattanLength() < 0.001)
            {
                c = dAPE.Zero;
                return true;
            }
            else if (b.ManhattanLength() < 0.001)
            {
                d = dAPE.Zero;
                return true;
            }
            else if (global::Utilities.Numerics.NumericExtensions.IsZero(a * b, 0.00001))
            {
                return false;
            }
            else
            {
                global::Geometry.Matrix m = default(global::Geometry.Matrix);
                m.lVKv(a.X);
                m.jVKZ(a.Y);
                m.OVK0(b.X);
                m.XVKK(b.Y);
                global::Geometry.Matrix M = m;
                // Half the angle whose tangent is 2(a·b)/(a.LengthSquared() - b.LengthSquared()) rotates the two
                // input vectors so their images become perpendicular. With a·b = 0 the angle is 0
                // or π/2.
                double ang = Math.Atan2(a * b * 2, a.LengthSquared() - b.LengthSquared()) * 0.5;
                c = M * new dAPE(Math.Cos(ang), Math.Sin(ang));
                d = M * new dAPE(Math.Sin(ang), -Math.Cos(ang));
                return true;
            }
        }

		public dAPE SABZ()
		{
            // The third handle is stored in local space and is mapped through the shape's
            // transform. Points needs at least three entries.
            return GetMatrix().VFcL() * Points[2];
		}
	}
}
