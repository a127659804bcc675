/*
 * Shows a fixed-width card of page details whose header and list of labels depend on an icon
 * modifier type, with an optional expandable list of tags. BuildContent fills the layout and
 * records, for each info label, the action to run when it is clicked; OnLabelClicked looks that
 * action up. For two of the modifier types, a preview control is built and R7vw is handed to
 * B76.u7H, so the preview can be rebuilt when a matching page id arrives. D7vP tears this down,
 * and O7vZ calls it before rebuilding the same instance for another page.
 */
using Quaratia.Platform;
using NrVy;
using System;
using System.Collections.Generic;
using System.Linq;
using urkG;
using Vrhy;
using xrnm;
using zOY;

namespace VE6
{
    public class MEH : CKr.OKy
    {
        private srkz pageModel;

        private static readonly string pageNameCaption;

        private static readonly string checkoutStatusCaption;

        private static readonly string checkOutCaption;

        private static readonly string lastModifiedCaption;

        private static readonly string viewCountCaption;

        private static readonly string tagsCaption;

        private HEq.zEu tagsExpander;

        protected Guid t7Xr;

        /// <summary>
        /// Maps each info label, tag labels included, to its click action. CreateInfoLabel fills it
        /// and D7vP empties it.
        /// </summary>
        private readonly Dictionary<eCr.MCy, DrkD.irkI> labelActions;


        protected override wrnp oFrL()
        {
            return new wrnp(((double)11), ((double)8));
        }

        /// <summary>
        /// Fixed card width of 196. BuildContent and all the label width sums start from it.
        /// </summary>
        protected sealed override int GFrc()
        {
            return 196;
        }

        protected override int RFr1()
        {
            return 2;
        }

        protected sealed override wrnp bFrp()
        {
            return new wrnp(((double)59), ((double)59));
        }

        protected sealed override wrnp CFru()
        {
            return new wrnp(((double)39), ((double)39));
        }

        /// <summary>
        /// t7Xr is set before BuildContent because the preview branches hand R7vw to B76.u7H only
        /// when the page id is non-empty.
        /// </summary>
        public MEH(nWe.TWr canvas, srkz model, Quaratia.Platform.IconModifierType modifierType, UserLoginInfo zip, Guid pageId,
            IEnumerable<hrkq> tags = null) : base(canvas)
        {
            labelActions = new Dictionary<eCr.MCy, DrkD.irkI>();

            t7Xr = pageId;
            gLc.LYir(false);
            gLc.fYRg(true);
            pageModel = model;

            HLE = hOX.TOf.Current.dqaS(modifierType);
            BuildContent(modifierType, zip, tags);
            Width = GFrc();

            // Passes the same value that the tags border receives in BuildContent.
            xFEv(fraD.xraI.qESJ(31478));
        }

        public void O7vZ(srkz model, Quaratia.Platform.IconModifierType modifierType, UserLoginInfo zip, Guid pageId,
            IEnumerable<hrkq> tags = null)
        {
            // Must run before t7Xr is overwritten, because D7vP checks the old id to decide
            // whether R7vw has to be handed to xqJh.
            D7vP();

            t7Xr = pageId;
            pageModel = model;
            HLE = hOX.TOf.Current.dqaS(modifierType);
            BuildContent(modifierType, zip, tags);
        }

        public void D7vP()
        {
            if (tagsExpander != null)
            {
                tagsExpander.c7X2();
            }

            oFSc();
            labelActions.Clear();

            // Uses the same non-empty id test that guards iqJL in BuildContent. The id is cleared
            // first, so a second D7vP call skips xqJh.
            if (t7Xr != Guid.Empty)
            {
                t7Xr = Guid.Empty;
                B76.u7H.xqJh(R7vw);
            }

            tagsExpander = null;
            pLe = null;
            JLI = "";
        }

        private void BuildContent(Quaratia.Platform.IconModifierType iconModifierType, UserLoginInfo zip, IEnumerable<hrkq> tags)
        {
            qL1 = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);

            var collection = zLq(4);
            collection.ItemChanged += OnLabelClicked;

