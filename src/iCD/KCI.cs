/*
 * A grid column header that resizes its column when dragged near its right edge and paints itself
 * as a platform grid header. GFvf starts a drag only while the resize cursor is showing: it
 * records the start point and sets capture. PFvW then changes the width of the matching column in
 * the owning grid's column list. bFrM releases capture and raises the resize-finished event. The
 * column is found by this header's index in xYQN(), so the grid must be set before any drag.
 */
using System;
using System.Collections.Generic;

namespace iCD
{
	public class KCI : sWC.MWO, zCf.kCd
	{
		/// <summary>
		/// Showing this cursor is the signal that a press may start a resize, so the press, move
		/// and paint code compares Cursor against it.
		/// </summary>
		protected static readonly srkn.frkx xYgL;

		private bool resizing;

		private irxv.srxh dragStart;

		private NC9.ACY<KCI> grid;

		private double minimumWidth;

		private bool resizable;

		/// <summary>
		/// Guards against running the resize step again while a width change is being applied to
		/// the grid.
		/// </summary>
		private bool applyingResize;

		private readonly EventHelpers.WeakEvent resizeFinishedHandlers;

		protected readonly WeakEvents.WeakEvent<N7s.v7P> NYgW;

		private double headerOffset;

		public bool BYg3()
		{
			return resizing;
		}

		private void SetResizing(bool value)
		{
			resizing = value;
		}

		public NC9.ACY<KCI> nYg5()
		{
			return grid;
		}

		public void aYgy(NC9.ACY<KCI> value)
		{
			grid = value;
		}

		protected bool oYg4()
		{
			return nYg5().ColumnsEnabled;
		}

		public int IFSF()
		{
			return xYQN().RYUm(this);
		}

		public void hFSp(bool value)
		{
			this.pYkl(value);
			this.KYk3(value);
		}

		public double nYgk()
		{
			return minimumWidth;
		}

		public void lYgA(double value)
		{
			minimumWidth = value;
		}

		public bool SFSu()
		{
			return resizable;
		}

		public void xFSC(bool value)
		{
			resizable = value;
		}

		public KCI()
		{
			Lraj.eraw.uYtZJ6();
			this.resizeFinishedHandlers = new EventHelpers.WeakEvent();
			this.NYgW = new WeakEvents.WeakEvent<N7s.v7P>();
			this.xFSC(true);
			this.hFSp(false);
			this.lYgA(0.0);
			this.gYkv(false);
		}

		public override void PFvW(K7T.C7v args)
		{
			if (this.BYg3() && !this.applyingResize)
			{
				this.applyingResize = true;
				// The list is edited and then assigned back to Columns, which is how the grid
				// picks up the new width.
				List<NC9.ACY<KCI>.frhG> columns = FHt.jHD.c2ed<NC9.ACY<KCI>.frhG>(nYg5().Columns);
				irxv.srxh location = args.Location;
				double delta = Math.Round(location.X - dragStart.X);
				NC9.ACY<KCI>.frhG column = columns[IFSF()];
				// Keeps the width from dropping below the minimum: with width 80, minimum 20 and
				// delta -100, delta becomes -60 and the width becomes 20.
				delta = Math.Max(delta, -column.Width + nYgk());
				if (delta != 0.0)
				{
					column.Width = column.Width + delta;
					// The scroll position is saved before reassigning Columns and put back
					// afterward.
					irxv.srxh scrollPosition = nYg5().ScrollState;
					nYg5().Columns = columns;
					nYg5().QYjV(column.ScC1(), delta, true);
					nYg5().ScrollState = scrollPosition;
					// The start point moves only when a change was applied, so sub-unit moves add
					// up: 0.4 rounds to 0, and a later total of 0.8 rounds to 1.
					dragStart = args.Location;
				}
				this.applyingResize = false;
			}
			if (this.SFSu())
			{
				bool showsResizeCursor = Cursor == xYgL;
				// Uses a 5-unit band at the right edge: with Width 100, any X above 95 counts.
				bool nearRightEdge = args.Location.X + 5.0 > Width;
				if (nearRightEdge != showsResizeCursor)
				{
					Cursor = nearRightEdge ? xYgL : srkn.frkx.Default;
					// Runs only when the cursor state actually flips.
					WYUT(false, false);
				}
			}
			// While dragging, the base move handling is skipped.
			if (!this.BYg3())
			{
				base.PFvW(args);
			}
		}

