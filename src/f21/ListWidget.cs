/*
 * Wraps a W20.X2m<T> item list in a bordered widget, forwarding most properties, item operations
 * and events to it, and adds reordering, inline text editing and derived selection state. Each
 * selection change from ListData runs UpdateSelectionState, which recomputes five flags whose
 * setters raise their own change events only when a value really changes. Reordering is done by
 * removing items and inserting them again, either from the move methods or from a drag sequence.
 * In that sequence, entering sets IsDragOver, moving over the list updates DropIndex, and dropping
 * reads DropIndex before moving the selection there. A static timer and a static widget reference
 * carry a delayed slow-click edit, so only one instance at a time can have one pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;

namespace f21
{
    public class ListWidget<T> : kWb.uWV, IEnumerable<T> where T : Qw3.kwG
    {
        /// <summary>
        /// The inner list that holds the items, selection and panes. It is built and configured
        /// once in the constructor, and nearly every member here delegates to it.
        /// </summary>
        public readonly W20.X2m<T> ListData;

        bool showBorder = true;
        bool allowReorder;
        Qw3.kwG clickedItem;
        /// <summary>
        /// Shared by all instances. slowClickWidget records which instance started it, so the
        /// elapsed handler knows whose clickedItem to edit.
        /// </summary>
        static private readonly I2H.M2U slowClickTimer;
        static ListWidget<T> slowClickWidget;

        readonly EventHelpers.WeakEvent selectionChangedEventHandlers = new EventHelpers.WeakEvent();
        readonly EventHelpers.WeakEvent itemsMovedEventHandlers = new EventHelpers.WeakEvent();
        int minimumItemCount;
        readonly EventHelpers.WeakEvent canMoveUpChangedEventHandlers = new EventHelpers.WeakEvent();
        bool canMoveUp;
        readonly EventHelpers.WeakEvent canMoveDownChangedEventHandlers = new EventHelpers.WeakEvent();
        bool canMoveDown;
        readonly EventHelpers.WeakEvent canRemoveSelectionChangedEventHandlers = new EventHelpers.WeakEvent();
        bool canRemoveSelection;
        readonly EventHelpers.WeakEvent hasSingleSelectionChangedEventHandlers = new EventHelpers.WeakEvent();
        bool hasSingleSelection;
        readonly EventHelpers.WeakEvent canEditSelectionChangedEventHandlers = new EventHelpers.WeakEvent();
        bool canEditSelection;
        bool isDragOver;
        /// <summary>
        /// Insertion slot for a drag in progress, or -1 when there is none. A value n means the gap
        /// between pane n-1 and pane n.
        /// </summary>
        int dropIndex;

        public iw7.tw5 Host => ListData.Host;

        public ListWidget(string selector = null) : base(selector, true, false, (s2d.o23)null)
        {
            // The list is configured fully, including ItemPadding 7, 5, 2, 5 and commit on double
            // click, before it is assigned to ListData and set as Content. The event handlers are
            // attached only after that, so they see a list that is fully set up.
            UY3z(true);
            AllowReorder = true;

            var listData = new W20.X2m<T>(false);
            listData.ClearSelectionOnMouseLeave = true;
            listData.yFVP(true);
            listData.ItemPadding = new NrVy.prKz(7d, 5d, 2d, 5d);
            listData.CommitOnDoubleClick = true;
            ListData = listData;

            Content = listData;
            ListData.SelectionChanged += new EventHandler(ListData_SelectionChanged);
            ListData.ItemAdded += new EventHandler<C5a.j5B<y2p.X2s<T>>>(ListData_ItemViewAdded);
            ListData.ItemRemoved += new EventHandler<C5a.j5B<y2p.X2s<T>>>(ListData_ItemViewRemoved);
            ShowBorder = true;
        }

        /// <summary>
        /// Detaches the paint handler from a pane as it leaves the list, mirroring
        /// ListData_ItemViewAdded so removed panes stop drawing drop markers.
        /// </summary>
        private void ListData_ItemViewRemoved(object sender, C5a.j5B<y2p.X2s<T>> e)
        {
            e.Value.QYhZ(new EventHandler<N7s.v7P>(ItemView_Paint));
        }

        /// <summary>
        /// Attaches ItemView_Paint to every pane the list adds, which lets each pane draw its own
        /// part of the drop marker.
        /// </summary>
        private void ListData_ItemViewAdded(object sender, C5a.j5B<y2p.X2s<T>> e)
        {
            e.Value.SYhT(new EventHandler<N7s.v7P>(ItemView_Paint));
        }

        /// <summary>
        /// Draws the drop marker only during a drag. The pane at DropIndex gets a line at its top
        /// (y 0), and the pane just before it gets one at y equal to this widget's Height, so both
        /// sides of the gap are marked. For example, with DropIndex 3, pane 3 draws at its top and
        /// pane 2 at the bottom offset. The x offset is 4 and the length is this widget's Width.
        /// </summary>
        private void ItemView_Paint(object sender, N7s.v7P e)
        {
            if (!IsDragOver)
            {
                return;
            }

            int index = ListData.IndexOfPane((y2p.X2s<T>)sender);
            int currentDropIndex = DropIndex;
            if (index == currentDropIndex)
            {
                hOX.TOf.vqMO(e.OqSN(), new irxv.srxh(4d, 0d), Width, true);
            }
            if (index == currentDropIndex - 1)
            {
                hOX.TOf.vqMO(e.OqSN(), new irxv.srxh(4d, Height), Width, true);
            }
        }

        public bool ShowBorder
        {
            get { return showBorder; }
            set
            {
                // The field is stored before iYQg is called, so the getter and OnPaint see the new
                // value right away.
                showBorder = value;
                iYQg(value ? BorderStyle.FixedSingle : BorderStyle.None);
            }
        }

        public int SelectedIndex
        {
            get { return ListData.SelectedIndex; }
            set { ListData.SelectedIndex = value; }
        }

        public BGc.IGt<int> SelectedIndices => ListData.selectedIndices;

        public T SelectedItem
        {
            get { return ListData.SelectedItem; }
            set { ListData.SelectedItem = value; }
        }

        public IEnumerable<T> SelectedItems => ListData.SelectedItems;

        public NrVy.prKz Padding
        {
            get { return ListData.ItemPadding; }
            set { ListData.ItemPadding = value; }
        }

        public NrVy.prKz? ItemMargin
        {
            get { return ListData.SeparatorPadding; }
            set { ListData.SeparatorPadding = value; }
        }

        public IEnumerable<T> Items
        {
            get { return ListData.Items; }
            set { ListData.Items = value; }
        }

        public int GetItemCount()
        {
            return ListData.GetItemCount();
        }

        /// <summary>
        /// Passes both flags unchanged to ListData.EnsureSelection and does nothing else.
        /// </summary>
        public void SelectNone(bool keepActive = false, bool preserveMultiSelection = false)
        {
            ListData.EnsureSelection(keepActive, preserveMultiSelection);
        }

        /// <summary>
        /// ClearItems is bracketed by BeginUpdate and EndUpdate, so this widget and ListData each
        /// get a matching QYUJ(true) and EndUpdate pair.
        /// </summary>
        public void Clear()
        {
            BeginUpdate();
            ListData.ClearItems();
            EndUpdate();
        }

        public bool Vertical
        {
            get { return ListData.Vertical; }
            set { ListData.Vertical = value; }
        }

        public double ItemYPosition
        {
            get { return ListData.YYx0(); }
            set { ListData.NYxC(value); }
        }

        /// <summary>
        /// Calls QYUJ(true) on this widget first and then on ListData. EndUpdate ends them in the
        /// same order, so every BeginUpdate call needs one EndUpdate call.
        /// </summary>
        public void BeginUpdate()
        {
            QYUJ(true);
            ListData.QYUJ(true);
        }

        public void EndUpdate()
        {
            base.EndUpdate();
            ListData.EndUpdate();
        }

        /// <summary>
        /// Returns true when this widget reports IsUpdating, and otherwise returns ListData's
        /// IsUpdating result.
        /// </summary>
        public bool IsFocusWithin
        {
            get
            {
                if (IsUpdating())
                {
                    return true;
                }
                return ListData.IsUpdating();
            }
        }

        public bool IsMain
        {
            get { return ListData.Checkboxes; }
            set { ListData.Checkboxes = value; }
        }

        public bool IsTextEditable
        {
            get { return ListData.HotTracking; }
            set { ListData.HotTracking = value; }
        }

        public bool AllowHorizontalScrolling
        {
            get { return ListData.selectionEnabled; }
            set { ListData.selectionEnabled = value; }
        }

        public bool ShowSelection
        {
            get { return ListData.IsCanvasDropTarget; }
            set { ListData.IsCanvasDropTarget = value; }
        }

        /// <summary>
        /// The getter yields each item's Text lazily, in Items order.
        /// </summary>
        public IEnumerable<string> ItemTexts
        {
            get
            {
                foreach (T item in Items)
                {
                    yield return item.Text;
                }
            }
            set
            {
                // Clears the list inside a cYUy(true) scope. A null value then leaves the list
                // empty.
                using (cYUy(true))
                {
                    Clear();
                    if (value == null)
                    {
                        return;
                    }

                    var font = hOX.TOf.Current.uqHr();
                    double width = Width;
                    // Measures a fixed reference string in the current font with a 10000 width
                    // limit. Only its Height is used, so every label gets the same row height
                    // whatever its own text is.
                    var measured = Qw3.kwG.cYUn(fraD.xraI.qESJ(33154), font, 10000d, true);
                    // Every label is as wide as the widget at the time of the set. Later width
                    // changes do not resize labels that already exist.
                    var size = new xrnm.wrnp(width, measured.Height);
                    foreach (string text in value)
                    {
                        var label = new eCr.MCy(text, font, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, false);
                        label.Size = size;
                        label.Trimming = AxStringTrimming.EllipsisCharacter;
                        // The cast goes through object, so it throws InvalidCastException when T
                        // is not a type that eCr.MCy can be converted to.
                        AddItem((T)(object)label);
                    }
                }
            }
        }

        public bool IsEditable
        {
            get { return ListData.CommitOnDoubleClick; }
            set { ListData.CommitOnDoubleClick = value; }
        }

        public bool AllowReorder
        {
            get { return allowReorder; }
            set { allowReorder = value; }
        }

        /// <summary>
        /// Runs when the shared timer fires. It opens an edit on the item recorded by the widget
        /// that started the timer, using the item's AYfM property as the starting text, and then
        /// clears the static reference.
        /// </summary>
        private static void SlowClickTimer_Elapsed(object sender, EventArgs e)
        {
            Qw3.kwG item = slowClickWidget.clickedItem;
            slowClickWidget.JFSh(item, Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(item, Qw3.kwG.AYfM));
            slowClickWidget = null;
        }

        /// <summary>
        /// Points the shared timer at this instance and this item before starting it. A second
        /// call, from any instance, replaces both, so only the latest click is acted on.
        /// </summary>
        internal void StartSlowClick(Qw3.kwG item)
        {
            slowClickWidget = this;
            clickedItem = item;
            slowClickTimer.Start();
        }

        /// <summary>
        /// Stops the shared timer and drops the static widget reference, so a click that was
        /// waiting produces no edit.
        /// </summary>
        internal void CancelSlowClick()
        {
            slowClickTimer.Stop();
            slowClickWidget = null;
        }

        /// <summary>
        /// Forwards the edit to the parent when xYQN() returns an rCi.QCX. Only when there is no
        /// such parent does the base implementation handle it here.
        /// </summary>
        public override void JFSh(Qw3.kwG item, string text)
        {
            var parent = xYQN() as rCi.QCX;
            if (parent != null)
            {
                parent.JFSh(item, text);
                return;
            }
            base.JFSh(item, text);
        }

        /// <summary>
        /// ListData handles the key before base.YFvo does, so list navigation reacts first.
        /// </summary>
        protected internal override void YFvo(P7V.y7K keyEvent)
        {
            ListData.HandleKeyDown(keyEvent);
            base.YFvo(keyEvent);
        }

        protected override void bFEo(object sender, P7V.y7K keyEvent)
        {
            HandleEditorKeyDown((k2w.T2W)sender, keyEvent);
        }

        /// <summary>
        /// Returns at once when the flag read by sqFt() is already set. Up and Down move focus back
        /// to the widget and are passed to ListData for navigation. Escape puts the item's stored
        /// AYfM text back into the editor. Enter and Escape then set the flag through CqFz, and
        /// whenever the flag ends up set, focus returns to the widget.
        /// </summary>
        internal void HandleEditorKeyDown(k2w.T2W editor, P7V.y7K keyEvent)
        {
            if (keyEvent.sqFt())
            {
                return;
            }

            AxKeys key = keyEvent.sqFb();
            if (key == AxKeys.Up || key == AxKeys.Down)
            {
                Focus();
                ListData.HandleKeyDown(keyEvent);
                keyEvent.CqFz(true);
            }

            if (keyEvent.sqFb() == AxKeys.Escape)
            {
                ((v2g.k2S)(b2b.T2V)(object)editor.qYul()).Text = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(editor.xYQN(), Qw3.kwG.AYfM);
            }

            // Keeps the flag if it is already set, and otherwise sets it only for Enter or Escape.
            // Other keys stay unhandled for the editor.
            keyEvent.CqFz(keyEvent.sqFt() || keyEvent.sqFb() == AxKeys.Enter || keyEvent.sqFb() == AxKeys.Escape);

            if (keyEvent.sqFt())
            {
                Focus();
            }
        }

        /// <summary>
        /// Does nothing when there is no selected item or HFdY() returns true. Otherwise it calls
        /// DYUD with the selected item and the optional text.
        /// </summary>
        public void EditSelectedItem(string text = null)
        {
            T item = SelectedItem;
            if (item == null)
            {
                return;
            }
            if (HFdY())
            {
                return;
            }
            DYUD(item, text);
        }

        public bool AllowMultiSelect
        {
            get { return ListData.AllowMultipleSelection; }
            set { ListData.AllowMultipleSelection = value; }
        }

        public virtual void RemoveItem(Qw3.kwG item)
        {
            ListData.RemoveItem(item);
        }

        public virtual void InsertItem(int index, T item)
        {
            ListData.InsertItem(index, item);
        }

        public void AddItem(T item)
        {
            ListData.AddItem(item);
        }

        /// <summary>
        /// Appends each item through AddItem at the end of the list, inside a ListData.cYUy(true)
        /// scope so the batch is applied as a group.
        /// </summary>
        public void InsertItemRange(IEnumerable<T> items)
        {
            using (ListData.cYUy(true))
            {
                foreach (var item in items)
                {
                    AddItem(item);
                }
            }
        }

        public void AddRange(params T[] items)
        {
            InsertItemRange(items);
        }

        public int IndexOf(Qw3.kwG item)
        {
            return ListData.IndexOfPane(item);
        }

        public double ContentHeight => ListData.Height;

        public event EventHandler SelectionChanged
        {
            add { selectionChangedEventHandlers.Add(value, true); }
            remove { selectionChangedEventHandlers.Remove(value); }
        }

        /// <summary>
        /// Selection flags are recomputed before subscribers are raised, so handlers read values
        /// that are already up to date.
        /// </summary>
        private void ListData_SelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionState();
            selectionChangedEventHandlers.Raise(this, e);
        }

        public event EventHandler<K7T.C7v> ItemClick
        {
            add { ListData.ItemMouseDown += value; }
            remove { ListData.ItemMouseDown -= value; }
        }

        public event EventHandler ItemsMoved
        {
            add { itemsMovedEventHandlers.Add(value, true); }
            remove { itemsMovedEventHandlers.Remove(value); }
        }

        protected internal void OnItemsMoved(EventArgs e)
        {
            itemsMovedEventHandlers.Raise(this, e);
        }

        public event EventHandler<M52.L5O<T>> ItemChanged
        {
            add { ListData.SelectionCommitted += value; }
            remove { ListData.SelectionCommitted -= value; }
        }

        /// <summary>
        /// Removes the selected items and inserts them again starting at the gap targetIndex. The
        /// target is lowered by the number of selected indices before it, because removing those
        /// items shifts the gap. For example, with indices 1 and 2 selected and targetIndex 5,
        /// newTargetIndex is 5 - 2 = 3. Items are taken in reversed index order and each is
        /// inserted at 3. When the indices are ascending, this puts them back in their original
        /// order at positions 3 and 4.
        /// </summary>
        protected virtual void MoveSelectedItemsTo(int targetIndex)
        {
            if (FHt.jHD.IsEmpty(ListData))
            {
                return;
            }

            using (cYUy(true))
            {
                List<int> indices = FHt.jHD.N2eA<int>(ListData.selectedIndices);
                indices.Reverse();
                int newTargetIndex = targetIndex - FHt.jHD.Count<int>(indices, index => index < targetIndex);

                List<T> items = FHt.jHD.c2ed<T>(FHt.jHD.Select<int, T>(indices, i => ListData.GetItem(i)));
                foreach (T item in items)
                {
                    RemoveItem(item);
                }

                foreach (T item in items)
                {
                    InsertItem(newTargetIndex, item);
                }

                // Selects from newTargetIndex through newTargetIndex + SelectedIndices.Count - 1,
                // which is the block where the moved items now sit.
                ListData.SelectRange(newTargetIndex, newTargetIndex + SelectedIndices.Count - 1);
                OnItemsMoved(EventArgs.Empty);
            }
        }

        protected void SelectItemRange(int first, int last)
        {
            ListData.SelectRange(first, last);
        }

        /// <summary>
        /// Moves the single selected item by offset with remove and insert, then selects it at its
        /// new place. It does nothing when there is no selection or the target falls outside the
        /// list. For example, with 3 items, index 2 and offset +1 give 3, which is out of range, so
        /// nothing changes.
        /// </summary>
        protected virtual void MoveSelectedItem(int offset)
        {
            if (SelectedIndex < 0)
            {
                return;
            }

            using (cYUy(true))
            {
                var to = SelectedIndex + offset;
                if (to >= 0 && to < GetItemCount())
                {
                    T item = SelectedItem;
                    RemoveItem(item);
                    InsertItem(to, item);
                    SelectedIndex = to;
                }
            }
        }

        /// <summary>
        /// Without multi-select, this falls back to a one-step MoveSelectedItem. Otherwise
        /// newIndices starts from b2eo with a predicate that compares each index with FirstIndex,
        /// FirstIndex+1 and so on, matching a selected run at the top of the list. Each index the
        /// loop then visits is moved one place earlier, and its new index is added to newIndices
        /// before the selection is set.
        /// </summary>
        public void MoveSelectedItemsUp()
        {
            if (!AllowMultiSelect)
            {
                MoveSelectedItem(-1);
                return;
            }

            using (cYUy(true))
            {
                int first = ListData.FirstIndex;
                List<int> indices = FHt.jHD.N2eA<int>(ListData.selectedIndices);
                ICollection<int> newIndices = FHt.jHD.b2eo<int>(indices, val => val == first++);
                foreach (int index in indices)
                {
                    T item = ListData.GetItem(index);
                    RemoveItem(item);
                    InsertItem(index - 1, item);
                    newIndices.Add(index - 1);
                }
                ListData.SetSelection(newIndices);
                OnItemsMoved(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Mirrors MoveSelectedItemsUp. The indices are reversed and compared downward from
        /// LastIndex, and each visited item moves one place later. Going from the end keeps the
        /// indices still to be visited valid.
        /// </summary>
        public void MoveSelectedItemsDown()
        {
            if (!AllowMultiSelect)
            {
                MoveSelectedItem(1);
                return;
            }

            using (cYUy(true))
            {
                int last = ListData.LastIndex;
                List<int> indices = FHt.jHD.N2eA<int>(ListData.selectedIndices);
                indices.Reverse();
                ICollection<int> newIndices = FHt.jHD.b2eo<int>(indices, val => val == last--);
                foreach (int index in indices)
                {
                    T item = ListData.GetItem(index);
                    RemoveItem(item);
                    InsertItem(index + 1, item);
                    newIndices.Add(index + 1);
                }
                ListData.SetSelection(newIndices);
                OnItemsMoved(EventArgs.Empty);
            }
        }

        /// <summary>
        /// With no selection, all five flags become false. Otherwise CanMoveUp and CanMoveDown use
        /// predicates that check whether the selected indices break away from a run starting at
        /// FirstIndex, or ending at LastIndex after reversing. The other flags come from counts.
        /// </summary>
        private void UpdateSelectionState()
        {
            if (FHt.jHD.IsEmpty(ListData.selectedIndices))
            {
                HasSingleSelection = false;
                CanEditSelection = false;
                CanRemoveSelection = false;
                CanMoveDown = false;
                CanMoveUp = false;
                return;
            }

            int first = ListData.FirstIndex;
            List<int> indices = FHt.jHD.N2eA<int>(ListData.selectedIndices);
            CanMoveUp = FHt.jHD.b2eI<int>(indices, i => i != first++);
            int last = ListData.LastIndex;
            indices.Reverse();
            CanMoveDown = FHt.jHD.b2eI<int>(indices, i => i != last--);
            // Removal is allowed while the remaining count stays at least MinimumItemCount. For
            // example, with 5 items and 2 selected against a minimum of 3, 3 >= 3 is true. With 3
            // items selected, 2 < 3 is false.
            CanRemoveSelection = GetItemCount() - ListData.selectedIndices.Count >= MinimumItemCount;
            bool single = ListData.selectedIndices.Count == 1;
            HasSingleSelection = single;
            CanEditSelection = single;
        }

        public int MinimumItemCount
        {
            get { return minimumItemCount; }
            set { minimumItemCount = value; }
        }

        public event EventHandler CanMoveUpChanged
        {
            add { canMoveUpChangedEventHandlers.Add(value, true); }
            remove { canMoveUpChangedEventHandlers.Remove(value); }
        }

        private void OnCanMoveUpChanged(EventArgs e)
        {
            canMoveUpChangedEventHandlers.Raise(this, e);
        }

        /// <summary>
        /// This setter and the four like it raise their change event only when the value really
        /// changes. UpdateSelectionState can therefore assign all of them every time without firing
        /// repeat events.
        /// </summary>
        public bool CanMoveUp
        {
            get { return canMoveUp; }
            internal set
            {
                if (canMoveUp != value)
                {
                    canMoveUp = value;
                    OnCanMoveUpChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler CanMoveDownChanged
        {
            add { canMoveDownChangedEventHandlers.Add(value, true); }
            remove { canMoveDownChangedEventHandlers.Remove(value); }
        }

        private void OnCanMoveDownChanged(EventArgs e)
        {
            canMoveDownChangedEventHandlers.Raise(this, e);
        }

        public bool CanMoveDown
        {
            get { return canMoveDown; }
            internal set
            {
                if (canMoveDown != value)
                {
                    canMoveDown = value;
                    OnCanMoveDownChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler CanRemoveSelectionChanged
        {
            add { canRemoveSelectionChangedEventHandlers.Add(value, true); }
            remove { canRemoveSelectionChangedEventHandlers.Remove(value); }
        }

        private void OnCanRemoveSelectionChanged(EventArgs e)
        {
            canRemoveSelectionChangedEventHandlers.Raise(this, e);
        }

        public bool CanRemoveSelection
        {
            get { return canRemoveSelection; }
            internal set
            {
                if (canRemoveSelection != value)
                {
                    canRemoveSelection = value;
                    OnCanRemoveSelectionChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler HasSingleSelectionChanged
        {
            add { hasSingleSelectionChangedEventHandlers.Add(value, true); }
            remove { hasSingleSelectionChangedEventHandlers.Remove(value); }
        }

        private void OnHasSingleSelectionChanged(EventArgs e)
        {
            hasSingleSelectionChangedEventHandlers.Raise(this, e);
        }

        public bool HasSingleSelection
        {
            get { return hasSingleSelection; }
            internal set
            {
                if (hasSingleSelection != value)
                {
                    hasSingleSelection = value;
                    OnHasSingleSelectionChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler CanEditSelectionChanged
        {
            add { canEditSelectionChangedEventHandlers.Add(value, true); }
            remove { canEditSelectionChangedEventHandlers.Remove(value); }
        }

        private void OnCanEditSelectionChanged(EventArgs e)
        {
            canEditSelectionChangedEventHandlers.Raise(this, e);
        }

        public bool CanEditSelection
        {
            get { return canEditSelection; }
            internal set
            {
                if (canEditSelection != value)
                {
                    canEditSelection = value;
                    OnCanEditSelectionChanged(EventArgs.Empty);
                }
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (T item in ListData.Items)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal bool IsDragOver
        {
            get { return isDragOver; }
            // Sets DropIndex to -1 before the flag changes, so the panes of the old slot are
            // refreshed and no marker index is left over after entering or leaving a drag.
            set
            {
                if (isDragOver != value)
                {
                    DropIndex = -1;
                    isDragOver = value;
                }
            }
        }

        protected internal int DropIndex
        {
            get { return dropIndex; }
            // Ignores a value that is already set. Otherwise it passes the panes at the old slot
            // and the slot before it, then at the new slot and the slot before it, to
            // RemoveFromHost. A value of -1 skips that pair.
            set
            {
                if (dropIndex == value)
                {
                    return;
                }

                if (dropIndex != -1)
                {
                    Quaratia.Platform.Controls.ControlExtensions.RemoveFromHost(ListData.GetPane(dropIndex), false, false);
                    Quaratia.Platform.Controls.ControlExtensions.RemoveFromHost(ListData.GetPane(dropIndex - 1), false, false);
                }

                dropIndex = value;

                if (dropIndex != -1)
                {
                    Quaratia.Platform.Controls.ControlExtensions.RemoveFromHost(ListData.GetPane(dropIndex), false, false);
                    Quaratia.Platform.Controls.ControlExtensions.RemoveFromHost(ListData.GetPane(dropIndex - 1), false, false);
                }
            }
        }

        /// <summary>
        /// When sYUp() returns true, the drag data carries only a placeholder object under the
        /// qESJ(393420) key. That is the same key lFdi looks for, so only these drags start a
        /// reorder.
        /// </summary>
        protected override b5T.p5v DFdI()
        {
            if (!sYUp())
            {
                return base.DFdI();
            }

            var dragData = new b5T.p5v(false);
            dragData.mqu0(fraD.xraI.qESJ(393420), new object());
            return dragData;
        }

        /// <summary>
        /// Enters reorder mode only when the widget accepts input and the data carries the
        /// qESJ(393420) key. Other drags leave IsDragOver false and fall through to the base class.
        /// </summary>
        protected internal override void lFdi(G7N.I7e dragEvent)
        {
            if (AcceptsInput() && dragEvent.Data.OquX(fraD.xraI.qESJ(393420)) != null)
            {
                IsDragOver = true;
                dragEvent.UqFf(AxDragDropEffects.Move);
                dragEvent.aqFQ(true);
            }
            base.lFdi(dragEvent);
        }

        /// <summary>
        /// Leaving the widget clears IsDragOver, which also resets DropIndex to -1.
        /// </summary>
        protected internal override void gFdU(G7N.I7e dragEvent)
        {
            IsDragOver = false;
            base.gFdU(dragEvent);
        }

        /// <summary>
        /// A drag not in reorder mode gets effect None. Otherwise the pointer position, offset by
        /// uYFg(), picks the pane underneath. The lower half of a pane chooses the gap after it and
        /// the upper half the gap before it. For example, with a pane at Y 40 and height 20, a
        /// pointer Y of 55 is past the midpoint 50, so the slot is its index + 1. With no pane
        /// under the pointer, the slot is the count of ListData.FYQI().
        /// </summary>
        protected internal override void xFds(G7N.I7e dragEvent)
        {
            if (!IsDragOver)
            {
                dragEvent.UqFf(AxDragDropEffects.None);
                base.xFds(dragEvent);
                return;
            }

            dragEvent.aqFQ(true);
            dragEvent.UqFf(AxDragDropEffects.Move);
            irxv.srxh location = dragEvent.Location + uYFg();
            var itemView = Quaratia.Platform.Controls.ControlExtensions.ChildAt(ListData, location) as y2p.X2s<T>;
            if (itemView != null)
            {
                if (location.Y > itemView.Y + itemView.Height / 2d)
                {
                    DropIndex = ListData.IndexOfPane(itemView) + 1;
                }
                else
                {
                    DropIndex = ListData.IndexOfPane(itemView);
                }
                yY3a(itemView);
            }
            else
            {
                DropIndex = FHt.jHD.Count(ListData.FYQI());
            }
            base.xFds(dragEvent);
        }

        /// <summary>
        /// DropIndex is read before IsDragOver is cleared, because clearing it resets DropIndex to
        /// -1. A negative slot skips the move, but the event is still flagged through aqFQ(true).
        /// </summary>
        protected internal override void yFdj(G7N.I7e dragEvent)
        {
            if (IsDragOver)
            {
                int targetIndex = DropIndex;
                IsDragOver = false;
                if (targetIndex >= 0)
                {
                    MoveSelectedItemsTo(targetIndex);
                }
                dragEvent.aqFQ(true);
            }
            base.yFdj(dragEvent);
        }

        /// <summary>
        /// The border is drawn through FFQD with the theme's PrimaryBackgroundColor over CYQ8()
        /// before the base paint runs, and only while ShowBorder is true.
        /// </summary>
        public override void OnPaint(N7s.v7P pe)
        {
            if (ShowBorder)
            {
                pe.OqSN().FFQD(hOX.TOf.Uqam().PrimaryBackgroundColor.mnQn(), CYQ8());
            }
            base.OnPaint(pe);
        }
    }
}
