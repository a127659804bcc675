/*
 * Horizontal and vertical alignment pair, stored as a value type.
 */
namespace Quaratia.Axvg.Graphics
{
    public struct Alignment
    {

        public HorizontalAlignment Horizontal { readonly get; set; }

        public VerticalAlignment Vertical { readonly get; set; }
    }
}
