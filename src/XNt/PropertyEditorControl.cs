/*
 * Non-popup counterpart of the popup editor base. It holds the edited value, an indeterminate flag
 * and a name, and offers value-changed and applied notifications through weak event lists.
 * Subclasses load a property value via sFr9 and report content via CFrD. OnContentChanged copies
 * that result into Value. It has no Hidden event and no key handling.
 */
namespace XNt
{
	#region Usings

	using System;
	using Quaratia.Constants;

	#endregion

	public abstract class PropertyEditorControl : sWC.MWO, vNR.JNY
	{

		/// <summary>
		/// Subclasses set this while loading values so their handlers can skip raising events; this
		/// base class never reads it.
		/// </summary>
		protected bool isUpdating;

		object currentValue;

		bool indeterminate;

		#region Instance Members
		PName editorName;

		public abstract void sFr9(qreK.PropertyValue a);

		public Qw3.kwG ContentGroup;
		protected readonly EventHelpers.WeakEvent valueChangedHandlers;
		protected readonly EventHelpers.WeakEvent appliedHandlers;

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

		protected PropertyEditorControl(PName a)
		{
			// Only two event lists exist here, and the add, remove and RaiseApplied methods depend
			// on them being created in this constructor.
			valueChangedHandlers = new EventHelpers.WeakEvent();
			appliedHandlers = new EventHelpers.WeakEvent();
			SetName(a);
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


		protected void OnContentChanged(object a, System.EventArgs b)
		{
			// Value follows whatever CFrD returns when the content changes; no event is raised
			// here.
			Value = CFrD();
		}

		public override string ToString()
		{
			return string.Format(fraD.xraI.qESJ(31526), base.ToString(), NFvG());
		}
	}
}
