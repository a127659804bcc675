/*
 * Draws small icon glyphs and a closed five-point outline onto the drawing target a, taking colors
 * from zUBD() according to flags for selected, hovered or disabled. Each icon method takes an icon
 * from pU1q.HU1M and goes on only when it is an SAQD.sAQ7. It then registers a callback that
 * supplies the chosen color and draws the icon at b.Location plus an offset, inside the scope
 * returned by iAZm. tUBK holds the color priority used by three of the icon methods. The static
 * constructor fills shared tables and sizes, and the nested classes carry state for brush and pen
 * callbacks.
 */
namespace gUig {

	public abstract partial class yUir {

		public void pUBX(xAkU.PAk1 a, global::Geometry.Rect b, bool c) {
			// The state of a is saved before the pen and path are used and restored with XFg0(d)
			// at the end, so later drawing on a starts from the saved state.
			xAkA.tAkO d = a.Save();
			KABK.fABu j = ((c)? (zUBD().PUNe()) : (zUBD().StrongContrastUiColor));
			double e = 2d;
			AxShape.AxLinePen i = new AxShape.AxLinePen(j, e);
			// The five points are offsets from b.lFNJ() and b.SFN2(), joined as orthogonal lines
			// and closed back to the first point before being stroked with the 2-wide pen.
			AAfl.ShapePath g = new AAfl.ShapePath(2d, Quaratia.Platform.BoxModel.BorderBox);
			g.AddOrthogonalLines(new global::Quaratia.Geometry.Vector2D[]{
			b.lFNJ() + new global::Quaratia.Geometry.Vector2D(-3d, 0d),
			b.SFN2() + new global::Quaratia.Geometry.Vector2D(2d, -5d),
			b.SFN2() + new global::Quaratia.Geometry.Vector2D(1d, -1d),
			b.SFN2() + new global::Quaratia.Geometry.Vector2D(6d, -3d),
			b.lFNJ() + new global::Quaratia.Geometry.Vector2D(0d, 3d),
		}, 0d);
			g.Close();
			a.nFgu(i, g);
			a.XFg0(d);
		}


		public void PUBZ(xAkU.PAk1 a, global::Geometry.Rect b, bool c, bool d) {
			// d only picks between the hide_layer and show_layer icons, and c only picks the
			// color; if the icon is not an sAQ7, nothing is drawn.
			EAkj.xAkT f = ((d)? (pU1q.HU1M.hide_layer) : (pU1q.HU1M.show_layer));
			SAQD.sAQ7 g = f as SAQD.sAQ7;
			if (g!=null) {
				// The callback ignores the incoming pen and builds a 1-wide pen from the color
				// chosen by c. The color is looked up inside the lambda, so it is read each time
				// the callback runs.
				g.iAf3((AxShape.AxLinePen p) => {
				KABK.fABu j = ((c)? (zUBD().PrimaryUiAccentColor) : (zUBD().BUgJ()));
				return j.VABz(1d);
			});
				using (eAZd.PAZt.iAZm(a, b.Location + new global::Quaratia.Geometry.Vector2D(1d, 1d))) {
					g.TAfs(a, f.Size);
				}
			}
		}


		public void wUBS(xAkU.PAk1 a, global::Geometry.Rect b, bool c) {
			EAkj.xAkT d = pU1q.HU1M.add_state;
			SAQD.sAQ7 e = d as SAQD.sAQ7;
			if (e==null) {
				return;
			}
			// Unlike PUBZ, this registers a brush callback rather than a pen callback, and it
			// shifts the icon by (1,0) instead of (1,1).
			e.oAfi((uABq.BrushBase brush) => {
			KABK.fABu j = ((c)? (zUBD().PrimaryUiAccentColor) : (zUBD().BUgJ()));
			return j.pABp();
		});
			using (eAZd.PAZt.iAZm(a, b.Location + new global::Quaratia.Geometry.Vector2D(1d, 0d))) {
				e.TAfs(a, d.Size);
			}
		}


		public KABK.fABu oUBu(Quaratia.Platform.ButtonRenderState a) {
			return tUBK(global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(a), global::Quaratia.Platform.PlatformEnumExtensions.Disabled(a), global::Quaratia.Platform.PlatformEnumExtensions.Selected(a));
		}


