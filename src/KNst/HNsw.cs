/*
 * Builds a grid form panel with a name text box headed by a clickable path label, a password text
 * box, a multi-line note box and a note toggle, then exposes their values through accessors.
 * BuildLayout creates every control once in the constructor and keeps references in fields, so
 * every accessor depends on it having run. Clicks on the path label are re-raised through a weak
 * event list that callers join with bNsD and leave with hNsC. aNsX fits a path into the label's
 * width by dropping leading segments, and the toggle state drives both the note styling and its
 * caption.
 */
using AIVB;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using b14t;
using BAW8;
using cNj7;
using EVXj;
using gUig;
using hOM0;
using iU02;
using jUo0;
using AxShape;
using kOI1;
using KUQl;
using lLQ0;
using mNja;
using nUd5;
using oOIL;
using pIyO;
using pU1q;
using uABq;
using vUEa;
using WUWq;
using XOFN;
using System;
using System.Collections.Generic;

#pragma warning disable nullable

namespace KNst
{
    public class HNsw : GridDefinition, ONjl, WNjk
    {
        PUQK nameTextBox;
        yUdP locationLabel;
        PUQK passwordTextBox;
        zOIq noteToggle;
        bUoe noteTextBox;
        string workspaceName;
        /// <summary>
        /// Subscribers added through bNsD; OnLocationClick raises them with the label's own sender
        /// and arguments.
        /// </summary>
        readonly SimpleWeakEvent locationClickHandlers;

        public HNsw()
        {
            dLvA.DLvO.MTTr();
            // Created before BuildLayout wires the label's click to OnLocationClick, so the list
            // exists before any click can arrive.
            locationClickHandlers = new SimpleWeakEvent();

            KO99(CNUY.lNUB.hNUR);

            BuildLayout();
        }

        public PublishType KLlR()
        {
            return PublishType.Initial;
        }

        void BuildLayout()
        {
            // Five row definitions and a single column; only the fourth row gets a different
            // GridSize value from the others.
            bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            var nameSection = new wOMe(true, 6.0, true, default(IEnumerable<YOFg>));

            var text = new yUdP("",
                null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular,
                true);
            {
                text.Text = sIVi.UIVh(ELQe.ULf1(145134));
            }

            var nameLabel = text;

            var content = new PUQK();
            {
                RO9Q(223.0);
                content.Width = 223.0;
                content.xUfe(sIVi.UIVh(ELQe.ULf1(145164)));
                content.PUfd(false);
            }

            nameTextBox = content;

            var text2 = new yUdP("",
                null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular,
                true);
            {
                text2.Font = yUir.Current.iUY9().iAoC();
                text2.Trimming = AxStringTrimming.EllipsisCharacter;
                text2.BUms(150.0);
                text2.Text = ELQe.ULf1(145192);
            }

            locationLabel = text2;

            // The label's tooltip is recomputed by UpdateLocationToolTip, and its clicks are
            // forwarded to external subscribers.
            locationLabel.jOTf(UpdateLocationToolTip);
            locationLabel.GOLJ(OnLocationClick);

            var nameHeader = new wOMe(false, 5.0, true, default(IEnumerable<YOFg>));
            nameHeader.WOFX(new YOFg[] { nameLabel, locationLabel });

            nameSection.WOFX(new YOFg[] { nameHeader, nameTextBox });
            vOFS(nameSection, true);

            var passwordSection = new wOMe(true, 0.0, true, default(IEnumerable<YOFg>));
            {
                passwordSection.IOM4(5.0);
                passwordSection.KO99(new BoundingBox(0.0, 15.0, 0.0, 0.0));
            }

            var text3 = new yUdP("",
                null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular,
                true);
            {
                text3.Text = sIVi.UIVh(ELQe.ULf1(145234));
            }

            var passwordLabel = text3;

            var content2 = new PUQK();
            {
                content2.xUfe(sIVi.UIVh(ELQe.ULf1(145292)));
                RO9Q(223.0);
                content2.Width = 223.0;
                content2.PUfd(false);
            }

            passwordTextBox = content2;

            passwordSection.WOFX(new YOFg[] { passwordLabel, passwordTextBox });
            vOFS(passwordSection, true);

            var text4 = new yUdP("",
                null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular,
                true);
            {
                text4.Text = sIVi.UIVh(ELQe.ULf1(145330));
                text4.KO99(new BoundingBox(0.0, 15.0, 0.0, 0.0));
            }

            var noteLabel = text4;

            var content3 = new bUoe();
            {
                content3.dUoa(false);
                content3.Font = yUir.Current.TUYB();
                content3.EO9n(80.0);
                content3.eOsH(Quaratia.Platform.BorderStyle.FixedSingle);
                content3.KO99(new BoundingBox(0.0, 5.0, 0.0, 0.0));
            }

            noteTextBox = content3;

            WOFX(new YOFg[] { noteLabel, noteTextBox });

            // The brush and pen callbacks set below restyle the toggle from its checked state.
            var toggle = new tOIy(HU1M.comment, sIVi.UIVh(ELQe.ULf1(145360)), 5.0, 1.0);
            {
                toggle.NO1x(true);
                toggle.dOIW(SelectNoteBrush);
                toggle.wOIS(SelectNoteFill);
            }

            noteToggle = toggle;

            noteToggle.GOLJ(OnNoteToggled);

            // Wraps the toggle so it stretches vertically but stays at the near side horizontally.
            var realinspector = new oUEl(LayoutAlignment.Fit,
                       LayoutAlignment.Fit, default(BoundingBox))
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Near,
                Content = noteToggle
            };

