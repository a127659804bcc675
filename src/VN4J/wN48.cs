using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using System;
using System.Runtime.CompilerServices;
namespace VN4J
{
	internal class wN48 : GN7z.hN7p
	{
		protected void OnActionChanged(object sender, EventArgs e)
		{
			fNDg().Qc2z(action.SpecialWidgets);
		}

		public override void Dispose()
		{
			if (action != null)
			{
				action.ActionChanged -= OnActionChanged;
			}
			base.Dispose();
		}

		/// <summary>
		/// For a child frame the target is kept per frame, so null is returned when no frame is
		/// chosen or vygB is true for it.
		/// </summary>
		private IxTarget GetCurrentTarget()
		{
			if (!action.IsChildFrame)
			{
				return action.Target;
			}
			if (cNDO() != null && !cNDO().vygB())
			{
				return action.FrameToTarget[cNDO()];
			}
			return null;
		}

		protected override void wLaF(iygO.AygU widget, bool flag)
		{
			if (widget == null)
			{
				return;
			}
			// When Wyg7 is true for the picked widget, h11Z is called and the rest of the method
			// is skipped.
			if (widget.Wyg7())
			{
				action.h11Z();
				return;
			}
			// Picking the frame that is already chosen changes nothing.
			if (action.IsChildFrame && cNDO() == widget)
			{
				return;
			}
			// The target is copied before the frame is switched, so the current target carries
			// over to the newly picked frame.
			IxTarget target = ((targetEditor.Target != null) ? ((IxTarget)targetEditor.Target.Copy(action.FORD())) : null);
			action.CurrentLinkType = LinkType.Frame;
			action.xLPa(cNDO(), widget);
			if (target != null)
			{
				action.p11a(widget, target);
			}
		}

		protected override void UpdateEditors()
		{
			targetEditor.Target = GetCurrentTarget();
		}

		public static fD0.rDe gN4p(object diagramObject, object argument, object context)
		{
			ggTZ.kgTX result = new ggTZ.kgTX();
			result.ycJF(((FNa7.HNaa<kcJS.mcJZ>)context).uNa6().ic2c());
			result.DiagramObject = (YAA2.NAAJ)diagramObject;
			result.Action = ((NNRb.uNRj)context).VNRY();
			result.tCu(((FNa7.HNaa<kcJS.mcJZ>)context).uNa6());
			return result;
		}

		private readonly IxLinkFrameAction action;

		private readonly RN8J.lN88 targetEditor;
	}
}
