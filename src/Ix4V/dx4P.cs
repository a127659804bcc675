using Quaratia.Constants;
using Quaratia.Platform.Win32.Direct2d.Text;
using Shared.Numerics;
using txLv;

namespace Ix4V
{
    /// <summary>
    /// Tests and removal of the single flags of a DxTextProps value, and the text properties made
    /// from a font or a text style (build C; build A's rqd1.DxTextPropsExtensions). Each test
    /// looks at one bit, so other bits in the value do not change its result.
    /// </summary>
    public static class dx4P
    {
        /// <summary>
        /// True when no bit of All is set, even if bits outside All are present.
        /// </summary>
        public static bool None(this DxTextProps props)
        {
            return (props & DxTextProps.All) == 0;
        }

        /// <summary>
        /// Whether the font family name is set.
        /// </summary>
        public static bool qBIu(this DxTextProps props)
        {
            return (props & DxTextProps.FontFamilyName) != 0;
        }

        public static bool FontSize(this DxTextProps props)
        {
            return (props & DxTextProps.FontSize) != 0;
        }

        public static bool FontWeight(this DxTextProps props)
        {
            return (props & DxTextProps.FontWeight) != 0;
        }

        public static bool FontStretch(this DxTextProps props)
        {
            return (props & DxTextProps.FontStretch) != 0;
        }

        public static bool FontStyle(this DxTextProps props)
        {
            return (props & DxTextProps.FontStyle) != 0;
        }

        public static bool Color(this DxTextProps props)
        {
            return (props & DxTextProps.Color) != 0;
        }

        public static bool Hyperlink(this DxTextProps props)
        {
            return (props & DxTextProps.Hyperlink) != 0;
        }

        /// <summary>
        /// Whether underlining is set.
        /// </summary>
        public static bool HBIq(this DxTextProps props)
        {
            return (props & DxTextProps.HasUnderline) != 0;
        }

        /// <summary>
        /// Whether striking through is set.
        /// </summary>
        public static bool HBI4(this DxTextProps props)
        {
            return (props & DxTextProps.HasStrikethrough) != 0;
        }

        public static bool CharacterSpacing(this DxTextProps props)
        {
            return (props & DxTextProps.CharacterSpacing) != 0;
        }

        public static bool HorizontalAlignment(this DxTextProps props)
        {
            return (props & DxTextProps.HorizontalAlignment) != 0;
        }

        public static bool LineSpacing(this DxTextProps props)
        {
            return (props & DxTextProps.LineSpacing) != 0;
        }

        public static bool ListInfo(this DxTextProps props)
        {
            return (props & DxTextProps.ListInfo) != 0;
        }

        public static bool TextBaseline(this DxTextProps props)
        {
            return (props & DxTextProps.TextBaseline) != 0;
        }

        /// <summary>
        /// The value without the flag of the font family name; every other bit is kept.
        /// </summary>
        public static DxTextProps vBIO(this DxTextProps props)
        {
            return props & ~DxTextProps.FontFamilyName;
        }

        /// <summary>
        /// The value without the flag of the font size; every other bit is kept.
        /// </summary>
        public static DxTextProps IBIR(this DxTextProps props)
        {
            return props & ~DxTextProps.FontSize;
        }

        /// <summary>
        /// The value without the flag of the font weight; every other bit is kept.
        /// </summary>
        public static DxTextProps xBIx(this DxTextProps props)
        {
            return props & ~DxTextProps.FontWeight;
        }

        /// <summary>
        /// The value without the flag of the font stretch; every other bit is kept.
        /// </summary>
        public static DxTextProps VBIa(this DxTextProps props)
        {
            return props & ~DxTextProps.FontStretch;
        }

        /// <summary>
        /// The value without the flag of the font style; every other bit is kept.
        /// </summary>
        public static DxTextProps RBIi(this DxTextProps props)
        {
            return props & ~DxTextProps.FontStyle;
        }

        /// <summary>
        /// The value without the flag of the colour; every other bit is kept.
        /// </summary>
        public static DxTextProps FBIg(this DxTextProps props)
        {
            return props & ~DxTextProps.Color;
        }

        /// <summary>
        /// The value without the flag of the hyperlink; every other bit is kept.
        /// </summary>
        public static DxTextProps sBIP(this DxTextProps props)
        {
            return props & ~DxTextProps.Hyperlink;
        }

        /// <summary>
        /// The value without the flag of underlining; every other bit is kept.
        /// </summary>
        public static DxTextProps GBIk(this DxTextProps props)
        {
            return props & ~DxTextProps.HasUnderline;
        }

        /// <summary>
        /// The value without the flag of striking through; every other bit is kept.
        /// </summary>
        public static DxTextProps ABI3(this DxTextProps props)
        {
            return props & ~DxTextProps.HasStrikethrough;
        }

        /// <summary>
        /// The value without the flag of the character spacing; every other bit is kept.
        /// </summary>
        public static DxTextProps iBI1(this DxTextProps props)
        {
            return props & ~DxTextProps.CharacterSpacing;
        }

        /// <summary>
        /// The value without the flag of the baseline; every other bit is kept.
        /// </summary>
        public static DxTextProps vBIK(this DxTextProps props)
        {
            return props & ~DxTextProps.TextBaseline;
        }

