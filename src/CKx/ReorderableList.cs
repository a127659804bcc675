/*
 * Holds a list of items with a matching ordered collection of keys, one key per item, and lets the
 * user reorder entries by dragging with the mouse. Setting SortedItems first clears the old state
 * through ResetItems, then asks the subclass for a key per item and records each key in both the
 * key collection and the key-to-item dictionary. Mouse down remembers the selected key, mouse move
 * records the cursor position, and mouse up computes a drop index and moves that key and its item
 * in both lists together. OnPaint uses the recorded position to draw an insertion line while a
 * drag is set.
 */
using System;
using System.Collections.Generic;
using hOX;
using irxv;
using Rendering;
using K7T;
using N7s;
using Qw3;
using sO9;
using W20;
using XrKJ;
using y2p;

namespace CKx
{
    public abstract class ReorderableList<TKeyType, TItemType> : UIBase where TKeyType : kwG
    {
        private readonly X2m<TKeyType> _keysSortedByPosition;
        protected readonly Dictionary<TKeyType, TItemType> _items = new();
        private readonly double _minimumSize;
        private TKeyType _mouseDownKey;
        private srxh _lastMouseLocation;

        private List<TItemType> privateSortedItems;
        /// <summary>
        /// The setter keeps the assigned list object itself, so later drags call Remove and Insert
        /// directly on the caller's list; if two items produce equal keys, Dictionary.Add throws.
        /// </summary>
        public List<TItemType> SortedItems { get => privateSortedItems; set
            {
                ResetItems();
                privateSortedItems = value;
                foreach (var item in privateSortedItems)
                {
                    var key = CreateKeyForItem(item);
                    _keysSortedByPosition.AddItem(key);
                    _items.Add(key, item);
                }
            }
        }

        protected abstract TKeyType CreateKeyForItem(TItemType item);

        /// <summary>
        /// The removal hook runs for every key while the collection still holds them, before oFSc
        /// is called on it.
        /// </summary>
        public void ResetItems()
        {
            privateSortedItems = null;
            _items.Clear();
            foreach(var key in _keysSortedByPosition.Items)
            {
                OnRemovingFromSortedCollection(key);
            }
            _keysSortedByPosition.oFSc();
        }

        protected virtual void OnRemovingFromSortedCollection(TKeyType key)
        {
              // Do nothing
        }

        /// <summary>
        /// The key selected at press time is the one a later release will move.
        /// </summary>
        public override void GFvf(C7v mouse)
        {
            _mouseDownKey = _keysSortedByPosition.SelectedItem;
            base.GFvf(mouse);
        }

        /// <summary>
        /// Moving needs at least two keys; the remembered key is cleared afterwards so a later
        /// release cannot reuse it.
        /// </summary>
        public override void bFrM(C7v mouse)
        {
            if (DragSet && _keysSortedByPosition.GetItemCount() > 1)
            {
                PerformMouseDragAction(_mouseDownKey, mouse.Location);
                WYUT(true, false);
            }

            _mouseDownKey = default;
            base.bFrM(mouse);
        }

        /// <summary>
        /// OnPaint reads this stored position to place the insertion line.
        /// </summary>
        public override void PFvW(C7v mouse)
        {
            _lastMouseLocation = mouse.Location;
            if (DragSet && _keysSortedByPosition.GetItemCount() > 1)
            {
                WYUT(false, false);
            }
            base.PFvW(mouse);
        }

        /// <summary>
        /// Returns the entry under the pointer if i2e2 finds one, otherwise one of two fallbacks
        /// chosen by whether the point is above the collection's Top.
        /// </summary>
        private X2s<TKeyType> GetSortedKeys(srxh location) => (FHt.jHD.i2e2<kwG>(_keysSortedByPosition.FYQI(), control => control.FYQh()) as X2s<TKeyType>) ?? (location.Y < _keysSortedByPosition.Top ? FHt.jHD.Q2eO<X2s<TKeyType>>(_keysSortedByPosition) : FHt.jHD.f2el<X2s<TKeyType>>(_keysSortedByPosition));

