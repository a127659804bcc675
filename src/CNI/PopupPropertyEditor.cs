/*
 * Base for popup editors of one property: it keeps the edited value and an indeterminate flag, and
 * offers weak events for value changes, apply and hide. Subclasses fill their controls from a
 * property value in sFr9 and report their content through CFrD, which OnContentChanged copies into
 * Value. Enter or Escape clears Indeterminate and hides the popup, and the change to hidden raises
 * Hidden through OnVisibleChanged. The base never raises the value-changed event itself;
 * subclasses do that through the protected valueChangedHandlers list.
 */
namespace CNI
{
	#region Usings

	using System;
	using Quaratia.Constants;

	#endregion

	public abstract class PopupPropertyEditor : nWe.TWr, vNR.JNY
	{
		/// <summary>
		/// Untyped slot for the edited value; subclasses cast it to their own type, so it must hold
		/// what their getters expect.
		/// </summary>
		object currentValue;

		bool indeterminate;

		#region Instance Members
		PName editorName;

		public abstract void sFr9(qreK.PropertyValue a);

		public Qw3.kwG ContentGroup;
		/// <summary>
		/// Set while a subclass changes its own controls, so its click handlers can skip resetting
		/// Indeterminate and raising events.
		/// </summary>
		protected bool isUpdating;
		protected readonly EventHelpers.WeakEvent valueChangedHandlers;
		protected readonly EventHelpers.WeakEvent appliedHandlers;
		protected readonly EventHelpers.WeakEvent hiddenHandlers;

		public abstract object CFrD();

		public object Value
		{
			get
			{
				return currentValue;
			}
			set
			{
				currentValue = value;
			}
		}

		public bool Indeterminate
		{
			get
			{
				return indeterminate;
			}
			set
			{
				indeterminate = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public PName NFvG()
		{
			return editorName;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SetName(PName a)
		{
			editorName = a;
		}

		#endregion Instance Members

		protected PopupPropertyEditor(PName a)
		: base(true)
		{
			valueChangedHandlers = new EventHelpers.WeakEvent();
			appliedHandlers = new EventHelpers.WeakEvent();
			hiddenHandlers = new EventHelpers.WeakEvent();
			SetName(a);
			WYRZ(true);
			LYRm(ContentGroup);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void tFvq(System.EventHandler a)
		{
			valueChangedHandlers.Add(a, true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void bFvz(System.EventHandler a)
		{
			valueChangedHandlers.Remove(a);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void pFro(System.EventHandler a)
		{
			appliedHandlers.Add(a, true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void zFrl(System.EventHandler a)
		{
			appliedHandlers.Remove(a);
		}

		public void RaiseApplied(System.EventArgs a)
		{
			appliedHandlers.Raise(this, a);
		}


		public event System.EventHandler Hidden
		{
			add
			{
				hiddenHandlers.Add(value, true);
			}
			remove
			{
				hiddenHandlers.Remove(value);
			}
		}

		protected void HandleKeyDown(object a, P7V.y7K b)
		{
			AxKeys c = b.sqFb();

			// Enter and Escape close the popup the same way: neither restores an earlier value,
			// and both clear Indeterminate before hiding.
			if (c == AxKeys.Enter || c == AxKeys.Escape)
			{
				Indeterminate = false;
				Visible = false;
				b.CqFz(true);
			}
			else if (c == (AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.Control))
			{
				// This one key combination is marked handled without closing the popup.
				b.CqFz(true);
			}
		}

		protected void OnContentChanged(object a, System.EventArgs b)
		{
			// Copies the subclass's reading of its controls into Value on every content change.
			Value = CFrD();
		}

		protected void OnVisibleChanged(object a, System.EventArgs b)
		{
			// Only the change to hidden raises Hidden; becoming visible raises nothing.
			if (Visible)
			return;
			hiddenHandlers.Raise(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// A click on the owning button (not a toggle) opens the popup when it is closed and closes
		/// it when it is open, as build C's twin THY.HHF does.
		/// </summary>
		public void qU5(P57.H55 a)
		{
			if (Visible)
			{
				Hide();
			}
			else
			{
				Show();
			}
		}

		public override string ToString()
		{
			// Joins the base text and the editor name through a format string fetched by number.
			return string.Format(fraD.xraI.qESJ(31526), base.ToString(), NFvG());
		}
	}
}
