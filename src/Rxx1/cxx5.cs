using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace Rxx1
{
    /// <summary>
    /// A page style (build C; build A's OOzw.gOzE): the page settings of a page style sheet, with a
    /// shared default style.
    /// </summary>
    public class cxx5 : XxxR.jxx6
    {
        /// <summary>The settings a page style carries.</summary>
        public static readonly List<PName> Lm4D = new List<PName>
        {
            PName.BASE_STYLE, PName.PAGE_ALIGNMENT, PName.FILL, PName.IMAGE, PName.IMAGE_ALIGNMENT,
            PName.IMAGE_REPEAT, PName.FAVICON, PName.SKETCH_FACTOR, PName.COLOR_STYLE, PName.FONT_NAME,
            PName.BORDER_WIDTH, PName.BORDER_VISIBILITY, PName.BORDER_FILL, PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY, PName.OUTER_SHADOW, PName.SIZE,
        };

        /// <summary>
        /// The default style. Its name is a hidden string whose build C id is not known (A:
        /// ULf1(419164)), so it is left unset.
        /// </summary>
        public static readonly cxx5 fm4j = new cxx5(null, null, true);

        /// <summary>
        /// The base style's last known name, kept by NCyu; build A's OOzw.gOzE reads it in its
        /// base style repair (KFgr), which build C has no twin of yet.
        /// </summary>
        private string baseStyleName;

        public cxx5(gzw.qzn owner, string name, bool isDefault = false)
            : base(owner, name, isDefault)
        {
        }

        /// <summary>A stored style being loaded: its id is the stored one.</summary>
        public cxx5(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
            Id = id;
        }

        /// <summary>
        /// A page style with the given settings; the name is cast to string, so another non-null
        /// type throws.
        /// </summary>
        public static cxx5 Create(IEnumerable<dxd7.PropertyValue> props, object name, gzw.qzn owner = null)
        {
            cxx5 pageStyle = new cxx5(owner, (string)name);
            pageStyle.smWr(props, false, true);
            return pageStyle;
        }

        public override string TypeName
        {
            // The stored type name is a hidden string whose build C id is not known (A:
            // ULf1(309124)); the class name stands in until it is found.
            get { return nameof(cxx5); }
        }

        public override XxxR.jxx6 DefaultStyle
        {
            get { return fm4j; }
        }

        /// <summary>
        /// A page style has no border by default (build B's errH.zrrU and build A's OOzw.gOzE
        /// default BORDER_WIDTH to 0); their FONT_NAME default is a hidden string whose build C id
        /// is not known, so other names fall back to the base defaults.
        /// </summary>
        protected override object oCyN(PName a)
        {
            return a == PName.BORDER_WIDTH ? 0d : base.oCyN(a);
        }

        public exsH.dxsd StyleSheet
        {
            get { return uCEn().PageStyleSheet; }
        }

        /// <summary>
        /// None when the base style setting is missing, not overridden or the default style's id;
        /// otherwise looked up by id in the style sheet (build A's OOzw.gOzE.BaseStyle).
        /// </summary>
        public override XxxR.jxx6 BaseStyle
        {
            get
            {
                yxda.Cxdq<Guid> baseStyleProp = (yxda.Cxdq<Guid>)this[PName.BASE_STYLE];
                if (!Jxxn.nxxf.Fm3h(baseStyleProp) || baseStyleProp.Value == nxde.UxdK.nm1D)
                {
                    return null;
                }
                return StyleSheet.GetStyle(baseStyleProp.Value, true);
            }
        }

        /// <summary>
        /// Keeps the last known base-style name; a null BaseStyle leaves the old name in place
        /// (build A's OOzw.gOzE.lFr2).
        /// </summary>
        public void NCyu()
        {
            XxxR.jxx6 baseStyle = BaseStyle;
            baseStyleName = baseStyle == null ? baseStyleName : baseStyle.Name;
        }

        /// <summary>
        /// Only a default style gets its settings here, each at its default value; page styles
        /// leave out the capability of bit 20 as build A's do.
        /// </summary>
        public override void uCMR()
        {
            Capabilities &= (Quaratia.Platform.Controls.Capabilities)(-1048577L);
            if (!omBQ)
            {
                return;
            }
            foreach (PName name in Lm4D)
            {
                if (hmB3.ContainsKey(name))
                {
                    CmW5(dxd7.PropertyValue.Create(name, oCyN(name), wxDc.FxDB.bJku(407902) + Name));
                }
            }
        }
            /// <summary>
        /// Styles are equal only when both are null, or both have the same Id, name, as many settings
        /// and every setting matching its counterpart (build B's zrrU.An1r through BF6j).
        /// </summary>
        public static bool Lm49(cxx5 first, cxx5 second)
        {
            if (first == null || second == null)
            {
                return (object)first == second;
            }
            if (first.Id != second.Id)
            {
                return false;
            }
            return first.XC5A(second);
        }
    }
}