		public override void GFvf(K7T.C7v args)
		{
			if (Cursor != xYgL)
			{
				base.GFvf(args);
				return;
			}
			this.SetResizing(true);
			dragStart = args.Location;
			this.jYQP(true);
		}

		public override void bFrM(K7T.C7v args)
		{
			if (!this.BYg3())
			{
				base.bFrM(args);
				return;
			}
			this.SetResizing(false);
			this.jYQP(false);
			this.RaiseResizeFinished();
		}

		public void GFSg(EventHandler handler)
		{
			this.resizeFinishedHandlers.Add(handler, true);
		}

		public void GFSM(EventHandler handler)
		{
			this.resizeFinishedHandlers.Remove(handler);
		}

		private void RaiseResizeFinished()
		{
			this.resizeFinishedHandlers.Raise(this, EventArgs.Empty);
		}

		protected override void JFvA(P57.H55 args)
		{
			// Sorting by this header's index is requested only when the grid's ColumnsEnabled flag
			// is false.
			if (!oYg4())
			{
				nYg5().Sort(IFSF());
			}
			base.JFvA(args);
		}

		public void HYgm(EventHandler<N7s.v7P> handler)
		{
			this.NYgW.Add(handler, true);
		}

		public void JYgU(EventHandler<N7s.v7P> handler)
		{
			this.NYgW.Remove(handler);
		}

		public double WYgs()
		{
			return headerOffset;
		}

		public void DYgx(double value)
		{
			headerOffset = value;
		}

		public override void OnPaint(N7s.v7P args)
		{
			lrbk.FrbA graphics = args.OqSN();
			Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;
			if (this.CYQZ() && Cursor != xYgL)
			{
				controlState |= Quaratia.Platform.ControlState.Captured;
			}
			if (this.FYQh() && this.LYki() && Cursor != xYgL)
			{
				controlState |= Quaratia.Platform.ControlState.MouseOver;
			}
			if (!this.yYLP())
			{
				controlState |= Quaratia.Platform.ControlState.Disabled;
			}
			DrxM.prxs style = this.CYQ8();
			g7i.Q7X formControlProperties = new g7i.Q7X();
			formControlProperties.Iqsw(style.Vcjt(0));
			formControlProperties.PqsL(Quaratia.Platform.ControlContext.Form);
			formControlProperties.nqsK(Quaratia.Platform.ControlSize.Regular);
			formControlProperties.Pqsx(Quaratia.Platform.ControlType.GridHeader);
			formControlProperties.Jqsb(false);
			formControlProperties.State = controlState;
			formControlProperties.Text = Text;
			formControlProperties.EqsZ(Font.Dnw7());
			// A background color equal to znLg() passes null instead of a brush.
			PrKP.xrK4 background = BackgroundColor != XrKJ.WrKo.znLg() ? this.NYhj() : null;
			formControlProperties.hqsH(background);
			// The second-to-last flag tells the drawing code whether this is a later column rather
			// than the first.
			hOX.TOf.fqMz(graphics, formControlProperties, false, false, this.IFSF() > 0, this.WYgs());
			// Paint subscribers run after the header is drawn and before the children are painted.
			this.NYgW.Raise(this, args);
			Quaratia.Platform.Controls.ControlExtensions.PaintChildren(this.FYQI(), args.OqSN(), args.SqSC());
		}

		static KCI()
		{
			Lraj.eraw.uYtZJ6();
			KCI.xYgL = srkn.frkx.jc93();
		}
	}
}
