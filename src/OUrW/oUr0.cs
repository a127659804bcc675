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
        /// <summary>Hover fill of a push button (build C: ButtonMouseoverColor, ButtonHoverBackgroundColor).</summary>
        public KABK.fABu ButtonMouseoverColor => DL4k();
        /// <summary>Fill of an extended panel button (build C: PanelBackColor).</summary>
        public KABK.fABu UUNh() => PanelUIColor;
        /// <summary>Welcome-screen links (build C: tvGS, the LinkColor accent; B's qqks).</summary>
        public KABK.fABu bUgK() => PrimaryUiAccentColor;
        /// <summary>Outline of a disabled control (build C: InactiveColor).</summary>
        public KABK.fABu VUgg() => KABK.fABu.nAwY();
        /// <summary>Default outline of a bordered button (build C: PanelBorderDarkColor).</summary>
        public KABK.fABu VUgp() => KABK.fABu.YAdx();
        /// <summary>Stroke and fill of a disabled checkbox (build C: CheckBoxDisabledColor).</summary>
        public KABK.fABu DUNA() => SoftContrastUiColor;
        /// <summary>Stroke and fill of a checked or hovered checkbox (build C: CheckBoxCheckedColor).</summary>
        public KABK.fABu eUNy() => PrimaryUiAccentColor;
        /// <summary>Stroke of an idle checkbox (build C: CheckBoxBorderColor).</summary>
        public KABK.fABu yUNU() => StrongContrastUiColor;
        /// <summary>Fill of the modal overlay box (build C: ModalOverlayColor).</summary>
        public KABK.fABu fUNG() => SoftContrastUiColor.WithAlpha(215);
        /// <summary>Colour of a highlighted tree-node arrow (build C: NodeIconColor).</summary>
        public KABK.fABu nUNV() => PrimaryTextColor;
        /// <summary>Text of a selected tree node being edited (build C: NodeTextEditingColor).</summary>
        public KABK.fABu JUg1() => MediumTextColor;
        /// <summary>Text of a selected tree node (build C: NodeTextSelectedColor).</summary>
        public KABK.fABu yUgO() => KABK.fABu.GAti();
        /// <summary>Colour of a selected edit mark (readable build: SelectedUiColor).</summary>
        public KABK.fABu PUNe() => PrimaryUiAccentColor;
        /// <summary>Icon fill in dark mode.</summary>
        public KABK.fABu OUrP() => PrimaryBackgroundColor;
        /// <summary>Fill of dynamic-panel items, the same in every scheme (build C: DynamicPanelColor).</summary>
        public static KABK.fABu GUNC() => KABK.fABu.OABP(4288404479u);
        /// <summary>Colour of hotspots and hidden layers (build C: HotspotColor).</summary>
        public KABK.fABu vUNZ() => KABK.fABu.OABP(4290969142u);
        /// <summary>Bar of a docked popup panel (build C: LinkSelectedColor).</summary>
        public KABK.fABu YUrp() => HUcs();
        /// <summary>Fill of a primary (OK) button (build C: PrimaryButtonColor).</summary>
        public KABK.fABu VUgd() => PrimaryUiAccentColor;
        /// <summary>Hovered primary button, 10% darker (build C: PrimaryButtonPressedColor).</summary>
        public KABK.fABu oUge() => VUgd().hAYq(KABK.fABu.Black, 0.1);
        /// <summary>Disabled primary button (build C: PrimaryButtonDisabledColor).</summary>
        public KABK.fABu nUgv() => DUrS(VUgd());
        /// <summary>Fill of a confirm (alternative OK) button (build C: ConfirmButtonColor).</summary>
        public KABK.fABu BUgF() => KABK.fABu.OABP(4294508666u);
        /// <summary>Hovered confirm button, 10% darker (build C: ConfirmButtonPressedColor).</summary>
        public KABK.fABu fUgB() => BUgF().hAYq(KABK.fABu.Black, 0.1);
        /// <summary>Disabled confirm button.</summary>
        public KABK.fABu eUgb() => DUrS(BUgF());
        /// <summary>Fill of the tour's next button (build C: TourPopUpHeader).</summary>
        public KABK.fABu aUg3() => TourPopUpHeader;
        /// <summary>Hovered tour button, 10% darker.</summary>
        public KABK.fABu hUgE() => TourPopUpHeader.hAYq(KABK.fABu.Black, 0.1);
        /// <summary>Text of a primary button (build C: PrimaryButtonTextColor).</summary>
        public KABK.fABu uUgh() => KABK.fABu.jAt1();
        /// <summary>Text of a disabled primary button (build C: PrimaryButtonDisabledTextColor).</summary>
        public KABK.fABu tUgQ() => DUrS(uUgh());
        /// <summary>Outline of references to masters (build C: MasterColor).</summary>
        public KABK.fABu tUcj() => KABK.fABu.OABP(4279536536u);
        /// <summary>Outline of a secondary (outline-only) button (build C: SecondaryButtonBorderColor).</summary>
        public KABK.fABu uUVq() => PrimaryUiAccentColor;
        /// <summary>Hovered secondary button outline, 10% darker.</summary>
        public KABK.fABu kUVA() => uUVq().hAYq(KABK.fABu.Black, 0.1);
        /// <summary>Disabled secondary button outline (build C: SecondaryButtonDisabledBorderColor).</summary>
        public KABK.fABu MUVU() => DUrS(uUVq());
        /// <summary>Track of a progress bar (build C: ProgressBarBackgroundColor).</summary>
        public KABK.fABu IUNw() => MediumUiColor;
        /// <summary>Bar of a progress bar (build C: ProgressBarColor).</summary>
        public KABK.fABu bUNd() => KABK.fABu.EAtZ();
        /// <summary>Border and text of a disabled cancel button (build C: DisabledBorderColor).</summary>
        public KABK.fABu HUgS() => KABK.fABu.OABP(4284732736u);
        /// <summary>
        /// Text colour that reads on background (build C: GetContrastingTextColor): a transparent
        /// background takes the current scheme's, unless ignoreCurrentTheme; else a dark
        /// background takes the dark scheme's and a light one the light scheme's.
        /// </summary>
        public static KABK.fABu GUrl(KABK.fABu background, bool ignoreCurrentTheme) => ContrastScheme(background, ignoreCurrentTheme).CL8b();
        /// <summary>Surface colour that sets off background, chosen as in GUrl (build C: GetContrastingSurfaceColor).</summary>
        public static KABK.fABu oUra(KABK.fABu background, bool ignoreCurrentTheme) => ContrastScheme(background, ignoreCurrentTheme).yL8j();

        private static oUr0 ContrastScheme(KABK.fABu background, bool ignoreCurrentTheme)
        {
            if (!ignoreCurrentTheme && background.VAd2())
            {
                return gUig.yUir.zUBD();
            }
            // Dark when its perceived brightness is below one half.
            bool dark = 1.0 - (0.299 * background.R + 0.587 * background.NAYn() + 0.114 * background.B) / 255.0 > 0.5;
            return dark ? (oUr0)gUig.yUir.Current.eUGp : gUig.yUir.Current.gUG2;
        }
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
