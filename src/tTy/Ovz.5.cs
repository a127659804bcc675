/*
 * Adds formula, page-link and image buttons to individual cells and handles their clicks and
 * image-preview popups. Edits made through these buttons are turned into composite edits and
 * submitted with r7Ug. Row insert, remove and move handlers, and column handlers, clear the
 * selection, update the displayed rows, then select the affected cells again. Column widths are
 * saved and read back through DocumentSettings, keyed by the column's Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace tTy
{
	public partial class Ovz : NC9.ACY<iCD.KCI>
	{
		/// <summary>
		/// Seeds the editor from the cell's current literal, or from an empty literal when S2CB
		/// finds no column. Only an OK result builds a new literal from the editor's output and
		/// submits it as a composite edit for the same cell.
		/// </summary>
		private void OnFormulaButtonClick(object a, EventArgs b)
		{
			Qw3.kwG button = (Qw3.kwG)a;
			ValueTypes.ValuePair<int, int> position = GetCellPosition(button);
			oRG.Column column = s7LZ().S2CB(position.First, position.Second);
			KEF.BlazorUCDialog dialog = new KEF.BlazorUCDialog();
			dialog.Title = DfF.nf1.i2JE(fraD.xraI.qESJ(84676));
			dialog.N70g(this);
			E92.f9C repeater = (E92.f9C)s7LZ().FFVG();
			Quaratia.DocumentModel.Expressions.StringLiteral stringLiteral;
			if (column == null)
			{
				stringLiteral = new Quaratia.DocumentModel.Expressions.StringLiteral((SzW.rz2)repeater, "", null, P7LK(), v7LL());
			}
			else
			{
				stringLiteral = column.GetData().GetStringLiteral();
			}
			Fgc.cgL editor = new Fgc.cgL(dialog, Client, repeater.Diagram, stringLiteral.Scope, stringLiteral.LiteralTextValue, this.T7Ls(), this.k7Lm());
			editor.hjpF((CRD.DesignDocument)repeater.pFVH());
			editor.NjpR(d7h1());
			dialog.RestoreFocusOnClose = false;
			if (dialog.mFEN() == Quaratia.Platform.AxDialogResult.OK)
			{
				Quaratia.DocumentModel.Expressions.StringLiteral value = new Quaratia.DocumentModel.Expressions.StringLiteral(stringLiteral.TngZ(), editor.ijp5(), editor.Ajp4(), P7LK(), v7LL());
				yLB.CompositeEdit change = O7LR(value, position.First, position.Second);
				this.r7Ug(change);
			}
			// Runs after both OK and cancel, so the editor is always given this call once the
			// dialog closes.
			editor.O7Nc();
		}

		private void OnPageLinkButtonClick(object a, EventArgs b)
		{
			Qw3.kwG button = (Qw3.kwG)a;
			ValueTypes.ValuePair<int, int> position = GetCellPosition(button);
			this.LinkToPage(position.First, position.Second);
		}

		private void OnImageButtonClick(object a, P57.H55 b)
		{
			b.kqFe(true);
			Qw3.kwG button = (Qw3.kwG)a;
			ValueTypes.ValuePair<int, int> position = GetCellPosition(button);
			this.F7QK(position.First, position.Second);
		}

		private void OnImageButtonHover(object a, K7T.C7v b)
		{
			ShowImagePreview((Qw3.kwG)a);
		}

		/// <summary>
		/// Shows a popup next to the button with the cell's image. Nothing appears unless the
		/// cell's type is Image and its image is not ImageAsset.Default.
		/// </summary>
		private void ShowImagePreview(Qw3.kwG a)
		{
			ValueTypes.ValuePair<int, int> position = GetCellPosition(a);
			JRX.CellData cellValue = s7LZ().h2C0(position.First, position.Second);
			Yl3.ImageAsset image = cellValue.GetImage();
			if (cellValue.Type != Quaratia.DocumentModel.DataType.Image)
			{
				return;
			}
			if (image == Yl3.ImageAsset.Default)
			{
				return;
			}
			pCw.ECW preview = new pCw.ECW();
			preview.mYqX(false);
			preview.EYqm(true);
			preview.HYqw(false);
			// When CcIl(256.0) is true, the preview is given a fixed 256 by 256 size and mYqX is
			// switched back to true.
			if (image.GetSize().CcIl(256.0))
			{
				preview.VYqC(new xrnm.wrnp(256.0, 256.0));
				preview.mYqX(true);
			}
			preview.dYYG(image);
			sO9.UIBase frame = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
			frame.Padding = new NrVy.prKz(0.0, 0.0, 1.0, 1.0);
			frame.VerticalAlignment = LayoutAlignment.Fit;
			frame.HorizontalAlignment = LayoutAlignment.Fit;
			frame.Content = preview;
			nWe.TWr popup = new nWe.TWr(false);
			popup.LYRm(frame);
			// The offset is the button width across and the frame height plus 2 upward. For a
			// 40-wide button and a 100-high frame this gives (40, -102).
			popup.RYRn(new irxv.srxh(a.Width, -frame.Height - 2.0));
			popup.MYlo(true);
			a.eYUW(popup);
			// Records that a popup is open; the leave, press and move handlers check this flag.
			b7od = true;
		}

		private void OnImageButtonLeave(object a, EventArgs b)
		{
			if (!b7od)
			{
				return;
			}
			((Qw3.kwG)a).sYUa();
			b7od = false;
		}

		/// <summary>
		/// Unlike leave, this keeps the flag set, so a later move event while the button is still
		/// hosted shows the preview again.
		/// </summary>
		private void OnImageButtonPressed(object a, EventArgs b)
		{
			if (!b7od)
			{
				return;
			}
			((Qw3.kwG)a).sYUa();
		}

		private void OnImageButtonMoved(object a, EventArgs b)
		{
			bool flag = !b7od;
			if (flag)
			{
				return;
			}
			Qw3.kwG button = (Qw3.kwG)a;
			// A button without a host can no longer show a popup, so only the flag is cleared and
			// sYUa is not called.
			bool flag2 = button.Host == null;
			if (flag2)
			{
				b7od = false;
			}
			else
			{
				this.ShowImagePreview(button);
			}
		}

		/// <summary>
		/// Takes an index two xYQN levels up from the button and maps it with AY7S. First is the
		/// row and Second is the column, as in B7Q8.
		/// </summary>
		private ValueTypes.ValuePair<int, int> GetCellPosition(Qw3.kwG a)
		{
			int num = a.xYQN().xYQN();
			return this.AY7S(num);
		}

		private void t7Qb(int a, int b)
		{
			this.AddCellButton(a, b, t7O.c77.fx_button).eYmH(new EventHandler<P57.H55>(this.OnFormulaButtonClick));
		}

		/// <summary>
		/// Builds the button directly instead of through AddCellButton, because it is custom-drawn
		/// as a page rather than using an icon. It keeps the same -6 width and flags.
		/// </summary>
		private void n7QN(int a, int b)
		{
			sWC.MWO button = new sWC.MWO();
			button.Size = new xrnm.wrnp(-6.0, 0.0);
			button.OYdK(CustomDrawType.Page);
			button.NYkL(false);
			button.pYkl(false);
			this.oY7s(a, b, button);
			button.eYmH(new EventHandler<P57.H55>(this.OnPageLinkButtonClick));
		}

		/// <summary>
		/// The five subscriptions connect click, hover, leave, press and move to the preview logic
		/// above.
		/// </summary>
		private void u7Q0(int a, int b)
		{
			sWC.MWO button = this.AddCellButton(a, b, t7O.c77.page_color);
			button.eYmH(new EventHandler<P57.H55>(this.OnImageButtonClick));
			button.eYhz(new EventHandler<K7T.C7v>(this.OnImageButtonHover));
			button.qYo7(new EventHandler(this.OnImageButtonLeave));
			button.xYhd(new EventHandler(this.OnImageButtonPressed));
			button.VYh6(new EventHandler(this.OnImageButtonMoved));
		}

		private sWC.MWO AddCellButton(int a, int b, BrbP.Jrb4 c)
		{
			sWC.MWO button = new sWC.MWO(c, new xrnm.wrnp(-6.0, 0.0), false, false, null);
			button.NYkL(false);
			button.pYkl(false);
			this.oY7s(a, b, button);
			return button;
		}

		protected override void bFEo(object sender, P7V.y7K e)
		{
			// Captured before the base call, because the base handler may change either value.
			// Enter moves on with N7Qk(false) only if the two were equal beforehand.
			bool flag = this.EYGN() == this.EYO7();
			base.bFEo(sender, e);
			bool flag2 = e.sqFt() && e.bqSG() == Quaratia.Constants.AxKeys.Enter && this.B7LH() && !this.p7Lk();
			if (flag2 && flag)
			{
				this.N7Qk(false);
			}
		}

		public void g7hd(EventHandler<u7n.R7b<int>> a)
		{
			this.B7ok.Add(a, true);
		}

		public void K7hk(EventHandler<u7n.R7b<int>> a)
		{
			this.B7ok.Remove(a);
		}

		private void B7Q8(object a, B5z.g5l b)
		{
			Ovz.pw pw = new Ovz.pw();
			pw.eqz = this;
			// While uYGC() is true the handler exits, so no edit is built.
			if (base.uYGC())
			{
				return;
			}
			this.QYG8(true);
			string text = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(b.GqF3(), Qw3.kwG.AYfM);
			ValueTypes.ValuePair<int, int> position = this.AY7S(b.GqF3());
			pw.row = position.First;
			pw.column = position.Second;
			yLB.CompositeEdit change = this.Y7Lu(text, pw.row, pw.column);
			if (change != null)
			{
				// One handler is registered through both lgzs and Ngzm. It closes over the row and
				// column stored in pw, so both paths reach the same cell.
				EventHandler eventHandler = new EventHandler(pw.era);
				change.lgzs(eventHandler);
				change.Ngzm(eventHandler);
				this.r7Ug(change);
			}
		}

		private void d7Qt(object a, EventArgs b)
		{
			// Widths are not saved while a Guid mapping is set.
			if (this.U7hF() != null)
			{
				return;
			}
			sWC.MWO header = (sWC.MWO)a;
			string text = header.Text;
			Guid guid = base.s7LZ().B2CA(text).vngU();
			double width = header.Width;
			DocumentSettings.lgUb(guid, width);
		}

		public IDictionary<Guid, Guid> U7hF()
		{
			return this.d7oA;
		}

		public void t7hS(IDictionary<Guid, Guid> a)
		{
			this.d7oA = a;
		}

		/// <summary>
		/// Returns one width per column in column order, with -1 where no width is saved. A
		/// column's Guid is first replaced through the U7hF mapping if it has an entry, and the
		/// first matching setting wins. With three columns and a saved width only for the second,
		/// the result is [-1, w, -1].
		/// </summary>
		private IEnumerable<double> q7Qz()
		{
			List<double> list = new List<double>();
			IEnumerable<ValueTypes.ValuePair<Guid, double>> columnWidths = DocumentSettings.ugQH();
			for (int i = 0; i < base.s7LZ().K2C4(); i++)
			{
				Guid guid = base.s7LZ().s2Ck(i).vngU();
				bool flag = this.U7hF() != null && this.U7hF().ContainsKey(guid);
				if (flag)
				{
					guid = this.U7hF()[guid];
				}
				double num = -1.0;
				using (IEnumerator<ValueTypes.ValuePair<Guid, double>> enumerator = columnWidths.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ValueTypes.ValuePair<Guid, double> entry = enumerator.Current;
						bool flag2 = entry.First == guid;
						if (flag2)
						{
							num = entry.Second;
							break;
						}
					}
				}
				list.Add(num);
			}
			return list;
		}

		private void u7Lr(ycS.Vcn a)
		{
			a.bFs6(new EventHandler(this.h7UT));
			a.CFsb(new EventHandler(this.l7Uf));
		}

		/// <summary>
		/// Calls d7LP only when there is no current data or its Guid differs from the new data's
		/// Guid.
		/// </summary>
		private void Y7Lj(ycS.Vcn a)
		{
			Guid? guid = null;
			OR9.TRR data = this.s7LZ();
			if (data != null)
			{
				guid = new Guid?(data.vngU());
			}
			Guid guid2 = a.Data.vngU();
			bool flag = guid != null && guid.GetValueOrDefault() == guid2;
			if (!flag)
			{
				this.d7LP(a.Data);
			}
		}

		private void f7L7(object a, EventArgs b)
		{
			Bco.Cc8 change = (Bco.Cc8)a;
			this.TYOn(null);
			this.i7LG(change, true, true);
			this.f7L2(change);
		}

		/// <summary>
		/// Inserts a row of empty strings, one per column, at the changed row. Each column listed
		/// in L7h6 then gets an empty literal and a formula button in that row.
		/// </summary>
		private void i7LG(Bco.Cc8 a, bool b = true, bool c = true)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < this.s7LZ().K2C4(); i++)
			{
				list.Add("");
			}
			this.LYj8(list, a.Row, false);
			for (int num = 0; num < this.s7LZ().K2C4(); num++)
			{
				if (this.L7h6.Contains(num))
				{
					this.s7LZ().L2C8(a.Row, num, OR9.TRR.i2Cv(new Quaratia.DocumentModel.Expressions.StringLiteral(this.s7LZ().TngZ(), "", null, this.P7LK(), this.v7LL())), b, c);
					this.t7Qb(a.Row, num);
				}
			}
		}

		private void p7LO(object a, EventArgs b)
		{
			Bco.Cc8 change = (Bco.Cc8)a;
			this.TYOn(null);
			this.hYjB(change.Row);
			this.f7L2(change);
		}

		private void f7L2(Bco.Cc8 a)
		{
			// Reselects only when iqrp() is true. The row is capped at EYGN(), so row 10 with
			// EYGN() of 7 selects row 7.
			bool flag = !a.iqrp();
			if (!flag)
			{
				int num = Math.Min(a.Row, this.EYGN());
				int column = a.Column;
				this.H7Lg(num, column);
			}
		}

		private void H7Lg(int a, int b)
		{
			// Column -1 means the whole row. The selection runs from column 0 to n7L4() inside the
			// tY75() scope.
			if (-1 == b)
			{
				using (this.tY75())
				{
					this.TYOn(this.pY7k(a, 0));
					this.CYO3(this.pY7k(a, this.n7L4()));
				}
			}
			else
			{
				this.TYOn(this.pY7k(a, b));
			}
		}

		private void t7Lq(object a, EventArgs b)
		{
			Pcq.ycu move = (Pcq.ycu)a;
			this.TYOn(null);
			// Moves the displayed row from nqjW() to FqjZ() and selects at the destination; Q7LY
			// does the reverse.
			this.EYjN(move.nqjW(), move.FqjZ());
			this.H7Lg(move.FqjZ(), move.Column);
		}

		private void Q7LY(object a, EventArgs b)
		{
			Pcq.ycu move = (Pcq.ycu)a;
			this.TYOn(null);
			this.EYjN(move.FqjZ(), move.nqjW());
			this.H7Lg(move.nqjW(), move.Column);
		}

		private void q7Ln(object a, EventArgs b)
		{
			wc4.rcE columnChange = (wc4.rcE)a;
			this.TYOn(null);
			this.x7LI(columnChange.Column);
			IDisposable disposable = this.tY75();
			try
			{
				// Selects the whole changed column, from row -1 to a7Ly(). The disposable is
				// released even if selecting throws.
				this.TYOn(this.pY7k(-1, columnChange.Column));
				this.CYO3(this.pY7k(this.a7Ly(), columnChange.Column));
			}
			finally
			{
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
	}
}
