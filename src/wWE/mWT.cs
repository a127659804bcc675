using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;

namespace wWE
{
    /// <summary>
    /// Build B's drop-down box: a text area with a drop button, an inline editor while it has the
    /// focus, and a popup list of items (a p2P.b2E scroller holding a W20.X2m list). Build A's
    /// twin is Quaratia.Components.ComboBox, build C's Qf6.QfZ; MWv.HWh derives from it.
    /// </summary>
    public class mWT : Qw3.kwG
    {
        /// <summary>Attached to an item: whether it can be matched and selected (default true).</summary>
        public static readonly QwD.Pair<bool> lYJk = new QwD.Pair<bool>(nameof(lYJk), true);

        /// <summary>Attached to an item: it is the caption under a group title.</summary>
        public static readonly QwD.Pair<bool> SYJA = new QwD.Pair<bool>(nameof(SYJA), false);

        /// <summary>Attached to an item: choosing it keeps the current text.</summary>
        public static readonly QwD.Pair<bool> DYJs = new QwD.Pair<bool>(nameof(DYJs), false);

        /// <summary>Attached to an item: its indent in the list.</summary>
        public static readonly QwD.Pair<double> kYJx = new QwD.Pair<double>(nameof(kYJx), 0d);

        /// <summary>Zero size that collapses the editor host whenever no inline editor should show.</summary>
        private static readonly xrnm.wrnp ZeroSize = new xrnm.wrnp(0d, 0d);

        private readonly Qw3.kwG textArea;
        private Qw3.kwG adornment;
        private readonly k2w.T2W editorHost;
        private v2g.k2S editor;
        private DrxM.prxs textBounds;
        private ControlContext controlContext;
        private irxv.srxh iconOffset;
        private frrZ.JrrB textStyle;
        private EventHelpers.WeakEvent selectedIndexChanged;
        private bool settingSelection;
        private int selectedIndex;
        private readonly Qw3.kwG contentPanel;
        private readonly Qw3.kwG dropButton;
        private ControlSize controlSize;
        private double dropButtonWidth;
        private bool dropDownWidthSet;
        private bool arrowKeysChangeSelection;
        private bool matchTextOnNavigate;
        private bool autoComplete;
        private bool isEditable;
        private bool drawBackground;
        private bool placeholderStyle;
        private bool textSuffix;
        private bool showSelectedItem;
        private bool compactMode;
        private bool openOnClick;
        private bool hideSelectedItem;
        private bool buttonStyle;
        private bool borderless;
        private bool previewFonts;
        private int maxDropDownItems = 14;
        private double maxDropDownWidth;
        private bool showDropDownOnFocus = true;
        private bool initializingEditor;
        private double textTop;
        private double lineHeight;
        private double textBottomMargin;
        private double textPadding;
        private bool suppressAutoComplete;
        private EventHelpers.WeakEvent textEdited;
        private EventHelpers.WeakEvent listSelectionChanged;
        private WeakEvents.WeakEvent<B5z.g5l> itemActivated;
        private bool alignDropDownToOwner;
        private WeakEvents.WeakEvent<B5z.g5l> dropDownOpened;
        private WeakEvents.WeakEvent<B5z.g5l> dropDownOpening;
        private EventHelpers.WeakEvent dropDownClosed;
        private bool autoSizeDropDownWidth;
        private string placeholder;
        private string editorStyle;

        /// <summary>The scroller shown in the popup; eFxf creates it.</summary>
        protected p2P.b2E<Qw3.kwG> AYJV;

        /// <summary>The text kept while no editor is open.</summary>
        protected string LYJT;

        /// <summary>The text when the editor got the focus; Escape restores it.</summary>
        protected string DY4c;

        /// <summary>The selected index when the editor got the focus; Escape restores it.</summary>
        protected int aY4n = -1;