            {
                realinspector.KO99(new BoundingBox(0.0, 10.0, 0.0, 0.0));
            }

            vOFS(realinspector, true);
        }

        void OnLocationClick(object sender, c14w e)
        {
            locationClickHandlers.Raise(sender, e);
        }

        void UpdateLocationToolTip(object sender, EventArgs e)
        {
            // Chooses between two tooltip strings depending on the label's YOs7 result.
            locationLabel.jLZp(locationLabel.YOs7() ? ELQe.ULf1(145396) : ELQe.ULf1(33088));
        }

        void OnNoteToggled(object sender, c14w e)
        {
            // Swaps the caption between two localized strings each time the toggle's state
            // changes.
            noteToggle.Text = noteToggle.dOyz() ? sIVi.UIVh(ELQe.ULf1(145360)) : sIVi.UIVh(ELQe.ULf1(145440));
        }

        public string sNsv()
        {
            return nameTextBox.Text;
        }

        public void nNsn(string value)
        {
            nameTextBox.Text = value;
        }

        public string Password
        {
            get => passwordTextBox.Text;
            set => passwordTextBox.Text = value;
        }

        /// <summary>
        /// The path plus a suffix is measured with a 10000 width limit and compared with the
        /// label's eUmF width. If it fits, it is shown unchanged.
        /// </summary>
        public void aNsX(string path)
        {
            var expression = path + ELQe.ULf1(145478);
            var num = locationLabel.eUmF();
            var size = XOFN.YOFg.bOFb(expression, locationLabel.Font, 10000.0, true);

            if (size.Width <= num)
            {
                locationLabel.Text = expression;
                return;
            }

            // IndexOf returns -1 when the separator is absent; Math.Max clamps that to 0, so
            // Substring keeps the whole expression instead of throwing.
            var text = expression.Substring(Math.Max(
               expression.IndexOf(ELQe.ULf1(28650), StringComparison.Ordinal), 0));

            size = XOFN.YOFg.bOFb(ELQe.ULf1(145484) + text, locationLabel.Font, 10000.0, true);

            // Each pass drops a leading segment and remeasures the prefixed text until it fits the
            // label width.
            while (size.Width > num)
            {
                // Stops trimming when no separator remains past index 0, showing the prefixed text
                // even if it is still too wide, so the loop always ends.
                if (text.LastIndexOf(ELQe.ULf1(28650), StringComparison.Ordinal) <= 0)
                {
                    locationLabel.Text = ELQe.ULf1(145484) + text;
                    return;
                }

                text = text.Substring(StringExtensions.LastIndexOfAfter(text, ELQe.ULf1(28650), 0, StringComparison.Ordinal));

                size = XOFN.YOFg.bOFb(ELQe.ULf1(145484) + text, locationLabel.Font, 10000.0, true);
            }

            locationLabel.Text = ELQe.ULf1(145484) + text;
        }

        public string WorkspaceName
        {
            get => workspaceName;
            set => workspaceName = value;
        }

        public string PublishNote => noteTextBox.Text;

        /// <summary>
        /// Reports the toggle's current state, the same value that drives the note styling and
        /// caption.
        /// </summary>
        public bool gNsK()
        {
            return noteToggle.dOyz();
        }

        /// <summary>
        /// Passes the handler straight to the name text box's FUv8; PNsk passes it to BUvJ on the
        /// same box.
        /// </summary>
        public void QNsa(EventHandler handler)
        {
            nameTextBox.FUv8(handler);
        }

        public void PNsk(EventHandler handler)
        {
            nameTextBox.BUvJ(handler);
        }

        /// <summary>
        /// Adds the handler to the weak list with a true flag; it runs when the path label is
        /// clicked.
        /// </summary>
        public void bNsD(EventHandler handler)
        {
            locationClickHandlers.Add(handler, true);
        }

        public void hNsC(EventHandler handler)
        {
            locationClickHandlers.Remove(handler);
        }

        private BrushBase SelectNoteBrush(BrushBase brush)
        {
            // When the toggle is off, the given brush is replaced by one taken from the yUir
            // chain; when on, it is returned as is.
            return noteToggle.dOyz() ? brush : gUig.yUir.zUBD().qL4B().pABp();
        }

        private AxLinePen SelectNoteFill(AxLinePen fill)
        {
            // Same rule as SelectNoteBrush, but for the pen: when the toggle is off, it builds a
            // replacement pen with a width argument of 1.0.
            return noteToggle.dOyz() ? fill : gUig.yUir.zUBD().qL4B().VABz(1.0);
        }
    }
}
