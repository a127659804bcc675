/*
 * Describes a grid edit that records the selection before and after it, carries table data and
 * raises events when applied or reverted; a static helper shifts a selection by one cell.
 */
using System;
using Quaratia.Platform;
using eApp.Functions;
using Quaratia.Utils;

namespace eApp.Diagrams.DiagramModels.Edit.Base
{
    public interface IGridSelectionEdit
    {
        Pair<int, int>? SelectionBefore { get; }

        Pair<int, int>? SelectionAfter { get; }

        TableData Data { get; }

        bool IsSelectionOnly { get; }

        event EventHandler Applied;

        event EventHandler Reverted;

        public static void MoveSelection(Grid<GridCell>.Selection selection, out Pair<int, int>? selected, out Pair<int, int>? end, Direction direction)
        {
            selected = null;
            end = null;
            // A null or empty selection leaves both outputs null.
            if(selection == null || !selection.HasSelection)
                return;
            var first = selection.Selected;
            var last = selection.End;
            // Up and Down change First, while Left and Right change Second. Both corners move
            // together, so the selection's size is kept. No bounds are checked: moving (2,0) Left
            // gives (2,-1).
            if(direction == Direction.Left)
            {
                first.Second -= 1;
                last.Second -= 1;
            }
            else if(direction == Direction.Right)
            {
                first.Second += 1;
                last.Second += 1;
            }
            else if(direction == Direction.Up)
            {
                first.First -= 1;
                last.First -= 1;
            }
            else if(direction == Direction.Down)
            {
                first.First += 1;
                last.First += 1;
            }
            // Any other direction returns the corners unchanged.
            selected = first;
            end = last;
        }
    }
}