        /// <summary>
        /// Flags are set before any child exists, and eFxf must create the scroller before the
        /// list is first used.
        /// </summary>
        public mWT()
        {
            iYUt(true);
            yFVP(true);
            IY5x(true);
            sY5U(false);
            iY5f(true);
            YY5P(true);
            SYSM(ControlContext.Panel);
            textArea = new Qw3.kwG();
            editorHost = new k2w.T2W();
            editorHost.Size = ZeroSize;
            editorHost.Cursor = srkn.frkx.Jc9n();
            editorHost.GotFocus += OnEditorHostGotFocus;
            contentPanel = new Qw3.kwG();
            dropButton = new Qw3.kwG();
            dropButton.Size = new xrnm.wrnp(dropButtonWidth, Height);
            dropButton.MouseDown += OnDropButtonMouseDown;
            dropButton.jYoy(OnDropButtonStateChanged);
            eFxf();
            VY5u().SelectionCommitted += OnItemActivated;
            VY5u().SelectionChanged += OnListSelectionChanged;
            nWe.TWr popup = new nWe.TWr(false);
            popup.cYRs(this);
            popup.MYlo(false);
            popup.IYRr(true);
            popup.eYRJ(false);
            VY5u().popup = popup;
            popup.bYi1(OnPopupVisibleChanged);
            textArea.AddControl(editorHost, true);
            popup.LYRm(AYJV);
            contentPanel.AddControl(textArea, true);
            contentPanel.AddControl(dropButton, true);
            AddControl(contentPanel, true);
            // Starts with no selection.
            CY5A(-1);
            textArea.MouseDown += OnTextAreaMouseDown;
            textArea.jYoy(OnTextAreaStateChanged);
            textArea.SYhT(OnTextAreaPaint);
            kY5V(false);
            controlSize = ControlSize.Regular;
            // Measured from the base font, because the Font setter skips a font equal to the
            // current one.
            UpdateLineHeight(base.Font);
            sFx4();
        }