        /// <summary>
        /// The value without the flag of the line spacing; every other bit is kept.
        /// </summary>
        public static DxTextProps cBIQ(this DxTextProps props)
        {
            return props & ~DxTextProps.LineSpacing;
        }

        /// <summary>
        /// The value without the flag of the horizontal alignment; every other bit is kept.
        /// </summary>
        public static DxTextProps YBIE(this DxTextProps props)
        {
            return props & ~DxTextProps.HorizontalAlignment;
        }

        /// <summary>
        /// The value without the flag of the list settings; every other bit is kept.
        /// </summary>
        public static DxTextProps cBIG(this DxTextProps props)
        {
            return props & ~DxTextProps.ListInfo;
        }

        /// <summary>
        /// Copies family, size, weight, style, stretch and underline of the font unconditionally
        /// and tags the result with the Font flags.
        /// </summary>
        public static lx4J.Ax4k FromFont(this pxAF.gxAJ font)
        {
            Qx4N.TextStyle format = new Qx4N.TextStyle();
            format.SetFontFamily(font.Family);
            format.FontSize = font.gm5r().PointsToPixels();
            format.FontWeight = (SharpDX.DirectWrite.FontWeight)font.Weight;
            format.FontStyle = font.Style.RBx4();
            format.FontStretch = (SharpDX.DirectWrite.FontStretch)font.Stretch;
            format.SetUnderline(font.Underline);
            return (format, DxTextProps.Font);
        }

        /// <summary>
        /// A property is written to the format, and its flag added, only when the style overrides
        /// it with a determinate value, so the flags record exactly which fields were set. A style
        /// that sets nothing gives an empty format with DxTextProps.None.
        /// </summary>
        public static lx4J.Ax4k iBIl(this object a)
        {
            HxxX.lxxp style = (HxxX.lxxp)a;
            Qx4N.TextStyle format = new Qx4N.TextStyle();
            DxTextProps props = DxTextProps.None;
            if (IsSet(style[PName.FONT_NAME]))
            {
                props = props | DxTextProps.FontFamilyName;
                format.SetFontFamily((string)style[PName.FONT_NAME].LCyV());
            }
            if (IsSet(style[PName.FONT_SIZE]))
            {
                props = props | DxTextProps.FontSize;
                format.FontSize = ((double)style[PName.FONT_SIZE].LCyV()).PointsToPixels();
            }
            if (IsSet(style[PName.FONT_WEIGHT]))
            {
                props = props | DxTextProps.FontWeight;
                format.FontWeight = (SharpDX.DirectWrite.FontWeight)(int)style[PName.FONT_WEIGHT].LCyV();
            }
            if (IsSet(style[PName.FONT_STYLE]))
            {
                props = props | DxTextProps.FontStyle;
                format.FontStyle = ((Quaratia.Platform.AxFontStyle)style[PName.FONT_STYLE].LCyV()).RBx4();
            }
            if (IsSet(style[PName.FONT_STRETCH]))
            {
                props = props | DxTextProps.FontStretch;
                format.FontStretch = (SharpDX.DirectWrite.FontStretch)(int)style[PName.FONT_STRETCH].LCyV();
            }
            if (IsSet(style[PName.UNDERLINE]))
            {
                props = props | DxTextProps.HasUnderline;
                format.SetUnderline((bool)style[PName.UNDERLINE].LCyV());
            }
            if (IsSet(style[PName.FORE_GROUND_FILL]))
            {
                props = props | DxTextProps.Color;
                // Only the colour of the stored fill is copied.
                format.Color = ((GxQJ.NxQk)style[PName.FORE_GROUND_FILL].LCyV()).Color;
            }
            if (IsSet(style[PName.HORIZONTAL_ALIGNMENT]))
            {
                props = props | DxTextProps.HorizontalAlignment;
                format.HorizontalAlignment = ((Quaratia.Platform.AxStringAlignment)style[PName.HORIZONTAL_ALIGNMENT].LCyV()).gBxR();
            }
            if (IsSet(style[PName.LINE_SPACING]))
            {
                props = props | DxTextProps.LineSpacing;
                format.LineSpacing = ((double)style[PName.LINE_SPACING].LCyV()).PointsToPixels();
            }
            if (IsSet(style[PName.CHARACTER_SPACING]))
            {
                props = props | DxTextProps.CharacterSpacing;
                format.CharacterSpacing = ((double)style[PName.CHARACTER_SPACING].LCyV()).PointsToPixels();
            }
            if (IsSet(style[PName.STRIKETHROUGH]))
            {
                props = props | DxTextProps.HasStrikethrough;
                format.SetStrikethrough((bool)style[PName.STRIKETHROUGH].LCyV());
            }
            if (IsSet(style[PName.BULLETED_LIST]))
            {
                props = props | DxTextProps.ListInfo;
                format.ListInfo = (global::TextLists.TextListStyle)style[PName.BULLETED_LIST].LCyV();
            }
            if (IsSet(style[PName.TEXT_BASELINE]))
            {
                props = props | DxTextProps.TextBaseline;
                format.TextBaseline = (Quaratia.Platform.Baseline)style[PName.TEXT_BASELINE].LCyV();
            }
            return (format, props);
        }

        /// <summary>
        /// Whether the style overrides the property with a determinate value.
        /// </summary>
        private static bool IsSet(dxd7.PropertyValue prop)
        {
            return prop != null && prop.EffectiveOverride;
        }
    }
}
