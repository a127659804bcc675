/*
 * Lays out a scrolling grid of items grouped under category headers. Each header is a 30-unit bar,
 * followed by its items in rows as wide as the host. Update rebuilds the header list from the
 * source's groups: it gives each header a run of indexes in one flat item sequence and a Top
 * placed 3 units below the previous header's Bottom. LayoutHeaders then reuses or creates header
 * controls for headers that overlap the viewport, and adds only the items that fall inside the
 * viewport. Shown items are kept in a dictionary keyed by item ID, and that ID is treated as the
 * item's flat index. Source changes, scrolling, host resizing and expand toggles all lead back to
 * Update.
 */
using C20;
using Cvq;
using UxuM = global::Quaratia.SizeD;
using Gnl;
using gxqi;
using Jr9;
using kuY;
using mQ4;
using oGq;
using RuB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using tn0;
using vxqL = global::Geometry.Vector2D;
using YvD;
using zQ6;
using zuJ;

namespace fQj
{
	public partial class rQC : Unr
	{
		/// <summary>
		/// Layout state for one header: its category, its first flat index and item count, its
		/// expanded and selected flags, its Top and the height of its item rows.
		/// </summary>
		[DebuggerDisplay("ItemIndex = {ItemIndex}, ItemCount = {ItemCount}, IsExpanded = {IsExpanded}, Cat = {Category.ShortName}")]
		public class geD
		{
			private Duk category;

			private bool isExpanded;

			private int itemIndex;

			private int itemCount;

			private bool isSelected;

			private double itemsHeight;

			/// <summary>
			/// Only category, count and expanded state are set here; index, Top and items height
			/// stay 0 until Update assigns them.
			/// </summary>
			public geD(Duk a, List<PG7> b, bool c)
			{
				TyD6(a);
				ry7t(b.Count);
				TyDX(c);
			}

			public Duk KyDY()
			{
				return category;
			}

			public void TyD6(Duk a)
			{
				category = a;
			}

			public bool cyDp()
			{
				return isExpanded;
			}

			public void TyDX(bool a)
			{
				isExpanded = a;
			}

			public int tyDj()
			{
				return itemIndex;
			}

			public void CyDL(int a)
			{
				itemIndex = a;
			}

			public int Fy7w()
			{
				return itemCount;
			}

			public void ry7t(int a)
			{
				itemCount = a;
			}

			/// <summary>
			/// Yields indexes from itemIndex up to itemIndex + itemCount - 1, so index 5 with count
			/// 3 yields 5, 6 and 7; a count of 0 yields nothing.
			/// </summary>
			public IEnumerable<int> ny7M()
			{
				for (int i = tyDj(); i < tyDj() + Fy7w(); i++)
				{
					yield return i;
				}
			}

			/// <summary>
			/// Keeps only dictionary entries whose key falls in this header's index range, so only
			/// this header's currently shown items are returned.
			/// </summary>
			public IEnumerable<eQZ> Items(Dictionary<int, eQZ> items)
			{
				IEnumerable<KeyValuePair<int, eQZ>> inRange = Wgh.zgc.bTuF(items, (KeyValuePair<int, eQZ> item) => item.Key >= tyDj() && item.Key < tyDj() + Fy7w());
				return Wgh.zgc.Select(inRange, (KeyValuePair<int, eQZ> item) => item.Value);
			}

			public bool Iy7T()
			{
				return isSelected;
			}

			public void Vy70(bool a)
			{
				isSelected = a;
			}

			public double Top { get; set; }

			public double Hy7W()
			{
				return itemsHeight;
			}

			public void Ky7B(double a)
			{
				itemsHeight = a;
			}

			/// <summary>
			/// A collapsed header takes only the 30-unit bar; an expanded one with items height 148
			/// takes 178.
			/// </summary>
			public double Height => 30.0 + ((!cyDp()) ? 0.0 : Hy7W());

			public double Bottom => Top + Height;

			/// <summary>
			/// Uses strict comparisons, so a header that only touches the rectangle's edge does not
			/// count as overlapping.
			/// </summary>
			public bool UyDn(Qxqy a)
			{
				if (!(Top < a.Bottom))
				{
					return false;
				}
				return Bottom > a.Top;
			}
		}

