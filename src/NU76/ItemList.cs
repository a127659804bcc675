/*
 * A generic list control that wraps each item in its own container, keeps the selection as a list
 * of indices, and turns mouse, hover and keyboard input into selection changes and activation.
 * Every selection change goes through SetSelectedIndex, AddToSelection, RemoveFromSelection or
 * SetSelection, which edit SelectedIndices and then call OnSelectionChanged to reapply the
 * Selected flags, scroll and raise the weak selectionChanged event. InsertItem builds each
 * container from the list's padding settings and tracks the widest container, and RemoveContainer
 * recomputes that width when the widest one leaves. Keyboard navigation skips containers that are
 * hidden, flagged unselectable or separators, and can wrap around. Filter hides items whose text
 * does not match and hides separators that no longer sit above a visible item.
 */
namespace NU76
{
    public partial class ItemList<TItem> : uOMZ.jOMW<gU7K.WU7S<TItem>> where TItem: XOFN.YOFg
    {
        /// <summary>
        /// When true, selection visuals skip scrolling the selected container into view while
        /// MouseSelecting is set.
        /// </summary>
        public readonly bool SuppressScrollOnMouseSelect;
        public JU8a.Popup Popup;
        /// <summary>
        /// Read only by InsertItem and the padding helpers. Changing it later leaves existing
        /// containers with the padding they got when inserted.
        /// </summary>
        private BAW8.BoundingBox itemPadding;
        /// <summary>
        /// Left, top, right, bottom order, as SetLargeIndent rebuilds it with 15 on the left and
        /// right.
        /// </summary>
        private static readonly BAW8.BoundingBox DefaultItemPadding = new BAW8.BoundingBox(2d, 3d, 2d, 3d);
        private bool largeIndent;
        private bool assignAccessibleNames;
        private bool wrapNavigation;
        /// <summary>
        /// Set to 5 in the constructor and never changed. PageUp and PageDown move the selection by
        /// this many indices.
        /// </summary>
        private readonly int pageSize;
        private bool activateOnDoubleClick;
        private bool activateOnClick;
        /// <summary>
        /// HandleKeyDown calls ActivateSelectedItem for any key in this set. It starts as an empty
        /// array, so by default no key activates.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> activationKeys;
        /// <summary>
        /// HandleKeyDown clears the selection for any key in this set, but only when an item is
        /// selected. It starts as an empty array.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> clearSelectionKeys;
        private bool hoverSelection;
        private bool clearSelectionOnMouseLeave;
        private bool clearSelectionAfterActivate;
        /// <summary>
        /// Set true by the preview mouse-down and by click selection. While it is true,
        /// HandleItemMouseMove skips its presenter path. SelectSingle and a plain click on an
        /// already-selected item reset it to false.
        /// </summary>
        private bool clickHandled;
        private bool exposeSelectionWhenDisabled;
        private pIyO.SimpleWeakEvent selectionChanged;
        /// <summary>
        /// Element 0 is the primary index that GetSelectedIndex returns, and an empty list means no
        /// selection. Each change must go through the selection methods so that the visuals and
        /// events stay in step.
        /// </summary>
        public readonly zVPW.PVPe<int> SelectedIndices;
        private bool skipUnselectableAtEnd;
        public int AnchorIndex;
        public bool SelectionEnabled;
        public bool MultiSelect;
        private lIy9.WeakEvent<q1JU.P1J1> itemClick;
        /// <summary>
        /// Set only while HandleItemMouseDown applies a selection from a non-left button. Together
        /// with SuppressScrollOnMouseSelect it stops the scroll-into-view.
        /// </summary>
        protected internal bool MouseSelecting;
        /// <summary>
        /// When true, HandleItemMouseDown returns before changing the selection.
        /// </summary>
        protected internal bool SuppressMouseDownSelection;
        private lIy9.WeakEvent<P14K.o14S<TItem>> itemActivated;
        private lIy9.WeakEvent<V15o.N15m<gU7K.WU7S<TItem>>> itemAdded;
        private lIy9.WeakEvent<V15o.N15m<gU7K.WU7S<TItem>>> itemRemoved;
        /// <summary>
        /// Running maximum of oU7k() over inserted and resized containers. It starts at 1,
        /// ClearItems resets it to 0, and RemoveContainer recomputes it.
        /// </summary>
        private double maxItemWidth;
        /// <summary>
        /// Null means GetEffectiveSeparatorPadding derives the separator padding from the item
        /// padding.
        /// </summary>
        private System.Nullable<BAW8.BoundingBox> separatorPadding;

