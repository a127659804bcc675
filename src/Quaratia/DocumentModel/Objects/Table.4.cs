using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Widgets;
using Quaratia.Platform.Controls;
using Quaratia.Pluto.XML.Bindings;
using Size = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The table's members that wait on pieces the tree lacks (moved out of Table.3.cs, which is
    /// built): the readable style layer (UiFile, IStyle, StyleProps, StyleDefinition,
    /// WidgetUpdateInfo), the interaction and load checks (CanBeInteracted, GetLoadedVersion,
    /// DocumentVersions.TableCellEvents, the event manager, TableCell.NeedsUpgrade/Upgrade), and
    /// base members of the readable DiagramObject that build C's oJ2 does not have (ApplyEdits,
    /// GetEdit, Update, UpdateStyle, OnLoad). RowColumnEdit.AffectedDiagramObjects takes an undo
    /// flag that build C's edits (CommandEditBase.GetObjectsToSelect) do not carry.
    /// </summary>
    public partial class Table
    {
        public override bool CanBeSelected => CanBeInteracted();

        public override void ApplyEdits(IEnumerable<UiFile.PropertyEdit> edits, bool undo = false)
        {
            // Edits for cell properties are filtered out of the table's own edits and applied to
            // every cell instead.
            base.ApplyEdits(StyleProps.WithoutCellEdits(edits), undo);

            foreach (var cell in AllTableCells)
            {
                cell.ApplyEdits(StyleProps.ExceptResize(edits, false), undo);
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

        public override List<UiFile.PropertyEdit> GetEdit(IStyle style, bool baseStyle)
        {
            // If this is a base style edit and all cells have this style, then don't need to set this on table.
            if (baseStyle)
            {
                // A null result means the table needs no edit of its own.
                return AllTableCells.All(obj => obj.IsStyleInUse(style)) ? null : DiagramObject.CreateStyleEdit(style);
            }
            else
            {
                var result = style.GetEdit(StyleProps.ExceptResize(LJz.DiagramObjectExtensions.CombineStyles(AllTableCells, "default", null).Props, false), LJz.DiagramObjectExtensions.Capabilities(AllTableCells));
                result.AddRange(style.GetEdit(StyleProps.ResizeStickyProps(GetWidgetKey()), Capabilities));
                return result;
            }
        }

        public override void Update(WidgetUpdateInfo info)
        {
            if (HandleWidgetUpdate(info)) return;

            using (ApplyUpdateFromCell())
            {
                base.Update(info);
            }

            // Update the rows and columns after the cell attributes are updated
            _columnWidths = _cells.Row(0).Select(cell => cell.Width).ToList();
            _rowHeights = _cells.Column(0).Select(cell => cell.Height).ToList();
            Invalidate(false, null);
        }

        public override bool UpdateStyle(StyleDefinition style)
        {
            var updated = base.UpdateStyle(style);
            foreach (var cell in AllTableCells)
                updated |= cell.UpdateStyle(style);
            return updated;
        }

        protected override void OnLoad()
        {
            if (CanBeInteracted())
            {
                foreach (var cell in AllTableCells.Where(cell => cell.NeedsUpgrade))
                    cell.Upgrade(true);
            }

            RedrawCells();

            // Documents saved before cell events were supported have their interaction events
            // removed on load.
            if (GetLoadedVersion() < DocumentVersions.TableCellEvents)
            {
                foreach (var ixEvent in GetIxEventManager().GetEventsRecursive())
                    GetIxEventManager().Remove(GetIxEventManager().GetEvent(ixEvent));
            }

            base.OnLoad();
            // Recorded after the base load so the first resize measures against the loaded size.
            _actualSize = Size;
        }

        public partial class RowColumnEdit
        {
            public override IEnumerable<DiagramObject> AffectedDiagramObjects(bool undo = false)
            {
                int row;
                RowColumnEditAction action = _editAction;
                switch (action)
                {
                    case RowColumnEditAction.InsertRow:
                        {
                            // A null result on the first commit means no particular set of
                            // affected objects is reported.
                            if (IsFirstCommit())
                            {
                                return null;
                            }

                            return EditedTable.GetCellsWithRow(undo ? _referenceRowOrColIndex : _columnOrRowIndex);
                        }

                    case RowColumnEditAction.InsertColumn:
                        {
                            if (IsFirstCommit())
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
                return EditedTable.Yield();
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
