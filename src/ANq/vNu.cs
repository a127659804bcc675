/*
 * Wraps a select list in the PNJ layout and tracks whether its drop-down is open. The shared
 * end-of-interaction cleanup runs either when zFvX arrives with the list closed, or later when the
 * list closes.
 */
using System;
using Quaratia.Platform;

namespace ANq
{
	public class vNu : iNU.PNJ
	{
		/// <summary>
		/// Set by OnDropDownOpened and cleared by OnDropDownClosed; zFvX reads it to defer
		/// EndInteraction while the list is open.
		/// </summary>
		private bool isDropDownOpen;

		private wWE.mWT GetSelectList()
		{
			return (wWE.mWT)emX;
		}

		public wWE.mWT SelectList => GetSelectList();

		/// <summary>
		/// The select list becomes the base content emX, which GetSelectList casts back, so other
		/// content types make that cast throw.
		/// </summary>
		public vNu(BrbP.Jrb4 shape, wWE.mWT selectList, double initialValue = 0.0, double cornerRadius = 3.0)
			: base(shape, selectList, initialValue)
		{
			Lraj.eraw.uYtZJ6();
			GetSelectList().NYyV(true);
			GetSelectList().IY5x(false);
			GetSelectList().YYJi(new EventHandler<B5z.g5l>(OnDropDownOpened));
			GetSelectList().KYJJ(new EventHandler(OnDropDownClosed));
			CornerRadius = cornerRadius;
			qmT(new NrVy.prKz(5.0, 0.0, 0.0, 0.0));
		}

		/// <summary>
		/// Runs inside the PNJ constructor, before this constructor's body, so it must not rely on
		/// fields set here.
		/// </summary>
		protected override void WFvV()
		{
			qYrN(new GridSizing.GridSize[1] { GridSizing.GridSize.Fit });
			CYrC(new GridSizing.GridSize[2] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		}

		private void OnDropDownOpened(object sender, B5z.g5l e)
		{
			isDropDownOpen = true;
		}

		private void OnDropDownClosed(object sender, EventArgs e)
		{
			isDropDownOpen = false;
			EndInteraction(e);
		}

		protected override void DFvH(K7T.C7v e)
		{
			base.DFvH(e);
			xFEv(fraD.xraI.qESJ(31434));
			WYUT(true, false);
		}

		/// <summary>
		/// Both OnDropDownClosed and zFvX call this, so the same cleanup runs whichever path ends
		/// the interaction.
		/// </summary>
		private void EndInteraction(EventArgs e)
		{
			GetSelectList().zFvX(e);
			GetSelectList().OYUP();
			xFEv(fraD.xraI.qESJ(31478));
			WYUT(true, false);
			GetSelectList().WYUT(false, false);
		}

		public override void zFvX(EventArgs e)
		{
			base.zFvX(e);
			// While the drop-down is open, the cleanup waits for OnDropDownClosed instead.
			if (!isDropDownOpen)
			{
				EndInteraction(e);
			}
		}

		public override void GFvf(K7T.C7v e)
		{
			base.GFvf(e);
			GetSelectList().Focus();
			GetSelectList().IYSf();
		}
	}
}
