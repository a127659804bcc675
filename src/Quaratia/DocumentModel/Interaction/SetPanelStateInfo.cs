using System;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction
{
	/// <summary>
	/// What a set-panel-state action does to one dynamic panel: which state it sets (by
	/// SetStateType, DiagramId or StateValue), the enter and exit animations, repeating, and the
	/// push/pull (compress) of the widgets around the panel. The action checks for changes and
	/// reports them, so the properties only store.
	/// </summary>
	public partial class SetPanelStateInfo : ActionInfo
	{
		public SetPanelStateInfo(gzw.qzn parent, Guid id)
			: base(parent, id)
		{
		}

		public override string TypeName
		{
			get { return "SetPanelStateInfo"; }
		}

		public SetStateType SetStateType { get; set; }

		/// <summary>The panel diagram (state) set when SetStateType is Diagram.</summary>
		public Guid DiagramId { get; set; }

		public double EnterDuration { get; set; }

		public FadeEasingType EnterEasing { get; set; }

		public AnimationEasing EnterAnimation { get; set; }

		public double ExitDuration { get; set; }

		public FadeEasingType ExitEasing { get; set; }

		public AnimationEasing ExitAnimation { get; set; }

		/// <summary>Next and Previous wrap around from the last state to the first.</summary>
		public bool Loop { get; set; }

		public bool Repeat { get; set; }

		/// <summary>Milliseconds between repeats; written only when Repeat is set.</summary>
		public double RepeatInterval { get; set; }

		public bool RepeatSkipFirst { get; set; }

		/// <summary>Shows the panel if it is hidden when its state is set.</summary>
		public bool ShowWhenSet { get; set; }

		/// <summary>Pushes/pulls the widgets below (Vertical) or to the right of the panel.</summary>
		public bool Compress { get; set; }

		public bool Vertical { get; set; }

		public AnimationEasing CompressEasing { get; set; }

		public double CompressDuration { get; set; }

		public CompressDistance CompressDistanceType { get; set; }
	}
}
