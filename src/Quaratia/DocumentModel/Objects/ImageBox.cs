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
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class ImageBox : TextRectObject
    {
        private static readonly IxEventType[] SupportedIxEventTypesValue = new[]
        {
            IxEventType.OnClick,
            IxEventType.OnDoubleClick,
            IxEventType.OnContextMenu,
            IxEventType.OnMouseDown,
            IxEventType.OnMouseUp,
            IxEventType.OnMouseMove,
            IxEventType.OnMouseOver,
            IxEventType.OnMouseOut,
            IxEventType.OnMouseHover,
            IxEventType.OnLongClick,
            IxEventType.OnKeyDown,
            IxEventType.OnKeyUp,
            IxEventType.OnMove,
            IxEventType.OnRotate,
            IxEventType.OnResize,
            IxEventType.OnShow,
            IxEventType.OnHide,
            IxEventType.OnFocus,
            IxEventType.OnLostFocus,
            IxEventType.OnSelectedChange,
            IxEventType.OnSelect,
            IxEventType.OnUnselect,
            IxEventType.OnErrorSet,
            IxEventType.OnErrorRemoved,
            IxEventType.OnLoad
        };

        private static readonly IxEventType[] PrimaryInteractionEventTypesValue = new[] { IxEventType.OnClick, IxEventType.OnMouseOver, IxEventType.OnMouseOut };

        /// <summary>
        /// This shared cache holds at most five rendered preserve-corners images, keyed by
        /// everything that changes the pixels. Its eviction callback disposes the evicted bitmap,
        /// so a caller must not keep one after it could be evicted.
        /// </summary>
        private static readonly Rln.bl0<GeometryKey, CachedImage> cachedImagesByGeometry =
            new Rln.bl0<GeometryKey, CachedImage>(5, (key, entry) => entry.Image.Dispose(), false);

        private static readonly ImageFilter DefaultImageFilter = new ImageFilter();

        private static readonly List<IxStyleState> InteractionStyleStates = new List<IxStyleState>
        {
            IxStyleState.MouseOver,
            IxStyleState.MouseDown,
            IxStyleState.Selected,
            IxStyleState.Disabled
        };

        private QuadRect _preserveCornersRect;
        private bool _fitToImage;

        public override IEnumerable<IxEventType> SupportedIxEventTypes => SupportedIxEventTypesValue;

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => PrimaryInteractionEventTypesValue;

        public override MovementFreedom SizingFreedoms
        {
            get
            {
                if (FitToImage)
                {
                    return MovementFreedom.AllAutoFit;
                }

                return MovementFreedom.All;
            }
        }

        public ImageBox(gzw.qzn lc) : this(lc, Guid.NewGuid())
        {
        }

        public ImageBox(gzw.qzn lc, Guid guid) : base(lc, guid)
        {
            _preserveCornersRect = QuadRect.rWyH;
            SrcRects = new List<QuadRect>();
            DestRects = new List<QuadRect>();
        }

        /// <summary>
        /// Value that identifies the type of this object.
        /// </summary>
        public override string TypeName => @"image";

        public override string FriendlyTypeName => IsSvg ? Localizer.Translate(@"SVG image") : base.FriendlyTypeName;

        public override Capabilities Capabilities => Capabilities.AllFont |
                           Capabilities.AllHorizontalAlign |
                           Capabilities.AllVerticalAlign |
                           Capabilities.StyleName |
                           Capabilities.LinePattern |
                           Capabilities.AllBorders |
                           Capabilities.Pin |
                           Capabilities.FixedWidth |
                           Capabilities.FixedHeight |
                           Capabilities.AllStates |
                           Capabilities.Image |
                           Capabilities.Links |
                           Capabilities.Rotation |
                           Capabilities.Opacity |
                           Capabilities.CornerRadius |
                           Capabilities.Visible |
                           Capabilities.OuterShadow |
                           Capabilities.TextShadow |
                           Capabilities.CornerVisibility |
                           Capabilities.ImageFilter |
                           Capabilities.CharacterSpacing |
                           Capabilities.TextBaseline |
                           Capabilities.LetterCase |
                           Capabilities.Strikethrough;

        public override bool CanBeSelected => ImagesEnabled();

        protected override bool AllowAdaptive => ImagesEnabled();

        protected override bool AllowAdaptiveLocation => ImagesEnabled();

        public override bool ShouldAdapt() => ImagesEnabled();

        public override bool AllowCornerRadius
        {
            get
            {
                if (!base.AllowCornerRadius) return false;
                if (IsSvg) return false;

                return true;
            }
        }

        public bool PreserveCornersEnabled => !IsSvg && PreserveCornersRect != QuadRect.rWyH;

        public bool CanPreserveCorners => !IsSvg;

        public QuadRect PreserveCornersRect
        {
            get { return _preserveCornersRect; }
            set
            {
                if (_preserveCornersRect == value) return;
                _preserveCornersRect = value;
                InvalidateSrcRectsDestRects();
                k0hw(false, null);
            }
        }

        public bool FitToImage
        {
            // Fit-to-image reports true only in the normal interaction state. Other states keep
            // the size that was set.
            get => _fitToImage && global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(styleState.Value);
            set
            {
                if (_fitToImage == value) return;
                _fitToImage = value;
                updateSize();
            }
        }

        private void updateSize()
        {
            if (FitToImage)
            {
                var image = Image;
                if (image.HasStream())
                    j0hZ(new QuadRect(new PointD(X, Y), image.Size), true);
            }
        }

        public override bool IsTransparent
        {
            get
            {
                var image = Image;
                // A widget with an image, or with a vector image, is transparent only when its
                // opacity is essentially zero. Otherwise the fill decides.
                if (!image.IsEmpty() || image.IsSvgOrPlaceholder())
                    return MathUtil.NearlyZero(Opacity, 0.00001);

                image.EnsureLoaded(@"IsTransparent");
                return base.IsTransparent;
            }
        }

        public bool IsSvg
        {
            get
            {
                var image = Image;
                return image.IsSvg();
            }
        }

        public bool IsBaseImageVector
        {
            get
            {
                var image = Image;
                return image.IsSvgOrPlaceholder();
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

        public bool HasCustomCorners()
        {
            return false;
        }

        public XImage DisplayImage
        {
            get
            {
                var image = Image;
                return image.GetImage();
            }
        }

        public override ImageProxy Image
        {
            get { return r00O().Image; }
            set
            {
                I0MJ(PName.IMAGE, value, false, true);
            }
        }

        public ImageFilter ImageFilter
        {
            get => ((yxda.Cxdq<ImageFilter>)r00O()[PName.IMAGE_FILTER]).Value;
            set
            {
                r00O().SetProp(PName.IMAGE_FILTER, value);
            }
        }

        protected override void PropChangedInternal(uv8.Tvu<PName> changedProperties, bool notify = true)
        {
            // An empty change set is treated as a full change, so size and slices are refreshed as
            // well.
            if (changedProperties.FvP9(PName.IMAGE) || changedProperties.IsEmpty())
            {
                updateSize();
                InvalidateSrcRectsDestRects();
            }

            base.PropChangedInternal(changedProperties, notify);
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
                    gfx.SetInterpolationMode(InterpolationMode.None);

                var cornerRadius = AllowCornerRadius ? CornerRadius : 0d;
                var hasOuterShadow = r00O().HasOuterShadow(gfx.IsPreview());
                var cornerOffset = QuadRect.rWyH;

                if (!(context.z0uW().pCy5() is SvgGraphics))
                {
                    var ignoreImage = context.IsExporting() && !context.SmoothScaling();
                    if (AreCornerHandlesVisible(ignoreImage, gfx.IsPreview()))
                    {
                        var clipRect = context.GetClipRect();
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
                                    using (RenderUtil.PushImageFilter(gfx, ImageFilter))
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
                            using (RenderUtil.PushImageFilter(gfx, ImageFilter))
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
            cornerOffset = GetSketchOffset(sketchStyle, false, false);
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
            key.SetVector(SmoothImageScaling && image.IsSvgOrPlaceholder());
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
                scale = Math.Max(1d, Math.Min(context.GetZoom(), imageScale));
            }

            // The bitmap size includes the sketch offset, and the drawing is translated back by
            // the offset's location so sketched borders that reach past the rect are not cut off.
            var result = PlatformServices.DebugConsole.iCx8((rect.Size + offset.Size) * scale, LineHeightOptions.Browser, out var bitmapGraphics, false, true);
            rect = new QuadRect(rect.Location, rect.Size * scale);

            var gfx = ixuW.hxuD.LWuE(bitmapGraphics, sketchStyle, true);
            if (!PlatformServices.Preferences().KeepSmoothImages() && context.IsExporting())
                gfx.SetInterpolationMode(InterpolationMode.None);

            gfx.BCxN(-offset.Location);

            using (exQj.dxQC.km68(gfx, default(PointD), double.NaN, double.NaN))
            {
                using (RenderUtil.PushImageFilter(gfx, ImageFilter))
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
                return new RUk.lUN(() => { }, null);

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
                return new RUk.lUN(() => gfx.kCyG(beforeClip), null);

            return new RUk.lUN(() => { }, null);
        }

        private void RenderSlices(XGraphics gfx, MasterOverrides masterOverrides)
        {
            // The nine-slice lists are rebuilt lazily on first use. The loop below indexes all
            // nine entries, so it relies on that rebuild having filled them.
            if (!DestRects.Any())
                InvalidateSrcRectsDestRects();

            // When there is no display image, a placeholder bitmap at the widget size is sliced
            // instead. It is created here, so it is disposed at the end.
            var source = IsVectorImageIcon
                ? CreatePlaceholderImage()
                : masterOverrides.GetImage(Image).GetImage();

            for (var index = 0; index < 9; index++)
            {
                var destRect = DestRects[index];
                if (!destRect.IsEmpty(false))
                    gfx.yCxI(source, destRect, SrcRects[index], (double[][])null);
            }

            if (IsVectorImageIcon)
                source.Dispose();
        }

        private void RenderBorder(QuadRect rect, XGraphics gfx, double cornerRadius, double scale = 1d)
        {
            var borderWidth = BorderWidth * scale;
            var pen = w0hz(rect, null);
            pen.MiterLimit = 4d;
            // The border path is inset by half the stroke so the stroke's outer edge follows the
            // corner radius. The radius is kept from going below zero.
            var radius = Math.Max(0d, cornerRadius * scale - borderWidth * 0.5);
            gfx.tCyd(pen, rxAc.PathData.FromRoundedCorners(rect, radius, new StrokeWidth(borderWidth), BoxModel, CornerVisibility));
        }

        private bool CoversVisibleArea(CachedImage cachedImage, QuadRect? visibleRect)
        {
            var requiredRect = visibleRect.HasValue ? visibleRect.Value.Intersection(Rect) : Rect;
            var availableRect = cachedImage.GetBounds() + Location;
            return availableRect.Contains(requiredRect);
        }

        private XImage CreatePlaceholderImage()
        {
            var rect = Rect.Size.ToRect();
            var result = PlatformServices.DebugConsole.iCx8(rect.Size, LineHeightOptions.Browser, out var gfx, false, true);
            DrawPlaceholderIcon(rect, gfx, ImageFilter);
            gfx.Dispose();
            return result;
        }

        public XImage CreatePlaceholderImage(SizeD size)
        {
            var rect = size.ToRect();
            var result = PlatformServices.DebugConsole.iCx8(rect.Size, LineHeightOptions.Browser, out var gfx, false, true);
            DrawPlaceholderIcon(rect, gfx, ImageFilter);
            gfx.Dispose();
            return result;
        }

        /// <summary>
        /// Draws the placeholder icon: a grey frame, a white canvas, a grey sun and blue mountains.
        /// </summary>
        private static void DrawPlaceholderIcon(QuadRect rect, XGraphics gfx, ImageFilter filter)
        {
            var frameWidth = MathUtil.Round(Math.Min(0.07 * rect.Height, 0.07 * rect.Width), 0, MidpointRounding.AwayFromZero);
            var bottomFrameWidth = frameWidth;
            var applyFilter = !filter.Im6a();
            var greyBrush = bxAi.MxAy.im7R(nxAg.NxAU.Um7F(204, 204, 204), filter, !applyFilter);

            var geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            geometry.AddRectangle(rect);
            gfx.gCy3(greyBrush, geometry);

            var canvasRect = new QuadRect(rect.Location + new PointD(frameWidth, frameWidth), rect.Size - new SizeD(2d * frameWidth, bottomFrameWidth + frameWidth));
            var canvas = canvasRect.MWMV(0);

            geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            geometry.AddRectangle(canvas);
            gfx.gCy3(bxAi.MxAy.im7R(nxAg.NxAU.Um7F(255, 255, 255), filter, !applyFilter), geometry);

            var sunSize = Math.Min(0.15 * rect.Height, 0.15 * rect.Width);
            var sunRect = new QuadRect(rect.Location + new PointD(0.52 * rect.Width, 0.15 * rect.Height), new SizeD(sunSize, sunSize));

            geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            geometry.AddEllipse(sunRect);
            gfx.gCy3(greyBrush, geometry);

            var margin = MathUtil.Round(Math.Min(0.05 * rect.Height, 0.05 * rect.Width), 0, MidpointRounding.AwayFromZero);
            canvasRect = canvas.tWM5(new SizeD(-margin, -margin), Position.Center);
            canvas = canvasRect.MWMV(0);
            var heightFactor = Math.Min(1d, rect.Height / rect.Width);

            geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            geometry.AddLines(new[]
            {
                canvas[Position.BottomLeft],
                canvas[Position.BottomLeft] + new PointD(0d, -0.55 * canvas.Height),
                canvas[Position.BottomLeft] + new PointD(0.25 * canvas.Width, -0.8 * canvas.Height),
                canvas[Position.BottomLeft] + new PointD(0.6 * canvas.Width, -0.6 * canvas.Height * heightFactor),
                canvas[Position.BottomLeft] + new PointD(0.8 * canvas.Width, -0.65 * canvas.Height),
                canvas[Position.BottomRight] + new PointD(0d, -0.6 * canvas.Height * heightFactor),
                canvas[Position.BottomRight] + new PointD(0d, 0d),
                canvas[Position.BottomLeft]
            }, 0d);
            gfx.gCy3(bxAi.MxAy.im7R(nxAg.NxAU.Um7F(22, 155, 213), filter, !applyFilter), geometry);
        }

        public bool IsVectorImageIcon => DisplayImage == null;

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
            if (!r00O().HasOuterShadow(preview)) return true;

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
                        ? ImageProxyFactory.FromImageWithFormat(image, DisplayImage?.GetFormat() ?? AxImageFormat.Png)
                        : lvt.gvv.LvCe(image, string.Empty, -1, true);
                }
            }
            else if (Rotation != 0)
            {
                using (var rotatedImage = PlatformServices.Imaging().Rotate(Image, Rotation))
                {
                    if (cropRect.aWyE())
                    {
                        ret.Image = ImageProxyFactory.FromImageWithFormat(rotatedImage, DisplayImage?.GetFormat() ?? AxImageFormat.Png);
                    }
                    else
                    {
                        using (var croppedImage = PlatformServices.Imaging().Crop(rotatedImage, cropRect - BoundingRect.Location))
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

                using (var croppedImage = PlatformServices.Imaging().Crop(Image.GetImage(), scaledCropRect))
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

        private IDisposable UsingFilterOverride(ImageFilter filter)
        {
            var previousFilterOverride = ImageFilter;
            ImageFilter = filter;

            return new RUk.lUN(() => ImageFilter = previousFilterOverride, null);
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
            imageBox.SetNotes(placedObject.GetNotes());
            imageBox.SetOwner(((DocumentObject)source).GetOwner());

            return imageBox;
        }

        public static HxxX.lxxp CreateImageStyle(IEnumerable<dxd7.PropertyValue> states, object styleName, object owner, bool removeBorder = false)
        {
            var style = HxxX.lxxp.Create(states, styleName, ((pxsC.gxsT)owner).Vmsi(), ((PlacedObject)owner).Capabilities);
            if (removeBorder)
            {
                style.JmWf(PName.BORDER_WIDTH, 0d);
                style.JmWf(PName.CORNER_RADIUS, 0d);
            }
            else
            {
                style.BaseStyle = ((pxsC.gxsT)owner).uCEn().StyleSheet.mm1i(@"image", false);
                style[PName.BORDER_WIDTH] = null;
                style[PName.CORNER_RADIUS] = null;
            }

            return style;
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

                foreach (var connection in obj.GetConnections())
                {
                    edits.Add(new ConnectionEdit(connection, ((pJE.tJh)diagram).BaseDiagram, img));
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
            svgGraphics.SetViewBox((ShapeRect)bounds);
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

        private List<QuadRect> SrcRects { get; }

        private List<QuadRect> DestRects { get; }

        /// <summary>
        /// Builds the nine source and destination rectangles for preserve-corners drawing, indexed
        /// row by row from 0 at top left to 8 at bottom right. Nothing is rebuilt when preserve
        /// corners is off or there is no display image, so the lists keep their previous contents
        /// in those cases.
        /// </summary>
        private void InvalidateSrcRectsDestRects()
        {
            // Preserve Corners
            // There are 9 SrcRect regions and 9 DstRect regions, as if the image was split like a tic tac toe game
            // Index values
            // 0 1 2
            // 3 4 5
            // 6 7 8

            if (_preserveCornersRect == QuadRect.rWyH)
                return;

            if (DisplayImage == null)
                return;

            QuadRect bounds = Rect;
            bounds = new QuadRect(0, 0, bounds.Width, bounds.Height);

            SrcRects.Clear();
            DestRects.Clear();

            var imageSize = DisplayImage.Size;

            var topLeft = default(QuadRect);
            var middle = default(QuadRect);
            var bottomRight = default(QuadRect);

            topLeft.X = 0;
            topLeft.Y = 0;
            // The preserve-corners rect holds fractions of the image size. For a 200x100 image
            // with X = 0.1, the top-left slice is 20 pixels wide, rounded half away from zero and
            // never negative.
            topLeft.Width = MathUtil.Round(Math.Max(imageSize.Width * _preserveCornersRect.X, 0), 0, MidpointRounding.AwayFromZero);
            topLeft.Height = MathUtil.Round(Math.Max(imageSize.Height * _preserveCornersRect.Y, 0), 0, MidpointRounding.AwayFromZero);

            // The right and bottom edges are capped at one pixel past the image size before
            // rounding. The width and height taken from them are then clamped at zero.
            bottomRight.X = MathUtil.Round(Math.Min(imageSize.Width * _preserveCornersRect.Right, imageSize.Width + 1), 0, MidpointRounding.AwayFromZero);
            bottomRight.Y = MathUtil.Round(Math.Min(imageSize.Height * _preserveCornersRect.Bottom, imageSize.Height + 1), 0, MidpointRounding.AwayFromZero);
            bottomRight.Width = Math.Max(imageSize.Width - bottomRight.X, 0);
            bottomRight.Height = Math.Max(imageSize.Height - bottomRight.Y, 0);

            middle.X = topLeft.Right;
            middle.Y = topLeft.Bottom;
            middle.Width = Math.Max(bottomRight.X - topLeft.Right, 0);
            middle.Height = Math.Max(bottomRight.Y - topLeft.Bottom, 0);

            // The corners fit when the image minus its stretchable middle is no larger than the
            // widget. For a 200-wide image with a 100-wide middle, the corners need 100, so the
            // widget must be at least 100 wide.
            var fitsWidth = imageSize.Width - middle.Width <= bounds.Width;
            var fitsHeight = imageSize.Height - middle.Height <= bounds.Height;

            // Top left
            var src = new QuadRect(topLeft.Location, topLeft.Size);
            var tl = new QuadRect { X = bounds.X, Y = bounds.Y };
            if (!fitsWidth)
            {
                // When the corners do not fit, each side gives up half of the excess width. For
                // corners of 40 and 40 in a 60-wide widget, the overlap is 10, so each corner
                // keeps 30.
                var overlap = (topLeft.Width + bottomRight.Width - bounds.Width) / 2;
                // When the opposite corner is narrower than the shared overlap, the excess over
                // that corner is added again to this side.
                if (overlap > bottomRight.Width)
                {
                    overlap += (overlap - bottomRight.Width);
                }

                src.Width = topLeft.Width - overlap;
            }

            tl.Width = Math.Max(src.Width, 0);
            if (!fitsHeight)
            {
                var overlap = (topLeft.Height + bottomRight.Height - bounds.Height) / 2;
                if (overlap > bottomRight.Height)
                {
                    overlap += (overlap - bottomRight.Height);
                }

                src.Height = topLeft.Height - overlap;
            }

            tl.Height = Math.Max(src.Height, 0);
            SrcRects.Add(src);
            DestRects.Add(tl);

            // Top
            var top = new QuadRect { X = tl.Right, Y = bounds.Y, Height = tl.Height };
            if (fitsWidth)
            {
                src = new QuadRect(middle.X, topLeft.Y, middle.Width, tl.Height);
                top.Width = Math.Max(bounds.Width - (topLeft.Width + bottomRight.Width), 0);
                // When there is no right corner, one extra pixel is added to the stretched top.
                // The left edge does the same with its height further down.
                if (bottomRight.Width == 0)
                {
                    top.Width += 1;
                }

                SrcRects.Add(src);
                DestRects.Add(top);
            }
            else
            {
                // Slices skipped because the corners overlap still add a zero entry, so every list
                // always has nine items and the indices stay aligned.
                SrcRects.Add(QuadRect.rWyH);
                DestRects.Add(QuadRect.rWyH);
            }

            // Top right
            src = new QuadRect(bottomRight.X, topLeft.Y, bottomRight.Width, tl.Height);
            var tr = new QuadRect { X = top.Right, Y = bounds.Y, Height = tl.Height };
            if (!fitsWidth)
            {
                var overlap = (topLeft.Width + bottomRight.Width - bounds.Width) / 2;
                if (overlap > topLeft.Width)
                {
                    overlap += (overlap - topLeft.Width);
                }

                // The right corner keeps one more source pixel than its share of the overlap, and
                // its source is anchored to the image's right edge. The bottom-left slice does the
                // same vertically.
                src.Width = bottomRight.Width - overlap + 1;
                // The trimmed right corner is cut from the right side of the image rather than
                // from the left.
                src.X = bottomRight.Right - src.Width;
            }

            tr.Width = Math.Max(src.Width, 0);
            SrcRects.Add(src);
            DestRects.Add(tr);

            // Left
            var left = new QuadRect { X = tl.X, Y = tl.Bottom, Width = tl.Width };
            if (fitsHeight)
            {
                src = new QuadRect(topLeft.X, middle.Y, tl.Width, middle.Height);
                left.Height = Math.Max(bounds.Height - (topLeft.Height + bottomRight.Height), 0);
                if (bottomRight.Height == 0)
                {
                    left.Height += 1;
                }

                SrcRects.Add(src);
                DestRects.Add(left);
            }
            else
            {
                SrcRects.Add(QuadRect.rWyH);
                DestRects.Add(QuadRect.rWyH);
            }

            // Middle
            var center = new QuadRect { X = left.Right, Y = top.Bottom, Width = top.Width, Height = left.Height };
            if (fitsWidth && fitsHeight)
            {
                src = new QuadRect(middle.Location, middle.Size);
                SrcRects.Add(src);
                DestRects.Add(center);
            }
            else
            {
                SrcRects.Add(QuadRect.rWyH);
                DestRects.Add(QuadRect.rWyH);
            }

            // Right
            var right = new QuadRect { X = center.Right, Y = tr.Bottom, Width = tr.Width, Height = left.Height };
            if (fitsHeight)
            {
                src = new QuadRect(bottomRight.Right - tr.Width, middle.Y, tr.Width, middle.Height);
                SrcRects.Add(src);
                DestRects.Add(right);
            }
            else
            {
                SrcRects.Add(QuadRect.rWyH);
                DestRects.Add(QuadRect.rWyH);
            }

            // Bottom left
            var bl = default(QuadRect);
            src = new QuadRect(topLeft.X, bottomRight.Y, tl.Width, bottomRight.Height);
            bl.X = tl.X;
            bl.Y = left.Bottom;
            bl.Width = tl.Width;
            if (!fitsHeight)
            {
                var overlap = (topLeft.Height + bottomRight.Height - bounds.Height) / 2;
                if (overlap > topLeft.Height)
                {
                    overlap += (overlap - topLeft.Height);
                }

                src.Height = bottomRight.Height - overlap + 1;
                src.Y = bottomRight.Bottom - src.Height;
            }

            bl.Height = Math.Max(src.Height, 0);
            SrcRects.Add(src);
            DestRects.Add(bl);

            // Bottom
            var bottom = default(QuadRect);
            src = new QuadRect(middle.X, bottomRight.Bottom - bl.Height, middle.Width, bl.Height);
            bottom.X = bl.Right;
            bottom.Y = bl.Y;
            bottom.Width = top.Width;
            bottom.Height = bl.Height;
            if (fitsWidth)
            {
                SrcRects.Add(src);
                DestRects.Add(bottom);
            }
            else
            {
                SrcRects.Add(QuadRect.rWyH);
                DestRects.Add(QuadRect.rWyH);
            }

            // Bottom right
            var br = default(QuadRect);
            // The bottom-right source reuses the widths and heights already worked out for the
            // top-right and bottom-left slices, so the corner matches both neighbours.
            src = new QuadRect(bottomRight.Right - tr.Width, bottomRight.Bottom - bl.Height, tr.Width, bl.Height);
            br.X = tr.X;
            br.Y = right.Bottom;
            br.Width = src.Width;
            br.Height = src.Height;
            SrcRects.Add(src);
            DestRects.Add(br);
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

        /// <summary>
        /// The key of the preserve-corners image cache: the sketch key's geometry and everything
        /// else that changes the rendered pixels.
        /// </summary>
        private sealed class GeometryKey : global::Shapes.Sketch.SketchCacheKey
        {
            private string _imageHash;
            private QuadRect _preserveCorners;
            private QuadRect _offset;
            private ColorStyle _colorStyle;
            private bool _vector;

            public GxQJ.NxQk BorderFill { get; set; }

            public Quaratia.Platform.LineStyle LinePattern { get; set; }

            public double Scale { get; set; }

            public ImageFilter ImageFilter { get; set; }

            public GeometryKey()
            {
                // The sketch key hashes its shape name, so every key needs one.
                ShapeName = @"image";
            }

            public void SetImageHash(string hash) => _imageHash = hash;

            public void SetPreserveCorners(QuadRect rect) => _preserveCorners = rect;

            public void SetOffset(QuadRect offset) => _offset = offset;

            public void SetColorStyle(ColorStyle colorStyle) => _colorStyle = colorStyle;

            public void SetVector(bool vector) => _vector = vector;

            public override bool Equals(object obj)
            {
                var other = obj as GeometryKey;
                return other != null && IsEqual(other) && other._imageHash == _imageHash
                    && other._preserveCorners == _preserveCorners && other._offset == _offset
                    && other._colorStyle == _colorStyle && other._vector == _vector
                    && object.Equals(other.BorderFill, BorderFill) && other.LinePattern == LinePattern
                    && other.Scale == Scale && object.Equals(other.ImageFilter, ImageFilter);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    var hash = base.GetHashCode();
                    hash = (hash * 397) ^ (_imageHash?.GetHashCode() ?? 0);
                    hash = (hash * 397) ^ _preserveCorners.GetHashCode();
                    hash = (hash * 397) ^ _offset.GetHashCode();
                    return (hash * 397) ^ Scale.GetHashCode();
                }
            }
        }

        /// <summary>A rendered preserve-corners bitmap and its bounds relative to the widget.</summary>
        private sealed class CachedImage
        {
            private QuadRect _bounds;

            public XImage Image { get; set; }

            public QuadRect GetBounds() => _bounds;

            public void SetBounds(QuadRect bounds) => _bounds = bounds;
        }
    }
}
