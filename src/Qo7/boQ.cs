/*
 * Holds the settings for generating a report and keeps an ordered list of content entries, each
 * pairing a content type with an optional payload. Reading that list through Y0En first reconciles
 * it with the include flags, the selected page note fields and the widget tables. Missing entries
 * are inserted in a fixed type order next to entries that already exist, and entries for disabled
 * or vanished items are dropped. Saved field selections are resolved against the current
 * annotation field sets by id, falling back to names saved by V0EE or restored by C0EI.
 * OnLoadComplete runs P0ED, then I0E7, then RestorePageNotePositions, before the base handler.
 */
using gzw;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Qo7 {

	/// <summary>
	/// Serializable settings object built on pxsC.gxsT. Both constructors pass their arguments
	/// straight to the base class before setting defaults.
	/// </summary>
	[System.Serializable()]
	public class boQ : pxsC.gxsT {
		/// <summary>
		/// Off by default, so UpdateContentItems adds no ColumnBreak entry until J0EA(true) is
		/// called. When it is off, any existing ColumnBreak entry is marked for removal.
		/// </summary>
		private bool includeColumnBreak = default(bool);

		/// <summary>
		/// Both constructors set this to 0.5. It is read and written only through y0EL and X0Ez.
		/// </summary>
		private double screenshotScale = default(double);

		private bool option1 = default(bool);

		private bool option2 = default(bool);

		private bool option3 = default(bool);

		private bool option4 = default(bool);

		private bool option5 = default(bool);

		private string text1 = default(string);

		private bool option6 = default(bool);

		private string text2 = default(string);

		private bool option7 = default(bool);

		private System.Collections.Generic.List<System.Guid> idList1 = default(System.Collections.Generic.List<System.Guid>);

		private bool option8 = default(bool);

		private bool option9 = default(bool);

		private bool option10 = default(bool);

		private string text3 = default(string);

		private bool option11 = default(bool);

		private string text4 = default(string);

		private bool option12 = default(bool);

		private bool option13 = default(bool);

		private System.Collections.Generic.List<System.Guid> idList2 = default(System.Collections.Generic.List<System.Guid>);

		private bool option14 = default(bool);

		private bool option15 = default(bool);

		private bool option16 = default(bool);

		private bool option17 = default(bool);

		/// <summary>
		/// Both constructors force this to true through EnableAllAdaptiveViews, after all other
		/// defaults are set.
		/// </summary>
		private bool generateAllAdaptiveViews = default(bool);

		/// <summary>
		/// Gates PageNote entries. When it is true, each selected page note field gets an entry.
		/// When it is false, no new ones are inserted and existing ones are marked for removal.
		/// </summary>
		private bool includePageNotes = default(bool);

		/// <summary>
		/// Page note field selections, in column order. G0ls re-syncs this list with the current
		/// field set before returning it. P0ED appends saved selections to it, and
		/// FindPageNoteField searches it without syncing first.
		/// </summary>
		private System.Collections.Generic.List<Bxsc.sxsB> pageNoteFields = default(System.Collections.Generic.List<Bxsc.sxsB>);

		private bool option18 = default(bool);

		/// <summary>
		/// Gates the single PageInteractions entry. The removal pass reads this flag through V0lk.
		/// </summary>
		private bool includePageInteractions = default(bool);

		private string text5 = default(string);

		private bool option19 = default(bool);

		private bool option20 = default(bool);

		private bool option21 = default(bool);

		/// <summary>
		/// Gates the single Screenshot entry. The removal pass reads it through d0lE. A Screenshot
		/// entry also decides where a ColumnBreak is inserted.
		/// </summary>
		private bool includeScreenshot = default(bool);

		private string text6 = default(string);

		private bool option22 = default(bool);

		private bool option23 = default(bool);

		private bool option24 = default(bool);

		private bool option25 = default(bool);

		private bool option26 = default(bool);

		private double factor1 = default(double);

		private double factor2 = default(double);

		private bool option27 = default(bool);

		private bool option28 = default(bool);

		private bool option29 = default(bool);

		private bool option30 = default(bool);

		private bool option31 = default(bool);

		/// <summary>
		/// Gates WidgetTable entries. When it is false, the removal pass marks every WidgetTable
		/// entry, even for tables that are still in widgetTables.
		/// </summary>
		private bool includeWidgetTables = default(bool);

		/// <summary>
		/// Report tables whose payload objects appear in WidgetTable entries. Apart from the
		/// constructors' empty list, it is replaced only through j0Zy, which renumbers every table.
		/// </summary>
		private System.Collections.Generic.List<Kos.mYz> widgetTables = default(System.Collections.Generic.List<Kos.mYz>);

		/// <summary>
		/// Copied onto every table by I0E7, together with tableOption2, but only when
		/// applyTableOptions is true.
		/// </summary>
		private bool tableOption1 = default(bool);

		private bool tableOption2 = default(bool);

		private string objectIdFieldHeading = default(string);

		private string text7 = default(string);

		private string text8 = default(string);

		private string text9 = default(string);

		private string text10 = default(string);

		private string text11 = default(string);

		private string text12 = default(string);

		private string text13 = default(string);

		private bool option32 = default(bool);

		/// <summary>
		/// Off by default. It gates the single MasterList entry in both passes of
		/// UpdateContentItems.
		/// </summary>
		private bool includeMasterList = default(bool);

		private string text14 = default(string);

		private bool option33 = default(bool);

		private string text15 = default(string);

		private string text16 = default(string);

		private string text17 = default(string);

		private bool option34 = default(bool);

		/// <summary>
		/// Header prefix for the extra table that I0E7 can append. A resource string and
		/// extraTableHeaderEnd are joined after it.
		/// </summary>
		private string extraTableHeaderStart = default(string);

		private bool option35 = default(bool);

		private string extraTableHeaderEnd = default(string);

		private bool option36 = default(bool);

		private bool option37 = default(bool);

		private bool option38 = default(bool);

		private bool option39 = default(bool);

		/// <summary>
		/// Off by default. It gates the single MasterUsage entry, which the removal pass reads
		/// through w0lT.
		/// </summary>
		private bool includeMasterUsage = default(bool);

		private string text18 = default(string);

		private string text19 = default(string);

		private string text20 = default(string);

		private bool option40 = default(bool);

		private bool option41 = default(bool);

		private bool option42 = default(bool);

		/// <summary>
		/// Ordered report content. The payload is null for single-entry types, the field key from
		/// jmmE() for PageNote entries, and the table object for WidgetTable entries. Y0En returns
		/// this list itself, not a copy.
		/// </summary>
		private System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>> contentItems;

		/// <summary>
		/// When true, I0E7 pushes tableOption1 and tableOption2 onto every widget table.
		/// </summary>
		private bool applyTableOptions = default(bool);

		/// <summary>
		/// With option34 or option35 also set, this makes I0E7 append one extra widget table.
		/// </summary>
		private bool addExtraWidgetTable = default(bool);

		/// <summary>
		/// Maps a contentItems index to a page note field id string. RestorePageNotePositions uses
		/// it to re-point or drop the entry at that index.
		/// </summary>
		private readonly Wintellect.PowerCollections.OrderedDictionary<int, string> pageNotePositions;

		/// <summary>
		/// Widget field id to name, filled by V0EE or C0EI. I0E7 and LoadSelectedProperties fall
		/// back to these names when an id no longer resolves.
		/// </summary>
		private System.Collections.SortedList widgetFieldNames;

		/// <summary>
		/// Page note field id to name, filled by V0EE or C0EI. FindPageNoteField and P0ED fall back
		/// to these names when an id no longer resolves.
		/// </summary>
		private System.Collections.SortedList pageNoteFieldNames;

		/// <summary>
		/// Saved page note field configuration that P0ED feeds to LoadSelectedProperties. Each item
		/// is read as a CmB.kmo.
		/// </summary>
		private yz5.Azg pageNoteFieldConfig;

		[System.Runtime.CompilerServices.SpecialName()]
		public bool X0Eo() {
			return this.option3;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void B0E8(bool a) {
			this.option3 = a;
		}
		
		public bool GenerateAllAdaptiveViews {
			get {
				return this.generateAllAdaptiveViews;
			}
			set {
				this.generateAllAdaptiveViews = value;
			}
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool t0EF() {
			return this.option29;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void h0EV(bool a) {
			this.option29 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool u0Ef() {
			return this.option30;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void U0E5(bool a) {
			this.option30 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool o0Ec() {
			return this.option31;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void e0EN(bool a) {
			this.option31 = a;
		}
		
		/// <param name="a"></param>
		public boQ(gzw.qzn a) : 
				base(a) {
			// Sets the new-object defaults. Most include flags and options are turned on, while
			// column break, master list and master usage stay false. Text defaults come from
			// resource lookups, and each list starts empty.
			VxDz.txDm.oWct5B();
			this.screenshotScale = 0.5;
			this.option4 = true;
			this.option5 = true;
			this.text1 = hVv.VV2.DT1g(wxDc.FxDB.bJku(37910));
			this.option6 = true;
			this.text2 = hVv.VV2.DT1g(wxDc.FxDB.bJku(305952));
			this.option7 = true;
			this.idList1 = new System.Collections.Generic.List<System.Guid>(0);
			this.option8 = true;
			this.option9 = true;
			this.option10 = true;
			this.text3 = hVv.VV2.DT1g(wxDc.FxDB.bJku(33984));
			this.option11 = true;
			this.text4 = hVv.VV2.DT1g(wxDc.FxDB.bJku(151540));
			this.option12 = true;
			this.option13 = true;
			this.idList2 = new System.Collections.Generic.List<System.Guid>(0);
			this.option16 = true;
			this.option17 = true;
			this.includePageNotes = true;
			this.pageNoteFields = new System.Collections.Generic.List<Bxsc.sxsB>(0);
			this.includePageInteractions = true;
			this.text5 = hVv.VV2.DT1g(wxDc.FxDB.bJku(152488));
			this.includeScreenshot = true;
			this.text6 = hVv.VV2.DT1g(wxDc.FxDB.bJku(305974));
			this.option22 = true;
			this.option25 = true;
			this.option26 = true;
			this.factor1 = 0.80000000000000004;
			this.factor2 = 1;
			this.option27 = true;
			this.option28 = true;
			this.includeWidgetTables = true;
			this.widgetTables = new System.Collections.Generic.List<Kos.mYz>(0);
			this.tableOption1 = true;
			this.objectIdFieldHeading = hVv.VV2.DT1g(wxDc.FxDB.bJku(156032));
			this.text7 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306006));
			this.text8 = hVv.VV2.DT1g(wxDc.FxDB.bJku(74476));
			this.text9 = hVv.VV2.DT1g(wxDc.FxDB.bJku(36578));
			this.text10 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306032));
			this.text11 = hVv.VV2.DT1g(wxDc.FxDB.bJku(80194));
			this.text12 = hVv.VV2.DT1g(wxDc.FxDB.bJku(109856));
			this.text13 = hVv.VV2.DT1g(wxDc.FxDB.bJku(109884));
			this.option32 = true;
			this.text14 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306050));
			this.text15 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306084));
			this.text16 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306106));
			this.text17 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306136));
			this.extraTableHeaderStart = hVv.VV2.DT1g(wxDc.FxDB.bJku(85500));
			this.extraTableHeaderEnd = hVv.VV2.DT1g(wxDc.FxDB.bJku(85542));
			this.option36 = true;
			this.option39 = true;
			this.text18 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306168));
			this.text19 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306196));
			this.text20 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306228));
			this.option40 = true;
			this.option41 = true;
			this.option42 = true;
			this.contentItems = new System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>>();
			this.pageNotePositions = new Wintellect.PowerCollections.OrderedDictionary<int, string>();
			// Creates one default widget table with a resource header. It goes through j0Zy so
			// that it is told index 0 and a count of 1.
			Kos.mYz defaultTable = new Kos.mYz(Vmsi());
			defaultTable.Header = hVv.VV2.DT1g(wxDc.FxDB.bJku(305238));
			this.j0Zy(Wgh.zgc.WTqS<Kos.mYz>(defaultTable));
			// Runs last, so GenerateAllAdaptiveViews is true whatever the earlier assignments did.
			this.EnableAllAdaptiveViews();
		}
		
		/// <param name="a"></param>
		/// <param name="b"></param>
		public boQ(gzw.qzn a, System.Guid b) : 
				base(a, b) {
			// Sets the same defaults as the other constructor but creates no default widget table,
			// so widgetTables starts empty.
			VxDz.txDm.oWct5B();
			this.screenshotScale = 0.5;
			this.option4 = true;
			this.option5 = true;
			this.text1 = hVv.VV2.DT1g(wxDc.FxDB.bJku(37910));
			this.option6 = true;
			this.text2 = hVv.VV2.DT1g(wxDc.FxDB.bJku(305952));
			this.option7 = true;
			this.idList1 = new System.Collections.Generic.List<System.Guid>(0);
			this.option8 = true;
			this.option9 = true;
			this.option10 = true;
			this.text3 = hVv.VV2.DT1g(wxDc.FxDB.bJku(33984));
			this.option11 = true;
			this.text4 = hVv.VV2.DT1g(wxDc.FxDB.bJku(151540));
			this.option12 = true;
			this.option13 = true;
			this.idList2 = new System.Collections.Generic.List<System.Guid>(0);
			this.option16 = true;
			this.option17 = true;
			this.includePageNotes = true;
			this.pageNoteFields = new System.Collections.Generic.List<Bxsc.sxsB>(0);
			this.includePageInteractions = true;
			this.text5 = hVv.VV2.DT1g(wxDc.FxDB.bJku(152488));
			this.includeScreenshot = true;
			this.text6 = hVv.VV2.DT1g(wxDc.FxDB.bJku(305974));
			this.option22 = true;
			this.option25 = true;
			this.option26 = true;
			this.factor1 = 0.80000000000000004;
			this.factor2 = 1;
			this.option27 = true;
			this.option28 = true;
			this.includeWidgetTables = true;
			this.widgetTables = new System.Collections.Generic.List<Kos.mYz>(0);
			this.tableOption1 = true;
			this.objectIdFieldHeading = hVv.VV2.DT1g(wxDc.FxDB.bJku(156032));
			this.text7 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306006));
			this.text8 = hVv.VV2.DT1g(wxDc.FxDB.bJku(74476));
			this.text9 = hVv.VV2.DT1g(wxDc.FxDB.bJku(36578));
			this.text10 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306032));
			this.text11 = hVv.VV2.DT1g(wxDc.FxDB.bJku(80194));
			this.text12 = hVv.VV2.DT1g(wxDc.FxDB.bJku(109856));
			this.text13 = hVv.VV2.DT1g(wxDc.FxDB.bJku(109884));
			this.option32 = true;
			this.text14 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306050));
			this.text15 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306084));
			this.text16 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306106));
			this.text17 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306136));
			this.extraTableHeaderStart = hVv.VV2.DT1g(wxDc.FxDB.bJku(85500));
			this.extraTableHeaderEnd = hVv.VV2.DT1g(wxDc.FxDB.bJku(85542));
			this.option36 = true;
			this.option39 = true;
			this.text18 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306168));
			this.text19 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306196));
			this.text20 = hVv.VV2.DT1g(wxDc.FxDB.bJku(306228));
			this.option40 = true;
			this.option41 = true;
			this.option42 = true;
			this.contentItems = new System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>>();
			this.pageNotePositions = new Wintellect.PowerCollections.OrderedDictionary<int, string>();
			this.EnableAllAdaptiveViews();
		}
		
		/// <summary>
		/// Turns on generation of all adaptive views. Both constructors call it as their final
		/// step.
		/// </summary>
		private void EnableAllAdaptiveViews() {
			this.GenerateAllAdaptiveViews = true;
		}
		
		/// <summary>
		/// List of objects to include in the report
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.SpecialName()]
		public System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>> Y0En() {
			// Reconciles the list on every read, so entries follow the current flags, field
			// selections and tables. The returned reference is the live list, so a caller's edits
			// change this object.
			this.UpdateContentItems();
			return this.contentItems;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void B0EU(System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>> a) {
			// Stores a copy of the caller's list, so later changes to the argument have no effect
			// here. The next Y0En read still reconciles the copy.
			this.contentItems = new System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>>(a);
		}
		
		/// <summary>
		/// Runs two passes over contentItems. The first inserts entries for each enabled feature
		/// that are not yet present. The second deletes entries whose feature is off or whose field
		/// or table is gone. Entries already in the list keep their relative order.
		/// </summary>
		private void UpdateContentItems() {
			// The cursor marks where the next missing entry goes. When an entry already exists,
			// the cursor jumps to just after it. Example: with [Screenshot], one selected note N
			// and interactions on, N goes to index 0 and PageInteractions to 1. Screenshot then
			// sits at 2, so the cursor becomes 3.
			int position = 0;
			if (this.includePageNotes) {
				position = this.InsertContent(Quaratia.DocumentModel.SpecGen.ContentType.PageNote, position);
			}
			if (this.includePageInteractions) {
				position = this.InsertContent(Quaratia.DocumentModel.SpecGen.ContentType.PageInteractions, position);
			}
			if (this.includeMasterUsage) {
				position = this.InsertContent(Quaratia.DocumentModel.SpecGen.ContentType.MasterUsage, position);
			}
			if (this.includeScreenshot) {
				position = this.InsertContent(Quaratia.DocumentModel.SpecGen.ContentType.Screenshot, position);
			}
			if (this.includeWidgetTables) {
				position = this.InsertContent(Quaratia.DocumentModel.SpecGen.ContentType.WidgetTable, position);
			}
			if (this.includeMasterList) {
				position = this.InsertContent(Quaratia.DocumentModel.SpecGen.ContentType.MasterList, position);
			}
			if (this.includeColumnBreak) {
				position = this.InsertContent(Quaratia.DocumentModel.SpecGen.ContentType.ColumnBreak, position);
			}
			// Second pass: records the indexes of entries to delete instead of deleting them at
			// once. Removing items from a List inside foreach makes the enumerator throw.
			position = 0;
			System.Collections.Generic.List<int> removedPositions = new System.Collections.Generic.List<int>();
			foreach (ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object> item in this.contentItems) {
				switch (item.First) {
				case Quaratia.DocumentModel.SpecGen.ContentType.ColumnBreak:
					if (this.includeColumnBreak == false) {
						removedPositions.Add(position);
					}
					break;
				case Quaratia.DocumentModel.SpecGen.ContentType.PageNote:
				{
					// The note key stored in the entry. It is compared with each field's jmmE()
					// using the object != operator, which compares references.
					object key = item.Second;
					bool found = false;
					foreach (Bxsc.sxsB note in this.G0ls()) {
						if (note.jmmE() != key) {
							continue;
						}
						found = true;
						// A matching field that is selected while page notes are enabled keeps the
						// entry. A matching field that fails this test marks the entry's index.
						if (this.includePageNotes && note.Selected) {
							break;
						}
						removedPositions.Add(position);
					}
					// No field carries this key any more, so the entry is marked.
					if (found == false) {
						removedPositions.Add(position);
					}
					break;
				}
				case Quaratia.DocumentModel.SpecGen.ContentType.PageInteractions:
					// PageInteractions, Screenshot and MasterUsage read their flags through
					// getters, while ColumnBreak and MasterList read their fields directly.
					if (this.V0lk() == false) {
						removedPositions.Add(position);
					}
					break;
				case Quaratia.DocumentModel.SpecGen.ContentType.Screenshot:
					if (this.d0lE() == false) {
						removedPositions.Add(position);
					}
					break;
				case Quaratia.DocumentModel.SpecGen.ContentType.WidgetTable:
				{
					// The as cast yields null for a payload of another type. A null table then
					// matches no candidate and is marked.
					Kos.mYz table = item.Second as Kos.mYz;
					bool found = false;
					// The search runs only while widget tables are enabled, so turning them off
					// marks every WidgetTable entry.
					if (this.includeWidgetTables) {
						foreach (Kos.mYz candidate in this.q0ZM()) {
							if (candidate == table) {
								found = true;
								break;
							}
						}
					}
					if (found == false) {
						removedPositions.Add(position);
					}
					break;
				}
				case Quaratia.DocumentModel.SpecGen.ContentType.MasterList:
					if (this.includeMasterList == false) {
						removedPositions.Add(position);
					}
					break;
				case Quaratia.DocumentModel.SpecGen.ContentType.MasterUsage:
					if (this.w0lT() == false) {
						removedPositions.Add(position);
					}
					break;
				}
				// Advances for every entry, marked or not, so position always equals the entry's
				// current index.
				position = position + 1;
			}
			// Indexes were collected in ascending order. Removing from the highest one down keeps
			// the lower indexes valid.
			for (int index = removedPositions.Count - 1; (index >= 0); index = index - 1) {
				this.contentItems.RemoveAt(removedPositions[index]);
			}
		}
		
		/// <summary>
		/// Inserts the entry or entries for one content type at position unless an equal entry
		/// already exists. It returns the index just after the last inserted or found entry, which
		/// the caller uses as the next cursor.
		/// </summary>
		private int InsertContent(Quaratia.DocumentModel.SpecGen.ContentType type, int position) {
			// A column break ignores the cursor. It goes right after a Screenshot entry if one
			// exists, otherwise at the rounded-up middle. Example: 5 entries give Ceiling(2.5) =
			// 3.
			if (type == Quaratia.DocumentModel.SpecGen.ContentType.ColumnBreak) {
				ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object> screenshot = new ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>(Quaratia.DocumentModel.SpecGen.ContentType.Screenshot, null);
				if (this.contentItems.Contains(screenshot)) {
					position = this.contentItems.IndexOf(screenshot) + 1;
				}
				else {
					position = (int)System.Math.Ceiling(this.contentItems.Count / 2d);
				}
			}
			// Adds one entry per selected page note field, in field order. An existing entry moves
			// the cursor to just after it, so later notes follow it. Unselected fields are skipped
			// here and dropped by the removal pass.
			if (type == Quaratia.DocumentModel.SpecGen.ContentType.PageNote) {
				foreach (Bxsc.sxsB note in this.G0ls()) {
					if (note.Selected == false) {
						continue;
					}
					ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object> noteItem = new ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>(Quaratia.DocumentModel.SpecGen.ContentType.PageNote, note.jmmE());
					if (this.contentItems.Contains(noteItem) == false) {
						this.contentItems.Insert(position, noteItem);
						position = position + 1;
					}
					else {
						position = this.contentItems.IndexOf(noteItem) + 1;
					}
				}
				return position;
			}
			// Adds one entry per table in widgetTables, whatever its settings. The payload is the
			// table object itself.
			if (type == Quaratia.DocumentModel.SpecGen.ContentType.WidgetTable) {
				foreach (Kos.mYz table in this.widgetTables) {
					ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object> tableItem = new ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>(Quaratia.DocumentModel.SpecGen.ContentType.WidgetTable, table);
					if (this.contentItems.Contains(tableItem) == false) {
						this.contentItems.Insert(position, tableItem);
						position = position + 1;
					}
					else {
						position = this.contentItems.IndexOf(tableItem) + 1;
					}
				}
				return position;
			}
			// Each remaining type has at most one entry, with a null payload. Contains and IndexOf
			// compare pairs with Equals.
			ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object> contentItem = new ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>(type, null);
			if (this.contentItems.Contains(contentItem) == false) {
				this.contentItems.Insert(position, contentItem);
				position = position + 1;
			}
			else {
				position = this.contentItems.IndexOf(contentItem) + 1;
			}
			return position;
		}
		
		/// <returns></returns>
		[System.Runtime.CompilerServices.SpecialName()]
		public bool m0E6() {
			return true;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void q0Er(bool a) {
			this.option4 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool I0EX() {
			return this.includeColumnBreak;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void J0EA(bool a) {
			this.includeColumnBreak = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public double y0EL() {
			return this.screenshotScale;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void X0Ez(double a) {
			this.screenshotScale = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool H0It() {
			return this.option5;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void g0Ih(bool a) {
			this.option5 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool t0Iy() {
			return this.option8;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void f0IT(bool a) {
			this.option8 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string O0Iv() {
			return this.text1;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void U0Is(string a) {
			this.text1 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool W0IW() {
			return this.option6;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void o0IB(bool a) {
			this.option6 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool E0Iu() {
			return this.option9;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void I0Iq(bool a) {
			this.option9 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string C0IO() {
			return this.text2;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void K0IR(string a) {
			this.text2 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool p0Ia() {
			return this.option7;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void B0Ii(bool a) {
			this.option7 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public System.Collections.Generic.IEnumerable<System.Guid> I0IP() {
			return this.idList1;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void N0Ik(System.Collections.Generic.IEnumerable<System.Guid> a) {
			this.idList1 = new System.Collections.Generic.List<System.Guid>(a);
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool d0I1() {
			return this.option10;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void a0IK(bool a) {
			this.option10 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string W0IG() {
			return this.text3;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void n0IE(string a) {
			this.text3 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool L0Il() {
			return this.option16;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void R0IZ(bool a) {
			this.option16 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool K0Ib() {
			return this.option11;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void Q0ID(bool a) {
			this.option11 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string h0Io() {
			return this.text4;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void n0I8(string a) {
			this.text4 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool x0I9() {
			return this.option17;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void R0IH(bool a) {
			this.option17 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool K0IV() {
			return this.option12;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void R0I2(bool a) {
			this.option12 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool X0I5() {
			return this.option13;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void l0Ie(bool a) {
			this.option13 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public System.Collections.Generic.IEnumerable<System.Guid> G0IN() {
			return this.idList2;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void q0IS(System.Collections.Generic.IEnumerable<System.Guid> a) {
			this.idList2 = new System.Collections.Generic.List<System.Guid>(a);
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool x0IU() {
			return this.option14;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void d0IY(bool a) {
			this.option14 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool N0Ir() {
			return this.option15;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void P0Ip(bool a) {
			this.option15 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool v0IA() {
			return this.option1;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void q0Ij(bool a) {
			this.option1 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool r0Iz() {
			return this.option2;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void a0lw(bool a) {
			this.option2 = a;
		}
		
		/// <summary>
		/// Returns the flag that gates PageNote entries in UpdateContentItems.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		public bool g0lh() {
			return this.includePageNotes;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void r0lM(bool a) {
			this.includePageNotes = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool w0lT() {
			return this.includeMasterUsage;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void B0l0(bool a) {
			this.includeMasterUsage = a;
		}
		
		/// <summary>
		/// Syncs pageNoteFields with the current page fragment field set before returning the list
		/// itself. This getter is also what both passes of UpdateContentItems iterate.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		public System.Collections.Generic.IEnumerable<Bxsc.sxsB> G0ls() {
			this.SyncPageNoteFields();
			return this.pageNoteFields;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void H0lm(System.Collections.Generic.IEnumerable<Bxsc.sxsB> a) {
			this.pageNoteFields = new System.Collections.Generic.List<Bxsc.sxsB>(a);
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool M0lB() {
			return this.option18;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void q0lJ(bool a) {
			this.option18 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool I0lq() {
			return this.option19;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void U0l4(bool a) {
			this.option19 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool N0lR() {
			return this.option20;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void T0lx(bool a) {
			this.option20 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool U0li() {
			return this.option21;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void B0lg(bool a) {
			this.option21 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool V0lk() {
			return this.includePageInteractions;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void p0l3(bool a) {
			this.includePageInteractions = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string l0lK() {
			return this.text5;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void K0lQ(string a) {
			this.text5 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool d0lE() {
			return this.includeScreenshot;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void G0lI(bool a) {
			this.includeScreenshot = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool p0lZ() {
			return this.option24;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void E0lC(bool a) {
			this.option24 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string m0lD() {
			return this.text6;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void e0l7(string a) {
			this.text6 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool f0l8() {
			return this.option27;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void F0ld(bool a) {
			this.option27 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool w0lH() {
			return this.option28;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void R0lF(bool a) {
			this.option28 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool d0l2() {
			return this.option22;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void F0lf(bool a) {
			this.option22 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool y0le() {
			return this.option23;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void z0lc(bool a) {
			this.option23 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool f0lS() {
			return this.option25;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void X0ln(bool a) {
			this.option25 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool V0lY() {
			return this.option26;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void Q0l6(bool a) {
			this.option26 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public double a0lp() {
			return this.factor1;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void K0lX(double a) {
			this.factor1 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public double U0lj() {
			return this.factor2;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void h0lL(double a) {
			this.factor2 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool i0Zw() {
			return this.includeWidgetTables;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void p0Zt(bool a) {
			this.includeWidgetTables = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public System.Collections.Generic.IEnumerable<Kos.mYz> q0ZM() {
			return this.widgetTables;
		}
		
		/// <summary>
		/// Copies the tables into a new list, then passes each one its zero-based index and the
		/// total count. Example: for three tables, the calls are (0, 3), (1, 3) and (2, 3).
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		public void j0Zy(System.Collections.Generic.IEnumerable<Kos.mYz> a) {
			this.widgetTables = new System.Collections.Generic.List<Kos.mYz>(a);
			for (int index = 0; (index < this.widgetTables.Count); index = (index + 1)) {
				this.widgetTables[index].F0GH(index);
				this.widgetTables[index].B0G2(widgetTables.Count);
			}
		}
		
		/// <summary>
		/// Builds one label per table, in list order. Each label passes a resource format, the
		/// 1-based table number and the table header to hVv.VV2.IT1i.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName()]
		public System.Collections.Generic.List<string> Y0Z0() {
			System.Collections.Generic.List<string> lstNames = new System.Collections.Generic.List<string>();
			int tableNumber = 1;
			foreach (Kos.mYz selectWidgetsWithNotesNames in this.q0ZM()) {
				lstNames.Add(hVv.VV2.IT1i(wxDc.FxDB.bJku(31526), tableNumber.ToString(), selectWidgetsWithNotesNames.Header));
				tableNumber = tableNumber + 1;
			}
			return lstNames;
		}
		
		public string ObjectIdFieldHeading {
			get {
				return this.objectIdFieldHeading;
			}
			set {
				this.objectIdFieldHeading = value;
			}
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string Y0ZW() {
			return this.text8;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void e0ZB(string a) {
			this.text8 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string u0Zu() {
			return this.text7;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void S0Zq(string a) {
			this.text7 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string K0ZO() {
			return this.text9;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void S0ZR(string a) {
			this.text9 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string B0Za() {
			return this.text10;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void v0Zi(string a) {
			this.text10 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string M0ZP() {
			return this.text11;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void P0Zk(string a) {
			this.text11 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string t0Z1() {
			return this.text12;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void a0ZK(string a) {
			this.text12 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string C0ZG() {
			return this.text13;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void G0ZE(string a) {
			this.text13 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool r0Zl() {
			return this.option32;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void p0ZZ(bool a) {
			this.option32 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool c0Zb() {
			return this.includeMasterList;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void b0ZD(bool a) {
			this.includeMasterList = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string D0Zo() {
			return this.text14;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void U0Z8(string a) {
			this.text14 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool T0Z9() {
			return this.option39;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void c0ZH(bool a) {
			this.option39 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool B0ZV() {
			return this.option36;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void x0Z2(bool a) {
			this.option36 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool Q0Z5() {
			return this.option37;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void S0Ze(bool a) {
			this.option37 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool w0ZN() {
			return this.option38;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void q0ZS(bool a) {
			this.option38 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string B0ZU() {
			return this.text18;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void N0ZY(string a) {
			this.text18 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string i0Zr() {
			return this.text19;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void p0Zp(string a) {
			this.text19 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public string c0ZA() {
			return this.text20;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void L0Zj(string a) {
			this.text20 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool q0Zz() {
			return this.option40;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void R0Cw(bool a) {
			this.option40 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool K0Ch() {
			return this.option41;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void z0CM(bool a) {
			this.option41 = a;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public bool i0CT() {
			return this.option42;
		}
		
		[System.Runtime.CompilerServices.SpecialName()]
		public void X0C0(bool a) {
			this.option42 = a;
		}
		
		/// <summary>
		/// Resource lookup, evaluated on each read.
		/// </summary>
		public override string TypeName {
			get {
				return wxDc.FxDB.bJku(301204);
			}
		}
		
		/// <summary>
		/// P0ED and I0E7 rebuild the page note and widget table selections before
		/// RestorePageNotePositions looks fields up in pageNoteFields. The base handler runs only
		/// after all three.
		/// </summary>
		protected override void OnLoadComplete() {
			P0ED();
			I0E7();
			RestorePageNotePositions();
			base.OnLoadComplete();
		}
		
		/// <summary>
		/// Reconciles pageNoteFields with the current page fragment annotation field set, passing
		/// no head or tail special fields.
		/// </summary>
		private void SyncPageNoteFields() {
			AxHn.NamespaceManager fieldSet = this.uCEn().PageFragmentAnnotationFieldSet.jmIH();
			Icq.SpecSettings.UpdateFieldColumns(this.pageNoteFields, fieldSet, new Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField[0], new Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField[0], Vmsi());
		}
		
		/// <summary>
		/// Reconciles a property list with a field order of head special fields, then the names
		/// from master's umlo(), then tail special fields. Master must be an AxHn.NamespaceManager
		/// and parentPage a gzw.qzn, or the casts throw InvalidCastException.
		/// </summary>
		public static void d0EG(System.Collections.Generic.List<Bxsc.sxsB> masterProperties, object master, System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField> headSpecialFields, System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField> tailSpecialFields, object parentPage) {
			System.Collections.Generic.List<string> headSpecialFieldsList = Wgh.zgc.ITqD<string>(Wgh.zgc.Select<Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField, string>(headSpecialFields, Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString));
			System.Collections.Generic.List<string> tailSpecialFieldsList = Wgh.zgc.ITqD<string>(Wgh.zgc.Select<Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField, string>(tailSpecialFields, Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString));
			System.Collections.Generic.List<string> fields = new System.Collections.Generic.List<string>();
			fields.AddRange(headSpecialFieldsList);
			fields.AddRange(((AxHn.NamespaceManager)(master)).umlo());
			fields.AddRange(tailSpecialFieldsList);
			// Drops properties whose lmmb() name is not in the combined field list.
			masterProperties.RemoveAll(property => fields.Contains(property.lmmb()) == false);
			// Counts the tail special fields still present. Master fields are inserted before this
			// many trailing entries.
			int numTailFields = Wgh.zgc.Count(masterProperties, property => tailSpecialFieldsList.Contains(property.lmmb()));
			for (int fieldIndex = 0; fieldIndex < fields.Count; fieldIndex = fieldIndex + 1) {
				string attribName = fields[fieldIndex];
				// Acts only when WTqi reports false for a property whose lmmb() equals the current
				// name.
				if (Wgh.zgc.WTqi<Bxsc.sxsB>(masterProperties, property => property.lmmb() == attribName) == false) {
					if (Wgh.zgc.zT4Q(((AxHn.NamespaceManager)(master)).umlo(), attribName)) {
						// When zT4Q holds for master's umlo() and the name, a selected property
						// built from Jmlk(name) is inserted just before the tail block.
						masterProperties.Insert(masterProperties.Count - numTailFields, new Bxsc.sxsB(((gzw.qzn)(parentPage)), ((AxHn.NamespaceManager)(master)).Jmlk(attribName), true));
					}
					else {
						// Special fields are inserted at their index in the field order. They
						// start selected only if they are head special fields.
						masterProperties.Insert(fieldIndex, new Bxsc.sxsB(((gzw.qzn)(parentPage)), attribName, headSpecialFieldsList.Contains(attribName)));
					}
				}
			}
		}
		
		/// <summary>
		/// Snapshots the current widget and page note field id-to-name maps into the two
		/// SortedLists. Each map is then written into a new CmB.kmo stored in Lmsk() under its own
		/// key, entry by entry, keyed by the id's string. A repeated id keeps the last name.
		/// </summary>
		public void V0EE() {
			this.widgetFieldNames = new System.Collections.SortedList();
			this.pageNoteFieldNames = new System.Collections.SortedList();
			foreach (global::DocumentNames.DocumentNameProperty attribDef in this.uCEn().DiagramObjectAnnotationFieldSet.jmIH().cmld()) {
				widgetFieldNames[attribDef.PropertyNameId] = attribDef.Name;
			}
			{
				CmB.kmo configOut = new CmB.kmo();
				this.Lmsk().CszB(wxDc.FxDB.bJku(310650), configOut);
				foreach (System.Guid attribID in widgetFieldNames.Keys) {
					configOut.CszB(attribID.ToString(), (QxsL.kxsj)(widgetFieldNames[attribID].ToString()));
				}
			}
			foreach (global::DocumentNames.DocumentNameProperty attribDef in this.uCEn().PageFragmentAnnotationFieldSet.jmIH().cmld()) {
				pageNoteFieldNames[attribDef.PropertyNameId] = attribDef.Name;
			}
			{
				CmB.kmo configOut = new CmB.kmo();
				this.Lmsk().CszB(wxDc.FxDB.bJku(310734), configOut);
				foreach (System.Guid attribID in pageNoteFieldNames.Keys) {
					configOut.CszB(attribID.ToString(), (QxsL.kxsj)(pageNoteFieldNames[attribID].ToString()));
				}
			}
		}
		
		/// <summary>
		/// Restore previousstate
		/// </summary>
		public void C0EI() {
			this.widgetFieldNames = new System.Collections.SortedList();
			{
				CmB.kmo diagramAttribsInput = ((CmB.kmo)(this.Lmsk().Vszu(wxDc.FxDB.bJku(310650))));
				foreach (uxsR.yxs6 selectAttribID in diagramAttribsInput.dsz8()) {
					widgetFieldNames[(System.Guid)(QxsL.kxsj)selectAttribID] = (string)diagramAttribsInput.aszJ(selectAttribID);
				}
			}
			this.pageNoteFieldNames = new System.Collections.SortedList();
			{
				CmB.kmo diagramAttribsInput = ((CmB.kmo)(this.Lmsk().Vszu(wxDc.FxDB.bJku(310734))));
				foreach (uxsR.yxs6 selectAttribID in diagramAttribsInput.dsz8()) {
					pageNoteFieldNames[(System.Guid)(QxsL.kxsj)selectAttribID] = (string)diagramAttribsInput.aszJ(selectAttribID);
				}
			}
		}
		
		/// <param name="masterProperties"></param>
		/// <param name="propConfigInput"></param>
		/// <param name="annotationFieldSet"></param>
		/// <param name="attribNames"></param>
		private void LoadSelectedProperties(System.Collections.Generic.List<Bxsc.sxsB> masterProperties, yz5.Azg propConfigInput, AxHn.NamespaceManager annotationFieldSet, System.Collections.SortedList attribNames) {
			foreach (CmB.kmo selectPropConfig in propConfigInput) {
				bool selected = (bool)selectPropConfig.Vszu(wxDc.FxDB.bJku(283804));
				string type = (string)selectPropConfig.Vszu(wxDc.FxDB.bJku(305318));
				// Id-based item: the field is looked up by its Guid first.
				if ((type == wxDc.FxDB.bJku(305346))) {
					System.Guid attrUuid = (System.Guid)selectPropConfig.Vszu(wxDc.FxDB.bJku(305378));
					global::DocumentNames.DocumentNameProperty currentProp = annotationFieldSet.smlQ(attrUuid);
					if ((currentProp != null)) {
						AddProperty(masterProperties, currentProp, selected);
					}
					else {
						// The id no longer resolves, so the saved name for that id is tried
						// instead. If neither resolves, the item is skipped.
						if ((attribNames.ContainsKey(attrUuid))) {
							string key = attribNames[attrUuid].ToString();
							if ((annotationFieldSet.omli(key))) {
								AddProperty(masterProperties, annotationFieldSet.Jmlk(key), selected);
							}
						}
					}
				}
				else {
					// Special-field item: the stored value is converted to a special field and
					// then to its localized name. That name becomes the property key.
					if ((type == wxDc.FxDB.bJku(80488))) {
						string prop = Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString(Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle((string)selectPropConfig.Vszu(wxDc.FxDB.bJku(305414))));
						AddProperty(masterProperties, prop, selected);
					}
				}
			}
		}
		
		/// <summary>
		/// Adds a property only when the All check finds no existing entry whose jmmE() is prop.
		/// Because the comparison uses object !=, that means no entry holding the same reference.
		/// </summary>
		private void AddProperty(System.Collections.Generic.List<Bxsc.sxsB> masterProperties, object prop, bool selected) {
			if (Wgh.zgc.All(masterProperties, selectObject => selectObject.jmmE() != prop)) {
				masterProperties.Add(new Bxsc.sxsB(Vmsi(), prop, selected));
			}
		}
		
		/// <summary>
		/// For each saved index, in the ascending key order of the ordered dictionary, re-points
		/// that content entry to the field's current key. Indexes whose field is missing or
		/// unselected are deleted afterwards, highest first, so the lower indexes stay valid. Each
		/// saved index must lie inside contentItems.
		/// </summary>
		private void RestorePageNotePositions() {
			var removedPropIndices = new System.Collections.Generic.List<int>();
			foreach (int propIndex in this.pageNotePositions.Keys) {
				string propIDStr = pageNotePositions[propIndex];
				// Throws FormatException if the stored text is not a valid Guid.
				System.Guid propGuid = new System.Guid(propIDStr);
				Bxsc.sxsB prop = FindPageNoteField(propGuid);
				if ((prop == null) || (prop.Selected == false)) {
					removedPropIndices.Add(propIndex);
					continue;
				}
				this.contentItems[propIndex] = new ValueTypes.ValuePair<Quaratia.DocumentModel.SpecGen.ContentType, object>(Quaratia.DocumentModel.SpecGen.ContentType.PageNote, prop.jmmE());
			}
			for (int prevPropIndex = removedPropIndices.Count - 1; (prevPropIndex >= 0); prevPropIndex = prevPropIndex - 1) {
				this.contentItems.RemoveAt(removedPropIndices[prevPropIndex]);
			}
		}
		
		/// <param name="attrGuid"></param>
		/// <returns></returns>
		private Bxsc.sxsB FindPageNoteField(System.Guid attrGuid) {
			AxHn.NamespaceManager annotationFieldSet = uCEn().PageFragmentAnnotationFieldSet.jmIH();
			global::DocumentNames.DocumentNameProperty propObj = annotationFieldSet.smlQ(attrGuid);
			if ((propObj == null) && (this.pageNoteFieldNames.ContainsKey(attrGuid))) {
				string propName = pageNoteFieldNames[attrGuid].ToString();
				if ((annotationFieldSet.omli(propName))) {
					propObj = annotationFieldSet.Jmlk(propName);
				}
			}
			if ((propObj == null)) {
				return null;
			}
			// Matches with Equals against each field's jmmE() and returns what dTqq yields for
			// that test.
			return Wgh.zgc.dTqq<Bxsc.sxsB>(pageNoteFields, selectObject => selectObject.jmmE().Equals(propObj));
		}
		
		/// <summary>
		/// Consolidate the properties selected for report purposes
		/// </summary>
		public void P0ED() {
			LoadSelectedProperties(pageNoteFields, pageNoteFieldConfig, uCEn().PageFragmentAnnotationFieldSet.jmIH(), pageNoteFieldNames);
		}
		
		/// <summary>
		/// Rebuilds every widget table's columns from its own saved configuration, replacing its
		/// previous columns. It applies the saved entries from k0Gr() and the shared table options,
		/// then calls G0Gt on each table. Afterwards it may append one extra table.
		/// </summary>
		public void I0E7() {
			foreach (Kos.mYz widgetsWithNotesTable in this.widgetTables) {
				AxHn.NamespaceManager annotationFieldSet = uCEn().DiagramObjectAnnotationFieldSet.jmIH();
				var widgetsWithNotesPropertiesList = new System.Collections.Generic.List<Bxsc.sxsB>();
				// Each table gets a fresh list, so columns from an earlier load are not carried
				// over.
				LoadSelectedProperties(widgetsWithNotesPropertiesList, widgetsWithNotesTable.U0GU(), annotationFieldSet, widgetFieldNames);
				widgetsWithNotesTable.Columns = widgetsWithNotesPropertiesList;
				if ((widgetsWithNotesTable.k0Gr() != null)) {
					// Each pair holds a number and a field id string. The id is resolved with the
					// same name fallback as LoadSelectedProperties, and unresolved ids are
					// skipped.
					foreach (ValueTypes.ValuePair<int, string> widgetsWithNotesPropIdx in widgetsWithNotesTable.k0Gr()) {
						System.Guid attrGuid = new System.Guid(widgetsWithNotesPropIdx.Second);
						global::DocumentNames.DocumentNameProperty propName = annotationFieldSet.smlQ(attrGuid);
						if ((propName == null)) {
							if ((this.widgetFieldNames.ContainsKey(attrGuid) == false)) {
								continue;
							}
							string key = widgetFieldNames[attrGuid].ToString();
							if ((annotationFieldSet.omli(key) == false)) {
								continue;
							}
							propName = annotationFieldSet.Jmlk(key);
						}
						// Only pairs whose number is 0 are passed to X0G3. Pairs with other
						// numbers are resolved but not used.
						if ((widgetsWithNotesPropIdx.First == 0)) {
							widgetsWithNotesTable.X0G3(propName);
						}
					}
				}
				if ((applyTableOptions)) {
					widgetsWithNotesTable.h0GW(tableOption1);
					widgetsWithNotesTable.l0Gu(tableOption2);
				}
				widgetsWithNotesTable.G0Gt();
			}
			// The extra table needs addExtraWidgetTable together with option34 or option35.
			if ((addExtraWidgetTable) && (option34 || option35)) {
				Kos.mYz widgetsWithNotesTable = new Kos.mYz(Vmsi());
				widgetsWithNotesTable.Header = string.Concat(extraTableHeaderStart, hVv.VV2.DT1g(wxDc.FxDB.bJku(92974)), extraTableHeaderEnd);
				widgetsWithNotesTable.OnlyWidgetsWithFootnotes = false;
				widgetsWithNotesTable.l0Gu(true);
				// Selects only the columns keyed by the localized Name or ListOptions special
				// field names. Every other column is unselected.
				foreach (Bxsc.sxsB selectObject in widgetsWithNotesTable.Columns) {
					string name = selectObject.jmmE() as string;
					if ((name != null) && ((name == Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.Name)) || (name == Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString(Quaratia.DocumentModel.SpecGen.AnnotationTableSpecialField.ListOptions)))) {
						selectObject.Selected = true;
					}
					else {
						selectObject.Selected = false;
					}
				}
				// The collection initializer appends the new table after a copy of the existing
				// ones. j0Zy then renumbers every table with the new count.
				this.j0Zy(new System.Collections.Generic.List<Kos.mYz>(q0ZM()) {widgetsWithNotesTable});
			}
		}
	}
}
