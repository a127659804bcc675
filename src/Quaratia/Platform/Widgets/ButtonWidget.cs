/*
 * A button control that can act as a plain push button, a text link, a picture, a picture with a
 * caption, or a custom-drawn glyph. Which of these it is depends on bit flags in a ButtonMode
 * value. Setters that change text, font, control size, image, padding or icon placement re-run one
 * of UpdateSize, ResizeToContent, UpdateTextLayout or LayoutImageWithText, and these write both
 * Size and the preferred size. Clicks, the Space key and mouse-down drive the checked state,
 * capture and the drop-down event. OnPaint turns focus, capture, check, hover, enabled and default
 * state into a ButtonRenderState and passes it to ButtonSkin through the branch for the current
 * mode.
 */
#nullable enable
using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using AxRect = global::Geometry.Rect;
using StringUtil = global::MelsaVan.StringExtensions;
using AxColor = global::XrKJ.WrKo;
using ClickEventArgs = global::C20.a2t;
using TextFormat = global::TextFormatting.TextFormat;
using AxFont = global::orKY.DrKi;
using AxMouseEventArgs = global::K7T.C7v;
using AxPaintEventArgs = global::N7s.v7P;
using AxSize = global::Geometry.Size2D;
using AxBrush = global::PrKP.xrK4;
using AxImage = global::BrbP.Jrb4;
using AxKeyEventArgs = global::Cvq.gv7;

namespace Quaratia.Platform.Widgets
{
    /// <summary>
    /// Most behaviour depends on _buttonMode flags rather than on separate booleans, so the Link,
    /// Toggle, picture, custom-draw, split-button and capture settings all share one field through
    /// SetButtonModeFlag.
    /// </summary>
    public class ButtonWidget : Qw3.kwG
    {
        /// <summary>
        /// True while a split button's drop-down is shown; it is set on mouse-down, mirrored from
        /// the menu's visibility when a menu is attached, and reset on mouse-up only when there is
        /// no menu.
        /// </summary>
        private bool _dropDownOpen;
        private ControlContext _context;
        /// <summary>
        /// Stored only to be handed to the skin's image painting calls.
        /// </summary>
        private KeyModifiers _modifiers;
        private bool _default;
        private bool _showOverlay;
        private Func<AxBrush, AxBrush>? _imageBrushTransform;
        private Func<AxEffect, AxEffect>? _imageEffectTransform;
        private WeakEvent<AxMouseEventArgs>? _dropDown;
        private AxImage? _image;
        private AxSize? _imageSize;
        private AxImage? _alternateImage;
        private CustomDrawType _customDrawType;
        /// <summary>
        /// Starts at 1 in the parameterless constructor and is passed unchanged to PaintCustom.
        /// </summary>
        private int _customDrawVariant;
        private ControlSize _controlSize;
        public static readonly AxFont DefaultRegularFont;
        private AxSize _imagePadding;
        private AxSize _padding;
        /// <summary>
        /// Public field read only by the custom-draw paint branch.
        /// </summary>
        public AxSize CustomDrawOffset;
        private string _text;
        private ButtonMode _buttonMode;
        private LinkUnderlineMode _linkUnderline;
        private AxStringAlignment _textAlignment;
        private Position _iconPosition;
        private double _iconSpacing;
        private bool _highlighted;
        private bool _grouped;
        private bool _showBackground;
        private bool _showBorder;
        private bool _alwaysFocusable;
        /// <summary>
        /// Width already added to Size by SetExtraWidth; it is kept so a later change can apply
        /// just the difference.
        /// </summary>
        private double _extraWidth;
        private WeakEvent? _checkedChanged;
        private bool _indeterminate;
        private bool _checked;
        private bool _clickOnSpace;
        /// <summary>
        /// Both drop-down key flags are readonly and set only in the constructor: Down opens the
        /// drop-down, Up does not.
        /// </summary>
        private readonly bool _dropDownOnDownKey;
        private readonly bool _dropDownOnUpKey;
        private PopupMenu? _dropDownMenu;
        private string _checkedTextColorName;
        private AxFill? _swatchFill;
        private string? _backgroundColorName;
        private string? _borderColorName;
        private string? _hoverColorName;
        private string _foregroundColorName;

        public ControlContext GetContext()
        {
            return _context;
        }

        public void SetContext(ControlContext context)
        {
            _context = context;
        }

        public KeyModifiers GetModifiers()
        {
            return _modifiers;
        }

        public void SetModifiers(KeyModifiers modifiers)
        {
            _modifiers = modifiers;
        }

        public bool Default
        {
            get { return _default; }
            set
            {
                _default = value;
            }
        }

