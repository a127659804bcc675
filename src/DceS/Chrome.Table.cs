using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using D2D = SharpDX.Direct2D1;
using Quaratia.Platform;
using Orientation = Quaratia.Platform.Orientation;

namespace DceS
{
	public partial class rceZ : dctP.uct6
	{
		/// <summary>
		/// Static, so every instance shares one cursor per region: this one is for the column
		/// header strip, the next for the row header strip and the third for the table body.
		/// </summary>
		static readonly BMwZ.mMwX columnHeaderCursor = new BMwZ.mMwX(lLQ0.ELQe.ULf1(202344));

		static readonly BMwZ.mMwX rowHeaderCursor = new BMwZ.mMwX(lLQ0.ELQe.ULf1(202448));

		static readonly BMwZ.mMwX tableBodyCursor = new BMwZ.mMwX(lLQ0.ELQe.ULf1(202554));

		readonly Table tableModel;

		/// <summary>
		/// Every node this class has added to the host. AddNode and RemoveNode keep this list and
		/// the host registration through Fct4() in step, so a node should never be added or removed
		/// any other way.
		/// </summary>
		public readonly List<wcdI.zcdV> Yc0c = new List<wcdI.zcdV>();

		void AddNode(wcdI.zcdV node)
		{
			Yc0c.Add(node);
			Fct4().fcSK(node);
		}

		void RemoveNode(wcdI.zcdV node)
		{
			Yc0c.Remove(node);
			Fct4().YcdJ(node);
		}

		/// <summary>
		/// Subscribes to resize, update and scroll notifications, then adds the body node. Unless
		/// bodyOnly is set, it also adds the selector and the two header strips; the Horizontal
		/// header lays out as a column to the left of the table and stands for rows. Update at the
		/// end gives the nodes their first bounds.
		/// </summary>
		public rceZ(Table table, mcdv.hcdf host, bool bodyOnly = false)
			: base(table, host)
		{
			tableModel = table;

			tableModel.MI2y(OnTableResized);

			tableModel.Resized += OnTableResized;

			tableModel.UpdateRequested += OnUpdateRequested;

			Editor.aciV(OnEditorScrolled);

			AddNode(new BodyNode(this, tableModel, Fct4()));

			if (!bodyOnly)
			{
				AddNode(new SelectorNode(this));
				AddNode(new HeaderNode(this, Orientation.Vertical));
				AddNode(new HeaderNode(this, Orientation.Horizontal));
			}

			Update();
		}

		/// <summary>
		/// Undoes each subscription made in the constructor so the table and editor stop calling
		/// this instance. The loop then removes the first node once per entry, which empties Yc0c
		/// and unregisters every node from the host.
		/// </summary>
		public override void Clear()
		{
			base.Clear();

			tableModel.UI21(OnTableResized);

			tableModel.Resized -= OnTableResized;

			tableModel.UpdateRequested -= OnUpdateRequested;

			Editor.SciI(OnEditorScrolled);

			for (int i = Yc0c.Count - 1; i >= 0; i--)
				RemoveNode(Yc0c[0]);
		}

		void OnTableResized(object sender, System.EventArgs e)
		{
			Update();
		}

		void OnEditorScrolled(object sender, System.EventArgs e)
		{
			Update();
		}

		/// <summary>
		/// Moves the selected block of rows to the insertion index target. Edits are only issued
		/// when target lies outside firstRow..lastRow+1, because those positions would leave the
		/// rows where they are. For example, with rows 2 to 3 selected, targets 2, 3 and 4 do
		/// nothing, while target 0 moves 2 rows up to index 0.
		/// </summary>
		void MoveRows(int target)
		{
			var selection = Editor.Selection;
			if (selection.Count == 0)
				return;
			if (!(selection[0] is TableCell))
				return;
			Ocmk.Hcma.mcoL(selection, out var firstRow, out _, out var lastRow, out _);
			if (target < firstRow)
				Editor.ycM1(new Table.RowColumnEdit(tableModel, target, firstRow, lastRow - firstRow + 1, Table.RowColumnEditAction.MoveRows, null), true);
			else if (target > lastRow + 1)
				Editor.ycM1(new Table.RowColumnEdit(tableModel, target, firstRow, lastRow - firstRow + 1, Table.RowColumnEditAction.MoveRows, null), true);
		}

		/// <summary>
		/// Same rule as MoveRows, applied to columns: with columns 1 to 2 selected, targets 1 to 3
		/// are ignored and any other target moves 2 columns.
		/// </summary>
		void MoveColumns(int target)
		{
			var selection = Editor.Selection;
			if (selection.Count == 0)
				return;
			if (!(selection[0] is TableCell))
				return;
			Ocmk.Hcma.mcoL(selection, out _, out int firstColumn, out _, out int lastColumn);
			if (target < firstColumn)
				Editor.ycM1(new Table.RowColumnEdit(tableModel, target, firstColumn, lastColumn - firstColumn + 1, Table.RowColumnEditAction.MoveColumns, null), true);
			else if (target > lastColumn + 1)
				Editor.ycM1(new Table.RowColumnEdit(tableModel, target, firstColumn, lastColumn - firstColumn + 1, Table.RowColumnEditAction.MoveColumns, null), true);
		}

