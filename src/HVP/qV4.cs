/*
 * Implements a tile-like control that shows an icon above a one-line text label, with a small
 * 14×14 button in its top-right corner. Setting Text or Icon, or resizing, reruns LayoutChildren,
 * which places the label along the bottom and the button at the top right, then works out a square
 * icon area that OnPaint reads. Clicking the button passes a non-empty Link to
 * B7o.O78.jq5V().HF7B. With an empty Link it builds a popup once, holding Text and a description
 * looked up from the document by targetId, and hands it to the host. The nested LinkButton tracks
 * mouse-over to switch its text color.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Quaratia;
using Quaratia.Controls.Winforms;
using Quaratia.Win;
using Quaratia.Interfaces;
using Quaratia.Drawing;
using Quaratia.Collections;
using Quaratia.Util;

namespace HVP
{
    public class qV4 : Ywq.Gwu
    {
        private readonly TCh.rCk textLabel;
        private readonly qV4.LinkButton linkButton;
        /// <summary>
        /// A null or empty value makes the button click show the popup instead of passing the link
        /// on.
        /// </summary>
        private string link;
        private BrbP.Jrb4 icon;
        /// <summary>
        /// Computed only by LayoutChildren and read by OnPaint, so it keeps its last value until
        /// the next layout.
        /// </summary>
        private DrxM.prxs iconBounds;
        private rOA.lOg collection;
        private rjb.YjV resources;
        private GOQ.cOm document;
        /// <summary>
        /// dM7 looks this Guid up in resources, and Guid.Empty clears the icon.
        /// </summary>
        private System.Guid iconId;
        /// <summary>
        /// Used by DFdI as the key passed to the collection.
        /// </summary>
        private System.Guid itemId;
        /// <summary>
        /// Passed to the document to get the popup's description text.
        /// </summary>
        private System.Guid targetId;
        /// <summary>
        /// Only gates linkButton visibility inside NFd4, and only when FYQh() is also true.
        /// </summary>
        private bool showLinkButton;
        private readonly int index;
        /// <summary>
        /// Built on the first click with an empty Link and then reused, so later changes to Text or
        /// targetId do not reach it.
        /// </summary>
        private nWe.TWr popup;
        public override string Text
        {
            get
            {
                return textLabel.Text;
            }
            set
            {
                textLabel.Text = value;
                // The label's width changes its horizontal centering, so layout must rerun.
                LayoutChildren();
            }
        }

        public rOA.lOg iMG()
        {
            return collection;
        }
        public void tMO(rOA.lOg a)
        {
            collection = a;
        }

        public rjb.YjV NMg()
        {
            return this.resources;
        }
        public void CMq(rjb.YjV a)
        {
            this.resources = a;
        }

        public GOQ.cOm VMn()
        {
            return document;
        }
        public void PMc(GOQ.cOm a)
        {
            this.document = a;
        }
        public Guid JME()
        {
            return iconId;
        }
        public void kMe(Guid a)
        {
            iconId = a;
        }
        public Guid AMu()
        {
            return itemId;
        }
        public void NMl(Guid a)
        {
            itemId = a;
        }
        public Guid JMi()
        {
            return targetId;
        }
        public void qM3(Guid a)
        {
            targetId = a;
        }
        public string Link
        {
            get
            {
                return link;
            }
            set
            {
                link = value;
                if (!hUM.aUs.Y2qf(link))
                {
                    linkButton.Cursor = srkn.frkx.Default;
                }
                else
                {
                    linkButton.Cursor = srkn.frkx.Oc9I();
                }
            }
        }
        public BrbP.Jrb4 Icon
        {
            get
            {
                return icon;
            }
            set
            {
                icon = value;
                // Icon size feeds the hrVA.inXo call that produces iconBounds.
                LayoutChildren();
            }
        }
        protected override void OnResize(e7a.X7Z a)
        {
            // Children are placed for the new size before the base resize handling runs.
            LayoutChildren();
            base.OnResize(a);
        }
        public bool qM4()
        {
            return showLinkButton;
        }
        public void AMd(bool a)
        {
            // Does not touch linkButton.Visible; the new value applies at the next NFd4.
            showLinkButton = a;
        }
        private void LayoutChildren()
        {
            // The label sits 32 px above the bottom edge with its height capped at 28, leaving at
            // least 4 px below it.
            int textTop = (int)(Height - 32);
            xrnm.wrnp preferredSize = textLabel.Rq04();
            int textLeft;
            // Example with Width 100: a preferred width of 120 exceeds 96, so the label goes at
            // x=1 sized 96×28. A preferred width of 60 gives textLeft (100-60)/2 = 20.
            if (preferredSize.Width > Width - 4)
            {
                textLeft = 1;
                textLabel.Size = new xrnm.wrnp(Width - 4, 28);
            }
            else
            {
                textLeft = (int)((Width - preferredSize.Width) / 2);
                textLabel.Size = new xrnm.wrnp(textLabel.Rq04().Width, Math.Min(textLabel.Rq04().Height, 28));
            }
            textLabel.Location = new irxv.srxh(textLeft, textTop);
            // Right-aligned with a 1 px margin, e.g. x = 100-1-14 = 85 for Width 100.
            linkButton.Location = new irxv.srxh(Width - 1 - linkButton.Width, 0);
            int intEndX = (int)(textLabel.Y - 4);
            int intEndY = (int)(Width - 4);
            int iconSize;
            // The icon side is the smaller of the room above the label and the width, each less 4.
            // For Height 120 and Width 100, the label Y is 88, giving 84 against 96, so iconSize
            // is 84.
            if (intEndX < intEndY)
            {
                iconSize = intEndX;
            }
            else
            {
                iconSize = intEndY;
            }
            // Offsets the icon rectangle to be centered horizontally and 2 px from the top.
            // Continuing the example, x = (100-2-84)/2 = 7.
            iconBounds = lrVk.hrVA.inXo(icon, new xrnm.wrnp(iconSize, iconSize)) + new irxv.srxh((int)((Width - 2 - iconSize) / 2), 2);
        }

        public int tMA()
        {
            return index;
        }

        public qV4(int a)
        {
            index = a;
            textLabel = new TCh.rCk();
            textLabel.kq06(true);
            textLabel.Font = B7o.O78.cq50().EqHg();
            textLabel.Location = new irxv.srxh(5, 25);
            textLabel.bYLx(false);
            textLabel.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            textLabel.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            linkButton = new qV4.LinkButton();
            // Hidden until NFd4 finds the control in the FYQh() state with showLinkButton set.
            linkButton.Visible = false;
            linkButton.Size = new xrnm.wrnp(14, 14);
            linkButton.eYmH(new EventHandler<P57.H55>(this.OnLinkButtonClick));
            LYU6(new Qw3.kwG[] { textLabel, linkButton });
        }

        private void OnLinkButtonClick(object a, P57.H55 b)
        {
            // An empty Link selects the popup path, and any other value goes to HF7B.
            if (string.IsNullOrEmpty(Link))
            {
                if (popup == null)
                {
                    var description = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                    description.YqBS(DfF.nf1.i2JE(VMn().NFIt(JMi())));
                    var content = new cwp.AwM(true, 20, true, new Qw3.kwG[]
                    {
                        new eCr.MCy(Text, B7o.O78.cq50().EqHg(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                        description,
                    });
                    content.PYL2(new NrVy.prKz(10));
                    // Clamps the measured width. Above 900 it becomes 400, above 450 it becomes
                    // 300, and anything else is kept. For example, 1000 gives 400, 600 gives 300
                    // and 420 stays 420.
                    double popupWidth = content.OYLS() + content.dYLO().Width;
                    if (popupWidth > 900)
                    {
                        popupWidth = 400;
                    }
                    else if (popupWidth > 450)
                    {
                        popupWidth = 300;
                    }
                    var border = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(NrVy.prKz));
                    border.iYQg(Quaratia.Platform.BorderStyle.FixedSingle);
                    // Vertical Fit with a requested height of 0 lets the content decide the popup
                    // height.
                    border.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                    border.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
                    border.Size = new xrnm.wrnp(popupWidth, 0);
                    border.Content = content;
                    var newPopup = new nWe.TWr(true);
                    newPopup.LYRm(border);
                    newPopup.cYRs(this);
                    // Anchors the popup at this control's right edge, level with its top.
                    newPopup.RYRn(new irxv.srxh((int)Width, 0));
                    popup = newPopup;
                }
                // The popup goes to Host.vYTY only when jYlD() returns true.
                if (popup.jYlD())
                {
                    Host.vYTY(popup);
                }
            }
            else
            {
                B7o.O78.jq5V().HF7B(Link);
            }
        }
        protected override void MFdD(EventArgs a)
        {
            // The label is given this control's host before the base handling runs.
            textLabel.Host = Host;
            base.MFdD(a);
        }
        protected override void JFvA(P57.H55 a)
        {
            xYQN().Focus();
            base.JFvA(a);
        }
        public override string ToolTip
        {
            get
            {
                // The textLabel.Hq0x() check also decides in PFvW whether Host.OFVw() is called.
                if (textLabel.Hq0x())
                {
                    return Text;
                }
                return "";
            }
        }
        public override void PFvW(K7T.C7v a)
        {
            if (!textLabel.Hq0x())
            {
                Host.OFVw();
            }
            a.fqSw(true);
            base.PFvW(a);
        }
        protected override void NFd4(EventArgs a)
        {
            textLabel.kq0Q(FYQh());
            // The button needs both showLinkButton and FYQh(), while the label follows FYQh()
            // alone.
            linkButton.Visible = qM4() ? FYQh() : false;
            WYUT(false, false);
            // Skipped when there is no host, or when the host's jYZ5() already returns this
            // control.
            if (Host != null && Host.jYZ5() != this)
            {
                Host.CYTn();
            }
            base.NFd4(a);
        }
        public override void OnPaint(N7s.v7P a)
        {
            lrbk.FrbA graph = a.OqSN();
            if (FYQh())
            {
                // A rounded fill with radius 3 covering CYQ8() is drawn only while FYQh() is true.
                graph.kFQ9(hOX.TOf.Uqam().HighlightColor.mnQn(), ShapeGeometry.ShapePath.Rectangle(CYQ8(), 3f));
            }

            DrxM.prxs r = iconBounds;
            // Grows the icon area by 3 px on each side, so (7,2,84,84) becomes (4,-1,90,90). This
            // backdrop is drawn even when no icon is set.
            r += new DrxM.prxs(-3, -3, 6, 6);
            graph.kFQ9(hOX.TOf.Uqam().FloatingDraggingHeaderColor.mnQn(), ShapeGeometry.ShapePath.Rectangle(r, 5f));
            if (icon != null)
            {
                graph.YFQM(Icon, iconBounds);
            }
            base.OnPaint(a);
        }

        protected override b5T.p5v DFdI()
        {
            // Without a collection the base result is used. Otherwise the result is looked up by
            // itemId.
            if(iMG() == null) return base.DFdI();
            return iMG().gFIG(AMu());
        }
        public void dM7()
        {
            // Without resources the current icon is left unchanged.
            if (NMg() == null)
            {
                return;
            }
            // Assigning through Icon reruns layout, so iconBounds matches the new image.
            Icon = (JME() == Guid.Empty) ? null : NMg().mFIf(JME(), false);
            WYUT(false, false);
        }
        public override string ToString()
        {
            return this.Text;
        }
        private class LinkButton : Ywq.Gwu
        {
            private bool MouseOver
            {
                get
                {
                    return mouseOver;
                }
                set
                {
                    // Returns early on an unchanged value, so WYUT only runs on a real hover
                    // change.
                    if (MouseOver == value) return;
                    mouseOver = value;
                    WYUT(false, false);
                }
            }
            public override void PFvW(K7T.C7v a)
            {
                MouseOver = true;
                a.fqSw(true);
            }
            public override void zFvX(EventArgs a)
            {
                MouseOver = false;
            }
            public override void OnPaint(N7s.v7P a)
            {
                lrbk.FrbA g = a.OqSN();
                DrxM.prxs r = base.CYQ8();
                TextFormatting.TextFormat format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                XrKJ.WrKo gray;
                // Medium text color when idle, primary text color while hovered.
                if (!MouseOver)
                {
                    gray = hOX.TOf.Uqam().MediumTextColor;
                }
                else
                {
                    gray = hOX.TOf.Uqam().PrimaryTextColor;
                }
                var fi = new orKY.DrKi(fraD.xraI.qESJ(79728), 8);
                fi.Bold = true;
                // The drawing rectangle is widened and heightened by 1 px beyond the client
                // rectangle.
                g.FFQe(fraD.xraI.qESJ(22952), fi, new FrKM.ErKs(gray), new DrxM.prxs(r.X, r.Y, r.Width + 1, r.Height + 1), format);
            }

            private bool mouseOver;

        }
    }
}