            // The enum value is shifted down by one, so value 1 selects case 0 and value 6 selects
            // case 5. Any other value matches no case: the card then gets no header, only the BLY
            // item and a label list that holds at most the tags expander.
            switch ((int)iconModifierType - 1)
            {
                case 0:
                    qL1.lYUx(CreateIconRow(HLE, DfF.nf1.i2JE(fraD.xraI.qESJ(140114))), true);
                    collection.AddRange(new[]{CreatePageNameLabel(), CheckOut()});
                    break;
                case 1:
                    qL1.lYUx(CreateIconRow(HLE, DfF.nf1.i2JE(fraD.xraI.qESJ(139814))), true);
                    collection.AddRange(new[]{CreateCheckoutStatusLabel(), CreateViewCountLabel(), CreateLastModifiedLabel()});
                    break;
                case 2:
                    qL1.lYUx(CreateIconRow(HLE, DfF.nf1.i2JE(fraD.xraI.qESJ(139754))), true);
                    collection.AddRange(new[]{CreateLastModifiedLabel()});
                    break;
                case 3:
                    if (t7Xr != Guid.Empty)
                    {
                        B76.u7H.iqJL(R7vw);
                    }
                    // The caption is kept in JLI so that R7vw can rebuild the preview with the
                    // same text.
                    JLI = DfF.nf1.i2JE(fraD.xraI.qESJ(139780));
                    pLe = BLg(JLI, zip, GFrc(), HLE);
                    qL1.lYUx(pLe, true);
                    collection.AddRange(new[]{CreatePageNameLabel(), CheckOut()});
                    break;
                case 4:
                    qL1.lYUx(CreateIconRow(HLE, DfF.nf1.i2JE(fraD.xraI.qESJ(140156))), true);
                    collection.AddRange(new[]{CreatePageNameLabel(), CheckOut(), CreateLastModifiedLabel(), CreateViewCountLabel()});
                    break;
                case 5:
                    // The preview is built only when a login is given and hUM.aUs.Y2qf accepts its
                    // email. Otherwise an icon-and-text row is shown and R7vw is not handed on, so
                    // no preview rebuilds follow.
                    if (zip != null && hUM.aUs.Y2qf(zip.email))
                    {
                        if (t7Xr != Guid.Empty)
                        {
                            B76.u7H.iqJL(R7vw);
                        }
                        pLe = BLg("", zip, GFrc(), HLE);
                        pLe.PYL2(new prKz(oFrL().Width, oFrL().Height, oFrL().Width, 0d));
                        eCr.MCy label = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(139868)), B7o.O78.cq50().EqHg().UnWP(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                        label.FF7y(fraD.xraI.qESJ(93964));
                        label.PYL2(new prKz(oFrL().Width + RFr1(), 8d, oFrL().Width + RFr1(), 0d));
                        qL1.LYU6(new Qw3.kwG[]{pLe, label});
                    }
                    else
                    {
                        var iconControl = new aKN.HKe(null, HLE, CFru());
                        var horizontala = new cwp.AwM(false, 14d, true, new Qw3.kwG[]{
                            iconControl
                        });
                        horizontala.PYL2(new prKz(oFrL().Width, oFrL().Height, oFrL().Width, 11d));
                        eCr.MCy label = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(139920)), B7o.O78.cq50().EqHg().UnWP(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                        label.FF7y(fraD.xraI.qESJ(93964));
                        // The label fills what is left of the 196 width after the left margin of
                        // 11, the icon's right edge and this row's spacing of 14.
                        label.Width = GFrc() - oFrL().Width - iconControl.Right - 14d;
                        horizontala.LYU6(new Qw3.kwG[]{iconControl, new sO9.UIBase(LayoutAlignment.Far, LayoutAlignment.Center, default(prKz))
                        {
                            Content = label
                        }});
                        qL1.lYUx(horizontala, true);
                    }

                    eCr.MCy mcyLabel2 = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(140014)), B7o.O78.cq50().EqHg(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                    mcyLabel2.PYL2(new prKz(oFrL().Width + RFr1(), 0d, oFrL().Width, 7d));
                    qL1.lYUx(mcyLabel2, true);

                    collection.AddRange(new[]{CreatePageNameLabel(), CreateViewCountLabel(), CreateLastModifiedLabel()});
                    break;
            }
            // Tags get their own label list. Each cleaned tag text becomes a label mapped to the
            // tag's action, so clicks on tags also go through OnLabelClicked.
            if (tags is not null && tags.Any())
            {
                var mcyCollection = zLq(4);

                double num2 = 0;
                foreach (var tag in tags)
                {
                    var control = CreateInfoLabel(tag.Text.Replace(fraD.xraI.qESJ(32078), ""), tag.acQb());
                    num2 = Math.Max(num2, control.Width);
                    mcyCollection.AddRange(new[]{control});
                }
                // The width is the larger of 196 and the widest tag label plus QYee().Width plus
                // 2. A widest label of 250 with a QYee width of 10 gives 262, while a widest label
                // of 100 keeps 196.
                mcyCollection.Size = new wrnp(Math.Max(GFrc(), num2 + mcyCollection.QYee().Width + 2d), mcyCollection.ContentHeight + 2d);
                mcyCollection.ItemChanged += OnLabelClicked;

                sO9.UIBase border = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, new prKz(0d, 1d));
                border.Content = mcyCollection;
                border.xFEv(fraD.xraI.qESJ(31478));

                tagsExpander = new HEq.zEu(tagsCaption, GFrc() - collection.QYee().Width, border, B7o.O78.cq50().EqHg(), gLc);
                collection.AddRange(new eCr.MCy[]{tagsExpander});

