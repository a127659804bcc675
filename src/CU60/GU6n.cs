using System;
using System.Collections.Generic;
using System.Linq;

namespace CU60
{
    /// <summary>
    /// Build A's list control: a scroll view (YUp2.JUpJ) whose content is an item list
    /// (NU76.ItemList, which finds this control as its presenter through eO9N). It keeps the
    /// move, remove and edit flags of the selection and raises their change events. Build B's
    /// twin is f21.ListWidget on kWb.uWV; its drag-and-drop reordering is not carried over here.
    /// </summary>
    public class GU6n<TItem> : YUp2.JUpJ, IEnumerable<TItem> where TItem : XOFN.YOFg
    {
        /// <summary>The item list shown in the scroll view.</summary>
        public readonly NU76.ItemList<TItem> DU5J;

        private bool textEditable;
        private int minimumItemCount;
        private bool canMoveUp;
        private bool canMoveDown;
        private bool canRemoveSelection;
        private bool hasSingleSelection;
        private bool canEditSelection;
        private XOFN.YOFg clickedItem;
        private readonly pIyO.SimpleWeakEvent selectionChanged = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent itemsMoved = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent canMoveUpChanged = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent canMoveDownChanged = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent canRemoveSelectionChanged = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent hasSingleSelectionChanged = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent canEditSelectionChanged = new pIyO.SimpleWeakEvent();

        /// <summary>
        /// One timer for all lists: a second, slow click on an item of an editable list starts
        /// editing it once the double-click time has passed without another click.
        /// </summary>
        private static System.Windows.Forms.Timer slowClickTimer;
        private static GU6n<TItem> slowClickWidget;

        public GU6n(string selector = null) : base(selector, true, false, null)
        {
            eUzG(true);
            NU76.ItemList<TItem> list = new NU76.ItemList<TItem>(false);
            list.SetClearSelectionOnMouseLeave(true);
            list.jFry(true);
            list.SetItemPadding(new BAW8.BoundingBox(7d, 5d, 2d, 5d));
            list.SetActivateOnDoubleClick(true);
            DU5J = list;
            Content = list;
            DU5J.AddSelectionChanged(new EventHandler(OnListSelectionChanged));
            eOsH(Quaratia.Platform.BorderStyle.FixedSingle);
        }

        public IEnumerable<TItem> Items
        {
            get { return DU5J.Items; }
            set { DU5J.Items = value; }
        }

        /// <summary>The number of items.</summary>
        public int gU6K()
        {
            return DU5J.GetCount();
        }

        /// <summary>The selected index; -1 when nothing is selected.</summary>
        public int KUP9()
        {
            return DU5J.GetSelectedIndex();
        }

        public void EUPH(int index)
        {
            DU5J.SetSelectedIndex(index);
        }

        public TItem FUPi()
        {
            return DU5J.GetSelectedItem();
        }

        public void kUPB(TItem item)
        {
            DU5J.SetSelectedItem(item);
        }

        /// <summary>The indices of the selected items.</summary>
        public zVPW.PVPe<int> QUPj()
        {
            return DU5J.SelectedIndices;
        }

        /// <summary>The padding around each item.</summary>
        public BAW8.BoundingBox qUPw()
        {
            return DU5J.GetItemPadding();
        }

        public void LUPt(BAW8.BoundingBox padding)
        {
            DU5J.SetItemPadding(padding);
        }

        /// <summary>The control host the list is drawn in.</summary>
        public Quaratia.UI.Controls.ControlHost hUPM()
        {
            return EUzH();
        }

        /// <summary>True while layout is suspended here or in the item list.</summary>
        public bool nUPX()
        {
            return zOHg() || DU5J.zOHg();
        }

        /// <summary>Whether the items can be renamed in place (F2 or a slow second click).</summary>
        public bool PUPz()
        {
            return textEditable;
        }

        public void TUPu(bool value)
        {
            textEditable = value;
        }

        /// <summary>The fewest items the list keeps: a removal that would go below it is refused.</summary>
        public int AU5y()
        {
            return minimumItemCount;
        }

