/*
 * A combo box control made of a content panel that holds a text panel (editor host plus optional
 * adornment) and a drop button, with a popup list owned by ItemList inside listScroller. While the
 * control is not being edited its text lives in storedText and is painted by OnTextPanelPaint;
 * OnEditorHostGotFocus calls BeginEdit to create an editor and copy storedText into it, and
 * OnEditorHostLostFocus copies the text back and drops the editor. The list's highlighted index
 * and the combo's own selectedIndex are kept in step through SetSelectedIndexSilently and
 * OnItemListSelectionChanged. Keyboard, wheel and mouse input move the list highlight and open the
 * popup through ShowDropDown, which positions and measures it before showing. Closing is observed
 * in OnPopupVisibleChanged, which raises DropDownClosed.
 */
using System;
using System.Collections.Generic;

namespace Quaratia
{
    namespace Components
    {
        public partial class ComboBox : XOFN.YOFg, EUQn.kUQv
        {
            /// <summary>
            /// Per-item property key, created in the static constructor with a default of true; the
            /// other keys below default to false, false, false and 0.
            /// </summary>
            public static readonly global::Prototype.Library.PropertyKey<bool> IsSelectableProperty;
            public static readonly global::Prototype.Library.PropertyKey<bool> IsHeaderProperty;
            public static readonly global::Prototype.Library.PropertyKey<bool> IsSeparatorProperty;
            /// <summary>
            /// Read in OnItemListSelectionChanged: an item with this set to true is selected
            /// without its text being copied into the combo's Text.
            /// </summary>
            public static readonly global::Prototype.Library.PropertyKey<bool> KeepsTextProperty;
            public static readonly global::Prototype.Library.PropertyKey<double> IndentProperty;
            /// <summary>
            /// Used to collapse the editor host to nothing when the control is not editable or is a
            /// drop-down list.
            /// </summary>
            public static readonly global::Geometry.Size2D ZeroSize;

            /// <summary>
            /// Child of contentPanel that hosts editorHost and the adornment, and paints the text
            /// itself whenever no editor is shown.
            /// </summary>
            private readonly YOL6.TOLR textPanel;
            private YOL6.TOLR adornment;
            /// <summary>
            /// Holds the live editor only while editing; BeginEdit puts an editor in it and
            /// OnEditorHostLostFocus clears it with CU4Q(null).
            /// </summary>
            private readonly MU4H.IU49 editorHost;
            /// <summary>
            /// Non-null only between BeginEdit and OnEditorHostLostFocus, so a non-null editor is
            /// how Text, ALai, OnPaint and OnTextPanelPaint tell that editing is in progress.
            /// </summary>
            private xU7g.jU7r editor;
            /// <summary>
            /// Area for the text inside textPanel, recomputed by LayoutText and used to place the
            /// editor host and to draw the text.
            /// </summary>
            private global::Geometry.Rect textBounds;
            private Quaratia.Platform.ControlContext controlContext;
            private global::Quaratia.Geometry.Vector2D iconOffset;
            /// <summary>
            /// The text kept while no editor exists; the Text getter returns it in that state, with
            /// null turned into an empty string.
            /// </summary>
            protected string storedText;
            /// <summary>
            /// Written in OnPopupVisibleChanged when ButtonStyle is on.
            /// </summary>
            private bool wasDropDownVisible;
            private iO8F.FilledTextStyle tabStops;
            private pIyO.SimpleWeakEvent selectedIndexChanged;
            /// <summary>
            /// True only for the duration of a SetSelectedIndexSilently call, so the SelectedIndex
            /// setter skips ItemList.ActivateSelectedItem.
            /// </summary>
            private bool suppressListUpdate;
            /// <summary>
            /// The combo's own selected index, -1 for none; it is kept apart from the list's
            /// highlight (ListSelectedIndex) so that changes are noticed and SelectedIndexChanged
            /// is raised only when this value changes.
            /// </summary>
            private int selectedIndex;
            protected readonly XOFN.YOFg contentPanel;
            private readonly XOFN.YOFg dropButton;
            protected PU7X.TU70<XOFN.YOFg> listScroller;
            private Quaratia.Platform.ControlSize controlSize;
            /// <summary>
            /// Starts at 0, so the drop button has no width until DropButtonWidth is assigned.
            /// </summary>
            private double dropButtonWidth;
            /// <summary>
            /// Becomes true on the first DropDownWidth assignment and is never reset; afterwards
            /// MeasureDropDown uses the popup content width and OnResize stops tying the list width
            /// to the control width.
            /// </summary>
            private bool dropDownWidthSet;
            private bool arrowKeysChangeSelection;
            private bool matchTextOnNavigate;
            private bool autoComplete;
            private bool isEditable;
            private bool drawBackground;
            private bool drawFlat;
            private bool hasSearchIcon;
            private bool maskText;
            private bool measureItems;
            private bool isDropDownList;
            private bool compactMode;
            private bool openOnClick;
            private bool hideSelectedItem;
            private bool buttonStyle;
            private bool borderless;
            /// <summary>
            /// Number of rows the popup shows before its height is capped in MeasureDropDown; 0 or
            /// less turns the cap off.
            /// </summary>
            private int maxDropDownItems = 14;
            private double dropDownOffset;
            private bool showDropDownOnFocus = true;
            /// <summary>
            /// Selection snapshot taken on focus and after list selection changes, restored by
            /// RevertSelection on Escape; -1 means none.
            /// </summary>
            protected int savedIndex = -1;
            /// <summary>
            /// Text snapshot taken when the editor host gains focus; RevertSelection restores it
            /// when savedIndex is not a valid index.
            /// </summary>
            protected string savedText;
            /// <summary>
            /// True only while BeginEdit loads storedText into a fresh editor, so
            /// OnEditorTextChanged does not open the drop-down for that initial text.
            /// </summary>
            private bool initializingEditor;
            private double textTop;
            private double lineHeight;
            private double textBottomMargin;
            private double textPadding;
            /// <summary>
            /// Set around programmatic text changes and on Back/Delete keys so OnEditorTextChanged
            /// does not auto-complete, unless the new text equals an item text.
            /// </summary>
            private bool suppressAutoComplete;
            private pIyO.SimpleWeakEvent textEdited;
            private pIyO.SimpleWeakEvent itemActivated;
            private lIy9.WeakEvent<B148.r144> selectedItemChanged;
            private lIy9.WeakEvent<O155.J15P> enterPressed;
            private bool alignDropDownToSelf;
            private bool alignDropDownToParent;
            private lIy9.WeakEvent<B148.r144> dropDownOpened;
            private lIy9.WeakEvent<B148.r144> dropDownOpening;
            private pIyO.SimpleWeakEvent dropDownClosed;
            private bool autoSizeDropDownWidth;
            private string placeholder;
            private double textOpacity = 1d;
            private string editorStyle;

            /// <summary>
            /// Builds the per-item property keys with their names and defaults, and the shared zero
            /// size.
            /// </summary>
            static ComboBox()
            {
                dLvA.DLvO.MTTr();
                IsSelectableProperty = new global::Prototype.Library.PropertyKey<bool>(lLQ0.ELQe.ULf1(404932), true);
                IsHeaderProperty = new global::Prototype.Library.PropertyKey<bool>(lLQ0.ELQe.ULf1(404956), false);
                IsSeparatorProperty = new global::Prototype.Library.PropertyKey<bool>(lLQ0.ELQe.ULf1(277092), false);
                KeepsTextProperty = new global::Prototype.Library.PropertyKey<bool>(lLQ0.ELQe.ULf1(49852), false);
                IndentProperty = new global::Prototype.Library.PropertyKey<double>(lLQ0.ELQe.ULf1(404968), 0d);
                ZeroSize = new global::Geometry.Size2D(0d, 0d);
            }

