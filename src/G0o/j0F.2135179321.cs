/*
 * Handles keyboard input and cell selection for an editable grid whose rows come from the Hsyk()
 * list, where row -1 means the Gs0U container, and whose current cell is a (row, column) pair.
 * Keys pressed in a cell editor commit, revert or move the selection. Selection changes pass
 * through JsTQ into FsMC, which maps a control to its position with DsMd, updates ys0n, scrolls
 * the item into view and raises the gsvk handlers. Range extension goes through NsM8 and raises
 * the Jsv3 handlers. While FsMC runs, RsvP makes LsTg and usT3 assign values directly instead of
 * calling back into AsM7.
 */
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using fnN;
using GnV;
using GOm;
using AppRuntime;
using oP8;
using Quaratia.Constants;
using G0o;
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using Wgh;
using wxDc;
using vxqL = global::Geometry.Vector2D;
using Gnl;
using Q0N;

namespace G0o
{
	public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList
		where j0Y : Gnl.Unr, Q0N.D03
	{
		/// <summary>
		/// When the editor's FsOb() object is a JOT.cOG, psMG is attached to it through JC1s. On
		/// Mac the psMQ TextInput handler is also removed.
		/// </summary>
		protected override void pC1L(GOm.vOw editor)
		{
			base.pC1L(editor);
			JOT.cOG m_btn = ((object)editor.FsOb() as JOT.cOG);
			if (m_btn != null)
			{
				m_btn.JC1s(new System.EventHandler(psMG));
			}
			if (AppRuntime.AppHost.IsMac)
			{
				editor.TextInput -= new System.EventHandler<UvM.vvi>(psMQ);
			}
		}
		protected override void XC4H(object sender, Cvq.gv7 e)
		{
			if (e.rvPx())
			{
				return;
			}
			// When FsyE() is false, the key goes to the Hsyk() list and none of the cell logic
			// below runs.
			if (!FsyE())
			{
				Hsyk().HandleEditorKeyDown((GOm.vOw)sender, e);
				return;
			}
			this.nsva = false;
			PsT4(false);

			GOm.vOw editor = (GOm.vOw)sender;
			GnV.JnP greatestAncestor = editor.Parent;
			tOu.ICachedVectorSource m_item = (tOu.ICachedVectorSource)(object)editor.FsOb();
			if (greatestAncestor == null || m_item == null)
			{
				throw new System.NullReferenceException(string.Format(FxDB.bJku(393082), greatestAncestor == null, m_item == null));
			}
			// The typed text is read before Escape can restore Text, so the later comparison uses
			// what the user typed.
			string text = ((JOT.cOG)m_item).Text;
			Quaratia.Constants.AxKeys key = e.ivPu();

			// Up and Down move focus to the list, pass the event to psM0 and mark it handled, so
			// the commit steps below run as well.
			if (key == Quaratia.Constants.AxKeys.Up || key == Quaratia.Constants.AxKeys.Down)
			{
				this.nsva = true;
				if (Hsyk() == null)
				{
					throw new System.NullReferenceException(FxDB.bJku(393136));
				}
				Hsyk().Focus();
				psM0(e);
				e.RvPa(true);
			}

			if (e.ivPu() == Quaratia.Constants.AxKeys.Escape)
			{
				PsT4(true);
				// For a V0H.TextLabel ancestor, the stored value is read one level higher. The
				// comparison after the commit also uses that level.
				if (greatestAncestor is V0H.TextLabel)
				{
					greatestAncestor = greatestAncestor.Parent;
				}
				if (greatestAncestor == null)
				{
					throw new System.NullReferenceException(FxDB.bJku(393164));
				}
				((JOT.cOG)m_item).Text = fnN.xn3.AsF1<string>(greatestAncestor, GnV.JnP.ksFi);
			}

			// Enter and Escape always count as handled. Tab and DbeRoman count as handled only
			// when Csvm rejects the text. Any other unhandled key returns here and stays with the
			// editor.
			e.RvPa(e.rvPx() || e.ivPu() == Quaratia.Constants.AxKeys.Enter || e.ivPu() == Quaratia.Constants.AxKeys.Escape);
			e.RvPa(e.rvPx() || ((e.ivPu() == Quaratia.Constants.AxKeys.Tab || e.ivPu() == Quaratia.Constants.AxKeys.DbeRoman) && !Csvm.Invoke(text)));
			if (!e.rvPx())
			{
				return;
			}

			// Typed text equal to the stored ksFi value calls PsT4(true).
			if (text == fnN.xn3.AsF1<string>(greatestAncestor, GnV.JnP.ksFi))
			{
				PsT4(true);
			}
			this.nsva = true;
			if (Hsyk() == null)
			{
				throw new System.NullReferenceException(FxDB.bJku(393204));
			}
			Hsyk().Focus();
			if (greatestAncestor.GetControlCount() != 0)
			{
				GnV.JnP g = greatestAncestor.GetControl(0);
				greatestAncestor.cC2p(g);
				greatestAncestor.AddControl(g, true);
			}
			// When csTR() holds, GsTE() is written back into the cell's ksFi value, and the method
			// returns before any Enter navigation.
			if (this.csTR())
			{
				this.usyT();
				fnN.xn3.TsF3<string>(greatestAncestor, GnV.JnP.ksFi, GsTE());
				CsTx(false);
				return;
			}
			// Enter moves down one row unless the last row, GetItemCount() - 1, is selected.
			if ((e.ivPu() == Quaratia.Constants.AxKeys.Enter) && (YsTi() < (this.Hsyk().GetItemCount() - 1)))
			{
				this.LsTg(YsTi() + 1);
			}
		}
		private void psMG(object sender, System.EventArgs e)
		{
			// With no editor, PsT4(true). Otherwise PsT4 gets whether the button text equals the
			// stored value of the editor's parent.
			JOT.cOG m_btn = ((JOT.cOG)sender);
			GnV.JnP g = default(GnV.JnP);
			GOm.vOw editor = ((VOA.JOH)m_btn).BC1X();
			if (editor == null)
			{
				PsT4(true);
				return;
			}
			g = editor.Parent;
			PsT4(m_btn.Text == fnN.xn3.AsF1<string>(g, GnV.JnP.ksFi));
		}
		public void psME(int value)
		{
			// Lsvi holds no duplicates.
			if (Lsvi.Contains(value))
			{
				return;
			}
			Lsvi.Add(value);
		}
		public void usMI(int value)
		{
			Lsvi.Remove(value);
		}
		public bool NsMl(int value)
		{
			return Lsvi.Contains(value);
		}
		public int YsTi()
		{
			return Hsyk().SelectedIndex;
		}
		public void LsTg(int row)
		{
			if (Hsyk().SelectedIndex == row)
			{
				return;
			}
			// Outside FsMC with FsyE() true, the row change goes through AsM7 and keeps the
			// current column, so the full cell selection runs. Otherwise only the list index
			// changes.
			if (!RsvP && FsyE())
			{
				AsM7(row, csTk());
			}
            else
            {
				Hsyk().SelectedIndex = row;
			}
		}
		public int csTk()
		{
			return lsvg;
		}
		public void usT3(int column)
		{
			if (column != csTk())
			{
				if (RsvP)
				{
					lsvg = column;
				}
				else
				{
					AsM7(YsTi(), column);
				}
			}
		}
		public GnV.JnP rsTK()
		{
			// Column -1 gives null. With no row selected, the control comes from Gs0U; for example
			// row -1 and column 2 give Gs0U.GetControl(2).
			if (csTk() == -1)
			{
				return null;
			}
			if (YsTi() != -1)
			{
				return usTS().GetControl(csTk());
			}
			return Gs0U.GetControl(csTk());
		}
		public void JsTQ(GnV.JnP item)
		{
			FsMC(item, true);
		}
		public void rs03(System.EventHandler handler)
		{
			gsvk.Add(handler, true);
		}
		public void xs01(System.EventHandler handler)
		{
			gsvk.Remove(handler);
		}
		private void AsMZ()
		{
			gsvk.Raise(this, System.EventArgs.Empty);
		}
		public string GsTE()
		{
			return UsM5(YsTi(), csTk());
		}
		public bool esTl()
		{
			return (rsTK() is j0Y);
		}
		private void FsMC(GnV.JnP item, bool reset = true)
		{
			// Reselecting the current cell returns before any state changes or events fire.
			if ((object)item == (object)rsTK())
			{
				return;
			}
			// RsvP stops LsTg and usT3 from calling AsM7, which would call FsMC again.
			RsvP = true;
			ValueTypes.ValuePair<int, int> sPq = DsMd(item);
			bsv1 = sPq;
			LsTg(sPq.First);
			usT3(sPq.Second);
			ys0n.EmptySelectionMessage = string.Format(FxDB.bJku(393252), sPq.First, sPq.Second, (object)((reset && item == null) ? FxDB.bJku(393278) : ""));
			if (reset)
			{
				ys0n.Clear();
			}
			if (item != null)
			{
				ys0n.AddCell(sPq.First, sPq.Second);
			}
			// A reset to no item also calls esTW(false).
			if (reset && item == null)
			{
				esTW(false);
			}
			HsMH();
			RsvP = false;
			// Scrolling and the gsvk event come after RsvP is cleared.
			SsMb();
			AsMZ();
		}
		public void SsMb()
		{
			qsMD(rsTK(), true);
		}
		protected void qsMD(GnV.JnP item, bool resetRow = false)
		{
			if (item == null)
			{
				return;
			}
			global::Geometry.Vector2D location = item.AbsoluteLocation;
			// With no row selected and resetRow set, the target is moved to the top and shifted by
			// the host's GCG9().X. The rectangle passed to hsFj is padded by 10.
			if (YsTi() == -1 && resetRow)
			{
				location.Y = 0d;
				location.X += Hsyk().ListHost.GCG9().X;
			}
			Hsyk().ListHost.hsFj(item.Size.ToRect(location) + 10.0, true);
		}
		protected void AsM7(int row, int column)
		{
			// When Vsy2() holds, the last Gs0U column always resolves to row -1. For example, with
			// 5 controls, column 4 selects Gs0U control 4.
			if (Vsy2() && column == Gs0U.GetControlCount() - 1)
			{
				row = -1;
			}
			if (row == -1)
			{
				// Column -1 passes null, which clears the selection.
				JsTQ(column != -1 ? Wgh.zgc.uT4I<GnV.JnP>(Gs0U, column) : null);
				return;
			}
			JsTQ(column != -1 ? Wgh.zgc.uT4I<GnV.JnP>(Hsyk(), row).GetControl(column) : null);
		}
		private void EsTC(int value)
		{
			// Only the column of the extent changes. Setting the same value does nothing.
			ValueTypes.ValuePair<int, int> position = this.ys0n.Extent;
			if (value == position.Second)
			{
				return;
			}
			position.Second = value;
			NsM8(position);
		}
		private void JsTD(int value)
		{
			ValueTypes.ValuePair<int, int> position = this.ys0n.Extent;
			if (value == position.First)
			{
				return;
			}
			position.First = value;
			NsM8(position);
		}
		public void isTo(GnV.JnP item)
		{
			ValueTypes.ValuePair<int, int> c_diqg = this.DsMd(item);
			// For a j0Y cell, the row comes from qsTJ() instead of from DsMd.
			if ((esTl()))
			{
				c_diqg.First = this.qsTJ();
			}
			NsM8(c_diqg);
		}
		public void Ns0Q(System.EventHandler handler)
		{
			Jsv3.Add(handler, true);
		}
		public void Es0G(System.EventHandler handler)
		{
			Jsv3.Remove(handler);
		}
		private void tsMo()
		{
			Jsv3.Raise(this, System.EventArgs.Empty);
		}
		protected void NsM8(ValueTypes.ValuePair<int, int> position)
		{
			int lastIndex = Gs0U.GetControlCount() - 1;
			// When Vsy2() holds, the extension is ignored if either the current or the target
			// column is the last one.
			if ((Vsy2()))
			{
				if (csTk() == lastIndex || position.Second == lastIndex)
				{
					return;
				}
			}
			bsv1 = position;
			ys0n.ExtendTo(position.First, position.Second);
			HsMH();
			tsMo();
		}
		public ValueTypes.ValuePair<int, int> DsMd(GnV.JnP item)
		{
			// A j0Y maps to (-1, its Gs0U index). When FsyE() holds, a TextLabel is replaced by
			// its parent. The row comes from asyM on the parent and the column is the item's index
			// within that parent. Null gives (-1, -1).
			var sPq = new ValueTypes.ValuePair<int, int>(-1, -1);
			if ((item is j0Y))
			{
				j0Y c_etKf = item as j0Y;
				sPq.First = -1;
				sPq.Second = Gs0U.IndexOfControl((GnV.JnP)c_etKf);
				return sPq;
			}
			if (item != null)
			{
				if ((item is V0H.TextLabel) && FsyE())
				{
					item = item.Parent;
				}
				var k = item.Parent;
				sPq.First = asyM(k);
				sPq.Second = k.IndexOfControl(item);
			}
			return sPq;
		}
		private bool OsTd()
		{
			return AsvK;
		}
		private void YsT9(bool value)
		{
			AsvK = value;
		}
		private bool ksTF()
		{
			return GsvQ;
		}
		private void zsTV(bool value)
		{
			GsvQ = value;
		}
	}
}
