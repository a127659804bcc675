/*
 * Part of a text-editing control. It widens a selection to whole words, scrolls sideways to keep a
 * text position in view, keeps FIAc inside its paragraph, reacts to mouse-button release and
 * offers add/remove pairs for four handler lists. Most formatting properties read the selection
 * style through UI4D. They write by wrapping one property in a masked format and passing it to
 * IIyC, which applies it to the chosen ranges and asks for a redraw. GetSelectionStyle copies that
 * style into a JrrB, and TFXC runs a fixed sequence before raising FIAe and then, conditionally,
 * YIA1.
 */
namespace UrEq {
    using System.Collections.Generic;

    public partial class WrEu : drTq.YrTu, DrT7.xrT5, Joz.Dol, RJr.VJy, System.IDisposable {

        private void NIyp() {
            SetSelectionMode startMode, endMode;
            // When hIAY is at or before FIAc, the start snaps to the left word edge and the end to
            // the right; otherwise the directions swap, so the range grows outward to whole words
            // either way.
            if (hIAY <= FIAc) {
                startMode = SetSelectionMode.LeftWord;
                endMode = SetSelectionMode.RightWord;
            } else {
                startMode = SetSelectionMode.RightWord;
                endMode = SetSelectionMode.LeftWord;
            }
            var (start, startOffset) = wIyo(startMode, hIAY, 0, false);
            // NIAn and mIAI hold offsets from the original positions, not absolute locations. For
            // example, if hIAY is at 5, the word starts at 3 and the returned offset is 0, then
            // NIAn is -2.
            NIAn = start.Location - hIAY.Location + startOffset;
            var (end, endOffset) = wIyo(endMode, FIAc, 0, false);
            mIAI = end.Location - FIAc.Location + endOffset;
        }

        private void pIyv(bool a) {
            var position = gI4s();
            var layout = Data.Paragraphs[position.NI5m()].Layout;
            // x comes back in layout units, so the viewport size is divided by Scale below to
            // compare in the same units.
            layout.HitTestTextPosition(position.Location, false, out var x, out var y);
            // With a set and qI4R() true, kIJN() is added so the check uses the point past the
            // position rather than its left edge.
            if (a && qI4R()) {
                x += (float)kIJN();
            }
            var viewport = yIJU();
            var size = viewport.Size / Scale;
            // JIk1 is the horizontal scroll offset, and it changes only when x lies outside the
            // visible span. For example, with a visible width of 100, JIk1 at 0 and x at 150, the
            // new JIk1 is 50, which puts x at the right edge. The result is capped at the layout
            // width minus the visible width.
            if (x < JIk1) {
                JIk1 = System.Math.Max(0d, x);
                nI5b(true);
            } else if (x > JIk1 + size.Width) {
                JIk1 = System.Math.Min(layout.Metrics.Width - size.Width, x - size.Width);
                nI5b(true);
            }
        }

        private void aIyX() {
            bIyB(ref FIAc);
        }

        /// <summary>
        /// Only the upper bound is enforced: a Location beyond paragraph.yFXb() is pulled back to
        /// it. Because a is passed by ref, the caller's own field is changed.
        /// </summary>
        private void bIyB(ref LrEU.TextPosition a) {
            var paragraph = Data.Paragraphs[a.ParagraphIndex];
            if (a.Location > paragraph.yFXb())
                a.Location = paragraph.yFXb();
        }

        private void yIyb(irxv.srxh a, Quaratia.Platform.AxMouseButtons b
            ) {
            // Left release clears BIAG and middle clears gIAO. Right release clears BIAG and also
            // passes a new f5L built from a to TFXK. Other buttons are ignored.
            switch (b) {
                case Quaratia.Platform.AxMouseButtons.Left:   BIAG = false; break;
                case Quaratia.Platform.AxMouseButtons.Middle: gIAO = false; break;
                case Quaratia.Platform.AxMouseButtons.Right:  BIAG = false; TFXK(new f5c.f5L(a)); break;
            }
        }

        #region Event Registration Methods

        /// <summary>
        /// Each pair adds a handler to one list or removes it. TFXC raises FIAe and YIA1.
        /// </summary>
        public void aIdC(System.EventHandler<f5i.F5X> a) {
            FIAe.Add(a, true);
        }
        public void IId8(System.EventHandler<f5i.F5X> a) {
            FIAe.Remove(a);
        }
        public void pIdz(System.EventHandler a) {
            YIA1.Add(a, true);
        }
        public void uIkr(System.EventHandler a) {
            YIA1.Remove(a);
        }
        public void gIk7(System.EventHandler a) {
            DIAu.Add(a, true);
        }
        public void OIkG(System.EventHandler a) {
            DIAu.Remove(a);
        }
        public void GIk2(System.EventHandler<f5i.F5X> a) {
            xIAl.Add(a, true);
        }
        public void TIkg(System.EventHandler<f5i.F5X> a) {
            xIAl.Remove(a);
        }
        #endregion

