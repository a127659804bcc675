/*
 * Draws an editable text document into an offscreen Direct2D bitmap and, when the host paints,
 * composites that bitmap with selection fills, underline strokes and a caret. Assigning Data or
 * calling RebuildDisplayBuffer resets the bitmap and layout width. IIks marks whether the bitmap
 * holds current content, so paint re-renders only when it is stale. Selection rectangles are built
 * lazily from DirectWrite hit tests and cached in WIJI() until RenderContent clears the cache.
 * Undo and Redo move captured change states between the iIkM and JIka stacks, restore paragraphs
 * and selection fields, then re-render. BeginChange and EndChange bracket one capture.
 */
using Quaratia.Platform.RichTextServices;
using SharpDX;
using SharpDX.Direct2D1;
using System;
using System.Collections.Generic;
using BitmapInterpolationMode = SharpDX.Direct2D1.InterpolationMode;
using CombineMode = Quaratia.Platform.Drawing.CombineMode;

namespace MelsaVan.Modules.TextEditor
{
    public partial class TextWindow : drTq.YrTu, DrT7.xrT5, Joz.Dol, RJr.VJy, IDisposable
    {
        /// <summary>
        /// Passing true calls B7o.O78.NotImplemented(0); passing false does nothing.
        /// </summary>
        public void SetUnsupported(bool value)
        {
            if (value)
                B7o.O78.NotImplemented(0);
        }

        public bool IsMarked
        {
            get => rIkW;
            set => rIkW = value;
        }

        public IrEC.UrEO Data
        {
            get => WIkI;
            // The previous document is disposed before the new one is stored. The value must not
            // be null, because mIxm is called on it. Width and rendering come after the store,
            // since UpdateLayoutWidth and RenderContent both read Data.
            set
            {
                if (WIkI != null)
                {
                    WIkI.Dispose();
                }

                value.mIxm(lIdx());
                WIkI = value;
                UpdateLayoutWidth();
                RenderContent();
            }
        }

        /// <summary>
        /// The host scale, or 1 when iIJR() is null, is multiplied by kIJX(). For example, a host
        /// scale of 1.5 and a kIJX() of 2 give 3.
        /// </summary>
        public double Scale => (iIJR() != null ? rrE4.FrEE.Scale(iIJR()) : 1f) * kIJX();

        /// <summary>
        /// Returns early without a CIJx(). Otherwise it disposes and clears both drawing objects
        /// and sets IIks false, so the next paint re-renders. A new bitmap target is created only
        /// when the host has a Root.
        /// </summary>
        public void RebuildDisplayBuffer()
        {
            if (CIJx() == null)
                return;
            if (wIJa() != null)
                wIJa().Dispose();
            if (JIJD() != null)
                JIJD().Dispose();
            OIJH(null);
            RIJp(null);
            IIks = false;
            UpdateCaretTimer();
            UpdateLayoutWidth();
            if (iIJR()?.Root != null)
            {
                // The target is sized from xIJL().Size, passed through IcIE with 0 digits and
                // MidpointRounding.AwayFromZero.
                BitmapRenderTarget ctxt = new BitmapRenderTarget(iIJR().yFHW().tIIf(), CompatibleRenderTargetOptions.None,
                    DirectXInterop.PlatformExtensions.ToSize2F(xIJL().Size.IcIE(0, MidpointRounding.AwayFromZero)));
                // The bitmap and the DeviceContext interface taken from the target are stored
                // through RIJp and OIJH. The target wrapper itself is disposed in the finally
                // block.
                try
                {
                    RIJp(ctxt.Bitmap);
                    OIJH(ctxt.QueryInterface<DeviceContext>());
                    IIks = false;
                }
                finally
                {
                    ctxt?.Dispose();
                }
            }
        }

