using System;
using System.Collections.Generic;
using System.Linq;
using pA5n = gxqi.Qxqy;
using dAPE = global::Geometry.Vector2D;
using BoundingBox = global::Quaratia.RectD;
using kVK3 = global::Geometry.AffineTransform;
using Quaratia.Constants;
using vzf;
using VJc;

namespace Quaratia.DocumentModel.Objects
{
    // The rotation-baking members of VectorShape.7.cs (SyzH and its helpers). They run on build
    // C's style and view types (HxxX.lxxp, Jm8.Pma, Sxxh.ixxc, Geometry.Matrix) and on the lost
    // AI88; nothing in the tree calls SyzH. Kept apart so the rest of the class can compile.
    public partial class VectorShape
    {
        // from VectorShape.7.cs
        private void SyzH()
        {
            var rotationProp = MyStyle.Props.FirstOrDefault(p => p.Name == PName.ROTATION);
            var baseRotation = rotationProp != null ? (double)rotationProp.xCyo() : 0d;
            var rotationDelta = baseRotation - Rotation;

            // A rotation difference within 1e-05 of zero, or a failed check on Text, means there
            // is nothing to bake in, so only the text rotation is cleared.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(rotationDelta, 1e-05) || EVXj.StringExtensions.IsNullOrEmpty(Text))
            {
                MyStyle[PName.TEXT_ROTATION] = null;
                return;
            }

            var bounds = SizingRect;
            // Per-view bounds must be captured before SetRotation and cypF change the geometry, because
            // each child is later remapped from these old values.
            var oldPathRendererBoundingPolys = new Dictionary<Guid, Tuple<SxqS.SxqM, BoundingBox, double>>();

            var adaptiveViews = uCEn().AdaptiveViewSets.First().AdaptiveViews;

            if (adaptiveViews.Any())
                eVaz.mVap.QV6r(oldPathRendererBoundingPolys, nyzB(adaptiveViews, baseRotation));

            // The corner and versor are taken from the unrotated bounds before the shape changes,
            // and iyzT uses them for every view.
            SxqS.SxqM.QWyL(bounds.RCh7().eChA(), RelativeRectangleForText(), out var oldCorner, out var oldVersor);

            if (!G2e.a2K.Svac(Shape))
                UpdateVectorShape(Quaratia.Platform.Shape.Vector, MultipleControlPoints(0d));

            var paths = WorldPoints().ToList();

            // The rotation is applied first so that vypT measures the bounds of the already
            // rotated paths.
            SetRotation(baseRotation, baseRotation);

            var pathsBounds = CalculateRectAndPercentagePoints(paths, true, out var rotatedPaths);

            // Auto-fit is turned off so the size set below comes from the rotated path bounds.
            AutoFitHeight = false;
            AutoFitWidth = false;

            SetVectorPoints(rotatedPaths);

            SxqS.SxqM.QWyL(bounds.RCh7(), pathsBounds, out var relativeCorner, out var relativeVersor);

            var newBounds = bounds.LChv(relativeCorner, relativeVersor);

            q0h3(newBounds.Location, false, true);
            G0hG(newBounds.Size, false, true);

            var unitToRect = SizingRect.RChr();
            var rectToUnit = unitToRect.Invert();
            // This maps unit coordinates under the old bounds into unit coordinates of the resized
            // rect. It is reused for fills and connector points.
            var globalTransformation = rectToUnit * bounds.RChr();

            wyzb(MyStyle, globalTransformation, rotationDelta);
            iyzT(bounds, oldCorner, oldVersor, baseRotation, GetPadding(), rectToUnit, newBounds, MyStyle);

            foreach (var entry in oldPathRendererBoundingPolys)
            {
                // Views whose style no longer exists are skipped.
                if (!G0sF.ContainsKey(entry.Key)) continue;

                var oldBounds = entry.Value.Item1;
                var style = G0sF[entry.Key];
                // A child keeps its own offset from the shape's rotation and turns by the same
                // delta.
                var rotation = oldBounds.Rotation + rotationDelta;

                if (style[PName.ROTATION]?.EffectiveOverride == true)
                    style.Rotation = rotation;

                var newChildBounds = oldBounds.LChv(relativeCorner, relativeVersor);

                if (style[PName.LOCATION]?.EffectiveOverride == true)
                    style.Location = newChildBounds.Location;

                if (style[PName.SIZE]?.EffectiveOverride == true)
                    style.Size = newChildBounds.Size;

                var childUnitToRect = new SxqS.SxqM(newChildBounds, rotation).RChr();
                var childRectToUnit = childUnitToRect.Invert();
                var childTransformation = childRectToUnit * oldBounds.RChr();

                // Padding is recomputed before the fill transform. The order matches the
                // shape-level calls above.
                iyzT(oldBounds, oldCorner, oldVersor, entry.Value.Item3, entry.Value.Item2, childRectToUnit, newChildBounds, style);
                wyzb(style, childTransformation, rotationDelta);
            }

            gyzj(globalTransformation);
            AI88(null);

            // Text rotation is cleared on every path, so no rotation is ever left pending after
            // this call.
            MyStyle[PName.TEXT_ROTATION] = null;
        }

        private static void iyzT(object bounds,
            dAPE corner,
            dAPE versor,
            double oldRotation,
            BoundingBox oldPadding,
            kVK3 newRectToUnit,
            pA5n newBoundsExtents,
            object rule)
        {
            // Zero corner and versor mean the rect maps onto itself, so the padding is left
            // unchanged.
            if (corner.IsZero() && versor.IsZero())
                return;

