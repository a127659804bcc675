using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.VectorRendering;
using Quaratia.DocumentModel.Objects.ShapeContent;
using Quaratia.Util;
using Quaratia.DocumentModel.PropertyList;
using Quaratia.DocumentModel.RichText;
using Quaratia.DocumentModel.Style;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    using RectD = global::gxqi.Qxqy;
    public partial class VectorShape : TextRectObject
    {
        private void UpdateBrokenLinkFolderHook()
        {
            if (ReferencePagePackageInfo != null)
            {
                ReferencePagePackageInfo.NameChanged += FolderOnNameChanged;
            }
            else if (ReferenceFolder != null)
            {
                ReferenceFolder.NameChanged += FolderOnNameChanged;
            }
        }

        private void FolderOnNameChanged(object sender, System.EventArgs eventArgs)
        {
            UpdateBrokenLinkFolder();
        }

        private void UpdateBrokenLinkFolder()
        {
            Text = ReferencePageOrFolderName;
            ClearRenderCache(false, null);
        }

        public override string FriendlyTypeName
        {
            get
            {
                return ShapeUtil.GetFriendlyName(shape);
            }
        }

        public override string StyleTypeName
        {
            get
            {
                return GetStyleTypeName(Shape, LegacyType) ?? base.StyleTypeName;
            }
        }

        public event System.EventHandler ShapeChanged
        {
            add
            {
                shapeChangedHandlers.Add(value, true);
            }
            remove
            {
                shapeChangedHandlers.Remove(value);
            }
        }

        public Shape Shape
        {
            get
            {
                return shape;
            }
            set
            {
                if (shape == value)
                {
                    return;
                }
                // The old kind is kept because GenerateSpecialShape must know whether a special
                // text shape is being entered or left.
                Shape oldShape = shape;
                // Leaving a generated-path kind for a custom-path kind freezes the current
                // generated outline into stored paths first, so the outline is kept instead of
                // dropped when the kind switches.
                if (ShapeUtil.IsGeneratedPathShape(shape) && ShapeUtil.IsCustomPathShape(value))
                {
                    SetPaths(GetPaths().ToListL(), false);
                }
                shape = value;
                // The last style in the list is taken as the kind-specific style type; it is
                // swapped only when the new kind maps to a different one, which avoids a needless
                // style refresh.
                StyleType oldStyleType = GetStyles().Last();
                StyleType currStyleType = StyleSheet.GetStyleType(StyleTypeName, false);
                if (oldStyleType != currStyleType)
                {
                    GetStyles().Replace(oldStyleType, currStyleType);
                    RefreshStyles(true, true);
                    // Capabilities are recomputed after the styles refresh because the new style
                    // type can change what the shape supports.
                    UpdateCapabilities(Capabilities);
                }
                GenerateSpecialShape(oldShape);
                UpdateSmartPoints(false);
                // Listeners are notified only after style, outline and smart points are all
                // updated, so handlers see a consistent shape.
                shapeChangedHandlers.Raise(this, System.EventArgs.Empty);
            }
        }

        private void GenerateSpecialShape(Shape previousShape)
        {
            // ApplyCustomizations may return another kind and may replace the geometry descriptor
            // through the ref argument. Assigning it back through the Shape setter re-enters that
            // setter; when the kind is unchanged, the equality check ends the recursion.
            Shape = PathGeometryDescriptor.ApplyCustomizations(SizingRect, CornerRadius, ref A1xd, Shape);
            // The previous kind is checked too, so special text is regenerated when a shape leaves
            // a special kind as well as when it enters one.
            if (ShapeUtil.IsSpecialShape(Shape) || ShapeUtil.IsSpecialShape(previousShape))
            {
                GenerateSpecialTextShape();
            }
        }

        public static VectorShape CreateFromLegacyRichTextPanel(object obj)
        {
            ((DiagramObjectContainer)obj).DiagramObjects.Clear();
            DocumentObject documentObject = (DocumentObject)obj;
            DiagramObject diagramObject = (DiagramObject)obj;
            VectorShape unit = new VectorShape(documentObject.GetStringResolver(), Shape.Paragraph, "", VectorLegacyType.None, true);
            unit.Name = diagramObject.Name;
            unit.SetStyles(diagramObject.GetStyles().CopyWithType(StringTable.Get(339608)));
            double rotation = diagramObject.Rotation;
            unit.SetRotation(rotation, rotation);
            unit.SetRect(diagramObject.Rect, true);
            unit.AutoFitHeight = true;
            unit.AttributedString = ((LegacyRichTextPanel)obj).AttributedString;
            // The new shape is parented before the legacy object is removed, so the replacement
            // joins the same parent before the original leaves it.
            unit.SetParent(documentObject.GetParent());
            documentObject.RemoveFromParent();
            unit.ToolTip = diagramObject.ToolTip;
            // The property map is copied with the source's string resolver instead of being
            // shared, so later edits to either object do not affect the other.
            unit.SetPropMap((PropMap)diagramObject.GetPropMap().Copy(documentObject.GetStringResolver()));
            return unit;
        }

        public static VectorShape CreateFromLegacyHTMLButton(object sketchRectangle)
        {
            DocumentObject documentObject = (DocumentObject)sketchRectangle;
            DiagramObject diagramObject = (DiagramObject)sketchRectangle;
            VectorShape vectorShape = new VectorShape(documentObject.GetStringResolver(), Shape.Rectangle, "", VectorLegacyType.None, true);
            vectorShape.Name = diagramObject.Name;
            vectorShape.SetStyles(diagramObject.GetStyles().CopyWithType(StringTable.Get(339664)));
            double rotation = diagramObject.Rotation;
            vectorShape.SetRotation(rotation, rotation);
            vectorShape.SetRect(diagramObject.Rect, true);
            vectorShape.AttributedString = diagramObject.AttributedString;
            vectorShape.SetParent(documentObject.GetParent());
            documentObject.RemoveFromParent();
            vectorShape.Disabled = diagramObject.Disabled;
            vectorShape.ToolTip = diagramObject.ToolTip;
            vectorShape.SetPropMap((PropMap)diagramObject.GetPropMap().Copy(documentObject.GetStringResolver()));
            return vectorShape;
        }

        private static string GetStyleTypeName(Shape shape, VectorLegacyType type)
        {
            switch (type)
            {
                // Image and icon legacy types take priority over the shape kind and always use the
                // icon style type.
                case VectorLegacyType.Image:
                case VectorLegacyType.Icon:
                    return StringTable.Get(307840);
            }
            switch (shape)
            {
                case Shape.HorizontalLine:
                    return StringTable.Get(307768);
                case Shape.VerticalLine:
                    return StringTable.Get(307700);
                case Shape.Label:
                    return StringTable.Get(213488);
                case Shape.Heading1:
                    return StringTable.Get(309640);
                case Shape.Heading2:
                    return StringTable.Get(309688);
                case Shape.Heading3:
                    return StringTable.Get(309736);
                case Shape.Heading4:
                    return StringTable.Get(309784);
                case Shape.Heading5:
                    return StringTable.Get(309832);
                case Shape.Heading6:
                    return StringTable.Get(309880);
                default:
                    // Icon group and icon frame lie inside the icon kind range but are excluded,
                    // so they fall back to the default style type.
                    if (shape >= Shape.FirstIconShape && shape <= Shape.LastIconShape && shape != Shape.IconGroup && shape != Shape.IconFrame)
                    {
                        return StringTable.Get(307840);
                    }
                    return StringTable.Get(16710);
            }
        }

        /// <summary>
        /// This is null when no geometry descriptor is present.
        /// </summary>
        private Dictionary<SmartPoint, PointD> SmartControlPoints
        {
            get
            {
                return A1xd?.ControlPointPositions;
            }
        }

        internal override RectD GetLogicalOuterRectangle()
        {
            double width = Width;
            double height = Height;
            switch (Shape)
            {
                case Shape.Drop:
                    // The drop's body rectangle is given in unit coordinates, as fractions of
                    // width and height: for example, a 100 by 200 shape maps (0, 0.3, 1, 0.7) to
                    // (0, 60, 100, 140).
                    return ApplyRotationToLogicalOuterRectangle(new RectD(0d, 0.3, 1d, 0.7), width, height);
                case Shape.DropUpsideDown:
                    return ApplyRotationToLogicalOuterRectangle(new RectD(0d, 0d, 1d, 0.7), width, height);
                case Shape.SpeechBubbleRight:
                    if (A1xd is SpeechBubblePathGeometryDescriptor geometry)
                    {
                        return ApplyRotationToLogicalOuterRectangle(geometry.BodyRect, width, height);
                    }
                    return base.GetLogicalOuterRectangle();
                case Shape.Pie:
                    {
                        // The minimums start at 1 and the maximums at 0, so the loop narrows them
                        // to the extent of the pie's path points within the unit square. If there
                        // are no points, the width and height come out as -1.
                        double minY = 1d;
                        double maxY = 0d;
                        double minX = 1d;
                        double maxX = 0d;
                        foreach (PointD current in BuildPaths(0d).SelectManyL(path => path.Select(node => node.Point), false))
                        {
                            minY = System.Math.Min(minY, current.Y);
                            maxY = System.Math.Max(maxY, current.Y);
                            minX = System.Math.Min(minX, current.X);
                            maxX = System.Math.Max(maxX, current.X);
                        }
                        return ApplyRotationToLogicalOuterRectangle(new RectD(minX, minY, maxX - minX, maxY - minY), width, height);
                    }
                default:
                    return base.GetLogicalOuterRectangle();
            }
        }

        internal Thickness GetTextPadding()
        {
            RectD outerRectangle = GetLogicalOuterRectangle();
            // The outer rectangle's offsets from each edge are added to the padding. For a
            // 100-wide shape whose outer rect spans from 10 to 90, the left padding grows by 10
            // and the right padding by 100 - 90 = 10.
            return new Thickness(PaddingLeft + outerRectangle.Left, PaddingTop + outerRectangle.Top, PaddingRight - outerRectangle.Right + Width, PaddingBottom - outerRectangle.Bottom + Height);
        }

        private RectD ApplyRotationToLogicalOuterRectangle(RectD paddedRect, double actDocWidth, double actDocHeight)
        {
            // Only the difference between shape rotation and text rotation matters. When it is
            // near zero, within 1e-5, the rectangle is simply scaled to document units.
            double num = Rotation - TextRotation;
            if (NumU.IsZero(num, 1e-05))
            {
                return new RectD(paddedRect.Left * actDocWidth, paddedRect.Top * actDocHeight, paddedRect.Width * actDocWidth, paddedRect.Height * actDocHeight);
            }
            PointD center = paddedRect.Center;
            double x = center.X * actDocWidth;
            center = paddedRect.Center;
            PointD point = new PointD(x, center.Y * actDocHeight);
            PointD pivot = new PointD(0.5 * actDocWidth, 0.5 * actDocHeight);
            // Only the centre is rotated about the shape's middle, and the rectangle is moved by
            // that offset; its size stays unrotated.
            PointD offset = GeometryU.RotateAboutPoint(point, pivot, num) - point;
            return new RectD(paddedRect.Left * actDocWidth + offset.X, paddedRect.Top * actDocHeight + offset.Y, paddedRect.Width * actDocWidth, paddedRect.Height * actDocHeight);
        }

        public IEnumerable<SmartPoint> SmartPoints
        {
            get
            {
                return PathGeometryDescriptor.GetSmartControlPointsForShape(Shape);
            }
        }

        public void MoveSmartPoint(SmartPoint point, PointD finalLocation, PathGeometryDescriptor anyPathGeometry = null)
        {
            // The descriptor is updated first, and SizingRect is read afterwards so that it
            // reflects the moved point. previousRect therefore already holds the post-move sizing
            // rect, which SetInnerRect uses below.
            A1xd.MoveSmartPoint(point, finalLocation, anyPathGeometry);
            LayoutRect previousRect = SizingRect;
            if (Shape == Shape.Pie)
            {
                LayoutRect sizingRect = SizingRect;
                // Re-applying the same size and location makes the pie refresh its layout against
                // the geometry it just changed.
                SetSize(sizingRect.Size, false, true);
                SetLocation(sizingRect.Location, false, true);
                GenerateSpecialTextShape();
            }
            else if (point == SmartPoint.SpeechNotchPoint)
            {
                // For the speech notch, the paths are rebuilt in the previous rect and mapped into
                // the inner rect with extrapolation, since the notch can lie outside the body.
                List<List<PathNode>> paths = BuildPaths(previousRect, 0d);
                foreach (List<PathNode> item in paths)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        item[i] = TransformToInnerRectValueExtrapolative(item[i]);
                    }
                }
                SetPaths(paths, false);
            }
            SetInnerRect(SizingRect, previousRect);
            if (point == SmartPoint.SpeechNotchPoint)
            {
                // Text stays locked in place for a direct user drag, when no geometry is supplied,
                // and is unlocked when another geometry drives the move.
                LockTextLocation = anyPathGeometry == null;
                GenerateSpecialTextShape();
            }
            ClearRenderCache(false, null);
        }

        public void MoveSpeechBubbleAnchor(SmartPoint anchorPoint)
        {
            // Only a notch move repositions the anchors; other points are ignored.
            if (anchorPoint != SmartPoint.SpeechNotchPoint)
            {
                return;
            }
            // This cast assumes the descriptor is a speech bubble; any other descriptor throws an
            // InvalidCastException.
            SpeechBubblePathGeometryDescriptor pathDescriptor = (SpeechBubblePathGeometryDescriptor)A1xd;
            PointD notchPoint = pathDescriptor.ControlPointPositions[SmartPoint.SpeechNotchPoint];
            PointD point = A1xd.ControlPointPositions[SmartPoint.SpeechAnchor1];
            PointD point2 = A1xd.ControlPointPositions[SmartPoint.SpeechAnchor2];
            PointD originalPoint = point;
            PointD originalPoint2 = point2;
            Direction direction = pathDescriptor.GetDirection(startingForwards: true);
            Direction direction2 = pathDescriptor.GetDirection(startingForwards: false);
            // Each anchor is pushed outside the body rectangle relative to the notch. The
            // direction it ends up facing is then used to clamp both anchors together.
            NotchGeometry.ClampPointOutsideOrthoRectangle(pathDescriptor.BodyRect, notchPoint, ref point, ref direction);
            NotchGeometry.ClampPointOutsideOrthoRectangle(pathDescriptor.BodyRect, notchPoint, ref point2, ref direction2);
            RectD rect = Rect;
            RectD cornerRect = A1xd.GetCornerPathRectangle(SmartPoint.SpeechAnchor1, pathDescriptor.GetNotchSide(), rect, CornerRadius);
            // The corner path rectangle is turned into fractions of the shape rect so it can be
            // used with Affine on unit coordinates.
            RectD relativeRect = new RectD(cornerRect.Location / rect.Size, cornerRect.Size / rect.Size);
            point = point.Affine(relativeRect);
            point2 = point2.Affine(relativeRect);
            NotchGeometry.ClampPointsFollowingDirection(direction, direction2, pathDescriptor.BodyRect, Rect, ref point, ref point2);
            // Only anchors that actually moved are written back and propagated, which avoids
            // needless path and render work.
            if (originalPoint != point)
            {
                A1xd.ControlPointPositions[SmartPoint.SpeechAnchor1] = point;
                MoveSmartPoint(SmartPoint.SpeechAnchor1, point);
            }
            if (originalPoint2 != point2)
            {
                A1xd.ControlPointPositions[SmartPoint.SpeechAnchor2] = point2;
                MoveSmartPoint(SmartPoint.SpeechAnchor2, point2);
            }
            LockTextLocation = false;
        }

        private void SetInnerRect(LayoutRect currentRect, LayoutRect previousRect)
        {
            if (Shape == Shape.SpeechBubbleRight)
            {
                SpeechBubblePathGeometryDescriptor pathDescriptor = (SpeechBubblePathGeometryDescriptor)A1xd;
                pathDescriptor.BodyRect = TransformToInnerRectValue(pathDescriptor.BodyRect, currentRect, previousRect);
            }
            // The keys are copied before the loop because the dictionary is written to while it is
            // being iterated.
            foreach (SmartPoint key in SmartControlPoints.Keys.ToListL())
            {
                SmartControlPoints[key] = TransformToInnerRectValue(SmartControlPoints[key], currentRect, previousRect);
            }
        }

        private RectD TransformToInnerRectValue(RectD rect, LayoutRect currentRect, LayoutRect previousRect)
        {
            RectU.GetOffsetAndScale(currentRect, previousRect, out PointD offset, out PointD scale);
            // GetOffsetAndScale yields a relative scale, so 1 is added to get the factor: a scale
            // of 0.5 multiplies coordinates by 1.5.
            double left = TransformCoordinate(rect.Left, offset.X, 1d + scale.X);
            double right = TransformCoordinate(rect.Right, offset.X, 1d + scale.X);
            double top = TransformCoordinate(rect.Top, offset.Y, 1d + scale.Y);
            double bottom = TransformCoordinate(rect.Bottom, offset.Y, 1d + scale.Y);
            return new RectD(left, top, right - left, bottom - top);
        }
    }
}