            /// <summary>
            /// Builds the child tree and wires the handlers; the list scroller must exist before
            /// ItemList is used, and the popup must be assigned to ItemList before the Popup
            /// property (which reads ItemList.Popup) gets its VisibleChanged handler.
            /// </summary>
            public ComboBox()
            {
                dLvA.DLvO.MTTr();
                jLZp(lLQ0.ELQe.ULf1(401288));
                yOsO(true);
                jFry(true);
                ArrowKeysChangeSelection = true;
                MatchTextOnNavigate = false;
                IsEditable = true;
                DrawBackground = true;
                ControlContext = Quaratia.Platform.ControlContext.Panel;
                textPanel = new YOL6.TOLR();
                editorHost = new MU4H.IU49
                {
                    Size = ZeroSize,
                    Cursor = BMwZ.mMwX.LMwD()
                };
                editorHost.JOjU(OnEditorHostGotFocus);
                contentPanel = new XOFN.YOFg();
                // dropButtonWidth is still 0 here, so the button is created with zero width and
                // only the height of the control.
                dropButton = new XOFN.YOFg
                {
                    Size = new global::Geometry.Size2D(dropButtonWidth, Height)
                };
                dropButton.MouseDown += OnDropButtonMouseDown;
                dropButton.jOTf(OnDropButtonStateChanged);
                // Virtual call from the constructor: an override runs before any derived
                // constructor body, so it must not rely on fields a derived class sets there.
                CreateListScroller();
                ItemList.VURL(OnItemListSelectionChanged);
                ItemList.wUR1(OnItemListItemActivated);
                // The popup is hosted by this control and attached to ItemList, which from then on
                // owns opening and closing it through ClosePopup and the Popup property.
                var popup = new JU8a.Popup(false);
                popup.Host = this;
                popup.IsDetached = false;
                popup.cUJB(true);
                popup.MUJa(false);
                ItemList.Popup = popup;
                Popup.VisibleChanged += OnPopupVisibleChanged;
                textPanel.vOFS(editorHost, true);
                Popup.Content = listScroller;
                contentPanel.vOFS(textPanel, true);
                contentPanel.vOFS(dropButton, true);
                vOFS(contentPanel, true);
                // selectedIndex starts at 0, so setting -1 here counts as a change and raises
                // SelectedIndexChanged, while the silent path skips list activation.
                DefaultIndex = -1;
                textPanel.MouseDown += OnTextPanelMouseDown;
                textPanel.jOTf(OnTextPanelStateChanged);
                textPanel.OOH6(OnTextPanelPaint);
                HasSearchIcon = false;
                controlSize = Quaratia.Platform.ControlSize.Regular;
                // The editor is still null here, so ApplyFont only measures the line height for
                // the current font.
                ApplyFont(base.Font);
                mOxn();
            }

            /// <summary>
            /// Lazily wraps each value in a list item whose text is value.ToString(), left and
            /// centre aligned at regular size; a null element throws when it is reached during
            /// enumeration.
            /// </summary>
            public static IEnumerable<rUzz.dUz2<T>> CreateItems<T>(IEnumerable<T> values)
            {
                foreach (var value in values)
                {
                    yield return new rUzz.dUz2<T>(value, value.ToString(), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                }
            }

            /// <summary>
            /// Any value is stored, but only IconSelectList and MainToolbar lead to a call to mOxn.
            /// </summary>
            public Quaratia.Platform.ControlContext ControlContext
            {
                get => controlContext;
                set
                {
                    controlContext = value;
                    if (ControlContext == Quaratia.Platform.ControlContext.IconSelectList || ControlContext == Quaratia.Platform.ControlContext.MainToolbar)
                    {
                        mOxn();
                    }
                }
            }

            public global::Quaratia.Geometry.Vector2D IconOffset { get => iconOffset; set => iconOffset = value; }

            /// <summary>
            /// Returns false whenever an editor is active, on top of the base condition.
            /// </summary>
            public override bool ALai()
            {
                return base.ALai() && editor == null;
            }

            /// <summary>
            /// While editing, an editable non-drop-down-list combo reads live text from the editor;
            /// in every other case it reads storedText, so text typed in the editor only reaches
            /// storedText on lost focus.
            /// </summary>
            public override string Text
            {
                get
                {
                    string text = editor != null && CanEdit && !IsDropDownList ? ((oU7I.AU7V)editor).Text : storedText;
                    return text ?? "";
                }
                // Writes storedText and, when editing, the editor too; auto-completion is
                // suppressed around the write so OnEditorTextChanged does not complete a
                // programmatic value, and the flag is left false afterwards whatever it was
                // before.
                set
                {
                    SuppressAutoComplete = true;
                    storedText = value;
                    if (editor != null)
                    {
                        ((oU7I.AU7V)editor).Text = value;
                    }
                    SuppressAutoComplete = false;
                    COF6(true, false);
                }
            }

            public iO8F.FilledTextStyle TabStops { get => tabStops; set => tabStops = value; }

            /// <summary>
            /// Built on demand from Text and TabStops; the setter keeps only the plain text and
            /// drops any other attributes of the value.
            /// </summary>
            public c17M.P17A AttributedString 
            { 
                get => c17M.P17A.g17T(Text, TabStops); 
                set {
                    Text = value.Text;
                } 
            }

            /// <summary>
            /// Copies the selected item's text, or the highlighted one's when asked, into Text;
            /// nothing happens when there is no item or the text already matches, which avoids a
            /// needless editor text change and its events.
            /// </summary>
            public void RefreshText(bool useHighlightedItem = false)
            {
                XOFN.YOFg item = useHighlightedItem ? HighlightedItem : SelectedItem;
                if (item != null && Text != item.Text)
                {
                    Text = item.Text;
                }
            }

            public override FontServices.FontSpec Font
            {
                get => base.Font;
                set
                {
                    // Only the same font object is skipped; an equal but distinct font still goes
                    // through ApplyFont and LayoutText.
                    if (ReferenceEquals(base.Font, value)) { return; }
                    base.Font = value;
                    ApplyFont(value);
                    LayoutText();
                }
            }

            /// <summary>
            /// Pushes the font into the editor if one exists, then measures a fixed sample string
            /// with a 10000 width limit, using a default font when Font is null; LineHeight becomes
            /// the measured height plus 1, so a 15-unit-tall sample gives 16.
            /// </summary>
            private void ApplyFont(FontServices.FontSpec font)
            {
                if (editor != null) { ((oU7I.AU7V)editor).Font = font; }
                var size = XOFN.YOFg.bOFb(lLQ0.ELQe.ULf1(32292), Font ?? B12G.C123.v128().iUY9(), 10000d, true);
                LineHeight = size.Height + 1d;
            }

            /// <summary>
            /// The weak event is created on the first subscription, so raising before any
            /// subscriber is a no-op through the null check.
            /// </summary>
            public event EventHandler SelectedIndexChanged
            {
                add
                {
                    if (selectedIndexChanged == null) { selectedIndexChanged = new pIyO.SimpleWeakEvent(); }
                    selectedIndexChanged.Add(value, true);
                }
                remove { selectedIndexChanged?.Remove(value); }
            }

            private void RaiseSelectedIndexChanged()
            {
                selectedIndexChanged?.Raise(this, EventArgs.Empty);
            }

            /// <summary>
            /// Still raises SelectedIndexChanged when the index changes; only
            /// ItemList.ActivateSelectedItem is skipped. The flag is reset to false, not restored,
            /// after the assignment.
            /// </summary>
            public void SetSelectedIndexSilently(int index)
            {
                suppressListUpdate = true;
                SelectedIndex = index;
                suppressListUpdate = false;
            }

            public int SelectedIndex
            {
                get => selectedIndex;
                // The list highlight is pushed first even when the index is unchanged, which
                // re-syncs the list; the change event, activation and the drop-down-list call to
                // COF6 happen only on a real change.
                set
                {
                    ListSelectedIndex = value;
                    if (selectedIndex == value) { return; }
                    selectedIndex = value;
                    RaiseSelectedIndexChanged();
                    if (!suppressListUpdate) { ItemList.ActivateSelectedItem(); }
                    if (IsDropDownList && !HideSelectedItem)
                    {
                        COF6(false, false);
                    }
                }
            }

            /// <summary>
            /// Getter reads the item at SelectedIndex from the list. The setter finds the item by
            /// reference, not by equality; an unknown or null item selects -1, and RefreshText then
            /// leaves the text as it was because no item is selected.
            /// </summary>
            public XOFN.YOFg SelectedItem
            {
                get => ItemList.GetItemAt(SelectedIndex);
                set
                {
                    int index = -1;
                    if (value != null)
                    {
                        foreach (var item in ItemList.Items)
                        {
                            if (ReferenceEquals(item, value))
                            {
                                index = ItemList.IndexOfItem(item);
                                break;
                            }
                        }
                    }
                    SetSelectedIndexSilently(index);
                    RefreshText();
                }
            }

            /// <summary>
            /// Items that do not carry a COnD.eOn7 value count as null, so assigning null selects
            /// such items; the loop does not stop at a match, so with several matches the last one
            /// ends up selected.
            /// </summary>
            public COnD.eOn7 SelectedValue
            {
                set
                {
                    foreach (var item in Items)
                    {
                        COnD.eOn7 itemValue = item is rUzz.dUz2<COnD.eOn7> valueItem ? valueItem.mOxN : null;
                        if (itemValue == value)
                        {
                            SelectedItem = item;
                        }
                    }
                }
            }

            /// <summary>
            /// The list's highlighted index, which can differ from SelectedIndex while the user
            /// moves through the open list.
            /// </summary>
            public int ListSelectedIndex { get => ItemList.GetSelectedIndex(); set => ItemList.SetSelectedIndex(value); }

            public BAW8.BoundingBox? ItemMargin { get => ItemList.GetSeparatorPadding(); set => ItemList.SetSeparatorPadding(value); }

            public XOFN.YOFg HighlightedItem => ItemList.GetSelectedItem();

            /// <summary>
            /// A non-empty value first becomes Text and then is looked up as a full match against
            /// storedText, which the Text setter has just set to that value; with no match
            /// DefaultIndex is selected. Null or empty clears the text and the selection.
            /// </summary>
            public string SelectedText
            {
                get => SelectedItem?.Text ?? "";
                set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        Text = value;
                        SelectByText(storedText, true, false);
                    }
                    else
                    {
                        Text = "";
                        SetSelectedIndexSilently(-1);
                    }
                }
            }