		/// <summary>
		/// Refreshes the node layout and then passes the table to hcO1 and calls WcU2, in that
		/// order.
		/// </summary>
		void OnUpdateRequested(object sender, System.EventArgs e)
		{
			Update();
			Editor.hcO1(tableModel, null);
			Editor.WcU2();
		}

		/// <summary>
		/// Refreshes the existing dividers first, then UpdateDividers adds or drops dividers to
		/// match the current row and column count and repositions all of them.
		/// </summary>
		public override void oLa2()
		{
			foreach (var item in Yc0c.OfType<DividerNode>())
				item.Update();

			UpdateDividers();
		}

		IEnumerable<DividerNode> DividerNodes()
		{
			return Yc0c.OfType<DividerNode>();
		}

		/// <summary>
		/// Keeps exactly one divider per row plus one per column, adding new ones or trimming from
		/// the end. Rows get the first indices with Horizontal orientation, then columns with
		/// Vertical. For example, a 3-row, 2-column table ends with 5 dividers: nodes 0 to 2 sit on
		/// rows 0 to 2 and nodes 3 to 4 sit on columns 0 to 1.
		/// </summary>
		void UpdateDividers()
		{
			var count = DividerNodes().Count();

			var needed = tableModel.Rows + tableModel.Columns;

			if (count < needed)
			{
				for (int i = count; i < needed; i++)
					AddNode(new DividerNode(this));
			}
			else
			{
				for (int i = count; i > needed; i--)
					RemoveNode(DividerNodes().Last());
			}

			var nodes = DividerNodes().ToList();

			var index = 0;
			for (int row = 0; row < tableModel.Rows; row++)
			{
				nodes[index].SetPosition(row, Orientation.Horizontal);
				index++;
			}

			for (int column = 0; column < tableModel.Columns; column++)
			{
				nodes[index].SetPosition(column, Orientation.Vertical);
				index++;
			}
		}

		/// <summary>
		/// Chooses where a pasted table lands and returns false if the user declines. With exactly
		/// one cell selected, that cell is the origin. The user is asked only when the source does
		/// not fit, for example when a 3-row source goes at row 3 of a 5-row table (5 - 3 = 2 &lt;
		/// 3). Otherwise hcoF is tried, and if it fails the user must accept pasting at the first
		/// selected cell.
		/// </summary>
		bool GetPasteTarget(Table source, out int row, out int column)
		{
			var selection = Editor.Selection;
			if (selection.Count == 1)
			{
				var cell = selection[0] as TableCell;
				if (cell != null)
				{
					tableModel.GetRowColumnIndex(cell, out row, out column);
					if (tableModel.Rows - row < source.Rows || tableModel.Columns - column < source.Columns)
					{
						if (B12G.C123.O127().aL26(AIVB.sIVi.UIVh("The object(s) to paste will exceed the bounds of the table. Some cells may be lost."), AIVB.sIVi.UIVh("Paste Error"), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) == AxDialogResult.No)
							return false;
					}
					return true;
				}
			}

			if (Ocmk.Hcma.hcoF(source, out row, out column))
				return true;

			if (B12G.C123.O127().aL26(AIVB.sIVi.UIVh("The object(s) to paste will be placed starting at the first selected cell, rather than at specific rows or columns."), AIVB.sIVi.UIVh("Paste Error"), AxMessageBoxButtons.YesNo, AxMessageBoxIcon.Question) == AxDialogResult.No)
				return false;
			return true;
		}

		void Paste(Table table, int targetRow, int targetCol)
		{
			Editor.ycM1(Table.PasteEdit.o1K3(tableModel, table, targetRow, targetCol), true);
		}