        /// <summary>
        /// Every other constructor chains here first. The order matters: the padding must be set
        /// before UpdateSize so any text layout it triggers uses it. UpdateSize replaces the skin
        /// default font with the one for the current _controlSize. SetExtraWidth(0) changes nothing
        /// because the field already holds 0.
        /// </summary>
        public ButtonWidget()
        {
            _customDrawVariant = 1;
            CustomDrawOffset = new AxSize(0d, 0d);
            _text = "";
            _textAlignment = AxStringAlignment.Far;
            _iconPosition = Position.Left;
            _checkedTextColorName = StringTable.Get(33088);
            _foregroundColorName = StringTable.Get(30200);
            base.Font = ButtonSkin.Current.DefaultFont();
            SetSelectable(true);
            SetTabStop(true);
            SetClickOnSpace(true);
            _dropDownOnDownKey = true;
            _dropDownOnUpKey = false;
            SetExtraWidth(0d);
            SetShowBackground(true);
            SetShowBorder(true);
            SetContext(ControlContext.Panel);
            SetPadding(UiTheme.Instance().DefaultPadding());
            CornerRadius = 2.0;
            UpdateSize();
            SetCheckedTextColorName(GetDefaultColorName());
        }

        /// <summary>
        /// SetControlSize returns early when the size equals the current one, so the font chosen by
        /// the chained constructor stays in that case; otherwise UpdateSize sets the new font and,
        /// when auto-sized, the Font setter re-measures the text set just before.
        /// </summary>
        public ButtonWidget(string text, ControlSize size = ControlSize.Regular, bool showBackground = false, bool focusable = true, ControlContext context = ControlContext.Panel) : this()
        {
            Text = text;
            SetFocusable(focusable);
            SetContext(context);
            SetControlSize(size);
            SetShowBackground(showBackground);
        }

        /// <summary>
        /// The Image setter sizes the control before the padding is known; SetImagePadding then
        /// resizes again, but only if the padding differs from the current value.
        /// </summary>
        public ButtonWidget(AxImage image, AxSize imagePadding, bool showBackground = false, bool focusable = false, Func<AxBrush, AxBrush>? imageBrushTransform = null) : this()
        {
            Image = image;
            SetImageBrushTransform(imageBrushTransform);
            SetImagePadding(imagePadding);
            SetShowBackground(showBackground);
            SetFocusable(focusable);
        }

        /// <summary>
        /// Icon position and spacing are set while Text is still empty, so they cause no layout.
        /// The Image setter then turns on the Picture flag, and with text present ResizeToContent
        /// lays out image and caption. SetPadding(0,0) lays them out again without text padding.
        /// </summary>
        public ButtonWidget(AxImage image, string text, Position iconPosition, int iconSpacing, ControlSize size = ControlSize.Regular) : this()
        {
            SetIconPosition(iconPosition);
            SetIconSpacing(iconSpacing);
            Text = text;
            Image = image;
            SetControlSize(size);
            SetPadding(new AxSize(0d, 0d));
            SetFocusable(true);
        }

        public bool GetShowOverlay()
        {
            return _showOverlay;
        }

        public void SetShowOverlay(bool value)
        {
            _showOverlay = value;
            Invalidate(false, false);
        }

        public Func<AxBrush, AxBrush>? GetImageBrushTransform()
        {
            return _imageBrushTransform;
        }

        public void SetImageBrushTransform(Func<AxBrush, AxBrush>? transform)
        {
            _imageBrushTransform = transform;
        }

        public Func<AxEffect, AxEffect>? GetImageEffectTransform()
        {
            return _imageEffectTransform;
        }

        public void SetImageEffectTransform(Func<AxEffect, AxEffect>? transform)
        {
            _imageEffectTransform = transform;
        }

        /// <summary>
        /// The checks run in order: the base class can veto, AlwaysFocusable then wins over
        /// everything else, and otherwise the button needs a visible background and must not be a
        /// link. For example, a link with a background and AlwaysFocusable off is not focusable.
        /// </summary>
        public override bool IsFocusable()
        {
            if (!base.IsFocusable())
            {
                return false;
            }

            if (GetAlwaysFocusable())
            {
                return true;
            }

            if (!GetShowBackground())
            {
                return false;
            }

            return !Link;
        }

        /// <summary>
        /// The weak event is created on the first subscription only, so RemoveDropDown and
        /// OnDropDown must tolerate it being null.
        /// </summary>
        public void AddDropDown(EventHandler<AxMouseEventArgs> handler)
        {
            if (_dropDown == null)
            {
                _dropDown = new WeakEvent<AxMouseEventArgs>();
            }

            _dropDown.Add(handler, true);
        }

        public void RemoveDropDown(EventHandler<AxMouseEventArgs> handler)
        {
            WeakEvent<AxMouseEventArgs>? dropDown = _dropDown;
            dropDown?.Remove(handler);
        }