        /// <summary>One list item for each value, showing the value's text.</summary>
        public static eCr.MCy tYSx(object text)
        {
            eCr.MCy label = new eCr.MCy((string)text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            return sCQ.KCm.WithMarker(label);
        }

        /// <summary>A group title followed by its caption, for cYS6.</summary>
        public static Qw3.kwG[] eYS9(object title, object caption)
        {
            eCr.MCy titleLabel = tYSx(title);
            titleLabel.PYL2(new NrVy.prKz(0d, 10d, 0d, 4d));
            eCr.MCy captionLabel = new eCr.MCy((string)caption, null, AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
            captionLabel.PYL2(new NrVy.prKz(1d, 0d, 1d, 5d));
            Quaratia.Platform.Controls.ControlExtensions.SetProperty<bool>(captionLabel, SYJA, true);
            return new Qw3.kwG[] { titleLabel, sCQ.KCm.WithMarker(captionLabel) };
        }

        #region Settings

        public void SYSM(ControlContext value)
        {
            controlContext = value;
        }

        public void BY5F(ControlSize value)
        {
            if (controlSize == value)
                return;
            controlSize = value;
            sFx4();
        }

        /// <summary>Whether Up and Down copy the highlighted item's text into the box.</summary>
        public void IY5x(bool value)
        {
            arrowKeysChangeSelection = value;
        }

        /// <summary>Whether moving in the list selects the item matching the typed text.</summary>
        public void sY5U(bool value)
        {
            matchTextOnNavigate = value;
        }

        public void sY5z(bool value)
        {
            compactMode = value;
        }

        public bool kY5L()
        {
            return autoComplete;
        }

        public void zY5h(bool value)
        {
            autoComplete = value;
        }

        /// <summary>A box that cannot be edited has no inline editor and closes its list on an outside click.</summary>
        public void iY5f(bool value)
        {
            if (isEditable == value)
                return;
            isEditable = value;
            if (!isEditable)
            {
                editorHost.Size = ZeroSize;
                uY5R()?.uYl8(true);
            }
        }

        public virtual bool gFxa()
        {
            return isEditable;
        }

        /// <summary>With font checking on, each text item is drawn in the font its text names.</summary>
        public void DY5b(bool value)
        {
            previewFonts = value;
        }

        /// <summary>Whether moving past either end of the list goes round to the other end.</summary>
        public void kYyQ(bool value)
        {
            VY5u().WrapSelection = value;
        }

        public void YY5P(bool value)
        {
            drawBackground = value;
        }

        public void kY5V(bool value)
        {
            placeholderStyle = value;
        }

        /// <summary>Whether the painted text gets the suffix of a text that goes on.</summary>
        public void qY5v(bool value)
        {
            textSuffix = value;
        }

        /// <summary>Whether the box shows the selected item itself instead of an editor.</summary>
        public bool RY50()
        {
            return showSelectedItem;
        }

        public void aY5C(bool value)
        {
            if (showSelectedItem == value)
                return;
            showSelectedItem = value;
            if (showSelectedItem)
                editorHost.Size = ZeroSize;
        }

        public void tYy7(bool value)
        {
            openOnClick = value;
        }

        public void mYy2(bool value)
        {
            hideSelectedItem = value;
        }

        public void zYyY(bool value)
        {
            buttonStyle = value;
        }

        public void sYye(bool value)
        {
            borderless = value;
        }

        public int NYyu()
        {
            return maxDropDownItems;
        }

        public void mYyl(int value)
        {
            maxDropDownItems = value;
        }

        /// <summary>The widest the list may grow; zero or less means no limit.</summary>
        public double OYyi()
        {
            return maxDropDownWidth;
        }

        public void XYy3(double value)
        {
            maxDropDownWidth = value;
        }

        public void OYyv(bool value)
        {
            autoSizeDropDownWidth = value;
        }

        public void PYy6(double value)
        {
            textBottomMargin = value;
        }

        public void NYyV(bool value)
        {
            alignDropDownToOwner = value;
        }

        public void GYyb(string value)
        {
            placeholder = value;
            WYUT(false, false);
        }

        public void xYSv(frrZ.JrrB value)
        {
            textStyle = value;
        }

        /// <summary>The colour key of the editor's background.</summary>
        public void TYJj(string value)
        {
            editorStyle = value;
        }

        public Quaratia.Platform.AxStringTrimming Trimming { get; set; }

        public virtual void SFxz(NrVy.prKz value)
        {
            VY5u().ItemPadding = value;
        }

        public void RY5g(NrVy.prKz? value)
        {
            VY5u().SeparatorPadding = value;
        }

        /// <summary>From now on the list keeps this width instead of following the box.</summary>
        public void aY54(double width)
        {
            dropDownWidthSet = true;
            uY5R().cYR9().Width = width;
        }

        /// <summary>Puts the control (an icon button) in the text area; a click on it opens the list.</summary>
        public void wYSG(Qw3.kwG control)
        {
            if (adornment != null)
            {
                adornment.MouseDown -= OnAdornmentMouseDown;
                textArea.RemoveControl(adornment);
            }
            adornment = control;
            adornment.yFVP(false);
            adornment.MouseDown += OnAdornmentMouseDown;
            textArea.AddControl(control, true);
        }

        #endregion

        #region Text and selection

        public override string Text
        {
            get
            {
                // The editor's text counts only while it exists, the box can be edited and does
                // not show the selected item instead.
                string text = editor != null && gFxa() && !showSelectedItem ? editor.Text : LYJT;
                return text ?? "";
            }
            set
            {
                DYy9(true);
                LYJT = value;
                if (editor != null)
                    editor.Text = value;
                DYy9(false);
                WYUT(true, false);
            }
        }

        public override orKY.DrKi Font
        {
            get => base.Font;
            set
            {
                if (ReferenceEquals(base.Font, value))
                    return;
                base.Font = value;
                UpdateLineHeight(value);
                sFx4();
            }
        }

        private void UpdateLineHeight(orKY.DrKi font)
        {
            if (editor is VrEh.HrEk textEditor)
                textEditor.Font = font;
            lineHeight = Qw3.kwG.cYUn(fraD.xraI.qESJ(33154), Font ?? font, 10000d, true).Height + 1d;
        }

        /// <summary>Copies the text of the selected, or with highlighted of the highlighted, item into the box.</summary>
        public void NYF8(bool highlighted = false)
        {
            Qw3.kwG item = highlighted ? NY5Y() : MYS8();
            if (item != null && Text != item.Text)
                Text = item.Text;
        }

        public int sYSN()
        {
            return selectedIndex;
        }

        public void fYS0(int index)
        {
            // The list index is pushed first, so the list follows even when the stored index does
            // not change.
            VY5u().SelectedIndex = index;
            if (selectedIndex == index)
                return;
            selectedIndex = index;
            selectedIndexChanged?.Raise(this, EventArgs.Empty);
            if (!settingSelection)
                VY5u().CommitSelection();
            if (showSelectedItem && !hideSelectedItem)
                WYUT(false, false);
        }

        public int SelectedIndex
        {
            get => sYSN();
            set => fYS0(value);
        }

        /// <summary>Selects without committing the list's selection.</summary>
        private void SetSelectedIndexSilently(int index)
        {
            settingSelection = true;
            fYS0(index);
            settingSelection = false;
        }

        public void TYJG(EventHandler handler)
        {
            if (selectedIndexChanged == null)
                selectedIndexChanged = new EventHelpers.WeakEvent();
            selectedIndexChanged.Add(handler, true);
        }

        public void mYJO(EventHandler handler)
        {
            selectedIndexChanged?.Remove(handler);
        }

        public event EventHandler SelectedIndexChanged
        {
            add => TYJG(value);
            remove => mYJO(value);
        }

        public Qw3.kwG MYS8()
        {
            int index = sYSN();
            return index >= 0 && index < VY5u().GetItemCount() ? VY5u().GetItem(index) : null;
        }

        /// <summary>Null or an item that is not in the list clears the selection.</summary>
        public void DYSt(Qw3.kwG item)
        {
            int index = item != null ? VY5u().IndexOf(item) : -1;
            SetSelectedIndexSilently(index);
            NYF8(false);
        }

        public Qw3.kwG NY5Y()
        {
            return VY5u().SelectedItem;
        }

        public string XY5c()
        {
            return MYS8()?.Text ?? "";
        }

        /// <summary>Null or empty clears the text and the selection; other text selects its exact match.</summary>
        public void hY5I(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                Text = "";
                SetSelectedIndexSilently(-1);
                return;
            }
            Text = value;
            YYS1(LYJT, true, false);
        }

        /// <summary>The index selected when none is given.</summary>
        public int SY5k()
        {
            return VY5u().markedIndex;
        }

        public void CY5A(int value)
        {
            VY5u().markedIndex = value;
            SetSelectedIndexSilently(value);
        }

        protected bool SYyx()
        {
            return suppressAutoComplete;
        }

        protected void DYy9(bool value)
        {
            suppressAutoComplete = value;
        }

        /// <summary>
        /// Selects the first item whose text matches; with none the index given by SY5k is
        /// selected.
        /// </summary>
        protected void YYS1(string text, bool exact = false, bool fromStart = false)
        {
            int index = VY5u().FindIndex(text, exact, fromStart);
            if (index < 0)
            {
                SetSelectedIndexSilently(SY5k());
                return;
            }
            SetSelectedIndexSilently(index);
            Qw3.kwG item = MYS8();
            if (item != null)
                AYJV.yY3a(item);
        }

        #endregion

        #region Items

        protected W20.X2m<Qw3.kwG> VY5u()
        {
            return AYJV.FYng;
        }

        protected nWe.TWr uY5R()
        {
            return VY5u().popup;
        }

        protected virtual void eFxf()
        {
            AYJV = new p2P.b2E<Qw3.kwG>(null);
            AYJV.UY3p(new NrVy.prKz(1d));
            AddDisposable(AYJV);
        }

        public IEnumerable<Qw3.kwG> Items
        {
            get => VY5u().Items;
            set
            {
                VY5u().Items = value;
                if (autoSizeDropDownWidth)
                    FitDropDownWidth();
                SetSelectedIndexSilently(SY5k());
                NYF8(false);
            }
        }

        public IEnumerable<string> EYyK()
        {
            return Items.Select(item => item.Text).ToList();
        }

        public bool qYSs(string text)
        {
            return EYyK().Contains(text);
        }

        public void zYS4(Qw3.kwG item)
        {
            VY5u().AddItem(item);
        }

        public void cYS6(IEnumerable<Qw3.kwG> items)
        {
            using (VY5u().DeferUpdate(true))
            {
                foreach (Qw3.kwG item in items)
                    zYS4(item);
            }
        }

        /// <summary>Replaces the items with one text item for each value.</summary>
        public void bYyf(IEnumerable<string> values)
        {
            pYSU(values, true);
        }

        /// <summary>Adds one text item for each value; clear empties the list first.</summary>
        public void pYSU(IEnumerable<string> values, bool clear = false)
        {
            // Left and right item padding become 10; top and bottom stay.
            NrVy.prKz padding = VY5u().ItemPadding;
            SFxz(new NrVy.prKz(10d, padding.Top, 10d, padding.Bottom));
            using (VY5u().DeferUpdate(true))
            {
                if (clear)
                    VY5u().ClearItems();
                if (values == null)
                    return;
                foreach (string value in values)
                    AddTextItem(value);
                if (autoSizeDropDownWidth)
                    aY54(Math.Max(VY5u().WidestItemWidth, Width));
                SetSelectedIndexSilently(SY5k());
                NYF8(false);
            }
        }

        private void AddTextItem(string text)
        {
            orKY.DrKi font = Font;
            double height = lineHeight;
            if (previewFonts && orKY.DrKi.Dnw4())
            {
                font = new orKY.DrKi(text, Font.onwq());
                height = Qw3.kwG.cYUn(text, font, 65000d, true).Height;
            }
            eCr.MCy item = new eCr.MCy(text, font, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, false);
            // Auto-width items size to their untrimmed text; the others get the list width less
            // 20 at the line height.
            if (autoSizeDropDownWidth)
            {
                item.Trimming = AxStringTrimming.None;
                item.DqBi();
            }
            else
            {
                item.Size = new xrnm.wrnp(VY5u().Width - 20d, height);
            }
            VY5u().AddItem(item);
        }

        private void FitDropDownWidth()
        {
            using (VY5u().DeferUpdate(true))
            {
                // The width starts at 1, and the list is never narrower than the box.
                double width = 1d;
                foreach (Qw3.kwG item in VY5u().Items)
                {
                    if (item is eCr.MCy label)
                        label.DqBi();
                    width = Math.Max(width, item.Width + VY5u().ItemPadding.Width);
                }
                aY54(Math.Max(Width, width));
                VY5u().WidestItemWidth = width;
            }
        }

        public void EYSk()
        {
            VY5u().ClearItems();
        }

        /// <summary>Clears the list's own selection.</summary>
        public void VYSu()
        {
            VY5u().ClearSelection();
        }

        private void OnItemActivated(object sender, M52.L5O<Qw3.kwG> e)
        {
            SetSelectedIndexSilently(VY5u().SelectedIndex);
            Qw3.kwG item = e.GqF3();
            // Items flagged with DYJs keep the current text and the selection saved for Escape.
            bool keepText = item != null && Quaratia.Platform.Controls.ControlExtensions.GetProperty<bool>(item, DYJs);
            if (!keepText)
            {
                NYF8(false);
                aY4n = sYSN();
            }
            itemActivated?.Raise(this, new B5z.g5l(item));
            WYUT(true, false);
        }

        public void WYJE(EventHandler<B5z.g5l> handler)
        {
            if (itemActivated == null)
                itemActivated = new WeakEvents.WeakEvent<B5z.g5l>();
            itemActivated.Add(handler, true);
        }

        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            listSelectionChanged?.Raise(this, e);
        }