		/// <summary>
		/// Acts only while zcHq returns a table cell. A single object with text is pasted as text
		/// into the selected cells, and a single table goes through GetPasteTarget. Anything else,
		/// including more than one object, produces an error message.
		/// </summary>
		public void Paste(List<eI6b.FI6j> objects)
		{
			if (Editor.zcHq() is TableCell)
			{
				if (objects.Count == 1)
				{
					var textObject = objects[0] as IHasText;
					if (textObject != null)
					{
						Paste(null, textObject.AttributedString);
						return;
					}
				}

				if (objects.Count == 1)
				{
					var sourceTable = objects[0] as Table;
					if (sourceTable != null)
					{
						if (!GetPasteTarget(sourceTable, out int row, out int col))
							return;
						Paste(sourceTable, row, col);
						return;
					}
				}

				B12G.C123.O127().aL26(AIVB.sIVi.UIVh("The object(s) on the clipboard cannot be pasted into a table cell."), AIVB.sIVi.UIVh("Paste Error"), AxMessageBoxButtons.OK, AxMessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds one paste edit covering every selected table cell and submits it through ycM1.
		/// </summary>
		public void Paste(string text, c17M.P17A attrString)
		{
			Editor.ycM1(Table.PasteEdit.i1KY(tableModel, text, attrString, Editor.Selection.OfType<TableCell>()), true);
		}

		/// <summary>
		/// Uses the last selected item if it is a cell. Otherwise it walks up the parents of the
		/// first selected item and stops at the first xID2, returning null when no cell is found
		/// before that or before the root.
		/// </summary>
		TableCell GetCurrentCell()
		{
			var cell = Editor.Selection.Last() as TableCell;
			if (cell != null)
				return cell;
			var parent = Editor.Selection[0].wI8j();
			while (parent != null)
			{
				if (parent is SIDp.xID2)
					break;
				cell = parent as TableCell;
				if (cell != null)
					return cell;
				parent = ((eI6b.FI6j)parent).wI8j();
			}

			return cell;
		}

		/// <summary>
		/// While Fcjj is non-null, left and right moves, and any move in text with more than one
		/// paragraph, return false so the key is left to the text. A step that would leave the
		/// table changes nothing but still returns true, so the key is consumed at the edges.
		/// Extending adds the neighbour to the selection, calling scMP first when pcAb allows it.
		/// </summary>
		bool MoveToCell(Direction direction, bool extendSelection)
		{
			if (Editor.Fcjj() != null)
			{
				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(direction))
					return false;
				if (Editor.OcjB().AttributedString.Paragraphs.Count > 1)
					return false;
			}

			var cell = GetCurrentCell();
			if (cell == null)
				return false;

			tableModel.GetRowColumnIndex(cell, out int row, out int column);
			switch (direction)
			{
				case Direction.Up:
					row--;
					break;
				case Direction.Down:
					row++;
					break;
				case Direction.Left:
					column--;
					break;
				case Direction.Right:
					column++;
					break;
			}

			if (row >= 0 && row < tableModel.Rows && column >= 0 && column < tableModel.Columns)
			{
				if (!extendSelection)
				{
					Editor.HcM2(tableModel.GetCell(row, column), false, true);
				}
				else
				{
					var target = tableModel.GetCell(row, column);

					if (Editor.pcAb(target, false, false))
						Editor.scMP(target, false);

					Editor.AddToSelection(target);
				}
			}

			Editor.Focus();
			return true;
		}

		/// <summary>
		/// Moves through the cells in row-major order and wraps at both ends. In a 3x4 table (count
		/// 12), going from index 0 with offset -1 gives (0 - 1 + 12) % 12 = 11, which is row 2,
		/// column 3. Adding count keeps the sum non-negative for offset -1.
		/// </summary>
		bool SelectNextCell(int offset = 1, bool addToSelection = false)
		{
			var cell = GetCurrentCell();
			if (cell == null)
				return false;

			Editor.WcLV(true);

			int columns = tableModel.Columns;
			int count = tableModel.Rows * columns;
			int index = (tableModel.IndexOf(cell) + offset + count) % count;

			var target = tableModel.GetCell(index / columns, index % columns);

			if (addToSelection)
				Editor.AddToSelection(target);
			else
				Editor.HcM2(target, false, true);

			Editor.Focus();
			return true;
		}

		/// <summary>
		/// Returns false unless Fcjj and OcjB both return non-null, then passes
		/// "FormattedTextGroup" to nLzu on the text editor.
		/// </summary>
		bool ApplyFormattedTextGroup()
		{
			if (Editor.Fcjj() == null)
				return false;

			var textEditor = Editor.OcjB();
			if (textEditor == null)
				return false;
			textEditor.nLzu("FormattedTextGroup");

			return true;
		}

		/// <summary>
		/// Needs nLad to be true and exactly one selected item. Inside a cell it calls Tcqp;
		/// otherwise it selects the table's first cell instead.
		/// </summary>
		bool EditCurrentCell()
		{
			if (!Editor.nLad())
				return false;

			if (Editor.Selection.Count != 1)
				return false;

			if (GetCurrentCell() != null)
			{
				Editor.Tcqp(false, false);
				return true;
			}

			Editor.HcM2(tableModel.AllTableCells.First(), false, true);
			Editor.Focus();
			return true;
		}

		/// <summary>
		/// The first Escape inside cell text calls WcLV and keeps focus. The next Escape, with a
		/// cell selected, selects the whole table. It returns false when neither case applies.
		/// </summary>
		bool ExitCell()
		{
			if (Editor.Fcjj() != null)
			{
				Editor.WcLV(true);
				Editor.Focus();
				return true;
			}

			if (GetCurrentCell() == null)
				return false;

			Editor.HcM2(tableModel, false, true);
			return true;
		}

		/// <summary>
		/// Maps keys to cell navigation and returns whether the key was handled. The combined flag
		/// values further down are matched exactly as written.
		/// </summary>
		public bool Ace2(AxKeys key)
		{
			switch (key)
			{
				case AxKeys.Tab:
					return SelectNextCell();

				case AxKeys.Enter:
					// Enter first tries to start editing, and only when that fails does it leave
					// the text and step down. Either way it reports the key as handled.
					if (Editor.Fcjj() == null && EditCurrentCell())
						return true;
					Editor.WcLV(true);
					MoveToCell(Direction.Down, false);
					Editor.Focus();
					return true;

				case AxKeys.Escape:
					return ExitCell();

				case AxKeys.Left:
					return MoveToCell(Direction.Left, false);
				case AxKeys.Up:
					return MoveToCell(Direction.Up, false);
				case AxKeys.Right:
					return MoveToCell(Direction.Right, false);
				case AxKeys.Down:
					return MoveToCell(Direction.Down, false);

				case AxKeys.Left | AxKeys.Shift:
				case AxKeys.Left | AxKeys.Control:
					return MoveToCell(Direction.Left, true);
				case AxKeys.Up | AxKeys.Shift:
				case AxKeys.Up | AxKeys.Control:
					return MoveToCell(Direction.Up, true);
				case AxKeys.Right | AxKeys.Shift:
				case AxKeys.Right | AxKeys.Control:
					return MoveToCell(Direction.Right, true);
				case AxKeys.Down | AxKeys.Shift:
				case AxKeys.Down | AxKeys.Control:
					return MoveToCell(Direction.Down, true);

				// These exact flag combinations step backwards, backwards while adding to the
				// selection, or forwards while adding to the selection.
				case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
					return SelectNextCell(-1);

				case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift | AxKeys.Control:
					return SelectNextCell(-1, true);

				case AxKeys.Cancel | AxKeys.Back | AxKeys.Control:
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Alt:
					return SelectNextCell(1, true);

				// Starts editing the current cell when possible; otherwise it falls back to
				// ApplyFormattedTextGroup.
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift:
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Control:
					if (Editor.Fcjj() == null && EditCurrentCell())
						return true;
					return ApplyFormattedTextGroup();

				default:
					return false;
			}
		}

		#region Node Classes

		public abstract partial class GVB5 : wcdI.zcdV
		{
			/// <summary>
			/// The owning chrome. BodyNode sets it in its constructor, and DividerNode and
			/// HeaderNode use it to call Update and the move methods.
			/// </summary>
			public rceZ wVYI;

			public readonly Table SVYy;

			protected GVB5(Table table, mcdv.hcdf host)
				: base(table, host)
			{
				SVYy = table;
			}

			/// <summary>
			/// Returns the table's iLRZ result, or the table itself when that is null. IsInOwner
			/// and IsOutsideOwner test against it.
			/// </summary>
			public eI6b.FI6j uVBJ()
			{
				eI6b.FI6j owner = SVYy.iLRZ();
				if (owner != null)
					return owner;
				return SVYy;
			}

			public bool yVBp()
			{
				return Editor.rcAT(true).Any(IsInOwner);
			}

			public virtual bool GL7d()
			{
				return Editor.rcAT(true).Any(IsOutsideOwner);
			}

			protected global::Geometry.Rect GetTableBounds()
			{
				return new global::Geometry.Rect(GetTableLocation(), SVYy.Size);
			}

			/// <summary>
			/// The table's diagram location shifted by Ncdj; every node places its bounds relative
			/// to this point.
			/// </summary>
			protected global::Quaratia.Geometry.Vector2D GetTableLocation()
			{
				return SVYy.LocationInDiagram + Ncdj();
			}

			/// <summary>
			/// A node is active only when GI4U is true, the table belongs to the diagram Ccjf
			/// reports, and at least one item from rcAT lies under the owner while none lies
			/// outside it.
			/// </summary>
			public override bool kLap()
			{
				if (!SVYy.GI4U())
					return false;
				if (!IsInActiveDiagram())
					return false;
				if (!yVBp())
					return false;
				return !GL7d();
			}

			bool IsInActiveDiagram()
			{
				return SVYy.OI4z() == Editor.Ccjf();
			}

			bool IsInOwner(eI6b.FI6j item)
			{
				return qIpQ.WidgetTreeExtensions.NIpn(uVBJ(), item);
			}

			bool IsOutsideOwner(eI6b.FI6j item)
			{
				return !qIpQ.WidgetTreeExtensions.NIpn(uVBJ(), item);
			}
		}

		[DebuggerDisplay("{GetType().Name} {_Orientation}: {_Index} - Visible:{Visible}")]
		class DividerNode : GVB5
		{
			int _Index;

			Orientation _Orientation;

			/// <summary>
			/// Layer value 2, so dividers sit between the body (1) and the headers (4) and selector
			/// (8).
			/// </summary>
			public DividerNode(rceZ owner) : base(owner)
			{
				LclB(2);
			}

			public override bool wLkV()
			{
				return true;
			}

			protected override void oLa2()
			{
				UpdateBounds();
			}

			internal void SetPosition(int index, Orientation orientation)
			{
				_Orientation = orientation;
				_Index = index;

				UpdateBounds();
			}

			/// <summary>
			/// Places a 6-unit hit strip centred on the bottom edge of row _Index, or on the right
			/// edge of column _Index, spanning the whole table. Horizontal dividers may only move
			/// vertically and vertical ones only horizontally.
			/// </summary>
			void UpdateBounds()
			{
				var location = GetTableLocation();
				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(_Orientation))
				{
					qLaz(BMwZ.mMwX.tMtg());

					dLkf(MovementFreedom.Vertical);

					var bottom = SVYy.GetCellsWithRow(_Index).First().Bottom + location.Y;

					jclM(new global::Geometry.Rect(location.X, bottom - 3, SVYy.Width, 6));
				}
				else
				{
					qLaz(BMwZ.mMwX.JMtc());

					dLkf(MovementFreedom.Horizontal);

					var right = SVYy.GetCellsWithColumn(_Index).First().Right + location.X;

					jclM(new global::Geometry.Rect(right - 3, location.Y, 6, SVYy.Height));
				}
			}

			public override R1w1.D1wy ALkN()
			{
				return new Table.ResizeCellsEdit(SVYy, null);
			}

			/// <summary>
			/// The divider sits on the far edge of row or column _Index, so dragging it relocates
			/// the start of the next one, _Index + 1, to the pointer position relative to the
			/// table.
			/// </summary>
			public override void VLan(double dx, double dy, global::Quaratia.Geometry.Vector2D point)
			{
				wcdA();

				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(_Orientation))
					SVYy.RelocateRow(_Index + 1, point - GetTableLocation());
				else
					SVYy.RelocateColumn(_Index + 1, point - GetTableLocation(), B12G.C123.B1pc());

				base.VLan(dx, dy, point);
			}

			/// <summary>
			/// Calls kLkc(true) and refreshes the owning chrome so every divider follows the new
			/// row and column sizes.
			/// </summary>
			public override void Moved(double dx, double dy)
			{
				kLkc(true);
				wVYI.Update();
				base.Moved(dx, dy);
			}

			/// <summary>
			/// For row dividers, if the row's height differs from its minimum by more than 0.00001,
			/// the height is reset to the minimum inside the acdM scope and true is returned.
			/// Column dividers and rows already at their minimum fall back to the base behaviour.
			/// </summary>
			public override bool JLke()
			{
				if (!global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(_Orientation))
					return base.JLke();

				var height = SVYy.GetRowMinimumHeight(_Index);
				if (global::Utilities.Numerics.NumericExtensions.IsNear(height, SVYy.RowHeights.ElementAt(_Index), 0.00001))
					return base.JLke();
				using (acdM(true))
				{
					SVYy.SetRowHeight(_Index, height);
				}
				return true;
			}

			public override bool sLkx(AxMouseButtons button = AxMouseButtons.Left)
			{
				return true;
			}

			public override void KLZy(xAkU.PAk1 canvas)
			{
			}
		}

