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
        public static void uymf(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            // Each builder replaces the stored section with a new one, then fills it. Earlier rows
            // are never kept.
            xyJh(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(190876)), 0));
            // PW8R is added both before and after the rows, so this section's rows are bracketed
            // by that same entry.
            DyJt().mWoP(mxTP.VxTl.PW8R);
            DyJt().mWoP(new mxTP.VxTl(source.TriggerMouseIxCommand, hVv.VV2.DT1g(wxDc.FxDB.bJku(86164)), null));
            DyJt().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            DyJt().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            DyJt().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            DyJt().mWoP(new mxTP.VxTl(source.RWce(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190436)), null));
            // FymB(widget) is added last in every section that uses it.
            DyJt().mWoP(FymB(widget));
            DyJt().mWoP(mxTP.VxTl.PW8R);
        }

        [SpecialName]
        public static SxTg.ExTU AyJy()
        {
            return cyuJ;
        }

        [SpecialName]
        private static void IyJT(object section)
        {
            cyuJ = (SxTg.ExTU)section;
        }

        public static void Rym5(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            // This section gets a null title in the constructor, and the Text is set afterwards.
            SxTg.ExTU section = new SxTg.ExTU(null, 0);
            section.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(190900));
            IyJT(section);
            AyJy().mWoP(new mxTP.VxTl(source.aWeb(), hVv.VV2.DT1g(wxDc.FxDB.bJku(90586)), null));
            AyJy().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            AyJy().mWoP(FymB(widget));
        }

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

        public static void Syme(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            gyJs(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(113294)), 0));
            FyJv().mWoP(new mxTP.VxTl(source.XWe9(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190926)), null));
            FyJv().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            FyJv().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            FyJv().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            // symJ(widget) always comes just before FymB(widget) in the sections that use both.
            FyJv().mWoP(symJ(widget));
            FyJv().mWoP(FymB(widget));
        }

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

        public static void lymc(object widget)
        {
            // This section holds only the FymB row, so the widget is not cast here.
            yyJB(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(190966)), 0));
            jyJW().mWoP(FymB(widget));
        }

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

        public static void YymN(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            YyJq(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(113264)), 0));
            NyJu().mWoP(new mxTP.VxTl(source.XWe9(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190926)), null));
            // In this section PW8R separates the first row from the rest, unlike in the section
            // built by Syme.
            NyJu().mWoP(mxTP.VxTl.PW8R);
            NyJu().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            NyJu().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            NyJu().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            NyJu().mWoP(symJ(widget));
            NyJu().mWoP(FymB(widget));
        }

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

        public static void VymS(object widget)
        {
            uxCs.jxTz source = (uxCs.jxTz)widget;
            cyJR(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(190998)), 0));
            lyJO().mWoP(new mxTP.VxTl(source.aWeb(), hVv.VV2.DT1g(wxDc.FxDB.bJku(90586)), null));
            lyJO().mWoP(new mxTP.VxTl(source.MWeA(), hVv.VV2.DT1g(wxDc.FxDB.bJku(86320)), null));
            lyJO().mWoP(new mxTP.VxTl(source.ERROR, hVv.VV2.DT1g(wxDc.FxDB.bJku(13144)), null));
            lyJO().mWoP(new mxTP.VxTl(source.pWeS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85904)), null));
            lyJO().mWoP(new mxTP.VxTl(source.pWeY(), hVv.VV2.DT1g(wxDc.FxDB.bJku(85924)), null));
            lyJO().mWoP(symJ(widget));
            lyJO().mWoP(FymB(widget));
        }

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

        private static void pymU(object sender, object e)
        {
            jRF.KRJ dialog = new jRF.KRJ();
            // The dialog is seeded from the first selected item, which must be a TextBox or the
            // cast throws.
            dialog.MaxLength = ((TextBox)Wgh.zgc.First<YJv.oJ2>(GetAllObjects(true))).MaxLength;
            if (dialog.Khp2() == AxDialogResult.OK)
            {
                // Null ids are passed here, as in the other panel handlers in this file, rather
                // than an explicit id list.
                aymY(null, dialog.MaxLength);
            }
        }

        public static void aymY(ICollection<string> ids, int maxLength)
        {
            List<TextBox> textBoxes = Wgh.zgc.ITqD<TextBox>(LJz.DiagramObjectExtensions.OfTypeName<TextBox>(GetAllObjects(true), ids));
            // The edit is applied only when at least one text box differs from the new length. An
            // unchanged value produces no edit.
            if (Wgh.zgc.WTqi<TextBox>(textBoxes, t => t.MaxLength != maxLength))
            {
                ApplyValue<int, TextBox>(textBoxes, maxLength, t => t.MaxLength, (t, v) => t.MaxLength = v);
            }
        }

        public static void Jym6(ICollection<string> ids, object hint)
        {
            string hintText = (string)hint;
            List<PlainTextObject> textObjects = Wgh.zgc.ITqD<PlainTextObject>(LJz.DiagramObjectExtensions.OfTypeName<PlainTextObject>(GetAllObjects(true), ids));
            // Same guard as for max length: nothing is applied unless some object's hint actually
            // changes.
            if (Wgh.zgc.WTqi<PlainTextObject>(textObjects, t => t.PlaceholderText != hintText))
            {
                ApplyValue<string, PlainTextObject>(textObjects, hintText, t => t.PlaceholderText, (t, v) => t.PlaceholderText = v);
            }
        }

        private static void Lymr(object sender, object e)
        {
            // The dropdown index selects from AllTypes, so the dropdown entries must stay in the
            // same order as that list.
            Nymp(null, Wgh.zgc.ITqD<InputType>(InputTypeFunctions.Values())[((BxC8.vxCa)sender).hChz()]);
        }

        public static void Nymp(ICollection<string> ids, InputType inputType)
        {
            IEnumerable<TextBox> textBoxes = LJz.DiagramObjectExtensions.OfTypeName<TextBox>(GetAllObjects(true), ids);
            // Unlike max length and hint, input type is applied without first checking for a
            // difference.
            ApplyValue<InputType, TextBox>(textBoxes, inputType, t => t.Type, (t, v) => t.Type = v);
        }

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
            xyJk(new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(191104)), 0));
            // This section holds a single row built from LWef.
            fyJP().mWoP(new mxTP.VxTl(source.LWef(), hVv.VV2.DT1g(wxDc.FxDB.bJku(190400)), null));
        }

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

        public static void lymj(IEnumerable<InlineFrame> frames, object owner)
        {
            List<InlineFrame> frameList = Wgh.zgc.ITqD<InlineFrame>(frames);
            IxTarget target = null;
            // Collapse the frames' link targets into one value for the dialog. The first target is
            // copied so that dialog edits do not touch that frame's own target object.
            foreach (IxTarget current in Wgh.zgc.Select<InlineFrame, IxTarget>(frameList, f => f.DefaultTarget))
            {
                if (target == null)
                {
                    target = (IxTarget)current.Copy(current.Vmsi());
                }
                else if (target.TargetType != IxTargetType.Url || current.TargetType != IxTargetType.Url || target.LinkLiteral.LiteralTextValue != current.LinkLiteral.LiteralTextValue)
                {
                    // Any other mismatch means the frames do not share a target. The dialog then
                    // starts from a fresh target, and there is no point in comparing further
                    // frames.
                    if (target.TargetType != IxTargetType.Page || current.TargetType != IxTargetType.Page || target.TargetPagePackageId != current.TargetPagePackageId)
                    {
                        // frameList[0] assumes at least one frame. An empty sequence throws here
                        // or at the dialog call below.
                        target = new IxTarget(frameList[0].Vmsi());
                        break;
                    }
                }
            }

            // Repeater data is offered to the dialog only when the frames resolve to a repeater
            // item. Otherwise null is passed.
            zYA.yYH repeaterItem = pEW.uED.JvTV<zYA.yYH, InlineFrame>(frameList, f => f.R0Tc() as zYA.yYH);
            UJo.BJY repeaterData = repeaterItem != null ? repeaterItem.Repeater.Data : null;

            // The dialog edits target in place, so the same instance is then written to every
            // frame.
            if (new Yyc.NyB((hdw.Xdn)owner, target, false, repeaterData, frameList[0], false).Khp2() == AxDialogResult.OK)
            {
                // All frame changes are collected into one edit list and applied together by SubmitEdit.
                gcD.wce edits = new gcD.wce(Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
                foreach (InlineFrame frame in frameList)
                {
                    // ShowBorder and Scrollbars are passed back unchanged, so this edit only
                    // changes the link target.
                    edits.Add(new InlineFrameEdit(frame, target, frame.ShowBorder, frame.Scrollbars));
                }

                SubmitEdit(edits);
            }
        }

        private static void IymL(object sender, object e)
        {
            // Only the first selected item is used, and it must be an InlineFrame or the cast
            // throws.
            lymj(Wgh.zgc.WTqS<InlineFrame>((InlineFrame)Wgh.zgc.First<YJv.oJ2>(Selection)), Client);
        }

        private static void kymz(object sender, object e)
        {
            IEnumerable<InlineFrame> frames = Wgh.zgc.ATu5<InlineFrame>(Selection);
            // This handler always sets ShowBorder to true and never clears it.
            ApplyValue<bool, InlineFrame>(frames, true, f => f.ShowBorder, (f, v) => f.ShowBorder = v);
        }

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
            UyWy(null, scrollBars);
        }

        public static void UyWy(ICollection<string> ids, FrameScrollBars scrollBars)
        {
            IEnumerable<InlineFrame> frames = LJz.DiagramObjectExtensions.OfTypeName<InlineFrame>(GetAllObjects(true), ids);
            ApplyValue<FrameScrollBars, InlineFrame>(frames, scrollBars, f => f.Scrollbars, (f, v) => f.Scrollbars = v);
        }

        private static void HyWT(object sender, object e)
        {
            BxC8.vxCa dropdown = (BxC8.vxCa)sender;
            FramePreview preview = FramePreview.None;
            // Index 0 and any unlisted index leave the preview as None.
            switch (dropdown.hChz())
            {
                case 1:
                    preview = FramePreview.Video;
                    break;
                case 2:
                    preview = FramePreview.Map;
                    break;
                case 3:
                    // Custom preview needs a size first. If that call returns no value, nothing is
                    // changed.
                    BmV.ImageAsset? customSize = hKg.eKU.OyKP(false);
                    if (customSize.HasValue)
                    {
                        // The preview kind is set before the custom size is applied.
                        VyW0(null, FramePreview.Custom);
                        eyWv(null, customSize.Value);
                    }
                    // Return here so the fall-through below does not overwrite Custom with None.
                    return;
            }

            VyW0(null, preview);
        }

        public static void VyW0(ICollection<string> ids, FramePreview preview)
        {
            IEnumerable<InlineFrame> frames = LJz.DiagramObjectExtensions.OfTypeName<InlineFrame>(GetAllObjects(true), ids);
            ApplyValue<FramePreview, InlineFrame>(frames, preview, f => f.Preview, (f, v) => f.Preview = v);
        }
    }
}
