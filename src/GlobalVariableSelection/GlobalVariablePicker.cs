/*
 * A single-choice picker whose drop-down button shows the chosen variable's name. Closing the
 * popup commits the list's selected item to SelectedVariable, which raises
 * SelectedVariableChanged. Clicking an allowed item hides the popup, so every commit runs through
 * the visibility handler.
 */
using System;

namespace GlobalVariableSelection
{
	public class GlobalVariablePicker : GlobalVariableDropDowns.GlobalVariableDropDown
	{
		private XmI.zm1 selectedVariable;

		private readonly rVz.qVm selectedVariableChangedHandlers = new rVz.qVm();

		public GlobalVariablePicker(string text, hdw.Xdn client) : base(CreateDropDownButton(text), client)
		{
			this.GMGc().QsaZ(new EventHandler(this.OnPopupVisibleChanged));
			// BuildContent calls the ECs8 override below, which creates a single-choice list and
			// hooks item clicks.
			this.BuildContent();
		}

		public XmI.zm1 SelectedVariable
		{
			get
			{
				return this.selectedVariable;
			}
			set
			{
				// Only a different reference triggers the text update, the list selection and the
				// event.
				if (this.selectedVariable != value)
				{
					this.selectedVariable = value;
					this.UpdateText(this.selectedVariable);
					this.iMGV().NFg(this.iMGV().zMbs(this.selectedVariable));
					this.selectedVariableChangedHandlers.Raise(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler SelectedVariableChanged
		{
			add
			{
				this.selectedVariableChangedHandlers.Add(value, true);
			}
			remove
			{
				this.selectedVariableChangedHandlers.Remove(value);
			}
		}

		public void LoadVariable(XmI.zm1 variable)
		{
			if (variable == null)
			{
				return;
			}
			this.iMGV().NFg(this.iMGV().zMbs(variable));
			// The field is stored only when the list found a matching item, but the button text
			// changes either way, and no change event is raised here.
			if (this.iMGV().GetSelectedItem() != null)
			{
				this.selectedVariable = variable;
			}
			this.UpdateText(variable);
		}

		private void UpdateText(XmI.zm1 variable)
		{
			// A null variable, or one whose esjB() is true, falls back to HMGn().
			this.KMG5().Text = (variable != null && !variable.esjB())
				? variable.Name
				: this.HMGn();
		}

		protected void OnPopupVisibleChanged(object sender, EventArgs e)
		{
			if (this.GMGc().Visible)
			{
				return;
			}
			if (!this.CanCommitSelection())
			{
				return;
			}
			ny4.myL item = this.iMGV().GetSelectedItem() as ny4.myL;
			this.SelectedVariable = (item == null)
				? null
				: item.XMbg();
		}

		protected bool CanCommitSelection()
		{
			ny4.myL item = this.iMGV().GetSelectedItem() as ny4.myL;
			if (item == null)
			{
				return false;
			}
			// Re-picking the current variable is always allowed, while any other item is refused
			// when its OMbO() is true.
			if (item.XMbg().SameObject(this.SelectedVariable))
			{
				return true;
			}
			return !item.OMbO();
		}

		protected void OnListItemClicked(object sender, tvx.evs e)
		{
			if (!this.CanCommitSelection())
			{
				return;
			}
			this.GMGc().Hide();
		}

		private static Eff.wfO CreateDropDownButton(object text)
		{
			Eff.wfO button = new Eff.wfO((System.String)text, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
			button.EsQz(Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown);
			button.NsGz(true);
			return button;
		}

		protected override void ECs8()
		{
			this.yMG2(new myj.pyC(false));
			this.iMGV().MVO(new EventHandler<tvx.evs>(this.OnListItemClicked));
		}
	}
}
