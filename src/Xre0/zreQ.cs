using System;
using Err8;
using Quaratia.Constants;

namespace Xre0
{
    /// <summary>
    /// Build B's style sheet of a document (build A's vAUD.LAU7, the readable
    /// MelsaVan.Implementation.Styles.StyleStore): the widget styles of the document with its
    /// default style, and the default values that styles and style settings start from. Only
    /// the part that its callers have needed so far is here.
    /// </summary>
    public class zreQ : trea.jreB<rrra>
    {
        /// <summary>The id that stands for no style: a base style of this id is none, and it maps to the default style.</summary>
        public static readonly Guid snyN = Guid.Empty;

        /// <summary>The default border: grey (121, 121, 121).</summary>
        public static readonly GrVi.drVX TnJg = new Mrn8.Xrna(XrKJ.WrKo.FromRgb(121, 121, 121));

        /// <summary>The default fill of items.</summary>
        public static readonly GrVi.drVX JnJq = Mrn8.Xrna.TcEr();

        /// <summary>The default shadows, all off: outer, inner and text.</summary>
        public static readonly VrxX.brxf ynJY = new VrxX.brxf(false, 5d, 5d, 5d, 0d, XrKJ.WrKo.FromArgb(89, 0, 0, 0));

        public static readonly VrxX.brxf snJn = new VrxX.brxf(false, 0d, 5d, 5d, 0d, XrKJ.WrKo.FromArgb(89, 0, 0, 0));

        public static readonly VrxX.brxf YnJc = new VrxX.brxf(false, 1d, 1d, 5d, 0d, XrKJ.WrKo.FromArgb(165, 0, 0, 0));

        /// <summary>The neutral image filter: no hue turn, saturation and contrast 1.</summary>
        public static readonly OrVn.SrVx KnJI = new OrVn.SrVx();

        /// <summary>The settings the styles of a style sheet hold (build A's VOPp.oOP2.KO52).</summary>
        private static readonly BGc.IGt<PName> StyleProps = new BGc.IGt<PName>
        {
            PName.FONT_NAME,
            PName.FONT_WEIGHT,
            PName.FONT_STYLE,
            PName.FONT_STRETCH,
            PName.FONT_SIZE,
            PName.BOLD,
            PName.ITALIC,
            PName.UNDERLINE,
            PName.FORE_GROUND_FILL,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,
            PName.BORDER_VISIBILITY,
            PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY,
            PName.FILL,
            PName.OPACITY,
            PName.OUTER_SHADOW,
            PName.INNER_SHADOW,
            PName.TEXT_SHADOW,
            PName.HORIZONTAL_ALIGNMENT,
            PName.VERTICAL_ALIGNMENT,
            PName.PADDING_LEFT,
            PName.PADDING_TOP,
            PName.PADDING_RIGHT,
            PName.PADDING_BOTTOM,
            PName.LINE_SPACING,
            PName.CHARACTER_SPACING,
            PName.TEXT_BASELINE,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH,
            PName.IMAGE,
            PName.IMAGE_FILTER
        };

        public static BGc.IGt<PName> ynyD()
        {
            return StyleProps;
        }

        /// <summary>A new style sheet of the document.</summary>
        public zreQ(SzW.rz2 a) : base(a)
        {
        }

        /// <summary>A stored style sheet being loaded.</summary>
        public zreQ(SzW.rz2 a, Guid b) : base(a, b)
        {
        }

        /// <summary>The id the loader matches this type by (see u99.I9R).</summary>
        public override string TypeName
        {
            get { return fraD.xraI.qESJ(296808); }
        }

        /// <summary>
        /// A new local default style of the document, named after its template (after the
        /// default style without one), holding the style sheet's settings without overriding any.
        /// </summary>
        public override rrra qF5o(rrra template = null)
        {
            rrra source = template ?? DefaultStyle;
            rrra style = new rrra(TngZ(), source != null ? source.Name : null, true);
            style.Overrides = false;
            style.Hnnj(ynyD());
            return style;
        }
    }
}