        /// <summary>
        /// When nId5() holds, the layout wraps at the control width in unscaled units; a width of
        /// 600 at Scale 1.5 gives 400. A null CIJx(), or nId5() false, gives float.MaxValue, so
        /// lines do not wrap.
        /// </summary>
        private void UpdateLayoutWidth()
        {
            if (nId5())
            {
                Data.Width = CIJx()?.Width / Scale ?? float.MaxValue;
            }
            else
                Data.Width = float.MaxValue;
        }

        /// <summary>
        /// The bottom of the last paragraph is its XFXZ() offset plus its XFXE().Height; an offset
        /// of 120 and a height of 18 give 138. EIxK() must be at least 1, or the index is -1.
        /// </summary>
        public double ContentHeight
        {
            get
            {
                var lastP = Data.Paragraphs[Data.EIxK() - 1];
                return lastP.XFXZ() + lastP.XFXE().Height;
            }
        }

        /// <summary>
        /// pIke becomes true only when FHt.jHD.pqo accepts the selection rectangles, tIJq() holds
        /// and a host is attached. The timer runs only when that holds, the interval is above zero
        /// and GraS.Oran.dEiI rejects the interval; otherwise any existing timer is stopped.
        /// </summary>
        public void UpdateCaretTimer()
        {
            uint interval = XrBV.erBK.MEnK();
            pIke = FHt.jHD.pqo(SelectionRects) && tIJq() && iIJR() != null;
            var showCaret = pIke;
            var blinks = interval > 0 && !GraS.Oran.dEiI(interval);
            if (!(blinks && showCaret))
            {
                yIkE?.Stop();
                return;
            }

            // The timer is created once and wired to OnCaretTimerTick with the interval. Later
            // calls reuse it, stopping and starting it again.
            if (yIkE == null)
            {
                yIkE = B7o.O78.jq5V().LF7h(fraD.xraI.qESJ(563434));
                yIkE.HFx3(new EventHandler(OnCaretTimerTick));
                yIkE.YFxK((int) interval);
                yIkE.EFxr(true);
            }

            yIkE.Stop();
            yIkE.Start();
        }

        /// <summary>
        /// pIke flips on every tick, even with no host Root. Only when a Root exists is the caret
        /// rectangle from MIyH() passed to its gF8K.
        /// </summary>
        private void OnCaretTimerTick(object a, EventArgs b)
        {
            pIke = !pIke;
            var caret = MIyH();
            if (iIJR() == null || iIJR().Root == null)
            {
                return;
            }

            iIJR().Root.gF8K(caret);
        }

        /// <summary>
        /// Returns null when there is no clip or when clip.Tc7I(yIJU()) holds. A using block
        /// accepts null, so callers can wrap this call unconditionally.
        /// </summary>
        private IDisposable PushClip(lrbk.FrbA ctxt)
        {
            if (sIJ4() == null)
                return null;
            var clip = sIJ4().Value;
            if (clip.Tc7I(yIJU()))
                return null;

            return lrVk.hrVA.lnv0(ctxt, clip, CombineMode.Intersect, default(irxv.srxh));
        }

        private XrKJ.WrKo AccentColor => global::Quaratia.RP.Core.Theme.GetIconStrokeColor(BackgroundColor, BIdI());

        private XrKJ.WrKo SelectionColor => global::Quaratia.RP.Core.Theme.GetIconFillColor(BackgroundColor, BIdI());

