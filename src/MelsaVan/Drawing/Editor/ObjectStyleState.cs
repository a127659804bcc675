/*
 * Captures an object's style and its adaptive styles keyed by Guid, and on Apply writes them back,
 * replacing any adaptive styles the object has gained since. For tables, tree roots and layers it
 * also builds a nested state per cell, descendant or child, so applying the parent restores them
 * too.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace MelsaVan.Drawing.Editor
{
    public class ObjectStyleState : n1tm.s1td
    {
        private readonly UO8i.zO8b _style;
        private readonly Dictionary<Guid, UO8i.zO8b> _adaptiveStyles;
        private readonly Dictionary<eI6b.FI6j, ObjectStyleState> _childStates;

        public ObjectStyleState(eI6b.FI6j obj) : base(obj)
        {
            _childStates = new Dictionary<eI6b.FI6j, ObjectStyleState>();
            p1tt.OIPr();
            _style = (UO8i.zO8b)p1tt.MyStyle.PL6Y();
            _adaptiveStyles = new Dictionary<Guid, UO8i.zO8b>();
            foreach (var pair in p1tt.xIpA)
            {
                _adaptiveStyles[pair.Key] = (UO8i.zO8b)pair.Value.PL6Y();
            }

            var target = p1tt;
            if (target is Table table)
            {
                foreach (var cell in table.AllTableCells)
                {
                    _childStates[cell] = new ObjectStyleState(cell);
                }
            }
            else if (target is TreeNodeObject node)
            {
                // Only tree roots gather descendants; a non-root node, like any other object type,
                // gets no child states.
                if (node.IsTreeRoot)
                {
                    foreach (var descendant in node.Descendants)
                    {
                        _childStates[descendant] = new ObjectStyleState(descendant);
                    }
                }
            }
            else if (target is Layer layer)
            {
                foreach (var child in layer.DiagramObjects)
                {
                    _childStates[child] = new ObjectStyleState(child);
                }
            }
        }

        public override void Apply()
        {
            p1tt.OIPr();
            p1tt.MyStyle = (UO8i.zO8b)_style.PL6Y();
            // Clearing first drops adaptive styles under a Guid that was added after this state
            // was built.
            p1tt.xIpA.Clear();
            foreach (var pair in _adaptiveStyles)
            {
                p1tt.xIpA[pair.Key] = (UO8i.zO8b)pair.Value.PL6Y();
            }
            foreach (var pair in _childStates)
            {
                pair.Value.Apply();
            }
            // Update runs once, after the object and all child states are written.
            p1tt.Update(cOf5.oOfP.oOf2(p1tt.CurrentAdaptiveView));
        }
    }
}
