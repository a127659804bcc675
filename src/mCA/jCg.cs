/*
 * Wraps a text box in a scroll view that fills a one-cell grid, and exposes the box's text,
 * selection, font and focus through this control. The constructor builds both parts, then wires
 * text-change, focus, caret and resize events from them back into handlers here. Changes reach
 * subscribers through a weak event. The clipping flag chooses how text and font are read and
 * written: through the box's plain Text and this control's font, or through its AttributedString
 * styled with the shared Iq0i style.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace mCA {
    public class jCg : GridDefinitions.GridDefinition {
        private readonly nCs.HCP textBox;
        private readonly kWb.uWV scrollView;

        /// <summary>
        /// Shared style applied when text is set while clipping is off; built once in the static
        /// constructor.
        /// </summary>
        public static readonly frrZ.JrrB Iq0i;

        /// <summary>
        /// Starts true; read by Text, Font and JFvA and changed only through KqNN.
        /// </summary>
        private bool clipping;
        /// <summary>
        /// Holds the handlers added by Kq0e; InnerChanged forwards the text box's change event to
        /// them.
        /// </summary>
        private readonly EventHelpers.WeakEvent changed;

        static jCg() {
            frrZ.JrrB b = new frrZ.JrrB("Segoe UI", false);
            b.FontSize = 9.75d;
            b.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            b.ListInfo = zalrevo.TextIndent.NoIndent;
            b.Capabilities = Quaratia.Platform.Controls.Capabilities.FontFamily | Quaratia.Platform.Controls.Capabilities.Bold | Quaratia.Platform.Controls.Capabilities.Italic | Quaratia.Platform.Controls.Capabilities.Underline | Quaratia.Platform.Controls.Capabilities.FontFill;
            // Overrides the font name given to the constructor with the value from B7o.O78.
            b.FontName = B7o.O78.cq50().kqah();
            Iq0i = b;
        }

        public jCg() {
            clipping = true;
            changed = new EventHelpers.WeakEvent();

            // One star row and one star column, so the single child takes the whole grid.
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            {
                nCs.HCP b = new nCs.HCP();
                b.dqCi(true);
                b.SqCy(true);
                b.Xq8y(Quaratia.Platform.ControlSize.Regular);
                b.AqCP(true);
                b.cq8h(true);
                b.AttributedString = P5x.t5b.oqeM("", null);
                b.gq8I(Quaratia.Platform.ControlContext.PlainScrollableTextBox);
                textBox = b;
            }
            // when the user types enough text, we'll want to scroll the view of the page to show it
            {
                kWb.uWV b = new kWb.uWV();
                b.Content = textBox;
                scrollView = b;
            }
            // The scroll view is the grid's only child, and the text box is its content.
            lYUx(scrollView, true);
            textBox.uq8N(InnerChanged);
            textBox.oYo8(InnerGotFocus);
            textBox.wqtr(ScrollToCaret);
            scrollView.iYhF(ScrollViewResized);
        }

        /// <summary>
        /// Keeps the caret in view, scrolling only as far as needed. For example, with scroll.Y 100
        /// and a view height of 200, a caret whose Y becomes 295 after the 5-point shift and whose
        /// Bottom is 315 passes the visible bottom at 300, so the view scrolls to Y 115.
        /// </summary>
        private void ScrollToCaret(object a, EventArgs b) {
            DrxM.prxs caret = textBox.Vq8v();
            caret.Y = caret.Y + 5d;
            irxv.srxh scroll = scrollView.uYFg();
            // When the caret is above the visible area, its top is aligned with the top of the
            // view and the bottom check is skipped.
            if (caret.Y < scroll.Y) {
                scrollView.IYFq(new irxv.srxh(scroll.X, caret.Y));
                return;
            }
            if (caret.Bottom > scroll.Y + scrollView.Height) {
                scrollView.IYFq(new irxv.srxh(scroll.X, caret.Bottom - scrollView.Height));
            }
        }

        private void InnerGotFocus(object a, EventArgs b) {
            OnGotFocus(b);
        }

        /// <summary>
        /// Sizes the box to the scroll view minus OY3D. For example, a width of 300 with an OY3D
        /// width of 17 gives 283. The height passed to gq8U also subtracts a further 15.
        /// </summary>
        private void ScrollViewResized(object a, EventArgs b) {
            textBox.Location = new irxv.srxh(0d, 1d);
            textBox.Width = scrollView.Width - scrollView.OY3D().Width;
            textBox.gq8U(scrollView.Height - scrollView.OY3D().Height - 15d);
        }

        public override Qw3.kwG LFYZ() {
            return textBox.LFYZ();
        }

        private void InnerChanged(object a, EventArgs b) {
            RaiseChanged(b);
        }

        public bool hqNb() {
            return clipping;
        }

        /// <summary>
        /// Turning clipping off also changes the scroll view's cursor. The flag is passed on to the
        /// text box either way.
        /// </summary>
        public void KqNN(bool a) {
            clipping = a;
            if (!a) {
                scrollView.Cursor = srkn.frkx.Jc9n();
            }
            textBox.AqCP(a);
        }

        public override string Text {
            get {
                // Reads the plain text when clipping, otherwise the text of the attributed string.
                if (clipping) return textBox.Text;
                else return textBox.AttributedString.Text;
            }
            set {
                string o;
                // A null value is stored as an empty string.
                if (value == null) {
                    o = "";
                }
                else {
                    o = value;
                }
                if (clipping) {
                    textBox.Text = o;
                }
                else {
                    // When clipping is off, the text is rebuilt as an attributed string with the
                    // Iq0i style.
                    textBox.AttributedString = P5x.t5b.oqeM(o, Iq0i);
                }
            }
        }

        /// <summary>
        /// When clipping, the font lives on this control; otherwise it lives on the text box.
        /// </summary>
        public override orKY.DrKi Font {
            get {
                if (hqNb()) {
                    return base.Font;
                } else {
                    return textBox.Font;
                }
            }
            set {
                if (hqNb()) {
                    base.Font = value;
                } else {
                    textBox.Font = value;
                }
            }
        }

        public void Kq0e(System.EventHandler a) {
            // Handlers go into a weak event, and Vq01 removes them.
            changed.Add(a, true);
        }

        public void Vq01(System.EventHandler a) {
            changed.Remove(a);
        }

        private void RaiseChanged(System.EventArgs a) {
            changed.Raise(this, a);
        }

        public override bool ReadOnly {
            set {
                // The flag is inverted before it reaches the box, so ReadOnly true passes false to
                // eqCE.
                textBox.eqCE(!value);
            }
        }

        public long pqNC() {
            return textBox.mq8j();
        }

        public long NqNt() {
            return textBox.bq8G();
        }

        public void Select(int start, int length) {
            textBox.Select(start, length);
        }

        /// <summary>
        /// The range is selected first, so the text handed to Qq0j is applied at that selection.
        /// </summary>
        public void Replace(int start, int length, string text) {
            Select(start, length);
            Qq0j(text);
        }

        public void eqNB() {
        }

        public string Yq0r() {
            return textBox.Mq82();
        }

        public void Qq0j(string a) {
            textBox.uq8g(a);
        }

        public P5x.t5b AttributedString {
            get {
                return textBox.AttributedString;
            }
            set {
                textBox.AttributedString = value;
            }
        }

        public urkE.KrkT Mq02() {
            return textBox.Pq8B();
        }

        public Quaratia.Platform.Controls.Capabilities Capabilities {
            set {
                textBox.PqCO(value);
            }
        }

        public void Qq0Y(bool a) {
            textBox.KqCM(a);
        }

        protected override void JFvA(P57.H55 a) {
            // With clipping off, the text box takes focus first if FYQh reports false, and then
            // the base handling runs.
            if (!hqNb() && !textBox.FYQh()) {
                textBox.Focus();
            }
            base.JFvA(a);
        }

        public override void OnPaint(N7s.v7P a) {
            base.OnPaint(a);
        }

        public override string pFSl() {
            return base.pFSl();
        }

        /// <summary>
        /// The value is set on both this control and the scroll view.
        /// </summary>
        public override void MFS9(string a) {
            base.MFS9(a);
            scrollView.MFS9(a);
        }

        public override string kFr0() {
            return textBox.kFr0();
        }

        public override void xFEv(string a) {
            textBox.xFEv(a);
        }

        public bool hq0c() {
            return textBox.Cq8K();
        }

        public void Oq0I(bool a) {
            textBox.Jq8f(a);
        }
    }
}
