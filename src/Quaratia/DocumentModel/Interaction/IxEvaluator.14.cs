/*
 * Helpers for an evaluator that runs interaction actions against widgets. They put saved scope
 * fields back, expand a container widget into the objects an action applies to, and work out the
 * panel state index, position or size an action asks for. The numeric helpers evaluate each
 * expression inside a m1g7 scope opened on the target widget and its full path, then parse the
 * trimmed text. An empty expression keeps the widget's current value. Text that cannot be parsed
 * gives null for position and size, and for panel states falls back to a name lookup that gives -1
 * when nothing matches.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxEvaluator
    {
        /// <summary>
        /// Passing values read earlier from G1V6, h1VR and i1V0 restores that path, target and
        /// repeater after nested work has changed them.
        /// </summary>
        private void RestoreRepeaterScope(iygO.AygU oldPath, eI6b.FI6j oldTarget, Repeater oldRepeater)
        {
            G1V6 = oldPath;
            h1VR = oldTarget;
            i1V0 = oldRepeater;
        }

        /// <summary>
        /// Lazily yields every cell of a table, every item of a menu gathered recursively, or the
        /// child nodes of a tree node passed through eVaz.mVap.mVkR with C1gR. Any other object is
        /// yielded alone. If an object matches more than one type, table wins, then menu.
        /// </summary>
        private IEnumerable<eI6b.FI6j> ExpandTargets(eI6b.FI6j obj)
        {
            Table table = obj as Table;
            MenuObject menu = obj as MenuObject;
            TreeNodeObject treeNode = obj as TreeNodeObject;
            if (table != null)
            {
                foreach (TableCell cell in table.AllTableCells)
                {
                    yield return cell;
                }
            }
            else if (menu != null)
            {
                foreach (TableCell item in menu.ItemsRecursive)
                {
                    yield return item;
                }
            }
            else if (treeNode != null)
            {
                foreach (eI6b.FI6j node in eVaz.mVap.mVkR<TreeNodeObject, eI6b.FI6j>(treeNode.ChildNodes, C1gR, false))
                {
                    yield return node;
                }
            }
            else
            {
                yield return obj;
            }
        }

        /// <summary>
        /// Returns a zero-based state index, or -1 when a diagram or value cannot be matched or the
        /// set type is unhandled. Next and Previous wrap when LoopSubPanels is true and clamp
        /// otherwise: with 3 states at index 2, Next gives 0 when looping, else 2.
        /// </summary>
        private int ResolvePanelStateIndex(IxSetPanelStateAction action, iygO.AygU path, DynamicPanel panel, iygO.AygU fullPath)
        {
            int current = panel.CurrentPanelIndex;
            int max = panel.NumberOfPanelStates;
            int idx = -1;
            string val = null;
            switch (action.GetSetStateType(path))
            {
                case SetStateType.Diagram:
                    idx = panel.GetPanelStateDiagramIndex(action.DestinationStateGuid(path));
                    if (idx == -1)
                    {
                        // Error() is called, but idx is still -1 and is returned.
                        Error();
                    }
                    break;
                case SetStateType.Next:
                    idx = current + 1;
                    if (idx >= max)
                    {
                        idx = action.LoopSubPanels(path) ? 0 : max - 1;
                    }
                    break;
                case SetStateType.Previous:
                    idx = current - 1;
                    if (idx < 0)
                    {
                        idx = action.LoopSubPanels(path) ? max - 1 : 0;
                    }
                    break;
                case SetStateType.Value:
                    using (m1g7(panel, fullPath))
                    {
                        val = g1NJ(action.StateValueExpression(path));
                    }
                    // If W1Va is set after evaluating, it is cleared and idx stays -1 without the
                    // text being examined.
                    if (W1Va)
                    {
                        W1Va = false;
                        break;
                    }
                    // Numeric values are one-based, so "2" with 4 states selects index 1. The text
                    // "0", "5" or a non-number falls through to a lookup of a diagram by name; the
                    // diagram's position becomes the index, or -1 if none matches.
                    if (int.TryParse(val, out idx) && idx > 0 && idx <= max)
                    {
                        idx = idx - 1;
                    }
                    else
                    {
                        SyMy.ByMI diagram = eVaz.mVap.vV7G<SyMy.ByMI>(panel.PanelDiagrams, d => d.Name == val);
                        idx = diagram == null ? -1 : eVaz.mVap.eVRb<SyMy.ByMI>(panel.PanelDiagrams, diagram);
                    }
                    break;
                case SetStateType.Current:
                    idx = current;
                    break;
            }
            return idx;
        }

        private global::Quaratia.Geometry.Vector2D? ResolveMovePosition(IxMoveWidgetAction action, iygO.AygU path, MoveBehavior moveType, eI6b.FI6j obj, iygO.AygU fullPath)
        {
            // WithThis ignores both expressions and uses R1Iy.Value.
            if (moveType == MoveBehavior.WithThis)
            {
                return R1Iy.Value;
            }
            double x, y;
            using (m1g7(obj, fullPath))
            {
                string text = y1NS(action.H1Ux(path)).Trim();
                // An empty X expression keeps obj.X for absolute moves but means 0 for Delta. So a
                // delta move with X "" and Y "10" shifts only Y, by 10.
                if (text == "")
                {
                    x = moveType != MoveBehavior.Delta ? obj.X : 0d;
                }
                else if (!double.TryParse(text, out x))
                {
                    return null;
                }
            }
            // Y follows the same rules in its own scope. Either parse failure returns null, so no
            // half-resolved vector is produced.
            using (m1g7(obj, fullPath))
            {
                string text = y1NS(action.b1Ug(path)).Trim();
                if (text == "")
                {
                    y = moveType != MoveBehavior.Delta ? obj.Y : 0d;
                }
                else if (!double.TryParse(text, out y))
                {
                    return null;
                }
            }
            return new global::Quaratia.Geometry.Vector2D(x, y);
        }

        /// <summary>
        /// Each dimension is evaluated in its own m1g7 scope, and empty text keeps obj.Width or
        /// obj.Height. For example, width "" and height "50" on a 200×100 widget give 200×50.
        /// Unparsable text for either dimension returns null.
        /// </summary>
        private global::Geometry.Size2D? ResolveWidgetSize(IxSetWidgetSizeAction action, iygO.AygU path, eI6b.FI6j obj, iygO.AygU fullPath)
        {
            double width, height;
            using (m1g7(obj, fullPath))
            {
                string text = y1NS(action.o1qT(path)).Trim();
                if (text == "")
                {
                    width = obj.Width;
                }
                else if (!double.TryParse(text, out width))
                {
                    return null;
                }
            }
            using (m1g7(obj, fullPath))
            {
                string text = y1NS(action.x1qi(path)).Trim();
                if (text == "")
                {
                    height = obj.Height;
                }
                else if (!double.TryParse(text, out height))
                {
                    return null;
                }
            }
            return new global::Geometry.Size2D(width, height);
        }
    }
}
