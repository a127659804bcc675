/*
 * Defines TextEffect, a COM object carrying color, hyperlink and vertical placement that the
 * renderer receives as a DirectWrite drawing effect. It also adds extensions that read an effect's
 * color or wrap a color in a new effect.
 */
using SharpDX;
using nx4v;

namespace Px49
{
    public class TextEffect : ComObject
    {
        private nxAg.NxAU color;
        public nxAg.NxAU Color { get => color; set => color = value; }

        private object hyperlink;
        public object Hyperlink { get => hyperlink; set => hyperlink = value; }

        public float VerticalShift;
        public float BaselineOffset;

        public TextEffect Copy()
        {
            // Shallow copy: Hyperlink still refers to the same object.
            var copy = new TextEffect();
            copy.Hyperlink = Hyperlink;
            copy.VerticalShift = VerticalShift; copy.BaselineOffset = BaselineOffset;
            copy.Color = Color;
            return copy;
        }
    }
}

namespace nx4v
{
    public static class TextEffectExtensions
    {
        public static nxAg.NxAU GetColor(this object argBrush) =>
            GetColorOrBlack((Px49.TextEffect)argBrush);
        public static nxAg.NxAU GetColorOrBlack(this object arg)
        {
            // Null yields Black; a non-null argument that is not a TextEffect throws on the cast.
            if (arg == null) return nxAg.NxAU.Black;
            return ((Px49.TextEffect)arg).Color;
        }
        /// <summary>
        /// VerticalShift and BaselineOffset stay 0.
        /// </summary>
        public static Px49.TextEffect ToTextEffect(this nxAg.NxAU arg, object Hyperlink = null) =>
            new Px49.TextEffect() { Color = arg, Hyperlink = Hyperlink };
    }
}
