namespace OUrW
{
    /// <summary>
    /// Build A's colour scheme of the user interface: the light (FUb5.lUbP) and dark (hUyR.kUyC)
    /// schemes fill every slot, the members below the slots are derived from them. Build C holds
    /// the same class as Themes.ColorTheme.
    /// </summary>
    public abstract class oUr0
    {
        public abstract KABK.fABu PrimaryBackgroundColor { get; }
        public abstract KABK.fABu PrimaryBorderColor { get; }
        public abstract KABK.fABu aL4d();
        public abstract KABK.fABu LL4m();
        public abstract KABK.fABu qL4B();
        public abstract KABK.fABu PrimaryTextColor { get; }
        public abstract KABK.fABu MediumTextColor { get; }
        public abstract KABK.fABu StrongContrastTextColor { get; }
        public abstract KABK.fABu DisabledTextColor { get; }
        public abstract KABK.fABu RL4w();
        public abstract KABK.fABu MediumUiColor { get; }
        public abstract KABK.fABu StrongContrastUiColor { get; }
        public abstract KABK.fABu SoftContrastUiColor { get; }
        public abstract KABK.fABu PrimaryUiAccentColor { get; }
        public abstract KABK.fABu ToolbarBackgroundColor { get; }
        public abstract KABK.fABu xL4f();
        public abstract KABK.fABu ToolbarAccountSeparatorColor { get; }
        public abstract KABK.fABu SL8F();
        public abstract KABK.fABu WL89();
        public abstract KABK.fABu BL8s();
        public abstract KABK.fABu IL8H();
        public abstract KABK.fABu PopupBorderColor { get; }
        public abstract KABK.fABu TabGroupSelectedTabColor { get; }
        public abstract KABK.fABu mL40();
        public abstract KABK.fABu SL4W();
        public abstract KABK.fABu pL4X();
        public abstract KABK.fABu xL4Z();
        public abstract KABK.fABu IL4e();
        public abstract KABK.fABu lL4K();
        public abstract KABK.fABu HighlightColor { get; }
        public abstract KABK.fABu GroupHighlightColor { get; }
        public abstract KABK.fABu PanelUIColor { get; }
        public abstract KABK.fABu iL8B();
        public abstract KABK.fABu oL8Y();
        public abstract KABK.fABu ToolboxBorderColor { get; }
        public abstract KABK.fABu aL4a();
        public abstract KABK.fABu ButtonBorderColor { get; }
        public abstract KABK.fABu ButtonMouseOverBorderColor { get; }
        public abstract KABK.fABu GL42();
        public abstract KABK.fABu TextBoxDisabledColor { get; }
        public abstract KABK.fABu DL4k();
        public abstract KABK.fABu HL47();
        public abstract KABK.fABu TextBoxActiveBackgroundColor { get; }
        public abstract KABK.fABu TextBoxEditBackgroundColor { get; }
        public abstract KABK.fABu LL4R();
        public abstract KABK.fABu hL46();
        public abstract KABK.fABu TextBoxHintColor { get; }
        public abstract KABK.fABu TextBoxTextColor { get; }
        public abstract KABK.fABu LL4z();
        public abstract KABK.fABu tL8x();
        public abstract KABK.fABu hL8C();
        public abstract KABK.fABu jL86();
        public abstract KABK.fABu bL8P();
        public abstract KABK.fABu gL8D();
        public abstract KABK.fABu lL8R();
        public abstract KABK.fABu YL85();
        public abstract KABK.fABu JL84();
        public abstract KABK.fABu AnnotationChunkBackColor { get; }
        public abstract KABK.fABu AnnotationLabelTextColor { get; }
        public abstract KABK.fABu AnnotationSelectListTextColor { get; }
        public abstract KABK.fABu eL8c();
        public abstract KABK.fABu eL8V();
        public abstract KABK.fABu sL8I();
        public abstract KABK.fABu HL8y();
        public abstract KABK.fABu LL81();
        public abstract KABK.fABu PL8U();
        public abstract KABK.fABu EL8O();
        public abstract KABK.fABu BL8Z();
        public abstract KABK.fABu TL8S();
        public abstract KABK.fABu IxToolboxBackColor { get; }
        public abstract KABK.fABu VL8K();
        public abstract KABK.fABu fL8l();
        public abstract KABK.fABu qL8a();
        public abstract KABK.fABu IxTreeNodeTextColor { get; }
        public abstract KABK.fABu oL87();
        public abstract KABK.fABu ContrastBackgroundColor { get; }
        public abstract KABK.fABu HL4J();
        protected abstract KABK.fABu wL8z();
        public abstract KABK.fABu WelcomeScreenLeftBackgroundColor { get; }
        public abstract KABK.fABu WelcomeScreenBackgroundColor { get; }
        public abstract KABK.fABu WelcomeScreenRightColumnSeparatorColor { get; }
        public abstract KABK.fABu WelcomeStrongContrastTextColor { get; }
        public abstract KABK.fABu eL8T();
        public abstract KABK.fABu yL8j();
        public abstract KABK.fABu CL8b();
        public abstract KABK.fABu SelectListInfoSectionBackColor { get; }
        public abstract KABK.fABu TL83();
        public abstract KABK.fABu ML8G();
        public abstract KABK.fABu RL8w();
        public abstract KABK.fABu DL8d();
        public abstract KABK.fABu DataGridRowAltColor { get; }
        public abstract KABK.fABu KL8o();
        public abstract KABK.fABu DataGridBackgroundColor { get; }
        public abstract KABK.fABu DataGridRowColor { get; }
        public abstract KABK.fABu DataGridHeaderMouseOverColor { get; }
        public abstract KABK.fABu FloatingEditorContainerMouseOverColor { get; }
        public abstract KABK.fABu CL8E();
        public abstract KABK.fABu VL8W();
        public abstract KABK.fABu oL8X();
        public abstract KABK.fABu DataGridFullHighlightColor { get; }
        public abstract KABK.fABu DataGridPartialHighlightColor { get; }
        public abstract KABK.fABu DataGridHighlightColor { get; }
        public abstract KABK.fABu lL8Q();

