using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;
using Quaratia.Util;
using PointD = global::Geometry.Vector2D;
using QuadRect = global::gxqi.Qxqy;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;
using SvgGraphics = global::Nxuv.vxu2;
using PlacedObject = global::YJv.oJ2;
using PlatformServices = global::AppRuntime.AppHost;
using XGraphics = global::Ix7j.jx7C;
using XImage = global::ox7b.IImage;
using GraphicsState = global::Qx74.Nx7L;
using Localizer = global::Quaratia.Localization.Localizer;
using ImageProxy = global::BmV.ImageAsset;
using ImageFilter = global::ColorTransforms.ImageColorTransform;
using StrokeWidth = global::Quaratia.RectD;
using ShapeRect = global::nxqb.IPointQuad;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The members of ImageBox that wait on pieces the tree lacks (the base's ShouldAdapt,
    /// OnParentAdaptiveViewsChanged and _OnStateAdaptiveViewsChanged, AppHost's Preferences and
    /// UseHighResolution, the render context's SmoothScaling, jx7C's IsPreview,
    /// SmoothImageScaling, vxu2's PushGroup and PopGroup (their group element name is a string
    /// build C hides), ApplyImageStateToFormat, FileVersion.ImageBorderReset); out of build until
    /// those exist. The image filter scope is build C's exQj.dxQC.PushImageFilter, and a widget's
    /// notes are build C's a0vQ, moved with HJi.qJy edits.
    /// </summary>
    public partial class ImageBox
    {
        public override bool CanBeSelected => ImagesEnabled();

        protected override bool AllowAdaptive => ImagesEnabled();

        protected override bool AllowAdaptiveLocation => ImagesEnabled();

        public override bool ShouldAdapt() => ImagesEnabled();

        /// <summary>
        /// Whether the box acts as a widget of its own: not when it is the expand or icon image
        /// of a tree node, which the node places and selects for it (the outline panels,
        /// kcJS.mcJZ and Wej.keC, skip these images the same way, and Table's CanBeInteracted
        /// makes the same test for the item table of a menu).
        /// </summary>
        private bool ImagesEnabled() => !(R0Tc() is TreeNodeObject);

        public override bool IsTransparent
        {
            get
            {
                var image = Image;
                // A widget with an image, or with a vector image, is transparent only when its
                // opacity is essentially zero. Otherwise the fill decides.
                if (!image.IsEmpty() || image.IsSvg())
                    return MathUtil.NearlyZero(Opacity, 0.00001);

                image.EnsureLoaded(@"IsTransparent");
                return base.IsTransparent;
            }
        }

        /// <summary>
        /// SVG images always allow fit-to-image. Raster images allow it only when they have no real
        /// alpha.
        /// </summary>
        public bool AllowFitToImage
        {
            get
            {
                var image = Image;
                if (image.IsSvg()) return true;
                image = Image;
                return !image.HasRealAlpha();
            }
        }

        public override void Render(RenderContext context)
        {
            var gfx = context.z0uW();
            var sizingRect = SizingRect;
            var styledGraphics = gfx as ixuW.hxuD;
            var masterOverrides = context.GetOverrides(EmsJ());
            var image = masterOverrides.GetImage(Image);
            CachedImage cachedImage = null;

            using (exQj.dxQC.km68(gfx, default(PointD), double.NaN, double.NaN))
            {
                // When exporting without the keep-smooth preference, nearest-neighbour scaling
                // keeps pixel edges sharp.
                if (!PlatformServices.Preferences().KeepSmoothImages() && context.IsExporting())
                    gfx.PCys(InterpolationMode.None);

                var cornerRadius = AllowCornerRadius ? CornerRadius : 0d;
                var hasOuterShadow = r00O().gmx7(gfx.IsPreview());
                var cornerOffset = QuadRect.rWyH;

                if (!(context.z0uW().pCy5() is SvgGraphics))
                {
                    var ignoreImage = context.IsExporting() && !context.SmoothScaling();
                    if (AreCornerHandlesVisible(ignoreImage, gfx.IsPreview()))
                    {
                        var clipRect = context.SaveSize;
                        // With no clip rect, a very large area stands in as the visible region, so
                        // the cache check effectively requires the whole widget.
                        var visibleRect = clipRect ?? new QuadRect(-20000d, -20000d, 1e+06, 1e+06);
                        cachedImage = GetPreserveCornersImage(context, styledGraphics?.Style, masterOverrides, visibleRect, cornerRadius, hasOuterShadow, out cornerOffset);
                    }
                }

                // The rotation pivots about the centre of the sizing rect.
                var midpoint = sizingRect.Location + sizingRect.Size.ToPoint() / 2d;

                using (TextRectObject.PushRotation(gfx, midpoint, sizingRect.Rotation))
                {
                    var renderRect = sizingRect.RCh7() + cornerOffset;

                    using (exQj.dxQC.km68(gfx, default(PointD), Opacity, double.NaN))
                    using (exQj.dxQC.am6V(gfx, OuterShadow, sizingRect.RCh7()))
                    {
                        if (cachedImage != null)
                        {
                            var cachedBounds = cachedImage.GetBounds();
                            gfx.yCxI(cachedImage.Image, new QuadRect(renderRect.Location + cachedBounds.Location, cachedBounds.Size));
                        }
                        else if ((context.z0uW().pCy5() is SvgGraphics))
                        {
                            using (PushCornerClip(gfx, cornerRadius, hasOuterShadow, sizingRect.RCh7()))
                            {
                                if (_preserveCornersRect != QuadRect.rWyH)
                                {
                                    using (var preservedImage = RenderPreserveCorners(context, styledGraphics?.Style, masterOverrides, 0d, true, cornerOffset, sizingRect.RCh7().Size.ToRect()))
                                    {
                                        gfx.yCxI(preservedImage, renderRect);
                                    }
                                }
                                else
                                {
                                    using (exQj.dxQC.PushImageFilter(gfx, ImageFilter))
                                    {
                                        if (image.IsSvg())
                                            image.Draw(gfx, renderRect, 1d, false);
                                        else
                                            RenderImage(renderRect, context.z0uW(), context.GetOverrides(EmsJ()));
                                    }
                                }
                            }

                            if (!hasOuterShadow)
                                RenderBorder(renderRect, gfx, cornerRadius, 1d);
                        }
                        else
                        {
                            using (exQj.dxQC.PushImageFilter(gfx, ImageFilter))
                            using (PushCornerClip(gfx, cornerRadius, hasOuterShadow, renderRect))
                            {
                                if (image.IsSvg())
                                    image.Draw(gfx, renderRect, 1d, context.SmoothScaling());
                                else
                                    RenderImage(renderRect, context.z0uW(), context.GetOverrides(EmsJ()));

                                if (!hasOuterShadow)
                                    RenderBorder(renderRect, gfx, cornerRadius, 1d);
                            }
                        }
                    }
                }
            }

            base.Render(context);
        }

        public bool AreCornerHandlesVisible(bool ignoreImage, bool preview)
        {
            if (!PreserveCornersRect.aWyE()) return true;
            if (!PlatformServices.UseHighResolution()) return false;
            if (NeedsCornerClipping(preview)) return true;
            if (!ignoreImage) return false;
            return HasCustomCorners();
        }

        private CachedImage GetPreserveCornersImage(
            RenderContext context,
            IxxO.hxx0 sketchStyle,
            MasterOverrides masterOverrides,
            QuadRect? visibleRect,
            double cornerRadius,
            bool hasOuterShadow,
            out QuadRect cornerOffset)
        {
            cornerOffset = u0hj(sketchStyle, false, false);
            var image = masterOverrides.GetImage(Image);

            // Every input that affects the rendered bitmap has to be part of the key. Leaving one
            // out would return a stale image when only that property changes.
            var key = new GeometryKey();
            key.SetImageHash(image.GetHash());
            key.CornerRadius = cornerRadius;
            key.BorderWidth = BorderWidth + (sketchStyle == null ? 0d : sketchStyle.dmkc().Value);
            key.BorderFill = BorderFill;
            key.LinePattern = LinePattern;
            key.Size = Size;
            key.SetPreserveCorners(_preserveCornersRect);
            key.CornerVisibility = CornerVisibility;
            key.BorderVisibility = BorderVisibility;
            key.SetOffset(cornerOffset);
            key.SketchFactor = sketchStyle == null ? 0d : ((yxda.Cxdq<double>)sketchStyle[PName.SKETCH_FACTOR]).Value;
            key.SetColorStyle(sketchStyle == null ? default(ColorStyle) : ((yxda.Cxdq<ColorStyle>)sketchStyle[PName.COLOR_STYLE]).Value);
            key.Scale = 1d;
            key.SetVector(SmoothImageScaling && image.IsSvg());
            key.ImageFilter = ImageFilter;

            var cached = cachedImagesByGeometry[key];
            var gfx = context.z0uW();
            // A cached bitmap is reused only when its bounds, placed at the widget location,
            // contain the visible part of the widget.
            if (cached != null && CoversVisibleArea(cached, visibleRect))
                return cached;

            var localRect = Rect.Size.ToRect();
            var renderedRatio = localRect.Width / localRect.Height;
            var imageRatio = image.IsEmpty() || !image.IsSvg() ? Width / Height : image.Width / image.Height;

            // For wide widgets, or an image wider than the widget, rendering through the cache is
            // skipped unless corner handling is actually required. Returning null makes the caller
            // draw directly.
            if (renderedRatio > 1d || imageRatio > renderedRatio)
            {
                if (!AreCornerHandlesVisible(false, gfx.IsPreview()))
                    return null;
            }

            var entry = new CachedImage();
            entry.Image = RenderPreserveCorners(context, sketchStyle, masterOverrides, cornerRadius, hasOuterShadow, cornerOffset, localRect);
            entry.SetBounds(localRect);
            cachedImagesByGeometry[key] = entry;
            return entry;
        }

        private XImage RenderPreserveCorners(
            RenderContext context,
            IxxO.hxx0 sketchStyle,
            MasterOverrides masterOverrides,
            double cornerRadius,
            bool hasOuterShadow,
            QuadRect offset,
            QuadRect rect)
        {
            var image = masterOverrides.GetImage(Image);
            var scale = 1d;

            // With high resolution on, the bitmap is rendered at the zoom level but never above
            // the image's native scale and never below 1. For example, a 400-pixel-tall image in a
            // 100-tall widget at zoom 2 gives a scale of min(2, 4) = 2.
            if (PlatformServices.UseHighResolution())
            {
                var imageScale = image.GetImage() != null
                    ? Math.Min(image.Height / rect.Height, image.Width / rect.Width)
                    : 1d;
                scale = Math.Max(1d, Math.Min(context.M2Scale, imageScale));
            }

            // The bitmap size includes the sketch offset, and the drawing is translated back by
            // the offset's location so sketched borders that reach past the rect are not cut off.
            var result = PlatformServices.DebugConsole.iCx8((rect.Size + offset.Size) * scale, LineHeightOptions.Browser, out var bitmapGraphics, false, true);
            rect = new QuadRect(rect.Location, rect.Size * scale);

            var gfx = ixuW.hxuD.LWuE(bitmapGraphics, sketchStyle, true);
            if (!PlatformServices.Preferences().KeepSmoothImages() && context.IsExporting())
                gfx.PCys(InterpolationMode.None);

            gfx.BCxN(-offset.Location);

            using (exQj.dxQC.km68(gfx, default(PointD), double.NaN, double.NaN))
            {
                using (exQj.dxQC.PushImageFilter(gfx, ImageFilter))
                using (PushCornerClip(gfx, cornerRadius * scale, hasOuterShadow, rect))
                {
                    if (_preserveCornersRect == QuadRect.rWyH || IsBaseImageVector)
                    {
                        if (image.IsSvg())
                            image.Draw(gfx, rect, 1d, SmoothImageScaling);
                        else
                            RenderImage(rect, gfx, masterOverrides);
                    }
                    else
                    {
                        RenderSlices(gfx, masterOverrides);
                    }
                }

                if (!hasOuterShadow)
                    RenderBorder(rect, gfx, cornerRadius, 1d);
            }

            bitmapGraphics.Dispose();
            return result;
        }

        private void RenderImage(QuadRect rect, XGraphics gfx, MasterOverrides masterOverrides)
        {
            var image = masterOverrides.GetImage(Image);
            if (image.IsSvg())
            {
                image.Draw(gfx, rect, 1d, SmoothImageScaling);
                return;
            }

            if (image.GetImage() == null)
            {
                DrawPlaceholderIcon(rect, gfx, ImageFilter);
                return;
            }

            gfx.yCxI(image.GetImage(), rect);
        }

        private IDisposable PushCornerClip(XGraphics gfx, double cornerRadius, bool hasOuterShadow, QuadRect rect)
        {
            // No clip is applied for a zero, negative or NaN radius. The NaN case is why the
            // comparison is negated rather than written as <= 0.
            if (!(cornerRadius > 0d))
                return new Disposables.DisposableAction(() => { }, null);

            // Clip state is saved and restored only in high-resolution mode. Otherwise the
            // returned scope does nothing, and the clip stays in place after it is disposed.
            var saveState = PlatformServices.UseHighResolution();
            GraphicsState beforeClip = null;
            if (saveState)
                beforeClip = gfx.Save();

            // The clip stroke is zero under an outer shadow and 1 otherwise. The border is
            // likewise drawn only when there is no shadow.
            var geometry = new rxAc.PathData(new StrokeWidth(hasOuterShadow ? 0d : 1d), Quaratia.Platform.BoxModel.BorderBox);
            geometry.AddRoundedRectangle(rect, cornerRadius, CornerVisibility);
            gfx.UCx7(geometry, Quaratia.Platform.Drawing.CombineMode.Replace);

            if (saveState)
                return new Disposables.DisposableAction(() => gfx.kCyG(beforeClip), null);

            return new Disposables.DisposableAction(() => { }, null);
        }

        public bool CanUseImage(IxxO.hxx0 sketchStyle, bool preview = false)
        {
            if (NeedsCornerClipping(preview)) return false;
            if (OuterShadow.On) return false;
            if (IsBaseImageVector) return false;

            return !StyleUtil.IsSketched(sketchStyle);
        }

        public bool NeedsCornerClipping(bool preview)
        {
            if (!MathUtil.NearlyZero(CornerRadius, 0.00001)) return true;
            if (!PreserveCornersRect.aWyE()) return true;
            if (!r00O().gmx7(preview)) return true;

            return ImageFilter.On;
        }

        private bool RerenderForCrop
        {
            get
            {
                // A crop must be rendered again for any rotation that is not a multiple of 90
                // degrees, and for vector or special images. Simple rotations and plain crops of
                // rasters are handled directly on the pixels.
                if (Rotation % 90 != 0) return true;
                if (PreserveCornersEnabled) return true;
                if (IsVectorImageIcon) return true;
                if (IsBaseImageVector) return true;
                if (IsSvg) return true;

                return PlatformServices.UseHighResolution();
            }
        }

        public ImageBox CopyImageForCrop(QuadRect cropRect = default)
        {
            // The copy drops its fit, preserve corners, radius and border, because these are
            // already baked into the new image.
            var ret = (ImageBox) Copy(Vmsi());
            ret.FitToImage = false;
            ret.PreserveCornersRect = QuadRect.rWyH;
            ret.CornerRadius = 0;
            ret.BorderWidth = 0;
            if (RerenderForCrop)
            {
                // When nothing is cropped and the rotation is a multiple of 90 degrees, the source
                // format is kept. Otherwise the result is stored as a new image.
                var isUncropped = Rotation % 90 == 0 && cropRect.aWyE();

                ret.SetRotation(0, Rotation);
                var boundingRect = BoundingRect;
                ret.j0hZ(boundingRect, true);

                SizeD outputSize;
                if (IsVectorImageIcon)
                {
                    outputSize = boundingRect.Size;
                }
                else
                {
                    // The output keeps the source's pixel density. For a 400-pixel image shown 200
                    // wide, scaleX is 2, so a 300-wide bounding box renders at 600 pixels.
                    var scaleX = Image.Width / Rect.Width;
                    var scaleY = Image.Height / Rect.Height;
                    outputSize = new SizeD(scaleX * BoundingRect.Size.Width, scaleY * BoundingRect.Size.Height);
                }

                // Filters are neutralised while rendering so the copy holds unfiltered pixels. The
                // previous filter comes back when the scope is disposed.
                using (UsingFilterOverride(DefaultImageFilter))
                using (var image = y0hA(boundingRect, null, cropRect, double.NaN, outputSize, false))
                {
                    ret.Image = isUncropped
                        ? lvt.gvv.FromBitmapInFormat(image, DisplayImage?.GetFormat() ?? AxImageFormat.Png)
                        : lvt.gvv.LvCe(image, string.Empty, -1, true);
                }
            }
            else if (Rotation != 0)
            {
                using (var rotatedImage = PlatformServices.DebugConsole.Rotate(Image, Rotation))
                {
                    if (cropRect.aWyE())
                    {
                        ret.Image = lvt.gvv.FromBitmapInFormat(rotatedImage, DisplayImage?.GetFormat() ?? AxImageFormat.Png);
                    }
                    else
                    {
                        using (var croppedImage = PlatformServices.DebugConsole.Crop(rotatedImage, cropRect - BoundingRect.Location))
                        {
                            ret.Image = lvt.gvv.LvCe(croppedImage, string.Empty, -1, true);
                        }
                    }
                }
                ret.SetRotation(0, Rotation);
                var boundingRect = BoundingRect;
                ret.j0hZ(boundingRect, true);
            }
            else if (cropRect.aWyE())
            {
                ret.Image = Image;
            }
            else
            {
                //rect for cropping the image
                var scaledCropRect = cropRect - BoundingRect.Location;
                //scale the rect
                var scaleX = Image.Width / Rect.Width;
                var scaleY = Image.Height / Rect.Height;
                scaledCropRect = new QuadRect(scaledCropRect.X * scaleX, scaledCropRect.Y * scaleY, scaledCropRect.Width * scaleX, scaledCropRect.Height * scaleY);

                using (var croppedImage = PlatformServices.DebugConsole.Crop(Image, scaledCropRect))
                {
                    ret.Image = lvt.gvv.LvCe(croppedImage, string.Empty, -1, true);
                }
            }

            // Per-state images are regenerated for the copy after its normal image is set.
            foreach (var state in InteractionStyleStates)
            {
                ApplyImageStateToFormat(state, ret);
            }

            return ret;
        }

        public static ImageBox CopyShapeToImage(object source, bool asVector, double scale)
        {
            var placedObject = (PlacedObject)source;
            var imageBox = new ImageBox(((pxsC.gxsT)source).Vmsi());
            var styleName = asVector ? @"Vector Snapshot" : @"Bitmap Snapshot";

            var style = CreateImageStyle(
                Xxsz.fxsm.kmWw(Xxsz.fxsm.CmW0(placedObject.r00O()), imageBox.Capabilities),
                styleName,
                imageBox,
                false);
            imageBox.MyStyle = style;
            // Content-box sources are one unit smaller than their border box, so one unit is added
            // to keep the snapshot's size.
            imageBox.j0hZ(placedObject.Rect + (placedObject.BoxModel == Quaratia.Platform.BoxModel.Pre7 ? SizeD.One : SizeD.Zero), true);

            var hasText = !string.IsNullOrEmpty(placedObject.Text);
            if (asVector)
            {
                imageBox.Image = RenderSvgImage(new[] { (TextRectObject)source }, IxStyleState.Normal, out _);
            }
            else
            {
                using (var bitmap = ((TextRectObject)source).RenderToBitmap(hasText, scale))
                {
                    imageBox.Image = lvt.gvv.LvCe(bitmap, string.Empty, -1, true);
                }
            }

            foreach (var state in InteractionStyleStates)
            {
                ApplyInteractionStateImage(state, imageBox, source, asVector, hasText, scale);
            }

            imageBox.AttributedString = placedObject.AttributedString.Ov43();
            imageBox.Name = placedObject.Name;
            imageBox.ToolTip = placedObject.ToolTip;
            // The source's notes are not set on the image here: build C keeps notes on the
            // diagram by owner id, and the callers (PM6.RMZ, sQP.HQ4) move them to the image with
            // undoable HJi.qJy edits.
            imageBox.SetOwner(((pxsC.gxsT)source).Vmsi());

            return imageBox;
        }

        /// <summary>
        /// Gives the snapshot the look of its source in one interaction state, the way
        /// CombineToImageBox builds its state styles: only a state the source has a style for
        /// gets a state style here, holding the source drawn in that state.
        /// </summary>
        private static void ApplyInteractionStateImage(IxStyleState state, ImageBox imageBox, object source, bool asVector, bool hasText, double scale)
        {
            var placedObject = (PlacedObject)source;
            if (placedObject.W00C()[state] == null)
                return;

            var styleName = asVector ? @"Vector Snapshot" : @"Bitmap Snapshot";
            var stateStyle = CreateImageStyle(new List<dxd7.PropertyValue>(), styleName, imageBox, false);
            imageBox.W00C()[state] = stateStyle;

            if (asVector)
            {
                stateStyle.Image = RenderSvgImage(new[] { placedObject }, state, out _);
                return;
            }

            using (placedObject.O0MG(state, placedObject.CurrentAdaptiveView))
            using (var bitmap = ((TextRectObject)source).RenderToBitmap(hasText, scale))
            {
                stateStyle.Image = lvt.gvv.LvCe(bitmap, string.Empty, -1, true);
            }
        }

        public static ImageBox CombineToImageBox(object diagram, List<PlacedObject> selectedObjects, object objectsToRender, bool asVector, out List<MelsaVanLib.Edits.CommandEditBase> edits)
        {
            var connectors = ((pJE.tJh)diagram).DiagramObjects.OfType<Connector>().ToList();
            var img = new ImageBox(((pxsC.gxsT)diagram).Vmsi());
            var styleName = asVector ? @"Vector Diagram Snapshot" : @"Bitmap Diagram Snapshot";

            var statesToCopy = new List<IxStyleState>();
            var remainingStates = new List<IxStyleState>(InteractionStyleStates);
            edits = new List<MelsaVanLib.Edits.CommandEditBase>();
            var detachedStartConnectors = new List<Connector>();
            var detachedEndConnectors = new List<Connector>();

            var objCapabilities = Capabilities.None;
            var allCollected = false;

            foreach (var obj in selectedObjects)
            {
                if (!allCollected)
                {
                    objCapabilities |= obj.Capabilities;
                    var stateStyles = obj.W00C();
                    // States are collected only until the selection covers every capability and
                    // every interaction state. After that, only connections are still processed.
                    var newStyles = remainingStates.Where(state => stateStyles[state] != null).ToList();
                    statesToCopy.AddRange(newStyles);
                    remainingStates.RemoveAll(state => newStyles.Contains(state));

                    if ((objCapabilities & img.Capabilities) == img.Capabilities && !remainingStates.Any())
                    {
                        allCollected = true;
                    }
                }

                // The object's notes move to the image (build C's a0vQ and HJi.qJy, as PM6.RMZ
                // does for a shape turned into an image).
                foreach (var connection in obj.a0vQ())
                {
                    edits.Add(new HJi.qJy(connection, ((pJE.tJh)diagram).BaseDiagram, img));
                }

                foreach (var conn in connectors)
                {
                    if (conn.StartObj == obj || conn.EndObj == obj)
                    {
                        var connectorEdit = new ConnEdit(conn, false);

                        if (conn.StartObj == obj)
                            detachedStartConnectors.Add(conn);

                        if (conn.EndObj == obj)
                            detachedEndConnectors.Add(conn);

                        edits.Add(connectorEdit);
                    }
                }
            }

            // Connectors with both ends on selected objects are drawn into the snapshot. All
            // touching connectors are detached at the end, after rendering, so the rendering still
            // sees them attached.
            var attachedConnectors = connectors.Where(
                conn => detachedStartConnectors.Contains(conn)
                    && detachedEndConnectors.Contains(conn)).ToList();
            var objsWithConns = new List<PlacedObject>((IEnumerable<PlacedObject>)objectsToRender);
            objsWithConns.AddRange(attachedConnectors);

            var state = HxxX.lxxp.Create(new List<dxd7.PropertyValue>(), styleName, img.Vmsi(), img.Capabilities);

            QuadRect bounds;
            if (asVector)
            {
                state.Image = RenderSvgImage(objsWithConns, IxStyleState.Normal, out bounds);
            }
            else
            {
                bounds = objsWithConns.Aggregate(QuadRect.BWy2, (boundingRect, obj) => exQj.dxQC.Em6r(boundingRect, obj.BoundingRect, true));
                using (var bitmap = RenderBitmap(bounds, objsWithConns, IxStyleState.Normal))
                {
                    state.Image = lvt.gvv.LvCe(bitmap, string.Empty, -1, true);
                }
            }
            img.MyStyle = state;
            img.j0hZ(bounds, true);

            foreach (var ixState in statesToCopy)
            {
                var ixStateStyles = HxxX.lxxp.Create(new List<dxd7.PropertyValue>(), styleName, img.Vmsi(), img.Capabilities);
                ixStateStyles.BaseStyle = ((pxsC.gxsT)diagram).uCEn().StyleSheet.mm1i(@"image", false);

                // The state style is attached before its image is set and is filled in through the
                // reference afterwards.
                img.W00C()[ixState] = ixStateStyles;

                if (asVector)
                {
                    ixStateStyles.Image = RenderSvgImage(objsWithConns, ixState, out _);
                }
                else
                {
                    using (var bitmap = RenderBitmap(bounds, objsWithConns, ixState))
                    {
                        ixStateStyles.Image = lvt.gvv.LvCe(bitmap, string.Empty, -1, true);
                    }
                }
            }

            foreach (var startconn in detachedStartConnectors)
            {
                startconn.StartObj = null;
            }

            foreach (var endconn in detachedEndConnectors)
            {
                endconn.EndObj = null;
            }

            return img;
        }

        private static ImageProxy RenderSvgImage(IEnumerable<PlacedObject> objects, IxStyleState state, out QuadRect bounds)
        {
            string svgxmlString = RenderToSvgString(objects, SvgContext(), false, state, out bounds);

            // The stream is left open because the image proxy is given it.
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            sw.AutoFlush = true;
            sw.Write(svgxmlString.TrimEnd('\n'));
            XmlReader svgreader;
            StreamUtil.ReadXmlStream(ms, out svgreader);
            return new ImageProxy(ms, @"image/svg+xml", null, true);
        }

        private static XImage RenderBitmap(QuadRect bounds, List<PlacedObject> objects, IxStyleState state)
        {
            var result = PlatformServices.DebugConsole.iCx8(bounds.Size, LineHeightOptions.Browser, out var gfx, true, true);
            var renderContext = new RenderContext(ixuW.hxuD.LWuE(gfx, null, true), false, false, null);
            renderContext.SetExporting(true);
            // On Mac the rich text is rendered at twice the scale.
            var textScale = PlatformServices.OperatingSystem != OS.Mac ? 1 : 2;

            using (exQj.dxQC.km68(gfx, -bounds.Location, double.NaN, double.NaN))
            {
                foreach (var obj in objects)
                {
                    using (obj.O0MG(state, obj.CurrentAdaptiveView))
                    {
                        obj.Render(renderContext);

                        if (obj is TextRectObject tro && global::MelsaVan.StringExtensions.IsNotEmpty(tro.Text))
                        {
                            PointD origin = tro.Location;
                            var gs = gfx.Save();
                            gfx.BCxN(origin.X, origin.Y);
                            gfx.LCxJ(textScale, textScale);
                            tro.RichTextPanel.DrawText(new RenderContext(ixuW.hxuD.LWuE(gfx, null, true), false, false, null));
                            gfx.kCyG(gs);
                        }
                    }
                }
            }

            gfx.Dispose();
            return result;
        }

        public static string RenderToSvgString(
            IEnumerable<PlacedObject> objects,
            object renderContext,
            bool compact,
            IxStyleState state,
            out QuadRect bounds)
        {
            // In compact mode the bounds always include the origin. Otherwise they start from the
            // first object's bounds.
            bounds = compact ? QuadRect.rWyH : QuadRect.BWy2;

            foreach (var obj in objects)
            {
                using (obj.O0MG(state, obj.CurrentAdaptiveView))
                {
                    RenderObjectToSvg(obj, renderContext);
                    bounds = compact || !bounds.LWyC()
                        ? exQj.dxQC.Em6r(bounds, obj.BoundingRect, true)
                        : obj.BoundingRect;
                }
            }

            var svgGraphics = ((RenderContext)renderContext).z0uW() as SvgGraphics;
            svgGraphics.dWOA((ShapeRect)bounds);
            return svgGraphics.GetDocument().ToString();
        }

        public static void RenderObjectToSvg(object obj, object renderContext)
        {
            var svgGraphics = ((RenderContext)renderContext).z0uW() as SvgGraphics;
            if (obj is Layer layer)
            {
                // Empty layers produce no SVG group.
                if (!layer.CurrentPlacedObjects.Any())
                    return;

                svgGraphics.PushGroup();
                foreach (var aPlacedObject in layer.CurrentPlacedObjects)
                {
                    RenderObjectToSvg(aPlacedObject, renderContext);
                }

                svgGraphics.PopGroup(null);
                return;
            }

            ((PlacedObject)obj).S0M2((RenderContext)renderContext, true);
        }

        public static RenderContext SvgContext()
        {
            var renderContext = new RenderContext(new SvgGraphics(LineHeightOptions.Browser), true, true, null);
            renderContext.O0u7(false);
            renderContext.MaskRepeaters = false;
            renderContext.MaskHyperlinks = false;
            renderContext.MaskImageMaps = false;
            renderContext.MaskDynamicPanels = false;
            renderContext.MaskHiddenObjects = false;
            return renderContext;
        }

        protected override void OnParentAdaptiveViewsChanged(EventArgs e)
        {
            InvalidateSrcRectsDestRects();
            base.OnParentAdaptiveViewsChanged(e);
        }

        protected override void _OnStateAdaptiveViewsChanged(EventArgs e)
        {
            InvalidateSrcRectsDestRects();
            base._OnStateAdaptiveViewsChanged(e);
        }

        protected override void OnLoadComplete()
        {
            // Files older than the border reset load with no image border.
            if (LmsG() < FileVersion.ImageBorderReset)
            {
                MyStyle.JmWf(PName.BORDER_WIDTH, 0d);
            }

            base.OnLoadComplete();
        }
    }
}