        /// <summary>
        /// Raised on mouse-down for split buttons and by the Up/Down keys in OnKeyDown; nothing
        /// happens if no handler was ever added.
        /// </summary>
        protected virtual void OnDropDown(AxMouseEventArgs e)
        {
            _dropDown?.Raise(this, e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate(false, false);
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Each assignment, null included, turns the Picture flag on, and nothing in this class
        /// turns it off again. The size is then recomputed before the repaint is requested.
        /// </summary>
        public AxImage? Image
        {
            get { return _image; }
            set
            {
                _image = value;
                SetButtonModeFlag(ButtonMode.Picture, true);
                ResizeToContent();
                Invalidate(false, false);
            }
        }

        public AxSize? GetImageSize()
        {
            return _imageSize;
        }

        /// <summary>
        /// Only passed to the skin at paint time; setting it does not resize the control.
        /// </summary>
        public void SetImageSize(AxSize? size)
        {
            _imageSize = size;
        }

        public AxImage? GetAlternateImage()
        {
            return _alternateImage;
        }

        public void SetAlternateImage(AxImage? image)
        {
            _alternateImage = image;
        }

        public CustomDrawType GetCustomDrawType()
        {
            return _customDrawType;
        }

        /// <summary>
        /// Sets the CustomDraw flag like SetCustomDraw but, unlike it, does not call
        /// ResizeToContent.
        /// </summary>
        public void SetCustomDrawType(CustomDrawType type)
        {
            _customDrawType = type;
            SetButtonModeFlag(ButtonMode.CustomDraw, true);
            Invalidate(false, false);
        }

        public int GetCustomDrawVariant()
        {
            return _customDrawVariant;
        }

        public void SetCustomDrawVariant(int variant)
        {
            _customDrawVariant = variant;
        }

        /// <summary>
        /// Re-measuring happens only for auto-sized buttons; a fixed-size button keeps its bounds
        /// when the font changes.
        /// </summary>
        public override AxFont Font
        {
            get => base.Font;
            set
            {
                base.Font = value;
                if (IsAutoSize())
                {
                    UpdateTextLayout();
                }
            }
        }

        public ControlSize GetControlSize()
        {
            return _controlSize;
        }

        public void SetControlSize(ControlSize size)
        {
            if (_controlSize == size)
            {
                return;
            }

            _controlSize = size;
            UpdateSize();
        }

        /// <summary>
        /// Tab-context buttons take the theme's tab height for the size; every other context takes
        /// the ordinary control height.
        /// </summary>
        protected double GetControlHeight(ControlSize size)
        {
            if (GetContext() != ControlContext.Tab)
            {
                return UiTheme.Instance().ControlHeight(size);
            }

            return UiTheme.Instance().TabHeight(size);
        }

        /// <summary>
        /// Small and Mini share the tiny font, Micro uses the small font, the two double-tall sizes
        /// use the regular and large fonts, and all other sizes use the static DefaultRegularFont.
        /// Because the assignment goes through the Font property, auto-sized buttons are re-laid
        /// out there as well. Pictures and custom-drawn buttons are then sized to their content.
        /// Auto-sized text buttons get the theme height as both preferred and actual height.
        /// </summary>
        private void UpdateSize()
        {
            switch (_controlSize)
            {
                case ControlSize.Small:
                case ControlSize.Mini:
                    Font = UiTheme.Instance().TinyFont();
                    break;
                case ControlSize.Micro:
                    Font = UiTheme.Instance().SmallFont();
                    break;
                case ControlSize.RegularDoubleTallRegularFont:
                    Font = UiTheme.Instance().RegularFont();
                    break;
                case ControlSize.RegularDoubleTall:
                    Font = UiTheme.Instance().LargeFont();
                    break;
                default:
                    Font = DefaultRegularFont;
                    break;
            }

            if (IsPicture() || IsCustomDraw())
            {
                ResizeToContent();
                return;
            }

            if (IsAutoSize())
            {
                double height = GetControlHeight(GetControlSize());
                SetPreferredHeight(height);
                Height = height;
            }
        }

        public AxSize GetImagePadding()
        {
            return _imagePadding;
        }

        public void SetImagePadding(AxSize padding)
        {
            // Written as a negated inequality; it returns when the new padding equals the current
            // one, so repeated calls do not resize.
            if (!(_imagePadding != padding))
            {
                return;
            }

            _imagePadding = padding;
            ResizeToContent();
        }

        public AxSize GetPadding()
        {
            return _padding;
        }

        /// <summary>
        /// Unlike the Text and Font setters, this relays out even when the button is not
        /// auto-sized.
        /// </summary>
        public void SetPadding(AxSize padding)
        {
            _padding = padding;
            UpdateTextLayout();
        }

        public override string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Assigning the same string does nothing; a new string always repaints but only
                // re-measures when auto-sized.
                if (_text != value)
                {
                    _text = value;
                    if (IsAutoSize())
                    {
                        UpdateTextLayout();
                    }
                    Invalidate(false, false);
                }
            }
        }

        /// <summary>
        /// Only auto-sized buttons react. Pictures are resized from their content; everything else
        /// goes through UpdateTextLayout, which itself routes image-with-text buttons to
        /// LayoutImageWithText.
        /// </summary>
        protected override void OnStyleChanged(EventArgs e)
        {
            if (IsAutoSize())
            {
                if (IsPicture())
                {
                    ResizeToContent();
                }
                else
                {
                    UpdateTextLayout();
                }
            }
            base.OnStyleChanged(e);
        }

        /// <summary>
        /// Image-with-text buttons need the combined caption layout. All other buttons take
        /// GetContentSize as both preferred and actual size, and then may get the larger corner
        /// radius.
        /// </summary>
        private void ResizeToContent()
        {
            if (IsImageWithText())
            {
                LayoutImageWithText();
                return;
            }

            var contentSize = GetContentSize();
            SetPreferredSize(contentSize);
            Size = contentSize;
            UpdateCornerRadius();
        }

