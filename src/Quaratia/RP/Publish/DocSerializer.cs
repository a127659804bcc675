/*
 * Converts document values (fills, style tables, shadows, gradients, geometry, brushes, list info,
 * fonts, versions and attributed text) to and from dynamic values, mostly PersistMap dictionaries
 * whose keys come from fraD.xraI.qESJ. toDynamicValue and toTarget are the two generic entry
 * points; each tests the value or target type and hands it to a per-type converter. Attributed
 * text goes either through streams (write, read, Copy) or through nested maps of paragraphs and
 * inlines (textToValue). Two static fields are shared by all callers: the style-scope flag that
 * StyleScope sets and clears, which changes how spanToValue handles span styles, and a lazily
 * built link style.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Quaratia.Constants;
using Quaratia.Platform;

namespace Quaratia.RP.Publish
{

    /// <summary>
    /// Converts document objects such as fills, fonts, styles and attributed text
    /// to and from dictionary based dynamic values.
    /// </summary>
    public static partial class DocSerializer
    {
        /// <summary>
        /// Set while a StyleScope instance is alive; spanToValue reads it to pick between writing a
        /// span's style object as it is or wrapping it in a new uzg.SzS.
        /// </summary>
        private static bool styleScopeActive;

        /// <summary>
        /// Cached result of getLinkStyle; null means the next getLinkStyle call builds and caches
        /// the default style.
        /// </summary>
        private static Vrr4.GroupElement linkStyle;

        #region Utils
        #region Number Conversions
        /// <summary>
        /// Returns its input unchanged, so every geometry converter below writes the raw double.
        /// </summary>
        public static double getInBetweenDouble(this double a)
        {
            return a;
        }

        /// <summary>
        /// Converts a dynamic value to double through the explicit conversion on dryh.Vryk; a
        /// non-Vryk argument throws InvalidCastException.
        /// </summary>
        public static double toDouble(this object a)
        {
            return (double)(dryh.Vryk)a;
        }
        #endregion

        #region Value Conversions
        /// <summary>
        /// Tries Dry3.BryG.JnqW first and returns any non-null result; only values it rejects reach
        /// the enum and object branches.
        /// </summary>
        public static dryh.Vryk toDynamicValue<T>(T value, object owner, PName property)
        {
            Dry3.BryG dynamicValue = Dry3.BryG.JnqW(value);
            if (dynamicValue != null)
                return dynamicValue;

            // Enums are unboxed to int, so an enum whose underlying type is not int throws
            // InvalidCastException here.
            if (value.GetType().IsEnum)
                return convertEnumValue(Dry3.BryG.Create((int)(object)value), property, owner);

            bool ownerFlag = hasOwnerFlag(owner);
            return objectToDynamicValue<T>(value, ownerFlag);
        }

        /// <summary>
        /// Type tests run in a fixed order and the first match wins; a value matching none of them
        /// yields null.
        /// </summary>
        private static dryh.Vryk objectToDynamicValue<T>(T value, bool ownerFlag)
        {
            object boxed = value;

            GrVi.drVX fill = boxed as GrVi.drVX;
            if (fill != null)
                return nndL(fill, ownerFlag);

            nlR.StateStyleCollection styles = boxed as nlR.StateStyleCollection;
            if (styles != null)
                return pnd9(styles);

            VrxX.brxf shadow = boxed as VrxX.brxf;
            if (shadow != null)
                return pndK(shadow);

            OrVn.SrVx gradient = boxed as OrVn.SrVx;
            // With the owner flag set, a gradient is not converted here and falls through to the
            // remaining type tests.
            if (gradient != null && !ownerFlag)
                return VndT(gradient);

            if (boxed is irxv.srxh point)
                return pointToValue(point);

            if (boxed is xrnm.wrnp size)
                return sizeToValue(size);

            if (boxed is Rrkv.frkh border)
                return borderToValue(border);

            if (boxed is Orkk.AlignmentPair scaling)
                return scalingToValue(scaling);

            if (boxed is NrVy.prKz insets)
                return insetsToValue(insets);

            if (boxed is Yl3.ImageAsset brush)
                return brushToValue(brush);

            if (boxed is zalrevo.TextIndent listInfo)
                return listInfoToValue(listInfo);

            return null;
        }

        /// <summary>
        /// Changes enum values only for an owner with the flag set. For property ids 9 or 10 the
        /// value 3 becomes 0 (value 5 stays 5); for IMAGE_REPEAT the value 6 becomes 4; every other
        /// value is returned as it is.
        /// </summary>
        private static Dry3.BryG convertEnumValue(this object a, PName property, object owner)
        {
            if (!hasOwnerFlag(owner))
                return (Dry3.BryG)a;

            int propertyId = (int)property;
            if (propertyId == 9 || propertyId == 10)
            {
                if ((int)(Dry3.BryG)a == 3)
                    return (Dry3.BryG)0;

                return (Dry3.BryG)a;
            }

            if (property == PName.IMAGE_REPEAT && (int)(Dry3.BryG)a == 6)
                return (Dry3.BryG)4;

            return (Dry3.BryG)a;
        }

        /// <summary>
        /// A null owner counts as unflagged; a non-null owner that is not nzb.TzV throws
        /// InvalidCastException.
        /// </summary>
        private static bool hasOwnerFlag(object a)
        {
            return a != null && ((nzb.TzV)a).cYtx();
        }

        /// <summary>
        /// Inverse of toDynamicValue: a BryG is read with b taken as the version number, and
        /// anything else is dispatched on T. Only the fill branch also accepts subclasses; the
        /// other branches need an exact type match, and an unmatched T gives default(T).
        /// </summary>
        public static T toTarget<T>(this object a, object b)
        {
            Dry3.BryG c = a as Dry3.BryG;
            if (c != null)
                return c.AnqM<T>((global::Platform.Versioning.VersionNumber)b);

            Type d = typeof(T);
            Type e = typeof(GrVi.drVX);
            if (d == e || d.IsSubclassOf(e))
                return (T)(object)Pndh(a, b);

            if (d == typeof(nlR.StateStyleCollection))
                return (T)(object)toStyleTable(a, b);

            if (d == typeof(VrxX.brxf))
                return (T)(object)yndf((ElI.PersistMap)a, b);

            if (d == typeof(OrVn.SrVx))
                return (T)(object)bndZ((ElI.PersistMap)a, b);

            if (d == typeof(irxv.srxh))
                return (T)(object)jnd4(a);

            if (d == typeof(xrnm.wrnp))
                return (T)(object)gndk(a);

            if (d == typeof(Rrkv.frkh))
                return (T)(object)nndE((ElI.PersistMap)a);

            if (d == typeof(Orkk.AlignmentPair))
                return (T)(object)Mnde((ElI.PersistMap)a);

            if (d == typeof(NrVy.prKz))
                return (T)(object)Andu((ElI.PersistMap)a);

            if (d == typeof(Yl3.ImageAsset))
                return (T)(object)bndR(a, true);

            if (d == typeof(zalrevo.TextIndent))
                return (T)(object)znd3(a);

            return default(T);
        }

        /// <summary>
        /// Writes both border fields as ints under two fixed keys.
        /// </summary>
        private static ElI.PersistMap borderToValue(Rrkv.frkh a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(412470), (dryh.Vryk)(int)a.Icms);

            b.Add(fraD.xraI.qESJ(412484), (dryh.Vryk)(int)a.dcmx);

            return b;
        }

        /// <summary>
        /// scalingToValue writes the horizontal value under the same key that paragraphToValue uses
        /// for horizontal alignment.
        /// </summary>
        private static dryh.Vryk scalingToValue(Orkk.AlignmentPair a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(259904), (dryh.Vryk)(int)a.Horizontal);

            b.Add(fraD.xraI.qESJ(259946), (dryh.Vryk)(int)a.Vertical);

            return b;
        }

        /// <summary>
        /// Writes the same four keys in the same order as thicknessToValue, so a prKz gives the
        /// same map through either method.
        /// </summary>
        private static ElI.PersistMap insetsToValue(NrVy.prKz a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(62696), (dryh.Vryk)a.Left.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(63284), (dryh.Vryk)a.Top.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(62666), (dryh.Vryk)a.Right.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(63302), (dryh.Vryk)a.Bottom.getInBetweenDouble());

            return b;
        }

        /// <summary>
        /// The key entry is written in both branches; an empty asset gets a map with only that
        /// entry, and a non-empty one also gets its source wrapped in ulk.elA and its extension.
        /// </summary>
        public static ElI.PersistMap brushToValue(this Yl3.ImageAsset a)
        {
            if (a.IsEmpty())
            {
                ElI.PersistMap c = new ElI.PersistMap();
                c.Add(fraD.xraI.qESJ(412510), (dryh.Vryk)a.GetKey());
                return c;
            }

            ElI.PersistMap b = new ElI.PersistMap();
            b.Add(fraD.xraI.qESJ(412494), (dryh.Vryk)new ulk.elA(a.GetSource()));

            b.Add(fraD.xraI.qESJ(269458), (dryh.Vryk)a.GetExtension());

            b.Add(fraD.xraI.qESJ(412510), (dryh.Vryk)a.GetKey());

            return b;
        }

        public static ElI.PersistMap listInfoToValue(this zalrevo.TextIndent a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(412522), (dryh.Vryk)a.IndentLevel);

            b.Add(fraD.xraI.qESJ(412548), (dryh.Vryk)(int)a.ListType);

            return b;
        }

        /// <summary>
        /// a must be an NrKX.CrKf; the font style enum is written as int and the other four fields
        /// as they are.
        /// </summary>
        public static ElI.PersistMap fontToValue(this object a)
        {
            NrKX.CrKf font = (NrKX.CrKf)a;
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(366494), (dryh.Vryk)font.Family);

            b.Add(fraD.xraI.qESJ(366510), (dryh.Vryk)font.Weight);

            b.Add(fraD.xraI.qESJ(35428), (dryh.Vryk)(int)font.Style);

            b.Add(fraD.xraI.qESJ(366526), (dryh.Vryk)font.Stretch);

            b.Add(fraD.xraI.qESJ(74088), (dryh.Vryk)font.FullName);

            return b;
        }

        /// <summary>
        /// Uses the same keys as pointToValue for Left/Top and as sizeToValue for Width/Height, so
        /// a rect map holds exactly the entries of a point map plus a size map.
        /// </summary>
        public static ElI.PersistMap rectToValue(this DrxM.prxs a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(31700), (dryh.Vryk)a.Left.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(31706), (dryh.Vryk)a.Top.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(99270), (dryh.Vryk)a.Width.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(99284), (dryh.Vryk)a.Height.getInBetweenDouble());

            return b;
        }

        public static ElI.PersistMap pointToValue(this irxv.srxh a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(31700), (dryh.Vryk)a.X.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(31706), (dryh.Vryk)a.Y.getInBetweenDouble());

            return b;
        }

        public static ElI.PersistMap sizeToValue(this xrnm.wrnp a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(99270), (dryh.Vryk)a.Width.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(99284), (dryh.Vryk)a.Height.getInBetweenDouble());

            return b;
        }

        public static ElI.PersistMap thicknessToValue(this NrVy.prKz a)
        {
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(62696), (dryh.Vryk)a.Left.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(63284), (dryh.Vryk)a.Top.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(62666), (dryh.Vryk)a.Right.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(63302), (dryh.Vryk)a.Bottom.getInBetweenDouble());

            return b;
        }

        /// <summary>
        /// Writes all four version components, including Build and Revision, as separate entries.
        /// </summary>
        public static ElI.PersistMap versionToValue(this object a)
        {
            global::Platform.Versioning.VersionNumber version = (global::Platform.Versioning.VersionNumber)a;
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(412568), (dryh.Vryk)version.Major);

            b.Add(fraD.xraI.qESJ(412582), (dryh.Vryk)version.Minor);

            b.Add(fraD.xraI.qESJ(3032), (dryh.Vryk)version.Build);

            b.Add(fraD.xraI.qESJ(403318), (dryh.Vryk)version.Revision);

            return b;
        }

        /// <summary>
        /// Versions below xiV.HiK.Y2m5 use the older form read by Vzs.bzP.XYzR; newer ones are a
        /// map whose keys become string names and whose values are each read as an Err8.rrra.
        /// </summary>
        private static nlR.StateStyleCollection toStyleTable(object a, object b)
        {
            if ((global::Platform.Versioning.VersionNumber)b < xiV.HiK.Y2m5)
                return new nlR.StateStyleCollection(Vzs.bzP.XYzR<Err8.rrra>(a));

            ElI.PersistMap dict = (ElI.PersistMap)a;

            return new nlR.StateStyleCollection(FHt.jHD.Select<KeyValuePair<Yry4.WryE, dryh.Vryk>, ValueTypes.ValuePair<string, Err8.rrra>>(
                (IEnumerable<KeyValuePair<Yry4.WryE, dryh.Vryk>>)dict,
                x => new ValueTypes.ValuePair<string, Err8.rrra>((string)x.Key, x.Value.Ing8<Err8.rrra>())));
        }
        #endregion

        #region Color Conversions
        /// <summary>
        /// Colors travel as a single int: toInt packs through VnQg and toColor rebuilds through
        /// WrKo.rnQO.
        /// </summary>
        public static int toInt(this XrKJ.WrKo a)
        {
            return a.VnQg();
        }

        public static XrKJ.WrKo toColor(this object a)
        {
            return XrKJ.WrKo.rnQO((int)(dryh.Vryk)a);
        }
        #endregion
        #endregion

        #region Client Deserializer
        /// <summary>
        /// Creates a fill from its serialized form.
        /// </summary>
        /// <returns>A new fill, or null for an unknown fill type</returns>
        public static GrVi.drVX createFill(object a, zrxP.Erx4 b = null)
        {
            // b is only used by the gradient branch, where it is passed to En0f after all stops
            // are added.
            if (b == null)
                b = (zrxP.Erx4)DrxM.prxs.rc78;

            string typeName = ((MryA.pryg)a).TypeName;
            // The first type name yields a solid fill from the color; a name other than these two
            // returns null.
            if (typeName == fraD.xraI.qESJ(300538))
                return new Mrn8.Xrna(((FrN9.brNR)a).Color);

            if (typeName != fraD.xraI.qESJ(300644))
                return null;

            UrbB.lrb0 c = new UrbB.lrb0();
            vrNY.ArNi d = (vrNY.ArNi)a;
            // d.ynA1 runs before fnAs and inAu are read, and each stop is added in the order inAu
            // yields it, built from YnA5 and MnA4.
            d.ynA1();
            c.zn0W(d.fnAs());
            foreach (LrNX.QrNf stop in d.inAu())
            {
                c.inNA(new jrVc.SrVL(stop.YnA5(), stop.MnA4()));
            }

            c.En0f(b);
            return c;
        }
        #endregion

        #region Attributed Text
        /// <summary>
        /// Copies by a full round trip: the text is serialized with toStream and loaded again
        /// through fromStream with owner, giving a separate instance.
        /// </summary>
        public static P5x.t5b Copy(this object attrString, object owner)
        {
            return fromStream(toStream(attrString), owner);
        }

        /// <summary>
        /// Writes three entries: the plain text, the serialized string, and the serialized result
        /// of BqeW. read looks for the second with an owner and for the third without one.
        /// </summary>
        public static void write(this object attributedString, object writer)
        {
            b5T.p5v stream = (b5T.p5v)writer;

            stream.mqu0(fraD.xraI.qESJ(79806), ((P5x.t5b)attributedString).Text);

            stream.mqu0(fraD.xraI.qESJ(413090), toStream(attributedString));

            stream.mqu0(fraD.xraI.qESJ(413116), toStream(((P5x.t5b)attributedString).BqeW()));
        }

        public static Stream toStream(this object a)
        {
            return MryA.pryg.bng4(new xrNm.XrNp((SzW.rz2)null, (P5x.t5b)a), false);
        }

        /// <summary>
        /// The version entry is chosen by the owner flag: E2mj when b is non-null and flagged, V29b
        /// otherwise.
        /// </summary>
        public static ElI.PersistMap textToValue(this object a, nzb.TzV b = null)
        {
            ElI.PersistMap c = new ElI.PersistMap();

            global::Platform.Versioning.VersionNumber version = b != null && b.cYtx() ? xiV.HiK.E2mj() : xiV.HiK.V29b();
            c.Add(fraD.xraI.qESJ(4998), (dryh.Vryk)versionToValue(version));

            c.Add(fraD.xraI.qESJ(367080), (dryh.Vryk)new LzU.lzJ(FHt.jHD.Select<YFc.ITextBlock, dryh.Vryk>(((KFt.jFD)a).Paragraphs, paragraphToValue)));

            return c;
        }

        /// <summary>
        /// a is cast both to YFc.ITextBlock and to yF7.kF5, so every paragraph must implement both.
        /// </summary>
        private static dryh.Vryk paragraphToValue(object a)
        {
            YFc.ITextBlock paragraph = (YFc.ITextBlock)a;
            ElI.PersistMap b = new ElI.PersistMap();

            b.Add(fraD.xraI.qESJ(413158), (dryh.Vryk)(int)paragraph.Wrapping);

            b.Add(fraD.xraI.qESJ(367200), (dryh.Vryk)(int)paragraph.Trimming);

            b.Add(fraD.xraI.qESJ(259904), (dryh.Vryk)(int)paragraph.HorizontalAlignment);

            b.Add(fraD.xraI.qESJ(260220), (dryh.Vryk)paragraph.LineSpacing.getInBetweenDouble());

            b.Add(fraD.xraI.qESJ(56240), (dryh.Vryk)listInfoToValue(paragraph.ListInfo));

            b.Add(fraD.xraI.qESJ(367166), (dryh.Vryk)new LzU.lzJ((IEnumerable<dryh.Vryk>)FHt.jHD.Select<yF7.kF5, ElI.PersistMap>(((yF7.kF5)a).Inlines, inlineToValue)));

            return b;
        }

        /// <summary>
        /// A run serializes itself through HFZQ and a span goes to spanToValue; any other inline
        /// gives null, which is stored as a null entry in the inline list.
        /// </summary>
        private static ElI.PersistMap inlineToValue(object a)
        {
            QFF.yF1 run = a as QFF.yF1;
            if (run != null)
                return run.HFZQ();

            QFz.WFl span = a as QFz.WFl;
            if (span != null)
                return spanToValue(span);

            return null;
        }

        /// <summary>
        /// Recursive with inlineToValue, so nested spans are written to any depth.
        /// </summary>
        private static ElI.PersistMap spanToValue(object a)
        {
            QFz.WFl span = (QFz.WFl)a;
            bool scopeActive = isStyleScopeActive();

            // Inside a StyleScope the span style must already be uzg.SzS and is stored as it is;
            // outside it must be MryA.pryg and is wrapped in a new SzS. Any other style type
            // throws.
            bool supported = scopeActive
                ? span.WqEo() is uzg.SzS
                : span.WqEo() is MryA.pryg;
            if (!supported)
                throw new Exception(fraD.xraI.qESJ(413178));

            ElI.PersistMap c = new ElI.PersistMap();
            // Every span map carries a fixed type entry under key 95924.
            c.Add(fraD.xraI.qESJ(95924), (dryh.Vryk)fraD.xraI.qESJ(413266));

            uzg.SzS style = scopeActive
                ? (uzg.SzS)span.WqEo()
                : new uzg.SzS((MryA.pryg)span.WqEo());
            c.Add(fraD.xraI.qESJ(109462), (dryh.Vryk)style);

            c.Add(fraD.xraI.qESJ(367166), (dryh.Vryk)new LzU.lzJ((IEnumerable<dryh.Vryk>)FHt.jHD.Select<zFC.InlineElement, ElI.PersistMap>((IEnumerable<zFC.InlineElement>)((zFC.InlineElement)a).Inlines, inlineToValue)));

            return c;
        }

        /// <summary>
        /// Without an owner only the entry written from BqeW is read; with one, three keys are
        /// tried in order and the first non-null stream is used. If none yields a stream, the plain
        /// text entry is parsed with 96 passed as the second argument; no text gives null.
        /// </summary>
        public static P5x.t5b read(object a, object b)
        {
            b5T.p5v reader = (b5T.p5v)a;
            Stream stream;

            if ((SzW.rz2)b == null)
            {
                stream = (Stream)reader.OquX(fraD.xraI.qESJ(413116));
            }
            else
            {
                stream = (Stream)reader.OquX(fraD.xraI.qESJ(413090));
                if (stream == null)
                    stream = (Stream)reader.OquX(fraD.xraI.qESJ(413338));
                if (stream == null)
                    stream = (Stream)reader.OquX(fraD.xraI.qESJ(413386));
            }

            if (stream != null)
                return fromStream(stream, b);

            string text = (string)reader.OquX(fraD.xraI.qESJ(413428));
            if (text == null)
                return null;

            return B7o.O78.jq5V().IFRR().bFRT(text, 96d);
        }

        /// <summary>
        /// Rewinds seekable streams so loading starts at the first byte wherever the stream was
        /// left. If vlv.Wlh.Load yields a dryh.Vryk it is converted with tndp; otherwise the stream
        /// is read again through MryA.pryg.Engd.
        /// </summary>
        private static P5x.t5b fromStream(object a, object b)
        {
            Stream stream = (Stream)a;
            if (stream.CanSeek)
                stream.Seek(0L, SeekOrigin.Begin);

            object d = vlv.Wlh.Load(a, 96d, false);
            if (d is dryh.Vryk value)
                return tndp(value, b);

            return ((xrNm.XrNp)MryA.pryg.Engd(a, b)).AttributedString;
        }
        #endregion

        #region Style Scope
        private static bool isStyleScopeActive()
        {
            return styleScopeActive;
        }

        private static void setStyleScopeActive(bool active)
        {
            styleScopeActive = active;
        }

        /// <summary>
        /// Built once on first use: underlined, filled with the qnL4 color and given an empty state
        /// style collection, then cached in linkStyle.
        /// </summary>
        public static Vrr4.GroupElement getLinkStyle()
        {
            if (linkStyle == null)
            {
                Err8.rrra style = new Err8.rrra((SzW.rz2)null, fraD.xraI.qESJ(413612), false);
                style.Underline = true;
                style.ForeGroundFill = new Mrn8.Xrna(XrKJ.WrKo.qnL4());
                style.dneA(new nlR.StateStyleCollection());
                linkStyle = style;
            }

            return linkStyle;
        }

        /// <summary>
        /// Replaces the cached style; passing null makes the next getLinkStyle build the default
        /// again.
        /// </summary>
        public static void setLinkStyle(object value)
        {
            linkStyle = (Vrr4.GroupElement)value;
        }
        #endregion

        /// <summary>
        /// Converts a serialized string alignment to an AxStringAlignment.
        /// </summary>
        /// <returns>An AxStringAlignment</returns>
        public static AxStringAlignment toStringAlignment(object a)
        {
            // Exactly three serialized strings are accepted; any other value throws with that
            // value appended to the message.
            string b = (string)(dryh.Vryk)a;

            if (b == fraD.xraI.qESJ(62680))
                return AxStringAlignment.Center;

            if (b == fraD.xraI.qESJ(413656))
                return AxStringAlignment.Far;

            if (b == fraD.xraI.qESJ(413666))
                return AxStringAlignment.Near;

            throw new Exception(fraD.xraI.qESJ(413678) + (string)(dryh.Vryk)a);
        }

        /// <summary>
        /// While an instance is alive, character styles of text spans are written as they are instead of being converted.
        /// </summary>
        public class StyleScope : IDisposable
        {
            public StyleScope()
            {
                setStyleScopeActive(true);
            }

            public void Dispose()
            {
                setStyleScopeActive(false);
            }
        }
    }
}
