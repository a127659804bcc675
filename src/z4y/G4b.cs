namespace z4y
{
    using GnV;
    using PropertyPanels;
    using hVv;
    using oP8;
    using Qf6;
    using Wgh;
    using TwoWayCollections;
    using YgM;
    using wxDc;

    using Quaratia.Constants;
    using System;
    using Quaratia.Platform;
    using System.Collections.Generic;

    public class G4b : PropertiesEditor
    {
        /// <summary>
        /// Sets Visible on the item FindGridItem returns for each name in turn; an empty names array
        /// changes nothing.
        /// </summary>
        public override void SetItemsVisible(bool a, params PName[] names) { for (int k = 0; k < names.Length; k++) { var name = names[k]; FindGridItem(name, false, -1d).Visible = a; } }

        public readonly PName[] WidthAffectingPNames;

        protected bool IsStretched => StretchField;

        private readonly bool StretchField;

        protected readonly double FontSize;
        internal static readonly ValueTypes.ValuePair<string, string> NormalStateMap = new ValueTypes.ValuePair<string, string>(FxDB.bJku(139022), FxDB.bJku(56788));
        internal static readonly ValueTypes.ValuePair<string, string> HoverStateMap = new ValueTypes.ValuePair<string, string>(FxDB.bJku(139046), FxDB.bJku(56812));

        protected readonly ValueTypes.ValuePair<string, string>[] ControlStateMaps = new ValueTypes.ValuePair<string, string>[]
        {
            NormalStateMap,
            HoverStateMap,
            new ValueTypes.ValuePair<string, string>(FxDB.bJku(138044), FxDB.bJku(56840)),
            new ValueTypes.ValuePair<string, string>(FxDB.bJku(138070), FxDB.bJku(138104))
        };

        protected readonly ValueTypes.ValuePair<string, string>[] TextStateMaps = new ValueTypes.ValuePair<string, string>[]
        {
            new ValueTypes.ValuePair<string, string>(FxDB.bJku(80918), FxDB.bJku(37048)),
            new ValueTypes.ValuePair<string, string>(FxDB.bJku(138134), FxDB.bJku(37070)),
            new ValueTypes.ValuePair<string, string>(FxDB.bJku(80954), FxDB.bJku(37098))
        };

        protected G4b(ControlSize controlSize, bool variableWidth, bool stretch, double fontSize, double baseWidth)
            : base(controlSize, baseWidth)
        {
            // Lists every style property whose change can alter the control's width, so callers
            // can pick out the style groups that matter for sizing.
            WidthAffectingPNames = new[]
            {
                PName.BASE_STYLE,
                PName.FILL,
                PName.FONT_NAME,
                PName.TYPEFACE,
                PName.FONT_SIZE,
                PName.FORE_GROUND_FILL,
                PName.OPACITY,
                PName.BOLD,
                PName.ITALIC,
                PName.UNDERLINE,
                PName.BORDER_FILL,
                PName.BORDER_WIDTH,
                PName.LINE_PATTERN,
                PName.BORDER_VISIBILITY,
                PName.CORNER_RADIUS,
                PName.CORNER_VISIBILITY,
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
                PName.STRIKETHROUGH,
                PName.TEXT_BASELINE,
                PName.LETTER_CASE,
                PName.IMAGE_FILTER,
                PName.IMAGE,
                PName.IX_STYLES
            };

            // StretchField is assigned here, after the base constructor has run, so base-class
            // code that reads IsStretched during construction sees false.
            Grouped = variableWidth;
            StretchField = stretch;
            zsCZ(10d);
            FontSize = fontSize;
        }

        public G4b(double fontSize = 72d,
                    ControlSize controlSize = ControlSize.Regular,
                    bool variableWidth = true)
            :
                    this(controlSize, variableWidth, false, fontSize, 150d)
        {
            // The style groups are placed between two JnP instances, with SectionTitle added just before
            // the groups.
            AddControl(new JnP(), true);
            AddControl(SectionTitle, true);
            // Passes the whole width-affecting list, so the groups appear in the same order as
            // WidthAffectingPNames.
            AddControlRange(SelectStyleGroups(WidthAffectingPNames));
            AddControl(new JnP(), true);
        }
        private IEnumerable<GridItem> SelectStyleGroups(params PName[] pNames)
        {
            // Maps each name to a GridItem through kCsw, in the order given; an empty array yields an
            // empty sequence.
            return zgc.Select<PName, GridItem>(pNames, new igb<PName, GridItem>(kCsw));
        }

        /// <summary>
        /// The row for a property, which subclasses extend (gL8.dLa wires its rows' events here
        /// and adds the row when it is new). The base gives the row the editor holds for the name,
        /// or null when it holds none: the rows' titles are hidden strings whose build C ids are not
        /// known, so the base builds no new ones.
        /// </summary>
        protected virtual GridItem kCsw(PName name)
        {
            return FindGridItem(name, false, -1d);
        }

        /// <summary>
        /// Passes this control's FontSize to the item, so items from a G4b built with the default
        /// use 72.
        /// </summary>
        protected NumberItem CreateScaledItem(PName a, string x, bool displayNoneAsDefault = false) => new NumberItem(a, VV2.DT1g(x), displayNoneAsDefault, FontSize);
        protected BoolToggleItem CreateMappedItem(PName a, string b, string c) => new BoolToggleItem(a, b, c);
        protected BoolOverrideToggleItem CreateBoundItem(PName a, string b, string c) => new BoolOverrideToggleItem(a, b, c);
        public IEnumerable<Wire.ColorPickerWire> GetStyleItems()
        {
            return zgc.Select<ColorItem, Wire.ColorPickerWire>(zgc.ATu5<ColorItem>(GridItems), new igb<ColorItem, Wire.ColorPickerWire>(x => x.ColorControl));
        }
        protected ComboItem<T> CreateVisualItem<T>(PName a, string x, Func<global::TwoWayCollections.TwoWayDictionary<JnP, T>, QfZ> b, bool fixedWidth)
        {
            var dict = new global::TwoWayCollections.TwoWayDictionary<JnP, T>();
            var visual = b(dict);
            // A fixed-width visual gets 140 for both Width and the VskV call, so the two values
            // stay equal.
            if (fixedWidth)
            {
                visual.Width = 140d;
                visual.VskV(140d);
            }
            // The item is always given 72 here, whatever FontSize this control was built with.
            return new ComboItem<T>(
                           a,
                           VV2.DT1g(x),
                           visual,
                           dict,
                           72d,
                           IsStretched ? LayoutAlignment.Stretch : LayoutAlignment.Near
                       );
        }
    }
}