            var shapeBounds = (nxqb.IPointQuad)bounds;
            var oldRect = shapeBounds.LChv(corner, versor);
            var rotatedRect = new SxqS.SxqM(oldRect, oldRotation - shapeBounds.Rotation);

            SxqS.SxqM.QWyL(oldRect, rotatedRect.BoundingRect, out var relativeCorner, out var relativeVersor);

            var newBounds = new SxqS.SxqM(
                new SxqS.SxqM(oldRect - oldPadding, shapeBounds.Rotation).LChv(relativeCorner, relativeVersor),
                shapeBounds.Rotation);

            // Each corner of the padded content rect is expressed in unit space of the new bounds.
            var corners = new[]
            {
                newBounds.wChI(),
                newBounds.dCh9(),
                newBounds.QChL(),
                newBounds.LChf()
            }.Select(x => newRectToUnit * x).ToList();

            ((HxxX.lxxp)rule).PaddingLeft = Math.Max(0, corners.Max(x => x.X) * newBoundsExtents.Width);
            ((HxxX.lxxp)rule).PaddingRight = Math.Max(0, (1 - corners.Min(x => x.X)) * newBoundsExtents.Width);

            ((HxxX.lxxp)rule).PaddingTop = Math.Max(0, corners.Max(x => x.Y) * newBoundsExtents.Height);
            ((HxxX.lxxp)rule).PaddingBottom = Math.Max(0, (1 - corners.Min(x => x.Y)) * newBoundsExtents.Height);
        }

        private void gyzj(kVK3 globalTransformation)
        {
            var actualConnectorPoints = new Dictionary<Guid, ConnectorPoint>();

            foreach (var i in ConnectorPoints)
                actualConnectorPoints[i.Key] = new ConnectorPoint(globalTransformation * (dAPE)i.Value.UnitRelativeLocation);

            SetConnectorPoints(actualConnectorPoints);
        }

        private static void wyzb(object style, kVK3 globalTransformation, double rotationDelta)
        {
            byzi(style, globalTransformation, rotationDelta);

            // Child styles receive the same transform and rotation delta as their parent.
            foreach (var childStyle in ((HxxX.lxxp)style).nm4T())
                byzi(childStyle, globalTransformation, rotationDelta);
        }

        private static void byzi(object style, kVK3 globalTransformation, double rotationDelta)
        {
            var rule = (HxxX.lxxp)style;

            var fill = rule.Fill as LxQh.JxQc;
            if (fill != null)
                fill.NAlu(globalTransformation);

            var borderFill = rule.BorderFill as LxQh.JxQc;
            if (borderFill != null)
                borderFill.NAlu(globalTransformation);

            // Shadows that are off are left untouched.
            if (rule.OuterShadow.On)
                rule.OuterShadow = rule.OuterShadow.Rotate(rotationDelta);

            if (rule.InnerShadow.On)
                rule.InnerShadow = rule.InnerShadow.Rotate(rotationDelta);
        }

        private Dictionary<Guid, Tuple<SxqS.SxqM, BoundingBox, double>> nyzB(IEnumerable<Jm8.Pma> V, double baseRotation)
        {
            var oldPathRendererBoundingPolys = new Dictionary<Guid, Tuple<SxqS.SxqM, BoundingBox, double>>();
            var sorted = V.ToList();

            // Each call removes its root and any descendants found in the list, so the loop ends
            // and no view is recorded twice as a root.
            while (sorted.Any())
                iyzY(sorted, sorted.First(), r00O(), oldPathRendererBoundingPolys, baseRotation);

            return oldPathRendererBoundingPolys;
        }

        private void iyzY(List<Jm8.Pma> target, Jm8.Pma n, Sxxh.ixxc basePadding,
            Dictionary<Guid, Tuple<SxqS.SxqM, BoundingBox, double>> oldPathRendererBoundingPolys, double parentRotation)
        {
            // A child that is absent from the list is not an error, because Remove then does
            // nothing.
            target.Remove(n);

            var ancestorPadding = basePadding;

            SxqS.SxqM padded;
            BoundingBox mergedPadding;

            if (G0sF.ContainsKey(n.Id))
            {
                var v = G0sF[n.Id];

                // Padding accumulates from the ancestors down, so a child sees its merged padding.
                ancestorPadding = Xxsz.fxsm.Smmc<Sxxh.ixxc, HxxX.lxxp>(basePadding, v, false);

                var props = v.Props;

                if (props.Any(p => p.Name == PName.ROTATION))
                {
                    // A view's own rotation overrides the inherited one and is passed on to its
                    // descendants.
                    parentRotation = (double)props.First(x => x.Name == PName.ROTATION).xCyo();
                }
            }

            padded = new SxqS.SxqM(new pA5n(ancestorPadding.Location, ancestorPadding.Size), ancestorPadding.Rotation);
            mergedPadding = new BoundingBox(ancestorPadding.PaddingLeft, ancestorPadding.PaddingTop,
                ancestorPadding.PaddingRight, ancestorPadding.PaddingBottom);

            oldPathRendererBoundingPolys[n.Id] = new Tuple<SxqS.SxqM, BoundingBox, double>(padded, mergedPadding, parentRotation);

            foreach (var child in n.Children) iyzY(target, child, ancestorPadding, oldPathRendererBoundingPolys, parentRotation);
        }
    }
}