        /// <summary>
        /// Stale content is re-rendered with raiseChange false, so painting does not call
        /// root.gF8K. Layers go in order: selection fill, nIk8 strokes, aIkt strokes, optional edit
        /// caret, content bitmap, accent caret. Because the fill is drawn before the bitmap, text
        /// lies over the selection.
        /// </summary>
        public override bool oFHV(lrbk.FrbA ctxt, List<DrxM.prxs> clips)
        {
            if (!IIks)
                RenderContent(false);
            var scale = Scale;
            var loc = sIJA();
            var cxt = xIJL();
            // An empty visible area returns true and draws nothing.
            if (cxt.IsEmpty(false))
            {
                return true;
            }

            using (PushClip(ctxt))
            {
                XrKJ.WrKo color;
                foreach (DrxM.prxs rect in SelectionRects)
                {
                    // Every rectangle is moved by loc and left by the scrolled JIk1 * scale, then
                    // clipped to the visible area. For example, x 50 with loc.X 10, JIk1 20 and
                    // scale 1.5 gives 50 + 10 - 30 = 30.
                    DrxM.prxs r = (rect + loc - new irxv.srxh(JIk1 * scale, 0))
                        .Intersection(cxt);
                    color = SelectionColor;
                    ctxt.FFQD(color.mnQn(), r);
                }

                if (nIk8 != null)
                {
                    foreach (var rect in nIk8)
                    {
                        var r = (rect + loc - new irxv.srxh(JIk1 * scale, 0))
                            .Intersection(cxt);
                        color = AccentColor;
                        ctxt.dF52(new Rendering.Stroke(color.WithAlpha(204), 2), r.Left + 1, r.Bottom, r.Right - 1, r.Bottom);
                    }
                }

                if (aIkt != null)
                {
                    // The aIkt strokes are 1 pixel wide and sit one pixel above the 2-pixel nIk8
                    // strokes at the rectangle bottom.
                    foreach (var rect in aIkt)
                    {
                        var r = (rect + loc - new irxv.srxh(JIk1 * scale, 0))
                            .Intersection(cxt);
                        color = AccentColor;
                        ctxt.dF52(new Rendering.Stroke(color.WithAlpha(204), 1), r.Left + 1, r.Bottom - 1, r.Right - 1,
                            r.Bottom - 1);
                    }
                }

                // Reading SelectionRects above filled WIJI(), so it is not null here. A non-empty
                // selection hides the caret.
                var showCaret = WIJI().Count == 0 && pIke;
                // When qI4R() holds, the caret is drawn before the bitmap in
                // DataGridEditBorderColor, and the accent caret after the bitmap is suppressed.
                if (showCaret && qI4R())
                {
                    showCaret = false;
                    var caret = MIyH();
                    caret.X -= JIk1 * scale;
                    color = hOX.TOf.Uqam().DataGridEditBorderColor;
                    ctxt.FFQD(color.mnQn(), caret);
                }

                IrTB.qrT0 tIt8;
                tIt8 = iIJR().yFHW();
                if (tIt8 != null)
                {
                    DeviceContext ctx = tIt8.tIIf();
                    // The bitmap is placed at the visible area's location through icrB(), with
                    // linear interpolation and source-over blending.
                    ctx.DrawImage(JIJD(), DirectXInterop.PlatformExtensions.ToRawVector2(cxt.Location.icrB()), BitmapInterpolationMode.Linear,
                        CompositeMode.SourceOver);
                }

                if (showCaret)
                {
                    var caret = MIyH();
                    caret.X -= JIk1 * scale;
                    color = AccentColor;
                    ctxt.FFQD(color.mnQn(), caret);
                }
            }

            return true;
        }

        private List<DrxM.prxs> SelectionRects
        {
            get
            {
                // The cache stays non-null after it is built, even when empty. It is rebuilt only
                // after RenderContent calls NIJE(null).
                if (WIJI() != null)
                    return WIJI();
                var hasSelection = qI4U();
                NIJE(new List<DrxM.prxs>());

                if (hasSelection)
                {
                    // Each GIys() entry pairs a paragraph index with a range; the rectangles for
                    // every pair are appended in order.
                    foreach (var each in GIys())
                    {
                        var (index, hintRange) = each;
                        WIJI().AddRange(GetRangeRects(Data[index], hintRange));
                    }
                }

                return WIJI();
            }
        }

