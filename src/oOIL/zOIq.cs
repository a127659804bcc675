namespace oOIL
{
    using System;
    using b14t;
    using FontServices;
    using gUig;
    using KABK;
    using lIy9;
    using pIyO;
    using q1JU;
    using S18i;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.WindowlessControls;
    using Size2D = global::Geometry.Size2D;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using pA5n = global::Geometry.Rect;
    using States = global::Quaratia.Platform.PlatformEnumExtensions;

    /// <summary>
    /// Button of build A: text, picture, text with picture, custom-drawn glyph or link, with
    /// toggle, split and drop-down behaviour (the twin of build C's Eff.wfO).
    /// </summary>
    public partial class zOIq : YOL6.TOLR
    {
        private bool menuOpen;
        private ControlContext context;
        private dAPE placement;
        private Func<uABq.BrushBase, uABq.BrushBase> colorMapping;
        private Func<AxShape.AxLinePen, AxShape.AxLinePen> effectMapping;
        private WeakEvent<P1J1> splitClickHandlers;
        private EAkj.xAkT image;
        private EAkj.xAkT selectedImage;
        private CustomDrawType customDrawType;
        private ControlSize controlSize;
        public static readonly FontSpec CO1z;
        private Size2D imagePadding;
        private Size2D textPadding;
        private string text = "";
        private ButtonMode mode;
        private AxStringAlignment textAlignment = AxStringAlignment.Far;
        private Position imagePosition = Position.Left;
        private double imageSpacing;
        private bool forceHover;
        private bool isThin;
        private bool isSubtle;
        private bool alwaysFocusable;
        private double extraWidth;
        private SimpleWeakEvent checkedChangedHandlers;
        private bool isChecked;
        private bool spaceClicks;
        private readonly bool openOnDownKey;
        private readonly bool openOnUpKey;
        private JU8a.Popup dropDownMenu;
        private string checkedColorKey;
        private gAlY.qAlB glyph;
        private string backgroundColorKey;
        private string hoverColorKey;
        private string pressedColorKey;
        private string borderColorKey = lLQ0.ELQe.ULf1(30200);
        private Size2D? imageSize;

        public void TOIt(ControlContext value)
        {
            context = value;
        }

        public dAPE AOIm()
        {
            return placement;
        }

        public void mOIh(dAPE value)
        {
            placement = value;
        }

        public zOIq()
        {
            // The Font is set before any sizing runs because the size calculations below measure
            // Text with it.
            base.Font = yUir.Current.iUY9();
            yOsO(true);
            jFry(true);
            spaceClicks = true;
            openOnDownKey = true;
            openOnUpKey = false;
            isThin = true;
            isSubtle = true;
            context = ControlContext.Panel;
            gOyc(yUir.Current.TU33());
            CornerRadius = 2d;
            // Needed because nOIp ignores a value equal to the current one, so a fresh Regular
            // button would otherwise never get its font and height applied.
            ApplyControlSize();
            checkedColorKey = ILZ2();
        }

        public zOIq(string buttonText, ControlSize buttonSize = ControlSize.Regular, bool makeThin = false, bool autoSize = true, ControlContext buttonContext = ControlContext.Panel)
            : this()
        {
            Text = buttonText;
            UO9S(autoSize);
            TOIt(buttonContext);
            nOIp(buttonSize);
            JOyk(makeThin);
        }

        public zOIq(EAkj.xAkT image, Size2D size, bool useThinBorder = false, bool autoSize = false, Func<uABq.BrushBase, uABq.BrushBase> colorMapping = null)
            : this()
        {
            // The Image setter switches the button into Picture mode, so the padding and border
            // set after it work on a picture button.
            Image = image;
            dOIW(colorMapping);
            zOyr(size);
            JOyk(useThinBorder);
            UO9S(autoSize);
        }

        public zOIq(EAkj.xAkT image, string text, Position position, int spacing, ControlSize size = ControlSize.Regular)
            : this()
        {
            rOyi(position);
            XOy3(spacing);
            Text = text;
            Image = image;
            nOIp(size);
            // Text padding is zeroed because the combined layout adds it to the text-and-image
            // size, and the default would enlarge that size.
            gOyc(new Size2D(0d, 0d));
            UO9S(true);
        }

        public void dOIW(Func<uABq.BrushBase, uABq.BrushBase> value)
        {
            colorMapping = value;
        }

        public void wOIS(Func<AxShape.AxLinePen, AxShape.AxLinePen> value)
        {
            effectMapping = value;
        }

        public override bool kLSk()
        {
            // Focus needs the base check first; then alwaysFocusable wins, otherwise only thin
            // buttons that are not links take focus.
            if (!base.kLSk())
            {
                return false;
            }
            if (alwaysFocusable)
            {
                return true;
            }
            return isThin && !Link;
        }

        /// <summary>
        /// Adds a handler told when a split button is pressed (or opened from the keyboard).
        /// </summary>
        public void JO1X(EventHandler<P1J1> value)
        {
            if (splitClickHandlers == null)
            {
                splitClickHandlers = new WeakEvent<P1J1>();
            }
            splitClickHandlers.Add(value, true);
        }

        protected virtual void OnSplitClick(P1J1 e)
        {
            WeakEvent<P1J1> handlers = splitClickHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public EAkj.xAkT Image
        {
            get
            {
                return image;
            }
            set
            {
                // Any image, null included, turns Picture mode on; it is not cleared again here.
                image = value;
                SetMode(ButtonMode.Picture, true);
                RecalculateSize();
                COF6(false, false);
            }
        }

        public void YOIk(Size2D? value)
        {
            imageSize = value;
        }

        public void jOIC(EAkj.xAkT value)
        {
            selectedImage = value;
        }

        public void hOIP(CustomDrawType value)
        {
            customDrawType = value;
            // A draw type always adds CustomDraw to the modes already set.
            SetMode(ButtonMode.CustomDraw, true);
            COF6(false, false);
        }

        public override FontSpec Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                if (EO9Z())
                {
                    RecalculateTextSize();
                }
            }
        }

        public ControlSize fOI2()
        {
            return controlSize;
        }

        public void nOIp(ControlSize value)
        {
            // Assigning the current size does nothing, so the font and height are not reapplied.
            if (controlSize != value)
            {
                controlSize = value;
                ApplyControlSize();
            }
        }

        protected double HeightFor(ControlSize size)
        {
            // Tab buttons take their height from FUi7, every other context from kUik.
            if (context != ControlContext.Tab)
            {
                return yUir.Current.kUik(size);
            }
            return yUir.Current.FUi7(size);
        }

        private void ApplyControlSize()
        {
            // Small and Mini share one font (8.5), Micro takes 7.5 and RegularDoubleTall 10.5;
            // any size not listed, Regular included, uses CO1z (9).
            switch (controlSize)
            {
                case ControlSize.Small:
                case ControlSize.Mini:
                    Font = yUir.Current.TUYB();
                    break;
                case ControlSize.Micro:
                    Font = yUir.Current.HUYG();
                    break;
                case ControlSize.RegularDoubleTall:
                    Font = yUir.Current.wUYA();
                    break;
                default:
                    Font = CO1z;
                    break;
            }

            // Picture and custom-drawn buttons are sized from content and padding, not from the
            // font.
            if (HasMode(ButtonMode.Picture) || HasMode(ButtonMode.CustomDraw))
            {
                RecalculateSize();
                return;
            }

            if (EO9Z())
            {
                double height = HeightFor(controlSize);
                BO9L(new Size2D(PO9q().Width, height));
                Height = height;
            }
        }

        public void zOyr(Size2D value)
        {
            // The same padding does not resize; gOyc has no such check and always recalculates.
            if (imagePadding != value)
            {
                imagePadding = value;
                RecalculateSize();
            }
        }

        public void gOyc(Size2D value)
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
                // Setting the same string neither resizes nor repaints.
                if (text != value)
                {
                    text = value;
                    if (EO9Z())
                    {
                        RecalculateTextSize();
                    }
                    COF6(false, false);
                }
            }
        }

        protected override void mLpK(EventArgs e)
        {
            if (EO9Z())
            {
                if (HasMode(ButtonMode.Picture))
                {
                    RecalculateSize();
                }
                else
                {
                    RecalculateTextSize();
                }
            }
            base.mLpK(e);
        }

        private void RecalculateSize()
        {
            if (HasTextAndImage())
            {
                LayoutTextAndImage();
                return;
            }
            Size2D size = sOIH();
            BO9L(size);
            Size = size;
            UpdateCornerRadius();
        }

        /// <summary>
        /// A picture button's size is the image plus padding (a 16x16 image with padding 4,4 gives
        /// 20x20); otherwise the square of the size class plus padding.
        /// </summary>
        public Size2D sOIH()
        {
            if (HasMode(ButtonMode.Picture) && EO9Z() && Image != null)
            {
                return Image.Size + imagePadding;
            }
            return yUir.Current.MUiP(controlSize) + imagePadding;
        }

        private void UpdateCornerRadius()
        {
            // Only auto-sized-off picture buttons that are not RegularWide get the 4 px radius.
            if (HasTextAndImage() || EO9Z() || Image == null || controlSize == ControlSize.RegularWide)
            {
                return;
            }
            CornerRadius = 4d;
        }

        private void RecalculateTextSize()
        {
            if (HasTextAndImage())
            {
                LayoutTextAndImage();
                return;
            }
            if (HasMode(ButtonMode.Picture))
            {
                RecalculateSize();
                return;
            }

            // Measured with a 10000 width limit, in practice on one unwrapped line.
            Size2D textSize = XOFN.YOFg.bOFb(Text, Font, 10000d, true);
            if (Link && Image != null)
            {
                Size2D linkSize = new Size2D(textSize.Width + yUir.Current.pUY7(), textSize.Height);
                Size = linkSize;
                BO9L(linkSize);
                return;
            }

            Size2D newSize;
            if (Link)
            {
                // A plain link takes exactly the text size.
                newSize = textSize;
            }
            else
            {
                // Other buttons take the padded text width and the size-class height.
                newSize = new Size2D(textSize.Width + textPadding.Width, HeightFor(controlSize));
            }
            Size = newSize;
            BO9L(newSize);
        }

        protected void LayoutTextAndImage()
        {
            Size2D textSize = !string.IsNullOrEmpty(Text) ? XOFN.YOFg.bOFb(Text, Font, 10000d, true) : Size2D.Zero;
            Size2D pictureSize = Image.Size;
            double height = 0d;
            double width = 0d;
            switch (imagePosition)
            {
                case Position.Left:
                case Position.Right:
                    // Side by side: text 40 + text padding 8 + image padding 4 + image 16 +
                    // spacing 4 gives 72; the height comes from the size class.
                    width = textSize.Width + textPadding.Width + imagePadding.Width + pictureSize.Width + imageSpacing;
                    height = yUir.Current.kUik(controlSize);
                    break;
                case Position.Top:
                case Position.Bottom:
                    height = textSize.Height + textPadding.Height + imagePadding.Height + pictureSize.Height + imageSpacing;
                    width = Math.Max(textSize.Width + textPadding.Width, pictureSize.Width + imagePadding.Width);
                    break;
            }
            Size2D newSize = new Size2D(width, height);
            BO9L(newSize);
            Size = newSize;
        }

        public void zOyy(ButtonMode value)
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

        public void EOyF(AxStringAlignment value)
        {
            textAlignment = value;
        }

        /// <summary>
        /// Text-and-image layout needs both the Picture flag and a non-empty text.
        /// </summary>
        private bool HasTextAndImage()
        {
            return !string.IsNullOrEmpty(Text) && HasMode(ButtonMode.Picture);
        }

        public void rOyi(Position value)
        {
            if (imagePosition != value)
            {
                imagePosition = value;
                if (HasTextAndImage())
                {
                    LayoutTextAndImage();
                }
            }
        }

        public void XOy3(double value)
        {
            if (imageSpacing == value)
            {
                return;
            }
            imageSpacing = value;
            if (HasTextAndImage())
            {
                LayoutTextAndImage();
            }
        }

        public void DOyw(bool value)
        {
            SetMode(ButtonMode.CustomDraw, value);
            RecalculateSize();
        }

        public void rOym(bool value)
        {
            // Stored inverted, so the default mode of none means capturable and mouse-overable.
            SetMode(ButtonMode.NotCapturable, !value);
        }

        public bool OOyo()
        {
            return !HasMode(ButtonMode.NotMouseOverable);
        }

        public void NOyQ(bool value)
        {
            SetMode(ButtonMode.NotMouseOverable, !value);
        }

        public void LOyn(bool value)
        {
            forceHover = value;
        }

        public void BOyW(bool value)
        {
            SetMode(ButtonMode.SplitButton, value);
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
            // Every bit of buttonMode must be set.
            return (mode & buttonMode) == buttonMode;
        }

        public void JOyk(bool value)
        {
            isThin = value;
        }

        public void rOyC(bool value)
        {
            isSubtle = value;
        }

        public void mOyP(bool value)
        {
            alwaysFocusable = value;
        }

        private void SetMode(ButtonMode buttonMode, bool doSet)
        {
            mode = doSet ? mode | buttonMode : mode & ~buttonMode;
        }

        public void YOy8(double value)
        {
            // Only the change is applied to the width: 100 wide going from 0 to 20 gives 120, and
            // then from 20 to 5 gives 105.
            if (extraWidth != value)
            {
                double previous = extraWidth;
                extraWidth = value;
                Size2D newSize = new Size2D(Size.Width + extraWidth - previous, Size.Height);
                Size = newSize;
                BO9L(newSize);
            }
        }

        public void gO1u(EventHandler value)
        {
            if (checkedChangedHandlers == null)
            {
                checkedChangedHandlers = new SimpleWeakEvent();
            }
            checkedChangedHandlers.Add(value, true);
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            SimpleWeakEvent handlers = checkedChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        public bool Indeterminate { get; set; }

        public bool dOyz()
        {
            return isChecked;
        }

        public void NO1x(bool value)
        {
            if (isChecked == value)
            {
                return;
            }
            // A definite checked state always clears Indeterminate.
            Indeterminate = false;
            isChecked = value;
            OnCheckedChanged(EventArgs.Empty);
            COF6(false, false);
        }

        /// <summary>
        /// Silent variant of NO1x: updates the state and repaints, raises no handlers.
        /// </summary>
        public void pO1g(bool value)
        {
            if (isChecked != value)
            {
                Indeterminate = false;
                isChecked = value;
                COF6(false, false);
            }
        }

        public void eOI3(bool value, bool indeterminate)
        {
            if (isChecked == value && Indeterminate == indeterminate)
            {
                return;
            }
            Indeterminate = indeterminate;
            // An indeterminate state is always stored as unchecked.
            isChecked = value && !indeterminate;
            OnCheckedChanged(EventArgs.Empty);
            COF6(false, false);
        }

        protected override void GL0S(c14w e)
        {
            // A disabled button neither toggles nor reaches the click handlers.
            if (!CO95())
            {
                return;
            }
            if (Toggle)
            {
                NO1x(!isChecked);
            }
            COF6(false, false);
            base.GL0S(e);
        }

        public override void DL04(P1J1 e)
        {
            if (!CO95())
            {
                base.DL04(e);
                return;
            }

            // A split button raises its split click in place of the base press. menuOpen is set
            // here only without a drop-down menu; with one it follows the menu's visibility.
            bool split = HasMode(ButtonMode.SplitButton);
            if (split)
            {
                OnSplitClick(e);
                if (dropDownMenu == null)
                {
                    menuOpen = true;
                }
            }
            else if (!HasMode(ButtonMode.NotCapturable))
            {
                iOs5(true);
            }

            if (!split)
            {
                base.DL04(e);
            }
            COF6(false, false);
            e.b1Jm(true);
        }

        protected internal override void OL0r(p18b a)
        {
            AxKeys key = a.Q18m();
            if (key == AxKeys.Space)
            {
                if (spaceClicks)
                {
                    POLP();
                    a.J18n(true);
                }
            }
            else if ((key == AxKeys.Up && openOnUpKey) || (key == AxKeys.Down && openOnDownKey))
            {
                // The key opens the split action as a single left click at the origin.
                OnSplitClick(new P1J1(AxMouseButtons.Left, 1L, dAPE.Zero, 0d, 0d, 0d, 0d, false));
                a.J18n(true);
            }
            base.OL0r(a);
        }

        public void AO1V(bool value)
        {
            spaceClicks = value;
        }

        public void dO1M(JU8a.Popup value)
        {
            // The handler leaves the old menu first, so it cannot keep updating menuOpen.
            if (dropDownMenu != null)
            {
                dropDownMenu.VisibleChanged -= OnMenuVisibleChanged;
            }
            dropDownMenu = value;
            if (dropDownMenu != null)
            {
                dropDownMenu.VisibleChanged += OnMenuVisibleChanged;
            }
        }

        private fABu CheckedTextColor()
        {
            if (context == ControlContext.Tab)
            {
                return yUir.zUBD().StrongContrastTextColor;
            }
            return yUir.zUBD().zUru(checkedColorKey);
        }

        private void OnMenuVisibleChanged(object sender, EventArgs e)
        {
            menuOpen = dropDownMenu.Visible;
            COF6(false, false);
        }

        public override void zLWM(P1J1 e)
        {
            if (dropDownMenu == null)
            {
                menuOpen = false;
            }
            iOs5(false);
            base.zLWM(e);
        }

        protected override void cLWe(EventArgs e)
        {
            COF6(false, false);
            base.cLWe(e);
        }

        public void VO1j(gAlY.qAlB value)
        {
            glyph = value;
        }

        public void nO1F(string value)
        {
            checkedColorKey = value;
        }

        public void xO1B(string value)
        {
            backgroundColorKey = value;
        }

        public void JO1E(string value)
        {
            hoverColorKey = value;
        }

        public void GO1h(string value)
        {
            pressedColorKey = value;
        }

        public void eO1n(string value)
        {
            borderColorKey = value;
        }

        private static fABu? KeyColor(string key)
        {
            // An empty key yields no color, and the renderer then uses its own.
            return string.IsNullOrEmpty(key) ? default(fABu?) : yUir.zUBD().zUru(key);
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            base.OnPaint(e);
            xAkU.PAk1 graphics = e.a1Jl();
            yUir renderer = yUir.Current;
            ButtonRenderState state = JOIE();
            pA5n bounds = wO9U();
            fABu? background = KeyColor(backgroundColorKey);
            fABu? border = KeyColor(borderColorKey);
            fABu? hover = KeyColor(hoverColorKey);
            fABu? pressed = KeyColor(pressedColorKey);

            // Text with image must come before the plain Picture check; both carry the flag.
            if (HasTextAndImage() || (HasMode(ButtonMode.Picture) && !HasMode(ButtonMode.CustomDraw) && Image != null))
            {
                // The selected image replaces the image when selected; a picture-only button
                // also shows it when disabled.
                bool useSelected = selectedImage != null && (States.Selected(state) || (!HasTextAndImage() && States.Disabled(state)));
                fABu textColor = isChecked ? CheckedTextColor() : pOHI();
                renderer.tUip(graphics, state, HasTextAndImage() ? Text : "", Link, Font, useSelected ? selectedImage : Image, imagePadding, imagePosition, imageSpacing, placement, bounds, controlSize, context, isThin, isSubtle, textColor, CornerRadius, background, hover, border, pressed, useSelected, colorMapping, effectMapping, imageSize);
            }
            else if (HasMode(ButtonMode.CustomDraw))
            {
                renderer.BUiW(graphics, state, isThin, customDrawType, bounds, controlSize, textPadding, Text, context, 1, Size2D.Zero);
            }
            else if (Link)
            {
                EAnD.cAn7 format = new EAnD.cAn7(textAlignment, AxStringAlignment.Center, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                graphics.PFgp(Text, Font.iAoC(), States.t1Pp(state, yUir.zUBD().LinkMouseoverColor, yUir.zUBD().LinkMouseoverColor, yUir.zUBD().DisabledTextColor), bounds, format);
            }
            else if (bounds.Width != 0d && bounds.Height != 0d)
            {
                if (isThin)
                {
                    AUV7.yUVk renderInfo = new AUV7.yUVk();
                    renderInfo.sUV4(context);
                    renderInfo.UUV2(controlSize);
                    renderInfo.oUVC(ControlType.Button);
                    renderInfo.State = States.L15r(state);
                    renderInfo.CUIN(bounds);
                    renderInfo.Text = Text;
                    yUir.oUB1(graphics, renderInfo, false, CornerRadius, background, border, hover, pressed);
                }
                else
                {
                    // The text is shifted upward by rUi8 for the size class before drawing.
                    pA5n textBounds = bounds;
                    textBounds.Y = textBounds.Y - renderer.rUi8(controlSize);
                    fABu normalColor = context == ControlContext.AdaptiveBar ? yUir.zUBD().PrimaryTextColor : pOHI();
                    fABu checkedColor = context == ControlContext.AdaptiveBar ? fABu.jAt1() : CheckedTextColor();
                    fABu color = CO95() ? (isChecked ? checkedColor : normalColor) : yUir.zUBD().DisabledTextColor;
                    graphics.PFgp(Text, Font, color.pABp(), textBounds);
                }
            }

            if (glyph != null && !States.Disabled(state))
            {
                // The glyph and its shadow use fixed bounds of 8,17 with a size of 11x3, whatever
                // the button size; they are skipped when the button is disabled.
                pA5n glyphBounds = new pA5n(8d, 17d, 11d, 3d);
                graphics.aFg7(fABu.jABk(255, 231, 231, 231).pABp(), glyphBounds);
                graphics.aFg7(glyph.AFNe((NA5v.GA5f)glyphBounds, true), glyphBounds);
            }
        }

        protected ButtonRenderState JOIE()
        {
            ButtonRenderState state = ButtonRenderState.Normal;
            if (kOsP())
            {
                state = state | ButtonRenderState.Focused;
            }
            if (TOsR())
            {
                state = state | ButtonRenderState.Capture;
            }
            // In a PublishDialog a checked button is not drawn as Selected.
            if (isChecked && context != ControlContext.PublishDialog)
            {
                state = state | ButtonRenderState.Selected;
            }
            // forceHover adds MouseOver without the pointer; a real hover counts only when
            // mouse-over is not switched off.
            if (forceHover || (YOs7() && OOyo()))
            {
                state = state | ButtonRenderState.MouseOver;
            }
            if (!CO95())
            {
                state = state | ButtonRenderState.Disabled;
            }
            return state;
        }

        static zOIq()
        {
            // Read once, then reused by every button whose size class has no own font.
            CO1z = yUir.Current.iUY9();
        }
    }
}
