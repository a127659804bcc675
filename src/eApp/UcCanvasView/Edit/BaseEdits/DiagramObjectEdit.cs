/*
 * Groups edits that belong to one diagram. After they commit, it runs an optional callback on the
 * diagram state through EditActions.Run. Commit runs CommitJustEdits and then FinishCommit, and
 * subclasses extend CommitJustEdits to refresh objects once the grouped edits are in place.
 * Release drops the diagram and the callback.
 */
using System.Collections.Generic;
using eApp.Diagrams.DiagramModels;
using eApp.Diagrams.DiagramModels.Edit.Base;
using eApp.Functions.ExtensionMethods;
using eApp.SchemaModels;
using BaseEdit = eApp.Diagrams.DiagramModels.Edit.Base.Edit;

namespace eApp.UcCanvasView.Edit.BaseEdits
{
    public class DiagramObjectEdit : EditGroup
    {
        protected Diagram Diagram { get; set; }

        private Callback<DiagramState> Action { get; set; }

        public DiagramObjectEdit(Diagram diagram, Callback<DiagramState> action, IEnumerable<BaseEdit> edits) : base(edits)
        {
            Diagram = diagram;
            Action = action;
        }

        public DiagramObjectEdit(Diagram diagram, Callback<DiagramState> action, params BaseEdit[] edits) : this(diagram, action, (IEnumerable<BaseEdit>) edits) {}

        public override void CommitJustEdits()
        {
            base.CommitJustEdits();
            // With no callback, only the grouped edits are committed.
            if(Action != null)
                EditActions.Run(Diagram, Action, true);
        }

        public override void Commit()
        {
            CommitJustEdits();
            FinishCommit();
        }

        public override void Release()
        {
            Diagram = null;
            Action = null;
            base.Release();
        }

        public override IEnumerable<PageId> GetContainingPages(bool forInnerEditInstanceOnly = false)
        {
            // For the full query, pages are gathered from every inner edit except
            // DynamicPanelStatesEdit ones. When only this inner instance is asked for, the group's
            // own base answer is used.
            if(!forInnerEditInstanceOnly)
                return GetEdits()
                    .ExceptOfType(typeof(Quaratia.DocumentModel.Objects.DynamicPanelStatesEdit))
                    .CollectMany(edit => edit.GetContainingPages(false), true);
            return base.GetContainingPages(true);
        }
    }
}
