/*
 * Holds the settings for one generated section of a design document: whether pages and masters are
 * included and which ones, the heading, intro and closing texts, display flags, and the column
 * lists for a page table and a widget table. The constructor creates the page-id and column lists
 * and then applies the defaults, so every setter used there has a list or value ready. The page-id
 * and column getters first reconcile their lists against the current document from GetSpecDocument
 * and then return the stored list itself. The yLCi override adjusts the two column lists before
 * passing control to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel.SpecGen;
using l1FS;
using SOPd;

namespace L1LY
{
	public class R1LB : R1FZ
	{
		/// <summary>
		/// Only GetSelectedPageIds prunes ids that no longer exist in the document; other readers
		/// of this field see it unpruned.
		/// </summary>
		private List<Guid> selectedPageIds;

		private bool includeAllPages;

		private string introText;

		private bool includeMasters;

		private bool includePages;

		private List<Guid> selectedMasterIds;

		private bool sortByFootnote;

		private bool excludeEmptyRows;

		private bool showColumnHeaders;

		private string headingText;

		private bool showHeading;

		private bool startOnNewPage;

		private bool showPageNames;

		private string closingText;

		private bool onlyWidgetsWithFootnotes;

		private List<IOPt> pageColumns;

		private List<IOPt> widgetColumns;

		public R1LB(Guid id, Guid documentId)
			: base(id, documentId)
		{
			selectedPageIds = new List<Guid>();
			pageColumns = new List<IOPt>();
			widgetColumns = new List<IOPt>();
			InitializeDefaults();
		}

		/// <summary>
		/// sortByFootnote, startOnNewPage and onlyWidgetsWithFootnotes are not set here, so they
		/// start as false.
		/// </summary>
		private void InitializeDefaults()
		{
			SetShowHeading(true);
			// The default heading is fetched by key through the string lookup rather than written
			// inline.
			SetHeadingText(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(313706)));
			SetShowColumnHeaders(true);
			SetExcludeEmptyRows(true);
			SetSelectedMasterIds(new List<Guid>());
			SetIncludePages(true);
			SetIncludeMasters(true);
			SetIntroText("");
			SetIncludeAllPages(true);
			SetClosingText("");
			SetShowPageNames(true);
		}

		public bool GetIncludeAllPages()
		{
			return includeAllPages;
		}

		public void SetIncludeAllPages(bool value)
		{
			includeAllPages = value;
		}

		public string GetIntroText()
		{
			return introText;
		}

		public void SetIntroText(string value)
		{
			introText = value;
		}

		public bool GetIncludeMasters()
		{
			return includeMasters;
		}

		public void SetIncludeMasters(bool value)
		{
			includeMasters = value;
		}

		/// <summary>
		/// Mutates selectedPageIds before returning it, so callers receive the pruned live list and
		/// changes they make to it persist.
		/// </summary>
		public IEnumerable<Guid> GetSelectedPageIds()
		{
			RemoveMissingPageIds();
			return selectedPageIds;
		}

		public void SetSelectedPageIds(IEnumerable<Guid> value)
		{
			// Stores whatever lVD1 returns for the given sequence as the new selection; pruning
			// happens later, on read.
			selectedPageIds = eVaz.mVap.lVD1<Guid>(value);
		}

		public bool GetIncludePages()
		{
			return includePages;
		}

		public void SetIncludePages(bool value)
		{
			includePages = value;
		}

		/// <summary>
		/// Unlike the page selection, master ids are returned without checking them against the
		/// document.
		/// </summary>
		public List<Guid> GetSelectedMasterIds()
		{
			return selectedMasterIds;
		}

		public void SetSelectedMasterIds(List<Guid> value)
		{
			selectedMasterIds = value;
		}

		public bool GetSortByFootnote()
		{
			return sortByFootnote;
		}

		public void SetSortByFootnote(bool value)
		{
			sortByFootnote = value;
		}

		public bool GetExcludeEmptyRows()
		{
			return excludeEmptyRows;
		}

		public void SetExcludeEmptyRows(bool value)
		{
			excludeEmptyRows = value;
		}

		/// <summary>
		/// The column list is rebuilt against the document's current page field set on every call
		/// before being returned.
		/// </summary>
		public List<IOPt> GetPageColumns()
		{
			UpdatePageColumns();
			return pageColumns;
		}

		public void SetPageColumns(List<IOPt> value)
		{
			pageColumns = value;
		}

		public bool GetShowColumnHeaders()
		{
			return showColumnHeaders;
		}

		public void SetShowColumnHeaders(bool value)
		{
			showColumnHeaders = value;
		}

		public string GetHeadingText()
		{
			return headingText;
		}

		public void SetHeadingText(string value)
		{
			headingText = value;
		}

		public bool GetShowHeading()
		{
			return showHeading;
		}

		public void SetShowHeading(bool value)
		{
			showHeading = value;
		}

		public bool GetStartOnNewPage()
		{
			return startOnNewPage;
		}

		public void SetStartOnNewPage(bool value)
		{
			startOnNewPage = value;
		}

		public bool GetShowPageNames()
		{
			return showPageNames;
		}

		public void SetShowPageNames(bool value)
		{
			showPageNames = value;
		}

		public string GetClosingText()
		{
			return closingText;
		}

		public void SetClosingText(string value)
		{
			closingText = value;
		}

		public bool OnlyWidgetsWithFootnotes
		{
			get
			{
				return onlyWidgetsWithFootnotes;
			}
			set
			{
				onlyWidgetsWithFootnotes = value;
			}
		}

		public List<IOPt> GetWidgetColumns()
		{
			UpdateWidgetColumns();
			return widgetColumns;
		}

		public void SetWidgetColumns(List<IOPt> value)
		{
			widgetColumns = value;
		}

		/// <summary>
		/// The cast throws InvalidCastException if rFrX returns anything other than a
		/// DesignDocument, and the column and page-id methods all depend on it.
		/// </summary>
		public dIDy.DesignDocument GetSpecDocument()
		{
			return (dIDy.DesignDocument)rFrX();
		}

		private void UpdatePageColumns()
		{
			RA9f.tA9Q fieldSet = GetSpecDocument().PageFragmentAnnotationFieldSet.kAsP();
			// Page columns draw on the page fragment field set plus the six page special fields,
			// with an empty content-field set.
			X1Fu(pageColumns, fieldSet, PageSpecialFields(), new AnnotationTableSpecialField[0]);
		}

		private static IEnumerable<AnnotationTableSpecialField> PageSpecialFields()
		{
			return new AnnotationTableSpecialField[6]
			{
				AnnotationTableSpecialField.PageMasterId,
				AnnotationTableSpecialField.PageMaster,
				AnnotationTableSpecialField.PageMasterName,
				AnnotationTableSpecialField.PageMasterNumber,
				AnnotationTableSpecialField.MasterBehavior,
				AnnotationTableSpecialField.Interactions
			};
		}

		private static IEnumerable<AnnotationTableSpecialField> WidgetSpecialFields()
		{
			return new AnnotationTableSpecialField[6]
			{
				AnnotationTableSpecialField.ObjectId,
				AnnotationTableSpecialField.PageMasterId,
				AnnotationTableSpecialField.PageMasterName,
				AnnotationTableSpecialField.Footnote,
				AnnotationTableSpecialField.Name,
				AnnotationTableSpecialField.Interactions
			};
		}

		private static IEnumerable<AnnotationTableSpecialField> WidgetContentSpecialFields()
		{
			return new AnnotationTableSpecialField[4]
			{
				AnnotationTableSpecialField.WidgetText,
				AnnotationTableSpecialField.WidgetTooltip,
				AnnotationTableSpecialField.ListOptions,
				AnnotationTableSpecialField.LocationAndSize
			};
		}

		private void UpdateWidgetColumns()
		{
			RA9f.tA9Q fieldSet = GetSpecDocument().DiagramObjectAnnotationFieldSet.kAsP();
			// Widget columns differ from page columns: they use the diagram object field set, six
			// widget special fields and four content fields.
			X1Fu(widgetColumns, fieldSet, WidgetSpecialFields(), WidgetContentSpecialFields());
		}

		private void RemoveMissingPageIds()
		{
			Guid[] existingIds = GetSpecDocument().GetPageIds();
			ArrayList arrayList = new ArrayList();
			// Ids are collected first and removed in a second loop because removing from a List
			// while enumerating it throws InvalidOperationException. Example: selection {A, B, C}
			// with document pages {A, C} collects B, leaving {A, C}.
			foreach (Guid id in selectedPageIds)
			{
				if (Array.IndexOf(existingIds, id) < 0)
				{
					arrayList.Add(id);
				}
			}
			foreach (Guid id in arrayList)
			{
				selectedPageIds.Remove(id);
			}
		}

		protected override void yLCi()
		{
			// Both column lists are handed to t1F7 before the widget columns are scanned below.
			t1F7(widgetColumns, pageColumns);
			foreach (IOPt column in widgetColumns)
			{
				// Any widget column whose HOPn value equals one looked-up string gets a second
				// looked-up string through rOPe, and this happens before base.yLCi runs.
				if (column.HOPn() == AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108920)))
				{
					column.rOPe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35432)));
				}
			}
			base.yLCi();
		}

		public override string TypeName
		{
			get
			{
				// Unlike the heading and column strings, this key's result is returned without
				// passing through AIVB.sIVi.UIVh.
				return lLQ0.ELQe.ULf1(28092);
			}
		}
	}
}