            public bool IsDropDownOpen => Popup.Visible;

            /// <summary>
            /// Both properties reach through listScroller, so they are only valid after
            /// CreateListScroller has run.
            /// </summary>
            protected NU76.ItemList<XOFN.YOFg> ItemList => listScroller.KU7Z;

            protected JU8a.Popup Popup => ItemList.Popup;

            public Quaratia.Platform.ControlSize ControlSize
            {
                get => controlSize;
                set
                {
                    if (controlSize == value) { return; }
                    controlSize = value;
                    mOxn();
                }
            }

            public virtual BAW8.BoundingBox ItemPadding { get => ItemList.GetItemPadding(); set => ItemList.SetItemPadding(value); }

            /// <summary>
            /// Re-lays out the text panel, the editor host (only when editable and not a drop-down
            /// list) and the button, which is placed at the text panel's right edge and given the
            /// control's full height.
            /// </summary>
            public double DropButtonWidth
            {
                get => dropButtonWidth;
                set
                {
                    if (dropButtonWidth == value) { return; }
                    dropButtonWidth = value;
                    textPanel.Size = new global::Geometry.Size2D(contentPanel.Size.Width, contentPanel.Size.Height);
                    if (!IsDropDownList && IsEditable)
                    {
                        editorHost.Size = textBounds.Size;
                    }
                    dropButton.Size = new global::Geometry.Size2D(dropButtonWidth, Size.Height);
                    dropButton.X = textPanel.Right;
                }
            }

            /// <summary>
            /// Write-only; the first assignment also sets dropDownWidthSet, which changes how
            /// MeasureDropDown and OnResize size the popup.
            /// </summary>
            public double DropDownWidth
            {
                set
                {
                    dropDownWidthSet = true;
                    Popup.Content.Width = value;
                }
            }

            /// <summary>
            /// Setting it applies the index right away as a silent selection, besides storing it in
            /// the list; SelectByText and the item loaders fall back to it.
            /// </summary>
            public int DefaultIndex
            {
                get => ItemList.bURS;
                set
                {
                    ItemList.bURS = value;
                    SetSelectedIndexSilently(value);
                }
            }

            public bool ArrowKeysChangeSelection { get => arrowKeysChangeSelection; set => arrowKeysChangeSelection = value; }

            public bool MatchTextOnNavigate { get => matchTextOnNavigate; set => matchTextOnNavigate = value; }

            public bool AutoComplete { get => autoComplete; set => autoComplete = value; }

            /// <summary>
            /// Turning editing off collapses the editor host and enables the popup; turning it back
            /// on only stores the flag, and the host gets its size again on the next resize or
            /// DropButtonWidth change.
            /// </summary>
            public bool IsEditable
            {
                get => isEditable;
                set
                {
                    if (isEditable == value) { return; }
                    isEditable = value;
                    if (isEditable) { return; }
                    editorHost.Size = ZeroSize;
                    Popup.IsEnabled = true;
                }
            }

            /// <summary>
            /// Virtual so subclasses can block editing beyond IsEditable; the Text getter,
            /// BeginEdit and the auto-complete path consult it.
            /// </summary>
            public virtual bool CanEdit => IsEditable;

            public bool DrawBackground { get => drawBackground; set => drawBackground = value; }

            public bool DrawFlat { get => drawFlat; set => drawFlat = value; }

            public bool HasSearchIcon { get => hasSearchIcon; set => hasSearchIcon = value; }

            public bool MaskText { get => maskText; set => maskText = value; }

            /// <summary>
            /// The stored flag only takes effect when FontSpec.HAQm() also returns true; AddItems
            /// and AddItem read it to decide whether to create a graphics object for measuring.
            /// </summary>
            public bool MeasureItems
            {
                get => measureItems && FontServices.FontSpec.HAQm();
                set => measureItems = value;
            }

            /// <summary>
            /// Entering drop-down-list mode collapses the editor host; leaving it only stores the
            /// flag until the next layout pass.
            /// </summary>
            public bool IsDropDownList
            {
                get => isDropDownList;
                set
                {
                    if (isDropDownList == value) { return; }
                    isDropDownList = value;
                    if (IsDropDownList)
                    {
                        editorHost.Size = ZeroSize;
                    }
                }
            }

            public bool CompactMode { get => compactMode; set => compactMode = value; }

            public bool OpenOnClick { get => openOnClick; set => openOnClick = value; }

            public bool HideSelectedItem { get => hideSelectedItem; set => hideSelectedItem = value; }

            public bool ButtonStyle { get => buttonStyle; set => buttonStyle = value; }

            public bool IsNotEditable => !IsEditable;

            public bool Borderless { get => borderless; set => borderless = value; }

            public int MaxDropDownItems { get => maxDropDownItems; set => maxDropDownItems = value; }

            public double DropDownOffset { get => dropDownOffset; set => dropDownOffset = value; }

            /// <summary>
            /// Virtual factory for the scroller that holds the item list; it is given a 1-unit box
            /// and added as a child through pOFV.
            /// </summary>
            protected virtual void CreateListScroller()
            {
                listScroller = new PU7X.TU70<XOFN.YOFg>(lLQ0.ELQe.ULf1(404842));
                listScroller.SUzs(new BAW8.BoundingBox(1d));
                pOFV(listScroller);
            }

            private void OnDropButtonStateChanged(object sender, EventArgs e)
            {
                COF6(false, false);
            }

            private void OnTextPanelStateChanged(object sender, EventArgs e)
            {
                COF6(false, false);
            }

            /// <summary>
            /// Detaches the old adornment's handler and removes it from the text panel before
            /// adding the new one; a null argument throws at the jFry call after the old adornment
            /// has already been removed.
            /// </summary>
            public void SetAdornment(YOL6.TOLR newAdornment)
            {
                if (adornment != null)
                {
                    adornment.MouseDown -= OnAdornmentMouseDown;
                    textPanel.ALWB(adornment);
                }
                adornment = newAdornment;
                adornment.jFry(false);
                adornment.MouseDown += OnAdornmentMouseDown;
                textPanel.vOFS(newAdornment, true);
            }

            /// <summary>
            /// A press on the adornment acts exactly like a press on the text panel.
            /// </summary>
            private void OnAdornmentMouseDown(object sender, q1JU.P1J1 e)
            {
                OnTextPanelMouseDown(sender, e);
            }

            /// <summary>
            /// Wheel-like input: a negative y1JH() value moves forward through the list and a
            /// positive one moves back. Steps are |delta| divided by ELJd() with integer division,
            /// at least 1: a delta of 2.5 times the divisor gives 2 steps and a delta smaller than
            /// the divisor gives 1.
            /// </summary>
            public override void RFxR(q1JU.P1J1 e)
            {
                // Returns before base.RFxR, so the base handler does not see the event when nLad()
                // or tOHB() is false or the delta is zero.
                if (!nLad() || !tOHB() || e.y1JH() == 0) { return; }
                int steps = Math.Max(Math.Abs(e.y1JH()) / B12G.C123.Information.ELJd(), 1);
                e.b1Jm(true);
                if (e.y1JH() < 0)
                {
                    while (steps > 0)
                    {
                        SelectNext();
                        steps--;
                    }
                }
                else
                {
                    while (steps > 0)
                    {
                        SelectPrevious();
                        steps--;
                    }
                }
                base.RFxR(e);
            }

