using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using TwoWayCollections;

namespace WQ1
{
	/// <summary>
	/// The static-fields menu of the annotation field panel (yq7.sqQ shows it in a popup under its
	/// overflow button): three rows, Text, Ix and Both, that toggle the flags of an
	/// AnnotationFieldFilter one at a time, so any mix of Text and Ix can be selected. Port of
	/// build B's vVu.nV6 with its base dVH.OVU folded in (build A: AnnotationFilterMenus.
	/// AnnotationFieldFilterMenu on FilterMenus.FilterMenuBase). Each row's caption and its
	/// selected caption are build A/B hidden strings that no build C file holds, so they are left
	/// out and the rows are blank.
	/// </summary>
	public class tQ5 : VnM.jni
	{
		private readonly TwoWayDictionary<FilterItem, AnnotationFieldFilter> filterItems;

		/// <summary>
		/// Items wait here until LayoutItems hands them to the panel and sizes the menu to them.
		/// </summary>
		private readonly List<FilterItem> items;

		private readonly rVz.qVm changedHandlers;

		private AnnotationFieldFilter filter;

		public tQ5(AnnotationFieldFilter filter)
			: base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
		{
			VxDz.txDm.oWct5B();
			items = new List<FilterItem>();
			changedHandlers = new rVz.qVm();
			this.filter = filter;
			// The initial checked states come from the filter passed in, so the menu opens
			// matching the current setting.
			var map = new TwoWayDictionary<FilterItem, AnnotationFieldFilter>();
			map[CreateItem(G2e.a2K.Text(filter))] = AnnotationFieldFilter.Text;
			map[CreateItem(G2e.a2K.Ix(filter))] = AnnotationFieldFilter.Ix;
			map[CreateItem(IsBoth(filter))] = AnnotationFieldFilter.Both;
			// The item-to-filter map is assigned only after every item is added, and SSO looks up
			// each key in it.
			filterItems = map;
			LayoutItems();
		}

		/// <summary>The filter as the user left it.</summary>
		public AnnotationFieldFilter iSR()
		{
			return filter;
		}

		/// <summary>Adds a handler told after the user toggles a row.</summary>
		public void hSB(EventHandler handler)
		{
			changedHandlers.Add(handler, true);
		}

		/// <summary>
		/// Sets each row's check from the filter. Both is derived from the filter rather than
		/// stored, and is shown only while Text and Ix agree, meaning both are on or both are off.
		/// </summary>
		public void SSO()
		{
			filterItems.GetKeyFromValue(AnnotationFieldFilter.Text).Selected = filter.HasFlag(AnnotationFieldFilter.Text);
			filterItems.GetKeyFromValue(AnnotationFieldFilter.Ix).Selected = filter.HasFlag(AnnotationFieldFilter.Ix);
			filterItems.GetKeyFromValue(AnnotationFieldFilter.Both).Selected = IsBoth(filter);
			filterItems.GetKeyFromValue(AnnotationFieldFilter.Both).Visible = G2e.a2K.Text(filter) == G2e.a2K.Ix(filter);
		}

		private static bool IsBoth(AnnotationFieldFilter value)
		{
			return value == AnnotationFieldFilter.Both;
		}

		private void OnItemClicked(object sender, C20.a2t e)
		{
			var item = (FilterItem)sender;
			AnnotationFieldFilter value = filterItems[item];
			// XOR toggles the flag of the clicked item, so a second click on the same item turns
			// it off again.
			filter = filter ^ value;
			SSO();
			changedHandlers.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// Every item shares the one click handler, and OnItemClicked tells the items apart by the
		/// sender.
		/// </summary>
		private FilterItem CreateItem(bool selected)
		{
			var item = new FilterItem(string.Empty, selected, norratra.HtN.Current.BvNx(), string.Empty);
			item.osDP(new EventHandler<C20.a2t>(OnItemClicked));
			items.Add(item);
			return item;
		}

		/// <summary>
		/// Width comes from the widest item; Max throws when no item was added.
		/// </summary>
		private void LayoutItems()
		{
			Width = items.Max(item => item.Width);
			AddControlRange(items.ToArray());
			items.Clear();
		}

		/// <summary>
		/// A menu row that shows its caption, or its other caption while selected, with no check
		/// mark (build B: ContextMenuItems.CheckBoxMenuItem of the AltText kind, which this menu
		/// alone uses).
		/// </summary>
		private class FilterItem : Gnl.Unr
		{
			private readonly string content;

			private readonly string altText;

			private bool selected;

			public FilterItem(string content, bool selected, pxAF.gxAJ font, string altText)
			{
				this.content = content;
				this.altText = altText;
				Selected = selected;
				Font = font;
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
			/// Both captions are measured and the larger taken, so the row fits either one; 35
			/// horizontal units leave room before the text, which starts at x 25, and 10 vertical
			/// units give 5 above and 5 below.
			/// </summary>
			private global::Quaratia.SizeD MeasureSize()
			{
				global::Quaratia.SizeD size = GnV.JnP.AsDf(content, Font, 10000d, true).Max(GnV.JnP.AsDf(altText, Font, 10000d, true));
				return size + new global::Quaratia.SizeD(35d, 10d);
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
				// The highlight is drawn first so the text is painted over it.
				if (RsoB())
				{
					graphics.gCy3(norratra.HtN.avcn().HighlightColor.Pm7S(), rxAc.PathData.FromRoundedCorners(ClientRectangle, 0d, null, BoxModel.BorderBox, Position.All));
				}
				string text = Selected ? altText : content;
				graphics.fCxL(text, Font, norratra.HtN.avcn().PrimaryTextColor.Pm7S(), new gxqi.Qxqy(25d, 5d, graphics.XCxp(text, Font, 65000d, true)));
				base.OnPaint(e);
			}
		}
	}
}
