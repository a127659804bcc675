/*
 * Carries out editor commands on the current selection: custom previews on inline frames, checking
 * selection buttons, radio button group names, connector reflow and line style, screenshot refresh
 * and auto-refresh, and the table cell context menu and column insertion. The public setters
 * resolve their targets from the current selection and an argument list through TargetResolver,
 * then either write through SetPropertyOnAll or collect ConnEdit entries in an Octonary passed to
 * ApplyEdits. The table code shares static state: GetTableCellMenu and UpdateTableMenu set menu
 * enablement and store the row and column indexes in Wyu6 and XyuY, then UpdateTableMenuTexts
 * relabels items from the selected cell range. SelectedTable, used by the range, paste-match and
 * column commands, needs the first selected object to be a table or table cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Localizer = global::Quaratia.Localization.Localizer;

namespace Quaratia.App
{
	public abstract partial class RPApp
	{
		public static void SetCustomPreview(ICollection<string> args, ResourceReference imageRef)
		{
			var frames = TargetResolver.Resolve<InlineFrame>(GetCurrentSelection(true), args).ToList();
			// Returns without recording anything when every resolved frame already shows a custom
			// preview with this image, and also when no frame resolves, since All is true on an
			// empty list.
			if (frames.All(P => P.Preview == FramePreview.Custom && P.CustomPreview == imageRef))
				return;

			// Preview kind and image travel together as one pair, so the getter and setter read
			// and write both fields as a unit.
			SetPropertyOnAll(frames, new Pair<FramePreview, ResourceReference>(FramePreview.Custom, imageRef),
				P => new Pair<FramePreview, ResourceReference>(P.Preview, P.CustomPreview),
				(P, value) => { P.Preview = value.First; P.CustomPreview = value.Second; });
		}

		public static StandardCommand RefreshAllCommand
		{
			get { return nyuQ; }
			private set { nyuQ = value; }
		}

		private static void OnRefreshAll(object sender, EventArgs e)
		{
			RefreshAll();
		}

		private static void RefreshAll()
		{
			EditorActions.RefreshRepeaters(GetDocument(), Selection.OfType<Screenshot>());
		}

		private static void OnPropertyValueChanged(object sender, EventArgs e)
		{
		}

		private static void OnAutoRefresh(object sender, EventArgs e)
		{
			// The new auto-refresh flag is taken from the sender's Value, cast to bool.
			EditorActions.SetRepeaterAutoRefresh(GetDocument(), Selection.OfType<Screenshot>(), (bool)((PropertyEventArgs)sender).Value);
		}

		private static void OnUncheck(object sender, EventArgs e)
		{
			CheckSelectionButtons(null, false);
		}

		private static void OnCheck(object sender, EventArgs e)
		{
			CheckSelectionButtons(null, true);
		}

		/// <summary>
		/// The check and uncheck handlers pass null args.
		/// </summary>
		public static void CheckSelectionButtons(ICollection<string> args, bool toChecked)
		{
			IEnumerable<SelectionButton> list = TargetResolver.Resolve<SelectionButton>(GetCurrentSelection(true), args);

			SetPropertyOnAll(list, toChecked, P => P.Checked, (P, value) => P.Checked = value);
		}

		private static void OnSetGroupName(object sender, EventArgs e)
		{
			// Prefills the dialog with the group name that CommonValue.Find reports for the
			// selected radio buttons; cancelling or keeping that text changes nothing.
			string ret = CommonValue.Find(Selection.OfType<RadioButton>(), P => P.GroupName);
			PropEditDlg dlg = new PropEditDlg(GetOwnerWindow(true), ret);

			if (dlg.ShowDialog() != AxDialogResult.OK)
				return;

			if (dlg.Prop == ret)
				return;

			SetRadioButtonGroupName(null, dlg.Prop);
		}

		public static void SetRadioButtonGroupName(ICollection<string> args, object groupNameO)
		{
			string groupName = (string)groupNameO;
			var list = TargetResolver.Resolve<RadioButton>(GetCurrentSelection(true), args).ToList();
			// Writes only when at least one button has a different name, so an unchanged name
			// records no edit.
			if (list.Any(P => P.GroupName != groupName))
			{
				SetPropertyOnAll(list, groupName, P => P.GroupName, (P, value) => P.GroupName = value);
			}
		}

		public static StandardCommand ReflowConnectorsCommand
		{
			get { return Fyub; }
			private set { Fyub = value; }
		}

		private static void OnReflowConnectors(object sender, EventArgs e)
		{
			ReflowConnectors();
		}

		public static void ReflowConnectors()
		{
			ApplyEdits(CreateReflowEdits(Selection.OfType<Connector>()));
		}

        /// <summary>
        /// Null connectors are dropped first. Each connector gets a ConnEdit before its
        /// AutoReflowInEditor flag is set, then all segments are initialized in one batch, and only
        /// after that are middle points set. The returned edits are not applied here;
        /// ReflowConnectors hands them to ApplyEdits.
        /// </summary>
        public static Octonary CreateReflowEdits(IEnumerable<Connector> conn)
        {
			var l = conn.Where(P => P != null).ToList();

            Octonary octRet = new Octonary();
            foreach (var c in l)
            {
                octRet.Add(new ConnEdit(c, true));

                c.AutoReflowInEditor = true;
            }
            Connector.BatchInitializeSegments(l.Where(P => P != null), false);
            var l2 = l.Where(P => P != null);
            foreach (var c1 in l2)
            {
                c1.InitiateMiddlePoint();
            }
            return octRet;
        }

		public static void SetLineStyle(ICollection<string> args, int val)
		{
			// A negative index means no style was chosen and leaves the connectors untouched.
			if (val < 0)
				return;

			var type = ConnectorStyles.Types[val];

			var octRet = new Octonary();
			foreach (var c in TargetResolver.Resolve<Connector>(GetCurrentSelection(true), args).ToList())
			{
				octRet.Add(new ConnEdit(c, type));
			}
			ApplyEdits(octRet);
		}

		internal static TableCell SelectedCell
		{
			get { return AyuU; }
			set { AyuU = value; }
		}

		/// <summary>
		/// Writes the same value to both the column index XyuY and the row index Wyu6.
		/// </summary>
		public static int CellIndex
		{
			set
			{
				XyuY = value;
				Wyu6 = value;
			}
		}

		/// <summary>
		/// Only a TableCell gets a menu; any other object returns null. lyu2 stays enabled only
		/// while the table has more than one row, and Jyud only while it has more than one column.
		/// </summary>
		private static CommandMenu GetTableCellMenu(object obj)
		{
			var cell = obj as TableCell;
			if (cell != null)
			{
				Table t = cell.ContainingTable;
				SelectedCell = cell;
				foreach (var command in tyuf.GetItems().Select(P => P.Command).OfType<MenuCommand>())
				{
					command.SetEnabled(IsEditable());
				}
				if (IsEditable())
				{
					lyu2.SetEnabled(t.Rows != 1);
					Jyud.SetEnabled(t.Columns != 1);
				}
				int row, column;
				t.GetRowColumnIndex(cell, out row, out column);
				Wyu6 = row;
				XyuY = column;
				UpdateTableMenuTexts();
				return tyuf;
			}
			return null;
		}

		private static void UpdateTableMenuTexts()
		{
			var sel = Selection;
			if (sel.Count == 0)
				return;

			if (!(sel[0] is TableCell))
				return;

			int top, left, bottom, right;
			GetSelectionRange(sel, out top, out left, out bottom, out right);
			// Example: a selection over rows 2 to 4 gives rows = 3, so the row items use the
			// formatted text with 3, while a single selected column gets the fixed singular text.
			int rows = bottom - top + 1;
			int columns = right - left + 1;

			Qyu5.Text = columns != 1
				? Localizer.Format(EncodedStrings.Get(192344), new object[] { columns })
				: Localizer.Get(EncodedStrings.Get(192004));
			pyue.Text = columns != 1
				? Localizer.Format(EncodedStrings.Get(192396), new object[] { columns })
				: Localizer.Get(EncodedStrings.Get(192046));
			uyuc.Text = columns != 1
				? Localizer.Format(EncodedStrings.Get(192450), new object[] { columns })
				: Localizer.Get(EncodedStrings.Get(87424));
			nyuN.Text = rows != 1
				? Localizer.Format(EncodedStrings.Get(192482), new object[] { rows })
				: Localizer.Get(EncodedStrings.Get(192188));
			QyuS.Text = rows != 1
				? Localizer.Format(EncodedStrings.Get(192530), new object[] { rows })
				: Localizer.Get(EncodedStrings.Get(192226));
			Jyun.Text = rows != 1
				? Localizer.Format(EncodedStrings.Get(91980), new object[] { rows })
				: Localizer.Get(EncodedStrings.Get(87318));
		}

		internal static void UpdateTableMenu(object table, int index)
		{
			foreach (var command in tyuf.GetItems().Select(P => P.Command).OfType<MenuCommand>())
			{
				command.SetEnabled(IsEditable());
			}
			if (IsEditable())
			{
				var sel = Selection;
				// Unlike GetTableCellMenu, this disables lyu2 and Jyud when every cell of the
				// table is selected rather than testing the row and column counts.
				bool allSelected = ((Table)table).AllTableCells.All(P => sel.Contains(P));
				lyu2.SetEnabled(!allSelected);
				Jyud.SetEnabled(!allSelected);
			}
			Wyu6 = index;
			XyuY = index;
			UpdateTableMenuTexts();
		}

		private static Table SelectedTable
		{
			get
			{
				// First throws on an empty selection; an object that is neither a table nor a cell
				// throws the generic exception below.
				var obj = Selection.First();

				var table = obj as Table;
				if (table != null)
					return table;

				var cell = obj as TableCell;
				if (cell != null) 
					return cell.ContainingTable;

				throw new Exception("Bad object: "+Selection.First());
			}
		}

		internal static void GetSelectionRange(IEnumerable<DocumentObject> items, out int top, out int left, out int bottom, out int right)
		{
			Table table = SelectedTable;
			// Bounds start at the extremes so each matching cell narrows them; if no cell is in
			// items, top and left stay int.MaxValue and bottom and right stay int.MinValue.
			top = int.MaxValue;
			left = int.MaxValue;
			bottom = int.MinValue;
			right = int.MinValue;
			for (int r = 0; r < table.Rows; r++)
			{
				for (int c = 0; c < table.Columns; c++)
				{
					TableCell cell = table.GetCell(r, c);
					if (items.Contains(cell))
					{
						top = Math.Min(top, r);
						left = Math.Min(left, c);
						bottom = Math.Max(bottom, r);
						right = Math.Max(right, c);
					}
				}
			}
		}

		/// <summary>
		/// row and column get the top-left corner of the selected range, and the pasted table is
		/// laid over the target from there. The match fails when a non-empty source cell falls
		/// outside the target table or outside the selection, or when an empty-paste cell lands on
		/// a selected cell. Example: a fully filled 2x2 source at corner (1,1) needs exactly cells
		/// (1,1), (1,2), (2,1) and (2,2) among the selection.
		/// </summary>
		public static bool MatchesSelection(object source, out int row, out int column)
		{
			Table table = SelectedTable;
			var sel = Selection;
			int bottom, right;
			GetSelectionRange(sel, out row, out column, out bottom, out right);

			var pasted = (Table)source;
			for (int r = 0; r < pasted.Rows; r++)
			{
				for (int c = 0; c < pasted.Columns; c++)
				{
					TableCell from = pasted.GetCell(r, c);
					TableCell to = table.GetCell(r + row, c + column);
					if (to == null && !from.IsEmptyPaste)
						return false;

					if (from.IsEmptyPaste)
					{
						if (sel.Contains(to))
							return false;
					}
					else if (!sel.Contains(to))
					{
						return false;
					}
				}
			}
			return true;
		}

		private static void OnColumnCommand(object sender, EventArgs e)
		{
			// XyuY holds the column index stored when the menu was opened.
			EditorActions.ApplyColumnCommand(GetDocument(), SelectedTable, XyuY);
		}

		private static void OnInsertColumnLeft(object sender, EventArgs e)
		{
			InsertColumnLeft();
		}

		public static void InsertColumnLeft()
		{
			var sel = Selection;
			if (sel.Count == 0)
				return;

			if (!(sel[0] is TableCell))
				return;

			int top, left, bottom, right;
			GetSelectionRange(sel, out top, out left, out bottom, out right);
			// The count is the selection's width: selecting columns 1 to 3 gives count 3, inserted
			// at index 1.
			int count = right - left + 1;

			EditorActions.InsertColumns(GetDocument(), SelectedTable, left, left, count);
		}

		private static void OnInsertColumnRight(object sender, EventArgs e)
		{
			InsertColumnRight();
		}
	}
}
