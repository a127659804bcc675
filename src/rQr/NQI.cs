using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using TwoWayCollections;

namespace rQr
{
	/// <summary>
	/// The team package filter menu of the page tree (m7c.z7B shows it in a popup): five radio
	/// rows, All, available for check out, checked out by me, checked out by others and
	/// conflicted; exactly one is selected, the one mapped to Team. Port of build A's
	/// TeamFilterMenus.TeamPackageFilterMenu with its base FilterMenus.FilterMenuBase folded in
	/// (build B: oVG.nVq on dVH.OVU). The five captions are hidden strings whose build C ids
	/// are not known, so they are left out: the All row shows only the caller's suffix and the
	/// other rows are blank.
	/// </summary>
	public class NQI : VnM.jni
	{
		private readonly TwoWayDictionary<FilterItem, TeamPackageFilter> teamItems;

		/// <summary>
		/// Items wait here until LayoutItems hands them to the panel and sizes the menu to them.
		/// </summary>
		private readonly List<FilterItem> items;

		private readonly rVz.qVm changedHandlers;

		public TeamPackageFilter Team { get; private set; }

		public NQI(TeamPackageFilter team, string restoreText)
			: base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
		{
			VxDz.txDm.oWct5B();
			items = new List<FilterItem>();
			changedHandlers = new rVz.qVm();
			Team = team;
			teamItems = new TwoWayDictionary<FilterItem, TeamPackageFilter>()
			{
				[CreateItem(restoreText, Team == TeamPackageFilter.All)] = TeamPackageFilter.All,
				[CreateItem(string.Empty, Team == TeamPackageFilter.AvaibleForCheckOut)] = TeamPackageFilter.AvaibleForCheckOut,
				[CreateItem(string.Empty, Team == TeamPackageFilter.CheckedOutByMe)] = TeamPackageFilter.CheckedOutByMe,
				[CreateItem(string.Empty, Team == TeamPackageFilter.ExternalCheckedOut)] = TeamPackageFilter.ExternalCheckedOut,
				[CreateItem(string.Empty, Team == TeamPackageFilter.Conflicted)] = TeamPackageFilter.Conflicted
			};
			LayoutItems();
		}

		/// <summary>Adds a handler told after the user picks another filter.</summary>
		public void hSB(EventHandler handler)
		{
			changedHandlers.Add(handler, true);
		}

		private void OnItemClicked(object sender, C20.a2t e)
		{
			var item = (FilterItem)sender;
			var value = teamItems[item];
			// A click on the current choice returns early, so listeners hear only real changes.
			if (value == Team)
			{
				return;
			}
			// The old item is cleared before the new one is set, and Team updates before the event
			// so listeners read the new value.
			teamItems.GetKeyFromValue(Team).Selected = false;
			item.Selected = true;
			Team = value;
			changedHandlers.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// Every item shares the one click handler, and OnItemClicked tells the items apart by the
		/// sender.
		/// </summary>
		private FilterItem CreateItem(string text, bool selected)
		{
			var item = new FilterItem(text, selected, norratra.HtN.Current.BvNx());
			item.osDP(new EventHandler<C20.a2t>(OnItemClicked));
			items.Add(item);
			return item;
		}

		/// <summary>
		/// Width comes from the widest item, so widths 80, 120 and 95 give 120.
		/// </summary>
		private void LayoutItems()
		{
			Width = items.Max(item => item.Width);
			AddControlRange(items.ToArray());
			items.Clear();
		}

		/// <summary>
		/// A menu row that draws a radio dot when selected (build A: V6f.FilterMenuItem, of which
		/// this menu uses only the radio kind).
		/// </summary>
		private class FilterItem : Gnl.Unr
		{
			private readonly string text;

			private bool selected;

			public FilterItem(string text, bool selected, pxAF.gxAJ font)
			{
				this.text = text;
				Selected = selected;
				Font = font;
				// Sized once at construction. Later Font changes do not resize the row.
				Size = MeasureSize();
			}

			public bool Selected
			{
				get
				{
					return selected;
				}
				set
				{
					// Setting the same value does nothing, so no repaint happens.
					if (selected == value)
					{
						return;
					}
					selected = value;
					Invalidate(false, false);
				}
			}

			/// <summary>
			/// The text measured up to 10000 units, plus 35 horizontal units for the 25-unit text
			/// offset and the margin, and 10 vertical units for 5 above and 5 below.
			/// </summary>
			private global::Quaratia.SizeD MeasureSize()
			{
				return GnV.JnP.AsDf(text, Font, 10000d, true) + new global::Quaratia.SizeD(35d, 10d);
			}

			/// <summary>The hover state changed: the highlight is redrawn.</summary>
			protected override void mC2Q(EventArgs e)
			{
				Invalidate(false, false);
				base.mC2Q(e);
			}

			public override void OnPaint(rvy.pvb e)
			{
				Ix7j.jx7C graphics = e.uvkq();
				if (RsoB())
				{
					graphics.gCy3(norratra.HtN.avcn().HighlightColor.Pm7S(), rxAc.PathData.FromRoundedCorners(ClientRectangle, 0d, null, BoxModel.BorderBox, Position.All));
				}
				if (Selected)
				{
					gxqi.Qxqy bounds = ClientRectangle;
					// A 5x5 dot is centred in a 15-unit-wide gutter starting at (8,5), inset by 5
					// from the top and bottom of the row.
					gxqi.Qxqy dotBounds = exQj.dxQC.Center(new gxqi.Qxqy(0d, 0d, 5d, 5d), new gxqi.Qxqy(8d, 5d, 15d, bounds.Height - 10d));
					graphics.uCyb(norratra.HtN.avcn().IconSelectedColor.Pm7S(), dotBounds.MWMV(0));
				}
				// Text starts at x 25, clear of the icon gutter. The drawn text is measured up to
				// 65000 units wide.
				graphics.fCxL(text, Font, norratra.HtN.avcn().PrimaryTextColor.Pm7S(), new gxqi.Qxqy(25d, 5d, graphics.XCxp(text, Font, 65000d, true)));
				base.OnPaint(e);
			}
		}
	}
}
