/*
 * Hosts a grid next to two custom-drawn buttons (add column and add row) inside a 2x2 layout
 * panel, where fixed strips of 28 and 32 units hold the buttons. It binds a Repeater's Data to the
 * grid and keeps the grid within the panel's size on resize. It paints a right and a bottom border
 * and passes pointer movement on to the grid. Most public methods forward directly to the grid.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.WindowlessControls;
using B7o;
using c7p;
using DrxM;
using e7a;
using fraD;
using GridSizing;
using hOX;
using iej;
using Rendering;
using K7T;
using Lraj;
using lrbk;
using N7s;
using MathUtilities;
using OUX;
using P57;
using Qw3;
using sHu;
using sWC;
using tTy;
using GridDefinitions;
using XrKJ;
using xrnm;

namespace yxD
{
	public class axI : GridDefinitions.GridDefinition
	{
		private readonly MWO addColumnButton;
		private readonly MWO addRowButton;
		private readonly Ovz grid;
		private readonly GridDefinitions.GridDefinition layoutPanel;
		private Repeater repeater;
		private bool isResizeEnabled;

		public double CjiP()
		{
			// Height of the fixed 28-unit strip plus two of the grid's own measures.
			return 28d + grid.BYGZ() + grid.RFwy();
		}

		public Repeater Ljiw()
		{
			return repeater;
		}

		public void VjiM(Repeater a)
		{
			// The repeater is stored before any check, so Ljiw returns it even while the grid is
			// null; a null repeater also unbinds the grid's data.
			repeater = a;
			if (repeater == null)
			{
				if (grid != null)
				{
					grid.d7LP(null);
				}
				return;
			}
			if (grid == null)
			{
				return;
			}
			repeater.Data.w28O(repeater);
			// Rebinding is skipped when the grid already holds this same Data object; otherwise
			// the new data is set inside the grid's EYjm scope.
			if (grid.s7LZ() == repeater.Data)
			{
				return;
			}
			using (grid.EYjm())
			{
				grid.d7LP(repeater.Data);
			}
		}

		public void EjiA()
		{
			grid.nY7l();
		}

		public axI(eew a)
		{
			eraw.uYtZJ6();
			isResizeEnabled = true;
			qYrN(new GridSizing.GridSize[1] { GridSizing.GridSize.Fit });
			CYrC(new GridSizing.GridSize[1] { GridSizing.GridSize.Fit });

			Ovz newGrid = new Ovz(true, true, false);
			newGrid.Client = a;
			newGrid.QYGk(false);
			grid = newGrid;

			// Both the panel's and the grid's resize events run FitGridToBounds, so the grid is
			// re-clamped whichever side changes.
			iYhF(new EventHandler<X7Z>(OnPanelResized));
			grid.iYhF(new EventHandler<X7Z>(OnGridResized));
			xFEv(xraI.qESJ(54582));

			// The layout has one Fit cell plus fixed strips of 28 and 32; the grid and both
			// buttons are added to it below in that order.
			GridDefinitions.GridDefinition panel = new GridDefinitions.GridDefinition();
			panel.qYrN(new GridSizing.GridSize[2]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fixed(28.0, double.MinValue)
			});
			panel.CYrC(new GridSizing.GridSize[2]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fixed(32.0, double.MinValue)
			});
			panel.xFEv(xraI.qESJ(31478));
			layoutPanel = panel;

			MWO columnButton = new MWO();
			columnButton.OYdK(CustomDrawType.RepeaterAddCol);
			columnButton.uYkm(false);
			addColumnButton = columnButton;
			addColumnButton.eYmH(new EventHandler<H55>(OnAddColumnClicked));

			MWO rowButton = new MWO();
			rowButton.OYdK(CustomDrawType.RepeaterAddRow);
			rowButton.uYkm(false);
			addRowButton = rowButton;
			addRowButton.eYmH(new EventHandler<H55>(OnAddRowClicked));

			layoutPanel.LYU6(new kwG[3] { grid, addColumnButton, addRowButton });
			lYUx(layoutPanel, true);
			SubscribePointerEvents();
		}

		/// <summary>
		/// Draws the border on the right and at the bottom of the panel.
		/// </summary>
		public override void OnPaint(v7P a)
		{
			base.OnPaint(a);
			FrbA value = a.OqSN();
			prxs value2 = layoutPanel.CYQ8();
			WrKo wrKo = TOf.Uqam().DataGridHeaderBorderColor;
			Rendering.Stroke pen = wrKo.cnQc(1.0);
			// Both lines are drawn from the layout panel's bounds, not this control's, using the
			// header border colour at 1 unit width.
			value.dF52(pen, value2.GFWh(), value2.YFWe());
			value.dF52(pen, value2.lFWF(), value2.YFWe());
		}

		private void SubscribePointerEvents()
		{
			HYhV(new EventHandler<C7v>(HandlePointerMove));
			HYhM(new EventHandler<C7v>(HandlePointerLeave));
		}

		private void HandlePointerLeave(object a, C7v b)
		{
			grid.w7UE(true);
			grid.LYGB(false);
		}

		private void HandlePointerMove(object a, C7v b)
		{
			if (CYQZ())
			{
				Ovz ovz = grid;
				bool flag;
				// The flag passed to LYGB is true only when both R7LN and e7LC return false.
				if (!grid.R7LN())
				{
					flag = !grid.e7LC();
				}
				else
				{
					flag = false;
				}
				ovz.LYGB(flag);
				Host.jYZM(true);
			}
			// The grid gets every move event, whether or not CYQZ returned true.
			grid.G7Uc(b);
			jYQP(grid.i7LX());
		}

		private void OnAddRowClicked(object a, H55 b)
		{
			grid.N7Qk(true);
		}

		private void OnAddColumnClicked(object a, H55 b)
		{
			grid.Q7QA();
		}

		private void OnGridResized(object a, X7Z b)
		{
			FitGridToBounds();
		}

		private void OnPanelResized(object a, X7Z b)
		{
			FitGridToBounds();
		}

		private void FitGridToBounds()
		{
			// A zero-sized panel would yield negative room, so it is skipped. The flag check stops
			// the work while isResizeEnabled is false.
			if (Width == 0.0 || Height == 0.0 || !isResizeEnabled)
			{
				return;
			}
			// The guard is built from SetResizeEnabled and the current flag, and it spans the call
			// to LYL7.
			using (Disposal.DisposableAction guard = Disposal.DisposableAction.Clear(new JHH<bool>(SetResizeEnabled), isResizeEnabled))
			{
				wrnp size = default(wrnp);
				double gridWidth = grid.wYOC();
				double gridHeight = grid.rYOt();
				double num = Width - 32.0;
				double num2 = Height - 28.0;
				// Each axis takes the smaller of grid size and room. With Width 300 the room is
				// 268, so a 400-wide grid becomes 268 and a 200-wide grid stays 200.
				if (gridWidth >= num)
				{
					size.Width = num;
				}
				else if (gridWidth < num)
				{
					size.Width = gridWidth;
				}
				if (gridHeight >= num2)
				{
					size.Height = num2;
				}
				else if (gridHeight < num2)
				{
					size.Height = gridHeight;
				}
				grid.LYL7(size);
			}
		}

		public wrnp ejiH()
		{
			// Adds the button strips back onto the grid's size. A 200x100 grid gives 232x128, or
			// 233x128 when NeedsExtraWidth is true.
			double width = grid.wYOC() + 32.0;
			double result;
			if (!NeedsExtraWidth())
			{
				result = 0.0;
			}
			else
			{
				result = 1.0;
			}
			return new wrnp(width + result, grid.rYOt() + 28.0);
		}

		private bool NeedsExtraWidth()
		{
			// True only when O78.yqy3() holds and the value JF7w returns for Host is not an
			// integer.
			return O78.yqy3() && !MathExtensions.IsInteger(O78.jq5V().JF7w(Host));
		}

		public void rjih()
		{
			using (grid.EYjm())
			{
				// Passes null to the grid's TYOn while inside the grid's EYjm scope.
				grid.TYOn(null);
			}
		}

		public void ajio()
		{
			grid.g7Uo();
		}

		public void XjiK()
		{
			grid.h7Uh();
		}

		public void hjif()
		{
			grid.O7UK();
		}

		public void sjiT(z7M a)
		{
			grid.PYjp(a);
		}

		private void SetResizeEnabled(bool a)
		{
			isResizeEnabled = a;
		}
	}
}