        public void xU51(int value)
        {
            minimumItemCount = value;
        }

        /// <summary>The texts of the items.</summary>
        public IEnumerable<string> xUP5()
        {
            foreach (TItem item in DU5J.Items)
            {
                yield return item.Text;
            }
        }

        /// <summary>
        /// Replaces the items with one text label for each text; null leaves the list empty.
        /// </summary>
        public void zUP4(IEnumerable<string> texts)
        {
            using (VOFf(true))
            {
                gU6a();
                if (texts == null)
                {
                    return;
                }
                foreach (string text in texts)
                {
                    DU5J.AddText(text);
                }
            }
        }

        /// <summary>Announces the selection again; see ItemList.RefreshSelection.</summary>
        public void AU6l(bool selectFirstIfNone = false, bool collapseMultiSelection = false)
        {
            DU5J.RefreshSelection(selectFirstIfNone, collapseMultiSelection);
        }

        /// <summary>Removes every item.</summary>
        public void gU6a()
        {
            // Begin and end bracket both this control and the item list.
            dU6k();
            DU5J.ClearItems();
            dU67();
        }

        /// <summary>Suspends layout of this control and of its item list; pair with dU67.</summary>
        public void dU6k()
        {
            cOFv(true);
            DU5J.cOFv(true);
        }

        public void dU67()
        {
            rOFn();
            DU5J.rOFn();
        }

        public void HU6J(TItem item)
        {
            DU5J.AddItem(item);
        }

        /// <summary>Adds the items in one layout pass.</summary>
        public void GU6p(IEnumerable<TItem> items)
        {
            DU5J.AddRange(items);
        }