                // Selection changes on the main list drive the expander through
                // OnTagsFocusChanged.
                collection.SelectionChanged += OnTagsFocusChanged;
            }

            collection.Size = new wrnp(GFrc(), collection.ContentHeight + 2d);
            qL1.LYU6(new Qw3.kwG[]{CKr.OKy.BLY(), collection});
            
            Width = GFrc();

            Content = qL1;
        }

        /// <summary>
        /// Ignores events for another page id, events when no preview exists and events while the
        /// card is hidden. Otherwise the rebuild is passed to MF7g rather than run inline.
        /// </summary>
        protected void R7vw(object sender, B76.u7H.prhB u7H)
        {
            if (u7H.zcNV != t7Xr) {
                return;
            }

            if (pLe == null) {
                return;
            }

            if (!Visible) {
                return;
            }

            B7o.O78.jq5V().MF7g(new gHU.FHJ(ReplacePreview), true);

            void ReplacePreview()
            {
                // The old preview is removed and the new one is inserted at index 0, so it keeps
                // the top position. The login comes from the event instead of the one given to
                // BuildContent.
                qL1.nFrK(pLe);
                pLe = BLg(JLI, u7H.qcND, GFrc(), HLE);
                qL1.cYU9(0, pLe, true);
            }
        }

        private void OnTagsFocusChanged(object sender, System.EventArgs e)
        {
            if (tagsExpander == null) {
                return;
            }

            eCr.MCy currentFocus = ((f21.ListWidget<eCr.MCy>)sender).SelectedItem;
            if (currentFocus == null) {
                return;
            }

            // The match is by text, so selecting the expander, or any label with the same text,
            // calls z7XO. Any other selection calls c7X2, the call D7vP also makes before dropping
            // the expander.
            if (currentFocus.Text == tagsExpander.Text) {
                tagsExpander.z7XO();
            } else {
                tagsExpander.c7X2();
            }
        }

        void OnLabelClicked(object sender, M52.L5O<eCr.MCy> e)
        {
            // Items without a recorded action, such as the tags expander, are ignored. On a hit,
            // WLn runs before the action's Info value is set to true.
            if (labelActions.TryGetValue(e.GqF3(), out var context))
            {
                WLn();
                context.Info.Value = true;
            }
        }

        private eCr.MCy CreateViewCountLabel()
        {
            return CreateInfoLabel(viewCountCaption, pageModel.hcva());
        }

        private eCr.MCy CheckOut()
        {
            return CreateInfoLabel(checkOutCaption, pageModel.Ccvw());
        }

        private eCr.MCy CreatePageNameLabel()
        {
            return CreateInfoLabel(pageNameCaption, pageModel.qcvP());
        }

        private eCr.MCy CreateLastModifiedLabel()
        {
            return CreateInfoLabel(lastModifiedCaption, pageModel.tcvp());
        }

        private eCr.MCy CreateCheckoutStatusLabel()
        {
            return CreateInfoLabel(checkoutStatusCaption, pageModel.IcvV());
        }

        private cwp.AwM CreateIconRow(BrbP.Jrb4 icon, string text)
        {
            var horizontala = new cwp.AwM(false, 5d, true, (IEnumerable<Qw3.kwG>)null);
            horizontala.PYL2(new prKz(oFrL().Width + RFr1(), 12d));
            var spinnerComponent = new pCw.ECW();
            spinnerComponent.dYYG(U75.t7F.fq96(icon, "", -1d, true));
            spinnerComponent.VYqC(icon.Size);

            var mcyLabel = new eCr.MCy(text, B7o.O78.cq50().EqHg().UnWP(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The label width is 196 minus the icon width, minus the 13 left margin (11 plus 2),
            // minus YYx0 of the row. A 20-wide icon with a YYx0 of 5 leaves 158.
            mcyLabel.Width = GFrc() - spinnerComponent.Width - (oFrL().Width + RFr1()) - horizontala.YYx0();
            horizontala.LYU6(new Qw3.kwG[]{spinnerComponent, mcyLabel});

            return horizontala;
        }

        private eCr.MCy CreateInfoLabel(string text, DrkD.irkI action)
        {
            eCr.MCy mcyLabel;
            // Each call creates a new label, so every entry gets a fresh key and earlier entries
            // are never replaced.
            labelActions[mcyLabel = new eCr.MCy(text, B7o.O78.cq50().EqHg(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)] = action;
            return mcyLabel;
        }

        /// <summary>
        /// Captions are resolved once for the type and shared by every instance.
        /// </summary>
        static MEH()
        {
            pageNameCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(140238));
            checkoutStatusCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(140264));
            checkOutCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(140292));
            lastModifiedCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(140314));
            viewCountCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(140334));
            tagsCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(140366));
        }
    }
}
