/*
 * Turns a DocumentContent tree of sections, paragraphs, tables, lists, runs, images and embedded
 * files into body markup streamed to one RawXmlWriter, in document order. Generate walks each
 * section, and the item writers dispatch on runtime type down to the run and drawing writers. Each
 * writer opens and closes its own elements, so the nesting stays balanced. Images and embedded
 * files are copied, moved or saved into DocPath joined with MediaFolderName, and each adds a
 * relationship and raises a content-type flag. A stack of open numbering lists supplies list depth
 * and numbering id while paragraphs are written, and a drawing id and an image-name counter are
 * shared by every image this instance writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Generators.FormattedDocument;

namespace Quaratia.Generators.FormattedDocument.Docx
{
	/// <summary>
	/// Writes the body of a Word document through an XmlOutput.RawXmlWriter and collects, as it goes, the
	/// relationships, numbering lists and content-type flags that packaging needs afterwards. Set
	/// PageSetup, StyleNames, DocumentStyles, DocPath, MediaFolderName and DrawingId before calling
	/// Generate.
	/// </summary>
	public class BookmarkDocument : IDisposable
	{
		/// <summary>
		/// Receives every element written. This object owns it, since Dispose and Close pass
		/// straight through to it.
		/// </summary>
		private readonly XmlOutput.RawXmlWriter _package;
		/// <summary>
		/// Holds one entry per image or embedded file, in the order they were written. Each ID here
		/// is the one referenced from the body markup.
		/// </summary>
		private readonly List<DocumentRelations.DocumentRelationship> _relationShips = new List<DocumentRelations.DocumentRelationship>();
		/// <summary>
		/// Holds the open list blocks, with the innermost on top. Its Count is the nesting depth
		/// used for the numbering level of paragraphs written inside lists.
		/// </summary>
		private readonly Stack<NumberingList> _lists = new Stack<NumberingList>();
		private PageSetup _pageSetup;
		/// <summary>
		/// Lists are added in the order they close, so a nested list comes before the list that
		/// contains it.
		/// </summary>
		private readonly List<NumberingList> _addedLists = new List<NumberingList>();
		/// <summary>
		/// Counter for generated media names. It starts at 0 and grows by one for each generated
		/// name over the life of this instance.
		/// </summary>
		private int _imageNameIndex;
		/// <summary>
		/// Id written into both drawing-property elements of the next image, then advanced after
		/// it. If callers never set DrawingId, the first image gets -1.
		/// </summary>
		private int _drawingId = -1;
		private DocumentContent _content;
		/// <summary>
		/// Raised as RTF, PNG or JPEG files are placed. Read it through ContentTypes after
		/// Generate.
		/// </summary>
		private readonly ContentTypeFlags _contentTypes = new ContentTypeFlags();
		private string _documentPath;
		private string _mediaFolderName;
		private StyleNames _styleNames;
		/// <summary>
		/// Styles are looked up by id. A paragraph or run style reference is written only when its
		/// id is a key here and the entry's Type matches the expected string.
		/// </summary>
		private Dictionary<string, DocumentStyle> _styles = new Dictionary<string, DocumentStyle>();

		public BookmarkDocument(XmlOutput.RawXmlWriter package)
		{
			_package = package;
		}

		public DocumentContent Content
		{
			get { return _content; }
			set { _content = value; }
		}

		/// <summary>
		/// Exposes the live list, so it grows while Generate writes images and embedded files.
		/// </summary>
		public IEnumerable<DocumentRelations.DocumentRelationship> RelationShips
		{
			get { return _relationShips; }
		}

		public ContentTypeFlags ContentTypes
		{
			get { return _contentTypes; }
		}

		public int DrawingId
		{
			set { _drawingId = value; }
		}

		public string DocPath
		{
			get { return _documentPath; }
			set { _documentPath = value; }
		}

		public string MediaFolderName
		{
			get { return _mediaFolderName; }
			set { _mediaFolderName = value; }
		}

		public StyleNames StyleNames
		{
			get { return _styleNames; }
			set { _styleNames = value; }
		}

		/// <summary>
		/// Gets and sets the dictionary containing the document styles
		/// </summary>
		public Dictionary<string, DocumentStyle> DocumentStyles
		{
			get { return _styles; }
			set { _styles = value; }
		}

		/// <summary>
		/// Assigns a static member of NumberingList, so the value is shared across instances rather
		/// than kept per document. Set it before Generate creates any lists.
		/// </summary>
		public int ListNumberingId
		{
			set { NumberingList.NextId = value; }
		}

		/// <summary>
		/// Filled as list blocks close, so it is complete only after Generate returns.
		/// </summary>
		public IEnumerable<NumberingList> Lists
		{
			get { return _addedLists; }
		}

		/// <summary>
		/// There is no getter. Every WriteSectionProperties call reads the value, so it must be
		/// assigned before Generate, or the first section throws NullReferenceException.
		/// </summary>
		public PageSetup PageSetup
		{
			set { _pageSetup = value; }
		}

		/// <summary>
		/// Content must be set. Each section writes its items first and then its own section
		/// properties, so the property block always follows that section's content.
		/// </summary>
		public void Generate()
		{
			foreach (DocumentSection section in Content.Sections)
			{
				WriteSection(section);
			}
		}

		/// <summary>
		/// Pushes buffered output through the underlying writer without closing it.
		/// </summary>
		public void Flush()
		{
			_package.Flush();
		}

		private void WriteSection(DocumentSection section)
		{
			WriteItems(section.Items);
			WriteSectionProperties(section);
		}

		/// <summary>
		/// The section properties are wrapped in a paragraph and its property element. The three
		/// end calls at the close shut these in reverse order, so any early return placed between
		/// them would leave elements open.
		/// </summary>
		private void WriteSectionProperties(DocumentSection section)
		{
			_package.WriteStartElement(StringTable.Get(270136));
			_package.WriteStartElement(StringTable.Get(270142));
			_package.WriteStartElement(StringTable.Get(269840));

			// Column settings are written only for two or more columns. A count of 0 or 1 writes
			// no column element.
			if (section.ColumnCount > 1)
			{
				_package.WriteStartElement(StringTable.Get(270186));
				_package.WriteAttributeString(StringTable.Get(270198), section.ColumnCount.ToString());
				_package.WriteAttributeString(StringTable.Get(270208), StringTable.Get(32072));

				// Only the first two widths are written, as two column elements. ColumnWidths
				// therefore needs at least two entries whenever ColumnCount exceeds 1, or index 1
				// throws ArgumentOutOfRangeException.
				List<int> columnWidths = section.ColumnWidths;
				_package.WriteStartElement(StringTable.Get(270232));
				_package.WriteAttributeString(StringTable.Get(182556), columnWidths[0].ToString());
				_package.WriteAttributeString(StringTable.Get(270242), StringTable.Get(270256));
				_package.WriteEndElement();
				_package.WriteStartElement(StringTable.Get(270232));
				_package.WriteAttributeString(StringTable.Get(182556), columnWidths[1].ToString());
				_package.WriteEndElement();
				_package.WriteEndElement();
			}

			_package.WriteStartElement(StringTable.Get(269856));
			// The orientation attribute is added only for landscape. Width and height are written
			// exactly as PageSetup holds them.
			if (_pageSetup.Landscape)
			{
				_package.WriteAttributeString(StringTable.Get(270266), StringTable.Get(270050));
			}
			_package.WriteAttributeString(StringTable.Get(182556), _pageSetup.Width.ToString());
			_package.WriteAttributeString(StringTable.Get(182562), _pageSetup.Height.ToString());
			_package.WriteEndElement();

			// Margins, header, footer and gutter are written as the integers held by PageSetup,
			// with no unit conversion.
			_package.WriteStartElement(StringTable.Get(269868));
			_package.WriteAttributeString(StringTable.Get(80530), _pageSetup.TopMargin.ToString());
			_package.WriteAttributeString(StringTable.Get(80566), _pageSetup.RightMargin.ToString());
			_package.WriteAttributeString(StringTable.Get(80552), _pageSetup.BottomMargin.ToString());
			_package.WriteAttributeString(StringTable.Get(80540), _pageSetup.LeftMargin.ToString());
			_package.WriteAttributeString(StringTable.Get(270282), _pageSetup.Header.ToString());
			_package.WriteAttributeString(StringTable.Get(270298), _pageSetup.Footer.ToString());
			_package.WriteAttributeString(StringTable.Get(270314), _pageSetup.Gutter.ToString());
			_package.WriteEndElement();

			WriteValueElement(StringTable.Get(214688), StringTable.Get(270152), StringTable.Get(270162));
			_package.WriteEndElement();
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		/// <summary>
		/// Dispatches each item by runtime type. Items of any other type are skipped and produce no
		/// output.
		/// </summary>
		private void WriteItems(IEnumerable<DocumentItem> items)
		{
			foreach (DocumentItem item in items)
			{
				if (item is TextParagraph)
				{
					WriteParagraph(item as TextParagraph);
				}
				else if (item is DocumentTable)
				{
					WriteTable(item as DocumentTable);
				}
				else if (item is DocumentListItem)
				{
					WriteListItem(item as DocumentListItem);
				}
				else if (item is EmbeddedFile)
				{
					WriteEmbeddedFile(item as EmbeddedFile);
				}
				else if (item is ListBlock)
				{
					// A list block pushes a new numbering list, writes its children with that list
					// on top, then pops it. Push and pop must stay paired so sibling items see the
					// right depth and id. With one block nested inside another, the depth is 2, so
					// paragraphs in the inner block get level 1.
					ListBlock list = item as ListBlock;
					// Any style other than Bulleted gets a numbered list.
					if (list.Style != ListStyle.Bulleted)
					{
						_lists.Push(NumberingList.CreateNumbered());
					}
					else
					{
						_lists.Push(NumberingList.CreateBulleted());
					}

					WriteItems(list.Items);
					_addedLists.Add(_lists.Pop());
				}
			}
		}

		/// <summary>
		/// Works like WriteItems, but paragraphs placed directly in a cell take the cell's style id
		/// for both properties and runs. Nested list blocks go through WriteItems, so paragraphs
		/// inside them take their style from the paragraph type instead.
		/// </summary>
		private void WriteCellItems(IEnumerable<DocumentItem> items, string styleId)
		{
			foreach (DocumentItem item in items)
			{
				if (item is TextParagraph)
				{
					WriteParagraph(item as TextParagraph, styleId);
				}
				else if (item is DocumentTable)
				{
					WriteTable(item as DocumentTable);
				}
				else if (item is DocumentListItem)
				{
					WriteListItem(item as DocumentListItem);
				}
				else if (item is EmbeddedFile)
				{
					WriteEmbeddedFile(item as EmbeddedFile);
				}
				else if (item is ListBlock)
				{
					ListBlock list = item as ListBlock;
					if (list.Style != ListStyle.Bulleted)
					{
						_lists.Push(NumberingList.CreateNumbered());
					}
					else
					{
						_lists.Push(NumberingList.CreateBulleted());
					}

					WriteItems(list.Items);
					_addedLists.Add(_lists.Pop());
				}
			}
		}

		/// <summary>
		/// The paragraph style is picked from its type. For any other ParagraphType no property
		/// element is written at all, so alignment and list numbering are dropped too. Runs always
		/// get the normal style, even in image or hidden paragraphs.
		/// </summary>
		private void WriteParagraph(TextParagraph paragraph)
		{
			_package.WriteStartElement(StringTable.Get(270136));

			if (paragraph.Type == ParagraphType.Normal)
			{
				// Each StyleNames value has a table string removed with Replace, giving the bare
				// id that is looked up in DocumentStyles.
				WriteParagraphProperties(paragraph, StyleNames.NormalStyle.Replace(StringTable.Get(3272), ""));
			}
			else if (paragraph.Type == ParagraphType.Image)
			{
				WriteParagraphProperties(paragraph, StyleNames.ImageStyle.Replace(StringTable.Get(3272), ""));
			}
			else if (paragraph.Type == ParagraphType.Hidden)
			{
				WriteParagraphProperties(paragraph, StyleNames.HiddenStyle.Replace(StringTable.Get(3272), ""));
			}

			WriteRuns(paragraph.Content, StyleNames.NormalStyle.Replace(StringTable.Get(3272), ""));
			_package.WriteEndElement();
		}

		/// <summary>
		/// Used for cell content: one id drives both the paragraph style and the run style.
		/// </summary>
		private void WriteParagraph(TextParagraph paragraph, string styleId)
		{
			_package.WriteStartElement(StringTable.Get(270136));
			WriteParagraphProperties(paragraph, styleId);
			WriteRuns(paragraph.Content, styleId);
			_package.WriteEndElement();
		}

		/// <summary>
		/// The property element is written only if the paragraph has a style, is inside a list
		/// block, or has a non-empty style id. Inside it, the order is alignment, then numbering,
		/// then the style reference.
		/// </summary>
		private void WriteParagraphProperties(TextParagraph paragraph, string styleId)
		{
			bool hasProperties = paragraph.Style != null;
			bool inList = _lists.Count != 0;
			bool hasStyleId = !string.IsNullOrEmpty(styleId);

			if (!(hasProperties | inList | hasStyleId))
			{
				return;
			}

			_package.WriteStartElement(StringTable.Get(270142));

			if (hasProperties)
			{
				WriteAlignment(paragraph);
			}

			if (inList)
			{
				WriteNumbering();
			}

			// A non-empty id that is not a key in DocumentStyles, or whose style has another Type,
			// writes nothing and raises no error. The property element is still closed.
			if (hasStyleId && DocumentStyles.ContainsKey(styleId))
			{
				DocumentStyle style = DocumentStyles[styleId];
				if (style.Type == StringTable.Get(270330))
				{
					WriteValueElement(StringTable.Get(270352), StringTable.Get(270152), style.Id);
				}
			}

			_package.WriteEndElement();
		}

		/// <summary>
		/// The level is the stack depth minus one, so a paragraph inside one list block gets level
		/// 0 and one inside two nested blocks gets level 1. The numbering id comes from the
		/// innermost open list.
		/// </summary>
		private void WriteNumbering()
		{
			_package.WriteStartElement(StringTable.Get(270368));
			WriteValueElement(StringTable.Get(270382), StringTable.Get(270152), (_lists.Count - 1).ToString());
			WriteValueElement(StringTable.Get(270394), StringTable.Get(270152), _lists.Peek().NumberingId.ToString());
			_package.WriteEndElement();
		}

		/// <summary>
		/// Only ParagraphAlignment entries are written. If the set holds more than one, each
		/// produces its own justification element.
		/// </summary>
		private void WriteAlignment(DocumentItem item)
		{
			foreach (KeyValuePair<StyleProperty, object> property in item.Style.Entries)
			{
				if (property.Key == StyleProperty.ParagraphAlignment)
				{
					WriteJustification(property);
				}
			}
		}

		private void WriteJustification(KeyValuePair<StyleProperty, object> property)
		{
			_package.WriteStartElement(StringTable.Get(270408));
			// The value must be a boxed HorizontalAlignment, or the cast throws. A value outside
			// the four cases writes the element with no attribute.
			HorizontalAlignment alignment = (HorizontalAlignment)property.Value;
			switch (alignment)
			{
				case HorizontalAlignment.Left:
					_package.WriteAttributeString(StringTable.Get(270152), StringTable.Get(80540));
					break;
				case HorizontalAlignment.Right:
					_package.WriteAttributeString(StringTable.Get(270152), StringTable.Get(80566));
					break;
				case HorizontalAlignment.Center:
					_package.WriteAttributeString(StringTable.Get(270152), StringTable.Get(180428));
					break;
				case HorizontalAlignment.Justified:
					_package.WriteAttributeString(StringTable.Get(270152), StringTable.Get(270416));
					break;
			}
			_package.WriteEndElement();
		}

		/// <summary>
		/// Runs get a null style id, so run properties appear only when a run carries its own style
		/// entries.
		/// </summary>
		private void WriteListItem(DocumentListItem item)
		{
			_package.WriteStartElement(StringTable.Get(270136));
			WriteListItemProperties(item);
			WriteRuns(item.Content, null);
			_package.WriteEndElement();
		}

		/// <summary>
		/// Unlike ordinary paragraphs, a list item always writes its property element and does not
		/// read the numbering stack. Its style comes from its Level.
		/// </summary>
		private void WriteListItemProperties(DocumentListItem item)
		{
			_package.WriteStartElement(StringTable.Get(270142));
			if (item.Style != null)
			{
				WriteAlignment(item);
			}
			WriteListStyle(item.Level);
			_package.WriteElementString(StringTable.Get(270440), "");
			_package.WriteEndElement();
		}

		/// <summary>
		/// Levels 0 to 4 map to the five list-level styles. Any other level, negative or above 4,
		/// writes no style reference.
		/// </summary>
		private void WriteListStyle(int level)
		{
			switch (level)
			{
				case 0:
					WriteValueElement(StringTable.Get(270352), StringTable.Get(270152), StyleNames.ListLevel1Style.Replace(StringTable.Get(3272), ""));
					break;
				case 1:
					WriteValueElement(StringTable.Get(270352), StringTable.Get(270152), StyleNames.ListLevel2Style.Replace(StringTable.Get(3272), ""));
					break;
				case 2:
					WriteValueElement(StringTable.Get(270352), StringTable.Get(270152), StyleNames.ListLevel3Style.Replace(StringTable.Get(3272), ""));
					break;
				case 3:
					WriteValueElement(StringTable.Get(270352), StringTable.Get(270152), StyleNames.ListLevel4Style.Replace(StringTable.Get(3272), ""));
					break;
				case 4:
					WriteValueElement(StringTable.Get(270352), StringTable.Get(270152), StyleNames.ListLevel5Style.Replace(StringTable.Get(3272), ""));
					break;
			}
		}

		/// <summary>
		/// The relationship path is the bare file name of file.Data, and the file is copied into
		/// the media folder under that name. File.Copy without overwrite throws if that name
		/// already exists there, so two embedded files with the same file name fail on the second.
		/// </summary>
		private void WriteEmbeddedFile(EmbeddedFile file)
		{
			DocumentRelations.DocumentRelationship relationship = new DocumentRelations.DocumentRelationship();
			relationship.ID = zkk.GkN.NTcH();
			relationship.Path = Path.GetFileName(file.Data);
			relationship.Type = Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.RelationType.RTF;
			_relationShips.Add(relationship);
			ContentTypes.HasRtf = true;

			string target = Path.Combine(Path.Combine(DocPath, MediaFolderName), Path.GetFileName(relationship.Path));
			File.Copy(file.Data, target);

			_package.WriteStartElement(StringTable.Get(270460));
			// The relationship ID written here ties this body reference to the entry added to
			// RelationShips.
			_package.WriteAttribute(StringTable.Get(270480), StringTable.Get(53298), relationship.ID);
			_package.WriteEndElement();
		}

		/// <summary>
		/// The table style comes first, then a grid of column widths, then the rows. Row 0 is
		/// always written as the header and is left out of the alternation count.
		/// </summary>
		private void WriteTable(DocumentTable table)
		{
			_package.WriteStartElement(StringTable.Get(270486));
			_package.WriteStartElement(StringTable.Get(270496));
			WriteValueElement(StringTable.Get(270510), StringTable.Get(270152), StyleNames.TableStyle.Replace(StringTable.Get(3272), ""));
			_package.WriteEndElement();

			_package.WriteStartElement(StringTable.Get(270530));
			// The column count comes from row 0's cell count. ColumnWidths needs at least that
			// many entries or the index throws, and any extra widths are ignored.
			int columnCount = table.GetRow(0).Count;
			List<int> columnWidths = new List<int>(table.ColumnWidths);
			for (int i = 0; i < columnCount; i++)
			{
				WriteValueElement(StringTable.Get(270548), StringTable.Get(182556), columnWidths[i].ToString());
			}
			_package.WriteEndElement();

			WriteRow(table.GetRow(0), true, false);
			for (int i = 1; i < table.RowCount; i++)
			{
				// Rows after the header alternate by index: rows 1, 3 and 5 are flagged alternate,
				// while rows 2 and 4 are not.
				WriteRow(table.GetRow(i), false, i % 2 != 0);
			}

			_package.WriteEndElement();
		}

		/// <summary>
		/// Row properties must come before the cells inside the row element, so they are written
		/// ahead of the loop.
		/// </summary>
		private void WriteRow(TableRow row, bool isHeader, bool isAlternate)
		{
			_package.WriteStartElement(StringTable.Get(270566));
			WriteRowProperties(isHeader, isAlternate);
			foreach (TableCell cell in row.Cells)
			{
				WriteCell(isHeader, cell);
			}
			_package.WriteEndElement();
		}

		/// <summary>
		/// Cell properties come first. The content then follows with the header or body cell style
		/// id, chosen by the row kind.
		/// </summary>
		private void WriteCell(bool isHeader, TableCell cell)
		{
			_package.WriteStartElement(StringTable.Get(270574));
			WriteCellProperties(cell, null);

			string styleId;
			if (isHeader)
			{
				styleId = StyleNames.TableHeaderCellStyle.Replace(StringTable.Get(3272), "");
			}
			else
			{
				styleId = StyleNames.TableCellStyle.Replace(StringTable.Get(3272), "");
			}

			WriteCellItems(cell.Content, styleId);
			_package.WriteEndElement();
		}

		/// <summary>
		/// When RowsCanSplit is true, the split element gets a value attribute; when false, it is
		/// written empty. Header rows add one more empty element before the row style value, and
		/// alternate and plain rows differ only in the value string.
		/// </summary>
		private void WriteRowProperties(bool isHeader, bool isAlternate)
		{
			_package.WriteStartElement(StringTable.Get(270582));

			if (StyleNames.RowsCanSplit)
			{
				WriteValueElement(StringTable.Get(270594), StringTable.Get(270152), StringTable.Get(270616));
			}
			else
			{
				_package.WriteElementString(StringTable.Get(270594), "");
			}

			if (isHeader)
			{
				_package.WriteElementString(StringTable.Get(270626), "");
				WriteValueElement(StringTable.Get(270648), StringTable.Get(270152), StringTable.Get(270668));
			}
			else if (isAlternate)
			{
				WriteValueElement(StringTable.Get(270648), StringTable.Get(270152), StringTable.Get(270696));
			}
			else
			{
				WriteValueElement(StringTable.Get(270648), StringTable.Get(270152), StringTable.Get(270724));
			}

			_package.WriteEndElement();
		}

		/// <summary>
		/// Nothing is written when the cell has no style. Borders are gathered across all entries
		/// and written once after the loop, so fill and vertical-alignment elements appear before
		/// the borders element.
		/// </summary>
		private void WriteCellProperties(TableCell cell, double? width)
		{
			StylePropertySet properties = cell.Style;
			CellBorders borders = new CellBorders();

			if (properties != null)
			{
				_package.WriteStartElement(StringTable.Get(270752));

				if (width.HasValue)
				{
					WriteElementWithAttributes(StringTable.Get(270764), StringTable.Get(214688), StringTable.Get(270774), StringTable.Get(182556), (width * 5000).ToString());
				}

				foreach (KeyValuePair<StyleProperty, object> property in properties.Entries)
				{
					ApplyCellProperty(property, borders);
				}

				WriteCellBorders(borders);
				_package.WriteEndElement();
			}
		}

		/// <summary>
		/// Border sizes and style are stored on borders to be written later, while fill and
		/// vertical alignment are written at once. Sizes must be boxed ints. Colors may be an
		/// RgbColor, turned into hex with ToHex, or any other object, written through ToString.
		/// Keys not listed are ignored.
		/// </summary>
		private void ApplyCellProperty(KeyValuePair<StyleProperty, object> property, CellBorders borders)
		{
			switch (property.Key)
			{
				case StyleProperty.CellBorderLeft:
					borders.Left = (int)property.Value;
					break;
				case StyleProperty.CellBorderBottom:
					borders.Bottom = (int)property.Value;
					break;
				case StyleProperty.CellBorderTop:
					borders.Top = (int)property.Value;
					break;
				case StyleProperty.CellBorderRight:
					borders.Right = (int)property.Value;
					break;
				case StyleProperty.CellBorderColor:
					if (property.Value is RgbColor borderColor)
					{
						borders.Color = ToHex(borderColor);
					}
					else
					{
						borders.Color = property.Value.ToString();
					}
					break;
				case StyleProperty.CellFillColor:
					if (property.Value is RgbColor fillColor)
					{
						WriteElementWithAttributes(StringTable.Get(270784), StringTable.Get(270152), StringTable.Get(270794), StringTable.Get(270808), ToHex(fillColor));
					}
					else
					{
						WriteElementWithAttributes(StringTable.Get(270784), StringTable.Get(270152), StringTable.Get(270794), StringTable.Get(270808), property.Value.ToString());
					}
					break;
				case StyleProperty.CellVerticalAlignment:
					WriteValueElement(StringTable.Get(270820), StringTable.Get(270152), property.Value.ToString());
					break;
				case StyleProperty.CellBorderStyle:
					borders.BorderStyle = (TableBorderStyle)property.Value;
					break;
			}
		}

		/// <summary>
		/// The borders element is always written, and with BorderStyle None it stays empty. Sides
		/// still at -1 are skipped, so a cell with only CellBorderTop set gets a single top border
		/// in the shared color.
		/// </summary>
		private void WriteCellBorders(CellBorders borders)
		{
			_package.WriteStartElement(StringTable.Get(270840));

			if (borders.BorderStyle != TableBorderStyle.None)
			{
				if (borders.Left != -1)
				{
					WriteBorder(StringTable.Get(80540), borders.Color, borders.Left, borders.BorderStyle);
				}

				if (borders.Bottom != -1)
				{
					WriteBorder(StringTable.Get(80552), borders.Color, borders.Bottom, borders.BorderStyle);
				}

				if (borders.Top != -1)
				{
					WriteBorder(StringTable.Get(80530), borders.Color, borders.Top, borders.BorderStyle);
				}

				if (borders.Right != -1)
				{
					WriteBorder(StringTable.Get(80566), borders.Color, borders.Right, borders.BorderStyle);
				}
			}

			_package.WriteEndElement();
		}

		/// <summary>
		/// Solid adds a value attribute, and other styles apart from None write no value attribute.
		/// The size is written as the integer held in CellBorders.
		/// </summary>
		private void WriteBorder(string name, string color, int size, TableBorderStyle style)
		{
			_package.WriteStartElement(name);

			if (style == TableBorderStyle.Solid)
			{
				_package.WriteAttributeString(StringTable.Get(270152), StringTable.Get(270862));
			}
			else if (style == TableBorderStyle.None)
			{
				_package.WriteAttributeString(StringTable.Get(270152), "");
			}

			_package.WriteAttributeString(StringTable.Get(270242), StringTable.Get(32072));
			_package.WriteAttributeString(StringTable.Get(270878), color);
			_package.WriteAttributeString(StringTable.Get(270892), size.ToString());
			_package.WriteEndElement();
		}

		/// <summary>
		/// Every run in the paragraph gets the same style id.
		/// </summary>
		private void WriteRuns(IEnumerable<DocumentRun> runs, string styleId)
		{
			foreach (DocumentRun run in runs)
			{
				WriteRun(styleId, run);
			}
		}

		/// <summary>
		/// The first matching run type wins, and a run of none of these types writes nothing. Text,
		/// tab and break runs write their own run wrapper, while images go through the drawing
		/// path.
		/// </summary>
		private void WriteRun(string styleId, DocumentRun run)
		{
			TextRun textRun = run as TextRun;
			if (textRun != null)
			{
				WriteTextRun(textRun, styleId);
				return;
			}

			TabRun tab = run as TabRun;
			if (tab != null)
			{
				WriteTab(tab);
				return;
			}

			if (run is LineBreakRun)
			{
				WriteLineBreak();
				return;
			}

			if (run is PageBreakRun)
			{
				WritePageBreak();
				return;
			}

			if (run is ColumnBreakRun)
			{
				WriteColumnBreak();
				return;
			}

			ImageRun image = run as ImageRun;
			if (image != null)
			{
				WriteImage(image);
			}
		}

		/// <summary>
		/// Writes a single break element that carries a type attribute.
		/// </summary>
		private void WriteColumnBreak()
		{
			_package.WriteStartElement(StringTable.Get(270900));
			_package.WriteAttributeString(StringTable.Get(214688), StringTable.Get(270908));
			_package.WriteEndElement();
		}

		/// <summary>
		/// A page break is a run holding one break element with a type attribute. A line break is a
		/// run holding an empty break element.
		/// </summary>
		private void WritePageBreak()
		{
			_package.WriteStartElement(StringTable.Get(270480));
			_package.WriteStartElement(StringTable.Get(270900));
			_package.WriteAttributeString(StringTable.Get(214688), StringTable.Get(265418));
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		private void WriteLineBreak()
		{
			_package.WriteStartElement(StringTable.Get(270480));
			_package.WriteElementString(StringTable.Get(270900), "");
			_package.WriteEndElement();
		}

		/// <summary>
		/// Run properties must precede the text element inside the run. The text element gets a
		/// namespaced attribute before the text itself.
		/// </summary>
		private void WriteTextRun(TextRun run, string styleId)
		{
			_package.WriteStartElement(StringTable.Get(270480));
			WriteRunProperties(run, styleId);
			_package.WriteStartElement(StringTable.Get(270924));
			_package.WriteAttribute(StringTable.Get(270930), StringTable.Get(270242), StringTable.Get(270940));
			_package.WriteText(run.Text);
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		private void WriteTab(TabRun tab)
		{
			_package.WriteStartElement(StringTable.Get(270480));
			_package.WriteElementString(StringTable.Get(270960), "");
			_package.WriteEndElement();
		}

		/// <summary>
		/// The property element is written only if the run has at least one entry or the style id
		/// names a known style, so an empty set with an unknown id writes nothing. The style
		/// reference comes first, then the entries in set order.
		/// </summary>
		private void WriteRunProperties(DocumentRun run, string styleId)
		{
			StylePropertySet properties = run.Style;
			bool hasProperties = properties != null && properties.Count > 0;
			bool hasStyle = !string.IsNullOrEmpty(styleId) && DocumentStyles.ContainsKey(styleId);

			if (!(hasProperties | hasStyle))
			{
				return;
			}

			_package.WriteStartElement(StringTable.Get(270970));

			if (hasStyle)
			{
				WriteRunStyle(styleId);
			}

			if (properties != null)
			{
				foreach (KeyValuePair<StyleProperty, object> property in properties.Entries)
				{
					// Bold, italic and underline values must be boxed bools or the casts throw.
					// Font family, size and color are written through ToString or ToHex.
					switch (property.Key)
					{
						case StyleProperty.TextBold:
							WriteBold((bool)property.Value);
							break;
						case StyleProperty.TextItalic:
							WriteItalic((bool)property.Value);
							break;
						case StyleProperty.TextUnderline:
							WriteUnderline((bool)property.Value);
							break;
						case StyleProperty.TextFontFamily:
							WriteFont(property.Value.ToString());
							break;
						case StyleProperty.TextFontSize:
							WriteFontSize(property.Value.ToString());
							break;
						case StyleProperty.TextFontColor:
							WriteColor(property.Value);
							break;
					}
				}
			}

			_package.WriteEndElement();
		}

		/// <summary>
		/// The same font name fills both attributes of the font element.
		/// </summary>
		private void WriteFont(string font)
		{
			WriteElementWithAttributes(StringTable.Get(270980), StringTable.Get(270996), font, StringTable.Get(271010), font);
		}

		/// <summary>
		/// RgbColor values become hex text through ToHex. Any other value is written as its
		/// ToString text unchanged.
		/// </summary>
		private void WriteColor(object color)
		{
			if (color is RgbColor)
			{
				WriteValueElement(StringTable.Get(270878), StringTable.Get(270152), ToHex((RgbColor)color));
			}
			else
			{
				WriteValueElement(StringTable.Get(270878), StringTable.Get(270152), color.ToString());
			}
		}

		private void WriteFontSize(string size)
		{
			WriteValueElement(StringTable.Get(270892), StringTable.Get(270152), size);
		}

		/// <summary>
		/// Both true and false write the element, and they differ only in the value string.
		/// </summary>
		private void WriteUnderline(bool underline)
		{
			WriteValueElement(StringTable.Get(271024), StringTable.Get(270152), underline ? StringTable.Get(270862) : StringTable.Get(271030));
		}

		private void WriteItalic(bool italic)
		{
			WriteValueElement(StringTable.Get(271042), StringTable.Get(270152), italic ? StringTable.Get(271048) : StringTable.Get(270616));
		}

		private void WriteBold(bool bold)
		{
			WriteValueElement(StringTable.Get(28308), StringTable.Get(270152), bold ? StringTable.Get(271048) : StringTable.Get(270616));
		}

		/// <summary>
		/// The caller has already checked that the id exists. Only styles whose Type equals the
		/// table string get a run style reference; other types write nothing, which leaves the
		/// property element empty unless entries follow.
		/// </summary>
		private void WriteRunStyle(string styleId)
		{
			DocumentStyle style = DocumentStyles[styleId];
			if (style.Type == StringTable.Get(254214))
			{
				WriteValueElement(StringTable.Get(271072), StringTable.Get(270152), style.Id);
			}
		}

		/// <summary>
		/// Helper for the common shape of one element with one attribute. Each call opens and
		/// closes its own element.
		/// </summary>
		private void WriteValueElement(string element, string attribute, string value)
		{
			_package.WriteStartElement(element);
			_package.WriteAttributeString(attribute, value);
			_package.WriteEndElement();
		}

		private void WriteElementWithAttributes(string element, string firstAttribute, string firstValue, string secondAttribute, string secondValue)
		{
			_package.WriteStartElement(element);
			_package.WriteAttributeString(firstAttribute, firstValue);
			_package.WriteAttributeString(secondAttribute, secondValue);
			_package.WriteEndElement();
		}

		/// <summary>
		/// Creates the relationship, which also places the file, then reads the border setting and
		/// writes the drawing. It advances _drawingId last, so both id attributes of one drawing
		/// share a value and the next image gets the next one.
		/// </summary>
		private void WriteImage(ImageRun image)
		{
			DocumentRelations.DocumentRelationship relationship = CreateImageRelationship(image);
			bool hasBorder;
			int borderWidth;
			GetBorder(image, out hasBorder, out borderWidth);
			WriteDrawing(relationship, image.Width, image.Height, hasBorder, borderWidth);
			_drawingId++;
		}

		private void WriteDrawing(DocumentRelations.DocumentRelationship relationship, int width, int height, bool hasBorder, int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(270480));
			_package.WriteStartElement(StringTable.Get(271088));
			WriteInline(relationship, width, height, hasBorder, borderWidth);
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		/// <summary>
		/// The order inside the inline element is extent, optional effect extent, document
		/// properties, frame properties with the aspect lock, then the graphic.
		/// </summary>
		private void WriteInline(DocumentRelations.DocumentRelationship relationship, int width, int height, bool hasBorder, int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(271106), StringTable.Get(271114));
			WriteExtent(width, height);
			if (hasBorder)
			{
				WriteEffectExtent(borderWidth);
			}
			WriteDocumentProperties(relationship);
			WriteGraphicFrameProperties(true);
			WriteGraphic(relationship, width, height, hasBorder, borderWidth);
			_package.WriteEndElement();
		}

		private void WriteGraphic(DocumentRelations.DocumentRelationship relationship, int width, int height, bool hasBorder, int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271130));
			_package.WriteAttribute(StringTable.Get(271148), StringTable.Get(33154), StringTable.Get(271162));
			WriteGraphicData(relationship, width, height, hasBorder, borderWidth);
			_package.WriteEndElement();
		}

		private void WriteGraphicData(DocumentRelations.DocumentRelationship relationship, int width, int height, bool hasBorder, int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271272));
			_package.WriteAttribute(StringTable.Get(254254), StringTable.Get(271298));
			WritePicture(relationship, width, height, hasBorder, borderWidth);
			_package.WriteEndElement();
		}

		private void WritePicture(DocumentRelations.DocumentRelationship relationship, int width, int height, bool hasBorder, int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(271414), StringTable.Get(271414));
			_package.WriteAttribute(StringTable.Get(271148), StringTable.Get(271414), StringTable.Get(271298));
			WriteNonVisualPictureProperties(relationship);
			WriteBlipFill(relationship);
			WriteShapeProperties(width, height, hasBorder, borderWidth);
			_package.WriteEndElement();
		}

		private void WriteShapeProperties(int width, int height, bool hasBorder, int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(271414), StringTable.Get(271424));
			WriteTransform(width, height);
			WritePresetGeometry();
			if (hasBorder)
			{
				WriteOutline(borderWidth);
			}
			_package.WriteEndElement();
		}

		private void WritePresetGeometry()
		{
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271436));
			_package.WriteAttribute(StringTable.Get(271456), StringTable.Get(271468));
			_package.WriteEndElement();
		}

		private void WriteTransform(int width, int height)
		{
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271480));
			WriteOffset();
			WriteExtents(width, height);
			_package.WriteEndElement();
		}

		/// <summary>
		/// 96 dpi is passed, so each pixel becomes 9525 EMU. For example, a 200 by 100 pixel image
		/// is written as 1905000 by 952500.
		/// </summary>
		private void WriteExtents(int width, int height)
		{
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271492));
			_package.WriteAttribute(StringTable.Get(271502), PixelsToEmu(width, 96).ToString());
			_package.WriteAttribute(StringTable.Get(271510), PixelsToEmu(height, 96).ToString());
			_package.WriteEndElement();
		}

		private void WriteOffset()
		{
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(270616));
			_package.WriteAttribute(StringTable.Get(80440), StringTable.Get(32072));
			_package.WriteAttribute(StringTable.Get(80446), StringTable.Get(32072));
			_package.WriteEndElement();
		}

		private void WriteBlipFill(DocumentRelations.DocumentRelationship relationship)
		{
			_package.WriteStartElement(StringTable.Get(271414), StringTable.Get(271518));
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271538));
			_package.WriteAttribute(StringTable.Get(270480), StringTable.Get(271550), relationship.ID);
			_package.WriteEndElement();
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271564));
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271582));
			_package.WriteEndElement();
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		private void WriteNonVisualPictureProperties(DocumentRelations.DocumentRelationship relationship)
		{
			_package.WriteStartElement(StringTable.Get(271414), StringTable.Get(271602));
			WritePictureName(relationship);
			WriteNonVisualPictureDrawingProperties();
			_package.WriteEndElement();
		}

		private void WriteNonVisualPictureDrawingProperties()
		{
			_package.WriteStartElement(StringTable.Get(271414), StringTable.Get(271620));
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271640));
			_package.WriteAttribute(StringTable.Get(271660), StringTable.Get(118768));
			_package.WriteAttribute(StringTable.Get(271692), StringTable.Get(118768));
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		private void WritePictureName(DocumentRelations.DocumentRelationship relationship)
		{
			_package.WriteStartElement(StringTable.Get(271414), StringTable.Get(271732));
			_package.WriteAttribute(StringTable.Get(53298), _drawingId.ToString());
			_package.WriteAttribute(StringTable.Get(53306), relationship.Path);
			_package.WriteEndElement();
		}

		private void WriteGraphicFrameProperties(bool lockAspectRatio)
		{
			_package.WriteStartElement(StringTable.Get(271106), StringTable.Get(271746));
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271784));
			_package.WriteAttribute(StringTable.Get(271148), StringTable.Get(33154), StringTable.Get(271162));
			if (lockAspectRatio)
			{
				_package.WriteAttribute(StringTable.Get(271660), StringTable.Get(118768));
			}
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		private void WriteDocumentProperties(DocumentRelations.DocumentRelationship relationship)
		{
			_package.WriteStartElement(StringTable.Get(271106), StringTable.Get(270072));
			_package.WriteAttribute(StringTable.Get(53306), relationship.Path);
			_package.WriteAttribute(StringTable.Get(53298), _drawingId.ToString());
			_package.WriteEndElement();
		}

		private void WriteEffectExtent(int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(271106), StringTable.Get(271822));
			_package.WriteAttribute(StringTable.Get(28308), borderWidth.ToString());
			_package.WriteAttribute(StringTable.Get(270924), borderWidth.ToString());
			_package.WriteAttribute(StringTable.Get(271850), borderWidth.ToString());
			_package.WriteAttribute(StringTable.Get(270480), borderWidth.ToString());
			_package.WriteEndElement();
		}

		private void WriteExtent(int width, int height)
		{
			_package.WriteStartElement(StringTable.Get(271106), StringTable.Get(271856));
			_package.WriteAttribute(StringTable.Get(271502), PixelsToEmu(width, 96).ToString());
			_package.WriteAttribute(StringTable.Get(271510), PixelsToEmu(height, 96).ToString());
			_package.WriteEndElement();
		}

		/// <summary>
		/// Starts with no border and width -1. Each ImageBorder entry whose value equals true sets
		/// the fixed width 6350, while an entry holding false leaves the defaults. The argument
		/// must implement IStyledElement, or the cast throws.
		/// </summary>
		private static void GetBorder(object image, out bool hasBorder, out int borderWidth)
		{
			hasBorder = false;
			borderWidth = -1;

			StylePropertySet properties = ((IStyledElement)image).StyleProperties;
			if (properties == null)
			{
				return;
			}

			foreach (KeyValuePair<StyleProperty, object> property in properties.Entries)
			{
				if (property.Key.Equals(StyleProperty.ImageBorder) && property.Value.Equals(true))
				{
					hasBorder = true;
					borderWidth = 6350;
				}
			}
		}

		/// <summary>
		/// The ID is assigned before the file is placed, but the relationship joins the list only
		/// after placement. An exception from MoveImageFile for an unsupported extension therefore
		/// leaves no relationship behind.
		/// </summary>
		private DocumentRelations.DocumentRelationship CreateImageRelationship(ImageRun image)
		{
			DocumentRelations.DocumentRelationship relationship = new DocumentRelations.DocumentRelationship();
			relationship.ID = zkk.GkN.NTcH();

			if (image.Source == ImageSourceType.File)
			{
				MoveImageFile(image, relationship);
			}
			else
			{
				SaveImage(image, relationship);
			}

			relationship.Type = Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.RelationType.Image;
			_relationShips.Add(relationship);
			return relationship;
		}

		/// <summary>
		/// In-memory images are saved under a generated name, and the PNG content type is raised.
		/// </summary>
		private void SaveImage(ImageRun image, DocumentRelations.DocumentRelationship relationship)
		{
			relationship.Path = GenerateImageName(StringTable.Get(2594));
			string target = Path.Combine(Path.Combine(DocPath, MediaFolderName), relationship.Path);
			ImageWriter.Save((RasterImage)image.Data, target, Quaratia.Platform.AxImageFormat.Png);
			ContentTypes.HasPng = true;
		}

		/// <summary>
		/// The extension is compared case-sensitively against the table strings, and an extension
		/// that matches none of them throws before any file is moved. The source is moved, not
		/// copied, so it is gone from its old path afterwards.
		/// </summary>
		private void MoveImageFile(ImageRun image, DocumentRelations.DocumentRelationship relationship)
		{
			string extension = Path.GetExtension((string)image.Data);

			if (extension == StringTable.Get(72222) || extension == StringTable.Get(72234))
			{
				ContentTypes.HasJpeg = true;
			}
			else if (extension == StringTable.Get(2594))
			{
				ContentTypes.HasPng = true;
			}
			else
			{
				throw new Exception(StringTable.Get(271872));
			}

			relationship.Path = GenerateImageName(StringTable.Get(2594));
			string target = Path.Combine(Path.Combine(DocPath, MediaFolderName), relationship.Path);
			File.Move((string)image.Data, target);
		}

		/// <summary>
		/// The outline width is the same borderWidth used for the effect extent on all four sides.
		/// </summary>
		private void WriteOutline(int borderWidth)
		{
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271930));
			_package.WriteAttribute(StringTable.Get(182556), borderWidth.ToString());
			_package.WriteAttribute(StringTable.Get(271938), StringTable.Get(271950));
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271960));
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(271982));
			_package.WriteAttribute(StringTable.Get(270152), StringTable.Get(34422));
			_package.WriteEndElement();
			_package.WriteEndElement();
			_package.WriteStartElement(StringTable.Get(33154), StringTable.Get(272000));
			_package.WriteAttribute(StringTable.Get(272014), StringTable.Get(272024));
			_package.WriteEndElement();
			_package.WriteEndElement();
		}

		/// <summary>
		/// Only 72 and 96 dpi are accepted, and any other value throws. 72 dpi gives 12700 EMU per
		/// pixel and 96 dpi gives 9525, each being 914400 EMU per inch divided by the dpi. At 96
		/// dpi, more than 225457 pixels exceeds int.MaxValue and wraps in an unchecked context.
		/// </summary>
		private static int PixelsToEmu(int pixels, int dpi)
		{
			if (dpi == 72)
			{
				return pixels * 12700;
			}

			if (dpi != 96)
			{
				throw new Exception(StringTable.Get(272040));
			}

			return pixels * 9525;
		}

		/// <summary>
		/// A name is the prefix, then the counter, then the extension. The counter starts at 0, so
		/// the first two images get indices 0 and 1, and names are unique only within this
		/// instance.
		/// </summary>
		private string GenerateImageName(string extension)
		{
			return StringTable.Get(272100) + _imageNameIndex++ + extension;
		}

		/// <summary>
		/// Each channel is formatted with the table format string and prefixed once when shorter
		/// than two characters. Red, green and blue are then joined in that order.
		/// </summary>
		private static string ToHex(RgbColor color)
		{
			string red = color.R.ToString(StringTable.Get(31700));
			if (red.Length < 2)
			{
				red = StringTable.Get(32072) + red;
			}

			string green = color.G.ToString(StringTable.Get(31700));
			if (green.Length < 2)
			{
				green = StringTable.Get(32072) + green;
			}

			string blue = color.B.ToString(StringTable.Get(31700));
			if (blue.Length < 2)
			{
				blue = StringTable.Get(32072) + blue;
			}

			return red + green + blue;
		}

		/// <summary>
		/// Disposes the writer that was passed to the constructor.
		/// </summary>
		public void Dispose()
		{
			_package.Dispose();
		}

		/// <summary>
		/// Closes the writer that was passed to the constructor.
		/// </summary>
		public void Close()
		{
			_package.Close();
		}

		/// <summary>
		/// Holds one cell's border settings, gathered from its style entries before the borders
		/// element is written. A new instance is made for every styled cell.
		/// </summary>
		private class CellBorders
		{
			/// <summary>
			/// Holds default(TableBorderStyle) until a CellBorderStyle entry sets it.
			/// </summary>
			private TableBorderStyle _borderStyle;
			/// <summary>
			/// -1 marks a side with no border entry, and WriteCellBorders skips such sides.
			/// </summary>
			private int _left = -1;
			private int _bottom = -1;
			private int _top = -1;
			private int _right = -1;
			/// <summary>
			/// Default color used for every side when the cell has no CellBorderColor entry.
			/// </summary>
			private string _color = StringTable.Get(34422);

			public TableBorderStyle BorderStyle
			{
				get { return _borderStyle; }
				set { _borderStyle = value; }
			}

			public int Left
			{
				get { return _left; }
				set { _left = value; }
			}

			public int Bottom
			{
				get { return _bottom; }
				set { _bottom = value; }
			}

			public int Top
			{
				get { return _top; }
				set { _top = value; }
			}

			public int Right
			{
				get { return _right; }
				set { _right = value; }
			}

			public string Color
			{
				get { return _color; }
				set { _color = value; }
			}
		}
	}
}
