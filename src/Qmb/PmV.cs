/*
 * Lays out nine cells in a grid of three star-sized tracks each way, one cell per string in the
 * static AGTn table, and keeps at most one of them selected. A cell click goes to OnCellClick,
 * which moves the selected flag and raises the weak selectionChanged event that bGTg and UGTq
 * subscribe to. yGf8 and NGft convert between the selection and an AGTn string, and tGT7 does the
 * same with (column, row) coordinates. Keyboard focus is kept apart from selection in focusedCell:
 * arrow keys move it with wrap-around, Space clicks the focused cell, and OnPaint outlines it.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Expressions;
using MC3;
using P57;

using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using B5z;
using FHt;
using hOX;
using irxv;
using N7s;
using NrVy;
using Ywq;
using fraD;
using GridCells;
using DfF;

using Qmb;
using Rendering;
using Qw3;
using lrbk;
using Theme = global::Quaratia.RP.Core.Theme;
using ShapeGeometry;
using GridDefinitions;

namespace Qmb
{
    public class PmV : MC3.WCq<PmV.k8v>
	{
	   /// <summary>
	   /// Nine anchor strings filled by the static constructor; cells are created in this order, so
	   /// the n-th cell carries the tooltip of AGTn[n].
	   /// </summary>
	   public static readonly string[] AGTn;
       /// <summary>
       /// Null until the first accepted click; afterwards it is the one cell whose qOV2 flag is
       /// true.
       /// </summary>
       private PmV.k8v selectedCell;
       /// <summary>
       /// Column and row of the keyboard focus; (-1, -1) matches no cell, so FindCell returns null
       /// and neither Space nor OnPaint acts on it.
       /// </summary>
       private (int, int) focusedCell;
       private readonly WeakEvents.WeakEvent<System.EventArgs> selectionChanged;
       internal static PmV V4d;

        [System.Runtime.CompilerServices.SpecialName]
        public string yGf8()
        {
            // With no selection the result is the empty string; otherwise it is the AGTn entry at
            // the index RYUm returns for the selected cell.
            if (this.selectedCell != null)
            {
                return PmV.AGTn[this.RYUm(this.selectedCell)];
            }
            return "";
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void NGft(string value)
        {
            ((PmV.k8v)this.YYUQ(FHt.jHD.O21y<string>(PmV.AGTn, value))).NOVG();
        }
		
		/// <summary>
		/// The getter gives the selected cell's (column, row), or (-1, -1) when nothing is
		/// selected; the setter calls NOVG on the cell at those coordinates and does nothing when
		/// no cell matches.
		/// </summary>
		public (int, int) tGT7
	    {
	      get
	      {
	        PmV.k8v k8v1 = this.selectedCell;
	        int num1;
	        if (k8v1 == null)
	          num1 = -1;
	        else
	          num1 = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(k8v1, GridCells.GridCellArea.Column);
	        PmV.k8v k8v2 = this.selectedCell;
	        int num2;
	        if (k8v2 == null)
	          num2 = -1;
	        else
	          num2 = Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(k8v2, GridCells.GridCellArea.Row);
	        return (num1, num2);
	      }
	      set
	      {
	        PmV.k8v cellView = this.FindCell(value);
	        if (cellView == null)
	          return;
	        cellView.NOVG();
	      }
	    }
		
		private PmV.k8v FindCell((int column, int row) cell)
        {
            // Linear scan over the k8v children, returning the first whose Column and Row
            // properties both match, or null when none does.
            foreach (PmV.k8v candidate in FHt.jHD.S2Eh<PmV.k8v>(this.FYQI()))
            {
                if (Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(candidate, GridCells.GridCellArea.Column) == cell.column && Quaratia.Platform.Controls.ControlExtensions.GetProperty<int>(candidate, GridCells.GridCellArea.Row) == cell.row)
                    return candidate;
            }
            return (PmV.k8v) null;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IFjh()
        {
            return true;
        }
		
		public (int, int) zGT2
	    {
	     get
	     {
	         return this.focusedCell;
	     }
	     set
	     {
	        this.focusedCell = value;
	     }
	    }  
		
	    public override void TakeFocus()
	    {
	     base.TakeFocus();
	     // Focus starts on the first cell whenever TakeFocus runs, replacing the (-1, -1) set in the
	     // constructor.
	     this.zGT2 = (0, 0);
	    }
	    
	    public override void cFNk(System.EventArgs e)
	    {
	     base.cFNk(e);
	    }
		
		public PmV(double size)
       {
	     Lraj.eraw.uYtZJ6();
	     this.focusedCell = (-1, -1);
	     this.selectionChanged = new WeakEvents.WeakEvent<System.EventArgs>();
	     // Three star tracks go to qYrN and three to CYrC, giving room for the nine AGTn cells.
	     this.qYrN(new GridSizing.GridSize[] {
	     
	     GridSizing.GridSize.Star, GridSizing.GridSize.Star, GridSizing.GridSize.Star}
	     );
	     this.CYrC(new GridSizing.GridSize[] {
	     
	     GridSizing.GridSize.Star, GridSizing.GridSize.Star, GridSizing.GridSize.Star}
	     );
	     string[] anchors = PmV.AGTn;
	     // Creating cells in AGTn order is what lets a child index stand for an AGTn index in yGf8
	     // and NGft.
	     for (int index = 0; index < anchors.Length; index++)
	     {
	       string anchor = anchors[index];
	       this.AddCell(anchor);
	     }
	     this.eYjO(size);
		}

		protected internal override void YFvo(P7V.y7K e)
        {
            switch (e.sqFb())
            {
                case Quaratia.Constants.AxKeys.Space:
                    // Space calls NOVG on the focused cell, if focus is on one, the same call NGft
                    // and tGT7 make from code.
                    PmV.k8v focused = this.FindCell(this.zGT2);
                    if (focused != null)
                        focused.NOVG();
                    e.CqFz(true);
                    break;
                case Quaratia.Constants.AxKeys.Left:
                    // Left wraps: with three columns, column 0 goes to column 2; any other column
                    // steps back one.
                    this.zGT2 = (this.zGT2.Item1 != 0 ? this.zGT2.Item1 - 1 : this.Columns.Count - 1, this.zGT2.Item2);
                    // WYUT(false, false) follows each move so the focus outline drawn by OnPaint
                    // follows the new position.
                    this.WYUT(false, false);
                    e.CqFz(true);
                    break;
                case Quaratia.Constants.AxKeys.Up:
                    // Up and Down work the same way on the row index, with IYjl.Count as the wrap
                    // size.
                    this.zGT2 = (this.zGT2.Item1, this.zGT2.Item2 != 0 ? this.zGT2.Item2 - 1 : this.IYjl.Count - 1);
                    this.WYUT(false, false);
                    e.CqFz(true);
                    break;
                case Quaratia.Constants.AxKeys.Right:
                    // Right wraps by modulo: from column 2 with three columns, (2 + 1) % 3 gives
                    // 0.
                    this.zGT2 = ((this.zGT2.Item1 + 1) % this.Columns.Count, this.zGT2.Item2);
                    this.WYUT(false, false);
                    e.CqFz(true);
                    break;
                case Quaratia.Constants.AxKeys.Down:
                    this.zGT2 = (this.zGT2.Item1, (this.zGT2.Item2 + 1) % this.IYjl.Count);
                    this.WYUT(false, false);
                    e.CqFz(true);
                    break;
            }
            // base.YFvo runs for every key, whether or not the switch handled it.
            base.YFvo(e);
        }

	     public override void OnPaint(N7s.v7P e)
        {
            base.OnPaint(e);
            // The focus outline is drawn only while CYhI() holds: a one-unit stroke in the theme's
            // EmphasisColor around the focused cell's xYLk() box.
            if (!this.CYhI())
                return;
            PmV.k8v focused = this.FindCell(this.zGT2);
            if (focused != null)
                e.OqSN().rF5z(new Rendering.Stroke(hOX.TOf.Uqam().EmphasisColor, 1.0), focused.xYLk());
        }

		private void AddCell(string anchor)
        {
            PmV.k8v cell = new PmV.k8v()
            {
                ToolTip = IxConstants.Localize(anchor)
            };
            // Every cell shares OnCellClick; the sender identifies which cell was clicked.
            cell.eYmH(new System.EventHandler<P57.H55>(this.OnCellClick));
            this.lYUx(cell, true);
        }
		
		private void OnCellClick(object sender, P57.H55 e)
        {
            // Clicks are ignored while yYLP() is false.
            if (!this.yYLP())
                return;
            PmV.k8v clicked = (PmV.k8v) sender;
            // Clicking the already selected cell changes nothing and raises no event, so clicking
            // can never clear the selection.
            if (this.selectedCell == clicked)
                return;
            // The old cell is cleared before the new one is set, so only one flag is true when the
            // event is raised.
            if (this.selectedCell != null)
                this.selectedCell.qOV2(false);
            this.selectedCell = clicked;
			this.selectedCell.qOV2(true);
            this.selectionChanged.Raise((object)this, System.EventArgs.Empty);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void bGTg(System.EventHandler<System.EventArgs> value)
        {
            // bGTg subscribes and UGTq unsubscribes on the weak event that OnCellClick raises.
            this.selectionChanged.Add(value, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void UGTq(System.EventHandler<System.EventArgs> value)
        {
            this.selectionChanged.Remove(value);
        }
		
		static PmV()
	    {
	      Lraj.eraw.uYtZJ6();
	      // Nine entries, one per grid cell; the first uses the same qESJ id that Qmx falls back
	      // to when an Anchor is empty.
	      PmV.AGTn = new string[9]
	      {
	        fraD.xraI.qESJ(57616),
	        fraD.xraI.qESJ(80530),
	        fraD.xraI.qESJ(182480),
	        fraD.xraI.qESJ(80540),
	        fraD.xraI.qESJ(180428),
	        fraD.xraI.qESJ(80552),
	        fraD.xraI.qESJ(182502),
	        fraD.xraI.qESJ(80566),
	        fraD.xraI.qESJ(182528)
	      };
	    }

		internal static bool w4P()
	    {
	        return PmV.V4d == null;
	    }
	    internal static PmV H4E()
	    {
	        return PmV.V4d;
	    }

        /// <summary>
        /// One grid cell that holds its own selected flag and paints itself filled when selected
        /// and outlined otherwise.
        /// </summary>
        public class k8v : Ywq.Gwu
        {
            private bool isSelected;
            private static PmV.k8v sentinel;

            public k8v()
            {
                Lraj.eraw.uYtZJ6();
            }

            [System.Runtime.CompilerServices.SpecialName]
            public bool EOVO()
            {
                return this.isSelected;
            }
            [System.Runtime.CompilerServices.SpecialName]
            public void qOV2(bool value)
            {
                // Repaints only on an actual change, so repeated calls with the same value do
                // nothing.
                if (this.isSelected == value)
                    return;
                this.isSelected = value;
                this.WYUT(false, false);
            }

            protected override void NFd4(System.EventArgs e)
            {
                base.NFd4(e);
                // On this notification the cell repaints only when yYLP() holds.
                if (this.yYLP())
                    this.WYUT(false, false);
            }

            public override void OnPaint(N7s.v7P e)
            {
                base.OnPaint(e);
                lrbk.FrbA graphics = e.OqSN();
                global::Quaratia.RP.Core.Theme theme = hOX.TOf.Uqam();
                // Trace: selected with yYLP() true gives a PrimaryUiAccentColor fill and returns;
                // selected with yYLP() false falls through to an outline in theme.iqdp(); an
                // unselected cell gets the outline in SoftContrastUiColor or iqdp() by the same
                // yYLP() test.
                if (this.EOVO() && this.yYLP())
                {
                    ShapeGeometry.ShapePath fillBox = ShapeGeometry.ShapePath.Rectangle((object)this.CYQ8(), 1.0, new System.Nullable<NrVy.prKz>(new NrVy.prKz(0.0)), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                    XrKJ.WrKo fillColor;
                    if (!this.yYLP())
                    {
                        fillColor = theme.iqdp();
                    }
                    else
                    {
                        fillColor = theme.PrimaryUiAccentColor;
                    }
                    graphics.kFQ9(new FrKM.ErKs(fillColor), fillBox);
                    return;
                }
                ShapeGeometry.ShapePath outlineBox = ShapeGeometry.ShapePath.Rectangle((object)this.CYQ8(), 1.0, new System.Nullable<NrVy.prKz>(new NrVy.prKz(0.5)), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                XrKJ.WrKo outlineColor;
                if (!this.yYLP())
                {
                    outlineColor = theme.iqdp();
                }
                else
                {
                    outlineColor = theme.SoftContrastUiColor;
                }
                graphics.yF5q(new Rendering.Stroke(outlineColor), outlineBox);
            }

            public void NOVG()
            {
                // Passes JFvA a left-button H55 built from srxh.BcjK, the event type the grid's
                // OnCellClick handles.
                this.JFvA(new P57.H55(irxv.srxh.BcjK, irxv.srxh.BcjK, Quaratia.Platform.AxMouseButtons.Left));
            }
           		
			internal static bool yzS()
	        {
	            return PmV.k8v.sentinel == null;
	        }
	        internal static PmV.k8v yz8()
	        {
	            return PmV.k8v.sentinel;
	        }					
        }
	}
}
