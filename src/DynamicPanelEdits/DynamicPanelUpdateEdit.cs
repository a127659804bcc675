/*
 * Extends the diagram action edit so that, after the child edits and callback are committed, each
 * listed dynamic panel is updated against the diagram's current adaptive view.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Jm8;
using Wgh;
using global::MelsaVanLib.Edits;
using pJE;
using ugr;
using DiagramEdits;

namespace DynamicPanelEdits
{
	public class DynamicPanelUpdateEdit : DiagramActionEdit
	{
		private readonly List<DynamicPanel> dynamicPanels;
		public DynamicPanelUpdateEdit(IEnumerable<DynamicPanel> panels, tJh diagram, Callback<Pma> action, params CommandEditBase[] edits)
			: base(diagram, action, edits)
		{
			dynamicPanels = zgc.ITqD<DynamicPanel>(panels);
		}
		public override void CommitJustEdits()
		{
			base.CommitJustEdits();
			foreach (DynamicPanel item in dynamicPanels)
			{
				// This runs after base.CommitJustEdits and reads Diagram, so it depends on HCYg
				// not having cleared the diagram yet.
				item.Update(Qwt.awv.Normal(Diagram.uCEn().CurrentAdaptiveView, true, false, false, true));
			}
		}
	}
}