        private List<DrxM.prxs> GetRangeRects(jrE7.KrE5 paragraphInfo, CiN.Kie hintRange)
        {
            var rects = new List<DrxM.prxs>();
            var scale = Scale;
            // The list indent is scaled here. Hit rectangles are scaled separately, so both are in
            // display units when added together.
            var indent = paragraphInfo.ListInfo.GetIndentWidth() * scale;

            var lineHeightMode = UIJO() == LineHeightOptions.Browser;
            var hits = ((SharpDX.DirectWrite.TextLayout)paragraphInfo.Layout).HitTestTextRange(hintRange.B29v,
                hintRange.l29X, 0, 0);
            if (hits.Length == 0)
            {
                return rects;
            }

            var lines = paragraphInfo.eFX8();

            var lineIndex = 0;
            var textBeforeLine = 0;

            if (lineHeightMode)
            {
                for (; lineIndex < lines.Length; ++lineIndex)
                {
                    var lineLength = textBeforeLine + lines[lineIndex].wI52().Length;
                    if (lineLength > hintRange.B29v)
                    {
                        break;
                    }

                    textBeforeLine = lineLength;
                }
            }


            // In Browser mode each hit takes the next line's pI5I() offset, pairing one hit with
            // one line. Other modes use an offset of 0.
            foreach (var hit in hits)
            {
                srEa.RrEZ line = default;
                if (lineHeightMode && lineIndex < lines.Length)
                {
                    line = lines[lineIndex];
                }

                var offset = !lineHeightMode ? 0f : line.pI5I();
                var rect = DirectXInterop.PlatformExtensions.ToAxRect(hit) * scale;
                // X gains the indent and Y gains the paragraph top XFXZ() times scale, placing the
                // rectangle in document coordinates.
                rect.Location = (irxv.srxh)(rect.X + indent,
                    (double)(rect.Y + offset + paragraphInfo.XFXZ() * scale));
                rects.Add(rect);
                if (lineHeightMode)
                {
                    textBeforeLine = textBeforeLine + line.wI52().Length;
                    lineIndex = lineIndex + 1;
                }
            }

            return rects;
        }

        /// <summary>
        /// The selection cache is cleared even when no device context exists, so rectangles are
        /// rebuilt on the next read.
        /// </summary>
        private void RenderContent(bool raiseChange = true)
        {
            if (CIJx() == null)
                return;
            NIJE(null);

            gIkl = DrxM.prxs.Pc7C;
            if (wIJa() == null)
                return;
            using (DirectXInterop.PlatformExtensions.BeginDrawScope(wIJa()))
            using (DirectXInterop.PlatformExtensions.PushDrawingState(wIJa()))
            {
                var scale = (float) Scale;
                var originalTransform = wIJa().Transform;
                var oldLocation = (sIJA() - sIJA().icrB()) / scale;
                var cxt = xIJL();
                // Example: cxt.Location (110, 60), sIJA() (100, 40) and scale 2 give curLocation
                // (5, 10).
                var curLocation = (cxt.Location - sIJA()) / scale;
                // SharpDX multiplies row vectors, so points are translated in unscaled units first
                // and scaled afterwards.
                var transform = Matrix3x2.Scaling(scale) * originalTransform;
                transform = Matrix3x2.Translation((float) -JIk1 + (float) oldLocation.X - (float) curLocation.X,
                                (float) oldLocation.Y - (float) curLocation.Y) *
                            transform;
                wIJa().Transform = transform;
                wIJa().Clear(null);

                // The document is drawn near-aligned, with the visible rectangle given in unscaled
                // units.
                orEo.RrE8.PI5J(wIJa(), Data, yIJU().Size.CcIg(), global::Quaratia.Platform.AxStringAlignment.Near, false,
                    new DrxM.prxs(curLocation, cxt.Size / Scale));
            }

            // raiseChange passes yIJU() to the root's gF8K. Paint calls this with false.
            IIks = true;
            if (raiseChange)
            {
                var root = iIJR().Root;
                if (root != null)
                {
                    root.gF8K(yIJU());
                }
            }
        }

        public bool IsHistoryEnabled
        {
            get => NIkw;
            set => NIkw = value;
        }

