/*
 * Keeps a vertical stack of row items and the layout elements placed in them, and handles
 * inserting elements, their grid row, column and dock, height ratios after a splitter drag, and
 * hit-testing for a drop target. FindElementParent does the hit-test and stores the chosen row in
 * SelectedElement and its drop area in InsertionBounds. AddElement reads that selection, so a drop
 * is expected to hit-test first and then add. PlaceElement and AppendElement add without a
 * selection. The view-wide column, width and dock are read from its first layout element.
 */
using System;
using System.Linq;
using Quaratia.IO;
using Quaratia.Model;
using Quaratia.Utilities;
using Quaratia.Platform;
using Quaratia.UI.TextFlow;
using Bounds = global::Geometry.Rect;

namespace Quaratia.Model
{
    public class GridView : ElementParent, IElementParent
    {
        /// <summary>
        /// Set only through SelectedElement; FindElementParent sets it on a row hit and clears it
        /// on a miss, and AddElement refuses to insert while it is null.
        /// </summary>
        private SelectableElement selectedElement;

        private Bounds insertionBounds;

        public GridView() : base(true)
        {
        }

        public void PlaceElement(LayoutElement container)
        {
            int row;
            LayoutElement at;
            RowElement target;
            // Finds the first layout element whose grid row is greater than the container's row,
            // then targets the item just before that element's index; for example, index 3 selects
            // the item at index 2. With no such element the last item is used, and the cast throws
            // if that item is not a RowElement.
            if ((at = GetElements().OfType<LayoutElement>().FirstOrDefault(tbc => tbc.GetGridLayout().Row > container.GetGridLayout().Row)) != null)
            {
                target = (RowElement)GetItems().ElementAt(ElementProperties.GetValue<int>(at, GetIndexProperty()) - 1);
            }
            else
            {
                target = (RowElement)GetItems().Last();
            }
            row = ElementProperties.GetValue<int>(target, GetIndexProperty());
            InsertElement(row, container.GetPreferredSize(), container, DockStyle.None);
        }

        public int ElementColumn
        {
            get
            {
                var elements = GetElements();
                if (elements == null)
                    return -1;

                // Only columns of zero or more count, so -1 means there are no elements or none
                // has a column assigned.
                var first = elements.OfType<LayoutElement>().FirstOrDefault(tbc => tbc.GetGridLayout().Column >= 0);
                if (first == null)
                    return -1;

                return first.GetGridLayout().Column;
            }
            set
            {
                var elements = GetElements();
                if (elements == null)
                    return;

                foreach (var element in elements.OfType<LayoutElement>())
                    element.GetGridLayout().Column = value;
            }
        }

        public Measure ColumnWidth
        {
            get
            {
                // When there is no layout element to copy from, a fallback width of 260 in the
                // current default display unit is returned.
                double width = 260;
                var elements = GetElements();
                if (elements != null)
                {
                    var first = elements.OfType<LayoutElement>().FirstOrDefault();
                    if (first != null)
                        width = first.GetGridLayout().GetWidth();
                }

                return Measure.Create(width, DisplaySettings.Current.GetDefaultUnit());
            }
        }

        public DockStyle ColumnDock
        {
            get
            {
                var elements = GetElements();
                if (elements == null)
                    return default;

                var col = elements.OfType<LayoutElement>().FirstOrDefault();
                if (col == null)
                    return default;

                return col.GetGridLayout().Dock;
            }
        }

        public override void OnSplitterMoved(Splitter<Element>.Side before, Splitter<Element>.Side after)
        {
            int number = 0;
            int number2 = 0;
            foreach (LayoutElement element in GetElements().OfType<LayoutElement>())
            {
                number++;
                if (element.IsDocked())
                    number2++;
            }
            // Each undocked element's share of the view height, after a fixed docked height is
            // taken off for every docked element. With Height 600, four elements, one of them
            // docked, and a docked height of 100, the share is (600 - 100) / 3 ≈ 166.7.
            var height = (this.Height - number2 * DisplaySettings.Current.GetDockedHeight()) / (number - number2);

            var dockFill = (LayoutElement)before.Items.First();
            var dock = (LayoutElement)after.Items.First();

            // Each side's first element stores its height over that share; a 250-high element gets
            // a ratio of about 1.5.
            dockFill.GetGridLayout().SetHeightRatio(dockFill.Height / height);
            dock.GetGridLayout().SetHeightRatio(dock.Height / height);
        }

