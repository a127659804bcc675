/*
 * Wraps a GridList control and passes item access, selection, move commands, commit and cancel
 * keys and capability flags straight through to it. Private handlers with an (object, args)
 * signature drop the incoming sender and forward only the arguments. Several of them re-raise the
 * event through a handler list with this object as sender. Two methods add up layout heights from
 * child parts. The nested frhG holds per-column state and tells its header whether it currently
 * has a kCL.BCt.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NC9
{
    public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Ywq.Gwu, zCf.kCd
    {
		private void XY7K(object sender, EventArgs e)
		{
			while (true)
			{
				lY7h(e);
				break;
			}
		}

		/// <summary>
		/// The event arguments are ignored; hYjX runs only while UYGI() holds.
		/// </summary>
		private void aY7f(object sender, B5z.g5l e)
		{
			if (UYGI())
			{
				hYjX();
			}
		}

		private void OY7T(object sender, M52.L5O<Qw3.kwG> e)
		{
			tY7o(e);
		}

		/// <summary>
		/// Opens a batch with GridList.BeginUpdate, and mY7P closes it with EndUpdate, so each dY7Z
		/// call should be matched by one later mY7P call.
		/// </summary>
		public void dY7Z()
		{
			GridList.BeginUpdate();
			QYUJ(true);
		}

		public void mY7P()
		{
			GridList.EndUpdate();
			cYU4();
		}

		/// <summary>
		/// Returns true if aYLv() holds. Otherwise the result comes from GridList.
		/// </summary>
		public bool nYO6()
		{
			if (aYLv())
			{
				return true;
			}
			return GridList.IsFocusWithin;
		}

		public IEnumerable<cwp.AwM> Items
		{
			get
			{
				// Reads GridList.vYRg() again on every get, so callers see the grid's current
				// items rather than a stored copy.
				return GridList.vYRg();
			}
		}

		/// <summary>
		/// nc8l and Xc8u on PYjU bracket the clearing of the local state. GridList.Clear runs only
		/// when the grid holds items, so an empty grid is left untouched.
		/// </summary>
		public void sY7W()
		{
			yYgc.nc8l(PYjU);
			qY7G();
			kY2m.Clear();
			RY2f.oFSc();
			yYgc.Xc8u(PYjU);
			if (GridList.GetItemCount() == 0)
			{
				return;
			}
			GridList.Clear();
		}

		public int FY7w()
		{
			return GridList.GetItemCount();
		}

		public cwp.AwM wY7M(int index)
		{
			// The explicit cast throws InvalidCastException when the stored item is not a cwp.AwM.
			return (cwp.AwM)FHt.jHD.S21S<Qw3.kwG>(GridList, index);
		}

		public int QY7a(Qw3.kwG item)
		{
			return GridList.ListData.IndexOf(item);
		}

		public cwp.AwM bYO9()
		{
			return (cwp.AwM)GridList.SelectedItem;
		}

		public void cYOm(cwp.AwM item)
		{
			GridList.SelectedItem = item;
		}

		public IEnumerable<cwp.AwM> vYOQ()
		{
			// Copies the selection into a new list, so later selection changes do not alter the
			// returned sequence.
			List<cwp.AwM> result = new List<cwp.AwM>();
			foreach (Qw3.kwG item in GridList.ListData.SelectedItems)
			{
				result.Add((cwp.AwM)item);
			}
			return result;
		}

		public void dY7H()
		{
			while (true)
			{
				GridList.SelectNone(false, false);
				break;
			}
		}

		public void RY7V()
		{
			// Without UYGI(), editing is left to GridList itself.
			if (!UYGI())
			{
				GridList.EditSelectedItem(null);
				return;
			}
			Qw3.kwG root = YYOY();
			if (root == null)
			{
				return;
			}
			// A null root or a true HFdY() ends the call before DYUD runs.
			if (HFdY())
			{
				return;
			}
			DYUD(root, null);
			// After DYUD, the AYfM string of root is copied onto the first item returned by
			// root.FYQI().
			Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(FHt.jHD.First<Qw3.kwG>(root.FYQI()), Qw3.kwG.AYfM, Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(root, Qw3.kwG.AYfM));
		}

		public IEnumerable<Quaratia.Constants.AxKeys> PYOh()
		{
			return GridList.ListData.CommitKeys;
		}

		public void PYOo(IEnumerable<Quaratia.Constants.AxKeys> keys)
		{
			GridList.ListData.CommitKeys = keys;
		}

		public IEnumerable<Quaratia.Constants.AxKeys> BYOf()
		{
			return GridList.ListData.CancelKeys;
		}

		public void bYOT(IEnumerable<Quaratia.Constants.AxKeys> keys)
		{
			GridList.ListData.CancelKeys = keys;
		}

		public void jY7D()
		{
			while (true)
			{
				GridList.MoveSelectedItemsUp();
				break;
			}
		}

		public void XY7p()
		{
			while (true)
			{
				GridList.MoveSelectedItemsDown();
				break;
			}
		}

		public void DY2i(EventHandler<K7T.C7v> handler)
		{
			MYge.Add(handler, true);
		}

		public void nY23(EventHandler<K7T.C7v> handler)
		{
			MYge.Remove(handler);
		}

		/// <summary>
		/// Raising with this as sender means MYge subscribers never see the original sender.
		/// </summary>
		private void uY7v(object sender, K7T.C7v e)
		{
			while (true)
			{
				MYge.Raise(this, e);
				break;
			}
		}

		/// <summary>
		/// Same relay pattern: cY7X, MY7B, FY7b and cY7N call WY70, eY7C, bY78 and RY7t, which
		/// raise NYg1, HYgu, uYgl and lYgR in that order.
		/// </summary>
		private void cY7X(object sender, EventArgs e)
		{
			while (true)
			{
				WY70(e);
				break;
			}
		}

		private void MY7B(object sender, EventArgs e)
		{
			while (true)
			{
				eY7C(e);
				break;
			}
		}

		private void FY7b(object sender, EventArgs e)
		{
			while (true)
			{
				bY78(e);
				break;
			}
		}

		private void cY7N(object sender, EventArgs e)
		{
			while (true)
			{
				RY7t(e);
				break;
			}
		}

		/// <summary>
		/// Add and remove pairs: AY2S/AY25 for NYg1, oY2J/yY24 for HYgu, kY2k/mY2A for uYgl,
		/// fY2s/IY2x for lYgR.
		/// </summary>
		public void AY2S(EventHandler handler)
		{
			while (true)
			{
				NYg1.Add(handler, true);
				break;
			}
		}

		public void AY25(EventHandler handler)
		{
			NYg1.Remove(handler);
		}

		private void WY70(EventArgs e)
		{
			while (true)
			{
				NYg1.Raise(this, e);
				break;
			}
		}

		public void oY2J(EventHandler handler)
		{
			while (true)
			{
				HYgu.Add(handler, true);
				break;
			}
		}

		public void yY24(EventHandler handler)
		{
			while (true)
			{
				HYgu.Remove(handler);
				break;
			}
		}

		private void eY7C(EventArgs e)
		{
			HYgu.Raise(this, e);
		}

		public void kY2k(EventHandler handler)
		{
			uYgl.Add(handler, true);
		}

		public void mY2A(EventHandler handler)
		{
			uYgl.Remove(handler);
		}

		private void bY78(EventArgs e)
		{
			uYgl.Raise(this, e);
		}

		public void fY2s(EventHandler handler)
		{
			while (true)
			{
				lYgR.Add(handler, true);
				break;
			}
		}

		public void IY2x(EventHandler handler)
		{
			lYgR.Remove(handler);
		}

		private void RY7t(EventArgs e)
		{
			while (true)
			{
				lYgR.Raise(this, e);
				break;
			}
		}

		/// <summary>
		/// Each capability flag reads and writes GridList directly and keeps no copy here.
		/// </summary>
		public bool KYOP()
		{
			return GridList.CanMoveUp;
		}

		public void xYOW(bool value)
		{
			GridList.CanMoveUp = value;
		}

		public bool KYOM()
		{
			return GridList.CanMoveDown;
		}

		public void CYOa(bool value)
		{
			while (true)
			{
				GridList.CanMoveDown = value;
				break;
			}
		}

		public bool lYOV()
		{
			return GridList.CanRemoveSelection;
		}

		public void qYOD(bool value)
		{
			while (true)
			{
				GridList.CanRemoveSelection = value;
				break;
			}
		}

		public bool nYOv()
		{
			return GridList.HasSingleSelection;
		}

		public void dYOX(bool value)
		{
			GridList.HasSingleSelection = value;
		}

		public bool UYOb()
		{
			return GridList.CanEditSelection;
		}

		public void eYON(bool value)
		{
			GridList.CanEditSelection = value;
		}

		protected override void FFdF(System.EventArgs e)
		{
			base.FFdF(e);
			// The text is picked by yYLP() and passed to MFS9, which forwards it to every child
			// that is not null.
			if (yYLP())
			{
				MFS9(fraD.xraI.qESJ(145478));
				return;
			}
			MFS9(fraD.xraI.qESJ(31950));
		}

		/// <summary>
		/// Sends the text on to GridList and to LY2U and OY2L. Each receiver is skipped while it is
		/// null.
		/// </summary>
		public override void MFS9(string text)
		{
			base.MFS9(text);
			if (GridList != null)
			{
				GridList.MFS9(text);
			}
			if (LY2U != null)
			{
				LY2U.MFS9(text);
			}
			if (OY2L != null)
			{
				OY2L.MFS9(text);
			}
		}

		/// <summary>
		/// Adds 30 only when zYG1() holds; for example, 120 from LY2U gives 150, or 120 when zYG1()
		/// is false.
		/// </summary>
		public double wYOC()
		{
			double height;
			height = LY2U.OYLS();
			if (!zYG1())
			{
				return height + (double)0;
			}
			return height + (double)30;
		}

		public double rYOt()
		{
			xrnm.wrnp size;
			NrVy.prKz bounds;
			double height;
			// OY2h.fYLJ() counts only while TFED() holds. For example, 10 + 25 + a grid size
			// height of 200 + a bounds height of 20 gives 255.
			height = bFwa() + (TFED() ? OY2h.fYLJ() : 0.0);
			size = GridList.EYFe();
			double result = height + (double)size.Height;
			bounds = GridList.OY3D();
			double result2 = result + (double)bounds.Height;
			return result2;
		}

		private void cY7z(bool value)
		{
			while (true)
			{
				xY2p = value;
				break;
			}
		}

		private void NYGr()
		{
			// vYGw(false) runs before the OYGa() check; PYGj below follows the same order with
			// MYO4(false) and zYOS().
			vYGw(false);
			if (OYGa())
			{
				qY7G();
			}
		}

		private void PYGj()
		{
			MYO4(false);
			if (zYOS())
			{
				iY7y();
			}
		}

		public partial class frhG
		{
			/// <summary>
			/// Index passed into each kCL.BCt built by bcCx.
			/// </summary>
			private int HcCm;
			private SCR OcCU;
			private double HcCQ;
			private bool wcCL;
			private kCL.BCt QcCh;
			[System.Runtime.CompilerServices.SpecialName]
			public int ScC1()
			{
				return HcCm;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void fcCu(int value)
			{
				HcCm = value;
			}

			/// <summary>
			/// Setting a header pushes WcCs() into it. A null value throws here because hFSp is
			/// called on it without a check.
			/// </summary>
			public SCR Header
			{
				get
				{
					return OcCU;
				}
				set
				{
					OcCU = value;
					OcCU.hFSp(WcCs());
				}
			}

			public double Width
			{
				get
				{
					return HcCQ;
				}
				set
				{
					HcCQ = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public bool ucCS()
			{
				return wcCL;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void VcC5(bool value)
			{
				while (true)
				{
					wcCL = value;
					break;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public kCL.BCt hcCJ()
			{
				return QcCh;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void QcC4(kCL.BCt value)
			{
				// Acts only when the new value differs by !=. The header is refreshed only if one
				// is already set.
				if (QcCh != value)
				{
					QcCh = value;
					if (Header != null)
					{
						Header.hFSp(WcCs());
					}
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public bool JcCk()
			{
				// With no kCL.BCt, JcCk reads as false and icCA does nothing.
				if (hcCJ() == null)
				{
					return false;
				}
				return hcCJ().jYgM();
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void icCA(bool value)
			{
				while (true)
				{
					if (hcCJ() == null)
					{
						return;
					}
					hcCJ().IYga(value);
					break;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			public bool WcCs()
			{
				return ((hcCJ() != null) ? true : false);
			}

			[System.Runtime.CompilerServices.SpecialName]
			public void bcCx(bool enabled)
			{
				while (true)
				{
					// Enabling builds a new kCL.BCt with the current ScC1() and a callback that
					// returns this frhG for every row and column. Changing the index later does
					// not update an existing object, because the int was passed by value.
					QcC4((!enabled) ? ((kCL.BCt)null) : new kCL.BCt(ScC1(), (object row, int column) => this));
					break;
				}
			}
		}
	}
}