        [System.Runtime.CompilerServices.SpecialName]
        private CU60.GU6n<TItem> GetItemsPresenter()
        {
            // Uses an as-cast, so this returns null whenever eO9N() is not this presenter type.
            // Every caller checks for null.
            return (object)this.eO9N() as CU60.GU6n<TItem>;
        }
        public ItemList(bool suppressScrollOnMouseSelect = false): base(true, 0d, true, (System.Collections.Generic.IEnumerable<gU7K.WU7S<TItem>>)null)
        {
            this.SuppressScrollOnMouseSelect = suppressScrollOnMouseSelect;
            this.SelectionEnabled = true;
            // Empty arrays rather than null, so the key checks in HandleKeyDown can enumerate them
            // safely.
            this.SetActivationKeys(new Quaratia.Constants.AxKeys[]{  });
            this.SetClearSelectionKeys(new Quaratia.Constants.AxKeys[]{  });
            this.itemPadding = ItemList<TItem>.DefaultItemPadding;
            this.pageSize = 5;
            this.SelectedIndices = new zVPW.PVPe<int>();
            // -1 means no anchor.
            this.AnchorIndex = -1;
            this.maxItemWidth = 1d;
        }
        public override void iL06(System.EventArgs a)
        {
            // Clears the selection only when three things hold: clear-on-leave is enabled, hover
            // selection is active, and YOs8() returns false.
            if(this.GetClearSelectionOnMouseLeave() && this.IsHoverSelectionActive() && !this.YOs8())
            {
                this.ClearSelection();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public BAW8.BoundingBox GetItemPadding()
        {
            return this.itemPadding;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetItemPadding(BAW8.BoundingBox a)
        {
            this.itemPadding = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetLargeIndent()
        {
            return this.largeIndent;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetLargeIndent(bool a)
        {
            this.largeIndent = a;
            // Turning it on keeps the current top and bottom but sets left and right to 15, so
            // default (2,3,2,3) becomes (15,3,15,3). Turning it off restores the default, which
            // discards any custom padding set earlier.
            this.SetItemPadding((this.largeIndent? new BAW8.BoundingBox(15d, this.GetItemPadding().Top, 15d, this.GetItemPadding().Bottom) : ItemList<TItem>.DefaultItemPadding));
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetAssignAccessibleNames()
        {
            return this.assignAccessibleNames;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetAssignAccessibleNames(bool a)
        {
            this.assignAccessibleNames = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetWrapNavigation()
        {
            return this.wrapNavigation;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetWrapNavigation(bool a)
        {
            this.wrapNavigation = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetPageSize()
        {
            return this.pageSize;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetActivateOnDoubleClick()
        {
            return this.activateOnDoubleClick;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetActivateOnDoubleClick(bool a)
        {
            this.activateOnDoubleClick = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetActivateOnClick()
        {
            return this.activateOnClick;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetActivateOnClick(bool a)
        {
            this.activateOnClick = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> GetActivationKeys()
        {
            return this.activationKeys;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetActivationKeys(System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> a)
        {
            this.activationKeys = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> GetClearSelectionKeys()
        {
            return this.clearSelectionKeys;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetClearSelectionKeys(System.Collections.Generic.IEnumerable<Quaratia.Constants.AxKeys> a)
        {
            this.clearSelectionKeys = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsHoverSelectionActive()
        {
            // The flag alone is not enough; CO95() must also return true for hover to select.
            return (!this.hoverSelection)?false:this.CO95();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetHoverSelection(bool a)
        {
            this.hoverSelection = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetClearSelectionOnMouseLeave()
        {
            return this.clearSelectionOnMouseLeave;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetClearSelectionOnMouseLeave(bool a)
        {
            this.clearSelectionOnMouseLeave = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetClearSelectionAfterActivate()
        {
            return this.clearSelectionAfterActivate;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetClearSelectionAfterActivate(bool a)
        {
            this.clearSelectionAfterActivate = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private bool GetClickHandled()
        {
            return this.clickHandled;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetClickHandled(bool a)
        {
            this.clickHandled = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetExposeSelectionWhenDisabled()
        {
            return this.exposeSelectionWhenDisabled;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetExposeSelectionWhenDisabled(bool a)
        {
            this.exposeSelectionWhenDisabled = a;
        }
        public void ClearSelection()
        {
            // -1 is the only value SetSelectedIndex treats as "store nothing".
            this.SetSelectedIndex(-1);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void AddSelectionChanged(System.EventHandler a)
        {
            // The event object is created on first subscription, so a list with no subscribers
            // never allocates one.
            if(this.selectionChanged == null)
            {
                this.selectionChanged = new pIyO.SimpleWeakEvent();
            }
            this.selectionChanged.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void RemoveSelectionChanged(System.EventHandler a)
        {
            // Removing a handler when nothing was ever added does nothing.
            var v = this.selectionChanged;
            if(v != null)
            {
                v.Remove(a);
                return;
            }
        }
        private void OnSelectionChanged()
        {
            // This order matters. The presenter is updated first, the Selected flags are reapplied
            // next, and handlers run last, so handlers see the visuals already in place.
            var presenter = this.GetItemsPresenter();
            if(presenter != null)
            {
                presenter.rU6R();
            }
            this.ApplySelectionVisuals();
            var handlers = this.selectionChanged;
            if(handlers != null)
            {
                handlers.Raise(this, System.EventArgs.Empty);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public TItem GetSelectedItem()
        {
            // Returns default in two cases. One is an index outside 0..Count-1; with 3 items,
            // index 3 gives default. The other is a disabled selection, unless
            // exposeSelectionWhenDisabled is set.
            return ((this.GetSelectedIndex() < 0) || (this.GetSelectedIndex() > this.GetCount() - 1))
                ? default(TItem)
                : (this.SelectionEnabled || this.GetExposeSelectionWhenDisabled())
                    ? this.GetItemAt(this.GetSelectedIndex())
                    : default(TItem);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSelectedItem(TItem item)
        {
            // Compares by reference. Passing the item that is already selected, or passing null
            // when nothing is exposed as selected, returns without raising any event.
            if((object)item == (object)this.GetSelectedItem())
            {
                return;
            }
            if((object)item != null)
            {
                // Finds the item by reference and selects its container's position. An item that
                // is not in the list falls through and clears the selection.
                foreach(var candidate in this.Items)
                {
                    if((object)candidate == (object)item)
                    {
                        this.SetSelectedIndex(this.vOFK(((XOFN.YOFg)candidate).vO9I()));
                        return;
                    }
                }
            }
            this.ClearSelection();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Collections.Generic.IEnumerable<TItem> GetSelectedItems()
        {
            // Each selected index is mapped through GetItemAt, which yields default for indices it
            // rejects, before DVkI processes the sequence.
            return eVaz.mVap.DVkI<TItem>(
                eVaz.mVap.Select<int, TItem>(
                    this.SelectedIndices,
                    new LVaf.gVah<int, TItem>(this.GetItemAt)
                )
            );
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Collections.Generic.IEnumerable<gU7K.WU7S<TItem>> GetSelectedContainers()
        {
            // Same mapping as GetSelectedItems, but through GetContainerAt, which yields null for
            // rejected indices.
            return eVaz.mVap.DVkI<gU7K.WU7S<TItem>>(
                eVaz.mVap.Select<int, gU7K.WU7S<TItem>>(
                    this.SelectedIndices,
                    new LVaf.gVah<int, gU7K.WU7S<TItem>>(this.GetContainerAt)
                )
            );
        }
        [System.Runtime.CompilerServices.SpecialName]
        public gU7K.WU7S<TItem> GetSelectedContainer()
        {
            // Mirrors GetSelectedItem's range and enabled checks, but returns the container rather
            // than its content.
            return ((this.GetSelectedIndex() < 0) || (this.GetSelectedIndex() > this.GetCount() - 1))
                ? (gU7K.WU7S<TItem>)null
                : (this.SelectionEnabled || this.GetExposeSelectionWhenDisabled())
                    ? this.GetContainerAt(this.GetSelectedIndex())
                    : (gU7K.WU7S<TItem>)null;
        }
        private void AddToSelection(int index)
        {
            // Existing selected containers stay marked, so visuals are not cleared first.
            // OnSelectionChanged then marks the new one.
            this.SelectedIndices.Add(index);
            this.OnSelectionChanged();
        }
        private void RemoveFromSelection(int a)
        {
            // Visuals are cleared while the removed index is still in the list, so its container
            // loses Selected. OnSelectionChanged then re-marks the containers that remain.
            this.ClearSelectionVisuals();
            this.SelectedIndices.Remove(a);
            this.OnSelectionChanged();
        }
        internal void SetSelection(System.Collections.Generic.IEnumerable<int> a)
        {
            // Replaces the whole set. The old containers are unmarked before the list is cleared,
            // because ClearSelectionVisuals reads the current indices.
            this.ClearSelectionVisuals();
            this.SelectedIndices.Clear();
            this.SelectedIndices.Add(a);
            this.OnSelectionChanged();
        }
        internal void SelectRange(int a, int b)
        {
            // Delegates to SetSelection with the indices produced by Range(a, b), which replaces
            // the current selection rather than adding to it.
            this.SetSelection(global::Utilities.Numerics.NumericExtensions.Range(a, b));
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetSelectedIndex()
        {
            // The first stored index is the primary selection. An empty list gives -1.
            return !eVaz.mVap.IsEmpty(this.SelectedIndices)
                ? this.SelectedIndices[0]
                : -1;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSelectedIndex(int a)
        {
            // Returns early only for a single or empty selection that already equals the target.
            // With indices {2,5}, SetSelectedIndex(2) still runs and collapses the selection to
            // {2}; RefreshSelection and SelectSingle rely on this.
            if((this.SelectedIndices.Count <= 1) && (this.GetSelectedIndex() == a))
            {
                return;
            }
            // Must run before Clear, because it looks up the currently selected containers to
            // unmark them.
            this.ClearSelectionVisuals();
            this.SelectedIndices.Clear();
            // Only -1 stores nothing. Any other value is stored as is, even when out of range, and
            // GetSelectedItem then returns default for it.
            if(a != -1)
            {
                this.SelectedIndices.Add(a);
            }
            this.OnSelectionChanged();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetSkipUnselectableAtEnd()
        {
            return this.skipUnselectableAtEnd;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSkipUnselectableAtEnd(bool a)
        {
            this.skipUnselectableAtEnd = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetFirstIndex()
        {
            return this.GetCount() == 0
                ? -1
                : 0;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetFirstSelectableIndex()
        {
            // An empty list gives -1. Otherwise BV7w searches the containers with IsSelectable.
            return this.GetCount() == 0
                ? -1
                : eVaz.mVap.BV7w<gU7K.WU7S<TItem>>(this, new pVaY.jVai<gU7K.WU7S<TItem>>(ItemList<TItem>.IsSelectable));
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetLastIndex()
        {
            return this.GetCount() - 1;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetLastSelectableIndex()
        {
            // With the flag off, this is simply the last index, even when that container is not
            // selectable. SelectNext and PageDown stop their skip loops at this value and select
            // it.
            return this.GetSkipUnselectableAtEnd()
                ? eVaz.mVap.BV6K<gU7K.WU7S<TItem>>(this, new pVaY.jVai<gU7K.WU7S<TItem>>(ItemList<TItem>.IsSelectable))
                : this.GetCount() - 1;
        }
        public void Filter(string a, bool b)
        {
            // The whole pass runs inside the VOFf(true) scope, which is disposed even on the early
            // return below.
            using(this.VOFf(true))
            {
                // Separators are collected first so that only non-separators are matched against
                // the text.
                var separators = eVaz.mVap.CVkx<TItem>(this.Items, new LVaf.gVah<TItem, bool>(item => kUey.oUeI.OUe1((object)item)));
                foreach(var item in eVaz.mVap.wVks<TItem>(this.Items, separators))
                {
                    // Only items whose IsSelectableProperty is true are shown or hidden. The rest
                    // keep their current visibility.
                    if(global::Prototype.Library.Core.ControlExtensions.GetValue<bool>((object)item, Quaratia.Components.ComboBox.IsSelectableProperty))
                    {
                        // Empty filter text shows every such item. Otherwise the match is an
                        // ordinal, case-insensitive substring test, and items with null text are
                        // hidden.
                        string itemText = ((XOFN.YOFg)item).Text;
                        ((XOFN.YOFg)item).vO9I().Visible = (EVXj.StringExtensions.IsNullOrEmpty(a) || ((itemText != null) && (itemText.IndexOf(a, System.StringComparison.OrdinalIgnoreCase) >= 0)));
                    }
                }
                // A separator stays visible only if the first following item whose Visible is true
                // exists and is not itself a separator. In [Sep, A, Sep, B] with B hidden, the
                // second separator finds nothing after it and is hidden.
                foreach(var separator in separators)
                {
                    var index = this.IndexOfItem((XOFN.YOFg)separator);
                    var next = eVaz.mVap.vV7G<TItem>(
                        eVaz.mVap.qVCM<TItem>(this.Items, index + 1),
                        new pVaY.jVai<TItem>(item => ((XOFN.YOFg)item).Visible)
                    );
                    ((XOFN.YOFg)separator).vO9I().Visible = ((object)next != null) && !kUey.oUeI.OUe1((object)next);
                }
                if(b)
                {
                    // When reselection is asked for, a still-visible selected item is kept.
                    if(((object)this.GetSelectedItem() != null) && ((XOFN.YOFg)this.GetSelectedItem()).Visible)
                    {
                        return;
                    }
                    // Otherwise the first substring match is selected. If nothing matches, -1
                    // clears the selection.
                    this.SetSelectedIndex(this.FindItemIndex(a, false, true));
                }
            }
        }

        /// <summary>
        /// Parameter a is the text. When b is true, only an exact match counts. When c is true,
        /// partial matches use a substring test instead of a prefix test. Only non-separator,
        /// selectable items are considered, but index counts every item, so the result is a
        /// position in Items.
        /// </summary>
        public int FindItemIndex(string a, bool b = false, bool c = false)
        {
            int index = 0;
            int match = -1;
            foreach(var item in this.Items)
            {
                if(!kUey.oUeI.OUe1((object)item) && global::Prototype.Library.Core.ControlExtensions.GetValue<bool>((object)item, Quaratia.Components.ComboBox.IsSelectableProperty))
                {
                    string itemText = ((XOFN.YOFg)item).Text;
                    // An exact match uses the case-sensitive string.Equals and wins at once, even
                    // after a partial match. With items ["Banana","Ban"] and a = "Ban", index 0
                    // matches by prefix but index 1 is returned.
                    if(itemText.Equals(a))
                    {
                        return index;
                    }
                    if(!b && (match < 0))
                    {
                        bool found = c
                            ? itemText.IndexOf(a, System.StringComparison.CurrentCultureIgnoreCase) >= 0
                            : itemText.StartsWith(a, true, null);
                        if(found)
                        {
                            // Only the first partial match is kept. It is returned if no exact
                            // match follows.
                            match = index;
                        }
                    }
                }
                index = index + 1;
            }
            return match;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetSearchStartIndex()
        {
            // With no selection this is Count, one past the last index, so 4 items give 4.
            // Otherwise it is the index after the primary selection.
            return this.GetSelectedIndex() == -1
                ? this.GetLastIndex() + 1
                : this.GetSelectedIndex() + 1;
        }
        public void ApplySelectionVisuals()
        {
            // With selection disabled, no container's Selected flag is set.
            if(!this.SelectionEnabled)
            {
                return;
            }
            if(this.MultiSelect)
            {
                // In multi-select mode, every selected container that is still selectable is
                // marked. Each one is scrolled into view unless a suppressed mouse selection is in
                // progress.
                foreach(var gV in eVaz.mVap.CVkx<gU7K.WU7S<TItem>>(
                    this.GetSelectedContainers(),
                    new LVaf.gVah<gU7K.WU7S<TItem>, bool>(ItemList<TItem>.IsSelectable)
                ))
                {
                    gV.Selected = true;
                    if(!this.SuppressScrollOnMouseSelect || !this.MouseSelecting)
                    {
                        var gW = this.eO9N();
                        if(gW != null)
                        {
                            gW.LUzM(gV);
                        }
                    }
                }
                return;
            }
            // In single-select mode, only the primary item's parent container is marked and
            // scrolled to.
            if((object)this.GetSelectedItem() != null)
            {
                var gX = (gU7K.WU7S<TItem>)this.GetSelectedItem().vO9I();
                gX.Selected = true;

                // Marking is done before this check, so a suppressed mouse selection still shows
                // as selected; only the scroll is skipped.
                if(this.SuppressScrollOnMouseSelect && this.MouseSelecting)
                {
                    return;
                }
                var gY = this.eO9N();
                if(gY != null)
                {
                    gY.LUzM(gX);
                }
            }
        }
        private void ClearSelectionVisuals()
        {
            // Uses the same guard as ApplySelectionVisuals. When selection is disabled, flags set
            // earlier are left as they are.
            if(!this.SelectionEnabled)
            {
                return;
            }
            if(this.MultiSelect)
            {
                // Only containers that are currently selectable are unmarked, matching the set
                // that ApplySelectionVisuals marks.
                using(var hf = eVaz.mVap.CVkx<gU7K.WU7S<TItem>>(this.GetSelectedContainers(), new LVaf.gVah<gU7K.WU7S<TItem>, bool>(ItemList<TItem>.IsSelectable)).GetEnumerator())
                {
                    while(hf.MoveNext())
                    {
                        hf.Current.Selected = false;
                    }
                }
                return;
            }
            if((object)this.GetSelectedItem() != null)
            {
                ((gU7K.WU7S<TItem>)this.GetSelectedItem().vO9I()).Selected = false;
            }
        }
        /// <summary>
        /// Parameter a selects index 0 when nothing is selected and the list is not empty.
        /// Parameter b collapses a multi-selection to its primary index.
        /// </summary>
        public void RefreshSelection(bool a = false, bool b = false)
        {
            // Clamps an index left past the end. With 3 items and index 5 selected, index 2 is
            // selected. An empty list gives -1, which clears the selection.
            if(this.GetSelectedIndex() > this.GetLastIndex())
            {
                this.SetSelectedIndex(this.GetLastIndex());
                return;
            }
            if(this.GetSelectedIndex() < 0)
            {
                if(a && (this.GetCount() > 0))
                {
                    this.SetSelectedIndex(0);
                }
                return;
            }
            if(b && (this.SelectedIndices.Count > 1))
            {
                // Collapses the selection because SetSelectedIndex does not return early while
                // more than one index is stored.
                this.SetSelectedIndex(this.GetSelectedIndex());
                return;
            }
            // When nothing needs to change, this still reapplies the visuals and notifies
            // subscribers.
            this.OnSelectionChanged();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void AddItemClick(System.EventHandler<q1JU.P1J1> a)
        {
            // Created lazily, like the other weak events.
            if(this.itemClick == null)
            {
                this.itemClick = new lIy9.WeakEvent<q1JU.P1J1>();
            }
            this.itemClick.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void RemoveItemClick(System.EventHandler<q1JU.P1J1> a)
        {
            var v = this.itemClick;
            if(v != null)
            {
                v.Remove(a);
                return;
            }
        }
        private void HandleItemClick(object a, q1JU.P1J1 b)
        {
            // Clicks on unselectable containers neither change the selection nor raise itemClick.
            if(!ItemList<TItem>.IsSelectable((gU7K.WU7S<TItem>)a))
            {
                return;
            }
            var presenter = this.GetItemsPresenter();
            if(presenter != null)
            {
                presenter.rU6R();
            }
            // Selection from a click needs CO95() to be true and zLXd() to be false. The itemClick
            // event below is raised either way.
            if(this.CO95() && (!this.zLXd()))
            {
                // The sender is the container, so its Content is mapped back to a position in
                // Items.
                var d = this.IndexOfItem((XOFN.YOFg)((dUED.iUEk<TItem>)a).Content);
                this.SetClickHandled(true);
                if(this.MultiSelect && eVaz.mVap.yV7Q<int>(this.SelectedIndices))
                {
                    // When B1pc() is true, the click toggles the item. A selected item is removed
                    // unless it is the only one, in which case SelectSingle leaves it. An
                    // unselected item is added.
                    if(B12G.C123.B1pc())
                    {
                        if(this.SelectedIndices.Contains(d))
                        {
                            if(this.SelectedIndices.Count > 1)
                            {
                                this.RemoveFromSelection(d);
                            }
                            else
                            {
                                this.SelectSingle(d);
                            }
                        }
                        else
                        {
                            this.AddToSelection(d);
                        }
                    }
                    else if(B12G.C123.M1pI())
                    {
                        // When M1pI() is true, the selection becomes the range from the primary
                        // index to the clicked index.
                        this.SelectRange(this.GetSelectedIndex(), d);
                    }
                    else if(this.SelectedIndices.Contains(d))
                    {
                        // A plain click on an item already in a multi-selection keeps the
                        // selection and marks the click unhandled. HandleItemMouseMove can then
                        // collapse the selection to that item.
                        this.SetClickHandled(false);
                    }
                    else
                    {
                        this.SelectSingle(d);
                    }
                }
                else
                {
                    this.SelectSingle(d);
                }
            }
            // Raised with the container as sender after any selection change, so handlers see the
            // new selection.
            var handlers = this.itemClick;
            if(handlers != null)
            {
                handlers.Raise(a, b);
            }
        }
        private void SelectSingle(int a)
        {
            // Changes the selection only if the index differs or several are selected. Otherwise
            // the click counts as unhandled.
            if((a != this.GetSelectedIndex()) || (this.SelectedIndices.Count > 1))
            {
                this.SetSelectedIndex(a);
                return;
            }
            this.SetClickHandled(false);
        }
        private void HandleItemMouseMove(object a, b14t.c14w b)
        {
            // Uses the same gate as click selection. Without CO95(), or while zLXd() is true,
            // moving the mouse does nothing.
            if(!this.CO95()||this.zLXd())
            {
                return;
            }
            if(this.MultiSelect)
            {
                // Without B1pc() or M1pI(), moving over a member of a multi-selection collapses
                // the selection to that member. Moving over a non-member in that state does
                // nothing further.
                if((this.SelectedIndices.Count > 1) && (!B12G.C123.B1pc()) && (!B12G.C123.M1pI()))
                {
                    var c = this.IndexOfItem((XOFN.YOFg)((dUED.iUEk<TItem>)a).Content);
                    if(this.SelectedIndices.Contains(c))
                    {
                        this.SelectSingle(c);
                    }
                    return;
                }
            }
            if(this.GetItemsPresenter() != null)
            {
                if(this.GetItemsPresenter().PUPz())
                {
                    // After a click was handled, the presenter path is skipped so the click's
                    // result stands.
                    if(this.GetClickHandled())
                    {
                        return;
                    }
                    else
                    {
                        // Passes the first child under the point that has a non-null XObJ string
                        // to IU6C.
                        foreach(var d in ((YOL6.TOLR)a).dOFR(b.g14h()))
                        {
                            if(global::Prototype.Library.Core.ControlExtensions.GetValue<string>(d, XOFN.YOFg.XObJ) != null)
                            {
                                this.GetItemsPresenter().IU6C(d);
                                break;
                            }
                        }
                    }
                }
            }
        }
        private void HandleItemPreviewMouseDown(object a, q1JU.P1J1 b)
        {
            // Set before anything else so that mouse moves during the press skip the presenter
            // path.
            this.SetClickHandled(true);
            if(this.GetItemsPresenter() != null)
            {
                this.GetItemsPresenter().rU6R();
            }
            this.TFrM(b);
        }
        private void HandleItemDoubleClick(object a, q1JU.P1J1 b)
        {
            bool c;
            // Activation runs only when double-click activation is on and CO95() is true. Its
            // result is written to the event args and to clickHandled.
            c = (this.GetActivateOnDoubleClick() && this.CO95())? this.ActivateSelectedItem() : false;
            b.b1Jm(c);
            this.SetClickHandled(c);
        }
        private void HandleItemMouseUp(object a, q1JU.P1J1 b)
        {
            // While dUJF() holds on the popup, mouse-up does nothing.
            if((this.Popup != null) && this.Popup.dUJF())
            {
                return;
            }
            // Without click activation, mouse-up only tries to close the popup.
            if(!this.GetActivateOnClick())
            {
                this.ClosePopup();
                return;
            }
            // Activation and closing happen only for selectable containers.
            if(ItemList<TItem>.IsSelectable((gU7K.WU7S<TItem>)a))
            {
                this.ActivateSelectedItem();
                this.ClosePopup();
            }
        }
        public bool ClosePopup()
        {
            // Returns true only when it actually hid a visible popup. When eUJq() is true, the
            // popup stays open and the result is false.
            if(this.Popup != null)
            {
                if(this.Popup.Visible)
                {
                    if(this.Popup.eUJq())
                    {
                        return false;
                    }
                    else
                    {
                        this.Popup.Visible = false;
                        return true;
                    }
                }
            }
            return false;
        }
        private void HandleItemMouseDown(object a, q1JU.P1J1 b)
        {
            if(this.SuppressMouseDownSelection)
            {
                return;
            }
            // A popup that exists but is hidden blocks mouse-down selection. With no popup at all,
            // selection proceeds.
            if((this.Popup != null) && !this.Popup.Visible)
            {
                return;
            }
            var container = (gU7K.WU7S<TItem>)a;
            // Only non-left buttons set MouseSelecting, so only those selections can skip the
            // scroll. The flag is reset right after.
            if(b.J1JM() != Quaratia.Platform.AxMouseButtons.Left)
            {
                this.MouseSelecting = true;
            }
            // Pressing on an unselectable container clears the selection instead of leaving the
            // old one.
            this.SetSelectedIndex((ItemList<TItem>.IsSelectable(container)?this.IndexOfContainer(container) : -1));
            this.MouseSelecting = false;
        }
        private void HandleItemMouseEnter(object a, System.EventArgs b)
        {
            var gg = (gU7K.WU7S<TItem>)a;
            // Hover selects only when hover selection is active, YOs7() holds and the container is
            // selectable.
            if(this.IsHoverSelectionActive() && gg.YOs7() && ItemList<TItem>.IsSelectable(gg))
            {
                this.SetSelectedIndex(this.vOFK(gg));
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void AddItemActivated(System.EventHandler<P14K.o14S<TItem>> a)
        {
            if(this.itemActivated == null)
            {
                this.itemActivated = new lIy9.WeakEvent<P14K.o14S<TItem>>();
            }
            this.itemActivated.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void RemoveItemActivated(System.EventHandler<P14K.o14S<TItem>> a)
        {
            var v = this.itemActivated;
            if(v != null)
            {
                v.Remove(a);
                return;
            }
        }
        internal void RaiseItemActivated(P14K.o14S<TItem> a)
        {
            // Handlers run before the optional clear, so they still see the activated item as
            // selected.
            var gh = this.itemActivated;
            if(!(gh == null))
            {
                gh.Raise(this, a);
            }
            if(this.GetClearSelectionAfterActivate())
            {
                this.ClearSelection();
                return;
            }
        }
        public bool ActivateSelectedItem()
        {
            var a = this.GetSelectedItem();
            if((object)a != null)
            {
                var b = new P14K.o14S<TItem>(a);
                this.RaiseItemActivated(b);
                // The result is read from the args after handlers have run, so handlers decide it.
                // The clear-after-activate step does not change it. With no selected item the
                // result is false and no event is raised.
                return b.J14C();
            }
            return false;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void AddItemAdded(System.EventHandler<V15o.N15m<gU7K.WU7S<TItem>>> a)
        {
            if(this.itemAdded == null)
            {
                this.itemAdded = new lIy9.WeakEvent<V15o.N15m<gU7K.WU7S<TItem>>>();
            }
            this.itemAdded.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void RemoveItemAdded(System.EventHandler<V15o.N15m<gU7K.WU7S<TItem>>> a)
        {
            var v = this.itemAdded;
            if(v != null)
            {
                v.Remove(a);
                return;
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void AddItemRemoved(System.EventHandler<V15o.N15m<gU7K.WU7S<TItem>>> a)
        {
            if(this.itemRemoved == null)
            {
                this.itemRemoved = new lIy9.WeakEvent<V15o.N15m<gU7K.WU7S<TItem>>>();
            }
            this.itemRemoved.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void RemoveItemRemoved(System.EventHandler<V15o.N15m<gU7K.WU7S<TItem>>> a)
        {
            var v = this.itemRemoved;
            if(v != null)
            {
                v.Remove(a);
                return;
            }
        }

        protected static XOFN.YOFg GetContent(XOFN.YOFg a)
        {
            // A container's content is its first child, so this reverses InsertItem's wrapping.
            return a.mOFa(0);
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal double GetMaxItemWidth()
        {
            return this.maxItemWidth;
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal void SetMaxItemWidth(double a)
        {
            this.maxItemWidth = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Nullable<BAW8.BoundingBox> GetSeparatorPadding()
        {
            return this.separatorPadding;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSeparatorPadding(System.Nullable<BAW8.BoundingBox> a)
        {
            this.separatorPadding = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public BAW8.BoundingBox GetEffectiveSeparatorPadding()
        {
            // Without an explicit value, separators get no horizontal padding, a top of item top +
            // 2 and the item bottom. Default (2,3,2,3) gives (0,5,0,3).
            return !this.GetSeparatorPadding().HasValue
                ? new BAW8.BoundingBox(0d, this.GetItemPadding().Top + 2d, 0d, this.GetItemPadding().Bottom)
                : this.GetSeparatorPadding().GetValueOrDefault();
        }

        public void InsertItem(int a, TItem item)
        {
            var rQ = this.GetItemPadding();
            // Separators are forced unselectable, sized to the list's width and given separator
            // padding.
            if(kUey.oUeI.OUe1((object)item))
            {
                global::Prototype.Library.Core.ControlExtensions.SetValue<bool>((object)item, Quaratia.Components.ComboBox.IsSelectableProperty, false);
                ((XOFN.YOFg)item).Width = this.Width;
                rQ = this.GetEffectiveSeparatorPadding();
            }
            else
            {
                // Any other item with a positive IndentProperty gets that indent on both sides.
                // Indent 10 with default padding gives (10,3,10,3).
                var rS = global::Prototype.Library.Core.ControlExtensions.GetValue<double>((object)item, Quaratia.Components.ComboBox.IndentProperty);
                if(rS > 0d)
                {
                    rQ = new BAW8.BoundingBox(rS, this.GetItemPadding().Top, rS, this.GetItemPadding().Bottom);
                }
            }
            var v = new gU7K.WU7S<TItem>();
            v.Padding = rQ;
            // The height always adds the list's item padding height, even for separators, which
            // use their own padding.
            v.Height = System.Math.Max(((XOFN.YOFg)item).Height, ((XOFN.YOFg)item).yO9v()) + this.GetItemPadding().Height;
            v.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            // Stretches horizontally only when vO9I() is a VUXB.cUXi, and otherwise aligns near.
            v.HorizontalAlignment = ((((object)this.vO9I()) is VUXB.cUXi)?Quaratia.Platform.LayoutAlignment.Stretch : Quaratia.Platform.LayoutAlignment.Near);
            v.Content = item;
            // The container's visibility starts from the item's lO9a().
            // HandleItemVisibilityChanged keeps the two in step afterwards.
            v.Visible = ((XOFN.YOFg)item).lO9a();
            var rQ2 = v;
            // The width maximum only grows here. RemoveContainer and ClearItems are the places
            // that lower it.
            this.SetMaxItemWidth(System.Math.Max(this.GetMaxItemWidth(), rQ2.oU7k()));
            this.jOFu(a, rQ2, true);
            this.AUDT(rQ2);
            ((XOFN.YOFg)item).jFry(false);
            ((XOFN.YOFg)item).UO9S(false);
            // A label names itself with its text. A content host with a label inside takes that
            // label's text. Anything else gets an empty name.
            if(this.GetAssignAccessibleNames())
            {
                var rI = ((object)item as nUd5.yUdP);
                if(rI != null)
                {
                    global::Prototype.Library.Core.ControlExtensions.SetValue<string>(rI, XOFN.YOFg.XObJ, rI.Text);
                }
                else
                {
                    var rK = ((object)item as HUwh.IUwm);
                    if(rK != null)
                    {
                        var rN = rK.Content;
                        var rM = ((object)rN as nUd5.yUdP);
                        global::Prototype.Library.Core.ControlExtensions.SetValue<string>(rN, XOFN.YOFg.XObJ, rM == null? "" : rM.Text);
                    }
                    else
                    {
                        global::Prototype.Library.Core.ControlExtensions.SetValue<string>((object)item, XOFN.YOFg.XObJ, "");
                    }
                }
            }
            var gt = this.itemAdded;
            if(!(gt == null))
            {
                // Subscribers receive the new container rather than the item.
                gt.Raise(this, new V15o.N15m<gU7K.WU7S<TItem>>(rQ2));
            }
        }
        private void HandleItemSizeChanged(object a, System.EventArgs b)
        {
            var rQ = (gU7K.WU7S<TItem>)a;
            var rI = ItemList<TItem>.GetContent(rQ);
            // Separators follow the container's width exactly.
            if(kUey.oUeI.OUe1(rI))
            {
                rI.Width = rQ.Width;
            }
            else if((object)rI is nUd5.yUdP)
            {
                // Labels are narrowed by twice their indent. A container 200 wide with indent 10
                // gives a label 180 wide.
                rI.Width = rQ.Width - (2d*global::Prototype.Library.Core.ControlExtensions.GetValue<double>(rI, Quaratia.Components.ComboBox.IndentProperty));
            }
            // Resizing can only raise the width maximum.
            this.SetMaxItemWidth(System.Math.Max(this.GetMaxItemWidth(), rQ.oU7k()));
            return;
        }
        public void AddItem(TItem item)
        {
            this.InsertItem(this.GetCount(), item);
        }
        public void AddText(string a)
        {
            this.InsertText(this.GetCount(), a);
        }
        public void InsertText(int a, string b)
        {
            // Text entries are wrapped in a new label and then cast to TItem. TItem must accept
            // that label type, or the cast throws InvalidCastException.
            var label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Text = b;
            label.UO9S(false);
            this.InsertItem(a, (TItem)(object)label);
        }
        public void RemoveItem(XOFN.YOFg a)
        {
            // Items are removed through their parent container. The item must still be hosted, or
            // the cast fails.
            this.RemoveContainer((gU7K.WU7S<TItem>)a.vO9I());
        }
        private void RemoveContainer(gU7K.WU7S<TItem> a)
        {
            this.PUDb(a);
            this.ALWB(a);
            // A full rescan is needed only when the removed container was at least as wide as the
            // current maximum. Otherwise the maximum still holds.
            if(a.oU7k() >= this.GetMaxItemWidth())
            {
                this.SetMaxItemWidth(0d);
                using(var it = eVaz.mVap.qVk1<gU7K.WU7S<TItem>>(this.mOsB()).GetEnumerator())
                {
                    while(it.MoveNext())
                    {
                        var iq = it.Current;
                        this.SetMaxItemWidth(System.Math.Max(this.GetMaxItemWidth(), iq.oU7k()));
                    }
                }
            }
            // SelectedIndices is not adjusted here. RefreshSelection can clamp an index that now
            // lies past the end.
            var iu = this.itemRemoved;
            if(!(iu == null))
            {
                iu.Raise(this, new V15o.N15m<gU7K.WU7S<TItem>>(a));
            }
        }
        public void RemoveAt(int a)
        {
            this.RemoveContainer(this.GetContainerAt(a));
        }
        public void AddRange(System.Collections.Generic.IEnumerable<TItem> a)
        {
            // Every item is added inside a single VOFf(true) scope rather than one scope per item.
            using(this.VOFf(true))
            {
                using(var it = a.GetEnumerator())
                {
                    while(it.MoveNext())
                    {
                        var iB = it.Current;
                        this.AddItem(iB);
                    }
                }
            }
        }
        public void AddItems(params TItem[] items)
        {
            this.AddRange(items);
        }

        public System.Collections.Generic.IEnumerable<TItem> Items
        {
            get
            {
                // Each container's first child is cast to TItem, so these casts need every child
                // to be a TItem.
                return eVaz.mVap.Select<XOFN.YOFg, TItem>(this.mOsB(), new LVaf.gVah<XOFN.YOFg, TItem>(control => (TItem)control.mOFa(0)));
            }
            set
            {
                using(this.VOFf(true))
                {
                    this.ClearItems();
                    // Setting null only clears the list.
                    if(value != null)
                    {
                        using(var kr = value.GetEnumerator())
                        {
                            while(kr.MoveNext())
                            {
                                var ks = kr.Current;
                                this.AddItem(ks);
                            }
                        }
                    }
                }
            }
        }
        public TItem GetItemAt(int a)
        {
            // Returns default for any index that fails the IsBetween check against CV6u(this).
            if(!global::Utilities.Numerics.NumericExtensions.IsBetween(a, 0, eVaz.mVap.CV6u(this), true))
            {
                return default(TItem);
            }
            return (TItem)this.mOFa(a).mOFa(0);
        }
        public gU7K.WU7S<TItem> GetContainerAt(int a)
        {
            if(!global::Utilities.Numerics.NumericExtensions.IsBetween(a, 0, eVaz.mVap.CV6u(this), true))
            {
                return null;
            }
            return (gU7K.WU7S<TItem>)this.mOFa(a);
        }
        public int GetCount()
        {
            return this.SOFl();
        }
        public int IndexOfItem(XOFN.YOFg a)
        {
            // An item not found in Items gives -1 rather than a container lookup.
            return !eVaz.mVap.IVRU<XOFN.YOFg>(this.Items, a)
                ? -1
                : this.vOFK(a.vO9I());
        }
        public int IndexOfContainer(XOFN.YOFg a)
        {
            return this.vOFK(a);
        }
        public void ClearItems()
        {
            // Removes every item through RemoveItem, so each removal raises itemRemoved. The width
            // maximum is then set to 0.
            foreach(var v in eVaz.mVap.lVD1<TItem>(this.Items))
            {
                this.RemoveItem(v);
            }
            this.SetMaxItemWidth(0d);
        }
        private static void HandleItemVisibilityChanged(object a, System.EventArgs b)
        {
            var rI = (XOFN.YOFg)a;
            // Mirrors the item's lO9a() onto its container, which IsSelectable and navigation
            // read.
            rI.vO9I().Visible = rI.lO9a();
        }
        protected internal override void OL0r(S18i.p18b a)
        {
            // The list handles the key first, so base handling sees any handled flag this sets.
            this.HandleKeyDown(a);
            base.OL0r(a);
        }
        public void HandleKeyDown(S18i.p18b a)
        {
            // Keys are ignored when L18v() holds, when zLXd() holds, or when selection is
            // disabled.
            if(a.L18v() || this.zLXd() || !this.SelectionEnabled)
            {
                return;
            }
            var key = a.l18X();
            switch(key)
            {
                case Quaratia.Constants.AxKeys.PageUp: this.PageUp(); a.J18n(true); break;
                case Quaratia.Constants.AxKeys.PageDown: this.PageDown(); a.J18n(true); break;
                case Quaratia.Constants.AxKeys.End: this.SelectToLast(); a.J18n(true); break;
                case Quaratia.Constants.AxKeys.Home: this.SelectToFirst(); a.J18n(true); break;
                case Quaratia.Constants.AxKeys.Up: this.SelectPrevious(); a.J18n(true); break;
                case Quaratia.Constants.AxKeys.Down: this.SelectNext(); a.J18n(true); break;
                // F2 calls QU6P(null) only when the presenter's PUPz() holds and the ancestor is a
                // yU6B.OU6i. The key counts as handled either way.
                case Quaratia.Constants.AxKeys.F2:
                var presenter = this.GetItemsPresenter();
                if((presenter != null) && presenter.PUPz())
                {
                    var scroller = (object)this.eO9N() as yU6B.OU6i;
                    if(scroller != null)
                    {
                        scroller.QU6P(null);
                    }
                }
                a.J18n(true);
                break;
            }
            // Activation and clear keys are checked after the switch, so one key can both navigate
            // and activate. The handled flag then takes the activation result.
            if(eVaz.mVap.IVRU<Quaratia.Constants.AxKeys>(this.GetActivationKeys(), key))
            {
                a.J18n(this.ActivateSelectedItem());
            }
            if(eVaz.mVap.IVRU<Quaratia.Constants.AxKeys>(this.GetClearSelectionKeys(), key))
            {
                // A clear key counts as handled only when something was actually selected.
                if((object)this.GetSelectedItem() != null)
                {
                    this.SetSelectedItem(default(TItem));
                    a.J18n(true);
                }
            }
        }
        public void SelectOrExtend(int a)
        {
            // When either B1pc() or M1pI() is true, the index is added to the selection; otherwise
            // it replaces the selection.
            if(B12G.C123.B1pc() || B12G.C123.M1pI())
            {
                this.AddToSelection(a);
                return;
            }
            this.SetSelectedIndex(a);
        }
        public void ExtendSelection(int a, int b)
        {
            if(B12G.C123.B1pc() || B12G.C123.M1pI())
            {
                // Adds each index from Range(a, b) one at a time, so every addition raises its own
                // change notification.
                using(var i4 = global::Utilities.Numerics.NumericExtensions.Range(a, b).GetEnumerator())
                {
                    while(i4.MoveNext())
                    {
                        var i5 = i4.Current;
                        this.AddToSelection(i5);
                    }
                }
                return;
            }
            this.SetSelectedIndex(b);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetSelectionStart()
        {
            return eVaz.mVap.mVCu(this.SelectedIndices);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int GetSelectionEnd()
        {
            return eVaz.mVap.RVC5(this.SelectedIndices);
        }
        public void SelectPrevious()
        {
            // With nothing selected, moving up starts from the last selectable index.
            if(eVaz.mVap.IsEmpty(this.SelectedIndices))
            {
                this.SetSelectedIndex(this.GetLastSelectableIndex());
                return;
            }
            // At the first selectable index, the selection wraps to the last selectable index or
            // stays put.
            if(this.GetSelectionStart() == this.GetFirstSelectableIndex())
            {
                this.SelectOrExtend(this.GetWrapNavigation()
                    ? this.GetLastSelectableIndex()
                    : this.GetFirstSelectableIndex());
                return;
            }
            int index = this.GetSelectionStart() - 1;
            // Steps back over unselectable containers but never past the first selectable index.
            // From 3 with index 2 unselectable it lands on 1; if 1 is also unselectable it lands
            // on the first selectable, 0.
            while((index > this.GetFirstSelectableIndex()) && !ItemList<TItem>.IsSelectable(this.GetContainerAt(index)))
            {
                index = index - 1;
            }
            if(index > -1)
            {
                this.SelectOrExtend(index);
            }
        }
        public void SelectNext()
        {
            // With nothing selected, moving down starts at the first selectable index.
            if(eVaz.mVap.IsEmpty(this.SelectedIndices))
            {
                this.SetSelectedIndex(this.GetFirstSelectableIndex());
                return;
            }
            if(this.GetSelectionEnd() == this.GetLastSelectableIndex())
            {
                this.SelectOrExtend(this.GetWrapNavigation()
                    ? this.GetFirstSelectableIndex()
                    : this.GetLastSelectableIndex());
                return;
            }
            int index = this.GetSelectionEnd() + 1;
            // Steps forward over unselectable containers but stops at the last selectable index.
            // From 4 with 5 unselectable and 6 selectable, it lands on 6.
            while((index < this.GetLastSelectableIndex()) && !ItemList<TItem>.IsSelectable(this.GetContainerAt(index)))
            {
                index = index + 1;
            }
            if(index <= this.GetLastSelectableIndex())
            {
                this.SelectOrExtend(index);
            }
        }
        private static bool IsSelectable(gU7K.WU7S<TItem> a)
        {
            var rI = ItemList<TItem>.GetContent(a);
            // A container is selectable only if it is visible, its content has
            // IsSelectableProperty set, and the content is not a separator.
            return (a.Visible && global::Prototype.Library.Core.ControlExtensions.GetValue<bool>(rI, Quaratia.Components.ComboBox.IsSelectableProperty))? !kUey.oUeI.OUe1(rI) : false;
        }
        public void PageUp()
        {
            if(eVaz.mVap.IsEmpty(this.SelectedIndices))
            {
                this.SetSelectedIndex(this.GetLastSelectableIndex());
                return;
            }
            if(this.GetSelectionStart() == this.GetFirstSelectableIndex())
            {
                this.SelectOrExtend(this.GetWrapNavigation()
                    ? this.GetLastSelectableIndex()
                    : this.GetFirstSelectableIndex());
                return;
            }
            // Moves back by the page size, clamped at the first selectable index. Start 12 gives
            // 7, and if 7 is unselectable the loop moves on to 6.
            int index = global::Utilities.Numerics.NumericExtensions.Max(this.GetSelectionStart() - this.GetPageSize(), this.GetFirstSelectableIndex());
            while((index > this.GetFirstSelectableIndex()) && !ItemList<TItem>.IsSelectable(this.GetContainerAt(index)))
            {
                index = index - 1;
            }
            // Without B1pc() or M1pI(), this just selects the target. With either one, every index
            // in the range is added.
            this.ExtendSelection(this.GetSelectionStart(), index);
        }
        public void PageDown()
        {
            if(eVaz.mVap.IsEmpty(this.SelectedIndices))
            {
                this.SetSelectedIndex(this.GetFirstSelectableIndex());
                return;
            }
            if(this.GetSelectionEnd() == this.GetLastSelectableIndex())
            {
                this.SelectOrExtend(this.GetWrapNavigation()
                    ? this.GetFirstSelectableIndex()
                    : this.GetLastSelectableIndex());
                return;
            }
            // Moves forward by the page size, clamped at the last selectable index. End 3 with
            // last selectable 6 gives min(8, 6) = 6.
            int index = global::Utilities.Numerics.NumericExtensions.Min(this.GetSelectionEnd() + this.GetPageSize(), this.GetLastSelectableIndex());
            while((index < this.GetLastSelectableIndex()) && !ItemList<TItem>.IsSelectable(this.GetContainerAt(index)))
            {
                index = index + 1;
            }
            this.ExtendSelection(this.GetSelectionEnd(), index);
        }
        public void SelectToFirst()
        {
            // Covers the primary index up to the first selectable index. Without B1pc() or M1pI(),
            // only the first selectable index ends up selected.
            this.ExtendSelection(this.GetSelectedIndex(), this.GetFirstSelectableIndex());
        }
        public void SelectToLast()
        {
            this.ExtendSelection(this.GetSelectedIndex(), this.GetLastSelectableIndex());
        }

        public override void OnPaint(f1JK.i1Ju a)
        {
            // The drawing surface is taken before base painting so the border can be drawn on top
            // afterwards.
            var fu = a.a1Jl();
            base.OnPaint(a);
            // The rounded one-unit border is drawn only when ALai() and tOHB() hold and the border
            // style is FixedSingle.
            if(this.ALai() && this.tOHB() && (this.IOs9() == Quaratia.Platform.BorderStyle.FixedSingle))
            {
                fu.nFgu(gUig.yUir.zUBD().PrimaryBorderColor.VABz(1d), AAfl.ShapePath.CreateRoundedRectangle((System.Object)this.wO9U(), (BAW8.BoundingBox?)new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox, 0d));
            }
        }
        public override string ToString()
        {
            // Appends the text from ULf1(34912) and the current item count to the base string.
            return base.ToString() + lLQ0.ELQe.ULf1(34912) + this.GetCount().ToString();
        }
    }
}
