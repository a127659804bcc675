using System;
using System.Collections.Generic;
using System.Linq;

namespace KLs
{
    public partial class Ojz : G0o.j0F<E0c.G0B>
    {
        // Column drag: the header being dragged, its width, start index and left edge, the index
        // under the pointer, the grab point and the offset travelled since the drag began.
        private pjm.ajw jh81;
        private double Fh8g;
        private int lh8a;
        private int Th8i;
        private double lh83;
        private double Ch8P;
        private double ph8k;

        // Row drag: the same values for a dragged row header.
        private nDD ah8Z;
        private double bh8G;
        private int Vh8K;
        private int Jh8Q;
        private double Vh8l;
        private double Kh8E;
        private double bh8I;

        // Auto-scroll: the timer and the pointer positions its ticks compare.
        private LO1.jO5 nh84;
        private global::Geometry.Vector2D kh8R;
        private global::Geometry.Vector2D qh8O;

        /// <summary>Offsets of the drop-line glyphs, set in the static constructor.</summary>
        private static double Nh8C;
        private static double Vh8b;

        private static Ojz zKC;

        /// <summary>The table data the grid shows.</summary>
        private UJo.BJY data;

        public UJo.BJY qhoT()
        {
            return data;
        }

        /// <summary>
        /// Shows the given table data: the header gets the data's column names and the rows one
        /// row of cell texts per data row; null leaves an empty grid.
        /// </summary>
        public void Eho0(UJo.BJY value)
        {
            data = value;
            Header = value == null ? new List<string>() : new List<string>(value.ITLI());
            if (value == null)
            {
                return;
            }
            for (int row = 0; row < value.lTjr(); row++)
            {
                List<string> texts = new List<string>();
                for (int column = 0; column < value.dTj8(); column++)
                {
                    texts.Add(value.eTLs(row, column).PTAL());
                }
                fsMq(texts);
            }
        }

        /// <summary>
        /// Runs an edit of the table through the client's undo history, so it can be undone. A
        /// null edit (one that would change nothing) and an empty group are skipped.
        /// </summary>
        private void dhb1(global::MelsaVanLib.Edits.CommandEditBase edit)
        {
            if (edit == null)
            {
                return;
            }
            if (edit is gcD.wce group && !group.C0Lr().Any())
            {
                return;
            }
            Client.nCA0().OCQ5(edit, false);
        }

        /// <summary>
        /// Whether rows may be added, removed and moved: not for a read-only repeater (mh7U).
        /// </summary>
        private bool yhoJ()
        {
            return !mh7U();
        }

        /// <summary>
        /// Whether the columns are locked: for a read-only repeater no column is added, removed,
        /// moved or cleared.
        /// </summary>
        private bool ghoq()
        {
            return mh7U();
        }

        /// <summary>
        /// Builds the menu actions and the three context menus, and turns text typed into a cell
        /// into an undoable edit of the bound data (xh7P).
        /// </summary>
        public Ojz()
        {
            VxDz.txDm.oWct5B();
            khDq();
            yhD4();
            TextValidating += new EventHandler<tvx.evs>(xh7P);
        }

        /// <summary>
        /// The last column index of the body rows; the trailing column that Vsy2 reserves for a
        /// new column is not counted.
        /// </summary>
        private int Lh7S()
        {
            return Columns.Count - 1 - (Vsy2() ? 1 : 0);
        }

        /// <summary>The last row index, the end of a whole-column selection.</summary>
        private int Ah7c()
        {
            return qsTJ();
        }

        /// <summary>
        /// The repeater scope of the string literals the grid makes: the bound data, as build B's
        /// twin falls back to its bound data when no other scope is set.
        /// </summary>
        public UJo.BJY Vhoh()
        {
            return qhoT();
        }

        /// <summary>The target repeater scope of the string literals the grid makes (none unless set).</summary>
        private UJo.BJY targetRepeaterScope;

        public UJo.BJY Jh7z()
        {
            return targetRepeaterScope;
        }

        /// <summary>
        /// The object a cell's string literal belongs to, for the literal editor: the widget (a
        /// repeater) that owns the bound data.
        /// </summary>
        private uJ0.ILifeCycleItem Wh7r()
        {
            return qhoT() == null ? null : qhoT().PTLO();
        }

        /// <summary>The literal editor's target object: the same widget, whose data the cells are.</summary>
        private Gxd9.MxdE fh7A()
        {
            return qhoT() == null ? null : qhoT().PTLO();
        }

        /// <summary>Set while the auto-scroll timer runs for a drag or a selection past the edge.</summary>
        private bool autoScrolling;

        private bool nhoR()
        {
            return autoScrolling;
        }

        private void jhox(bool value)
        {
            autoScrolling = value;
        }

        /// <summary>The document settings, where the column widths are kept.</summary>
        private doj.UoC DocumentSettings
        {
            get
            {
                return Client.DocumentSettings;
            }
        }

        /// <summary>
        /// A column header: an ajw with the column's name and width, 50 wide at least, and the
        /// text inset 3 in grid mode and 11 otherwise.
        /// </summary>
        protected override E0c.G0B eC4c(string text, double width, int index, G0o.j0F<E0c.G0B> owner, bool gridMode)
        {
            pjm.ajw header = new pjm.ajw();
            header.esGr(false);
            header.Qs8T(false);
            header.Text = text;
            header.MinimumWidth = width;
            header.PsvH(owner);
            header.hsv5(50d);
            header.jsvN(gridMode ? 3d : 11d);
            header.Font = Wsye();
            return header;
        }

        private bool Sh8D;

        /// <summary>Set when the grid lays its records out across instead of down.</summary>
        private bool Rh7H;

        public bool mh7U()
        {
            return Rh7H;
        }
        private readonly HashSet<int> fh8T = new HashSet<int>();
        private GnV.JnP Hh87;

        /// <summary>Set while a preview popup is open.</summary>
        private bool khdh;

        private readonly List<UDe> Uhdt = new List<UDe>();
        private readonly Events.WeakEvent<Mjn.ljf> xhdw = new Events.WeakEvent<Mjn.ljf>();
        private readonly Events.WeakEvent<uv8.Tvu<int>> qhdM = new Events.WeakEvent<uv8.Tvu<int>>();
        private IDictionary<Guid, Guid> qhdy;

        // Context menus: the full menu, the row-only menu and the column-only menu.
        private yxTX.GxTp sh8o;
        private yxTX.GxTp oh8d;
        private yxTX.GxTp Ah88;

        // Menu actions and the menu items that show them.
        private jxTc.fxTB ch8n;
        private jxTc.fxTB Nh8U;
        private jxTc.fxTB rh8Y;
        private jxTc.fxTB Eh86;
        private jxTc.fxTB Wh8r;
        private jxTc.fxTB wh8p;
        private jxTc.fxTB Oh8X;
        private jxTc.fxTB lh8A;
        private jxTc.fxTB Bh8j;
        private jxTc.fxTB Kh8L;
        private jxTc.fxTB Xh8z;
        private mxTP.VxTl lh89;
        private mxTP.VxTl Qh8H;
        private mxTP.VxTl sh8F;
        private mxTP.VxTl lh8V;
        private mxTP.VxTl Uh82;
        private mxTP.VxTl Ah8f;
        private mxTP.VxTl mh85;
        private mxTP.VxTl Xh8e;
        private mxTP.VxTl gh8c;
        private mxTP.VxTl ch8N;
        private mxTP.VxTl wh8S;
    }
}