            /// <summary>
            /// Focus comes first so editing can start; when ShowDropDownOnFocus is off the click
            /// opens the list itself, and when it is on OnEditorHostGotFocus opens it instead.
            /// OpenOnClick also selects all and opens the list, and clicks are ignored while the
            /// popup is not settled.
            /// </summary>
            private void OnTextPanelMouseDown(object sender, q1JU.P1J1 e)
            {
                if (!CO95()) { return; }
                if (OpenOnClick && !CanOpenDropDown) { return; }
                Focus();
                if (!ShowDropDownOnFocus) { ShowDropDown(); }
                if (OpenOnClick) { SelectAll(); }
                if (!IsDropDownList && IsEditable) { SelectAll(); }
                if (OpenOnClick) { ShowDropDown(); }
                e.b1Jm(true);
            }

            public bool CanOpenDropDown => Popup.IsSettled;

            /// <summary>
            /// The press is marked handled only when the drop-down really opened.
            /// </summary>
            private void OnDropButtonMouseDown(object sender, q1JU.P1J1 e)
            {
                if (TryOpenDropDown())
                {
                    e.b1Jm(true);
                }
            }

            /// <summary>
            /// Fails without side effects when nLad() is false or the popup is not settled;
            /// otherwise it focuses, selects all text and opens the list.
            /// </summary>
            public bool TryOpenDropDown()
            {
                if (!nLad() || !CanOpenDropDown) { return false; }
                Focus();
                SelectAll();
                ShowDropDown();
                return true;
            }

            /// <summary>
            /// Does nothing for drop-down lists or non-editable combos; in other cases it needs an
            /// active editor, which exists only between BeginEdit and lost focus.
            /// </summary>
            public void SelectAll()
            {
                if (IsDropDownList || !IsEditable) { return; }
                ((oU7I.AU7V)editor).SelectAll();
            }

            /// <summary>
            /// Works on the live editor, so it needs an active editor just like SelectAll.
            /// </summary>
            public void Select(long start, long length = 0L)
            {
                ((oU7I.AU7V)editor).Select(start, length);
            }

            /// <summary>
            /// Replaces the given range by selecting it and then inserting text through nLzu, so
            /// the new text takes the selection's place.
            /// </summary>
            public void Replace(long start, long length, string text)
            {
                Select(start, length);
                ((oU7I.AU7V)editor).nLzu(text);
            }

            /// <summary>
            /// A savedIndex within 0 to the last index (both inclusive) is restored together with
            /// its item text; -1 or a stale index from a shrunken list clears the selection and
            /// restores savedText instead.
            /// </summary>
            protected virtual void RevertSelection()
            {
                if (global::Utilities.Numerics.NumericExtensions.IsBetween(savedIndex, 0, ItemList.GetLastIndex(), true))
                {
                    SetSelectedIndexSilently(savedIndex);
                    RefreshText();
                }
                else
                {
                    SetSelectedIndexSilently(-1);
                    Text = savedText;
                }
            }

            public bool ShowDropDownOnFocus { get => showDropDownOnFocus; set => showDropDownOnFocus = value; }

            /// <summary>
            /// savedText is captured before BeginEdit, while savedIndex is read after it, so the
            /// index snapshot includes any selection change caused by BeginEdit loading storedText
            /// into the editor.
            /// </summary>
            private void OnEditorHostGotFocus(object sender, EventArgs e)
            {
                savedText = Text;
                if (ShowDropDownOnFocus) { ShowDropDown(); }
                BeginEdit();
                OnGotFocus(e);
                savedIndex = SelectedIndex;
            }

            /// <summary>
            /// Text is read before the editor is dropped because the Text getter takes it from the
            /// editor; handlers are detached before the field is cleared so the editor no longer
            /// calls back into this control.
            /// </summary>
            private void OnEditorHostLostFocus(object sender, EventArgs e)
            {
                storedText = Text;
                DetachEditorHandlers();
                editor = null;
                editorHost.CU4Q(null);
                CloseDropDown();
                cLSa(EventArgs.Empty);
                COF6(true, true);
            }

            /// <summary>
            /// Delegates to the editor host.
            /// </summary>
            public override XOFN.YOFg cLen()
            {
                return editorHost.cLen();
            }

            /// <summary>
            /// After the base call, the text is selected through SelectAll, which has no effect for
            /// drop-down lists or non-editable combos.
            /// </summary>
            public override void rLSC()
            {
                base.rLSC();
                SelectAll();
            }

            /// <summary>
            /// Creates and configures a new editor on each focus; the text colour is the disabled
            /// colour when CO95() is false or the combo is read-only, and EditorStyle is applied
            /// only in the enabled case when it is not empty.
            /// </summary>
            protected virtual void BeginEdit()
            {
                editor = B12G.C123.O127().ALpy<xU7g.jU7r>(false, null, false);
                editor.rLzd(false);
                editor.QLzh(false);
                ((oU7I.AU7V)editor).iLz7(false, true, false, true);
                ((oU7I.AU7V)editor).Font = Font;
                ((oU7I.AU7V)editor).ReadOnly = ReadOnly;
                ((oU7I.AU7V)editor).cL72(IsEditable);
                if (!CO95() || ReadOnly)
                {
                    ((oU7I.AU7V)editor).wLz6(gUig.yUir.zUBD().DisabledTextColor);
                }
                else
                {
                    ((oU7I.AU7V)editor).wLz6(oOH1().Color);
                    if (!EVXj.StringExtensions.IsNullOrEmpty(EditorStyle))
                    {
                        ((XUkp.FUk2)editor).bLzT(gUig.yUir.zUBD().zUru(EditorStyle));
                    }
                }
                editorHost.CU4Q(editor);
                // For drop-down lists or when editing is not allowed, the editor stays hosted but
                // is given zero size and zero offset, so it can hold focus without showing.
                if (IsDropDownList || !CanEdit)
                {
                    ((XUkp.FUk2)editor).LLzY(global::Geometry.Size2D.Zero);
                    ((XUkp.FUk2)editor).GLzi(global::Quaratia.Geometry.Vector2D.Zero);
                }
                // Handlers are attached before the text is set, so OnEditorTextChanged runs for
                // the initial text, with initializingEditor keeping it from opening the drop-down.
                AttachEditorHandlers();
                initializingEditor = true;
                Text = storedText ?? "";
                initializingEditor = false;
                // The host is placed at textBounds shifted right by the EU3q() amount, with no
                // vertical shift.
                editorHost.Location = textBounds.Location + new global::Quaratia.Geometry.Vector2D(gUig.yUir.Current.EU3q(), 0d);
                COF6(true, false);
            }

            /// <summary>
            /// Appends a separator and the current Text to the base description.
            /// </summary>
            public override string ToString() { return base.ToString() + lLQ0.ELQe.ULf1(34912) + Text; }

            /// <summary>
            /// Pairs with DetachEditorHandlers; both must act on the same editor instance, so
            /// detaching has to happen before the editor field is cleared.
            /// </summary>
            private void AttachEditorHandlers()
            {
                ((oU7I.AU7V)editor).eLzo(OnEditorTextChanged);
                editorHost.OOjM(OnEditorHostLostFocus);
            }

            private void DetachEditorHandlers()
            {
                ((oU7I.AU7V)editor).oLzQ(OnEditorTextChanged);
                editorHost.kOjq(OnEditorHostLostFocus);
            }

            protected virtual double LineHeight { get => lineHeight; set => lineHeight = value; }

            public double TextPadding { get => textPadding; set => textPadding = value; }

            public double TextBottomMargin { set => textBottomMargin = value; }

