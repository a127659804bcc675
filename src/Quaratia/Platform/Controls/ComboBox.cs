/*
 * Implements a drop-down selector that pairs an optional inline text editor with a popup list of
 * item controls. The control owns a content panel holding an editor host, a drop button, and a
 * ScrollListPanel shown inside a PopupHost; the panel's ItemList keeps the items, the highlight
 * and item activation. A TextEditor exists only between the editor host's activation (BeginEdit)
 * and deactivation, so between edits the text lives in storedText and Text reads the editor only
 * while it exists. Typing drives matching and auto-completion, keys and the wheel move the list
 * highlight, and activating an item copies its text back and raises ItemActivated. Selection
 * changes go through SetSelectedIndex; SelectIndex wraps it to suppress the list activation side
 * effect.
 */
using System;
using System.Collections.Generic;
using AxRect = global::Geometry.Rect;
using AxGraphics = global::lrbk.FrbA;
using PaintEventArgs = global::N7s.v7P;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxCursor = global::srkn.frkx;
using Theme = global::Quaratia.RP.Core.Theme;
using Seq = global::Wgh.zgc;

namespace Quaratia.Platform.Controls
{
    /// <summary>
    /// Composite control built from rootPanel, which holds contentPanel and dropButton, plus a
    /// popup list; most list state is delegated to ItemLib, and the control adds editing, text
    /// matching and popup placement on top.
    /// </summary>
    public class ComboBox : Control, IText
    {
        public static readonly AttachedProperty<bool> ItemFlagProperty = new AttachedProperty<bool>(EncodedStrings.Get(393832), true);
        /// <summary>
        /// Set to true on the caption items built by CreateHeaderItems.
        /// </summary>
        public static readonly AttachedProperty<bool> IsHeaderProperty = new AttachedProperty<bool>(EncodedStrings.Get(393856), false);
        public static readonly AttachedProperty<bool> ItemMarkerProperty = new AttachedProperty<bool>(EncodedStrings.Get(270282), false);
        /// <summary>
        /// Read in OnItemActivated: when true on the activated item, its text is not copied into
        /// the control and indexBeforeEdit is left unchanged.
        /// </summary>
        public static readonly AttachedProperty<bool> KeepsTextProperty = new AttachedProperty<bool>(EncodedStrings.Get(51126), false);
        public static readonly AttachedProperty<double> ItemValueProperty = new AttachedProperty<double>(EncodedStrings.Get(393868), 0d);
        /// <summary>
        /// Shared zero size that collapses the editor host whenever editing is off or the control
        /// is list-only.
        /// </summary>
        public static readonly AxSize ZeroSize = new AxSize(0d, 0d);

        private readonly Panel contentPanel;
        private Panel accessoryPanel;
        private readonly EditorHost editorHost;
        private TextEditor myEditbox;
        /// <summary>
        /// Area of contentPanel where text is drawn and the editor host is placed; recomputed by
        /// LayoutText.
        /// </summary>
        private AxRect textBounds;
        private ControlContext editContext;
        private AxPoint contentOffset;
        /// <summary>
        /// Holds the text while no editor exists; the Text getter falls back to it, and
        /// OnEditorHostDeactivated copies the editor's last text into it.
        /// </summary>
        protected string storedText;
        /// <summary>
        /// Written only in button style, from the popup's visibility each time it changes.
        /// </summary>
        private bool popupWasVisible;
        private TextStyle textStyle;
        private global::pIyO.SimpleWeakEvent selectionChangedHandlers;
        /// <summary>
        /// True only while SelectIndex runs, so SetSelectedIndex skips asking the list to activate
        /// the highlighted item.
        /// </summary>
        private bool suppressSelectionEvents;
        /// <summary>
        /// Starts at 0; the constructor's SetDefaultIndex(-1) moves it to -1, so a new control has
        /// no selection.
        /// </summary>
        private int selectedIndex;
        protected readonly Control rootPanel;
        private readonly Control dropButton;
        protected ScrollListPanel<Control> listPanel;
        private ControlSize controlSize;
        private double dropButtonWidth;
        /// <summary>
        /// Once SetPopupWidth runs this stays true: MeasurePopup then keeps the content width, and
        /// OnResize stops resizing the list to the control.
        /// </summary>
        private bool popupWidthFixed;
        private bool navigateOnOpen;
        private bool matchTextOnNavigate;
        private bool autoComplete;
        private bool isEditable;
        private bool drawBackground;
        private bool flatStyle;
        private bool usePlaceholderStyle;
        private bool collapseText;
        private bool measureWithGraphics;
        private bool listOnly;
        private bool allowCustomText;
        private bool clickOpensPopup;
        private bool ownerDraw;
        private bool buttonStyle;
        private bool retainFocus;
        /// <summary>
        /// Cap used by MeasurePopup; a value of 0 or less removes the cap.
        /// </summary>
        private int maxVisibleItems = 14;
        private double popupSpacing;
        private bool openPopupWithEditor = true;
        /// <summary>
        /// Selection captured when editing starts or an item is activated; RevertEdit restores it
        /// when it is a valid index, otherwise it restores textBeforeEdit.
        /// </summary>
        protected int indexBeforeEdit = -1;
        protected string textBeforeEdit;
        /// <summary>
        /// True only while BeginEdit copies storedText into the new editor, so that
        /// OnEditorTextChanged does not open the popup for that programmatic change.
        /// </summary>
        private bool settingEditorText;
        private double textTop;
        private double textHeight;
        private double bottomPadding;
        private double horizontalPadding;
        /// <summary>
        /// While true, OnEditorTextChanged completes only when the editor text equals an item text
        /// exactly.
        /// </summary>
        private bool suppressAutoComplete;
        private global::pIyO.SimpleWeakEvent editTextChangedHandlers;
        private global::pIyO.SimpleWeakEvent listScrollChangedHandlers;
        private global::lIy9.WeakEvent<ControlEventArgs> itemActivatedHandlers;
        private global::lIy9.WeakEvent<HandledEventArgs> enterPressedHandlers;
        private bool alignPopupToSelf;
        private bool alignPopupToParent;
        private global::lIy9.WeakEvent<ControlEventArgs> popupOpenedHandlers;
        private global::lIy9.WeakEvent<ControlEventArgs> popupOpeningHandlers;
        private global::pIyO.SimpleWeakEvent popupClosedHandlers;
        private bool measureLargest;
        private string placeholder;
        private AxStringTrimming trimming;
        private double textOpacity = 1d;
        private string editorColorKey;

        /// <summary>
        /// The order matters: CreateListPanel must run before any use of ItemLib, because ItemLib
        /// reads listPanel.List. The early setters are safe before the panels exist.
        /// SetEditable(true) touches editorHost only on the false branch, and SetEditContext(Panel)
        /// refreshes style only for two other contexts.
        /// </summary>
        public ComboBox()
        {
            this.SetStyleName(EncodedStrings.Get(392780));
            this.SetTabStop(true);
            this.SetCanFocus(true);
            this.SetNavigateOnOpen(true);
            this.SetMatchTextOnNavigate(false);
            this.SetEditable(true);
            this.SetDrawBackground(true);
            this.SetEditContext(ControlContext.Panel);

            this.contentPanel = new Panel();
            this.editorHost = new EditorHost
            {
                Size = ZeroSize,
                Cursor = AxCursor.Jc9n()
            };
            // Editing begins here: OnEditorHostActivated creates the editor, and the matching
            // deactivation handler is attached only while an editor exists.
            this.editorHost.AddActivatedHandler(this.OnEditorHostActivated);

            this.rootPanel = new Control();
            // dropButtonWidth is still 0 at this point, so the button starts with no width until
            // SetDropButtonWidth or OnResize sizes it.
            this.dropButton = new Control
            {
                Size = new AxSize(this.dropButtonWidth, this.Height)
            };
            this.dropButton.MouseDown += this.OnDropButtonMouseDown;
            this.dropButton.AddStateChangedHandler(this.OnDropButtonStateChanged);

            // ItemLib is valid only after this call, so the handler hookups and the popup
            // assignment below must follow it.
            this.CreateListPanel();
            this.ItemLib.AddItemActivatedHandler(this.OnItemActivated);
            this.ItemLib.AddScrollChangedHandler(this.OnListScrollChanged);

            // The popup does not take focus, so typing stays in the editor while the list is open;
            // an outside click closes it, which fires OnPopupVisibleChanged.
            PopupHost popup = new PopupHost(false);
            popup.SetOwner(this);
            popup.SetTakesFocus(false);
            popup.SetClosesOnOutsideClick(true);
            popup.SetResizable(false);
            this.ItemLib.Popup = popup;
            this.ItemLib.Popup.AddVisibleChangedHandler(this.OnPopupVisibleChanged);

            this.contentPanel.AddControl(this.editorHost, true);
            this.ItemLib.Popup.SetContent(this.listPanel);

            this.rootPanel.AddControl(this.contentPanel, true);
            this.rootPanel.AddControl(this.dropButton, true);
            this.AddControl(this.rootPanel, true);
            // Clears the default and quietly moves selectedIndex from 0 to -1; SelectionChanged
            // fires, but nothing can be subscribed yet.
            this.SetDefaultIndex(-1);
            this.contentPanel.MouseDown += this.OnContentMouseDown;
            this.contentPanel.AddStateChangedHandler(this.OnContentStateChanged);
            this.contentPanel.AddPaintHandler(this.OnContentPaint);
            this.SetUsePlaceholderStyle(false);
            this.controlSize = ControlSize.Regular;
            // Runs before any editor exists, so it only measures the font and sets the text height
            // used by LayoutText.
            this.SetEditboxFont(base.Font);
            this.RefreshStyle();
        }

