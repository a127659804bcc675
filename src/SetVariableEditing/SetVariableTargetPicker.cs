/*
 * A multi-choice picker that edits the variables of a set-function action. Checking a list item
 * adds that variable to the action and to its panel row, and unchecking removes both. The list is
 * built on the first sC4k call where Isx0() is true, and it is re-checked against the action
 * before the base sizing runs. Closing the popup adds a dummy-path action info unless the control
 * is disposed or its panel's phvw() is true.
 */
using System;
using System.Linq;

namespace SetVariableEditing
{
	public class SetVariableTargetPicker : GlobalVariableDropDowns.GlobalVariableDropDown
	{
		private readonly Quaratia.UserInterface.Diagram.ActionControl actionItem;

		private bool isUpdating;

		private Quaratia.DocumentModel.Interaction.IxActionSetFunction SetFunction
		{
			get
			{
				// This cast and the ActionPanel cast both throw InvalidCastException if the action
				// item holds another type.
				return (Quaratia.DocumentModel.Interaction.IxActionSetFunction)this.actionItem.Action;
			}
		}

		private Pb1.Nb5 ActionPanel
		{
			get
			{
				return (Pb1.Nb5)this.actionItem.GetController();
			}
		}

		public SetVariableTargetPicker(Gnl.Unr owner, hdw.Xdn client, Quaratia.UserInterface.Diagram.ActionControl actionItem) : base(owner, client)
		{
			this.actionItem = actionItem;
			this.GMGc().QsaZ(new EventHandler(this.OnPopupVisibleChanged));
			this.GMGc().Psax(false);
		}

		private void OnPopupVisibleChanged(object sender, EventArgs e)
		{
			if (this.GMGc().Visible)
			{
				return;
			}
			if (this.actionItem == null)
			{
				return;
			}
			// When either IsDisposed() or the panel's phvw() (locked, read-only) is true, closing the popup changes nothing.
			if (this.actionItem.IsDisposed())
			{
				return;
			}
			if (this.ActionPanel.phvw())
			{
				return;
			}
			// After a dummy info is added, IsDisposed() is checked again and the panel is rebuilt through
			// QCRL() instead of focusing the new row.
			var actionInfo = this.SetFunction.AddActionInfoWithDummyPath();
			if (this.actionItem.IsDisposed())
			{
				this.ActionPanel.QCRL();
				return;
			}
			this.ActionPanel.KMIT(actionInfo.EmsJ(), this.actionItem);
			this.ActionPanel.X96(false);
		}

		protected void OnListItemClicked(object sender, tvx.evs e)
		{
			if (e.HvgH())
			{
				return;
			}
			nQS.jQM item = e.nvgd() as nQS.jQM;
			if (item == null)
			{
				return;
			}
			// Toggling the selection raises OnItemCheckedChanged, which makes the document edit,
			// and clicks flagged by HvgH() are ignored.
			item.Aes().SetSelected(!item.Aes().IsSelected());
		}

		protected override void ECs8()
		{
			this.yMG2(new myj.pyC(true));
			this.iMGV().iVu(new EventHandler<fQd.wQx.Pee>(this.OnItemCheckedChanged));
			this.iMGV().MVO(new EventHandler<tvx.evs>(this.OnListItemClicked));
		}

		public override void sC4k()
		{
			if (!this.GMGc().Isx0())
			{
			}
			else
			{
				if (this.iMGV() == null)
				{
					// The constructor does not build content, so this runs only while iMGV() is
					// still null, and it also binds the list to the action.
					this.BuildContent();
					this.iMGV().Action = this.SetFunction;
				}
			}
			// OnItemCheckedChanged returns early while isUpdating is set, and the guard hands it
			// SetUpdating, so the re-checking below is not treated as edits.
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(this.SetUpdating), this.isUpdating))
			{
				using (this.SetFunction.TrapActionChanged(false))
				{
					this.RefreshVariables();
					this.iMGV().dC2l();
					// dC2l() runs before this loop, which re-checks each item whose variable the
					// action already contains.
					foreach (ny4.myL current in this.iMGV().zHS())
					{
						if (this.SetFunction.ContainsVariable(current.XMbg()))
						{
							current.SetSelected(true);
						}
					}
				}
			}
			base.sC4k();
		}

		private void OnItemCheckedChanged(object sender, fQd.wQx.Pee e)
		{
			if (this.isUpdating)
			{
				return;
			}
			ny4.myL item = (ny4.myL)e.ayD2();
			Quaratia.DocumentModel.Interaction.IxActionSetFunction function = this.SetFunction;
			using (function.TrapActionChanged((bool?)null))
			{
				if (item.IsSelected())
				{
					// A lone info whose variable's esjB() is true is deleted before the new
					// variable goes in; with two infos, singleInfo is null and nothing is deleted.
					Quaratia.DocumentModel.Interaction.ActionInfo singleInfo = (this.SetFunction.InfoCounts != 1)
						? null
						: this.SetFunction.GetActionInfos().First();
					if (singleInfo != null && this.SetFunction.GetVarFromInfoId(singleInfo.EmsJ()).esjB())
					{
						this.SetFunction.DeleteActionInfo(singleInfo.EmsJ(), false);
						this.ActionPanel.FMIv(this.actionItem.GetChildren().First());
					}
					// The item's own expression is used first, then the one the action keeps for
					// that variable, and with neither the variable is added plainly.
					Quaratia.DocumentModel.Expressions.Expr expr = item.Expr ?? this.SetFunction.GetExpr(item.XMbg());
					if (expr == null)
					{
						this.SetFunction.AddVariable(item.XMbg());
					}
					else
					{
						this.SetFunction.Action.AddSubExpression(expr);
						this.SetFunction.OnActionChanged();
					}
					Guid addedId = this.SetFunction.GetIdFromVariable(item.XMbg());
					this.ActionPanel.KMIT(addedId, this.actionItem);
				}
				else
				{
					Guid removedId = this.SetFunction.GetIdFromVariable(item.XMbg());
					this.SetFunction.DeleteActionInfo(removedId, false);
					this.ActionPanel.LMI0(this.actionItem.FindAnyInfoControl(removedId));
				}
				this.ActionPanel.X96(false);
			}
		}

		private void SetUpdating(bool value)
		{
			this.isUpdating = value;
		}
	}
}
