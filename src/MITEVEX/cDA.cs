/*
 * Lays out and paints one row made of an optional checkbox, expander, icon and text, followed by a
 * row of small buttons aligned to the right. QLZI does the layout: it places the boxes left to
 * right and stores them in pDr, jDx, bDI and the text rectangle, then sets the row size and calls
 * YLZL to place the buttons into pDc. KLZy reads those fields to paint the row, so layout has to
 * run before painting. Painting is clipped to the area left of the selection, and the buttons are
 * drawn after that clip is released.
 */
using System;
using System.Collections.Generic;

namespace MITEVEX
{
    public class cDA : z7f.D7Q
    {
        /// <summary>
        /// Passed by ref through the Layout* steps; nodeHeight is the row height that each box is
        /// centred within.
        /// </summary>
        private struct LayoutState
        {
            public cDA Owner;
            public double nodeHeight;
        }

        public cDA(fD0.rDe input) : base(input)
        {
            dLvA.DLvO.MTTr();
        }

        public static readonly int HDn;

        /// <summary>
        /// Clamps Q74's left edge to the visible scroll origin and stretches the rectangle to the
        /// viewport's right edge, minus HLZK. Example: x.X=40, scroll X=100, viewport 500, HLZK 10
        /// gives left 100 and width 490. With x.X=150 it gives left 150 and width 440.
        /// </summary>
        public override global::Geometry.Rect dLZ1()
        {
            var x = Q74();

            var left = Math.Max(x.X, Host.ScrollLocation.X);

            var width =
                Host.ViewportSize.Width -
                (left - Host.ScrollLocation.X + h7t().HLZK());

            return new global::Geometry.Rect(
                left,
                x.Y,
                width,
                x.Height);
        }
        
        /// <summary>
        /// The row is painted before the base paint runs, so anything the base class draws lands on
        /// top of it.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju a)
        {
            KLZy(a.a1Jl());
            base.OnPaint(a);
        }

        private Quaratia.Platform.ButtonState CheckState()
        {
            return h7t().kCH();
        }

        private bool HasIcon()
        {
            return h7t().OCU();
        }

        private bool IsActive()
        {
            return h7t().BCb();
        }

        private bool IsFocused()
        {
            return h7t().JCN();
        }

        private int Indent => 
            h7t().Indent;

        private int ButtonCount()
        {
            return h7t().lCR();
        }

        public bool EDQ()
        {
            return h7t().tLZQ();
        }

        private T1Db.CompositeTextSpan RenderString =>
            h7t().RenderString;

        public override void KLZy(xAkU.PAk1 a)
        {
            if (h7t().pRN())
                return;

            if (h7t().XLZD())
                return;

            Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;

            // The row is disabled if either the c7X() check or the h7t() check fails.
            if (!c7X().CO95() || !h7t().dCI())
                controlState = controlState | Quaratia.Platform.ControlState.Disabled;

            if (MouseOver)
                controlState = controlState | Quaratia.Platform.ControlState.MouseOver;

            // Saves the context so the clip below is undone at XFg0. DrawButtons runs after that
            // restore, so the buttons are not clipped.
            xAkA.tAkO ctx = a.Save();
            global::Geometry.Rect? v = S7W();

            global::Geometry.Rect selection = v.HasValue ? v.GetValueOrDefault() : global::Geometry.Rect.Empty;

            // The clip stops 3 px before the selection's left edge. Example: Left=120 gives a clip
            // width of 117. When Left is 0 the full GO90 width is kept.
            a.YFNV(
                new global::Geometry.Rect(
                    0,
                    0,
                    selection.Left == 0 ? GO90().Width : selection.Left - 3,
                    GO90().Height),
                Quaratia.Platform.Drawing.CombineMode.Replace);

            if (h7t().WLZB())
                e70(a, jDx);

            // The Selected flag is added only here, so it also carries into the text state set
            // further down.
            if (D7u())
            {
                if (CheckState() == Quaratia.Platform.ButtonState.Selected)
                    controlState = controlState | Quaratia.Platform.ControlState.Selected;

                AUV7.yUVk checkbox = new AUV7.yUVk();
                checkbox.sUV4(Quaratia.Platform.ControlContext.Panel);
                checkbox.oUVC(Quaratia.Platform.ControlType.Checkbox);
                checkbox.UUV2(Quaratia.Platform.ControlSize.Regular);
                checkbox.CUIN(pDr);
                checkbox.State = controlState;

                B12G.C123.v128().PUiG(a, checkbox);
            }

            if (HasIcon())
            {
                if (h7t().ULZS())
                    h7t().DLZu(a, bDI);
                else
                    gUig.yUir.Current.fUiS(a, bDI, h7t().dLZ3());
            }

            // State flags added from this point on affect only the text, because the checkbox has
            // already been drawn.
            if (IsActive() && Current)
                controlState = controlState | Quaratia.Platform.ControlState.Normal;

            if (IsFocused())
                controlState = controlState | Quaratia.Platform.ControlState.Focused;

            if (!EDQ())
            {
                AUV7.yUVk text = new AUV7.yUVk();
                text.CUIN(Q74());
                text.State = controlState;
                text.RenderString = RenderString;

                // Text alignment is Near when Qu8 holds, otherwise Center.
                gUig.yUir.Current.mUBf(
                    a,
                    text,
                    c7X().TuO(),
                    c7X().Qu8()
                        ? Quaratia.Platform.AxStringAlignment.Near
                        : Quaratia.Platform.AxStringAlignment.Center);
            }

            a.XFg0(ctx);
            DrawButtons(a);
        }

