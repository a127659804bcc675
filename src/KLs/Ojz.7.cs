/*
 * Handles column and cell edits for a repeater grid control and builds its header and footer
 * cells. Paired handlers registered on edit commands insert, remove or move a column in the grid,
 * rebuild header, footer and row cells, and then reset the selection inside the scope returned by
 * lsM9. ah7V turns a new cell value into a group of edits: it may first queue a row or column
 * insert, normalizes the value through Dh72 and checks header names. It returns null whenever the
 * edit should be dropped. Header labels route mouse clicks to row dragging, selection or phDW, and
 * the header and footer backgrounds are drawn as empty grid headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace KLs
{
	public partial class Ojz : G0o.j0F<E0c.G0B>
	{
		private void Nh7C(object sender, EventArgs e)
		{
			chl.ghr args = (chl.ghr)sender;
			// Clearing with JsTQ(null) comes before RsMJ and yh7l so that they run with nothing
			// held by JsTQ.
			this.JsTQ(null);
			this.RsMJ(args.HvMw(), args.OvMh());
			this.yh7l(args.OvMh(), args.Column);
		}

		/// <summary>
		/// Registered as the first handler of InsertColumnEdit in ah7V. It inserts the grid column
		/// at command.Column and then passes that column's header cell (row -1) to JsTQ and its
		/// cell in row Ah7c() to isTo.
		/// </summary>
		private void Gh7b(object sender, EventArgs e)
		{
			RepeaterColumnEdits.RepeaterColumnEdit command = (RepeaterColumnEdits.RepeaterColumnEdit)sender;
			this.JsTQ(null);
			this.th77(command.Column);
			// Both selection calls run inside the lsM9 scope, which the finally block disposes
			// even if one of them throws.
			IDisposable update = this.lsM9();
			try
			{
				this.JsTQ(this.msMf(-1, command.Column));
				this.isTo(this.msMf(this.Ah7c(), command.Column));
			}
			finally
			{
				if (update != null)
				{
					update.Dispose();
				}
			}
		}

		/// <summary>
		/// Registered as the second handler of InsertColumnEdit, and the reverse of Gh7b: it
		/// removes the column and then selects a column that still exists.
		/// </summary>
		private void Vh7D(object sender, EventArgs e)
		{
			RepeaterColumnEdits.RepeaterColumnEdit command = (RepeaterColumnEdits.RepeaterColumnEdit)sender;
			this.JsTQ(null);
			this.Fh7o(command.Column);
			// Keeps the index within qhoT().dTj8() - 1. For example, Column 3 with dTj8()
			// returning 3 gives 2.
			int column = Math.Min(command.Column, this.qhoT().dTj8() - 1);
			IDisposable update = this.lsM9();
			try
			{
				this.JsTQ(this.msMf(-1, column));
				this.isTo(this.msMf(this.Ah7c(), column));
			}
			finally
			{
				if (update != null)
				{
					update.Dispose();
				}
			}
		}

		/// <summary>
		/// Inserts a grid column at columnIndex. Columns picked by the closure's erh predicate have
		/// ColumnIndex raised by one, then the new column is added to Columns and to the header,
		/// and each row gets an empty cell there.
		/// </summary>
		private void th77(int columnIndex)
		{
			Ojz.pq closure = new Ojz.pq();
			closure.columnIndex = columnIndex;
			this.isML();
			// The DisposableAction built from YsMz is disposed in finally. It pairs with the isML
			// call before it, whether or not insertion throws.
			Disposables.DisposableAction scope = new Disposables.DisposableAction(new Lg5.Ogg(this.YsMz), null);
			try
			{
				List<G0o.j0F<E0c.G0B>.xxCP> columns = this.Columns;
				Func<G0o.j0F<E0c.G0B>.xxCP, bool> predicate;
				// The predicate is cached on the closure in erg, so it is created at most once per
				// call.
				if ((predicate = closure.erg) == null)
				{
					predicate = new Func<G0o.j0F<E0c.G0B>.xxCP, bool>(closure.erh);
					closure.erg = predicate;
				}
				using (IEnumerator<G0o.j0F<E0c.G0B>.xxCP> enumerator = columns.Where(predicate).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						G0o.j0F<E0c.G0B>.xxCP current = enumerator.Current;
						int num = current.ColumnIndex + 1;
						current.ColumnIndex = num;
					}
				}
				List<G0o.j0F<E0c.G0B>.xxCP> targetColumns = this.Columns;
				G0o.j0F<E0c.G0B>.xxCP newColumn = new G0o.j0F<E0c.G0B>.xxCP();
				newColumn.Width = this.SC41();
				newColumn.IsChecked = false;
				newColumn.ColumnIndex = closure.columnIndex;
				newColumn.IsSortable = this.zs0L;
				targetColumns.Insert(closure.columnIndex, newColumn);
				// fTj9 reads the header name from qhoT() at columnIndex, so the model must already
				// hold that column when th77 runs.
				this.OshL(closure.columnIndex, this.qhoT().fTj9(closure.columnIndex).Name, false);
				using (IEnumerator<VnM.jni> rows = this.Items.GetEnumerator())
				{
					while (rows.MoveNext())
					{
						// Each row gets an empty-text cell of height zC4t() at the new index, so
						// row cell positions stay aligned with Columns.
						rows.Current.InsertControl(closure.columnIndex, this.msMR(string.Empty, this.zC4t(), closure.columnIndex, false), true);
					}
				}
			}
			finally
			{
				if (scope != null)
				{
					((IDisposable)scope).Dispose();
				}
			}
			// Runs after the scope is disposed, copying the header row's minimum width to this
			// control and to Hsyk().
			this.MinimumWidth = this.Gs0U.MinimumWidth;
			this.Hsyk().MinimumWidth = this.Gs0U.MinimumWidth;
			// Registers ph7k for the new column. Fh7o undoes this with vsMM before it removes any
			// cells.
			this.NsMt(new EventHandler(this.ph7k), closure.columnIndex);
		}

		/// <summary>
		/// Removes the grid column at columnIndex in reverse order of th77: unhook ph7k, dispose
		/// the header, footer and row cells, lower ColumnIndex for the columns erj selects, then
		/// drop the entry from Columns.
		/// </summary>
		private void Fh7o(int columnIndex)
		{
			Ojz.pr closure = new Ojz.pr();
			closure.columnIndex = columnIndex;
			this.isML();
			Disposables.DisposableAction scope = new Disposables.DisposableAction(new Lg5.Ogg(this.YsMz), null);
			try
			{
				this.vsMM(new EventHandler(this.ph7k), closure.columnIndex);
				GnV.JnP headerCell = this.Gs0U.GetControl(closure.columnIndex);
				this.Gs0U.cC2p(headerCell);
				headerCell.Dispose();
				// The footer cell is only removed and disposed when fC43() reports that a footer
				// is shown.
				if (this.fC43())
				{
					GnV.JnP footerCell = this.Bs0Y.GetControl(closure.columnIndex);
					this.Bs0Y.cC2p(footerCell);
					footerCell.Dispose();
				}
				using (IEnumerator<VnM.jni> rows = this.Items.GetEnumerator())
				{
					while (rows.MoveNext())
					{
						VnM.jni row = rows.Current;
						GnV.JnP cell = row.GetControl(closure.columnIndex);
						row.cC2p(cell);
						cell.Dispose();
					}
				}
				List<G0o.j0F<E0c.G0B>.xxCP> columns = this.Columns;
				Func<G0o.j0F<E0c.G0B>.xxCP, bool> predicate;
				if ((predicate = closure.eri) == null)
				{
					predicate = new Func<G0o.j0F<E0c.G0B>.xxCP, bool>(closure.erj);
					closure.eri = predicate;
				}
				using (IEnumerator<G0o.j0F<E0c.G0B>.xxCP> enumerator = columns.Where(predicate).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						G0o.j0F<E0c.G0B>.xxCP current = enumerator.Current;
						int num = current.ColumnIndex - 1;
						current.ColumnIndex = num;
					}
				}
				// RemoveAt runs last, after every cell at this index has been taken out.
				this.Columns.RemoveAt(closure.columnIndex);
			}
			finally
			{
				if (scope != null)
				{
					((IDisposable)scope).Dispose();
				}
			}
			this.MinimumWidth = this.Gs0U.MinimumWidth;
			this.Hsyk().MinimumWidth = this.Gs0U.MinimumWidth;
		}

		/// <summary>
		/// Moves a column from OldColumn to NewColumn and selects the header and row Ah7c() at the
		/// destination. lh7d performs the opposite move and selects at OldColumn.
		/// </summary>
		private void sh78(object sender, EventArgs e)
		{
			RepeaterEdits.Indexes.MoveColumnEdit move = (RepeaterEdits.Indexes.MoveColumnEdit)sender;
			this.JsTQ(null);
			this.LsMB(move.OldColumn, move.NewColumn);
			IDisposable update = this.lsM9();
			try
			{
				this.JsTQ(this.msMf(-1, move.NewColumn));
				this.isTo(this.msMf(this.Ah7c(), move.NewColumn));
			}
			finally
			{
				if (update != null)
				{
					update.Dispose();
				}
			}
		}

		private void lh7d(object sender, EventArgs e)
		{
			RepeaterEdits.Indexes.MoveColumnEdit move = (RepeaterEdits.Indexes.MoveColumnEdit)sender;
			this.JsTQ(null);
			this.LsMB(move.NewColumn, move.OldColumn);
			IDisposable update = this.lsM9();
			try
			{
				this.JsTQ(this.msMf(-1, move.OldColumn));
				this.isTo(this.msMf(this.Ah7c(), move.OldColumn));
			}
			finally
			{
				if (update != null)
				{
					update.Dispose();
				}
			}
		}

		/// <summary>
		/// Columns not listed in fh8T take the text as a plain value via mTLw. Listed columns wrap
		/// it in a StringLiteral that reuses the Scope of the literal already in the cell, or no
		/// scope if the cell has none.
		/// </summary>
		private gcD.wce lh79(string text, int row, int column)
		{
			if (!this.fh8T.Contains(column))
			{
				return this.ah7V(UJo.BJY.mTLw(text), row, column, false, false, true);
			}
			NJk.BJN current = this.Vhoh().eTLs(row, column);
			Quaratia.DocumentModel.Expressions.StringLiteral stringLiteral = current.gTjt();
			lFX.aFp scope;
			if (stringLiteral == null)
			{
				scope = null;
			}
			else
			{
				scope = stringLiteral.Scope;
			}
			return this.ah7V(UJo.BJY.OTLM(new Quaratia.DocumentModel.Expressions.StringLiteral(this.Vhoh().Vmsi(), text, scope, this.Vhoh(), this.Jh7z())), row, column, false, false, true);
		}

		private gcD.wce Oh7H(Guid pageId, int row, int column)
		{
			return this.ah7V(UJo.BJY.uTLt(pageId), row, column, false, false, true);
		}

		private gcD.wce rh7F(Quaratia.DocumentModel.Expressions.StringLiteral literal, int row, int column)
		{
			return this.ah7V(UJo.BJY.OTLM(literal), row, column, false, false, true);
		}

		/// <summary>
		/// Returns null to drop the edit. Otherwise the group holds an optional row or column
		/// insert followed by the cell edit, so the insert runs before the value is written.
		/// </summary>
		private gcD.wce ah7V(NJk.BJN value, int row, int column, bool skipRowCheck = false, bool skipColumnInsert = false, bool validateName = true)
		{
			RepeaterEdits.Repeaters.RepeaterEditGroup commands = new RepeaterEdits.Repeaters.RepeaterEditGroup();
			this.Rh71(commands);
			// A null from Dh72 means the value needs no change or cannot be used, so no edits are
			// built.
			NJk.BJN? adjusted = this.Dh72(value, row, column);
			if (!adjusted.HasValue)
			{
				return null;
			}
			value = adjusted.Value;
			if (row != -1)
			{
				// Writing past the last row queues an InsertRowEdit first unless skipRowCheck is
				// set. For example, lTjr() returning 5 with row 5 adds a row.
				if (!skipRowCheck && row >= this.qhoT().lTjr())
				{
					RepeaterEdits.Rows.InsertRowEdit addRow = new RepeaterEdits.Rows.InsertRowEdit(this.qhoT(), row, column, true);
					addRow.DvwS(new EventHandler(this.rh7Q));
					addRow.DvwY(new EventHandler(this.ph7E));
					commands.Add(addRow);
				}
			}
			else
			{
				// For row -1 (the header), names is the list of existing column names used for the
				// duplicate check. When an existing column is renamed its own name is removed, so
				// names [A, B, C] with column 1 gives [A, C] and keeping "B" passes.
				List<string> names = new List<string>(this.qhoT().ITLI());
				if (column >= this.qhoT().dTj8())
				{
					// A column past the end is inserted only when Vsy2() holds and
					// skipColumnInsert is false. Otherwise the cell edit is still built without an
					// insert.
					if (this.Vsy2() && !skipColumnInsert)
					{
						RepeaterEdits.Indexes.InsertColumnEdit insertColumn = new RepeaterEdits.Indexes.InsertColumnEdit(this.qhoT(), column, true);
						insertColumn.DvwS(new EventHandler(this.Gh7b));
						insertColumn.DvwY(new EventHandler(this.Vh7D));
						commands.Add(insertColumn);
					}
				}
				else
				{
					names.RemoveAt(column);
				}
				string text = value.PTAL();
				// An empty header text drops the edit. This also covers a page value whose page
				// Dh72 could not find.
				if (string.IsNullOrEmpty(text))
				{
					return null;
				}
				if (validateName)
				{
					string message;
					// ColumnName may rewrite text through ref. On failure the message is shown,
					// CsTx(true) runs only if WarnResourceMissingQuestion returns true, and the
					// edit is dropped either way.
					if (!UJo.BJY.ColumnName(ref text, names, out message))
					{
						if (AppRuntime.AppHost.WarnResourceMissingQuestion(message))
						{
							this.CsTx(true);
						}
						return null;
					}
				}
				// Stores the checked, possibly rewritten, name back into the value.
				value.qTAr(text);
			}
			dhZ.xh4 edit = new dhZ.xh4(this.qhoT(), row, column, value, this.Jhbj(column), this.Jhbj(column), true);
			edit.DvwS(new EventHandler(this.Kh7M));
			edit.DvwY(new EventHandler(this.Kh7M));
			commands.Add(edit);
			return commands;
		}

		/// <summary>
		/// Adjusts a new value against the cell's current one and returns null when the edit would
		/// change nothing.
		/// </summary>
		private NJk.BJN? Dh72(NJk.BJN value, int row, int column)
		{
			bool isText = value.Type == Quaratia.DocumentModel.DataType.Text || value.Type == Quaratia.DocumentModel.DataType.Literal;
			NJk.BJN current = this.qhoT().eTLs(row, column);
			// When text replaces a page cell, text equal to the current page's name means no
			// change. Otherwise the first page in Sitemap.PageIds whose name equals the text
			// supplies the page id. If no page matches, the value stays text.
			if (current.Type == Quaratia.DocumentModel.DataType.Page && isText)
			{
				vzf.wzO currentPage = Client.rCA5().Wm04(current.cTAz());
				string text = value.PTAL();
				if (pxsC.gxsT.op_Inequality(currentPage, null) && currentPage.rmhH() == text)
				{
					return null;
				}
				using (List<Guid>.Enumerator enumerator = Client.rCA5().Sitemap.PageIds.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Guid pageId = enumerator.Current;
						if (Client.rCA5().Wm04(pageId).rmhH() == text)
						{
							value.nTAp(pageId);
							return new NJk.BJN?(value);
						}
					}
				}
			}
			// For an image cell, the same name means no change. A name that qTjQ resolves to a
			// non-empty image attaches that image, and any other name leaves the value as text.
			if (current.Type == Quaratia.DocumentModel.DataType.Image && isText)
			{
				string imageName = value.PTAL();
				if (imageName == current.PTAL())
				{
					return null;
				}
				BmV.ImageAsset image = this.qhoT().qTjQ(imageName);
				if (!image.IsEmpty())
				{
					value.NTAA(image, imageName);
				}
			}
			// A page value in the header row takes the page's name as its text, or the empty
			// string if Wm04 finds no page.
			if (row == -1 && value.Type == Quaratia.DocumentModel.DataType.Page)
			{
				vzf.wzO page = Client.rCA5().Wm04(value.cTAz());
				string pageName;
				if (pxsC.gxsT.op_Inequality(page, null))
				{
					pageName = page.rmhH();
				}
				else
				{
					pageName = string.Empty;
				}
				value.qTAr(pageName);
			}
			return new NJk.BJN?(value);
		}

		/// <summary>
		/// Paints the sender as an empty grid header, marked disabled when the control is not
		/// effectively active.
		/// </summary>
		protected override void gC4b(object sender, rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();
			gxqi.Qxqy bounds = (sender as GnV.JnP).ClientRectangle;
			// The width is kept at least 1, so a zero-width cell is painted 1 wide.
			bounds.Width = Math.Max(1.0, bounds.Width);
			Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
			if (!this.IsEffectivelyActive())
			{
				state |= Quaratia.Platform.ControlState.Disabled;
			}
			WvJ.yvk options = new WvJ.yvk();
			options.KvZt(bounds.MWMV(0));
			options.MvlN(Quaratia.Platform.ControlType.GridHeader);
			options.MvZB(false);
			options.State = state;
			options.Text = "";
			norratra.HtN.PvcR(graphics, options, this.Font, false, false, default(global::Quaratia.RectD));
		}

		/// <summary>
		/// Creates a header label for the given index and hooks Mh7f to its MouseDown event.
		/// </summary>
		protected override GnV.JnP cC4O(double size, int index)
		{
			Ojz.nDD header = new Ojz.nDD(this, size, index);
			header.Font = this.Wsye();
			header.SetStyleName(wxDc.FxDB.bJku(117476));
			header.MouseDown += new EventHandler<QvZ.Sv4>(this.Mh7f);
			return header;
		}

		/// <summary>
		/// A right button marks the event with evkM(true) and calls phDW at the click location. For
		/// a left button, a label where ty5j() holds starts a row drag at the click's Y, and any
		/// other label is selected through jh75. Other buttons are ignored.
		/// </summary>
		private void Mh7f(object sender, QvZ.Sv4 e)
		{
			Ojz.nDD header = sender as Ojz.nDD;
			if (header != null)
			{
				if (!G2e.a2K.Right(e.HvP5()))
				{
					if (!G2e.a2K.Left(e.HvP5()))
					{
						return;
					}
					if (header.ty5j())
					{
						this.BeginRowDrag(header, e.Location.Y);
						return;
					}
					this.jh75(header);
					return;
				}
				else
				{
					e.evkM(true);
					this.phDW(e.Location, header);
				}
			}
		}

		private void jh75(Ojz.nDD header)
		{
			IDisposable update = this.lsM9();
			try
			{
				// Passes the first cell that msyh returns for the header's index to JsTQ, or null
				// if there is none, then sends NsM8 the pair of that index and Lh7S().
				this.JsTQ(this.msyh(header.Sy5Y()).FirstOrDefault<GnV.JnP>());
				this.NsM8(new ValueTypes.ValuePair<int, int>(header.Sy5Y(), this.Lh7S()));
			}
			finally
			{
				if (update != null)
				{
					update.Dispose();
				}
			}
		}

		/// <summary>
		/// A footer is shown only when msyD() is true and mh7U() is false.
		/// </summary>
		protected override bool fC43()
		{
			return this.msyD() && !this.mh7U();
		}

		protected override GnV.JnP xC4m(double size, int column)
		{
			// PTLO() must return a Repeater, because BaseDiagram is read from the result of the as
			// cast.
			YL7.eLQ cell = new YL7.eLQ(this.Client, (this.qhoT().PTLO() as Quaratia.DocumentModel.Objects.Repeater).BaseDiagram);
			cell.MinimumHeight = this.zC4t();
			cell.MinimumWidth = size;
			cell.bs7o(true);
			cell.Font = this.Wsye();
			cell.Padding = G0o.j0F<E0c.G0B>.nsvT;
			cell.Jhdo(this.XC4G());
			cell.vhdV(new EventHandler<DLA.KLH>(this.wh7e));
			cell.Thd4(this.qhoT().fTj9(column).FTA3());
			return cell;
		}

		private void wh7e(object sender, DLA.KLH e)
		{
			this.LhDz(e.Column, e.nhdW());
		}

		/// <summary>
		/// Paints the same empty grid header as gC4b through Yvcx, without clamping the width or
		/// passing a font.
		/// </summary>
		protected override void IC48(object sender, rvy.pvb e)
		{
			Ix7j.jx7C graphics = e.uvkq();
			gxqi.Qxqy bounds = (sender as GnV.JnP).ClientRectangle;
			Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
			if (!this.IsEffectivelyActive())
			{
				state |= Quaratia.Platform.ControlState.Disabled;
			}
			WvJ.yvk options = new WvJ.yvk();
			options.KvZt(bounds.MWMV(0));
			options.MvlN(Quaratia.Platform.ControlType.GridHeader);
			options.MvZB(false);
			options.State = state;
			options.Text = "";
			norratra.HtN.Yvcx(graphics, options);
		}

		static Ojz()
		{
			VxDz.txDm.oWct5B();
			// Each offset is half of rvUB's size plus 2. For example, a height of 10 gives Nh8C =
			// 7.
			Ojz.Nh8C = norratra.HtN.rvUB.Height / 2.0 + 2.0;
			Ojz.Vh8b = norratra.HtN.rvUB.Width / 2.0 + 2.0;
		}

		[CompilerGenerated]
		internal static bool IKU()
		{
			return Ojz.zKC == null;
		}

		[CompilerGenerated]
		internal static Ojz dK2()
		{
			return Ojz.zKC;
		}

		/// <summary>
		/// Holds a row, a column and an EventHandler together.
		/// </summary>
		private struct UDe
		{
			public int Row
			{
				readonly get
				{
					return this.row;
				}
				set
				{
					this.row = value;
				}
			}

			public int Column
			{
				readonly get
				{
					return this.column;
				}
				set
				{
					this.column = value;
				}
			}

			public readonly EventHandler py52()
			{
				return this.handler;
			}

			public void Wy5f(EventHandler value)
			{
				this.handler = value;
			}

			private int row;

			private int column;

			private EventHandler handler;
		}

		public partial class nDD : V0H.TextLabel
		{
			private Ojz my5n()
			{
				return this.by5z;
			}

			public int Sy5Y()
			{
				return this.yyew;
			}

			public void Oy56(int value)
			{
				this.yyew = value;
			}

			public bool Ky5p()
			{
				return this.zyet;
			}

			public void My5X(bool value)
			{
				// Only a change of value updates the label through tCsB and repaints it.
				if (this.zyet != value)
				{
					this.zyet = value;
					this.tCsB(this.zyet ? this.my5n().GC4x() : wxDc.FxDB.bJku(31036));
					this.Invalidate(false, false);
				}
			}

			/// <summary>
			/// True when rC29() equals the owner's GC4x(), which is the value My5X passes to tCsB
			/// when set to true.
			/// </summary>
			public bool ty5j()
			{
				return this.rC29() == this.my5n().GC4x();
			}

			/// <summary>
			/// The label shows the index one-based, so index 0 reads "1", and it is at least 30
			/// wide and size high.
			/// </summary>
			public nDD(Ojz owner, double size, int index) : base("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
			{
				VxDz.txDm.oWct5B();
				this.by5z = owner;
				this.Qs8T(false);
				int number = index + 1;
				this.Text = number.ToString();
				this.MinimumHeight = size;
				this.MinimumWidth = 30.0;
				this.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
				this.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
				this.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
				this.Oy56(index);
			}

			private readonly Ojz by5z;

			private int yyew;

			private bool zyet;

			[CompilerGenerated]
			private static Ojz.nDD Xfo;
		}
	}
}