        /// <summary>
        /// Only an auto-sized picture with an image is sized from the image itself. Every other
        /// case uses the theme's default button size for the control size; both cases add the image
        /// padding.
        /// </summary>
        public AxSize GetContentSize()
        {
            if (IsPicture() && IsAutoSize() && Image != null)
            {
                return Image.Size + GetImagePadding();
            }

            return UiTheme.Instance().DefaultButtonSize(GetControlSize()) + GetImagePadding();
        }

        /// <summary>
        /// The radius becomes 4.0 only for a fixed-size picture that has an image and whose size is
        /// not RegularWide. In every other case it keeps its current value, which the constructor
        /// sets to 2.0, and this method never lowers it again.
        /// </summary>
        private void UpdateCornerRadius()
        {
            if (IsImageWithText() || IsAutoSize() || Image == null || GetControlSize() == ControlSize.RegularWide)
            {
                return;
            }

            CornerRadius = 4.0;
        }

        /// <summary>
        /// Routes image-with-text and picture buttons to their own layout, then measures the text
        /// with a 10000 width limit. A link with an image adds the skin's link-image spacing to the
        /// width. A plain button adds the padding width but takes its height from the control
        /// height, so the padding height is unused. A link without an image is exactly the text
        /// size.
        /// </summary>
        private void UpdateTextLayout()
        {
            AxSize size;

            if (IsImageWithText())
            {
                LayoutImageWithText();
                return;
            }

            if (IsPicture())
            {
                ResizeToContent();
                return;
            }

            AxSize textSize = TextMeasurer.Measure(Text, Font, 10000.0, true);

            if (Link && Image != null)
            {
                size = new AxSize(textSize.Width + ButtonSkin.Current.LinkImageSpacing(), textSize.Height);
                Size = size;
                SetPreferredSize(size);
                return;
            }

            if (!Link)
            {
                // Example: text measuring 60×14 with 12×4 padding and a control height of 22 gives
                // 72×22.
                AxSize paddedSize = textSize + GetPadding();
                size = new AxSize(paddedSize.Width, GetControlHeight(GetControlSize()));
            }
            else
            {
                size = textSize;
            }

            Size = size;
            SetPreferredSize(size);
        }

        /// <summary>
        /// Assumes Image is set. Side icons add the widths and take the theme control height
        /// directly, without the Tab-height switch of GetControlHeight. Top or bottom icons add the
        /// heights and take the wider of text plus padding and image plus image padding. A Position
        /// value outside these four leaves the size at 0×0.
        /// </summary>
        protected void LayoutImageWithText()
        {
            AxSize textSize = StringUtil.HasText(Text) ? TextMeasurer.Measure(Text, Font, 10000.0, true) : AxSize.Empty;
            AxSize imageSize = Image!.Size;
            double height = 0d;
            double width = 0d;
            switch (GetIconPosition())
            {
                case Position.Left:
                case Position.Right:
                    // Example: text 50 wide, padding 8, image padding 4, image 16, spacing 6 gives
                    // 50+8+4+16+6 = 84.
                    width = textSize.Width + GetPadding().Width + GetImagePadding().Width + imageSize.Width + GetIconSpacing();
                    height = UiTheme.Instance().ControlHeight(GetControlSize());
                    break;
                case Position.Top:
                case Position.Bottom:
                    // Example: text 50×14, padding 8×4, image padding 4×4, image 16×16, spacing 6
                    // gives height 14+4+4+16+6 = 44 and width max(58, 20) = 58.
                    height = textSize.Height + GetPadding().Height + GetImagePadding().Height + imageSize.Height + GetIconSpacing();
                    width = Math.Max(textSize.Width + GetPadding().Width, imageSize.Width + GetImagePadding().Width);
                    break;
            }

            var value = new AxSize(width, height);

            SetPreferredSize(value);
            Size = value;
        }

        public ButtonMode GetButtonMode()
        {
            return _buttonMode;
        }

        /// <summary>
        /// Replaces every flag at once and triggers no layout or repaint.
        /// </summary>
        public void SetButtonMode(ButtonMode mode)
        {
            _buttonMode = mode;
        }

        public bool Link
        {
            get
            {
                return HasButtonMode(ButtonMode.Link);
            }
            set
            {
                SetButtonModeFlag(ButtonMode.Link, value);
            }
        }

        public LinkUnderlineMode GetLinkUnderline()
        {
            return _linkUnderline;
        }

        public void SetLinkUnderline(LinkUnderlineMode mode)
        {
            _linkUnderline = mode;
        }

        public AxStringAlignment GetTextAlignment()
        {
            return _textAlignment;
        }

        public void SetTextAlignment(AxStringAlignment alignment)
        {
            _textAlignment = alignment;
        }

        public bool IsPicture()
        {
            return HasButtonMode(ButtonMode.Picture);
        }

        /// <summary>
        /// True only when the text is non-empty and the Picture flag is set; with empty text a
        /// picture button lays out as a plain picture.
        /// </summary>
        public bool IsImageWithText()
        {
            if (StringUtil.HasText(Text))
            {
                return IsPicture();
            }

            return false;
        }

