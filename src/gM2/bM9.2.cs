/*
 * Builds a set of static menu sections and sets properties on diagram objects. Each section lives
 * in a static field with a public getter and a private setter that casts an object to SxTg.ExTU.
 * Each builder creates a section titled from hVv.VV2.DT1g(wxDc.FxDB.bJku(n)), stores it through
 * its setter, then appends rows with mWoP through the matching getter. Most rows pair an action
 * taken from the widget, cast to uxCs.jxTz, with a label. The property methods filter
 * GetAllObjects(true) by ids and type, then hand a getter and setter lambda to ApplyValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace gM2
{
    public abstract partial class bM9
    {
        /// <summary>
        /// Returns whatever cyuJ holds, so it reflects the section only after Rym5 has run; before
        /// that it returns the field's default value.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU AyJy()
        {
            return cyuJ;
        }

        /// <summary>
        /// Takes an object and casts it, so an argument of another type throws InvalidCastException
        /// here, not at the call site.
        /// </summary>
        [SpecialName]
        private static void IyJT(object section)
        {
            cyuJ = (SxTg.ExTU)section;
        }

        /// <summary>
        /// Pairs with gyJs over ryuu, which Syme fills.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU FyJv()
        {
            return ryuu;
        }

        [SpecialName]
        private static void gyJs(object section)
        {
            ryuu = (SxTg.ExTU)section;
        }

        /// <summary>
        /// Pairs with yyJB over Ryuq, which lymc fills.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU jyJW()
        {
            return Ryuq;
        }

        [SpecialName]
        private static void yyJB(object section)
        {
            Ryuq = (SxTg.ExTU)section;
        }

        /// <summary>
        /// Pairs with YyJq over hyu4, which YymN fills.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU NyJu()
        {
            return hyu4;
        }

        [SpecialName]
        private static void YyJq(object section)
        {
            hyu4 = (SxTg.ExTU)section;
        }

        /// <summary>
        /// Pairs with cyJR over XyuO, which VymS fills.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU lyJO()
        {
            return XyuO;
        }

        [SpecialName]
        private static void cyJR(object section)
        {
            XyuO = (SxTg.ExTU)section;
        }

        /// <summary>
        /// Pairs with uyJi over vyuR, which is read and written only through these two members
        /// here.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU fyJa()
        {
            return vyuR;
        }

        [SpecialName]
        private static void uyJi(object section)
        {
            vyuR = (SxTg.ExTU)section;
        }

        public static void aymY(ICollection<string> ids, int maxLength)
        {
            // Filters the objects into a List so that the WTqi check and ApplyValue both walk the
            // same objects instead of running the filter twice.
            List<TextBox> textBoxes = Wgh.zgc.ITqD<TextBox>(LJz.DiagramObjectExtensions.OfTypeName<TextBox>(GetAllObjects(true), ids));
            // The predicate is true for a box whose MaxLength differs from the request, for
            // example 80 against a requested 50; ApplyValue runs only when WTqi accepts the list.
            if (Wgh.zgc.WTqi<TextBox>(textBoxes, t => t.MaxLength != maxLength))
            {
                ApplyValue<int, TextBox>(textBoxes, maxLength, t => t.MaxLength, (t, v) => t.MaxLength = v);
            }
        }

        public static void Jym6(ICollection<string> ids, object hint)
        {
            // A hint that is neither a string nor null throws InvalidCastException here; a null
            // hint gives null text, which the != test compares normally.
            string hintText = (string)hint;
            List<PlainTextObject> textObjects = Wgh.zgc.ITqD<PlainTextObject>(LJz.DiagramObjectExtensions.OfTypeName<PlainTextObject>(GetAllObjects(true), ids));
            if (Wgh.zgc.WTqi<PlainTextObject>(textObjects, t => t.PlaceholderText != hintText))
            {
                ApplyValue<string, PlainTextObject>(textObjects, hintText, t => t.PlaceholderText, (t, v) => t.PlaceholderText = v);
            }
        }

        public static void Nymp(ICollection<string> ids, InputType inputType)
        {
            // Unlike aymY and Jym6, there is no check for a differing value, so ApplyValue always
            // receives the unmaterialised filter.
            IEnumerable<TextBox> textBoxes = LJz.DiagramObjectExtensions.OfTypeName<TextBox>(GetAllObjects(true), ids);
            ApplyValue<InputType, TextBox>(textBoxes, inputType, t => t.Type, (t, v) => t.Type = v);
        }

        /// <summary>
        /// Pairs with xyJk over Ayua, which EymX fills.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU fyJP()
        {
            return Ayua;
        }

        [SpecialName]
        private static void xyJk(object section)
        {
            Ayua = (SxTg.ExTU)section;
        }

        public static void EymX(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            // The setter must run before fyJP is used, since every append reads the field;
            // swapping the two lines would add the row to whatever section was stored before.
            xyJk(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(191104)), 0));
            fyJP().mWoP(new mxTP.VxTl(source.LWef(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190400)), null));
        }

        /// <summary>
        /// Pairs with TyJK over myuK, which is read and written only through these two members
        /// here.
        /// </summary>
        [SpecialName]
        public static SxTg.ExTU IyJ1()
        {
            return myuK;
        }

        [SpecialName]
        private static void TyJK(object section)
        {
            myuK = (SxTg.ExTU)section;
        }

        /// <summary>The menu section held in nyuQ; its builder is not in the tree yet.</summary>
        [SpecialName]
        public static SxTg.ExTU CyJG()
        {
            return nyuQ;
        }

        /// <summary>The menu section held in Fyub; its builder is not in the tree yet.</summary>
        [SpecialName]
        public static SxTg.ExTU qyJl()
        {
            return Fyub;
        }

        /// <summary>
        /// Ignores its arguments and works on the current Selection, not on ids, always setting
        /// ShowBorder to true.
        /// </summary>
        private static void kymz(object sender, object e)
        {
            IEnumerable<InlineFrame> frames = Wgh.zgc.ATu5<InlineFrame>(Selection);
            ApplyValue<bool, InlineFrame>(frames, true, f => f.ShowBorder, (f, v) => f.ShowBorder = v);
        }

        /// <summary>
        /// Each of these three handlers ignores its arguments and forwards a single FrameScrollBars
        /// value to kyWM.
        /// </summary>
        private static void pyWw(object sender, object e)
        {
            kyWM(FrameScrollBars.Auto);
        }

        private static void AyWt(object sender, object e)
        {
            kyWM(FrameScrollBars.Scroll);
        }

        private static void ryWh(object sender, object e)
        {
            kyWM(FrameScrollBars.Hidden);
        }

        private static void kyWM(FrameScrollBars scrollBars)
        {
            // Passes null ids, so which frames change depends on how OfTypeName treats a null
            // collection.
            UyWy(null, scrollBars);
        }

        public static void UyWy(ICollection<string> ids, FrameScrollBars scrollBars)
        {
            // VyW0 and eyWv below follow the same filter-then-ApplyValue pattern for Preview and
            // CustomImage.
            IEnumerable<InlineFrame> frames = LJz.DiagramObjectExtensions.OfTypeName<InlineFrame>(GetAllObjects(true), ids);
            ApplyValue<FrameScrollBars, InlineFrame>(frames, scrollBars, f => f.Scrollbars, (f, v) => f.Scrollbars = v);
        }

        public static void VyW0(ICollection<string> ids, FramePreview preview)
        {
            IEnumerable<InlineFrame> frames = LJz.DiagramObjectExtensions.OfTypeName<InlineFrame>(GetAllObjects(true), ids);
            ApplyValue<FramePreview, InlineFrame>(frames, preview, f => f.Preview, (f, v) => f.Preview = v);
        }

        public static void eyWv(ICollection<string> ids, BmV.ImageAsset image)
        {
            IEnumerable<InlineFrame> frames = LJz.DiagramObjectExtensions.OfTypeName<InlineFrame>(GetAllObjects(true), ids);
            ApplyValue<BmV.ImageAsset, InlineFrame>(frames, image, f => f.CustomImage, (f, v) => f.CustomImage = v);
        }

        public static void uymf(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            // The section is stored through SetSharedSetting and read back through DyJt, so the
            // rows below land in whatever DyJt returns.
            SetSharedSetting(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(190876)), 0));
            // The same VxTl.PW8R row is appended both first and last, bracketing this section's
            // rows.
            DyJt().mWoP(mxTP.VxTl.PW8R);
            DyJt().mWoP(new mxTP.VxTl(source.TriggerMouseIxCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(86164)), null));
            // The source.ERROR row keeps label 13144, as it does in Syme, YymN and VymS.
            DyJt().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            DyJt().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            DyJt().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            DyJt().mWoP(new mxTP.VxTl(source.RWce(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190436)), null));
            // The tooltip row (CreatePrimaryMenu) is added last in every section.
            DyJt().mWoP(CreatePrimaryMenu(widget));
            DyJt().mWoP(mxTP.VxTl.PW8R);
        }

        public static void Rym5(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            // Unlike the other builders, this one creates the section with a null title and sets
            // Text afterwards, before storing it with IyJT.
            SxTg.ExTU section = new SxTg.ExTU(null, 0);
            section.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(190900));
            IyJT(section);
            // The getter is called for each append, so every row goes to the section that IyJT
            // just stored.
            AyJy().mWoP(new mxTP.VxTl(source.aWeb(), hVv.VV2.DT1g(wxDc.FxDB.bJku(90586)), null));
            AyJy().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            AyJy().mWoP(CreatePrimaryMenu(widget));
        }

        public static void Syme(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            gyJs(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(113294)), 0));
            // pWeS and pWeY rows carry the same labels, 85904 and 85924, in every section that has
            // them.
            FyJv().mWoP(new mxTP.VxTl(source.XWe9(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190926)), null));
            FyJv().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            FyJv().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            FyJv().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            // The submit button row always comes just before the tooltip row in the sections that
            // use both.
            FyJv().mWoP(CreateSecondaryMenu(widget));
            FyJv().mWoP(CreatePrimaryMenu(widget));
        }

        public static void lymc(object widget)
        {
            // This section holds only the tooltip row, so the widget is not cast here.
            yyJB(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(190966)), 0));
            jyJW().mWoP(CreatePrimaryMenu(widget));
        }

        public static void YymN(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            YyJq(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(113264)), 0));
            NyJu().mWoP(new mxTP.VxTl(source.XWe9(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190926)), null));
            // Here VxTl.PW8R sits between the first row and the ERROR row, which sets this section
            // apart from Syme's otherwise identical rows.
            NyJu().mWoP(mxTP.VxTl.PW8R);
            NyJu().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            NyJu().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            NyJu().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            NyJu().mWoP(CreateSecondaryMenu(widget));
            NyJu().mWoP(CreatePrimaryMenu(widget));
        }

        public static void VymS(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            cyJR(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(190998)), 0));
            lyJO().mWoP(new mxTP.VxTl(source.aWeb(), hVv.VV2.DT1g(wxDc.FxDB.bJku(90586)), null));
            // This section adds a MWeA row after the aWeb row, which it shares with Rym5, and then
            // follows the same closing order as Syme and YymN.
            lyJO().mWoP(new mxTP.VxTl(source.MWeA(), hVv.VV2.DT1g(wxDc.FxDB.bJku(86320)), null));
            lyJO().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            lyJO().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            lyJO().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            lyJO().mWoP(CreateSecondaryMenu(widget));
            lyJO().mWoP(CreatePrimaryMenu(widget));
        }
    }
}
