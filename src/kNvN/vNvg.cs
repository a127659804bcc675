/*
 * Dialog that compares a target version with the running version and offers cancel and OK buttons.
 * BuildLayout puts a 60x60 painted logo, the shared infoStack and a three-slot button row into the
 * dialog content. ShowVersionInfo fills infoStack with a header, a version sentence and a hint
 * whose wording depends on whether the target is flagged as current. Both methods call into
 * infoStack, so it must be set before either runs.
 */
using System;

namespace kNvN
{
    /// <summary>
    /// 版本信息的对话框。
    /// </summary>
    public class vNvg : CNUY.lNUB
    {
        private rVnT.aVnH client;
        /// <summary>
        /// Width given to the outer container both through Width and through RO9Q.
        /// </summary>
        private readonly int panelWidth;
        private readonly int panelHeight;
        private oOIL.zOIq cancelButton;
        private oOIL.zOIq okButton;
        private hOM0.wOMe infoStack;

        private rVnT.aVnH Client
        {
            get
            {
                return this.client;
            }
            set
            {
                this.client = value;
            }
        }

        private void ShowVersionInfo(string versionText, bool isCurrent)
        {
            tV0a.TV0l targetVersion;
            // If versionText contains the marker, as many leading characters as the marker is long
            // are removed before parsing; otherwise the text is parsed unchanged.
            if (versionText.Contains(lLQ0.ELQe.ULf1(10794)))
            {
                targetVersion = new tV0a.TV0l(versionText.Remove(0, lLQ0.ELQe.ULf1(10794).Length));
            }
            else
            {
                targetVersion = new tV0a.TV0l(versionText);
            }
            // aV0C, given the running version from rIFl(), yields the precision that both versions
            // are formatted with, so the two texts in the sentence show the same level of detail.
            int precision = targetVersion.aV0C(xIFu.xIFS.rIFl());
            string currentText = xIFu.xIFS.rIFl().jV07(precision);
            string targetText = targetVersion.jV07(precision);
            nUd5.yUdP headerInfo = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            headerInfo.NUmr(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(168362)), null, null);
            nUd5.yUdP versionInfo;
            nUd5.yUdP hintInfo;
            // The current case names the target and the running version once each. The other case
            // names the target on both sides of the running version and uses a different hint.
            if (isCurrent)
            {
                versionInfo = new nUd5.yUdP(AIVB.sIVi.UIVh(string.Concat(lLQ0.ELQe.ULf1(168756), targetText, lLQ0.ELQe.ULf1(169060), currentText, lLQ0.ELQe.ULf1(1512))), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                hintInfo = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169140)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            }
            else
            {
                versionInfo = new nUd5.yUdP(AIVB.sIVi.UIVh(string.Concat(new string[] { lLQ0.ELQe.ULf1(168756), targetText, lLQ0.ELQe.ULf1(168828), currentText, lLQ0.ELQe.ULf1(168886), targetText, lLQ0.ELQe.ULf1(1512) })), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                hintInfo = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(168946)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            }
            // Items are passed as version sentence, hint, then header, so the header is added
            // last.
            this.infoStack.WOFX(new XOFN.YOFg[]
            {
                versionInfo,
                hintInfo,
                headerInfo
            });
        }

        private void BuildLayout()
        {
            hOM0.wOMe outerGrid = new hOM0.wOMe(true, 20d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
            outerGrid.Width = this.panelWidth;
            outerGrid.RO9Q(this.panelWidth);
            XOFN.YOFg logoView = new XOFN.YOFg();
            logoView.BO9L(new global::Geometry.Size2D(60d, 60d));
            logoView.OOH6(new System.EventHandler<f1JK.i1Ju>(this.OnLogoPaint));
            WUWq.GridDefinition contentGrid = new WUWq.GridDefinition();
            // One VUWy track on one axis, and VUWy plus PUWI on the other, give the logo holder
            // and infoStack a slot each; PUWJ then receives 15.
            contentGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy
            });
            contentGrid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            contentGrid.PUWJ(15d);
            vUEa.oUEl logoHolder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Start, default(BAW8.BoundingBox));
            logoHolder.Content = logoView;
            contentGrid.WOFX(new XOFN.YOFg[]
            {
                logoHolder,
                this.infoStack
            });
            // Both buttons are fixed at 130 through Width and RO9Q. Cancel is handled by the
            // inherited wNU3 and OK by OnOkClicked.
            oOIL.zOIq cancel = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902)), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            cancel.Width = 130d;
            cancel.RO9Q(130d);
            cancel.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel);
            this.cancelButton = cancel;
            this.cancelButton.GOLJ(new System.EventHandler<b14t.c14w>(this.wNU3));
            oOIL.zOIq ok = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(169258)), Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
            ok.Width = 130d;
            ok.RO9Q(130d);
            ok.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.OK);
            this.okButton = ok;
            this.okButton.GOLJ(new System.EventHandler<b14t.c14w>(this.OnOkClicked));
            WUWq.GridDefinition buttonGrid = new WUWq.GridDefinition();
            buttonGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy
            });
            buttonGrid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            // The empty YOFg takes the middle PUWI track, between cancel in the first VUWy track
            // and OK in the last.
            buttonGrid.WOFX(new XOFN.YOFg[]
            {
                this.cancelButton,
                new XOFN.YOFg(),
                this.okButton
            });
            outerGrid.WOFX(new XOFN.YOFg[]
            {
                contentGrid,
                buttonGrid
            });
            this.Content = outerGrid;
        }

        private void OnOkClicked(object sender, b14t.c14w e)
        {
            // Passes SharedStrings.BIII to TLpL, then calls Cancel on the host, so the OK button
            // also ends the dialog through Cancel.
            B12G.C123.O127().TLpL(GIVS.SharedStrings.BIII);
            this.TNUd().Cancel();
        }

        private void OnLogoPaint(object sender, f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            // rp_logo takes the vector-position path when it is an sAQ7, and the rectangle
            // overload of bFg8 otherwise.
            SAQD.sAQ7 image = (object)pU1q.HU1M.rp_logo as SAQD.sAQ7;
            if (image != null)
            {
                // DFg6 receives 60 divided by each image dimension; for example, a 120x240 image
                // gives 0.5 and 0.25. The image is then drawn at the origin and hFgC is called
                // afterwards.
                graphics.DFg6(60d / image.Width, 60d / image.Height);
                graphics.bFg8((EAkj.xAkT)image, new global::Quaratia.Geometry.Vector2D(0d, 0d));
                graphics.hFgC();
            }
            else
            {
                // Here the whole 60x60 logo area is passed as the target rectangle.
                graphics.bFg8(pU1q.HU1M.rp_logo, new global::Geometry.Rect(0d, 0d, 60d, 60d));
            }
        }
    }
}
