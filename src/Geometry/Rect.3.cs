namespace Geometry
{
    /// <summary>
    /// The members of Rect under the names build A's callers use (QA5e.pA5n, and the shape box
    /// NA5v.GA5f that Rect implements). Each one is the readable member of Rect.cs named in its
    /// summary; Rect is the unrotated case of GA5f, so its frame is the plain x and y axes.
    /// </summary>
    public partial struct Rect
    {
        /// <summary>The origin corner of the unit frame: TopLeft.</summary>
        public global::Quaratia.Geometry.Vector2D rFN8()
        {
            return TopLeft;
        }

        /// <summary>The end of the unit x-vector: TopRight.</summary>
        public global::Quaratia.Geometry.Vector2D lFNJ()
        {
            return TopRight;
        }

        /// <summary>The end of the unit y-vector: BottomLeft.</summary>
        public global::Quaratia.Geometry.Vector2D SFN2()
        {
            return BottomLeft;
        }

        /// <summary>The corner opposite the origin: BottomRight.</summary>
        public global::Quaratia.Geometry.Vector2D WFNp()
        {
            return BottomRight;
        }

        /// <summary>TopCenter.</summary>
        public global::Quaratia.Geometry.Vector2D AFcx()
        {
            return TopCenter;
        }

        /// <summary>BottomCenter.</summary>
        public global::Quaratia.Geometry.Vector2D wFcg()
        {
            return BottomCenter;
        }

        /// <summary>MiddleLeft.</summary>
        public global::Quaratia.Geometry.Vector2D NFNz()
        {
            return MiddleLeft;
        }

        /// <summary>MiddleRight.</summary>
        public global::Quaratia.Geometry.Vector2D aFcr()
        {
            return MiddleRight;
        }

        /// <summary>InnerTopRight: the last pixel column inside the rect, at the top.</summary>
        public global::Quaratia.Geometry.Vector2D WA4F()
        {
            return InnerTopRight;
        }

        /// <summary>InnerBottomLeft: the last pixel row inside the rect, at the left.</summary>
        public global::Quaratia.Geometry.Vector2D NA49()
        {
            return InnerBottomLeft;
        }

        /// <summary>InnerBottomRight.</summary>
        public global::Quaratia.Geometry.Vector2D LA4T()
        {
            return InnerBottomRight;
        }

        /// <summary>InnerMiddleRight.</summary>
        public global::Quaratia.Geometry.Vector2D kA43()
        {
            return InnerMiddleRight;
        }

        /// <summary>CenterX.</summary>
        public double bA4b()
        {
            return CenterX;
        }

        /// <summary>CenterY.</summary>
        public double IA4B()
        {
            return CenterY;
        }

        /// <summary>Area.</summary>
        public double IA4t()
        {
            return Area;
        }

        /// <summary>The pivot of the (absent) rotation: Pivot, the center.</summary>
        public global::Quaratia.Geometry.Vector2D PFcc()
        {
            return Pivot;
        }

        /// <summary>The sine of the rotation, which is 0 for a rect (Skew).</summary>
        public double DFcU()
        {
            return Skew;
        }

        /// <summary>The cosine of the rotation, which is 1 for a rect (ScaleFactor).</summary>
        public double jFcO()
        {
            return ScaleFactor;
        }

        /// <summary>The unrotated rectangle: the rect itself (AxisAlignedRect).</summary>
        public Rect mFcV()
        {
            return AxisAlignedRect;
        }

        /// <summary>IsAxisAligned: a rect is never turned.</summary>
        public bool YFcA()
        {
            return IsAxisAligned;
        }

        /// <summary>IntersectsWith(Rect), the overlap test, as the shape box asks it.</summary>
        public bool HFcI(Rect a)
        {
            return IntersectsWith(a);
        }

        /// <summary>Contains(Rect).</summary>
        public bool WA52(Rect a)
        {
            return Contains(a);
        }

        /// <summary>Intersects(Rect).</summary>
        public bool gA5P(Rect a)
        {
            return Intersects(a);
        }

        /// <summary>IntersectsWithin(Rect, tolerance).</summary>
        public bool PA55(Rect a, double tolerance)
        {
            return IntersectsWithin(a, tolerance);
        }

        /// <summary>IntersectsSegment(start, end).</summary>
        public bool cA5p(global::Quaratia.Geometry.Vector2D start, global::Quaratia.Geometry.Vector2D end)
        {
            return IntersectsSegment(start, end);
        }

        /// <summary>IsZero: equal to Empty within the 1e-05 tolerance.</summary>
        public bool BA4o()
        {
            return IsZero;
        }

        /// <summary>IsNaN: every component is NaN, as in Rect.NaN.</summary>
        public bool xA4n()
        {
            return IsNaN;
        }

        /// <summary>HasNaN: any component is NaN, as in an unset rect.</summary>
        public bool PA4f()
        {
            return HasNaN;
        }

        /// <summary>The rect moved so that its location is the origin (ShapeAtOrigin).</summary>
        public NA5v.GA5f tFcs()
        {
            return ShapeAtOrigin;
        }

        /// <summary>The same size at the origin (AtOrigin).</summary>
        public Rect mA4m()
        {
            return AtOrigin;
        }

        /// <summary>Each component rounded down (Sanitize).</summary>
        public Rect zA5k()
        {
            return Sanitize();
        }

        /// <summary>Round(digits).</summary>
        public Rect lA5l(int digits = 0)
        {
            return Round(digits);
        }

        /// <summary>Quantize(digits).</summary>
        public Rect nA5a(int digits = 0)
        {
            return Quantize(digits);
        }

        /// <summary>ToPixelBounds(pad).</summary>
        public Rect WA5K(bool pad = false)
        {
            return ToPixelBounds(pad);
        }

        /// <summary>The same size at the location (WithLocation).</summary>
        public Rect YA50(global::Quaratia.Geometry.Vector2D location)
        {
            return WithLocation(location);
        }

        /// <summary>Each side at least the size's side (WithSizeMin).</summary>
        public Rect rA5S(global::Geometry.Size2D size)
        {
            return WithSizeMin(size);
        }

        /// <summary>Each side at most the size's side (WithSizeMax).</summary>
        public Rect KA5W(global::Geometry.Size2D size)
        {
            return WithSizeMax(size);
        }

        /// <summary>Resize(delta, anchor): the point at the anchor stays in place.</summary>
        public Rect iA57(global::Geometry.Size2D delta, Quaratia.Platform.Position anchor)
        {
            return Resize(delta, anchor);
        }

        /// <summary>ResizeShape(delta, anchor), as the shape box asks it.</summary>
        public NA5v.GA5f RFcy(global::Geometry.Size2D a, Quaratia.Platform.Position b)
        {
            return ResizeShape(a, b);
        }

        /// <summary>Offset(offset).</summary>
        public NA5v.GA5f HLRc(global::Quaratia.Geometry.Vector2D b)
        {
            return Offset(b);
        }

        /// <summary>Minus(delta): shrunk by the amount on every side.</summary>
        public NA5v.GA5f oFc9(double a)
        {
            return Minus(a);
        }

        /// <summary>ToUnit(point).</summary>
        public global::Quaratia.Geometry.Vector2D tFc1(global::Quaratia.Geometry.Vector2D a)
        {
            return ToUnit(a);
        }

        /// <summary>InverseScale: the matrix that takes points into unit coordinates.</summary>
        public global::Geometry.Matrix xFcq()
        {
            return InverseScale;
        }

        /// <summary>Transform: the matrix that takes unit coordinates onto the rect.</summary>
        public global::Geometry.Matrix VFcL()
        {
            return Transform;
        }

        /// <summary>
        /// MapUnitRect(a, b): from a, an offset from the top-left corner, to b, an offset from the
        /// bottom-right corner, both in units of the width and height.
        /// </summary>
        public Rect VFcF(global::Quaratia.Geometry.Vector2D a, global::Quaratia.Geometry.Vector2D b)
        {
            return MapUnitRect(a, b);
        }

        /// <summary>The rect turned by the angle, in degrees (ToRotated).</summary>
        public FA45.EA4P KFcM(double a = 0)
        {
            return ToRotated(a);
        }

        /// <summary>The four edges: left, top, right and bottom.</summary>
        public void GetUvRange(out double left, out double top, out double right, out double bottom)
        {
            left = Left;
            top = Top;
            right = Right;
            bottom = Bottom;
        }
    }
}
