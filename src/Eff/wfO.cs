/*
 * A button control whose content, size and painting follow a set of mode bit flags held in one
 * field: plain text, link, picture, picture with text, custom draw, toggle and split button.
 * Setters for Text, Image, Font, paddings, image position, spacing and control size send their
 * changes to RecalculateSize, RecalculateTextSize or usQG, and the mode flags decide which one
 * runs. OnPaint checks the same flags in a fixed order: picture with text, custom draw, picture,
 * link, then plain text. After that it draws an optional overlay and glyph on top. Checked state,
 * focus, capture, hover and the Default flag are folded into one render state by VsQb, and the
 * split-click event is raised from both the mouse and the Up/Down keys.
 */
#pragma warning disable 618
namespace Eff
{
    using System;
using System.Runtime.CompilerServices;

using Ix7j;
using PxAo;
using pxAF;
using QvZ;
using rVz;
using WvJ;
using yxAb;
using yxda;
using GnV;
using uUy = global::MelsaVan.StringExtensions;

using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

    public class wfO : Gnl.Unr
    {
        // Fields
        private bool menuOpen;
        private ControlContext context;
        private global::Geometry.Vector2D placement;
        private bool drawOverlay;
        private Func<yxAb.GxAR, yxAb.GxAR> colorMapping;
        private Func<global::Strokes.StrokePen, global::Strokes.StrokePen> effectMapping;
        private global::Events.WeakEvent<QvZ.Sv4> splitClickHandlers;
        private ox7b.IImage image;
        private global::Quaratia.SizeD? imageSize;
        private ox7b.IImage selectedImage;
        private CustomDrawType customDrawType;
        /// <summary>
        /// Starts at 1 rather than 0 and is only passed on to the custom-draw renderer.
        /// </summary>
        private int customDrawIndex = 1;
        private ControlSize controlSize;
        public static readonly pxAF.gxAJ dsI0;
        private global::Quaratia.SizeD imagePadding;
        private global::Quaratia.SizeD textPadding;
        /// <summary>
        /// A public, settable size that goes unchanged into the custom-draw renderer call in
        /// OnPaint.
        /// </summary>
        public global::Quaratia.SizeD OsIm = new global::Quaratia.SizeD(0d, 0d);
        private string text = "";
        /// <summary>
        /// Bit flags of ButtonMode. SetMode and HasMode combine and test them, and every mode
        /// property reads from here.
        /// </summary>
        private ButtonMode mode;
        private LinkUnderlineMode linkUnderline;
        /// <summary>
        /// Only the link branch of OnPaint reads this alignment.
        /// </summary>
        private AxStringAlignment textAlignment = AxStringAlignment.Far;
        private Position imagePosition = Position.Left;
        private double imageSpacing;
        private bool forceHover;
        private bool isMarked;
        private bool isThin;
        private bool isSubtle;
        private bool alwaysFocusable;
        /// <summary>
        /// Extra width added on top of the content width. IsEh shifts Size by the difference
        /// between the old and new value.
        /// </summary>
        private double extraWidth;
        protected bool autoWidth;
        private rVz.qVm checkedChangedHandlers;
        private bool isChecked;
        private bool spaceClicks;
        /// <summary>
        /// Readonly and set only in the parameterless constructor, so pressing Down always raises
        /// the split click and pressing Up never does.
        /// </summary>
        private readonly bool openOnDownKey;
        private readonly bool openOnUpKey;
        private nfA.afH dropDownMenu;
        private string checkedColorKey = wxDc.FxDB.bJku(53518);
        private GxQJ.NxQk glyph;
        private string backgroundColorKey;
        private string hoverColorKey;
        private string pressedColorKey;
        private string borderColorKey = wxDc.FxDB.bJku(31434);

        // Properties
        public ControlContext HsQD()
        {
            return context;
        }

        public void msQ7(ControlContext value)
        {
            context = value;
        }

        public global::Geometry.Vector2D osQ8()
        {
            return placement;
        }

        public void esQd(global::Geometry.Vector2D value)
        {
            placement = value;
        }

        public bool Default { get; set; }

        // Constructors
        public wfO()
        {
            base.Font = norratra.HtN.Current.Rvnw();
            hs7b(true);
            rCEj(true);
            rsEJ(true);
            openOnDownKey = true;
            openOnUpKey = false;
            // extraWidth already starts at 0, so IsEh sees no change here and leaves Size alone.
            IsEh(0d);
            // Every button starts thin and subtle. The text constructor overrides the thin flag
            // afterwards through makeThin.
            esGr(true);
            vsGA(true);
            msQ7(ControlContext.Panel);
            // dsGB also runs RecalculateTextSize, so the size is first worked out here from the
            // empty text.
            dsGB(AppRuntime.AppHost.Assets.gvSK());
            CornerRadius = 2d;
            // Called directly because WsGT does nothing when the value equals the field, and the
            // field still holds the enum default at this point.
            ApplyControlSize();
            // The checked color key is copied from GetStyleName() here, so later changes to GetStyleName() do not
            // reach this button until MsEP is called again.
            MsEP(GetStyleName());
        }