		private readonly List<geD> headers;
		/// <summary>
		/// Keeps header objects across rebuilds, keyed by category key, so Top and flags survive
		/// and shown items can be shifted by the change in Top.
		/// </summary>
		private readonly Dictionary<Guid, geD> headersByKey;
		/// <summary>
		/// Reused by position in the visible header list, not by category.
		/// </summary>
		private readonly List<lQL> headerControls;
		private yuo source;
		private bool showShortNames;
		private UxuM itemSize;
		/// <summary>
		/// Items currently added as child controls, keyed by ID, which doubles as flat index.
		/// </summary>
		private readonly Dictionary<int, eQZ> shownItems;

		public rQC()
		{
			headers = new List<geD>();
			headersByKey = new Dictionary<Guid, geD>();
			headerControls = new List<lQL>();
			shownItems = new Dictionary<int, eQZ>();
			// Width is recomputed in Update when item size is refreshed; height stays 74.
			itemSize = new UxuM(74.0, 74.0);
		}

		/// <summary>
		/// For example, a host 300 wide fits 300 / 74 ≈ 4.05, which truncates to 4 columns; the
		/// result is never below 1.
		/// </summary>
		private int Columns
		{
			get
			{
				if (Host == null)
				{
					return 1;
				}
				UxuM hostSize = Host.SCGZ();
				return (int)global::Shared.Numerics.NumberExtensions.Max(hostSize.Width / itemSize.Width, 1.0);
			}
		}

		public yuo Sff()
		{
			return source;
		}

		/// <summary>
		/// Detaches from the old source before switching so only the current source raises
		/// OnItemsChanged; headers are not rebuilt here.
		/// </summary>
		public void Mf5(yuo a)
		{
			if (source != null)
			{
				Sff().Ktbd(OnItemsChanged);
			}
			source = a;
			if (source != null)
			{
				Sff().gtb8(OnItemsChanged);
			}
			Update(updateItems: false, updateItemSize: false);
		}

		/// <summary>
		/// Indexes may now refer to different items, so every shown item is removed before the full
		/// rebuild with a new item size.
		/// </summary>
		private void OnItemsChanged(object a, EventArgs b)
		{
			foreach (eQZ item in Wgh.zgc.ITqD(GetShownItems()))
			{
				HideItem(item);
			}
			Update(updateItems: true, updateItemSize: true);
		}

		private void ShowItem(eQZ a)
		{
			shownItems[a.ID] = a;
			AddControl(a, true);
		}

		private void HideItem(eQZ a)
		{
			shownItems.Remove(a.ID);
			cC2p(a);
		}

		private IEnumerable<geD> GetVisibleHeaders()
		{
			Qxqy rect = TsHn?.ss2q() ?? Qxqy.PWyV;
			return Wgh.zgc.bTuF(headers, (geD header) => header.UyDn(rect));
		}

		private IEnumerable<eQZ> GetShownItems()
		{
			return shownItems.Values;
		}

