using System;
using System.Collections.Generic;
using System.Linq;

using f7 = Quaratia.DocumentModel.Objects;

namespace sQP
{
	public partial class HQ4 : GridDefinitions.GridDefinition
	{
		/// <summary>
		/// Brackets its work between pGNQ(true) and pGNQ(false). The diagram-specific steps, ending
		/// with iGDL, run only when a Diagram is attached. The reset steps after the if block run
		/// in every case.
		/// </summary>
		private void SGD6()
		{
			pGNQ(true);
			if (Diagram != null)
			{
				xGX5(true);
				UGXy();
				DGv1(false, false);
				CGbp().XOqk();
				iGDL();
				jGXQ(null, null);
			}
			jGCQ(irxv.srxh.BcjK);
			PGVJ(false);
			LGz8.ResetAnchor();
			RGzQ = null;
			FGDn(true);
			pGNQ(false);
		}

		public void CGDs()
		{
			PGVJ(true);
			// aOjb holds the negated pGtr() value only for the FGDn(true) call. Afterwards it is
			// set to irxv.srxh.TcjZ, not back to its earlier value.
			aOjb = -pGtr();
			FGDn(true);
			aOjb = irxv.srxh.TcjZ;
		}

		private List<No7.co5> rGNh() { return nOrA; }

		public void SGDx(No7.co5 item)
		{
			rGNh().Add(item);
		}

		/// <summary>
		/// While POrs is false the item is removed at once. While POrs is true it is only recorded
		/// in wOr6, so xGDU will skip it.
		/// </summary>
		public void yGD9(No7.co5 item)
		{
			if (!POrs)
			{
				rGNh().Remove(item);
				return;
			}
			wOr6.Add(item);
		}
		public bool tGDm(No7.co5 item)
		{
			return rGNh().Contains(item);
		}