        public void tYJn(EventHandler handler)
        {
            if (listSelectionChanged == null)
                listSelectionChanged = new EventHelpers.WeakEvent();
            listSelectionChanged.Add(handler, true);
        }

        public void XYJg(EventHandler handler)
        {
            if (textEdited == null)
                textEdited = new EventHelpers.WeakEvent();
            textEdited.Add(handler, true);
        }

        #endregion

        #region Editing

        public void SelectAll()
        {
            if (!showSelectedItem && isEditable)
                editor?.SelectAll();
        }

        public void Select(long start, long length = 0L)
        {
            editor?.Select(start, length);
        }

        /// <summary>Back to the item or text the box had when it got the focus.</summary>
        protected virtual void IFx2()
        {
            if (aY4n >= 0 && aY4n <= VY5u().LastIndex)
            {
                SetSelectedIndexSilently(aY4n);
                NYF8(false);
            }
            else
            {
                SetSelectedIndexSilently(-1);
                Text = DY4c;
            }
        }

        private void OnEditorHostGotFocus(object sender, EventArgs e)
        {
            // The text is saved for Escape before the editor exists; the index after.
            DY4c = Text;
            if (showDropDownOnFocus)
                IYSf();
            BeginEdit();
            OnGotFocus(e);
            aY4n = sYSN();
        }