		private void LayoutHeaders()
		{
			List<geD> visibleHeaders = Wgh.zgc.ITqD(GetVisibleHeaders());
			int controlIndex = 0;
			brh<eQZ> placedItems = new brh<eQZ>();
			foreach (geD header in visibleHeaders)
			{
				// Controls beyond the current count are created and subscribed once, then reused
				// on later passes.
				lQL control = (controlIndex < headerControls.Count) ? headerControls[controlIndex] : null;
				if (control == null)
				{
					control = new lQL();
					headerControls.Add(control);
					control.osDP(OnHeaderExpandedChanged);
					AddControl(control, true);
				}
				control.Text = (lfH() ? header.KyDY().Rtbt() : header.KyDY().itCz());
				control.Kfz(lfH());
				control.ToolTip = header.KyDY().ToolTip;
				control.wfA(header.cyDp());
				control.v50(header.KyDY().Key);
				control.y5M(header.Iy7T());
				// The header bar spans the host's full width at the header's Top.
				Qxqy bounds = new Qxqy(0.0, header.Top, Host.SCGZ().Width, 30.0);
				if (bounds != control.Bounds)
				{
					control.Bounds = bounds;
					control.Invalidate(false, false);
				}
				Qxqy viewport = TsHn.ss2q();
				// A collapsed header removes any of its items that are still shown.
				if (!control.zfX())
				{
					foreach (eQZ item in Wgh.zgc.ITqD(header.Items(shownItems)))
					{
						HideItem(item);
					}
				}
				else
				{
					// Counts the items in rows already scrolled above the viewport. With viewport
					// Top 500, header Top 100, row height 74 and 4 columns, that is
					// (500-100-30)/74 = 5 rows, so 20 items are skipped. A header below the
					// viewport top gives a negative value, which is clamped to 0.
					int skipped = global::Shared.Numerics.NumberExtensions.Max((int)((viewport.Top - header.Top - 30.0) / itemSize.Height) * Columns, 0);
					foreach (int index in header.ny7M())
					{
						if (index < header.tyDj() + skipped || index >= Sff().Count)
						{
							continue;
						}
						if (shownItems.ContainsKey(index))
						{
							PlaceItem(shownItems[index]);
							continue;
						}
						eQZ item = Sff().EtbQ(index);
						item.FetchIconImage();
						PlaceItem(item);
						// Later indexes lie further down, so the first new item found outside the
						// viewport ends this header's loop.
						if (!item.Bounds.MChw(viewport))
						{
							break;
						}
						ShowItem(item);
					}
				}
				controlIndex++;

				// Turns the offset inside the header into a row and column. ID 13 under a header
				// starting at 5 with 4 columns gives offset 8: row 2, column 0, and y = Top + 30 +
				// 148.
				void PlaceItem(eQZ item)
				{
					item.Size = itemSize;
					int offset = item.ID - header.tyDj();
					int row = offset / Columns;
					int column = offset % Columns;
					item.Location = new vxqL(column * itemSize.Width, header.Top + 30.0 + row * itemSize.Height);
					placedItems.Add(item);
				}
			}
			// Removes items that were not placed in this pass or that have scrolled out of view.
			foreach (eQZ item in Wgh.zgc.ITqD(GetShownItems()))
			{
				if (!placedItems.Contains(item) || !item.Bounds.MChw(TsHn.ss2q()))
				{
					HideItem(item);
				}
			}
			// Removes surplus header controls from the end so that their count matches the visible
			// headers.
			while (headerControls.Count > visibleHeaders.Count)
			{
				lQL lastControl = Wgh.zgc.Last(headerControls);
				cC2p(lastControl);
				Wgh.zgc.dTqr(headerControls);
			}
			Invalidate(false, false);
		}

		/// <summary>
		/// Finds the header by the control's category key, flips its expanded state and reports the
		/// new state to the source before relaying out.
		/// </summary>
		private void OnHeaderExpandedChanged(object a, a2t b)
		{
			Guid key = ((lQL)a).A5T();
			geD header = Wgh.zgc.First(headers, (geD headerInfo) => headerInfo.KyDY().Key == key);
			header.TyDX(!header.cyDp());
			Sff().ctbG(header.KyDY(), header.cyDp());
			Update(updateItems: true, updateItemSize: false);
		}

		protected override void XC2O(EventArgs a)
		{
			if (TsHn != null)
			{
				TsHn.xs29(OnHostSizeChanged);
				TsHn.Scrolled -= OnScrolled;
			}
			base.XC2O(a);
		}

		/// <summary>
		/// Subscribes to host events, widens to at least the host width and passes this size to the
		/// host.
		/// </summary>
		protected override void BC23(EventArgs a)
		{
			if (TsHn != null)
			{
				TsHn.Is2d(OnHostSizeChanged);
				TsHn.Scrolled += OnScrolled;
				if (Host.SCGZ().Width > Width)
				{
					Width = Host.SCGZ().Width;
				}
				Host.Ms2R(Size);
			}
			base.BC23(a);
		}

		private void OnScrolled(object a, Ave b)
		{
			Update(updateItems: true, updateItemSize: false);
		}

		private void OnChanged(object a, EventArgs b)
		{
			Update(updateItems: true, updateItemSize: false);
		}

