using System;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class SetPanelStateInfo
	{
		/// <summary>
		/// A new target starts with no easing on either side and empty state and distance values.
		/// </summary>
		public SetPanelStateInfo(Guid diagramId, gzw.qzn parent, double enterDuration, double exitDuration, SetStateType setStateType)
			: base(parent)
		{
			DiagramId = diagramId;
			EnterDuration = enterDuration;
			ExitDuration = exitDuration;
			SetStateType = setStateType;
			StateValue = new StringLiteral(parent, "");
			CustomCompressValue = new StringLiteral(parent, "");
		}

		/// <summary>The state's name or number when SetStateType is Value.</summary>
		public StringLiteral StateValue { get; set; }

		public string StateValueText
		{
			get { return StateValue.LiteralTextValue; }
		}

		/// <summary>The push/pull distance when CompressDistanceType is Custom.</summary>
		public StringLiteral CustomCompressValue { get; set; }

		public string CustomCompressText
		{
			get { return CustomCompressValue.LiteralTextValue; }
		}
	}
}
