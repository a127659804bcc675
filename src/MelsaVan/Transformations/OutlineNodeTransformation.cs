/*
 * Applies or restores property values on one outline node as an undoable edit. Commit either
 * writes NewObject to the node or, after a rollback, re-captures the node's properties into the
 * same Properties entry and may refresh a parent Repeater. RollBack writes OldObject back. Combine
 * merges consecutive stripped transformations into one by recommitting this edit.
 */
using System;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;

namespace MelsaVan.Transformations
{
    public class OutlineNodeTransformation : NodeEditOperation
    {
        public IxAction SourceNode;
        private object _oldObject;
        public bool IsStripped;

        /// <summary>
        /// Reads the same Properties entry that Commit overwrites after a rollback, so it reflects
        /// the last stored value.
        /// </summary>
        public object NewObject => Properties[StringTable.Get(359558)];

        public object OldObject
        {
            get { return _oldObject; }
            set { _oldObject = value; }
        }

        public override void Commit()
        {
            // Suspension is cleared first, and Combine merges only while the edit is not
            // suspended.
            EditState.SetSuspended(false);
            if (IsRolledBack())
            {
                Properties[StringTable.Get(359558)] = ((AxNode)GetOwner().FindOutlineNode(EditNode)).CaptureProperties();
                var host = GetOwner() as InteractionHost;
                var repeater = host?.GetParent() as Repeater;
                // A non-null repeater implies a non-null host, so host can be used here; items
                // refresh only for OnItemLoad sources.
                if (repeater != null && host.FindEvent(SourceNode).EventType == IxEventType.OnItemLoad)
                {
                    repeater.RefreshItems();
                }
            }
            else
            {
                GetOwner().LooseUpdatePropertiesResolver(EditNode, NewObject);
                GetOwner().NotifyChanged();
            }

            base.Commit();
        }

        public override AxEditOperation Combine(AxEditOperation edit)
        {
            if (!EditState.IsSuspended() && IsStripped)
            {
                var newTransform = edit as OutlineNodeTransformation;
                if (newTransform != null && newTransform.IsStripped)
                {
                    // This edit is marked uncommitted, committed again and returned in place of
                    // the incoming edit, whose values are not copied.
                    SetCommitted(false);
                    Commit();
                    return this;
                }
            }
            // Any other combination clears IsStripped, so later edits no longer merge into this
            // one.
            IsStripped = false;
            return base.Combine(edit);
        }

        public override void RollBack()
        {
            IsStripped = false;
            GetOwner().LooseUpdatePropertiesResolver(EditNode, OldObject);
            if (ShouldRaiseChanged())
            {
                GetOwner().OnChanged(EventArgs.Empty);
            }
            GetOwner().NotifyChanged();
            base.RollBack();
        }
    }
}