        public Position GetIconPosition()
        {
            return _iconPosition;
        }

        /// <summary>
        /// Re-lays out only when image and caption are both present; otherwise the value waits for
        /// the next layout.
        /// </summary>
        public void SetIconPosition(Position position)
        {
            if (_iconPosition == position)
            {
                return;
            }

            _iconPosition = position;
            if (IsImageWithText())
            {
                LayoutImageWithText();
            }
        }

        public double GetIconSpacing()
        {
            return _iconSpacing;
        }

        public void SetIconSpacing(double spacing)
        {
            if (_iconSpacing != spacing)
            {
                _iconSpacing = spacing;
                if (IsImageWithText())
                {
                    LayoutImageWithText();
                }
            }
        }

        public bool IsCustomDraw()
        {
            return HasButtonMode(ButtonMode.CustomDraw);
        }

        public void SetCustomDraw(bool value)
        {
            SetButtonModeFlag(ButtonMode.CustomDraw, value);
            ResizeToContent();
        }

        /// <summary>
        /// The flag is stored inverted, so a mode with no bits set leaves the button capturable;
        /// mouse-overable below works the same way.
        /// </summary>
        public bool IsCapturable()
        {
            return !HasButtonMode(ButtonMode.NotCapturable);
        }

        public void SetCapturable(bool value)
        {
            SetButtonModeFlag(ButtonMode.NotCapturable, !value);
        }

        public bool IsMouseOverable()
        {
            return !HasButtonMode(ButtonMode.NotMouseOverable);
        }

        public void SetMouseOverable(bool value)
        {
            SetButtonModeFlag(ButtonMode.NotMouseOverable, !value);
        }

        public bool GetHighlighted()
        {
            return _highlighted;
        }

        public void SetHighlighted(bool value)
        {
            _highlighted = value;
        }

        public bool IsSplitButton()
        {
            return HasButtonMode(ButtonMode.SplitButton);
        }

        public void SetSplitButton(bool value)
        {
            SetButtonModeFlag(ButtonMode.SplitButton, value);
        }

        public bool GetGrouped()
        {
            return _grouped;
        }

        public void SetGrouped(bool value)
        {
            _grouped = value;
        }

        public bool Toggle
        {
            get
            {
                return HasButtonMode(ButtonMode.Toggle);
            }
            set
            {
                SetButtonModeFlag(ButtonMode.Toggle, value);
            }
        }

        /// <summary>
        /// Every bit of the mask must be set, so a mask of several flags is true only when all of
        /// them are on.
        /// </summary>
        private bool HasButtonMode(ButtonMode mode)
        {
            return (GetButtonMode() & mode) == mode;
        }

        public bool GetShowBackground()
        {
            return _showBackground;
        }

        public void SetShowBackground(bool value)
        {
            _showBackground = value;
        }

        public bool GetShowBorder()
        {
            return _showBorder;
        }

        public void SetShowBorder(bool value)
        {
            _showBorder = value;
        }

        public bool GetAlwaysFocusable()
        {
            return _alwaysFocusable;
        }

        public void SetAlwaysFocusable(bool value)
        {
            _alwaysFocusable = value;
        }

        /// <summary>
        /// Clears the bits with AND NOT or sets them with OR, leaving all other flags as they were.
        /// </summary>
        private void SetButtonModeFlag(ButtonMode mode, bool on)
        {
            if (!on)
            {
                SetButtonMode(GetButtonMode() & ~mode);
            }
            else
            {
                SetButtonMode(GetButtonMode() | mode);
            }
        }

        public double GetExtraWidth()
        {
            return _extraWidth;
        }

        /// <summary>
        /// Applies only the difference to the current width. Example: width 80 with extra 0 set to
        /// 10 becomes 90; setting it back to 0 returns to 80. The height is unchanged and both Size
        /// and the preferred size are written.
        /// </summary>
        public void SetExtraWidth(double value)
        {
            if (_extraWidth != value)
            {
                double previous = _extraWidth;
                _extraWidth = value;

                AxSize size = new AxSize(Size.Width + _extraWidth - previous, Size.Height);
                Size = size;
                SetPreferredSize(size);
            }
        }

        /// <summary>
        /// The weak event is created on the first subscription; with no subscriber,
        /// OnCheckedChanged does nothing.
        /// </summary>
        public void AddCheckedChanged(EventHandler handler)
        {
            _checkedChanged ??= new WeakEvent();

            _checkedChanged.Add(handler, true);
        }

        public void RemoveCheckedChanged(EventHandler handler)
        {
            _checkedChanged?.Remove(handler);
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            _checkedChanged?.Raise(this, e);
        }

        public bool Indeterminate
        {
            get
            {
                return _indeterminate;
            }
            set
            {
                _indeterminate = value;
            }
        }

        public bool IsChecked()
        {
            return _checked;
        }

