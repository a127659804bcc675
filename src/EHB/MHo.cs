using System;
using Quaratia.Constants;

namespace EHB
{
	/// <summary>
	/// Inline form of a property editor: a button control with the same value, indeterminate and
	/// value-changed members as the popup form THY.HHF. Build B holds it as
	/// XNt.PropertyEditorControl.
	/// </summary>
	public abstract class MHo : Eff.wfO, eHJ.OHk
	{
		private object value;

		private bool indeterminate;

		private PName name;

		/// <summary>
		/// Set while the editor loads a value into its controls, so their change events are not
		/// taken as user edits.
		/// </summary>
		protected bool TbS;

		protected readonly rVz.qVm hbn;

		public abstract void pCMd(dxd7.PropertyValue a);

		public abstract object nCMH();

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public bool Indeterminate
		{
			get { return indeterminate; }
			set { indeterminate = value; }
		}

		public PName dCMG()
		{
			return name;
		}

		public void kb5(PName a)
		{
			name = a;
		}

		/// <summary>
		/// The handler list is readonly and only created here, so registration never sees a null
		/// list.
		/// </summary>
		protected MHo(PName a)
		{
			hbn = new rVz.qVm();
			kb5(a);
		}

		public void pCME(EventHandler a)
		{
			hbn.Add(a, true);
		}

		/// <summary>
		/// Value is replaced with whatever nCMH returns; no change notification is raised from
		/// here.
		/// </summary>
		protected void AbV(object a, EventArgs b)
		{
			Value = nCMH();
		}
	}
}
