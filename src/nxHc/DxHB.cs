/*
 * Reads a legacy style record into a property-to-value map, converting each raw value according to
 * its property. NmIx then copies that map into a new lxxp style. Some fill values cannot be
 * converted during loading, so they are queued and resolved later. That happens either after
 * loading completes or when NmIx runs, whichever comes first. Saving through CommitObjectData is
 * not supported.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.ObjectPersistanceContext.Legacy;
using Quaratia.Constants;
using CmB;
using hzT;
using XxHl = Fills.Fill;
using sPO;
using hxuX;
using KNC;
using Quaratia.Platform;
using wxDc;
using iNq;
using HxxX;
using DalvoBex;
using QxsL;
using yz5;
using VxT4;

namespace nxHc
{
    public class DxHB : pxsC.gxsT
    {
        /// <summary>
        /// Sorted by property, so NmIx applies properties in enum order. Storing the same property
        /// again replaces its earlier value.
        /// </summary>
        private readonly SortedDictionary<LegacyStyleProperty, object> styleValues =
            new SortedDictionary<LegacyStyleProperty, object>();

        /// <summary>
        /// Holds the raw fill values that were stored as placeholders. ResolvePendingFills empties
        /// this once it has converted them.
        /// </summary>
        private readonly LPv<LegacyStyleProperty, FzG> pendingFills = new LPv<LegacyStyleProperty, FzG>();

        public DxHB(gzw.qzn model, Guid id) : base(model, id)
        {
        }

        public override string TypeName => FxDB.bJku(300660);

        /// <summary>
        /// NmIx looks up each stored property here to get the name it is written under.
        /// </summary>
        private static readonly Dictionary<LegacyStyleProperty, PName> StylePropertyNames = new Dictionary<LegacyStyleProperty, PName>
        {
            {LegacyStyleProperty.BorderFill, PName.BORDER_FILL}, {LegacyStyleProperty.Fill, PName.FILL},
            {LegacyStyleProperty.BorderWidth, PName.BORDER_WIDTH},
            {LegacyStyleProperty.VerticalAlignment, PName.VERTICAL_ALIGNMENT},
            {LegacyStyleProperty.HorizontalAlignment, PName.HORIZONTAL_ALIGNMENT},
            {LegacyStyleProperty.FontName, PName.FONT_NAME}, {LegacyStyleProperty.FontSize, PName.FONT_SIZE},
            {LegacyStyleProperty.Bold, PName.BOLD}, {LegacyStyleProperty.Italic, PName.ITALIC},
            {LegacyStyleProperty.Underline, PName.UNDERLINE},
            {LegacyStyleProperty.ForeGroundFill, PName.FORE_GROUND_FILL},
            {LegacyStyleProperty.LinePattern, PName.LINE_PATTERN}, {LegacyStyleProperty.LineEnds, PName.LINE_ENDS}
        };

        private object ConvertStyleValue(LegacyStyleProperty property, kxsj value)
        {
            switch (property)
            {
                case LegacyStyleProperty.BorderFill:
                case LegacyStyleProperty.Fill:
                case LegacyStyleProperty.ForeGroundFill:
                    // LmsG() selects one of three paths. Below WTb1 the value is wrapped in a
                    // Dxup. Above UTbK it is converted immediately with Lmsk().smwu(). From WTb1
                    // to UTbK inclusive, it is deferred.
                    if (LmsG() < lN7.WTb1)
                        return new Dxup(LxHj.GmGq(value));
                    if (!(LmsG() <= lN7.UTbK))
                        return LxHj.GmGO(value, Lmsk().smwu());
                    // The raw value is stored for now and replaced when ResolvePendingFills runs.
                    pendingFills.Add(property, (FzG) value);
                    return value;
                case LegacyStyleProperty.BorderWidth:
                case LegacyStyleProperty.FontSize:
                    return LxHj.CmQf(value);
                case LegacyStyleProperty.VerticalAlignment:
                case LegacyStyleProperty.HorizontalAlignment:
                    return LxHj.XmG8(value);
                case LegacyStyleProperty.FontName:
                    return (string) value;
                case LegacyStyleProperty.Bold:
                case LegacyStyleProperty.Italic:
                    return iNT.nT71((bool) value);
                case LegacyStyleProperty.Underline:
                    return (bool) value;
                case LegacyStyleProperty.LinePattern:
                    // The stored integer is read as a LineStyle enum value.
                    return (LineStyle) (int) value;
                case LegacyStyleProperty.LineEnds:
                    Azg ends = (Azg) value;
                    // Elements 0 and 1 supply the two arrow styles, in that order.
                    return new pxTL((ArrowStyle) (int) ends[0], (ArrowStyle) (int) ends[1]);
                default:
                    // Properties not listed above are stored with a null value.
                    return null;
            }
        }

        public override void CommitObjectData()
        {
            throw new NotSupportedException();
        }

        public override void LoadObjectData()
        {
            // Each entry's key becomes the property id, and aszJ returns the raw value for that
            // entry.
            kmo data = (kmo) Lmsk().Vszu(FxDB.bJku(414124));
            foreach (global::Scalars.ScalarValue entry in data.dsz8())
            {
                LegacyStyleProperty property = (LegacyStyleProperty) (int) entry.Rmmk();
                styleValues[property] = ConvertStyleValue(property, data.aszJ(entry));
            }
        }

        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            // Fills are deferred until the base load has finished.
            ResolvePendingFills();
        }

        private void ResolvePendingFills()
        {
            foreach (KeyValuePair<LegacyStyleProperty, FzG> pending in pendingFills)
                styleValues[pending.Key] = LxHj.cmGR((XxHl) pending.Value.vCE1(), null);
            // Clearing the queue makes later calls do nothing until new fills are queued.
            pendingFills.Clear();
        }

        public static lxxp NmIx(object element, double fontScale)
        {
            // A null element produces no style.
            if ((pxsC.gxsT) element == null)
                return null;

            DxHB source = (DxHB) element;
            // Resolves fills here too, so raw placeholders never reach the style even if
            // OnLoadComplete has not yet run.
            source.ResolvePendingFills();

            lxxp style = new lxxp(source.Vmsi(), FxDB.bJku(414168), false);
            foreach (LegacyStyleProperty property in source.styleValues.Keys)
                style.JmWf(StylePropertyNames[property], source.styleValues[property], false);

            // Font size is scaled by fontScale only when Overridden reports that MmJG() was set.
            if (Jxxn.nxxf.Overridden(style.MmJG()))
                style.FontSize = pxAF.gxAJ.am5C(style.MmJG().Value, fontScale);

            // Runs after every property and the scaled font size have been applied.
            style.emW2();
            return style;
        }
    }
}
