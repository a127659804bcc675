/*
 * Keeps many commands in step with the current widget selection and writes tooltip and
 * submit-button edits to widgets. AOcM is the refresh path: it first sets flags shared by every
 * selection, then runs one type-specific branch chosen by the type of the first selected widget
 * alone. The handlers pOca and FOcV open a dialog seeded from the selection. Only on an OK result
 * do they hand the edited value to BOcH or OOcD, which call fOYy only after a b2eI check passes.
 * Predicate and selector delegates are built once and cached in static fields of vg, so repeated
 * refreshes reuse them.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using FRF;

namespace LQ5
{
    public abstract partial class rQF
    {
        /// <summary>
        /// When F2en reports false for the selection, the method returns at once, so commands keep
        /// whatever state the previous refresh left.
        /// </summary>
        public static void AOcM(IEnumerable<sR1> selection)
        {
            selection = FHt.jHD.c2ed<sR1>(selection);
            if (!FHt.jHD.F2en<sR1>(selection))
            {
                return;
            }
            sR1 first = FHt.jHD.First<sR1>(selection);
            selection = FHt.jHD.c2ed<sR1>(selection);
            // single is true only for exactly one widget; with two or more, Hcwa and CcwX are
            // hidden and passed false. The DynamicPanel branch reuses this flag.
            bool single = FHt.jHD.Count((object)selection) == 1;
            Client.KF3R().Hcwa().Visible = single;
            Client.KF3R().Hcwa().fchP(single);
            Client.KF3R().CcwX().Visible = single;
            Client.KF3R().CcwX().fchP(single);
            // Each ?? pair builds its delegate on first use and stores it in a static field of vg,
            // so later refreshes reuse that instance instead of allocating a new one.
            Client.KF3R().ocwC().Info.jcoi(FHt.jHD.b2eI<sR1>(selection, vg.flo ?? (vg.flo = new kHp.VHP<sR1, bool>(vg.fjq.fps))));
            Client.KF3R().ERROR.Info.jcoi(FHt.jHD.All<sR1>(selection, vg.flp ?? (vg.flp = new kHp.VHP<sR1, bool>(vg.fjq.fpt))));
            Client.KF3R().WcMj().Info.jcoi(FHt.jHD.All<sR1>(selection, vg.flq ?? (vg.flq = new kHp.VHP<sR1, bool>(vg.fjq.fpu))));
            Client.KF3R().gcMO().Info.jcoi(FHt.jHD.All<sR1>(selection, vg.flr ?? (vg.flr = new kHp.VHP<sR1, bool>(vg.fjq.fpv))));
            // Both conditions must hold: the first widget must be a PlainTextObject, and All must
            // hold over the PlainTextObject items from S2Eh. A selection led by any other type
            // yields false even if plain text items follow.
            Client.KF3R().lcMn().Info.jcoi(first is PlainTextObject && FHt.jHD.All<PlainTextObject>(FHt.jHD.S2Eh<PlainTextObject>(selection), vg.fls ?? (vg.fls = new kHp.VHP<PlainTextObject, bool>(vg.fjq.fpw))));
            // These three read only the first widget, so in a mixed selection the tooltip,
            // submit-button and style-group flags reflect that widget alone.
            Client.KF3R().icMB().Info.jcoi(!string.IsNullOrEmpty(first.ToolTip));
            Client.KF3R().BcM0().Info.jcoi(first.SubmitButton != null);
            Client.KF3R().ucMt().Info.jcoi(!string.IsNullOrEmpty(first.SelectedStyleGroup));
            // The type tests run top to bottom and only the first match is used, so a type
            // deriving from an earlier-tested one lands in the earlier branch. Only the first
            // widget's type picks the branch; the branch then evaluates the items S2Eh yields for
            // that type. A first widget of none of these types gets no branch-specific update.
            if (!(first is DynamicPanel))
            {
                if (!(first is ReferenceDiagramObject))
                {
                    if (!(first is Layer))
                    {
                        if (!(first is InlineFrame))
                        {
                            if (!(first is TextBox))
                            {
                                if (!(first is Screenshot))
                                {
                                    if (!(first is ImageBox))
                                    {
                                        if (!(first is SelectionButton))
                                        {
                                            if (first is VectorShape)
                                            {
                                                List<VectorShape> shapes = FHt.jHD.c2ed<VectorShape>(FHt.jHD.S2Eh<VectorShape>(selection));
                                                bool singleShape = FHt.jHD.c2eq<VectorShape>(selection);
                                                Client.KF3R().xca3().fchP(singleShape);
                                                bool hasFormTextBox = FHt.jHD.b2eI<VectorShape>(shapes, vg.fmo ?? (vg.fmo = new kHp.VHP<VectorShape, bool>(vg.fjq.fqu)));
                                                Client.KF3R().ccax().fchP(singleShape);
                                                HOem.fchP(hasFormTextBox);
                                                Client.KF3R().bcaU().fchP(singleShape);
                                                rOeU.fchP(hasFormTextBox);
                                                kOeQ.fchP(singleShape);
                                                // The count sets three levels. Zero passes false to
                                                // Rcaj. One passes true to Rcaj but false to dcaq,
                                                // YcaO and vcal. Two or more pass true to all four.
                                                int specialCount = FHt.jHD.s21H<VectorShape>(shapes, vg.fmp ?? (vg.fmp = new Predicate<VectorShape>(vg.fjq.fqw)), 2);
                                                bool multipleSpecial = specialCount > 1;
                                                Client.KF3R().Rcaj().fchP(specialCount > 0);
                                                Client.KF3R().dcaq().fchP(multipleSpecial);
                                                Client.KF3R().YcaO().fchP(multipleSpecial);
                                                Client.KF3R().vcal().fchP(multipleSpecial);
                                                // tcac depends on how many VectorShape items S2Eh
                                                // yields, not on the total selection, so non-shape
                                                // widgets do not count toward it.
                                                Client.KF3R().tcac().fchP(FHt.jHD.Count<VectorShape>((ICollection<VectorShape>)shapes) > 1);
                                                Client.KF3R().EcMZ().Info.jcoi(FHt.jHD.b2eI<VectorShape>(shapes, vg.fmq ?? (vg.fmq = new kHp.VHP<VectorShape, bool>(vg.fjq.fqx))));
                                            }
                                        }
                                        else
                                        {
                                            // Both flags use b2eI over the SelectionButton items,
                                            // each with a different cached predicate.
                                            KOEW.fchP(FHt.jHD.b2eI<SelectionButton>(FHt.jHD.S2Eh<SelectionButton>(selection), vg.fmm ?? (vg.fmm = new kHp.VHP<SelectionButton, bool>(vg.fjq.fqs))));
                                            oOEw.fchP(FHt.jHD.b2eI<SelectionButton>(FHt.jHD.S2Eh<SelectionButton>(selection), vg.fmn ?? (vg.fmn = new kHp.VHP<SelectionButton, bool>(vg.fjq.fqt))));
                                        }
                                    }
                                    else
                                    {
                                        List<sR1> widgets = FHt.jHD.c2ed<sR1>(selection);
                                        // BcMi gets two values: an All result into Info here, and
                                        // the b2eI flag through fchP below.
                                        Client.KF3R().BcMi().Info.jcoi(FHt.jHD.All<ImageBox>(FHt.jHD.S2Eh<ImageBox>(widgets), vg.fmj ?? (vg.fmj = new kHp.VHP<ImageBox, bool>(vg.fjq.fqo))));
                                        List<ImageBox> images = FHt.jHD.c2ed<ImageBox>(FHt.jHD.S2Eh<ImageBox>(widgets));
                                        // The same supported flag drives VOEq, xOEn, hOEY and
                                        // BcMi, so they always change together.
                                        bool supported = FHt.jHD.b2eI<ImageBox>(images, vg.fmk ?? (vg.fmk = new kHp.VHP<ImageBox, bool>(vg.fjq.fqp)));
                                        VOEq.fchP(supported);
                                        xOEn.fchP(supported);
                                        hOEY.fchP(supported);
                                        Client.KF3R().BcMi().fchP(supported);
                                        Client.KF3R().rcML().fchP(FHt.jHD.b2eI<ImageBox>(images, vg.fml ?? (vg.fml = new kHp.VHP<ImageBox, bool>(vg.fjq.fqr))));
                                    }
                                }
                                else
                                {
                                    Client.KF3R().McMw().Info.jcoi(FHt.jHD.b2eI<Screenshot>(FHt.jHD.S2Eh<Screenshot>(selection), vg.fmh ?? (vg.fmh = new kHp.VHP<Screenshot, bool>(vg.fjq.fqm))));
                                    Client.KF3R().bcMH().Info.jcoi(FHt.jHD.All<Screenshot>(FHt.jHD.S2Eh<Screenshot>(selection), vg.fmi ?? (vg.fmi = new kHp.VHP<Screenshot, bool>(vg.fjq.fqn))));
                                }
                            }
                            else
                            {
                                // Only the first TextBox's Type is shown. The one-element array
                                // passed to Vcbg carries its display string even when other
                                // selected text boxes have different types.
                                InputType inputType = ((TextBox)first).Type;
                                ((Wrhg.urhS)(object)kOEU.Info).Vcbg(new string[]
                                {
                                    InputTypeFunctions.ToDisplayString(inputType)
                                });
                            }
                        }
                        else
                        {
                            // Same test as single above, computed again here.
                            bool singleFrame = FHt.jHD.Count((object)selection) == 1;
                            nOEL.fchP(singleFrame);
                            nOEL.Visible = singleFrame;
                            List<InlineFrame> frames = FHt.jHD.c2ed<InlineFrame>(FHt.jHD.S2Eh<InlineFrame>(selection));
                            nOEo.Info.jcoi(FHt.jHD.All<InlineFrame>((IEnumerable<InlineFrame>)frames, vg.fme ?? (vg.fme = new kHp.VHP<InlineFrame, bool>(vg.fjq.fqi))));
                            vOEK.Info.jcoi(FHt.jHD.All<InlineFrame>((IEnumerable<InlineFrame>)frames, vg.fmf ?? (vg.fmf = new kHp.VHP<InlineFrame, bool>(vg.fjq.fqj))));
                            IOEf.Info.jcoi(FHt.jHD.All<InlineFrame>((IEnumerable<InlineFrame>)frames, vg.fmg ?? (vg.fmg = new kHp.VHP<InlineFrame, bool>(vg.fjq.fql))));
                            // The first frame's preview name goes both to Vcbg, as a one-element
                            // array, and to jcoi, so the two calls receive the same string.
                            FramePreview preview = ((InlineFrame)first).Preview;
                            ((Wrhg.urhS)(object)cOET.Info).Vcbg(new string[]
                            {
                                InlineFrame.FramePreviewToName(preview)
                            });
                            cOET.Info.jcoi(InlineFrame.FramePreviewToName(preview));
                        }
                    }
                    else
                    {
                        List<Layer> layers = FHt.jHD.c2ed<Layer>(FHt.jHD.S2Eh<Layer>(selection));
                        // TriggerMouseIxCommand is also set in the DynamicPanel branch with
                        // another predicate, so its value depends on which branch the first widget
                        // selects.
                        Client.KF3R().TriggerMouseIxCommand.Info.jcoi(FHt.jHD.All<Layer>((IEnumerable<Layer>)layers, vg.fmc ?? (vg.fmc = new kHp.VHP<Layer, bool>(vg.fjq.fqh))));
                    }
                }
                else
                {
                    Client.KF3R().KcMK().Info.jcoi(FHt.jHD.All<ReferenceDiagramObject>(FHt.jHD.S2Eh<ReferenceDiagramObject>(selection), vg.fmb ?? (vg.fmb = new kHp.VHP<ReferenceDiagramObject, bool>(vg.fjq.fqg))));
                }
            }
            else
            {
                List<DynamicPanel> panels = FHt.jHD.c2ed<DynamicPanel>(FHt.jHD.S2Eh<DynamicPanel>(selection));
                // single counts the whole selection, not just panels, so one panel plus any other
                // widget hides LOEI and passes it false.
                LOEI.fchP(single);
                LOEI.Visible = single;
                // Every flag in this branch requires All over the DynamicPanel items, each with
                // its own cached predicate.
                jOEE.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.flt ?? (vg.flt = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fpx))));
                Client.KF3R().TriggerMouseIxCommand.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.flu ?? (vg.flu = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fpy))));
                eOEi.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.flv ?? (vg.flv = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fpz))));
                bOE3.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.flw ?? (vg.flw = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fqa))));
                OOE1.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.flx ?? (vg.flx = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fqb))));
                KOEu.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.fly ?? (vg.fly = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fqc))));
                HOEl.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.flz ?? (vg.flz = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fqd))));
                fOER.Info.jcoi(FHt.jHD.All<DynamicPanel>((IEnumerable<DynamicPanel>)panels, vg.fma ?? (vg.fma = new kHp.VHP<DynamicPanel, bool>(vg.fjq.fqf))));
            }
        }

        /// <summary>
        /// Nothing happens when F2en reports false for the selection, or when the dialog ends with
        /// any result other than OK.
        /// </summary>
        private static void pOca(object sender, object e)
        {
            List<sR1> selected = FHt.jHD.c2ed<sR1>(Selection);
            if (!FHt.jHD.F2en<sR1>(selected))
            {
                return;
            }
            lsX.Hsf dialogData = new lsX.Hsf();
            // Title and Label come from the same lookup, so they always show identical text.
            dialogData.Title = DfF.nf1.i2JE(fraD.xraI.qESJ(86284));
            dialogData.Label = DfF.nf1.i2JE(fraD.xraI.qESJ(86284));
            // The dialog starts with mqOy's result over the selected widgets, using the fqy
            // selector.
            dialogData.Text = s1Z.d1B.mqOy<string, sR1>(selected, vg.fmr ?? (vg.fmr = new kHp.VHP<sR1, string>(vg.fjq.fqy)));
            if (new Jsd.Rs3(dialogData).J7Nn() != AxDialogResult.OK)
            {
                return;
            }
            // With null ids and targets, BOcH resolves widgets through HOYS(null), and falls back
            // to uOY5() if F2en rejects that result.
            BOcH(null, dialogData.Text, null);
        }

        /// <summary>
        /// targets wins over ids when given; otherwise HOYS resolves ids, and if F2en reports false
        /// for the result, uOY5 supplies the fallback set. value must be a string or null, since
        /// the cast throws InvalidCastException for any other type.
        /// </summary>
        public static void BOcH(ICollection<string> ids, object value, IEnumerable<sR1> targets = null)
        {
            // The vl instance carries the tooltip into the fsh predicate, so it is filled before
            // the b2eI check reads it.
            vl closure = new vl();
            closure.tooltip = (string)value;
            IEnumerable<sR1> widgets = targets;
            if (targets == null)
            {
                widgets = HOYS(ids);
            }
            if (!FHt.jHD.F2en<sR1>(widgets))
            {
                widgets = uOY5();
            }
            // fOYy runs only when b2eI with fsh returns true for the resolved widgets; otherwise
            // the widgets are left untouched.
            if (FHt.jHD.b2eI<sR1>(widgets, new kHp.VHP<sR1, bool>(closure.fsh)))
            {
                fOYy<string, sR1>(
                    widgets,
                    closure.tooltip,
                    vg.fms ?? (vg.fms = new kHp.VHP<sR1, string>(vg.fjq.fqz)),
                    vg.fmt ?? (vg.fmt = new PHd.dHq<sR1, string>(vg.fjq.fra)));
            }
        }

        /// <summary>
        /// The dialog is built from POIc().JGN3() and prefilled with mqOy over Selection. Only an
        /// OK result passes its SubmitButton on to OOcD.
        /// </summary>
        private static void FOcV(object sender, object e)
        {
            xsH.OsU dialog = new xsH.OsU(POIc().JGN3());
            dialog.SubmitButton = s1Z.d1B.mqOy<J9E.k9T, sR1>(Selection, vg.fmu ?? (vg.fmu = new kHp.VHP<sR1, J9E.k9T>(vg.fjq.frb)));
            if (dialog.J7Nn() == AxDialogResult.OK)
            {
                OOcD(null, dialog.SubmitButton);
            }
        }

        /// <summary>
        /// Unlike BOcH, there is no targets parameter and no fallback set: widgets come only from
        /// OfTypeNames over rOYF(true) and ids, and FOcV passes null ids. value must be a J9E.k9T
        /// or null, or the cast throws.
        /// </summary>
        public static void OOcD(ICollection<string> ids, object value)
        {
            // The vm closure holds the path so the fsi predicate can read it during the b2eI
            // check.
            vm closure = new vm();
            closure.submitButtonPath = (J9E.k9T)value;
            List<sR1> widgets = FHt.jHD.c2ed<sR1>(CRj.LogicExtensions.OfTypeNames(rOYF(true), ids));
            if (FHt.jHD.b2eI<sR1>(widgets, new kHp.VHP<sR1, bool>(closure.fsi)))
            {
                fOYy<J9E.k9T, sR1>(
                    widgets,
                    closure.submitButtonPath,
                    vg.fmv ?? (vg.fmv = new kHp.VHP<sR1, J9E.k9T>(vg.fjq.frc)),
                    vg.fmw ?? (vg.fmw = new PHd.dHq<sR1, J9E.k9T>(vg.fjq.frd)));
            }
        }

        /// <summary>
        /// IOcp and BOcv differ only in the flag passed to ConvertToImage.
        /// </summary>
        private static void IOcp(object sender, object e)
        {
            POIc().ConvertToImage(false);
        }

        private static void BOcv(object sender, object e)
        {
            POIc().ConvertToImage(true);
        }

        /// <summary>
        /// qOcX and XOcB differ only in the first argument to UGXl; qOcX is public, while the other
        /// handlers here are private.
        /// </summary>
        public static void qOcX(object sender, object e)
        {
            POIc().UGXl(true, false);
        }

        private static void XOcB(object sender, object e)
        {
            POIc().UGXl(false, false);
        }
    }
}