            /// <summary>
            /// For controls whose size counts as regular double-tall the line is centred
            /// vertically, otherwise it sits textBottomMargin above the bottom. With a 22-high
            /// panel and a 16 line height, centring gives a top of 3; width is panel width minus
            /// twice the padding minus 12, so 120 wide with padding 4 gives 104.
            /// </summary>
            protected virtual void LayoutText()
            {
                double height = LineHeight;
                textTop = global::Quaratia.Platform.PlatformEnumExtensions.IsRegularDoubleTall(ControlSize)
                    ? (textPanel.Height - height) / 2d
                    : textPanel.Height - height - textBottomMargin;
                var location = new global::Quaratia.Geometry.Vector2D(TextPadding, textTop);
                textBounds.Location = location;
                textBounds.Size = new global::Geometry.Size2D(textPanel.Width - 2d * TextPadding - 12d, height);
            }

            protected bool SuppressAutoComplete { get => suppressAutoComplete; set => suppressAutoComplete = value; }

            /// <summary>
            /// Matching runs only when sL5t() equals the text length and either suppression is off
            /// or the text exactly equals an item text. With items "apple" and "apricot", typing
            /// "ap" highlights a match; with AutoComplete on, RefreshText replaces the text with
            /// that item's text, and the selection starts at 2, right after what was typed.
            /// </summary>
            protected void OnEditorTextChanged(object sender, EventArgs e)
            {
                var textEditor = (oU7I.AU7V)editor;
                if ((!SuppressAutoComplete || ContainsItemText(textEditor.Text)) && textEditor.sL5t() == textEditor.Text.Length)
                {
                    SuppressAutoComplete = true;
                    int start = Text.Length;
                    if (!IsDropDownList)
                    {
                        SelectByText(textEditor.Text, false, false);
                    }
                    if (AutoComplete && !IsDropDownList && CanEdit && HighlightedItem != null)
                    {
                        RefreshText();
                        textEditor.Select(start, Text.Length);
                    }
                }
                // The flag is cleared after every edit, so suppression set by a Back or Delete key
                // covers only the text change that key causes.
                SuppressAutoComplete = false;
                // When the list is not opened on focus, typing opens it instead; this is skipped
                // while BeginEdit loads the initial text.
                if (!initializingEditor && !ShowDropDownOnFocus)
                {
                    ShowDropDown();
                }
                // Raised for every editor text change, including programmatic ones through the
                // Text setter, not only for typed input.
                RaiseTextEdited();
            }

            private void SelectByCurrentText()
            {
                SelectByText(Text, false, false);
            }

            /// <summary>
            /// When FindItemIndex finds nothing (a negative index), DefaultIndex is selected
            /// instead, which is -1 unless changed. On a match, the item is selected silently and
            /// scrolled into view when the list has a host.
            /// </summary>
            protected void SelectByText(string text, bool fullMatch = false, bool ignoreCase = false)
            {
                int index = ItemList.FindItemIndex(text, fullMatch, ignoreCase);
                if (index < 0)
                {
                    SetSelectedIndexSilently(DefaultIndex);
                    return;
                }
                SetSelectedIndexSilently(index);
                if (SelectedItem != null)
                {
                    var host = ItemList.Host;
                    if (host != null)
                    {
                        host.ScrollControlIntoView(SelectedItem);
                    }
                }
            }

            public void RefreshItemList()
            {
                ItemList.SU7P();
            }

            public event EventHandler TextEdited
            {
                add
                {
                    if (textEdited == null) { textEdited = new pIyO.SimpleWeakEvent(); }
                    textEdited.Add(value, true);
                }
                remove { textEdited?.Remove(value); }
            }

            protected void RaiseTextEdited()
            {
                textEdited?.Raise(this, EventArgs.Empty);
            }

            public event EventHandler ItemActivated
            {
                add
                {
                    if (itemActivated == null) { itemActivated = new pIyO.SimpleWeakEvent(); }
                    itemActivated.Add(value, true);
                }
                remove { itemActivated?.Remove(value); }
            }

            /// <summary>
            /// Forwards list activation as this control's ItemActivated event with the list's
            /// original event arguments.
            /// </summary>
            private void OnItemListItemActivated(object sender, EventArgs e)
            {
                itemActivated?.Raise(this, e);
            }

            /// <summary>
            /// Back and Delete set SuppressAutoComplete so deleting does not refill the text with a
            /// completion. gURk is true on the list for the whole key handling and is reset before
            /// the base handler runs.
            /// </summary>
            protected internal override void OL0r(S18i.p18b e)
            {
                SuppressAutoComplete = e.Q18m() == Quaratia.Constants.AxKeys.Back || e.Q18m() == Quaratia.Constants.AxKeys.Delete;
                ItemList.gURk = true;
                var key = e.Q18m();
                if (key == Quaratia.Constants.AxKeys.Enter)
                {
                    bool wasOpen = IsDropDownOpen;
                    // When the list is open and activating the highlighted item succeeds,
                    // EnterPressed is not raised; otherwise subscribers may mark it handled.
                    bool handled = (wasOpen && ItemList.ActivateSelectedItem()) || RaiseEnterPressed();
                    // If the popup already closed during activation it counts as closed without a
                    // second close call; otherwise CloseDropDown is tried and its result counts.
                    bool closed = (wasOpen && !IsDropDownOpen) || CloseDropDown();
                    e.J18n(handled | closed);
                }
                else if (key == Quaratia.Constants.AxKeys.Escape)
                {
                    // Escape restores the focus-time selection or text before closing, and is
                    // marked handled only when CloseDropDown reports a close.
                    RevertSelection();
                    e.J18n(CloseDropDown());
                }
                else
                {
                    switch (key)
                    {
                        // Page and arrow keys on a closed list first open it and move only when
                        // ArrowKeysChangeSelection is on; Home and End always move. All of these
                        // are marked handled, and any other key is left unhandled here.
                        case Quaratia.Constants.AxKeys.PageUp:
                            if (IsDropDownOpen)
                            {
                                SelectPreviousPage();
                            }
                            else
                            {
                                ShowDropDown();
                                if (ArrowKeysChangeSelection) { SelectPreviousPage(); }
                            }
                            e.J18n(true);
                            break;
                        case Quaratia.Constants.AxKeys.PageDown:
                            if (IsDropDownOpen)
                            {
                                SelectNextPage();
                            }
                            else
                            {
                                ShowDropDown();
                                if (ArrowKeysChangeSelection) { SelectNextPage(); }
                            }
                            e.J18n(true);
                            break;
                        case Quaratia.Constants.AxKeys.End:
                            SelectLast();
                            e.J18n(true);
                            break;
                        case Quaratia.Constants.AxKeys.Home:
                            SelectFirst();
                            e.J18n(true);
                            break;
                        case Quaratia.Constants.AxKeys.Up:
                            if (IsDropDownOpen)
                            {
                                SelectPrevious();
                            }
                            else
                            {
                                ShowDropDown();
                                if (ArrowKeysChangeSelection) { SelectPrevious(); }
                            }
                            e.J18n(true);
                            break;
                        case Quaratia.Constants.AxKeys.Down:
                            if (IsDropDownOpen)
                            {
                                SelectNext();
                            }
                            else
                            {
                                ShowDropDown();
                                if (ArrowKeysChangeSelection) { SelectNext(); }
                            }
                            e.J18n(true);
                            break;
                    }
                }
                ItemList.gURk = false;
                base.OL0r(e);
            }

            /// <summary>
            /// Copies the highlighted item's text into the combo and selects it, but only for
            /// editable-style combos (not drop-down lists), with ArrowKeysChangeSelection on and a
            /// highlighted item present.
            /// </summary>
            private void ApplyHighlightedItem()
            {
                if (IsDropDownList) { return; }
                string text = HighlightedItem?.Text;
                if (!ArrowKeysChangeSelection || text == null) { return; }
                Text = text;
                SelectAll();
            }

            /// <summary>
            /// Each navigation method follows the same order: move the list highlight, optionally
            /// re-match against the current Text, then copy the highlighted text. With
            /// MatchTextOnNavigate on, the re-match runs on the text as it was before the move, so
            /// it can pull the highlight back, or to DefaultIndex when nothing matches.
            /// </summary>
            public void SelectPrevious()
            {
                ItemList.SelectPrevious();
                if (MatchTextOnNavigate) { SelectByCurrentText(); }
                ApplyHighlightedItem();
            }

            public void SelectNext()
            {
                ItemList.SelectNext();
                if (MatchTextOnNavigate) { SelectByCurrentText(); }
                ApplyHighlightedItem();
            }

            public void SelectPreviousPage()
            {
                ItemList.PageUp();
                if (MatchTextOnNavigate) { SelectByCurrentText(); }
                ApplyHighlightedItem();
            }