        /// <summary>
        /// Cast of the current editor; it is null outside an edit session, so the members that call
        /// it directly (Select, Replace) need an active editor.
        /// </summary>
        private TextBoxBase EditBox
        {
            get { return (TextBoxBase)this.myEditbox; }
        }

        private ITextChrome TextChrome
        {
            get { return (ITextChrome)this.myEditbox; }
        }

        protected ItemList<Control> ItemLib
        {
            get { return this.listPanel.List; }
        }

        protected PopupHost Popup
        {
            get { return this.ItemLib.Popup; }
        }

        /// <summary>
        /// Lazy iterator: each value becomes a ValueItem captioned by its ToString() as the items
        /// are enumerated, so a null value throws at that point, not at the call.
        /// </summary>
        public static IEnumerable<ValueItem<T>> CreateValueItems<T>(IEnumerable<T> values)
        {
            foreach (T value in values)
            {
                yield return new ValueItem<T>(value, value.ToString(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            }
        }

        public ControlContext GetEditContext()
        {
            return this.editContext;
        }

        /// <summary>
        /// Only the IconSelectList and MainToolbar contexts restyle at once; other contexts take
        /// effect at the next RefreshStyle, for example after SetControlSize.
        /// </summary>
        public void SetEditContext(ControlContext value)
        {
            this.editContext = value;
            if (this.GetEditContext() == ControlContext.IconSelectList || this.GetEditContext() == ControlContext.MainToolbar)
            {
                this.RefreshStyle();
            }
        }

        public AxPoint GetContentOffset()
        {
            return this.contentOffset;
        }

        public void SetContentOffset(AxPoint value)
        {
            this.contentOffset = value;
        }

        /// <summary>
        /// Reports empty only when the base control is empty and no edit session is active.
        /// </summary>
        public override bool IsEmpty()
        {
            return base.IsEmpty() && this.myEditbox == null;
        }

        public override string Text
        {
            // The editor is the source of truth only while it exists, the control has a text
            // editor and it is not list-only; otherwise storedText is used. A null result becomes
            // "".
            get
            {
                string text;
                if (this.myEditbox != null && this.HasTextEditor() && !this.IsListOnly())
                {
                    text = this.EditBox.Text;
                }
                else
                {
                    text = this.storedText;
                }
                return text ?? "";
            }
            // storedText is always updated, even during an edit, so the value survives the editor
            // being discarded. Suppression is raised around the editor assignment, so the
            // text-changed event it triggers completes only when the new text is exactly an item
            // text.
            set
            {
                this.SetSuppressAutoComplete(true);
                this.storedText = value;
                if (this.myEditbox != null)
                {
                    this.EditBox.Text = value;
                }
                this.SetSuppressAutoComplete(false);
                this.Redraw(true, false);
            }
        }

        public TextStyle GetTextStyle()
        {
            return this.textStyle;
        }

        public void SetTextStyle(TextStyle value)
        {
            this.textStyle = value;
        }

        public AttributedString AttributedString
        {
            get
            {
                return AttributedString.Create(this.Text, this.GetTextStyle());
            }
            set
            {
                // Only the plain text is kept; the style of the assigned value is dropped, and the
                // getter rebuilds one from textStyle.
                this.Text = value.Text;
            }
        }

        /// <summary>
        /// Copies the selected item's text, or the highlighted item's if asked. Nothing happens
        /// when there is no item or the text already matches, which avoids a needless text-changed
        /// cycle.
        /// </summary>
        public void ApplySelectionToText(bool useHighlightedItem = false)
        {
            Control item = useHighlightedItem ? this.GetHighlightedItem() : this.GetSelectedItem();
            if (item != null && this.Text != item.Text)
            {
                this.Text = item.Text;
            }
        }

        public override AxDrawingFont Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // An identical font instance is skipped, so the re-measure and layout below run
                // only on a real change.
                if (ReferenceEquals(base.Font, value))
                {
                    return;
                }
                base.Font = value;
                this.SetEditboxFont(value);
                this.LayoutText();
            }
        }

        /// <summary>
        /// Text height is derived from measuring a fixed sample string with a 10000 width limit,
        /// plus 1; for example, a measured height of 15 gives a textHeight of 16. The renderer's
        /// default font is used when no font is set.
        /// </summary>
        private void SetEditboxFont(AxDrawingFont value)
        {
            if (this.myEditbox != null)
            {
                this.EditBox.Font = value;
            }
            AxDrawingFont font = this.Font ?? Services.Renderer().DefaultFont();
            AxSize size = Control.MeasureText(EncodedStrings.Get(33154), font, 10000d, true);
            this.SetTextHeight(size.Height + 1d);
        }

