/*
 * Holds per-run text styling for the renderer: a color, a hyperlink object, and two vertical
 * offsets that are added to the baseline. It can also be duplicated.
 */
namespace TextEffects
{
    using KABK;
    using SharpDX;

    public class TextDrawingEffect : ComObject
    {
        /// <summary>
        /// Copies each member; the Hyperlink object itself is shared by the original and the copy.
        /// </summary>
        public TextDrawingEffect Copy()
        {
            return new TextDrawingEffect
            {
                Hyperlink = this.Hyperlink,
                VerticalOffset = this.VerticalOffset,
                BaselineShift = this.BaselineShift,
                Color = this.Color
            };
        }

        // Properties
        public fABu Color { get; set; }

        public object Hyperlink { get; set; }

        // Fields
        public float VerticalOffset;
        public float BaselineShift;
    }
}