        /// <summary>The height of the item list, which the callers size the control to.</summary>
        public double QU5V()
        {
            return DU5J.Height;
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            foreach (TItem item in DU5J.Items)
            {
                yield return item;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public virtual void InsertItem(int index, TItem item)
        {
            DU5J.InsertItem(index, item);
        }

        public virtual void RemoveItem(XOFN.YOFg item)
        {
            DU5J.RemoveItem(item);
        }

        /// <summary>Starts editing the selected item's text, unless an edit is already open.</summary>
        public void QU6P(string text = null)
        {
            TItem item = FUPi();
            if (item == null)
            {
                return;
            }
            if (zLXd())
            {
                return;
            }
            KOsx(item, text);
        }

        /// <summary>
        /// Keys typed in an item's edit box: Up and Down leave the box and move the selection;
        /// Enter and Escape count as handled and give the focus back to the list.
        /// </summary>
        public void YU66(MU4H.IU49 editor, S18i.p18b e)
        {
            if (e.L18v())
            {
                return;
            }
            Quaratia.Constants.AxKeys key = e.Q18m();
            if (key == Quaratia.Constants.AxKeys.Up || key == Quaratia.Constants.AxKeys.Down)
            {
                Focus();
                DU5J.HandleKeyDown(e);
                e.J18n(true);
            }
            if (key == Quaratia.Constants.AxKeys.Escape)
            {
                ((oU7I.AU7V)(xU7g.jU7r)editor.vU4o()).Text = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(editor.vO9I(), XOFN.YOFg.XObJ);
            }
            e.J18n(e.L18v() || key == Quaratia.Constants.AxKeys.Enter || key == Quaratia.Constants.AxKeys.Escape);
            if (e.L18v())
            {
                Focus();
            }
        }

        /// <summary>Called by the item list when a click lands on an item of an editable list.</summary>
        public void IU6C(XOFN.YOFg item)
        {
            if (slowClickTimer == null)
            {
                slowClickTimer = new System.Windows.Forms.Timer();
                slowClickTimer.Interval = System.Windows.Forms.SystemInformation.DoubleClickTime;
                slowClickTimer.Tick += new EventHandler(SlowClickTimer_Tick);
            }
            slowClickTimer.Stop();
            slowClickWidget = this;
            clickedItem = item;
            slowClickTimer.Start();
        }

        /// <summary>
        /// Cancels a pending slow-click edit; the item list calls it on every press and selection
        /// change. The timer is shared, so this cancels the pending edit of any list.
        /// </summary>
        public void rU6R()
        {
            if (slowClickTimer != null)
            {
                slowClickTimer.Stop();
            }
            slowClickWidget = null;
        }

        private static void SlowClickTimer_Tick(object sender, EventArgs e)
        {
            slowClickTimer.Stop();
            GU6n<TItem> widget = slowClickWidget;
            slowClickWidget = null;
            if (widget == null || widget.clickedItem == null)
            {
                return;
            }
            XOFN.YOFg item = widget.clickedItem;
            widget.kLzV(item, global::Prototype.Library.Core.ControlExtensions.GetValue<string>(item, XOFN.YOFg.XObJ));
        }

        public void PU5m(EventHandler handler)
        {
            selectionChanged.Add(handler, true);
        }

        /// <summary>Raised when an item is activated (double click or an activation key).</summary>
        public void GU5W(EventHandler<P14K.o14S<TItem>> handler)
        {
            DU5J.AddItemActivated(handler);
        }

        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionState();
            selectionChanged.Raise(this, e);
        }

        protected internal void AUPg(EventArgs e)
        {
            itemsMoved.Raise(this, e);
        }

        protected void DUPN(int first, int last)
        {
            DU5J.SelectRange(first, last);
        }

        /// <summary>
        /// Moves the selected items to targetIndex, keeping their order, and selects them there.
        /// </summary>
        protected virtual void MoveSelectedItemsTo(int targetIndex)
        {
            if (DU5J.GetCount() == 0)
            {
                return;
            }
            using (VOFf(true))
            {
                // Highest index first, so that inserting every item at the same index restores
                // their order.
                List<int> indices = DU5J.SelectedIndices.OrderByDescending(index => index).ToList();
                // Removing the selection shifts the later items up: selected {1, 3} dropped at 5
                // go to 5 - 2 = 3.
                int newTargetIndex = targetIndex - indices.Count(index => index < targetIndex);
                // The items are taken before any removal shifts the indices.
                List<TItem> items = indices.Select(index => DU5J.GetItemAt(index)).ToList();
                foreach (TItem item in items)
                {
                    RemoveItem(item);
                }
                foreach (TItem item in items)
                {
                    InsertItem(newTargetIndex, item);
                }
                DUPN(newTargetIndex, newTargetIndex + items.Count - 1);
                AUPg(EventArgs.Empty);
            }
        }

        /// <summary>Moves the single selected item by offset; moves past either end are ignored.</summary>
        protected virtual void MoveSelectedItem(int offset)
        {
            if (KUP9() < 0)
            {
                return;
            }
            using (VOFf(true))
            {
                int to = KUP9() + offset;
                if (to >= 0 && to < gU6K())
                {
                    TItem item = FUPi();
                    RemoveItem(item);
                    InsertItem(to, item);
                    EUPH(to);
                }
            }
        }

        /// <summary>
        /// Moves each selected item one place up. Selected items already packed at the top stay:
        /// with {0, 1, 4} selected only 4 moves, to 3.
        /// </summary>
        public void qUPc()
        {
            if (!DU5J.MultiSelect)
            {
                MoveSelectedItem(-1);
                return;
            }
            using (VOFf(true))
            {
                List<int> indices = DU5J.SelectedIndices.OrderBy(index => index).ToList();
                List<int> newIndices = new List<int>();
                int first = 0;
                while (indices.Count > 0 && indices[0] == first)
                {
                    newIndices.Add(indices[0]);
                    indices.RemoveAt(0);
                    first++;
                }
                foreach (int index in indices)
                {
                    TItem item = DU5J.GetItemAt(index);
                    RemoveItem(item);
                    InsertItem(index - 1, item);
                    newIndices.Add(index - 1);
                }
                DU5J.SetSelection(newIndices);
                AUPg(EventArgs.Empty);
            }
        }

        /// <summary>Moves each selected item one place down; the mirror of qUPc.</summary>
        public void oUPV()
        {
            if (!DU5J.MultiSelect)
            {
                MoveSelectedItem(1);
                return;
            }
            using (VOFf(true))
            {
                List<int> indices = DU5J.SelectedIndices.OrderByDescending(index => index).ToList();
                List<int> newIndices = new List<int>();
                int last = gU6K() - 1;
                while (indices.Count > 0 && indices[0] == last)
                {
                    newIndices.Add(indices[0]);
                    indices.RemoveAt(0);
                    last--;
                }
                foreach (int index in indices)
                {
                    TItem item = DU5J.GetItemAt(index);
                    RemoveItem(item);
                    InsertItem(index + 1, item);
                    newIndices.Add(index + 1);
                }
                DU5J.SetSelection(newIndices);
                AUPg(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Recomputes the flags from the selection; each setter raises its event only on a change.
        /// </summary>
        private void UpdateSelectionState()
        {
            if (DU5J.SelectedIndices.Count == 0)
            {
                iU5j(false);
                WU5B(false);
                xU59(false);
                lU5L(false);
                UU5A(false);
                return;
            }
            List<int> indices = DU5J.SelectedIndices.OrderBy(index => index).ToList();
            // An item can move up when the selection is not one run packed at the top, and down
            // when it is not one run packed at the bottom.
            bool packedAtTop = true;
            for (int i = 0; i < indices.Count; i++)
            {
                if (indices[i] != i)
                {
                    packedAtTop = false;
                    break;
                }
            }
            bool packedAtBottom = true;
            int last = gU6K() - 1;
            for (int i = indices.Count - 1, expected = last; i >= 0; i--, expected--)
            {
                if (indices[i] != expected)
                {
                    packedAtBottom = false;
                    break;
                }
            }
            UU5A(!packedAtTop);
            lU5L(!packedAtBottom);
            // With a minimum of 0 a removal is always allowed.
            xU59(gU6K() - indices.Count >= minimumItemCount);
            bool single = indices.Count == 1;
            iU5j(single);
            WU5B(single);
        }

        public bool iU5O()
        {
            return canMoveUp;
        }

        public void UU5A(bool value)
        {
            if (canMoveUp != value)
            {
                canMoveUp = value;
                canMoveUpChanged.Raise(this, EventArgs.Empty);
            }
        }

        public void uU5S(EventHandler handler)
        {
            canMoveUpChanged.Add(handler, true);
        }

        public bool GU5q()
        {
            return canMoveDown;
        }

        public void lU5L(bool value)
        {
            if (canMoveDown != value)
            {
                canMoveDown = value;
                canMoveDownChanged.Raise(this, EventArgs.Empty);
            }
        }

        public void pU5l(EventHandler handler)
        {
            canMoveDownChanged.Add(handler, true);
        }

        public bool TU5s()
        {
            return canRemoveSelection;
        }

        public void xU59(bool value)
        {
            if (canRemoveSelection != value)
            {
                canRemoveSelection = value;
                canRemoveSelectionChanged.Raise(this, EventArgs.Empty);
            }
        }

        public void vU57(EventHandler handler)
        {
            canRemoveSelectionChanged.Add(handler, true);
        }

        public bool kU5T()
        {
            return hasSingleSelection;
        }

        public void iU5j(bool value)
        {
            if (hasSingleSelection != value)
            {
                hasSingleSelection = value;
                hasSingleSelectionChanged.Raise(this, EventArgs.Empty);
            }
        }

        public void HU5R(EventHandler handler)
        {
            hasSingleSelectionChanged.Add(handler, true);
        }

        public bool cU5i()
        {
            return canEditSelection;
        }

        public void WU5B(bool value)
        {
            if (canEditSelection != value)
            {
                canEditSelection = value;
                canEditSelectionChanged.Raise(this, EventArgs.Empty);
            }
        }

        public void HU55(EventHandler handler)
        {
            canEditSelectionChanged.Add(handler, true);
        }
    }
}
