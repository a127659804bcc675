/*
 * Base for inline items, holding only their kind as a settable property.
 */
namespace Quaratia.Axvg.Graphics {
    public class Inline {
        private InlineType type = default;

        public InlineType Type {
            get => type;
            set { type = value; }
        }
    }
}