		internal class BodyNode : GVB5
		{
			/// <summary>
			/// Starts off the table at (-10, -10) until the first FLae call stores a real press
			/// point.
			/// </summary>
			global::Quaratia.Geometry.Vector2D mouseDownPoint = new global::Quaratia.Geometry.Vector2D(-10, -10);

			public BodyNode(rceZ owner, Table table, mcdv.hcdf host)
				: base(table, host)
			{
				wVYI = owner;

				LclB(1);
				qLaz(rceZ.tableBodyCursor);
				dLkf(MovementFreedom.All);
			}

			public override bool wLkV()
			{
				return true;
			}

			protected override void oLa2()
			{
				jclM(GetTableBounds());
			}

			public override bool FLae(global::Quaratia.Geometry.Vector2D point)
			{
				mouseDownPoint = point;
				ycus().rcS5().tcK7.WLkB(AxMouseButtons.Left, false, false, false);
				return base.FLae(point);
			}

			/// <summary>
			/// Rubber-band selection from the press point to the pointer. The rectangle is kept at
			/// least 1x1 so a drag with no extent still hits the cell under the pointer.
			/// </summary>
			public override void VLan(double dx, double dy, global::Quaratia.Geometry.Vector2D point)
			{
				var rect = mouseDownPoint.RectTo(point);
				rect.Size = rect.Size.Max(global::Geometry.Size2D.One);
				Editor.ncMp(SVYy.AllTableCells.Where(cell => cell.zIPM(rect)), false, false);
				base.VLan(dx, dy, point);
			}

