using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace Trru
{
    /// <summary>
    /// Build B's style of a repeater (build A's RepeaterStyling.RepeaterStyle): border, fill,
    /// padding, the item layout and colours, and the paging settings. Its chain is frrc.orrL.
    /// </summary>
    public class orr6 : Vrr4.GroupElement
    {
        /// <summary>The settings a repeater style holds, in the order a default style gets them.</summary>
        public static readonly List<PName> StyleProperties = new List<PName>
        {
            PName.BORDER_FILL, PName.BORDER_WIDTH, PName.LINE_PATTERN, PName.CORNER_RADIUS, PName.FILL,
            PName.PADDING_LEFT, PName.PADDING_TOP, PName.PADDING_RIGHT, PName.PADDING_BOTTOM,
            PName.WRAP, PName.VERTICAL, PName.HORIZONTAL_SPACING, PName.VERTICAL_SPACING,
            PName.ITEM_BACK_COLOR, PName.ITEM_HAS_ALT_COLOR, PName.ITEM_ALT_COLOR,
            PName.ITEMS_PER_PAGE, PName.START_PAGE, PName.LOAD_LOCAL_DEFAULT
        };

        /// <summary>A repeater has no padding or border width of its own by default.</summary>
        private static readonly Dictionary<PName, object> DefaultValues = new Dictionary<PName, object>
        {
            { PName.BORDER_FILL, Xre0.zreQ.TnJg },
            { PName.BORDER_WIDTH, 0.0 },
            { PName.FILL, Xre0.zreQ.JnJq },
            { PName.PADDING_LEFT, 0.0 },
            { PName.PADDING_TOP, 0.0 },
            { PName.PADDING_RIGHT, 0.0 },
            { PName.PADDING_BOTTOM, 0.0 }
        };

        /// <summary>Built last: its constructor reads the tables above.</summary>
        public static readonly orr6 DefaultInstance = new orr6(null, "default", true);

        public orr6(SzW.rz2 a, string b, bool c = false)
            : base(a, b, c)
        {
        }

        public orr6(SzW.rz2 a, Guid b)
            : base(a, b)
        {
        }

        /// <summary>The id the loader matches this type by (see u99.I9R).</summary>
        public override string TypeName
        {
            get { return fraD.xraI.qESJ(299188); }
        }

        public override Vrr4.GroupElement DefaultStyle
        {
            get { return DefaultInstance; }
        }

        protected override object GetDefaultValue(PName pname)
        {
            object value;
            return DefaultValues.TryGetValue(pname, out value) ? value : base.GetDefaultValue(pname);
        }

        /// <summary>Only a default style gets its settings here, each at its default value.</summary>
        public override void InitializeDefaults()
        {
            if (!CnnV)
            {
                return;
            }
            foreach (PName name in StyleProperties)
            {
                AddProp(qreK.PropertyValue.Create(name, GetDefaultValue(name), fraD.xraI.qESJ(407894) + Name));
            }
        }
    }
}