        private void OnEditorHostLostFocus(object sender, EventArgs e)
        {
            // The text is copied out first, because Text reads the editor while it exists.
            LYJT = Text;
            DetachEditorEvents();
            editor = null;
            editorHost.UYuR(null);
            WYST();
            cFNk(EventArgs.Empty);
            WYUT(true, true);
        }

        public override Qw3.kwG LFYZ()
        {
            return editorHost.LFYZ();
        }

        private void BeginEdit()
        {
            editor = B7o.O78.jq5V().lF7e<v2g.k2S>(false, null, false);
            editor.gFSG(false, true, false, true);
            editor.Capabilities = Quaratia.Platform.Controls.Capabilities.None;
            if (editor is VrEh.HrEk textEditor)
            {
                textEditor.Font = Font;
                textEditor.ReadOnly = ReadOnly;
                textEditor.qF6w(isEditable);
                textEditor.pFxl(yYLP() && !ReadOnly ? CYLN() : hOX.TOf.Uqam().DisabledTextColor);
            }
            // An enabled, writable box with an editor colour key gives the editor that background.
            if (yYLP() && !ReadOnly && !hUM.aUs.D2qK(editorStyle))
                ((R2e.t2r)editor).BFSd(hOX.TOf.Uqam().GetThemeColor(editorStyle));
            editorHost.UYuR((R2e.t2r)editor);
            // A box that shows its selected item or cannot be edited keeps the editor for the
            // focus only, at no size.
            if (showSelectedItem || !gFxa())
                editorHost.Size = ZeroSize;
            AttachEditorEvents();
            // Keeps OnEditorTextChanged from opening the list while the text is loaded.
            initializingEditor = true;
            Text = LYJT ?? "";
            initializingEditor = false;
            editorHost.Location = textBounds.Location + new irxv.srxh(hOX.TOf.Current.bqHC(), 0d);
            WYUT(true, false);
        }

