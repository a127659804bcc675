/*
 * Holds one text range's drawing effect: a color, an optional hyperlink object and two float
 * offsets. It derives from ComObject so DirectWrite can carry it as a client drawing effect.
 */
using SharpDX;
using SharpDX.Mathematics.Interop;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using Color = XrKJ.WrKo;

namespace RrEc
{
    public class GlyphRunE : ComObject
    {
        private Color _Color;

        public float OffsetX;
        public float Shift;

        public Color Color { get { return _Color; } set { _Color = value; } }

        private object _Hyperlink;

        public object Hyperlink { get { return _Hyperlink; } set { _Hyperlink = value; } }

        /// <summary>
        /// Builds a new effect with the same four values. The hyperlink reference is shared, not
        /// cloned.
        /// </summary>
        public GlyphRunE Copy()
        {
            var eff = new GlyphRunE();
            eff.Hyperlink = Hyperlink;
            eff.OffsetX = OffsetX;
            eff.Shift = Shift;
            eff.Color = Color;
            return eff;
        }

    }
}