            public void SelectNextPage()
            {
                ItemList.PageDown();
                if (MatchTextOnNavigate) { SelectByCurrentText(); }
                ApplyHighlightedItem();
            }

            public void SelectFirst()
            {
                ItemList.SelectToFirst();
                if (MatchTextOnNavigate) { SelectByCurrentText(); }
                ApplyHighlightedItem();
            }

            public void SelectLast()
            {
                ItemList.SelectToLast();
                if (MatchTextOnNavigate) { SelectByCurrentText(); }
                ApplyHighlightedItem();
            }

            /// <summary>
            /// Turns on wrap-around in the list, so moving past the last item continues at the
            /// first and the other way round.
            /// </summary>
            public bool CyclicNavigation { get => ItemList.GetWrapNavigation(); set => ItemList.SetWrapNavigation(value); }

            public void AddItem(XOFN.YOFg item)
            {
                ItemList.AddItem(item);
            }

            /// <summary>
            /// Starts at 1, lays out label items first through vUd2, then takes the widest AO9o()
            /// plus the horizontal item padding. Items 80 and 130 wide with padding 20 on a
            /// 120-wide control give 150, which becomes both the popup width and the list's max
            /// item width; a narrower result still leaves the popup at least as wide as the
            /// control.
            /// </summary>
            public void FitDropDownWidth()
            {
                using (ItemList.VOFf(true))
                {
                    double width = 1d;
                    foreach (var item in ItemList.Items)
                    {
                        if (item is nUd5.yUdP label)
                        {
                            label.vUd2();
                        }
                        width = Math.Max(width, item.AO9o() + ItemPadding.Width);
                    }
                    DropDownWidth = Math.Max(Width, width);
                    ItemList.SetMaxItemWidth(width);
                }
            }

            /// <summary>
            /// The editor host's cursor follows CO95(): the LMwD() cursor when it is true, the
            /// default cursor when it is false.
            /// </summary>
            protected override void WLXH(EventArgs e)
            {
                editorHost.Cursor = CO95() ? BMwZ.mMwX.LMwD() : BMwZ.mMwX.Default;
                base.WLXH(e);
            }

            public void ClearItems()
            {
                ItemList.ClearItems();
            }

            /// <summary>
            /// Checks the item list with AV7e using a predicate that negates kUey.oUeI.OUe1 for
            /// each item.
            /// </summary>
            public bool HasSelectableItems()
            {
                return eVaz.mVap.AV7e<gU7K.WU7S<XOFN.YOFg>>(ItemList, i => !kUey.oUeI.OUe1(i));
            }

            /// <summary>
            /// Replacing the items also refits the popup width when AutoSizeDropDownWidth is on,
            /// reapplies DefaultIndex and refreshes the text, so the previous selection is not
            /// kept.
            /// </summary>
            public IEnumerable<XOFN.YOFg> Items
            {
                get => ItemList.Items;
                set
                {
                    ItemList.Items = value;
                    if (AutoSizeDropDownWidth)
                    {
                        FitDropDownWidth();
                    }
                    SetSelectedIndexSilently(DefaultIndex);
                    RefreshText();
                }
            }

            /// <summary>
            /// Adds the items inside the list's VOFf(true) scope, which ends when the using block
            /// is left.
            /// </summary>
            public void AddItems(IEnumerable<XOFN.YOFg> items)
            {
                using (ItemList.VOFf(true))
                {
                    foreach (var item in items)
                    {
                        AddItem(item);
                    }
                }
            }

            /// <summary>
            /// Compares against the current item texts through IVRU, with item texts taken from
            /// Items each time.
            /// </summary>
            public bool ContainsItemText(string text)
            {
                return eVaz.mVap.IVRU<string>(ItemTexts, text);
            }