        public event EventHandler SelectionChanged
        {
            add
            {
                if (this.selectionChangedHandlers == null)
                {
                    this.selectionChangedHandlers = new global::pIyO.SimpleWeakEvent();
                }
                // The backing event is created on the first subscription; removing from a
                // never-created event is a no-op.
                this.selectionChangedHandlers.Add(value, true);
            }
            remove
            {
                global::pIyO.SimpleWeakEvent handlers = this.selectionChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        private void OnSelectionChanged()
        {
            global::pIyO.SimpleWeakEvent handlers = this.selectionChangedHandlers;
            if (handlers != null)
            {
                handlers.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changes the selection without triggering list activation, so OnItemActivated logic does
        /// not run; SelectionChanged is still raised.
        /// </summary>
        public void SelectIndex(int value)
        {
            this.suppressSelectionEvents = true;
            this.SetSelectedIndex(value);
            this.suppressSelectionEvents = false;
        }

        public int GetSelectedIndex()
        {
            return this.selectedIndex;
        }

        /// <summary>
        /// The highlight is always moved, even when the index is unchanged. Only a real change
        /// stores the index, raises SelectionChanged and, unless called through SelectIndex, asks
        /// the list to activate the highlighted item. List-only controls draw the selected item
        /// themselves, so they redraw unless owner-drawn.
        /// </summary>
        public void SetSelectedIndex(int value)
        {
            this.SetHighlightedIndex(value);
            if (this.selectedIndex == value)
            {
                return;
            }
            this.selectedIndex = value;
            this.OnSelectionChanged();
            if (!this.suppressSelectionEvents)
            {
                this.ItemLib.ActivateHighlightedItem();
            }
            if (this.IsListOnly() && !this.GetOwnerDraw())
            {
                this.Redraw(false, false);
            }
        }

        public Control GetSelectedItem()
        {
            return this.ItemLib.GetItemAt(this.GetSelectedIndex());
        }

        /// <summary>
        /// Finds the item by reference, not by equality; a null or missing item gives -1 and clears
        /// the selection. The text is then synced to the new selection.
        /// </summary>
        public void SetSelectedItem(Control value)
        {
            int index = -1;
            if (value != null)
            {
                foreach (Control control in this.ItemLib.Items)
                {
                    if (ReferenceEquals(control, value))
                    {
                        index = this.ItemLib.IndexOf(control);
                        break;
                    }
                }
            }
            this.SelectIndex(index);
            this.ApplySelectionToText(false);
        }

        /// <summary>
        /// The loop does not stop at the first match, so when several ValueItems compare equal to
        /// value, the last one ends up selected. Non-ValueItems yield null and are compared as
        /// null.
        /// </summary>
        public void SetSelectedValue(AxValue value)
        {
            foreach (Control item in this.Items)
            {
                ValueItem<AxValue> valueItem = item as ValueItem<AxValue>;
                AxValue itemValue = valueItem != null ? valueItem.Value : null;
                if (itemValue == value)
                {
                    this.SetSelectedItem(item);
                }
            }
        }

        public int GetHighlightedIndex()
        {
            return this.ItemLib.GetHighlightedIndex();
        }

        public void SetHighlightedIndex(int value)
        {
            this.ItemLib.SetHighlightedIndex(value);
        }

        public Thickness? GetItemMargin()
        {
            return this.ItemLib.GetItemMargin();
        }

        public void SetItemMargin(Thickness? value)
        {
            this.ItemLib.SetItemMargin(value);
        }

        public Control GetHighlightedItem()
        {
            return this.ItemLib.GetHighlightedItem();
        }

        /// <summary>
        /// Returns "" rather than null when nothing is selected.
        /// </summary>
        public string GetSelectedText()
        {
            Control item = this.GetSelectedItem();
            string text = item != null ? item.Text : null;
            return text ?? "";
        }

        /// <summary>
        /// An empty or null value clears both text and selection. Otherwise it looks for an item
        /// whose text matches exactly and case-sensitively; on a miss, SelectMatchingItem falls
        /// back to the default index.
        /// </summary>
        public void SetSelectedText(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                this.Text = "";
                this.SelectIndex(-1);
                return;
            }
            this.Text = value;
            this.SelectMatchingItem(this.storedText, true, false);
        }

        public bool IsPopupVisible()
        {
            return this.Popup.Visible;
        }

        public ControlSize GetControlSize()
        {
            return this.controlSize;
        }

        public void SetControlSize(ControlSize value)
        {
            if (this.controlSize == value)
            {
                return;
            }
            this.controlSize = value;
            this.RefreshStyle();
        }

        public virtual Thickness GetItemPadding()
        {
            return this.ItemLib.GetPadding();
        }

        public virtual void SetItemPadding(Thickness value)
        {
            this.ItemLib.SetPadding(value);
        }

        public double GetDropButtonWidth()
        {
            return this.dropButtonWidth;
        }

        /// <summary>
        /// contentPanel takes the whole rootPanel size, and the button is placed at the content
        /// panel's right edge. The editor host is resized only in editable, non-list mode.
        /// </summary>
        public void SetDropButtonWidth(double value)
        {
            if (this.dropButtonWidth == value)
            {
                return;
            }
            this.dropButtonWidth = value;
            this.contentPanel.Size = new AxSize(this.rootPanel.Size.Width, this.rootPanel.Size.Height);
            if (!this.IsListOnly() && this.IsEditable())
            {
                this.editorHost.Size = this.textBounds.Size;
            }
            this.dropButton.Size = new AxSize(this.dropButtonWidth, this.Size.Height);
            this.dropButton.X = this.contentPanel.Right;
        }

        /// <summary>
        /// Marks the popup width as fixed from now on; MeasureItems, AddTextItems and OnResize
        /// reach this too when measuring the largest item.
        /// </summary>
        public void SetPopupWidth(double value)
        {
            this.popupWidthFixed = true;
            this.ItemLib.Popup.GetContent().Width = value;
        }

        public int GetDefaultIndex()
        {
            return this.ItemLib.DefaultIndex;
        }

        /// <summary>
        /// Storing the default also selects it quietly; the text is not updated here.
        /// </summary>
        public void SetDefaultIndex(int value)
        {
            this.ItemLib.DefaultIndex = value;
            this.SelectIndex(value);
        }

        public bool GetNavigateOnOpen()
        {
            return this.navigateOnOpen;
        }

        public void SetNavigateOnOpen(bool value)
        {
            this.navigateOnOpen = value;
        }

        public bool GetMatchTextOnNavigate()
        {
            return this.matchTextOnNavigate;
        }

        public void SetMatchTextOnNavigate(bool value)
        {
            this.matchTextOnNavigate = value;
        }

        public bool GetAutoComplete()
        {
            return this.autoComplete;
        }

        public void SetAutoComplete(bool value)
        {
            this.autoComplete = value;
        }

        public bool IsEditable()
        {
            return this.isEditable;
        }

        /// <summary>
        /// Turning editing off collapses the editor host and closes the popup. Turning it back on
        /// leaves the host at zero size until the next OnResize sets its bounds.
        /// </summary>
        public void SetEditable(bool value)
        {
            if (this.isEditable == value)
            {
                return;
            }
            this.isEditable = value;
            if (!this.isEditable)
            {
                this.editorHost.Size = ZeroSize;
                this.Popup.Close(true);
            }
        }

        public virtual bool HasTextEditor()
        {
            return this.IsEditable();
        }

        public bool GetDrawBackground()
        {
            return this.drawBackground;
        }

        public void SetDrawBackground(bool value)
        {
            this.drawBackground = value;
        }

        public bool GetFlatStyle()
        {
            return this.flatStyle;
        }

        public void SetFlatStyle(bool value)
        {
            this.flatStyle = value;
        }

        public bool GetUsePlaceholderStyle()
        {
            return this.usePlaceholderStyle;
        }

        public void SetUsePlaceholderStyle(bool value)
        {
            this.usePlaceholderStyle = value;
        }

        public bool GetCollapseText()
        {
            return this.collapseText;
        }

        public void SetCollapseText(bool value)
        {
            this.collapseText = value;
        }

        /// <summary>
        /// True only when requested and fonts can be measured; AddTextItems and AddTextItem then
        /// create a graphics object to measure each text's height.
        /// </summary>
        public bool GetMeasureWithGraphics()
        {
            if (!this.measureWithGraphics)
            {
                return false;
            }
            return AxDrawingFont.CanMeasure();
        }

        public void SetMeasureWithGraphics(bool value)
        {
            this.measureWithGraphics = value;
        }

        public bool IsListOnly()
        {
            return this.listOnly;
        }

        /// <summary>
        /// List-only mode collapses the editor host; the selected item is painted by OnPaint
        /// instead.
        /// </summary>
        public void SetListOnly(bool value)
        {
            if (this.listOnly == value)
            {
                return;
            }
            this.listOnly = value;
            if (this.IsListOnly())
            {
                this.editorHost.Size = ZeroSize;
            }
        }

        public bool GetAllowCustomText()
        {
            return this.allowCustomText;
        }

        public void SetAllowCustomText(bool value)
        {
            this.allowCustomText = value;
        }

        public bool GetClickOpensPopup()
        {
            return this.clickOpensPopup;
        }

        public void SetClickOpensPopup(bool value)
        {
            this.clickOpensPopup = value;
        }

        public bool GetOwnerDraw()
        {
            return this.ownerDraw;
        }

        public void SetOwnerDraw(bool value)
        {
            this.ownerDraw = value;
        }

        public bool GetButtonStyle()
        {
            return this.buttonStyle;
        }

        public void SetButtonStyle(bool value)
        {
            this.buttonStyle = value;
        }

        public bool IsSelectOnly()
        {
            return !this.IsEditable();
        }

        public bool GetRetainFocus()
        {
            return this.retainFocus;
        }

        public void SetRetainFocus(bool value)
        {
            this.retainFocus = value;
        }

        public int GetMaxVisibleItems()
        {
            return this.maxVisibleItems;
        }

        public void SetMaxVisibleItems(int value)
        {
            this.maxVisibleItems = value;
        }

        public double GetPopupSpacing()
        {
            return this.popupSpacing;
        }

        public void SetPopupSpacing(double value)
        {
            this.popupSpacing = value;
        }

        /// <summary>
        /// Virtual hook run from the constructor before ItemLib is used; an override must assign
        /// listPanel, or the constructor fails on the next line.
        /// </summary>
        protected virtual void CreateListPanel()
        {
            this.listPanel = new ScrollListPanel<Control>(EncodedStrings.Get(393742));
            this.listPanel.SetPadding(new Thickness(1d));
            this.InheritStyle(this.listPanel);
        }

        private void OnDropButtonStateChanged(object sender, EventArgs e)
        {
            this.Redraw(false, false);
        }

        private void OnContentStateChanged(object sender, EventArgs e)
        {
            this.Redraw(false, false);
        }

        /// <summary>
        /// Any previous accessory is unhooked and removed before the new one is added. Clicks on
        /// the accessory are routed to the content click handler, and it cannot take focus.
        /// </summary>
        public void SetAccessoryPanel(Panel value)
        {
            if (this.accessoryPanel != null)
            {
                this.accessoryPanel.MouseDown -= this.OnAccessoryMouseDown;
                this.contentPanel.RemoveControl(this.accessoryPanel);
            }
            this.accessoryPanel = value;
            this.accessoryPanel.SetCanFocus(false);
            this.accessoryPanel.MouseDown += this.OnAccessoryMouseDown;
            this.contentPanel.AddControl(value, true);
        }

        private void OnAccessoryMouseDown(object sender, MouseEventArgs e)
        {
            this.OnContentMouseDown(sender, e);
        }

        /// <summary>
        /// Acts only when enabled, focused and the delta is nonzero. The step count is |delta|
        /// divided by the system wheel delta, at least 1. For example, 240 with a wheel delta of
        /// 120 gives 2 steps to previous items, and -60 gives 0, raised to 1 step to the next item.
        /// </summary>
        public override void OnMouseWheel(MouseEventArgs e)
        {
            if (!this.IsEnabled())
            {
                return;
            }
            if (!this.HasFocus())
            {
                return;
            }
            if (e.GetDelta() == 0)
            {
                return;
            }
            int steps = Math.Max(Math.Abs(e.GetDelta()) / Services.Information.GetWheelDelta(), 1);
            e.SetHandled(true);
            if (e.GetDelta() >= 0)
            {
                while (steps > 0)
                {
                    this.SelectPrevious();
                    steps--;
                }
            }
            else
            {
                while (steps > 0)
                {
                    this.SelectNext();
                    steps--;
                }
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// When a click is meant to open the popup but it cannot open, the click is ignored
        /// entirely, without focusing. If openPopupWithEditor is off, the popup opens right after
        /// focusing; otherwise opening is left to OnEditorHostActivated. OpenPopup returns early
        /// when already visible, so the second call below adds nothing in that case.
        /// </summary>
        private void OnContentMouseDown(object sender, MouseEventArgs e)
        {
            if (!this.IsInteractive())
            {
                return;
            }
            if (this.GetClickOpensPopup() && !this.CanOpenPopup())
            {
                return;
            }
            this.Focus();
            if (!this.GetOpenPopupWithEditor())
            {
                this.OpenPopup();
            }
            if (this.GetClickOpensPopup())
            {
                this.SelectAll();
            }
            else if (!this.IsListOnly() && this.IsEditable())
            {
                this.SelectAll();
            }
            if (this.GetClickOpensPopup())
            {
                this.OpenPopup();
            }
            e.SetHandled(true);
        }

        public bool CanOpenPopup()
        {
            return this.Popup.CanOpen();
        }

        private void OnDropButtonMouseDown(object sender, MouseEventArgs e)
        {
            if (this.TryOpenPopup())
            {
                e.SetHandled(true);
            }
        }

        /// <summary>
        /// Focuses, selects the text and opens the list; it returns false, changing nothing, when
        /// disabled or when the popup cannot open.
        /// </summary>
        public bool TryOpenPopup()
        {
            if (!this.IsEnabled())
            {
                return false;
            }
            if (!this.CanOpenPopup())
            {
                return false;
            }
            this.Focus();
            this.SelectAll();
            this.OpenPopup();
            return true;
        }

        /// <summary>
        /// Selection applies only to an editable, non-list control.
        /// </summary>
        public void SelectAll()
        {
            if (!this.IsListOnly() && this.IsEditable())
            {
                this.EditBox.SelectAll();
            }
        }

        public void Select(long start, long length = 0L)
        {
            this.EditBox.Select(start, length);
        }

        /// <summary>
        /// Selects the range and then replaces it, so the replacement lands exactly on [start,
        /// start+length).
        /// </summary>
        public void Replace(long start, long length, string text)
        {
            this.Select(start, length);
            this.EditBox.ReplaceSelection(text);
        }

        /// <summary>
        /// Restores the selection recorded at edit start or last activation when it lies within
        /// 0..GetMaxIndex; otherwise it clears the selection and puts back the text captured at
        /// activation.
        /// </summary>
        protected virtual void RevertEdit()
        {
            if (MathUtil.InRange(this.indexBeforeEdit, 0, this.ItemLib.GetMaxIndex(), true))
            {
                this.SelectIndex(this.indexBeforeEdit);
                this.ApplySelectionToText(false);
                return;
            }
            this.SelectIndex(-1);
            this.Text = this.textBeforeEdit;
        }

        public bool GetOpenPopupWithEditor()
        {
            return this.openPopupWithEditor;
        }

        public void SetOpenPopupWithEditor(bool value)
        {
            this.openPopupWithEditor = value;
        }

        /// <summary>
        /// textBeforeEdit is captured before BeginEdit copies storedText into the new editor, and
        /// indexBeforeEdit after OnGotFocus, so Escape can return to the pre-edit state.
        /// </summary>
        private void OnEditorHostActivated(object sender, EventArgs e)
        {
            this.textBeforeEdit = this.Text;
            if (this.GetOpenPopupWithEditor())
            {
                this.OpenPopup();
            }
            this.BeginEdit();
            this.OnGotFocus(e);
            this.indexBeforeEdit = this.GetSelectedIndex();
        }

        /// <summary>
        /// Text is read into storedText while the editor still exists, since the getter reads the
        /// editor; only then is the editor dropped, after which Text falls back to storedText.
        /// </summary>
        private void OnEditorHostDeactivated(object sender, EventArgs e)
        {
            this.storedText = this.Text;
            this.DetachEditorHandlers();
            this.myEditbox = null;
            this.editorHost.SetEditor(null);
            this.ClosePopup();
            this.OnLostFocus(EventArgs.Empty);
            this.Redraw(true, true);
        }

        public override Control GetFocusTarget()
        {
            return this.editorHost.GetFocusTarget();
        }

        public override void Activate()
        {
            base.Activate();
            this.SelectAll();
        }

        /// <summary>
        /// Creates a fresh single-line editor for each edit session and applies the font, read-only
        /// and editable states and colours. Disabled or read-only controls get the theme's disabled
        /// text colour. List-only or editor-less controls get zero minimum size and scroll offset.
        /// Handlers are attached before the text is set, and settingEditorText keeps that first
        /// change from opening the popup.
        /// </summary>
        protected virtual void BeginEdit()
        {
            this.myEditbox = Services.Factory().Create<TextEditor>(false, null, false);
            this.myEditbox.SetMultiline(false);
            this.myEditbox.SetWordWrap(false);
            this.EditBox.SetScrollBars(false, true, false, true);
            this.EditBox.Font = this.Font;
            this.EditBox.ReadOnly = this.ReadOnly;
            this.EditBox.SetEditable(this.IsEditable());
            if (this.IsInteractive() && !this.ReadOnly)
            {
                this.EditBox.SetTextColor(this.GetForeground().Color);
                if (!StringUtility.IsBlank(this.GetEditorColorKey()))
                {
                    this.TextChrome.SetBackground(Theme.GetColors().GetThemeColor(this.GetEditorColorKey()));
                }
            }
            else
            {
                this.EditBox.SetTextColor(Theme.GetColors().DisabledTextColor);
            }
            this.editorHost.SetEditor(this.myEditbox);
            if (this.IsListOnly() || !this.HasTextEditor())
            {
                this.TextChrome.SetMinimumSize(AxSize.Empty);
                this.TextChrome.SetScrollOffset(AxPoint.Zero);
            }
            this.AttachEditorHandlers();
            this.settingEditorText = true;
            this.Text = this.storedText ?? "";
            this.settingEditorText = false;
            // The host sits at the text origin, shifted horizontally by hOX.TOf.Current.bqHC().
            this.editorHost.Location = this.textBounds.Location + new AxPoint(global::hOX.TOf.Current.bqHC(), 0d);
            this.Redraw(true, false);
        }

        public override string ToString()
        {
            return base.ToString() + EncodedStrings.Get(35694) + this.Text;
        }

        private void AttachEditorHandlers()
        {
            this.EditBox.AddTextChangedHandler(this.OnEditorTextChanged);
            this.editorHost.AddDeactivatedHandler(this.OnEditorHostDeactivated);
        }

        private void DetachEditorHandlers()
        {
            this.EditBox.RemoveTextChangedHandler(this.OnEditorTextChanged);
            this.editorHost.RemoveDeactivatedHandler(this.OnEditorHostDeactivated);
        }

        protected virtual double GetTextHeight()
        {
            return this.textHeight;
        }

        protected virtual void SetTextHeight(double value)
        {
            this.textHeight = value;
        }

        public double GetHorizontalPadding()
        {
            return this.horizontalPadding;
        }

        public void SetHorizontalPadding(double value)
        {
            this.horizontalPadding = value;
        }

        public void SetBottomPadding(double value)
        {
            this.bottomPadding = value;
        }

        /// <summary>
        /// Non-centred sizes put the text against the bottom, with bottomPadding; centred sizes
        /// split the spare height. For example, a content height of 24 and a text height of 16 give
        /// a centred top of 4. The width takes off twice the horizontal padding plus 12: with a
        /// width of 200 and padding of 4, the text gets 180.
        /// </summary>
        protected virtual void LayoutText()
        {
            double height = this.GetTextHeight();
            if (!ControlSizes.IsCentered(this.GetControlSize()))
            {
                this.textTop = this.contentPanel.Height - height - this.bottomPadding;
            }
            else
            {
                this.textTop = (this.contentPanel.Height - height) / 2d;
            }
            AxPoint location = new AxPoint(this.GetHorizontalPadding(), this.textTop);
            this.textBounds.Location = location;
            this.textBounds.Size = new AxSize(this.contentPanel.Width - 2d * this.GetHorizontalPadding() - 12d, height);
        }

        protected bool GetSuppressAutoComplete()
        {
            return this.suppressAutoComplete;
        }

        protected void SetSuppressAutoComplete(bool value)
        {
            this.suppressAutoComplete = value;
        }

        /// <summary>
        /// Completion runs only when the caret is at the end of the text and, under suppression,
        /// only when the text already equals an item text. The typed length is stored first, so the
        /// selection placed after the completed text is copied in starts where the user stopped
        /// typing. Suppression is cleared afterwards, whatever happened.
        /// </summary>
        protected void OnEditorTextChanged(object sender, EventArgs e)
        {
            bool complete;
            if (this.GetSuppressAutoComplete() && !this.ContainsText(this.EditBox.Text))
            {
                complete = false;
            }
            else
            {
                complete = this.EditBox.GetCaretPosition() == this.EditBox.Text.Length;
            }
            if (complete)
            {
                this.SetSuppressAutoComplete(true);
                int start = this.Text.Length;
                if (!this.IsListOnly())
                {
                    // Moves the selection to the first item matching the typed text, or to the
                    // default index on a miss.
                    this.SelectMatchingItem(this.EditBox.Text, false, false);
                }
                if (this.GetAutoComplete() && !this.IsListOnly() && this.HasTextEditor() && this.GetHighlightedItem() != null)
                {
                    this.ApplySelectionToText(false);
                    this.EditBox.Select(start, this.Text.Length);
                }
            }
            this.SetSuppressAutoComplete(false);
            // In the mode where the editor does not open the popup on activation, typing opens it
            // instead, except for BeginEdit's own initial text.
            if (!this.settingEditorText && !this.GetOpenPopupWithEditor())
            {
                this.OpenPopup();
            }
            this.OnEditTextChanged();
        }

        private void SelectMatchingTextItem()
        {
            this.SelectMatchingItem(this.Text, false, false);
        }

        /// <summary>
        /// A miss selects the default index. A hit is selected quietly and scrolled into view when
        /// the list has a scroll host.
        /// </summary>
        protected void SelectMatchingItem(string text, bool exact = false, bool ignoreCase = false)
        {
            int index = this.ItemLib.FindItem(text, exact, ignoreCase);
            if (index < 0)
            {
                this.SelectIndex(this.GetDefaultIndex());
                return;
            }
            this.SelectIndex(index);
            if (this.GetSelectedItem() != null)
            {
                ScrollHost host = this.ItemLib.Host;
                if (host != null)
                {
                    host.EnsureVisible(this.GetSelectedItem());
                }
            }
        }

        public void ResetHighlight()
        {
            this.ItemLib.ResetHighlight();
        }

        public event EventHandler EditTextChanged
        {
            add
            {
                if (this.editTextChangedHandlers == null)
                {
                    this.editTextChangedHandlers = new global::pIyO.SimpleWeakEvent();
                }
                this.editTextChangedHandlers.Add(value, true);
            }
            remove
            {
                global::pIyO.SimpleWeakEvent handlers = this.editTextChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        protected void OnEditTextChanged()
        {
            global::pIyO.SimpleWeakEvent handlers = this.editTextChangedHandlers;
            if (handlers != null)
            {
                handlers.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ListScrollChanged
        {
            add
            {
                if (this.listScrollChangedHandlers == null)
                {
                    this.listScrollChangedHandlers = new global::pIyO.SimpleWeakEvent();
                }
                this.listScrollChangedHandlers.Add(value, true);
            }
            remove
            {
                global::pIyO.SimpleWeakEvent handlers = this.listScrollChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        /// <summary>
        /// Forwards the list's original event args to this control's subscribers.
        /// </summary>
        private void OnListScrollChanged(object sender, EventArgs e)
        {
            global::pIyO.SimpleWeakEvent handlers = this.listScrollChangedHandlers;
            if (handlers != null)
            {
                handlers.Invoke(this, e);
            }
        }

        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            // Backspace and Delete turn on suppression, so the text change they cause only
            // completes when the remaining text is itself an item text.
            this.SetSuppressAutoComplete(e.GetKeyCode() == Quaratia.Constants.AxKeys.Back || e.GetKeyCode() == Quaratia.Constants.AxKeys.Delete);
            // KeyboardActive is on only for the duration of this key's handling and is cleared
            // before the base handler runs.
            this.ItemLib.KeyboardActive = true;
            Quaratia.Constants.AxKeys key = e.GetKeyCode();
            switch (key)
            {
                case Quaratia.Constants.AxKeys.Enter:
                {
                    // With the popup open, activating the highlighted item takes priority, and
                    // EnterPressed is raised only when that fails or the popup was closed. Closing
                    // is counted if activation already hid the popup; otherwise ClosePopup is
                    // tried. The key is handled if either succeeded.
                    bool wasVisible = this.IsPopupVisible();
                    bool activated = (wasVisible && this.ItemLib.ActivateHighlightedItem()) || this.RaiseEnterPressed();
                    bool closed = (wasVisible && !this.IsPopupVisible()) || this.ClosePopup();
                    e.SetHandled(activated | closed);
                    break;
                }
                case Quaratia.Constants.AxKeys.Escape:
                    // Reverts first, so the restored text is in place before the popup closes; the
                    // key is handled only when there was a popup to close.
                    this.RevertEdit();
                    e.SetHandled(this.ClosePopup());
                    break;
                case Quaratia.Constants.AxKeys.PageUp:
                    // With the popup closed, the first press only opens it, and moves as well only
                    // when navigateOnOpen is set; Up and Down follow the same pattern.
                    if (this.IsPopupVisible())
                    {
                        this.SelectPageUp();
                    }
                    else
                    {
                        this.OpenPopup();
                        if (this.GetNavigateOnOpen())
                        {
                            this.SelectPageUp();
                        }
                    }
                    e.SetHandled(true);
                    break;
                case Quaratia.Constants.AxKeys.PageDown:
                    if (this.IsPopupVisible())
                    {
                        this.SelectPageDown();
                    }
                    else
                    {
                        this.OpenPopup();
                        if (this.GetNavigateOnOpen())
                        {
                            this.SelectPageDown();
                        }
                    }
                    e.SetHandled(true);
                    break;
                case Quaratia.Constants.AxKeys.End:
                    this.SelectLast();
                    e.SetHandled(true);
                    break;
                case Quaratia.Constants.AxKeys.Home:
                    this.SelectFirst();
                    e.SetHandled(true);
                    break;
                case Quaratia.Constants.AxKeys.Up:
                    if (this.IsPopupVisible())
                    {
                        this.SelectPrevious();
                    }
                    else
                    {
                        this.OpenPopup();
                        if (this.GetNavigateOnOpen())
                        {
                            this.SelectPrevious();
                        }
                    }
                    e.SetHandled(true);
                    break;
                case Quaratia.Constants.AxKeys.Down:
                    if (this.IsPopupVisible())
                    {
                        this.SelectNext();
                    }
                    else
                    {
                        this.OpenPopup();
                        if (this.GetNavigateOnOpen())
                        {
                            this.SelectNext();
                        }
                    }
                    e.SetHandled(true);
                    break;
            }
            this.ItemLib.KeyboardActive = false;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Copies the highlighted item's text into the editor and selects it. This is skipped for
        /// list-only controls, when navigateOnOpen is off, or when nothing is highlighted.
        /// </summary>
        private void ApplyHighlightedText()
        {
            if (this.IsListOnly())
            {
                return;
            }
            Control item = this.GetHighlightedItem();
            string text = item != null ? item.Text : null;
            if (!this.GetNavigateOnOpen())
            {
                return;
            }
            if (text == null)
            {
                return;
            }
            this.Text = text;
            this.SelectAll();
        }

        /// <summary>
        /// Moves the list highlight, not selectedIndex. With matchTextOnNavigate, the selection is
        /// then re-derived from the current Text, which can override the move, before the
        /// highlighted text is applied. The other Select* navigation methods follow the same
        /// sequence.
        /// </summary>
        public void SelectPrevious()
        {
            this.ItemLib.MovePrevious();
            if (this.GetMatchTextOnNavigate())
            {
                this.SelectMatchingTextItem();
            }
            this.ApplyHighlightedText();
        }

        public void SelectNext()
        {
            this.ItemLib.MoveNext();
            if (this.GetMatchTextOnNavigate())
            {
                this.SelectMatchingTextItem();
            }
            this.ApplyHighlightedText();
        }

        public void SelectPageUp()
        {
            this.ItemLib.MovePageUp();
            if (this.GetMatchTextOnNavigate())
            {
                this.SelectMatchingTextItem();
            }
            this.ApplyHighlightedText();
        }

        public void SelectPageDown()
        {
            this.ItemLib.MovePageDown();
            if (this.GetMatchTextOnNavigate())
            {
                this.SelectMatchingTextItem();
            }
            this.ApplyHighlightedText();
        }

        public void SelectFirst()
        {
            this.ItemLib.MoveFirst();
            if (this.GetMatchTextOnNavigate())
            {
                this.SelectMatchingTextItem();
            }
            this.ApplyHighlightedText();
        }

        public void SelectLast()
        {
            this.ItemLib.MoveLast();
            if (this.GetMatchTextOnNavigate())
            {
                this.SelectMatchingTextItem();
            }
            this.ApplyHighlightedText();
        }

        public bool GetWrapAround()
        {
            return this.ItemLib.GetWrapAround();
        }

        public void SetWrapAround(bool value)
        {
            this.ItemLib.SetWrapAround(value);
        }

        public void AddItem(Control item)
        {
            this.ItemLib.AddItem(item);
        }

        /// <summary>
        /// Updates are suspended for the whole pass. Width starts at 1 and grows to each item's
        /// preferred width plus the horizontal item padding; for example, items of 80 and 120 with
        /// padding 20 give 140. The popup gets the larger of that and the control width, which
        /// fixes the popup width.
        /// </summary>
        public void MeasureItems()
        {
            using (this.ItemLib.SuspendUpdates(true))
            {
                double width = 1d;
                foreach (Control item in this.ItemLib.Items)
                {
                    TextItem textItem = item as TextItem;
                    if (textItem != null)
                    {
                        textItem.Measure();
                    }
                    width = Math.Max(width, item.GetPreferredWidth() + this.GetItemPadding().Width);
                }
                this.SetPopupWidth(Math.Max(this.Width, width));
                this.ItemLib.SetContentWidth(width);
            }
        }

        /// <summary>
        /// The editor host cursor follows interactivity, falling back to the default cursor when
        /// the control is not interactive.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            this.editorHost.Cursor = this.IsInteractive() ? AxCursor.Jc9n() : AxCursor.Default;
            base.OnEnabledChanged(e);
        }

        public void ClearItems()
        {
            this.ItemLib.Clear();
        }

        public bool HasSelectableItems()
        {
            // Passes Seq.WTqi a predicate that rejects entries ItemUtil reports as inactive.
            return Seq.WTqi<ListEntry<Control>>(this.ItemLib, entry => !ItemUtil.IsInactive(entry));
        }

        public IEnumerable<Control> Items
        {
            get
            {
                return this.ItemLib.Items;
            }
            // Replacing the items re-measures when measuring the largest item, then quietly
            // reselects the default index and syncs the text to it.
            set
            {
                this.ItemLib.Items = value;
                if (this.GetMeasureLargest())
                {
                    this.MeasureItems();
                }
                this.SelectIndex(this.GetDefaultIndex());
                this.ApplySelectionToText(false);
            }
        }

        public void AddItems(IEnumerable<Control> items)
        {
            using (this.ItemLib.SuspendUpdates(true))
            {
                foreach (Control item in items)
                {
                    this.AddItem(item);
                }
            }
        }

        public bool ContainsText(string text)
        {
            return Seq.zT4Q<string>(this.GetItemTexts(), text);
        }

        /// <summary>
        /// The argument is cast to string, so a non-string object throws an invalid cast exception;
        /// the item uses the renderer's bold font.
        /// </summary>
        public static TextItem CreateTextItem(object text)
        {
            TextItem item = new TextItem((string)text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            item.Font = Services.Renderer().BoldFont();
            return ItemUtil.Prepare<TextItem>(item);
        }

        /// <summary>
        /// Returns two items, a bold title and a centred caption flagged with IsHeaderProperty, for
        /// the caller to add in that order.
        /// </summary>
        public static Control[] CreateHeaderItems(object text, object caption)
        {
            TextItem textItem = CreateTextItem(text);
            textItem.SetMargin(new Thickness(0d, 10d, 0d, 4d));
            TextItem captionItem = CreateCaptionItem(caption);
            return new Control[] { textItem, captionItem };
        }

        private static TextItem CreateCaptionItem(object caption)
        {
            TextItem item = new TextItem((string)caption, global::hOX.TOf.Current.EqHg(), AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
            item.SetStyleClass(EncodedStrings.Get(393768));
            item.SetMargin(new Thickness(1d, 0d, 1d, 5d));
            PropertyStore.Set<bool>(item, IsHeaderProperty, true);
            return ItemUtil.Prepare<TextItem>(item);
        }

        public IEnumerable<string> GetItemTexts()
        {
            return Seq.ITqD<string>(Seq.Select<Control, string>(this.Items, item => item.Text));
        }

        public void SetItemTexts(IEnumerable<string> texts)
        {
            this.AddTextItems(texts, true);
        }

        /// <summary>
        /// Horizontal item padding is forced to 10 on each side, keeping the vertical padding. The
        /// clear and every addition happen under one update suspension, and a null list returns
        /// after any clearing. Fonts below hOX.TOf.Current.dqaa() are replaced by one of that size,
        /// and the height is re-measured. Finally the default index is reselected and its text
        /// applied.
        /// </summary>
        public void AddTextItems(IEnumerable<string> texts, bool clear = false)
        {
            this.SetItemPadding(new Thickness(10d, this.GetItemPadding().Top, 10d, this.GetItemPadding().Bottom));
            using (this.ItemLib.SuspendUpdates(true))
            {
                if (clear)
                {
                    this.ClearItems();
                }
                if (texts == null)
                {
                    return;
                }
                double height = this.GetTextHeight();
                AxDrawingFont font = this.Font;
                if (font.GetSize() < global::hOX.TOf.Current.dqaa())
                {
                    font = new AxDrawingFont(font.Family, global::hOX.TOf.Current.dqaa());
                    AxSize size = Control.MeasureText(EncodedStrings.Get(33154), this.Font, 10000d, true);
                    height = size.Height + 1d;
                }
                // A graphics object is created only for per-text measurement; otherwise null is
                // passed, and the using statement accepts null.
                using (AxGraphics graphics = this.GetMeasureWithGraphics() ? this.CreateGraphics() : null)
                {
                    foreach (string text in texts)
                    {
                        this.AddTextItemCore(text, graphics, height, font);
                    }
                }
                // In largest-item mode the popup widens to the list content width but never below
                // the control width.
                if (this.GetMeasureLargest())
                {
                    this.SetPopupWidth(Math.Max(this.ItemLib.GetContentWidth(), this.Width));
                }
                this.SelectIndex(this.GetDefaultIndex());
                this.ApplySelectionToText(false);
            }
        }

        /// <summary>
        /// Single-item counterpart of AddTextItems: the same padding and font handling, but no
        /// update suspension and no reselection of the default.
        /// </summary>
        public void AddTextItem(string text)
        {
            this.SetItemPadding(new Thickness(10d, this.GetItemPadding().Top, 10d, this.GetItemPadding().Bottom));
            double height = this.GetTextHeight();
            AxDrawingFont font = this.Font;
            if (font.GetSize() < global::hOX.TOf.Current.dqaa())
            {
                font = new AxDrawingFont(font.Family, global::hOX.TOf.Current.dqaa());
                AxSize size = Control.MeasureText(EncodedStrings.Get(33154), this.Font, 10000d, true);
                height = size.Height + 1d;
            }
            using (AxGraphics graphics = this.GetMeasureWithGraphics() ? this.CreateGraphics() : null)
            {
                this.AddTextItemCore(text, graphics, height, font);
            }
        }

        /// <summary>
        /// Text starting with the marker prefix from EncodedStrings.Get(54242) becomes a bold
        /// header item with the prefix removed. Other text gets a size of the list width minus 20
        /// by the given height; with a graphics object, the height comes from measuring the text
        /// with a 65000 width limit. In largest-item mode the item measures itself untrimmed
        /// instead of taking that size.
        /// </summary>
        private void AddTextItemCore(string text, AxGraphics graphics, double height, AxDrawingFont font)
        {
            if (text.StartsWith(EncodedStrings.Get(54242)))
            {
                string caption = StringUtility.ReplaceFirst(text, EncodedStrings.Get(54242), "", 0);
                this.ItemLib.AddItem(CreateTextItem(caption));
                return;
            }
            AxSize size = new AxSize(this.ItemLib.Width - 20d, height);
            if (graphics != null)
            {
                font = new AxDrawingFont(text, global::hOX.TOf.Current.dqaa());
                var measured = graphics.YFQT(text, font, 65000d, true);
                size.Height = measured.Height;
            }
            TextItem item = new TextItem(text, font, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, false);
            if (this.GetMeasureLargest())
            {
                item.Trimming = AxStringTrimming.None;
                item.Measure();
            }
            else
            {
                item.Size = size;
            }
            this.ItemLib.AddItem(item);
        }

        /// <summary>
        /// The selection follows the list highlight quietly, so activation is not re-requested.
        /// Unless the item carries KeepsTextProperty, its text is copied in and it becomes the
        /// revert point for Escape; subscribers are notified either way.
        /// </summary>
        private void OnItemActivated(object sender, ItemEventArgs<Control> e)
        {
            this.SelectIndex(this.ItemLib.GetHighlightedIndex());
            bool keepsText;
            if (e.GetItem() != null)
            {
                keepsText = PropertyStore.Get<bool>(e.GetItem(), KeepsTextProperty);
            }
            else
            {
                keepsText = false;
            }
            if (!keepsText)
            {
                this.ApplySelectionToText(false);
                this.indexBeforeEdit = this.GetSelectedIndex();
            }
            this.RaiseItemActivated(e.GetItem());
            this.Redraw(true, false);
        }

        private void RaiseItemActivated(Control item)
        {
            global::lIy9.WeakEvent<ControlEventArgs> handlers = this.itemActivatedHandlers;
            if (handlers != null)
            {
                handlers.Invoke(this, new ControlEventArgs(item));
            }
        }

        public event EventHandler<ControlEventArgs> ItemActivated
        {
            add
            {
                if (this.itemActivatedHandlers == null)
                {
                    this.itemActivatedHandlers = new global::lIy9.WeakEvent<ControlEventArgs>();
                }
                this.itemActivatedHandlers.Add(value, true);
            }
            remove
            {
                global::lIy9.WeakEvent<ControlEventArgs> handlers = this.itemActivatedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        public event EventHandler<HandledEventArgs> EnterPressed
        {
            add
            {
                if (this.enterPressedHandlers == null)
                {
                    this.enterPressedHandlers = new global::lIy9.WeakEvent<HandledEventArgs>();
                }
                this.enterPressedHandlers.Add(value, true);
            }
            remove
            {
                global::lIy9.WeakEvent<HandledEventArgs> handlers = this.enterPressedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// Returns whether any subscriber marked the event handled; false when there are none.
        /// </summary>
        private bool RaiseEnterPressed()
        {
            HandledEventArgs args = new HandledEventArgs(false);
            global::lIy9.WeakEvent<HandledEventArgs> handlers = this.enterPressedHandlers;
            if (handlers != null)
            {
                handlers.Invoke(this, args);
            }
            return args.GetHandled();
        }

        public bool GetPopupTopmost()
        {
            return this.Popup.GetTopmost();
        }

        public void SetPopupTopmost(bool value)
        {
            this.Popup.SetTopmost(value);
        }

        public bool GetAlignPopupToSelf()
        {
            return this.alignPopupToSelf;
        }

        /// <summary>
        /// The two alignment flags are mutually exclusive. Setting one clears the other, and the
        /// recursion stops because clearing passes false.
        /// </summary>
        public void SetAlignPopupToSelf(bool value)
        {
            this.alignPopupToSelf = value;
            if (value)
            {
                this.SetAlignPopupToParent(false);
            }
        }

        public bool GetAlignPopupToParent()
        {
            return this.alignPopupToParent;
        }

        public void SetAlignPopupToParent(bool value)
        {
            this.alignPopupToParent = value;
            if (value)
            {
                this.SetAlignPopupToSelf(false);
            }
        }

        /// <summary>
        /// The popup is placed 2 units below the control's bottom. Its x offset comes from the
        /// parent's translated location, or from this control's own, depending on the alignment
        /// flag, and is 0 otherwise. The border width comes from hOX.TOf.Current.uqHi().
        /// </summary>
        protected virtual void PositionPopup(double itemTop)
        {
            double top = this.Height + 2d;
            AxPoint offset = new AxPoint(0d, top);
            if (this.GetAlignPopupToParent())
            {
                AxPoint point = this.TranslateFromParent(this.GetParent().TranslateToParent(this.GetParent().Location, true), true);
                offset.X = point.X;
            }
            else if (this.GetAlignPopupToSelf())
            {
                AxPoint point = this.TranslateFromParent(this.Location, true);
                offset.X = point.X;
            }
            this.Popup.SetOffset(offset);
            double border = global::hOX.TOf.Current.uqHi();
            PopupHost popup = this.Popup;
            Thickness thickness;
            if (this.IsSelectOnly())
            {
                thickness = new Thickness(border);
            }
            else
            {
                thickness = new Thickness(border, border, border, border);
            }
            popup.SetBorder(thickness);
        }

        /// <summary>
        /// Raises PopupOpening before measuring, so subscribers can change the list first. The
        /// opening stops quietly, without PopupOpened, when the measured size is null or empty. The
        /// highlighted item's parent top, 0 when there is none, positions the scroll.
        /// </summary>
        public void OpenPopup()
        {
            if (this.Popup.Visible)
            {
                return;
            }
            if (!this.CanOpenPopup())
            {
                return;
            }
            global::lIy9.WeakEvent<ControlEventArgs> openingHandlers = this.popupOpeningHandlers;
            if (openingHandlers != null)
            {
                openingHandlers.Invoke(this, new ControlEventArgs(this.ItemLib));
            }
            double? itemTop = null;
            Control highlighted = this.ItemLib.GetHighlightedItem();
            if (highlighted != null)
            {
                Control parent = highlighted.GetParent();
                if (parent != null)
                {
                    itemTop = parent.Top;
                }
            }
            double top = itemTop.GetValueOrDefault();
            this.PositionPopup(top);
            this.Popup.SetSize(this.MeasurePopup());
            if (!this.Popup.GetSize().HasValue)
            {
                return;
            }
            AxSize size = this.Popup.GetSize().Value;
            if (size.IsEmpty())
            {
                return;
            }
            this.ShowPopup(this.Popup);
            // The list scrolls to 100 units above that top; for example, a top of 340 scrolls to y
            // 240. With no selection, the list scrolls back to the start instead.
            AxPoint scrollOffset = new AxPoint(0d, Math.Floor(top - 100d));
            if (this.GetSelectedIndex() < 0)
            {
                this.ItemLib.Host.ScrollTo(AxPoint.Zero);
            }
            else
            {
                this.ItemLib.Host.ScrollTo(scrollOffset);
            }
            global::lIy9.WeakEvent<ControlEventArgs> openedHandlers = this.popupOpenedHandlers;
            if (openedHandlers != null)
            {
                openedHandlers.Invoke(this, new ControlEventArgs(this.ItemLib));
            }
        }

        public event EventHandler<ControlEventArgs> PopupOpened
        {
            add
            {
                if (this.popupOpenedHandlers == null)
                {
                    this.popupOpenedHandlers = new global::lIy9.WeakEvent<ControlEventArgs>();
                }
                this.popupOpenedHandlers.Add(value, true);
            }
            remove
            {
                global::lIy9.WeakEvent<ControlEventArgs> handlers = this.popupOpenedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        public event EventHandler<ControlEventArgs> PopupOpening
        {
            add
            {
                if (this.popupOpeningHandlers == null)
                {
                    this.popupOpeningHandlers = new global::lIy9.WeakEvent<ControlEventArgs>();
                }
                this.popupOpeningHandlers.Add(value, true);
            }
            remove
            {
                global::lIy9.WeakEvent<ControlEventArgs> handlers = this.popupOpeningHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        public event EventHandler PopupClosed
        {
            add
            {
                if (this.popupClosedHandlers == null)
                {
                    this.popupClosedHandlers = new global::pIyO.SimpleWeakEvent();
                }
                this.popupClosedHandlers.Add(value, true);
            }
            remove
            {
                global::pIyO.SimpleWeakEvent handlers = this.popupClosedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        public bool ClosePopup()
        {
            return this.ItemLib.ClosePopup();
        }

        /// <summary>
        /// Button style records the visibility and repaints on both opening and closing. The
        /// closing-only steps follow: raising PopupClosed, repainting list-only controls, and
        /// returning focus to editable ones.
        /// </summary>
        private void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            if (this.GetButtonStyle())
            {
                this.popupWasVisible = this.Popup.Visible;
                this.Redraw(false, false);
            }
            if (this.IsPopupVisible())
            {
                return;
            }
            global::pIyO.SimpleWeakEvent handlers = this.popupClosedHandlers;
            if (handlers != null)
            {
                handlers.Invoke(this, EventArgs.Empty);
            }
            if (this.IsListOnly())
            {
                this.Redraw(false, false);
            }
            if (this.IsEditable())
            {
                this.ReturnFocus();
            }
        }

        public bool GetMeasureLargest()
        {
            return this.measureLargest;
        }

        public void SetMeasureLargest(bool value)
        {
            this.measureLargest = value;
        }

        /// <summary>
        /// The width is the fixed popup width or the control width. The height is the list height,
        /// rounded up, plus the panel padding. With more items than the cap, the height stops at
        /// the bottom of the last visible item; for example, a cap of 14 with 20 items ends at item
        /// 13's bottom. The list panel is then fitted to the clamped height.
        /// </summary>
        protected virtual AxSize MeasurePopup()
        {
            int maxItems = this.GetMaxVisibleItems();
            double width;
            if (this.popupWidthFixed)
            {
                width = this.ItemLib.Popup.GetContent().Width;
            }
            else
            {
                width = this.Width;
            }
            AxSize size = new AxSize(width, Math.Ceiling(this.ItemLib.Size.Height) + this.listPanel.GetPadding().Height);
            if (maxItems > 0 && this.ItemLib.GetItemCount() > maxItems)
            {
                size.Height = this.ItemLib.GetItemBounds(maxItems - 1).Bottom;
            }
            size = this.LimitToScreen(size);
            this.listPanel.Height = size.Height - this.listPanel.Top;
            return size;
        }

        /// <summary>
        /// The height is clamped to the screen space below the popup location minus 10, but never
        /// under 200. For example, 150 available gives 140, which is raised to 200; 600 available
        /// gives 590.
        /// </summary>
        protected AxSize LimitToScreen(AxSize size)
        {
            int minimumHeight = 200;
            AxPoint location = this.PointToScreen(this.Popup.GetLocation());
            double available = Math.Max(Services.Factory().GetAvailableHeight(location, location.Y, this.Host) - 10d, (double)minimumHeight);
            if (size.Height > available)
            {
                size.Height = available;
            }
            return size;
        }

        /// <summary>
        /// Root and content panels take the full size, and the text is laid out before the editor
        /// host takes the new text bounds. Without a fixed popup width, the list follows the
        /// control: text items get the list's preferred width, and other items are forced to the
        /// control width. With a fixed width, only largest-item mode recomputes it.
        /// </summary>
        protected override void OnResize(ResizeEventArgs e)
        {
            this.rootPanel.Size = new AxSize(this.Size.Width, this.Size.Height);
            this.contentPanel.Size = new AxSize(this.rootPanel.Size.Width, this.rootPanel.Size.Height);
            this.LayoutText();
            if (!this.IsListOnly() && this.IsEditable())
            {
                this.editorHost.SetBounds(this.textBounds);
            }
            this.dropButton.Size = new AxSize(this.dropButtonWidth, this.Size.Height);
            this.dropButton.X = this.contentPanel.Right;
            if (!this.popupWidthFixed)
            {
                this.listPanel.Width = this.Width;
                foreach (Control item in this.ItemLib.Items)
                {
                    TextItem textItem = item as TextItem;
                    if (textItem != null)
                    {
                        textItem.SetAvailableWidth(this.ItemLib.GetPreferredWidth());
                    }
                    else
                    {
                        double width = this.Width;
                        item.SetMinimumWidth(width);
                        item.Width = width;
                    }
                }
            }
            else if (this.GetMeasureLargest())
            {
                this.SetPopupWidth(Math.Max(this.ItemLib.GetContentWidth(), this.Width));
            }
            base.OnResize(e);
        }

        /// <summary>
        /// The render state flags combine editing (an editor exists), hover, disabled, mouse
        /// capture by the control or its accessory, and an open popup. Button style, editable field
        /// and plain drop-down each draw a different frame.
        /// </summary>
        public override void OnPaint(PaintEventArgs e)
        {
            AxGraphics graphics = e.OqSN();
            ButtonRenderState state = ButtonRenderState.Normal;
            if (this.myEditbox != null)
            {
                state |= ButtonRenderState.Focused;
            }
            if (this.IsMouseOver())
            {
                state |= ButtonRenderState.MouseOver;
            }
            if (!this.IsEnabled())
            {
                state |= ButtonRenderState.Disabled;
            }
            if (this.IsCaptured() || (this.accessoryPanel != null && this.accessoryPanel.IsCaptured()))
            {
                state |= ButtonRenderState.Capture;
            }
            if (this.IsPopupVisible())
            {
                state |= ButtonRenderState.Selected;
            }

            if (this.GetButtonStyle())
            {
                global::hOX.TOf.Current.FqMi(e.OqSN(), state, this.GetDrawBackground(), false, null, this.GetContentOffset(), this.GetBounds(), this.GetControlSize(), this.GetEditContext(), 0d, false, null, null, this.GetFlatStyle(), null, 2d);
            }
            else if (!this.IsListOnly() && this.IsEditable())
            {
                bool framed;
                // The field is framed while hovered or editing, or whenever placeholder styling is
                // off. With placeholder styling on, it is framed only if a placeholder exists and
                // Text is empty. The renderer receives the negation.
                if ((this.IsMouseOver() || this.myEditbox != null) && this.IsEditable())
                {
                    framed = true;
                }
                else if (!this.GetUsePlaceholderStyle())
                {
                    framed = true;
                }
                else if (string.IsNullOrEmpty(this.GetPlaceholder()))
                {
                    framed = false;
                }
                else
                {
                    framed = Seq.IsEmpty(this.Text);
                }
                Services.Renderer().DrawField(e.OqSN(), this.GetBounds(), state, this.GetControlSize(), this.GetEditContext(), !framed);
            }
            else
            {
                Services.Renderer().DrawDropDown(e.OqSN(), this.GetBounds(), state, this.GetControlSize(), this.GetEditContext(), this.GetUsePlaceholderStyle());
            }

            Control selectedItem = this.GetSelectedItem();
            // List-only controls paint the selected item inside the frame, unless owner-drawn. The
            // graphics state is saved, and graphics.jFQu receives x = max(floor((content width -
            // item width)/2 - drop button width), 0) and the matching vertical centring. For
            // example, a width of 200, an item of 100 and a button of 20 give x = 30.
            if (this.IsListOnly() && selectedItem != null && !this.GetOwnerDraw())
            {
                GraphicsState saved = graphics.Save();
                graphics.jFQu(Math.Max(Math.Floor((this.contentPanel.Width - selectedItem.Width) / 2d - this.dropButtonWidth), 0d), Math.Max(Math.Floor((this.contentPanel.Height - selectedItem.Height) / 2d), 0d));
                string styleName;
                if (this.GetEditContext() == ControlContext.AnnEditor)
                {
                    styleName = EncodedStrings.Get(202996);
                }
                else
                {
                    styleName = EncodedStrings.Get(53154);
                }
                // Text items take a context-dependent style only for this paint and are then set
                // back to the style named by EncodedStrings.Get(53154).
                if (selectedItem is TextItem)
                {
                    selectedItem.SetStyleName(styleName);
                }
                selectedItem.Paint(e.OqSN());
                if (selectedItem is TextItem)
                {
                    selectedItem.SetStyleName(EncodedStrings.Get(53154));
                }
                graphics.MF5f(saved);
            }
            base.OnPaint(e);
        }

        public string GetPlaceholder()
        {
            return this.placeholder;
        }

        /// <summary>
        /// Setting a placeholder repaints immediately, since the frame and content drawing depend
        /// on it.
        /// </summary>
        public void SetPlaceholder(string value)
        {
            this.placeholder = value;
            this.Redraw(false, false);
        }

        public AxStringTrimming Trimming
        {
            get
            {
                return this.trimming;
            }
            set
            {
                this.trimming = value;
            }
        }

        public double GetTextOpacity()
        {
            return this.textOpacity;
        }

        public void SetTextOpacity(double value)
        {
            this.textOpacity = value;
        }

        public override string GetStyleName()
        {
            return base.GetStyleName();
        }

        public override void SetStyleName(string value)
        {
            base.SetStyleName(value);
        }

        public string GetEditorColorKey()
        {
            return this.editorColorKey;
        }

        public void SetEditorColorKey(string value)
        {
            this.editorColorKey = value;
        }

        /// <summary>
        /// Static text is drawn only when no editor is showing it. The check skips drawing when an
        /// editor or list-only mode coincides with HasTextEditor. An empty Text with a placeholder
        /// draws the placeholder in the theme's placeholder colour, without the text opacity.
        /// Otherwise the prepared text is trimmed and drawn in textBounds at the configured
        /// opacity.
        /// </summary>
        private void OnContentPaint(object sender, PaintEventArgs e)
        {
            if ((this.myEditbox != null || this.IsListOnly()) && this.HasTextEditor())
            {
                return;
            }
            AxRect bounds = this.textBounds;
            TextBrush foreground = this.GetForeground();
            string text = StringUtility.PrepareDisplayText(this.Text, this.GetCollapseText());
            AxDrawingFont font = this.Font;
            AxStringFormat format = new AxStringFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            format.Trimming = this.Trimming;
            if (!string.IsNullOrEmpty(this.GetPlaceholder()) && string.IsNullOrEmpty(this.Text))
            {
                TextAppearance appearance = Theme.Palette().GetPlaceholderAppearance();
                foreground = appearance.GetForeground();
                text = this.GetPlaceholder();
                font = this.Font;
                Services.Renderer().DrawText(e.OqSN(), text, font, foreground, format, this.IsEnabled(), bounds, true);
                return;
            }
            text = text != null ? text.Trim() : null;
            AxGraphics graphics = e.OqSN();
            using (RenderScope.PushOpacity(graphics, default(AxPoint), this.GetTextOpacity(), double.NaN))
            {
                Services.Renderer().DrawText(graphics, text, font, foreground, format, this.IsEnabled(), bounds, true);
            }
        }
    }
}
