/*
 * Loads a legacy style record into a map from style property to converted value, and turns it into
 * a zO8b style. sLCA reads each entry of a list taken from qOR6() and converts it through
 * ReadStyleValue. Fill values from a middle range of format versions are kept as object references
 * in pendingFills. They are resolved later, either in yLCi after the base step or when dAst runs.
 * dAst copies every stored value under its mapped PName, rescales an overridden font size and then
 * calls rO4T. TLCO throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext.Legacy;
using DAqb;
using eO6M;
using QMc4 = global::QuaratiaRP.QMc4;
using ValueModel;
using LinkStyles;
using jO6I;
using FontServices;
using qOZB;
using QOuy;
using UO8i;
using VVJB;
using wORE;
using XA19;
using YOPF;

namespace UAsG
{
    public class gAs3 : RORG
    {
        /// <summary>
        /// Sorted by the enum's underlying value, so dAst adds properties in that order whatever
        /// order the list held them in.
        /// </summary>
        private readonly SortedDictionary<LegacyStyleProperty, object> styleValues;
        /// <summary>
        /// Fill references waiting to be resolved; each key also has its raw reference stored in
        /// styleValues until ResolvePendingFills overwrites it.
        /// </summary>
        private readonly cVJj<LegacyStyleProperty, InternalObjectReference> pendingFills;
        /// <summary>
        /// dAst looks up every stored key here, so each property that sLCA stores must have an
        /// entry or the lookup throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<LegacyStyleProperty, PName> PropertyNames;

        public gAs3(cOam.GOad owner, Guid id) : base(owner, id)
        {
            styleValues = new SortedDictionary<LegacyStyleProperty, object>();
            pendingFills = new cVJj<LegacyStyleProperty, InternalObjectReference>();
        }

        public override string TypeName
        {
            get
            {
                return global::lLQ0.ELQe.ULf1(308392);
            }
        }

        /// <summary>
        /// Fills depend on LORJ(): below qIsN they are wrapped in QMc4, up to and including FIsc
        /// they are deferred, and above that they are converted with qOR6().LOSD(). A property with
        /// no case gives null, and sLCA still stores it.
        /// </summary>
        private object ReadStyleValue(LegacyStyleProperty property, xO6V value)
        {
            switch (property)
            {
                case LegacyStyleProperty.BorderFill:
                case LegacyStyleProperty.Fill:
                case LegacyStyleProperty.ForeGroundFill:
                    if (LORJ() < xIFu.xIFS.qIsN)
                    {
                        return new QMc4(rAqj.TAqz(value));
                    }
                    if (LORJ() <= xIFu.xIFS.FIsc)
                    {
                        // The reference is returned as a placeholder value; ResolvePendingFills
                        // later replaces it under the same key.
                        pendingFills.Add(property, (InternalObjectReference)value);
                        return value;
                    }
                    return rAqj.gALr(value, qOR6().LOSD());
                case LegacyStyleProperty.BorderWidth:
                case LegacyStyleProperty.FontSize:
                    return rAqj.bAqB(value);
                case LegacyStyleProperty.VerticalAlignment:
                case LegacyStyleProperty.HorizontalAlignment:
                    return rAqj.XALB(value);
                case LegacyStyleProperty.FontName:
                    return (string)value;
                case LegacyStyleProperty.Bold:
                case LegacyStyleProperty.Italic:
                    return global::nI9b.oI9j.VIHq((bool)value);
                case LegacyStyleProperty.Underline:
                    return (bool)value;
                case LegacyStyleProperty.LinePattern:
                    return (LineStyle)(int)value;
                case LegacyStyleProperty.LineEnds:
                    ValueList ends = (ValueList)value;
                    // Element 0 becomes the first arrow style of the pair and element 1 the
                    // second; a list with fewer than two items throws.
                    return new ArrowPair((ArrowStyle)(int)ends[0], (ArrowStyle)(int)ends[1]);
            }

            return null;
        }

        public override void TLCO()
        {
            throw new NotSupportedException();
        }

        public override void sLCA()
        {
            iOZi styleList = (iOZi)qOR6().rOZE(global::lLQ0.ELQe.ULf1(424944));
            foreach (RO6A entry in styleList.zOSr())
            {
                mOPL styleEntry = (mOPL)entry;
                LegacyStyleProperty property = (LegacyStyleProperty)styleEntry.NOP9();
                // Writing through the indexer means a property that appears twice keeps only its
                // last value.
                styleValues[property] = ReadStyleValue(property, styleList.DOZG(styleEntry));
            }
        }

        protected override void yLCi()
        {
            // The base step runs first, and the deferred fills are resolved only after it returns.
            base.yLCi();
            ResolvePendingFills();
        }

        private void ResolvePendingFills()
        {
            foreach (KeyValuePair<LegacyStyleProperty, InternalObjectReference> pendingFill in pendingFills)
            {
                // Each reference's blob is converted with a null second argument, unlike the
                // LOSD() conversion used for newer formats.
                styleValues[pendingFill.Key] = rAqj.LALg((global::pAF6.gAFR)pendingFill.Value.GetBlob(), null);
            }

            // Clearing makes any later call do nothing, so dAst can call this again safely after
            // yLCi has already resolved the fills.
            pendingFills.Clear();
        }

        public static zO8b dAst(object source, double scale)
        {
            // A null source returns null, but a non-null object that is not a gAs3 throws
            // InvalidCastException at this cast.
            gAs3 style = (gAs3)source;
            if (style == null)
                return null;

            style.ResolvePendingFills();
            // The third argument is false here and in each dO4j call below.
            zO8b result = new zO8b(style.FORD(), global::lLQ0.ELQe.ULf1(424988), false);

            foreach (LegacyStyleProperty property in style.styleValues.Keys)
            {
                result.dO4j(PropertyNames[property], style.styleValues[property], false);
            }

            // The font size is rescaled only when overridden, using scale; otherwise it keeps the
            // value copied in the loop.
            if (eA1s.Overridden(result.iOJq()))
            {
                result.FontSize = FontSpec.PAo4(result.iOJq().Value, scale);
            }

            // Called only after every property and the rescaled font size have been set.
            result.rO4T();
            return result;
        }

        static gAs3()
        {
            // Thirteen entries, one for each property that ReadStyleValue handles.
            Dictionary<LegacyStyleProperty, PName> propertyNames = new Dictionary<LegacyStyleProperty, PName>();
            propertyNames.Add(LegacyStyleProperty.BorderFill, PName.BORDER_FILL);
            propertyNames.Add(LegacyStyleProperty.Fill, PName.FILL);
            propertyNames.Add(LegacyStyleProperty.BorderWidth, PName.BORDER_WIDTH);
            propertyNames.Add(LegacyStyleProperty.VerticalAlignment, PName.VERTICAL_ALIGNMENT);
            propertyNames.Add(LegacyStyleProperty.HorizontalAlignment, PName.HORIZONTAL_ALIGNMENT);
            propertyNames.Add(LegacyStyleProperty.FontName, PName.FONT_NAME);
            propertyNames.Add(LegacyStyleProperty.FontSize, PName.FONT_SIZE);
            propertyNames.Add(LegacyStyleProperty.Bold, PName.BOLD);
            propertyNames.Add(LegacyStyleProperty.Italic, PName.ITALIC);
            propertyNames.Add(LegacyStyleProperty.Underline, PName.UNDERLINE);
            propertyNames.Add(LegacyStyleProperty.ForeGroundFill, PName.FORE_GROUND_FILL);
            propertyNames.Add(LegacyStyleProperty.LinePattern, PName.LINE_PATTERN);
            propertyNames.Add(LegacyStyleProperty.LineEnds, PName.LINE_ENDS);
            PropertyNames = propertyNames;
        }
    }
}