        /// <summary>
        /// iIkM holds the states Undo takes and JIka the states Redo takes.
        /// </summary>
        public bool CanUndo => IsHistoryEnabled && iIkM.Count > 0;

        public bool CanRedo => IsHistoryEnabled && JIka.Count > 0;

        /// <summary>
        /// Only the two stacks are emptied; IsHistoryEnabled and any capture in LIk9 stay as they
        /// are.
        /// </summary>
        public void ClearHistory()
        {
            iIkM.Clear();
            JIka.Clear();
        }

        public void Undo()
        {
            using var activation = fI5a();
            // The pending capture is ended before the empty-stack check, so it is ended even when
            // there is nothing to undo.
            EndChange();
            if (iIkM.Count == default(int)) return;
            Wr4E currentChangeState = iIkM[iIkM.Count - 1];
            Data.Paragraphs.Clear();
            // Paragraphs come from HIUV() and the selection fields from UIQO. The state then moves
            // to the redo stack.
            Data.Paragraphs.TIQF(currentChangeState.HIUV());
            currentChangeState.hIUb().iIsx(currentChangeState.oIUC(), default);
            orEo.RrE8.lI53(currentChangeState.hIUb(), (float) Data.Width);
            var data1 = Data;
            (LrEU.TextPosition key, int intKey, LrEU.TextPosition value, int intValue) = currentChangeState.UIQO;
            data1.RIxd(key.ParagraphIndex);
            RI5w();
            Data.YIxx();
            hIAY = currentChangeState.UIQO.Item1;
            NIAn = currentChangeState.UIQO.Item2;
            FIAc = currentChangeState.UIQO.Item3;
            mIAI = currentChangeState.UIQO.Item4;
            iIkM.RemoveAt(iIkM.Count - 1);
            JIka.Add(currentChangeState);
            RI5w();

            RenderContent();
        }

        public void Redo()
        {
            using var activation = fI5a();
            // Mirrors Undo with OIUv(), MIUz() and AIQq, moving the state from JIka back to iIkM.
            EndChange();
            if (JIka.Count == default(int)) return;
            Wr4E currentChangeState = JIka[JIka.Count - 1];
            Data.Paragraphs.Clear();
            Data.Paragraphs.TIQF(currentChangeState.OIUv());
            currentChangeState.hIUb().iIsx(currentChangeState.MIUz(), default);
            var data1 = Data;
            (LrEU.TextPosition key, int intKey, LrEU.TextPosition value, int intValue) = currentChangeState.AIQq;
            data1.RIxd(key.ParagraphIndex);
            Data.YIxx();
            hIAY = currentChangeState.AIQq.Item1;
            NIAn = currentChangeState.AIQq.Item2;
            FIAc = currentChangeState.AIQq.Item3;
            mIAI = currentChangeState.AIQq.Item4;
            JIka.RemoveAt(JIka.Count - 1);
            iIkM.Add(currentChangeState);
            RI5w();
            RenderContent();
        }

        public bool IsCapturingChange => LIk9 != null;

        /// <summary>
        /// NIUa receives this window and the target paragraph. Storing the capture in LIk9 makes
        /// IsCapturingChange true until EndChange.
        /// </summary>
        public void BeginChange(jrE7.KrE5 target)
        {
            Wr4E changeCapture;
            if ((changeCapture = new Wr4E()) != null)
            {
                changeCapture.NIUa(this, target);
            }

            LIk9 = changeCapture;
        }

        /// <summary>
        /// With no capture this does nothing. Otherwise wIUH is called on the capture before LIk9
        /// is cleared.
        /// </summary>
        public void EndChange()
        {
            if (IsCapturingChange)
            {
                LIk9.wIUH();
                LIk9 = null;
            }
        }

        /// <summary>
        /// II5t(true) runs inside the scope returned by fI5a(), which is disposed when the method
        /// returns.
        /// </summary>
        public void Commit()
        {
            using var activation = fI5a();
            II5t(true);
        }
    }
}
