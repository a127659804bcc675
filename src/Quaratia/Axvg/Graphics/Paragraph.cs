/*
 * Groups a run of inline items with their horizontal alignment, line spacing and list settings,
 * each a plain settable property.
 */
namespace Quaratia.Axvg.Graphics {
    public class Paragraph {
        private Inline[] inlines = default;
        private StringHorizontalAlignment horizontalAlignment = default;
        private double lineSpacing = default;
        private TextListInfo textListInfo = default;

        public Inline[] Inlines {
            get => inlines;
            set { inlines = value; }
        }

        public StringHorizontalAlignment HorizontalAlignment {
            get => horizontalAlignment;
            set { horizontalAlignment = value; }
        }

        /// <summary>
        /// Line spacing starts at zero and is stored as given, with no range check.
        /// </summary>
        public double LineSpacing {
            get => lineSpacing;
            set { lineSpacing = value; }
        }

        public TextListInfo TextListInfo {
            get => textListInfo;
            set { textListInfo = value; }
        }
    }
}