        /// <summary>
        /// Each button is drawn with its pDc entry's origin translated to the row origin, so hLZh
        /// draws in local coordinates. Indices for which m7e is true are skipped.
        /// </summary>
        private void DrawButtons(xAkU.PAk1 aw)
        {
            for (int i = 0; i < pDc.Count; i++)
            {
                if (m7e(i))
                    continue;

                var p = pDc[i];

                xAkA.tAkO ctx = aw.Save();

                aw.jFgP(p.X, p.Y);
                h7t().hLZh(aw, i, MouseOver, a72());
                aw.XFg0(ctx);
            }
        }

        /// <summary>
        /// The box starts at pDr.Right+2, or at max(pDr.Right+a-2, 0) when aLWW holds. Example:
        /// pDr.Right=0 and a=32 gives 30. The box is 26 high and is passed to Center together with
        /// the OUGn size.
        /// </summary>
        protected virtual global::Geometry.Rect oLZq(int a)
        {
            var c = gUig.yUir.Current.OUGn();

            double left = !c7X().aLWW()
                ? pDr.Right + 2
                : global::Utilities.Numerics.NumericExtensions.Max(pDr.Right + a - 2, 0);

            return eAZd.PAZt.Center(
                c,
                new global::Geometry.Rect(left, 0, c.Width, 26));
        }

        /// <summary>
        /// The order of the steps matters: the expander reads pDr, the icon reads jDx, and the text
        /// reads all three. Height is at least the text height plus 5. Width is the text's right
        /// edge plus HLZK, truncated and floored at 0.
        /// </summary>
        public override void QLZI()
        {
            LayoutState er = default;
            er.Owner = this;

            if (c7X()?.Host == null)
                return;

            er.nodeHeight = h7t().KLZ7();
            LayoutCheckbox(ref er);
            LayoutExpander(ref er);
            LayoutIcon(ref er);
            LayoutText(ref er);
            Height = Math.Max(er.nodeHeight, Q74().Height + 5);
            Width = Math.Max(0, (int)(Q74().Right + h7t().HLZK()));
            YLZL();
        }

        /// <summary>
        /// The checkbox sits at x=10 and is centred vertically. Example: nodeHeight 24 and a
        /// 14-high box give y 5. Without a checkbox, a zero-width rectangle at 0 keeps pDr.Right at
        /// 0.
        /// </summary>
        void LayoutCheckbox(ref LayoutState a)
        {
            global::Geometry.Size2D rectangle2D = gUig.yUir.Current.KUG0();
            pDr = c7X().Puc()
                ? new global::Geometry.Rect(
                    10,
                    global::Utilities.Numerics.NumericExtensions.Floor((a.nodeHeight - rectangle2D.Height) / 2),
                    rectangle2D.Width,
                    rectangle2D.Height)
                : new global::Geometry.Rect(0, 0, 0, a.nodeHeight);
        }

        void LayoutExpander(ref LayoutState a)
        {
            int num = IndentOffset();
            // Without an expander, a zero-width rectangle at the indent offset stands in, so its
            // Right equals that offset.
            jDx = h7t().zDC()
                ? oLZq(
                    num
                )
                : new global::Geometry.Rect(num, 0, 0, a.nodeHeight);
        }

        void LayoutIcon(ref LayoutState a)
        {
            if (!HasIcon())
            {
                bDI = global::Geometry.Rect.Empty;
                return;
            }

            global::Geometry.Size2D rectangle2D = h7t().PCY();
            // The icon is placed 2 px right of the expander and centred vertically without
            // flooring.
            bDI = new global::Geometry.Rect(
                jDx.Right + 2, 
                (a.nodeHeight - rectangle2D.Height) / 2,
                rectangle2D);
        }

