/*
 * Converts between a GlyphRunE and its color. Reading a color back returns Black for a null
 * effect. Wrapping a color and an optional link produces a new effect with Shift and OffsetX left
 * at zero.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.Mathematics.Interop;
using SharpDX.Multimedia;
using RrEc;
using Color = XrKJ.WrKo;

namespace trEF
{
    public static class GlyphRunEffectExtensions
    {
        public static Color GetEffectColor(this object effect)
        {
            return ForBrush((GlyphRunE)effect);
        }
        /// <summary>
        /// A null argument gives Black. Any other argument must be a GlyphRunE, or the cast throws.
        /// </summary>
        public static Color ForBrush(this object color)
        {
            Color c;
            if (color == null)
                c = Color.Black;
            else            
                c = ((GlyphRunE)color).Color;                        
            return c;
        }
        public static GlyphRunE ForEffect(this Color color, object link = null)
        {
            var eff = new GlyphRunE();
            eff.Color = color;
            eff.Hyperlink = link;
            return eff;
        }

    }
}
