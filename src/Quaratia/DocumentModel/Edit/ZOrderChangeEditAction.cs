/*
 * Records a reordering of the diagram's object list as an undoable edit. It either holds the
 * target ordering or holds enough to compute it later from an insertion index or an anchor object.
 * Commit snapshots the current list and then swaps the target in, and RollBack swaps the snapshot
 * back. The Create overloads cover both the deferred case and the four up-front z-order commands.
 * Commit must run before RollBack, because the snapshot is only taken in Commit.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Utils;
using System;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Edit
{
    public class ZOrderChangeEditAction : AbsoluteDiagramEditAction
    {
        readonly List<DiagramObject> _objs;
        List<DiagramObject> _oldObjects;
        List<DiagramObject> _newObjects;

        int _selectionAnchorIndex;
        DiagramObject _selectionAnchor;

        protected DiagramDocument Diagram { get; private set; }

        public List<DiagramObject> Objects { get { return _objs; } }

        /// <summary>
        /// New z-indices
        /// </summary>
        protected List<DiagramObject> NewObjects { get { return _newObjects; } set { _newObjects = value; } }

        /// <summary>
        /// Old z-indices
        /// </summary>
        private List<DiagramObject> OldObjects { get { return _oldObjects; } set { _oldObjects = value; } }

        /// <summary>
        /// Index the objects are moved to
        /// </summary>
        protected int SelectionAnchorIndex { get { return _selectionAnchorIndex; } set { _selectionAnchorIndex = value; } }

        /// <summary>
        /// Object the moved objects are placed above
        /// </summary>
        protected DiagramObject SelectionAnchor { get { return _selectionAnchor; } set { _selectionAnchor = value; } }

        protected ZOrderChangeEditAction(DiagramDocument document, List<DiagramObject> newObjects, IEnumerable<DiagramObject> objs, int selectionAnchorIndex = -1, DiagramObject selectionAnchor = null)
            : base(true)
        {
            Diagram = document;

            // The incoming sequence is copied into a new list, so Objects stays fixed even if the
            // caller's enumerable is lazy or later changes.
            _objs = new List<DiagramObject>(objs);

            NewObjects = newObjects;
            SelectionAnchorIndex = selectionAnchorIndex;
            SelectionAnchor = selectionAnchor;
        }

        public static ZOrderChangeEditAction Create(object diagram, object obj, int selectionAnchorIndex)
        {
            return Create(diagram, new[] { (DiagramObject)obj }, selectionAnchorIndex);
        }

        public static ZOrderChangeEditAction Create(object diagram, IEnumerable<DiagramObject> objs, int selectionAnchorIndex)
        {
            return new ZOrderChangeEditAction((DiagramDocument)diagram, null, objs, selectionAnchorIndex, null);
        }

        public static ZOrderChangeEditAction Create(object diagram, IEnumerable<DiagramObject> objs, object selectionAnchor)
        {
            // An index of -1 marks the index as unused; Commit derives the real index from the
            // anchor's position instead.
            return new ZOrderChangeEditAction((DiagramDocument)diagram, null, objs, -1, (DiagramObject)selectionAnchor);
        }

        public static ZOrderChangeEditAction Create(ZOrderEditAction action, object diagram, IEnumerable<DiagramObject> objs)
        {
            List<DiagramObject> newObjs;
            switch (action)
            {
                case ZOrderEditAction.BringToFront:
                    newObjs = ((DiagramDocument)diagram).DiagramObjects.BringToFrontZOrders(objs);
                    break;

                case ZOrderEditAction.SendToBack:
                    newObjs = ((DiagramDocument)diagram).DiagramObjects.SendToBackZOrders(objs);
                    break;

                case ZOrderEditAction.BringForward:
                    newObjs = ((DiagramDocument)diagram).DiagramObjects.BringForwardZOrders(objs);
                    break;

                case ZOrderEditAction.SendBackward:
                    newObjs = ((DiagramDocument)diagram).DiagramObjects.SendBackwardZOrders(objs);
                    break;

                default:
                    throw new Exception(string.Format("Unknown ZOrderEditAction command {0}", action));
            }

            // A command that leaves the order unchanged, as judged by IsEqual, produces null
            // rather than an action, so callers must check for null.
            return newObjs.IsEqual(((DiagramDocument)diagram).DiagramObjects, true) ? null : new ZOrderChangeEditAction((DiagramDocument)diagram, newObjs, objs);
        }

        /// <summary>
        /// Swap the new zorders into the diagram document
        /// </summary>
        public override void Commit()
        {
            // In the deferred case the target order is computed at commit time against the
            // document's current list, so it reflects any edits made after construction.
            if (NewObjects == null)
            {
                // An anchor takes precedence over a stored index, and the objects go just above
                // it: an anchor at position 4 gives index 5. If the anchor is not in the list,
                // IndexOf returns -1 and the index becomes 0.
                SelectionAnchorIndex = SelectionAnchor != null
                    ? Diagram.DiagramObjects.IndexOf(SelectionAnchor) + 1
                    : SelectionAnchorIndex;
                NewObjects = Diagram.DiagramObjects.BringToFrontZOrders(Objects, SelectionAnchorIndex);
                // The anchor is cleared once it has been resolved into SelectionAnchorIndex.
                // Because NewObjects is now set, a repeated Commit reuses the same order.
                SelectionAnchor = null;
            }
            // The snapshot is taken immediately before the swap, so RollBack restores exactly the
            // order that preceded this commit.
            OldObjects = new List<DiagramObject>(Diagram.DiagramObjects);
            Swap(Diagram, NewObjects);
            base.Commit();
        }

        /// <summary>
        /// Commit and RollBack both go through this method, so every swap in either direction is
        /// followed by Touch on the document.
        /// </summary>
        internal static void Swap(object diagram, IEnumerable<DiagramObject> objs)
        {
            ((DiagramDocument)diagram).DiagramObjects.Swap(objs);
            ((DiagramDocument)diagram).Touch();
        }

        /// <summary>
        /// Swap the old zorders into the diagram document
        /// </summary>
        public override void RollBack() 
        {
            Swap(Diagram, OldObjects);
            base.RollBack();
        }

        /// <summary>
        /// After both commit and rollback, the objects to select are the moved objects, in the
        /// order they were given.
        /// </summary>
        public override IEnumerable<DiagramObject> GetObjectsToSelect(bool testMode = false)
        {
            return Objects;
        }
    }
}