        #region Properties

        public DrEi.MaskedFormat UI4D() {
            var style = VIJ1();
            // The selection style is computed lazily from Data.xIxk over the GIys() ranges and
            // stored with hIJu. VIJ1 is then read again so the stored value is returned, and later
            // calls reuse it until IIyC clears it.
            if (style.Format == null) hIJu(Data.xIxk(GIys()));
            return VIJ1();
        }

        public orKY.DrKi Font {
            set => IIyC(qrE3.irEG.XIAT(value));
        }
        public string FontName {
            get => UI4D().qI6f();
            set {
                var format = new HrEf.OrEd();
                format.cIAH(value);
                // The mask restricts the change to the font family, so the other, unset properties
                // of the new OrEd are not applied.
                IIyC((DrEi.MaskedFormat)(format, Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.FontFamilyName));
            }
        }
        public double? FontSize {
            get => (UI4D()).FontSize;
            // Reading value.Value on a null assignment throws InvalidOperationException, so the
            // setters below need a value.
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { FontSize = (float)value.Value },
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.FontSize));
        }
        public int? Weight {
            get => UI4D().oI6W();
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { FontWeight = (SharpDX.DirectWrite.FontWeight)value.Value },
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.FontWeight));
        }

        public Quaratia.Platform.AxFontStyle? mI48() => UI4D().tI6D();
        public void xI4t(Quaratia.Platform.AxFontStyle? a) {
            IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { FontStyle = DirectXInterop.PlatformExtensions.ToFontStyle(a.Value) },
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.FontStyle));
        }

        public int? Stretch {
            get => UI4D().hI6a();
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { FontStretch = (SharpDX.DirectWrite.FontStretch)value.Value },
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.FontStretch));
        }
        public bool? Underline {
            get => UI4D().dI6b();
            set {
                var format = new HrEf.OrEd();
                format.CI6j(value.Value);
                IIyC((DrEi.MaskedFormat)(format, Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.HasUnderline));
            }
        }
        public GrVi.drVX ForeGroundFill {
            get          => UI4D       ().Fill;
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd {Color = value.Color},
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.Color));
        }

        public double? CharacterSpacing {
            get => (UI4D()).CharacterSpacing;
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { CharacterSpacing = (float)value.Value },
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.CharacterSpacing));
        }

        public XrKJ.WrKo rIdY() {
            var b = this.ForeGroundFill;
            // A selection with no fill reports black rather than null.
            return b != null ? b.Color : XrKJ.WrKo.Black;
        }

        public void CIdn(XrKJ.WrKo a) {
            IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { Color = a },
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.Color));
        }

        #region Style flags

        public bool BIdI() {
            return fIAR;
        }
        public void PIdE(bool a) {
            fIAR = a;
        }

        /// <summary>
        /// Horizontal alignment of the text inside the control.
        /// </summary>
        public Quaratia.Platform.AxStringAlignment? HorizontalAlignment {
            get => DirectXInterop.PlatformExtensions.ToAxStringAlignment(UI4D().HorizontalAlignment);
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { HorizontalAlignment = DirectXInterop.PlatformExtensions.ToTextAlignment(value.Value) },
                Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.HorizontalAlignment));
        }

        public double? LineSpacing {
            get => (UI4D()).LineSpacing;
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { LineSpacing = value.Value }, Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.HorizontalAlignment));
        }

        public zalrevo.TextIndent? ListInfo {
            get => (UI4D()).ListInfo;
            set => IIyC((DrEi.MaskedFormat)(new HrEf.OrEd { ListInfo = value.Value }, Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.ListInfo));
        }

        public Quaratia.Platform.Controls.Capabilities Capabilities {
            get => EIAi;
            set => EIAi = value;
        }

        public bool nId5() {
            return FIA3;
        }
        public void wIdy(bool a) {
            FIA3 = a;
            // Setting FIA3 always runs XI5D as well.
            XI5D();
        }

        public bool UId4() {
            return BIAF;
        }
        public void WIdd(bool a) {
            BIAF = a;
        }

        public bool GIdA() {
            return IIAS;
        }
        public void sId6(bool a) {
            IIAS = a;
        }

        public bool lIdx() {
            return uIA5;
        }
        public void zId9(bool a) {
            uIA5 = a;
            // The flag is forwarded to Data. FIA3 and BIAF are then cleared through their setters,
            // so XI5D also runs, before a redraw is requested.
            Data.mIxm(a);
            wIdy(false);
            WIdd(false);
            nI5b(true);
        }
        #endregion Style flags
        #endregion

        #region Text Formatting and Selection

        public frrZ.JrrB GetSelectionStyle() {
            var sty = Data.xIxk(GIys());
            var res = new frrZ.JrrB(fraD.xraI.qESJ(563596), true);
            res.znc3().dF5P(sty.qI6f());
            // Font size, character spacing and line spacing are converted from pixels to points.
            // The other values are copied as they are.
            res.gncD().dF5P(global::MathUtilities.MathExtensions.PixelsToPoints(sty.FontSize));
            res.kncW().dF5P(sty.oI6W());
            res.NncM().dF5P(sty.tI6D());
            res.hncH().dF5P(sty.hI6a());
            res.YncN().dF5P(sty.dI6b());
            res.tnIg().dF5P(sty.Fill);
            res.oncC().dF5P(global::MathUtilities.MathExtensions.PixelsToPoints(sty.CharacterSpacing));
            res.WnI7().dF5P(sty.DI60());
            res.rnIl().dF5P(sty.EI6z());
            res.RnIL().dF5P(sty.ListInfo);
            res.NnIU().dF5P(global::MathUtilities.MathExtensions.PixelsToPoints(sty.LineSpacing));
            res.Hnct().dF5P(sty.TextBaseline);
            return res;
        }

        public bool iIyN() => false;

        public void tIy0(Err8.rrra a, bool b = false) {
            if (iIyN() && nI4M()) return;
            // tIy0 changes nothing while GIJt() is true. Otherwise it converts a into a masked
            // format and applies it through IIyC.
            if (GIJt()) return;
            IIyC(qrE3.irEG.BIAZ(a));
        }

        public void IIyC(DrEi.MaskedFormat newStyle,
            IEnumerable<(int, CiN.Kie)> xray = null
            ) {
            var oldStyle = UI4D();
            // IIyC returns at once, with no redraw, when oldStyle.OI6U(newStyle) is false.
            if (!oldStyle.OI6U(newStyle)) return;

            // The cached selection style is cleared so the next UI4D call recomputes it from the
            // updated data.
            hIJu((DrEi.MaskedFormat)((HrEf.OrEd)null, Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.None));
            var pg = new Wr4E();
            // Sort puts the two positions in order, and Item1 is the earlier one. Its paragraph
            // opens the DIUM scope, which the using declaration disposes at the end of the try
            // block.
            var tux2 = Sort(NI4A(), gI4s()).Item1;
            // The finally block disposes pg2 even if applying the style throws, and the
            // null-conditional call covers fI5a() returning null.
            var pg2 = fI5a();
            try {
                using var pg3 = pg.DIUM(this, Data.Paragraphs[tux2.ParagraphIndex]);
                IEnumerable<(int, CiN.Kie)> ranges;
                // When VI4j() is false, ranges is null. Otherwise the explicit xray ranges win
                // over the current selection from GIys().
                if (!VI4j())
                    ranges = null;
                else if (xray == null)
                    ranges = GIys();
                else
                    ranges = xray;
                RI5w();
                Data.sIx6(newStyle, ranges);
                // This follow-up runs only for selection-based changes. When UIyz() is null,
                // gIyD() runs; otherwise newStyle is passed to TI69 together with UIyz().
                if (xray == null) {
                    if (UIyz() == null) gIyD();
                    else newStyle.TI69(UIyz());
                }
            } finally {
                pg2?.Dispose();
            }
            nI5b(true);
        }
        #endregion
        #region Text blocks

        internal void oIy8() {
            // A null result or any type other than yrTO does nothing. For a sheet, aIEF(this) is
            // called only when its Root is set.
            switch (iIJR()) {
            case null: return;
            case orTC.yrTO sheet:
                var radio = sheet.Root;
                if (radio == null) return;
                radio.aIEF(this);
                break;
            }
        }
        #endregion Text blocks

        #region Render and Export

        public void TFXC() {
            GIJY(true);
            // BIyn(yIJ7()) runs only while the uIA5 flag set by zId9 is on.
            if (lIdx()) BIyn(yIJ7());
            wI5p();
            iIJR().Root.gF8K(MIyH());
            // FIAe handlers receive args first. YIA1 is raised only if args.Xq3W() is false after
            // they run.
            var args = new f5i.F5X(false);
            FIAe.Raise(this, args);
            if (!args.Xq3W()) YIA1.Raise(this, System.EventArgs.Empty);
        }
        #endregion Render and Export
    }
}
