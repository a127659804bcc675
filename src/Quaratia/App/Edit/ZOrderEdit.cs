/*
 * Records a change to a node's z-order property so it can be committed, redone, merged and undone.
 * On the first commit it reads the diagram's current value for EditNode and stores a clone of it
 * as NewObject. In that same commit, when the diagram is an interaction context owned by a
 * repeater and the event for Action is OnItemLoad, it recalculates the repeater's data choice
 * type. Later commits write NewObject back, and Undo writes OldObject, which is only assigned
 * through its public setter.
 */
using System;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utilities;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.App.Edit
{
    public class ZOrderEdit : NodeEdit
    {
        public IxAction Action;

        /// <summary>
        /// When this edit and the next one both have Merge set, Combine absorbs the next edit into
        /// this one instead of stacking it; Undo and a failed merge clear it.
        /// </summary>
        public bool Merge;
        private object mOldObject;

        public object NewObject => EditValues()[EditNodeKeys.ZOrderKey];

        public object OldObject
        {
            get => mOldObject;
            set => mOldObject = value;
        }

        public override void Commit()
        {
            // Clearing the block first lets a following Combine merge into this edit again.
            EditSession.SetMergeBlocked(false);

            if (IsFirstCommit())
            {
                // The cloned value becomes NewObject, which every later commit writes back to the
                // diagram.
                EditValues()[EditNodeKeys.ZOrderKey] = ((ModelObject)GetDiagram().GetProperty(EditNode)).Clone();

                if (GetDiagram() is InteractionContext context && context.Owner() is Repeater repeater &&
                    context.GetEventFor(Action).EventType == Constants.IxEventType.OnItemLoad)
                {
                    repeater.CalculateDataChoiceType();
                }
            }
            else
            {
                // Redo path: this reapplies the value captured on the first commit instead of
                // reading the diagram again.
                GetDiagram().SetProperty(EditNode, NewObject);
                GetDiagram().Refresh();
            }

            base.Commit();
        }

        public override DiagramEdit Combine(DiagramEdit edit)
        {
            // A merge requires three things: merging is not blocked in the session, and both edits
            // have Merge set. The merged edit is recommitted and returned, so it stays a single
            // undo step.
            if (!EditSession.IsMergeBlocked() && Merge && edit is ZOrderEdit zEdit && zEdit.Merge)
            {
                RepeaterEditMessage(false);
                Commit();
                return this;
            }

            // Once a merge fails, this edit leaves its merge run, and later edits stack normally
            // through the base class.
            Merge = false;
            return base.Combine(edit);
        }

        public override void Undo()
        {
            Merge = false;
            GetDiagram().SetProperty(EditNode, OldObject);
            if (NotifiesChange())
            {
                GetDiagram().RaiseChanged(EventArgs.Empty);
            }

            GetDiagram().Refresh();
            base.Undo();
        }
    }
}
