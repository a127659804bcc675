/*
 * Gives a style named settings for border, corners, fill, padding, flow spacing, item colors and
 * paging, each with a built-in default from a static table. uCMR walks amRk in order, asks oCyN
 * for each default and registers the entry through the base CmW5. oCyN falls back to the base
 * class for names outside the table. Typed accessors index the style by one setting name and cast
 * the entry to Cxdq<T>. The plain getters and setters read or write that entry's value through
 * those accessors.
 */
using System;
using System.Collections.Generic;

using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform;
using GxQJ;
using yxda;
using XxxrStyle = XxxR.jxx6;
using cxTT;
using dxd7;

namespace Wxxr
{
    public partial class ExxI : XxxrStyle
    {
        /// <summary>
        /// The order of this list is the order in which uCMR registers entries. Every name here
        /// also has a key in defaultValues, so oCyN answers all of them from the table. A name
        /// added here without a matching default would fall through to the base oCyN.
        /// </summary>
        public static readonly List<PName> amRk = new List<PName>
        {
            /* Border */
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,

            /* Corners */
            PName.CORNER_RADIUS,

            /* Fill */
            PName.FILL,

            /* Padding */
            PName.PADDING_LEFT,
            PName.PADDING_TOP,
            PName.PADDING_RIGHT,
            PName.PADDING_BOTTOM,

            /* Flow */
            PName.WRAP,
            PName.VERTICAL,
            PName.HORIZONTAL_SPACING,
            PName.VERTICAL_SPACING,

            /* Items */
            PName.ITEM_BACK_COLOR,
            PName.ITEM_HAS_ALT_COLOR,
            PName.ITEM_ALT_COLOR,

            PName.ITEMS_PER_PAGE,
            PName.START_PAGE,
            PName.LOAD_LOCAL_DEFAULT
        };

        /// <summary>
        /// Numeric defaults are stored as boxed int values. BORDER_WIDTH is 1, all four paddings
        /// and both spacings are 10, WRAP and ITEMS_PER_PAGE are 0 and START_PAGE is 1. The three
        /// boolean flags start as false.
        /// </summary>
        private static readonly Dictionary<PName, object> defaultValues = new()
        {
            { PName.BORDER_FILL, new hxuX.Dxup(nxAg.NxAU.Um7F(0x00, 0x00, 0x00)) },
            { PName.BORDER_WIDTH, 1 },
            { PName.LINE_PATTERN, LineStyle.Solid },

            { PName.CORNER_RADIUS, 0 },

            { PName.FILL, new hxuX.Dxup(nxAg.NxAU.Um7F(0xE0, 0xE0, 0xE0)) },

            { PName.PADDING_LEFT, 10 },
            { PName.PADDING_TOP, 10 },
            { PName.PADDING_RIGHT, 10 },
            { PName.PADDING_BOTTOM, 10 },

            { PName.WRAP, 0 },
            { PName.VERTICAL, false },
            { PName.HORIZONTAL_SPACING, 10 },
            { PName.VERTICAL_SPACING, 10 },

            { PName.ITEM_BACK_COLOR, new hxuX.Dxup(nxAg.NxAU.Um7F(0xE0, 0xE0, 0xE0)) },
            { PName.ITEM_HAS_ALT_COLOR, false },
            { PName.ITEM_ALT_COLOR, new hxuX.Dxup(nxAg.NxAU.Um7F(0xE0, 0xE0, 0xE0)) },

            { PName.ITEMS_PER_PAGE, 0 },
            { PName.START_PAGE, 1 },
            { PName.LOAD_LOCAL_DEFAULT, false }
        };

        /// <summary>
        /// Shared instance returned by DefaultStyle, built once per process through the
        /// default-style constructor.
        /// </summary>
        public static readonly ExxI omR1 = new ExxI(null, null, true);

        /// <summary>
        /// Looks the name up in defaultValues first, so the table takes precedence over any base
        /// default for the same name. Only names absent from the table reach base.oCyN.
        /// </summary>
        protected override object oCyN(PName name)
        {
            if (!defaultValues.ContainsKey(name))
            {
                return base.oCyN(name);
            }

            return defaultValues[name];
        }

        public override void uCMR()
        {
            foreach (PName name in amRk)
            {
                // The third argument is the string from wxDc.FxDB.bJku(407902) with this style's
                // Name appended. Two styles with different names therefore pass different strings
                // for the same setting.
                base.CmW5(PropertyValue.Create(name, oCyN(name), wxDc.FxDB.bJku(407902) + Name));
            }
        }

        public override XxxrStyle DefaultStyle
        {
            // Every ExxI returns the same shared instance, so changes made to it are seen by all
            // callers of DefaultStyle.
            get { return omR1; }
        }

        /// <summary>
        /// The call form (null, null, true) is the one used to build omR1; flag defaults to false
        /// otherwise.
        /// </summary>
        public ExxI(gzw.qzn owner, string name, bool flag = false) : base(owner, name, flag)
        {
            VxDz.txDm.oWct5B();
        }

        public ExxI(gzw.qzn owner, Guid id) : base(owner, id)
        {
            VxDz.txDm.oWct5B();
        }

        public override string TypeName
        {
            get { return wxDc.FxDB.bJku(299538); }
        }

        /// <summary>Sets the overridden flag of every setting at once (as HxxX.lxxp.Overrides).</summary>
        public bool Overrides
        {
            set
            {
                // This property is write-only, with no getter. Only entries already in Props at
                // the moment of assignment are changed.
                foreach (PropertyValue prop in Props)
                {
                    prop.Overridden = value;
                }
            }
        }

