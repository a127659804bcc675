/*
 * Draws a color swatch. Changing Color, the mouse entering, or zFvX each call WYUT(false, false)
 * before any base handler runs. OnPaint builds a rounded border path and sets it with
 * CombineMode.Replace. It then draws the transparency checkerbox image, fills the path with either
 * Color or a placeholder, and outlines it.
 */
using System;

namespace Bbe {
    public class MasterMenu: Ywq.Gwu {
        private XrKJ.WrKo color;

         public XrKJ.WrKo Color {
            get { return color; }
            set {
                color = value;
                // Every assignment calls WYUT, even if the new value equals the old one.
                WYUT(false, false);
            }

        }

        public override void OnMouseEnter( K7T.C7v a)
        {
            WYUT(false, false);
            base.OnMouseEnter(a);
        }

        public override void zFvX(EventArgs a)
        {
            WYUT(false, false);
            base.zFvX(a);
        }



        public override void OnPaint( N7s.v7P a) {
           
            base.OnPaint(a);
 

            
            ShapeGeometry.ShapePath border;
            var g = a.OqSN();
            border = new ShapeGeometry.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
           


            
            // The corner radius is 3 on the CYQ8() rectangle. The same path is used for the
            // Replace call, the fill and the final outline.
            border.RoundedRectangle((zrxP.Erx4)CYQ8(), 3, Quaratia.Platform.Position.All);
            g.gFQB(border, Quaratia.Platform.Drawing.CombineMode.Replace);
            g.YFQM(t7O.c77.transparency_checkerbox, CYQ8(), CYQ8(), null);

            // When Color equals XrKJ.WrKo.znLg() and its alpha is 0, the swatch gets the theme
            // background. A 1-pixel warning line is drawn across it from (-1, Height) to (Width -
            // 1, 0), running bottom-left to top-right.
            if (Color == XrKJ.WrKo.znLg() && Color.A == 0)
            {
                g.kFQ9(new FrKM.ErKs(hOX.TOf.Uqam().PrimaryBackgroundColor), border);
                g.dF52(new Rendering.Stroke(hOX.TOf.Uqam().WarningColor, 1), new irxv.srxh(-1, CYQ8().Height), new irxv.srxh(CYQ8().Width - 1, 0));
            }
            else
            {
                g.kFQ9(Color.mnQn(), border);
            }

            g.yF5q(new Rendering.Stroke(hOX.TOf.Uqam().SoftContrastUiColor), border);
        }
    }
}
