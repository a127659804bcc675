/*
 * Implements a text box that paints its own frame and text while idle and creates a platform
 * multiline editor only while it is being edited. BeginEdit creates that editor, copies settings
 * and text into it, places it in the inner panel and hooks its events. EndEdit unhooks and drops
 * the editor, leaving the cached _text or _attributedString as the shown value. While editing,
 * Text, AttributedString and the selection members go through the editor, and Editor_TextChanged
 * copies edits back into the cache and raises TextChanged. UpdateLayout, PositionText, SizePanel
 * and SetHeightForText fit the panel inside the padding and, with AutoFitHeight, grow the control
 * to the measured text.
 */
using System;
using System.Text.RegularExpressions;
using Quaratia.Events;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Controls.Text;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Text;
using Quaratia.Utility;
using Theme = global::Quaratia.RP.Core.Theme;
using ThemeColor = global::XrKJ.WrKo;

namespace Quaratia.Components.TextBox
{
    public partial class TextBoxControl : Quaratia.Platform.Controls.Base, Quaratia.Platform.Controls.Text.ITextHost
    {
        /// <summary>
        /// Inner panel that holds the editor while editing and defines the content bounds used for
        /// drawing text and hints when idle; it also supplies focus and cursor for the control.
        /// </summary>
        protected readonly Quaratia.Platform.Controls.Panel _panel = new Quaratia.Platform.Controls.Panel();
        /// <summary>
        /// Editor instance that exists only between BeginEdit and EndEdit; it is null at all other
        /// times, so members that cast it without a check are meaningful only during an edit.
        /// </summary>
        public Quaratia.Platform.Controls.Text.MultilineText _multilineText;
        private bool _error;
        /// <summary>
        /// Cached plain text: the authoritative value when not editing, kept in sync from the
        /// editor by Editor_TextChanged while editing.
        /// </summary>
        private string _text = "";
        /// <summary>
        /// Cached rich text, used instead of _text when IsRichText is set; it may be null until
        /// assigned, which UpdateLayout and MinTextHeight must tolerate.
        /// </summary>
        private AttributedString _attributedString;
        /// <summary>
        /// True between BeginEdit and EndEdit; it decides whether Text, AttributedString and
        /// drawing use the editor or the cached values.
        /// </summary>
        private bool _isEditing;
        private bool _isEditable;
        private bool _wordWrap;
        private bool _isMultiline;
        private bool _autoFitHeight;
        private bool _acceptsReturn;
        private bool _acceptsTab;
        private bool _placeCaretOnClick;
        /// <summary>
        /// Set once in the constructor and exposed read-only; OnActivated uses it to select all
        /// text.
        /// </summary>
        private readonly bool _selectAllOnActivate;
        private bool _drawWhenDisabled;
        private string _hintText;
        private Element _rightControl;
        private bool _isRichText;
        private bool _keepEditingOnLostFocus;
        private bool _clearTextOnEdit;
        private bool _updatesCommands;
        private System.Text.RegularExpressions.Regex _validationRegex;
        private string _prefix;
        private string _suffix;
        private EventHandlerList _textChanged;
        private EventHandlerList<ValidateEventArgs> _validate;
        private bool _isNumeric;
        private readonly Quaratia.Platform.AxStringAlignment _horizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
        private readonly Quaratia.Platform.AxStringAlignment _verticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
        private Quaratia.Platform.ControlContext _controlContext;
        private double _contentScale = 1.0;
        private bool _frameDrawsText;
        private bool _enforceMinimumHeight;
        private Quaratia.Platform.ControlSize _controlSize;
        /// <summary>
        /// Top offset of the text area computed by PositionText; OnMouseDown subtracts it to map
        /// clicks into panel coordinates.
        /// </summary>
        protected double _textTop;
        /// <summary>
        /// Height of one line in the current font plus one; the Font setter recomputes it, and
        /// UpdateLayout uses it for single-line and empty-text layouts.
        /// </summary>
        public double LineHeight;
        private double _leftPadding;
        private double _rightPadding;
        private double _verticalPadding;
        /// <summary>
        /// Lower bound on rich text height used only when positive; the constructor sets -1 to turn
        /// it off.
        /// </summary>
        private double _minTextHeight;
        /// <summary>
        /// Formatting features granted to the editor in rich text mode; SetRichTextCapabilities
        /// replaces the set, and BeginEdit applies it.
        /// </summary>
        private Quaratia.Platform.Controls.Capabilities _richTextCapabilities = Quaratia.Platform.Controls.Capabilities.FontFamily | Quaratia.Platform.Controls.Capabilities.Bold | Quaratia.Platform.Controls.Capabilities.Italic | Quaratia.Platform.Controls.Capabilities.Underline | Quaratia.Platform.Controls.Capabilities.ListInfo | Quaratia.Platform.Controls.Capabilities.FontFill;
        private bool _spellCheck;
        private bool _useAlternateColors;
        /// <summary>
        /// Theme color names looked up through Theme.GetColors().GetThemeColor; UseAlternateColors
        /// overrides both.
        /// </summary>
        private string _editorBackgroundColorName = Quaratia.Resources.Strings.Get(392720);
        private string _editorTextColorName = Quaratia.Resources.Strings.Get(392780);
        private EventHandlerList _selectionChanged;

