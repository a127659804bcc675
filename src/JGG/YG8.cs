/*
 * Visual element tied to a rule object: it reports the rule's position, and on a click it takes
 * its level from the rule's controller, notifies that controller and marks the event handled. Its
 * painting draws an inset panel with a title line and, beneath it, a hint text, a small icon drawn
 * by Et6H and a link text in a font derived through vm5G.
 */
using System;

namespace JGG
{
    public class YG8 : kGL.FGj
    {
        private readonly YCI.PC1 rule;

        public static readonly int ht6V;

        public override global::Geometry.Vector2D oC6x()
        {
            // Without a rule, the position falls back to Vector2D.Zero.
            YCI.PC1 current = rule;
            if (current == null)
            {
                return global::Geometry.Vector2D.Zero;
            }
            return current.shWm();
        }

        public YG8(YCI.PC1 rule)
            : base(-1)
        {
            this.rule = rule;
            Height = ht6V;
        }

        /// <summary>
        /// The level is set from X9k before Jh0N fires, so handlers of that event see the updated
        /// level.
        /// </summary>
        protected override void UCMD(C20.a2t args)
        {
            uTC.ETT target = (uTC.ETT)rule.GetController();
            Kt66(target.X9k(rule.GetId()));
            target.Jh0N(this, EventArgs.Empty);
            args.BvgC(true);
        }

        public override void OnPaint(rvy.pvb g)
        {
            Ix7j.jx7C graphics = g.uvkq();
            gxqi.Qxqy area = new gxqi.Qxqy(16.0, 10.0, Width - 32, 58.0);
            nxAg.NxAU background = norratra.HtN.avcn().YCi5();
            graphics.tCym(background.Pm7S(), area);
            gxqi.Qxqy titleRect = new gxqi.Qxqy(area.Location + new global::Geometry.Vector2D(0.0, 10.0), area.Width, 20.0);
            graphics.fCxL(hVv.VV2.DT1g(wxDc.FxDB.bJku(80236)), AppRuntime.AppHost.Assets.yvN3(), norratra.HtN.avcn().MediumTextColor.Pm7S(), titleRect, bxAt.VxAv.cmSk());
            // The panel leaves 16 units on each side, so a Width of 300 gives a 268-wide panel and
            // a hint start of 16 + (268 - 150) / 2 = 75. The icon cell follows at the hint's right
            // edge, and the link starts 2 units past the icon cell.
            gxqi.Qxqy hintArea = new gxqi.Qxqy(area.X + (area.Width - 150.0) / 2.0, titleRect.Bottom, 96.0, 20.0);
            gxqi.Qxqy hintRect = hintArea.mWMf();
            graphics.fCxL(hVv.VV2.DT1g(wxDc.FxDB.bJku(80292)), AppRuntime.AppHost.Assets.yvN3(), norratra.HtN.avcn().MediumTextColor.Pm7S(), hintRect, bxAt.VxAv.DmSg());
            global::Quaratia.SizeD size = new global::Quaratia.SizeD(9.0, 9.0);
            gxqi.Qxqy iconCell = new gxqi.Qxqy(hintRect.Right, hintRect.Y, 11.0, 20.0);
            gxqi.Qxqy iconRect = exQj.dxQC.Center(size, iconCell);
            Et6H(graphics, iconRect.mWMf(), norratra.HtN.avcn().MediumTextColor, new global::Quaratia.RectD(2.0), 1);
            gxqi.Qxqy linkRect = new gxqi.Qxqy(iconCell.Right + 2.0, iconCell.Y, 60.0, 20.0);
            graphics.fCxL(hVv.VV2.DT1g(wxDc.FxDB.bJku(80330)), AppRuntime.AppHost.Assets.yvN3().vm5G(), norratra.HtN.avcn().MediumTextColor.Pm7S(), linkRect, bxAt.VxAv.DmSg());
        }

        /// <summary>
        /// Fills the rectangle with color, then draws one horizontal line at the floored fWya value
        /// and one vertical line at the floored fWyR value, each shortened at its ends by the
        /// padding. With the 9-unit box and padding of 2 that OnPaint passes, each line spans 5
        /// units. g must be a jx7C.
        /// </summary>
        public static void Et6H(object g, gxqi.Qxqy rectangle, nxAg.NxAU color, global::Quaratia.RectD padding, int lineHeight = 1)
        {
            global::Strokes.StrokePen blackPen = new global::Strokes.StrokePen(norratra.HtN.avcn().StrongContrastTextColor, 1.0);
            ((Ix7j.jx7C)g).uCyb(new bxAi.MxAy(color), rectangle);
            ((Ix7j.jx7C)g).oCyy(blackPen, rectangle.Left + padding.Left, global::Shared.Numerics.NumberExtensions.Floor(rectangle.fWya()), rectangle.Right - padding.Right, global::Shared.Numerics.NumberExtensions.Floor(rectangle.fWya()));
            ((Ix7j.jx7C)g).oCyy(blackPen, global::Shared.Numerics.NumberExtensions.Floor(rectangle.fWyR()), rectangle.Top + padding.Top, global::Shared.Numerics.NumberExtensions.Floor(rectangle.fWyR()), rectangle.Bottom - padding.Bottom);
        }
    }
}