		/// <summary>
		/// Calls mFNV on each tracked item that is not in wOr6, then clears the tracked list inside
		/// the using scope. wOr6 is cleared only after that scope has ended.
		/// </summary>
		public void xGDU()
		{
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(eGBH), POrs))
			{
				foreach (No7.co5 item in rGNh())
					if (!wOr6.Contains(item))
						item.mFNV();

				rGNh().Clear();
			}
			wOr6.Clear();
		}

		/// <summary>
		/// Both lists are cleared before the owned objects are disposed. kGzo and KGzK are
		/// null-checked, but the cGbw() result is disposed without a check.
		/// </summary>
		public override void Dispose()
		{
			rGNh().Clear();
			wOr6.Clear();
			kGzo?.Dispose();
			cGbw().Dispose();
			KGzK?.Dispose();
			base.Dispose();
		}

		private void FGDQ()
		{
			gGzC.gOD8(Diagram);
			Diagram.PageFragment.fg3Y(pGHs);
		}

		private void iGDL()
		{
			gGzC.gODt(Diagram, false);
			Diagram.PageFragment.jg3n(pGHs);
		}

		/// <summary>
		/// Returns an empty array for a null diagram, so callers can enumerate the result without a
		/// null check.
		/// </summary>
		private IEnumerable<f7.Repeater> VGDh(mRL.NRt diagram)
		{
			return diagram != null
				? diagram.t2tN<f7.Repeater>(true, true, false)
				: new f7.Repeater[0];
		}

		private void fGDo(object sender, EventArgs e)
		{
			Diagram = null;
		}

		public void AGNK(bool value)
		{
			aGzN.iYUB(value);
		}

		public bool kGNT()
		{
			return SOrx;
		}

		public void jGNZ(bool value)
		{
			SOrx = value;
			if (Diagram != null)
				PGVJ(false);
		}

		/// <summary>
		/// True only when Client.hFYT() reports true and a Diagram is attached.
		/// </summary>
		public bool SGNW()
		{
			if (!Client.hFYT())
				return false;
			return Diagram != null;
		}

		public void oGNw(bool value)
		{
			Client.GFYn(value);
			// If the new client value leaves SGNW false, xGX5(true) runs.
			if (!SGNW())
				xGX5(true);
		}

		public override bool wFjP()
		{
			// Returns false when SGNW fails or when any of the four state checks is true.
			// Otherwise the result is the inverse of TOjQ.
			if (!SGNW() || nGNa() || MG8J() || EGb0() || AGbt())
				return false;
			return !TOjQ;
		}

		private bool nGNa()
		{
			return SG89() != null;
		}

		public bool gGNV()
		{
			return fOr9;
		}

		public void RGND(bool value)
		{
			fOr9 = value;
			// Only clearing the flag triggers xGX5(true).
			if (!fOr9)
				xGX5(true);
		}
	}

	public partial class HQ4 : GridDefinitions.GridDefinition
	{
		/// <summary>
		/// The getter reports false whenever LGto() is true, whatever the stored setting says.
		/// </summary>
		public bool MaskHiddenObjects
		{
			get { return (!LGto()) && (Gei.deX.MaskHiddenObjects); }
			set
			{
				// The setter runs when either the shared setting or the local copy differs. For
				// example, if the shared value is true, MOrm is false and the property is set to
				// true, both are written and aGVF runs.
				if (Gei.deX.MaskHiddenObjects != value || MOrm != value)
				{
					Gei.deX.MaskHiddenObjects = MOrm = value;

					// Unlike the other mask setters, this one also passes the diagram objects to
					// DGV9.
					if (Diagram != null)
						DGV9(FHt.jHD.G2Em<FRF.sR1>(DiagramObjects, a5 => a5.FIX()), null);
					aGVF();
				}
			}
		}

		public bool MaskMasters
		{
			get { return (!LGto()) && (Gei.deX.MaskMasters); }
			set
			{
				if (Gei.deX.MaskMasters != value || XOrU != value)
				{
					Gei.deX.MaskMasters = XOrU = value;
					aGVF();
				}
			}
		}

		public bool MaskDynamicPanels
		{
			get { return (!LGto()) && (Gei.deX.MaskDynamicPanels); }
			set
			{
				if (Gei.deX.MaskDynamicPanels != value || oOrQ != value)
				{
					Gei.deX.MaskDynamicPanels = oOrQ = value;
					aGVF();
				}
			}
		}

		public bool MaskRepeaters
		{
			get { return (!LGto()) && (Gei.deX.MaskRepeaters); }
			set
			{
				if (Gei.deX.MaskRepeaters != value || kOrL != value)
				{
					Gei.deX.MaskRepeaters = kOrL = value;
					aGVF();
				}
			}
		}

		public bool MaskHyperlinks
		{
			get { return (!LGto()) && (Gei.deX.MaskHyperlinks); }
			set
			{
				if (Gei.deX.MaskHyperlinks != value || HOrh != value)
				{
					Gei.deX.MaskHyperlinks = HOrh = value;
					aGVF();
				}
			}
		}

		public bool MaskImageMaps
		{
			get { return (!LGto()) && (Gei.deX.MaskImageMaps); }
			set
			{
				if (Gei.deX.MaskImageMaps != value || OOro != value)
				{
					Gei.deX.MaskImageMaps = OOro = value;
					aGVF();
				}
			}
		}
		public DrxM.prxs xG07()
		{
			return aGzN.xYLk();
		}
		public bool oG0O()
		{
			return (!LGto()) && (Gei.deX.ShowFootnotes);
		}
		public void sG02(bool value)
		{
			// Follows the same two-copy check as the mask setters. The refresh steps run only
			// while a Diagram is attached.
			if (Gei.deX.ShowFootnotes != value || lOrK != value)
			{
				Gei.deX.ShowFootnotes = lOrK = value;
				if (Diagram != null)
				{
					gGba().dOOp();
					qGVy();
				}
			}
		}

		public void nGDK()
		{
			gGba().dOOp();
		}

		public bool ShowHalo
		{
			// Unlike the mask getters, this getter is not gated by LGto().
			get { return Gei.deX.ShowHalo; }
			set
			{
				if (Gei.deX.ShowHalo != value || FOrf != value)
				{
					Gei.deX.ShowHalo = FOrf = value;

					if (Diagram != null)
						PGVJ(false);
				}
			}
		}

		public bool ShowLocSizeTooltip
		{
			get { return Gei.deX.ShowLocSizeTooltip; }
			// Writes straight to the shared setting, with no local copy and no refresh.
			set { Gei.deX.ShowLocSizeTooltip = value; }
		}
		public bool pG0I()
		{
			mRL.NRt diagram = Diagram;
			// The cast to object makes this a reference check that no overloaded == operator can
			// change.
			if ((object)diagram == null)
				return false;
			KrrO.Orr7 outline = diagram.F2zo();
			// Returns false when the diagram has no outline. Otherwise the result comes from unYK.
			return outline != null && Gryj.sryw.unYK(outline);
		}
	}
}