        private void AttachEditorEvents()
        {
            (editor as VrEh.HrEk)?.LFSR(OnEditorTextChanged);
            editorHost.LostFocus += OnEditorHostLostFocus;
        }

        private void DetachEditorEvents()
        {
            (editor as VrEh.HrEk)?.eFS7(OnEditorTextChanged);
            editorHost.LostFocus -= OnEditorHostLostFocus;
        }

        /// <summary>
        /// Type-ahead runs only with the caret at the end, and not right after a delete key unless
        /// the text equals an item.
        /// </summary>
        private void OnEditorTextChanged(object sender, f5i.F5X e)
        {
            if ((!SYyx() || qYSs(editor.Text)) && editor.IFS5() == editor.Text.Length)
            {
                DYy9(true);
                // The completed tail after the typed text is selected, so more typing replaces it.
                int typedLength = Text.Length;
                if (!showSelectedItem)
                    YYS1(editor.Text, false, false);
                if (autoComplete && !showSelectedItem && gFxa() && NY5Y() != null)
                {
                    NYF8(false);
                    editor.Select(typedLength, Text.Length);
                }
            }
            DYy9(false);
            if (!initializingEditor && !showDropDownOnFocus)
                IYSf();
            textEdited?.Raise(this, EventArgs.Empty);
        }

        /// <summary>Lays the text out: centred in a double-tall box, else on the bottom margin.</summary>
        protected virtual void sFx4()
        {
            double height = lineHeight;
            textTop = l50.i5Q.lql9(controlSize) ? (textArea.Height - height) / 2d : textArea.Height - height - textBottomMargin;
            textBounds.Location = new irxv.srxh(textPadding, textTop);
            textBounds.Size = new xrnm.wrnp(textArea.Width - 2d * textPadding - 12d, height);
        }

        protected internal override void YFvo(P7V.y7K e)
        {
            AxKeys key = e.sqFb();
            // Backspace and Delete stop type-ahead from completing the text just removed.
            DYy9(key == AxKeys.Back || key == AxKeys.Delete);
            VY5u().ignorePointerSelect = true;
            if (key == AxKeys.Enter)
            {
                bool wasOpen = uY5R().Visible;
                bool committed = wasOpen && VY5u().CommitSelection();
                bool closed = (wasOpen && !uY5R().Visible) || WYST();
                e.uqFV(committed | closed);
            }
            else if (key == AxKeys.Escape)
            {
                IFx2();
                e.uqFV(WYST());
            }
            else if (key == AxKeys.PageUp || key == AxKeys.PageDown || key == AxKeys.Up || key == AxKeys.Down)
            {
                // While the list is closed, the first key only opens it, and moves too when arrow
                // keys change the selection.
                if (uY5R().Visible || Open() && arrowKeysChangeSelection)
                    Navigate(key);
                e.uqFV(true);
            }
            else if (key == AxKeys.Home || key == AxKeys.End)
            {
                Navigate(key);
                e.uqFV(true);
            }
            VY5u().ignorePointerSelect = false;
            base.YFvo(e);
        }

        private bool Open()
        {
            IYSf();
            return true;
        }

