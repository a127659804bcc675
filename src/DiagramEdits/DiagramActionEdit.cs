/*
 * Groups child command edits with a diagram and an optional callback on that diagram. Committing
 * runs the child edits first and then, if a callback is set, passes the diagram, the callback and
 * true to SF0.C0xI. HCYg drops both references before the base teardown.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Jm8;
using RFO;
using Wgh;
using YJv;
using global::MelsaVanLib.Edits;
using gcD;
using pJE;
using ugr;

namespace DiagramEdits
{
	public class DiagramActionEdit : wce
	{
		private tJh diagram;
		private Callback<Pma> action;
		protected tJh Diagram
		{
			get
			{
				return diagram;
			}
			set
			{
				diagram = value;
			}
		}
		private Callback<Pma> Action
		{
			get
			{
				return action;
			}
			set
			{
				action = value;
			}
		}
		public DiagramActionEdit(tJh diagram, Callback<Pma> action, IEnumerable<CommandEditBase> edits)
			: base(edits)
		{
			Diagram = diagram;
			Action = action;
		}
		public DiagramActionEdit(tJh diagram, Callback<Pma> action, params CommandEditBase[] edits)
			: this(diagram, action, (IEnumerable<CommandEditBase>)edits)
		{
		}
		/// <summary>
		/// The subclasses in this document override this method and call base first, so the
		/// callback step runs before their own updates.
		/// </summary>
		public override void CommitJustEdits()
		{
			base.CommitJustEdits();
			if (Action != null)
			{
				SF0.C0xI(Diagram, Action, true);
			}
		}
		public override void Commit()
		{
			// Commit goes through the virtual CommitJustEdits and then calls o0LU, so a subclass
			// override also runs on a full commit.
			CommitJustEdits();
			o0LU();
		}
		public override void HCYg()
		{
			// Both references are cleared before base.HCYg, so the edit stops holding the diagram
			// and the callback.
			Diagram = null;
			Action = null;
			base.HCYg();
		}
		public override IEnumerable<oJ2> GetObjectsToSelect(bool recursive = false)
		{
			if (!recursive)
			{
				// The non-recursive path passes the child list and the DynamicPanelStatesEdit type
				// to zgc.STue, then gathers each resulting edit's own non-recursive selection.
				IEnumerable<CommandEditBase> edits = zgc.STue<CommandEditBase>(C0Lr(), typeof(DynamicPanelStatesEdit));
				return zgc.ATqM<CommandEditBase, oJ2>(edits, edit => edit.GetObjectsToSelect(false), true);
			}
			return base.GetObjectsToSelect(true);
		}
	}
}