        public KABK.fABu WarningColor => KABK.fABu.OABP(4294913839u);
        /// <summary>The selection colour, the same in every scheme (build C: SelectionColor).</summary>
        public KABK.fABu HUcs() => KABK.fABu.Selection;
        /// <summary>Text of disabled tree nodes (build C: NodeTextDisabledColor).</summary>
        public KABK.fABu HUgI() => KABK.fABu.OABP(4281545523u);

        /// <summary>The colour this scheme draws in place of color (xLJx), or color itself.</summary>
        public KABK.fABu HUrZ(KABK.fABu color)
        {
            KABK.fABu resolved;
            return xLJx().TryGetValue(color, out resolved) ? resolved : color;
        }

        /// <summary>
        /// The disabled look of a colour: 70% of the way to the scheme's lighten target (wL8z).
        /// </summary>
        public KABK.fABu DUrS(KABK.fABu color)
        {
            return color.hAYq(wL8z(), 0.7);
        }
        /// <summary>Outline of widgets and slider tracks (build C: SelectionBorderColor).</summary>
        public KABK.fABu qUNQ() => HUcs();
        /// <summary>Background of an unselected outline row (build C: FootnoteBackgroundColor).</summary>
        public KABK.fABu XUcz() => SoftContrastUiColor;
        /// <summary>Hover background of a link button (build C: GridColor).</summary>
        public KABK.fABu XUcN() => KABK.fABu.kAtp();
        /// <summary>Colour of icons (build C: IconColor).</summary>
        public KABK.fABu BUgJ() => StrongContrastUiColor;
        /// <summary>Colour of icons of a disabled control (build C: IconUnfocusedColor).</summary>
        public KABK.fABu VUNN() => SoftContrastUiColor;
        public KABK.fABu IconSelectedColor => PrimaryUiAccentColor;
        public KABK.fABu LinkMouseoverColor => PrimaryUiAccentColor;
        public KABK.fABu NodeTextColor => PrimaryTextColor;
        public KABK.fABu SecondaryButtonTextColor => PrimaryUiAccentColor;
        /// <summary>The accent of the current scheme, whichever scheme this is.</summary>
        public KABK.fABu ButtonGroupSelectedColor => gUig.yUir.zUBD().PrimaryUiAccentColor;
        public KABK.fABu RichTextBoxBackgroundColor => KABK.fABu.jAt1();
        public KABK.fABu ExtTextColor => KABK.fABu.jAt1();
        public KABK.fABu DefaultTextColor => KABK.fABu.Charcoal;
        public KABK.fABu DefaultTextBoxActiveBackgroundColor => KABK.fABu.jAt1();
        public KABK.fABu TRANSPARENT_COLOR => KABK.fABu.kAY5();
        public KABK.fABu TourPopUpHeader => KABK.fABu.rAdV();
        public KABK.fABu TourPopUpBodyColor => KABK.fABu.OABP(4293980657u);

        /// <summary>Colours this scheme draws in place of others; none by default.</summary>
        protected virtual System.Collections.Generic.Dictionary<KABK.fABu, KABK.fABu> xLJx()
        {
            return new System.Collections.Generic.Dictionary<KABK.fABu, KABK.fABu>();
        }

        /// <summary>Palette colours replaced when drawn: by default the greys and the text colour.</summary>
        public virtual VVJB.cVJj<KABK.fABu, KABK.fABu> TLJr()
        {
            VVJB.cVJj<KABK.fABu, KABK.fABu> replacements = new VVJB.cVJj<KABK.fABu, KABK.fABu>();
            replacements.Add(KABK.fABu.IAdg(), KABK.fABu.rAd9());
            replacements.Add(KABK.fABu.YAdx(), KABK.fABu.rAd9());
            replacements.Add(KABK.fABu.Charcoal, KABK.fABu.rAd9());
            return replacements;
        }


        private readonly System.Collections.Generic.Dictionary<string, KABK.fABu> colorsByName = new System.Collections.Generic.Dictionary<string, KABK.fABu>();

        /// <summary>
        /// The colour of this scheme named by one of its colour properties (a style key). An
        /// empty name or a name no property has gives the transparent colour; found colours are
        /// cached per name.
        /// </summary>
        public KABK.fABu zUru(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return TRANSPARENT_COLOR;
            }
            KABK.fABu color;
            if (colorsByName.TryGetValue(name, out color))
            {
                return color;
            }
            System.Reflection.PropertyInfo property = GetType().GetProperty(name);
            if (property == null || property.PropertyType != typeof(KABK.fABu))
            {
                return TRANSPARENT_COLOR;
            }
            color = (KABK.fABu)property.GetValue(this, null);
            colorsByName.Add(name, color);
            return color;
        }

        protected oUr0()
        {
        }
    }
}
