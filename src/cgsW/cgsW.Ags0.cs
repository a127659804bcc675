/*
 * A validation-rule editor pairs an operation combo box with an argument, and selecting the OneOf
 * operation shows an options link, while any selection change clears the argument. The link fills
 * a popup text box from the current argument and opens the popup; when the popup hides, its
 * trimmed text split on newlines becomes the argument. Changes raise a weakly held change event.
 */
using System;
using System.Collections.Generic;
using lLQ0;
using hOM0;
using AIVB;
using Quaratia.Client.Interaction;

namespace cgsW
{
	public class Ags0:wOMe
	{
		/// <summary>
		/// Combo box indices map to operations by position in this array, so the two must stay in
		/// the same order.
		/// </summary>
		private static readonly ValidationOperations[]Operations;

		private readonly oOIL.zOIq optionsLink;

		public ValidationOperations Sgsl()
		{
			return(ValidationOperations)operationSelector.cOrm();
		}

		private readonly Quaratia.Components.ComboBox operationSelector;

		public event EventHandler tgsC
		{
			add
			{
				changed.Add(value,true);
			}
			remove
			{
				changed.Remove(value);
			}
		}

		private readonly pIyO.SimpleWeakEvent changed;

		private void OnChanged(EventArgs args)
		{
			changed.Raise(this,args);
		}

		public object igsk()
		{
			return argument;
		}

		private readonly jUo0.bUoe optionsTextBox;

		private readonly JU8a.Popup optionsPopup;

		private object argument;

		private void SetArgument(object value)
		{
			argument=value;
		}

		/// <summary>
		/// An operation missing from the array gives index -1.
		/// </summary>
		public void QgsZ(ValidationOperations operation,object value)
		{
			int index=Array.IndexOf(Operations,operation);operationSelector.MOrh(index);SetArgument(value);OnChanged(EventArgs.Empty);
		}

		private void OnOperationChanged(object sender,EventArgs args)
		{
			{
				var index=Array.IndexOf(Operations,ValidationOperations.OneOf);if(operationSelector.cOrm()==index)
				{
					optionsLink.Visible=true;SetArgument(null);
				}
				else
				{
					optionsLink.Visible=false;SetArgument(null);
				}
				OnChanged(EventArgs.Empty);
			}
		}

		private void OnOptionsLinkClicked(object sender,EventArgs args)
		{
			if(igsk()!=null)
			{
				// The argument is expected to be a sequence of strings here.
				optionsTextBox.Text=string.Join(ELQe.ULf1(44076),(IEnumerable<string>)igsk());
			}
			Host.BeginDrag(optionsPopup);
		}

		private void OnOptionsPopupVisibleChanged(object sender,EventArgs args)
		{
			if(!optionsPopup.Visible)
			{
				// Splitting on '\n' makes each line of the text box one option.
				string text=optionsTextBox.Text.Trim();text=text.Replace(ELQe.ULf1(7670),"");SetArgument(text.Split('\n'));OnChanged(EventArgs.Empty);
			}
		}

		static Ags0()
		{
			dLvA.DLvO.MTTr();
			// Each label belongs to the operation at the same index.
			Operations=new[]{ValidationOperations.Numeric,ValidationOperations.Alpha,ValidationOperations.AlphaNumeric,ValidationOperations.OneOf,};OperationLabels=new string[]{AIVB.sIVi.UIVh(ELQe.ULf1(91446)),AIVB.sIVi.UIVh(ELQe.ULf1(44236)),AIVB.sIVi.UIVh(ELQe.ULf1(91464)),AIVB.sIVi.UIVh(ELQe.ULf1(91494))};
		}

		private static readonly string[]OperationLabels;
	}
}
