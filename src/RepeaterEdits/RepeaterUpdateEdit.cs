/*
 * Diagram action edit that, once the child edits and the callback are committed, calls Update on
 * each listed repeater with Normal settings built from the diagram's current adaptive view.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Jm8;
using Wgh;
using global::MelsaVanLib.Edits;
using pJE;
using ugr;
using DiagramEdits;

namespace RepeaterEdits
{
	public class RepeaterUpdateEdit : DiagramActionEdit
	{
		public readonly List<Repeater> Repeaters;
		public RepeaterUpdateEdit(IEnumerable<Repeater> repeaters, tJh diagram, Callback<Pma> action, params CommandEditBase[] edits)
			: base(diagram, action, edits)
		{
			// The field is public and readonly, so its list reference is fixed while callers can
			// still change its contents.
			Repeaters = zgc.ITqD<Repeater>(repeaters);
		}
		public override void CommitJustEdits()
		{
			base.CommitJustEdits();
			foreach (Repeater item in Repeaters)
			{
				item.Update(Qwt.awv.Normal(Diagram.uCEn().CurrentAdaptiveView, true, false, false, true));
			}
		}
	}
}