			public override void KLZy(xAkU.PAk1 canvas)
			{
			}
		}

		/// <summary>
		/// Starts hidden, sits on layer 8 above the other nodes, and can move in every direction.
		/// </summary>
		class SelectorNode : GVB5
		{
			public SelectorNode(rceZ owner)
				: base(owner)
			{
				LclB(8);
				dLkf(MovementFreedom.All);
				Gclj(true);
				Visible = false;
			}

			/// <summary>
			/// A locked table gets the cMwu cursor instead of BMtx.
			/// </summary>
			public override BMwZ.mMwX VLaW()
			{
				if (SVYy.IsLocked)
					return BMwZ.mMwX.cMwu();
				return BMwZ.mMwX.BMtx();
			}

			/// <summary>
			/// A square whose width is what YcMg returns for a 34x34 rect, placed at the table
			/// location with BottomRight as its position.
			/// </summary>
			protected override void oLa2()
			{
				var size = Editor.YcMg(new global::Geometry.Rect(0, 0, 34, 34));
				jclM(GetTableLocation().SquareAt(size.Width, Position.BottomRight));
			}

			/// <summary>
			/// Calls CcLh on the table only while it is unlocked, then passes the drag on to the
			/// base class.
			/// </summary>
			public override void VLan(double dx, double dy, global::Quaratia.Geometry.Vector2D point)
			{
				if (!SVYy.IsLocked)
					Editor.CcLh(SVYy);
				base.VLan(dx, dy, point);
			}

			/// <summary>
			/// Both buttons call rcOR on the table, passing true for a right click, and a right
			/// click also calls mcLB.
			/// </summary>
			public override bool sLkx(AxMouseButtons button = AxMouseButtons.Left)
			{
				if (global::Quaratia.Platform.PlatformEnumExtensions.Right(button))
				{
					Editor.rcOR(SVYy, true);
					Editor.mcLB(SVYy);
					return true;
				}

				Editor.rcOR(SVYy, false);
				return true;
			}