        private void Navigate(AxKeys key)
        {
            switch (key)
            {
                case AxKeys.PageUp: VY5u().PageUp(); break;
                case AxKeys.PageDown: VY5u().PageDown(); break;
                case AxKeys.Up: VY5u().MoveUp(); break;
                case AxKeys.Down: VY5u().MoveDown(); break;
                case AxKeys.Home: VY5u().ExtendToFirst(); break;
                default: VY5u().ExtendToLast(); break;
            }
            if (matchTextOnNavigate)
                YYS1(Text, false, false);
            // The highlighted item's text is copied in and selected only when arrow keys change
            // the selection.
            string text = NY5Y()?.Text;
            if (showSelectedItem || !arrowKeysChangeSelection || text == null)
                return;
            Text = text;
            SelectAll();
        }

        #endregion

        #region Drop-down

        private void OnDropButtonStateChanged(object sender, EventArgs e)
        {
            WYUT(false, false);
        }

        private void OnTextAreaStateChanged(object sender, EventArgs e)
        {
            WYUT(false, false);
        }

        private void OnTextAreaMouseDown(object sender, K7T.C7v e)
        {
            if (!yYLP())
                return;
            // With open-on-click, a click does nothing while the list cannot open.
            if (openOnClick && !uY5R().jYlD())
                return;
            Focus();
            if (!showDropDownOnFocus)
                IYSf();
            if (openOnClick)
            {
                SelectAll();
                IYSf();
            }
            else if (!showSelectedItem && isEditable)
            {
                SelectAll();
            }
            e.fqSw(true);
        }

        private void OnAdornmentMouseDown(object sender, K7T.C7v e)
        {
            OnTextAreaMouseDown(sender, e);
        }

        private void OnDropButtonMouseDown(object sender, K7T.C7v e)
        {
            if (mYSq())
                e.fqSw(true);
        }

        /// <summary>Focuses the box and opens the list, when it is enabled and the list can open.</summary>
        public bool mYSq()
        {
            if (!IsEditable() || !uY5R().jYlD())
                return false;
            Focus();
            SelectAll();
            IYSf();
            return true;
        }

        /// <summary>Places the list 2 below the box, at the owner's left when so aligned.</summary>
        protected virtual void cFxt(double itemTop)
        {
            irxv.srxh location = new irxv.srxh(0d, Height + 2d);
            if (alignDropDownToOwner && xYQN() != null)
                location.X = EYUu(xYQN().FYUe(xYQN().Location, true), true).X;
            uY5R().RYRn(location);
        }

        public void IYSf()
        {
            nWe.TWr popup = uY5R();
            // Nothing happens, and no handler runs, when the list is open or cannot open.
            if (popup.Visible || !popup.jYlD())
                return;
            dropDownOpening?.Raise(this, new B5z.g5l(VY5u()));
            Qw3.kwG highlighted = NY5Y();
            double itemTop = highlighted?.xYQN()?.Top ?? 0d;
            cFxt(itemTop);
            popup.sYRu(eFxG());
            xrnm.wrnp? size = popup.rYR1();
            // An empty size means there is nothing to show.
            if (!size.HasValue || size.Value.IsEmpty())
                return;
            popup.Show();
            // Scrolls so the highlighted item sits about 100 below the top; with no selection to
            // the start.
            AYJV.IYFq(sYSN() < 0 ? new irxv.srxh(0d, 0d) : new irxv.srxh(0d, Math.Floor(itemTop - 100d)));
            dropDownOpened?.Raise(this, new B5z.g5l(VY5u()));
        }

        public void YYJi(EventHandler<B5z.g5l> handler)
        {
            if (dropDownOpened == null)
                dropDownOpened = new WeakEvents.WeakEvent<B5z.g5l>();
            dropDownOpened.Add(handler, true);
        }

        public void IYJS(EventHandler<B5z.g5l> handler)
        {
            if (dropDownOpening == null)
                dropDownOpening = new WeakEvents.WeakEvent<B5z.g5l>();
            dropDownOpening.Add(handler, true);
        }

        public void KYJJ(EventHandler handler)
        {
            if (dropDownClosed == null)
                dropDownClosed = new EventHelpers.WeakEvent();
            dropDownClosed.Add(handler, true);
        }

        public bool WYST()
        {
            return VY5u().ClosePopup();
        }

        private void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            if (buttonStyle)
                WYUT(false, false);
            if (uY5R().Visible)
                return;
            dropDownClosed?.Raise(this, EventArgs.Empty);
            if (showSelectedItem)
                WYUT(false, false);
            if (isEditable)
                OYUP();
        }

