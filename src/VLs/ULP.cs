/*
 * Records an edit that changes which adaptive view set id a diagram uses. The old id is read from
 * the diagram at construction. Commit passes the new id to IgRz, and RollBack passes the old id
 * back.
 */
using System;

using CL3;
using E92;

namespace VLs
{
	/// <summary>
	/// Undo changing the adaptive view set of a page.
	/// </summary>
	public class ULP : EditBase
	{
		private readonly f9C diagram;
		private readonly Guid oldAdaptiveViewSetId;
		private readonly Guid newAdaptiveViewSetId;

		private Guid OldAdaptiveViewSetId
		{
			get { return oldAdaptiveViewSetId; }
		}

		private Guid NewAdaptiveViewSetId
		{
			get { return newAdaptiveViewSetId; }
		}

		public ULP(f9C diagram, Guid adaptiveViewSetId)
			: base(true)
		{
			this.diagram = diagram;
			// Taken here, so the edit must be created before the diagram's id changes.
			oldAdaptiveViewSetId = diagram.AdaptiveViewSetId;
			newAdaptiveViewSetId = adaptiveViewSetId;
		}

		public override void Commit()
		{
			diagram.IgRz(NewAdaptiveViewSetId);
			base.Commit();
		}

		public override void RollBack()
		{
			diagram.IgRz(OldAdaptiveViewSetId);
			base.RollBack();
		}
	}
}
