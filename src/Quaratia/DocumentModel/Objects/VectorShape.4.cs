using Quaratia.DocumentModel.ObjectTypes;
using Quaratia.HtmlGeneration;
using Quaratia.Interfaces;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.SharedObjects;
using Quaratia.SharedObjects.Paths;
using Quaratia.SharedObjects.PathWriters;
using Quaratia.SharedObjects.svgLib;
using Quaratia.Types.Base64File;
using Quaratia.Types.File;
using Quaratia.Types.Page251;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Numerics;

using Quaratia.Platform;
using Quaratia.Types.StateObjs;
using StaticServices;
using Rect = gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        /// <summary>
        /// Merges the given rectangles into one covering rectangle. Returns null for a null or
        /// empty list, and the single rectangle as-is for one entry.
        /// </summary>
        private Rectangle GetFullRect(List<Rectangle> rects)
        {
            if (rects.IsNullOrEmpty())
                return null;
            if (rects.Count == 1)
                return rects.First();

            // Uses four corners per rectangle, so a rotated input still contributes its true
            // extent.
            var points = new List<PointD>(rects.Count * 4);
            foreach (var rect in rects)
            {
                points.Add(rect.TopLeft);
                points.Add(rect.TopRight);
                points.Add(rect.BottomRight);
                points.Add(rect.BottomLeft);
            }

            var minY = points.Min(p => p.Y);
            var maxY = points.Max(p => p.Y);
            var minX = points.Min(p => p.X);
            var maxX = points.Max(p => p.X);
            var width = maxX - minX;
            var height = maxY - minY;
            var area = width * height;

            int flipWidthAndHeight = 0;
            // The direction from the first to the last rectangle's center picks which diagonal of
            // the box is measured. When X and Y have the same sign, the top-left to bottom-right
            // diagonal is used; otherwise the top-right to bottom-left one.
            var dir = rects.Last().Center - rects.First().Center;
            var dirInQ1 = (dir.X > 0 == dir.Y > 0);
            // Starts as the box area and is replaced by the projected span only when that span is
            // smaller.
            var diagonalLength = area;
            PointD p1;
            PointD diagonalVector;
            PointD p2;
            if (dirInQ1)
            {
                p1 = new PointD(minX, minY);
                diagonalVector = new PointD(width, height);
                p2 = new PointD(maxX, maxY);
            }
            else
            {
                p1 = new PointD(maxX, minY);
                diagonalVector = new PointD(-width, height);
                p2 = new PointD(minX, maxY);
            }

            var projections = points.Select(p => HtmlRenderHelpers.GetProjectionOrTangent(p, p1, diagonalVector)).ToList();

            // Both limits start at zero, so the span always includes the diagonal's start point
            // p1.
            var projMin = 0.0;
            var projMax = 0.0;
            foreach (var projection in projections)
            {
                projMin = Math.Min(projMin, projection);
                projMax = Math.Max(projMax, projection);
            }
            // Compares a projected length against an area. For a 10 by 10 box the area is 100, so
            // any span under 100 switches to the rotated result.
            if ((projMax - projMin) < area)
            {
                flipWidthAndHeight = 1;
                diagonalLength = projMax - projMin;
            }
            var bRect = new Rect(minX, minY, width, height);
            if (flipWidthAndHeight != 0)
            {
                // Builds a rectangle along the chosen diagonal, with 2 as the width passed in,
                // instead of the axis-aligned box.
                return Rectangle.RectFromVector(p2, p1, diagonalLength, 2, projMax, projMin, false);
            }
            return new Rectangle(bRect, 0.0);
        }

        /// <summary>
        /// Returns how far arrowheads stick out past the shape. The result is an offset rect, not
        /// absolute bounds: its left and top are negative margins, and its size is the sum of the
        /// margins on each axis.
        /// </summary>
        public gxqi.Qxqy ArrowHeadRect(double lineWidth)
        {
            // With no outlines there are no end points to measure, so the result is empty.
            if (GetOutlines(0.0).IsNullOrEmpty())
                return gxqi.Qxqy.rWyH;

            GetStartsAndEnds(out var plainEnds, out var drawableEnds);
            var plainMargin = LineEndMargins.GetMargin(lineWidth, false);
            var drawableMargin = LineEndMargins.GetMargin(lineWidth, true);
            // End points are compared in units of the shape's size, so the pixel margin is divided
            // by Height or Width. A zero Height or Width makes these divisions infinite.
            var heightMargin = plainMargin / Rect.Height;
            var widthMargin = plainMargin / Rect.Width;

            // A side gets a margin only when every end point of a kind lies within the margin band
            // of that side. All() is true on an empty list, so a kind with no ends always passes.
            Func<PointD, bool> atBottom = p => p.Y >= 1.0 - heightMargin;
            Func<PointD, bool> atTop = p => p.Y <= heightMargin;
            Func<PointD, bool> atRight = p => p.X >= 1.0 - widthMargin;
            Func<PointD, bool> atLeft = p => p.X <= widthMargin;

            double bottom = 0.0;
            // Drawable ends take precedence over plain ends, and their margin is used first.
            if (drawableEnds.All(atBottom))
                bottom = drawableMargin;
            else if (plainEnds.All(atBottom))
                bottom = plainMargin;

            double top = 0.0;
            if (drawableEnds.All(atTop))
                top = drawableMargin;
            else if (plainEnds.All(atTop))
                top = plainMargin;

            double right = 0.0;
            if (drawableEnds.All(atRight))
                right = drawableMargin;
            else if (plainEnds.All(atRight))
                right = plainMargin;

            double left = 0.0;
            if (drawableEnds.All(atLeft))
                left = drawableMargin;
            else if (plainEnds.All(atLeft))
                left = plainMargin;

            return new gxqi.Qxqy(-left, -top, left + right, top + bottom);
        }

        /// <summary>
        /// True when the shape has line ends whose arrowheads stick out past its rect, so the
        /// drawn bounds need the margin from ArrowHeadRect.
        /// </summary>
        public bool ExceedsRectangle()
        {
            return HasLineEnds() && !ArrowHeadRect(BorderWidth).aWyE();
        }

        /// <summary>
        /// Sorts start points by the From line end and end points by the To line end into plain and
        /// drawable lists. A line end of None adds nothing.
        /// </summary>
        private void GetStartsAndEnds(out List<PointD> plainEnds, out List<PointD> drawableEnds)
        {
            plainEnds = new List<PointD>();
            drawableEnds = new List<PointD>();
            if (LineEnds.fWDR != ArrowStyle.None)
            {
                if (LineEnds.fWDR.IsDrawable())
                    drawableEnds.AddRange(StartPoints);
                else
                    plainEnds.AddRange(StartPoints);
            }
            if (LineEnds.fWDx != ArrowStyle.None)
            {
                if (LineEnds.fWDx.IsDrawable())
                    drawableEnds.AddRange(EndPoints);
                else
                    plainEnds.AddRange(EndPoints);
            }
        }

        /// <summary>
        /// Built lazily. Either list being null rebuilds both.
        /// </summary>
        private List<PointD> StartPoints
        {
            get
            {
                if (cachedOutlinePoints == null)
                    CollectStartAndEndPoints();
                return cachedOutlinePoints;
            }
        }

        private List<PointD> EndPoints
        {
            get
            {
                if (cachedHandlePoints == null)
                    CollectStartAndEndPoints();
                return cachedHandlePoints;
            }
        }

        /// <summary>
        /// A point is a start when the segment arriving from its predecessor does not exist, and an
        /// end when its own outgoing segment does not exist. Each outline is treated as closed,
        /// because the predecessor of the first point is the last point.
        /// </summary>
        private void CollectStartAndEndPoints()
        {
            cachedOutlinePoints = new List<PointD>();
            cachedHandlePoints = new List<PointD>();
            // With no outlines, both lists stay empty rather than null, so the getters do not
            // rebuild them again.
            if (vectorPoints == null)
                return;

            foreach (var outline in vectorPoints)
            {
                var previous = outline.Last();
                foreach (var point in outline)
                {
                    if (!previous.HigherSegmentExists)
                        cachedOutlinePoints.Add(point.Mm7B);
                    else if (!point.HigherSegmentExists)
                        cachedHandlePoints.Add(point.Mm7B);
                    previous = point;
                }
            }
        }

        /// <summary>
        /// Renders one image tile for each shape rectangle, and reports each tile's rounded bounds
        /// through GeneratedImageRectangles in the same order.
        /// </summary>
        public List<ImageTile> GetPaths(IRendererServices context, out List<Rect> GeneratedImageRectangles)
        {
            List<ImageTile> obj = new List<ImageTile>();
            context.GetViewContext();
            GeneratedImageRectangles = new List<Rect>();
            foreach (Rectangle shapeRect in AllCompoundRectangles)
            {
                AddPathForShapeRectangle(context, GeneratedImageRectangles, shapeRect, obj);
            }
            return obj;
        }

        private void AddPathForShapeRectangle(IRendererServices context, List<Rect> generatedImageRectangles, Rectangle r, List<ImageTile> paths)
        {
            IViewContext viewContext = context.GetViewContext();
            // The rotation is set only while this one tile renders, and only on Mac. It is reset
            // to zero afterward, so later rendering is not affected.
            Rect rectangle = r.ToRect() + GetNominalOffsetForMarkupRect(viewContext, false, true);
            Size size = r.Size;
            if (!size.IsEmpty())
            {
                rectangle = GetBoundsWithShadow(rectangle, r.Rotation);
            }
            rectangle = rectangle.Round(proportionallySized: true);
            generatedImageRectangles.Add(rectangle);
            lastRotation = Information.CurrentOS() != OS.Mac ? 0.0 : r.Rotation;
            AbstractPath path = Rectangle.RotatedPath(rectangle, r.Rotation);
            ImageTile item = RenderPathImage(path, context, true);
            paths.Add(item);
            lastRotation = 0.0;
        }

        public Rect GetBoundsWithShadow(Rect rect, double rotation)
        {
            if (!OuterShadow.On)
            {
                return rect;
            }
            // The shadow offset is turned back by the shape's own Rotation before it is applied.
            // The union is then taken at the rectangle's rotation.
            Rect shadowRect = OuterShadow.Rotate(-Rotation).Apply(rect);
            return Rectangle.UnionRotated(rect, shadowRect, rotation);
        }

        /// <summary>
        /// The fallback decision is recomputed only for root attributes. Any other call returns the
        /// value cached from the last root call.
        /// </summary>
        internal override bool CheckForImageExportAttributes(bool rootAttrs, IRendererServices rendererServices)
        {
            if (rendererServices.GetImage(Id()).HasImage)
            {
                return true;
            }
            if (rootAttrs)
            {
                // Pre7 box models and non-rectangle shapes always need an image.
                if (GetEffectiveStyle().BoxModel == BoxModel.Pre7 || Shape != Quaratia.Platform.Shape.Rectangle)
                {
                    t1xF = true;
                }
                else
                {
                    t1xF = DoesShapeHaveDoodads(NeedsImageFallback);
                }
            }
            return t1xF;
        }

        /// <summary>
        /// Runs the check under every style state in turn, applying each state and updating layout
        /// first. Afterwards it restores the null state and updates again if anything was changed.
        /// </summary>
        private bool DoesShapeHaveDoodads(Func<bool> fallback)
        {
            bool result = false;
            bool updateIsNeeded = false;
            if (StateResolver.Resolve(this).HasStates())
            {
                updateIsNeeded = true;
                foreach (var item in StateResolver.GetStates(this))
                {
                    ApplyStyleState(item);
                    Update(QuaratiaObject.UpdateParameters.Normal(CurrentAdaptiveView, false, false, false, true));
                    // A state that leaves the shape unplaced is skipped.
                    if (Placed && CheckFallback(fallback, ref updateIsNeeded))
                    {
                        result = true;
                        break;
                    }
                }
                ApplyStyleState(null);
            }
            else
            {
                result = CheckFallback(fallback, ref updateIsNeeded);
            }
            if (updateIsNeeded)
            {
                Update(QuaratiaObject.UpdateParameters.Normal(CurrentAdaptiveView, false, false, false, true));
            }
            return result;
        }

        /// <summary>
        /// Checks the normal state first, then each alternate interaction state that has a local
        /// style. It always ends by returning to the Normal state.
        /// </summary>
        private bool CheckFallback(Func<bool> fallback, ref bool updateIsNeeded)
        {
            if (fallback())
            {
                return true;
            }

            foreach (var state in IxStyleStates.Alternates.Where(HasLocalStyleFor))
            {
                updateIsNeeded = true;
                SetIxState(state);
                if (fallback())
                {
                    SetIxState(IxStyleState.Normal);
                    return true;
                }
            }

            SetIxState(IxStyleState.Normal);
            return false;
        }

        private bool NeedsImageFallback()
        {
            if (UsesAdvancedStyle())
            {
                return true;
            }
            // Without an image, the corner, fill and border checks below are not reached.
            ImageTile image = Image;
            if (image.IsEmpty())
            {
                return false;
            }
            if (!CornerRadius.IsZero(1e-05))
            {
                return true;
            }
            if (!(Fill is SolidFill))
            {
                return true;
            }
            // Borders of 1.01 or wider need the fallback.
            return !(BorderWidth < 1.01);
        }

        /// <summary>
        /// When checkForComplex is false, returns the last computed result without recomputing it.
        /// </summary>
        public bool GenerateCompoundForStyle(bool checkForComplex)
        {
            if (!checkForComplex)
            {
                return x1xs;
            }
            var states = StateResolver.GetStates(this);
            if (cxTT.QxTG.LineEnds(Capabilities))
            {
                bool hasDrawableEnds = DoesShapeHaveDoodads(HasDrawableLineEnds);
                o1x9 = hasDrawableEnds || DoesShapeHaveDoodads(HasLineEnds);
                if (o1x9 && ShapeStyleExtensions.IsLine(Shape))
                {
                    double size = Math.Max(Math.Min(Height, Width), BorderWidth);
                    // Thin lines with ends go to the fallback. With drawable ends the cutoff is
                    // 15.5, otherwise 4.5. The size used is the larger of the border width and the
                    // smaller dimension.
                    if (hasDrawableEnds && size < 15.5 || size < 4.5)
                    {
                        x1xs = true;
                        ClearCachedImage();
                        return true;
                    }
                }
            }
            x1xs = IsPlainVector();
            if (x1xs)
            {
                ClearCachedImage();
                foreach (var state in states)
                {
                    using (ApplyTemporaryState(IxStyleState.Normal, state, true, false))
                    {
                        if (!Placed)
                        {
                            continue;
                        }
                        var shadow = OuterShadow;
                        double offsetY = 0.0;
                        double offsetX = 0.0;
                        if (shadow.On)
                        {
                            offsetY = shadow.OffsetY;
                            offsetX = shadow.OffsetX;
                        }
                        // Only the first placed state is measured, because of the break below. If
                        // the summed padded piece area exceeds 30% of the shadow-extended area,
                        // plain vector output is turned off. For example, with a 100 by 100 shape
                        // and no shadow, pieces totalling more than 3000 switch it off.
                        double area = (Height + offsetY) * (Width + offsetX);
                        double longerDimension = Math.Max(offsetY, offsetX);
                        if (AllCompoundRectangles.Sum(r => GetPaddedArea(r.RCh7(), longerDimension)) / area > 0.3)
                        {
                            x1xs = false;
                        }
                        break;
                    }
                }
            }
            return x1xs;
        }

        private bool HasDrawableLineEnds()
        {
            if (!cxTT.QxTG.LineEnds(Capabilities))
            {
                return false;
            }
            if (LineEnds.fWDR.IsDrawable())
            {
                return true;
            }
            return LineEnds.fWDx.IsDrawable();
        }

        private bool HasLineEnds()
        {
            if (!cxTT.QxTG.LineEnds(Capabilities))
            {
                return false;
            }
            return !G2e.a2K.None(LineEnds.fWDR) || !G2e.a2K.None(LineEnds.fWDx);
        }

        /// <summary>
        /// Pads only the shorter side. A 10 by 40 rect with padding 5 gives (5 + 10) * 40 = 600.
        /// </summary>
        private static double GetPaddedArea(Rect rect, double padding)
        {
            double longer;
            double shorter;
            if (rect.Width < rect.Height)
            {
                longer = rect.Height;
                shorter = rect.Width;
            }
            else
            {
                longer = rect.Width;
                shorter = rect.Height;
            }
            return (padding + shorter) * longer;
        }

        private bool IsPlainVector()
        {
            if (Shape != Quaratia.Platform.Shape.Vector)
            {
                return false;
            }
            if (!IsRenderableVector())
            {
                return false;
            }
            return !DoesShapeHaveDoodads(IsFilledOrRotated);
        }

        private bool IsFilledOrRotated()
        {
            if (!Fill.IsTransparent)
            {
                return true;
            }
            return !Rotation.IsZero();
        }
    }
}