        public void AppendElement(LayoutElement container)
        {
            AddChild(container);
            if (!GetElements().Any())
                return;

            // When every layout element is docked, the first one is undocked, so at least one
            // element takes the leftover height. The Any check keeps First from running on an
            // empty sequence.
            if (GetElements().OfType<LayoutElement>().All(u => u.IsDocked()))
                GetElements().OfType<LayoutElement>().First().Undock();
        }

        public bool AddElement(Element element)
        {
            if (SelectedElement == null)
            {
                return false;
            }

            var rowContainer = element as LayoutElement;

            if (rowContainer == null)
                return false;

            rowContainer.SetFloating(false);

            // Dock and column are read before the insert, so they come from the existing first
            // element and not from the new one, which may be inserted at index 0.
            var toIndex = ElementProperties.GetValue<int>(SelectedElement, GetIndexProperty());
            var dock = ColumnDock;
            var column = ElementColumn;

            InsertElement(toIndex, rowContainer.GetPreferredSize(), rowContainer, DockStyle.None);
            int row = 0;
            if (toIndex > 0)
            {
                var last = (LayoutElement)GetItems().ElementAt(toIndex - 1);
                row = last.GetGridLayout().Row + 1;
            }

            foreach (var item in GetElements().OfType<LayoutElement>().Where(x => x.GetGridLayout().Row >= row))
                item.GetGridLayout().Row++;

            rowContainer.GetGridLayout().Column = column;
            rowContainer.GetGridLayout().LayoutState = ToolBoxLayoutState.DockedExpanded;
            rowContainer.GetGridLayout().Dock = dock;
            rowContainer.GetGridLayout().Row = row;

            return true;
        }

        public SelectableElement SelectedElement
        {
            get
            {
                return selectedElement;
            }
            set
            {
                selectedElement = value;
            }
        }

        public IElementParent FindElementParent(Point point)
        {
            // Nested parents get the first chance, with the point shifted into the child's
            // coordinates. If a child contains the point but finds nothing, the scan stops and the
            // row test below decides. The early break on a point above an item assumes the items
            // run from top to bottom.
            foreach (var item in GetItems().Where(c => c is IElementParent))
            {
                if (item.GetBounds().Contains(point))
                {
                    SelectedElement = null;
                    InsertionBounds = Bounds.Empty;

                    var found = ((IElementParent)item).FindElementParent(point - item.GetBounds().Location);
                    if (found != null)
                        return found;

                    break;
                }

                if (point.Y < item.Y)
                    break;
            }

            //go to found row
            for (int index = 0; index < GetItemCount(); index++)
            {
                var row = GetItem(index) as RowElement;
                if (row == null)
                    continue;

                var bounds = row.GetBounds();
                // The hit area of a row is widened by a third of each neighbour's height. The
                // first row uses a 15-unit margin on its open side, and the last row uses 15 on
                // its lower side. With a 90-high previous item and a 60-high next item, the
                // offsets are -30 and 30 + 20.
                if (index == 0)
                {
                    var next = GetItem(1);
                    bounds = bounds + new Bounds(0, -15, 0, 15 + next.Height / 3);
                }
                else if (index == GetItemCount() - 1)
                {
                    var previous = GetItem(index - 1);
                    bounds = bounds + new Bounds(0, -previous.Height / 3, 0, previous.Height / 3 + 15);
                }
                else
                {
                    var previous = GetItem(index - 1);
                    var next = GetItem(index + 1);
                    bounds = bounds + new Bounds(0, -previous.Height / 3, 0, previous.Height / 3 + next.Height / 3);
                }

                // The first row whose widened area holds the point wins, and returning this makes
                // the grid the target parent.
                if (bounds.Contains(point))
                {
                    SelectedElement = row;
                    InsertionBounds = row.GetDropBounds();
                    return this;
                }
            }

            // A miss clears both the selection and the insertion bounds, so a later AddElement
            // returns false.
            SelectedElement = null;
            InsertionBounds = Bounds.Empty;
            return null;
        }

        public Bounds InsertionBounds
        {
            get
            {
                return insertionBounds;
            }
            set
            {
                insertionBounds = value;
            }
        }
    }
}
