/*
 * Builds the panel shown after a project has been created: labels for a title, the project name
 * and a saved message, a spacer, a two-part info text, and a row holding two buttons, a drawn
 * separator and a hint. HNoN fills it before showing it, through PNon for the name, aNoS for the
 * host and kNoW for the value returned by project creation. Each button joins the host and that
 * value with fixed text into a command and passes it to C123.O127().TLpL.
 */
using AIVB;
using Quaratia.Platform;
using B12G;
using b14t;
using BAW8;
using c17M;
using DAAo;
using f1JK;
using gUig;
using hOM0;
using jNQS;
using KABK;
using AxShape;
using lLQ0;
using M1kH;
using nUd5;
using oOIL;
using oOL0;
using FontServices;
using pA5n = global::Geometry.Rect;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using Y1ko;

namespace kNoh
{
    public class XNom : jNQZ
    {
        private readonly yUdP projectNameLabel;

        private string projectShortcut;

        private string host;

        public XNom()
        {
            IOM4(3.0);
            KO99(new BoundingBox(5.0, 0.0, 18.0, 0.0));
            yUdP titleLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.BUmq(ControlSize.RegularDoubleTall);
            titleLabel.Text = sIVi.UIVh(ELQe.ULf1(73252));
            titleLabel.Font = titleLabel.Font.GAo7();
            projectNameLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            projectNameLabel.BUmq(ControlSize.RegularDoubleTall);
            yUdP savedLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            savedLabel.BUmq(ControlSize.RegularDoubleTall);
            savedLabel.Text = sIVi.UIVh(ELQe.ULf1(166340));
            rOLe marginF = new rOLe(0.0, 12.0, 10.0, 14.0);
            rOLe marginF2 = new rOLe(0.0, 18.0, 10.0, 0.0);
            FontSpec font = C123.v128().iUY9();
            yUdP infoLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The info text has two runs with the same color: the first uses the regular typeface
            // and the second uses GAo7() applied to the font spec.
            infoLabel.AttributedString = new P17A(new V1k9[1]
            {
                new V1k9(new g1kh[2]
                {
                    new g1kh(sIVi.UIVh(ELQe.ULf1(166436)), null)
                    {
                        Typeface = font.HAQ1(),
                        Color = yUir.zUBD().PrimaryTextColor
                    },
                    new g1kh(ELQe.ULf1(166530), null)
                    {
                        Typeface = font.GAo7().HAQ1(),
                        Color = yUir.zUBD().PrimaryTextColor
                    }
                }, AxStringAlignment.Near, 0.0, default(LAAh))
            });
            infoLabel.KO99(new BoundingBox(0.0, 0.0, 0.0, 13.0));
            wOMe linkRow = new wOMe(false, 0.0, true, null);
            wOMe buttonRow = new wOMe(true, 10.0, true, null);
            // Both buttons are set up with identical size, width and corner radius; only their
            // text and click handler differ.
            zOIq projectButton = new zOIq();
            projectButton.nOIp(ControlSize.Small);
            projectButton.EO9n(20.0);
            projectButton.RO9Q(113.0);
            projectButton.CornerRadius = 2.0;
            projectButton.Text = ELQe.ULf1(166574);
            projectButton.GOLJ(OnProjectLinkClick);
            zOIq shareButton = new zOIq();
            shareButton.nOIp(ControlSize.Small);
            shareButton.EO9n(20.0);
            shareButton.RO9Q(113.0);
            shareButton.CornerRadius = 2.0;
            shareButton.Text = ELQe.ULf1(166602);
            shareButton.GOLJ(OnShareLinkClick);
            buttonRow.WOFX(new YOFg[2]
            {
                projectButton,
                shareButton
            });
            YOFg separator = new YOFg();
            separator.RO9Q(10.0);
            separator.EO9n(35.0);
            separator.KO99(new BoundingBox(4.0, 0.0, 1.0, 0.0));
            separator.OOH6(OnSeparatorPaint);
            yUdP hintLabel = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hintLabel.Text = sIVi.UIVh(ELQe.ULf1(166636));
            // The button row, separator and hint sit side by side in one row, which is added to
            // the panel's main stack below the info label.
            linkRow.WOFX(new YOFg[3]
            {
                buttonRow,
                separator,
                hintLabel
            });
            // Children are stacked in this order, with marginF between the saved label and the
            // info text, and marginF2 closing the panel.
            WOFX(new YOFg[7]
            {
                titleLabel,
                projectNameLabel,
                savedLabel,
                marginF,
                infoLabel,
                linkRow,
                marginF2
            });
        }

        public string vNov()
        {
            // The returned text includes the fixed strings that PNon adds on both sides of the
            // name.
            return projectNameLabel.Text;
        }

        public void PNon(string a)
        {
            // The name is first passed through aOFB with 170.0, then wrapped on each side by the
            // same fixed string.
            projectNameLabel.Text = ELQe.ULf1(92130) + projectNameLabel.aOFB(a, 170.0, true, false) + ELQe.ULf1(92130);
        }

        public string kNo0()
        {
            return projectShortcut;
        }

        public void kNoW(string a)
        {
            projectShortcut = a;
        }

        private void OnSeparatorPaint(object o, i1Ju e)
        {
            // Draws four 1.0-wide segments in the primary border color. Their endpoints are taken
            // from points of the control's bounds and moved by 4 horizontally and by 10 or 11
            // vertically.
            pA5n bounds = ((YOFg)o).wO9U();
            PAk1 drawContext = e.a1Jl();
            fABu primaryBorderColor = yUir.zUBD().PrimaryBorderColor;
            AxLinePen pen = primaryBorderColor.VABz(1.0);
            drawContext.GFgX(pen, bounds.rFN8() + new dAPE(0.0, 10.0), bounds.lFNJ() - new dAPE(4.0, -10.0));
            drawContext.GFgX(pen, bounds.SFN2() - new dAPE(0.0, 10.0), bounds.WFNp() - new dAPE(4.0, 10.0));
            drawContext.GFgX(pen, bounds.lFNJ() - new dAPE(4.0, -11.0), bounds.WFNp() - new dAPE(4.0, 10.0));
            drawContext.GFgX(pen, bounds.aFcr() - new dAPE(4.0, 0.0), bounds.aFcr());
        }

        public string YNoZ()
        {
            return host;
        }

        public void aNoS(string a)
        {
            host = a;
        }

        private void OnShareLinkClick(object o, c14w e)
        {
            // If the host or identifier has not been set yet, C# concatenation treats the null as
            // empty, so the command is still built.
            string command = YNoZ() + ELQe.ULf1(166666) + kNo0() + ELQe.ULf1(166696);
            C123.O127().TLpL(command);
        }

        private void OnProjectLinkClick(object o, c14w e)
        {
            // Same as the share command, but with a different middle text and no trailing suffix.
            string command = YNoZ() + ELQe.ULf1(166718) + kNo0();
            C123.O127().TLpL(command);
        }
    }
}
