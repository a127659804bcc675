/*
 * Converts typed values to and from a generic stored form: single QxsL.kxsj values or CmB.kmo
 * dictionaries whose keys come from wxDc.FxDB.bJku. BmQ5 is the writing entry point. It tries a
 * scalar conversion first, then remaps enums through ToEnumValue, and otherwise hands the value to
 * ToValueCore, which picks a writer by runtime type. DmQS reads a value back and picks the reader
 * from the requested type T instead. Attributed strings are written into a coder by imGP and read
 * back by ImGG. Two static fields are shared: a scope flag, set by Dxj7, that changes how
 * LinkToDictionary treats link targets, and a lazily built default link style.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DalvoBex
{
    public static partial class LxHj
    {
        /// <summary>
        /// Set true by the Dxj7 constructor and false by its Dispose. It is a single flag, not a
        /// count, so disposing any Dxj7 clears it.
        /// </summary>
        private static bool scopeActive;

        /// <summary>
        /// Stays null until QmGF builds the style or emGV assigns one.
        /// </summary>
        private static XxxR.jxx6 defaultLinkStyle;

        private static bool ScopeActive
        {
            get { return scopeActive; }
            set { scopeActive = value; }
        }

        /// <summary>
        /// Returns its input unchanged. The writers call it on double properties before casting
        /// them to QxsL.kxsj.
        /// </summary>
        public static double emQ2(this double a)
        {
            return a;
        }

        /// <summary>
        /// The readers use this for numeric dictionary entries: the object is cast to QxsL.kxsj,
        /// then explicitly converted to double. A value of any other type throws
        /// InvalidCastException.
        /// </summary>
        public static double CmQf(this object a)
        {
            return (double)(QxsL.kxsj)a;
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. A value that bmmP accepts is
        /// returned as is, before the enum and other checks are tried. If res is null,
        /// IsLegacyVersion gives false, so such a value is written in the current form.
        /// </summary>
        public static QxsL.kxsj BmQ5<T>(T that, object res, Quaratia.Constants.PName propName)
        {
            var iw = global::Scalars.ScalarValue.bmmP((object)that);
            if (iw != null)
            {
                return iw;
            }
            else if (that.GetType().IsEnum)
            {
                // The enum is unboxed straight to int, which works only when the enum's underlying
                // type is int.
                return DalvoBex.LxHj.ToEnumValue(global::Scalars.ScalarValue.Create((int)(object)that), propName, res);
            }
            else
            {
                var coum = DalvoBex.LxHj.IsLegacyVersion(res);
                return DalvoBex.LxHj.ToValueCore<T>(that, coum);
            }
        }

        /// <summary>
        /// The runtime type is tested in a fixed order, and the first match picks the writer. For a
        /// legacy target an ImageColorTransform is skipped by its check and falls through. A value
        /// of any type not listed here yields null.
        /// </summary>
        private static QxsL.kxsj ToValueCore<T>(this T v, bool coum)
        {
            var c = v as GxQJ.NxQk;
            if (c != null)
            {
                return DalvoBex.LxHj.omG4(c, coum);
            }
            var path = v as wmY.fmF;
            if (path != null)
            {
                return DalvoBex.LxHj.XmGB(path);
            }
            var r = v as Uxqk.uxqN;
            if (r != null)
            {
                return DalvoBex.LxHj.UmGx(r);
            }
            var e = v as ColorTransforms.ImageColorTransform;
            if (e != null && !coum)
            {
                return DalvoBex.LxHj.TmGi(e);
            }
            if (v is global::Geometry.Vector2D p1)
            {
                return DalvoBex.LxHj.JmGM(p1);
            }
            if (v is global::Quaratia.SizeD s)
            {
                return DalvoBex.LxHj.BmGT(s);
            }
            if (v is VxT4.pxTL mna)
            {
                return DalvoBex.LxHj.EnumPairToDictionary(mna);
            }
            if (v is kxTj.XxTC mnb)
            {
                return DalvoBex.LxHj.AlignmentToValue(mnb);
            }
            if (v is global::Quaratia.RectD mnc)
            {
                return DalvoBex.LxHj.EdgesToDictionary(mnc);
            }
            if (v is BmV.ImageAsset td)
            {
                return DalvoBex.LxHj.emQX(td);
            }
            if (v is global::TextLists.TextListStyle tdef)
            {
                return DalvoBex.LxHj.EmQj(tdef);
            }
            return null;
        }

        /// <summary>
        /// Remaps enum values only for legacy targets; otherwise the value comes back unchanged.
        /// For property names whose numeric value is 9 or 10, a value of 3 becomes 0. For
        /// IMAGE_REPEAT, 6 becomes 4. For example, IMAGE_REPEAT with 6 gives 4 for a legacy target
        /// and stays 6 for any other.
        /// </summary>
        private static global::Scalars.ScalarValue ToEnumValue(this object a, Quaratia.Constants.PName b, object c)
        {
            if (DalvoBex.LxHj.IsLegacyVersion(c))
            {
                if ((int)b == 9 || (int)b == 10)
                {
                    if ((int)(global::Scalars.ScalarValue)a == 3)
                    {
                        return (global::Scalars.ScalarValue)0;
                    }
                }
                else if (b == Quaratia.Constants.PName.IMAGE_REPEAT)
                {
                    if ((int)(global::Scalars.ScalarValue)a == 6)
                    {
                        return (global::Scalars.ScalarValue)4;
                    }
                }
            }
            // default property
            return (global::Scalars.ScalarValue)a;
        }

        /// <summary>
        /// A null argument counts as not legacy. Any other argument must be a Wzu.ezq, or the cast
        /// throws, and the answer is whatever its Tmwm returns.
        /// </summary>
        private static bool IsLegacyVersion(object a)
        {
            if (a != null)
            {
                return ((Wzu.ezq)a).Tmwm();
            }

            return false;
        }

        /// <summary>
        /// Reverses BmQ5. A ScalarValue is converted by Vmm3, with b cast to fXY.SXF. Anything else
        /// is read by the requested type T, not by the runtime type of a. NxQk and its subclasses
        /// share one reader, and every other type must match exactly. A T that matches nothing
        /// yields default(T).
        /// </summary>
        public static T DmQS<T>(object a, object b)
        {
            var v = a as global::Scalars.ScalarValue;
            if (v != null)
            {
                return v.Vmm3<T>((fXY.SXF)b);
            }
            var t = typeof(T);
            var tNk = typeof(GxQJ.NxQk);
            if (t == tNk || t.IsSubclassOf(tNk))
            {
                return (T)(object)DalvoBex.LxHj.GmGO(a, b);
            }
            if (t == typeof(wmY.fmF))
            {
                return (T)(object)DalvoBex.LxHj.ReadLinkStyles(a, b);
            }
            if (t == typeof(Uxqk.uxqN))
            {
                return (T)(object)DalvoBex.LxHj.umGa((CmB.kmo)a, b);
            }
            if (t == typeof(ColorTransforms.ImageColorTransform))
            {
                return (T)(object)DalvoBex.LxHj.vmGg((CmB.kmo)a, b);
            }
            if (t == typeof(global::Geometry.Vector2D))
            {
                return (T)(object)DalvoBex.LxHj.GmGy(a);
            }
            if (t == typeof(global::Quaratia.SizeD))
            {
                return (T)(object)DalvoBex.LxHj.gmG0(a);
            }
            if (t == typeof(VxT4.pxTL))
            {
                return (T)(object)DalvoBex.LxHj.CmQY((CmB.kmo)a);
            }
            if (t == typeof(kxTj.XxTC))
            {
                return (T)DalvoBex.LxHj.nmQ6((CmB.kmo)a);
            }
            if (t == typeof(global::Quaratia.RectD))
            {
                return (T)(object)DalvoBex.LxHj.dmQp((CmB.kmo)a);
            }
            if (t == typeof(BmV.ImageAsset))
            {
                // Images read through this path are always built with isSilhouette set to true.
                return (T)(object)DalvoBex.LxHj.vmQA(a, true);
            }
            if (t == typeof(global::TextLists.TextListStyle))
            {
                return (T)(object)DalvoBex.LxHj.wmQL(a);
            }
            return default(T);
        }

        /// <summary>
        /// Stores both fields as ints under two keys. CmQY reads the same keys back and casts the
        /// ints to ArrowStyle.
        /// </summary>
        private static CmB.kmo EnumPairToDictionary(VxT4.pxTL a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(412548), (QxsL.kxsj)(int)a.fWDR);
            mna.Add(wxDc.FxDB.bJku(412562), (QxsL.kxsj)(int)a.fWDx);
            return mna;
        }

        /// <summary>
        /// Uses the same horizontal key as the HorizontalAlignment entry written by
        /// ParagraphToValue.
        /// </summary>
        private static QxsL.kxsj AlignmentToValue(kxTj.XxTC a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(260274), (QxsL.kxsj)(int)a.Horizontal);
            mna.Add(wxDc.FxDB.bJku(260316), (QxsL.kxsj)(int)a.Vertical);
            return mna;
        }

        /// <summary>The reverse of EnumPairToDictionary.</summary>
        private static VxT4.pxTL CmQY(CmB.kmo a)
        {
            return new VxT4.pxTL((Quaratia.Platform.ArrowStyle)(int)a.Vszu(wxDc.FxDB.bJku(412548)), (Quaratia.Platform.ArrowStyle)(int)a.Vszu(wxDc.FxDB.bJku(412562)));
        }

        /// <summary>The reverse of AlignmentToValue; boxed, because DmQS casts it straight to T.</summary>
        private static object nmQ6(CmB.kmo a)
        {
            return new kxTj.XxTC((Quaratia.Platform.LayoutAlignment)(int)a.Vszu(wxDc.FxDB.bJku(260274)), (Quaratia.Platform.LayoutAlignment)(int)a.Vszu(wxDc.FxDB.bJku(260316)));
        }

        /// <summary>The reverse of EdgesToDictionary.</summary>
        private static global::Quaratia.RectD dmQp(CmB.kmo a)
        {
            // The four entries go to the constructor in the order the writer stores them: Left,
            // Top, Right, Bottom.
            return new global::Quaratia.RectD(a.Vszu(wxDc.FxDB.bJku(63084)).CmQf(), a.Vszu(wxDc.FxDB.bJku(63672)).CmQf(), a.Vszu(wxDc.FxDB.bJku(63054)).CmQf(), a.Vszu(wxDc.FxDB.bJku(63690)).CmQf());
        }

        /// <summary>
        /// Writes the same keys and values as ImGv, so dmQp can read the output of either one.
        /// </summary>
        private static CmB.kmo EdgesToDictionary(global::Quaratia.RectD a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(63084), (QxsL.kxsj)a.Left.emQ2());
            mna.Add(wxDc.FxDB.bJku(63672), (QxsL.kxsj)a.Top.emQ2());
            mna.Add(wxDc.FxDB.bJku(63054), (QxsL.kxsj)a.Right.emQ2());
            mna.Add(wxDc.FxDB.bJku(63690), (QxsL.kxsj)a.Bottom.emQ2());
            return mna;
        }

        /// <summary>
        /// An empty image stores only its hash. Any other image also stores its stream, wrapped in
        /// umj.PmC, and its extension. vmQA tells the two apart by whether the data entry is
        /// present.
        /// </summary>
        public static CmB.kmo emQX(this BmV.ImageAsset a)
        {
            if (a.IsEmpty())
            {
                var p13 = new CmB.kmo();
                p13.Add(wxDc.FxDB.bJku(412588), (QxsL.kxsj)a.GetHash());
                return p13;
            }
            else
            {
                var mna = new CmB.kmo();
                mna.Add(wxDc.FxDB.bJku(412572), (QxsL.kxsj)new umj.PmC(a.GetStream()));
                mna.Add(wxDc.FxDB.bJku(269808), (QxsL.kxsj)a.GetExtension());
                mna.Add(wxDc.FxDB.bJku(412588), (QxsL.kxsj)a.GetHash());
                return mna;
            }
        }

        /// <summary>
        /// The reverse of emQX. An entry without the image data is an empty image, found again by
        /// its stored key; any other is the image from its data, extension and hash.
        /// </summary>
        private static BmV.ImageAsset vmQA(object a, bool isSilhouette)
        {
            var mna = (CmB.kmo)a;
            var hash = (string)mna.Vszu(wxDc.FxDB.bJku(412588));
            // Because of the as cast, a missing entry and a value that is not a PmC both lead to
            // FromKey.
            var data = mna.Vszu(wxDc.FxDB.bJku(412572)) as umj.PmC;
            if (data == null)
            {
                return BmV.ImageAsset.FromKey(hash);
            }
            return new BmV.ImageAsset(data.Data, (string)mna.Vszu(wxDc.FxDB.bJku(269808)), hash, isSilhouette);
        }

        /// <summary>
        /// ParagraphToValue also uses this to write each paragraph's ListInfo.
        /// </summary>
        public static CmB.kmo EmQj(this global::TextLists.TextListStyle a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(412600), (QxsL.kxsj)a.IndentLevel);
            mna.Add(wxDc.FxDB.bJku(412626), (QxsL.kxsj)(int)a.ListType);
            return mna;
        }

        /// <summary>The reverse of EmQj.</summary>
        public static global::TextLists.TextListStyle wmQL(object a)
        {
            var mna = (CmB.kmo)a;
            return new global::TextLists.TextListStyle
            {
                // The stored ints are converted back explicitly, so both entries must be present
                // and numeric.
                IndentLevel = (int)mna.Vszu(wxDc.FxDB.bJku(412600)),
                ListType = (Quaratia.Platform.ObjectPersistanceContext.TextListType)(int)mna.Vszu(wxDc.FxDB.bJku(412626))
            };
        }

        /// <summary>
        /// Casts a to xxAk.dxAN for each of the five reads, so any other type throws
        /// InvalidCastException. Style is stored as an int; the other entries are cast directly.
        /// </summary>
        public static CmB.kmo SmQz(this object a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(366658), (QxsL.kxsj)((xxAk.dxAN)a).Family);
            mna.Add(wxDc.FxDB.bJku(366674), (QxsL.kxsj)((xxAk.dxAN)a).Weight);
            mna.Add(wxDc.FxDB.bJku(35792), (QxsL.kxsj)(int)((xxAk.dxAN)a).Style);
            mna.Add(wxDc.FxDB.bJku(366690), (QxsL.kxsj)((xxAk.dxAN)a).Stretch);
            mna.Add(wxDc.FxDB.bJku(74476), (QxsL.kxsj)((xxAk.dxAN)a).Am5q);
            return mna;
        }

        /// <summary>
        /// Its Left and Top keys are the X and Y keys of JmGM, and its Width and Height keys are
        /// those of BmGT. So GmGy applied to this output gives the point (Left, Top), and gmG0
        /// gives the size (Width, Height).
        /// </summary>
        public static CmB.kmo mmGt(this gxqi.Qxqy a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(31858), (QxsL.kxsj)a.Left.emQ2());
            mna.Add(wxDc.FxDB.bJku(31864), (QxsL.kxsj)a.Top.emQ2());
            mna.Add(wxDc.FxDB.bJku(99620), (QxsL.kxsj)a.Width.emQ2());
            mna.Add(wxDc.FxDB.bJku(99634), (QxsL.kxsj)a.Height.emQ2());
            return mna;
        }

        public static CmB.kmo JmGM(this global::Geometry.Vector2D a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(31858), (QxsL.kxsj)a.X.emQ2());
            mna.Add(wxDc.FxDB.bJku(31864), (QxsL.kxsj)a.Y.emQ2());
            return mna;
        }

        public static CmB.kmo BmGT(this global::Quaratia.SizeD a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(99620), (QxsL.kxsj)a.Width.emQ2());
            mna.Add(wxDc.FxDB.bJku(99634), (QxsL.kxsj)a.Height.emQ2());
            return mna;
        }

        /// <summary>The reverse of JmGM: the point from the X and Y entries.</summary>
        public static global::Geometry.Vector2D GmGy(this object a)
        {
            var mna = (CmB.kmo)a;
            return new global::Geometry.Vector2D(mna.Vszu(wxDc.FxDB.bJku(31858)).CmQf(), mna.Vszu(wxDc.FxDB.bJku(31864)).CmQf());
        }

        /// <summary>The reverse of BmGT: the size from the Width and Height entries.</summary>
        public static global::Quaratia.SizeD gmG0(this object a)
        {
            var mna = (CmB.kmo)a;
            return new global::Quaratia.SizeD(mna.Vszu(wxDc.FxDB.bJku(99620)).CmQf(), mna.Vszu(wxDc.FxDB.bJku(99634)).CmQf());
        }

        public static CmB.kmo ImGv(this global::Quaratia.RectD a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(63084), (QxsL.kxsj)a.Left.emQ2());
            mna.Add(wxDc.FxDB.bJku(63672), (QxsL.kxsj)a.Top.emQ2());
            mna.Add(wxDc.FxDB.bJku(63054), (QxsL.kxsj)a.Right.emQ2());
            mna.Add(wxDc.FxDB.bJku(63690), (QxsL.kxsj)a.Bottom.emQ2());
            return mna;
        }

        /// <summary>
        /// Writes the four parts of a version. emG3 stores this under its version entry.
        /// </summary>
        public static CmB.kmo ymGm(this object a)
        {
            var mna = new CmB.kmo();
            mna.Add(wxDc.FxDB.bJku(412646), (QxsL.kxsj)((fXY.SXF)a).Major);
            mna.Add(wxDc.FxDB.bJku(412660), (QxsL.kxsj)((fXY.SXF)a).Minor);
            mna.Add(wxDc.FxDB.bJku(3032), (QxsL.kxsj)((fXY.SXF)a).Build);
            mna.Add(wxDc.FxDB.bJku(403396), (QxsL.kxsj)((fXY.SXF)a).Revision);
            return mna;
        }

        /// <summary>
        /// For versions below iNq.lN7.xTbD the whole value goes through Jzy.mzb.smwX. For newer
        /// versions it is a dictionary, and each key becomes the state name while its value is read
        /// as a style.
        /// </summary>
        private static wmY.fmF ReadLinkStyles(object a, object b)
        {
            if ((fXY.SXF)b < iNq.lN7.xTbD)
            {
                return new wmY.fmF(Jzy.mzb.smwX<HxxX.lxxp>(a));
            }

            var dict = (CmB.kmo)a;
            return new wmY.fmF(Wgh.zgc.Select<KeyValuePair<uxsR.yxs6, QxsL.kxsj>, ValueTypes.ValuePair<string, HxxX.lxxp>>(
                dict,
                x => new ValueTypes.ValuePair<string, HxxX.lxxp>((string)(QxsL.kxsj)x.Key, x.Value.rmso<HxxX.lxxp>())));
        }

        /// <summary>
        /// The reverse of ReadLinkStyles for current sources: a dictionary from each state name to
        /// a reference to its style.
        /// </summary>
        private static CmB.kmo XmGB(wmY.fmF a)
        {
            var dict = new CmB.kmo();
            foreach (KeyValuePair<string, HxxX.lxxp> state in a.StateStyles)
            {
                // Each style is stored through an hzT.FzG wrapper, not inline.
                dict.Add(state.Key, (QxsL.kxsj)new hzT.FzG(state.Value));
            }
            return dict;
        }

        /// <summary>
        /// NmGu and GmGq convert in opposite directions between NxAU and int, through rm7e and
        /// Um7f.
        /// </summary>
        public static int NmGu(this nxAg.NxAU a)
        {
            return a.rm7e();
        }

        public static nxAg.NxAU GmGq(this object a)
        {
            return nxAg.NxAU.Um7f((int)(QxsL.kxsj)a);
        }

        /// <summary>
        /// When no quad is given, gxqi.Qxqy.LWyF is used. The fill is chosen by comparing its
        /// TypeName with two keys: solid and linear gradient fills are converted, and any other
        /// type name yields null. The argument a must be a pxsC.gxsT, or the cast throws.
        /// </summary>
        public static GxQJ.NxQk cmGR(object a, nxqb.IPointQuad b = null)
        {
            if (b == null)
            {
                b = (nxqb.IPointQuad)gxqi.Qxqy.LWyF;
            }

            var typeName = ((pxsC.gxsT)a).TypeName;
            if (typeName == wxDc.FxDB.bJku(300888))
            {
                return new hxuX.Dxup(((SolidFills.SolidFill)a).Color);
            }

            if (typeName == wxDc.FxDB.bJku(300994))
            {
                var mna = new Gx7D.LinearGradient();
                var source = (LinearGradients.LinearGradientFill)a;
                // ApplyLoadedStops is called before Angle and Stops are read. Keep this order when
                // changing the reads.
                source.ApplyLoadedStops();
                mna.Length = source.Angle;
                foreach (GradientStops.GradientStop s in source.Stops)
                {
                    mna.KmAB(new QxQ9.WxQE(s.Position, s.Color));
                }
                // Called only after the angle has been copied into Length and every stop has been
                // added.
                mna.ApplyLength(b);
                return mna;
            }

            return null;
        }

        /// <summary>
        /// Serializes the string with xmGk and reads it back through ReadAttributedString for the
        /// given owner, so the result is a separate instance.
        /// </summary>
        public static Y2a.I2u Copy(this object attrString, object owner)
        {
            return ReadAttributedString(attrString.xmGk(), owner);
        }

        /// <summary>
        /// Writes three coder entries: the plain text, the serialized string, and the serialized
        /// result of qv4h. ImGG reads the second entry when it has an owner and the third when it
        /// has none.
        /// </summary>
        public static void imGP(this object a, object b)
        {
            ((I2Z.b24)b).gvR4(wxDc.FxDB.bJku(80194), ((Y2a.I2u)a).Text);
            ((I2Z.b24)b).gvR4(wxDc.FxDB.bJku(413168), a.xmGk());
            ((I2Z.b24)b).gvR4(wxDc.FxDB.bJku(413194), ((Y2a.I2u)a).qv4h().xmGk());
        }

        public static Stream xmGk(this object a)
        {
            // The string is wrapped in an nxHM with a null owner before ImsM serializes it.
            return pxsC.gxsT.ImsM(new xxHS.nxHM((gzw.qzn)null, (Y2a.I2u)a), false);
        }

        public static CmB.kmo emG3(this object a, Wzu.ezq version = null)
        {
            var dict = new CmB.kmo();
            // The version written is gTbq only when version is non-null and its Tmwm is true;
            // otherwise, including when version is null, it is TTb0.
            dict.Add(wxDc.FxDB.bJku(4998), (QxsL.kxsj)(version != null && version.Tmwm() ? iNq.lN7.gTbq() : iNq.lN7.TTb0()).ymGm());
            dict.Add(wxDc.FxDB.bJku(367244), (QxsL.kxsj)new yz5.Azg(Wgh.zgc.Select<C99.H9E, QxsL.kxsj>(((B9h.q9c)a).Paragraphs, ParagraphToValue)));
            return dict;
        }

        /// <summary>
        /// Treats a as both a C99.H9E and an N90.Q9t. Wrapping, trimming and alignment are stored
        /// as ints, and line spacing as a double. List info goes through EmQj, and the inlines
        /// become a list of dictionaries.
        /// </summary>
        private static QxsL.kxsj ParagraphToValue(object a)
        {
            var dict = new CmB.kmo();
            dict.Add(wxDc.FxDB.bJku(413236), (QxsL.kxsj)(int)((C99.H9E)a).Wrapping);
            dict.Add(wxDc.FxDB.bJku(367364), (QxsL.kxsj)(int)((C99.H9E)a).Trimming);
            dict.Add(wxDc.FxDB.bJku(260274), (QxsL.kxsj)(int)((C99.H9E)a).HorizontalAlignment);
            dict.Add(wxDc.FxDB.bJku(260590), (QxsL.kxsj)((C99.H9E)a).LineSpacing.emQ2());
            dict.Add(wxDc.FxDB.bJku(56604), (QxsL.kxsj)((C99.H9E)a).ListInfo.EmQj());
            // An inline that InlineToDictionary does not recognize adds a null entry to this list.
            dict.Add(wxDc.FxDB.bJku(367330), (QxsL.kxsj)new yz5.Azg((IEnumerable<QxsL.kxsj>)Wgh.zgc.Select<N90.Q9t, CmB.kmo>(((N90.Q9t)a).Inlines, InlineToDictionary)));
            return dict;
        }

        /// <summary>
        /// Text runs are written by their own BCFY. Links go to LinkToDictionary, which calls back
        /// here for its child inlines, so nested links are written recursively.
        /// </summary>
        private static CmB.kmo InlineToDictionary(object a)
        {
            var txt = a as a9v.l92;
            if (txt != null)
            {
                return txt.BCFY();
            }
            var link = a as D2x.C2s;
            if (link != null)
            {
                return LinkToDictionary(link);
            }
            return null;
        }

        private static CmB.kmo LinkToDictionary(object a)
        {
            var link = (D2x.C2s)a;
            // Inside a Dxj7 scope, the link target must already be an hzT.FzG reference. Outside a
            // scope it must be a pxsC.gxsT, which is then wrapped in a new FzG. A target of the
            // other kind throws.
            var valid = ScopeActive ? link.NvuA() is hzT.FzG : link.NvuA() is pxsC.gxsT;
            if (!valid)
            {
                throw new Exception(wxDc.FxDB.bJku(413256));
            }

            var dict = new CmB.kmo();
            // A fixed type entry comes first, followed by the reference and the child inlines.
            dict.Add(wxDc.FxDB.bJku(96274), (QxsL.kxsj)wxDc.FxDB.bJku(413344));
            dict.Add(wxDc.FxDB.bJku(109812), (QxsL.kxsj)(ScopeActive ? (hzT.FzG)link.NvuA() : new hzT.FzG((pxsC.gxsT)link.NvuA())));
            dict.Add(wxDc.FxDB.bJku(367330), (QxsL.kxsj)new yz5.Azg((IEnumerable<QxsL.kxsj>)Wgh.zgc.Select<C9f.z9O, CmB.kmo>((IEnumerable<C9f.z9O>)((C9f.z9O)a).Inlines, InlineToDictionary)));
            return dict;
        }

        public static Y2a.I2u ImGG(object a, object b)
        {
            var coder = (I2Z.b24)a;
            Stream stream;
            // b must be null or a gzw.qzn, or the cast throws.
            if ((gzw.qzn)b == null)
            {
                stream = (Stream)coder.BvRB(wxDc.FxDB.bJku(413194));
            }
            else
            {
                // With an owner, up to three keys are tried in order, and the first stream found
                // is used.
                stream = (Stream)coder.BvRB(wxDc.FxDB.bJku(413168))
                    ?? (Stream)coder.BvRB(wxDc.FxDB.bJku(413416))
                    ?? (Stream)coder.BvRB(wxDc.FxDB.bJku(413464));
            }
            if (stream != null)
            {
                return ReadAttributedString(stream, b);
            }
            // When no stream is stored, the string is loaded through the app services by this key.
            // If the key is absent too, the result is null.
            var keyy = (string)coder.BvRB(wxDc.FxDB.bJku(413506));
            if (keyy == null)
            {
                return null;
            }
            return AppRuntime.AppHost.Services.GCtU().oCtj(keyy, 96d);
        }

        private static Y2a.I2u ReadAttributedString(object a, object b)
        {
            var stream = (Stream)a;
            if (stream.CanSeek)
            {
                // A non-seekable stream is read from its current position.
                stream.Seek(0L, SeekOrigin.Begin);
            }
            // Tries the generic persistence format first. If that does not yield a QxsL.kxsj, the
            // stream is read again through pxsC.gxsT.amsy.
            object loaded = global::Quaratia.Platform.ObjectPersistence.Load(stream, 96d, false);
            if (loaded is QxsL.kxsj)
            {
                return OmGI((QxsL.kxsj)loaded, b);
            }
            return ((xxHS.nxHM)pxsC.gxsT.amsy(stream, b)).AttributedString;
        }

        /// <summary>
        /// Builds the style on the first call and caches it, and every later call returns the same
        /// instance. After emGV(null), the next call builds a new one.
        /// </summary>
        public static XxxR.jxx6 QmGF()
        {
            if (DalvoBex.LxHj.defaultLinkStyle == null)
            {
                // The new style is underlined, uses the foreground color from NxAU.Rm8y, and
                // starts with an empty fmF.
                var style = new HxxX.lxxp((gzw.qzn)null, wxDc.FxDB.bJku(413690), false);
                style.Underline = true;
                style.ForeGroundFill = new hxuX.Dxup(nxAg.NxAU.Rm8y());
                style.Vm40(new wmY.fmF());
                DalvoBex.LxHj.defaultLinkStyle = style;
            }
            return DalvoBex.LxHj.defaultLinkStyle;
        }

        public static void emGV(object a)
        {
            DalvoBex.LxHj.defaultLinkStyle = (XxxR.jxx6)a;
        }

        /// <summary>
        /// Maps exactly three stored strings to Near, Center and Far. Any other string throws, and
        /// the exception message ends with that string.
        /// </summary>
        public static Quaratia.Platform.AxStringAlignment XmG8(object a)
        {
            var str = (string)(QxsL.kxsj)a;
            if (str == wxDc.FxDB.bJku(413744))
            {
                return Quaratia.Platform.AxStringAlignment.Near;
            }
            if (str == wxDc.FxDB.bJku(63068))
            {
                return Quaratia.Platform.AxStringAlignment.Center;
            }
            if (str == wxDc.FxDB.bJku(413734))
            {
                return Quaratia.Platform.AxStringAlignment.Far;
            }
            throw new System.Exception(wxDc.FxDB.bJku(413756) + str);
        }

        /// <summary>
        /// Wrap link writing in a using block of this type so LinkToDictionary expects FzG
        /// references; Dispose sets the flag back to false.
        /// </summary>
        public class Dxj7 : IDisposable
        {
            public Dxj7()
            {
                DalvoBex.LxHj.ScopeActive = true;
            }

            public void Dispose()
            {
                DalvoBex.LxHj.ScopeActive = false;
            }
        }
    }
}