        /// <summary>
        /// The list's size: the box's width, or the width set by aY54, and the height of the items
        /// up to the NYyu-th.
        /// </summary>
        protected virtual xrnm.wrnp eFxG()
        {
            int maxItems = NYyu();
            double width = dropDownWidthSet ? uY5R().cYR9().Width : Width;
            xrnm.wrnp size = new xrnm.wrnp(width, Math.Ceiling(VY5u().Height) + AYJV.OY3D().Height);
            if (maxItems > 0 && VY5u().GetItemCount() > maxItems)
                size.Height = VY5u().GetPane(maxItems - 1).Bottom;
            size = iYSP(size);
            AYJV.Height = size.Height - AYJV.Top;
            return size;
        }

        /// <summary>Never taller than the space below the box on screen less 10, but at least 200.</summary>
        protected xrnm.wrnp iYSP(xrnm.wrnp size)
        {
            irxv.srxh origin = HYUR(uY5R().oYRY());
            double maxHeight = Math.Max(B7o.O78.jq5V().IF7I(origin, origin.Y, Host) - 10d, 200d);
            if (size.Height > maxHeight)
                size.Height = maxHeight;
            return size;
        }

        #endregion

        #region Layout and painting

        protected override void OnResize(e7a.X7Z e)
        {
            contentPanel.Size = new xrnm.wrnp(Size.Width, Size.Height);
            textArea.Size = new xrnm.wrnp(contentPanel.Size.Width, contentPanel.Size.Height);
            sFx4();
            if (!showSelectedItem && isEditable)
                editorHost.BYLA(textBounds);
            dropButton.Size = new xrnm.wrnp(dropButtonWidth, Size.Height);
            dropButton.X = textArea.Right;
            // Without a set width the list and its items follow the box.
            if (!dropDownWidthSet)
            {
                AYJV.Width = Width;
                foreach (Qw3.kwG item in VY5u().Items)
                {
                    if (item is eCr.MCy label)
                        label.fqBh(VY5u().Width);
                    else
                        item.Width = Width;
                }
            }
            else if (autoSizeDropDownWidth)
            {
                aY54(Math.Max(VY5u().WidestItemWidth, Width));
            }
            base.OnResize(e);
        }

        public override void OnPaint(N7s.v7P e)
        {
            lrbk.FrbA graphics = e.OqSN();
            ButtonRenderState state = ButtonRenderState.Normal;
            if (editor != null)
                state |= ButtonRenderState.Focused;
            if (FYQh())
                state |= ButtonRenderState.MouseOver;
            if (!IsEditable())
                state |= ButtonRenderState.Disabled;
            if (gYQf() || (adornment != null && adornment.gYQf()))
                state |= ButtonRenderState.Capture;
            if (uY5R().Visible)
                state |= ButtonRenderState.Selected;
            if (buttonStyle)
                B7o.O78.cq50().FqMi(graphics, state, drawBackground, false, null, iconOffset, CYQ8(), controlSize, controlContext, 0d, false, null, null, false, null, 2d);
            // The selected item is drawn centred in the text area, left of the drop button.
            Qw3.kwG selected = MYS8();
            if (showSelectedItem && selected != null && !hideSelectedItem)
            {
                double x = Math.Max(Math.Floor((textArea.Width - selected.Width) / 2d - dropButtonWidth), 0d);
                double y = Math.Max(Math.Floor((textArea.Height - selected.Height) / 2d), 0d);
                Brbv.Jrbh saved = graphics.Save();
                graphics.jFQu(x, y);
                selected.PaintTo(graphics);
                graphics.MF5f(saved);
            }
            base.OnPaint(e);
        }

        private void OnTextAreaPaint(object sender, N7s.v7P e)
        {
            // The editor or the shown item draws the text instead.
            if ((editor != null || showSelectedItem) && gFxa())
                return;
            TextFormatting.TextFormat format = TextFormatting.TextFormat.Default;
            format.Trimming = Trimming;
            if (!string.IsNullOrEmpty(placeholder) && string.IsNullOrEmpty(Text))
            {
                e.OqSN().FFQe(placeholder, Font, hOX.TOf.Uqam().DisabledTextColor.mnQn(), textBounds, format);
                return;
            }
            string text = hUM.aUs.z2qo(Text, textSuffix)?.Trim();
            XrKJ.WrKo color = yYLP() && !ReadOnly ? CYLN() : hOX.TOf.Uqam().DisabledTextColor;
            e.OqSN().FFQe(text, Font, color.mnQn(), textBounds, format);
        }

        #endregion
    }
}