        /// <summary>
        /// Redraws only when the value changes, because DrawTextBox turns Error into the validation
        /// state of the frame.
        /// </summary>
        public bool Error { get { return _error; } set { if (_error != value) { _error = value; InvalidateDrawing(false, false); } } }

        /// <summary>
        /// Setting this refreshes the panel cursor so a non-editable box stops showing the text
        /// beam.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                _isEditable = value;
                UpdateCursor();
            }
        }

        public bool WordWrap
        {
            get { return _wordWrap; }
            set { _wordWrap = value; }
        }

        /// <summary>
        /// Sets AutoFitHeight before ApplyControlSize runs, because ApplyControlSize picks a
        /// vertical padding of 6 when AutoFitHeight is on and the theme padding otherwise.
        /// </summary>
        public bool IsMultiline
        {
            get { return _isMultiline; }
            set
            {
                AutoFitHeight = value;
                _isMultiline = value;
                ApplyControlSize();
            }
        }

        public bool AutoFitHeight
        {
            get { return _autoFitHeight; }
            set { _autoFitHeight = value; }
        }

        public bool AcceptsReturn
        {
            get { return _acceptsReturn; }
            set { _acceptsReturn = value; }
        }

        public bool AcceptsTab
        {
            get { return _acceptsTab; }
            set { _acceptsTab = value; }
        }

        public bool PlaceCaretOnClick
        {
            get { return _placeCaretOnClick; }
            set { _placeCaretOnClick = value; }
        }

        public bool SelectAllOnActivate
        {
            get { return _selectAllOnActivate; }
        }

        public bool DrawWhenDisabled
        {
            get { return _drawWhenDisabled; }
            set { _drawWhenDisabled = value; }
        }

        /// <summary>
        /// Hint text is painted when the content is empty, so a change must trigger a redraw.
        /// </summary>
        public string HintText
        {
            get { return _hintText; }
            set
            {
                _hintText = value;
                InvalidateDrawing(false, false);
            }
        }

        /// <summary>
        /// Swapping controls removes the previous child before adding the new one; assigning null
        /// removes the current one and clears the field. SizePanel shrinks the panel by its width
        /// and places it at the right edge.
        /// </summary>
        public Element RightControl
        {
            get { return _rightControl; }
            set
            {
                if (value == null)
                {
                    RemoveChild(RightControl);
                    _rightControl = null;
                    return;
                }

                if (RightControl != null)
                    RemoveChild(RightControl);

                _rightControl = value;
                AddChild(RightControl, true);
            }
        }

        public bool IsRichText
        {
            get { return _isRichText; }
            set { _isRichText = value; }
        }

        public bool KeepEditingOnLostFocus
        {
            get { return _keepEditingOnLostFocus; }
            set { _keepEditingOnLostFocus = value; }
        }

        /// <summary>
        /// A collapsed inner panel makes the whole control unfocusable, since focus is handed on to
        /// the panel.
        /// </summary>
        public override bool IsFocusable
        {
            get { return base.IsFocusable && !_panel.IsCollapsed; }
        }

        public bool ClearTextOnEdit
        {
            get { return _clearTextOnEdit; }
            set { _clearTextOnEdit = value; }
        }

        /// <summary>
        /// Order matters here: the ControlSize setter returns early when the value does not change,
        /// so ApplyControlSize is called explicitly to set font, height and padding even when
        /// Regular equals the field's initial value. Only GotFocus is hooked on the panel here; the
        /// other panel and editor events are hooked per edit session in HookEditor.
        /// </summary>
        public TextBoxControl()
        {
            IsEditable = true;
            WordWrap = true;
            Focusable = true;
            HandlesKeyboard = true;
            _panel.Cursor = Quaratia.Platform.Cursor.IBeam;
            _selectAllOnActivate = true;
            DrawWhenDisabled = true;
            BorderStyle = Quaratia.Platform.BorderStyle.Fixed3D;
            AutoSize = false;
            Font = Theme.Current.DefaultFont;
            SetColorKey(Quaratia.Resources.Strings.Get(392780));
            PlaceCaretOnClick = true;
            EnforceMinimumHeight = true;
            ControlSize = Quaratia.Platform.ControlSize.Regular;
            ApplyControlSize();
            FrameDrawsText = false;
            IsRichText = false;
            MinTextHeight = -1d;
            ClearTextOnEdit = false;
            AddChild(_panel, true);
            _panel.GotFocus += Panel_GotFocus;
            ControlContext = Quaratia.Platform.ControlContext.Panel;
        }

        /// <summary>
        /// Reads the panel's cursor, which UpdateCursor keeps as IBeam or Default, while writes go
        /// to the base control.
        /// </summary>
        public override Quaratia.Platform.Cursor Cursor
        {
            get { return _panel.Cursor; }
            set { base.Cursor = value; }
        }

        /// <summary>
        /// Copies editor edits into the cache and raises TextChanged only when the value differs
        /// from the cache. Events arriving outside an edit session are ignored, which also covers
        /// Text assignments that went to the editor and come back through this handler.
        /// </summary>
        private void Editor_TextChanged(object sender, EventArgs e)
        {
            void OnEditorTextChanged()
            {
                OnTextChanged(e);
                UpdateLayout();
            }

            if (!_isEditing)
                return;

            ITextEditor editor = (ITextEditor)_multilineText;
            if (IsRichText)
            {
                if (_attributedString != editor.AttributedString)
                {
                    _attributedString = editor.AttributedString;
                    OnEditorTextChanged();
                }
            }
            else if (_text != editor.Text)
            {
                _text = editor.Text;
                OnEditorTextChanged();
            }
        }

        /// <summary>
        /// Focus requests go to the panel's target so keyboard input reaches the editor.
        /// </summary>
        public override Element FocusTarget
        {
            get { return _panel.FocusTarget; }
        }

        /// <summary>
        /// SelectAll does nothing when no editor exists, so selecting on activation takes effect
        /// only while editing.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            if (SelectAllOnActivate)
                SelectAll();
        }

        /// <summary>
        /// Assigning empty text and then focusing starts an edit session through the panel's
        /// GotFocus handler.
        /// </summary>
        public void Clear()
        {
            Text = "";
            Focus();
        }

        public virtual bool UpdatesCommands
        {
            get { return _updatesCommands; }
            set { _updatesCommands = value; }
        }

        /// <summary>
        /// When UpdatesCommands is set, each focus change invalidates the command manager so
        /// command state can follow this control.
        /// </summary>
        protected void RefreshCommands()
        {
            if (UpdatesCommands)
                CommandManager.Invalidate(true);
        }

        public override void OnGotFocus(EventArgs e)
        {
            RefreshCommands();
            base.OnGotFocus(e);
        }

        public override void OnLostFocus(EventArgs e)
        {
            RefreshCommands();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Getting focus is what opens an edit session; BeginEdit runs before the focus
        /// notification so handlers already see the editor.
        /// </summary>
        private void Panel_GotFocus(object sender, EventArgs e)
        {
            BeginEdit();
            OnGotFocus(e);
        }

        /// <summary>
        /// Numeric text is reformatted before the edit ends, so the value cached by EndEdit is the
        /// formatted one. With KeepEditingOnLostFocus the session stays open and no LostFocus is
        /// raised.
        /// </summary>
        private void Panel_LostFocus(object sender, EventArgs e)
        {
            if (IsNumeric)
                FormatNumber();

            if (KeepEditingOnLostFocus)
                return;

            EndEdit();
            OnLostFocus(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            UpdateCursor();
            base.OnEnabledChanged(e);
        }

        private void UpdateCursor()
        {
            _panel.Cursor = !Enabled || !IsEditable ? Quaratia.Platform.Cursor.Default : Quaratia.Platform.Cursor.IBeam;
        }

        /// <summary>
        /// ReadOnly feeds the disabled state of the frame in DrawTextBox, so a change needs a
        /// redraw.
        /// </summary>
        protected override void OnReadOnlyChanged(EventArgs e)
        {
            InvalidateDrawing(false, false);
            base.OnReadOnlyChanged(e);
        }

        private void Panel_TextInput(object sender, TextInputEventArgs e)
        {
            OnTextInput(e);
        }

        public System.Text.RegularExpressions.Regex ValidationRegex
        {
            get { return _validationRegex; }
            set { _validationRegex = value; }
        }

        /// <summary>
        /// Input already handled upstream is left alone; otherwise the input is marked handled,
        /// which blocks it, when the resulting text would not match ValidationRegex.
        /// </summary>
        protected internal override void OnTextInput(TextInputEventArgs e)
        {
            if (!e.Handled)
                e.Handled = !IsValidInput(e.Text);

            base.OnTextInput(e);
        }

        /// <summary>
        /// Builds the text as it would read after the input replaces the selection and matches that
        /// against the regex. Example: Text "12345", SelectionStart 1, SelectionLength 2, input "x"
        /// gives "1" + "x" + "45" = "1x45". Math.Min keeps the tail start within the text length.
        /// With no regex every input is accepted.
        /// </summary>
        private bool IsValidInput(string text)
        {
            if (ValidationRegex == null)
                return true;

            string displayedText = StringUtility.Substring(Text, 0L, SelectionStart) + text
                + StringUtility.Substring(Text, Math.Min(SelectionStart + SelectionLength, (long)Text.Length));

            return ValidationRegex.IsMatch(displayedText);
        }

        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        public string Suffix
        {
            get { return _suffix; }
            set { _suffix = value; }
        }

        /// <summary>
        /// The handler list is created on first subscription; removing from a box with no
        /// subscribers does nothing.
        /// </summary>
        public event EventHandler TextChanged
        {
            add
            {
                if (_textChanged == null)
                    _textChanged = new EventHandlerList();
                _textChanged.Add(value, true);
            }
            remove
            {
                if (_textChanged != null)
                    _textChanged.Remove(value);
            }
        }

        /// <summary>
        /// With UpdatesCommands, handlers run inside a CommandManager.DeferUpdates scope that is
        /// disposed after they return. A redraw follows in both branches.
        /// </summary>
        protected virtual void OnTextChanged(EventArgs e)
        {
            if (UpdatesCommands)
            {
                using (CommandManager.DeferUpdates())
                {
                    if (_textChanged != null)
                        _textChanged.Invoke(this, e);
                }
            }
            else
            {
                if (_textChanged != null)
                    _textChanged.Invoke(this, e);
            }

            InvalidateDrawing(false, false);
        }

        /// <summary>
        /// While editing, the editor holds the live text; otherwise the cache is returned.
        /// </summary>
        public override string Text
        {
            get
            {
                if (_isEditing)
                    return ((ITextEditor)_multilineText).Text;
                else
                    return _text;
            }
            // Null becomes empty text. During an edit a differing value is pushed into the editor
            // and the method returns, leaving the cache and the TextChanged event to
            // Editor_TextChanged. Outside an edit the cache is updated, layout recomputed and
            // TextChanged raised, but only when the value actually changes.
            set
            {
                string text = value ?? "";

                if (_isEditing && text != ((ITextEditor)_multilineText).Text)
                {
                    ((ITextEditor)_multilineText).Text = text;
                    return;
                }

                if (text != _text)
                {
                    _text = text;
                    UpdateLayout();
                    OnTextChanged(EventArgs.Empty);
                }
            }
        }

        public AttributedString AttributedString
        {
            get
            {
                if (_isEditing)
                    return ((ITextEditor)_multilineText).AttributedString;
                else
                    return _attributedString;
            }
            // Follows the same path as the Text setter: into the editor while editing, otherwise
            // into the cache with layout and TextChanged on change.
            set
            {
                if (_isEditing && value != ((ITextEditor)_multilineText).AttributedString)
                {
                    ((ITextEditor)_multilineText).AttributedString = value;
                    return;
                }

                if (value != _attributedString)
                {
                    _attributedString = value;
                    UpdateLayout();
                    OnTextChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler<ValidateEventArgs> Validate
        {
            add
            {
                if (_validate == null)
                    _validate = new EventHandlerList<ValidateEventArgs>();
                _validate.Add(value, true);
            }
            remove
            {
                if (_validate != null)
                    _validate.Remove(value);
            }
        }

        /// <summary>
        /// Validate handlers run first; only when none marks the event handled does a numeric box
        /// try to reformat itself. The return value tells the caller whether validation consumed
        /// the action, as OnKeyDown uses it for Enter.
        /// </summary>
        public bool RaiseValidate()
        {
            ValidateEventArgs eventArgs = new ValidateEventArgs(false);

            if (_validate != null)
                _validate.Invoke(this, eventArgs);

            if (!eventArgs.Handled && IsNumeric)
                eventArgs.Handled = FormatNumber();

            return eventArgs.Handled;
        }

        public bool IsNumeric
        {
            get { return _isNumeric; }
            set { _isNumeric = value; }
        }

        /// <summary>
        /// Parses the current text; on success the text is replaced by the parsed value's string
        /// form and true is returned, and unparsable text is left as typed with false returned.
        /// </summary>
        private bool FormatNumber()
        {
            double? newValue = NumberParser.Parse(Text, false);
            if (newValue.HasValue)
            {
                Text = newValue.ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Without AcceptsReturn, Enter validates the content and counts as handled only if
        /// validation or numeric formatting succeeded.
        /// </summary>
        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Quaratia.Constants.AxKeys.Enter && !AcceptsReturn)
                e.Handled = RaiseValidate();

            base.OnKeyDown(e);
        }

        public void SelectAll()
        {
            ITextEditor editor = (ITextEditor)_multilineText;
            if (editor != null)
            {
                editor.SelectAll();
            }
        }

        /// <summary>
        /// After the base font changes, LineHeight is recomputed by measuring a sample string at a
        /// width of 10000, so it does not wrap, and adding 1. A null font falls back to the theme
        /// default for the measurement.
        /// </summary>
        public override Quaratia.Platform.Drawing.Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                string sample = Quaratia.Resources.Strings.Get(33154);
                Quaratia.Platform.Drawing.Font font = Font;
                if (font == null)
                    font = Services.CurrentTheme().DefaultFont;
                global::Geometry.Size2D size = Element.MeasureText(sample, font, 10000d, true);
                LineHeight = size.Height + 1d;
            }
        }

        /// <summary>
        /// Both selection values come straight from the editor and require an active edit session.
        /// </summary>
        public long SelectionStart { get { return ((ITextEditor)_multilineText).SelectionStart; } }
        public long SelectionLength { get { return ((ITextEditor)_multilineText).SelectionLength; } }

        public void Select(long start, long length = 0L)
        {
            ITextEditor editor = (ITextEditor)_multilineText;
            if (editor == null)
                return;

            editor.Select(start, length);
        }

        /// <summary>
        /// Selecting the range and assigning SelectedText replaces the range in the editor; outside
        /// an edit session nothing happens.
        /// </summary>
        public void Replace(long start, long length, string text)
        {
            if (_multilineText != null)
            {
                Select(start, length);
                SelectedText = text;
            }
        }

        public string SelectedText
        {
            get { return ((ITextEditor)_multilineText).SelectedText; }
            set { ((ITextEditor)_multilineText).SelectedText = value; }
        }

        private Quaratia.Platform.AxStringAlignment HorizontalAlignment { get { return _horizontalAlignment; } }
        private Quaratia.Platform.AxStringAlignment VerticalAlignment { get { return _verticalAlignment; } }

        /// <summary>
        /// The hint counts only when rich text exists and is empty, so for plain text the frame
        /// never gets the hint flag. Text is drawn separately from the frame when the box is
        /// editable and hovered or being edited, when FrameDrawsText is off, or when the hint
        /// shows; DrawContent then paints it after the frame.
        /// </summary>
        public override void OnPaint(Quaratia.Drawing.GraphicsContext gc)
        {
            bool showHint = !string.IsNullOrEmpty(HintText) && _attributedString != null && _attributedString.IsEmpty();

            bool textDrawnSeparately;
            if ((IsMouseOver || _isEditing) && IsEditable)
                textDrawnSeparately = true;
            else
                textDrawnSeparately = !FrameDrawsText;

            textDrawnSeparately = textDrawnSeparately | showHint;

            DrawTextBox(gc.Graphics, this, ControlSize, _isEditing, Error, textDrawnSeparately, showHint);
            base.OnPaint(gc);

            if (Enabled || DrawWhenDisabled)
                DrawContent(gc.Graphics);
        }

        public Quaratia.Platform.ControlContext ControlContext
        {
            get { return _controlContext; }
            set { _controlContext = value; }
        }

        /// <summary>
        /// Static, taking untyped graphics and control, so it can draw a text box frame for any
        /// Element. Border styles other than Fixed3D and FixedSingle get a plain background fill
        /// and no themed frame. Otherwise the element's state is folded into ControlState flags:
        /// read-only counts as disabled, and focus is shown only when editing and enabled.
        /// </summary>
        public static void DrawTextBox(object graphics, object control, Quaratia.Platform.ControlSize controlSize, bool isEditing, bool error, bool textDrawnSeparately, bool showHint)
        {
            Element element = (Element)control;

            if (element.BorderStyle != Quaratia.Platform.BorderStyle.Fixed3D && element.BorderStyle != Quaratia.Platform.BorderStyle.FixedSingle)
            {
                ((Graphics)graphics).FillRectangle(Theme.GetColors().TextBoxActiveBackgroundColor.ToColor(), element.Bounds);
                return;
            }

            Quaratia.Platform.ControlState controlState = error ? Quaratia.Platform.ControlState.Validation : default(Quaratia.Platform.ControlState);

            if (element.IsCaptured)
                controlState |= Quaratia.Platform.ControlState.Captured;
            if (!element.Enabled || element.ReadOnly)
                controlState |= Quaratia.Platform.ControlState.Disabled;
            if (element.IsMouseOver)
                controlState |= Quaratia.Platform.ControlState.MouseOver;
            if (isEditing && element.Enabled)
                controlState |= Quaratia.Platform.ControlState.Focused;

            Quaratia.Platform.ControlDefinition controlDefinition = new Quaratia.Platform.ControlDefinition();

            TextBoxControl textBox = control as TextBoxControl;
            // Non-TextBoxControl elements fall back to the Panel context.
            Quaratia.Platform.ControlContext viewContext = textBox != null ? textBox.ControlContext : Quaratia.Platform.ControlContext.Panel;

            controlDefinition.Context = viewContext;
            controlDefinition.Type = Quaratia.Platform.ControlType.TextBox;
            controlDefinition.Size = controlSize;
            controlDefinition.Themed = true;
            controlDefinition.State = controlState;
            controlDefinition.Bounds = element.Bounds;
            controlDefinition.Text = "";
            controlDefinition.DrawText = !textDrawnSeparately;
            controlDefinition.ShowsHint = showHint;

            Services.CurrentTheme().DrawControl((Graphics)graphics, controlDefinition);
        }

        public double ContentScale
        {
            get { return _contentScale; }
            set { _contentScale = value; }
        }

        /// <summary>
        /// Paints hint or idle text inside the panel's content bounds. In rich text mode an empty
        /// value shows the hint, even while editing; otherwise nothing is drawn during an edit
        /// because the editor draws its own text, and idle rich text is laid out under a
        /// ContentScale transform. In plain mode the hint shows whenever Text is empty, and
        /// otherwise Prefix, DisplayText and Suffix are drawn together only when not editing.
        /// </summary>
        private void DrawContent(Graphics graphics)
        {
            bool enabledForInput = Enabled && !ReadOnly;

            if (IsRichText)
            {
                if (!string.IsNullOrEmpty(HintText) && AttributedString.IsEmpty())
                {
                    ThemeColor hintColor = Theme.GetColors().TextBoxHintColor;
                    Paint hintPaint = hintColor.ToPaint();
                    string hintText = HintText;
                    Quaratia.Platform.Drawing.Font hintFont = Font;
                    StringParams hintParams = new StringParams(HorizontalAlignment, VerticalAlignment, AutoFitHeight ? Quaratia.Platform.AxStringTrimming.Word : Quaratia.Platform.AxStringTrimming.None, AxStringFormatFlags.None);

                    Theme.Current.DrawString(graphics, hintText, hintFont, hintPaint, hintParams, enabledForInput, _panel.ContentBounds, false);
                    return;
                }

                if (_isEditing)
                    return;

                using (GraphicsTransform.Push(graphics, default(Quaratia.Platform.Drawing.Point), ContentScale, double.NaN))
                {
                    Services.CreateTextLayout(_attributedString, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Draw(graphics, _panel.ContentBounds, Quaratia.Platform.AxStringAlignment.Near, false, Quaratia.Platform.AxStringTrimming.Word);
                }
                return;
            }

            bool showHint = !string.IsNullOrEmpty(HintText) && string.IsNullOrEmpty(Text);

            Brush brush;
            string text;
            if (showHint)
            {
                ThemeColor hintColor = Theme.GetColors().TextBoxHintColor;
                brush = hintColor.ToPaint();
                text = HintText;
            }
            else
            {
                if (_isEditing)
                    return;

                brush = TextBrush;
                text = Prefix + DisplayText + Suffix;
            }

            Quaratia.Platform.Drawing.Font font = Font;
            // Word trimming applies only to multiline auto-fitting boxes; single-line text is
            // drawn untrimmed.
            StringParams stringParams = new StringParams(HorizontalAlignment, VerticalAlignment, IsMultiline && AutoFitHeight ? Quaratia.Platform.AxStringTrimming.Word : Quaratia.Platform.AxStringTrimming.None, AxStringFormatFlags.None);

            Theme.Current.DrawString(graphics, text, font, brush, stringParams, enabledForInput, _panel.ContentBounds, false);
        }

        /// <summary>
        /// Text shown when idle and seeded into the editor by BeginEdit; by default the raw cached
        /// text.
        /// </summary>
        protected virtual string DisplayText
        {
            get { return _text; }
        }

        /// <summary>
        /// A click on an editable, enabled box opens an edit and focuses it, then either passes the
        /// click on to place the caret or selects all. The click point is moved into panel
        /// coordinates and clamped to the text area. Example: Width 200 with both paddings 4 gives
        /// maxWidth 191; a click at X 250 maps to 246 and is clamped to 191, and one at X 2 maps to
        /// -2 and is clamped to 0.
        /// </summary>
        public override void OnMouseDown(MouseEventArgs e)
        {
            if (IsEditable && Enabled)
            {
                BeginEdit();
                Focus();

                if (PlaceCaretOnClick)
                {
                    double offsetTop = _textTop;
                    double maxWidth = Width - LeftPadding - RightPadding - 1d;
                    double maxHeight = Height - offsetTop - VerticalPadding - 2d;

                    Quaratia.Platform.Drawing.Point point = e.Location;
                    point.X = point.X - LeftPadding;
                    point.Y = point.Y - offsetTop;
                    point.X = Math.Max(Math.Min(point.X, maxWidth), 0d);
                    point.Y = Math.Max(Math.Min(point.Y, maxHeight), 0d);

                    ((ITextView)_multilineText).OnMouseDown(new MouseEventArgs(e, point));
                }
                else
                {
                    ((ITextEditor)_multilineText).SelectAll();
                }

                e.Handled = true;
            }

            base.OnMouseDown(e);
        }

        public bool FrameDrawsText
        {
            get { return _frameDrawsText; }
            set { _frameDrawsText = value; }
        }

        public bool EnforceMinimumHeight
        {
            get { return _enforceMinimumHeight; }
            set { _enforceMinimumHeight = value; }
        }

        public Quaratia.Platform.ControlSize ControlSize
        {
            get { return _controlSize; }
            set
            {
                if (_controlSize == value)
                    return;

                _controlSize = value;
                ApplyControlSize();
            }
        }

        /// <summary>
        /// Chooses font and height from the theme for the current size; the Font setter also
        /// refreshes LineHeight. Any size not listed gets the default font and regular height.
        /// Vertical padding is fixed at 6 for auto-fitting boxes, and both horizontal paddings take
        /// the same theme value.
        /// </summary>
        public virtual void ApplyControlSize()
        {
            double height;
            switch (_controlSize)
            {
                case Quaratia.Platform.ControlSize.Micro:
                    Font = Services.CurrentTheme().MicroFont;
                    height = Services.CurrentTheme().MicroHeight;
                    break;
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                    Font = Services.CurrentTheme().LargeFont;
                    height = Services.CurrentTheme().DoubleTallHeight;
                    break;
                case Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont:
                    Font = Services.CurrentTheme().DefaultFont;
                    height = Services.CurrentTheme().DoubleTallHeight;
                    break;
                default:
                    Font = Services.CurrentTheme().DefaultFont;
                    height = Services.CurrentTheme().RegularHeight;
                    break;
            }
            NaturalHeight = height;
            Height = height;

            VerticalPadding = AutoFitHeight ? 6d : Services.CurrentTheme().GetVerticalPadding(ControlSize);

            double horizontalPadding = Services.CurrentTheme().GetHorizontalPadding(ControlSize);
            RightPadding = horizontalPadding;
            LeftPadding = horizontalPadding;
        }

        public double LeftPadding
        {
            get { return _leftPadding; }
            set { _leftPadding = value; }
        }

        public virtual double RightPadding
        {
            get { return _rightPadding; }
            set { _rightPadding = value; }
        }

        public double VerticalPadding
        {
            get { return _verticalPadding; }
            set { _verticalPadding = value; }
        }

        /// <summary>
        /// Converts a line count into a minimum text height of 16 per line; 3 lines give 48.
        /// </summary>
        public int MinLineCount
        {
            set { MinTextHeight = value * 16; }
        }

        /// <summary>
        /// A change relayouts only once rich text exists, since the rich layout path measures
        /// _attributedString.
        /// </summary>
        public double MinTextHeight
        {
            get { return _minTextHeight; }
            set
            {
                _minTextHeight = value;
                if (_attributedString != null)
                    UpdateLayout();
            }
        }

        /// <summary>
        /// Bottom-aligns the text area: its top is the control height minus text height minus
        /// padding, so Height 22, text 17, padding 3 give a top of 2. With AutoFitHeight, a top
        /// below 0 or more than padding plus 5 snaps to the padding; Height 100, text 17, padding 6
        /// give 77, which snaps to 6.
        /// </summary>
        private void PositionText(double height)
        {
            _textTop = Height - height - VerticalPadding;

            Quaratia.Platform.Drawing.Point location = new Quaratia.Platform.Drawing.Point(LeftPadding, _textTop);
            if (AutoFitHeight && (location.Y < 0d || location.Y > VerticalPadding + 5d))
                location = new Quaratia.Platform.Drawing.Point(location.X, VerticalPadding);

            _panel.Location = location;
            SizePanel(height);
        }

        /// <summary>
        /// The panel fills the width between the paddings; with a right control it also gives up
        /// that control's width plus 2, and the control is placed 2 from the right edge at its
        /// current Y.
        /// </summary>
        public void SizePanel(double height)
        {
            global::Geometry.Size2D size;
            if (RightControl == null)
            {
                size = new global::Geometry.Size2D(Width - LeftPadding - RightPadding, height);
                _panel.NaturalSize = size;
                _panel.Size = size;
                return;
            }

            size = new global::Geometry.Size2D(Width - LeftPadding - RightPadding - RightControl.Width - 2d, height);
            _panel.NaturalSize = size;
            _panel.Size = size;

            RightControl.Location = new Quaratia.Platform.Drawing.Point(Width - RightControl.Width - 2d, RightControl.Location.Y);
        }

        /// <summary>
        /// Sets only the natural width: the measured width of the given text plus both paddings.
        /// </summary>
        public void FitWidthToText(string text)
        {
            global::Geometry.Size2D size = Element.MeasureText(text, Font, 10000d, true);
            NaturalWidth = size.Width + LeftPadding + RightPadding;
        }

        /// <summary>
        /// Fixed-height boxes just position one line. Auto-fitting boxes measure the content at the
        /// panel's width, add 1, grow the control through SetHeightForText and then position the
        /// panel. Rich text honours a positive MinTextHeight; empty plain text uses LineHeight.
        /// </summary>
        private void UpdateLayout()
        {
            if (!AutoFitHeight)
            {
                PositionText(LineHeight);
                return;
            }

            if (IsRichText)
            {
                global::Geometry.Size2D size;
                // Legacy-compatible versions use a fixed size for empty rich text instead of
                // measuring it.
                if (Compatibility.IsLegacy(Services.Information.Version) && _attributedString.IsEmpty())
                    size = new global::Geometry.Size2D(0d, 16d) - 1d;
                else
                    size = _attributedString.Measure(_panel.Width, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).Size;

                double height = MinTextHeight > 0d ? Math.Max(size.Height, MinTextHeight) : size.Height;

                SetHeightForText(height + 1d);
                PositionText(height + 1d);
                return;
            }

            if (string.IsNullOrEmpty(Text))
            {
                SetHeightForText(LineHeight);
                PositionText(LineHeight);
                return;
            }

            global::Geometry.Size2D textSize = Element.MeasureText(Text, Font, _panel.Width, !_isEditing);
            SetHeightForText(textSize.Height + 1d);
            PositionText(textSize.Height + 1d);
        }

        /// <summary>
        /// Adds padding above and below, then applies the theme minimum when EnforceMinimumHeight
        /// is set. Example: text 34 with padding 6 gives 46, raised to the theme minimum if that is
        /// larger.
        /// </summary>
        private void SetHeightForText(double textHeight)
        {
            double height = textHeight + VerticalPadding * 2d;
            if (EnforceMinimumHeight)
                height = Math.Max(height, Services.CurrentTheme().GetMinimumHeight(ControlSize));

            NaturalHeight = height;
            Height = height;
        }

        /// <summary>
        /// The panel width is set before relayout because auto-fit measurement uses it. During an
        /// edit the host scrolls so that 10 units past the bottom are visible as the box grows.
        /// </summary>
        protected override void OnResize(ResizeEventArgs e)
        {
            _panel.Width = Width - LeftPadding - RightPadding;
            UpdateLayout();

            if (_isEditing && Host != null)
                Host.ScrollIntoView(Bottom + 10d, false);

            base.OnResize(e);
        }

        private void Panel_Resize(object sender, ResizeEventArgs e)
        {
            UpdateLayout();
        }

        public void SetRichTextCapabilities(Quaratia.Platform.Controls.Capabilities capabilities)
        {
            _richTextCapabilities = capabilities;
        }

        public bool SpellCheck
        {
            get { return _spellCheck; }
            set { _spellCheck = value; }
        }

        /// <summary>
        /// Does nothing while already editing or when the box is not editable or is disabled. A
        /// fresh editor is created each session, and its capabilities are cleared before rich mode
        /// grants _richTextCapabilities, so plain boxes get no formatting. Content is seeded from
        /// _attributedString or DisplayText, and hooking happens last, after setup is done.
        /// </summary>
        private void BeginEdit()
        {
            if (_isEditing || !IsEditable || !Enabled)
                return;

            _isEditing = true;
            _multilineText = Services.Factory().Create<Quaratia.Platform.Controls.Text.MultilineText>(false, null, false);

            ITextEditor editor = (ITextEditor)_multilineText;
            editor.SpellCheck = SpellCheck;
            _multilineText.ShowBorder = false;
            _multilineText.ShowScrollBars = false;
            editor.WordWrap = WordWrap;
            editor.Configure(IsMultiline, AcceptsReturn, AcceptsTab, true);
            editor.Capabilities = Quaratia.Platform.Controls.Capabilities.None;
            editor.Font = Font;
            editor.ReadOnly = ReadOnly;

            // Clearing runs while _isEditing is already true, so the Text setter targets the
            // editor; the content is then seeded below.
            if (ClearTextOnEdit)
                Text = "";

            if (IsRichText)
            {
                editor.RichTextMode = true;
                editor.AutoFormat = true;
                editor.Capabilities = _richTextCapabilities;
                editor.AttributedString = _attributedString;
            }
            else
            {
                editor.Text = DisplayText;
            }

            ((ITextView)_multilineText).BackgroundColor = ControlContext != Quaratia.Platform.ControlContext.AnnEditor
                ? EditorBackgroundColor
                : Theme.GetColors().AnnotationBackgroundColor;

            // Disabled or read-only boxes get the disabled text color; otherwise rich text keeps
            // its own colors and only plain text uses EditorTextColor.
            if (!Enabled || ReadOnly)
                editor.TextColor = Theme.GetColors().DisabledTextColor;
            else if (!IsRichText)
                editor.TextColor = EditorTextColor;

            if (HorizontalAlignment != Quaratia.Platform.AxStringAlignment.Near)
            {
                AttributedString attributedString = editor.AttributedString;
                attributedString.ParagraphStyle.HorizontalAlignment = HorizontalAlignment;
                editor.AttributedString = attributedString;
            }

            _panel.Content = _multilineText;
            HookEditor();
            InvalidateDrawing(false, false);
        }

        public bool UseAlternateColors
        {
            get { return _useAlternateColors; }
            set { _useAlternateColors = value; }
        }

        /// <summary>
        /// With UseAlternateColors a fixed alternate name is returned, and any assigned name is
        /// kept but ignored.
        /// </summary>
        public string EditorBackgroundColorName
        {
            get
            {
                if (UseAlternateColors)
                    return Quaratia.Resources.Strings.Get(392816);
                return _editorBackgroundColorName;
            }
            set { _editorBackgroundColorName = value; }
        }

        public ThemeColor EditorBackgroundColor
        {
            get { return Theme.GetColors().GetThemeColor(EditorBackgroundColorName); }
        }

        public string EditorTextColorName
        {
            get
            {
                if (UseAlternateColors)
                    return Quaratia.Resources.Strings.Get(14756);
                return _editorTextColorName;
            }
            set { _editorTextColorName = value; }
        }

        public ThemeColor EditorTextColor
        {
            get { return Theme.GetColors().GetThemeColor(EditorTextColorName); }
        }

        public event EventHandler SelectionChanged
        {
            add
            {
                if (_selectionChanged == null)
                    _selectionChanged = new EventHandlerList();
                _selectionChanged.Add(value, true);
            }
            remove
            {
                if (_selectionChanged != null)
                    _selectionChanged.Remove(value);
            }
        }

        /// <summary>
        /// Redraws because DrawTextBox state may follow the selection, then forwards to
        /// SelectionChanged subscribers with empty args.
        /// </summary>
        private void Editor_SelectionChanged(object sender, EventArgs e)
        {
            InvalidateDrawing(false, false);

            if (_selectionChanged != null)
                _selectionChanged.Invoke(this, EventArgs.Empty);
        }

        public TextRange Selection
        {
            get { return ((ITextEditor)_multilineText).Selection; }
        }

        /// <summary>
        /// Subscriptions are made per edit session and must mirror UnhookEditor exactly, or
        /// handlers would pile up on the reused panel across sessions.
        /// </summary>
        protected virtual void HookEditor()
        {
            ITextEditor editor = (ITextEditor)_multilineText;
            editor.TextChanged += Editor_TextChanged;
            editor.Validate += Editor_Validate;
            _panel.TextInput += Panel_TextInput;
            _panel.Resize += Panel_Resize;
            _panel.LostFocus += Panel_LostFocus;
            editor.SelectionChanged += Editor_SelectionChanged;
        }

        /// <summary>
        /// Must run while _multilineText is still set, because it casts the editor to unsubscribe.
        /// </summary>
        protected virtual void UnhookEditor()
        {
            ITextEditor editor = (ITextEditor)_multilineText;
            editor.TextChanged -= Editor_TextChanged;
            editor.Validate -= Editor_Validate;
            _panel.TextInput -= Panel_TextInput;
            _panel.Resize -= Panel_Resize;
            _panel.LostFocus -= Panel_LostFocus;
            editor.SelectionChanged -= Editor_SelectionChanged;
        }

        /// <summary>
        /// Clearing _isEditing first makes Text and drawing fall back to the cache, and unhooking
        /// comes before the editor reference is dropped so the cast in UnhookEditor still works.
        /// </summary>
        private void EndEdit()
        {
            if (!_isEditing)
                return;

            _isEditing = false;
            UnhookEditor();
            _panel.Content = null;
            _multilineText = null;
            InvalidateDrawing(false, true);
        }

        /// <summary>
        /// Null when no edit session is active, because the cast of a null editor yields null.
        /// </summary>
        public RichTextDocument RichTextDocument
        {
            get
            {
                IRichTextEditor richEditor = (IRichTextEditor)_multilineText;
                return richEditor?.Document;
            }
        }

        public override string ToString()
        {
            return base.ToString() + Quaratia.Resources.Strings.Get(35694) + Text;
        }
    }
}