            /// <summary>
            /// The argument is cast to string, so a non-string object throws InvalidCastException;
            /// the label gets the HUYG() font and is returned through AUeO.
            /// </summary>
            public static nUd5.yUdP CreateItemLabel(object text)
            {
                var label = new nUd5.yUdP((string)text, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                label.Font = B12G.C123.v128().HUYG();
                return kUey.oUeI.AUeO<nUd5.yUdP>(label);
            }

            /// <summary>
            /// Returns exactly two items, the title label first (with 10 above and 4 below) and
            /// then the header label.
            /// </summary>
            public static XOFN.YOFg[] CreateGroupItems(object title, object header)
            {
                var titleLabel = CreateItemLabel(title);
                titleLabel.KO99(new BAW8.BoundingBox(0d, 10d, 0d, 4d));
                var headerLabel = CreateHeaderLabel(header);
                return new XOFN.YOFg[] { titleLabel, headerLabel };
            }

            /// <summary>
            /// The header is centred and marked with IsHeaderProperty set to true, so list code can
            /// tell it apart from ordinary items.
            /// </summary>
            private static nUd5.yUdP CreateHeaderLabel(object text)
            {
                var label = new nUd5.yUdP((string)text, gUig.yUir.Current.TUYB(), Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                label.DLlo(lLQ0.ELQe.ULf1(404868));
                label.KO99(new BAW8.BoundingBox(1d, 0d, 1d, 5d));
                global::Prototype.Library.Core.ControlExtensions.SetValue<bool>(label, IsHeaderProperty, true);
                return kUey.oUeI.AUeO<nUd5.yUdP>(label);
            }

            /// <summary>
            /// The getter builds a list of the current item texts; assigning replaces all items,
            /// because it calls AddItems with clearFirst set.
            /// </summary>
            public IEnumerable<string> ItemTexts
            {
                get => eVaz.mVap.lVD1<string>(eVaz.mVap.Select<XOFN.YOFg, string>(Items, i => i.Text));
                set => AddItems(value, true);
            }

            /// <summary>
            /// Sets the horizontal item padding to 10 on each side, keeping top and bottom, on
            /// every call. A null texts still clears when asked but then returns early, skipping
            /// the width fit, the DefaultIndex reset and RefreshText, while the using block still
            /// closes the VOFf scope.
            /// </summary>
            public void AddItems(IEnumerable<string> texts, bool clearFirst = false)
            {
                ItemPadding = new BAW8.BoundingBox(10d, ItemPadding.Top, 10d, ItemPadding.Bottom);
                using (ItemList.VOFf(true))
                {
                    if (clearFirst)
                    {
                        ClearItems();
                    }
                    if (texts == null) { return; }
                    double itemHeight = LineHeight;
                    var font = Font;
                    // When the font's PAQq() value is below the current DUYg() value, a font of
                    // that size in the same family is used and the item height is measured again
                    // plus 1.
                    if (font.PAQq() < gUig.yUir.Current.DUYg())
                    {
                        font = new FontServices.FontSpec(font.Family, gUig.yUir.Current.DUYg());
                        var dimensions = XOFN.YOFg.bOFb(lLQ0.ELQe.ULf1(32292), Font, 10000d, true);
                        itemHeight = dimensions.Height + 1d;
                    }
                    // A measuring graphics object exists only when MeasureItems is true; otherwise
                    // null is passed down and the using block ends without anything to dispose.
                    using (var graphics = MeasureItems ? WOFj() : null)
                    {
                        foreach (var text in texts)
                        {
                            AppendTextItem(text, graphics, itemHeight, font);
                        }
                    }
                    if (AutoSizeDropDownWidth)
                    {
                        DropDownWidth = Math.Max(ItemList.GetMaxItemWidth(), Width);
                    }
                    SetSelectedIndexSilently(DefaultIndex);
                    RefreshText();
                }
            }

            /// <summary>
            /// Same setup as AddItems for one text, but without clearing, width fitting, selection
            /// reset or text refresh.
            /// </summary>
            public void AddItem(string text)
            {
                ItemPadding = new BAW8.BoundingBox(10d, ItemPadding.Top, 10d, ItemPadding.Bottom);
                double itemHeight = LineHeight;
                var font = Font;
                if (font.PAQq() < gUig.yUir.Current.DUYg())
                {
                    font = new FontServices.FontSpec(font.Family, gUig.yUir.Current.DUYg());
                    var dimensions = XOFN.YOFg.bOFb(lLQ0.ELQe.ULf1(32292), Font, 10000d, true);
                    itemHeight = dimensions.Height + 1d;
                }
                using (var graphics = MeasureItems ? WOFj() : null)
                {
                    AppendTextItem(text, graphics, itemHeight, font);
                }
            }

            /// <summary>
            /// Text that starts with the marker string becomes a non-selectable-style label (via
            /// CreateItemLabel) with the first marker removed. Otherwise the item is 20 narrower
            /// than the list (180 for a 200-wide list) and itemHeight tall unless measuring
            /// replaces the height; with AutoSizeDropDownWidth on it is laid out untrimmed by vUd2
            /// instead of getting the fixed size.
            /// </summary>
            private void AppendTextItem(string text, xAkU.PAk1 graphics, double itemHeight, FontServices.FontSpec font)
            {
                if (text.StartsWith(lLQ0.ELQe.ULf1(53624)))
                {
                    string label = EVXj.StringExtensions.ReplaceFirst(text, lLQ0.ELQe.ULf1(53624), "", 0);
                    ItemList.AddItem(CreateItemLabel(label));
                    return;
                }
                var size = new global::Geometry.Size2D(ItemList.Width - 20d, itemHeight);
                if (graphics != null)
                {
                    font = new FontServices.FontSpec(text, gUig.yUir.Current.DUYg());
                    var measured = graphics.dFNg(text, font, 65000d, true);
                    size.Height = measured.Height;
                }
                var item = new nUd5.yUdP(text, font, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, false);
                if (AutoSizeDropDownWidth)
                {
                    item.Trimming = Quaratia.Platform.AxStringTrimming.None;
                    item.vUd2();
                }
                else
                {
                    item.Size = size;
                }
                ItemList.AddItem(item);
            }

            /// <summary>
            /// Copies the list's index into selectedIndex silently, then updates the text and
            /// savedIndex unless the new item has KeepsTextProperty set; SelectedItemChanged is
            /// raised in both cases, even for a null item.
            /// </summary>
            private void OnItemListSelectionChanged(object sender, P14K.o14S<XOFN.YOFg> e)
            {
                SetSelectedIndexSilently(ItemList.GetSelectedIndex());
                bool keepsText = e.o147() != null && global::Prototype.Library.Core.ControlExtensions.GetValue<bool>(e.o147(), KeepsTextProperty);
                if (!keepsText)
                {
                    RefreshText();
                    savedIndex = SelectedIndex;
                }
                RaiseSelectedItemChanged(e.o147());
                COF6(true, false);
            }

            private void RaiseSelectedItemChanged(XOFN.YOFg item)
            {
                selectedItemChanged?.Raise(this, new B148.r144(item));
            }

            public event EventHandler<B148.r144> SelectedItemChanged
            {
                add
                {
                    if (selectedItemChanged == null) { selectedItemChanged = new lIy9.WeakEvent<B148.r144>(); }
                    selectedItemChanged.Add(value, true);
                }
                remove { selectedItemChanged?.Remove(value); }
            }

            public event EventHandler<O155.J15P> EnterPressed
            {
                add
                {
                    if (enterPressed == null) { enterPressed = new lIy9.WeakEvent<O155.J15P>(); }
                    enterPressed.Add(value, true);
                }
                remove { enterPressed?.Remove(value); }
            }

            /// <summary>
            /// The arguments start as not handled; the result is whatever q154() reports after all
            /// subscribers have run, and it is false when there are none.
            /// </summary>
            private bool RaiseEnterPressed()
            {
                var args = new O155.J15P(false);
                enterPressed?.Raise(this, args);
                return args.q154();
            }

            /// <summary>
            /// Maps straight onto the popup's hit testing, so turning it off makes the popup ignore
            /// mouse input.
            /// </summary>
            public bool DropDownFocusable { get => Popup.HitTestEnabled; set => Popup.HitTestEnabled = value; }

            /// <summary>
            /// The two alignment flags are mutually exclusive: setting one to true clears the
            /// other, and the nested setter is only ever called with false, so the calls do not
            /// loop. Setting false leaves the other flag as it is.
            /// </summary>
            public bool AlignDropDownToSelf
            {
                get => alignDropDownToSelf;
                set
                {
                    alignDropDownToSelf = value;
                    if (value) { AlignDropDownToParent = false; }
                }
            }

            public bool AlignDropDownToParent
            {
                get => alignDropDownToParent;
                set
                {
                    alignDropDownToParent = value;
                    if (value) { AlignDropDownToSelf = false; }
                }
            }

            /// <summary>
            /// The popup sits 2 below the control's bottom; its X is 0 unless it is aligned to the
            /// parent or to the control's own location, both converted through kOFE.
            /// </summary>
            protected virtual void PositionDropDown(double itemTop)
            {
                var location = new global::Quaratia.Geometry.Vector2D(0d, Height + 2d);
                if (AlignDropDownToParent)
                {
                    location.X = kOFE(vO9I().gOF3(vO9I().Location, true), true).X;
                }
                else if (AlignDropDownToSelf)
                {
                    location.X = kOFE(Location, true).X;
                }
                Popup.Position = location;
                double margin = gUig.yUir.Current.gUYf();
                // The BoundingBox is built from the current gUYf() margin, with the single-value
                // form used for non-editable combos and the four-value form otherwise.
                Popup.Opacity = IsNotEditable ? new BAW8.BoundingBox(margin) : new BAW8.BoundingBox(margin, margin, margin, margin);
            }

            /// <summary>
            /// DropDownOpening is raised before measuring, so handlers can still change the items.
            /// When measuring yields no size or an empty one the popup is not shown and
            /// DropDownOpened is not raised, although DropDownOpening already was.
            /// </summary>
            public void ShowDropDown()
            {
                if (Popup.Visible || !CanOpenDropDown) { return; }
                dropDownOpening?.Raise(this, new B148.r144(ItemList));
                double itemTop = HighlightedItem?.vO9I()?.Top ?? 0d;
                PositionDropDown(itemTop);
                Popup.Size = MeasureDropDown();
                if (!Popup.Size.HasValue) { return; }
                if (Popup.Size.Value.IsEmpty()) { return; }
                XOF4(Popup);
                // Scrolls so the selected item sits about 100 below the top: an item top of 340
                // scrolls to 240 and one at 50 gives -50; with no selection the list scrolls to
                // the top.
                var scroll = new global::Quaratia.Geometry.Vector2D(0d, Math.Floor(itemTop - 100d));
                if (SelectedIndex < 0)
                {
                    ItemList.Host.ScrollLocation = global::Quaratia.Geometry.Vector2D.Zero;
                }
                else
                {
                    ItemList.Host.ScrollLocation = scroll;
                }
                dropDownOpened?.Raise(this, new B148.r144(ItemList));
            }

            public event EventHandler<B148.r144> DropDownOpened
            {
                add
                {
                    if (dropDownOpened == null) { dropDownOpened = new lIy9.WeakEvent<B148.r144>(); }
                    dropDownOpened.Add(value, true);
                }
                remove { dropDownOpened?.Remove(value); }
            }

            public event EventHandler<B148.r144> DropDownOpening
            {
                add
                {
                    if (dropDownOpening == null) { dropDownOpening = new lIy9.WeakEvent<B148.r144>(); }
                    dropDownOpening.Add(value, true);
                }
                remove { dropDownOpening?.Remove(value); }
            }

            public event EventHandler DropDownClosed
            {
                add
                {
                    if (dropDownClosed == null) { dropDownClosed = new pIyO.SimpleWeakEvent(); }
                    dropDownClosed.Add(value, true);
                }
                remove { dropDownClosed?.Remove(value); }
            }

            /// <summary>
            /// Returns the list's report of whether it closed the popup, which the Enter and Escape
            /// handling uses to decide whether the key was handled.
            /// </summary>
            public bool CloseDropDown()
            {
                return ItemList.ClosePopup();
            }

            /// <summary>
            /// With ButtonStyle the visibility is recorded on every change; everything else runs
            /// only when the popup has just been hidden, which is when DropDownClosed is raised.
            /// </summary>
            private void OnPopupVisibleChanged(object sender, EventArgs e)
            {
                if (ButtonStyle)
                {
                    wasDropDownVisible = Popup.Visible;
                    COF6(false, false);
                }
                if (IsDropDownOpen) { return; }
                dropDownClosed?.Raise(this, EventArgs.Empty);
                if (IsDropDownList)
                {
                    COF6(false, false);
                }
                if (IsEditable)
                {
                    COF5();
                }
            }

            public bool AutoSizeDropDownWidth { get => autoSizeDropDownWidth; set => autoSizeDropDownWidth = value; }

            /// <summary>
            /// Height is the list height rounded up plus the scroller's SUzF() height; with 20
            /// items and a cap of 14 it is cut to the bottom of the 14th container (index 13). The
            /// scroller's height is then set to fit the limited size below its top.
            /// </summary>
            protected virtual global::Geometry.Size2D MeasureDropDown()
            {
                int maxItems = MaxDropDownItems;
                double width = dropDownWidthSet ? ItemList.Popup.Content.Width : Width;
                var size = new global::Geometry.Size2D(width, Math.Ceiling(ItemList.Size.Height) + listScroller.SUzF().Height);
                if (maxItems > 0 && ItemList.GetCount() > maxItems)
                {
                    size.Height = ItemList.GetContainerAt(maxItems - 1).Bottom;
                }
                size = LimitDropDownSize(size);
                listScroller.Height = size.Height - listScroller.Top;
                return size;
            }

            /// <summary>
            /// The height limit is the value from YLpB at the popup origin minus 10, but never
            /// below 200: 150 available gives 140, which is raised to 200, so the popup can reach
            /// past the available space.
            /// </summary>
            protected global::Geometry.Size2D LimitDropDownSize(global::Geometry.Size2D size)
            {
                int minHeight = 200;
                var origin = uOFt(Popup.Position);
                double maxHeight = Math.Max(B12G.C123.O127().YLpB(origin, origin.Y, Host) - 10d, minHeight);
                if (size.Height > maxHeight)
                {
                    size.Height = maxHeight;
                }
                return size;
            }

            /// <summary>
            /// Order matters: the panels are sized before LayoutText reads textPanel's size, and
            /// textBounds is computed before the editor host is placed in it.
            /// </summary>
            protected override void OnResize(m12L.X12q resizeEvent)
            {
                contentPanel.Size = new global::Geometry.Size2D(Size.Width, Size.Height);
                textPanel.Size = new global::Geometry.Size2D(contentPanel.Size.Width, contentPanel.Size.Height);
                LayoutText();
                if (!IsDropDownList && IsEditable)
                {
                    editorHost.JO9W(textBounds);
                }
                dropButton.Size = new global::Geometry.Size2D(dropButtonWidth, Size.Height);
                dropButton.X = textPanel.Right;
                // Once DropDownWidth has been set, the popup width is recomputed only in auto-size
                // mode; otherwise the scroller follows the control width and every item is resized
                // to match, with labels going through BUms and other items through RO9Q.
                if (dropDownWidthSet)
                {
                    if (AutoSizeDropDownWidth)
                    {
                        DropDownWidth = Math.Max(ItemList.GetMaxItemWidth(), Width);
                    }
                }
                else
                {
                    listScroller.Width = Width;
                    foreach (var item in ItemList.Items)
                    {
                        if (item is nUd5.yUdP label)
                        {
                            label.BUms(ItemList.AO9o());
                        }
                        else
                        {
                            double width = Width;
                            item.RO9Q(width);
                            item.Width = width;
                        }
                    }
                }
                base.OnResize(resizeEvent);
            }

            /// <summary>
            /// The render state combines flags: an active editor means Focused, YOs7() MouseOver, a
            /// false nLad() Disabled, capture on the control or its adornment Capture, and an open
            /// list Selected.
            /// </summary>
            public override void OnPaint(f1JK.i1Ju e)
            {
                var graphics = e.a1Jl();
                Quaratia.Platform.ButtonRenderState state = Quaratia.Platform.ButtonRenderState.Normal;
                if (editor != null) { state |= Quaratia.Platform.ButtonRenderState.Focused; }
                if (YOs7()) { state |= Quaratia.Platform.ButtonRenderState.MouseOver; }
                if (!nLad()) { state |= Quaratia.Platform.ButtonRenderState.Disabled; }
                if (kOsP() || (adornment != null && adornment.kOsP())) { state |= Quaratia.Platform.ButtonRenderState.Capture; }
                if (IsDropDownOpen) { state |= Quaratia.Platform.ButtonRenderState.Selected; }

                if (ButtonStyle)
                {
                    gUig.yUir.Current.RUiQ(e.a1Jl(), state, DrawBackground, false, null, IconOffset, wO9U(), ControlSize, ControlContext, 0d, false, null, null, DrawFlat, null, null, null, null, 2d, null);
                }
                else if (IsDropDownList || !IsEditable)
                {
                    B12G.C123.v128().BUBV(e.a1Jl(), wO9U(), state, ControlSize, ControlContext, HasSearchIcon);
                }
                else
                {
                    // The content shows when hovering or editing, or when there is no search icon;
                    // with a search icon it shows only when a placeholder exists and Text is
                    // empty. The negated value is passed to the renderer.
                    bool showsContent;
                    if (YOs7() || editor != null)
                    {
                        showsContent = true;
                    }
                    else if (!HasSearchIcon)
                    {
                        showsContent = true;
                    }
                    else if (string.IsNullOrEmpty(Placeholder))
                    {
                        showsContent = false;
                    }
                    else
                    {
                        showsContent = eVaz.mVap.IsEmpty(Text);
                    }
                    B12G.C123.v128().VUBI(e.a1Jl(), wO9U(), state, ControlSize, ControlContext, !showsContent);
                }

                var item = SelectedItem;
                // In drop-down-list mode the selected item is drawn as the face: with a 150-wide
                // panel, a 100-wide item and a 20-wide button the X offset is (150-100)/2-20 = 5,
                // floored and never below 0. The label's style is swapped for drawing, set back
                // afterwards, and the graphics state is restored.
                if (IsDropDownList && item != null && !HideSelectedItem)
                {
                    var saved = graphics.Save();
                    graphics.jFgP(Math.Max(Math.Floor((textPanel.Width - item.Width) / 2d - dropButtonWidth), 0d), Math.Max(Math.Floor((textPanel.Height - item.Height) / 2d), 0d));
                    string style = ControlContext == Quaratia.Platform.ControlContext.AnnEditor ? lLQ0.ELQe.ULf1(208192) : lLQ0.ELQe.ULf1(33088);
                    if (item is nUd5.yUdP) { item.jLZp(style); }
                    item.vOFD(e.a1Jl());
                    if (item is nUd5.yUdP) { item.jLZp(lLQ0.ELQe.ULf1(33088)); }
                    graphics.XFg0(saved);
                }
                base.OnPaint(e);
            }

            /// <summary>
            /// Any change, including to null or empty, is followed by a call to COF6(false, false).
            /// </summary>
            public string Placeholder
            {
                get => placeholder;
                set
                {
                    placeholder = value;
                    COF6(false, false);
                }
            }

            public Quaratia.Platform.AxStringTrimming Trimming { get; set; }

            public double TextOpacity { get => textOpacity; set => textOpacity = value; }

            public override string ILZ2()
            {
                return base.ILZ2();
            }

            public override void jLZp(string style)
            {
                base.jLZp(style);
            }

            public string EditorStyle { get => editorStyle; set => editorStyle = value; }

            /// <summary>
            /// Skipped when the editor draws the text itself, or in an editable drop-down list. An
            /// empty Text with a placeholder draws the placeholder in the theme's dimmed colour;
            /// otherwise the text is trimmed and drawn at TextOpacity within textBounds using the
            /// Trimming setting.
            /// </summary>
            private void OnTextPanelPaint(object sender, f1JK.i1Ju e)
            {
                if ((editor != null || IsDropDownList) && CanEdit) { return; }
                var bounds = textBounds;
                var color = oOH1();
                string text = EVXj.StringExtensions.IfEmpty(Text, MaskText);
                var font = Font;
                var format = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                format.Trimming = Trimming;
                if (!string.IsNullOrEmpty(Placeholder) && string.IsNullOrEmpty(Text))
                {
                    color = gUig.yUir.zUBD().vUNL().PAB2();
                    B12G.C123.v128().cUi3(e.a1Jl(), Placeholder, Font, color, format, nLad(), bounds, true);
                    return;
                }
                text = text?.Trim();
                var graphics = e.a1Jl();
                using (eAZd.PAZt.iAZm(graphics, default(global::Quaratia.Geometry.Vector2D), TextOpacity, double.NaN))
                {
                    B12G.C123.v128().cUi3(graphics, text, font, color, format, nLad(), bounds, true);
                }
            }
        }
    }
}