			/// <summary>
			/// Fills a rounded rectangle inset from the node bounds by YcMg's size for a 10x10
			/// rect, with a stroke width from a 3x3 rect.
			/// </summary>
			public override void KLZy(xAkU.PAk1 canvas)
			{
				KABK.fABu color = gUig.yUir.zUBD().SoftContrastUiColor;
				uABq.BrushBase brush = color.pABp();

				var area = Editor.YcMg(new global::Geometry.Rect(0, 0, 10, 10));
				global::Geometry.Size2D inset = area.Size;

				area = Editor.YcMg(new global::Geometry.Rect(0, 0, 3, 3));
				double strokeWidth = area.Width;

				AAfl.ShapePath shape = AAfl.ShapePath.CreateRoundedCornersRectangle(ccl3().UA8i() - inset, strokeWidth, new BAW8.BoundingBox(0), BoxModel.BorderBox, Position.All);
				canvas.QFgk(brush, shape);
			}
		}

		/// <summary>
		/// Drives row or column selection and drag-reordering. FLae records whether the row or
		/// column under the press was already fully selected. If it was, VLan previews a move with
		/// a committed pendingEdit and Moved applies the final move through MoveRows or
		/// MoveColumns. If it was not, VLan does a rubber-band selection instead.
		/// </summary>
		class HeaderNode : GVB5
		{
			Orientation orientation;

			global::Quaratia.Geometry.Vector2D mouseDownPoint = new global::Quaratia.Geometry.Vector2D(-10, -10);

			Table.RowColumnEdit pendingEdit;

			bool wasSelectedOnMouseDown;

			bool isDragging;

			public HeaderNode(rceZ owner, Orientation headerOrientation) : base(owner)
			{
				LclB(4);
				Gclj(true);
				SetOrientation(headerOrientation);
			}

			/// <summary>
			/// Passes the row or column index under the last press to Pcoq before returning the
			/// base value.
			/// </summary>
			public override lMoT.MMoH LLkr()
			{
				Ocmk.Hcma.Pcoq(SVYy, GetIndexAtMouseDown());

				return base.LLkr();
			}

			public override void NLkg(lMoT.MMoH value)
			{
				base.NLkg(value);
			}

			int GetIndexAtMouseDown()
			{
				return GetIndexAt(mouseDownPoint);
			}

			/// <summary>
			/// Returns the row (Horizontal) or column index under point, or -1. The 1x1 probe is
			/// stretched by the table size plus 50 so that, starting in the header strip outside
			/// the table, it still reaches the cells of column 0 or row 0.
			/// </summary>
			int GetIndexAt(global::Quaratia.Geometry.Vector2D point)
			{
				var rect = new global::Geometry.Rect(point, new global::Geometry.Size2D(1, 1));
				if (orientation == Orientation.Horizontal)
				{
					rect.Width = SVYy.Width + 50;
					var rowCell = SVYy.GetCellsWithColumn(0).FirstOrDefault(cell => cell.zIPM(rect));
					if (rowCell != null)
						return rowCell.Row;
					return -1;
				}

				rect.Height = SVYy.Height + 50;
				var columnCell = SVYy.GetCellsWithRow(0).FirstOrDefault(cell => cell.zIPM(rect));
				if (columnCell != null)
					return columnCell.Column;
				return -1;
			}

			/// <summary>
			/// The strip's thickness is the width YcMg returns for a 28x28 rect. Row headers sit to
			/// the left of the table and column headers above it.
			/// </summary>
			protected override void oLa2()
			{
				global::Geometry.Rect bounds = GetTableBounds();
				global::Geometry.Rect size = Editor.YcMg(new global::Geometry.Rect(0, 0, 28, 28));
				double thickness = size.Width;

				jclM(global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation)
					? new global::Geometry.Rect(bounds.X - thickness, bounds.Y, thickness, bounds.Height)
					: new global::Geometry.Rect(bounds.X, bounds.Y - thickness, bounds.Width, thickness));
			}

			void SetOrientation(Orientation value)
			{
				orientation = value;
				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(value))
				{
					dLkf(MovementFreedom.Vertical);
					NLkg(Ocmk.Hcma.vcvE);
				}
				else
				{
					dLkf(MovementFreedom.Horizontal);
					NLkg(Ocmk.Hcma.rcvi);
				}
			}

			/// <summary>
			/// The move cursor appears only when IsSelectionMovable holds; otherwise it shows the
			/// row or column header cursor.
			/// </summary>
			public override BMwZ.mMwX VLaW()
			{
				if (IsSelectionMovable())
					return BMwZ.mMwX.BMtx();
				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
					return rceZ.rowHeaderCursor;
				return rceZ.columnHeaderCursor;
			}

