/*
 * Writes the property values of style and group objects to the writer passed in as object, cast to
 * ufv.Qfh. WriteProperties opens a writer scope and hands the owner's filtered properties to
 * WritePropertyList. WritePropertyList handles five property names directly and writes each other
 * property as its name followed by a value chosen by its GreV<T> type. It calls the small helpers
 * for sizes, points, alignments and line styles, and recurses through u2XV for state style
 * collections. WriteFontProperties handles font and foreground-fill values on their own: it strips
 * their names from the shared set, can replace them from the page theme and defaults, and formats
 * them through wtR.HtY.fgWQ.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using Trex;

namespace RPFileController.XmlConverters
{
    public static partial class DataObjectListImplyConverter
    {
        /// <summary>
        /// Returns at once unless owner is an Err8.rrra, and casts owner to Vrr4.GroupElement only
        /// when set is null. The five font and fill names are removed from set on every call that
        /// gets past that check, even when the style holds none of them, so later code that reads
        /// the same set no longer sees them.
        /// </summary>
        private static void WriteFontProperties(this object owner, object writer, object page, object defaults, ref BGc.IGt<PName> set)
        {
            Err8.rrra style = owner as Err8.rrra;
            if (style == null)
            {
                return;
            }

            if (set == null)
            {
                // Built from the names in the owner's Props only when the caller passed null;
                // because set is by ref, the caller gets this instance back.
                set = FHt.jHD.I2eH<PName>(FHt.jHD.Select<qreK.PropertyValue, PName>(((Vrr4.GroupElement)owner).Props, prop => prop.Name));
            }

            set.Remove(PName.FONT_NAME);
            set.Remove(PName.FONT_WEIGHT);
            set.Remove(PName.FONT_STYLE);
            set.Remove(PName.FONT_STRETCH);
            set.Remove(PName.FORE_GROUND_FILL);

            // Create a dictionary to hold the properties and their values
            Dictionary<PName, object> propsOut = new Dictionary<PName, object>();

            // Each value enters propsOut only when vrr2.wrrC.Kn5y accepts the matching style
            // getter, so the keys in propsOut decide what is rewritten and written below.
            if (vrr2.wrrC.Kn5y(style.znc3()))
            {
                propsOut[PName.FONT_NAME] = style.FontName;
            }

            if (vrr2.wrrC.Kn5y(style.kncW()))
            {
                propsOut[PName.FONT_WEIGHT] = style.FontWeight;
            }

            if (vrr2.wrrC.Kn5y(style.NncM()))
            {
                propsOut[PName.FONT_STYLE] = style.FontStyle;
            }

            if (vrr2.wrrC.Kn5y(style.hncH()))
            {
                propsOut[PName.FONT_STRETCH] = style.FontStretch;
            }

            if (vrr2.wrrC.Kn5y(style.tnIg()))
            {
                propsOut[PName.FORE_GROUND_FILL] = style.ForeGroundFill;
            }

            // Stays the style's own typeface unless the theme branch below builds a new one.
            NrKX.CrKf typeface = style.Typeface;
            // page must be an NtI.rt9, or this cast throws; a null theme skips all theme handling.
            KrrO.Orr7 theme = ((NtI.rt9)page).CgMy();

            if (theme != null)
            {
                // Both Jrkg.lrkS.FontFamily on the style's capabilities and Gryj.sryw.unYK on the
                // theme must be true.
                if (Jrkg.lrkS.FontFamily(style.Capabilities) && Gryj.sryw.unYK(theme))
                {
                    if (defaults != null)
                    {
                        // Only keys already present are overwritten. For example, if the style
                        // supplied FONT_WEIGHT but not FONT_STYLE, weight takes the parent's
                        // FontWeight and no style entry is added.
                        Quaratia.Model.Style.ObjectStyle parentFont = (Quaratia.Model.Style.ObjectStyle)defaults;

                        if (propsOut.ContainsKey(PName.FONT_WEIGHT))
                        {
                            propsOut[PName.FONT_WEIGHT] = parentFont.FontWeight;
                        }

                        if (propsOut.ContainsKey(PName.FONT_STYLE))
                        {
                            propsOut[PName.FONT_STYLE] = parentFont.FontStyle;
                        }

                        if (propsOut.ContainsKey(PName.FONT_STRETCH))
                        {
                            propsOut[PName.FONT_STRETCH] = parentFont.FontStretch;
                        }
                    }

                    // FONT_NAME is set from the theme even when the style did not supply it, so it
                    // is then always written.
                    propsOut[PName.FONT_NAME] = theme.Pn52().Value;
                    // Missing keys come back as null through GetValueOrNull, so the nullable casts
                    // pass null for weight, style or stretch that were never collected; the result
                    // of UnPy replaces the constructed typeface.
                    typeface = new NrKX.CrKf((string)propsOut.GetValueOrNull(PName.FONT_NAME), (int?)propsOut.GetValueOrNull(PName.FONT_WEIGHT), (AxFontStyle?)propsOut.GetValueOrNull(PName.FONT_STYLE), (int?)propsOut.GetValueOrNull(PName.FONT_STRETCH));
                    typeface = typeface.UnPy();
                }

                if (Jrkg.lrkS.FontFill(style.Capabilities) && Gryj.sryw.unYK(theme))
                {
                    // The default fill is used only when the style contributed none of its own.
                    if (defaults != null && !propsOut.ContainsKey(PName.FORE_GROUND_FILL))
                    {
                        propsOut[PName.FORE_GROUND_FILL] = ((Quaratia.Model.Style.ObjectStyle)defaults).ForeGroundFill;
                    }

                    if (propsOut.ContainsKey(PName.FORE_GROUND_FILL))
                    {
                        GrVi.drVX fill = (GrVi.drVX)propsOut[PName.FORE_GROUND_FILL];
                        // The fill is replaced by the value mFQ4 returns, given the theme's
                        // ColorSaturation through IFQ2, and stored back under the same key.
                        fill = fill.mFQ4();
                        fill.IFQ2(Gryj.sryw.ColorSaturation(theme));
                        propsOut[PName.FORE_GROUND_FILL] = fill;
                    }
                }
            }

            // The predicate is true for every key except FORE_GROUND_FILL, so with only a fill
            // collected it is never true for any key. The result of b2eI goes to fgWQ together
            // with the typeface.
            bool hasFontKeys = FHt.jHD.b2eI<PName>(propsOut.Keys, key => key != PName.FORE_GROUND_FILL);
            Dictionary<string, string> fontValues = wtR.HtY.fgWQ(style, page, true, typeface, hasFontKeys);

            // Name, weight and style are swapped for strings from fontValues. The indexer throws
            // if fgWQ returned no entry for a key. FONT_STRETCH keeps its collected value and is
            // written through ToString.
            if (propsOut.ContainsKey(PName.FONT_NAME))
            {
                propsOut[PName.FONT_NAME] = fontValues[fraD.xraI.qESJ(284994)];
            }

            if (propsOut.ContainsKey(PName.FONT_WEIGHT))
            {
                propsOut[PName.FONT_WEIGHT] = fontValues[fraD.xraI.qESJ(145626)];
            }

            if (propsOut.ContainsKey(PName.FONT_STYLE))
            {
                propsOut[PName.FONT_STYLE] = fontValues[fraD.xraI.qESJ(145652)];
            }

            // Write out the properties from propsOut
            ufv.Qfh xml = (ufv.Qfh)writer;
            // Each entry writes its name through y2Xz and then its value.
            foreach (KeyValuePair<PName, object> p in propsOut)
            {
                xml.OF6y(y2Xz(p.Key), false);

                // Fill values go through R2X8 with true as the last argument; every other value is
                // written as its ToString text.
                GrVi.drVX fill = p.Value as GrVi.drVX;
                if (fill == null)
                {
                    xml.eF6a(p.Value.ToString(), false);
                }
                else
                {
                    R2X8(fill, writer, page, true);
                }
            }
        }

        /// <summary>
        /// Returns null both for an absent key and for a key whose stored value is null, so callers
        /// cannot tell the two apart.
        /// </summary>
        private static object GetValueOrNull(this Dictionary<PName, object> props, PName name)
        {
            if (!props.ContainsKey(name))
            {
                return null;
            }
            return props[name];
        }

        /// <summary>
        /// owner must be an errR.jrri&lt;errH.zrrU&gt;, whose Inl6 picks the properties for set.
        /// The scope from h2ix is disposed in finally, so it is closed even when writing throws.
        /// </summary>
        public static void WriteProperties(this object owner, object writer, object page, BGc.IGt<PName> set)
        {
            ufv.Qfh.fi0 tag = ((ufv.Qfh)writer).h2ix();
            try
            {
                WritePropertyList(((errR.jrri<errH.zrrU>)owner).Inl6(set), writer, page, set);
            }
            finally
            {
                tag.Dispose();
            }
        }

        /// <summary>
        /// The properties pass through lnYR with set and then TnYS before the switch.
        /// </summary>
        private static void WritePropertyList(this IEnumerable<qreK.PropertyValue> props, object writer, object page, BGc.IGt<PName> set)
        {
            ufv.Qfh xml = (ufv.Qfh)writer;

            foreach (qreK.PropertyValue prop in Gryj.sryw.TnYS(Gryj.sryw.lnYR(props, set)))
            {
                switch (prop.Name)
                {
                    case PName.BOLD:
                        {
                            // Written only when CiA.yig.X2Qe accepts the override; True picks
                            // between the two value strings.
                            BoolOverride? bold = (BoolOverride?)prop.fF50();
                            if (CiA.yig.X2Qe(bold))
                            {
                                xml.f2iK(fraD.xraI.qESJ(285020), CiA.yig.True(bold.Value) ? fraD.xraI.qESJ(137970) : fraD.xraI.qESJ(285044), false, false);
                            }
                            break;
                        }
                    case PName.ITALIC:
                        {
                            BoolOverride? italic = (BoolOverride?)prop.fF50();
                            if (CiA.yig.X2Qe(italic))
                            {
                                xml.f2iK(fraD.xraI.qESJ(285060), CiA.yig.True(italic.Value) ? fraD.xraI.qESJ(45700) : fraD.xraI.qESJ(285044), false, false);
                            }
                            break;
                        }
                    case PName.LINE_SPACING:
                        {
                            // A spacing within 1e-05 of zero, such as 0.000001, writes the same
                            // fixed string as the bold and italic false branch; 1.5 is formatted
                            // by hgW3 for this page.
                            double spacing = (double)prop.fF50();
                            string value = !global::MathUtilities.MathExtensions.IsZero(spacing, 1e-05)
                                ? wtR.HtY.hgW3(spacing, PName.LINE_SPACING, page)
                                : fraD.xraI.qESJ(285044);
                            xml.f2iK(fraD.xraI.qESJ(285096), value, false, false);
                            break;
                        }
                    case PName.CHARACTER_SPACING:
                        {
                            double spacing = (double)prop.fF50();
                            // The spacing is boxed before it goes to ngWZ.
                            xml.f2iK(fraD.xraI.qESJ(285122), wtR.HtY.ngWZ((object)spacing), false, false);
                            break;
                        }
                    case PName.PLACED:
                        // The property is cast to vreM.Ores, and the negation of its Placed flag
                        // is written.
                        xml.w2iP(r2bu(fraD.xraI.qESJ(285082)), !((vreM.Ores)(object)prop).Placed, false);
                        break;
                    default:
                        // The name is written before the type tests, and the first matching test
                        // decides how the value is written.
                        xml.OF6y(y2Xz(prop.Name), false);

                        if (prop is GreV<bool>)
                        {
                            xml.eF6a((bool)prop.fF50());
                        }
                        else if (prop is GreV<string>)
                        {
                            xml.eF6a(prop.fF50().ToString(), false);
                        }
                        else if (prop is GreV<Guid>)
                        {
                            xml.eF6a((Guid)prop.fF50());
                        }
                        else if (prop is GreV<double>)
                        {
                            xml.eF6a(wtR.HtY.hgW3((double)prop.fF50(), prop.Name, page), false);
                        }
                        else if (prop is GreV<AxStringAlignment>)
                        {
                            xml.eF6a(wtR.HtY.AgWA((AxStringAlignment)prop.fF50(), prop.Name), false);
                        }
                        else if (prop is GreV<LetterCasing>)
                        {
                            xml.eF6a(wtR.HtY.bgWm((LetterCasing)prop.fF50()), false);
                        }
                        else if (prop is GreV<GrVi.drVX>)
                        {
                            // Unlike the font fill, the last argument here comes from CiA.yig.E2Uh
                            // for the property's name.
                            R2X8((GrVi.drVX)prop.fF50(), writer, page, CiA.yig.E2Uh(prop.Name));
                        }
                        else if (prop is GreV<LineStyle>)
                        {
                            WriteLineStyle(((GreV<LineStyle>)(object)prop).Value, writer);
                        }
                        else if (prop is GreV<nlR.StateStyleCollection>)
                        {
                            nlR.StateStyleCollection items = (nlR.StateStyleCollection)prop.fF50();
                            // The collection is written in its own scope: each item writes its
                            // name through r2bu and then recurses into u2XV with the same set.
                            ufv.Qfh.fi0 tag = xml.h2ix();
                            try
                            {
                                foreach (Err8.rrra item in items)
                                {
                                    xml.OF6y(r2bu(item.Name), false);
                                    u2XV(item, writer, page, set, false, null);
                                }
                            }
                            finally
                            {
                                tag.Dispose();
                            }
                        }
                        else if (prop is GreV<xrnm.wrnp>)
                        {
                            WriteSize((xrnm.wrnp)prop.fF50(), writer);
                        }
                        else if (prop is GreV<irxv.srxh>)
                        {
                            WritePoint((irxv.srxh)prop.fF50(), writer);
                        }
                        else if (prop is GreV<ColorStyle>)
                        {
                            xml.eF6a(I2Bb((Enum)(ColorStyle)prop.fF50()), false);
                        }
                        else if (prop is GreV<ImageRepeat>)
                        {
                            xml.eF6a(wtR.HtY.vgWk((ImageRepeat)prop.fF50()), false);
                        }
                        else if (prop is GreV<LayoutAlignment>)
                        {
                            xml.eF6a(I2Bb((Enum)(LayoutAlignment)prop.fF50()), false);
                        }
                        else if (prop is GreV<Orkk.AlignmentPair>)
                        {
                            WriteAlignment((Orkk.AlignmentPair)prop.fF50(), writer);
                        }
                        else if (prop is GreV<Yl3.ImageAsset>)
                        {
                            // Image assets and OrVn.SrVx values only call jF6f; nothing is read
                            // from the property.
                            xml.jF6f();
                        }
                        else if (prop is GreV<OrVn.SrVx>)
                        {
                            xml.jF6f();
                        }
                        else if (prop is GreV<VrxX.brxf>)
                        {
                            d2Xt((VrxX.brxf)prop.fF50(), writer);
                        }
                        else if (!(prop is GreV<Position>))
                        {
                            throw new Exception(string.Format(fraD.xraI.qESJ(285158), prop.GetType()));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Horizontal is written before vertical, with no scope of its own.
        /// </summary>
        public static void WriteAlignment(this Orkk.AlignmentPair alignment, object writer)
        {
            ((ufv.Qfh)writer).eF6a(I2Bb((Enum)alignment.Horizontal), false);
            ((ufv.Qfh)writer).eF6a(I2Bb((Enum)alignment.Vertical), false);
        }

        public static void WritePoint(this irxv.srxh point, object writer)
        {
            // X and Y are written inside one scope, which is disposed even if a write throws.
            ufv.Qfh.fi0 tag = ((ufv.Qfh)writer).h2ix();
            try
            {
                ((ufv.Qfh)writer).s2iZ(fraD.xraI.qESJ(80440), point.X, false);
                ((ufv.Qfh)writer).s2iZ(fraD.xraI.qESJ(80446), point.Y, false);
            }
            finally
            {
                tag.Dispose();
            }
        }

        public static void WriteSize(this xrnm.wrnp size, object writer)
        {
            // Width and height are written inside one scope, in that order.
            ufv.Qfh.fi0 tag = ((ufv.Qfh)writer).h2ix();
            try
            {
                ((ufv.Qfh)writer).s2iZ(fraD.xraI.qESJ(80452), size.Width, false);
                ((ufv.Qfh)writer).s2iZ(fraD.xraI.qESJ(80466), size.Height, false);
            }
            finally
            {
                tag.Dispose();
            }
        }

        /// <summary>
        /// Several line styles collapse onto one string: the four dash kinds share one, the three
        /// dot kinds share another. Unknown values write the same string as Solid.
        /// </summary>
        public static void WriteLineStyle(this LineStyle lineStyle, object writer)
        {
            ufv.Qfh xml = (ufv.Qfh)writer;
            switch (lineStyle)
            {
                case LineStyle.Solid:
                    xml.eF6a(fraD.xraI.qESJ(41006), false);
                    break;
                case LineStyle.Dash:
                case LineStyle.LongDash:
                case LineStyle.DashDot:
                case LineStyle.DashDotDot:
                    xml.eF6a(fraD.xraI.qESJ(285246), false);
                    break;
                case LineStyle.Dot:
                case LineStyle.RoundDot:
                case LineStyle.SquareDot:
                    xml.eF6a(fraD.xraI.qESJ(285262), false);
                    break;
                case LineStyle.Double:
                    xml.eF6a(fraD.xraI.qESJ(271030), false);
                    break;
                default:
                    xml.eF6a(fraD.xraI.qESJ(41006), false);
                    break;
            }
        }

        private static void WriteColor(this XrKJ.WrKo color, object writer)
        {
            // R, lnQH() and B go through o2if, and tnQW() goes through s2iZ, all within one scope.
            ufv.Qfh.fi0 tag = ((ufv.Qfh)writer).h2ix();
            try
            {
                ((ufv.Qfh)writer).o2if(fraD.xraI.qESJ(270480), color.R, false);
                ((ufv.Qfh)writer).o2if(fraD.xraI.qESJ(285278), color.lnQH(), false);
                ((ufv.Qfh)writer).o2if(fraD.xraI.qESJ(28308), color.B, false);
                ((ufv.Qfh)writer).s2iZ(fraD.xraI.qESJ(33154), color.tnQW(), false);
            }
            finally
            {
                tag.Dispose();
            }
        }
    }
}
