using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Widgets;
using Quaratia.Platform.Controls;
using Size = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The table's overrides of the element base, on build C's oJ2 members: SetStyle (the readable
    /// ApplyEdits), GetEdit, Update, I0Mm (the readable UpdateStyle), OnLoadComplete (OnLoad) and
    /// the row and column edit's GetObjectsToSelect (AffectedDiagramObjects). The readable
    /// StyleProps filters are build C's Xxsz.fxsm ones: ExceptResize(edits, false) is the settings
    /// less the layout names NmWQ (build A's oOP2.JO5Q). Still waiting: RemoveStyleProps (its
    /// keyed style IStyle, StyleProps' default, common and default-state name sets and the widget
    /// key have no twin in any build, and oJ2 has no such virtual), and in OnLoadComplete the
    /// version DocumentVersions.TableCellEvents (build C's iNq.lN7 carries no names) and
    /// TableCell.NeedsUpgrade/Upgrade (no build has them).
    /// </summary>
    public partial class Table
    {
        public override bool CanBeSelected => CanBeInteracted();

        /// <summary>
        /// Whether the table takes selection and interactions of its own: not when it is the item
        /// table of a menu, whose menu object stands for it (as TableCell.IsMenuItem tests).
        /// </summary>
        private bool CanBeInteracted() => !(R0Tc() is MenuObject);

        public override void SetStyle(IEnumerable<dxd7.PropertyValue> edits, bool undo = false)
        {
            // Edits for cell properties are filtered out of the table's own edits and applied to
            // every cell instead.
            base.SetStyle(Xxsz.fxsm.immX(edits, Xxsz.fxsm.NmWQ), undo);

            foreach (var cell in AllTableCells)
            {
                cell.SetStyle(Xxsz.fxsm.TmmA(edits, Xxsz.fxsm.NmWQ), undo);
            }
        }

        public override void RemoveStyleProps(IStyle style, bool includeDefaultState = false, IEnumerable<PName> props = null)
        {
            // When no property list is given, the default properties together with the common ones
            // are removed from every cell.
            var cellProps = (props ?? StyleProps.DefaultProps()).Union(StyleProps.CommonProps).ToSet();
            foreach (var cell in AllTableCells)
            {
                style.RemoveProps(cell.GetWidgetKey(), cellProps);
            }

            // Convert default properties to an explicit set of props.
            var applyProps = props == null ? StyleProps.CommonProps : props.Intersect(StyleProps.CommonProps);
            style.RemoveProps(GetWidgetKey(), includeDefaultState ? applyProps.Union(StyleProps.DefaultStateProps) : applyProps);
        }

        public override List<dxd7.PropertyValue> GetEdit(HxxX.lxxp style, bool baseStyle)
        {
            // If this is a base style edit and all cells have this style, then don't need to set this on table.
            if (baseStyle)
            {
                // A null result means the table needs no edit of its own.
                return AllTableCells.All(obj => obj.p00y().Contains(style)) ? null : base.GetEdit(style, baseStyle);
            }
            else
            {
                var result = style.GetEdit(Xxsz.fxsm.TmmA(LJz.DiagramObjectExtensions.CombineStyles(AllTableCells, "default", null).Props, Xxsz.fxsm.NmWQ), LJz.DiagramObjectExtensions.Capabilities(AllTableCells));
                result.AddRange(style.GetEdit(Xxsz.fxsm.GmWT(r00O()), Capabilities));
                return result;
            }
        }

        public override void Update(Qwt.awv info)
        {
            if (IsUpdatedFor(info)) return;

            using (ApplyUpdateFromCell())
            {
                base.Update(info);
            }

            // Update the rows and columns after the cell attributes are updated
            _columnWidths = _cells.GetRow(0).Select(cell => cell.Width).ToList();
            _rowHeights = _cells.GetColumn(0).Select(cell => cell.Height).ToList();
            k0hw(false, null);
        }

        public override bool I0Mm(Oxxk.dxxN style)
        {
            var updated = base.I0Mm(style);
            foreach (var cell in AllTableCells)
                updated |= cell.I0Mm(style);
            return updated;
        }

        protected override void OnLoadComplete()
        {
            if (CanBeInteracted())
            {
                foreach (var cell in AllTableCells.Where(cell => cell.NeedsUpgrade))
                    cell.Upgrade(true);
            }

            RedrawCells();

            // Documents saved before cell events were supported have their interaction events
            // removed on load.
            if (LmsG() < DocumentVersions.TableCellEvents)
            {
                foreach (var ixEvent in IxMap.T0qF().ToList())
                    IxMap.a0Kw(IxMap.H01Y(ixEvent));
            }

            base.OnLoadComplete();
            // Recorded after the base load so the first resize measures against the loaded size.
            _actualSize = Size;
        }

        public partial class RowColumnEdit
        {
            public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool undo = false)
            {
                int row;
                RowColumnEditAction action = _editAction;
                switch (action)
                {
                    case RowColumnEditAction.InsertRow:
                        {
                            // A null result on the first commit means no particular set of
                            // affected objects is reported.
                            if (uCYv())
                            {
                                return null;
                            }

                            return EditedTable.GetCellsWithRow(undo ? _referenceRowOrColIndex : _columnOrRowIndex);
                        }

                    case RowColumnEditAction.InsertColumn:
                        {
                            if (uCYv())
                            {
                                return null;
                            }

                            return EditedTable.GetCellsWithColumn(undo ? _referenceRowOrColIndex : _columnOrRowIndex);
                        }

                    case RowColumnEditAction.DeleteRow:
                        return _selectedItems.SelectMany(GetCellsWithRow);

                    case RowColumnEditAction.DeleteColumn:
                        return _selectedItems.SelectMany(GetCellsWithColumn);

                    case RowColumnEditAction.MoveRows:
                    case RowColumnEditAction.MoveColumns:
                        {
                            // After a forward move the block lands count places before the target
                            // index, matching the adjustment in MoveRows and MoveColumns.
                            row = undo ? _referenceRowOrColIndex
                                : _columnOrRowIndex >= _referenceRowOrColIndex ? _columnOrRowIndex - _numRowsOrCols : _columnOrRowIndex;

                            var selectedItems = new List<int>();
                            for (int i = 0; i < _numRowsOrCols; i++)
                            {
                                selectedItems.Add(row + i);
                            }

                            if (_editAction == RowColumnEditAction.MoveRows)
                            {
                                return selectedItems.SelectMany(GetCellsWithRow);
                            }

                            return selectedItems.SelectMany(GetCellsWithColumn);
                        }
                }

                // Reached only for an action outside the enum.
                return new YJv.oJ2[] { EditedTable };
            }

            private IEnumerable<TableCell> GetCellsWithRow(int row)
            {
                return EditedTable.GetCellsWithRow(row);
            }

            private IEnumerable<TableCell> GetCellsWithColumn(int column)
            {
                return EditedTable.GetCellsWithColumn(column);
            }
        }
    }
}