        /// <summary>
        /// Runs the parameterless constructor first, then overrides its border, context, size and
        /// thin defaults. The text is assigned before the size, so ApplyControlSize later resizes
        /// for the final font.
        /// </summary>
        public wfO(string buttonText, ControlSize buttonSize = ControlSize.Regular, bool makeThin = false, bool showBorder = true, ControlContext buttonContext = ControlContext.Panel)
            : this()
        {
            Text = buttonText;
            Qs8T(showBorder);
            msQ7(buttonContext);
            WsGT(buttonSize);
            esGr(makeThin);
        }

        /// <summary>
        /// The Image setter turns on Picture mode and sizes the button to the image. bsGs then
        /// resizes again only if the padding differs from the current one.
        /// </summary>
        public wfO(ox7b.IImage image, global::Quaratia.SizeD size, bool useThinBorder = false, bool showBorder = false, Func<yxAb.GxAR, yxAb.GxAR> colorMapping = null)
            : this()
        {
            Image = image;
            KsQe(colorMapping);
            bsGs(size);
            esGr(useThinBorder);
            Qs8T(showBorder);
        }

        /// <summary>
        /// Text is set before Image, so the text is measured while the button is not yet in Picture
        /// mode. Assigning Image then turns on Picture mode, and with non-empty text fsGK becomes
        /// true, so later resizes go through usQG, which reads Image.Size directly.
        /// </summary>
        public wfO(ox7b.IImage image, string text, Position position, int spacing, ControlSize size = ControlSize.Regular)
            : this()
        {
            JsGE(position);
            UsGZ(spacing);
            Text = text;
            Image = image;
            WsGT(size);
            dsGB(new global::Quaratia.SizeD(0d, 0d));
            Qs8T(true);
        }

        public bool RsQV()
        {
            return drawOverlay;
        }

        public void rsQ2(bool value)
        {
            drawOverlay = value;
            Invalidate(false, false);
        }

        public Func<yxAb.GxAR, yxAb.GxAR> OsQ5()
        {
            return colorMapping;
        }

        public void KsQe(Func<yxAb.GxAR, yxAb.GxAR> value)
        {
            colorMapping = value;
        }

        public Func<global::Strokes.StrokePen, global::Strokes.StrokePen> xsQN()
        {
            return effectMapping;
        }

        public void YsQS(Func<global::Strokes.StrokePen, global::Strokes.StrokePen> value)
        {
            effectMapping = value;
        }

        // Methods
        public override bool sCUf()
        {
            if (!base.sCUf())
            {
                return false;
            }
            if (rsGL())
            {
                return true;
            }
            return KsG6() && !Link;
        }

        /// <summary>
        /// The weak handler list is created on the first subscription, so a button nobody
        /// subscribes to never allocates one.
        /// </summary>
        public void qsEc(EventHandler<QvZ.Sv4> value)
        {
            if (splitClickHandlers == null)
            {
                splitClickHandlers = new global::Events.WeakEvent<QvZ.Sv4>();
            }
            splitClickHandlers.Add(value, true);
        }

        public void DsEN(EventHandler<QvZ.Sv4> value)
        {
            global::Events.WeakEvent<QvZ.Sv4> handlers = splitClickHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(value);
        }

        /// <summary>
        /// Raised both by a mouse press in split-button mode (lCMn) and by the Up/Down arrow keys
        /// (OnKeyStroke).
        /// </summary>
        protected virtual void MCMt(QvZ.Sv4 e)
        {
            global::Events.WeakEvent<QvZ.Sv4> handlers = splitClickHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        protected override void LCRI(EventArgs e)
        {
            Invalidate(false, false);
            base.LCRI(e);
        }

        public ox7b.IImage Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                // Picture mode is turned on even when the value is null, and this setter never
                // turns it off.
                SetMode(ButtonMode.Picture, true);
                RecalculateSize();
                Invalidate(false, false);
            }
        }

        public global::Quaratia.SizeD? BsQ6()
        {
            return imageSize;
        }

        public void RsQr(global::Quaratia.SizeD? value)
        {
            imageSize = value;
        }

        public ox7b.IImage asQX()
        {
            return selectedImage;
        }

        public void QsQA(ox7b.IImage value)
        {
            selectedImage = value;
        }

        public CustomDrawType ysQL()
        {
            return customDrawType;
        }

