/*
 * Represents an undoable reordering of a diagram's DiagramObjects list. The factories build one of
 * two kinds of edit. An Index edit places the objects at a position, or right after an UpperBound
 * object. An action edit brings them to the front, sends them to the back, or moves them forward
 * or backward. Commit computes the reordered list once, snapshots the current list and swaps it in
 * through UpdateDiagram, and Undo swaps the snapshot back. Because EditedList is kept after the
 * first commit, a redo reapplies the same order rather than recomputing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utilities;
using DocumentObject = global::pxsC.gxsT;

namespace Quaratia.App.Edit
{
    public class ZOrderEdits : DiagramEdit
    {
        private List<DiagramObject> editedObjects;
        private List<DiagramObject> originalObjects;

        /// <summary>
        /// A value of -1 means no explicit index. An Index edit built with an upper bound derives
        /// its index in Commit.
        /// </summary>
        private int editedIndex = -1;
        private DiagramObject upper_bound;

        protected ZOrderEdits(global::pJE.tJh diagram, ZOrderEditAction action, IEnumerable<DiagramObject> objs, int index = -1,
            DiagramObject upper_bound = null) : base(true)
        {
            Diagram = diagram;
            Action = action;
            Objects = objs.ToList();
            EditedIndex = index;
            UpperBound = upper_bound;
        }

        protected global::pJE.tJh Diagram { get; }

        public List<DiagramObject> Objects { get; }

        protected List<DiagramObject> EditedList
        {
            get => editedObjects;
            set => editedObjects = value;
        }

        private List<DiagramObject> OriginalList
        {
            get => originalObjects;
            set => originalObjects = value;
        }

        private ZOrderEditAction Action { get; init; }

        protected int EditedIndex
        {
            get => editedIndex;
            set => editedIndex = value;
        }

        protected DiagramObject UpperBound
        {
            get => upper_bound;
            set => upper_bound = value;
        }

        public static ZOrderEdits MakeZEdit(object a, object b, int c)
        {
            // The single object is wrapped in a one-item sequence so it follows the same path as a
            // multi-object edit.
            return MakeZEditWithObjectsAtIndex(a, LinqExtensions.Yield<DiagramObject>((DiagramObject)b), c);
        }

        public static ZOrderEdits MakeZEditWithObjectsAtIndex(object a, IEnumerable<DiagramObject> b, int c)
        {
            return new ZOrderEdits((global::pJE.tJh)a, ZOrderEditAction.Index, b, c);
        }

        public static ZOrderEdits MakeZEditWithObjectsInsertedBelowObject(object a, IEnumerable<DiagramObject> b, object c)
        {
            return new ZOrderEdits((global::pJE.tJh)a, ZOrderEditAction.Index, b, -1, (DiagramObject)c);
        }

        public static ZOrderEdits MakeZEdit(ZOrderEditAction a, object b, IEnumerable<DiagramObject> c)
        {
            var adjusted = AdjustedObjects(a, b, c);
            // Returns null when the adjusted list matches the diagram's current objects, so a
            // no-op action produces no edit.
            return LinqExtensions.IsCollectionEqual(adjusted, ((global::pJE.tJh)b).DiagramObjects, true) ? null : new ZOrderEdits((global::pJE.tJh)b, a, c);
        }

        public static List<DiagramObject> AdjustedObjects(ZOrderEditAction a, object b, IEnumerable<DiagramObject> c)
        {
            switch (a)
            {
                case ZOrderEditAction.BringToFront:
                    return ((global::pJE.tJh)b).DiagramObjects.BringToFront(c);
                case ZOrderEditAction.SendToBack:
                    return ((global::pJE.tJh)b).DiagramObjects.SendToBack(c);
                case ZOrderEditAction.BringForward:
                    return ((global::pJE.tJh)b).DiagramObjects.BringForward(c);
                case ZOrderEditAction.SendBackward:
                    return ((global::pJE.tJh)b).DiagramObjects.SendBackward(c);
                default:
                    // Index is not handled here because it goes through AdjustedIndex in Commit;
                    // passing Index to this method throws.
                    throw new Exception($"Invalid z-order edit type: {a}");
            }
        }

        /// <summary>
        /// Replaces the whole object list in one step, then invalidates the diagram.
        /// </summary>
        internal static void UpdateDiagram(object obj, IEnumerable<DiagramObject> @new_objects)
        {
            ((global::pJE.tJh)obj).DiagramObjects.ReplaceWith(@new_objects);
            ((global::pJE.tJh)obj).Invalidate();
        }

        public override IEnumerable<DocumentObject> EditedOuterObjects
        {
            get
            {
                yield return LinqExtensions.First(Objects).OuterMostObject();
            }
        }

        public override void Commit()
        {
            // The new order is computed only on the first commit; redo reuses the stored
            // EditedList.
            if (EditedList is null)
            {
                if (Action == ZOrderEditAction.Index)
                {
                    // Example: an UpperBound at position 3 gives EditedIndex 4, the slot right
                    // after it. UpperBound is then cleared so the derived index is not recomputed.
                    EditedIndex = UpperBound != null ? Diagram.DiagramObjects.IndexOf(UpperBound) + 1 : EditedIndex;
                    EditedList = Diagram.DiagramObjects.AdjustedIndex(Objects, EditedIndex);
                    UpperBound = null;
                }
                else
                {
                    EditedList = AdjustedObjects(Action, Diagram, Objects);
                }
            }

            // The snapshot is retaken on every commit, before the update, so Undo restores the
            // order that existed just before the latest commit or redo.
            OriginalList = Diagram.DiagramObjects.ToList();
            UpdateDiagram(Diagram, EditedList);
            base.Commit();
        }

        public override void Undo()
        {
            UpdateDiagram(Diagram, OriginalList);
            base.Undo();
        }

        /// <summary>
        /// Returns the moved objects whatever the flag is.
        /// </summary>
        public override IEnumerable<DiagramObject> EditedObjects(bool getSubEditedObjects = false)
        {
            return Objects;
        }
    }
}
