/*
 * Wraps a generic list box of lines in a bordered panel that adds selection-driven command state,
 * reordering, drag-and-drop moves and a delayed inline edit. Most display and selection properties
 * pass straight through to InternalListBox, which the constructor creates, configures and hooks
 * for selection changes and row additions and removals. Each selection change recomputes
 * CanMoveUp, CanMoveDown, CanRemove, CanEdit and CanDuplicate, and each of these raises its own
 * changed event only when its value flips. Reordering removes items and reinserts them at new
 * indices inside an update scope, then reselects them; the multi-select moves and drops also raise
 * ContentsChanged. During a drag, DropIndex marks the gap where the selection would land, and the
 * rows on either side of it paint an insertion line.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelsaVan.DotNet.Forms.Controls
{
    public class LinesPanel<TLine> : wfu.Ofq, IEnumerable<TLine>, yO2.qOE<TLine> where TLine : GnV.JnP
    {
        // Fields
        public readonly HOe.OOS<TLine> InternalListBox;
        /// <summary>
        /// Read by OnPaint to decide whether to draw the frame; the setter also maps it to a border
        /// style through hs7F.
        /// </summary>
        private bool showBorder;
        private bool enableMenu;
        /// <summary>
        /// Item that BeginInlineEditDelayed scheduled for editing; the static timer callback reads
        /// it through InlineEditModeRef.
        /// </summary>
        private GnV.JnP inlineEditItem;
        /// <summary>
        /// Both fields are static, so each closed LinesPanel&lt;TLine&gt; type holds a single
        /// pending delayed edit shared by all its instances.
        /// </summary>
        private static readonly LO1.jO5 InlineEditModeTimer;
        private static LinesPanel<TLine> InlineEditModeRef;
        /// <summary>
        /// Handler lists behind the public events; each add passes true as the second argument, and
        /// the matching On... method raises through the list.
        /// </summary>
        private readonly rVz.qVm selectionChangedHandlers;
        private readonly rVz.qVm contentsChangedHandlers;
        /// <summary>
        /// Lower bound on the number of items that must remain; UpdateMoveState compares it with
        /// the count left once the selection is removed.
        /// </summary>
        private int minimumItemCount;
        private readonly rVz.qVm canMoveUpChangedHandlers;
        private bool canMoveUp;
        private readonly rVz.qVm canMoveDownChangedHandlers;
        private bool canMoveDown;
        private readonly rVz.qVm canRemoveChangedHandlers;
        private bool canRemove;
        private readonly rVz.qVm canEditChangedHandlers;
        private bool canEdit;
        private readonly rVz.qVm canDuplicateChangedHandlers;
        private bool canDuplicate;
        private bool isDragging;
        /// <summary>
        /// -1 means no insertion point; otherwise this is the index the dragged selection would be
        /// inserted before.
        /// </summary>
        private int dropIndex;

        // Properties
        public tn0.Vnt ListHost
        {
            get
            {
                return this.InternalListBox.Host;
            }
        }

        public bool ShowBorder
        {
            get
            {
                return this.showBorder;
            }
            set
            {
                this.showBorder = value;
                // Setting false selects BorderStyle.None for hs7F and also makes OnPaint skip
                // drawing the frame.
                this.hs7F(value ? BorderStyle.FixedSingle : BorderStyle.None);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return this.InternalListBox.LsJs();
            }
            set
            {
                this.InternalListBox.nsJm(value);
            }
        }

        public Jr9.brh<int> SelectedIndices
        {
            get
            {
                return this.InternalListBox.Msum;
            }
        }

        public TLine SelectedItem
        {
            get
            {
                return this.InternalListBox.vsBz();
            }
            set
            {
                this.InternalListBox.XsJw(value);
            }
        }

        public IEnumerable<TLine> SelectedItems
        {
            get
            {
                return this.InternalListBox.xsJh();
            }
        }

        public global::Quaratia.RectD ListPadding
        {
            get
            {
                return this.InternalListBox.csBi();
            }
            set
            {
                this.InternalListBox.NsBg(value);
            }
        }

        public global::Quaratia.RectD? ItemPadding
        {
            get
            {
                return this.InternalListBox.rsJQ();
            }
            set
            {
                this.InternalListBox.SsJG(value);
            }
        }

        public IEnumerable<TLine> Items
        {
            get
            {
                return this.InternalListBox.Items;
            }
            set
            {
                this.InternalListBox.Items = value;
            }
        }

        public bool Vertical
        {
            get
            {
                return this.InternalListBox.Vertical;
            }
            set
            {
                this.InternalListBox.Vertical = value;
            }
        }

        public double Spacing
        {
            get
            {
                return this.InternalListBox.asCl();
            }
            set
            {
                this.InternalListBox.zsCZ(value);
            }
        }

        public bool IsFocused
        {
            get
            {
                if (this.IsUpdating())
                {
                    return true;
                }
                return this.InternalListBox.IsUpdating();
            }
        }

        public bool AllowDrag
        {
            get
            {
                return this.InternalListBox.dsBK();
            }
            set
            {
                this.InternalListBox.HsBQ(value);
            }
        }

        public bool InlineEditEnabled
        {
            get
            {
                return this.InternalListBox.JsB5();
            }
            set
            {
                this.InternalListBox.RsBe(value);
            }
        }

        public bool ParentAllowsInlineEdit
        {
            get
            {
                return this.InternalListBox.psuJ;
            }
            set
            {
                this.InternalListBox.psuJ = value;
            }
        }

        public bool HotTracking
        {
            get
            {
                return this.InternalListBox.EsBo();
            }
            set
            {
                this.InternalListBox.AsB8(value);
            }
        }

        public IEnumerable<string> ItemTexts
        {
            get
            {
                // Yields lazily, so each enumeration reads Items again and sees the current lines.
                foreach (TLine item in this.Items)
                {
                    yield return item.Text;
                }
            }
            set
            {
                // The update scope groups the clear and all the adds; a null value leaves the
                // panel empty because Clear has already run.
                using (this.BeginUpdateScope(true))
                {
                    this.Clear();
                    if (value == null)
                    {
                        return;
                    }
                    // All labels share one size: the height comes from measuring a sample string
                    // with the current font at a width of 10000, and the width is the panel's
                    // Width at the moment of assignment.
                    pxAF.gxAJ font = norratra.HtN.Current.BvNx();
                    double width = this.Width;
                    global::Quaratia.SizeD measured = GnV.JnP.AsDf(wxDc.FxDB.bJku(33518), font, 10000d, true);
                    global::Quaratia.SizeD size = new global::Quaratia.SizeD(width, measured.Height);
                    foreach (string text in value)
                    {
                        V0H.TextLabel item = new V0H.TextLabel(text, font, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, false);
                        item.Size = size;
                        item.Trimming = AxStringTrimming.EllipsisCharacter;
                        // This cast requires TLine to accept V0H.TextLabel; for any other line type it
                        // fails at runtime.
                        this.AddItem((TLine)(object)item);
                    }
                }
            }
        }

        public bool ScrollEnabled
        {
            get
            {
                return this.InternalListBox.usBb();
            }
            set
            {
                this.InternalListBox.UsBD(value);
            }
        }

        public bool EnableMenu
        {
            get
            {
                return this.enableMenu;
            }
            set
            {
                this.enableMenu = value;
            }
        }

        public bool MultiSelect
        {
            get
            {
                return this.InternalListBox.psuu;
            }
            set
            {
                this.InternalListBox.psuu = value;
            }
        }

        public double ContentHeight
        {
            get
            {
                return this.InternalListBox.Height;
            }
        }

        public int MinimumItemCount
        {
            get
            {
                return this.minimumItemCount;
            }
            set
            {
                this.minimumItemCount = value;
            }
        }

        public bool CanMoveUp
        {
            get
            {
                return this.canMoveUp;
            }
            internal set
            {
                // Raises CanMoveUpChanged only on a real change, so handlers see transitions and
                // not every recomputation in UpdateMoveState; the other Can... setters follow the
                // same rule.
                if (this.canMoveUp != value)
                {
                    this.canMoveUp = value;
                    this.OnCanMoveUpChanged(EventArgs.Empty);
                }
            }
        }

        public bool CanMoveDown
        {
            get
            {
                return this.canMoveDown;
            }
            internal set
            {
                if (this.canMoveDown != value)
                {
                    this.canMoveDown = value;
                    this.OnCanMoveDownChanged(EventArgs.Empty);
                }
            }
        }

        public bool CanRemove
        {
            get
            {
                return this.canRemove;
            }
            internal set
            {
                if (this.canRemove != value)
                {
                    this.canRemove = value;
                    this.OnCanRemoveChanged(EventArgs.Empty);
                }
            }
        }

        public bool CanEdit
        {
            get
            {
                return this.canEdit;
            }
            internal set
            {
                if (this.canEdit != value)
                {
                    this.canEdit = value;
                    this.OnCanEditChanged(EventArgs.Empty);
                }
            }
        }

        public bool CanDuplicate
        {
            get
            {
                return this.canDuplicate;
            }
            internal set
            {
                if (this.canDuplicate != value)
                {
                    this.canDuplicate = value;
                    this.OnCanDuplicateChanged(EventArgs.Empty);
                }
            }
        }

        internal bool IsDragging
        {
            get
            {
                return this.isDragging;
            }
            set
            {
                // DropIndex is reset to -1 on both start and stop, before the flag flips, which
                // clears any insertion line left over; callers that need the last drop position
                // must read DropIndex first, as yCRA does.
                if (this.isDragging == value)
                {
                    return;
                }
                this.DropIndex = -1;
                this.isDragging = value;
            }
        }

        protected internal int DropIndex
        {
            get
            {
                return this.dropIndex;
            }
            set
            {
                if (this.dropIndex == value)
                {
                    return;
                }
                // The rows at dropIndex and dropIndex - 1 each draw part of the insertion line
                // (see OnRowPaint), so both are passed to RsFZ for the old position and again for
                // the new one.
                if (this.dropIndex != -1)
                {
                    fnN.xn3.RsFZ(this.InternalListBox.xsBh(this.dropIndex), false, false);
                    fnN.xn3.RsFZ(this.InternalListBox.xsBh(this.dropIndex - 1), false, false);
                }
                this.dropIndex = value;
                if (this.dropIndex != -1)
                {
                    fnN.xn3.RsFZ(this.InternalListBox.xsBh(this.dropIndex), false, false);
                    fnN.xn3.RsFZ(this.InternalListBox.xsBh(this.dropIndex - 1), false, false);
                }
            }
        }

        // Events
        public event EventHandler SelectionChanged
        {
            add
            {
                // Kept in a local list rather than forwarded, because the panel raises this event
                // itself after UpdateMoveState has run.
                this.selectionChangedHandlers.Add(value, true);
            }
            remove
            {
                this.selectionChangedHandlers.Remove(value);
            }
        }

        public event EventHandler<QvZ.Sv4> ItemActivated
        {
            add
            {
                // ItemActivated and ItemRemoving are subscribed on InternalListBox directly, so
                // the panel does no work of its own before their handlers run.
                this.InternalListBox.LsJH(value);
            }
            remove
            {
                this.InternalListBox.NsJF(value);
            }
        }

        public event EventHandler ContentsChanged
        {
            add
            {
                this.contentsChangedHandlers.Add(value, true);
            }
            remove
            {
                this.contentsChangedHandlers.Remove(value);
            }
        }

        public event EventHandler<k2n.VariableEventArgs<TLine>> ItemRemoving
        {
            add
            {
                this.InternalListBox.HsJ2(value);
            }
            remove
            {
                this.InternalListBox.lsJf(value);
            }
        }

        public event EventHandler CanMoveUpChanged
        {
            add
            {
                this.canMoveUpChangedHandlers.Add(value, true);
            }
            remove
            {
                this.canMoveUpChangedHandlers.Remove(value);
            }
        }

        public event EventHandler CanMoveDownChanged
        {
            add
            {
                this.canMoveDownChangedHandlers.Add(value, true);
            }
            remove
            {
                this.canMoveDownChangedHandlers.Remove(value);
            }
        }

        public event EventHandler CanRemoveChanged
        {
            add
            {
                this.canRemoveChangedHandlers.Add(value, true);
            }
            remove
            {
                this.canRemoveChangedHandlers.Remove(value);
            }
        }

        public event EventHandler CanEditChanged
        {
            add
            {
                this.canEditChangedHandlers.Add(value, true);
            }
            remove
            {
                this.canEditChangedHandlers.Remove(value);
            }
        }

        public event EventHandler CanDuplicateChanged
        {
            add
            {
                this.canDuplicateChangedHandlers.Add(value, true);
            }
            remove
            {
                this.canDuplicateChangedHandlers.Remove(value);
            }
        }

        // Methods
        public LinesPanel(string mutableProperties = null) : base(mutableProperties, true, false, (EO3.kOV)null)
        {
            // The handler lists are created before the list box is hooked up, so they exist before
            // any selection handler can raise through them.
            this.showBorder = true;
            this.selectionChangedHandlers = new rVz.qVm();
            this.contentsChangedHandlers = new rVz.qVm();
            this.canMoveUpChangedHandlers = new rVz.qVm();
            this.canMoveDownChangedHandlers = new rVz.qVm();
            this.canRemoveChangedHandlers = new rVz.qVm();
            this.canEditChangedHandlers = new rVz.qVm();
            this.canDuplicateChangedHandlers = new rVz.qVm();
            this.MsgR(true);
            this.EnableMenu = true;
            // The list box is fully configured before it becomes Content and before the panel
            // attaches its handlers.
            HOe.OOS<TLine> listBox = new HOe.OOS<TLine>(false);
            listBox.esBS(true);
            listBox.rCEj(true);
            listBox.NsBg(new global::Quaratia.RectD(7d, 5d, 2d, 5d));
            listBox.UsBD(true);
            this.InternalListBox = listBox;
            this.Content = listBox;
            this.InternalListBox.SsJ8(new EventHandler(this.OnListSelectionChanged));
            this.InternalListBox.OsJe(new EventHandler<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TLine>>>(this.OnRowAdded));
            this.InternalListBox.msJS(new EventHandler<S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TLine>>>(this.OnRowRemoved));
            // showBorder is already true, but assigning through the setter applies the matching
            // border style through hs7F.
            this.ShowBorder = true;
        }

        private void OnRowRemoved(object sender, S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TLine>> e)
        {
            // Detaches what OnRowAdded attached, so removed rows stop calling into this panel.
            e.Value.KeyPress -= new EventHandler<rvy.pvb>(this.OnRowPaint);
        }

        private void OnRowAdded(object sender, S2p.ValueEventArgs<global::Quaratia.ObjectListboxItem<TLine>> e)
        {
            // Each row gets OnRowPaint on its KeyPress event as it is added.
            e.Value.KeyPress += new EventHandler<rvy.pvb>(this.OnRowPaint);
        }

        /// <summary>
        /// Draws nothing unless a drag is in progress. A row whose index equals DropIndex draws a
        /// line at y 0, and the row at DropIndex - 1 draws one with the panel's Height as its y;
        /// both start at x 4 and span this.Width. With DropIndex 2, row 2 and row 1 both draw,
        /// marking the gap between them.
        /// </summary>
        private void OnRowPaint(object sender, rvy.pvb e)
        {
            if (!this.IsDragging)
            {
                return;
            }
            int rowIndex = this.InternalListBox.gsBT((global::Quaratia.ObjectListboxItem<TLine>)sender);
            int insertionIndex = this.DropIndex;
            if (rowIndex == insertionIndex)
            {
                norratra.HtN.fveg(e.uvkq(), new global::Geometry.Vector2D(4d, 0d), this.Width, true, true);
            }
            if (rowIndex != insertionIndex - 1)
            {
                return;
            }
            norratra.HtN.fveg(e.uvkq(), new global::Geometry.Vector2D(4d, this.Height), this.Width, true, true);
        }

        public int GetItemCount()
        {
            return this.InternalListBox.SsBM();
        }

        public void UpdateItems(bool deferRedraw = false, bool updateBoundsLazily = false)
        {
            this.InternalListBox.rsW9(deferRedraw, updateBoundsLazily);
        }

        public void Clear()
        {
            // The panel and the list box both enter update mode around isB0.
            this.BeginUpdate();
            this.InternalListBox.isB0();
            this.EndUpdate();
        }

        public void BeginUpdate()
        {
            // Puts the panel and the list box into update mode together; BeginUpdate and EndUpdate
            // are meant to be called in pairs.
            this.BeginUpdate(true);
            this.InternalListBox.BeginUpdate(true);
        }

        public void EndUpdate()
        {
            this.EndUpdate();
            this.InternalListBox.EndUpdate();
        }

        /// <summary>
        /// Runs when the shared timer fires: it passes the stored item and the text read from it
        /// through AsF1 with ksFi to zC19 on the panel that scheduled it, then clears the shared
        /// reference. It reads InlineEditModeRef without a null check, so the timer must be stopped
        /// whenever the reference is cleared.
        /// </summary>
        private static void OnInlineEditModeTimedOut(object sender, EventArgs args)
        {
            GnV.JnP item = InlineEditModeRef.inlineEditItem;
            InlineEditModeRef.zC19(item, fnN.xn3.AsF1<string>(item, GnV.JnP.ksFi));
            InlineEditModeRef = null;
        }

        internal void BeginInlineEditDelayed(GnV.JnP item)
        {
            // Only the latest call counts: since the reference and timer are static, scheduling
            // from another panel redirects the pending edit to that panel.
            InlineEditModeRef = this;
            this.inlineEditItem = item;
            InlineEditModeTimer.Start();
        }

        internal void CancelInlineEditDelayed()
        {
            // The timer is stopped before the reference is cleared, keeping the callback from
            // running once the reference is gone.
            InlineEditModeTimer.Stop();
            InlineEditModeRef = null;
        }

        public override void zC19(GnV.JnP item, string text)
        {
            // When the parent is a k0J.s0k, it receives the item and text instead of the base
            // class.
            k0J.s0k editor = this.Parent as k0J.s0k;
            if (editor == null)
            {
                base.zC19(item, text);
            }
            else
            {
                editor.zC19(item, text);
            }
        }

        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            // Every keystroke goes to the list box through osBs before the base handling runs.
            this.InternalListBox.osBs(e);
            base.OnKeyStroke(e);
        }

        protected override void XC4H(object sender, Cvq.gv7 e)
        {
            this.HandleEditorKeyDown((GOm.vOw)sender, e);
        }

        /// <summary>
        /// Already-handled events are ignored. Up and Down leave the editor: focus returns to the
        /// panel, the key is forwarded to the list box and the event is marked handled. Escape
        /// writes the parent's ksFi text back into the editor, discarding what was typed, marks the
        /// event handled because the key is Escape, and returns focus to the panel. Other keys pass
        /// through untouched.
        /// </summary>
        internal void HandleEditorKeyDown(GOm.vOw editor, Cvq.gv7 e)
        {
            if (e.rvPx())
            {
                return;
            }
            AxKeys key = e.ivPu();
            if (key == AxKeys.Up || key == AxKeys.Down)
            {
                this.Focus();
                this.InternalListBox.osBs(e);
                e.RvPa(true);
            }
            if (e.ivPu() != AxKeys.Escape)
            {
                return;
            }
            ((JOT.cOG)(tOu.ICachedVectorSource)editor.FsOb()).Text = fnN.xn3.AsF1<string>(editor.Parent, GnV.JnP.ksFi);
            e.RvPa(e.rvPx() || e.ivPu() == AxKeys.Enter || e.ivPu() == AxKeys.Escape);
            if (e.rvPx())
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Does nothing when no item is selected or while IsActive is true; otherwise passes the
        /// item and text, null by default, to ks73.
        /// </summary>
        public void EditSelectedItem(string text = null)
        {
            TLine item = this.SelectedItem;
            if (item == null)
            {
                return;
            }
            if (this.IsActive)
            {
                return;
            }
            this.ks73(item, text);
        }

        /// <summary>
        /// RemoveItem and InsertItem are virtual, and every move below goes through them, so an
        /// override sees each reorder as a removal followed by an insertion.
        /// </summary>
        public virtual void RemoveItem(GnV.JnP item)
        {
            this.InternalListBox.tsWL(item);
        }

        public virtual void InsertItem(int dropInsertionIndex, TLine item)
        {
            this.InternalListBox.qsWY(dropInsertionIndex, item);
        }

        public void AddItem(TLine item)
        {
            this.InternalListBox.DsWX(item);
        }

        public void AddItems(IEnumerable<TLine> items)
        {
            // One update scope on the list box covers the whole batch; a null sequence throws when
            // the foreach starts.
            using (this.InternalListBox.BeginUpdateScope(true))
            {
                foreach (TLine item in items)
                {
                    this.AddItem(item);
                }
            }
        }

        public void AddItems(params TLine[] items)
        {
            this.AddItems((IEnumerable<TLine>)items);
        }

        public int IndexOf(GnV.JnP item)
        {
            return this.InternalListBox.gsBT(item);
        }

        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            // Command state is recomputed before SelectionChanged handlers run, so they read
            // up-to-date Can... values.
            this.UpdateMoveState();
            this.selectionChangedHandlers.Raise(this, e);
        }

        protected internal void OnContentsChanged(EventArgs e)
        {
            this.contentsChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Moves every selected item to a drop position and keeps them as one block in their
        /// original order. Returns at once if IsEmpty reports the list box empty.
        /// </summary>
        protected virtual void MoveSelectedItemsTo(int targetIndex)
        {
            if (Wgh.zgc.IsEmpty((object)this.InternalListBox))
            {
                return;
            }
            using (this.BeginUpdateScope(true))
            {
                List<int> indices = Wgh.zgc.OTqo<int>(this.InternalListBox.Msum);
                indices.Reverse();
                // The target is shifted down by the number of selected indices below it, because
                // those items leave the list first. Example: seven items, selection [1,3], target
                // 5 gives 5 - 2 = 3.
                int index2 = targetIndex - Wgh.zgc.Count<int>((IEnumerable<int>)indices, index => index < targetIndex);
                // Items are looked up before any removal, since removing shifts the indices of
                // everything after it.
                List<TLine> movedItems = Wgh.zgc.ITqD<TLine>(Wgh.zgc.Select<int, TLine>((IEnumerable<int>)indices, i => this.InternalListBox.ysBt(i)));
                foreach (TLine i in movedItems)
                {
                    this.RemoveItem(i);
                }
                foreach (TLine i in movedItems)
                {
                    // Each item goes in at the same index, in reversed order, which restores the
                    // original order. Continuing the example: removing 1 and 3 leaves [0,2,4,5,6];
                    // inserting 3 then 1 at index 3 gives [0,2,4,1,3,5,6], so both land just
                    // before item 5.
                    this.InsertItem(index2, i);
                }
                // Reselects the block from index2 through index2 plus the selection count minus
                // one, 3 to 4 in the example.
                this.InternalListBox.gsWD(index2, index2 + this.SelectedIndices.Count - 1);
                this.OnContentsChanged(EventArgs.Empty);
            }
        }

        protected void SetSelectionRange(int startIndex, int endIndex)
        {
            this.InternalListBox.gsWD(startIndex, endIndex);
        }

        protected virtual void MoveSelectedItem(int move)
        {
            // Moves a single selection by move steps; with no selection there is nothing to do.
            if (this.SelectedIndex < 0)
            {
                return;
            }
            using (this.BeginUpdateScope(true))
            {
                int index2 = this.SelectedIndex + move;
                // Out-of-range targets end the move without change; for example index 0 with move
                // -1 gives -1. The using block still closes the update scope on that return.
                if (index2 < 0 || index2 >= this.GetItemCount())
                {
                    return;
                }
                TLine item = this.SelectedItem;
                this.RemoveItem(item);
                this.InsertItem(index2, item);
                this.SelectedIndex = index2;
            }
        }

        public void MoveUp()
        {
            // Without MultiSelect (psuu) only the single selection moves, through
            // MoveSelectedItem.
            if (!this.InternalListBox.psuu)
            {
                this.MoveSelectedItem(-1);
                return;
            }
            using (this.BeginUpdateScope(true))
            {
                int first = this.InternalListBox.YsJq();
                List<int> indices = Wgh.zgc.OTqo<int>(this.InternalListBox.Msum);
                // The lambda compares each index with a counter that starts at YsJq() and
                // increases by one per evaluation.
                ICollection<int> firstSplit = Wgh.zgc.pTqe<int>(indices, val => val == first++);
                // Indices are walked in list order, so with [2,3] item 2 moves to 1 first and then
                // item 3 moves to 2, keeping the block together; each new index is collected for
                // RsWb to select.
                foreach (int i in indices)
                {
                    TLine item = this.InternalListBox.ysBt(i);
                    this.RemoveItem(item);
                    this.InsertItem(i - 1, item);
                    firstSplit.Add(i - 1);
                }
                this.InternalListBox.RsWb(firstSplit);
                this.OnContentsChanged(EventArgs.Empty);
            }
        }

        public void MoveDown()
        {
            if (!this.InternalListBox.psuu)
            {
                this.MoveSelectedItem(1);
                return;
            }
            using (this.BeginUpdateScope(true))
            {
                int last = this.InternalListBox.gsJx();
                List<int> indices = Wgh.zgc.OTqo<int>(this.InternalListBox.Msum);
                // Walking from the highest index down matters here: with [2,3], item 3 moves to 4
                // before item 2 moves to 3. Walking upward would first swap item 2 with the
                // still-selected item 3.
                indices.Reverse();
                ICollection<int> firstSplit = Wgh.zgc.pTqe<int>(indices, val => val == last--);
                foreach (int i in indices)
                {
                    TLine item = this.InternalListBox.ysBt(i);
                    this.RemoveItem(item);
                    this.InsertItem(i + 1, item);
                    firstSplit.Add(i + 1);
                }
                this.InternalListBox.RsWb(firstSplit);
                this.OnContentsChanged(EventArgs.Empty);
            }
        }

        private void UpdateMoveState()
        {
            // An empty selection turns off every command.
            if (Wgh.zgc.IsEmpty((object)this.InternalListBox.Msum))
            {
                this.CanEdit = false;
                this.CanDuplicate = false;
                this.CanRemove = false;
                this.CanMoveDown = false;
                this.CanMoveUp = false;
                return;
            }
            int first = this.InternalListBox.YsJq();
            List<int> indices = Wgh.zgc.OTqo<int>(this.InternalListBox.Msum);
            // The lambda compares each selected index with a counter that starts at YsJq() and
            // steps by one; with start 0, [0,1] matches at every step, while [0,2] differs at 2.
            // CanMoveDown applies the same comparison backwards from gsJx() over the reversed
            // list.
            this.CanMoveUp = Wgh.zgc.WTqi<int>(indices, i => i != first++);
            int last = this.InternalListBox.gsJx();
            indices.Reverse();
            this.CanMoveDown = Wgh.zgc.WTqi<int>(indices, i => i != last--);
            // Removal stays allowed while enough items would remain. Example: five items, two
            // selected, minimum 3 gives 5 - 2 = 3 >= 3, so removal is allowed; with three selected
            // it is not.
            this.CanRemove = this.GetItemCount() - this.InternalListBox.Msum.Count >= this.MinimumItemCount;
            // Editing and duplicating need exactly one selected item.
            bool singleSelection = this.InternalListBox.Msum.Count == 1;
            this.CanEdit = singleSelection;
            this.CanDuplicate = singleSelection;
        }

        private void OnCanMoveUpChanged(EventArgs e)
        {
            this.canMoveUpChangedHandlers.Raise(this, e);
        }

        private void OnCanMoveDownChanged(EventArgs e)
        {
            this.canMoveDownChangedHandlers.Raise(this, e);
        }

        private void OnCanRemoveChanged(EventArgs e)
        {
            this.canRemoveChangedHandlers.Raise(this, e);
        }

        private void OnCanEditChanged(EventArgs e)
        {
            this.canEditChangedHandlers.Raise(this, e);
        }

        private void OnCanDuplicateChanged(EventArgs e)
        {
            this.canDuplicateChangedHandlers.Raise(this, e);
        }

        protected override I2Z.b24 GetDragData()
        {
            // When ms71() holds, the drag carries only a marker entry under a fixed key with an
            // empty object as its value; the items are not in the data, because a drop moves the
            // current selection.
            if (this.ms71())
            {
                I2Z.b24 data = new I2Z.b24(false);
                data.gvR4(wxDc.FxDB.bJku(393498), new object());
                return data;
            }
            return base.GetDragData();
        }

        protected internal override void NCRP(pvQ.DragDropEventArgs e)
        {
            // Dragging starts only when Qs7I() holds and the data has the same marker key written
            // by GetDragData; any other drag leaves IsDragging false, so VCRD answers it with
            // DropEffect None.
            if (this.Qs7I() && e.Data.BvRB(wxDc.FxDB.bJku(393498)) != null)
            {
                this.IsDragging = true;
                e.DropEffect = AxDragDropEffects.Move;
                e.ShowIndicator = true;
            }
            base.NCRP(e);
        }

        protected internal override void mCR4(pvQ.DragDropEventArgs e)
        {
            // Clearing IsDragging also resets DropIndex to -1, which removes the insertion line.
            this.IsDragging = false;
            base.mCR4(e);
        }

        protected internal override void VCRD(pvQ.DragDropEventArgs e)
        {
            if (this.IsDragging)
            {
                e.ShowIndicator = true;
                e.DropEffect = AxDragDropEffects.Move;
                // The pointer is offset by Isg3() before hit-testing the list box.
                global::Geometry.Vector2D location = e.Location + this.Isg3();
                global::Quaratia.ObjectListboxItem<TLine> row = fnN.xn3.hsFK(this.InternalListBox, location) as global::Quaratia.ObjectListboxItem<TLine>;
                if (row != null)
                {
                    // A point below the row's midpoint drops after the row, otherwise before it.
                    // Example: row at Y 40 with Height 20 has midpoint 50, so a pointer at Y 55
                    // gives the row's index + 1.
                    this.DropIndex = location.Y > row.Y + row.Height / 2d
                        ? this.InternalListBox.gsBT(row) + 1
                        : this.InternalListBox.gsBT(row);
                    this.XsgM(row);
                }
                else
                {
                    // With no row under the pointer, the drop index becomes the count of what
                    // rs7e() returns.
                    this.DropIndex = Wgh.zgc.Count((object)this.InternalListBox.rs7e());
                }
            }
            else
            {
                e.DropEffect = AxDragDropEffects.None;
            }
            base.VCRD(e);
        }

        protected internal override void yCRA(pvQ.DragDropEventArgs e)
        {
            if (this.IsDragging)
            {
                // DropIndex is read first because setting IsDragging to false resets it to -1.
                int targetIndex = this.DropIndex;
                this.IsDragging = false;
                // -1 means no drop position was set during the drag, so nothing moves.
                if (targetIndex >= 0)
                {
                    this.MoveSelectedItemsTo(targetIndex);
                }
                e.ShowIndicator = true;
            }
            base.yCRA(e);
        }

        public override void OnPaint(rvy.pvb e)
        {
            if (this.ShowBorder)
            {
                // The frame is drawn with tCym over the client rectangle in the theme's
                // PrimaryBackgroundColor, before the base painting.
                Ix7j.jx7C graphics = e.uvkq();
                nxAg.NxAU color = norratra.HtN.avcn().PrimaryBackgroundColor;
                graphics.tCym(color.Pm7S(), this.ClientRectangle);
            }
            base.OnPaint(e);
        }

        #region IEnumerable<TLine> Members

        /// <summary>
        /// Yields lazily from InternalListBox.Items, so the sequence reflects the items at the time
        /// of enumeration.
        /// </summary>
        public IEnumerator<TLine> GetEnumerator()
        {
            foreach (TLine item in this.InternalListBox.Items)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