        public Cxdq<NxQk> Ym4z()
        {
            // Each accessor like this one indexes the style by a single setting name and casts the
            // result. The cast throws InvalidCastException if the stored entry is not the expected
            // Cxdq<T>. The typed getters and setters below call these accessors again on every
            // use.
            return (Cxdq<NxQk>)this[PName.BORDER_FILL];
        }

        public Cxdq<double> TmOt()
        {
            return (Cxdq<double>)this[PName.BORDER_WIDTH];
        }

        public Cxdq<LineStyle> MmOM()
        {
            return (Cxdq<LineStyle>)this[PName.LINE_PATTERN];
        }

        public Cxdq<double> AmOT()
        {
            return (Cxdq<double>)this[PName.CORNER_RADIUS];
        }

        public Cxdq<NxQk> zmOv()
        {
            return (Cxdq<NxQk>)this[PName.FILL];
        }

        public Cxdq<double> QmOm()
        {
            return (Cxdq<double>)this[PName.PADDING_LEFT];
        }

        public Cxdq<double> AmOB()
        {
            return (Cxdq<double>)this[PName.PADDING_TOP];
        }

        public Cxdq<double> NmOu()
        {
            return (Cxdq<double>)this[PName.PADDING_RIGHT];
        }

        public Cxdq<double> QmO4()
        {
            return (Cxdq<double>)this[PName.PADDING_BOTTOM];
        }

        public Cxdq<int> PmOR()
        {
            return (Cxdq<int>)this[PName.WRAP];
        }

        public Cxdq<bool> HmOa()
        {
            return (Cxdq<bool>)this[PName.VERTICAL];
        }

        public Cxdq<double> vmOg()
        {
            return (Cxdq<double>)this[PName.HORIZONTAL_SPACING];
        }

        public Cxdq<double> fmOk()
        {
            return (Cxdq<double>)this[PName.VERTICAL_SPACING];
        }

        public Cxdq<NxQk> WmO1()
        {
            return (Cxdq<NxQk>)this[PName.ITEM_BACK_COLOR];
        }

        public Cxdq<bool> umOQ()
        {
            return (Cxdq<bool>)this[PName.ITEM_HAS_ALT_COLOR];
        }

        public Cxdq<NxQk> cmOE()
        {
            return (Cxdq<NxQk>)this[PName.ITEM_ALT_COLOR];
        }

        public Cxdq<int> WmOl()
        {
            return (Cxdq<int>)this[PName.ITEMS_PER_PAGE];
        }

        public Cxdq<int> AmOC()
        {
            return (Cxdq<int>)this[PName.START_PAGE];
        }

        public Cxdq<bool> kmOD()
        {
            return (Cxdq<bool>)this[PName.LOAD_LOCAL_DEFAULT];
        }

        public NxQk wmOo()
        {
            // The entry is fetched again on each call rather than cached, so a change made through
            // any accessor is seen at once.
            return Ym4z().Value;
        }

        public void emO8(NxQk value)
        {
            Ym4z().Value = value;
        }

        public double BorderWidth
        {
            get { return TmOt().Value; }
            set
            {
                TmOt().Value = value;
            }
        }

        public LineStyle dmOF()
        {
            return MmOM().Value;
        }

        public void nmOV(LineStyle value)
        {
            MmOM().Value = value;
        }

        public double CornerRadius
        {
            get { return AmOT().Value; }
            set
            {
                AmOT().Value = value;
            }
        }

        public NxQk UmOe()
        {
            return zmOv().Value;
        }

        public void UmOc(NxQk value)
        {
            zmOv().Value = value;
        }

        public double PaddingLeft
        {
            get { return QmOm().Value; }
            set
            {
                QmOm().Value = value;
            }
        }

        public double PaddingTop
        {
            get { return AmOB().Value; }
            set
            {
                AmOB().Value = value;
            }
        }

        public double PaddingRight
        {
            get { return NmOu().Value; }
            set
            {
                NmOu().Value = value;
            }
        }

        public double PaddingBottom
        {
            get { return QmO4().Value; }
            set
            {
                QmO4().Value = value;
            }
        }

        public int Wrap
        {
            get { return PmOR().Value; }
            set
            {
                PmOR().Value = value;
            }
        }

        public bool Vertical
        {
            get { return HmOa().Value; }
            set
            {
                HmOa().Value = value;
            }
        }

        public double emRw()
        {
            return vmOg().Value;
        }

        public void SmRt(double value)
        {
            vmOg().Value = value;
        }

        public double EmRM()
        {
            return fmOk().Value;
        }

        public void jmRy(double value)
        {
            fmOk().Value = value;
        }

        public NxQk nmR0()
        {
            return WmO1().Value;
        }

        public void HmRv(NxQk value)
        {
            // Unlike the other setters, the item back-color, has-alt-color and alt-color setters
            // call jm3n on the entry instead of assigning Value.
            WmO1().jm3n(value);
        }

        public bool YmRm()
        {
            return umOQ().Value;
        }

        public void SmRW(bool value)
        {
            umOQ().jm3n(value);
        }

        public NxQk qmRJ()
        {
            return cmOE().Value;
        }

        public void ImRu(NxQk value)
        {
            cmOE().jm3n(value);
        }

        public int pmR4()
        {
            return WmOl().Value;
        }

        public void HmRO(int value)
        {
            // The int is stored as given, with no range check; the table default is 0.
            WmOl().Value = value;
        }

        public int StartPage
        {
            get { return AmOC().Value; }
            set
            {
                // The value is stored without any range check; the table default is 1.
                AmOC().Value = value;
            }
        }

        public bool kmRi()
        {
            return kmOD().Value;
        }

        public void cmRg(bool value)
        {
            // The value is stored as given; the table default for LOAD_LOCAL_DEFAULT is false.
            kmOD().Value = value;
        }
    }
}
