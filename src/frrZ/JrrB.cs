using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;

namespace frrZ
{
    /// <summary>
    /// Build B's style of a run of text (build A's iO8F.FilledTextStyle): a widget style that
    /// holds only the text settings; its default aligns text near.
    /// </summary>
    public class JrrB : Err8.rrra
    {
        /// <summary>The settings a text style holds.</summary>
        public static readonly List<PName> SupportedProperties = new List<PName>
        {
            PName.FONT_NAME, PName.FONT_SIZE, PName.FONT_WEIGHT, PName.FONT_STYLE, PName.FONT_STRETCH,
            PName.UNDERLINE, PName.FORE_GROUND_FILL, PName.HORIZONTAL_ALIGNMENT, PName.LINE_SPACING,
            PName.BULLETED_LIST, PName.CHARACTER_SPACING, PName.TEXT_BASELINE, PName.LETTER_CASE,
            PName.STRIKETHROUGH
        };

        private static readonly Dictionary<PName, object> DefaultProperties = new Dictionary<PName, object>
        {
            { PName.HORIZONTAL_ALIGNMENT, AxStringAlignment.Near }
        };

        public static readonly JrrB Default = new JrrB("default", true);

        public JrrB(string name, bool isDefault = false)
            : base(null, name, isDefault)
        {
        }

        public override Vrr4.GroupElement DefaultStyle
        {
            get { return Default; }
        }

        /// <summary>Text defaults first, then the widget style's.</summary>
        protected override object GetDefaultValue(PName pname)
        {
            object value;
            return DefaultProperties.TryGetValue(pname, out value) ? value : base.GetDefaultValue(pname);
        }

        /// <summary>Only a default text style gets its settings here, each at its default value.</summary>
        public override void InitializeDefaults()
        {
            if (!IsLocalDefaultStyle)
            {
                return;
            }
            foreach (PName name in SupportedProperties)
            {
                AddProp(qreK.PropertyValue.Create(name, GetDefaultValue(name), fraD.xraI.qESJ(407894) + Name));
            }
        }

        public AxStringAlignment HorizontalAlignment
        {
            get { return TextValue<AxStringAlignment>(PName.HORIZONTAL_ALIGNMENT); }
            set { GetSetPropValue(PName.HORIZONTAL_ALIGNMENT, value); }
        }

        public double LineSpacing
        {
            get { return TextValue<double>(PName.LINE_SPACING); }
            set { GetSetPropValue(PName.LINE_SPACING, value); }
        }

        public zalrevo.TextIndent ListInfo
        {
            get { return TextValue<zalrevo.TextIndent>(PName.BULLETED_LIST); }
            set { GetSetPropValue(PName.BULLETED_LIST, value); }
        }

        /// <summary>The style's own value when it holds the setting, else the default text style's.</summary>
        private T TextValue<T>(PName name)
        {
            Trex.GreV<T> prop = this[name] as Trex.GreV<T>;
            if (prop != null && (prop.Overridden || this == Default))
            {
                return prop.Value;
            }
            return this == Default || Default == null ? (T)GetDefaultValue(name) : Default.TextValue<T>(name);
        }
    }
}
