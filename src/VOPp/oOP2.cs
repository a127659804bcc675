/*
 * Static helpers for style objects and their property lists. Two shared placeholder styles, one
 * for widget styles and one for filter styles, carry the same fixed Guid, and `bO5r` recognizes
 * them by that Id. Fixed `PName` sets drive the property filters, and some sets are combined from
 * others at type initialization. Extension methods build new `StyleStack` copies with one style
 * added or removed while the head keeps pointing at the same style, filter or merge `lA1f`
 * sequences, and adjust filter styles to grayscale. The only shared state is the static readonly
 * fields, so nothing here needs its calls made in a given order.
 */
using CO4U;
using FAyf;
using Quaratia.Styling;
using zVPW;
using StyleSupport;
using tA1v;
using tV0a;
using Utilities.Numerics;
using XA19;
using eVaz;
using qOZB;
using gAg0;
using ValueModel;
using UO8i;
using OOzw;
using C18p;
using UOPu;
using Quaratia.DataModel.Properties;
using lLQ0;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VOPp
{
    public static class oOP2
    {
        /// <summary>
        /// Both placeholders share this Id, so `bO5r` returns true for either of them and for any
        /// other style whose Id equals it.
        /// </summary>
        private static readonly Guid EmptyStyleId = new Guid(ELQe.ULf1(418550));

        /// <summary>
        /// Returned by `NOPz` for every `T` except `OOzw.gOzE`.
        /// </summary>
        private static readonly gO41 EmptyWidgetStyle = new zO8b(null, EmptyStyleId)
        {
            Name = ELQe.ULf1(418626),
            Id = EmptyStyleId
        };

        /// <summary>
        /// Returned by `NOPz` only when `T` is exactly `OOzw.gOzE`.
        /// </summary>
        private static readonly gO41 EmptyFilterStyle = new OOzw.gOzE(null, EmptyStyleId)
        {
            Name = ELQe.ULf1(418626),
            Id = EmptyStyleId
        };

        public static readonly PVPe<PName> KO52 = new PVPe<PName>
        {
            PName.FONT_NAME,
            PName.FONT_WEIGHT,
            PName.FONT_STYLE,
            PName.FONT_STRETCH,
            PName.FONT_SIZE,
            PName.BOLD,
            PName.ITALIC,
            PName.UNDERLINE,
            PName.FORE_GROUND_FILL,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,
            PName.BORDER_VISIBILITY,
            PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY,
            PName.FILL,
            PName.OPACITY,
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
            PName.TEXT_BASELINE,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH,
            PName.IMAGE,
            PName.IMAGE_FILTER
        };

        public static readonly PVPe<PName> pO5p = new PVPe<PName>
        {
            PName.FONT_WEIGHT,
            PName.FONT_STYLE,
            PName.FONT_STRETCH
        };

        /// <summary>
        /// Used by `hO5o`, `JO5Q`, `XO5f` and `yO5v`, and combined into `RO4V` and `xO4y` below.
        /// </summary>
        public static readonly PVPe<PName> CO5z = new PVPe<PName>
        {
            PName.PLACED,
            PName.VISIBLE,
            PName.LOCATION,
            PName.SIZE,
            PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL,
            PName.FIXED_WIDTH,
            PName.FIXED_HEIGHT
        };

        /// <summary>
        /// Holds the same names as `CO5z` except `LOCATION` and `SIZE`.
        /// </summary>
        public static readonly PVPe<PName> kO4x = new PVPe<PName>
        {
            PName.PLACED,
            PName.VISIBLE,
            PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL,
            PName.FIXED_HEIGHT,
            PName.FIXED_WIDTH
        };

        public static readonly PVPe<PName> wO4r = new PVPe<PName>
        {
            PName.FONT_NAME,
            PName.TYPEFACE,
            PName.FONT_SIZE,
            PName.FORE_GROUND_FILL,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,
            PName.BORDER_VISIBILITY,
            PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY,
            PName.FILL,
            PName.OPACITY,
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
            PName.TEXT_BASELINE,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH,
            PName.BASE_STYLE
        };

        public static readonly PVPe<PName> EO4g = new PVPe<PName>
        {
            PName.BASE_STYLE,
            PName.TYPEFACE,
            PName.BOLD,
            PName.ITALIC,
            PName.FONT_NAME,
            PName.FONT_SIZE,
            PName.FONT_WEIGHT,
            PName.FONT_STYLE,
            PName.FONT_STRETCH,
            PName.UNDERLINE,
            PName.FORE_GROUND_FILL,
            PName.HORIZONTAL_ALIGNMENT,
            PName.LINE_SPACING,
            PName.CHARACTER_SPACING,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH
        };

        public static readonly PVPe<PName> CO4N = new PVPe<PName>
        {
            PName.BASE_STYLE,
            PName.FILL
        };

        public static readonly PVPe<PName> tO4c = new PVPe<PName>
        {
            PName.PIN_HORIZONTAL,
            PName.PIN_VERTICAL,
            PName.IMAGE_FILTER,
            PName.BUTTON_SIZE,
            PName.CHARACTER_SPACING,
            PName.TEXT_BASELINE,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH,
            PName.IMAGE_ALIGNMENT,
            PName.MASTER_VIEW,
            PName.FIXED_HEIGHT,
            PName.FIXED_WIDTH
        };

        /// <summary>
        /// Static initializers run in textual order, so this field and the next two must stay below
        /// `CO5z` and `kO4x`; moved above them, they would read those sets while still null.
        /// </summary>
        public static readonly PVPe<PName> RO4V = mVap.hVCN<PName>(mVap.EVkH<PName>(iO5P(), CO5z));

        public static readonly PVPe<PName> lO4I = mVap.hVCN<PName>(mVap.EVkH<PName>(iO5P(), kO4x));

        public static readonly PVPe<PName> xO4y = mVap.hVCN<PName>(mVap.EVkH<PName>(CO5z, kO4x));

        /// <summary>
        /// Picks the placeholder by exact type match, so a subclass of `OOzw.gOzE` gets the widget
        /// placeholder. The cast throws InvalidCastException when `T` cannot hold a `zO8b`.
        /// </summary>
        public static T NOPz<T>() where T : gO41
        {
            if (typeof(T) != typeof(OOzw.gOzE))
            {
                return (T)((object)EmptyWidgetStyle);
            }

            return (T)((object)EmptyFilterStyle);
        }

        /// <summary>
        /// Compares Ids, not references. A null style gives false, and a non-null object that is
        /// not a `gO41` throws on the cast.
        /// </summary>
        public static bool bO5r(this object style)
        {
            return style != null && ((gO41)style).Id == EmptyStyleId;
        }

        public static iOPZ<T> OO5g<T>(this IEnumerable<iOPZ<T>> items, Guid id) where T : gO41
        {
            return items.vV7G((item) => item.Style.Id == id);
        }

        /// <summary>
        /// Builds a new chain with `style` in front of a copy of the old entries. Example: chain
        /// [A,B] with head 1 (B), adding S gives [S,A,B] with head 2, which is still B. When
        /// `clearSelection` is set, inheritance resolution is switched off and the head is left as
        /// `Create` made it. A null style yields a plain copy whose head is not adjusted.
        /// </summary>
        public static T MO5I<T, U>(this T chain, U style, bool clearSelection = false) where T : StyleStack<U> where U : gO41
        {
            T val = (T)chain.Create();
            if (style != null)
            {
                val.Add(style);
            }

            val.AddRange(chain);
            if (clearSelection)
            {
                val.ResolveInheritance = false;
            }
            else if (style != null)
            {
                val.HeadIndex = chain.HeadIndex + 1;
            }

            return val;
        }

        /// <summary>
        /// Copies every entry for which `s != style`, so every occurrence of that style is dropped.
        /// </summary>
        public static TChain QO5q<TChain, T>(this TChain chain, T style, bool clearSelection = false) where TChain : StyleStack<T> where T : gO41
        {
            TChain newChain = (TChain)chain.Create();
            newChain.AddRange(chain.CVkx((s) => s != style));
            if (clearSelection)
            {
                newChain.ResolveInheritance = false;
            }
            else
            {
                // Keeps the head on the same style if it survived. If the head style was the one
                // removed, `IndexOf` gives -1 and the old index is clamped into range instead.
                // Example: [A,B,C] with head 1 (B), removing B gives [A,C]; `IndexOf(B)` is -1 and
                // Clamp(1,0,1) is 1, so the head moves to C.
                newChain.HeadIndex = newChain.IndexOf(chain.Head);
                if (newChain.HeadIndex < 0)
                {
                    newChain.HeadIndex = NumericExtensions.Clamp(chain.HeadIndex, 0, newChain.Count - 1);
                }
            }

            return newChain;
        }

        /// <summary>
        /// Null counts as empty here, so `dO5j` below returns false for null.
        /// </summary>
        public static bool BO5H(this object style)
        {
            return style == null || ((gO41)style).IsEmpty();
        }

        public static bool LO5T(this object style)
        {
            return style == null;
        }

        public static bool dO5j(this object style)
        {
            return !style.BO5H();
        }

        /// <summary>
        /// Dispatches on the runtime type to the matching stylesheet lookup. Any object that is
        /// neither style type gives false.
        /// </summary>
        public static bool wO5b(this object style)
        {
            if (!(style is zO8b that))
            {
                if (!(style is OOzw.gOzE other))
                {
                    return false;
                }

                return other.PO5B();
            }

            return that.tO5i();
        }

        /// <summary>
        /// True only when the style's own `StyleSheet` finds an entry under the style's Id. Passing
        /// anything other than a `zO8b` throws on the cast.
        /// </summary>
        public static bool tO5i(this object style)
        {
            return style != null && ((zO8b)style).StyleSheet.gAO6(((gO41)style).Id) != null;
        }

        public static bool PO5B(this object style)
        {
            return style != null && ((OOzw.gOzE)style).StyleSheet.gAO6(((gO41)style).Id) != null;
        }

        public static IEnumerable<PName> HO5Y(this IEnumerable<lA1f> props)
        {
            return props.Select((prop) => prop.Name);
        }

        /// <summary>
        /// A null name list means no filter, and every property is returned.
        /// </summary>
        public static IEnumerable<lA1f> WO53(this IEnumerable<lA1f> props, IEnumerable<PName> propNames)
        {
            if (propNames == null)
            {
                return props;
            }

            return props.CVkx((prop) => propNames.IVRU<PName>(prop.Name));
        }

        /// <summary>
        /// The inverse of `WO53`: keeps the properties whose names are absent from the list. A null
        /// list excludes nothing.
        /// </summary>
        public static IEnumerable<lA1f> UO5G(this IEnumerable<lA1f> props, IEnumerable<PName> propNames)
        {
            if (propNames == null)
            {
                return props;
            }

            return props.CVkx((prop) => !propNames.IVRU<PName>(prop.Name));
        }

        public static IEnumerable<lA1f> Overridden(this IEnumerable<lA1f> props)
        {
            return props.CVkx((prop) => prop.Overridden);
        }

        public static IEnumerable<lA1f> xO5E(this IEnumerable<lA1f> props)
        {
            return props.CVkx((prop) => !prop.Overridden);
        }

        public static IEnumerable<lA1f> uO5w(this IEnumerable<lA1f> props)
        {
            return props.CVkx((prop) => !prop.Indeterminate);
        }

        public static IEnumerable<lA1f> Indeterminate(this IEnumerable<lA1f> props)
        {
            return props.CVkx((prop) => prop.Indeterminate);
        }

        public static IEnumerable<lA1f> qO5t(this IEnumerable<lA1f> props)
        {
            return props.CVkx((prop) => eA1s.eA1T(prop));
        }

        public static IEnumerable<lA1f> UO5d(this IEnumerable<lA1f> props, Capabilities capabilities)
        {
            return props.CVkx((prop) => CapabilityExtensions.SupportsProperty(capabilities, prop.Name, null));
        }

        /// <summary>
        /// Merges several styles into one new style built from `source`. The input is copied
        /// through `lVD1` first because it is read twice, by `First` and by `qVCM`.
        /// </summary>
        public static T NO5m<T>(this IEnumerable<T> styles, object source) where T : gO41
        {
            styles = styles.lVD1<T>();
            T val = gO41.eO4O<T>(source);
            // These flags are set before any style is applied, so the result is marked this way
            // even when `styles` is empty.
            val.JO8c = true;
            val.FL0X();
            val.Overrides = false;
            if (styles.IsEmpty())
            {
                return val;
            }

            // The first style is applied through `GO4w`. Each later style then passes its
            // same-named property to `OA1K` on every property of the result, in sequence order.
            val.GO4w(styles.First<T>(), true, false);
            foreach (T style in styles.qVCM<T>(1))
            {
                foreach (lA1f prop in val.Props)
                {
                    prop.OA1K(style[prop.Name]);
                }
            }

            return val;
        }

        public static PVPe<PName> iO5P()
        {
            return zO8b.AOzM;
        }

        /// <summary>
        /// True when every changed name is a layout name from `CO5z`. An empty change list gives
        /// true, because `All` holds on an empty sequence.
        /// </summary>
        public static bool hO5o(this QuaratiaRP.Shapes.TooltipEventArgs<PName> changes)
        {
            IEnumerable<PName> p = changes.Tooltip;
            return p.All<PName>(CO5z.Contains);
        }

        public static IEnumerable<lA1f> JO5Q(this IEnumerable<lA1f> props, bool excludeIxStyles = false)
        {
            // Works on a copy so that adding `IX_STYLES` never changes the shared static set.
            var list = CO5z.lVD1<PName>();
            if (excludeIxStyles)
            {
                list.Add(PName.IX_STYLES);
            }

            return props.UO5G(list);
        }

        public static IEnumerable<lA1f> XO5f(this IEnumerable<lA1f> props)
        {
            return props.WO53(CO5z);
        }

        public static IEnumerable<lA1f> yO5v(this StyleStack<zO8b> chain)
        {
            return chain.GetProps(CO5z);
        }

        public static IEnumerable<lA1f> CO5n(this StyleStack<zO8b> chain)
        {
            return chain.GetProps(iO5P());
        }

        public static lA1f QO5e(this IEnumerable<lA1f> props, PName name)
        {
            return props.vV7G((prop) => prop.Name == name);
        }

        /// <summary>
        /// Casts the `BASE_STYLE` property. If a property with that name exists but is not a
        /// `DataProperty&lt;Guid&gt;`, the cast throws. The next three methods follow the same
        /// pattern for their own names and types.
        /// </summary>
        public static DataProperty<Guid> TO50(this IEnumerable<lA1f> props)
        {
            return (DataProperty<Guid>)props.vV7G((prop) => prop.Name == PName.BASE_STYLE);
        }

        public static DataProperty<string> DO5W(this IEnumerable<lA1f> props)
        {
            return (DataProperty<string>)props.vV7G((prop) => prop.Name == PName.FONT_NAME);
        }

        public static DataProperty<BoolOverride> IO5X(this IEnumerable<lA1f> props)
        {
            return (DataProperty<BoolOverride>)props.vV7G((prop) => prop.Name == PName.PLACED);
        }

        public static DataProperty<double> GO5Z(this IEnumerable<lA1f> props)
        {
            return (DataProperty<double>)props.vV7G((prop) => prop.Name == PName.ROTATION);
        }

        public static ValueList HO5S(this IEnumerable<lA1f> props)
        {
            return new ValueList(props.Select<lA1f, iOZi>((prop) => prop.mFgA(null)));
        }

        /// <summary>
        /// Expects `data` to be a `ValueList` and `versionValue` a `TV0l`; other types throw on the
        /// casts. `Select` is deferred, so each `lA1f.Load` runs only when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<lA1f> oO5u(this object data, object versionValue)
        {
            var version = (TV0l)versionValue;
            return ((ValueList)data).qVkl<iOZi>().Select<iOZi, lA1f>((propDict) => lA1f.Load(propDict, version, ELQe.ULf1(547044)));
        }

        /// <summary>
        /// A null style yields null rather than an empty stack. `xO57` below behaves the same way
        /// for a `QAge`.
        /// </summary>
        public static StyleStack<T> iO5l<T>(this T style) where T : gO41
        {
            if (style != null)
            {
                return new StyleStack<T>(new T[] { style });
            }

            return null;
        }

        public static QAge xO57(this object style)
        {
            if (style != null)
            {
                return new QAge(new zO8b[] { (zO8b)style });
            }

            return null;
        }

        /// <summary>
        /// Flattens the properties of all styles and keeps one per name. Later entries overwrite
        /// earlier ones, so the last style wins. Example: if S1 has FILL=a and S2 has FILL=b, the
        /// result holds FILL=b.
        /// </summary>
        public static IEnumerable<lA1f> FO5D(this IEnumerable<gO41> styles)
        {
            var props = new Dictionary<PName, lA1f>();
            foreach (lA1f prop in mVap.JVRQ<gO41>(styles).mVkR<gO41, lA1f>((style) => style.DO46(), false))
            {
                props[prop.Name] = prop;
            }

            return props.Values;
        }

        public static bool TO5C(this object style)
        {
            return style != null && HasFilterOverride(style);
        }

        /// <summary>
        /// Expects a `List&lt;OOzw.gOzE&gt;`. For each filter, any non-zero value in `yOzW` or
        /// `OOzQ` is reset to 0 and sets the grayscale flag, and so does a `COzv` that is already
        /// Grayscale. A flagged filter has its `COzv` forced to Grayscale. Example: `yOzW` = 0.4
        /// with `COzv` not Grayscale ends with `yOzW` = 0 and `COzv` = Grayscale.
        /// </summary>
        public static void WO5R(this object styles)
        {
            if (styles == null)
            {
                return;
            }

            bool isGrayscale;
            foreach (OOzw.gOzE item in (List<OOzw.gOzE>)styles)
            {
                // Reset for every item, so one filter's result never carries over to the next.
                isGrayscale = false;
                if (item.yOzW() != null && item.yOzW().Value != 0.0)
                {
                    isGrayscale = true;
                    item.yOzW().Value = 0.0;
                }

                if (item.OOzQ() != null && item.OOzQ().Value != 0.0)
                {
                    isGrayscale = true;
                    item.OOzQ().Value = 0.0;
                }

                if (item.COzv() != null)
                {
                    isGrayscale = item.COzv().Value == ColorStyle.Grayscale | isGrayscale;
                    if (item.COzv().Value != ColorStyle.Grayscale && isGrayscale)
                    {
                        item.COzv().Value = ColorStyle.Grayscale;
                    }
                }

                // Written on every filter that has this property, flagged or not, choosing one of
                // two strings by the flag.
                if (item.bOze() != null)
                {
                    item.bOze().Value = (isGrayscale ? ELQe.ULf1(212758) : ELQe.ULf1(212730));
                }
            }
        }

        /// <summary>
        /// True only when the `KAy8` property is overridden and its value, cast to int, is
        /// non-zero. The style must be a `kAyo&lt;OOzw.gOzE&gt;`, or the casts throw.
        /// </summary>
        private static bool HasFilterOverride(this object style)
        {
            return style != null && eA1s.Overridden(((kAyo<OOzw.gOzE>)style).KAy8()) && (int)((kAyo<OOzw.gOzE>)style).KAy8().Value != 0;
        }

        /// <summary>
        /// Returns 0.0 when the filter override is active and 1.0 otherwise, including for a null
        /// style.
        /// </summary>
        public static double ColorSaturation(this object style)
        {
            if (!style.TO5C())
            {
                return 1.0;
            }

            return 0.0;
        }
    }
}
