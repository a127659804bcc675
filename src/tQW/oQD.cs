using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace tQW
{
    /// <summary>
    /// The plain view of a tree row (tQX.ElementBase.CreateView). Build B holds the same class as
    /// HV8.UVa, build A as MITEVEX.cDA.
    /// </summary>
    public class oQD : EQe.wQK
    {
        public oQD(tQX.ElementBase a)
            : base(a)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// The height of one text line of a row: a sample text measured once in the rows' font
        /// (build B's HV8.UVa.Maz, which measures qESJ(33154); build C measures the same sample as
        /// bJku(33518) in LinesPanel, twin of B's ListWidget).
        /// </summary>
        public static readonly int ycJ;

        static oQD()
        {
            VxDz.txDm.oWct5B();
            ycJ = (int)AppRuntime.AppHost.MeasureString(wxDc.FxDB.bJku(33518), AppRuntime.AppHost.Assets.BvNx(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Height;
        }

        /// <summary>True while the row's text is being edited; the label is not drawn then.</summary>
        public bool Acm()
        {
            return Aes().IsEditing();
        }

        private struct LayoutState
        {
            public double nodeHeight;
        }

        public override gxqi.Qxqy tCRO()
        {
            gxqi.Qxqy bounds = DeC();
            // The text area never starts left of the host's scroll origin, and its width stops at
            // the row's trailing margin.
            double left = Math.Max(bounds.X, Host.GCG9().X);
            double width = Host.SCGZ().Width - (left - Host.GCG9().X + Aes().GetHorizontalMargin());
            return new gxqi.Qxqy(left, bounds.Y, width, bounds.Height);
        }

        public override void OnPaint(rvy.pvb a)
        {
            Render(a.uvkq());
            base.OnPaint(a);
        }

        private void Render(Ix7j.jx7C a)
        {
            if (Aes().IsDisposed())
            {
                return;
            }
            if (Aes().IsHidden())
            {
                return;
            }
            ControlState state = ControlState.Normal;
            if (!cex().IsEffectivelyActive() || !Aes().lcH())
            {
                state |= ControlState.Disabled;
            }
            if (MouseOver)
            {
                state |= ControlState.MouseOver;
            }
            Qx74.Nx7L saved = a.Save();
            gxqi.Qxqy? activeButton = UeR();
            gxqi.Qxqy clip = activeButton.HasValue ? activeButton.GetValueOrDefault() : default(gxqi.Qxqy);
            // The clip stops 3 units short of the active button so the label cannot run under it;
            // a clip Left of 0 means there is none, and the full row width is used.
            a.UCx7(new gxqi.Qxqy(0d, 0d, (clip.Left == 0d) ? Width : (clip.Left - 3d), Height), Quaratia.Platform.Drawing.CombineMode.Replace);
            if (Aes().HasVisibleChildren())
            {
                feO(a, hed);
            }
            if (Feg())
            {
                if (Aes().GetButtonState() == ButtonState.Selected)
                {
                    state |= ControlState.Selected;
                }
                WvJ.yvk checkbox = new WvJ.yvk();
                checkbox.pvl6(ControlContext.Panel);
                checkbox.MvlN(ControlType.Checkbox);
                checkbox.evlX(ControlSize.Regular);
                checkbox.KvZt(Le9);
                checkbox.State = state;
                norratra.HtN.Current.vveQ(a, checkbox);
            }
            if (Aes().IsOutlineVisible() && Aes().IsCustomDrawn())
            {
                Aes().DrawContent(a, Pef);
            }
            if (Aes().IsSelected() && Current)
            {
                state |= ControlState.Normal;
            }
            if (!Acm())
            {
                WvJ.yvk text = new WvJ.yvk();
                text.KvZt(DeC());
                text.State = state;
                text.RenderString = Aes().RenderString;
                norratra.HtN.Current.dvc7(a, text, cex().PFq(), cex().HFz() ? AxStringAlignment.Near : AxStringAlignment.Far);
            }
            // The clip is undone before the buttons are drawn, or the label's clip would cut them.
            a.kCyG(saved);
            DrawButtons(a);
        }

        private void DrawButtons(Ix7j.jx7C a)
        {
            for (int index = 0; index < FeV.Count; index++)
            {
                if (pe4(index))
                {
                    continue;
                }
                gxqi.Qxqy bounds = FeV[index];
                Qx74.Nx7L saved = a.Save();
                // Each button paints in its own coordinates: the origin moves to its rectangle and
                // back.
                a.BCxN(bounds.X, bounds.Y);
                Aes().DrawIcon(a, index, MouseOver, ce7());
                a.kCyG(saved);
            }
        }

        private gxqi.Qxqy LayoutExpanderBounds(int a)
        {
            global::Quaratia.SizeD size = norratra.HtN.Current.gvn8();
            double left;
            if (cex().mC22())
            {
                left = global::Shared.Numerics.NumberExtensions.Max(Le9.Right + a - 2d, 0d);
            }
            else
            {
                left = Le9.Right + 2d;
            }
            return exQj.dxQC.Center(size, new gxqi.Qxqy(left, 0d, size.Width, 26d));
        }

        public override void PCRH()
        {
            LayoutState a = default(LayoutState);
            fQd.wQx tree = cex();
            // Without a host, layout is skipped and the earlier rectangles stay as they were.
            if (tree == null || tree.Host == null)
            {
                return;
            }
            a.nodeHeight = Aes().GetRowHeight();
            // The order matters: the expander is placed from the checkbox, the icon after the
            // expander, and the text after all three.
            LayoutCheckbox(ref a);
            LayoutExpander(ref a);
            LayoutIcon(ref a);
            LayoutText(ref a);
            // The row is at least as tall as the text plus 5, so wrapped text can grow it.
            Height = Math.Max(a.nodeHeight, DeC().Height + 5d);
            Width = Math.Max(0, (int)(DeC().Right + Aes().GetHorizontalMargin()));
            LayoutButtons();
        }

        private int GetIndentOffset()
        {
            if (!cex().mC22())
            {
                return Aes().GetIndentWidth();
            }
            if (Aes().Indent != 0 || Aes().HasChildren())
            {
                return Aes().Indent * 16;
            }
            return Aes().GetIndentWidth() - 2;
        }

        private void LayoutButtons()
        {
            double right = ButtonsRight();
            FeV = new List<gxqi.Qxqy>();
            for (int index = Aes().GetDepth(); index > 0; index--)
            {
                global::Quaratia.SizeD size = new global::Quaratia.SizeD(13d, 13d);
                // Buttons are placed from the right edge inward; hidden buttons take no space. For
                // example, right 300, margin 10, three visible 13-wide buttons and two 6 gaps give
                // 300 - 10 - 39 - 12 = 239.
                double left = right - Aes().GetIndentWidth() - (index - CountHiddenButtons(index)) * size.Width - (index - CountHiddenButtons(index) - 1) * 6;
                FeV.Add(new gxqi.Qxqy(left, 6d, size));
            }
        }

        private double ButtonsRight()
        {
            fQd.wQx tree = cex();
            double origin = tree.Host.GCG9().X;
            double width;
            if ((G2e.a2K.Wrap(tree.PFq()) || tree.PFq() == TreeNodeFit.Trim) && tree.Width < tree.Host.SCGZ().Width)
            {
                width = tree.Width;
            }
            else
            {
                width = tree.Host.SCGZ().Width - tree.Location.X;
            }
            return origin + width;
        }

        private int CountHiddenButtons(int a)
        {
            int count = 0;
            for (int offset = a - 1; offset > 0; offset--)
            {
                if (pe4(Aes().GetDepth() - offset))
                {
                    count++;
                }
            }
            return count;
        }

        private void LayoutCheckbox(ref LayoutState a)
        {
            global::Quaratia.SizeD size = norratra.HtN.Current.Hvn9();
            if (cex().jFs())
            {
                // The checkbox is centred vertically: a row of 26 and a box of 12 give a top of 7.
                Le9 = new gxqi.Qxqy(10d, global::Shared.Numerics.NumberExtensions.Floor((a.nodeHeight - size.Height) / 2d), size.Width, size.Height);
            }
            else
            {
                Le9 = new gxqi.Qxqy(0d, 0d, 0d, a.nodeHeight);
            }
        }

        private void LayoutExpander(ref LayoutState a)
        {
            int offset = GetIndentOffset();
            if (Aes().HasChildren())
            {
                hed = LayoutExpanderBounds(offset);
            }
            else
            {
                hed = new gxqi.Qxqy(offset, 0d, 0d, a.nodeHeight);
            }
        }

        private void LayoutIcon(ref LayoutState a)
        {
            if (Aes().IsOutlineVisible())
            {
                global::Quaratia.SizeD size = Aes().GetIconSize();
                // The icon is centred vertically and starts 2 units after the expander.
                Pef = new gxqi.Qxqy(hed.Right + 2d, (a.nodeHeight - size.Height) / 2d, size);
            }
            else
            {
                Pef = default(gxqi.Qxqy);
            }
        }

        private void LayoutText(ref LayoutState a)
        {
            // The text starts after the nearest present element: icon (+8), else expander (+2),
            // else checkbox (+5), else the indent.
            double left = (Pef.Width > 0d) ? (Pef.Right + 8d) : 0d;
            if (left == 0d)
            {
                left = (hed.Width > 0d) ? (hed.Right + 2d) : 0d;
            }
            if (left == 0d)
            {
                left = (Le9.Width > 0d) ? (Le9.Right + 5d) : 0d;
            }
            if (left == 0d)
            {
                left = Aes().GetIndentWidth();
            }
            global::Quaratia.SizeD textSize;
            if (G2e.a2K.Wrap(cex().PFq()) || cex().PFq() == TreeNodeFit.Trim)
            {
                // The wrap width stays at zero or above when the insets exceed the tree's width.
                double maxWidth = Math.Max(0d, cex().Width - left - Aes().GetHorizontalMargin());
                textSize = AppRuntime.AppHost.RichTextMeasureString(Aes().RenderString, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).ECSA(maxWidth, true).Size;
            }
            else
            {
                textSize = AppRuntime.AppHost.RichTextMeasureString(Aes().RenderString, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Vs6X(true);
            }
            // The text box is inset by the same margin at top and bottom.
            double height = a.nodeHeight - Aes().GetVerticalMargin() * 2;
            Yeb(new gxqi.Qxqy(left, Aes().GetVerticalMargin(), textSize.Width, height));
        }
    }
}
