/*
 * Draws one straight line inside the element's CYQ8 bounds, vertical or horizontal as Vertical
 * selects. Every constructor sets the colour name to "Black" and the thickness to 1.0, then passes
 * a prKz to PYL2. Color looks the name up in the theme from TOf.Uqam() on each read. Pen builds a
 * new Stroke from Color and Thickness on each read. So SetColorName and Thickness changes show on
 * the next OnPaint with no cache to clear.
 */
using Quaratia.Platform;
using hOX;
using irxv;
using K7T;
using lrVk;
using N7s;
using NrVy;
using Qw3;
using XrKJ;
using Rendering;
using System.Drawing;

namespace ow6
{
    public class mwH : kwG
    {
        private bool vertical;
        private string color;
        private double thickness;

        public bool Vertical
        {
            get => vertical;
            set
            {
                vertical = value;
            }
        }

        public mwH() : base()
        {
            color = "Black";
            thickness = 1.0;
            PYL2(new prKz(0));
        }

        public mwH(double width, double height) : base()
        {
            color = "Black";
            thickness = 1.0;
            PYL2(new prKz(0, width, 0, height));
        }

        public mwH(double left, double top, double right, double bottom) : base()
        {
            color = "Black";
            thickness = 1.0;
            PYL2(new prKz(left, top, right, bottom));
        }

        public mwH(prKz size) : base()
        {
            color = "Black";
            thickness = 1.0;
            PYL2(size);
        }

        public string GetColorName()
        {
            return color;
        }

        public void SetColorName(string value)
        {
            color = value;
        }

        public WrKo Color => TOf.Uqam().GetThemeColor(GetColorName());

        public double Thickness
        {
            get => thickness;
            set
            {
                thickness = value;
            }
        }

        private Rendering.Stroke Pen
        {
            get => new Rendering.Stroke(Color, Thickness);
        }

        public override void OnPaint(v7P g)
        {
            // Base painting runs first, so the line is drawn over whatever it paints.
            base.OnPaint(g);
            if (Vertical)
            {
                // The vertical line sits at CYQ8().Left and spans the Y of OFWM() to the Y of
                // GFWh().
                double top = CYQ8().OFWM().Y;
                double bottom = CYQ8().GFWh().Y;
                double left = CYQ8().Left;
                g.OqSN().dF52(Pen, left, top, left, bottom);
            }
            else
            {
                // The horizontal line sits at CYQ8().Top and spans the X of OFWM() to the X of
                // lFWF().
                double left = CYQ8().OFWM().X;
                double right = CYQ8().lFWF().X;
                double top = CYQ8().Top;
                g.OqSN().dF52(Pen, left, top, right, top);
            }
        }

    }
}