		private void Update(bool updateItems = true, bool updateItemSize = false)
		{
			if (Sff() == null)
			{
				return;
			}
			if (updateItemSize)
			{
				// Column count at the base width of 74. The leftover width is spread over the
				// columns: a width of 300 gives 4 columns and 300 % 74 = 4, so each item becomes
				// 75 wide.
				int num = (int)(Host.SCGZ().Width / 74.0);
				int num2 = 0;
				num2 = Math.Max(num2, Sff().Count - 1);
				int num3 = ((num == 0) ? 0 : ((int)(Host.SCGZ().Width % 74.0 / (double)num)));
				int num4 = num3;
				// When there are more columns than the item count minus one, the widening is
				// computed from that count instead and capped at 26.
				if (num > num2)
				{
					num4 = (int)Math.Min(Host.SCGZ().Width / (double)num2 - 74.0, 26.0);
				}
				itemSize = new UxuM(74 + num4, itemSize.Height);
			}
			if (updateItems)
			{
				// Headers are rebuilt in source order, and cached objects are reused through
				// headersByKey.
				headers.Clear();
				foreach (KuF item in Sff().btb1())
				{
					Duk document = item.Ptbq();
					geD geD2 = Wgh.zgc.jT4N(headersByKey, document.Key, null);
					if (geD2 != null)
					{
						geD2.ry7t(item.KtbR().Count);
						geD2.TyDX(Sff().ttbE(document));
						geD2.TyD6(document);
					}
					else
					{
						Dictionary<Guid, geD> dictionary = headersByKey;
						Guid key = document.Key;
						geD geD3 = new geD(item.Ptbq(), item.KtbR(), Sff().ttbE(document));
						geD2 = geD3;
						dictionary[key] = geD3;
					}
					geD2.Vy70(Sff().RtbI(document));
					headers.Add(geD2);
					geD previous = (headers.Count != 1) ? headers[Wgh.zgc.GT4L(headers) - 1] : null;
					// The first header starts at index 0; each later one starts right after the
					// previous header's range.
					geD2.CyDL((previous?.tyDj() + previous?.Fy7w()).GetValueOrDefault());
					// Rounds rows up, so 9 items in 4 columns need 3 rows, which is 222 units at
					// height 74.
					int num5 = (int)Math.Ceiling((double)geD2.Fy7w() / (double)Columns);
					geD2.Ky7B((double)num5 * itemSize.Height);
					int top = (previous == null) ? 0 : ((int)previous.Bottom + 3);
					// When Top moves, the shown items move by the same amount so that they stay
					// under their header before LayoutHeaders places them again.
					if (!global::Shared.Numerics.NumberExtensions.IsNear(geD2.Top, top, 1E-05))
					{
						double num7 = top - geD2.Top;
						geD2.Top = top;
						foreach (eQZ item2 in geD2.Items(shownItems))
						{
							item2.Y += num7;
						}
					}
				}
				LayoutHeaders();
			}
			// Total height is the sum of header heights plus a 3-unit gap between each pair of
			// neighbours.
			double num8 = Wgh.zgc.OT4v(headers, 0.0, (double total, geD header) => total + header.Height) + (double)((headers.Count - 1) * 3);
			Size = new UxuM((double)Columns * itemSize.Width, num8);
			if (Host != null)
			{
				Vnt host = Host;
				// The size is grown to at least the host size, and the result is given to the
				// host.
				UxuM size = Size.Max(Host.SCGZ());
				Size = size;
				host.Ms2R(size);
			}
		}

		/// <summary>
		/// Resizes the header controls to the new host width, then rebuilds with a new item size.
		/// </summary>
		private void OnHostSizeChanged(object a, EventArgs b)
		{
			UxuM hostSize = Host.SCGZ();
			double width = hostSize.Width;
			foreach (lQL current in headerControls)
			{
				if (!global::Shared.Numerics.NumberExtensions.IsNear(current.Width, width, 1E-05))
				{
					current.Width = width;
					current.Invalidate(false, false);
				}
			}
			Update(updateItems: true, updateItemSize: true);
		}

		public void zfd()
		{
			if (Sff().Count > 0 && Wgh.zgc.PTqx(shownItems))
			{
				Host.rsFz(vxqL.Zero);
			}
		}

		/// <summary>
		/// Up and Down scroll the host by one item row height; only Down calls RvPa(true) on the
		/// stroke.
		/// </summary>
		protected internal override void OnKeyStroke(gv7 a)
		{
			if (Sff() != null)
			{
				Quaratia.Constants.AxKeys axKeys = a.ivPu();
				if (axKeys == Quaratia.Constants.AxKeys.Up)
				{
					Host.rsFz(Host.GCG9() - new vxqL(0.0, itemSize.Height));
				}
				else if (axKeys == Quaratia.Constants.AxKeys.Down)
				{
					Host.rsFz(Host.GCG9() + new vxqL(0.0, itemSize.Height));
					a.RvPa(true);
				}
			}
			base.OnKeyStroke(a);
		}

		/// <summary>
		/// Takes focus before the base handling runs.
		/// </summary>
		protected override void UCMD(a2t a)
		{
			Focus();
			base.UCMD(a);
		}

		protected override bool RedrawOnFocusChange
		{
			get { return false; }
		}
	}
}
