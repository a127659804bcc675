/*
 * Edits which item of an action is selected and what syntax it holds, through one labeled picker
 * fNDM placed in a one-column, two-row grid. QLaU stores a Guid, looks the item up with QLPK,
 * shows it in the picker and refreshes editors inside a Y1xu scope. Changes raised by the picker
 * flow through iNDr to kLa1, which writes the syntax into the action inside a Y1xu(null) scope.
 * Subclasses hook in through vLaL, wLaF and UpdateEditors.
 */
using System;
using System.Runtime.CompilerServices;

namespace GN7z
{
	public class hN7p : FNaU.aNa1, zNaV.qNaN<iygO.AygU>
	{
		public delegate bool iVF4(string type);

		public NNRb.uNRj fNDM;

		protected WUWq.GridDefinition NNDq;

		public readonly Quaratia.DocumentModel.Interaction.IxAction JNDL;

		private Guid selectedId;

		protected bool PNDs;

		internal static hN7p CF0E;

		/// <summary>
		/// The content is built first, since it makes the picker the rest of this uses. The picker
		/// then lists the objects for the action, starting from the object the action is mapped
		/// to, with node previews on (as build B's ActionPathEditor does).
		/// </summary>
		public hN7p(qsM.MsA context, SIDp.xID2 owner, Quaratia.DocumentModel.Interaction.IxAction action, NNRb.uNRj.hVsN exportCallback = null, bool renderSizeLabels = false)
		{
			dLvA.DLvO.MTTr();
			BuildContent();
			// JNDL is assigned before iNRi because its IxMap is read on the next line.
			JNDL = action;
			fNDM.iNRi(action, JNDL.IxMap.GyV4() as eI6b.FI6j, exportCallback, renderSizeLabels, owner);
			fNDM.uNa6().wKr(true);
			fNDM.Client = context;
		}

		[SpecialName]
		public kcJS.mcJZ fNDg()
		{
			return fNDM.uNa6();
		}

		[SpecialName]
		protected string jNDc()
		{
			return fNDM.BNRl();
		}

		[SpecialName]
		protected void QNDV(string value)
		{
			fNDM.UNRa(value);
		}

		[SpecialName]
		private Guid GetSelectedId()
		{
			return selectedId;
		}

		[SpecialName]
		private void SetSelectedId(Guid value)
		{
			selectedId = value;
		}

		public override void QLaU(Guid id)
		{
			SetSelectedId(id);
			if (cNDO() != null)
			{
				fNDM.mNRe(cNDO());
				// With the default vLaL returning true this passes false, and an override
				// returning false passes null instead.
				using (JNDL.Y1xu(vLaL() ? false : (bool?)null))
				{
					UpdateEditors();
				}
			}
		}

		[SpecialName]
		protected virtual bool vLaL()
		{
			return true;
		}

		[SpecialName]
		protected iygO.AygU cNDO()
		{
			// Each call repeats the lookup, so callers always see the item for the current
			// selectedId.
			return JNDL.QLPK(GetSelectedId());
		}

		private void BuildContent()
		{
			HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
			VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
			WUWq.GridDefinition grid = new WUWq.GridDefinition();
			grid.iUWR(new iU02.GridSize[1]
			{
				iU02.GridSize.PUWI
			});
			grid.bUWD(new iU02.GridSize[2]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy
			});
			grid.pUWp(14.0);
			NNDq = grid;
			fNDM = new NNRb.uNRj(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16514)));
			fNDM.xN6U(new System.EventHandler(iNDr));
			NNDq.vOFS(FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79896)), fNDM.LNa8(), true), true);
			Content = NNDq;
		}

		protected void iNDr(object sender, System.EventArgs e)
		{
			kLa1(fNDM.hN6r());
		}

		public void kLa1(iygO.AygU syntax)
		{
			// With no selected item the flag is true, and otherwise the item's vygB() decides it.
			// The base wLaF ignores this flag.
			bool disabled = (cNDO() == null) ? true : cNDO().vygB();
			using (JNDL.Y1xu(null))
			{
				wLaF(syntax, disabled);
				UpdateEditors();
			}
		}

		protected virtual void wLaF(iygO.AygU syntax, bool disabled)
		{
			// A null syntax leaves the action unchanged, but kLa1 still runs UpdateEditors.
			if (syntax != null)
			{
				JNDL.xLPa(cNDO(), syntax);
			}
		}

		protected virtual void UpdateEditors()
		{
		}

		public override void DLaA()
		{
			fNDM.CLlL();
		}

		internal static bool pF0w()
		{
			return CF0E == null;
		}

		internal static hN7p aF0t()
		{
			return CF0E;
		}
	}
}