		/// <summary>
		/// The checks run in a fixed priority: disabled b wins, then selected c or hovered a, then
		/// d. PanelUIColor returns only when all four flags are false. For example, a=true and
		/// b=true gives VUNN(), not IconSelectedColor.
		/// </summary>
		public KABK.fABu tUBK(bool a, bool b, bool c, bool d = true) {
			{
				if (b) {
					return zUBD().VUNN();
				}
				if (c || a) {
					return zUBD().IconSelectedColor;
				}
				if (d) {
					return OUrW.oUr0.GUNC();
				}
			}
			return zUBD().PanelUIColor;
		}


		public void nUBl(xAkU.PAk1 a, global::Geometry.Rect b, bool c, global::Quaratia.Geometry.Vector2D d, bool e = false, bool f = true) {
			// d is added to b.Location to place the glyph. e is passed as the disabled flag and f
			// as the last flag of tUBK, while selected is fixed at false, so only c can give
			// IconSelectedColor. yUBa and MUBk repeat these steps with other icons.
			EAkj.xAkT i = pU1q.HU1M.edit_state;
			SAQD.sAQ7 j = i as SAQD.sAQ7;
			if (j == null) {
				return;
			}
			j.oAfi((uABq.BrushBase brush) => {
			KABK.fABu l = tUBK(c, e, false, f);
			return l.pABp();
		});
			using (eAZd.PAZt.iAZm(a, b.Location + d)) {
				j.TAfs(a, i.Size);
			}
		}


		public void yUBa(xAkU.PAk1 a, global::Geometry.Rect b, bool c, global::Quaratia.Geometry.Vector2D d, bool e = false, bool f = true) {
			EAkj.xAkT i = pU1q.HU1M.duplicate;
			SAQD.sAQ7 j = i as SAQD.sAQ7;
			if (j == null) {
				return;
			}
			j.oAfi((uABq.BrushBase brush) => {
			KABK.fABu l = tUBK(c, e, false, f);
			return l.pABp();
		});
			using (eAZd.PAZt.iAZm(a, b.Location + d)) {
				j.TAfs(a, i.Size);
			}
		}


