/*
 * Keeps a row list, a scale, a size and a position for a drawn element, and answers range queries
 * over its zones. Each row change and each scale change calls Invalidate so the element is
 * redrawn. Zone queries filter the sequence from mCS0 to visible zones whose value lies in the
 * range. Subclasses draw zone labels with LCSg, draw tick positions produced by NykC, and frame
 * hy3t with Gyk7. A right click opens the client context menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace hKA
{
	public class pKH : Gnl.Unr
	{
		/// <summary>
		/// A row entry; Equals and GetHashCode use only num and height, so two rows that differ
		/// only in annotation count as equal.
		/// </summary>
		protected class YWz
		{

			private readonly int num;

			private readonly double height;

			private readonly string annotation;

			[SpecialName]
			public int nyj2()
			{
				return num;
			}

			public double Height => height;

			[SpecialName]
			public string tyje()
			{
				return annotation;
			}

			public YWz(int num, double height, string ann = "")
			{
				this.num = num;
				this.height = height;
				annotation = ann;
			}

			public override bool Equals(object other)
			{
				YWz yWz = other as YWz;
				if (yWz == null)
				{
					return false;
				}
				if (yWz.Height != Height)
				{
					return false;
				}
				return yWz.nyj2() == nyj2();
			}

			public override int GetHashCode()
			{
				return nyj2().GetHashCode() ^ Height.GetHashCode();
			}
		}

		/// <summary>
		/// Shared by every instance and set once in the static constructor; LCSg measures and draws
		/// labels with it.
		/// </summary>
		public static readonly pxAF.gxAJ my3w;

		/// <summary>
		/// Gyk7 draws this rectangle, and skips it while aWyE() holds.
		/// </summary>
		protected gxqi.Qxqy hy3t = gxqi.Qxqy.rWyH;

		private PM6.RMZ editor;

		private double scale;

		private global::Quaratia.SizeD size;

		private global::Geometry.Vector2D position;

		/// <summary>
		/// mCS0 returns this unless a subclass overrides it; the constructor assigns an empty list.
		/// </summary>
		private readonly IEnumerable<pM1.mM5.UWK> zones;

		private pM1.mM5 zoneModel;

		private readonly List<YWz> rows;

		[SpecialName]
		public global::Strokes.StrokePen Dyko()
		{
			return new global::Strokes.StrokePen(norratra.HtN.avcn().PCer(), 1.0);
		}

		[SpecialName]
		protected bool Vykd()
		{
			return Editor.GetOpenContainerWidget() is Quaratia.DocumentModel.Objects.DynamicPanel;
		}

		[SpecialName]
		protected bool MykH()
		{
			return Editor.GetOpenContainerWidget() is Quaratia.DocumentModel.Objects.Repeater;
		}

		public PM6.RMZ Editor
		{
			get
			{
				return editor;
			}
			set
			{
				editor = value;
			}
		}

		private Ppf.opO Client => Editor.Client;

		[SpecialName]
		protected global::Quaratia.SizeD Qyk5()
		{
			return size;
		}

		[SpecialName]
		private void SetSize(global::Quaratia.SizeD value)
		{
			size = value;
		}

		[SpecialName]
		protected global::Geometry.Vector2D rykN()
		{
			return position;
		}

		[SpecialName]
		private void SetPosition(global::Geometry.Vector2D value)
		{
			position = value;
		}

		[SpecialName]
		protected virtual IEnumerable<pM1.mM5.UWK> mCS0()
		{
			return zones;
		}

		[SpecialName]
		public pM1.mM5 XykU()
		{
			return zoneModel;
		}

		[SpecialName]
		public void yykY(pM1.mM5 value)
		{
			zoneModel = value;
		}

		/// <summary>
		/// Visible zones in range, ordered by X of the zone's point, then by GetOrder to break ties.
		/// </summary>
		protected IEnumerable<pM1.mM5.UWK> LykI(double minValue, double maxValue)
		{
			return from zone in mCS0()
				where zone.Visible && global::Shared.Numerics.NumberExtensions.IsBetween(zone.qyYB(), minValue, maxValue, true)
				orderby zone.GetBounds().pWTJ().X, zone.GetOrder()
				select zone;
		}

		/// <summary>
		/// Same filter as LykI, but ordered by the Y of the zone's point with the largest first,
		/// then by GetOrder; both queries are deferred and run again on each enumeration.
		/// </summary>
		protected IEnumerable<pM1.mM5.UWK> jykl(double minValue, double maxValue)
		{
			return from zone in mCS0()
				where zone.Visible && global::Shared.Numerics.NumberExtensions.IsBetween(zone.qyYB(), minValue, maxValue, true)
				orderby zone.GetBounds().pWTJ().Y descending, zone.GetOrder()
				select zone;
		}

		[SpecialName]
		public pM1.mM5.UWK Pykr()
		{
			return XykU().Ty0n;
		}

		/// <summary>
		/// The row list is created before InitializeDefaults, because rykA inside it calls Invalidate,
		/// which may already read state.
		/// </summary>
		protected pKH()
		{
			rows = new List<YWz>();
			InitializeDefaults();
			bs7o(true);
			zones = new List<pM1.mM5.UWK>();
		}

		private void InitializeDefaults()
		{
			Ws7G(true);
			rykA(1.0);
			// Starts with a width of 0.02 and a height of 0.
			SetSize(new global::Quaratia.SizeD(0.02, 0.0));
		}

		protected virtual void LCSg(Ix7j.jx7C g1, pM1.mM5.UWK zone)
		{
			string text = global::MelsaVan.StringExtensions.ToCultureString(zone.Value);
			global::Quaratia.SizeD uxuM = g1.XCxp(text, my3w, 65000.0, true);
			// The label box sits 4 right and 1 down, and is 4 wider than the measured text.
			gxqi.Qxqy a = new gxqi.Qxqy(4.0, 1.0, uxuM.Width + 4.0, uxuM.Height);
			// The text colour is the zone colour combined with the theme colour by imoM, using
			// 0.5.
			nxAg.NxAU n = zone.Color.imoM(norratra.HtN.avcn().PCer(), 0.5);
			g1.fCxL(text, my3w, n.Pm7S(), a);
		}

		protected static IEnumerable<double> NykC(double start, double end, double spacing)
		{
			// The first value is the multiple of spacing at or below start: start 7, spacing 5
			// gives 5; start -7 truncates to -5, which is above start, so it becomes -10. With end
			// 20 the values are 5, 10, 15, 20, 25, one step past end. With zero spacing i never
			// advances, so the sequence never ends once the loop is entered.
			double i = spacing * (int)(start / spacing);
			if (i > start)
			{
				i -= spacing;
			}
			while (i <= end + spacing)
			{
				yield return i;
				i += spacing;
			}
		}

		public virtual void qCSW(global::Geometry.Vector2D pos)
		{
			// Rounds to whole numbers, with midpoints away from zero: (2.5, -2.5) becomes (3, -3).
			SetPosition(pos.Round(0, MidpointRounding.AwayFromZero));
		}

		[SpecialName]
		public double EykX()
		{
			return scale;
		}

		/// <summary>
		/// Changing the scale calls Invalidate so the element is refreshed.
		/// </summary>
		[SpecialName]
		public void rykA(double value)
		{
			scale = value;
			Invalidate(false, false);
		}

		[SpecialName]
		protected List<YWz> NykL()
		{
			return rows;
		}

		public void Xykb(int num, double height)
		{
			// Rows are appended without any check for an equal row.
			NykL().Add(new YWz(num, height));
			Invalidate(false, false);
		}

		public void bykD(int num, double height, string ann)
		{
			NykL().Add(new YWz(num, height, ann));
			Invalidate(false, false);
		}

		public override void qC2J(QvZ.Sv4 e)
		{
			if (e.HvP5() == Quaratia.Platform.AxMouseButtons.Right)
			{
				// The menu opens at the screen point of the click; the base handler runs for every
				// button.
				global::Geometry.Vector2D n = PointToScreen(e.Location);
				Client.ShowContextMenu(Client.DCA6().UW5N(), n);
			}
			base.qC2J(e);
		}

		protected void Gyk7(Ix7j.jx7C g1)
		{
			if (hy3t.aWyE())
			{
				return;
			}
			// An open DynamicPanel picks evEr, an open Repeater picks ACeQ, and anything else
			// picks tvIJ; Editor must be set first.
			nxAg.NxAU pen = ((!Vykd()) ? ((!MykH()) ? norratra.HtN.avcn().tvIJ() : norratra.HtN.avcn().ACeQ()) : norratra.HtN.avcn().evEr());
			g1.tCym(pen.Pm7S(), hy3t);
		}

		static pKH()
		{
			my3w = AppRuntime.AppHost.Assets.ovNQ();
		}
	}
}
