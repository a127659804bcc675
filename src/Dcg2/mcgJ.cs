/*
 * Links a Pg3q model to a value editor. UpdateEditors casts the current object to Pg3q and passes
 * it to the editor before the base refresh. The static icNx builds a new Pg3q from a diagram
 * object and an action.
 */
using System;
using YAA2;
using pcNN;
using kcJS;
using sg3L;
using WcV1;
using fD0;

namespace Dcg2
{
	public class mcgJ : ucVy
	{
		private readonly vcNg valueEditor;

		private void OnEditorChanged(object sender, EventArgs e)
		{
		}

		protected override void UpdateEditors()
		{
			ApplyToEditor((Pg3q)(object)fNDg().Sus());
			base.UpdateEditors();
		}

		private void ApplyToEditor(Pg3q model)
		{
			valueEditor.acNM(model);
		}

		public static rDe icNx(object diagramObject, object context, object action)
		{
			Pg3q model = new Pg3q();
			// The action is cast to both FNa7.HNaa<mcJZ> and NNRb.uNRj, so an action that is not
			// both types throws InvalidCastException.
			model.ycJF(((FNa7.HNaa<mcJZ>)action).uNa6().ic2c());
			model.DiagramObject = (NAAJ)diagramObject;
			model.Action = ((NNRb.uNRj)action).VNRY();
			model.tCu(((FNa7.HNaa<mcJZ>)action).uNa6());
			return model;
		}
	}
}
