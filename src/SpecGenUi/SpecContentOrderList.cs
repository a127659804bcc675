/*
 * Shows a reorderable list with one item for each content entry of a page. Setting Page loads the
 * page's (content type, object) pairs into contents and builds one labelled item per pair. Both
 * move overrides shift the displayed items and the matching contents entries together. They rely
 * on contents index i matching item i.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.SpecGen;

namespace SpecGenUi {
	public class SpecContentOrderList : yU6B.OU6i {
		private List<ValueTypes.ValuePair<ContentType, object>> contents;

		private Wybt.zybw page;

		public Wybt.zybw Page {
			get {
				return page;
			}
			set {
				// The field is assigned before LoadContents so that AddContentItems can read Page
				// when labelling Screenshot, MasterList and MasterUsage entries.
				page = value;
				LoadContents(page.IybJ());
			}
		}

		/// <summary>
		/// Clears every item and then rebuilds from newContents. A null list leaves contents empty
		/// and adds no items. The DU5J calls bracket the whole rebuild.
		/// </summary>
		private void LoadContents(List<ValueTypes.ValuePair<ContentType, object>> newContents) {
			DU5J.cOFv(true);
			// Items is copied with ToList so that removing items does not change the sequence
			// being iterated.
			foreach (XOFN.YOFg current in Items.ToList()) {
				RemoveItem(current);
			}
			if (newContents != null) {
				contents = newContents;
				AddContentItems();
			} else {
				contents = new List<ValueTypes.ValuePair<ContentType, object>>();
			}
			DU5J.rOFn();
		}

		private void AddContentItems() {
			using (List<ValueTypes.ValuePair<ContentType, object>>.Enumerator enumerator = contents.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					ValueTypes.ValuePair<ContentType, object> current = enumerator.Current;
					// Items are added in the order of contents. A ContentType with no case here
					// adds no item.
					switch (current.First) {
					case ContentType.ColumnBreak:
						HU6J(new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32080)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true));
						break;
					case ContentType.PageNote:
						// For PageNote and WidgetTable entries, Second is cast to the matching
						// type and its name or header starts the label. The other cases ignore
						// Second.
						aAHd.DAHt note = (aAHd.DAHt)current.Second;
						HU6J(new nUd5.yUdP(note.Name + lLQ0.ELQe.ULf1(3272) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31876)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true));
						break;
					case ContentType.PageInteractions:
						HU6J(new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31902)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true));
						break;
					case ContentType.Screenshot:
						HU6J(new nUd5.yUdP(Page.AyBZ() + lLQ0.ELQe.ULf1(3272) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31982)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true));
						break;
					case ContentType.WidgetTable:
						YyTz.tyTp table = (YyTz.tyTp)current.Second;
						HU6J(new nUd5.yUdP(table.Header + lLQ0.ELQe.ULf1(3272) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32010)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true));
						break;
					case ContentType.MasterList:
						HU6J(new nUd5.yUdP(Page.Syiu() + lLQ0.ELQe.ULf1(3272) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32042)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true));
						break;
					case ContentType.MasterUsage:
						HU6J(new nUd5.yUdP(Page.KyY2() + lLQ0.ELQe.ULf1(3272) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31944)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Moves one selected item by offset. It returns without change when nothing is selected or
		/// the target falls outside the range set by DU5J.SOFl(). For example, selected 2 and
		/// offset -1 moves the item and its entry to 1.
		/// </summary>
		protected override void MoveSelectedItem(int offset) {
			int selectedIndex = KUP9();
			if (selectedIndex < 0) {
				return;
			}
			int newIndex = selectedIndex + offset;
			if (newIndex <= -1) {
				return;
			}
			if (newIndex >= DU5J.SOFl()) {
				return;
			}
			XOFN.YOFg item = FUPi();
			// The entry is read before either list is changed, while selectedIndex still points at
			// it.
			ValueTypes.ValuePair<ContentType, object> entry = contents[selectedIndex];
			RemoveItem(item);
			InsertItem(newIndex, item);
			EUPH(newIndex);
			contents.RemoveAt(selectedIndex);
			contents.Insert(newIndex, entry);
		}

		protected override void MoveSelectedItemsTo(int targetIndex) {
			if (eVaz.mVap.IsEmpty(DU5J)) {
				return;
			}
			using (VOFf(true)) {
				List<int> selected = DU5J.GURX.ToList<int>();
				selected.Reverse();
				// Subtracts the selected indices before targetIndex, since removing them shifts
				// the target down. For example, selected {1,3} with target 5 gives 3.
				int insertIndex = targetIndex - selected.Count((int index) => index < targetIndex);
				List<XOFN.YOFg> items = (from i in selected
				select DU5J.zUDh(i)).ToList<XOFN.YOFg>();
				List<ValueTypes.ValuePair<ContentType, object>> entries = (from i in selected
				select contents[i]).ToList<ValueTypes.ValuePair<ContentType, object>>();
				using (List<XOFN.YOFg>.Enumerator enumerator = items.GetEnumerator()) {
					while (enumerator.MoveNext()) {
						XOFN.YOFg current = enumerator.Current;
						RemoveItem(current);
					}
				}
				using (List<ValueTypes.ValuePair<ContentType, object>>.Enumerator enumerator2 = entries.GetEnumerator()) {
					while (enumerator2.MoveNext()) {
						ValueTypes.ValuePair<ContentType, object> current2 = enumerator2.Current;
						// Entries are removed by value, not by index.
						contents.Remove(current2);
					}
				}
				using (List<XOFN.YOFg>.Enumerator enumerator3 = items.GetEnumerator()) {
					while (enumerator3.MoveNext()) {
						XOFN.YOFg current3 = enumerator3.Current;
						// Each item is inserted at the same index, in reverse order. If GURX lists
						// indices in ascending order, this restores their original relative order.
						InsertItem(insertIndex, current3);
					}
				}
				using (List<ValueTypes.ValuePair<ContentType, object>>.Enumerator enumerator4 = entries.GetEnumerator()) {
					while (enumerator4.MoveNext()) {
						ValueTypes.ValuePair<ContentType, object> current4 = enumerator4.Current;
						contents.Insert(insertIndex, current4);
					}
				}
				// The range starts at insertIndex and spans QUPj().Count items.
				DUPN(insertIndex, insertIndex + QUPj().Count - 1);
				AUPg(EventArgs.Empty);
			}
		}
	}
}