			/// <summary>
			/// With no index, it uses the row or column under the last press.
			/// </summary>
			IEnumerable<TableCell> GetHeaderCells(int? index = null)
			{
				int value = index ?? GetIndexAtMouseDown();
				if (!global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
					return SVYy.GetCellsWithColumn(value);
				return SVYy.GetCellsWithRow(value);
			}

			bool AreAllSelected(IEnumerable<TableCell> cells = null)
			{
				return (cells ?? GetHeaderCells()).All(Editor.Selection.Yyxq);
			}

			/// <summary>
			/// A right click selects the row or column under the press unless every cell in it is
			/// already selected, then defers to the base class. A left release acts only if that
			/// row or column was fully selected at press time; FLae has already handled the other
			/// case.
			/// </summary>
			public override bool sLkx(AxMouseButtons button = AxMouseButtons.Left)
			{
				if (global::Quaratia.Platform.PlatformEnumExtensions.Right(button))
				{
					var selection = Editor.Selection;
					bool allSelected = true;
					if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
					{
						for (int column = 0; column < SVYy.Columns; column++)
						{
							if (!selection.Yyxq(SVYy.GetCell(GetIndexAtMouseDown(), column)))
							{
								allSelected = false;
								break;
							}
						}
					}
					else
					{
						for (int row = 0; row < SVYy.Rows; row++)
						{
							if (!selection.Yyxq(SVYy.GetCell(row, GetIndexAtMouseDown())))
							{
								allSelected = false;
								break;
							}
						}
					}

					if (!allSelected)
						Editor.ncMp(GetHeaderCells(), false, true);

					return base.sLkx(button);
				}

				if (!wasSelectedOnMouseDown)
					return true;

				if (B12G.C123.t1pO())
				{
					Editor.fcM5(GetHeaderCells(), false);
				}
				else
				{
					Editor.ncMp(GetHeaderCells(), false, true);
				}
				return true;
			}

			/// <summary>
			/// If the row or column under the press is already fully selected, only the flag is
			/// set, so a later drag moves it. Otherwise the cells are added to the selection when
			/// B1pc or M1pI is true, or replace the selection when both are false.
			/// </summary>
			public override bool FLae(global::Quaratia.Geometry.Vector2D point)
			{
				mouseDownPoint = point;
				wasSelectedOnMouseDown = false;

				if (AreAllSelected())
				{
					wasSelectedOnMouseDown = true;
					return true;
				}

				if (B12G.C123.B1pc() || B12G.C123.M1pI())
				{
					Editor.AddToSelection(GetHeaderCells());
				}
				else
				{
					Editor.ncMp(GetHeaderCells(), false, true);
				}
				return true;
			}

			public override bool ILa0(global::Quaratia.Geometry.Vector2D point)
			{
				mouseDownPoint = point;
				return base.ILa0(point);
			}

			/// <summary>
			/// True only when the row or column under the pointer is fully selected, the count from
			/// mcHA equals full rows times columns (or the reverse), and the indices are
			/// consecutive. For example, selected rows [1, 2, 4] fail the run check at 4.
			/// </summary>
			bool IsSelectionMovable()
			{
				global::Quaratia.Geometry.Vector2D mousePoint = Editor.fcbH();

				int index = GetIndexAt(mousePoint);
				if (index == -1)
					return false;

				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
				{
					List<int> rows = GetSelectedRows();

					if (!rows.Contains(index))
						return false;

					if (rows.Count * SVYy.Columns != Editor.mcHA())
						return false;

					int firstRow = rows.First();
					for (int j = 1; j < rows.Count; j++)
					{
						if (firstRow + j != rows[j])
							return false;
					}
					return true;
				}

				List<int> columns = GetSelectedColumns();

				if (!columns.Contains(index))
					return false;

				if (columns.Count * SVYy.Rows != Editor.mcHA())
					return false;

				int firstColumn = columns.First();
				for (int i = 1; i < columns.Count; i++)
				{
					if (firstColumn + i != columns[i])
						return false;
				}
				return true;
			}

			/// <summary>
			/// While dragging a selection, pendingEdit is passed to vLCy before a new preview edit
			/// is built. Targets inside firstRow..lastRow+1, or the column equivalent, clear the
			/// preview because they would not move anything.
			/// </summary>
			public override void VLan(double dx, double dy, global::Quaratia.Geometry.Vector2D point)
			{
				if (!wasSelectedOnMouseDown)
				{
					var rect = mouseDownPoint.RectTo(point);
					rect.Size = rect.Size.Max(global::Geometry.Size2D.One);

					if (orientation == Orientation.Horizontal)
						rect.Width = SVYy.Width + 50;
					else
						rect.Height = SVYy.Height + 50;

					Editor.ncMp(SVYy.AllTableCells.Where(cell => cell.zIPM(rect)), false, false);
					return;
				}

				if (!isDragging)
				{
					isDragging = IsSelectionMovable();
					if (!isDragging)
						return;
				}

				pendingEdit?.vLCy();

				var selection = Editor.Selection;
				if (selection.Count == 0)
					return;
				if (!(selection[0] is TableCell))
					return;

				Ocmk.Hcma.mcoL(selection, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);

				var target = GetInsertIndex(point);

				if (target < 0)
				{
					pendingEdit = null;
					return;
				}

				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
				{
					if (target >= firstRow && target <= lastRow + 1)
					{
						pendingEdit = null;
						return;
					}
					pendingEdit = new Table.RowColumnEdit(SVYy, target, firstRow, lastRow - firstRow + 1, Table.RowColumnEditAction.MoveRows, null);
				}
				else
				{
					if (!global::Quaratia.Platform.PlatformEnumExtensions.Vertical(orientation) || (target >= firstColumn && target <= lastColumn + 1))
					{
						pendingEdit = null;
						return;
					}
					pendingEdit = new Table.RowColumnEdit(SVYy, target, firstColumn, lastColumn - firstColumn + 1, Table.RowColumnEditAction.MoveColumns, null);
				}

				pendingEdit.Commit();
			}

			/// <summary>
			/// Ends a drag by clearing the drag state and applying the move at the final pointer
			/// position through the owner. A target of -1 skips the move, but WcU2 is still called.
			/// </summary>
			public override void Moved(double dx, double dy)
			{
				if (isDragging)
				{
					wasSelectedOnMouseDown = false;
					isDragging = false;
					pendingEdit = null;

					var target = GetInsertIndex(Editor.Acbx());

					if (target >= 0)
					{
						if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
							wVYI.MoveRows(target);
						else
							wVYI.MoveColumns(target);
					}

					Editor.WcU2();
				}

				base.Moved(dx, dy);
			}

			/// <summary>
			/// Turns a pointer position into an insertion index; the upper half of a row maps to
			/// that row and the lower half to the next. With row heights [20, 30], offset 25 falls
			/// in 20..35 and gives 1, offset 40 falls in 35..50 and gives 2, and anything past 50
			/// gives -1. With inclusive bounds the first matching check wins, so a midpoint maps to
			/// the earlier index.
			/// </summary>
			int GetInsertIndex(global::Quaratia.Geometry.Vector2D point)
			{
				double offset;

				double position = 0;

				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
				{
					offset = point.Y - SVYy.nI4W().Y;
					var heights = SVYy.RowHeights.ToList();

					for (int row = 0; row < SVYy.Rows; row++)
					{
						double height = heights[row];

						if (global::Utilities.Numerics.NumericExtensions.IsBetween(offset, position, position + (height / 2.0), true))
							return row;

						if (global::Utilities.Numerics.NumericExtensions.IsBetween(offset, position + (height / 2.0), position + height, true))
							return row + 1;

						position += height;
					}

					return -1;
				}

				offset = point.X - SVYy.nI4W().X;
				var widths = SVYy.ColumnWidths.ToList();

				for (int column = 0; column < SVYy.Columns; column++)
				{
					double width = widths[column];

					if (global::Utilities.Numerics.NumericExtensions.IsBetween(offset, position, position + (width / 2.0), true))
						return column;

					if (global::Utilities.Numerics.NumericExtensions.IsBetween(offset, position + (width / 2.0), position + width, true))
						return column + 1;

					position += width;
				}

				return -1;
			}

			/// <summary>
			/// Lists the rows whose every cell is selected, in ascending order; IsSelectionMovable
			/// relies on that order for its run check.
			/// </summary>
			List<int> GetSelectedRows()
			{
				List<int> rows = new List<int>();

				for (int row = 0; row < SVYy.Rows; row++)
				{
					if (AreAllSelected(SVYy.GetCellsWithRow(row)))
						rows.Add(row);
				}
				return rows;
			}

			List<int> GetSelectedColumns()
			{
				List<int> columns = new List<int>();
				for (int column = 0; column < SVYy.Columns; column++)
				{
					if (AreAllSelected(SVYy.GetCellsWithColumn(column)))
						columns.Add(column);
				}
				return columns;
			}

			/// <summary>
			/// Draws one rounded segment per row or column, using the selected brush for fully
			/// selected ones. The segment length is reduced by 10 scaled units. Every segment after
			/// the first starts one scaled pixel later, and middle segments are one pixel shorter,
			/// which leaves thin gaps between neighbours.
			/// </summary>
			public override void KLZy(xAkU.PAk1 canvas)
			{
				var bounds = ccl3().UA8i();
				global::Geometry.Rect area = Editor.YcMg(new global::Geometry.Rect(0, 0, 10, 10));
				double thickness = area.Width;

				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
					bounds = bounds - new global::Geometry.Size2D(thickness, 0);
				else
					bounds = bounds - new global::Geometry.Size2D(0, thickness);

				KABK.fABu color = gUig.yUir.zUBD().SoftContrastUiColor;
				uABq.BrushBase normalBrush = color.pABp();
				uABq.BrushBase selectedBrush = new oABs.ColorBrush(gUig.yUir.zUBD().PUNe());

				area = Editor.YcMg(new global::Geometry.Rect(0, 0, 1, 1));
				double pixel = area.Width;
				double strokeWidth = 3 * pixel;

				if (global::Quaratia.Platform.PlatformEnumExtensions.Horizontal(orientation))
				{
					var heights = SVYy.RowHeights.ToList();
					var selectedRows = GetSelectedRows();

					double top = bounds.Y;
					for (int row = 0; row < SVYy.Rows; row++)
					{
						double height = heights[row];

						AAfl.ShapePath shape = AAfl.ShapePath.CreateRoundedCornersRectangle(
							new global::Geometry.Rect(bounds.X, top + (row == 0 ? 0 : pixel), bounds.Width,
								height - (row == 0 || row == SVYy.Rows - 1 ? 0 : pixel)),
							strokeWidth, new BAW8.BoundingBox(0), BoxModel.BorderBox, Position.All);
						canvas.QFgk(selectedRows.Contains(row) ? selectedBrush : normalBrush, shape);
						top += height;
					}
				}
				else
				{
					var widths = SVYy.ColumnWidths.ToList();
					List<int> selectedColumns = GetSelectedColumns();

					double left = bounds.X;
					for (int column = 0; column < SVYy.Columns; column++)
					{
						double width = widths[column];

						AAfl.ShapePath shape = AAfl.ShapePath.CreateRoundedCornersRectangle(
							new global::Geometry.Rect(left + (column != 0 ? pixel : 0), bounds.Y,
								width - (column == 0 || column == SVYy.Columns - 1 ? 0 : pixel), bounds.Height),
							strokeWidth, new BAW8.BoundingBox(0), BoxModel.BorderBox, Position.All);
						canvas.QFgk(selectedColumns.Contains(column) ? selectedBrush : normalBrush, shape);
						left += width;
					}
				}
			}
		}

		#endregion
	}
}
