using GxQJ;
using NxAU = nxAg.NxAU;
using GxAR = yxAb.GxAR;
using SxqR = nxqb.IPointQuad;
using Qxqy = gxqi.Qxqy;

namespace hxuX
{
    /// <summary>
    /// A paint of one colour (build B's Mrn8.Xrna).
    /// </summary>
    public class Dxup : NxQk
    {
        public Dxup(NxAU color)
        {
            Color = color;
        }

        public override NxAU Color { get; set; }

        /// <summary>The transparent paint.</summary>
        public static Dxup VWuF() { return new Dxup(NxAU.Lmoe()); }

        public override bool wCxn() { return Color.smV5(); }

        public override bool IsTransparent { get { return Color.SmVc(); } }

        public override bool pCxt() { return Color.KmVU(); }

        public override bool uCxl() { return Color.kmV6(); }

        public override GxAR MCx1(SxqR shape, bool flag = false)
        {
            return new bxAi.MxAy(Color);
        }

        public override GxAR aCxG(Qxqy geometry)
        {
            // Made at alpha 255, so this path ignores the paint's own opacity.
            return new bxAi.MxAy(NxAU.Ym79(255, Color));
        }

        public override NxQk yCxE()
        {
            return new Dxup(Color);
        }

        public override void gCxy(double saturation)
        {
            // Replaces Color, so copies made before keep the old colour.
            Color = Color.nm7U(saturation);
        }

        /// <summary>
        /// Two paints are equal when their colours are equal, as GetHashCode uses only Color.
        /// </summary>
        public override bool Equals(object obj)
        {
            Dxup other = obj as Dxup;
            return other != null && Color == other.Color;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode();
        }

        public override double Evaluate(out NxQk result)
        {
            // The solid copy is forced to alpha 255; the opacity comes from the original colour.
            result = new Dxup(Color.WithAlpha(255));
            return Color.cmok();
        }
    }
}
