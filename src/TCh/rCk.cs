/*
 * A text cell control that keeps its caption, a cached text layout, and flags for selection,
 * press, full border and ellipsis. Setting Text or resizing re-measures the text and refreshes the
 * string that OnPaint draws. Selected and kq0Q call WYUT after changing state, while the other
 * setters only store their flag.
 */
using GridDefinitions;

namespace TCh {
    [System.Diagnostics.DebuggerDisplay("{GetType().Name} - {Text}, {Location}, {Size}")]
    public class rCk : eCr.MCy {
        private bool selected;
        private string displayText;
        private xrnm.wrnp textLayout;
        private bool fullBorder;
        private bool ellipsis;
        private bool pressed;

        public rCk() : base("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true) {
            displayText = "";
            jq09(false);
            kq06(false);
            bYLx(false);
            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
        }

        public bool Selected {
            get {
                return selected;
            }
            set {
                if (selected == value) {
                    return;
                }

                selected = value;

                // This line is reached only on an actual change, so setting the same value again
                // does not call WYUT.
                WYUT(false, false);
            }
        }

        public override string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
                // A width of 10000 leaves this stored layout practically unconstrained, unlike the
                // measurement at the real width in UpdateEllipsis.
                xrnm.wrnp b = Qw3.kwG.cYUn(value, Font, 10000d, true);
                SetTextLayout(b.CcIu());
                UpdateEllipsis();
                UpdateDisplayText();
            }
        }

        public xrnm.wrnp Rq04() {
            return textLayout;
        }

        private void SetTextLayout(xrnm.wrnp a) {
            textLayout = a;
        }

        public bool hq0A() {
            return fullBorder;
        }

        public void kq06(bool a) {
            fullBorder = a;
        }

        private void UpdateEllipsis() {
            // Width is truncated to int before measuring, and the flag is set when the measured
            // text is taller than the control, e.g. 34 units of text in a cell 20 high sets it.
            xrnm.wrnp b = Qw3.kwG.cYUn(Text, Font, (int)Width, true);
            jq09(b.Height > Height);
        }

        public bool Hq0x() {
            return ellipsis;
        }

        public void jq09(bool a) {
            ellipsis = a;
        }

        public bool Gq0U() {
            return pressed;
        }

        public void kq0Q(bool a) {
            pressed = a;
            WYUT(false, false);
        }

        private void UpdateDisplayText() {
            displayText = Text;
        }

        protected override void OnResize(e7a.X7Z a) {
            // Both values are recomputed before base.OnResize runs, so any resize handling in the
            // base already sees the new ellipsis flag and display text.
            UpdateEllipsis();
            UpdateDisplayText();
            base.OnResize(a);
        }

        public override void OnPaint(N7s.v7P a) {
            lrbk.FrbA graphics = a.OqSN();

            TextFormatting.TextFormat axStringFormat = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            // Trimming and the alignments overwrite the defaults passed to the constructor, so the
            // painted text follows the control's current HorizontalAlignment and
            // VerticalAlignment.
            axStringFormat.Trimming = Quaratia.Platform.AxStringTrimming.Word;
            axStringFormat.HorizontalAlignment = HorizontalAlignment;
            axStringFormat.VerticalAlignment = VerticalAlignment;

            TextFormatting.TextFormat axStringFormat2 = axStringFormat;

            XrKJ.WrKo drawingBrush;
            // When yYLP() is false, the text uses DisabledTextColor from hOX.TOf.Uqam(); otherwise
            // CYLN() supplies the color.
            if (!yYLP())
                drawingBrush = hOX.TOf.Uqam().DisabledTextColor;
            else
                drawingBrush = CYLN();
            FrKM.ErKs axSolidBrush = new FrKM.ErKs(drawingBrush);

            graphics.FFQe(displayText, Font, axSolidBrush, CYQ8(), axStringFormat2);
        }
    }
}
