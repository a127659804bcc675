/*
 * Keeps a list of items, each wrapped in its own X2s pane, and manages which of them are selected
 * and how pointer and keyboard input changes that selection. The selection is stored as an ordered
 * list of indices in selectedIndices, whose first entry is SelectedIndex. Every selection change
 * follows the same order: ClearSelectionHighlight unmarks the old panes, selectedIndices is
 * changed, then OnSelectionChanged cancels any pending slow click, marks and scrolls to the new
 * panes through RefreshSelection, and raises SelectionChanged. InsertItem builds a pane, hooks its
 * events through OYnL and raises ItemAdded; RemoveItem unhooks through KYno, recomputes the widest
 * width and raises ItemRemoved. Filter and FindIndex match item text; HandleKeyDown turns
 * navigation, commit and cancel keys into selection moves or a SelectionCommitted event.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using B7o;
using BGc;
using C5a;
using EventHelpers;
using WeakEvents;
using eCr;
using f21;
using FHt;
using Quaratia.Platform.Controls;
using H29;
using hOX;
using hUM;
using K7T;
using kHp;
using kWb;
using LOj;
using lrbk;
using M52;
using N7s;
using NrVy;
using nWe;
using MathUtilities;
using P57;
using P7V;
using Qw3;
using rCi;
using rHg;
using sCQ;
using ShapeGeometry;
using wWE;
using XrKJ;
using y2p;
using yw0;
using Ywq;

namespace W20
{
    public partial class X2m<TItem> : gwm<X2s<TItem>> where TItem : kwG
    {
        /// <summary>
        /// Returns the result of wYQX only when it is a ListWidget, otherwise null, so every caller
        /// checks for null before using the host.
        /// </summary>
        private ListWidget<TItem> GetHost()
        {
            return this.wYQX() as ListWidget<TItem>;
        }

        /// <summary>
        /// Starts with selection enabled, no commit or cancel keys and a page of 5 items; every
        /// other flag keeps its default of false.
        /// </summary>
        public X2m(bool suppressScrollOnPointerSelect = false) : base(true, 0.0, true, (IEnumerable<X2s<TItem>>)null)
        {
            this.suppressScrollOnPointerSelect = suppressScrollOnPointerSelect;
            this.selectionEnabled = true;
            // Empty arrays, not null, so the key lookups in HandleKeyDown search an empty set
            // until a caller assigns real keys.
            this.CommitKeys = new AxKeys[0];
            this.CancelKeys = new AxKeys[0];
            this.pageSize = 5;
        }

        /// <summary>
        /// Clears the selection only when ClearSelectionOnMouseLeave and HotTracking are both on
        /// and vYQw returns false; in every other case the selection stays as it is.
        /// </summary>
        public override void zFvX(EventArgs a)
        {
            if (this.ClearSelectionOnMouseLeave && this.HotTracking && !this.vYQw())
            {
                this.ClearSelection();
            }
        }

        public prKz ItemPadding
        {
            get
            {
                return this.itemPadding;
            }
            set
            {
                this.itemPadding = value;
            }
        }

        public bool Margins
        {
            get
            {
                return this.margins;
            }
            set
            {
                this.margins = value;
                // Turning margins on sets 15 units left and right and keeps the current top and
                // bottom; turning them off replaces the whole padding with NoMarginPadding, so any
                // custom top and bottom are dropped as well.
                this.ItemPadding = this.margins ? new prKz(15.0, this.ItemPadding.Top, 15.0, this.ItemPadding.Bottom) : X2m<TItem>.NoMarginPadding;
            }
        }

        public bool Checkboxes
        {
            get
            {
                return this.checkboxes;
            }
            set
            {
                this.checkboxes = value;
            }
        }

        public bool WrapSelection
        {
            get
            {
                return this.wrapSelection;
            }
            set
            {
                this.wrapSelection = value;
            }
        }

        /// <summary>
        /// Read-only; it is fixed at 5 by the constructor and sets how far PageUp and PageDown
        /// jump.
        /// </summary>
        public int PageSize
        {
            get
            {
                return this.pageSize;
            }
        }

        public bool CommitOnDoubleClick
        {
            get
            {
                return this.commitOnDoubleClick;
            }
            set
            {
                this.commitOnDoubleClick = value;
            }
        }

        public bool IsCanvasDropTarget
        {
            get
            {
                return this.isCanvasDropTarget;
            }
            set
            {
                this.isCanvasDropTarget = value;
            }
        }

        public IEnumerable<AxKeys> CommitKeys
        {
            get
            {
                return this.commitKeys;
            }
            set
            {
                this.commitKeys = value;
            }
        }

        public IEnumerable<AxKeys> CancelKeys
        {
            get
            {
                return this.cancelKeys;
            }
            set
            {
                this.cancelKeys = value;
            }
        }

        public bool HotTracking
        {
            get
            {
                // Also requires yYLP, so this can read false even right after it was set to true.
                return this.hotTracking && this.yYLP();
            }
            set
            {
                this.hotTracking = value;
            }
        }

        public bool ClearSelectionOnMouseLeave
        {
            get
            {
                return this.clearSelectionOnMouseLeave;
            }
            set
            {
                this.clearSelectionOnMouseLeave = value;
            }
        }

        public bool ClearSelectionOnCommit
        {
            get
            {
                return this.clearSelectionOnCommit;
            }
            set
            {
                this.clearSelectionOnCommit = value;
            }
        }

        /// <summary>
        /// Shared by the mouse-down, double-click, pointer-event and mouse-up handlers;
        /// OnItemMouseUp starts a slow click only while this is false.
        /// </summary>
        private bool ClickHandled
        {
            get
            {
                return this.clickHandled;
            }
            set
            {
                this.clickHandled = value;
            }
        }

        public bool AllowMultipleSelection
        {
            get
            {
                return this.allowMultipleSelection;
            }
            set
            {
                this.allowMultipleSelection = value;
            }
        }

        /// <summary>
        /// Goes through the SelectedIndex setter, so it unmarks the old panes and raises
        /// SelectionChanged, unless the selection is already empty, in which case the setter
        /// returns early and nothing is raised.
        /// </summary>
        public void ClearSelection()
        {
            this.SelectedIndex = -1;
        }

        public event EventHandler SelectionChanged
        {
            add
            {
                // The WeakEvent is created on the first subscription; removing a handler before
                // anyone subscribed is a no-op.
                if (this.selectionChangedHandlers == null)
                {
                    this.selectionChangedHandlers = new WeakEvent();
                }
                this.selectionChangedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent ffw = this.selectionChangedHandlers;
                if (ffw == null)
                {
                    return;
                }
                ffw.Remove(value);
            }
        }

        /// <summary>
        /// Order matters: the host's pending slow click is cancelled and the new panes are marked
        /// before handlers run, so subscribers already see the updated highlight.
        /// </summary>
        private void OnSelectionChanged()
        {
            ListWidget<TItem> host = this.GetHost();
            if (host != null)
            {
                host.CancelSlowClick();
            }
            this.RefreshSelection();
            WeakEvent ffw = this.selectionChangedHandlers;
            if (ffw != null)
            {
                ffw.Raise(this, EventArgs.Empty);
            }
        }

        public TItem SelectedItem
        {
            get
            {
                // Returns an item only when SelectedIndex is within 0..count-1 and either
                // selectionEnabled or AllowMultipleSelection is on; for example, with 3 items and
                // SelectedIndex 3 it returns default.
                if (this.SelectedIndex >= 0 && this.SelectedIndex <= this.GetItemCount() - 1 && (this.selectionEnabled || this.AllowMultipleSelection))
                {
                    return this.GetItem(this.SelectedIndex);
                }
                return default(TItem);
            }
            set
            {
                // Compares by reference, so assigning the item that is already selected does
                // nothing and raises no event.
                if ((object)value == (object)this.SelectedItem)
                {
                    return;
                }
                // Searches Items linearly by reference; a null value, or one that is not in the
                // list, clears the selection instead.
                if (value != null)
                {
                    foreach (TItem item in this.Items)
                    {
                        if ((object)item == (object)value)
                        {
                            // The index is the position of the item's xYQN pane, not a count over
                            // Items.
                            this.SelectedIndex = this.RYUm(item.xYQN());
                            return;
                        }
                    }
                }
                this.ClearSelection();
            }
        }

        public IEnumerable<TItem> SelectedItems
        {
            get
            {
                // Maps each stored index through GetItem in stored order, so the first result
                // belongs to SelectedIndex, and then passes the sequence through jHD.O2EL.
                return jHD.O2EL<TItem>(jHD.Select<int, TItem>(this.selectedIndices, new VHP<int, TItem>(this.GetItem)));
            }
        }

        public IEnumerable<X2s<TItem>> SelectedPanes
        {
            get
            {
                return jHD.O2EL<X2s<TItem>>(jHD.Select<int, X2s<TItem>>(this.selectedIndices, new VHP<int, X2s<TItem>>(this.GetPane)));
            }
        }

        public X2s<TItem> SelectedPane
        {
            get
            {
                if (this.SelectedIndex >= 0 && this.SelectedIndex <= this.GetItemCount() - 1 && (this.selectionEnabled || this.AllowMultipleSelection))
                {
                    return this.GetPane(this.SelectedIndex);
                }
                return null;
            }
        }

        /// <summary>
        /// Adds without unmarking first, because growing the set needs no pane to lose its
        /// highlight.
        /// </summary>
        private void AddToSelection(int index)
        {
            this.selectedIndices.Add(index);
            this.OnSelectionChanged();
        }

        /// <summary>
        /// Unmarks all current panes before the index is dropped, because RefreshSelection only
        /// ever sets Selected to true; without this step the removed pane would stay highlighted.
        /// </summary>
        private void RemoveFromSelection(int index)
        {
            this.ClearSelectionHighlight();
            this.selectedIndices.Remove(index);
            this.OnSelectionChanged();
        }

        /// <summary>
        /// Replaces the whole set and keeps the order given, so the first index in indices becomes
        /// SelectedIndex.
        /// </summary>
        internal void SetSelection(IEnumerable<int> indices)
        {
            this.ClearSelectionHighlight();
            this.selectedIndices.Clear();
            this.selectedIndices.Add(indices);
            this.OnSelectionChanged();
        }

        /// <summary>
        /// Replaces the selection with the indices MathExtensions.Range yields for from and to.
        /// </summary>
        internal void SelectRange(int from, int to)
        {
            this.SetSelection(MathExtensions.Range(from, to));
        }

        public int SelectedIndex
        {
            get
            {
                if (!jHD.IsEmpty(this.selectedIndices))
                {
                    return this.selectedIndices[0];
                }
                return -1;
            }
            set
            {
                // Returns early only when at most one index is selected and it already equals
                // value; assigning the current SelectedIndex while several are selected therefore
                // collapses the selection to that one index, which EnsureSelection and
                // OnItemMouseUp rely on.
                if (this.selectedIndices.Count <= 1 && this.SelectedIndex == value)
                {
                    return;
                }
                this.ClearSelectionHighlight();
                this.selectedIndices.Clear();
                // -1 leaves the selection empty; any other value is stored unchecked, and an
                // out-of-range one makes SelectedItem and SelectedPane return default or null
                // through their range checks.
                if (value != -1)
                {
                    this.selectedIndices.Add(value);
                }
                this.OnSelectionChanged();
            }
        }

        public bool IndexIgnoresHiddenItems
        {
            get
            {
                return this.indexIgnoresHiddenItems;
            }
            set
            {
                this.indexIgnoresHiddenItems = value;
            }
        }

        public int FirstIndex
        {
            get
            {
                if (this.GetItemCount() == 0)
                {
                    return -1;
                }
                return 0;
            }
        }

        public int FirstSelectableIndex
        {
            get
            {
                // Returns -1 for an empty list before asking jHD.l2eg to search the panes with
                // IsSelectable, so markers, hidden panes and items whose mWT.lYJk property is
                // false are passed over.
                if (this.GetItemCount() == 0)
                {
                    return -1;
                }
                return jHD.l2eg<X2s<TItem>>(this, new wHn<X2s<TItem>>(X2m<TItem>.IsSelectable));
            }
        }

        public int LastIndex
        {
            get
            {
                return this.GetItemCount() - 1;
            }
        }

        public int LastSelectableIndex
        {
            get
            {
                // With IndexIgnoresHiddenItems off this is simply the last position, whether or
                // not that pane is selectable; only with it on does jHD.o21v search with
                // IsSelectable. FirstSelectableIndex uses IsSelectable in both cases.
                if (!this.IndexIgnoresHiddenItems)
                {
                    return this.GetItemCount() - 1;
                }
                return jHD.o21v<X2s<TItem>>(this, new wHn<X2s<TItem>>(X2m<TItem>.IsSelectable));
            }
        }

        public void Filter(string text, bool selectFirstMatch)
        {
            // All visibility changes happen inside the scope that cYUy(true) returns, which is
            // disposed once the separators and the selection have been updated.
            using (IDisposable disposable = this.cYUy(true))
            {
                // Marker items are collected first so the text pass can leave them out through
                // jHD.i2ET and a second pass can decide their visibility.
                IEnumerable<TItem> separators = jHD.G2Em<TItem>(this.Items, new VHP<TItem, bool>(item => KCm.HasMarker(item)));
                foreach (TItem item in jHD.i2ET<TItem>(this.Items, separators))
                {
                    // Items whose mWT.lYJk property is false keep whatever visibility they already
                    // had.
                    if (Quaratia.Platform.Controls.ControlExtensions.GetProperty<bool>(item, mWT.lYJk))
                    {
                        string itemText = item.Text;
                        // An item is shown when aUs.D2qK accepts the filter text or when its text
                        // contains the filter under an ordinal case-insensitive comparison; an
                        // item with null text is hidden unless D2qK accepts the filter.
                        item.xYQN().Visible = aUs.D2qK(text) || (itemText != null && itemText.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
                    }
                }
                // Runs after the text pass so each marker sees the new visibility of the items
                // that follow it.
                foreach (TItem separator in separators)
                {
                    int index = this.IndexOf(separator);
                    TItem next = jHD.i2e2<TItem>(jHD.b2ev<TItem>(this.Items, index + 1), new wHn<TItem>(item => item.Visible));
                    // A marker stays visible only when the item i2e2 finds after it is non-null
                    // and is not itself a marker, so a marker followed by nothing or by another
                    // marker is hidden.
                    separator.xYQN().Visible = next != null && !KCm.HasMarker(next);
                }
                if (selectFirstMatch)
                {
                    // The current selection is kept while it is still visible; otherwise the first
                    // match anywhere in the text is selected, and a result of -1 clears the
                    // selection.
                    if (this.SelectedItem == null || !this.SelectedItem.Visible)
                    {
                        this.SelectedIndex = this.FindIndex(text, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// The running index counts every item, markers and hidden ones included, so it matches the
        /// item's position. An exact, case-sensitive Equals match returns at once; otherwise the
        /// first partial match is kept, either a prefix compared with current-culture
        /// case-insensitive StartsWith or, when matchAnywhere is set, a case-insensitive Contains.
        /// For items "Apple", "apricot", "Ap" and text "Ap", index 0 is remembered as a prefix
        /// match and index 2 is returned as the exact one. Visibility is not checked.
        /// </summary>
        public int FindIndex(string text, bool exactOnly = false, bool matchAnywhere = false)
        {
            int index = 0;
            int firstMatch = -1;
            foreach (TItem item in this.Items)
            {
                if (!KCm.HasMarker(item) && Quaratia.Platform.Controls.ControlExtensions.GetProperty<bool>(item, mWT.lYJk))
                {
                    string itemText = item.Text;
                    if (itemText.Equals(text))
                    {
                        return index;
                    }
                    if (!exactOnly && firstMatch < 0)
                    {
                        bool match = matchAnywhere ? itemText.Contains(text, StringComparison.CurrentCultureIgnoreCase) : itemText.StartsWith(text, true, null);
                        if (match)
                        {
                            firstMatch = index;
                        }
                    }
                }
                index++;
            }
            return firstMatch;
        }

        /// <summary>
        /// Position right after the selection, or the end of the list when nothing is selected;
        /// with 4 items and nothing selected this is 4, and with SelectedIndex 1 it is 2.
        /// </summary>
        public int InsertionIndex
        {
            get
            {
                if (this.SelectedIndex != -1)
                {
                    return this.SelectedIndex + 1;
                }
                return this.LastIndex + 1;
            }
        }

        /// <summary>
        /// Only marks panes as selected and never unmarks them; callers clear stale marks
        /// beforehand through ClearSelectionHighlight. Nothing happens while selectionEnabled is
        /// off.
        /// </summary>
        public void RefreshSelection()
        {
            if (!this.selectionEnabled)
            {
                return;
            }
            // In multi-select mode each selectable selected pane is marked and passed to yY3a on
            // the wYQX result; single mode uses only the pane of SelectedItem.
            if (this.multiSelectEnabled)
            {
                foreach (X2s<TItem> pane in jHD.G2Em<X2s<TItem>>(this.SelectedPanes, new VHP<X2s<TItem>, bool>(X2m<TItem>.IsSelectable)))
                {
                    pane.Selected = true;
                    // While suppressScrollOnPointerSelect is set, the yY3a call is skipped for a
                    // selection made by OnItemPress with a non-left button, the only case that
                    // sets pointerSelecting.
                    if (this.suppressScrollOnPointerSelect && this.pointerSelecting)
                    {
                        continue;
                    }
                    uWV scroller = this.wYQX();
                    if (scroller != null)
                    {
                        scroller.yY3a(pane);
                    }
                }
                return;
            }
            // Also covers an out-of-range SelectedIndex, for which SelectedItem returns default.
            if (this.SelectedItem == null)
            {
                return;
            }
            X2s<TItem> selectedPane = (X2s<TItem>)this.SelectedItem.xYQN();
            selectedPane.Selected = true;
            if (this.suppressScrollOnPointerSelect && this.pointerSelecting)
            {
                return;
            }
            uWV host = this.wYQX();
            if (host != null)
            {
                host.yY3a(selectedPane);
            }
        }

        /// <summary>
        /// Must run before selectedIndices changes, because it finds the panes to unmark through
        /// the indices that are still stored.
        /// </summary>
        private void ClearSelectionHighlight()
        {
            if (!this.selectionEnabled)
            {
                return;
            }
            if (this.multiSelectEnabled)
            {
                foreach (X2s<TItem> pane in jHD.G2Em<X2s<TItem>>(this.SelectedPanes, new VHP<X2s<TItem>, bool>(X2m<TItem>.IsSelectable)))
                {
                    pane.Selected = false;
                }
                return;
            }
            if (this.SelectedItem != null)
            {
                ((X2s<TItem>)this.SelectedItem.xYQN()).Selected = false;
            }
        }

        /// <summary>
        /// Applies the first matching case. With 5 items and SelectedIndex 7, the index drops to 4;
        /// if the list is empty, LastIndex is -1 and the selection clears. A missing selection
        /// optionally becomes index 0, which may be a marker. A multi-selection can be collapsed to
        /// its first index. Otherwise OnSelectionChanged runs again, so the highlight is refreshed
        /// and SelectionChanged is raised even though nothing changed.
        /// </summary>
        public void EnsureSelection(bool selectFirstIfNone = false, bool collapseMultiSelection = false)
        {
            if (this.SelectedIndex > this.LastIndex)
            {
                this.SelectedIndex = this.LastIndex;
                return;
            }
            if (this.SelectedIndex < 0)
            {
                if (selectFirstIfNone && this.GetItemCount() > 0)
                {
                    this.SelectedIndex = 0;
                }
                return;
            }
            if (collapseMultiSelection && this.selectedIndices.Count > 1)
            {
                // Assigning the value to itself works because the setter's early return does not
                // apply while more than one index is stored.
                this.SelectedIndex = this.SelectedIndex;
                return;
            }
            this.OnSelectionChanged();
        }

        public event EventHandler<C7v> ItemMouseDown
        {
            add
            {
                if (this.itemMouseDownHandlers == null)
                {
                    this.itemMouseDownHandlers = new WeakEvent<C7v>();
                }
                this.itemMouseDownHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent<C7v> gxy = this.itemMouseDownHandlers;
                if (gxy == null)
                {
                    return;
                }
                gxy.Remove(value);
            }
        }

        private void OnItemMouseDown(object a, C7v b)
        {
            // Presses on panes that are not selectable are dropped entirely, and ItemMouseDown is
            // not raised for them.
            if (!X2m<TItem>.IsSelectable((X2s<TItem>)a))
            {
                return;
            }
            ListWidget<TItem> host = this.GetHost();
            if (host != null)
            {
                host.CancelSlowClick();
            }
            // The selection changes only while yYLP is true and HFdY is false; ItemMouseDown
            // handlers are still raised below either way.
            if (this.yYLP() && !this.HFdY())
            {
                int index = this.IndexOf((a as X2s<TItem>).Content);
                this.ClickHandled = true;
                if (this.multiSelectEnabled && jHD.F2en<int>(this.selectedIndices))
                {
                    // With the bqyO modifier the click toggles: an absent index is added, the sole
                    // selected index is kept through SelectSingle, and one index of a larger group
                    // is removed.
                    if (O78.bqyO())
                    {
                        if (!this.selectedIndices.Contains(index))
                        {
                            this.AddToSelection(index);
                        }
                        else if (this.selectedIndices.Count <= 1)
                        {
                            this.SelectSingle(index);
                        }
                        else
                        {
                            this.RemoveFromSelection(index);
                        }
                    }
                    else if (O78.cqyg())
                    {
                        // With the cqyg modifier the selection becomes the range from the current
                        // SelectedIndex to the clicked index.
                        this.SelectRange(this.SelectedIndex, index);
                    }
                    else if (this.selectedIndices.Contains(index))
                    {
                        // A plain press on an already selected item leaves the group intact;
                        // OnItemMouseUp collapses it to this item on release when no modifier is
                        // held.
                        this.ClickHandled = false;
                    }
                    else
                    {
                        this.SelectSingle(index);
                    }
                }
                else
                {
                    this.SelectSingle(index);
                }
            }
            // Raised with the pane as sender, after any selection change, for every selectable
            // pane, even when the selection did not change.
            WeakEvent<C7v> gxy = this.itemMouseDownHandlers;
            if (gxy != null)
            {
                gxy.Raise(a, b);
            }
        }

        /// <summary>
        /// Re-selecting the sole selected index changes nothing and resets ClickHandled, which lets
        /// OnItemMouseUp start a slow click on the host.
        /// </summary>
        private void SelectSingle(int index)
        {
            if (index != this.SelectedIndex || this.selectedIndices.Count > 1)
            {
                this.SelectedIndex = index;
                return;
            }
            this.ClickHandled = false;
        }

        /// <summary>
        /// Subscribed to the pane's Click event. With several items selected and no modifier held,
        /// it collapses the selection to the clicked item; otherwise it may start a slow click.
        /// </summary>
        private void OnItemMouseUp(object a, H55 b)
        {
            if (!this.yYLP() || this.HFdY())
            {
                return;
            }
            if (this.multiSelectEnabled && this.selectedIndices.Count > 1 && !O78.bqyO() && !O78.cqyg())
            {
                int index = this.IndexOf((a as X2s<TItem>).Content);
                if (this.selectedIndices.Contains(index))
                {
                    this.SelectSingle(index);
                }
                return;
            }
            // A slow click starts only on an editable host and only when no earlier handler has
            // set ClickHandled. The first child that OYUf returns for b.GqFY() and that carries a
            // non-null AYfM property is used.
            if (this.GetHost() != null && this.GetHost().IsEditable && !this.ClickHandled)
            {
                foreach (kwG child in ((Gwu)a).OYUf(b.GqFY()))
                {
                    if (Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(child, kwG.AYfM) != null)
                    {
                        this.GetHost().StartSlowClick(child);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the click as handled, so no slow click follows, cancels any pending one and passes
        /// the event on to fFVK.
        /// </summary>
        private void OnItemMouseEvent(object a, C7v b)
        {
            this.ClickHandled = true;
            ListWidget<TItem> host = this.GetHost();
            if (host != null)
            {
                host.CancelSlowClick();
            }
            this.fFVK(b);
        }

        private void OnItemDoubleClick(object a, C7v b)
        {
            // Commits only when CommitOnDoubleClick and yYLP are both true; CommitSelection
            // returns false when nothing is selected. The result goes to b.fqSw and to
            // ClickHandled.
            bool committed = this.CommitOnDoubleClick && this.yYLP() && this.CommitSelection();
            b.fqSw(committed);
            this.ClickHandled = committed;
        }

        private void OnItemClick(object a, C7v b)
        {
            // Does nothing while a popup exists and its zYlB returns true.
            if (this.popup != null && this.popup.zYlB())
            {
                return;
            }
            // A canvas drop target commits the clicked selectable pane's selection before the
            // popup is closed; a non-selectable pane ends the handler without closing the popup.
            if (this.IsCanvasDropTarget)
            {
                if (!X2m<TItem>.IsSelectable((X2s<TItem>)a))
                {
                    return;
                }
                this.CommitSelection();
            }
            this.ClosePopup();
        }

        /// <summary>
        /// Returns true only when it actually hid a visible popup; a missing or hidden popup, or
        /// one whose tYlv returns true, is left alone and false is returned.
        /// </summary>
        public bool ClosePopup()
        {
            if (this.popup == null || !this.popup.Visible || this.popup.tYlv())
            {
                return false;
            }
            this.popup.Visible = false;
            return true;
        }

        /// <summary>
        /// Ignored while ignorePointerSelect is set, or while a popup exists and is hidden.
        /// </summary>
        private void OnItemPress(object a, C7v b)
        {
            if (this.ignorePointerSelect)
            {
                return;
            }
            if (this.popup != null && !this.popup.Visible)
            {
                return;
            }
            if (b.CqSd() != AxMouseButtons.Left)
            {
                // Only a non-left button sets pointerSelecting, and it is reset right after the
                // assignment below, so only the RefreshSelection that runs inside that assignment
                // sees it.
                this.pointerSelecting = true;
            }
            X2s<TItem> pane = (X2s<TItem>)a;
            // Pressing a marker, hidden or otherwise non-selectable pane clears the selection
            // instead of selecting it.
            this.SelectedIndex = X2m<TItem>.IsSelectable(pane) ? this.IndexOfPane(pane) : -1;
            this.pointerSelecting = false;
        }

        private void OnItemMouseEnter(object a, EventArgs b)
        {
            X2s<TItem> pane = (X2s<TItem>)a;
            // Hovering selects the pane only when HotTracking is on, pane.FYQh returns true and
            // the pane is selectable; it uses SelectedIndex, so a multi-selection collapses to the
            // hovered pane.
            if (this.HotTracking && pane.FYQh() && X2m<TItem>.IsSelectable(pane))
            {
                this.SelectedIndex = this.RYUm(pane);
            }
        }

        public event EventHandler<L5O<TItem>> SelectionCommitted
        {
            add
            {
                if (this.commitHandlers == null)
                {
                    this.commitHandlers = new WeakEvent<L5O<TItem>>();
                }
                this.commitHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent<L5O<TItem>> gxy = this.commitHandlers;
                if (gxy == null)
                {
                    return;
                }
                gxy.Remove(value);
            }
        }

        /// <summary>
        /// Handlers run before the optional clearing, so they still see SelectedItem; clearing
        /// afterwards raises SelectionChanged as well.
        /// </summary>
        internal void RaiseSelectionCommitted(L5O<TItem> args)
        {
            WeakEvent<L5O<TItem>> gxy = this.commitHandlers;
            if (gxy != null)
            {
                gxy.Raise(this, args);
            }
            if (this.ClearSelectionOnCommit)
            {
                this.ClearSelection();
            }
        }

        /// <summary>
        /// Returns false without raising anything when nothing is selected; otherwise returns
        /// args.QqFS as it stands after all handlers have run.
        /// </summary>
        public bool CommitSelection()
        {
            TItem selected = this.SelectedItem;
            if (selected == null)
            {
                return false;
            }
            L5O<TItem> args = new L5O<TItem>(selected);
            this.RaiseSelectionCommitted(args);
            return args.QqFS();
        }

        public event EventHandler<j5B<X2s<TItem>>> ItemAdded
        {
            add
            {
                if (this.itemAddedHandlers == null)
                {
                    this.itemAddedHandlers = new WeakEvent<j5B<X2s<TItem>>>();
                }
                this.itemAddedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent<j5B<X2s<TItem>>> gxy = this.itemAddedHandlers;
                if (gxy == null)
                {
                    return;
                }
                gxy.Remove(value);
            }
        }

        public event EventHandler<j5B<X2s<TItem>>> ItemRemoved
        {
            add
            {
                if (this.itemRemovedHandlers == null)
                {
                    this.itemRemovedHandlers = new WeakEvent<j5B<X2s<TItem>>>();
                }
                this.itemRemovedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvent<j5B<X2s<TItem>>> gxy = this.itemRemovedHandlers;
                if (gxy == null)
                {
                    return;
                }
                gxy.Remove(value);
            }
        }

        /// <summary>
        /// The pane's first child through YYUQ(0), the same lookup that Items and GetItem use to
        /// reach an item.
        /// </summary>
        protected static kwG GetContent(kwG a)
        {
            return a.YYUQ(0);
        }

        /// <summary>
        /// Only grows on insert and on pane size changes; it is recomputed only when the widest
        /// pane is removed. It starts at 1.0 and ClearItems resets it to 0.
        /// </summary>
        internal double WidestItemWidth
        {
            get
            {
                return this.widestItemWidth;
            }
            set
            {
                this.widestItemWidth = value;
            }
        }

        public prKz? SeparatorPadding
        {
            get
            {
                return this.separatorPadding;
            }
            set
            {
                this.separatorPadding = value;
            }
        }

        /// <summary>
        /// An explicit SeparatorPadding wins; otherwise the padding has no horizontal space, a top
        /// of ItemPadding.Top + 2 and the item bottom, so an ItemPadding with a top and bottom of 3
        /// gives (0, 5, 0, 3) in constructor order.
        /// </summary>
        public prKz EffectiveSeparatorPadding
        {
            get
            {
                prKz? padding = this.SeparatorPadding;
                if (padding.HasValue)
                {
                    return padding.GetValueOrDefault();
                }
                return new prKz(0.0, this.ItemPadding.Top + 2.0, 0.0, this.ItemPadding.Bottom);
            }
        }

        public void InsertItem(int index, TItem item)
        {
            prKz padding = this.ItemPadding;
            // Markers get mWT.lYJk set to false, so IsSelectable, Filter and FindIndex pass over
            // them; they also take the list's width and the separator padding.
            if (KCm.HasMarker(item))
            {
                Quaratia.Platform.Controls.ControlExtensions.SetProperty<bool>(item, mWT.lYJk, false);
                item.Width = this.Width;
                padding = this.EffectiveSeparatorPadding;
            }
            else
            {
                // A positive mWT.kYJx value replaces the left and right padding for this item
                // only.
                double indent = Quaratia.Platform.Controls.ControlExtensions.GetProperty<double>(item, mWT.kYJx);
                if (indent > 0.0)
                {
                    padding = new prKz(indent, this.ItemPadding.Top, indent, this.ItemPadding.Bottom);
                }
            }
            // The height uses the larger of Height and fYLJ plus ItemPadding.Height, even for
            // markers; for example 20 and 18 with a padding height of 6 give 26.
            X2s<TItem> pane = new X2s<TItem>
            {
                Padding = padding,
                Height = Math.Max(item.Height, item.fYLJ()) + this.ItemPadding.Height,
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = (this.xYQN() is QCX) ? LayoutAlignment.Start : LayoutAlignment.Stretch,
                Content = item,
                Visible = item.SYLQ()
            };
            // The widest width is updated before the pane is inserted, using the pane's oYnn.
            this.WidestItemWidth = Math.Max(this.WidestItemWidth, pane.oYnn());
            // The pane is inserted and then hooked through OYnL; it must leave through RemoveItem,
            // whose KYno undoes that hooking.
            this.cYU9(index, pane, true);
            this.OYnL(pane);
            item.yFVP(false);
            item.bYLx(false);
            // With checkboxes on, every item gets a non-null AYfM value: the label's text, the
            // wrapped label's text, or an empty string. That is the value OnItemMouseUp looks for
            // when it starts a slow click.
            if (this.Checkboxes)
            {
                MCy label = (object)item as MCy;
                if (label != null)
                {
                    Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(label, kwG.AYfM, label.Text);
                }
                else
                {
                    XOw wrapper = (object)item as XOw;
                    if (wrapper != null)
                    {
                        kwG content = wrapper.Content;
                        MCy innerLabel = content as MCy;
                        Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(content, kwG.AYfM, (innerLabel != null) ? innerLabel.Text : "");
                    }
                    else
                    {
                        Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(item, kwG.AYfM, "");
                    }
                }
            }
            // ItemAdded is raised last, with the new pane, once it is fully set up.
            WeakEvent<j5B<X2s<TItem>>> gxy = this.itemAddedHandlers;
            if (gxy == null)
            {
                return;
            }
            gxy.Raise(this, new j5B<X2s<TItem>>(pane));
        }

        /// <summary>
        /// Markers span the pane's full width, and MCy content is narrowed by its indent on both
        /// sides, so a pane 200 wide with indent 10 gives 180. Any other content keeps its width.
        /// </summary>
        private void OnPaneSizeChanged(object a, EventArgs b)
        {
            X2s<TItem> pane = (X2s<TItem>)a;
            kwG content = X2m<TItem>.GetContent(pane);
            if (KCm.HasMarker(content))
            {
                content.Width = pane.Width;
            }
            else if (content is MCy)
            {
                double indent = Quaratia.Platform.Controls.ControlExtensions.GetProperty<double>(content, mWT.kYJx);
                content.Width = pane.Width - 2.0 * indent;
            }
            this.WidestItemWidth = Math.Max(this.WidestItemWidth, pane.oYnn());
        }

        // Hooks the pane's mouse, size and hover events, and its item's visibility, to this list.
        private void OYnL(X2s<TItem> pane)
        {
            pane.tYo2(this.OnItemDoubleClick);
            pane.MouseDown += this.OnItemMouseDown;
            pane.Click += this.OnItemMouseUp;
            pane.HYhM(this.OnItemClick);
            pane.DYhv(this.OnItemMouseEvent);
            pane.HYhV(this.OnItemPress);
            pane.eYhz(this.OnItemMouseEnter);
            pane.iYhF(this.OnPaneSizeChanged);
            pane.Content.cYoX(X2m<TItem>.OnItemVisibilityChanged);
        }

        // Undoes OYnL, so a removed pane no longer reaches this list.
        private void KYno(X2s<TItem> pane)
        {
            pane.YYog(this.OnItemDoubleClick);
            pane.MouseDown -= this.OnItemMouseDown;
            pane.Click -= this.OnItemMouseUp;
            pane.zYha(this.OnItemClick);
            pane.oYhX(this.OnItemMouseEvent);
            pane.EYhD(this.OnItemPress);
            pane.uYor(this.OnItemMouseEnter);
            pane.GYhS(this.OnPaneSizeChanged);
            pane.Content.NYoB(X2m<TItem>.OnItemVisibilityChanged);
        }

        public void AddItem(TItem item)
        {
            this.InsertItem(this.GetItemCount(), item);
        }

        public void AddText(string text)
        {
            this.InsertText(this.GetItemCount(), text);
        }

        /// <summary>
        /// Builds an MCy label for the text; TItem must accept an MCy, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public void InsertText(int index, string text)
        {
            MCy label = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = text;
            label.bYLx(false);
            this.InsertItem(index, (TItem)(object)label);
        }

        /// <summary>
        /// Accepts any control and resolves its pane through xYQN. The pane is unhooked before it
        /// is removed through nFrK.
        /// </summary>
        public void RemoveItem(kwG a)
        {
            X2s<TItem> pane = (X2s<TItem>)a.xYQN();
            this.KYno(pane);
            this.nFrK(pane);
            // The width is rescanned only when the removed pane was the widest; with widths 80,
            // 120 and 100, removing 120 rescans and gives 100.
            if (pane.oYnn() >= this.WidestItemWidth)
            {
                this.WidestItemWidth = 0.0;
                foreach (X2s<TItem> other in jHD.S2Eh<X2s<TItem>>(this.FYQI()))
                {
                    this.WidestItemWidth = Math.Max(this.WidestItemWidth, other.oYnn());
                }
            }
            WeakEvent<j5B<X2s<TItem>>> gxy = this.itemRemovedHandlers;
            if (gxy == null)
            {
                return;
            }
            gxy.Raise(this, new j5B<X2s<TItem>>(pane));
        }

        /// <summary>
        /// All additions happen inside one cYUy(true) scope, as in the Items setter and Filter.
        /// </summary>
        public void AddRange(IEnumerable<TItem> items)
        {
            using (IDisposable disposable = this.cYUy(true))
            {
                foreach (TItem item in items)
                {
                    this.AddItem(item);
                }
            }
        }

        public void AddItems(params TItem[] items)
        {
            this.AddRange(items);
        }

        public IEnumerable<TItem> Items
        {
            get
            {
                // Projects each FYQI control to its first child and casts it to TItem.
                return jHD.Select<kwG, TItem>(this.FYQI(), new VHP<kwG, TItem>(control => (TItem)control.YYUQ(0)));
            }
            set
            {
                // Replaces every item: ClearItems runs first, and a null value leaves the list
                // empty.
                using (IDisposable disposable = this.cYUy(true))
                {
                    this.ClearItems();
                    if (value != null)
                    {
                        foreach (TItem item in value)
                        {
                            this.AddItem(item);
                        }
                    }
                }
            }
        }

        public TItem GetItem(int index)
        {
            // When MathExtensions.IsBetween rejects the index against jHD.R21p, default is
            // returned instead of indexing into the children.
            if (!MathExtensions.IsBetween(index, 0, jHD.R21p(this), true))
            {
                return default(TItem);
            }
            return (TItem)this.YYUQ(index).YYUQ(0);
        }

        public X2s<TItem> GetPane(int index)
        {
            if (!MathExtensions.IsBetween(index, 0, jHD.R21p(this), true))
            {
                return null;
            }
            return (X2s<TItem>)this.YYUQ(index);
        }

        public int GetItemCount()
        {
            return this.SYUU();
        }

        public int IndexOf(kwG item)
        {
            // Returns -1 for a control that is not among Items; otherwise returns the position of
            // its xYQN pane.
            if (!jHD.D21i<kwG>(this.Items, item))
            {
                return -1;
            }
            return this.RYUm(item.xYQN());
        }

        public int IndexOfPane(kwG pane)
        {
            return this.RYUm(pane);
        }

        public void ClearItems()
        {
            // Each item goes through RemoveItem, so every pane is unhooked and ItemRemoved fires
            // once per item; the width is then reset to 0.
            foreach (TItem item in jHD.c2ed<TItem>(this.Items))
            {
                this.RemoveItem(item);
            }
            this.WidestItemWidth = 0.0;
        }

        /// <summary>
        /// The pane's visibility follows the item's SYLQ, the same value InsertItem uses when it
        /// creates the pane.
        /// </summary>
        private static void OnItemVisibilityChanged(object a, EventArgs b)
        {
            kwG item = (kwG)a;
            item.xYQN().Visible = item.SYLQ();
        }

        protected internal override void YFvo(y7K a)
        {
            // The list's own key handling runs before the base class sees the key.
            this.HandleKeyDown(a);
            base.YFvo(a);
        }

        public void HandleKeyDown(y7K a)
        {
            // Nothing is handled when sqFt returns true, when HFdY returns true or while selection
            // is disabled.
            if (a.sqFt() || this.HFdY() || !this.selectionEnabled)
            {
                return;
            }
            AxKeys key = a.bqSG();
            switch (key)
            {
                case AxKeys.PageUp:
                    this.PageUp();
                    a.CqFz(true);
                    break;
                case AxKeys.PageDown:
                    this.PageDown();
                    a.CqFz(true);
                    break;
                case AxKeys.End:
                    this.ExtendToLast();
                    a.CqFz(true);
                    break;
                case AxKeys.Home:
                    this.ExtendToFirst();
                    a.CqFz(true);
                    break;
                case AxKeys.Up:
                    this.MoveUp();
                    a.CqFz(true);
                    break;
                case AxKeys.Down:
                    this.MoveDown();
                    a.CqFz(true);
                    break;
                // F2 is marked handled even when the host is not editable or the wYQX result is
                // not a T2R.
                case AxKeys.F2:
                    if (this.GetHost() != null && this.GetHost().IsEditable)
                    {
                        T2R editor = this.wYQX() as T2R;
                        if (editor != null)
                        {
                            editor.EditSelectedItem(null);
                        }
                    }
                    a.CqFz(true);
                    break;
            }
            // Commit and cancel keys are checked after the switch, so a navigation key listed
            // among them also commits or cancels. A commit key is marked handled only when the
            // commit reports true.
            if (jHD.D21i<AxKeys>(this.CommitKeys, key))
            {
                a.CqFz(this.CommitSelection());
            }
            // A cancel key is marked handled only when something was selected, and it clears the
            // selection through the SelectedItem setter.
            if (jHD.D21i<AxKeys>(this.CancelKeys, key) && this.SelectedItem != null)
            {
                this.SelectedItem = default(TItem);
                a.CqFz(true);
            }
        }

        /// <summary>
        /// With either modifier the index is added to the current selection; otherwise the
        /// selection is replaced by that index.
        /// </summary>
        public void SelectWithModifiers(int index)
        {
            if (O78.bqyO() || O78.cqyg())
            {
                this.AddToSelection(index);
                return;
            }
            this.SelectedIndex = index;
        }

        /// <summary>
        /// With either modifier every index in the range is added one at a time, raising
        /// SelectionChanged for each; otherwise only the target index is selected.
        /// </summary>
        public void SelectRangeWithModifiers(int from, int to)
        {
            if (O78.bqyO() || O78.cqyg())
            {
                foreach (int index in MathExtensions.Range(from, to))
                {
                    this.AddToSelection(index);
                }
                return;
            }
            this.SelectedIndex = to;
        }

        public int MinSelectedIndex
        {
            get
            {
                return jHD.j21g(this.selectedIndices);
            }
        }

        public int MaxSelectedIndex
        {
            get
            {
                return jHD.P21E(this.selectedIndices);
            }
        }

        /// <summary>
        /// An empty selection jumps to the last selectable index. At the first selectable index the
        /// selection wraps or stays. Otherwise the loop steps back over non-selectable panes,
        /// stopping at FirstSelectableIndex: with index 4 selected, pane 3 a marker and 0 the first
        /// selectable index, index 2 is chosen.
        /// </summary>
        public void MoveUp()
        {
            if (jHD.IsEmpty(this.selectedIndices))
            {
                this.SelectedIndex = this.LastSelectableIndex;
                return;
            }
            if (this.MinSelectedIndex == this.FirstSelectableIndex)
            {
                this.SelectWithModifiers(this.WrapSelection ? this.LastSelectableIndex : this.FirstSelectableIndex);
                return;
            }
            int index = this.MinSelectedIndex - 1;
            while (index > this.FirstSelectableIndex && !X2m<TItem>.IsSelectable(this.GetPane(index)))
            {
                index--;
            }
            // Stops the move when the target falls to -1 or below.
            if (index <= -1)
            {
                return;
            }
            this.SelectWithModifiers(index);
        }

        /// <summary>
        /// Mirrors MoveUp: an empty selection starts at the first selectable index, the last one
        /// wraps or stays, and non-selectable panes are skipped. With the largest selected index 2,
        /// pane 3 hidden and 6 the last selectable index, index 4 is chosen.
        /// </summary>
        public void MoveDown()
        {
            if (jHD.IsEmpty(this.selectedIndices))
            {
                this.SelectedIndex = this.FirstSelectableIndex;
                return;
            }
            if (this.MaxSelectedIndex == this.LastSelectableIndex)
            {
                this.SelectWithModifiers(this.WrapSelection ? this.FirstSelectableIndex : this.LastSelectableIndex);
                return;
            }
            int index = this.MaxSelectedIndex + 1;
            while (index < this.LastSelectableIndex && !X2m<TItem>.IsSelectable(this.GetPane(index)))
            {
                index++;
            }
            if (index <= this.LastSelectableIndex)
            {
                this.SelectWithModifiers(index);
            }
        }

        /// <summary>
        /// A pane is selectable when it is visible, its content's mWT.lYJk property is true and the
        /// content is not a marker. The marker check still applies if a marker's property is
        /// changed after InsertItem.
        /// </summary>
        private static bool IsSelectable(X2s<TItem> pane)
        {
            kwG content = X2m<TItem>.GetContent(pane);
            if (pane.Visible && Quaratia.Platform.Controls.ControlExtensions.GetProperty<bool>(content, mWT.lYJk))
            {
                return !KCm.HasMarker(content);
            }
            return false;
        }

        /// <summary>
        /// The target is the smallest selected index minus PageSize, but not below
        /// FirstSelectableIndex: a smallest index of 12, a page size of 5 and a first selectable
        /// index of 1 give 7, while 3 gives 1. The target then steps back over non-selectable
        /// panes, and the move extends with modifiers or jumps without them.
        /// </summary>
        public void PageUp()
        {
            if (jHD.IsEmpty(this.selectedIndices))
            {
                this.SelectedIndex = this.LastSelectableIndex;
                return;
            }
            if (this.MinSelectedIndex == this.FirstSelectableIndex)
            {
                this.SelectWithModifiers(this.WrapSelection ? this.LastSelectableIndex : this.FirstSelectableIndex);
                return;
            }
            int index = MathExtensions.Max(this.MinSelectedIndex - this.PageSize, this.FirstSelectableIndex);
            while (index > this.FirstSelectableIndex && !X2m<TItem>.IsSelectable(this.GetPane(index)))
            {
                index--;
            }
            this.SelectRangeWithModifiers(this.MinSelectedIndex, index);
        }

        /// <summary>
        /// The target is the largest selected index plus PageSize, but not above
        /// LastSelectableIndex; a largest index of 2 with 20 as the last index gives 7. It then
        /// steps forward over non-selectable panes.
        /// </summary>
        public void PageDown()
        {
            if (jHD.IsEmpty(this.selectedIndices))
            {
                this.SelectedIndex = this.FirstSelectableIndex;
                return;
            }
            if (this.MaxSelectedIndex == this.LastSelectableIndex)
            {
                this.SelectWithModifiers(this.WrapSelection ? this.FirstSelectableIndex : this.LastSelectableIndex);
                return;
            }
            int index = MathExtensions.Min(this.MaxSelectedIndex + this.PageSize, this.LastSelectableIndex);
            while (index < this.LastSelectableIndex && !X2m<TItem>.IsSelectable(this.GetPane(index)))
            {
                index++;
            }
            this.SelectRangeWithModifiers(this.MaxSelectedIndex, index);
        }

        /// <summary>
        /// Uses SelectedIndex rather than MinSelectedIndex as the start, and without a modifier it
        /// selects only the first selectable index.
        /// </summary>
        public void ExtendToFirst()
        {
            this.SelectRangeWithModifiers(this.SelectedIndex, this.FirstSelectableIndex);
        }

        public void ExtendToLast()
        {
            this.SelectRangeWithModifiers(this.SelectedIndex, this.LastSelectableIndex);
        }

        public override void OnPaint(v7P a)
        {
            FrbA graphics = a.OqSN();
            // The base paints first, and the one-unit border is drawn on top of it only when IFjh
            // and CYhI return true and zYQ2 is FixedSingle.
            base.OnPaint(a);
            if (this.IFjh() && this.CYhI() && this.zYQ2() == BorderStyle.FixedSingle)
            {
                WrKo borderColor = TOf.Uqam().PrimaryBorderColor;
                graphics.yF5q(borderColor.cnQc(1.0), ShapeGeometry.ShapePath.Rectangle(this.CYQ8(), new prKz?(new prKz(1.0)), BoxModel.BorderBox, 0.0));
            }
        }

        public override string ToString()
        {
            return base.ToString() + " Items.Count=" + this.GetItemCount().ToString();
        }

        /// <summary>
        /// Fixed at construction; it makes RefreshSelection skip yY3a while a pointer selection is
        /// being made.
        /// </summary>
        public readonly bool suppressScrollOnPointerSelect;

        /// <summary>
        /// Optional; while it is null, OnItemClick and OnItemPress skip their popup checks and
        /// ClosePopup returns false.
        /// </summary>
        public TWr popup;

        private prKz itemPadding = X2m<TItem>.NoMarginPadding;

        private static readonly prKz NoMarginPadding;

        private bool margins;

        private bool checkboxes;

        private bool wrapSelection;

        private readonly int pageSize;

        private bool commitOnDoubleClick;

        private bool isCanvasDropTarget;

        private IEnumerable<AxKeys> commitKeys;

        private IEnumerable<AxKeys> cancelKeys;

        private bool hotTracking;

        private bool clearSelectionOnMouseLeave;

        private bool clearSelectionOnCommit;

        private bool clickHandled;

        private bool allowMultipleSelection;

        private WeakEvent selectionChangedHandlers;

        /// <summary>
        /// Ordered list whose first entry is SelectedIndex. Changing it directly from outside skips
        /// ClearSelectionHighlight and OnSelectionChanged.
        /// </summary>
        public readonly IGt<int> selectedIndices = new IGt<int>();

        private bool indexIgnoresHiddenItems;

        public int markedIndex = -1;

        /// <summary>
        /// While false, RefreshSelection, ClearSelectionHighlight and HandleKeyDown do nothing, and
        /// SelectedItem and SelectedPane return nothing unless AllowMultipleSelection is on.
        /// </summary>
        public bool selectionEnabled;

        /// <summary>
        /// Chooses the multi-pane paths in RefreshSelection, ClearSelectionHighlight and the mouse
        /// handlers; AllowMultipleSelection is separate and only affects the SelectedItem and
        /// SelectedPane checks.
        /// </summary>
        public bool multiSelectEnabled;

        private WeakEvent<C7v> itemMouseDownHandlers;

        /// <summary>
        /// True only while OnItemPress assigns a selection for a non-left button.
        /// </summary>
        protected internal bool pointerSelecting;

        /// <summary>
        /// When set, OnItemPress ignores every press.
        /// </summary>
        protected internal bool ignorePointerSelect;

        private WeakEvent<L5O<TItem>> commitHandlers;

        private WeakEvent<j5B<X2s<TItem>>> itemAddedHandlers;

        private WeakEvent<j5B<X2s<TItem>>> itemRemovedHandlers;

        /// <summary>
        /// Starts at 1.0, is raised by InsertItem and OnPaneSizeChanged, and is recomputed by
        /// RemoveItem.
        /// </summary>
        private double widestItemWidth = 1.0;

        private prKz? separatorPadding;
    }
}
