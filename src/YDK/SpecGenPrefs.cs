/*
 * Holds the settings for generating a specification document: many flags, headings and labels with
 * their defaults, plus an ordered list of content entries, page note field selections and widget
 * tables. Reading Contents rebuilds that list. UpdateContents inserts an entry for each enabled
 * content kind in a fixed order, keeping existing entries where they stand, then removes entries
 * whose flag is off or whose field or table is gone. After a load, OnLoadComplete turns saved
 * selections, widget table columns and legacy page note indexes back into live objects. When a
 * saved ID is not found in the current field set, the field ID-to-name maps kept by
 * SaveFieldNameMaps and LoadFieldNameMaps are used to find the field by name.
 */
namespace YDK
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Quaratia.DocumentModel.SpecGen;

	using Kdn;

	/// <summary>
	/// Both constructors give most fields below a default. Fields not set there start as false,
	/// null or 0, for example includeColumnBreak, generateMasterList, savedPageNoteSelection and
	/// the two field name maps.
	/// </summary>
	[Serializable]
	public class SpecGenPrefs : MryA.pryg
	{
		private bool includeColumnBreak;
		/// <summary>
		/// The setter stores any value; no range is enforced on this ratio or on the image scale
		/// and zoom values below.
		/// </summary>
		private double columnWidthRatio;
		private bool respectShowInGuide;
		private bool includeVisibilityInfo;
		private bool showSecondaryList;
		private bool deleteImagesOnClose;
		private bool respectAdvancedProperties;
		private string logoName;
		private bool includeLinkedPagesToLeft;
		private string imageFolder;
		private bool pageDisplayNameUseBasePageDir;
		/// <summary>
		/// The property setters copy the given sequence into a new list, but the getters hand out
		/// this list itself.
		/// </summary>
		private List<Guid> modifiedCanvasPageIds;
		private bool useParagraphs;
		private bool pageListUseBasePageDir;
		private bool filterColumns;
		private string annotationLabel;
		private bool useFormatting;
		private string pageNoteMergeMode;
		private bool includeModifiedPagesWithoutChanges;
		private bool generatePngs;
		private List<Guid> modifiedPageIds;
		private bool includeReferencesOutOfTree;
		private bool generateImages;
		private bool sortWidgets;
		private bool addImages;
		private bool generateAllAdaptiveViews;
		private bool generatePageNotes;
		/// <summary>
		/// One entry per page fragment annotation field or special field, each with a Selected
		/// flag. UpdateContents gives every selected one its own page note entry in contents.
		/// </summary>
		private List<jryD.SelectableObject> pageNoteSelection;
		private bool addCustomPageProperties;
		private bool generatePageInteractions;
		private string customNoteLabel;
		private bool includeHiddenWidgets;
		private bool includeNotedWidgetsOnly;
		private bool respectContainerBounds;
		private bool generateScreenshot;
		private string screenshotHeading;
		private bool includeActionInstructions;
		private bool useColumnBreaks;
		private bool abbreviateStates;
		private bool includeLinksLocally;
		private bool includeInteractionPrintLink;
		private double imageScaleFactor;
		private double imageZoom;
		private bool includeRelationLinks;
		private bool useGeneratedPageNameAsDisplayName;
		private bool hyperlinkUseBasePageDir;
		private bool includePageElements;
		private bool includeNotesForFlowShapes;
		private bool generateWidgetTables;
		/// <summary>
		/// Ordered. The WidgetTables setter tells each table its index and the total count. Code
		/// that edits this list directly leaves those numbers as they were.
		/// </summary>
		private List<GIl.YIj> widgetTables;
		/// <summary>
		/// This flag and legacyNotesColumn are applied to every widget table by
		/// RestoreWidgetTables, and only when legacyColumnSettings is set.
		/// </summary>
		private bool legacyNameColumn;
		private bool legacyNotesColumn;
		private string objectIdFieldHeading;
		private string adaptiveViewChangesHeading;
		private string nameHeading;
		private string eventHeading;
		private string adaptiveStateHeading;
		private string actionHeading;
		private string caseHeading;
		private string descriptionHeading;
		private bool includeFlowShapeNames;
		private bool generateMasterList;
		private string widgetInteractionsHeading;
		private bool legacyAdaptiveChanges;
		private string showHideHeading;
		private string moveHeading;
		private string conditionalChangesHeading;
		/// <summary>
		/// RestoreWidgetTables appends an extra adaptive table only when legacyAdaptiveTable is set
		/// together with this flag or legacyAdaptiveMove.
		/// </summary>
		private bool legacyAdaptiveShowHide;
		/// <summary>
		/// This prefix and adaptiveHeaderSuffix wrap the text used for the legacy adaptive table's
		/// header; their defaults are HTML table cell markup.
		/// </summary>
		private string adaptiveHeaderPrefix;
		private bool legacyAdaptiveMove;
		private string adaptiveHeaderSuffix;
		private bool includeScreenshotFootnotes;
		private bool cropScreenshots;
		private bool quietMode;
		private bool includeWidgetTableHeader;
		private bool generateMasterUsage;
		private string masterUsagePrefix;
		private string masterUsageSuffix;
		private string windowPositionParam;
		private bool mergeFragmentAndPageNote;
		private bool adjustForOverlappingDynamicPanels;
		private bool showLogo;
		/// <summary>
		/// The ordered document body. Each pair holds a content type and an item: the annotation
		/// field for page notes, the table object for widget tables, and null for every other kind.
		/// </summary>
		private List<ValueTypes.ValuePair<ContentType, object>> contents;
		private bool legacyColumnSettings;
		private bool legacyAdaptiveTable;
		/// <summary>
		/// Maps an index in contents to the text of a page fragment field ID. The dictionary keeps
		/// its keys sorted, so RestorePageNoteContents collects indexes in ascending order and can
		/// remove them back to front.
		/// </summary>
		private readonly Wintellect.PowerCollections.OrderedDictionary<int, string> legacyPageNoteIds;
		/// <summary>
		/// Maps field IDs to field names for diagram object annotation fields;
		/// pageFragmentFieldNames does the same for page fragment fields. Both are built by
		/// SaveFieldNameMaps or LoadFieldNameMaps and stay null until one of them runs. The restore
		/// methods read them only when an ID is missing from the current field set.
		/// </summary>
		private SortedList diagramObjectFieldNames;
		private SortedList pageFragmentFieldNames;
		/// <summary>
		/// Saved page note entries, each a PersistMap holding Checked and Source, plus ID or Value.
		/// RestorePageNoteSelection is the only reader.
		/// </summary>
		private LzU.lzJ savedPageNoteSelection;

		public bool ShowSecondaryList
		{
			get
			{
				return showSecondaryList;
			}
			set
			{
				showSecondaryList = value;
			}
		}

		public bool GenerateAllAdaptiveViews
		{
			get
			{
				return generateAllAdaptiveViews;
			}
			set
			{
				generateAllAdaptiveViews = value;
			}
		}

		public bool HyperlinkUseBasePageDir
		{
			get
			{
				return hyperlinkUseBasePageDir;
			}
			set
			{
				hyperlinkUseBasePageDir = value;
			}
		}

		public bool IncludePageElements
		{
			get
			{
				return includePageElements;
			}
			set
			{
				includePageElements = value;
			}
		}

		public bool IncludeNotesForFlowShapes
		{
			get
			{
				return includeNotesForFlowShapes;
			}
			set
			{
				includeNotesForFlowShapes = value;
			}
		}

		/// <summary>
		/// Sets the defaults, then makes one widget table headed with the i2JE result of
		/// "Documentation Properties". The table is assigned through the WidgetTables setter, so
		/// each table in the assigned sequence receives its index and the count.
		/// </summary>
		public SpecGenPrefs(SzW.rz2 owner) : base(owner)
		{
			Lraj.eraw.uYtZJ6();

			// The second constructor repeats these defaults one for one, so a changed default has
			// to be changed in both places.
			columnWidthRatio = 0.5;
			deleteImagesOnClose = true;
			respectAdvancedProperties = true;
			logoName = DfF.nf1.i2JE("SpecGenLogo");
			includeLinkedPagesToLeft = true;
			imageFolder = DfF.nf1.i2JE("images/");
			pageDisplayNameUseBasePageDir = true;
			modifiedCanvasPageIds = new List<Guid>(0);
			useParagraphs = true;
			pageListUseBasePageDir = true;
			filterColumns = true;
			annotationLabel = DfF.nf1.i2JE("annotation");
			useFormatting = true;
			pageNoteMergeMode = DfF.nf1.i2JE("PageFragNamesWithMergedPageNote");
			includeModifiedPagesWithoutChanges = true;
			generatePngs = true;
			modifiedPageIds = new List<Guid>(0);
			sortWidgets = true;
			addImages = true;
			generatePageNotes = true;
			pageNoteSelection = new List<jryD.SelectableObject>(0);
			generatePageInteractions = true;
			customNoteLabel = DfF.nf1.i2JE("Notes");
			generateScreenshot = true;
			screenshotHeading = DfF.nf1.i2JE("Screenshot");
			includeActionInstructions = true;
			includeLinksLocally = true;
			includeInteractionPrintLink = true;
			imageScaleFactor = 0.8;
			imageZoom = 1;
			includeRelationLinks = true;
			useGeneratedPageNameAsDisplayName = true;
			generateWidgetTables = true;
			widgetTables = new List<GIl.YIj>(0);
			legacyNameColumn = true;
			objectIdFieldHeading = DfF.nf1.i2JE("Headings");
			adaptiveViewChangesHeading = DfF.nf1.i2JE("Adaptive states");
			nameHeading = DfF.nf1.i2JE("Action");
			eventHeading = DfF.nf1.i2JE("Event");
			adaptiveStateHeading = DfF.nf1.i2JE("Adaptive State");
			actionHeading = DfF.nf1.i2JE("Action");
			caseHeading = DfF.nf1.i2JE("Action");
			descriptionHeading = DfF.nf1.i2JE("Description");
			includeFlowShapeNames = true;
			widgetInteractionsHeading = DfF.nf1.i2JE("Interaction logic on widgets");
			showHideHeading = DfF.nf1.i2JE("Widgets conditionally show/hide widgets");
			moveHeading = DfF.nf1.i2JE("Widgets conditionally move widgets");
			conditionalChangesHeading = DfF.nf1.i2JE("Widget conditional changes");
			adaptiveHeaderPrefix = DfF.nf1.i2JE("<td class=\"condition\" colspan=\"4\"> <b>");
			adaptiveHeaderSuffix = DfF.nf1.i2JE("</b></td>");
			includeScreenshotFootnotes = true;
			includeWidgetTableHeader = true;
			masterUsagePrefix = DfF.nf1.i2JE("Master usage - ");
			masterUsageSuffix = DfF.nf1.i2JE("child pages include this master");
			windowPositionParam = DfF.nf1.i2JE("windowMinMinimum");
			mergeFragmentAndPageNote = true;
			adjustForOverlappingDynamicPanels = true;
			showLogo = true;
			contents = new List<ValueTypes.ValuePair<ContentType, object>>();
			legacyPageNoteIds = new Wintellect.PowerCollections.OrderedDictionary<int, string>();

			GIl.YIj defaultTable = new GIl.YIj(TngZ());
			defaultTable.Header = DfF.nf1.i2JE("Documentation Properties");
			WidgetTables = FHt.jHD.B2eT<GIl.YIj>(defaultTable);
			// Runs after every field default so that its property assignments win over them.
			ApplyDefaults();
		}

		/// <summary>
		/// Used when a stored document is read: the same defaults, less the default widget table
		/// (as C's boQ), are set first, and the values read from the file replace them afterwards.
		/// </summary>
		public SpecGenPrefs(SzW.rz2 owner, Guid id) : base(owner, id)
		{
			Lraj.eraw.uYtZJ6();

			columnWidthRatio = 0.5;
			deleteImagesOnClose = true;
			respectAdvancedProperties = true;
			logoName = DfF.nf1.i2JE("SpecGenLogo");
			includeLinkedPagesToLeft = true;
			imageFolder = DfF.nf1.i2JE("images/");
			pageDisplayNameUseBasePageDir = true;
			modifiedCanvasPageIds = new List<Guid>(0);
			useParagraphs = true;
			pageListUseBasePageDir = true;
			filterColumns = true;
			annotationLabel = DfF.nf1.i2JE("annotation");
			useFormatting = true;
			pageNoteMergeMode = DfF.nf1.i2JE("PageFragNamesWithMergedPageNote");
			includeModifiedPagesWithoutChanges = true;
			generatePngs = true;
			modifiedPageIds = new List<Guid>(0);
			sortWidgets = true;
			addImages = true;
			generatePageNotes = true;
			pageNoteSelection = new List<jryD.SelectableObject>(0);
			generatePageInteractions = true;
			customNoteLabel = DfF.nf1.i2JE("Notes");
			generateScreenshot = true;
			screenshotHeading = DfF.nf1.i2JE("Screenshot");
			includeActionInstructions = true;
			includeLinksLocally = true;
			includeInteractionPrintLink = true;
			imageScaleFactor = 0.8;
			imageZoom = 1;
			includeRelationLinks = true;
			useGeneratedPageNameAsDisplayName = true;
			generateWidgetTables = true;
			widgetTables = new List<GIl.YIj>(0);
			legacyNameColumn = true;
			objectIdFieldHeading = DfF.nf1.i2JE("Headings");
			adaptiveViewChangesHeading = DfF.nf1.i2JE("Adaptive states");
			nameHeading = DfF.nf1.i2JE("Action");
			eventHeading = DfF.nf1.i2JE("Event");
			adaptiveStateHeading = DfF.nf1.i2JE("Adaptive State");
			actionHeading = DfF.nf1.i2JE("Action");
			caseHeading = DfF.nf1.i2JE("Action");
			descriptionHeading = DfF.nf1.i2JE("Description");
			includeFlowShapeNames = true;
			widgetInteractionsHeading = DfF.nf1.i2JE("Interaction logic on widgets");
			showHideHeading = DfF.nf1.i2JE("Widgets conditionally show/hide widgets");
			moveHeading = DfF.nf1.i2JE("Widgets conditionally move widgets");
			conditionalChangesHeading = DfF.nf1.i2JE("Widget conditional changes");
			adaptiveHeaderPrefix = DfF.nf1.i2JE("<td class=\"condition\" colspan=\"4\"> <b>");
			adaptiveHeaderSuffix = DfF.nf1.i2JE("</b></td>");
			includeScreenshotFootnotes = true;
			includeWidgetTableHeader = true;
			masterUsagePrefix = DfF.nf1.i2JE("Master usage - ");
			masterUsageSuffix = DfF.nf1.i2JE("child pages include this master");
			windowPositionParam = DfF.nf1.i2JE("windowMinMinimum");
			mergeFragmentAndPageNote = true;
			adjustForOverlappingDynamicPanels = true;
			showLogo = true;
			contents = new List<ValueTypes.ValuePair<ContentType, object>>();
			legacyPageNoteIds = new Wintellect.PowerCollections.OrderedDictionary<int, string>();
			ApplyDefaults();
		}

		/// <summary>
		/// Shared by both constructors as their last step. Here it turns GenerateAllAdaptiveViews
		/// on, which the field defaults leave off.
		/// </summary>
		private void ApplyDefaults()
		{
			GenerateAllAdaptiveViews = true;
		}

		/// <summary>
		/// A read runs UpdateContents first and then returns the stored list itself, so a caller's
		/// edits land in it. A write stores a copy of the given sequence.
		/// </summary>
		public List<ValueTypes.ValuePair<ContentType, object>> Contents
		{
			get
			{
				UpdateContents();
				return contents;
			}
			set
			{
				contents = new List<ValueTypes.ValuePair<ContentType, object>>(value);
			}
		}

		/// <summary>
		/// Works in two passes over contents. First, each enabled kind is inserted in the fixed
		/// order below. The running position jumps past any matching entry already present, so
		/// existing entries keep their place and new ones follow the last entry seen. Second, the
		/// indexes of entries that no longer apply are gathered and removed.
		/// </summary>
		private void UpdateContents()
		{
			// Example, for contents that start empty: page notes A and B are selected,
			// interactions and screenshot are on, and there are no widget tables. The first pass
			// gives [PageNote A, PageNote B, PageInteractions, Screenshot], unless the enum's
			// default value moves a step in InsertContent.
			int position = 0;
			if (generatePageNotes)
			{
				position = InsertContent(ContentType.PageNote, position);
			}
			if (generatePageInteractions)
			{
				position = InsertContent(ContentType.PageInteractions, position);
			}
			if (generateMasterUsage)
			{
				position = InsertContent(ContentType.MasterUsage, position);
			}
			if (generateScreenshot)
			{
				position = InsertContent(ContentType.Screenshot, position);
			}
			if (generateWidgetTables)
			{
				position = InsertContent(ContentType.WidgetTable, position);
			}
			if (generateMasterList)
			{
				position = InsertContent(ContentType.MasterList, position);
			}
			if (includeColumnBreak)
			{
				position = InsertContent(ContentType.ColumnBreak, position);
			}

			// Indexes are collected in ascending order because the scan runs forward, which the
			// back-to-front removal below depends on.
			List<int> obsolete = new List<int>();
			for (int index = 0; index < contents.Count; index++)
			{
				ValueTypes.ValuePair<ContentType, object> entry = contents[index];
				switch (entry.First)
				{
					case ContentType.ColumnBreak:
						if (!includeColumnBreak)
						{
							obsolete.Add(index);
						}
						break;
					// A page note survives only when its field is still in PageNoteSelection, that
					// selection is selected and page notes are on. A field missing from the
					// selection list is dropped. Reading PageNoteSelection here refreshes it
					// again.
					case ContentType.PageNote:
						object prop = entry.Second;
						bool found = false;
						foreach (jryD.SelectableObject selection in PageNoteSelection)
						{
							if (selection.GetItem() == prop)
							{
								found = true;
								if (generatePageNotes && selection.Selected)
								{
									break;
								}
								obsolete.Add(index);
							}
						}
						if (!found)
						{
							obsolete.Add(index);
						}
						break;
					case ContentType.PageInteractions:
						if (!GeneratePageInteractions)
						{
							obsolete.Add(index);
						}
						break;
					case ContentType.Screenshot:
						if (!GenerateScreenshot)
						{
							obsolete.Add(index);
						}
						break;
					// A table entry is kept only if it matches one of the current WidgetTables
					// objects with ==. With widget tables off, every table entry is dropped.
					case ContentType.WidgetTable:
						GIl.YIj table = entry.Second as GIl.YIj;
						bool exists = false;
						if (generateWidgetTables)
						{
							foreach (GIl.YIj candidate in WidgetTables)
							{
								if (candidate == table)
								{
									exists = true;
									break;
								}
							}
						}
						if (!exists)
						{
							obsolete.Add(index);
						}
						break;
					case ContentType.MasterList:
						if (!generateMasterList)
						{
							obsolete.Add(index);
						}
						break;
					case ContentType.MasterUsage:
						if (!GenerateMasterUsage)
						{
							obsolete.Add(index);
						}
						break;
					// Any other content kind is left in place.
					default:
						break;
				}
			}
			// Removing from the highest index down keeps the lower collected indexes pointing at
			// the same entries.
			for (int i = obsolete.Count - 1; i >= 0; i--)
			{
				contents.RemoveAt(obsolete[i]);
			}
		}

		/// <summary>
		/// Makes sure entries of the given type exist and returns the position just after the last
		/// one found or inserted. UpdateContents passes that value to its next call. Page notes get
		/// one entry per selected field, widget tables one per table, and any other type one entry
		/// with a null item. Contains and IndexOf depend on the pair's equality.
		/// </summary>
		private int InsertContent(ContentType type, int position)
		{
			// For the enum's default value, the position passed in is discarded. It becomes the
			// slot just after an existing Screenshot entry, or else the middle of the list rounded
			// up. For example, 5 entries give Ceiling(2.5) = 3.
			if (type == default(ContentType))
			{
				ValueTypes.ValuePair<ContentType, object> screenshot = new ValueTypes.ValuePair<ContentType, object>(ContentType.Screenshot, null);
				if (contents.Contains(screenshot))
				{
					position = contents.IndexOf(screenshot) + 1;
				}
				else
				{
					position = (int)Math.Ceiling(contents.Count / (double)2);
				}
			}

			if (type == ContentType.PageNote)
			{
				// Reads the property, which refreshes the selection first. Unselected fields are
				// skipped here; UpdateContents' second pass removes their old entries.
				foreach (jryD.SelectableObject selection in PageNoteSelection)
				{
					if (!selection.Selected)
					{
						continue;
					}
					ValueTypes.ValuePair<ContentType, object> pageNote = new ValueTypes.ValuePair<ContentType, object>(ContentType.PageNote, selection.GetItem());
					if (contents.Contains(pageNote))
					{
						position = contents.IndexOf(pageNote) + 1;
					}
					else
					{
						contents.Insert(position, pageNote);
						position++;
					}
				}
				return position;
			}

			if (type == ContentType.WidgetTable)
			{
				// Iterates the field rather than the property. Each table is matched using the
				// table object as the pair's item.
				foreach (GIl.YIj table in widgetTables)
				{
					ValueTypes.ValuePair<ContentType, object> widgetTable = new ValueTypes.ValuePair<ContentType, object>(ContentType.WidgetTable, table);
					if (contents.Contains(widgetTable))
					{
						position = contents.IndexOf(widgetTable) + 1;
					}
					else
					{
						contents.Insert(position, widgetTable);
						position++;
					}
				}
				return position;
			}

			// Example: contents [PageNote A, Screenshot], position 1 and an absent
			// PageInteractions. The entry is inserted at 1, giving [PageNote A, PageInteractions,
			// Screenshot], and 2 is returned. Had PageInteractions already been at index 1, 2
			// would be returned with no insert.
			ValueTypes.ValuePair<ContentType, object> content = new ValueTypes.ValuePair<ContentType, object>(type, null);
			if (contents.Contains(content))
			{
				return contents.IndexOf(content) + 1;
			}

			contents.Insert(position, content);
			position++;
			return position;
		}

		public bool DeleteImagesOnClose
		{
			get
			{
				return true;
			}
			set
			{
				deleteImagesOnClose = value;
			}
		}

		public bool IncludeColumnBreak
		{
			get
			{
				return includeColumnBreak;
			}
			set
			{
				includeColumnBreak = value;
			}
		}

		public double ColumnWidthRatio
		{
			get
			{
				return columnWidthRatio;
			}
			set
			{
				columnWidthRatio = value;
			}
		}

		public bool RespectAdvancedProperties
		{
			get
			{
				return respectAdvancedProperties;
			}
			set
			{
				respectAdvancedProperties = value;
			}
		}

		public bool UseParagraphs
		{
			get
			{
				return useParagraphs;
			}
			set
			{
				useParagraphs = value;
			}
		}

		public string LogoName
		{
			get
			{
				return logoName;
			}
			set
			{
				logoName = value;
			}
		}

		public bool IncludeLinkedPagesToLeft
		{
			get
			{
				return includeLinkedPagesToLeft;
			}
			set
			{
				includeLinkedPagesToLeft = value;
			}
		}

		public bool PageListUseBasePageDir
		{
			get
			{
				return pageListUseBasePageDir;
			}
			set
			{
				pageListUseBasePageDir = value;
			}
		}

		public string ImageFolder
		{
			get
			{
				return imageFolder;
			}
			set
			{
				imageFolder = value;
			}
		}

		public bool PageDisplayNameUseBasePageDir
		{
			get
			{
				return pageDisplayNameUseBasePageDir;
			}
			set
			{
				pageDisplayNameUseBasePageDir = value;
			}
		}

		/// <summary>
		/// The setter copies the sequence; a null argument makes the List constructor throw
		/// ArgumentNullException.
		/// </summary>
		public IEnumerable<Guid> ModifiedCanvasPageIds
		{
			get
			{
				return modifiedCanvasPageIds;
			}
			set
			{
				modifiedCanvasPageIds = new List<Guid>(value);
			}
		}

		public bool FilterColumns
		{
			get
			{
				return filterColumns;
			}
			set
			{
				filterColumns = value;
			}
		}

		public string AnnotationLabel
		{
			get
			{
				return annotationLabel;
			}
			set
			{
				annotationLabel = value;
			}
		}

		public bool SortWidgets
		{
			get
			{
				return sortWidgets;
			}
			set
			{
				sortWidgets = value;
			}
		}

		public bool UseFormatting
		{
			get
			{
				return useFormatting;
			}
			set
			{
				useFormatting = value;
			}
		}

		public string PageNoteMergeMode
		{
			get
			{
				return pageNoteMergeMode;
			}
			set
			{
				pageNoteMergeMode = value;
			}
		}

		public bool AddImages
		{
			get
			{
				return addImages;
			}
			set
			{
				addImages = value;
			}
		}

		public bool IncludeModifiedPagesWithoutChanges
		{
			get
			{
				return includeModifiedPagesWithoutChanges;
			}
			set
			{
				includeModifiedPagesWithoutChanges = value;
			}
		}

		public bool GeneratePngs
		{
			get
			{
				return generatePngs;
			}
			set
			{
				generatePngs = value;
			}
		}

		public IEnumerable<Guid> ModifiedPageIds
		{
			get
			{
				return modifiedPageIds;
			}
			set
			{
				modifiedPageIds = new List<Guid>(value);
			}
		}

		public bool IncludeReferencesOutOfTree
		{
			get
			{
				return includeReferencesOutOfTree;
			}
			set
			{
				includeReferencesOutOfTree = value;
			}
		}

		public bool GenerateImages
		{
			get
			{
				return generateImages;
			}
			set
			{
				generateImages = value;
			}
		}

		public bool RespectShowInGuide
		{
			get
			{
				return respectShowInGuide;
			}
			set
			{
				respectShowInGuide = value;
			}
		}

		public bool IncludeVisibilityInfo
		{
			get
			{
				return includeVisibilityInfo;
			}
			set
			{
				includeVisibilityInfo = value;
			}
		}

		public bool GeneratePageNotes
		{
			get
			{
				return generatePageNotes;
			}
			set
			{
				generatePageNotes = value;
			}
		}

		public bool GenerateMasterUsage
		{
			get
			{
				return generateMasterUsage;
			}
			set
			{
				generateMasterUsage = value;
			}
		}

		/// <summary>
		/// Every read calls RefreshPageNoteSelection before returning the stored list, and
		/// UpdateContents reads this property several times per rebuild. The setter stores a copy.
		/// </summary>
		public IEnumerable<jryD.SelectableObject> PageNoteSelection
		{
			get
			{
				RefreshPageNoteSelection();
				return pageNoteSelection;
			}
			set
			{
				pageNoteSelection = new List<jryD.SelectableObject>(value);
			}
		}

		public bool AddCustomPageProperties
		{
			get
			{
				return addCustomPageProperties;
			}
			set
			{
				addCustomPageProperties = value;
			}
		}

		public bool IncludeHiddenWidgets
		{
			get
			{
				return includeHiddenWidgets;
			}
			set
			{
				includeHiddenWidgets = value;
			}
		}

		public bool IncludeNotedWidgetsOnly
		{
			get
			{
				return includeNotedWidgetsOnly;
			}
			set
			{
				includeNotedWidgetsOnly = value;
			}
		}

		public bool RespectContainerBounds
		{
			get
			{
				return respectContainerBounds;
			}
			set
			{
				respectContainerBounds = value;
			}
		}

		public bool GeneratePageInteractions
		{
			get
			{
				return generatePageInteractions;
			}
			set
			{
				generatePageInteractions = value;
			}
		}

		public string CustomNoteLabel
		{
			get
			{
				return customNoteLabel;
			}
			set
			{
				customNoteLabel = value;
			}
		}

		public bool GenerateScreenshot
		{
			get
			{
				return generateScreenshot;
			}
			set
			{
				generateScreenshot = value;
			}
		}

		public bool AbbreviateStates
		{
			get
			{
				return abbreviateStates;
			}
			set
			{
				abbreviateStates = value;
			}
		}

		public string ScreenshotHeading
		{
			get
			{
				return screenshotHeading;
			}
			set
			{
				screenshotHeading = value;
			}
		}

		public bool IncludeRelationLinks
		{
			get
			{
				return includeRelationLinks;
			}
			set
			{
				includeRelationLinks = value;
			}
		}

		public bool UseGeneratedPageNameAsDisplayName
		{
			get
			{
				return useGeneratedPageNameAsDisplayName;
			}
			set
			{
				useGeneratedPageNameAsDisplayName = value;
			}
		}

		public bool IncludeActionInstructions
		{
			get
			{
				return includeActionInstructions;
			}
			set
			{
				includeActionInstructions = value;
			}
		}

		public bool UseColumnBreaks
		{
			get
			{
				return useColumnBreaks;
			}
			set
			{
				useColumnBreaks = value;
			}
		}

		public bool IncludeLinksLocally
		{
			get
			{
				return includeLinksLocally;
			}
			set
			{
				includeLinksLocally = value;
			}
		}

		public bool IncludeInteractionPrintLink
		{
			get
			{
				return includeInteractionPrintLink;
			}
			set
			{
				includeInteractionPrintLink = value;
			}
		}

		public double ImageScaleFactor
		{
			get
			{
				return imageScaleFactor;
			}
			set
			{
				imageScaleFactor = value;
			}
		}

		public double ImageZoom
		{
			get
			{
				return imageZoom;
			}
			set
			{
				imageZoom = value;
			}
		}

		public bool GenerateWidgetTables
		{
			get
			{
				return generateWidgetTables;
			}
			set
			{
				generateWidgetTables = value;
			}
		}

		/// <summary>
		/// The setter copies the sequence, then passes each table its zero-based index through lgkS
		/// and the total count through ygkJ. For example, three tables get 0, 1 and 2, and each
		/// gets 3.
		/// </summary>
		public IEnumerable<GIl.YIj> WidgetTables
		{
			get
			{
				return widgetTables;
			}
			set
			{
				widgetTables = new List<GIl.YIj>(value);
				for (int index = 0; index < widgetTables.Count; index++)
				{
					widgetTables[index].lgkS(index);
					widgetTables[index].ygkJ(widgetTables.Count);
				}
			}
		}

		/// <summary>
		/// Builds one label per table in list order, numbered from 1. Each label comes from passing
		/// a format value, the number and the table's Header to DfF.nf1.K2JI.
		/// </summary>
		public List<string> WidgetTableNames
		{
			get
			{
				List<string> names = new List<string>();
				int number = 1;
				foreach (GIl.YIj table in WidgetTables)
				{
					names.Add(DfF.nf1.K2JI(fraD.xraI.qESJ(31526), number.ToString(), table.Header));
					number++;
				}
				return names;
			}
		}

		public string ObjectIdFieldHeading
		{
			get
			{
				return objectIdFieldHeading;
			}
			set
			{
				objectIdFieldHeading = value;
			}
		}

		public string NameHeading
		{
			get
			{
				return nameHeading;
			}
			set
			{
				nameHeading = value;
			}
		}

		public string AdaptiveViewChangesHeading
		{
			get
			{
				return adaptiveViewChangesHeading;
			}
			set
			{
				adaptiveViewChangesHeading = value;
			}
		}

		public string EventHeading
		{
			get
			{
				return eventHeading;
			}
			set
			{
				eventHeading = value;
			}
		}

		public string AdaptiveStateHeading
		{
			get
			{
				return adaptiveStateHeading;
			}
			set
			{
				adaptiveStateHeading = value;
			}
		}

		public string ActionHeading
		{
			get
			{
				return actionHeading;
			}
			set
			{
				actionHeading = value;
			}
		}

		public string CaseHeading
		{
			get
			{
				return caseHeading;
			}
			set
			{
				caseHeading = value;
			}
		}

		public string DescriptionHeading
		{
			get
			{
				return descriptionHeading;
			}
			set
			{
				descriptionHeading = value;
			}
		}

		public bool IncludeFlowShapeNames
		{
			get
			{
				return includeFlowShapeNames;
			}
			set
			{
				includeFlowShapeNames = value;
			}
		}

		public bool GenerateMasterList
		{
			get
			{
				return generateMasterList;
			}
			set
			{
				generateMasterList = value;
			}
		}

		public string WidgetInteractionsHeading
		{
			get
			{
				return widgetInteractionsHeading;
			}
			set
			{
				widgetInteractionsHeading = value;
			}
		}

		public bool IncludeWidgetTableHeader
		{
			get
			{
				return includeWidgetTableHeader;
			}
			set
			{
				includeWidgetTableHeader = value;
			}
		}

		public bool IncludeScreenshotFootnotes
		{
			get
			{
				return includeScreenshotFootnotes;
			}
			set
			{
				includeScreenshotFootnotes = value;
			}
		}

		public bool CropScreenshots
		{
			get
			{
				return cropScreenshots;
			}
			set
			{
				cropScreenshots = value;
			}
		}

		public bool QuietMode
		{
			get
			{
				return quietMode;
			}
			set
			{
				quietMode = value;
			}
		}

		public string MasterUsagePrefix
		{
			get
			{
				return masterUsagePrefix;
			}
			set
			{
				masterUsagePrefix = value;
			}
		}

		public string MasterUsageSuffix
		{
			get
			{
				return masterUsageSuffix;
			}
			set
			{
				masterUsageSuffix = value;
			}
		}

		public string WindowPositionParam
		{
			get
			{
				return windowPositionParam;
			}
			set
			{
				windowPositionParam = value;
			}
		}

		public bool MergeFragmentAndPageNote
		{
			get
			{
				return mergeFragmentAndPageNote;
			}
			set
			{
				mergeFragmentAndPageNote = value;
			}
		}

		public bool AdjustForOverlappingDynamicPanels
		{
			get
			{
				return adjustForOverlappingDynamicPanels;
			}
			set
			{
				adjustForOverlappingDynamicPanels = value;
			}
		}

		public bool ShowLogo
		{
			get
			{
				return showLogo;
			}
			set
			{
				showLogo = value;
			}
		}

		public override string TypeName
		{
			get
			{
				return "SpecGenPrefs";
			}
		}

		/// <summary>
		/// Order matters here. Page note selections are restored first because
		/// RestorePageNoteContents looks up legacy page note fields among them. The widget tables
		/// come next, and the base completion runs last. Any name fallback also needs the field
		/// name maps to be filled by then.
		/// </summary>
		protected override void OnLoadComplete()
		{
			RestorePageNoteSelection();
			RestoreWidgetTables();
			RestorePageNoteContents();
			base.OnLoadComplete();
		}

		/// <summary>
		/// Runs on every PageNoteSelection read, so each read fetches the page fragment annotation
		/// field set anew through pFVH(), with no leading or trailing special fields.
		/// </summary>
		private void RefreshPageNoteSelection()
		{
			OldDocumentDatas.DocumentDataList fieldSet = pFVH().PageFragmentAnnotationFieldSet.Dn6r();
			JLV.oLK.ugph(pageNoteSelection, fieldSet, new AnnotationTableSpecialField[0], new AnnotationTableSpecialField[0], TngZ());
		}

		/// <summary>
		/// Brings selections in line with one full field list: leading special fields, then
		/// annotation fields, then trailing special fields, with special fields given by display
		/// name. Selections whose name is not in that list are removed. A missing annotation field
		/// is added selected, just before the trailing special fields already present. A missing
		/// special field is inserted at its index in the list, selected only if it is a leading
		/// one.
		/// </summary>
		public static void SyncAnnotationSelections(List<jryD.SelectableObject> selections, object fieldSet, IEnumerable<AnnotationTableSpecialField> leadingFields, IEnumerable<AnnotationTableSpecialField> trailingFields, object owner)
		{
			// Both fieldSet and owner are cast without checks, so an argument of another type
			// throws InvalidCastException.
			OldDocumentDatas.DocumentDataList annotationFields = (OldDocumentDatas.DocumentDataList)fieldSet;
			List<string> headFields = FHt.jHD.c2ed<string>(FHt.jHD.Select<AnnotationTableSpecialField, string>(leadingFields, AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName));
			List<string> tailSpecialFieldsList = FHt.jHD.c2ed<string>(FHt.jHD.Select<AnnotationTableSpecialField, string>(trailingFields, AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName));
			List<string> fields = new List<string>();
			fields.AddRange(headFields);
			fields.AddRange(annotationFields.un6C());
			fields.AddRange(tailSpecialFieldsList);
			selections.RemoveAll(select => !fields.Contains(select.GetName()));
			// Counted once, after the removal and before any insert. Example: for [Name, F1,
			// Footnote] with Footnote trailing, tailCount is 1, so a new field F2 goes to index 3
			// - 1 = 2, giving [Name, F1, F2, Footnote].
			int tailCount = FHt.jHD.Count<jryD.SelectableObject>(selections, select => tailSpecialFieldsList.Contains(select.GetName()));
			for (int index = 0; index < fields.Count; index++)
			{
				string keyName = fields[index];
				if (!FHt.jHD.b2eI<jryD.SelectableObject>(selections, select => select.GetName() == keyName))
				{
					if (FHt.jHD.D21i<string>(annotationFields.un6C(), keyName))
					{
						selections.Insert(selections.Count - tailCount, new jryD.SelectableObject((SzW.rz2)owner, annotationFields.Dn6W(keyName), true));
					}
					else
					{
						// Inserting at the field's list index places it correctly only when the
						// selections before it already follow the field order.
						selections.Insert(index, new jryD.SelectableObject((SzW.rz2)owner, keyName, headFields.Contains(keyName)));
					}
				}
			}
		}

		/// <summary>
		/// Copies the current ID-to-name pairs of both annotation field sets into the two
		/// SortedLists. Each list is then written as a PersistMap under "DiagramObjectNamesMap" or
		/// "PageFragmentNamesMap" in Fngw(), keyed by the ID's text. LoadFieldNameMaps reads them
		/// back, so the restore methods can fall back to a saved name.
		/// </summary>
		public void SaveFieldNameMaps()
		{
			diagramObjectFieldNames = new SortedList();
			pageFragmentFieldNames = new SortedList();
			foreach (DocumentDataNames.PropertyNameData field in pFVH().DiagramObjectAnnotationFieldSet.Dn6r().bn6t())
			{
				diagramObjectFieldNames[field.PropertyNameId] = field.Name;
			}
			ElI.PersistMap diagramObjectMap = new ElI.PersistMap();
			// The entries are added afterwards to the same PersistMap object that was already
			// passed to SetValue.
			Fngw().SetValue("DiagramObjectNamesMap", diagramObjectMap);
			foreach (Guid id in diagramObjectFieldNames.Keys)
			{
				diagramObjectMap.SetValue(id.ToString(), (dryh.Vryk)diagramObjectFieldNames[id].ToString());
			}

			foreach (DocumentDataNames.PropertyNameData field in pFVH().PageFragmentAnnotationFieldSet.Dn6r().bn6t())
			{
				pageFragmentFieldNames[field.PropertyNameId] = field.Name;
			}
			ElI.PersistMap pageFragmentMap = new ElI.PersistMap();
			Fngw().SetValue("PageFragmentNamesMap", pageFragmentMap);
			foreach (Guid id in pageFragmentFieldNames.Keys)
			{
				pageFragmentMap.SetValue(id.ToString(), (dryh.Vryk)pageFragmentFieldNames[id].ToString());
			}
		}

		/// <summary>
		/// Reverses SaveFieldNameMaps: rebuilds both SortedLists from the stored PersistMaps,
		/// converting each key to Guid and each value to string. It must run before any restore
		/// that needs the name fallback, or ContainsKey is called on a null list.
		/// </summary>
		public void LoadFieldNameMaps()
		{
			diagramObjectFieldNames = new SortedList();
			ElI.PersistMap diagramObjectMap = (ElI.PersistMap)Fngw().GetValue("DiagramObjectNamesMap");
			foreach (Yry4.WryE key in diagramObjectMap.GetKeys())
			{
				diagramObjectFieldNames[(Guid)key] = (string)diagramObjectMap.GetValue(key);
			}
			pageFragmentFieldNames = new SortedList();
			ElI.PersistMap pageFragmentMap = (ElI.PersistMap)Fngw().GetValue("PageFragmentNamesMap");
			foreach (Yry4.WryE key in pageFragmentMap.GetKeys())
			{
				pageFragmentFieldNames[(Guid)key] = (string)pageFragmentMap.GetValue(key);
			}
		}

		/// <summary>
		/// Replays saved entries in order into selections, carrying each Checked state over. An
		/// Annotation entry is resolved by its ID in fieldSet. If that fails, it is resolved by the
		/// name recorded for that ID in fieldNames, and only if fieldSet still holds that name. An
		/// entry that resolves neither way is dropped. A Built-in entry's stored key is turned into
		/// the special field's display name. Entries with any other Source are ignored.
		/// </summary>
		private void AddSelections(List<jryD.SelectableObject> selections, LzU.lzJ savedSelections, OldDocumentDatas.DocumentDataList fieldSet, SortedList fieldNames)
		{
			foreach (dryh.Vryk saved in savedSelections)
			{
				ElI.PersistMap entry = (ElI.PersistMap)saved;
				bool isChecked = (bool)entry.GetValue("Checked");
				string source = (string)entry.GetValue("Source");
				if (source.Equals("Annotation"))
				{
					Guid id = (Guid)entry.GetValue("ID");
					DocumentDataNames.PropertyNameData field = fieldSet.An6H(id);
					if (field != null)
					{
						AddSelection(selections, field, isChecked);
					}
					else if (fieldNames.ContainsKey(id))
					{
						string fieldName = fieldNames[id].ToString();
						if (fieldSet.yn6T(fieldName))
						{
							AddSelection(selections, fieldSet.Dn6W(fieldName), isChecked);
						}
					}
				}
				else if (source == "Built-in")
				{
					string builtInName = AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTables.AnnotationTableSpecialFieldText.FromKey((string)entry.GetValue("Value")));
					AddSelection(selections, builtInName, isChecked);
				}
			}
		}

		/// <summary>
		/// Adds prop only when no existing selection holds that item, so a field saved twice is
		/// kept once, with the first Checked state.
		/// </summary>
		private void AddSelection(List<jryD.SelectableObject> selections, object prop, bool isChecked)
		{
			if (FHt.jHD.All<jryD.SelectableObject>(selections, selectObject => selectObject.GetItem() != prop))
			{
				selections.Add(new jryD.SelectableObject(TngZ(), prop, isChecked));
			}
		}

		/// <summary>
		/// Replaces each legacy page note entry, recorded as a content index and field ID text,
		/// with a live page note pair at the same index. Entries whose field can't be found or
		/// isn't selected are removed instead. Example: keys 1 and 3 with 1 unresolved, so index 3
		/// is replaced, then index 1 is removed. A malformed ID string makes new Guid throw
		/// FormatException.
		/// </summary>
		private void RestorePageNoteContents()
		{
			List<int> obsolete = new List<int>();
			foreach (int index in legacyPageNoteIds.Keys)
			{
				string fieldId = legacyPageNoteIds[index];
				Guid id = new Guid(fieldId);
				jryD.SelectableObject selection = FindPageNoteSelection(id);
				if (selection != null && selection.Selected)
				{
					contents[index] = new ValueTypes.ValuePair<ContentType, object>(ContentType.PageNote, selection.GetItem());
				}
				else
				{
					obsolete.Add(index);
				}
			}
			for (int i = obsolete.Count - 1; i >= 0; i--)
			{
				contents.RemoveAt(obsolete[i]);
			}
		}

		/// <summary>
		/// Looks the field up by ID in the current page fragment field set, falling back to the
		/// name saved for that ID, and returns null when neither works. It searches the
		/// pageNoteSelection field, not the property, so no refresh happens here.
		/// </summary>
		private jryD.SelectableObject FindPageNoteSelection(Guid id)
		{
			OldDocumentDatas.DocumentDataList fieldSet = pFVH().PageFragmentAnnotationFieldSet.Dn6r();
			DocumentDataNames.PropertyNameData field = fieldSet.An6H(id);
			if (field == null && pageFragmentFieldNames.ContainsKey(id))
			{
				string fieldName = pageFragmentFieldNames[id].ToString();
				if (fieldSet.yn6T(fieldName))
				{
					field = fieldSet.Dn6W(fieldName);
				}
			}
			if (field == null)
			{
				return null;
			}
			return FHt.jHD.i2e2<jryD.SelectableObject>(pageNoteSelection, selectObject => selectObject.GetItem().Equals(field));
		}

		/// <summary>
		/// Adds the saved page note entries to the current selection list without duplicating items
		/// already there. pageFragmentFieldNames is read only when an ID lookup fails.
		/// </summary>
		public void RestorePageNoteSelection()
		{
			AddSelections(pageNoteSelection, savedPageNoteSelection, pFVH().PageFragmentAnnotationFieldSet.Dn6r(), pageFragmentFieldNames);
		}

		/// <summary>
		/// Each table's columns are rebuilt from its saved entries against the diagram object field
		/// set. Its saved int and ID pairs are resolved the same ID-then-name way, and fields whose
		/// int is 0 are passed to XgkO. Legacy column flags are applied when set, then XgdP is
		/// called. A legacy adaptive table may be appended afterwards.
		/// </summary>
		public void RestoreWidgetTables()
		{
			foreach (GIl.YIj table in widgetTables)
			{
				// The field set is fetched anew for every table.
				OldDocumentDatas.DocumentDataList fieldSet = pFVH().DiagramObjectAnnotationFieldSet.Dn6r();
				List<jryD.SelectableObject> columns = new List<jryD.SelectableObject>();
				AddSelections(columns, table.ogk9(), fieldSet, diagramObjectFieldNames);
				table.Columns = columns;
				if (table.mgkQ() != null)
				{
					foreach (ValueTypes.ValuePair<int, string> entry in table.mgkQ())
					{
						Guid id = new Guid(entry.Second);
						DocumentDataNames.PropertyNameData field = fieldSet.An6H(id);
						if (field == null && diagramObjectFieldNames.ContainsKey(id))
						{
							string fieldName = diagramObjectFieldNames[id].ToString();
							if (fieldSet.yn6T(fieldName))
							{
								field = fieldSet.Dn6W(fieldName);
							}
						}
						if (field != null && entry.First == 0)
						{
							table.XgkO(field);
						}
					}
				}
				if (legacyColumnSettings)
				{
					table.Mgdv(legacyNameColumn);
					table.cgdb(legacyNotesColumn);
				}
				table.XgdP();
			}

			// The extra table shows all widgets, not only those with footnotes, and only its Name
			// and ListOptions special columns stay selected. It is appended through the
			// WidgetTables setter, so every table, the new one included, receives its index and
			// the new count.
			if (legacyAdaptiveTable && (legacyAdaptiveShowHide || legacyAdaptiveMove))
			{
				GIl.YIj adaptiveTable = new GIl.YIj(TngZ());
				adaptiveTable.Header = string.Concat(adaptiveHeaderPrefix, DfF.nf1.i2JE("Adaptive"), adaptiveHeaderSuffix);
				adaptiveTable.OnlyWidgetsWithFootnotes = false;
				adaptiveTable.cgdb(true);
				foreach (jryD.SelectableObject column in adaptiveTable.Columns)
				{
					string columnName = column.GetItem() as string;
					if (columnName != null && (columnName == AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTableSpecialField.Name) || columnName == AnnotationTables.AnnotationTableSpecialFieldText.ToDisplayName(AnnotationTableSpecialField.ListOptions)))
					{
						column.Selected = true;
					}
					else
					{
						column.Selected = false;
					}
				}
				List<GIl.YIj> tables = new List<GIl.YIj>(WidgetTables);
				tables.Add(adaptiveTable);
				WidgetTables = tables;
			}
		}
	}
}
