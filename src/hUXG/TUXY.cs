/*
 * Defines an abstract generic grid list panel on top of WUWq.GridDefinition. A header holder with
 * a 30-unit header control is stacked with a yU6B.OU6i scroll panel, and the constructor wires
 * both together and must assign the scroll panel before anything calls cUSV. Column metadata is
 * kept in a list of ColumnInfo objects exposed through Columns. Width, visibility and sorter
 * changes go through that list, and most of them end with bOFW. Several layout overrides and
 * default sizes switch on CUSA, which reads a state of the scroll panel, and on SUus, while
 * subclasses supply the abstract members that build kUX3 items and XOFN.YOFg holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Platform.WindowlessControls;
using SUl7;


namespace hUXG {
    public abstract partial class TUXY<kUX3> : WUWq.GridDefinition where kUX3 : YOL6.TOLR, qUXb.EUXj {

        /// <summary>
        /// Created in the constructor with QUXf subscribed through fMJK, so its notifications reach
        /// zLKp.
        /// </summary>
        public TUXY<kUX3>.KMJB VUKo;
        protected hOM0.wOMe lUKQ;
        protected hOM0.wOMe qUKf;
        protected XOFN.YOFg wUKv;
        protected XOFN.YOFg KUKn;
        private YOL6.TOLR CUKe;
        protected XOFN.YOFg OUK0;
        /// <summary>
        /// The 30-unit header control placed inside OUK0; it and the scroll panel content share the
        /// CUXX handler.
        /// </summary>
        private readonly hOM0.wOMe tUKW;
        /// <summary>
        /// The scroll panel returned by cUSV. It is assigned in the constructor before any cUSV
        /// call, and CUSA still checks it for null.
        /// </summary>
        private readonly yU6B.OU6i nUKX;
        /// <summary>
        /// Pushed to every column by mUSy through tM8R.
        /// </summary>
        protected bool sUKZ;
        private bool FUKS;
        private bool HUKu;
        private bool jUKK;
        private bool qUKl;
        public static readonly string rUKa;
        public static readonly string dUKk;
        public static readonly BAW8.BoundingBox nUK7;
        /// <summary>
        /// Backing list for Columns, read by OUSm and replaced by nUSh. OUSm hands out this list
        /// itself, so edits through it, as in VUXw, change the grid's own columns.
        /// </summary>
        private System.Collections.Generic.List<TUXY<kUX3>.ColumnInfo> RUKD;
        /// <summary>
        /// While true, MUXv returns without focusing. Its current value is also passed to QVS4 by
        /// iUXQ.
        /// </summary>
        private bool eUKC;
        /// <summary>
        /// Set to -1 in the constructor, as is RUlc.
        /// </summary>
        private int sUKR;
        public LVaf.gVah<string, bool> YUK6;
        private bool JUKP;
        private bool dUK5;
        private bool zUK4;
        private readonly lIy9.WeakEvent<q1JU.P1J1> kUK8;
        private readonly lIy9.WeakEvent<b14t.c14w> QUKJ;
        private bool eUK2;
        private bool WUKp;
        private bool AUKz;
        private bool nUlx;
        private bool FUlr;
        private bool jUlg;
        private readonly System.Collections.Generic.List<int> YUlN;
        private int RUlc;
        private bool KUlV;
        private readonly pIyO.SimpleWeakEvent aUlI;
        private readonly pIyO.SimpleWeakEvent AUly;
        protected ValueTypes.ValuePair<int, int> yUl1;
        private bool dUlU;
        private bool gUlO;
        private TUXY<kUX3>.KMJB dUlA;
        private readonly pIyO.SimpleWeakEvent AUlM;
        private readonly lIy9.WeakEvent<P14K.o14S<XOFN.YOFg>> CUlq;
        private readonly pIyO.SimpleWeakEvent IUlL;
        private readonly pIyO.SimpleWeakEvent zUlF;
        private readonly pIyO.SimpleWeakEvent iUls;
        private readonly pIyO.SimpleWeakEvent LUl9;
        private static object y9la;

        public System.Collections.Generic.IEnumerable<TUXY<kUX3>.ColumnInfo> Columns {
            // The setter wraps the given sequence in a new list, so later changes to the caller's
            // collection are not seen here. It then calls bOFW.
            get { return OUSm(); }
            set {
                nUSh(new System.Collections.Generic.List<TUXY<kUX3>.ColumnInfo>(value));
                bOFW();
            }
        }

        protected abstract XOFN.YOFg YLlO(double position, int index);

        protected abstract void cLlq(object sender, f1JK.i1Ju args);

        protected abstract kUX3 nLK5(string name, double position, int index, TUXY<kUX3> owner, bool flag);

        [System.Runtime.CompilerServices.SpecialName]
        protected abstract bool hLlA();

        protected abstract XOFN.YOFg ELlM(double position, int index);

        [System.Runtime.CompilerServices.SpecialName]
        protected override int hLK8() {
            // While CUSA is true, -3 is returned instead of the base value. wLK4 below does the
            // same with SUus and -6.
            if (CUSA()) {
                return -3;
            }
            return base.hLK8();
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override int wLK4() {
            if (SUus()) {
                return -6;
            }
            return base.wLK4();
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override int oLKJ() {
            // SUus is checked before CUSA, so when both are true 2 is returned. HLK2 below uses
            // the same order.
            if (SUus()) {
                return 2;
            }
            if (CUSA()) {
                return 1;
            }
            return base.oLKJ();
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override int HLK2() {
            if (SUus()) {
                return 2;
            }
            if (CUSA()) {
                return 0;
            }
            return base.HLK2();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual double OLKz() {
            // Returns the Height of the size that bOFb computes for a fixed resource string in the
            // OUSt font, passing 10000 and true.
            global::Geometry.Size2D size = XOFN.YOFg.bOFb(lLQ0.ELQe.ULf1(32292), OUSt(), 10000d, true);
            return size.Height;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual double iLlx() {
            // Gives 21 while CUSA is true and 26 otherwise.
            if (CUSA()) {
                return 21d;
            }
            return 26d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual double gLlr() {
            return 100d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual double sLlg() {
            return 0d;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string uLlc() {
            // Both uLlc and nLlV fall back to hLlI, so overriding hLlI changes both unless either
            // is overridden too.
            return hLlI();
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string nLlV() {
            return hLlI();
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string hLlI() {
            return lLQ0.ELQe.ULf1(31606);
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual System.Collections.Generic.List<string> JLly() {
            return gUig.yUir.Current.NUEL;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public FontServices.FontSpec OUSt() {
            return gUig.yUir.Current.iUY9();
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected System.Collections.Generic.List<TUXY<kUX3>.ColumnInfo> OUSm() {
            return RUKD;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void nUSh(System.Collections.Generic.List<TUXY<kUX3>.ColumnInfo> columns) {
            RUKD = columns;
        }

        /**
         * This shrinks or expands all columns so that they are the same width with a total width equal to
         * the current width of the grid content holder.
         */
        public void XUXE() {
            // The available width is the content size minus the scroll panel padding. Dividing by
            // the column count and flooring gives each column's width, and the last column takes
            // the remainder so the total equals the available width. For example, 305 units over 4
            // columns gives floor(76.25) = 76 for the first three and 305 - 3*76 = 77 for the
            // last.
            global::Geometry.Size2D contentSize = cUSV().DUzf();
            BAW8.BoundingBox padding = cUSV().qUPw();
            double availableWidth = contentSize.Width - padding.Width;
            double columnWidth = System.Math.Floor(availableWidth / OUSm().Count);
            // If the equal share would be 30 or less, widths are left unchanged, but bOFW below
            // still runs.
            if (columnWidth > 30d) {
                List<TUXY<kUX3>.ColumnInfo> columns = eVaz.mVap.lVD1<TUXY<kUX3>.ColumnInfo>(Columns);
                int lastIndex = columns.Count - 1;
                for (int index = 0; index < eVaz.mVap.Count<TUXY<kUX3>.ColumnInfo>(columns); index++) {
                    TUXY<kUX3>.ColumnInfo column = columns[index];
                    double width;
                    if (index == lastIndex) {
                        width = availableWidth - lastIndex * columnWidth;
                    } else {
                        width = columnWidth;
                    }
                    column.Width = width;
                }
            }
            bOFW();
        }

        public void VUXw(int index, double width) {
            // An index outside the column list is ignored silently, and in that case bOFW is not
            // called.
            if (index > -1 && index < OUSm().Count) {
                OUSm()[index].Width = width;
                bOFW();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.CompilerServices.IteratorStateMachineAttribute(typeof(TUXY<>.bgf))]
        public System.Collections.Generic.IEnumerable<double> TUSv() {
            // Returns a lazy sequence run by the nested bgf type with a back reference to this
            // grid. Nothing is computed until it is enumerated.
            TUXY<kUX3>.bgf iterator = new TUXY<kUX3>.bgf(-2);
            iterator.lpv = this;
            return iterator;
        }

        public void hUXt(int index, bool value) {
            // Works on a copy of Columns and then assigns it back, so the setter stores a fresh
            // list and calls bOFW. The index is not range-checked.
            System.Collections.Generic.List<TUXY<kUX3>.ColumnInfo> columns = eVaz.mVap.lVD1<TUXY<kUX3>.ColumnInfo>(Columns);
            columns[index].uM8S(value);
            Columns = columns;
        }

        public void NUXd(int index, System.Nullable<Quaratia.Platform.WindowlessControls.SortTypes> sortType) {
            // Each sort type maps to one comparer delegate, created on first use and kept in a
            // static field of bgg so later calls reuse it. A null sortType, or a value not matched
            // below, leaves the comparer null, and a sorter is still installed with it.
            QVaW.VVav<object, object, int> comparer = null;
            if (sortType.HasValue) {
                switch (sortType.GetValueOrDefault()) {
                    case Quaratia.Platform.WindowlessControls.SortTypes.Text:
                        if (TUXY<kUX3>.bgg.lpz == null) {
                            TUXY<kUX3>.bgg.lpz = new QVaW.VVav<object, object, int>(TUXY<kUX3>.bgg.lpy.lqc);
                        }
                        comparer = TUXY<kUX3>.bgg.lpz;
                        break;
                    case Quaratia.Platform.WindowlessControls.SortTypes.DateAsString:
                        if (TUXY<kUX3>.bgg.lqa == null) {
                            TUXY<kUX3>.bgg.lqa = new QVaW.VVav<object, object, int>(TUXY<kUX3>.bgg.lpy.lqd);
                        }
                        comparer = TUXY<kUX3>.bgg.lqa;
                        break;
                    case Quaratia.Platform.WindowlessControls.SortTypes.Number:
                        if (TUXY<kUX3>.bgg.lqb == null) {
                            TUXY<kUX3>.bgg.lqb = new QVaW.VVav<object, object, int>(TUXY<kUX3>.bgg.lpy.lqe);
                        }
                        comparer = TUXY<kUX3>.bgg.lqb;
                        break;
                }
            }
            qUXm(index, comparer);
        }

        public void qUXm(int index, QVaW.VVav<object, object, int> comparer) {
            // Replaces any earlier sorter on that column. Unlike the width methods, it does not
            // call bOFW.
            OUSm()[index].Sorter = new SUl7.IUlk(index, comparer);
        }

        public TUXY(string name = "[grid list panel]") {
            // Runs before any field is set up. The event objects, both KMJB instances and YUlN are
            // created before RUux and the rest of the wiring.
            dLvA.DLvO.MTTr();
            sUKR = -1;
            kUK8 = new lIy9.WeakEvent<q1JU.P1J1>();
            QUKJ = new lIy9.WeakEvent<b14t.c14w>();
            YUlN = new System.Collections.Generic.List<int>();
            aUlI = new pIyO.SimpleWeakEvent();
            AUly = new pIyO.SimpleWeakEvent();
            dUlA = new TUXY<kUX3>.KMJB();
            AUlM = new pIyO.SimpleWeakEvent();
            CUlq = new lIy9.WeakEvent<P14K.o14S<XOFN.YOFg>>();
            IUlL = new pIyO.SimpleWeakEvent();
            zUlF = new pIyO.SimpleWeakEvent();
            iUls = new pIyO.SimpleWeakEvent();
            LUl9 = new pIyO.SimpleWeakEvent();
            RUux(true);
            VUKo = new TUXY<kUX3>.KMJB();
            VUKo.fMJK(new System.EventHandler(QUXf));
            RUlc = -1;
            // The scroll panel is named after the constructor argument, which defaults to "[grid
            // list panel]". It gets a -1 second bounding value and 5-unit padding on the second
            // and fourth sides, which pUSM(true) later sets to zero.
            yU6B.OU6i scrollPanel = new yU6B.OU6i(name);
            scrollPanel.DLlo(lLQ0.ELQe.ULf1(30244));
            scrollPanel.KO99(new BAW8.BoundingBox(0d, -1d, 0d, 0d));
            scrollPanel.LUPt(new BAW8.BoundingBox(0d, 5d, 0d, 5d));
            nUKX = scrollPanel;
            if (B12G.C123.j1p9()) {
                // DUXo is subscribed only when B12G.C123.j1p9() is true at construction time.
                cUSV().tOjb(new System.EventHandler<j1J6.r1JR>(DUXo));
            }
            qUZS();
            // Sets two size entries, a fixed 30 with double.MinValue followed by PUWI, and then
            // three entries in bUWD.
            iUWR(new iU02.GridSize[]{iU02.GridSize.Fixed(30d, double.MinValue), iU02.GridSize.PUWI});
            bUWD(new iU02.GridSize[]{iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI});
            XOFN.YOFg headerHolder = new XOFN.YOFg();
            headerHolder.rOsq(true);
            headerHolder.KO99(BAW8.BoundingBox.Zero);
            OUK0 = headerHolder;
            hOM0.wOMe header = new hOM0.wOMe(true, 0d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
            header.KO99(BAW8.BoundingBox.Zero);
            header.Width = 30d;
            tUKW = header;
            tUKW.OOH6(new System.EventHandler<f1JK.i1Ju>(CUXX));
            OUK0.vOFS(tUKW, true);
            // The header holder gets bUW9 = 0 and the scroll panel gets bUW9 = 1, and both get
            // gUWs = 2. Each value is set before vOFS adds the control.
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(OUK0, eUWF.ConnectionSettings.bUW9, 0);
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(OUK0, eUWF.ConnectionSettings.gUWs, 2);
            vOFS(OUK0, true);
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(cUSV(), eUWF.ConnectionSettings.bUW9, 1);
            global::Prototype.Library.Core.ControlExtensions.SetValue<int>(cUSV(), eUWF.ConnectionSettings.gUWs, 2);
            vOFS(cUSV(), true);
            cUSV().rOHf(new System.EventHandler(IUXn));
            cUSV().Content.OOH6(new System.EventHandler<f1JK.i1Ju>(CUXX));
            cUSV().Scrolled += new System.EventHandler(tUXW);
            cUSV().PU5m(new System.EventHandler(kUZW));
            cUSV().GU5W(new System.EventHandler<P14K.o14S<XOFN.YOFg>>(GUZZ));
            cUSV().uU5S(new System.EventHandler(bUZ4));
            cUSV().pU5l(new System.EventHandler(DUZ5));
            cUSV().vU57(new System.EventHandler(WUZ6));
            cUSV().HU55(new System.EventHandler(uUZP));
            sOjE(new System.EventHandler<B148.r144>(XUZX));
            // This hides the first entry of base.Columns, the layout panel's own column list, not
            // the ColumnInfo list behind this class's Columns.
            FUSF(false);
            gLp4(lLQ0.ELQe.ULf1(143888));
            gUig.yUir.Current.FUGK(new System.EventHandler(tUXh));
            LUZu();
        }

        private void tUXh(object sender, System.EventArgs args) {
            XOFN.YOFg content = cUSV().Content;
            if (content != null) {
                // Runs when the current gUig.yUir object raises the event subscribed in the
                // constructor. It is skipped while the scroll panel has no content.
                content.COF6(false, false);
            }
        }

        private void DUXo(object sender, j1J6.r1JR args) {
            nUXR(args);
        }

        public System.IDisposable iUXQ() {
            // Passes bUZz as a callback together with the current eUKC value, and returns whatever
            // QVS4 produces.
            return YVS5.dVSP.QVS4(new bVak.tVal<bool>(bUZz), eUKC);
        }

        protected virtual void zLKp() {
            // The default reaction to VUKo notifications. Subclasses can override it to replace
            // the focus behaviour.
            MUXv();
        }

        protected void QUXf(object sender, System.EventArgs args) {
            zLKp();
        }

        public void MUXv() {
            if (eUKC) {
                return;
            }
            // The scroll panel takes focus only when zLXd returns false.
            if (!zLXd()) {
                cUSV().Focus();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public global::Quaratia.Geometry.Vector2D bUSe() {
            return cUSV().ScrollLocation;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void fUS0(global::Quaratia.Geometry.Vector2D location) {
            cUSV().ScrollLocation = location;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int WUSg() {
            return cUSV().AU5y();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void PUSN(int value) {
            cUSV().xU51(value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected yU6B.OU6i cUSV() {
            return nUKX;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void mUSy(bool value) {
            // Setting the same value again does nothing. When Columns is null the value is only
            // stored.
            if (sUKZ == value) {
                return;
            }
            sUKZ = value;
            if (Columns == null) {
                return;
            }
            foreach (TUXY<kUX3>.ColumnInfo column in Columns) {
                column.tM8R(sUKZ);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void mUSU(bool value) {
            // Sets all five flags to one value, starting with pUSM, which also changes the scroll
            // panel.
            pUSM(value);
            xUSH(value);
            AUSE(value);
            tUSb(value);
            MUSY(value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool CUSA() {
            // Returns false when there is no scroll panel, instead of throwing.
            if (cUSV() == null) {
                return false;
            }
            return cUSV().DU5J.WUCE();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void pUSM(bool value) {
            if (value) {
                // Turning this on also clears HURu and zeroes the scroll panel padding. Turning it
                // off restores neither.
                cUSV().DU5J.HURu = false;
                cUSV().LUPt(BAW8.BoundingBox.Zero);
            }
            cUSV().DU5J.kUCw(value);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool aUSL() {
            // Reads the first entry of base.Columns, the same entry that FUSF sets.
            return eVaz.mVap.First<LUWj.GridLayoutPanel<XOFN.YOFg>.AM4k>(base.Columns).Visible;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void FUSF(bool value) {
            eVaz.mVap.First<LUWj.GridLayoutPanel<XOFN.YOFg>.AM4k>(base.Columns).Visible = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool LUS9() {
            return FUKS;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void xUSH(bool value) {
            FUKS = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool DUSj() {
            return HUKu;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void tUSb(bool value) {
            HUKu = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool zUSB() {
            return jUKK;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void MUSY(bool value) {
            jUKK = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool aUSG() {
            return qUKl;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void AUSE(bool value) {
            // Assigns only on a change, which gives the same result as a plain assignment.
            if (qUKl != value) {
                qUKl = value;
            }
        }
    }
}