        /// <summary>
        /// Turns on CustomDraw mode but, unlike VsGD, does not recompute the size.
        /// </summary>
        public void EsQz(CustomDrawType value)
        {
            customDrawType = value;
            SetMode(ButtonMode.CustomDraw, true);
            Invalidate(false, false);
        }

        public int FsGt()
        {
            return customDrawIndex;
        }

        public void IsGh(int value)
        {
            customDrawIndex = value;
        }

        public override pxAF.gxAJ Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // The text is re-measured only when vs8y() is true. Otherwise the font changes
                // without any resize.
                if (vs8y())
                {
                    RecalculateTextSize();
                }
            }
        }

        public ControlSize gsGy()
        {
            return controlSize;
        }

        public void WsGT(ControlSize value)
        {
            if (controlSize != value)
            {
                controlSize = value;
                ApplyControlSize();
            }
        }

        /// <summary>
        /// Buttons in a Tab context take their height from a different asset metric than every
        /// other context. RecalculateTextSize and ApplyControlSize both use this height.
        /// </summary>
        protected double CsQP(ControlSize size)
        {
            if (HsQD() != ControlContext.Tab)
            {
                return AppRuntime.AppHost.Assets.xveN(size);
            }
            return AppRuntime.AppHost.Assets.vveS(size);
        }

        /// <summary>
        /// Picks the font for the current control size; Regular and any other unlisted size get the
        /// shared static font dsI0. Assigning Font may already re-measure the text before the
        /// height is fixed further down.
        /// </summary>
        private void ApplyControlSize()
        {
            switch (controlSize)
            {
                case ControlSize.Small:
                case ControlSize.Mini:
                    Font = AppRuntime.AppHost.Assets.yvN3();
                    break;
                case ControlSize.Micro:
                    Font = AppRuntime.AppHost.Assets.ovNQ();
                    break;
                case ControlSize.RegularDoubleTallRegularFont:
                    Font = AppRuntime.AppHost.Assets.BvNx();
                    break;
                case ControlSize.RegularDoubleTall:
                    Font = AppRuntime.AppHost.Assets.OvNJ();
                    break;
                default:
                    Font = dsI0;
                    break;
            }

            // Picture and custom-draw buttons keep a fixed size from nsQ1 (or the usQG layout for
            // picture with text), so they skip the text-based height below.
            if (RsG3() || asGb())
            {
                RecalculateSize();
                return;
            }

            if (vs8y())
            {
                // Raises both the minimum and the actual height to the context-dependent height
                // for this control size.
                double height = CsQP(gsGy());
                MinimumHeight = height;
                Height = height;
            }
        }

        public global::Quaratia.SizeD esGv()
        {
            return imagePadding;
        }

        public void bsGs(global::Quaratia.SizeD value)
        {
            // Resizes only on a real change. dsGB below always recomputes, even when the same
            // padding is passed in.
            if (imagePadding != value)
            {
                imagePadding = value;
                RecalculateSize();
            }
        }

        public global::Quaratia.SizeD UsGW()
        {
            return textPadding;
        }

        public void dsGB(global::Quaratia.SizeD value)
        {
            textPadding = value;
            RecalculateTextSize();
        }

        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                if (text != value)
                {
                    text = value;
                    if (vs8y())
                    {
                        RecalculateTextSize();
                    }
                    Invalidate(false, false);
                }
            }
        }

        /// <summary>
        /// Turning auto-width on sets the requested width from the current text: the text plus the
        /// padding on both sides, never less than the renderer's minimum button width.
        /// </summary>
        public void GsKX(bool value)
        {
            // Turning auto-width off leaves the MinimumWidth set earlier in place.
            autoWidth = value;
            if (value)
            {
                UpdateWidth();
            }
        }

        /// <summary>
        /// Only MinimumWidth is set, never Width. For example, a text 50 wide with a side margin of
        /// 8 gives 66; if the renderer minimum is 75, the result is 75. Text is measured with a
        /// maximum width of 10000.
        /// </summary>
        protected void UpdateWidth()
        {
            global::Quaratia.SizeD size = GnV.JnP.AsDf(Text, Font, 10000d, true);
            MinimumWidth = System.Math.Max(size.Width + norratra.HtN.Current.NvNU() * 2d, norratra.HtN.Current.kvN6());
        }

        protected override void LCle(EventArgs e)
        {
            // Picture buttons resize from the image, and all other buttons from the text. Nothing
            // is recomputed when vs8y() is false.
            if (vs8y())
            {
                if (RsG3())
                {
                    RecalculateSize();
                }
                else
                {
                    RecalculateTextSize();
                }
            }
            base.LCle(e);
        }

        /// <summary>
        /// Picture with text goes to the usQG layout. Every other case takes the fixed size from
        /// nsQ1 for both MinimumSize and Size, then may round the corners.
        /// </summary>
        private void RecalculateSize()
        {
            if (fsGK())
            {
                usQG();
                return;
            }

            global::Quaratia.SizeD size = nsQ1();
            MinimumSize = size;
            Size = size;
            UpdateCornerRadius();
        }

        public global::Quaratia.SizeD nsQ1()
        {
            // The image size is used only when vs8y() is true and an image exists. For example, a
            // 16x16 image with 4x4 padding gives 20x20. Otherwise the asset size for the control
            // size is used, plus the padding.
            if (RsG3() && vs8y() && Image != null)
            {
                return Image.Size + esGv();
            }
            return AppRuntime.AppHost.Assets.Fver(gsGy()) + esGv();
        }

        private void UpdateCornerRadius()
        {
            // Sets a radius of 4 only for a plain picture button (no text) with an image, when
            // vs8y() is false and the size is not RegularWide. It never sets the radius back to 2.
            if (fsGK() || vs8y() || Image == null || gsGy() == ControlSize.RegularWide)
            {
                return;
            }
            CornerRadius = 4d;
        }

        private void RecalculateTextSize()
        {
            // This check must come before the RsG3 check, because fsGK being true implies RsG3 is
            // true, and the image-with-text layout would never be reached otherwise.
            if (fsGK())
            {
                usQG();
                return;
            }

            if (RsG3())
            {
                RecalculateSize();
                return;
            }

            global::Quaratia.SizeD textSize = GnV.JnP.AsDf(Text, Font, 10000d, true);
            // A link with an image is as wide as its text plus a fixed renderer margin, and as
            // tall as its text. No padding is added.
            if (Link && Image != null)
            {
                global::Quaratia.SizeD linkSize = new global::Quaratia.SizeD(textSize.Width + norratra.HtN.Current.OvNS(), textSize.Height);
                Size = linkSize;
                MinimumSize = linkSize;
                return;
            }

            global::Quaratia.SizeD newSize;
            if (Link)
            {
                newSize = textSize;
            }
            else
            {
                // Only the padding width is kept; the height comes from CsQP. For example, text
                // 40x12 with padding 20x6 gives width 60 and the control-size height.
                global::Quaratia.SizeD padded = textSize + UsGW();
                newSize = new global::Quaratia.SizeD(padded.Width, CsQP(gsGy()));
            }
            Size = newSize;
            MinimumSize = newSize;
        }

        /// <summary>
        /// Lays out the image and text side by side or stacked. Left/Right: width is the sum of
        /// text, both paddings, picture and spacing, and height is the asset height. Top/Bottom:
        /// for example, text 30x12, text padding 10x4, image padding 4x4, picture 16x16 and spacing
        /// 2 give height 38 and width max(40, 20) = 40. Any other Position leaves the size 0x0.
        /// </summary>
        protected void usQG()
        {
            global::Quaratia.SizeD textSize = global::MelsaVan.StringExtensions.IsNotEmpty(Text) ? GnV.JnP.AsDf(Text, Font, 10000d, true) : global::Quaratia.SizeD.Zero;
            global::Quaratia.SizeD pictureSize = Image.Size;
            double height = 0d;
            double width = 0d;

            switch (DsGG())
            {
                case Position.Left:
                case Position.Right:
                    width = textSize.Width + UsGW().Width + esGv().Width + pictureSize.Width + esGl();
                    height = AppRuntime.AppHost.Assets.xveN(gsGy());
                    break;
                case Position.Top:
                case Position.Bottom:
                    height = textSize.Height + UsGW().Height + esGv().Height + pictureSize.Height + esGl();
                    width = Math.Max(textSize.Width + UsGW().Width, pictureSize.Width + esGv().Width);
                    break;
            }

            global::Quaratia.SizeD newSize = new global::Quaratia.SizeD(width, height);
            MinimumSize = newSize;
            Size = newSize;
        }

        public ButtonMode nsGu()
        {
            return mode;
        }

        /// <summary>
        /// Replaces all flags at once and triggers no resize or repaint; the mode setters go
        /// through SetMode instead.
        /// </summary>
        public void NsGq(ButtonMode value)
        {
            mode = value;
        }

        public bool Link
        {
            get
            {
                return HasMode(ButtonMode.Link);
            }
            set
            {
                SetMode(ButtonMode.Link, value);
            }
        }

        public LinkUnderlineMode MsGx()
        {
            return linkUnderline;
        }

        public void KsGa(LinkUnderlineMode value)
        {
            linkUnderline = value;
        }

        public AxStringAlignment psGg()
        {
            return textAlignment;
        }

        public void xsGP(AxStringAlignment value)
        {
            textAlignment = value;
        }

        public bool RsG3()
        {
            return HasMode(ButtonMode.Picture);
        }

        public bool fsGK()
        {
            // True only when the text is non-empty and Picture mode is on.
            if (!global::MelsaVan.StringExtensions.IsNotEmpty(Text))
            {
                return false;
            }
            return RsG3();
        }

        public Position DsGG()
        {
            return imagePosition;
        }

        public void JsGE(Position value)
        {
            // The layout is recomputed only on a change, and only when the button shows an image
            // with text.
            if (imagePosition != value)
            {
                imagePosition = value;
                if (fsGK())
                {
                    usQG();
                }
            }
        }

        public double esGl()
        {
            return imageSpacing;
        }

        public void UsGZ(double value)
        {
            if (imageSpacing == value)
            {
                return;
            }
            imageSpacing = value;
            if (fsGK())
            {
                usQG();
            }
        }

        public bool asGb()
        {
            return HasMode(ButtonMode.CustomDraw);
        }

        public void VsGD(bool value)
        {
            // Unlike EsQz, this recomputes the size, so a custom-draw button takes its fixed size
            // from nsQ1.
            SetMode(ButtonMode.CustomDraw, value);
            RecalculateSize();
        }

        /// <summary>
        /// These flags are stored inverted, so a button with no flags set can be captured and
        /// hovered.
        /// </summary>
        public bool esGo()
        {
            return !HasMode(ButtonMode.NotCapturable);
        }

        public void BsG8(bool value)
        {
            SetMode(ButtonMode.NotCapturable, !value);
        }

        public bool fsG9()
        {
            return !HasMode(ButtonMode.NotMouseOverable);
        }

        public void msGH(bool value)
        {
            SetMode(ButtonMode.NotMouseOverable, !value);
        }

        public bool wsGV()
        {
            return forceHover;
        }

        public void lsG2(bool allowHover)
        {
            // Stores the flag that makes VsQb report MouseOver even when hovering is turned off.
            forceHover = allowHover;
        }

        public bool GsG5()
        {
            return HasMode(ButtonMode.SplitButton);
        }

        public void RsGe(bool value)
        {
            SetMode(ButtonMode.SplitButton, value);
        }

        public bool IsGN()
        {
            return isMarked;
        }

        public void xsGS(bool value)
        {
            isMarked = value;
        }

        public bool Toggle
        {
            get
            {
                return HasMode(ButtonMode.Toggle);
            }
            set
            {
                SetMode(ButtonMode.Toggle, value);
            }
        }

        private bool HasMode(ButtonMode buttonMode)
        {
            // True only when every bit of the argument is set, so a combined mask needs all of its
            // flags.
            return (nsGu() & buttonMode) == buttonMode;
        }

        public bool KsG6()
        {
            return isThin;
        }

        public void esGr(bool value)
        {
            isThin = value;
        }

        public bool jsGX()
        {
            return isSubtle;
        }

        public void vsGA(bool value)
        {
            isSubtle = value;
        }

        public bool rsGL()
        {
            return alwaysFocusable;
        }

        public void NsGz(bool value)
        {
            alwaysFocusable = value;
        }

        private void SetMode(ButtonMode buttonMode, bool doSet)
        {
            if (doSet)
            {
                NsGq(nsGu() | buttonMode);
            }
            else
            {
                NsGq(nsGu() & ~buttonMode);
            }
        }

        public double rsEt()
        {
            return extraWidth;
        }

        /// <summary>
        /// Moves the width by the change. For example, width 100 with extra width going 0→10 gives
        /// 110, and going 10→4 then gives 104. The minimum size is set to the same value.
        /// </summary>
        public void IsEh(double value)
        {
            if (extraWidth != value)
            {
                double previous = extraWidth;
                extraWidth = value;
                global::Quaratia.SizeD newSize = new global::Quaratia.SizeD(Size.Width + extraWidth - previous, Size.Height);
                Size = newSize;
                MinimumSize = newSize;
            }
        }

        public void fsEn(EventHandler value)
        {
            if (checkedChangedHandlers == null)
            {
                checkedChangedHandlers = new rVz.qVm();
            }
            checkedChangedHandlers.Add(value, true);
        }

        public void GsEU(EventHandler value)
        {
            rVz.qVm handlers = checkedChangedHandlers;
            if (handlers != null)
            {
                handlers.Remove(value);
            }
        }

        protected virtual void CCDp(EventArgs e)
        {
            rVz.qVm handlers = checkedChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public bool Indeterminate { get; set; }

        public bool VsE0()
        {
            return isChecked;
        }

        /// <summary>
        /// Clears Indeterminate, raises the checked-changed event and repaints. ysEm below does the
        /// same without raising the event.
        /// </summary>
        public void KsEv(bool value)
        {
            if (isChecked == value)
            {
                return;
            }
            Indeterminate = false;
            isChecked = value;
            CCDp(EventArgs.Empty);
            Invalidate(false, false);
        }

        public void ysEm(bool value)
        {
            if (isChecked != value)
            {
                Indeterminate = false;
                isChecked = value;
                Invalidate(false, false);
            }
        }

        public void GsQl(yxda.Cxdq<bool> value)
        {
            XsQZ(value.Value, value.Indeterminate);
        }

        public void XsQZ(bool value, bool indeterminate)
        {
            if (VsE0() == value && Indeterminate == indeterminate)
            {
                return;
            }
            Indeterminate = indeterminate;
            // An indeterminate state always stores unchecked. For example, (true, true) stores
            // isChecked false and Indeterminate true.
            isChecked = value && !indeterminate;
            CCDp(EventArgs.Empty);
            Invalidate(false, false);
        }

        protected override void UCMD(C20.a2t keys)
        {
            // An inactive button ignores this entirely and does not call the base either.
            if (!IsEffectivelyActive())
            {
                return;
            }
            if (Toggle)
            {
                // A toggle flips its checked state through KsEv, so the checked-changed event
                // fires before the base handler runs.
                KsEv(!VsE0());
            }
            Invalidate(false, false);
            base.UCMD(keys);
        }

        public override void lCMn(QvZ.Sv4 e)
        {
            if (!IsEffectivelyActive())
            {
                base.lCMn(e);
                return;
            }

            // In split mode the split-click event is raised instead of the base handler. Without
            // an attached drop-down menu, menuOpen is set here directly; with a menu, its
            // visibility callback sets it.
            if (GsG5())
            {
                MCMt(e);
                if (bsEx() == null)
                {
                    menuOpen = true;
                }
            }
            else if (esGo())
            {
                SetFocused(true);
            }

            if (!GsG5())
            {
                base.lCMn(e);
            }
            Invalidate(false, false);
            e.evkM(true);
        }

        public bool nsEB()
        {
            return spaceClicks;
        }

        public void rsEJ(bool value)
        {
            spaceClicks = value;
        }

        public bool AsEq()
        {
            return openOnDownKey;
        }

        public bool osEO()
        {
            return openOnUpKey;
        }

        protected internal override void OnKeyStroke(Cvq.gv7 a)
        {
            AxKeys key = a.ivPu();
            // Space clicks the button only if spaceClicks is on, which the parameterless
            // constructor sets. The Up and Down keys raise a split click built as a single left
            // click at position zero. The base handler runs in every case.
            if (key == AxKeys.Space)
            {
                if (nsEB())
                {
                    PerformClick();
                    a.RvPa(true);
                }
            }
            else if (key == AxKeys.Up)
            {
                if (osEO())
                {
                    MCMt(new QvZ.Sv4(AxMouseButtons.Left, 1L, global::Geometry.Vector2D.Zero, 0d, 0d, 0d, 0d, false));
                    a.RvPa(true);
                }
            }
            else if (key == AxKeys.Down)
            {
                if (AsEq())
                {
                    MCMt(new QvZ.Sv4(AxMouseButtons.Left, 1L, global::Geometry.Vector2D.Zero, 0d, 0d, 0d, 0d, false));
                    a.RvPa(true);
                }
            }
            base.OnKeyStroke(a);
        }

        public nfA.afH bsEx()
        {
            return dropDownMenu;
        }

        public void JsEa(nfA.afH value)
        {
            // Unhooks the old menu before hooking the new one, so each menu holds at most one
            // visibility handler from this button. Passing null only detaches.
            if (dropDownMenu != null)
            {
                dropDownMenu.SsaC(new EventHandler(OnMenuVisibleChanged));
            }
            dropDownMenu = value;
            if (dropDownMenu != null)
            {
                dropDownMenu.QsaZ(new EventHandler(OnMenuVisibleChanged));
            }
        }

        public string esEg()
        {
            return checkedColorKey;
        }

        public void MsEP(string value)
        {
            checkedColorKey = value;
        }

        public nxAg.NxAU VsE3()
        {
            // The Tab context always uses one fixed color and ignores the checked color key.
            if (HsQD() == ControlContext.Tab)
            {
                return norratra.HtN.avcn().dvGt();
            }
            return norratra.HtN.avcn().CvQn(esEg());
        }

        private void OnMenuVisibleChanged(object sender, EventArgs e)
        {
            // Reads the currently attached menu, which JsEa keeps in step with the subscribed one.
            menuOpen = bsEx().Visible;
            Invalidate(false, false);
        }

        public override void qC2J(QvZ.Sv4 e)
        {
            // With a menu attached, menuOpen follows the menu's visibility instead, so it is reset
            // here only when there is no menu.
            if (bsEx() == null)
            {
                menuOpen = false;
            }
            SetFocused(false);
            base.qC2J(e);
        }

        protected internal override void VCln(System.EventArgs e)
        {
            Invalidate(false, false);
            base.VCln(e);
        }

        protected override void mC2Q(System.EventArgs e)
        {
            Invalidate(false, false);
            base.mC2Q(e);
        }

        public sealed override bool QCD6()
        {
            return false;
        }

        public GxQJ.NxQk MsEK()
        {
            return glyph;
        }

        public void usEQ(GxQJ.NxQk value)
        {
            glyph = value;
        }

        public string GsEE()
        {
            return backgroundColorKey;
        }

        public void ysEI(string value)
        {
            backgroundColorKey = value;
        }

        /// <summary>
        /// An empty key gives null, which the renderers receive as "no color". Otherwise the key is
        /// looked up again on every access. The hover, pressed and border helpers below work the
        /// same way.
        /// </summary>
        private System.Nullable<nxAg.NxAU> BackgroundColor
        {
            get
            {
                return (global::MelsaVan.StringExtensions.IsEmpty(GsEE()) ? default(System.Nullable<nxAg.NxAU>) : new System.Nullable<nxAg.NxAU>(norratra.HtN.avcn().CvQn(GsEE())));
            }
        }

        /// <summary>The brush of the background color; null when the button has no color key.</summary>
        public yxAb.GxAR xs8o()
        {
            return BackgroundColor?.Pm7S();
        }

        public string JsEC()
        {
            return hoverColorKey;
        }

        public void PsEb(string value)
        {
            hoverColorKey = value;
        }

        private System.Nullable<nxAg.NxAU> HoverColor()
        {
            return (global::MelsaVan.StringExtensions.IsEmpty(JsEC()) ? default(System.Nullable<nxAg.NxAU>) : new System.Nullable<nxAg.NxAU>(norratra.HtN.avcn().CvQn(JsEC())));
        }

        public string esE8()
        {
            return pressedColorKey;
        }

        public void DsEd(string value)
        {
            pressedColorKey = value;
        }

        private System.Nullable<nxAg.NxAU> PressedColor()
        {
            return (global::MelsaVan.StringExtensions.IsEmpty(esE8()) ? default(System.Nullable<nxAg.NxAU>) : new System.Nullable<nxAg.NxAU>(norratra.HtN.avcn().CvQn(esE8())));
        }

        public string bsEV()
        {
            return borderColorKey;
        }

        public void YsE2(string value)
        {
            borderColorKey = value;
        }

        private System.Nullable<nxAg.NxAU> BorderColor()
        {
            return (global::MelsaVan.StringExtensions.IsEmpty(bsEV()) ? default(System.Nullable<nxAg.NxAU>) : new System.Nullable<nxAg.NxAU>(norratra.HtN.avcn().CvQn(bsEV())));
        }

        public override void OnPaint(rvy.pvb e)
        {
            base.OnPaint(e);
            Ix7j.jx7C graphics = e.uvkq();
            norratra.HtN renderer = norratra.HtN.Current;
            ButtonRenderState state = VsQb();

            // The branches are checked in order, so picture with text takes precedence over custom
            // draw, custom draw over picture, and picture over link.
            if (fsGK())
            {
                // In the image-with-text branch, the selected image replaces the normal one only
                // in the Selected state. A checked button takes its text color from VsE3 instead
                // of the style.
                bool useSelectedImage = asQX() != null && G2e.a2K.Selected(state);
                ox7b.IImage picture = useSelectedImage ? asQX() : Image;
                nxAg.NxAU textColor = VsE0() ? VsE3() : GetStyle();
                renderer.wvez(graphics, state, Text, Link, Font, picture, esGv(), DsGG(), esGl(), osQ8(), ClientRectangle, gsGy(), HsQD(), KsG6(), jsGX(), textColor, CornerRadius, BackgroundColor, BorderColor(), HoverColor(), PressedColor(), useSelectedImage, OsQ5(), xsQN(), BsQ6());
            }
            else if (asGb())
            {
                renderer.IveH(graphics, state, KsG6(), ysQL(), ClientRectangle, gsGy(), OsIm, Text, HsQD(), FsGt(), UsGW());
            }
            else if (RsG3())
            {
                // Here the selected image is also used when the button is disabled.
                ox7b.IImage picture = asQX() != null && (G2e.a2K.Selected(state) || G2e.a2K.Disabled(state)) ? asQX() : Image;
                PxAo.FxAY bitmap = picture as PxAo.FxAY;
                // The color and effect mappings are passed only when the picture is a bitmap of
                // type FxAY and at least one mapping is set. Otherwise both are passed as null.
                if (bitmap != null && (OsQ5() != null || xsQN() != null))
                {
                    renderer.YveD(graphics, state, KsG6(), jsGX(), bitmap, osQ8(), ClientRectangle, gsGy(), HsQD(), rsEt(), asQX() != null, OsQ5(), xsQN(), false, BackgroundColor, BorderColor(), HoverColor(), PressedColor(), CornerRadius, BsQ6());
                }
                else
                {
                    renderer.YveD(graphics, state, KsG6(), jsGX(), picture, osQ8(), ClientRectangle, gsGy(), HsQD(), rsEt(), asQX() != null, null, null, false, BackgroundColor, BorderColor(), HoverColor(), PressedColor(), CornerRadius, BsQ6());
                }
            }
            else if (Link)
            {
                renderer.yvcw(graphics, state, Text, Font, ClientRectangle, HsQD(), MsGx(), psGg());
            }
            else
            {
                gxqi.Qxqy bounds = ClientRectangle;
                if (!bounds.IsEmpty(false))
                {
                    if (KsG6())
                    {
                        WvJ.yvk renderInfo = new WvJ.yvk();
                        renderInfo.pvl6(HsQD());
                        renderInfo.evlX(gsGy());
                        renderInfo.svZi(jsGX());
                        renderInfo.MvlN(ControlType.Button);
                        renderInfo.State = G2e.a2K.WviK(state);
                        renderInfo.KvZt(ClientRectangle);
                        renderInfo.Text = Text;
                        norratra.HtN.Bvcm(graphics, renderInfo, false, CornerRadius, BackgroundColor, BorderColor(), HoverColor(), PressedColor());
                    }
                    else
                    {
                        gxqi.Qxqy textBounds = ClientRectangle;
                        // The text rectangle is moved up by an asset offset that depends on the
                        // control size.
                        textBounds.Y = textBounds.Y - AppRuntime.AppHost.Assets.WveA(gsGy());
                        nxAg.NxAU normalColor = GetStyle();
                        nxAg.NxAU checkedColor = VsE3();
                        // The AdaptiveBar context replaces both the normal and the checked color.
                        if (HsQD() == ControlContext.AdaptiveBar)
                        {
                            normalColor = norratra.HtN.avcn().PrimaryTextColor;
                            checkedColor = nxAg.NxAU.gmHA();
                        }

                        nxAg.NxAU color;
                        // A disabled button always uses the disabled text color, whether it is
                        // checked or not.
                        if (IsEffectivelyActive())
                        {
                            color = VsE0() ? checkedColor : normalColor;
                        }
                        else
                        {
                            color = norratra.HtN.avcn().DisabledTextColor;
                        }
                        graphics.fCxL(Text, Font, new bxAi.MxAy(color), textBounds, bxAt.VxAv.cmSk());
                    }
                }
            }

            // The overlay is drawn after the content, so it lies over every branch above.
            if (RsQV())
            {
                renderer.eveL(graphics, state, ClientRectangle, HsQD());
            }

            // The glyph is filled into a fixed rectangle at (8,17) measuring 11x3: first with a
            // shadow color, then with the glyph's own brush. It is skipped while the button is
            // disabled.
            if (MsEK() != null && !G2e.a2K.Disabled(state))
            {
                gxqi.Qxqy glyphBounds = new gxqi.Qxqy(8d, 17d, 11d, 3d);
                nxAg.NxAU shadowColor = nxAg.NxAU.mmF9();
                graphics.tCym(shadowColor.Pm7S(), glyphBounds);
                graphics.tCym(MsEK().MCx1((nxqb.IPointQuad)glyphBounds, true), glyphBounds);
            }
        }

        /// <summary>
        /// Builds up the flags one by one. For example, a checked, hovered, disabled button gives
        /// Selected|MouseOver|Disabled. In the PublishDialog context a checked button never reports
        /// Selected. forceHover reports MouseOver even when hovering is turned off.
        /// </summary>
        protected ButtonRenderState VsQb()
        {
            ButtonRenderState state = ButtonRenderState.Normal;
            if (gs8e())
            {
                state = state | ButtonRenderState.Focused;
            }
            if (csoO())
            {
                state = state | ButtonRenderState.Capture;
            }
            if (VsE0() && HsQD() != ControlContext.PublishDialog)
            {
                state = state | ButtonRenderState.Selected;
            }
            if (wsGV() || (RsoB() && fsG9()))
            {
                state = state | ButtonRenderState.MouseOver;
            }
            if (!IsEffectivelyActive())
            {
                state = state | ButtonRenderState.Disabled;
            }
            if (Default)
            {
                state = state | ButtonRenderState.Default;
            }
            return state;
        }

        static wfO()
        {
            // Runs before any instance constructor, so ApplyControlSize's default branch can
            // already read dsI0. It is the same font used for RegularDoubleTallRegularFont.
            dsI0 = AppRuntime.AppHost.Assets.BvNx();
        }
    }
}
