/*
 * Extends the diagram edit so that, on commit, each listed repeater is updated against the
 * diagram's current adaptive view.
 */
using System.Collections.Generic;
using eApp.Diagrams.DiagramModels;
using eApp.Functions;
using eApp.SchemaModels;
using eApp.UcCanvasView.Edit.BaseEdits;
using BaseEdit = eApp.Diagrams.DiagramModels.Edit.Base.Edit;

namespace eApp.UcCanvasView.Edit
{
    public class RepeaterEdit : DiagramObjectEdit
    {
        /// <summary>
        /// The list is public, so callers can read or change the repeaters before commit.
        /// </summary>
        public readonly List<Quaratia.DocumentModel.Objects.Repeater> RepeaterObjects;

        public RepeaterEdit(IEnumerable<Quaratia.DocumentModel.Objects.Repeater> repeaterObjects, Diagram diagram, Callback<DiagramState> action, params BaseEdit[] edits) : base(diagram, action, edits) => RepeaterObjects = Functions.Collections.ToList(repeaterObjects);

        public override void CommitJustEdits()
        {
            base.CommitJustEdits();
            // The loop runs after the base commit, so repeaters see the committed edits and the
            // callback's result; the adaptive page is parsed again for each repeater.
            foreach(var repeaterObject in RepeaterObjects)
                repeaterObject.Update(ObjectUpdateParent.Normal(Diagram.ParseAdaptivePage().CurrentAdaptiveView, true, false, false, true));
        }
    }
}
