/*
 * Extends the diagram edit so that, on commit, each listed dynamic panel is updated against the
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
    public class DynamicPanelEdit : DiagramObjectEdit
    {
        private readonly List<Quaratia.DocumentModel.Objects.DynamicPanel> panels;

        public DynamicPanelEdit(IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> panels, Diagram diagram, Callback<DiagramState> action, params BaseEdit[] edits) : base(diagram, action, edits) => this.panels = Functions.Collections.ToList(panels);

        public override void CommitJustEdits()
        {
            base.CommitJustEdits();
            // The loop follows the base call, so panels update only after the grouped edits and
            // the callback have run; the adaptive page is parsed again for each panel.
            foreach(var panel in panels)
                panel.Update(ObjectUpdateParent.Normal(Diagram.ParseAdaptivePage().CurrentAdaptiveView, true, false, false, true));
        }
    }
}
