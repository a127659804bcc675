/*
 * Shows an image in a box, whether a bitmap or an SVG, with the image and its filter read from and
 * written to the object's style properties. Changing the image or the preserve-corners rectangle
 * rebuilds a nine-slice layout in SrcRects and DestRects. RenderSlices draws that layout so the
 * image corners keep their pixel size while the edges and centre stretch to fill the box. When
 * there is no displayable bitmap, a placeholder icon is generated, drawn in its place and
 * disposed. FitToImage resizes the box to the image's own size whenever the image changes. A
 * static cache keyed by GeometryKey is shared by all instances, and CoversVisibleArea tests
 * whether a cached bitmap still covers the area that must be shown.
 */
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
        /// <summary>
        /// A static array shared by every instance. SupportedIxEventTypes returns this array itself
        /// rather than a copy, so it must never be modified.
        /// </summary>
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

        /// <summary>
        /// The subset of events returned by PrimaryInteractionEventTypes. It is static and shared
        /// across instances, like the supported-events array.
        /// </summary>
        private static readonly IxEventType[] PrimaryInteractionEventTypesValue = new[] { IxEventType.OnClick, IxEventType.OnMouseOver, IxEventType.OnMouseOut };

        /// <summary>
        /// A static cache shared by all ImageBox instances, keyed by GeometryKey. The lambda passed
        /// to it disposes an entry's bitmap whenever the cache invokes it for that entry, so the
        /// cache owns the bitmaps it holds.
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

        /// <summary>
        /// Holds the preserve-corners insets as fractions of the image size: X and Y set the
        /// top-left cut, and Right and Bottom set the bottom-right cut. The value rWyH means the
        /// feature is off.
        /// </summary>
        private QuadRect _preserveCornersRect;
        /// <summary>
        /// The raw flag behind FitToImage. The public getter adds a state check on top of it, so
        /// the two can differ.
        /// </summary>
        private bool _fitToImage;

        public override IEnumerable<IxEventType> SupportedIxEventTypes => SupportedIxEventTypesValue;

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => PrimaryInteractionEventTypesValue;

        /// <summary>
        /// Offers auto-fit sizing while FitToImage reports true, and ordinary free sizing
        /// otherwise.
        /// </summary>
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

        /// <summary>
        /// Creates the object with a fresh Guid as its identity.
        /// </summary>
        public ImageBox(gzw.qzn lc) : this(lc, Guid.NewGuid())
        {
        }

        public ImageBox(gzw.qzn lc, Guid guid) : base(lc, guid)
        {
            // Preserve-corners starts disabled, so no slices are computed until a rectangle is
            // set. Both slice lists start empty.
            _preserveCornersRect = QuadRect.rWyH;
            SrcRects = new List<QuadRect>();
            DestRects = new List<QuadRect>();
        }

        /// <summary>
        /// Value that identifies the type of this object.
        /// </summary>
        public override string TypeName => @"image";

        /// <summary>
        /// SVG images get their own localized type name, while every other image keeps the name
        /// from the base class.
        /// </summary>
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

        /// <summary>
        /// Corner rounding is refused for SVG images even when the base class would allow it.
        /// </summary>
        public override bool AllowCornerRadius
        {
            get
            {
                if (!base.AllowCornerRadius) return false;
                if (IsSvg) return false;

                return true;
            }
        }

        /// <summary>
        /// Enabled only for non-SVG images whose preserve-corners rectangle differs from the
        /// disabled value rWyH.
        /// </summary>
        public bool PreserveCornersEnabled => !IsSvg && PreserveCornersRect != QuadRect.rWyH;

        public bool CanPreserveCorners => !IsSvg;

        public QuadRect PreserveCornersRect
        {
            get { return _preserveCornersRect; }
            // Equal values return early, so setting the same rectangle again neither recomputes
            // the slices nor calls k0hw. A new value rebuilds the slices before k0hw runs.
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
            // True only when the stored flag is set and IxStyleStateExt.Normal accepts n0se.Value.
            // Otherwise sizing falls back to MovementFreedom.All and updateSize does nothing.
            get => _fitToImage && global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(n0se.Value);
            set
            {
                // A repeated value returns early. A new value resizes the box immediately through
                // updateSize.
                if (_fitToImage == value) return;
                _fitToImage = value;
                updateSize();
            }
        }

        /// <summary>
        /// Moves nothing: it keeps the current X and Y and sets the size to the image's own size.
        /// It only acts while FitToImage is true and the image has a stream, so an empty image
        /// leaves the box unchanged.
        /// </summary>
        private void updateSize()
        {
            if (FitToImage)
            {
                var image = Image;
                if (image.HasStream())
                    j0hZ(new QuadRect(new PointD(X, Y), image.Size), true);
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

        /// <summary>
        /// Gives the same result as IsSvg, because both read Image.IsSvg().
        /// </summary>
        public bool IsBaseImageVector
        {
            get
            {
                var image = Image;
                return image.IsSvg();
            }
        }

        public bool HasCustomCorners()
        {
            return false;
        }

        /// <summary>
        /// Whether the box shows an image in the given state: Normal reads the box's own image,
        /// other states the image of their state style, where there is one.
        /// </summary>
        public bool HasImage(IxStyleState state)
        {
            // The Normal state reads the box's own image. Every other state looks up its state
            // style, and a null result means that state shows no image.
            if (state == IxStyleState.Normal) return !Image.IsEmpty();
            var stateStyle = W00C()[state];
            return stateStyle != null && !stateStyle.Image.IsEmpty();
        }

        /// <summary>
        /// The bitmap behind Image. A null value here makes IsVectorImageIcon true and switches
        /// rendering to the placeholder icon.
        /// </summary>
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
                // The image is stored as the IMAGE style property. The resulting property-change
                // notification is what triggers the resize and slice rebuild in
                // PropChangedInternal.
                I0MJ(PName.IMAGE, value, false, true);
            }
        }

        public ImageFilter ImageFilter
        {
            // The cast assumes the IMAGE_FILTER entry holds a Cxdq of ImageFilter. A value of any
            // other type throws InvalidCastException.
            get => ((yxda.Cxdq<ImageFilter>)r00O()[PName.IMAGE_FILTER]).Value;
            set
            {
                r00O().SetProp(PName.IMAGE_FILTER, value);
            }
        }

        protected override void PropChangedInternal(uv8.Tvu<PName> changedProperties, bool notify = true)
        {
            // An empty change set is treated like an image change. Sizing and slices are refreshed
            // before the base class handles the notification, so the base class sees the updated
            // layout.
            if (changedProperties.FvP9(PName.IMAGE) || changedProperties.IsEmpty())
            {
                updateSize();
                InvalidateSrcRectsDestRects();
            }

            base.PropChangedInternal(changedProperties, notify);
        }

        /// <summary>
        /// Draws the nine regions built by InvalidateSrcRectsDestRects, each copying SrcRects[i] of
        /// the source into DestRects[i], and skips regions whose destination is empty. When no
        /// slices exist yet, they are computed first.
        /// </summary>
        private void RenderSlices(XGraphics gfx, MasterOverrides masterOverrides)
        {
            if (!DestRects.Any())
                InvalidateSrcRectsDestRects();

            // A placeholder is created here when there is no bitmap and is owned by this method.
            // Otherwise the image comes from masterOverrides, which may substitute another image
            // for Image.
            var source = IsVectorImageIcon
                ? CreatePlaceholderImage()
                : masterOverrides.GetImage(Image).GetImage();

            for (var index = 0; index < 9; index++)
            {
                var destRect = DestRects[index];
                if (!destRect.IsEmpty(false))
                    gfx.yCxI(source, destRect, SrcRects[index], (double[][])null);
            }

            // Only the placeholder created above is disposed. The overridden image is not owned
            // here and is left alone.
            if (IsVectorImageIcon)
                source.Dispose();
        }

        /// <summary>
        /// Border width and corner radius are both multiplied by scale. The radius is then reduced
        /// by half the border width and clamped at zero. For example, radius 10, border 4 and scale
        /// 1 give a border width of 4 and a path radius of 8.
        /// </summary>
        private void RenderBorder(QuadRect rect, XGraphics gfx, double cornerRadius, double scale = 1d)
        {
            var borderWidth = BorderWidth * scale;
            var pen = w0hz(rect, null);
            pen.MiterLimit = 4d;
            var radius = Math.Max(0d, cornerRadius * scale - borderWidth * 0.5);
            gfx.tCyd(pen, rxAc.PathData.FromRoundedCorners(rect, radius, new StrokeWidth(borderWidth), BoxModel, CornerVisibility));
        }

        /// <summary>
        /// The required area is the whole box, or only its part inside visibleRect when one is
        /// given. The cached bounds are stored relative to the box, so adding Location moves them
        /// into the same coordinates before the containment test.
        /// </summary>
        private bool CoversVisibleArea(CachedImage cachedImage, QuadRect? visibleRect)
        {
            var requiredRect = visibleRect.HasValue ? visibleRect.Value.Intersection(Rect) : Rect;
            var availableRect = cachedImage.GetBounds() + Location;
            return availableRect.Contains(requiredRect);
        }

        /// <summary>
        /// Renders the placeholder at the box's current size with its origin at zero. The graphics
        /// context is disposed here, but the returned image belongs to the caller.
        /// </summary>
        private XImage CreatePlaceholderImage()
        {
            var rect = Rect.Size.ToRect();
            var result = PlatformServices.DebugConsole.iCx8(rect.Size, LineHeightOptions.Browser, out var gfx, false, true);
            DrawPlaceholderIcon(rect, gfx, ImageFilter);
            gfx.Dispose();
            return result;
        }

        /// <summary>
        /// Does the same as the parameterless overload, but at a size the caller chooses. The
        /// caller must dispose the returned image.
        /// </summary>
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
            // The frame is 7% of the shorter side, rounded half away from zero. For a 100×50 rect
            // that is min(3.5, 7) = 3.5, which rounds to 4.
            var frameWidth = MathUtil.Round(Math.Min(0.07 * rect.Height, 0.07 * rect.Width), 0, MidpointRounding.AwayFromZero);
            var bottomFrameWidth = frameWidth;
            var applyFilter = !filter.Im6a();
            // All brushes are built through im7R with the filter and the negated Im6a result, so
            // the frame, canvas, sun and mountains share one filtering choice.
            var greyBrush = bxAi.MxAy.im7R(nxAg.NxAU.Um7F(204, 204, 204), filter, !applyFilter);

            var geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            geometry.AddRectangle(rect);
            gfx.gCy3(greyBrush, geometry);

            // Insets the white canvas by the frame width on every side. The bottom inset uses
            // bottomFrameWidth, which equals frameWidth here. For 100×50 with a frame of 4, the
            // canvas is 92×42 at (4, 4).
            var canvasRect = new QuadRect(rect.Location + new PointD(frameWidth, frameWidth), rect.Size - new SizeD(2d * frameWidth, bottomFrameWidth + frameWidth));
            var canvas = canvasRect.MWMV(0);

            geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            geometry.AddRectangle(canvas);
            gfx.gCy3(bxAi.MxAy.im7R(nxAg.NxAU.Um7F(255, 255, 255), filter, !applyFilter), geometry);

            // The sun's diameter is 15% of the shorter side, and its top-left corner sits at 52%
            // of the width and 15% of the height. For 100×50 that gives a diameter of 7.5 at (52,
            // 7.5).
            var sunSize = Math.Min(0.15 * rect.Height, 0.15 * rect.Width);
            var sunRect = new QuadRect(rect.Location + new PointD(0.52 * rect.Width, 0.15 * rect.Height), new SizeD(sunSize, sunSize));

            geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            geometry.AddEllipse(sunRect);
            gfx.gCy3(greyBrush, geometry);

            // The margin is 5% of the shorter side, rounded the same way as the frame. For 100×50,
            // min(2.5, 5) = 2.5 rounds to 3. The canvas is then resized by this margin around its
            // centre before the mountains are drawn.
            var margin = MathUtil.Round(Math.Min(0.05 * rect.Height, 0.05 * rect.Width), 0, MidpointRounding.AwayFromZero);
            canvasRect = canvas.tWM5(new SizeD(-margin, -margin), Position.Center);
            canvas = canvasRect.MWMV(0);
            // Stays at 1 for tall or square rects and drops below 1 for wide ones. For 100×50 it
            // is 0.5, which halves the height of the two points that use it so the mountains look
            // flatter.
            var heightFactor = Math.Min(1d, rect.Height / rect.Width);

            geometry = new rxAc.PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            geometry.StandardSize = new StrokeWidth(0d);
            // A closed outline running from the bottom left corner through the peaks to the bottom
            // right corner and back. The peak heights are fractions of the canvas height.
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

        /// <summary>
        /// True when there is no bitmap to draw, which is the case where rendering substitutes the
        /// placeholder icon.
        /// </summary>
        public bool IsVectorImageIcon => DisplayImage == null;

        /// <summary>
        /// Sets the filter property immediately and returns a disposable that restores the previous
        /// filter. Callers should use it in a using block, so the restore runs even when drawing
        /// throws.
        /// </summary>
        private IDisposable UsingFilterOverride(ImageFilter filter)
        {
            var previousFilterOverride = ImageFilter;
            ImageFilter = filter;

            return new Disposables.DisposableAction(() => ImageFilter = previousFilterOverride, null);
        }

        /// <summary>
        /// owner must be castable to both gxsT and PlacedObject, otherwise a cast throws. With
        /// removeBorder, border width and corner radius are fixed at 0. Without it, the style takes
        /// the stylesheet's image style as its base and clears both entries so they are inherited
        /// from that base.
        /// </summary>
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

        private List<QuadRect> SrcRects { get; }

        private List<QuadRect> DestRects { get; }

        /// <summary>
        /// Nine-slice layout. Each corner keeps its source size in the destination, the top and
        /// bottom edges stretch horizontally, the left and right edges stretch vertically, and the
        /// middle stretches both ways. Skipped regions are stored as rWyH, so both lists always
        /// hold exactly nine entries.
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

            // Without a bitmap there is no pixel size to slice. In that case the lists keep
            // whatever they held before.
            if (DisplayImage == null)
                return;

            // Destination rectangles are relative to the box, with the origin at its own top left
            // corner.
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
            // Corner cuts are rounded to whole pixels. For a 30×30 image with insets X = Y = 0.2
            // and Right = Bottom = 0.8, topLeft is 6×6 at (0, 0).
            topLeft.Width = MathUtil.Round(Math.Max(imageSize.Width * _preserveCornersRect.X, 0), 0, MidpointRounding.AwayFromZero);
            topLeft.Height = MathUtil.Round(Math.Max(imageSize.Height * _preserveCornersRect.Y, 0), 0, MidpointRounding.AwayFromZero);

            // With the same example, bottomRight starts at (24, 24) and is 6×6. The Min clamp and
            // the Max(…, 0) keep insets beyond the image edge from producing negative sizes.
            bottomRight.X = MathUtil.Round(Math.Min(imageSize.Width * _preserveCornersRect.Right, imageSize.Width + 1), 0, MidpointRounding.AwayFromZero);
            bottomRight.Y = MathUtil.Round(Math.Min(imageSize.Height * _preserveCornersRect.Bottom, imageSize.Height + 1), 0, MidpointRounding.AwayFromZero);
            bottomRight.Width = Math.Max(imageSize.Width - bottomRight.X, 0);
            bottomRight.Height = Math.Max(imageSize.Height - bottomRight.Y, 0);

            // middle spans the space between the two corner cuts; in the example it is 18×18 at
            // (6, 6).
            middle.X = topLeft.Right;
            middle.Y = topLeft.Bottom;
            middle.Width = Math.Max(bottomRight.X - topLeft.Right, 0);
            middle.Height = Math.Max(bottomRight.Y - topLeft.Bottom, 0);

            // The corners fit when the image minus its stretchable middle is no wider or taller
            // than the box. In the example, 30 − 18 = 12, so a box 100 wide fits but a box 8 wide
            // does not.
            var fitsWidth = imageSize.Width - middle.Width <= bounds.Width;
            var fitsHeight = imageSize.Height - middle.Height <= bounds.Height;

            // Top left
            var src = new QuadRect(topLeft.Location, topLeft.Size);
            var tl = new QuadRect { X = bounds.X, Y = bounds.Y };
            // When the corners do not fit, each one gives up half of the shortfall. If that half
            // exceeds the opposite corner's size, the excess is added again so this corner shrinks
            // further. Example: corners 6 and 6 in a box 8 wide give overlap (12 − 8) / 2 = 2, so
            // the source width becomes 4.
            if (!fitsWidth)
            {
                var overlap = (topLeft.Width + bottomRight.Width - bounds.Width) / 2;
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
                // The stretched edge fills whatever width the two corners leave. With the 30-pixel
                // example in a 100-wide box this is 100 − 12 = 88.
                top.Width = Math.Max(bounds.Width - (topLeft.Width + bottomRight.Width), 0);
                // With no right corner, the edge is widened by one pixel.
                if (bottomRight.Width == 0)
                {
                    top.Width += 1;
                }

                SrcRects.Add(src);
                DestRects.Add(top);
            }
            else
            {
                SrcRects.Add(QuadRect.rWyH);
                DestRects.Add(QuadRect.rWyH);
            }

            // Top right
            src = new QuadRect(bottomRight.X, topLeft.Y, bottomRight.Width, tl.Height);
            var tr = new QuadRect { X = top.Right, Y = bounds.Y, Height = tl.Height };
            // Mirrors the top-left shrink, but takes the pixels from the right edge of the image.
            // With corners 6 and 6 in a box 8 wide, overlap is 2, the width becomes 6 − 2 + 1 = 5,
            // and the source starts at x = 30 − 5 = 25.
            if (!fitsWidth)
            {
                var overlap = (topLeft.Width + bottomRight.Width - bounds.Width) / 2;
                if (overlap > topLeft.Width)
                {
                    overlap += (overlap - topLeft.Width);
                }

                src.Width = bottomRight.Width - overlap + 1;
                src.X = bottomRight.Right - src.Width;
            }

            tr.Width = Math.Max(src.Width, 0);
            SrcRects.Add(src);
            DestRects.Add(tr);

            // Left
            var left = new QuadRect { X = tl.X, Y = tl.Bottom, Width = tl.Width };
            // The left edge is the vertical counterpart of the top edge. It fills the height the
            // corners leave and is widened by one pixel when there is no bottom corner.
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
            // The centre is drawn only when both directions fit. Its size is taken from the top
            // edge's width and the left edge's height.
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
                // Takes a strip of tr.Width pixels from the image's right edge, so it lines up
                // with the top-right slice.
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
            // Mirrors the top-left vertical shrink, but takes pixels from the bottom of the image,
            // including the same extra pixel used by the top-right slice.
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
            // The source strip sits at the bottom of the middle column, bl.Height tall, so it
            // matches the bottom-left slice's height even after shrinking.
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
            // The last corner reuses the widths and heights already settled for the top-right and
            // bottom-left slices, so the corner shrinking is not repeated here.
            src = new QuadRect(bottomRight.Right - tr.Width, bottomRight.Bottom - bl.Height, tr.Width, bl.Height);
            br.X = tr.X;
            br.Y = right.Bottom;
            br.Width = src.Width;
            br.Height = src.Height;
            SrcRects.Add(src);
            DestRects.Add(br);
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

            /// <summary>
            /// Two keys are equal only when the base sketch key and every stored rendering input
            /// match, from the image hash through to the filter.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as GeometryKey;
                return other != null && IsEqual(other) && other._imageHash == _imageHash
                    && other._preserveCorners == _preserveCorners && other._offset == _offset
                    && other._colorStyle == _colorStyle && other._vector == _vector
                    && object.Equals(other.BorderFill, BorderFill) && other.LinePattern == LinePattern
                    && other.Scale == Scale && object.Equals(other.ImageFilter, ImageFilter);
            }

            /// <summary>
            /// Combines fewer fields than Equals compares. Equal keys still hash alike, and keys
            /// that differ only in colour style, vector flag, fill, line pattern or filter share a
            /// bucket and are told apart by Equals. The arithmetic is unchecked, so overflow wraps
            /// around.
            /// </summary>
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
            /// <summary>
            /// The cached bitmap's bounds relative to the box. CoversVisibleArea adds the box
            /// Location to them before comparing.
            /// </summary>
            private QuadRect _bounds;

            public XImage Image { get; set; }

            public QuadRect GetBounds() => _bounds;

            public void SetBounds(QuadRect bounds) => _bounds = bounds;
        }
    }
}