        /// <summary>
        /// Index is for the list after the dragged key is removed: dragging from 4 up onto entry 1
        /// gives 2 below its middle and 1 above it; dragging from 1 down onto entry 4 gives 3 above
        /// its middle and 4 below it, because removal shifts later entries up by one.
        /// </summary>
        private int GetNewCursorPosition(srxh mouseLocation)
        {
            var parentDockStyle = GetSortedKeys(mouseLocation);
            
            var currentIndex = FHt.jHD.O21y<X2s<TKeyType>>(_keysSortedByPosition, parentDockStyle);
            var originalIndex = _keysSortedByPosition.IndexOf(_mouseDownKey);

            // Are we moving the item Up or Down from the original position
            if (currentIndex < originalIndex)
            {
                if (IsBelowMiddle(parentDockStyle, mouseLocation))
                {
                    return currentIndex + 1;
                }
                else
                {
                    return currentIndex;
                }
            }
            else if (currentIndex > originalIndex)
            {
                if (!IsBelowMiddle(parentDockStyle, mouseLocation))
                {
                    return currentIndex - 1;
                }
                else
                {
                    return currentIndex;
                }
            }
            else
            {
                return originalIndex;
            }
        }

        /// <summary>
        /// The entry's centre Y is offset by the key collection's Y, then compared with the
        /// pointer's Y.
        /// </summary>
        private bool IsBelowMiddle(kwG parentStyle, srxh mouseLocation)
        {
            srxh parentCenter = parentStyle.xYLk().Center;
            double middle = parentCenter.Y + _keysSortedByPosition.xYLk().Y;
            return mouseLocation.Y > middle;
        }

        /// <summary>
        /// Remove then insert keeps SortedItems and the key collection in the same order, and the
        /// moved key is reselected.
        /// </summary>
        private void PerformMouseDragAction(TKeyType mouseDownKey, srxh mouseLocation)
        {
            int requestedCursorPosition = GetNewCursorPosition(mouseLocation);

            if (requestedCursorPosition != _keysSortedByPosition.IndexOf(mouseDownKey))
            {
                RemoveKey(mouseDownKey);
                InsertKey(requestedCursorPosition, mouseDownKey);
                _keysSortedByPosition.SelectedItem = mouseDownKey;
            }
        }

        private void RemoveKey(TKeyType key)
        {
            // Throws KeyNotFoundException if the key was never added; List.Remove drops only the
            // first equal item.
            var item = _items[key];
            SortedItems.Remove(item);
            _keysSortedByPosition.RemoveItem(key);
        }

        private void InsertKey(int index, TKeyType key)
        {
            var item = _items[key];
            SortedItems.Insert(index, item);
            _keysSortedByPosition.InsertItem(index, key);
        }

        private void GrowCurveWindow(object sender, EventArgs e)
        {
            // Never below _minimumSize: a height of 100 plus Top 5 and Bottom 5 from dYLO gives
            // 110, raised to 150 if the minimum is 150.
            double newHeight = Math.Max(_keysSortedByPosition.Height + _keysSortedByPosition.dYLO().Top + _keysSortedByPosition.dYLO().Bottom, _minimumSize);
            uYL4(newHeight);
            Height = newHeight;
        }

        public override void OnPaint(v7P painter)
        {
            base.OnPaint(painter);

            var canvas = painter.OqSN();
            // The border is drawn on every paint, dragging or not.
            canvas.rF5z(new Rendering.Stroke(WrKo.QnQG(0xFF979797u)), CYQ8());
            var sortedItemAreas = GetSortedKeys(_lastMouseLocation);
            if (!DragSet) return;

            if (_keysSortedByPosition.GetItemCount() > 1) // Only show if this is not the only item
            {
                // Which pair of CYQ8 points is used depends on the pointer's half of the hovered
                // entry; both are shifted by that entry's Location.
                var startHighlight = IsBelowMiddle(sortedItemAreas, _lastMouseLocation)
                                        ? sortedItemAreas.CYQ8().GFWh() : sortedItemAreas.CYQ8().OFWM();
                var endHighlight = IsBelowMiddle(sortedItemAreas, _lastMouseLocation)
                                        ? sortedItemAreas.CYQ8().YFWe() : sortedItemAreas.CYQ8().lFWF();
                canvas.dF52(new Rendering.Stroke(TOf.Uqam().PrimaryUiAccentColor, 2), startHighlight + sortedItemAreas.Location, endHighlight + sortedItemAreas.Location);
            }
        }
    }
}
