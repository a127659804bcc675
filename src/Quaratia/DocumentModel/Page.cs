/*
 * Holds the settings for one generated document: its title, header and footer, the page and master
 * ids to cover, the sections to include with their headings, and two lists of annotation fields.
 * WriteRecord stores every persisted setting in the record from GetRecord() under keys fetched
 * once from StringTable, and ReadRecord loads them back in nearly the same order. The page-id list
 * is pruned against the owning document each time PageIds is read. The two field-set getters
 * rebuild their lists from the document's annotation field sets before returning them. Both the
 * pruning and the rebuilding go through the Document property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.Shared;
using Quaratia.TextHandling;
using Quaratia.Localization;

namespace Quaratia.DocumentModel
{
	/// <summary>
	/// Persisted through the FolderRecordObject record API, which this class extends with its own
	/// keys and values.
	/// </summary>
	public class Page : FolderRecordObject
	{
		/// <summary>
		/// Record keys for every persisted setting. They are resolved once, when the type is
		/// initialised, so WriteRecord and ReadRecord always use the same key text for a setting.
		/// </summary>
		private static readonly string TitleKey = StringTable.Get(361726);
		private static readonly string ModeKey = StringTable.Get(361752);
		private static readonly string ShowHeaderKey = StringTable.Get(314040);
		private static readonly string ShowFooterKey = StringTable.Get(314080);
		private static readonly string ShowPageNumbersKey = StringTable.Get(361778);
		private static readonly string HeaderTextKey = StringTable.Get(314118);
		private static readonly string FooterTextKey = StringTable.Get(314162);
		private static readonly string ShowDateKey = StringTable.Get(314262);
		private static readonly string PageIdsKey = StringTable.Get(314302);
		private static readonly string IncludePagesKey = StringTable.Get(361818);
		private static readonly string IncludePageNotesKey = StringTable.Get(361866);
		private static readonly string IncludeScreenshotsKey = StringTable.Get(361910);
		private static readonly string IncludeInteractionsKey = StringTable.Get(361946);
		private static readonly string IncludeEmptySectionsKey = StringTable.Get(314496);
		private static readonly string IncludeMasterNotesKey = StringTable.Get(359286);
		private static readonly string PagesHeadingKey = StringTable.Get(314600);
		private static readonly string PageNotesHeadingKey = StringTable.Get(314648);
		private static readonly string IncludeMastersKey = StringTable.Get(314706);
		private static readonly string MasterIdsKey = StringTable.Get(314822);
		private static readonly string IncludeMasterScreenshotsKey = StringTable.Get(359762);
		private static readonly string IncludeMasterInteractionsKey = StringTable.Get(359786);
		private static readonly string IncludeWidgetTablesKey = StringTable.Get(359348);
		private static readonly string IncludeWidgetNotesKey = StringTable.Get(315080);
		private static readonly string IncludeHiddenWidgetsKey = StringTable.Get(359382);
		private static readonly string WidgetTablesHeadingKey = StringTable.Get(315138);
		private static readonly string IncludeMasterWidgetsKey = StringTable.Get(362004);
		private static readonly string IncludeFootnotesKey = StringTable.Get(359822);
		private static readonly string FootnotesHeadingKey = StringTable.Get(362042);
		private static readonly string IncludeTableOfContentsKey = StringTable.Get(362098);
		private static readonly string IncludeCoverPageKey = StringTable.Get(362178);
		private static readonly string IncludeSitemapKey = StringTable.Get(362252);
		private static readonly string SitemapHeadingKey = StringTable.Get(362290);
		private static readonly string IncludeVariablesKey = StringTable.Get(362348);
		private static readonly string IncludeDisabledItemsKey = StringTable.Get(362426);
		private static readonly string SecondaryPageNotesHeadingKey = StringTable.Get(315722);
		private static readonly string IncludeImagesKey = StringTable.Get(362470);
		private static readonly string ImageHeadingKey = StringTable.Get(362518);
		private static readonly string ImageCaptionKey = StringTable.Get(362566);
		private static readonly string ImageFormatKey = StringTable.Get(315902);
		private static readonly string IncludeLegendKey = StringTable.Get(362610);
		private static readonly string LegendHeadingKey = StringTable.Get(362668);
		private static readonly string IncludeGlossaryKey = StringTable.Get(362706);
		private static readonly string GlossaryHeadingKey = StringTable.Get(362762);
		private static readonly string IncludeAppendixKey = StringTable.Get(362798);
		private static readonly string AppendixHeadingKey = StringTable.Get(362856);
		private static readonly string IncludeChangeLogKey = StringTable.Get(362902);

		/// <summary>
		/// Ids of the pages the document covers. The PageIds getter prunes it in place, and its
		/// setter replaces the list object itself.
		/// </summary>
		private ArrayList m_pageIds = new ArrayList();
		/// <summary>
		/// Rebuilt from Document.PageFragmentAnnotationFieldSet each time PrototypeFieldSet is
		/// read. WriteRecord passes this field straight to WriteAnnotationFieldSets without
		/// rebuilding it first.
		/// </summary>
		private List<IAnnotationField> m_prototypeFieldSet = new List<IAnnotationField>();
		private List<IAnnotationField> m_diagramObjectFieldSet = new List<IAnnotationField>();
		private string m_title = "";
		/// <summary>
		/// Starts at 1. WriteRecord stores it with RecordValue.Create, and ReadRecord casts it back
		/// to int.
		/// </summary>
		private int m_mode = 1;
		/// <summary>
		/// IsTemporary, CustomTitle and UseCustomTitle are not written or read by WriteRecord or
		/// ReadRecord here.
		/// </summary>
		private bool m_isTemporary;
		private string m_customTitle = "";
		private bool m_useCustomTitle;
		private bool m_showHeader = true;
		/// <summary>
		/// Heading and caption defaults like this one are built by passing a StringTable entry
		/// through Localizer.Translate when the object is created. A ReadRecord call then
		/// overwrites them with the stored text.
		/// </summary>
		private string m_headerText = Localizer.Translate(StringTable.Get(36764));
		private string m_footerText = Localizer.Translate(StringTable.Get(313684));
		private bool m_showFooter = true;
		private bool m_showPageNumbers;
		private bool m_showDate = true;
		private bool m_includePages = true;
		private bool m_includePageNotes = true;
		private string m_pagesHeading = Localizer.Translate(StringTable.Get(32758));
		private string m_pageNotesHeading = Localizer.Translate(StringTable.Get(149582));
		private bool m_includeScreenshots = true;
		private bool m_includeInteractions = true;
		private bool m_includeMasters = true;
		/// <summary>
		/// Readonly and exposed without a setter, so callers and ReadRecord change this one list in
		/// place rather than replacing it.
		/// </summary>
		private readonly ArrayList m_masterIds = new ArrayList();
		private bool m_includeEmptySections;
		private bool m_includeMasterNotes = true;
		private bool m_includeMasterScreenshots = true;
		private bool m_includeMasterInteractions;
		private bool m_includeWidgetTables = true;
		private string m_widgetTablesHeading = Localizer.Translate(StringTable.Get(313706));
		private bool m_includeWidgetNotes = true;
		private bool m_includeHiddenWidgets;
		private bool m_includeMasterWidgets;
		private bool m_includeFootnotes = true;
		private string m_footnotesHeading = Localizer.Translate(StringTable.Get(312970));
		private bool m_includeTableOfContents = true;
		private bool m_includeCoverPage;
		private bool m_includeSitemap;
		private string m_sitemapHeading = Localizer.Translate(StringTable.Get(35432));
		private bool m_includeVariables = true;
		private bool m_includeDisabledItems;
		private string m_variablesHeading = Localizer.Translate(StringTable.Get(32758));
		private bool m_includeImages;
		private string m_imageHeading = Localizer.Translate(StringTable.Get(361540));
		private string m_imageCaption = Localizer.Translate(StringTable.Get(361574));
		private string m_imageFormat = Localizer.Translate(StringTable.Get(361608));
		private bool m_includeLegend;
		private string m_legendHeading = Localizer.Translate(StringTable.Get(84584));
		private bool m_includeGlossary;
		private string m_glossaryHeading = Localizer.Translate(StringTable.Get(84626));
		private bool m_includeAppendix = true;
		private string m_appendixHeading = Localizer.Translate(StringTable.Get(32726));
		private bool m_includeChangeLog = true;

		/// <summary>
		/// Both constructors only hand their arguments to the base class. Every setting starts from
		/// the field initialisers above until ReadRecord runs.
		/// </summary>
		public Page(RecordContext context) : base(context)
		{
		}

		public Page(Guid pageId, Guid libId) : base(pageId, libId)
		{
		}

		public override string TypeName
		{
			get
			{
				return "Page";
			}
		}

		public string Title
		{
			get
			{
				return this.m_title;
			}
			set
			{
				this.m_title = value;
			}
		}

		public int Mode
		{
			get
			{
				return this.m_mode;
			}
			set
			{
				this.m_mode = value;
			}
		}

		public bool IsTemporary
		{
			get
			{
				return this.m_isTemporary;
			}
			set
			{
				this.m_isTemporary = value;
			}
		}

		public string CustomTitle
		{
			get
			{
				return this.m_customTitle;
			}
			set
			{
				this.m_customTitle = value;
			}
		}

		public bool UseCustomTitle
		{
			get
			{
				return this.m_useCustomTitle;
			}
			set
			{
				this.m_useCustomTitle = value;
			}
		}

		/// <summary>
		/// Picks CustomTitle when UseCustomTitle is true and Title otherwise. For example, with
		/// Title "Spec", CustomTitle "Draft" and UseCustomTitle false, it returns "Spec".
		/// </summary>
		public string DisplayTitle
		{
			get
			{
				if (this.UseCustomTitle)
				{
					return this.CustomTitle;
				}
				return this.Title;
			}
		}

		public bool ShowHeader
		{
			get
			{
				return this.m_showHeader;
			}
			set
			{
				this.m_showHeader = value;
			}
		}

		public string HeaderText
		{
			get
			{
				return this.m_headerText;
			}
			set
			{
				this.m_headerText = value;
			}
		}

		public string FooterText
		{
			get
			{
				return this.m_footerText;
			}
			set
			{
				this.m_footerText = value;
			}
		}

		public bool ShowFooter
		{
			get
			{
				return this.m_showFooter;
			}
			set
			{
				this.m_showFooter = value;
			}
		}

		public bool ShowPageNumbers
		{
			get
			{
				return this.m_showPageNumbers;
			}
			set
			{
				this.m_showPageNumbers = value;
			}
		}

		public bool ShowDate
		{
			get
			{
				return this.m_showDate;
			}
			set
			{
				this.m_showDate = value;
			}
		}

		/// <summary>
		/// Reading this property changes the list: RemoveMissingPages first drops ids the document
		/// no longer has. Each read therefore needs a reachable Document, and it costs one lookup
		/// of the document's page ids.
		/// </summary>
		public ArrayList PageIds
		{
			get
			{
				this.RemoveMissingPages();
				return this.m_pageIds;
			}
			set
			{
				this.m_pageIds = value;
			}
		}

		public bool IncludePages
		{
			get
			{
				return this.m_includePages;
			}
			set
			{
				this.m_includePages = value;
			}
		}

		public bool IncludePageNotes
		{
			get
			{
				return this.m_includePageNotes;
			}
			set
			{
				this.m_includePageNotes = value;
			}
		}

		public string PagesHeading
		{
			get
			{
				return this.m_pagesHeading;
			}
			set
			{
				this.m_pagesHeading = value;
			}
		}

		public string PageNotesHeading
		{
			get
			{
				return this.m_pageNotesHeading;
			}
			set
			{
				this.m_pageNotesHeading = value;
			}
		}

		public bool IncludeScreenshots
		{
			get
			{
				return this.m_includeScreenshots;
			}
			set
			{
				this.m_includeScreenshots = value;
			}
		}

		public bool IncludeInteractions
		{
			get
			{
				return this.m_includeInteractions;
			}
			set
			{
				this.m_includeInteractions = value;
			}
		}

		public bool IncludeMasters
		{
			get
			{
				return this.m_includeMasters;
			}
			set
			{
				this.m_includeMasters = value;
			}
		}

		/// <summary>
		/// Unlike PageIds, this getter does no pruning, so ids of removed masters stay in the list.
		/// </summary>
		public ArrayList MasterIds
		{
			get
			{
				return this.m_masterIds;
			}
		}

		public bool IncludeEmptySections
		{
			get
			{
				return this.m_includeEmptySections;
			}
			set
			{
				this.m_includeEmptySections = value;
			}
		}

		public bool IncludeMasterNotes
		{
			get
			{
				return this.m_includeMasterNotes;
			}
			set
			{
				this.m_includeMasterNotes = value;
			}
		}

		public bool IncludeMasterScreenshots
		{
			get
			{
				return this.m_includeMasterScreenshots;
			}
			set
			{
				this.m_includeMasterScreenshots = value;
			}
		}

		/// <summary>
		/// Reading rebuilds the stored list through UpdatePrototypeFieldSet. A list assigned
		/// through the setter is therefore passed back through that rebuild on the next read.
		/// </summary>
		public List<IAnnotationField> PrototypeFieldSet
		{
			get
			{
				this.UpdatePrototypeFieldSet();
				return this.m_prototypeFieldSet;
			}
			set
			{
				this.m_prototypeFieldSet = value;
			}
		}

		public bool IncludeMasterInteractions
		{
			get
			{
				return this.m_includeMasterInteractions;
			}
			set
			{
				this.m_includeMasterInteractions = value;
			}
		}

		public bool IncludeWidgetTables
		{
			get
			{
				return this.m_includeWidgetTables;
			}
			set
			{
				this.m_includeWidgetTables = value;
			}
		}

		public string WidgetTablesHeading
		{
			get
			{
				return this.m_widgetTablesHeading;
			}
			set
			{
				this.m_widgetTablesHeading = value;
			}
		}

		public bool IncludeWidgetNotes
		{
			get
			{
				return this.m_includeWidgetNotes;
			}
			set
			{
				this.m_includeWidgetNotes = value;
			}
		}

		public bool IncludeHiddenWidgets
		{
			get
			{
				return this.m_includeHiddenWidgets;
			}
			set
			{
				this.m_includeHiddenWidgets = value;
			}
		}

		public bool IncludeMasterWidgets
		{
			get
			{
				return this.m_includeMasterWidgets;
			}
			set
			{
				this.m_includeMasterWidgets = value;
			}
		}

		public bool IncludeFootnotes
		{
			get
			{
				return this.m_includeFootnotes;
			}
			set
			{
				this.m_includeFootnotes = value;
			}
		}

		public string FootnotesHeading
		{
			get
			{
				return this.m_footnotesHeading;
			}
			set
			{
				this.m_footnotesHeading = value;
			}
		}

		/// <summary>
		/// Like PrototypeFieldSet, each read first rebuilds the list, here through
		/// UpdateDiagramObjectFieldSet.
		/// </summary>
		public List<IAnnotationField> DiagramObjectFieldSet
		{
			get
			{
				this.UpdateDiagramObjectFieldSet();
				return this.m_diagramObjectFieldSet;
			}
			set
			{
				this.m_diagramObjectFieldSet = value;
			}
		}

		public bool IncludeTableOfContents
		{
			get
			{
				return this.m_includeTableOfContents;
			}
			set
			{
				this.m_includeTableOfContents = value;
			}
		}

		public bool IncludeCoverPage
		{
			get
			{
				return this.m_includeCoverPage;
			}
			set
			{
				this.m_includeCoverPage = value;
			}
		}

		public bool IncludeSitemap
		{
			get
			{
				return this.m_includeSitemap;
			}
			set
			{
				this.m_includeSitemap = value;
			}
		}

		public string SitemapHeading
		{
			get
			{
				return this.m_sitemapHeading;
			}
			set
			{
				this.m_sitemapHeading = value;
			}
		}

		public bool IncludeVariables
		{
			get
			{
				return this.m_includeVariables;
			}
			set
			{
				this.m_includeVariables = value;
			}
		}

		public bool IncludeDisabledItems
		{
			get
			{
				return this.m_includeDisabledItems;
			}
			set
			{
				this.m_includeDisabledItems = value;
			}
		}

		public string VariablesHeading
		{
			get
			{
				return this.m_variablesHeading;
			}
			set
			{
				this.m_variablesHeading = value;
			}
		}

		public bool IncludeImages
		{
			get
			{
				return this.m_includeImages;
			}
			set
			{
				this.m_includeImages = value;
			}
		}

		public string ImageHeading
		{
			get
			{
				return this.m_imageHeading;
			}
			set
			{
				this.m_imageHeading = value;
			}
		}

		public string ImageCaption
		{
			get
			{
				return this.m_imageCaption;
			}
			set
			{
				this.m_imageCaption = value;
			}
		}

		public string ImageFormat
		{
			get
			{
				return this.m_imageFormat;
			}
			set
			{
				this.m_imageFormat = value;
			}
		}

		public bool IncludeLegend
		{
			get
			{
				return this.m_includeLegend;
			}
			set
			{
				this.m_includeLegend = value;
			}
		}

		public string LegendHeading
		{
			get
			{
				return this.m_legendHeading;
			}
			set
			{
				this.m_legendHeading = value;
			}
		}

		public bool IncludeGlossary
		{
			get
			{
				return this.m_includeGlossary;
			}
			set
			{
				this.m_includeGlossary = value;
			}
		}

		public string GlossaryHeading
		{
			get
			{
				return this.m_glossaryHeading;
			}
			set
			{
				this.m_glossaryHeading = value;
			}
		}

		public bool IncludeAppendix
		{
			get
			{
				return this.m_includeAppendix;
			}
			set
			{
				this.m_includeAppendix = value;
			}
		}

		public string AppendixHeading
		{
			get
			{
				return this.m_appendixHeading;
			}
			set
			{
				this.m_appendixHeading = value;
			}
		}

		public bool IncludeChangeLog
		{
			get
			{
				return this.m_includeChangeLog;
			}
			set
			{
				this.m_includeChangeLog = value;
			}
		}

		/// <summary>
		/// Casts whatever GetDocument returns to IDocument. RemoveMissingPages and both field-set
		/// updates depend on this cast succeeding.
		/// </summary>
		public IDocument Document
		{
			get
			{
				return (IDocument)this.GetDocument();
			}
		}

		/// <summary>
		/// Builds a fresh set of fields from the document's page-fragment field set. It then hands
		/// that set, the current list and two empty special-field arrays to
		/// UpdateAnnotationFieldSet, which updates m_prototypeFieldSet.
		/// </summary>
		private void UpdatePrototypeFieldSet()
		{
			var pagesSet = Document.PageFragmentAnnotationFieldSet.CreateFields();
			UpdateAnnotationFieldSet(m_prototypeFieldSet, pagesSet, new AnnotationTableSpecialField[0], new AnnotationTableSpecialField[0]);
		}

		/// <summary>
		/// A new two-element array, Name and Interactions, is returned on each read. Only the
		/// diagram-object update passes these in; the prototype update passes an empty array in the
		/// same position.
		/// </summary>
		public IEnumerable<AnnotationTableSpecialField> DiagramObjectNonConfigurableFields
		{
			get
			{
				return new[] { AnnotationTableSpecialField.Name, AnnotationTableSpecialField.Interactions };
			}
		}

		/// <summary>
		/// Same flow as UpdatePrototypeFieldSet, but it starts from
		/// Document.DiagramObjectAnnotationFieldSet and passes DiagramObjectNonConfigurableFields
		/// as the third argument.
		/// </summary>
		private void UpdateDiagramObjectFieldSet()
		{
			var outlinesSet = Document.DiagramObjectAnnotationFieldSet.CreateFields();
			UpdateAnnotationFieldSet(m_diagramObjectFieldSet, outlinesSet, DiagramObjectNonConfigurableFields, new AnnotationTableSpecialField[0]);
		}

		/// <summary>
		/// Drops every id in m_pageIds that Document.GetPageIds does not return. It works in two
		/// passes because an ArrayList enumerator throws if the list changes while it is being
		/// enumerated.
		/// </summary>
		private void RemoveMissingPages()
		{
			Guid[] existingPageIds = Document.GetPageIds();
			var missingPageIds = new ArrayList();
			// First pass: collect the missing ids. For example, with m_pageIds {A, B, C} and the
			// document holding {A, C}, only B is collected. Each lookup is a linear Array.IndexOf,
			// so the cost grows with both list sizes.
			foreach (Guid pageId in m_pageIds)
			{
				if (Array.IndexOf(existingPageIds, pageId) < 0)
				{
					missingPageIds.Add(pageId);
				}
			}
			// Second pass: ArrayList.Remove deletes only the first match. A duplicated missing id
			// was collected once for each occurrence, so every copy is removed. In the example
			// above the list ends as {A, C}.
			foreach (Guid pageId in missingPageIds)
			{
				m_pageIds.Remove(pageId);
			}
		}

		/// <summary>
		/// Stores every persisted setting in the record after the base class has written its own
		/// part. Booleans are stored as their ToString text, while Mode and the ids go through
		/// RecordValue.Create.
		/// </summary>
		public override void WriteRecord()
		{
			base.WriteRecord();
			GetRecord().Set(TitleKey, RecordValue.FromObject(Title));
			GetRecord().Set(ModeKey, RecordValue.Create(Mode));
			GetRecord().Set(ShowHeaderKey, RecordValue.FromObject(ShowHeader.ToString()));
			GetRecord().Set(ShowFooterKey, RecordValue.FromObject(ShowFooter.ToString()));
			GetRecord().Set(ShowPageNumbersKey, RecordValue.FromObject(ShowPageNumbers.ToString()));
			GetRecord().Set(HeaderTextKey, RecordValue.FromObject(HeaderText));
			GetRecord().Set(FooterTextKey, RecordValue.FromObject(FooterText));
			GetRecord().Set(ShowDateKey, RecordValue.FromObject(ShowDate.ToString()));

			// A new RecordArray is attached under PageIdsKey and then filled from m_pageIds. This
			// reads the field directly, so no pruning against the document happens while writing.
			var pageIds = new RecordArray();
			GetRecord().Set(PageIdsKey, pageIds);
			foreach (Guid pageId in m_pageIds)
			{
				pageIds.Add(RecordValue.Create(pageId));
			}

			GetRecord().Set(IncludePagesKey, RecordValue.FromObject(IncludePages.ToString()));
			GetRecord().Set(IncludePageNotesKey, RecordValue.FromObject(IncludePageNotes.ToString()));
			GetRecord().Set(IncludeScreenshotsKey, RecordValue.FromObject(IncludeScreenshots.ToString()));
			GetRecord().Set(IncludeInteractionsKey, RecordValue.FromObject(IncludeInteractions.ToString()));
			GetRecord().Set(IncludeEmptySectionsKey, RecordValue.FromObject(IncludeEmptySections.ToString()));
			GetRecord().Set(IncludeMasterNotesKey, RecordValue.FromObject(IncludeMasterNotes.ToString()));
			GetRecord().Set(PagesHeadingKey, RecordValue.FromObject(PagesHeading));
			GetRecord().Set(PageNotesHeadingKey, RecordValue.FromObject(PageNotesHeading));
			GetRecord().Set(IncludeMastersKey, RecordValue.FromObject(IncludeMasters.ToString()));

			// Master ids are written the same way, one RecordValue per Guid, in list order.
			var masterIds = new RecordArray();
			GetRecord().Set(MasterIdsKey, masterIds);
			foreach (Guid masterId in MasterIds)
			{
				masterIds.Add(RecordValue.Create(masterId));
			}

			GetRecord().Set(IncludeMasterScreenshotsKey, RecordValue.FromObject(IncludeMasterScreenshots.ToString()));
			GetRecord().Set(IncludeMasterInteractionsKey, RecordValue.FromObject(IncludeMasterInteractions.ToString()));
			GetRecord().Set(IncludeWidgetTablesKey, RecordValue.FromObject(IncludeWidgetTables.ToString()));
			GetRecord().Set(IncludeWidgetNotesKey, RecordValue.FromObject(IncludeWidgetNotes.ToString()));
			GetRecord().Set(IncludeHiddenWidgetsKey, RecordValue.FromObject(IncludeHiddenWidgets.ToString()));
			GetRecord().Set(WidgetTablesHeadingKey, RecordValue.FromObject(WidgetTablesHeading));
			GetRecord().Set(IncludeMasterWidgetsKey, RecordValue.FromObject(IncludeMasterWidgets.ToString()));
			GetRecord().Set(IncludeFootnotesKey, RecordValue.FromObject(IncludeFootnotes.ToString()));
			GetRecord().Set(FootnotesHeadingKey, RecordValue.FromObject(FootnotesHeading));
			GetRecord().Set(IncludeTableOfContentsKey, RecordValue.FromObject(IncludeTableOfContents.ToString()));
			GetRecord().Set(IncludeCoverPageKey, RecordValue.FromObject(IncludeCoverPage.ToString()));
			// Both annotation field lists are written here, between the cover-page and sitemap
			// settings, using the stored fields as they are without a rebuild.
			WriteAnnotationFieldSets(m_diagramObjectFieldSet, m_prototypeFieldSet);
			GetRecord().Set(IncludeSitemapKey, RecordValue.FromObject(IncludeSitemap.ToString()));
			GetRecord().Set(SitemapHeadingKey, RecordValue.FromObject(SitemapHeading));
			GetRecord().Set(IncludeVariablesKey, RecordValue.FromObject(IncludeVariables.ToString()));
			GetRecord().Set(IncludeDisabledItemsKey, RecordValue.FromObject(IncludeDisabledItems.ToString()));
			// PageNotesHeading is written a second time, under SecondaryPageNotesHeadingKey, so
			// the record holds the same text under two keys.
			GetRecord().Set(SecondaryPageNotesHeadingKey, RecordValue.FromObject(PageNotesHeading));
			GetRecord().Set(IncludeImagesKey, RecordValue.FromObject(IncludeImages.ToString()));
			GetRecord().Set(ImageHeadingKey, RecordValue.FromObject(ImageHeading));
			GetRecord().Set(ImageCaptionKey, RecordValue.FromObject(ImageCaption));
			GetRecord().Set(ImageFormatKey, RecordValue.FromObject(ImageFormat));
			GetRecord().Set(IncludeLegendKey, RecordValue.FromObject(IncludeLegend.ToString()));
			GetRecord().Set(LegendHeadingKey, RecordValue.FromObject(LegendHeading));
			GetRecord().Set(IncludeGlossaryKey, RecordValue.FromObject(IncludeGlossary.ToString()));
			GetRecord().Set(GlossaryHeadingKey, RecordValue.FromObject(GlossaryHeading));
			GetRecord().Set(IncludeAppendixKey, RecordValue.FromObject(IncludeAppendix.ToString()));
			GetRecord().Set(AppendixHeadingKey, RecordValue.FromObject(AppendixHeading));
			GetRecord().Set(IncludeChangeLogKey, RecordValue.FromObject(IncludeChangeLog.ToString()));
		}

		/// <summary>
		/// Clears both annotation field lists through ResetAnnotationFieldSets before the base
		/// class initialises the record.
		/// </summary>
		protected override void InitializeRecord()
		{
			ResetAnnotationFieldSets(m_diagramObjectFieldSet, m_prototypeFieldSet);
			base.InitializeRecord();
		}

		/// <summary>
		/// Loads the settings back after the base class has read its part. For page ids, master ids
		/// and the annotation field sets, the values follow the same key order WriteRecord uses.
		/// </summary>
		public override void ReadRecord()
		{
			base.ReadRecord();
			Title = (string)GetRecord().Get(TitleKey);
			Mode = (int)GetRecord().Get(ModeKey);
			ShowHeader = (bool)GetRecord().Get(ShowHeaderKey);
			ShowFooter = (bool)GetRecord().Get(ShowFooterKey);
			ShowPageNumbers = (bool)GetRecord().Get(ShowPageNumbersKey);
			HeaderText = (string)GetRecord().Get(HeaderTextKey);
			FooterText = (string)GetRecord().Get(FooterTextKey);
			ShowDate = (bool)GetRecord().Get(ShowDateKey);

			// Each stored entry is cast to Guid and appended. Nothing clears m_pageIds first, so
			// the ids are added after anything already in the list.
			foreach (RecordValue pageId in (RecordArray)GetRecord().Get(PageIdsKey))
			{
				m_pageIds.Add((Guid)pageId);
			}

			// IncludePages, IncludeMasterNotes, IncludeMasterInteractions and IncludeChangeLog are
			// each guarded by a null check, so a record without that key keeps the field's
			// default. The other keys are cast with no such check, so they are expected to be
			// present.
			if (GetRecord().Get(IncludePagesKey) != null)
			{
				IncludePages = (bool)GetRecord().Get(IncludePagesKey);
			}
			IncludePageNotes = (bool)GetRecord().Get(IncludePageNotesKey);
			IncludeScreenshots = (bool)GetRecord().Get(IncludeScreenshotsKey);
			IncludeInteractions = (bool)GetRecord().Get(IncludeInteractionsKey);
			IncludeEmptySections = (bool)GetRecord().Get(IncludeEmptySectionsKey);
			PagesHeading = (string)GetRecord().Get(PagesHeadingKey);
			PageNotesHeading = (string)GetRecord().Get(PageNotesHeadingKey);
			IncludeMasters = (bool)GetRecord().Get(IncludeMastersKey);

			// Master entries are enumerated as RecordToken and cast to Guid. Like page ids, they
			// are appended to the existing MasterIds list.
			foreach (RecordToken masterId in (RecordArray)GetRecord().Get(MasterIdsKey))
			{
				MasterIds.Add((Guid)masterId);
			}

			if (GetRecord().Get(IncludeMasterNotesKey) != null)
			{
				IncludeMasterNotes = (bool)GetRecord().Get(IncludeMasterNotesKey);
			}
			IncludeMasterScreenshots = (bool)GetRecord().Get(IncludeMasterScreenshotsKey);
			if (GetRecord().Get(IncludeMasterInteractionsKey) != null)
			{
				IncludeMasterInteractions = (bool)GetRecord().Get(IncludeMasterInteractionsKey);
			}
			IncludeWidgetTables = (bool)GetRecord().Get(IncludeWidgetTablesKey);
			IncludeWidgetNotes = (bool)GetRecord().Get(IncludeWidgetNotesKey);
			IncludeHiddenWidgets = (bool)GetRecord().Get(IncludeHiddenWidgetsKey);
			WidgetTablesHeading = (string)GetRecord().Get(WidgetTablesHeadingKey);
			IncludeMasterWidgets = (bool)GetRecord().Get(IncludeMasterWidgetsKey);
			IncludeFootnotes = (bool)GetRecord().Get(IncludeFootnotesKey);
			FootnotesHeading = (string)GetRecord().Get(FootnotesHeadingKey);
			// The annotation field sets are read at the same point in the sequence where
			// WriteRecord wrote them.
			ReadAnnotationFieldSets();
			IncludeTableOfContents = (bool)GetRecord().Get(IncludeTableOfContentsKey);
			IncludeCoverPage = (bool)GetRecord().Get(IncludeCoverPageKey);
			IncludeSitemap = (bool)GetRecord().Get(IncludeSitemapKey);
			SitemapHeading = (string)GetRecord().Get(SitemapHeadingKey);
			IncludeVariables = (bool)GetRecord().Get(IncludeVariablesKey);
			IncludeDisabledItems = (bool)GetRecord().Get(IncludeDisabledItemsKey);
			// PageNotesHeading is assigned again, here from SecondaryPageNotesHeadingKey. This
			// later value replaces the one read from PageNotesHeadingKey a few lines earlier.
			PageNotesHeading = (string)GetRecord().Get(SecondaryPageNotesHeadingKey);
			IncludeImages = (bool)GetRecord().Get(IncludeImagesKey);
			ImageHeading = (string)GetRecord().Get(ImageHeadingKey);
			ImageCaption = (string)GetRecord().Get(ImageCaptionKey);
			ImageFormat = (string)GetRecord().Get(ImageFormatKey);
			IncludeLegend = (bool)GetRecord().Get(IncludeLegendKey);
			LegendHeading = (string)GetRecord().Get(LegendHeadingKey);
			IncludeGlossary = (bool)GetRecord().Get(IncludeGlossaryKey);
			GlossaryHeading = (string)GetRecord().Get(GlossaryHeadingKey);
			IncludeAppendix = (bool)GetRecord().Get(IncludeAppendixKey);
			AppendixHeading = (string)GetRecord().Get(AppendixHeadingKey);
			// When this key is absent, IncludeChangeLog keeps its initial value of true.
			if (GetRecord().Get(IncludeChangeLogKey) != null)
			{
				IncludeChangeLog = (bool)GetRecord().Get(IncludeChangeLogKey);
			}
		}
	}
}
