/*
 * Works out how far a vector shape's line-end arrowheads reach past its rect, and extends a rect
 * for an outer shadow. ArrowHeadRect gets start and end points from GetStartsAndEnds. Those come
 * from the StartPoints and EndPoints properties, which fill two cached lists together in
 * CollectStartAndEndPoints. ExceedsRectangle combines ArrowHeadRect with the HasLineEnds
 * capability and style check.
 */
using Quaratia.Platform.ObjectPersistanceContext;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Numerics;

using Quaratia.Platform;
using Rect = gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        public gxqi.Qxqy ArrowHeadRect(double lineWidth)
        {
            // With no control points there are no ends to measure, so the fixed rWyH value is
            // returned.
            if (CollectionUtil.IsNullOrEmpty(MultipleControlPoints(0.0)))
                return gxqi.Qxqy.rWyH;

            GetStartsAndEnds(out var plainEnds, out var drawableEnds);
            var plainMargin = VxA4.HxAL.fmDP(lineWidth, false);
            var drawableMargin = VxA4.HxAL.fmDP(lineWidth, true);
            // The margins are turned into fractions of the rect's size, because the end points are
            // tested in 0 to 1 coordinates. For example, a plain margin of 5 on a height of 100
            // gives 0.05, so a point with Y of 0.95 or more counts as at the bottom.
            var heightMargin = plainMargin / Rect.Height;
            var widthMargin = plainMargin / Rect.Width;

            Func<PointD, bool> atBottom = p => p.Y >= 1.0 - heightMargin;
            Func<PointD, bool> atTop = p => p.Y <= heightMargin;
            Func<PointD, bool> atRight = p => p.X >= 1.0 - widthMargin;
            Func<PointD, bool> atLeft = p => p.X <= widthMargin;

            double bottom = 0.0;
            // Each side checks drawable ends first and plain ends second. All is true for an empty
            // list, so when there are no drawable ends the drawable margin is chosen.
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

            // Margins become negative left and top offsets plus left+right and top+bottom extents;
            // left 3 and right 0 give (-3, -top, 3, top+bottom).
            return new gxqi.Qxqy(-left, -top, left + right, top + bottom);
        }

        /// <summary>
        /// True when the shape has line ends whose arrowheads stick out past its rect, so the
        /// drawn bounds need the margin from ArrowHeadRect.
        /// </summary>
        public gxqi.Qxqy ShadowedComponent(gxqi.Qxqy rect, double rotation)
        {
            if (!OuterShadow.On)
            {
                return rect;
            }
            // The shadow is rotated by the negative of the shape's own Rotation, while the
            // rotation parameter is only passed to the final combining call.
            gxqi.Qxqy shadowRect = OuterShadow.Rotate(-Rotation).eW02(rect);
            return SxqS.SxqM.TWTh(rect, shadowRect, rotation);
        }

        public bool ExceedsRectangle()
        {
            // Uses BorderWidth as the line width, and is false at once when HasLineEnds fails.
            return HasLineEnds() && !ArrowHeadRect(BorderWidth).aWyE();
        }

        private void GetStartsAndEnds(out List<PointD> plainEnds, out List<PointD> drawableEnds)
        {
            plainEnds = new List<PointD>();
            drawableEnds = new List<PointD>();
            if (LineEnds.fWDR != ArrowStyle.None)
            {
                // A style passing the evR9 test sends that end's points to the drawable list,
                // otherwise to the plain list.
                if (G2e.a2K.evR9(LineEnds.fWDR))
                    drawableEnds.AddRange(StartPoints);
                else
                    plainEnds.AddRange(StartPoints);
            }
            if (LineEnds.fWDx != ArrowStyle.None)
            {
                if (G2e.a2K.evR9(LineEnds.fWDx))
                    drawableEnds.AddRange(EndPoints);
                else
                    plainEnds.AddRange(EndPoints);
            }
        }

        private List<PointD> StartPoints
        {
            get
            {
                // Both caches are filled by one call, so reading either property fills the other
                // too.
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

        private void CollectStartAndEndPoints()
        {
            cachedOutlinePoints = new List<PointD>();
            cachedHandlePoints = new List<PointD>();
            if (vectorPoints == null)
                return;

            foreach (var outline in vectorPoints)
            {
                // Starting from the last point wraps the outline around; Last throws on an empty
                // outline.
                var previous = outline.Last();
                foreach (var point in outline)
                {
                    // A point after one without a higher segment is a start. A point that itself
                    // lacks one is an end. For A, B (with segments) then C (without): A is a start
                    // and C is an end.
                    if (!previous.HigherSegmentExists)
                        cachedOutlinePoints.Add(point.Mm7B);
                    else if (!point.HigherSegmentExists)
                        cachedHandlePoints.Add(point.Mm7B);
                    previous = point;
                }
            }
        }

        private bool HasLineEnds()
        {
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.LineEnds(Capabilities))
            {
                return false;
            }
            // True when at least one of fWDR or fWDx is not reported None by a2K.
            return !G2e.a2K.None(LineEnds.fWDR) || !G2e.a2K.None(LineEnds.fWDx);
        }
    }
}
