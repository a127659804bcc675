/*
 * Builds the controls for inline frame settings (scrollability, scroll-bar kind, and a frame
 * preview with a custom image picker) and a collapsible Screenshots group with add buttons, four
 * padding boxes and an add-scenario button. Builder methods create the controls, store them in
 * fields and attach handlers. The handlers read those fields back and push changes either through
 * Hcma calls routed by Lrv2, or through Srnr, which packs a getter and setter pair into one s1QR
 * edit sent to DiagramEditor. Four handlers return early while Pre1 is true. The screenshot
 * handlers read the Screenshots property again on every event instead of keeping a cached list.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using AIVB;
using BAW8;
using b14t;
using eI6b;
using eVaz;
using F1Q5;
using gUig;
using hOM0;
using HUwh;
using iU02;
using iygO;
using JVaR;
using Size2D = global::Geometry.Size2D;
using LVaf;
using mtr;
using mUmu;
using nUd5;
using O155;
using Ocmk;
using oOIL;
using pU1q;
using Q1wJ;
using R1w1;
using SOWk;
using TOVU;
using V15o;
using vUEa;
using wNCy;
using WUWq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YgcR;
using yrEC;

namespace frvO
{
    public partial class rrvU : nrED
    {
        private void Xrvu(object a, EventArgs b)
        {
            // While Pre1 is set the handler does nothing, so control changes made in that state
            // never reach the frames.
            bool flag = Pre1;
            if (!flag)
            {
                IUwm checkBox = (IUwm)a;
                bool selected = checkBox.Selected;
                // Applies the checkbox state as one Srnr edit over the Vrn6() frames; the getter
                // lets the edit read each frame's current IsScrollable before the setter
                // overwrites it.
                this.Srnr<bool, InlineFrame>(this.Vrn6(), selected, (InlineFrame item) => item.IsScrollable, delegate (InlineFrame item, bool res)
                {
                    item.IsScrollable = res;
                }, true);
            }
        }

        private void HrvK(object a, EventArgs b)
        {
            bool flag = Pre1;
            if (!flag)
            {
                Quaratia.Components.ComboBox dropDown = (Quaratia.Components.ComboBox)a;
                // The value from cOrm is shifted by one before the cast, so 0 becomes
                // FrameScrollBars value 1, 1 becomes 2, and so on.
                Hcma.Gch6(mVap.yVDZ<string>("BorderType"), (FrameScrollBars)(dropDown.cOrm() + 1));
            }
        }

        /// <summary>
        /// Creates the frame-preview combo box and the 32 by 32 custom image control side by side
        /// in a panel spaced 13 apart, storing both in fields that qrvk and Rrva read later.
        /// </summary>
        private YOFg prvl()
        {
            this.RreS = new Quaratia.Components.ComboBox();
            this.RreS.DOr8(ControlSize.Small);
            this.RreS.gOgF(false);
            this.RreS.fOg0(true);
            this.RreS.AutoSizeDropDownWidth = true;
            // The items come from InlineFrame.ByCR(), and qrvk maps the value from cOrm back
            // through InlineFrame.ByCP, so the two must list the choices in the same order.
            this.RreS.PONF(InlineFrame.ByCR());
            this.RreS.Width = 230.0;
            this.RreS.fONW(new EventHandler(this.qrvk));
            wOMe panel = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
            panel.IOM4(13.0);
            this.rreu = new wVVU(this, new Size2D(32.0, 32.0));
            this.rreu.KO99(new BoundingBox(0.0, 0.0, 0.0, 0.0));
            this.rreu.eVVF(new EventHandler<EventArgs>(this.Rrva));
            panel.WOFX(new YOFg[] { this.RreS, this.rreu });
            return panel;
        }

        private void Rrva(object a, EventArgs b)
        {
            bool flag = Pre1;
            if (!flag)
            {
                // Takes the image from the custom preview control and sends it to Hcma.Qch4 for
                // the BorderType key.
                CacheableImageSource framePreview = this.rreu.MVVq().jUks();
                this.Lrv2<CacheableImageSource>(new kVa7<ICollection<string>, CacheableImageSource>(Hcma.Qch4), mVap.yVDZ<string>("BorderType"), framePreview);
            }
        }

        private void qrvk(object a, EventArgs b)
        {
            bool flag = Pre1;
            if (!flag)
            {
                FramePreview framePreview = InlineFrame.ByCP(this.RreS.cOrm());
                // The custom image control is shown only while the mapped preview is
                // FramePreview.Custom and is hidden for every other choice.
                this.rreu.Visible = (framePreview == FramePreview.Custom);
                this.Lrv2<FramePreview>(new kVa7<ICollection<string>, FramePreview>(Hcma.Vch5), mVap.yVDZ<string>("BorderType"), framePreview);
            }
        }

        protected IEnumerable<Screenshot> Screenshots
        {
            get
            {
                // Keeps only the DiagramObjects entries that are Screenshot instances and passes
                // that filtered sequence to mVap.qVkl<Screenshot>.
                return mVap.qVkl<Screenshot>(mVap.CVkx<FI6j>(this.DiagramObjects, (FI6j x) => x is Screenshot));
            }
        }

        private YOFg Brv7()
        {
            wOMe content = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
            content.IOM4(10.0);
            this.irea = new XVVj(this);
            // Stacks, in this order, the add-button grid, the irea control, the padding inputs and
            // the scenario section, with 10 units between them.
            content.WOFX(new YOFg[] { this.HrvD(), this.irea, this.xrvR(), this.Nrv6() });
            oUEl container = new oUEl(LayoutAlignment.Right, LayoutAlignment.Top, default(BoundingBox));
            container.KO99(new BoundingBox(0.0, 0.0, 15.0, 15.0));
            container.Content = content;
            Jtx collapsible = new Jtx(sIVi.UIVh("Screenshots"), null, false, false, -1.0, false);
            collapsible.Xtt(container);
            // The collapsible is stored in Frel as well as being returned.
            this.Frel = collapsible;
            return this.Frel;
        }

        private YOFg HrvD()
        {
            // The grid gets two VUWy sizes in its first list and one fixed 230 size in its second.
            GridDefinition grid = new GridDefinition((IEnumerable<iU02.GridSize>)new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy }, (IEnumerable<iU02.GridSize>)new iU02.GridSize[] { iU02.GridSize.Fixed(230.0, double.MinValue) });
            zOIq addButton = new zOIq(sIVi.UIVh("Add"), ControlSize.Regular, false, true, ControlContext.Panel);
            addButton.Image = HU1M.@add;
            addButton.JOyk(false);
            addButton.XOy3(8.0);
            addButton.UO9S(false);
            addButton.mOIh(new dAPE(5.0, 0.0));
            addButton.gOyc(new Size2D(5.0, 0.0));
            this.tre7 = addButton;
            this.tre7.GOLJ(new EventHandler<c14w>(this.RrvC));
            oUEl buttonHolder = new oUEl(LayoutAlignment.Left, LayoutAlignment.Top, default(BoundingBox));
            buttonHolder.Content = this.tre7;
            // The add button's holder and the ErvZ control both start hidden, and both raise RrvC
            // when clicked.
            buttonHolder.Visible = false;
            this.Hrek = this.ErvZ();
            this.Hrek.Visible = false;
            this.Hrek.GOLJ(new EventHandler<c14w>(this.RrvC));
            grid.WOFX(new YOFg[] { buttonHolder, this.Hrek });
            return grid;
        }

        private void RrvC(object a, EventArgs b)
        {
            // Every click takes a fresh Screenshots sequence and hands it to XgcC.hgIg together
            // with DiagramEditor.
            IEnumerable<Screenshot> screenshots = this.Screenshots;
            XgcC.hgIg(this.DiagramEditor, screenshots);
        }

        private YOFg xrvR()
        {
            wOMe paddingPanel = new wOMe(true, 13.0, true, (IEnumerable<YOFg>)null);
            paddingPanel.KO99(new BoundingBox(0.0, 10.0, 0.0, 0.0));
            wOMe inputs = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
            inputs.Vertical = false;
            inputs.IOM4(22.0);
            // All four offset boxes have width 29 and send both of their events to Grv8, so any
            // one box triggers a recompute of the full padding.
            this.DreD = new NumericTextBox(true);
            this.DreD.Width = 29.0;
            this.DreD.OOjM(new EventHandler(this.Grv8));
            this.DreD.AUvp(new EventHandler<J15P>(this.Grv8));
            this.IreC = new NumericTextBox(true);
            this.IreC.Width = 29.0;
            this.IreC.OOjM(new EventHandler(this.Grv8));
            this.IreC.AUvp(new EventHandler<J15P>(this.Grv8));
            this.QreR = new NumericTextBox(true);
            this.QreR.Width = 29.0;
            this.QreR.OOjM(new EventHandler(this.Grv8));
            this.QreR.AUvp(new EventHandler<J15P>(this.Grv8));
            this.Ire6 = new NumericTextBox(true);
            this.Ire6.Width = 29.0;
            this.Ire6.OOjM(new EventHandler(this.Grv8));
            this.Ire6.AUvp(new EventHandler<J15P>(this.Grv8));
            GridDefinition left = nrED.rrti(sIVi.UIVh("LeftOffset"), this.DreD, 2, ControlSize.Micro);
            left.ToolTip = sIVi.UIVh("OffsetHorizontal");
            GridDefinition right = nrED.rrti(sIVi.UIVh("RightOffset"), this.IreC, 2, ControlSize.Micro);
            right.ToolTip = sIVi.UIVh("OffsetHorizontal");
            GridDefinition top = nrED.rrti(sIVi.UIVh("TopOffset"), this.QreR, 2, ControlSize.Micro);
            top.ToolTip = sIVi.UIVh("OffsetVertical");
            GridDefinition bottom = nrED.rrti(sIVi.UIVh("BottomOffset"), this.Ire6, 2, ControlSize.Micro);
            bottom.ToolTip = sIVi.UIVh("OffsetVertical");
            inputs.WOFX(new YOFg[]
            {
                left,
                right,
                top,
                bottom
            });
            // The localized "PADDING:" text is uppercased before it is used as the section label.
            yUdP label = new yUdP(sIVi.UIVh("PADDING:").ToUpper(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.BUmq(ControlSize.Micro);
            paddingPanel.WOFX(new YOFg[]
            {
                label,
                inputs
            });
            return paddingPanel;
        }

        private YOFg Nrv6()
        {
            wOMe panel = new wOMe(true, 0.0, true, (IEnumerable<YOFg>)null);
            panel.IOM4(5.0);
            panel.KO99(new BoundingBox(0.0, 20.0, 0.0, 0.0));
            // jreP is the panel that lrv5 appends action labels to.
            this.jreP = new wOMe(true, 5.0, true, (IEnumerable<YOFg>)null);
            eOV1 addScenarioButton = new eOV1(sIVi.UIVh("AddScenario"));
            addScenarioButton.CornerRadius = 2.0;
            this.Kre5 = addScenarioButton;
            this.Kre5.GOLJ(new EventHandler<c14w>(this.crvP));
            oUEl buttonHolder = new oUEl(LayoutAlignment.Left, LayoutAlignment.Top, default(BoundingBox));
            buttonHolder.vOFS(this.Kre5, true);
            panel.WOFX(new YOFg[] { buttonHolder, this.jreP });
            return panel;
        }

        private void crvP(object a, c14w b)
        {
            // Only the element chosen by mVap.WV7Y from the current Screenshots is edited.
            Screenshot screenshot = mVap.WV7Y<Screenshot>(this.Screenshots);
            uNCI editScreenshotDialog = new uNCI(this.Client, screenshot);
            D1wy command = null;
            using (editScreenshotDialog.mNCA.Jg9G())
            {
                bool flag = editScreenshotDialog.cNUw() == AxDialogResult.OK;
                if (flag)
                {
                    // The command carries both the screenshot's existing PreviewMap and the
                    // dialog's new one.
                    command = new C1w8(screenshot, screenshot.PreviewMap, editScreenshotDialog.JNCM.PreviewMap, editScreenshotDialog.TNCq, this.Client.QLna().DocumentSettings, true, default(Guid), true);
                }
            }
            // When the dialog result is not OK, command stays null and that null value is what
            // cLe7 receives.
            this.Client.OLnh().cLe7(command, false);
        }

        private void lrv5(Screenshot a)
        {
            // A screenshot without a PreviewMap adds no labels.
            bool flag = a.PreviewMap == null;
            if (!flag)
            {
                using (AygU.LygH(a.Diagram))
                {
                    foreach (IxAction ixAction in a.PreviewMap.yyVI())
                    {
                        // Each action from PreviewMap.yyVI() becomes one label showing its
                        // Description with the "Item3Name" style, added to jreP inside the
                        // AygU.LygH scope for the screenshot's diagram.
                        yUdP label = new yUdP(ixAction.Description, yUir.Current.TUYB(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                        label.jLZp("Item3Name");
                        this.jreP.vOFS(label, true);
                    }
                }
            }
        }

        private void Crv4(object a, N15m<D1wy> b)
        {
            // Forwards the command carried by the event's Value to cLe7 without changing it.
            this.Client.OLnh().cLe7(b.Value, false);
        }

        private void Grv8(object a, EventArgs b)
        {
            ((YOFg)a).vO9I();
            // The boxes map to sides as DreD to Left, QreR to Top, IreC to Right and Ire6 to
            // Bottom. For example, entries 4, 6, 8, 2 in those boxes give Left 4, Top 6, Right 8,
            // Bottom 2.
            BoundingBox newPadding = new BoundingBox
            {
                Left = this.DreD.Value,
                Top = this.QreR.Value,
                Right = this.IreC.Value,
                Bottom = this.Ire6.Value
            };
            IEnumerable<Screenshot> screenshots = this.Screenshots;
            // No edit is made when every screenshot already has exactly this padding.
            bool flag = mVap.All<Screenshot>(screenshots, (Screenshot x) => x.Padding.Equals(newPadding));
            if (!flag)
            {
                this.Srnr<BoundingBox, Screenshot>(screenshots, newPadding, (Screenshot x) => x.Padding, delegate (Screenshot item, BoundingBox res)
                {
                    item.Padding = res;
                }, true);
                // After the edit, the event args and the sender are passed to XgcC.DgIc, so the
                // sender must be a NumericTextBox.
                XgcC.DgIc(b, (NumericTextBox)a);
            }
        }

        /// <summary>
        /// Calls the given Hcma-style setter with the key collection and value, which lets every
        /// handler route its setting through one generic call.
        /// </summary>
        protected void Lrv2<Ervp>(kVa7<ICollection<string>, Ervp> a, ICollection<string> b, Ervp Drvz)
        {
            a(b, Drvz);
        }

        protected void Srnr<srng, trnN>(IEnumerable<trnN> a, srng drnc, gVah<trnN, srng> b, kVa7<trnN, srng> c, bool d = true) where trnN : FI6j
        {
            // Wraps the items, the new value, the getter and the setter into one s1QR and submits
            // it through DiagramEditor.ycM1, passing d through as given (true unless the caller
            // says otherwise).
            this.DiagramEditor.ycM1(new s1QR<srng, trnN>(a, drnc, b, c), d);
        }
    }
}
