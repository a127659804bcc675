/*
 * Writes styling properties to a writer object through extension methods. xISS opens a writer
 * scope, gets the properties of a style stack for a given diff and hands them to WriteProps.
 * WriteProps switches on the property name, then on the property's value type, and writes a key
 * and a value, or passes the value to a helper for alignment pairs, vectors, sizes, line styles,
 * shadows and nested dictionaries. WriteFontProperties handles font and foreground fill
 * separately: it collects the values reported as set, may replace them from diff and the output
 * state, and rewrites name, weight and style from a generated map before writing them. Each scope
 * taken from aVpW here is disposed in a finally block, so nested output is closed even when
 * writing throws.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;

namespace yIS3
{
    public static partial class XISY
    {
        /// <summary>
        /// Returns without writing anything unless val is a zO8b. val is also cast to gO41 when
        /// removeProps has to be built, so it must be both types. The five font and fill names are
        /// always struck from removeProps, even when none of them ends up written, so the set the
        /// caller passed by ref no longer contains them.
        /// </summary>
        private static void WriteFontProperties(this object val, object writer, object xaml, object diff, ref zVPW.PVPe<PName> removeProps)
        {
            var textFormat = val as UO8i.zO8b;
            if (textFormat == null)
            {
                return;
            }

            // When the caller passes null, the set is built from the names of all of val's Props,
            // and the ref parameter hands the new set back to the caller.
            if (removeProps == null)
            {
                removeProps = eVaz.mVap.hVCN<PName>(eVaz.mVap.Select<tA1v.lA1f, PName>(((CO4U.gO41)val).Props, prop => prop.Name));
            }
            removeProps.Remove(PName.FONT_NAME);
            removeProps.Remove(PName.FONT_WEIGHT);
            removeProps.Remove(PName.FONT_STYLE);
            removeProps.Remove(PName.FONT_STRETCH);
            removeProps.Remove(PName.FORE_GROUND_FILL);

            // Only keys whose eA1T check passes are stored here, and the final loop writes exactly
            // the keys left in this dictionary, so an unset property produces no output at all.
            var saved = new Dictionary<PName, object>();
            if (XA19.eA1s.eA1T(textFormat.tO8u()))
            {
                saved[PName.FONT_NAME] = textFormat.FontName;
            }
            if (XA19.eA1s.eA1T(textFormat.YOJy()))
            {
                saved[PName.FONT_WEIGHT] = textFormat.FontWeight;
            }
            if (XA19.eA1s.eA1T(textFormat.kOJU()))
            {
                saved[PName.FONT_STYLE] = textFormat.FontStyle;
            }
            if (XA19.eA1s.eA1T(textFormat.AOJA()))
            {
                saved[PName.FONT_STRETCH] = textFormat.FontStretch;
            }
            if (XA19.eA1s.eA1T(textFormat.XOJm()))
            {
                saved[PName.FORE_GROUND_FILL] = textFormat.ForeGroundFill;
            }

            // typeface keeps the format's own value unless the font-family branch below rebuilds
            // it; whichever one results is passed to xyWw.
            eAhI.tAhV typeface = textFormat.Typeface;
            iA1F.HA1L metrics = ((OutputGeneration.HtmlOutputGenerator)xaml).OutputStates;
            if (metrics != null)
            {
                // Both this branch and the fill branch need a non-null OutputStates and a true
                // TO5C check. Weight, style and stretch are taken from diff only when they were
                // already saved. The font name is set from metrics in every case, so it is written
                // even if it was not set on the format. Example: saved holds only a weight of 700
                // and diff has a weight of 400; afterwards saved holds a weight of 400 and a
                // FONT_NAME entry.
                if (StyleSupport.CapabilityExtensions.FontFamily(textFormat.Capabilities) && VOPp.oOP2.TO5C(metrics))
                {
                    if (diff != null)
                    {
                        if (saved.ContainsKey(PName.FONT_WEIGHT))
                        {
                            saved[PName.FONT_WEIGHT] = ((gAg0.QAge)diff).FontWeight;
                        }
                        if (saved.ContainsKey(PName.FONT_STYLE))
                        {
                            saved[PName.FONT_STYLE] = ((gAg0.QAge)diff).FontStyle;
                        }
                        if (saved.ContainsKey(PName.FONT_STRETCH))
                        {
                            saved[PName.FONT_STRETCH] = ((gAg0.QAge)diff).FontStretch;
                        }
                    }
                    saved[PName.FONT_NAME] = metrics.jAy2().Value;
                    // GetOrNull yields null for any part that is not in saved, so the nullable
                    // casts pass null for those parts of the new typeface, and the result of mAhE
                    // replaces it.
                    typeface = new eAhI.tAhV((string)saved.GetOrNull(PName.FONT_NAME), (int?)saved.GetOrNull(PName.FONT_WEIGHT), (AxFontStyle?)saved.GetOrNull(PName.FONT_STYLE), (int?)saved.GetOrNull(PName.FONT_STRETCH));
                    typeface = typeface.mAhE();
                }

                if (StyleSupport.CapabilityExtensions.FontFill(textFormat.Capabilities) && VOPp.oOP2.TO5C(metrics))
                {
                    // The fill from diff is used only when the format had no fill of its own, so a
                    // fill set on the format wins over diff.
                    if (diff != null && !saved.ContainsKey(PName.FORE_GROUND_FILL))
                    {
                        saved[PName.FORE_GROUND_FILL] = ((gAg0.QAge)diff).ForeGroundFill;
                    }
                    // The value returned by iFNW is the one that gets the saturation from the
                    // output state and is stored back, so the written fill is the adjusted one.
                    if (saved.ContainsKey(PName.FORE_GROUND_FILL))
                    {
                        var foreGround = (gAlY.qAlB)saved[PName.FORE_GROUND_FILL];
                        foreGround = foreGround.iFNW();
                        foreGround.EFNX(VOPp.oOP2.ColorSaturation(metrics));
                        saved[PName.FORE_GROUND_FILL] = foreGround;
                    }
                }
            }

            // The AV7e result over the saved keys with WPP1 goes to xyWw together with the
            // typeface; the map it returns supplies the written text for name, weight and style.
            bool handled = eVaz.mVap.AV7e<PName>(saved.Keys, a => a.WPP1());
            Dictionary<string, string> map = PyWO.gyWU.xyWw(textFormat, xaml, true, typeface, handled);
            // Name, weight and style are replaced by map strings, while stretch and fill keep the
            // values gathered above. The lookups use the indexer, so if the map lacks one of these
            // keys a KeyNotFoundException is thrown.
            if (saved.ContainsKey(PName.FONT_NAME))
            {
                saved[PName.FONT_NAME] = map[lLQ0.ELQe.ULf1(291186)];
            }
            if (saved.ContainsKey(PName.FONT_WEIGHT))
            {
                saved[PName.FONT_WEIGHT] = map[lLQ0.ELQe.ULf1(144036)];
            }
            if (saved.ContainsKey(PName.FONT_STYLE))
            {
                saved[PName.FONT_STYLE] = map[lLQ0.ELQe.ULf1(144062)];
            }

            // Each entry writes its key through wISR and then its value: fills go through oISD
            // with true, and every other value is written as its ToString text.
            foreach (var item in saved)
            {
                ((UVpG.nVp3)writer).vLDT(wISR(item.Key), false);
                var fill = item.Value as gAlY.qAlB;
                if (fill != null)
                {
                    oISD(fill, writer, xaml, true);
                }
                else
                {
                    ((UVpG.nVp3)writer).tLDj(item.Value.ToString(), false);
                }
            }
        }

        /// <summary>
        /// Returns null for a missing key instead of throwing. A key stored with a null value also
        /// comes back as null, so callers cannot tell the two cases apart.
        /// </summary>
        private static object GetOrNull(this Dictionary<PName, object> obj, PName key)
        {
            if (!obj.ContainsKey(key))
            {
                return null;
            }
            return obj[key];
        }

        /// <summary>
        /// val must be a StyleStack of gOzE or the cast throws. The props for diff are written
        /// inside a scope from aVpW, and the finally block disposes that scope even when a property
        /// write throws.
        /// </summary>
        public static void xISS(this object val, object writer, object xaml, zVPW.PVPe<PName> diff)
        {
            var scope = ((UVpG.nVp3)writer).aVpW();
            try
            {
                ((Quaratia.Styling.StyleStack<OOzw.gOzE>)val).GetProps(diff).WriteProps(writer, xaml, diff);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// The loop runs over the props after WO53 has applied diff and qO5t has been applied to
        /// that result. The enumerator is handled by hand with a finally block, so it is disposed
        /// when a property type is not supported and an exception leaves the loop.
        /// </summary>
        private static void WriteProps(this IEnumerable<tA1v.lA1f> props, object writer, object xaml, zVPW.PVPe<PName> diff)
        {
            IEnumerator<tA1v.lA1f> enumerator = null;
            try
            {
                enumerator = VOPp.oOP2.qO5t(VOPp.oOP2.WO53(props, diff)).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    tA1v.lA1f prop = enumerator.Current;
                    switch (prop.Name)
                    {
                        // Bold and italic are written only when fIHL accepts the override. True
                        // picks the first value, and otherwise the same ULf1(291236) value used
                        // for zero line spacing is written.
                        case PName.BOLD:
                            {
                                BoolOverride? overrideValue = (BoolOverride?)prop.QFgN();
                                if (nI9b.oI9j.fIHL(overrideValue))
                                {
                                    ((UVpG.nVp3)writer).DVp7(lLQ0.ELQe.ULf1(291212), nI9b.oI9j.True(overrideValue.Value) ? lLQ0.ELQe.ULf1(137076) : lLQ0.ELQe.ULf1(291236), false, false);
                                }
                                break;
                            }
                        case PName.ITALIC:
                            {
                                BoolOverride? overrideValue = (BoolOverride?)prop.QFgN();
                                if (nI9b.oI9j.fIHL(overrideValue))
                                {
                                    ((UVpG.nVp3)writer).DVp7(lLQ0.ELQe.ULf1(291252), nI9b.oI9j.True(overrideValue.Value) ? lLQ0.ELQe.ULf1(44816) : lLQ0.ELQe.ULf1(291236), false, false);
                                }
                                break;
                            }
                        case PName.LINE_SPACING:
                            {
                                // The value is unboxed as double and throws if the property holds
                                // anything else. A spacing counted as zero by IsZero within 1e-05
                                // writes the shared constant, and any other spacing is formatted
                                // by NyWM. Example: 0.000004 writes the constant, and 1.5 writes
                                // NyWM(1.5).
                                var value = (double)prop.QFgN();
                                ((UVpG.nVp3)writer).DVp7(lLQ0.ELQe.ULf1(291288), global::Utilities.Numerics.NumericExtensions.IsZero(value, 1e-05) ? lLQ0.ELQe.ULf1(291236) : PyWO.gyWU.NyWM(value, PName.LINE_SPACING, xaml), false, false);
                                break;
                            }
                        case PName.CHARACTER_SPACING:
                            {
                                // Character spacing has no zero case: every value is formatted by
                                // MyWf.
                                var value = (double)prop.QFgN();
                                ((UVpG.nVp3)writer).DVp7(lLQ0.ELQe.ULf1(291314), PyWO.gyWU.MyWf(value), false, false);
                                break;
                            }
                        // The property must be a BoolProperty. BVp6 receives the negation of its
                        // Placed flag, so true is passed when the property is not placed.
                        case PName.PLACED:
                            {
                                ((UVpG.nVp3)writer).BVp6(SIK1(lLQ0.ELQe.ULf1(291274)), !((Quaratia.DataModel.Properties.BoolProperty)prop).Placed, false);
                                break;
                            }
                        // The key is written through wISR before the value type is known. The type
                        // checks run in order, and the first match writes the value and breaks.
                        default:
                            {
                                ((UVpG.nVp3)writer).vLDT(wISR(prop.Name), false);

                                if (prop is Quaratia.DataModel.Properties.DataProperty<bool>)
                                {
                                    ((UVpG.nVp3)writer).tLDj((bool)prop.QFgN());
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<string>)
                                {
                                    ((UVpG.nVp3)writer).tLDj(prop.QFgN().ToString(), false);
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<Guid>)
                                {
                                    ((UVpG.nVp3)writer).tLDj((Guid)prop.QFgN());
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<double>)
                                {
                                    ((UVpG.nVp3)writer).tLDj(PyWO.gyWU.NyWM((double)prop.QFgN(), prop.Name, xaml), false);
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<AxStringAlignment>)
                                {
                                    ((UVpG.nVp3)writer).tLDj(PyWO.gyWU.pyWb((AxStringAlignment)prop.QFgN(), prop.Name), false);
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<LetterCasing>)
                                {
                                    ((UVpG.nVp3)writer).tLDj(PyWO.gyWU.hyWG((LetterCasing)prop.QFgN()), false);
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<gAlY.qAlB>)
                                {
                                    // Unlike the font path, which always passes true, the last
                                    // argument of oISD here comes from BI9e for this property's
                                    // name.
                                    oISD((gAlY.qAlB)prop.QFgN(), writer, xaml, nI9b.oI9j.BI9e(prop.Name));
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<LineStyle>)
                                {
                                    AISk(((Quaratia.DataModel.Properties.DataProperty<LineStyle>)prop).Value, writer);
                                    break;
                                }

                                if (prop is Quaratia.DataModel.Properties.DataProperty<DOZ1.SOZy>)
                                {
                                    // A nested dictionary gets its own scope. Each element is cast
                                    // to zO8b in the foreach and throws if it is another type. Its
                                    // name is written through SIK1, not wISR, and it is then
                                    // written by kISW with the same diff.
                                    DOZ1.SOZy dict = (DOZ1.SOZy)prop.QFgN();
                                    var scope = ((UVpG.nVp3)writer).aVpW();
                                    try
                                    {
                                        foreach (UO8i.zO8b item in dict)
                                        {
                                            ((UVpG.nVp3)writer).vLDT(SIK1(item.Name), false);
                                            kISW(item, writer, xaml, diff, false, null);
                                        }
                                    }
                                    finally
                                    {
                                        scope.Dispose();
                                    }
                                    break;
                                }

                                // The remaining value types are matched by type pattern. Image
                                // sources and mAZg values write only MLDb. A Position writes
                                // nothing further, so only its key appears. Any other type throws,
                                // which ends the whole write.
                                switch (prop)
                                {
                                    case Quaratia.DataModel.Properties.DataProperty<global::Geometry.Size2D> _:
                                        iISa((global::Geometry.Size2D)prop.QFgN(), writer);
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<global::Quaratia.Geometry.Vector2D> _:
                                        jISl((global::Quaratia.Geometry.Vector2D)prop.QFgN(), writer);
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.Drawing.ColorStyle> _:
                                        ((UVpG.nVp3)writer).tLDj(pIuk((Quaratia.Platform.Drawing.ColorStyle)prop.QFgN()), false);
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<ImageRepeat> _:
                                        ((UVpG.nVp3)writer).tLDj(PyWO.gyWU.byWj((ImageRepeat)prop.QFgN()), false);
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<LayoutAlignment> _:
                                        ((UVpG.nVp3)writer).tLDj(pIuk((LayoutAlignment)prop.QFgN()), false);
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<global::Alignment.AlignmentPair> _:
                                        zISK((global::Alignment.AlignmentPair)prop.QFgN(), writer);
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<SOWk.CacheableImageSource> _:
                                        ((UVpG.nVp3)writer).MLDb();
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<yAZN.mAZg> _:
                                        ((UVpG.nVp3)writer).MLDb();
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<Dast.Effects.Shadow> _:
                                        UISC((Dast.Effects.Shadow)prop.QFgN(), writer);
                                        break;
                                    case Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.Position> _:
                                        break;
                                    default:
                                        throw new Exception(string.Format(lLQ0.ELQe.ULf1(291350), prop.GetType()));
                                }

                                break;
                            }
                    }
                }
            }
            finally
            {
                // The null check covers the case where building the sequence or calling
                // GetEnumerator throws before the enumerator is assigned.
                if (enumerator != null) { enumerator.Dispose(); }
            }
        }

        /// <summary>
        /// Writes the horizontal part and then the vertical part as two values in a row, with no
        /// scope of their own.
        /// </summary>
        public static void zISK(this global::Alignment.AlignmentPair point, object writer)
        {
            ((UVpG.nVp3)writer).tLDj(pIuk(point.Horizontal), false);
            ((UVpG.nVp3)writer).tLDj(pIuk(point.Vertical), false);
        }

        /// <summary>
        /// X and Y are written inside their own scope as two numeric entries under ULf1 keys, so
        /// the vector appears as one nested group.
        /// </summary>
        public static void jISl(this global::Quaratia.Geometry.Vector2D point, object writer)
        {
            var scope = ((UVpG.nVp3)writer).aVpW();
            try
            {
                ((UVpG.nVp3)writer).MVpR(lLQ0.ELQe.ULf1(79912), point.X, false);
                ((UVpG.nVp3)writer).MVpR(lLQ0.ELQe.ULf1(79918), point.Y, false);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Same layout as the vector: width then height as two numeric entries inside one scope.
        /// </summary>
        public static void iISa(this global::Geometry.Size2D size, object writer)
        {
            var scope = ((UVpG.nVp3)writer).aVpW();
            try
            {
                ((UVpG.nVp3)writer).MVpR(lLQ0.ELQe.ULf1(79924), size.Width, false);
                ((UVpG.nVp3)writer).MVpR(lLQ0.ELQe.ULf1(79938), size.Height, false);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Maps the integer value of the style onto four outputs: 2, 3, 4 and 7 share one string,
        /// 5, 6 and 8 share another, and 9 has its own. Every other value, including 0, 1 and any
        /// undefined number, writes the fallback. Example: (LineStyle)6 writes the ULf1(291454)
        /// string.
        /// </summary>
        public static void AISk(this LineStyle style, object writer)
        {
            switch ((int)style)
            {
                case 2:
                case 3:
                case 4:
                case 7:
                    ((UVpG.nVp3)writer).tLDj(lLQ0.ELQe.ULf1(291438), false);
                    break;
                case 5:
                case 6:
                case 8:
                    ((UVpG.nVp3)writer).tLDj(lLQ0.ELQe.ULf1(291454), false);
                    break;
                case 9:
                    ((UVpG.nVp3)writer).tLDj(lLQ0.ELQe.ULf1(277840), false);
                    break;
                default:
                    ((UVpG.nVp3)writer).tLDj(lLQ0.ELQe.ULf1(40184), false);
                    break;
            }
        }

        /// <summary>
        /// Writes R, NAYn() and B through BVpD and DAYo() through MVpR, all inside a single scope
        /// that is closed in the finally block.
        /// </summary>
        private static void WriteDashes(this KABK.fABu dashes, object writer)
        {
            var scope = ((UVpG.nVp3)writer).aVpW();
            try
            {
                ((UVpG.nVp3)writer).BVpD(lLQ0.ELQe.ULf1(277290), dashes.R, false);
                ((UVpG.nVp3)writer).BVpD(lLQ0.ELQe.ULf1(291470), dashes.NAYn(), false);
                ((UVpG.nVp3)writer).BVpD(lLQ0.ELQe.ULf1(27144), dashes.B, false);
                ((UVpG.nVp3)writer).MVpR(lLQ0.ELQe.ULf1(32292), dashes.DAYo(), false);
            }
            finally
            {
                scope.Dispose();
            }
        }
    }
}
