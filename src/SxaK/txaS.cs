/*
 * Abstract base for objects that give an NxQk for a context and an NxAU colour, take an opacity,
 * and write themselves to a string dictionary. Its static helpers compare two objects with null
 * handling, scale a colour's alpha by an opacity, and pick the concrete subclass to build from a
 * source object by its runtime type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SxaK
{
	public abstract class txaS
	{
		protected txaS()
		{
		}

		public abstract GxQJ.NxQk YChF(nxqb.IPointQuad context);

		public abstract nxAg.NxAU OChY();

		internal abstract void mChi(double opacity);

		internal abstract Dictionary<string, string> TCha(bool alternate, out XElement element);

		public static bool uWiy(object left, object right)
		{
			bool flag = left == null;
			bool flag2 = right == null;
			// Both null gives true and exactly one null gives false; otherwise left.Equals
			// decides.
			return (flag && flag2) || (!(flag ^ flag2) && left.Equals(right));
		}

		protected static nxAg.NxAU BWiT(double opacity, nxAg.NxAU color)
		{
			// The cast truncates toward zero, so alpha 200 at opacity 0.5 gives 100, and alpha 255
			// at 0.3 gives 76.
			int alpha = (int)((double)color.A * opacity);
			return color.WithAlpha(alpha);
		}

		internal static txaS rWi0(object source)
		{
			gxAW.VxAD vxAD = source as gxAW.VxAD;
			if (vxAD != null)
			{
				return XxaM.fxai.RWiw(vxAD);
			}
			FxAX.TxAp txAp = source as FxAX.TxAp;
			if (txAp != null)
			{
				return pxay.gxab.oWap(txAp);
			}
			// Anything that is neither VxAD nor TxAp is cast to GxAR, so another type throws
			// InvalidCastException and a null source throws NullReferenceException on reading
			// Color.
			return new Hxap.WxaW(((yxAb.GxAR)source).Color);
		}
        internal static bool md64()
        {
            return sd6m == null;
        }

        internal static txaS Fd6q()
        {
            return sd6m;
        }
		internal static txaS sd6m;
    }
}