        /// <summary>
        /// Any real change clears Indeterminate first, then raises CheckedChanged and repaints;
        /// setting the same value does neither.
        /// </summary>
        public void SetChecked(bool value)
        {
            if (_checked == value)
            {
                return;
            }

            Indeterminate = false;
            _checked = value;
            OnCheckedChanged(EventArgs.Empty);
            Invalidate(false, false);
        }

        /// <summary>
        /// Same state change as SetChecked but without raising CheckedChanged.
        /// </summary>
        public void SetCheckedSilently(bool value)
        {
            if (_checked != value)
            {
                Indeterminate = false;
                _checked = value;
                Invalidate(false, false);
            }
        }

        public void SetCheckState(TriState<bool> state)
        {
            SetCheckState(state.Value, state.Indeterminate);
        }

        /// <summary>
        /// An indeterminate state always stores unchecked. Example: (true, true) leaves IsChecked
        /// false and Indeterminate true. The event fires when either part differs from the current
        /// state.
        /// </summary>
        public void SetCheckState(bool isChecked, bool indeterminate)
        {
            if (IsChecked() != isChecked || Indeterminate != indeterminate)
            {
                Indeterminate = indeterminate;
                _checked = isChecked && !indeterminate;
                OnCheckedChanged(EventArgs.Empty);
                Invalidate(false, false);
            }
        }

        /// <summary>
        /// A disabled button ignores the click entirely, base handlers included. A toggle flips its
        /// checked state, which raises CheckedChanged before the base click runs.
        /// </summary>
        protected override void OnClick(ClickEventArgs e)
        {
            if (!IsEnabled())
            {
                return;
            }

            if (Toggle)
            {
                SetChecked(!IsChecked());
            }
            Invalidate(false, false);
            base.OnClick(e);
        }

        /// <summary>
        /// Disabled buttons pass the event to the base class without marking it handled. A split
        /// button raises the drop-down event instead of capturing the mouse or calling the base
        /// class. Its open flag is set here only when no menu is attached, since an attached menu
        /// reports its own visibility. Other buttons capture the mouse if capturable. Both enabled
        /// paths repaint and mark the event handled.
        /// </summary>
        public override void OnMouseDown(AxMouseEventArgs e)
        {
            if (!IsEnabled())
            {
                base.OnMouseDown(e);
                return;
            }

            if (IsSplitButton())
            {
                OnDropDown(e);
                if (GetDropDownMenu() == null)
                {
                    _dropDownOpen = true;
                }
            }
            else
            {
                if (IsCapturable())
                {
                    SetCaptured(true);
                }
                base.OnMouseDown(e);
            }

            Invalidate(false, false);
            e.SetHandled(true);
        }

        public bool GetClickOnSpace()
        {
            return _clickOnSpace;
        }

        public void SetClickOnSpace(bool value)
        {
            _clickOnSpace = value;
        }

        public bool GetDropDownOnDownKey()
        {
            return _dropDownOnDownKey;
        }

        public bool GetDropDownOnUpKey()
        {
            return _dropDownOnUpKey;
        }

        /// <summary>
        /// Space clicks the button through PerformClick when click-on-space is on. Up or Down, as
        /// allowed by the readonly flags, raise the drop-down event with synthetic left-button
        /// mouse arguments. The base handler runs in every case, even after the key was handled
        /// here.
        /// </summary>
        protected internal override void OnKeyDown(AxKeyEventArgs e)
        {
            Quaratia.Constants.AxKeys key = e.evPk();
            if (key == Quaratia.Constants.AxKeys.Space)
            {
                if (GetClickOnSpace())
                {
                    PerformClick();
                    e.SetHandled(true);
                }
            }
            else if ((key == Quaratia.Constants.AxKeys.Up && GetDropDownOnUpKey()) || (key == Quaratia.Constants.AxKeys.Down && GetDropDownOnDownKey()))
            {
                OnDropDown(new AxMouseEventArgs(AxMouseButtons.Left, 1L, KeyModifiers.None, 0.0, 0.0, 0.0, 0.0, false));
                e.SetHandled(true);
            }
            base.OnKeyDown(e);
        }

        public PopupMenu? GetDropDownMenu()
        {
            return _dropDownMenu;
        }

        /// <summary>
        /// The handler is removed from the old menu before the replacement, so only the current
        /// menu updates the open flag; passing null just detaches.
        /// </summary>
        public void SetDropDownMenu(PopupMenu? menu)
        {
            if (_dropDownMenu != null)
            {
                _dropDownMenu.RemoveVisibleChanged(OnDropDownMenuVisibleChanged);
            }
            _dropDownMenu = menu;
            if (_dropDownMenu != null)
            {
                _dropDownMenu.AddVisibleChanged(OnDropDownMenuVisibleChanged);
            }
        }

        public string GetCheckedTextColorName()
        {
            return _checkedTextColorName;
        }

        public void SetCheckedTextColorName(string name)
        {
            _checkedTextColorName = name;
        }

        /// <summary>
        /// In a Tab context the skin's selected-tab text colour is used and the stored colour name
        /// is ignored.
        /// </summary>
        public AxColor GetCheckedTextColor()
        {
            if (GetContext() == ControlContext.Tab)
            {
                return ButtonSkin.Colors().SelectedTabText();
            }

            return ButtonSkin.Colors().ByName(GetCheckedTextColorName());
        }