		public void MUBk(xAkU.PAk1 a, global::Geometry.Rect b, bool c, global::Quaratia.Geometry.Vector2D d, bool e = false, bool f = true) {
			EAkj.xAkT i = pU1q.HU1M.trash;
			SAQD.sAQ7 j = i as SAQD.sAQ7;
			if (j == null) {
				return;
			}
			j.oAfi((uABq.BrushBase brush) => {
			KABK.fABu l = tUBK(c, e, false, f);
			return l.pABp();
		});
			using (eAZd.PAZt.iAZm(a, b.Location + d)) {
				j.TAfs(a, i.Size);
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		static VVJB.cVJj<KABK.fABu, KABK.fABu> kUGS() {
			return zUBD().TLJr();
		}
		/// <summary>
		/// R9KF returns J9Kq as it stands, which may be null; this method reports that case.
		/// </summary>
		internal static bool y9KL() {
			return J9Kq == null;
		}
		
		internal static yUir R9KF() {
			return J9Kq;
		}
		static yUir() {
			dLvA.DLvO.MTTr();
			xUGk = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
			hUG7 = new string[]{
	lLQ0.ELQe.ULf1(400938),
	lLQ0.ELQe.ULf1(400944),
	lLQ0.ELQe.ULf1(209464),
	lLQ0.ELQe.ULf1(400950),
	lLQ0.ELQe.ULf1(129922),
	lLQ0.ELQe.ULf1(400956),
	lLQ0.ELQe.ULf1(400964),
	lLQ0.ELQe.ULf1(400972),
	lLQ0.ELQe.ULf1(400980),
	lLQ0.ELQe.ULf1(400988),
	lLQ0.ELQe.ULf1(201826),
	lLQ0.ELQe.ULf1(129930),
	lLQ0.ELQe.ULf1(400996),
	lLQ0.ELQe.ULf1(401004),
	lLQ0.ELQe.ULf1(401012),
	lLQ0.ELQe.ULf1(401020),
		};
			// OUGD holds the same sixteen entries as hUG7, in the same order, after one extra
			// leading entry, so index i in hUG7 matches index i+1 in OUGD.
			OUGD = new string[]{
	lLQ0.ELQe.ULf1(375506),
	lLQ0.ELQe.ULf1(400938),
	lLQ0.ELQe.ULf1(400944),
	lLQ0.ELQe.ULf1(209464),
	lLQ0.ELQe.ULf1(400950),
	lLQ0.ELQe.ULf1(129922),
	lLQ0.ELQe.ULf1(400956),
	lLQ0.ELQe.ULf1(400964),
	lLQ0.ELQe.ULf1(400972),
	lLQ0.ELQe.ULf1(400980),
	lLQ0.ELQe.ULf1(400988),
	lLQ0.ELQe.ULf1(201826),
	lLQ0.ELQe.ULf1(129930),
	lLQ0.ELQe.ULf1(400996),
	lLQ0.ELQe.ULf1(401004),
	lLQ0.ELQe.ULf1(401012),
	lLQ0.ELQe.ULf1(401020),
		};
			// These pixel values are converted to points once here and kept in static fields.
			fUGC = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(1d);
			gUGR = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(1638d);
			TUG6 = new global::Geometry.Size2D(12d, 12d);
			sUGP = new global::Geometry.Size2D(13d, 13d);
			uUG5 = 28d;
			WUEO = new global::Geometry.Size2D(8d, 8d);
			WUEA = new global::Geometry.Size2D(32d, 32d);
			oUEs = 7;
			// A single Random instance is stored in a static field and shared across the class.
			hUE9 = new System.Random();
		}


		/// <summary>
		/// bfk and bfl behave the same way. Each forwards a brush to HUie or a pen to xUi0,
		/// together with whatever render state is stored in its field and null as the third
		/// argument.
		/// </summary>
		sealed class bfk {
			public Quaratia.Platform.ButtonRenderState renderState;

			internal uABq.BrushBase lmt(uABq.BrushBase b) {
				return HUie(b, renderState, null);
			}
			

			internal AxShape.AxLinePen lmu(AxShape.AxLinePen p) {
				return xUi0(p, renderState, null);
			}
			
		}


		sealed class bfl {
			public Quaratia.Platform.ButtonRenderState state;
			internal uABq.BrushBase lmv(uABq.BrushBase b) {
				return HUie(b, state, null);
			}
			
			internal AxShape.AxLinePen lmw(AxShape.AxLinePen p) {
				return xUi0(p, state, null);
			}
			
		}


		/// <summary>
		/// lmy and lmz replace the incoming brush or pen only when their flag is set, and otherwise
		/// return it unchanged. lna calls lmx.vUBR(), so lmx has to be assigned before lna runs.
		/// </summary>
		sealed class bfm {
			public bool drawSelected;
			public bool drawMouseOver;
			public yUir lmx;
			internal uABq.BrushBase lmy(uABq.BrushBase brush) {
				if (drawSelected) {
					return zUBD().BUgJ().pABp();
				}
				return brush;
			}
			
			internal AxShape.AxLinePen lmz(AxShape.AxLinePen p) {
				if (drawMouseOver) {
					return zUBD().IconSelectedColor.VABz(1d);
				}
				return p;
			}

			internal uABq.BrushBase lna(uABq.BrushBase b) {
				if (lmx.vUBR()) {
					return new oABs.ColorBrush(zUBD().OUrP());
				}
				return b;
			}
			
		}


		/// <summary>
		/// All four methods ignore their argument and return the stored brush, so any callback
		/// built from them yields that same brush each time.
		/// </summary>
		sealed class bfn {
			public uABq.BrushBase brush;
			internal uABq.BrushBase lnb(uABq.BrushBase b) {
				return brush;
			}
			
			internal uABq.BrushBase lnc(uABq.BrushBase b) {
				return brush;
			}
			
			internal uABq.BrushBase lnd(uABq.BrushBase b) {
				return brush;
			}
			
			internal uABq.BrushBase lne(uABq.BrushBase b) {
				return brush;
			}
			
		}
	}
}
