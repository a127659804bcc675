/*
 * Keeps spec-generation settings on top of SpecSettings: on/off flags, three strings, a list of
 * object ids, and two lists of sxsB columns, one for pages and one for widgets. Each value is read
 * and written through a pair of short methods, and both constructors set the defaults first. Three
 * getters do work before returning: the object-id getter prunes ids absent from the owning
 * ProjectDocument, and the two column getters rebuild their list from that document's annotation
 * field sets. So Q0Ul must reach a ProjectDocument whenever these getters run.
 */
namespace jcQ
{
	using System;
	using Wgh;
	using VJc;
	using AxHn;
	using Bxsc;
	using wxDc;
	using System.Collections;
	using hVv;
	using System.Collections.Generic;
	using Quaratia.DocumentModel.SpecGen;
	using Icq;

	using VxC = Icq.SpecSettings;

	public class vcA : VxC
	{
		private List<Guid> objectIds;
		private List<sxsB> pageColumns;
		private List<sxsB> widgetColumns;
		private bool flag1;
		private string text1;
		private bool flag2;
		private bool flag3;
		private List<Guid> guidList;
		private bool flag4;
		private bool flag5;
		private bool flag6;
		private string text2;
		private bool flag7;
		private bool flag8;
		private bool flag9;
		private string text3;
		private bool onlyWidgetsWithFootnotes;

		static vcA instance;

		public vcA(Guid a, Guid b) : base(a, b)
		{
			VxDz.txDm.oWct5B();

			// The lists exist before any getter runs, so pruning and column refresh meet null only
			// if a setter passes null.
			objectIds = new List<Guid>();
			pageColumns = new List<sxsB>();
			widgetColumns = new List<sxsB>();

			InitializeDefaults();
		}

		/// <summary>New settings of the document, in a package of their own.</summary>
		public vcA(wxsG.ixs8 document) : this(Guid.NewGuid(), Guid.NewGuid())
		{
			// Runs after the chained constructor has already created the lists and set the
			// defaults.
			SmMg(document);
		}

		/// <summary>
		/// Sets seven flags to true, text1 and text3 to empty strings, text2 to a looked-up string
		/// and guidList to a new empty list. flag4, flag8 and onlyWidgetsWithFootnotes are not set
		/// here, so they stay false.
		/// </summary>
		private void InitializeDefaults()
		{
			T0U4(true);
			y0UJ(hVv.VV2.DT1g(wxDc.FxDB.bJku(305974)));
			G0Um(true);
			M0UM(true);
			c0nj(new List<Guid>());
			S0np(true);
			j0nS(true);
			u0ne("");
			J0n2(true);
			V0U3("");
			e0Ug(true);
		}

		public bool X0nV() { return flag1; }
		public void J0n2(bool a) { flag1 = a; }

		public string m0n5() { return text1; }
		public void u0ne(string a) { text1 = a; }

		public bool Q0nN() { return flag2; }
		public void j0nS(bool a) { flag2 = a; }

		/// <summary>
		/// Returns the stored list itself, already pruned, so a caller's changes to it persist.
		/// </summary>
		public IEnumerable<Guid> w0nU() { RemoveMissingObjectIds();  return objectIds; }
		public void b0nY(IEnumerable<Guid> a) { objectIds = Wgh.zgc.ITqD<Guid>(a); }

		public bool s0nr() { return flag3; }
		public void S0np(bool a) { flag3 = a; }

		public List<Guid> L0nA() { return guidList; }
		public void c0nj(List<Guid> a) { guidList = a; }

		public bool O0nz() { return flag4; }
		public void W0Uw(bool a) { flag4 = a; }

		public bool p0Uh() { return flag5; }
		public void M0UM(bool a) { flag5 = a; }

		/// <summary>
		/// Refreshes from the page-fragment field set with the page special fields and no extra
		/// set.
		/// </summary>
		public List<sxsB> w0UT() { UpdatePageColumns();  return pageColumns; }
		public void P0U0(List<sxsB> a) { pageColumns = a; }

		public bool J0Us() { return flag6; }
		public void G0Um(bool a) { flag6 = a; }

		public string U0UB() { return text2; }
		public void y0UJ(string a) { text2 = a; }

		public bool n0Uq() { return flag7; }
		public void T0U4(bool a) { flag7 = a; }

		public bool n0UR() { return flag8; }
		public void G0Ux(bool a) { flag8 = a; }

		public bool l0Ui() { return flag9; }
		public void e0Ug(bool a) { flag9 = a; }

