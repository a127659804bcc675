/*
 * Links an ag3g model to an XcgW value editor. UpdateEditors pushes the current object into the
 * editor before the base refresh. The static ecge builds a new ag3g from a diagram object and an
 * action.
 */
using System;
using YAA2;
using kcJS;
using kcgX;
using ug3N;
using WcV1;
using fD0;

namespace pcgf
{
	public class hcgQ : ucVy
	{
		private readonly XcgW valueEditor;

		private void OnEditorChanged(object sender, EventArgs e)
		{
		}

		protected override void UpdateEditors()
		{
			// The cast through object to ag3g throws if the current object is of another type.
			ApplyToEditor((ag3g)(object)fNDg().Sus());
			base.UpdateEditors();
		}

		private void ApplyToEditor(ag3g model)
		{
			valueEditor.LcgD(model);
		}

		public static rDe ecge(object diagramObject, object context, object action)
		{
			ag3g model = new ag3g();
			// The action must be both FNa7.HNaa<mcJZ> and NNRb.uNRj; otherwise one of these casts
			// throws InvalidCastException.
			model.ycJF(((FNa7.HNaa<mcJZ>)action).uNa6().ic2c());
			model.DiagramObject = (NAAJ)diagramObject;
			model.Action = ((NNRb.uNRj)action).VNRY();
			model.tCu(((FNa7.HNaa<mcJZ>)action).uNa6());
			return model;
		}
	}
}
