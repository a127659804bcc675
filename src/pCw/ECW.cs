/*
 * Shows an image inside an optional frame, with an optional delete button in the frame's top-right
 * corner. Setting Image stores the asset and calls UpdateDisplayedImage. When ImageSize is empty,
 * that method sizes the control to the image's natural size. When UseScaledImage is on and the
 * raster image differs from ImageSize, it swaps in a scaled copy, taken from or added to a static
 * LRU cache that all instances share. OnPaint draws the frame, then the base paint, then the
 * delete button, and OnContentPaint clips to rounded corners before drawing the image or a hint
 * text. Clicks inside the delete button's bounds raise DeleteClicked.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using B7o;
using BrbP;
using EventHelpers;
using DrxM;
using FrKM;
using hOX;
using hUM;
using irxv;
using Rendering;
using lrbk;
using lrVk;
using N7s;
using NrVy;
using P57;
using PrKP;
using sO9;
using System;
using U75;
using TextFormatting;
using ShapeGeometry;
using XrKJ;
using xrnm;
using YCl;
using Yl3;
using zrxP;

namespace pCw
{
    public class ECW : UIBase
    {
        /// <summary>
        /// The cache key pairs the image's key with the target size, so each size of the same image
        /// gets its own entry; as a struct it compares field by field by default.
        /// </summary>
        private struct CacheKey
        {
            private string hash;
            private wrnp size;

            public string Hash
            {
                readonly get
                {
                    return this.hash;
                }
                set
                {
                    this.hash = value;
                }
            }

            public wrnp Size
            {
                readonly get
                {
                    return this.size;
                }
                set
                {
                    this.size = value;
                }
            }
        }

        private bool showFrame;
        private bool showDeleteButton;
        private double deleteButtonSize;
        /// <summary>
        /// Offset and size of the X glyph, relative to the delete button's top-left corner rather
        /// than to the control.
        /// </summary>
        private prxs deleteGlyphBounds;
        private bool showBorder;
        private AxDashStyle borderDashStyle;
        private bool useScaledImage;
        /// <summary>
        /// wrnp.ncIT in frameSize or imageSize is treated throughout as "no explicit size" and
        /// selects the fallback layout.
        /// </summary>
        private wrnp frameSize;
        private wrnp imageSize;
        private double? cornerRadius;
        private readonly bool highQualityScaling;
        private readonly WeakEvent imageChanged;
        private readonly WeakEvent deleteClicked;
        /// <summary>
        /// Static, so scaled copies are shared by every instance of this control.
        /// </summary>
        private static Caching.Lru.LruCache<CacheKey, ImageAsset> scaledImageCache;
        private ImageAsset image;
        /// <summary>
        /// Same as image, unless UpdateDisplayedImage has swapped in a scaled copy.
        /// </summary>
        private ImageAsset displayedImage;

        public bool ShowFrame
        {
            get
            {
                return showFrame;
            }
            set
            {
                if (showFrame != value)
                {
                    showFrame = value;
                    // Padding is only recomputed when the frame turns on with no explicit
                    // frameSize; turning it off leaves the sizes as they are.
                    if (ShowFrame && frameSize == wrnp.ncIT)
                    {
                        UpdateMinimumSize();
                    }
                }
            }
        }

        /// <summary>
        /// Adds the theme padding on both sides of the content, so content of 100x80 with padding 8
        /// gives 116x96. Each dimension is passed on only if it exceeds the current value from
        /// OYLS() or fYLJ(), so this never lowers those values.
        /// </summary>
        protected virtual void UpdateMinimumSize()
        {
            double padding = TOf.Current.DqVE();
            double width = Content.Width + padding * 2d;
            double height = Content.Height + padding * 2d;
            if (width > OYLS())
            {
                eYL5(width);
            }
            if (height > fYLJ())
            {
                uYL4(height);
            }
        }

        public bool ShowDeleteButton
        {
            get
            {
                return showDeleteButton;
            }
            set
            {
                showDeleteButton = value;
            }
        }

        public double DeleteButtonSize
        {
            get
            {
                return deleteButtonSize;
            }
            set
            {
                deleteButtonSize = value;
            }
        }

        public prxs DeleteGlyphBounds
        {
            get
            {
                return deleteGlyphBounds;
            }
            set
            {
                deleteGlyphBounds = value;
            }
        }

        public bool ShowBorder
        {
            get
            {
                return showBorder;
            }
            set
            {
                showBorder = value;
            }
        }

        public AxDashStyle BorderDashStyle
        {
            get
            {
                return borderDashStyle;
            }
            set
            {
                borderDashStyle = value;
            }
        }

        private Rendering.Stroke BorderPen
        {
            get
            {
                // A new pen on each access, so it picks up the current theme colour and dash
                // style.
                Rendering.Stroke pen = new Rendering.Stroke(TOf.Uqam().SoftContrastUiColor);
                pen.jnH1(BorderDashStyle);
                return pen;
            }
        }

        public bool UseScaledImage
        {
            get
            {
                return useScaledImage;
            }
            set
            {
                useScaledImage = value;
            }
        }

        public wrnp FrameSize
        {
            set
            {
                if (frameSize != value)
                {
                    frameSize = value;
                    // Like UpdateMinimumSize, this only raises the values; setting ncIT leaves
                    // them unchanged.
                    if (frameSize != wrnp.ncIT)
                    {
                        if (frameSize.Width > OYLS())
                        {
                            eYL5(frameSize.Width);
                        }
                        if (frameSize.Height > fYLJ())
                        {
                            uYL4(frameSize.Height);
                        }
                    }
                }
            }
        }

        public wrnp ImageSize
        {
            get
            {
                return imageSize;
            }
            set
            {
                if (imageSize != value)
                {
                    imageSize = value;
                    if (imageSize != wrnp.ncIT)
                    {
                        // An explicit image size centers the content and fixes its size; clearing
                        // it back to ncIT restores fill alignment.
                        VerticalAlignment = LayoutAlignment.Center;
                        HorizontalAlignment = LayoutAlignment.Center;
                        Content.Size = imageSize;
                        // With a frame but no explicit frameSize, the padded size is used.
                        // Otherwise the bare content size is used.
                        if (ShowFrame && frameSize == wrnp.ncIT)
                        {
                            double padding = TOf.Current.DqVE();
                            double width = Content.Width + padding * 2d;
                            double height = Content.Height + padding * 2d;
                            if (width > OYLS())
                            {
                                eYL5(width);
                            }
                            if (height > fYLJ())
                            {
                                uYL4(height);
                            }
                        }
                        else
                        {
                            if (Content.Width > OYLS())
                            {
                                eYL5(Content.Width);
                            }
                            if (Content.Height > fYLJ())
                            {
                                uYL4(Content.Height);
                            }
                        }
                    }
                    else
                    {
                        VerticalAlignment = LayoutAlignment.Fill;
                        HorizontalAlignment = LayoutAlignment.Fill;
                    }
                }
            }
        }

        public double? CornerRadius
        {
            get
            {
                return cornerRadius;
            }
            set
            {
                cornerRadius = value;
            }
        }

        public bool HighQualityScaling
        {
            get
            {
                return highQualityScaling;
            }
        }

        public event EventHandler ImageChanged
        {
            add
            {
                imageChanged.Add(value, true);
            }
            remove
            {
                imageChanged.Remove(value);
            }
        }

        private void OnImageChanged(EventArgs e)
        {
            imageChanged.Raise(this, e);
        }

        public event EventHandler DeleteClicked
        {
            add
            {
                deleteClicked.Add(value, true);
            }
            remove
            {
                deleteClicked.Remove(value);
            }
        }

        public ImageAsset Image
        {
            get
            {
                return image;
            }
            set
            {
                if (image != value)
                {
                    image = value;
                    // Resets to the raw asset first, so a scaled copy made for a previous image is
                    // never kept when UpdateDisplayedImage does not scale.
                    displayedImage = value;
                    UpdateDisplayedImage();
                    OnImageChanged(EventArgs.Empty);
                }
            }
        }

        public void UpdateDisplayedImage()
        {
            // With no source only the final WYUT call runs, so the previous size stays.
            if (image.HasSource())
            {
                if (imageSize.IsEmpty())
                {
                    wrnp naturalSize = image.GetSize();
                    // An empty ImageSize means the control adopts the image's natural size rather
                    // than scaling it.
                    LYL7(naturalSize);
                    Size = naturalSize;
                }
                else if (UseScaledImage && !image.IsVectorOrMissing() && image.GetImage() != null && image.GetImage().Size != ImageSize)
                {
                    CacheKey key = default(CacheKey);
                    key.Hash = image.GetKey();
                    key.Size = imageSize;
                    // An empty result from the cache means a miss, and the bitmap is scaled and
                    // stored under the same key.
                    ImageAsset scaled = scaledImageCache[key];
                    if (scaled.IsEmpty())
                    {
                        // The intermediate bitmap is disposed when the using block ends, after
                        // fq96 has built the asset from it.
                        using (Jrb4 bitmap = hrVA.XnXh(image.GetImage(), imageSize, HighQualityScaling))
                        {
                            scaled = t7F.fq96(bitmap, "", -1d, true);
                            scaledImageCache[key] = scaled;
                        }
                    }
                    displayedImage = scaled;
                }
            }
            WYUT(true, false);
        }

        protected virtual void OnContentPaint(object sender, v7P e)
        {
            // The whole content paint is drawn at full opacity when yYLP() is true and at 0.2
            // otherwise.
            using (hrVA.vnvb(e.OqSN(), default(srxh), yYLP() ? 1d : 0.2, double.NaN))
            {
                double? radius = CornerRadius;
                if (radius.HasValue)
                {
                    // The rounded clip replaces any existing clip. The border is stroked here only
                    // without a frame, since OnPaint strokes the frame's own border.
                    ShapeGeometry.ShapePath clip = new ShapeGeometry.ShapePath(default(prKz?), BoxModel.BorderBox);
                    clip.RoundedRectangle((Erx4)xYLk(), CornerRadius.Value, Position.All);
                    e.OqSN().gFQB(clip, CombineMode.Replace);
                    if (ShowBorder && !ShowFrame)
                    {
                        e.OqSN().yF5q(BorderPen, clip);
                    }
                }
                if (displayedImage.HasSource())
                {
                    displayedImage.Draw(e.OqSN(), Content.CYQ8(), 1d, false);
                }
                else if (aUs.Y2qf(Text))
                {
                    e.OqSN().FFQe(NCj.XYYQ, O78.cq50().EqHg(), (xrK4)new ErKs(TOf.Uqam().TextBoxHintColor), xYLk(), TextFormatting.TextFormat.Centered());
                }
            }
        }

        /// <summary>
        /// Explicit frameSize wins and is centered in the control. Next comes image size plus
        /// padding on both sides (100x80 with padding 8 gives 116x96), combined with the control's
        /// Size through zcIc. Otherwise the full bounds are used.
        /// </summary>
        private prxs FrameBounds
        {
            get
            {
                if (frameSize != wrnp.ncIT)
                {
                    return hrVA.Center(frameSize, CYQ8());
                }
                if (imageSize != wrnp.ncIT)
                {
                    wrnp size = Size;
                    prxs bounds = hrVA.Center(size.zcIc(imageSize + TOf.Current.DqVE() * 2d), CYQ8());
                    return bounds.Vcjt(0);
                }
                return CYQ8();
            }
        }

        public override void OnPaint(v7P e)
        {
            FrbA graphics = e.OqSN();
            if (ShowFrame)
            {
                ShapeGeometry.ShapePath frame = ShapeGeometry.ShapePath.Rectangle((object)FrameBounds, new prKz?(new prKz(0d)), BoxModel.BorderBox, 0d);
                // When yYLP() is false the background uses alpha 51 to look dimmed.
                WrKo background = yYLP() ? TOf.Uqam().PrimaryBackgroundColor : TOf.Uqam().PrimaryBackgroundColor.WithAlpha(51d);
                graphics.kFQ9(background.mnQn(), frame);
                if (ShowBorder)
                {
                    graphics.yF5q(BorderPen, frame);
                }
            }
            // The frame is painted before the base paint and the delete button after it, so the
            // button stays on top.
            base.OnPaint(e);
            if (ShowDeleteButton)
            {
                // The button is drawn at opacity 0.6 instead of 1 when yYLP() is false.
                using (hrVA.vnvb(graphics, default(srxh), yYLP() ? 1d : 0.6, double.NaN))
                {
                    graphics.FFQD((xrK4)new ErKs(TOf.Uqam().ErrorColor), DeleteButtonBounds);
                    Rendering.Stroke pen = new Rendering.Stroke(WrKo.WnfR());
                    prxs button = DeleteButtonBounds;
                    // The glyph is shifted by the button's location, then two crossing diagonals
                    // draw an X.
                    prxs glyph = new prxs(button.Location + DeleteGlyphBounds.Location, DeleteGlyphBounds.Size);
                    graphics.dF52(pen, glyph.X, glyph.Y, glyph.Right, glyph.Bottom);
                    graphics.dF52(pen, glyph.Right, glyph.Y, glyph.X, glyph.Bottom);
                }
            }
        }

        private prxs DeleteButtonBounds
        {
            get
            {
                prxs frame = FrameBounds;
                // A square flush with the frame's top-right corner: a frame Right of 200 and a
                // size of 24 give x = 176.
                double x = frame.Right - DeleteButtonSize;
                return new prxs(new srxh(x, FrameBounds.Y), new wrnp(DeleteButtonSize, DeleteButtonSize));
            }
        }

        protected override void JFvA(H55 e)
        {
            // Hits are tested only while yYLP() is true. A hit raises DeleteClicked and calls
            // kqFe(true), and the base handler always runs afterwards.
            if (yYLP())
            {
                prxs button = DeleteButtonBounds;
                if (button.Contains(e.GqFY()))
                {
                    deleteClicked.Raise(this, EventArgs.Empty);
                    e.kqFe(true);
                }
            }
            base.JFvA(e);
        }
    }
}
