using System;
using System.Collections.Generic;

namespace G0o
{
    /// <summary>
    /// The fields of the list with column headers: the header, filter and side parts the other
    /// halves build, the selection, the columns, the handler lists and the state flags.
    /// </summary>
    public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList where j0Y : Gnl.Unr, Q0N.D03
    {
        /// <summary>The caption of the trailing extra column (see Vsy2).</summary>
        private static readonly string GsvM;
        private static readonly string rsvy;
        /// <summary>The padding of an editable cell.</summary>
        public static readonly global::Quaratia.RectD nsvT;

        /// <summary>The header row (row -1) and its container, placed in grid cell (1, 0).</summary>
        protected VnM.jni Gs0U;
        private GnV.JnP Cs06;
        /// <summary>The corner element in grid cell (0, 0).</summary>
        private Gnl.Unr Qs0p;
        /// <summary>The second header row (the filter row, see fC43) and its container.</summary>
        protected VnM.jni Bs0Y;
        private GnV.JnP Us0r;
        /// <summary>The side column with one cell a row (see NsyZ) and its container.</summary>
        private VnM.jni ls0A;
        protected GnV.JnP Ds0X;

        /// <summary>The scrolling list of rows under the header rows (see Hsyk).</summary>
        private readonly QOo.LOY rows = new QOo.LOY();

        private List<xxCP> columns = new List<xxCP>();
        /// <summary>Whether new columns start sortable.</summary>
        protected bool zs0L;
        /// <summary>The column sorted by Sshp, or -1 for none.</summary>
        private int rsvs = -1;

        /// <summary>The selected cells, and the selection that was painted last (HsMH).</summary>
        protected UxCo ys0n = new UxCo();
        private UxCo UsvG = new UxCo();
        /// <summary>The current cell: row in First, column in the second value.</summary>
        protected ValueTypes.ValuePair<int, int> bsv1 = new ValueTypes.ValuePair<int, int>(-1, -1);
        /// <summary>The current column, or -1 for no cell.</summary>
        private int lsvg = -1;
        /// <summary>Columns whose cells are not edited on a click (psME, usMI, NsMl).</summary>
        private readonly List<int> Lsvi = new List<int>();
        /// <summary>Checks typed text; Tab leaves the editor only when it accepts the text.</summary>
        private HgT.ag8<string> Csvm;

        /// <summary>Set while FsMC moves the current cell, so LsTg and usT3 do not call AsM7.</summary>
        private bool RsvP;
        /// <summary>Set when the editor closed by a key that moved to another cell.</summary>
        private bool nsva;
        /// <summary>Set when an edit began by typing, until the next text event is consumed.</summary>
        private bool AsvW;
        private bool Asvv;
        private bool Bsv4;
        private bool BsvO;
        private bool nsvB;
        private bool hsvJ;
        private bool esvR;
        private bool Csvx;
        private bool AsvK;
        private bool GsvQ;

        private readonly global::Events.WeakEvent<QvZ.Sv4> qsvl = new global::Events.WeakEvent<QvZ.Sv4>();
        private readonly global::Events.WeakEvent<QvZ.Sv4> fsvu = new global::Events.WeakEvent<QvZ.Sv4>();
        private readonly global::Events.WeakEvent<C20.a2t> Jsvq = new global::Events.WeakEvent<C20.a2t>();
        private readonly global::Events.WeakEvent<k2n.VariableEventArgs<GnV.JnP>> osvI = new global::Events.WeakEvent<k2n.VariableEventArgs<GnV.JnP>>();
        private readonly rVz.qVm JsvZ = new rVz.qVm();
        private readonly rVz.qVm TsvC = new rVz.qVm();
        private readonly rVz.qVm lsvb = new rVz.qVm();
        private readonly rVz.qVm wsvD = new rVz.qVm();
        private readonly rVz.qVm gsvk = new rVz.qVm();
        private readonly rVz.qVm Jsv3 = new rVz.qVm();
        private readonly rVz.qVm asvE = new rVz.qVm();

        /// <summary>
        /// The columns; a new list replaces the old one as it is (column widths included).
        /// </summary>
        /// <summary>The scrolling list that holds the rows.</summary>
        public QOo.LOY Hsyk()
        {
            return rows;
        }

        public new List<xxCP> Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        /// <summary>The column widths, in column order (enumerated by bgm).</summary>
        public IEnumerable<double> zsy6()
        {
            return new bgm(-2) { mhz = this };
        }
    }
}