        void LayoutText(ref LayoutState a)
        {
            // The text starts at the first non-zero candidate: icon right+8, then expander
            // right+2, then checkbox right+5, then eLZa. Zero-width boxes fall through. Example:
            // checkbox at 10 with width 14 and nothing else gives 29.
            double v = bDI.Width > 0 ? bDI.Right + 8 : 0;

            if (v == 0)
                v = jDx.Width > 0 ? jDx.Right + 2 : 0;

            if (v == 0)
                v = pDr.Width > 0 ? pDr.Right + 5 : 0;

            if (v == 0)
                v = h7t().eLZa();

            // When wrapping, the text is laid out in the width left after v and HLZK, never below
            // 0. Otherwise its natural size is used.
            var rectangle2D = global::Quaratia.Platform.PlatformEnumExtensions.Wrap(c7X().TuO()) || global::Quaratia.Platform.PlatformEnumExtensions.s15q(c7X().TuO())
                        // limited to the available width
                        ? B12G.C123.T12Q(RenderString, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Layout(
                            Math.Max(0d, c7X().Width - v - h7t().HLZK()), true).Size
                        : B12G.C123.T12Q(RenderString, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).GetNaturalSize(true);

            // Example: nodeHeight 24 and oLZl 3 give a text box at y 3 that is 18 high.
            var height = a.nodeHeight - h7t().oLZl() * 2;

            K78(new global::Geometry.Rect(v, h7t().oLZl(), rectangle2D.Width, height));
        }

        /// <summary>
        /// Example: Indent 2 gives 32. With no indent and no expander, the offset is eLZa-2, or
        /// eLZa when aLWW is false.
        /// </summary>
        private int IndentOffset()
        {
            if (!c7X().aLWW())
            {
                return h7t().eLZa();
            }

            if (Indent != 0 || h7t().zDC())
            {
                return Indent * 16;
            }

            return h7t().eLZa() - 2;
        }

        /// <summary>
        /// Buttons are placed right to left; the list's first entry is for the highest num.
        /// Example: right 500, eLZs 4, width 13, gap 6 and nothing hidden give x 445, 464 and 483
        /// for num 3, 2 and 1. Hidden buttons are left out of the count so the visible ones close
        /// the gap.
        /// </summary>
        protected virtual void YLZL()
        {
            double right = qLZF();
            pDc = new List<global::Geometry.Rect>();

            for (int num = ButtonCount(); num > 0; num = num - 1)
            {
                var rectangle2D = KLZH(num - 1);

                var rectangle2D2 = new global::Geometry.Rect(
                    right - eLZs() - (num - CountHidden(num)) * rectangle2D.Width -
                    (num - CountHidden(num) - 1) * iLZ9(),
                    yLZT(num),
                    rectangle2D);

                pDc.Add(rectangle2D2);
            }
        }

        /// <summary>
        /// The right edge is the scroll X plus either the control's own width, when wrapping and
        /// narrower than the viewport, or the viewport width minus uO9r().X.
        /// </summary>
        protected virtual double qLZF()
        {
            double scrollX = c7X().Host.ScrollLocation.X;
            double width;

            if ((global::Quaratia.Platform.PlatformEnumExtensions.Wrap(c7X().TuO()) || global::Quaratia.Platform.PlatformEnumExtensions.s15q(c7X().TuO()))
                && c7X().Width < c7X().Host.ViewportSize.Width)
            {
                width = c7X().Width;
            }
            else
            {
                width = c7X().Host.ViewportSize.Width - c7X().uO9r().X;
            }

            return scrollX + width;
        }

        public virtual int eLZs()
        {
            return h7t().eLZa();
        }
        
        /// <summary>
        /// Horizontal gap between buttons. The size and top below are overridable fixed values as
        /// well.
        /// </summary>
        public virtual int iLZ9()
        {
            return 6;
        }

        protected virtual global::Geometry.Size2D KLZH(int a)
        {
            return new global::Geometry.Size2D(13, 13);
        }

        protected virtual int yLZT(int a)
        {
            return 6;
        }

        /// <summary>
        /// Counts the indices ButtonCount()-i, for i from a-1 down to 1, where m7e is true.
        /// Example: ButtonCount 3 and a=3 check indices 1 and 2, and a=1 returns 0.
        /// </summary>
        private int CountHidden(int a)
        {
            int num = 0;

            int i;
            for (i = a - 1; i > 0; i = i - 1)
            {
                if (m7e(ButtonCount() - i))
                    num++;
            }

            return num;
        }

    }
}
