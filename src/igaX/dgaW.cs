/*
 * Hosts a list control built from a RIkh.WIkm held in QgCv: NgDd releases any previous one, then
 * fills the base control's header and rows from its cells and subscribes handlers to it. Each cell
 * type is read in a first pass that builds the row strings and records which cells need more
 * setup, and that setup runs in a second pass once every row exists. The HgCm flag set through
 * sgDF changes the visible row count, editor selection syncing, how transactions are applied and
 * whether an extra trailing row is added. Mouse input in rgaa keeps a moving state in mgCZ.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace igaX
{
	public partial class dgaW : hUXG.TUXY<YUlT.KUlH>
	{
		/// <summary>
		/// Column indexes whose text cells NgDd turns into StringLiteral literals; the extra
		/// trailing row also gets dg7v on these columns.
		/// </summary>
		public readonly List<int> HgCd;
		private bool HgCm;
		private eI6b.FI6j SgCh;
		private YAA2.NAAJ PgCo;
		private RIkh.WIkm vgCQ;
		private RIkh.WIkm QgCf;
		private RIkh.WIkm QgCv;
		private qsM.MsA xgCn;
		private readonly bool zgCe;
		private zUR5.xURP HgC0;
		private global::Quaratia.Geometry.Vector2D FgCW;
		private global::Quaratia.Geometry.Vector2D ngCX;
		private bool mgCZ;
		private int LgCS;
		private int QgCu;
		private double RgCK;
		private double RgCl;
		private double UgCa;
		private double fgCk;
		private hga3.KgaY PgC7;
		private int cgCD;
		private int ogCC;
		private double QgCR;
		private double EgC6;
		private double jgCP;
		private double jgC5;
		private cVMk qgC4;
		private static readonly double YgC8; 
		private static readonly double AgCJ;
		private bool xgC2;
		private XOFN.YOFg WgCp;
		private lMoT.MMoH KgCz;
		private lMoT.MMoH hgRx;
		private lMoT.MMoH YgRr;
		private global::Menus.MenuItem tgRg;
		private global::Menus.MenuItem rgRN;
		private global::Menus.MenuItem SgRc;
		private global::Menus.MenuItem QgRV;
		private global::Menus.MenuItem VgRI;
		private global::Menus.MenuItem ogRy;
		private global::Menus.MenuItem wgR1;
		private global::Menus.MenuItem OgRU;
		private global::Menus.MenuItem wgRO;
		private global::Menus.MenuItem mgRA;
		private global::Menus.MenuItem HgRM;
		private global::Menus.MenuItem ugRq;
		private global::Menus.MenuItem lgRL;
		private global::Menus.MenuItem bgRF;
		private global::Menus.MenuItem bgRs;
		private HMfC.RMfD bgR9;
		private HMfC.RMfD BgRH;
		private HMfC.RMfD BgRT;
		private HMfC.RMfD dgRj;
		private HMfC.RMfD lgRb;
		private HMfC.RMfD HgRi;
		private HMfC.RMfD ngRB;
		private HMfC.RMfD xgRY;
		private HMfC.RMfD YgR3;
		private HMfC.RMfD lgRG;
		private HMfC.RMfD QgRE;
		private HMfC.RMfD xgRw;
		private HMfC.RMfD XgRt;
		private HMfC.RMfD bgRd;
		private HMfC.RMfD BgRm;
		private readonly lIy9.WeakEvent<oga9.cgas> QgRh;
		private readonly List<yVMn> mgRo;
		private bool rgRQ;
		private readonly lIy9.WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<int>> WgRf;
		private IDictionary<Guid, Guid> wgRv;
		private static dgaW bFmw;

		/// <summary>
		/// The header item gets the given text, size and owner, a fixed 50 through wUld, nUK7
		/// through Lgah and the font from OUSt().GAo7(); the index and flag arguments are not used.
		/// </summary>
		protected override YUlT.KUlH nLK5(string text, double size, int index, hUXG.TUXY<YUlT.KUlH> owner, bool flag)
		{
			var header = new hga3.KgaY();
			header.JOyk(false);
			header.UO9S(false);
			header.Text = text;
			header.RO9Q(size);
			header.rUl3(owner);
			header.wUld(50d);
			header.Lgah(nUK7);
			header.Font = OUSt().GAo7();
			return header;
		}

		/// <summary>
		/// The four offset overrides return 0 when SUus() is false; otherwise they read nUK7,
		/// negating Height and Width but keeping Left and Top, each truncated to int.
		/// </summary>
		protected override int wLK4()
		{
			if(!SUus())
			{
				return 0;
			}
			return -(int)nUK7.Height;
		}

		protected override int hLK8()
		{
			if(!SUus())
			{
				return 0;
			}
			return -(int)nUK7.Width;
		}

		protected override int oLKJ()
		{
			if(!SUus())
			{
				return 0;
			}
			return (int)nUK7.Left;
		}

		protected override int HLK2()
		{
			if(!SUus())
			{
				return 0;
			}
			return (int)nUK7.Top;
		}

		protected override void zLKp()
		{
			base.zLKp();
			// Editor selection follows the list only while HgCm is false, and only after the base
			// handling has run.
			if(!qgDL())
			{
				kgaZ();
			}
		}

		private void kgaZ()
		{
			if(!Editor.vcj7())
			{
				return;
			}
			var selectedRows = VUKo.fMJo();
			// With exactly one selected row, the editor is moved to that row's target; with zero
			// or several, any existing editor selection is cleared instead.
			if(selectedRows.Count == 1)
			{
				var row = tgDt().AIkC(selectedRows[0]);
				if(!row.pIa3())
				{
					return;
				}
				var target = row.YIai();
				// Returns early when the editor already holds a single item whose bORZ equals the
				// target's lygv, so HcM2 is not called again.
				if(Editor.mcHA() == 1 && Editor.zcHq().bORZ() == target.lygv())
				{
					return;
				}
				Editor.HcM2(target.fygi(null), true, false);
			}
			else if(Editor.mcHA() > 0)
			{
				Editor.WcM4(false, false);
			}
		}

		public override double gLlr()
		{
			// Adds 25 to the base value when LUS9() is true.
			return base.gLlr() + (LUS9() ? 25 : 0);
		}

		public override double iLlx()
		{
			return OLKz();
		}

		public override double OLKz()
		{
			return gUig.yUir.uUG5;
		}

		public override double sLlg()
		{
			return 1d;
		}

		protected override bool jLlN()
		{
			return !qgDL();
		}

		protected override string uLlc()
		{
			return Strings.DefaultRepeatedListName;
		}

		protected override string nLlV()
		{
			return Strings.DefaultRepeatedPanelName;
		}

		protected override string hLlI()
		{
			return Strings.DefaultRepeatedGridName;
		}

		protected override List<string> JLly()
		{
			return gUig.yUir.Current.FUEF;
		}

		public int bgDO()
		{
			int rowCount = tgDt().pI7c();
			// Hides one row only when TgDv() is true and HgCm is false: for example, 5 grid rows
			// give 4, and 5 otherwise.
			return rowCount - (TgDv() ? (qgDL() ? 0 : 1) : 0);
		}

		public int qgDM()
		{
			// Index of the last column; a grid with no columns gives -1.
			return tgDt().GIk7() - 1;
		}

		public bool qgDL()
		{
			return HgCm;
		}

		public void sgDF(bool isHorizontal)
		{
			HgCm = isHorizontal;
		}

		private void GgaS(R1w1.D1wy transaction)
		{
			// With HgCm set the transaction is committed directly; otherwise it is passed to
			// Client.OLnh().cLe7.
			if(qgDL()) {
				transaction.Commit();
			} else {
				Client.OLnh().cLe7(transaction, false);
			}
		}

		public override void Dispose()
		{
			HgC0?.Dispose();
			HgC0 = null;
			// NgDd(null) removes the handlers from the current grid and releases its page links
			// before the base cleanup.
			NgDd(null);
			base.Dispose();
		}

		public eI6b.FI6j zgD9()
		{
			return SgCh;
		}

		public void WgDH(eI6b.FI6j scale)
		{
			SgCh = scale;
		}

		public YAA2.NAAJ CgDj()
		{
			return PgCo;
		}

		public void pgDb(YAA2.NAAJ value)
		{
			PgCo = value;
		}

		public RIkh.WIkm egDB()
		{
			return vgCQ;
		}

		public void ygDY(RIkh.WIkm targetScope)
		{
			vgCQ = targetScope;
		}

		public RIkh.WIkm ngDG()
		{
			// Falls back to the attached grid when no separate scope has been set through mgDE.
			return QgCf ?? tgDt();
		}

		public void mgDE(RIkh.WIkm value)
		{
			QgCf = value;
		}

		public RIkh.WIkm tgDt()
		{
			return QgCv;
		}

		public void NgDd(RIkh.WIkm grid)
		{
			// Computed before QgCv is replaced, so that MIkv runs on the outgoing grid only when a
			// different grid replaces it.
			var gridChanged = grid != tgDt();
			if(tgDt() != null)
			{
				tgDt().lI7a(UgaK);
				tgDt().BI7u(Cgal);
				tgDt().KI76(bgau);
				yUXa(wg7X);
				// Each recorded cell link is handed back to its page through HOaL, and the list is
				// then emptied.
				foreach(var cellLink in mgRo)
				{
					var pages = Client.hLn7();
					var cell = tgDt().II7T(cellLink.Row, cellLink.Column);
					var page = pages.gODS(cell.GetPageId());
					if(page != null)
					{
						page.HOaL(cellLink.qVMZ());
					}
				}
				mgRo.Clear();

				if(gridChanged)
				{
					tgDt().MIkv();
				}
			}

			QgCv = grid;
			// Passing null stops here, leaving no grid attached and no handlers subscribed.
			if(tgDt() == null)
			{
				return;
			}
			// QUXf is taken off VUKo while the rows are rebuilt and added back at the end.
			VUKo.BMJl(QUXf);
			qUZS();
			using(new YVS5.dVSP(LUZu, null))
			using(TUZN())
			{
				Header = tgDt().GI7X();
				PUX7(xg7Z());
				BUXK(wg7X);
				eUZK();
				var textCells = new List<ValueTypes.ValuePair<int, int>>();
				var pageCells = new List<ValueTypes.ValuePair<int, int>>();
				var imageCells = new List<ValueTypes.ValuePair<int, int>>();

				// First pass: collects each row's display strings and notes the cells that need
				// further setup once all rows exist.
				for(var row = 0; row < tgDt().pI7c(); row++)
				{
					var values = new List<string>(tgDt().GIk7());
					for(var column = 0; column < tgDt().GIk7(); column++)
					{
						var cell = tgDt().II7T(row, column);
						var value = "";

						switch(cell.Type)
						{
							case DataType.Text:
								value = cell.GetText();
								// Text in a listed column is replaced in the grid by a literal
								// bound to the current scopes, and the cell is then handled like a
								// literal cell.
								if(HgCd.Contains(column))
								{
									tgDt().pI7b(row, column, RIkh.WIkm.PI7L(new StringLiteral(tgDt().FORD(), value, null, ngDG(), egDB())), true, true);
									textCells.Add(new ValueTypes.ValuePair<int, int>(row, column));
								}
								break;
							case DataType.Page:
								var pages = Client.hLn7();
								cell = tgDt().II7T(row, column);
								var page = pages.gODS(cell.GetPageId());
								if(page != null)
								{
									value = page.SOlJ();
									page.AOaq(vg7G(row, column));
									pageCells.Add(new ValueTypes.ValuePair<int, int>(row, column));
								}
								break;
							case DataType.Image:
								// Cells with an empty image source are not recorded and keep an
								// empty display value.
								if(cell.GetImage() != SOWk.CacheableImageSource.Empty)
								{
									value = cell.GetText();
									imageCells.Add(new ValueTypes.ValuePair<int, int>(row, column));
								}
								break;
							case DataType.Literal:
								var literal = cell.GetLiteral();
								if(literal != null)
								{
									literal.RepeaterScope = ngDG();
									literal.TargetRepeaterScope = egDB();
									value = literal.LiteralTextValue;
									textCells.Add(new ValueTypes.ValuePair<int, int>(row, column));
								}
								break;
						}
						values.Add(value);
					}
					vUX2(values, false);
				}

				if(TgDv())
				{
					// The extra row is added only when both TgDv() and HgCm are true; it shows
					// dUKk in the first column and is marked through vUX2's true argument.
					if(qgDL())
					{
						var newRowValues = new List<string> { dUKk };
						for(var column = 1; column < tgDt().GIk7(); column++)
						{
							newRowValues.Add("");
						}
						vUX2(newRowValues, true);
						foreach(var column in HgCd)
						{
							// pI7c() counts only data rows, so this targets the appended row: with
							// 3 data rows it is index 3.
							dg7v(tgDt().pI7c(), column);
						}
					}
				}
				// Second pass: dg7v, Yg7n and Mg7e run only after every row, including any extra
				// row, has been added.
				foreach(var textCell in textCells)
				{
					dg7v(textCell.First, textCell.Second);
				}
				foreach(var pageCell in pageCells)
				{
					Yg7n(pageCell.First, pageCell.Second);
				}
				foreach(var imageCell in imageCells)
				{
					Mg7e(imageCell.First, imageCell.Second);
				}
			}
			// Handlers are subscribed only to a non-null grid, matching the removals done when it
			// is replaced.
			tgDt().aI7l(UgaK);
			tgDt().uI7S(Cgal);
			tgDt().EI7R(bgau);
			VUKo.fMJK(QUXf);
		}

		private void bgau(object sender, EventArgs e)
		{
			foreach(var item in qUKf.mOsB().OfType<wgRC.lgRD>())
			{
				item.Ng6c();
			}
		}

		/// <summary>
		/// UgaK and Cgal forward grid events to Lg73 and Jg7Y only while ngDG().BI7f() is false.
		/// </summary>
		private void UgaK(object sender, cIkj.zIkT e)
		{
			if(!ngDG().BI7f())
			{
				Lg73(e);
			}
		}

		private void Cgal(object sender, cIkj.zIkT e)
		{
			if(!ngDG().BI7f())
			{
				Jg7Y(e);
			}
		}

		/// <summary>
		/// Editor and DocumentSettings both read through Client, so it must be set before either is
		/// used.
		/// </summary>
		public qsM.MsA Client
		{
			get
			{
				return xgCn;
			}
			set
			{
				xgCn = value;
			}
		}
		public Lc1K.Mc1u Editor
		{
			get
			{
				return Client.Editor;
			}
		}
		private cywb.aywj DocumentSettings
		{
			get
			{
				return Client.QLna().DocumentSettings;
			}
		}
		public bool TgDv()
		{
			return zgCe;
		}
		internal bool JgDe()
		{
			return mgCZ;
		}
		private void lgD0(bool moving)
		{
			mgCZ = moving;
		}

		internal void rgaa(q1JU.P1J1 mouseArgs)
		{
			// A button other than Left during a move ends the move through pga7(false) and stops
			// further handling.
			if(mouseArgs.J1JM() != Quaratia.Platform.AxMouseButtons.Left && JgDe())
			{
				pga7(false);
				return;
			}

			// When none of uUS4, egDX and WgDS holds, only FgCW is updated.
			if(!uUS4() && !egDX() && !WgDS())
			{
				FgCW = mouseArgs.Location;
				return;
			}

			ngCX = mouseArgs.Location;
			using(var transform = WOFj())
			{
				// The bounds of cUSV().GO90() and the pointer are converted with the same
				// transform from WOFj before the containment test, and the transform is disposed
				// afterwards.
				var bounds = eAZd.PAZt.cAZp(cUSV().GO90(), transform);
				var isInside = bounds.Contains(eAZd.PAZt.cASV(ngCX, transform));
				// Being outside while not moving calls ygak, and being inside while moving calls
				// pga7(false); the other two cases do nothing.
				if(!isInside && !JgDe())
				{
					ygak();
				}
				else if(isInside && JgDe())
				{
					pga7(false);
				}
			}
		}
	}
}
