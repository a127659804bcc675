/*
 * Draws one straight line on the element: horizontal along the top of its area, or vertical along
 * its left when Vertical is set. Each constructor sets the same stroke style and a thickness of 1,
 * then passes a bounding box to KO99.
 */
#region

using Quaratia.Platform;
using XOFN;
using pA5n = global::Geometry.Rect;

#endregion

namespace oOL0
{
    /// <summary>
    /// Summary description for Line.
    /// </summary>
    public class rOLe : YOFg
    {
        public rOLe()
        {
            dLvA.DLvO.MTTr();
            _strokeStyle = "#a0a0a0";
            _thickness = 1.0;

            KO99(new BAW8.BoundingBox(0));
        }

        public rOLe(double a, double b)
        {
            dLvA.DLvO.MTTr();
            _strokeStyle = "#a0a0a0";
            _thickness = 1.0;

            // a and b fill the second and fourth arguments, so rOLe(5, 7) passes BoundingBox(0, 5,
            // 0, 7).
            KO99(new BAW8.BoundingBox(0, a, 0, b));
        }

        public rOLe(double a, double b, double c, double d)
        {
            dLvA.DLvO.MTTr();
            _strokeStyle = "#a0a0a0";
            _thickness = 1.0;

            KO99(new BAW8.BoundingBox(a, b, c, d));
        }

        private string _strokeStyle;
        public string StrokeStyle
        {
            get { return _strokeStyle; }
            set { _strokeStyle = value; }
        }

        public KABK.fABu Color
        {
            // Converted from StrokeStyle on every read, so a changed style shows on the next
            // paint.
            get { return gUig.yUir.zUBD().zUru(StrokeStyle); }
        }

        private double _thickness;
        public double Thickness
        {
            get { return _thickness; }
            set { _thickness = value; }
        }

        private bool _vertical;
        public bool Vertical
        {
            get
            {
                return _vertical;
            }
            set 
            {
                _vertical = value;
            }
        }

        private AxShape.AxLinePen Pen
        {
            get
            {
                return new AxShape.AxLinePen(Color, Thickness);
            }
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            base.OnPaint (e);

            // Base painting runs first, so the line lies on top. Horizontal runs from rFN8().X to
            // lFNJ().X at Top; vertical from rFN8().Y to SFN2().Y at Left.
            if(!Vertical)
            {
                var left = wO9U().rFN8().X;
                var right = wO9U().lFNJ().X;
                var top = wO9U().Top;

                e.a1Jl().GFgX(Pen, left, top, right, top);
            }
            else
            {
                var top = wO9U().rFN8().Y;
                var bottom = wO9U().SFN2().Y;
                var left = wO9U().Left;

                e.a1Jl().GFgX(Pen, left, top, left, bottom);
            }
        }
    }
}
