/*
 * Refreshes a diagram's view through a nested helper, opening an editor scope around the refresh
 * only when setDiagram is set, and declares a bit-flag enum of item kinds.
 */
using System;
using E92;

namespace BNr
{
	public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
	{
		private sealed partial class cq
		{
			internal mRL.NRt diagram;
			internal bool setDiagram;
			internal nNy cpa;
			internal bool updateDiagram;

			internal void cpb()
			{
				f9C view = (f9C)this.diagram.FFVG();
				IDisposable transaction;
				if (this.setDiagram)
				{
					transaction = this.cpa.Editor.xGV4(false);
				}
				else
				{
					transaction = null;
				}
				// The scope is disposed in the finally block, so it closes even if lgRa or UgRV
				// throws. When setDiagram is false the scope stays null and disposal is skipped.
				try
				{
					view.lgRa(true, false, false, this.updateDiagram);
					view.UgRV(true, null);
				}
				finally
				{
					if (transaction != null)
					{
						transaction.Dispose();
					}
				}
			}

			internal void cpc()
			{
				f9C view = (f9C)this.diagram.FFVG();
				IDisposable transaction;
				if (this.setDiagram)
				{
					transaction = this.cpa.Editor.xGV4(false);
				}
				else
				{
					transaction = null;
				}
				try
				{
					view.lgRa(true, false, false, this.updateDiagram);
					view.UgRV(true, null);
				}
				finally
				{
					if (transaction != null)
					{
						transaction.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Each member is a separate bit, so kinds can be combined, for example Multi | Single = 6.
		/// </summary>
		[Flags]
		private enum ItemType
		{
			None = 0,
			NonTree = 1,
			Multi = 2,
			Single = 4,
			SinglePanel = 8
		}
	}
}