        /// <summary>
        /// Subscribed only to a non-null menu in SetDropDownMenu, so the menu is expected to be
        /// present when this runs.
        /// </summary>
        private void OnDropDownMenuVisibleChanged(object? sender, EventArgs e)
        {
            _dropDownOpen = GetDropDownMenu()!.Visible;
            Invalidate(false, false);
        }

        /// <summary>
        /// Capture is always released; the open flag is reset here only when no menu is attached,
        /// because otherwise the menu's visibility handler keeps it.
        /// </summary>
        public override void OnMouseUp(AxMouseEventArgs e)
        {
            if (GetDropDownMenu() == null)
            {
                _dropDownOpen = false;
            }
            SetCaptured(false);
            base.OnMouseUp(e);
        }

        protected internal override void OnMouseHoverChanged(EventArgs e)
        {
            Invalidate(false, false);
            base.OnMouseHoverChanged(e);
        }

        protected override void OnFocusChanged(EventArgs e)
        {
            Invalidate(false, false);
            base.OnFocusChanged(e);
        }

        public sealed override bool IsContainer()
        {
            return false;
        }

        public AxFill? GetSwatchFill()
        {
            return _swatchFill;
        }

        public void SetSwatchFill(AxFill? fill)
        {
            _swatchFill = fill;
        }

        public string? GetBackgroundColorName()
        {
            return _backgroundColorName;
        }

        public void SetBackgroundColorName(string? name)
        {
            _backgroundColorName = name;
        }

        /// <summary>
        /// A null or empty name yields a null colour; otherwise the name is looked up in the skin
        /// colours. The border, hover and foreground getters below follow the same rule.
        /// </summary>
        private AxColor? BackgroundColor => !StringUtil.IsNullOrEmpty(GetBackgroundColorName()) ? ButtonSkin.Colors().ByName(GetBackgroundColorName()) : new AxColor?();

        public string? GetBorderColorName()
        {
            return _borderColorName;
        }

        public void SetBorderColorName(string? name)
        {
            _borderColorName = name;
        }

        private AxColor? GetBorderColor() => !StringUtil.IsNullOrEmpty(GetBorderColorName()) ? ButtonSkin.Colors().ByName(GetBorderColorName()) : new AxColor?();

        public string? GetHoverColorName()
        {
            return _hoverColorName;
        }

        public void SetHoverColorName(string? name)
        {
            _hoverColorName = name;
        }

        private AxColor? GetHoverColor() => !StringUtil.IsNullOrEmpty(GetHoverColorName()) ? ButtonSkin.Colors().ByName(GetHoverColorName()) : new AxColor?();

        public string GetForegroundColorName()
        {
            return _foregroundColorName;
        }

        public void SetForegroundColorName(string name)
        {
            _foregroundColorName = name;
        }

        private AxColor? GetForegroundColor() => !StringUtil.IsNullOrEmpty(GetForegroundColorName()) ? ButtonSkin.Colors().ByName(GetForegroundColorName()) : new AxColor?();

