/*
 * Turns diagram widgets, their notes and the project's master tree into table rows, tables, master
 * lists and tree paragraphs for a generated document. The row helpers each append one cell to a
 * row list, using an empty string when nothing applies so cells stay aligned with columns, and
 * return a bool flag the caller can check. BuildTable sizes columns with GetColumnWidths and puts
 * a header row before the data rows. GetIncludedMasters narrows the master tree by options and by
 * recursive master usage; WriteMasterTree and BuildMasterList then render the tree limited to a
 * handle set. Note collection walks a diagram's widgets and, when enabled, recurses into master
 * diagrams with accumulated offsets, sharing one footnote counter and one visited-master set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Document;
using Quaratia.Document.Cod;
using Quaratia.DocumentModel.Diagram;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.Events;
using Quaratia.Generators.FormattedDocument;
using Quaratia.Generators.UIGeneration;
using Quaratia.StringBuilding;
using Rect = global::Geometry.Rect;

namespace Quaratia.Generators.PM
{
	public partial class CostsGenerator : OmniGenerator
	{
		/// <summary>
		/// Appends the first field whose name equals fieldName, as plain text or as rich text
		/// turned into document elements. The returned flag comes from GetFieldText even when the
		/// rich branch is taken. If no name matches, an empty cell is added and false is returned.
		/// </summary>
		private static bool AddFieldValue(List<object> row, object note, object fieldName)
		{
			foreach (string name in ((WidgetNote)note).GetFieldNames())
			{
				if (((string)fieldName).Equals(name))
				{
					string text = ((WidgetNote)note).GetFieldText(name);
					bool result = !Enumerables.IsEmpty((object)text);
					if (((WidgetNote)note).IsRichField(name))
					{
						object richText = ((WidgetNote)note).GetRichField(name);
						// For rich fields the cell holds a collection of document elements rather
						// than a string, so one row can mix strings and element collections.
						row.Add((object)Enumerables.Collect<DocumentElement>(DocumentBuilder.FromRichText((RichText)richText, TextFormat.Plain)));
					}
					else
					{
						row.Add((object)text);
					}
					return result;
				}
			}
			row.Add((object)"");
			return false;
		}

		/// <summary>
		/// A note with no widget counts as having no text, so GetWidget is not dereferenced below.
		/// When onlyIfShown is false, ShowText is ignored; for example, a widget with text gets its
		/// plain text written even if the note hides it.
		/// </summary>
		private static bool AddWidgetText(List<object> row, object note, bool onlyIfShown)
		{
			Widget widget = ((WidgetNote)note).GetWidget();
			bool flag;
			if (widget == null)
			{
				flag = false;
			}
			else
			{
				flag = widget.HasText();
			}
			if ((!onlyIfShown || ((WidgetNote)note).ShowText()) && flag)
			{
				row.Add((object)((WidgetNote)note).GetWidget().GetText().ToPlainText());
				return true;
			}
			row.Add((object)"");
			return false;
		}

		/// <summary>
		/// A null widget and a null name both give an empty cell; the flag is TextUtils.HasContent
		/// of that string.
		/// </summary>
		private static bool AddWidgetName(List<object> row, object widget)
		{
			string val = ((widget != null) ? ((Widget)widget).Name : null) ?? "";
			row.Add((object)val);
			return TextUtils.HasContent(val);
		}

		/// <summary>
		/// The value is stored as given, of any type, and the flag is whatever TextUtils.HasContent
		/// reports for it.
		/// </summary>
		private static bool AddValue(List<object> row, object value)
		{
			row.Add(value);
			return TextUtils.HasContent(value);
		}

		/// <summary>
		/// Same shape as AddWidgetName, but for the widget's tooltip.
		/// </summary>
		private static bool AddWidgetToolTip(List<object> row, object widget)
		{
			string val = ((widget != null) ? ((Widget)widget).ToolTip : null) ?? "";
			row.Add((object)val);
			return TextUtils.HasContent(val);
		}

		private static bool AddWidgetType(List<object> row, object note, bool onlyIfShown)
		{
			// When onlyIfShown is set and the note hides its type, GetWidgetTypeName is not called
			// and the cell is empty.
			string text = (onlyIfShown && !((WidgetNote)note).ShowType()) ? "" : GetWidgetTypeName(((WidgetNote)note).GetWidget());
			row.Add((object)text);
			return TextUtils.HasContent(text);
		}

		private static bool AddFootnote(List<object> row, object note)
		{
			string item = GetFootnoteText(note);
			row.Add((object)item);
			return Enumerables.Any<object>(row);
		}

		/// <summary>
		/// Location and size need the note's widget rectangle, so notes without a widget get an
		/// empty cell and false.
		/// </summary>
		private static bool AddLocationAndSize(List<object> row, object placedNote)
		{
			if (((PlacedNote)placedNote).GetNote().GetWidget() != null)
			{
				row.Add((object)FormatLocationAndSize(placedNote));
				return true;
			}
			row.Add((object)"");
			return false;
		}

		private static string FormatLocationAndSize(object placedNote)
		{
			// The format string is looked up by id and receives four arguments in order: placed X,
			// placed Y, widget width, widget height.
			string format = EncryptedStrings.Get(269008);
			PlacedNote placed = (PlacedNote)placedNote;
			object[] args = new object[] {
				placed.X,
				placed.Y,
				placed.GetNote().GetWidget().Rectangle.Width,
				placed.GetNote().GetWidget().Rectangle.Height };
			return string.Format(format, args);
		}

		/// <summary>
		/// Builds an optional caption followed by one table: a header row from the column names,
		/// then one table row per entry in rows, in order. The columns are copied into a list
		/// because both GetColumnWidths and BuildHeaderRow take a List.
		/// </summary>
		private CStringBuilder BuildTable(List<List<object>> rows, IEnumerable<string> columns, Caption caption, int width)
		{
			CStringBuilder builder = new CStringBuilder();
			List<string> list = new List<string>();
			list.AddRange(columns);
			if (caption != null)
			{
				builder.Append(caption);
			}
			Table table = DocumentBuilder.CreateTable();
			table.ColumnWidths = this.GetColumnWidths(list, width);
			table.AddRow(this.BuildHeaderRow(list));
			foreach (List<object> row in rows)
			{
				table.AddRow(DocumentBuilder.CreateRow(row));
			}
			builder.Append(table);
			return builder;
		}

		/// <summary>
		/// Splits width into shares: the footnote column gets one share and every other column two.
		/// Example: three columns with the footnote in the middle and width 500 gives parts 2+1+2 =
		/// 5 and widths 200, 100, 200. With no columns the result is empty.
		/// </summary>
		private List<int> GetColumnWidths(List<string> columns, int width)
		{
			List<int> list = new List<int>();
			string footnoteName = AnnotationFields.GetFieldName(AnnotationTableSpecialField.Footnote);
			int parts = 0;
			int footnoteIndex = -1;
			int index = 0;
			foreach (string column in columns)
			{
				if (column == footnoteName)
				{
					footnoteIndex = index;
					parts++;
				}
				else
				{
					parts += 2;
				}
				index++;
			}
			// The second pass matches by position, so widths line up with the order in which
			// columns were counted.
			for (int i = 0; i < Enumerables.Count<string>((ICollection<string>)columns); i++)
			{
				if (i == footnoteIndex)
				{
					list.Add((int)((double)width * 1.0 / (double)parts));
				}
				else
				{
					// The cast truncates, so the sum can fall short of width; for example, width
					// 100 with three plain columns gives parts 6 and widths 33, 33, 33.
					list.Add((int)((double)width * 2.0 / (double)parts));
				}
			}
			return list;
		}

		private TableRow BuildHeaderRow(List<string> columns)
		{
			TableRow row = new TableRow();
			// One header cell per column name, made by CreateHeaderCell, in column order.
			row.AddCells(Enumerables.Select<string, TableCell>((IEnumerable<string>)columns, new Mapper<string, TableCell>(CreateHeaderCell)));
			return row;
		}

		private string GetFieldCaption(string text)
		{
			// Special annotation fields take their caption from the options; any other field name
			// is used as its own caption.
			AnnotationTableSpecialField field = AnnotationFields.GetSpecialField(text);
			switch (field)
			{
				case AnnotationTableSpecialField.Priority:
					return Options.PriorityCaption();
				case AnnotationTableSpecialField.Footnote:
					return Options.FootnoteCaption();
				case AnnotationTableSpecialField.StyleDescription:
					return Options.StyleDescriptionCaption();
				case AnnotationTableSpecialField.WidgetName:
					return Options.WidgetNameCaption();
				case AnnotationTableSpecialField.WidgetType:
					return Options.WidgetTypeCaption();
				case AnnotationTableSpecialField.ListOptions:
					return Options.ListOptionsCaption();
				case AnnotationTableSpecialField.LocationAndSize:
					return Options.LocationAndSizeCaption();
				default:
					return text;
			}
		}

		/// <summary>
		/// Writes nothing when the option is off or the page's diagram uses no masters. A
		/// ListSeparator goes before every name except the first, giving a single-paragraph list.
		/// </summary>
		private void WriteUsedMasters(Page page, int headingLevel)
		{
			if (!Options.IncludeUsedMasters())
			{
				return;
			}
			if (Enumerables.Any<MasterHandle>(page.GetDiagram().GetUsedMasters()))
			{
				if (Options.IncludeMasterHeadings())
				{
					this.Append(DocumentBuilder.CreateHeading(Options.UsedMastersHeading(), headingLevel));
				}
				Paragraph paragraph = new Paragraph();
				bool flag = true;
				foreach (MasterHandle handle in page.GetDiagram().GetUsedMasters())
				{
					if (!flag)
					{
						paragraph.AddInline(new ListSeparator());
					}
					paragraph.AddInline(new TextRun(this.GetMasterLookup().Find(handle).GetName()));
					flag = false;
				}
				this.Append(paragraph);
			}
		}

		/// <summary>
		/// Masters are first made distinct by GetDistinctMasters and then filtered again by handle,
		/// so two definitions sharing a handle print one name.
		/// </summary>
		private void WriteMasterInstances(IEnumerable<MasterInstance> instances, int headingLevel)
		{
			if (Enumerables.Any<MasterInstance>(instances))
			{
				if (Options.IncludeMasterHeadings())
				{
					this.Append(DocumentBuilder.CreateHeading(Options.UsedMastersHeading(), headingLevel));
				}
				List<MasterHandle> list = new List<MasterHandle>();
				Paragraph paragraph = new Paragraph();
				bool flag = true;
				foreach (MasterDefinition master in this.GetDistinctMasters(instances))
				{
					if (!list.Contains(master.GetHandle()))
					{
						if (!flag)
						{
							paragraph.AddInline(new ListSeparator());
						}
						paragraph.AddInline(new TextRun(master.GetName()));
						list.Add(master.GetHandle());
						flag = false;
					}
				}
				this.Append(paragraph);
			}
		}

		private IEnumerable<MasterDefinition> GetDistinctMasters(IEnumerable<MasterInstance> instances)
		{
			// Duplicates are dropped by the set's own equality on MasterDefinition.
			HashedSet<MasterDefinition> hashSet = new HashedSet<MasterDefinition>();
			foreach (MasterInstance instance in instances)
			{
				hashSet.Add(instance.GetMaster());
			}
			return hashSet;
		}

		/// <summary>
		/// Starts from every master in the tree, or only those whose ids are selected in the
		/// options. It can then drop custom-widget masters and, if requested, keep only masters
		/// reachable from included pages. The final filter runs over the full tree list, so the
		/// result follows master-tree order.
		/// </summary>
		private IEnumerable<MasterHandle> GetIncludedMasters(RPProject project)
		{
			IncludedMastersFilter filter = new IncludedMastersFilter();
			HashedSet<MasterHandle> included = new HashedSet<MasterHandle>();
			if (Options.IncludeAllMasters())
			{
				included.Add((IEnumerable<MasterHandle>)CollectMasterHandles(project.GetMasterTree()));
			}
			else
			{
				List<MasterHandle> list = CollectMasterHandles(project.GetMasterTree());
				HashedSet<MasterHandle> selected = new HashedSet<MasterHandle>(ToMasterHandles(Options.SelectedMasterIds()));
				foreach (MasterHandle handle in list)
				{
					if (selected.Contains(handle))
					{
						included.Add(handle);
					}
				}
			}
			if (Options.ExcludeCustomWidgetMasters())
			{
				HashedSet<MasterHandle> withoutCustomWidgets = new HashedSet<MasterHandle>();
				foreach (MasterHandle handle in included)
				{
					// Each included handle is resolved through the master lookup to read its mode;
					// any mode other than CustomWidget is kept.
					if (((RPMaster)this.GetMasterLookup().Find(handle)).GetMode() != RPMasterMode.CustomWidget)
					{
						withoutCustomWidgets.Add(handle);
					}
				}
				included = withoutCustomWidgets;
			}
			if (Options.OnlyMastersOnIncludedPages())
			{
				// Only masters found through GetUsedMasters from the page handles are gathered;
				// the page handles themselves are not added. The intersection then drops anything
				// not already included.
				filter.returnVal = new HashedSet<MasterHandle>();
				foreach (MasterHandle handle in this.GetPageMasters(project))
				{
					this.AddUsedMastersRecursively(filter.returnVal, handle);
				}
				filter.returnVal.Intersection(included);
			}
			else
			{
				filter.returnVal = included;
			}
			return Enumerables.Where<MasterHandle>(CollectMasterHandles(project.GetMasterTree()), new Mapper<MasterHandle, bool>(filter.IsIncluded));
		}

		/// <summary>
		/// The Contains check stops repeats and cycles: if A uses B and B uses A, starting from A
		/// adds B, then A, and then meets B again and stops.
		/// </summary>
		private void AddUsedMastersRecursively(HashedSet<MasterHandle> masters, MasterHandle master)
		{
			foreach (MasterHandle used in GetMasterLookup().Find(master).GetUsedMasters())
			{
				if (!masters.Contains(used))
				{
					masters.Add(used);
					AddUsedMastersRecursively(masters, used);
				}
			}
		}

		/// <summary>
		/// The heading is optional; the whole tree is written into one paragraph, limited by the
		/// given handle set when OnlyIncludedMasters is on.
		/// </summary>
		protected virtual void WriteMasterTree(RPProject project, IEnumerable<MasterHandle> masters, int headingLevel)
		{
			if (Options.IncludeMasterTreeHeading())
			{
				Append(DocumentBuilder.CreateHeading(Options.MasterTreeHeading(), headingLevel));
			}
			HashedSet<MasterHandle> included = new HashedSet<MasterHandle>(masters);
			Paragraph paragraph = new Paragraph();
			WriteTreeNodes(project.GetMasterTree(), included, paragraph);
			Append(paragraph);
		}

		/// <summary>
		/// first becomes false once the paragraph has content, so later roots are preceded by a
		/// separator.
		/// </summary>
		private void WriteTreeNodes(TreeMap tree, HashedSet<MasterHandle> included, Paragraph paragraph)
		{
			bool first = true;
			foreach (TreeMapNode node in tree.GetRootNodes())
			{
				WriteTreeNode(node, 0, included, paragraph, first);
				if (first && Enumerables.Any<InlineElement>(paragraph.Content))
				{
					first = false;
				}
			}
		}

		/// <summary>
		/// Folders are always written, using their value's text. PackageHandle nodes are written
		/// when OnlyIncludedMasters is off or their handle is in included. Other node types write
		/// nothing. Each written entry gets a separator unless first, then level tabs, then its
		/// name.
		/// </summary>
		private void WriteTreeNode(TreeMapNode node, int level, HashedSet<MasterHandle> included, Paragraph paragraph, bool first)
		{
			if (node.GetNodeType() != RPTreeMapNodeType.Folder)
			{
				if (node.GetNodeType() == RPTreeMapNodeType.PackageHandle)
				{
					if (Options.OnlyIncludedMasters())
					{
						if (included.Contains((MasterHandle)node.GetValue()))
						{
							string name = GetMasterLookup().Find((MasterHandle)node.GetValue()).GetName();
							if (!first)
							{
								paragraph.AddInline(new ListSeparator());
							}
							AddIndent(paragraph, level);
							paragraph.AddInline(new TextRun(name));
							first = false;
						}
					}
					else
					{
						string name = GetMasterLookup().Find((MasterHandle)node.GetValue()).GetName();
						if (!first)
						{
							paragraph.AddInline(new ListSeparator());
						}
						AddIndent(paragraph, level);
						paragraph.AddInline(new TextRun(name));
						first = false;
					}
				}
			}
			else
			{
				if (!first)
				{
					paragraph.AddInline(new ListSeparator());
				}
				AddIndent(paragraph, level);
				paragraph.AddInline(new TextRun(node.GetValue().ToString()));
				first = false;
			}
			// Children are visited one level deeper even when this node wrote nothing, so members
			// of an excluded branch keep their depth.
			level++;
			foreach (TreeMapNode child in node.GetChildren())
			{
				WriteTreeNode(child, level, included, paragraph, first);
			}
		}

		/// <summary>
		/// Adds level tabs; the post-increment test gives level 2 two tabs (0&lt;2, 1&lt;2, then
		/// 2&lt;2 stops) and level 0 none.
		/// </summary>
		private void AddIndent(Paragraph paragraph, int level)
		{
			int num = 0;
			while (num++ < level)
			{
				paragraph.AddInline(new Tab());
			}
		}

		/// <summary>
		/// Numbered list with the same selection rules as WriteTreeNode; tree depth becomes the
		/// list item level.
		/// </summary>
		private ListBlock BuildMasterList(TreeMap tree, HashedSet<MasterHandle> included)
		{
			ListBlock list = new ListBlock();
			list.SetListStyle(ListStyle.Numbered);
			foreach (TreeMapNode node in tree.GetRootNodes())
			{
				AddListNode(node, list, 0, included);
			}
			return list;
		}

		private void AddListNode(TreeMapNode node, ListBlock list, int level, HashedSet<MasterHandle> included)
		{
			if (node.GetNodeType() != RPTreeMapNodeType.Folder)
			{
				if (node.GetNodeType() == RPTreeMapNodeType.PackageHandle)
				{
					if (Options.OnlyIncludedMasters())
					{
						if (included.Contains((MasterHandle)node.GetValue()))
						{
							string name = GetMasterLookup().Find((MasterHandle)node.GetValue()).GetName();
							list.Add(DocumentBuilder.CreateListItem(name, level));
						}
					}
					else
					{
						string name = GetMasterLookup().Find((MasterHandle)node.GetValue()).GetName();
						list.Add(DocumentBuilder.CreateListItem(name, level));
					}
				}
			}
			else
			{
				list.Add(DocumentBuilder.CreateListItem(node.GetValue().ToString(), level));
			}
			level++;
			foreach (TreeMapNode child in node.GetChildren())
			{
				AddListNode(child, list, level, included);
			}
		}

		/// <summary>
		/// Null elements are ignored rather than passed on.
		/// </summary>
		private void Append(DocumentElement element)
		{
			if (element != null)
			{
				HIEi.Append(element);
			}
		}

		private void AppendRange(IEnumerable<DocumentElement> elements)
		{
			if (elements != null)
			{
				HIEi.AppendRange(elements);
			}
		}

		private void AppendContent(CStringBuilder content)
		{
			if (content != null)
			{
				HIEi.AppendContent(content, false);
			}
		}

		/// <summary>
		/// Depth-first, parents before children, collecting PackageHandle values from the whole
		/// tree including inside folders. It is also used on the sitemap.
		/// </summary>
		public static List<MasterHandle> CollectMasterHandles(object tree)
		{
			List<MasterHandle> list = new List<MasterHandle>();
			foreach (TreeMapNode node in ((TreeMap)tree).GetRootNodes())
			{
				CollectNodeHandles(node, list);
			}
			return list;
		}

		private static void CollectNodeHandles(object node, List<MasterHandle> handles)
		{
			if (((TreeMapNode)node).GetNodeType() == RPTreeMapNodeType.PackageHandle)
			{
				handles.Add((MasterHandle)((TreeMapNode)node).GetValue());
			}
			foreach (TreeMapNode child in ((TreeMapNode)node).GetChildren())
			{
				CollectNodeHandles(child, handles);
			}
		}

		/// <summary>
		/// The visited set starts as a copy of zIEY and is handed back through the out parameter,
		/// so the caller sees every master descended into.
		/// </summary>
		private List<DiagramNotes> CollectNotes(Quaratia.DocumentModel.Objects.Diagram diagram, out HashedSet<MasterHandle> visitedMasters)
		{
			List<DiagramNotes> result = new List<DiagramNotes>();
			FootnoteCounter counter = new FootnoteCounter();
			HashedSet<MasterHandle> visited = new HashedSet<MasterHandle>((IEnumerable<MasterHandle>)zIEY);
			visitedMasters = visited;
			this.CollectDiagramNotes(result, diagram, counter, Offset.Zero, visited);
			return result;
		}

		/// <summary>
		/// Adds one DiagramNotes entry per visited diagram before walking its widgets, so a
		/// diagram's entry comes before those of masters nested in it. The entry holds the notes
		/// list, which is filled afterwards. A footnote label is taken from the counter only when
		/// the diagram has notes.
		/// </summary>
		private void CollectDiagramNotes(List<DiagramNotes> result, Quaratia.DocumentModel.Objects.Diagram diagram, FootnoteCounter counter, Offset offset, HashedSet<MasterHandle> visitedMasters)
		{
			bool includeMasters = Options.IncludeMasterNotes();
			bool describeOnce = Options.DescribeEachMasterOnce();
			string footnote = Enumerables.Any<WidgetNote>(diagram.GetNotes()) ? counter.Next() : null;
			List<WidgetNote> notes = new List<WidgetNote>();
			result.Add(new DiagramNotes(footnote, offset, diagram.GetNotes(), notes));
			foreach (Widget widget in diagram.Widgets)
			{
				this.CollectWidgetNotes(diagram, widget, notes);
				IEnumerable<Widget> descendants = widget.GetDescendants();
				Mapper<Widget, bool> widgetFilter;
				// The predicate is created on first use and kept in a static field for later
				// calls.
				if ((widgetFilter = CachedFilters.WidgetFilter) == null)
				{
					widgetFilter = (CachedFilters.WidgetFilter = new Mapper<Widget, bool>(CachedFilters.Instance.IsListedWidget));
				}
				foreach (Widget descendant in Enumerables.Where<Widget>(descendants, widgetFilter))
				{
					this.CollectWidgetNotes(diagram, descendant, notes);
				}
				if (includeMasters)
				{
					MasterInstance instance = widget as MasterInstance;
					// With DescribeEachMasterOnce a master already in the visited set is skipped.
					// Otherwise every instance recurses, and the handle is still recorded either
					// way.
					if (instance != null && (!describeOnce || !visitedMasters.Contains(instance.GetMaster().GetHandle())))
					{
						visitedMasters.Add(instance.GetMaster().GetHandle());
						Rect rectangle = widget.Rectangle;
						// The nested offset adds the instance's location, so positions inside a
						// master are relative to the outer diagram.
						this.CollectDiagramNotes(result, instance.GetMaster().Diagram, counter, offset + rectangle.Location, visitedMasters);
					}
				}
			}
			Mapper<WidgetNote, bool> noteFilter;
			if ((noteFilter = CachedFilters.NoteFilter) == null)
			{
				noteFilter = (CachedFilters.NoteFilter = new Mapper<WidgetNote, bool>(CachedFilters.Instance.IsUnassignedNote));
			}
			// Notes not tied to any widget are appended after all widget notes.
			notes.AddRange(Enumerables.Where<WidgetNote>(diagram.GetNotes(), noteFilter));
		}

		/// <summary>
		/// Every widget ends up with at least one note: if none of the diagram's notes belong to
		/// it, a note made by WidgetNote.CreateFor is added instead.
		/// </summary>
		private void CollectWidgetNotes(Quaratia.DocumentModel.Objects.Diagram diagram, Widget widget, List<WidgetNote> notes)
		{
			WidgetNoteFilter filter = new WidgetNoteFilter();
			filter.widget = widget;
			bool found = false;
			Mapper<WidgetNote, bool> predicate = filter.NotePredicate;
			if (predicate == null)
			{
				predicate = new Mapper<WidgetNote, bool>(filter.BelongsToWidget);
				filter.NotePredicate = predicate;
			}
			foreach (WidgetNote note in Enumerables.Where<WidgetNote>(diagram.GetNotes(), predicate))
			{
				found = true;
				notes.Add(note);
			}
			if (!found)
			{
				notes.Add(WidgetNote.CreateFor(filter.widget));
			}
		}

		private IEnumerable<WidgetEntry> EnumerateWidgets(IEnumerable<Widget> widgets, bool recursive, bool includeMasters, HashedSet<MasterHandle> visitedMasters)
		{
			// A fresh counter, zero offset and no parent start each enumeration. The visited set
			// is copied, so the caller's set is left unchanged.
			return this.EnumerateWidgetsCore(widgets, recursive, new FootnoteCounter(), 0.0, 0.0, null, includeMasters, new HashedSet<MasterHandle>((IEnumerable<MasterHandle>)visitedMasters));
		}

		/// <summary>
		/// The work happens in the returned WidgetIterator; this method only sets its inputs.
		/// </summary>
		private IEnumerable<WidgetEntry> EnumerateWidgetsCore(IEnumerable<Widget> widgets, bool recursive, FootnoteCounter counter, double offsetX, double offsetY, WidgetEntry parent, bool includeMasters, HashedSet<MasterHandle> visitedMasters)
		{
			WidgetIterator iterator = new WidgetIterator(-2);
			iterator.Owner = this;
			iterator.Widgets = widgets;
			iterator.Recursive = recursive;
			iterator.Counter = counter;
			iterator.OffsetX = offsetX;
			iterator.OffsetY = offsetY;
			iterator.Parent = parent;
			iterator.IncludeMasters = includeMasters;
			iterator.VisitedMasters = visitedMasters;
			return iterator;
		}

		private static string FormatFootnoteLabel(object prefix, object widget)
		{
			// A negative footnote number means the widget has none and yields null; otherwise the
			// prefix is joined to the number, e.g. prefix "W" and 3 give "W3".
			if (((Widget)widget).GetFootnoteNumber() < 0)
			{
				return null;
			}
			return (string)prefix + ((Widget)widget).GetFootnoteNumber().ToString();
		}

		/// <summary>
		/// Conversion from ids to handles is done by the returned HandleIterator.
		/// </summary>
		public static IEnumerable<MasterHandle> ToMasterHandles(IEnumerable<Guid> ids)
		{
			HandleIterator iterator = new HandleIterator(-2);
			iterator.Ids = ids;
			return iterator;
		}

		private IEnumerable<MasterHandle> GetPageMasters(RPProject project)
		{
			// Without IncludeAllPages, only sitemap handles whose ids are selected are kept; the
			// lookup set is built once for the filter.
			if (!Options.IncludeAllPages())
			{
				return Enumerables.Where<MasterHandle>(CollectMasterHandles(project.Sitemap), new Mapper<MasterHandle, bool>(new HashedSet<MasterHandle>(ToMasterHandles(Options.SelectedPageIds())).Contains));
			}
			return CollectMasterHandles(project.Sitemap);
		}

		/// <summary>
		/// Each widget goes to the first list whose type it matches, checked in the order dynamic
		/// panel, repeater, table, menu, tree, master instance. A widget lands in at most one list,
		/// and widgets matching none are dropped.
		/// </summary>
		private void SplitWidgets(IEnumerable<Widget> widgets, out List<DynamicPanelWidget> dynamicPanels, out List<RepeaterWidget> repeaters, out List<TableWidget> tables, out List<MenuWidget> menus, out List<TreeWidget> trees, out List<MasterInstance> masterInstances)
		{
			dynamicPanels = new List<DynamicPanelWidget>();
			repeaters = new List<RepeaterWidget>();
			tables = new List<TableWidget>();
			menus = new List<MenuWidget>();
			trees = new List<TreeWidget>();
			masterInstances = new List<MasterInstance>();
			foreach (Widget widget in widgets)
			{
				DynamicPanelWidget dynamicPanel = widget as DynamicPanelWidget;
				if (dynamicPanel != null)
				{
					dynamicPanels.Add(dynamicPanel);
				}
				else
				{
					RepeaterWidget repeater = widget as RepeaterWidget;
					if (repeater != null)
					{
						repeaters.Add(repeater);
					}
					else
					{
						TableWidget table = widget as TableWidget;
						if (table != null)
						{
							tables.Add(table);
						}
						else
						{
							MenuWidget menu = widget as MenuWidget;
							if (menu != null)
							{
								menus.Add(menu);
							}
							else
							{
								TreeWidget tree = widget as TreeWidget;
								if (tree != null)
								{
									trees.Add(tree);
								}
								else
								{
									MasterInstance masterInstance = widget as MasterInstance;
									if (masterInstance != null)
									{
										masterInstances.Add(masterInstance);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps, in input order, the entries whose item is a CheckableItem reporting IsChecked.
		/// </summary>
		private static void GetCheckedEntries(IEnumerable<WidgetEntry> entries, out List<WidgetEntry> checkedEntries)
		{
			checkedEntries = new List<WidgetEntry>();
			foreach (WidgetEntry entry in entries)
			{
				CheckableItem item = entry.GetItem() as CheckableItem;
				if (item != null && item.IsChecked())
				{
					checkedEntries.Add(entry);
				}
			}
		}
	}
}