		public string a0Uk() { return text3; }
		public void V0U3(string a) { text3 = a; }

		public bool OnlyWidgetsWithFootnotes { get { return onlyWidgetsWithFootnotes; } set { onlyWidgetsWithFootnotes = value; } }
		/// <summary>
		/// Same as w0UT, but uses the widget field set and also passes the extra widget fields.
		/// </summary>
		public List<sxsB> H0UG() { UpdateWidgetColumns();  return widgetColumns; }
		public void g0UE(List<sxsB> a) { widgetColumns = a; }

		/// <summary>
		/// An object of another type throws InvalidCastException. Pruning and both column refreshes
		/// all go through here.
		/// </summary>
		public ProjectDocument Q0Ul() { return (ProjectDocument)uCEn(); }

		private void UpdatePageColumns()
		{
			NamespaceManager annotationFieldSet = Q0Ul().PageFragmentAnnotationFieldSet.jmIH();
			UpdateFieldColumns(pageColumns, annotationFieldSet, PageSpecialFields(), null);
		}

		/// <summary>
		/// Unlike the widget set, this set has PageMaster, PageMasterNumber and MasterBehavior but
		/// not ObjectId, Footnote or Name.
		/// </summary>
		static IEnumerable<AnnotationTableSpecialField> PageSpecialFields()
		{
			return new[] {
				AnnotationTableSpecialField.PageMasterId, AnnotationTableSpecialField.PageMaster, AnnotationTableSpecialField.PageMasterName, AnnotationTableSpecialField.PageMasterNumber,
				AnnotationTableSpecialField.MasterBehavior, AnnotationTableSpecialField.Interactions,
			};
		}
		static IEnumerable<AnnotationTableSpecialField> WidgetSpecialFields()
		{
			return new[] {
				AnnotationTableSpecialField.ObjectId, AnnotationTableSpecialField.PageMasterId, AnnotationTableSpecialField.PageMasterName, AnnotationTableSpecialField.Footnote,
				AnnotationTableSpecialField.Name, AnnotationTableSpecialField.Interactions,
			};
		}
		static IEnumerable<AnnotationTableSpecialField> WidgetExtraSpecialFields()
		{
			return new[] {
				AnnotationTableSpecialField.WidgetText, AnnotationTableSpecialField.WidgetTooltip, AnnotationTableSpecialField.ListOptions, AnnotationTableSpecialField.LocationAndSize,
			};
		}

		private void UpdateWidgetColumns()
		{
			NamespaceManager annotationFieldSet = Q0Ul().DiagramObjectAnnotationFieldSet.jmIH();
			UpdateFieldColumns(widgetColumns, annotationFieldSet, WidgetSpecialFields(), WidgetExtraSpecialFields());
		}

		/// <summary>
		/// Trims objectIds in place to the ids found in the array AllPageFolderIds gives on the owning
		/// document, so entries for objects that no longer exist are dropped and the trim lasts
		/// past this call.
		/// </summary>
		private void RemoveMissingObjectIds()
		{
			Guid[] groupDescendants = Q0Ul().AllPageFolderIds;
			// Scanning and removing are separate steps, because changing a List<T> inside its
			// foreach throws InvalidOperationException. A missing id is collected once for each
			// copy, and each Remove drops one copy. For example, [A, B, A] with only B present
			// ends as [B].
			var removedObjectIds = new ArrayList();
			foreach (var objectId in objectIds)
				if (Array.IndexOf(groupDescendants, objectId) < 0)
					removedObjectIds.Add(objectId);
			foreach (Guid objectId in removedObjectIds)
				objectIds.Remove(objectId);
		}

		public override string TypeName { get { return wxDc.FxDB.bJku(29256); } }

		protected override void OnLoadComplete()
		{
			// Runs before the rename loop, so that loop sees the widget columns as FillFieldColumns leaves
			// them.
			FillFieldColumns(widgetColumns, pageColumns);
			// A widget column whose lmmb value equals one looked-up string has WmmD called with
			// another. The base load step runs only after this.
			foreach (sxsB group in widgetColumns)
			{
				if (group.lmmb() == hVv.VV2.DT1g(wxDc.FxDB.bJku(109812)))
					group.WmmD(hVv.VV2.DT1g(wxDc.FxDB.bJku(36578)));
			}
			base.OnLoadComplete();
		}

		internal static bool IyJI() { return instance == null; }
		internal static vcA hyJA() { return instance; }
	}
}