        /// <summary>
        /// The base paint runs first. Only the first matching mode is painted, in this order: image
        /// with text, custom draw, picture, link, plain button. The overlay and colour swatch are
        /// then drawn on top.
        /// </summary>
        public override void OnPaint(AxPaintEventArgs e)
        {
            base.OnPaint(e);

            Renderer renderer = e.OqSN();
            ButtonSkin skin = ButtonSkin.Current;
            ButtonRenderState state = GetRenderState();

            if (IsImageWithText())
            {
                // Here the alternate image replaces the main one only in the Selected state, and
                // the text uses the checked colour while checked.
                bool useAlternateImage = GetAlternateImage() != null && RenderStates.Selected(state);
                AxImage? image = useAlternateImage ? GetAlternateImage() : Image;
                AxColor textColor = IsChecked() ? GetCheckedTextColor() : GetForeColor();
                skin.PaintImageWithText(renderer, state, Text, Link, Font, image, GetImagePadding(), GetIconPosition(), GetIconSpacing(), GetModifiers(), GetBounds(), GetControlSize(), GetContext(), GetShowBackground(), GetShowBorder(), textColor, CornerRadius, BackgroundColor, GetForegroundColor(), GetBorderColor(), GetHoverColor(), useAlternateImage, GetImageBrushTransform(), GetImageEffectTransform(), GetImageSize());
            }
            else if (IsCustomDraw())
            {
                skin.PaintCustom(renderer, state, GetShowBackground(), GetCustomDrawType(), GetBounds(), GetControlSize(), CustomDrawOffset, Text, GetContext(), GetCustomDrawVariant(), GetPadding());
            }
            else if (IsPicture())
            {
                AxImage? image = Image;
                // Pictures also switch to the alternate image when disabled, not just when
                // selected.
                if (GetAlternateImage() != null && (RenderStates.Selected(state) || RenderStates.Disabled(state)))
                {
                    image = GetAlternateImage();
                }

                VectorImage? vectorImage = image as VectorImage;
                // Brush and effect transforms are passed only for vector images; any other image
                // is painted with both transforms null.
                if (vectorImage != null && (GetImageBrushTransform() != null || GetImageEffectTransform() != null))
                {
                    skin.PaintImage(renderer, state, GetShowBackground(), GetShowBorder(), vectorImage, GetModifiers(), GetBounds(), GetControlSize(), GetContext(), GetExtraWidth(), GetAlternateImage() != null, GetImageBrushTransform(), GetImageEffectTransform(), false, BackgroundColor, GetForegroundColor(), GetBorderColor(), GetHoverColor(), CornerRadius, GetImageSize());
                }
                else
                {
                    skin.PaintImage(renderer, state, GetShowBackground(), GetShowBorder(), image, GetModifiers(), GetBounds(), GetControlSize(), GetContext(), GetExtraWidth(), GetAlternateImage() != null, null, null, false, BackgroundColor, GetForegroundColor(), GetBorderColor(), GetHoverColor(), CornerRadius, GetImageSize());
                }
            }
            else if (Link)
            {
                skin.PaintLink(renderer, state, Text, Font, GetBounds(), GetContext(), GetLinkUnderline(), GetTextAlignment());
            }
            else if (!GetBounds().IsEmpty(false))
            {
                if (GetShowBackground())
                {
                    ControlStyle style = new ControlStyle();
                    style.SetContext(GetContext());
                    style.SetSize(GetControlSize());
                    style.SetShowBorder(GetShowBorder());
                    style.SetControlType(ControlType.Button);
                    style.State = RenderStates.ToControlState(state);
                    style.SetBounds(GetBounds());
                    style.Text = Text;
                    ButtonSkin.PaintBackground(renderer, style, false, CornerRadius, BackgroundColor, GetForegroundColor(), GetBorderColor(), GetHoverColor());
                }
                else
                {
                    AxRect textBounds = GetBounds();
                    // The text rectangle is moved up by the theme's text offset for this control
                    // size before drawing.
                    textBounds.Y = textBounds.Y - UiTheme.Instance().TextOffset(GetControlSize());
                    AxColor textColor = GetForeColor();
                    AxColor checkedTextColor = GetCheckedTextColor();
                    // The AdaptiveBar context replaces both colours: primary text normally and
                    // black when checked.
                    if (GetContext() == ControlContext.AdaptiveBar)
                    {
                        textColor = ButtonSkin.Colors().PrimaryTextColor;
                        checkedTextColor = AxColor.Black();
                    }

                    AxColor color;
                    // Disabled wins over checked, and checked wins over the normal text colour.
                    if (!IsEnabled())
                    {
                        color = ButtonSkin.Colors().DisabledTextColor;
                    }
                    else if (IsChecked())
                    {
                        color = checkedTextColor;
                    }
                    else
                    {
                        color = textColor;
                    }

                    renderer.DrawText(Text, Font, new AxSolidBrush(color), textBounds, TextFormat.Default());
                }
            }

            if (GetShowOverlay())
            {
                skin.PaintOverlay(renderer, state, GetBounds(), GetContext());
            }

            // No swatch is drawn when no fill is set or the button is disabled.
            if (GetSwatchFill() == null || RenderStates.Disabled(state))
            {
                return;
            }

            // The fixed rectangle is filled white first and then with the swatch brush, so any
            // transparency in the fill shows over white.
            var swatchBounds = new AxRect(8.0, 17.0, 11.0, 3.0);
            AxBrush backgroundBrush = AxColor.White().mnQn();
            renderer.FillRectangle(backgroundBrush, swatchBounds);
            AxBrush fillBrush = GetSwatchFill()!.CreateBrush((AxBounds)swatchBounds, true);
            renderer.FillRectangle(fillBrush, swatchBounds);
        }

        /// <summary>
        /// Each flag is added on its own, so several can combine, such as Focused with MouseOver.
        /// Checked does not produce Selected in the PublishDialog context. Highlighted forces
        /// MouseOver even when the button is not mouse-overable.
        /// </summary>
        protected ButtonRenderState GetRenderState()
        {
            ButtonRenderState buttonRenderState = ButtonRenderState.Normal;
            if (IsFocused())
            {
                buttonRenderState |= ButtonRenderState.Focused;
            }
            if (IsCaptured())
            {
                buttonRenderState |= ButtonRenderState.Capture;
            }
            if (IsChecked() && GetContext() != ControlContext.PublishDialog)
            {
                buttonRenderState |= ButtonRenderState.Selected;
            }
            if (GetHighlighted() || (IsMouseOver() && IsMouseOverable()))
            {
                buttonRenderState |= ButtonRenderState.MouseOver;
            }
            if (!IsEnabled())
            {
                buttonRenderState |= ButtonRenderState.Disabled;
            }
            if (Default)
            {
                buttonRenderState |= ButtonRenderState.Default;
            }
            return buttonRenderState;
        }

        /// <summary>
        /// Runs once before the type is first used, so every instance's default-size font comes
        /// from the theme at that moment.
        /// </summary>
        static ButtonWidget()
        {
            DefaultRegularFont = UiTheme.Instance().RegularFont();
        }
    }
}
