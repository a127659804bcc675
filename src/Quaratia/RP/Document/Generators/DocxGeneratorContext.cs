/*
 * Writes the body of a WordprocessingML document as XML through a raw writer, walking the document
 * model's sections, blocks and inlines and emitting paragraphs, headings, tables, lists, images
 * and embedded RTF chunks. WriteBody is the entry point: it sends each section's blocks to a
 * writer chosen by block type, then closes the section with a paragraph carrying the column
 * layout, page size and margins. While it writes, the context gathers side results for the caller
 * to read afterwards: relationships for images and RTF attachments, the numbering lists it
 * created, and content-type flags. Media files are copied, moved or saved into OutputPath combined
 * with MediaFolder. Document, StyleConfig, PageSettings, OutputPath and MediaFolder are read
 * during writing and need to be assigned before WriteBody is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Generators.FormattedDocument;
using Quaratia.Generators.FormattedDocument.Generators.DocxGenerator;
using Quaratia.Generators.FormattedDocument.RTFParser.exportTypes;
using Quaratia.Generators.FormattedDocument.RTFParser.exportTypes.Document;
using Quaratia.Generators.FormattedDocument.RTFParser.exportTypes.Document.Document_Information;
using Quaratia.Generators.FormattedDocument.RTFParser.exportTypes.Document.Document_Structure.Footnote_Structure;
using Quaratia.Generators.FormattedDocument.RTFParser.exportTypes.Document.ParagraphElement;
using Quaratia.Generators.FormattedDocument.RTFParser.exportTypes.Document.Shared_Objects.Runs;
using Quaratia.Platform;
using Quaratia.RP.Document;
using Quaratia.RP.Utils;

namespace Quaratia.RP.Document.Generators
{
    public class DocxGeneratorContext : IDisposable
    {
        /// <summary>
        /// Every element in this class goes through this writer; Dispose and Close pass straight to
        /// it, so the context takes over the writer's lifetime.
        /// </summary>
        private readonly XmlOutput.RawXmlWriter _writer;
        /// <summary>
        /// Holds both image and RTF relationships in the order they were written; each one's ID is
        /// the value placed in r:embed or r:id in the body XML.
        /// </summary>
        private readonly List<DocumentRelations.DocumentRelationship> _images;
        /// <summary>
        /// One entry per ListBlock currently open. Its depth gives the numbering level and its top
        /// gives the numId for paragraphs inside a list.
        /// </summary>
        private readonly Stack<NumberingList> _listStack;
        private PageSettings _pageSettings;
        /// <summary>
        /// Finished lists in the order they are popped. Inner lists are added before the lists that
        /// contain them.
        /// </summary>
        private readonly List<NumberingList> _lists;
        private int _imageCounter;
        /// <summary>
        /// Starts at -1 unless DrawingId is set. Each image uses the current value for both docPr
        /// and cNvPr, and the value goes up by one only after that image is written.
        /// </summary>
        private int _drawingId;
        private DocumentModel _document;
        private readonly ContentTypes _contentTypes;
        private string _outputPath;
        private string _mediaFolder;
        private StyleConfiguration _styleConfig;
        private Dictionary<string, DocumentStyle> _styles;

        /// <summary>
        /// Only the collections, the content-type flags and the drawing counter are set up here;
        /// StyleConfig, Document and PageSettings stay unset until the caller assigns them.
        /// </summary>
        public DocxGeneratorContext(XmlOutput.RawXmlWriter package)
        {
            _images = new List<DocumentRelations.DocumentRelationship>();
            _listStack = new Stack<NumberingList>();
            _lists = new List<NumberingList>();
            _drawingId = -1;
            _contentTypes = new ContentTypes();
            // An empty dictionary means no pStyle or rStyle is ever written until the caller fills
            // or replaces Styles.
            _styles = new Dictionary<string, DocumentStyle>();
            _writer = package;
        }

        public DocumentModel Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public IEnumerable<DocumentRelations.DocumentRelationship> Images
        {
            get { return _images; }
        }

        public ContentTypes ContentTypes
        {
            get { return _contentTypes; }
        }

        /// <summary>
        /// Write-only. It sets the id of the next image; the counter then goes up by one per image.
        /// </summary>
        public int DrawingId
        {
            set { _drawingId = value; }
        }

        public string OutputPath
        {
            get { return _outputPath; }
            set { _outputPath = value; }
        }

        public string MediaFolder
        {
            get { return _mediaFolder; }
            set { _mediaFolder = value; }
        }

        public StyleConfiguration StyleConfig
        {
            get { return _styleConfig; }
            set { _styleConfig = value; }
        }

        public Dictionary<string, DocumentStyle> Styles
        {
            get { return _styles; }
            set { _styles = value; }
        }

        /// <summary>
        /// Sets a static start id on NumberingList rather than on this instance, so the value
        /// affects every list that NumberingList creates afterwards.
        /// </summary>
        public int ListIdStart
        {
            set { NumberingList.SetStartId(value); }
        }

        public IEnumerable<NumberingList> Lists
        {
            get { return _lists; }
        }

        /// <summary>
        /// Write-only, and read for every section, so it has to be set before WriteBody.
        /// </summary>
        public PageSettings PageSettings
        {
            set { _pageSettings = value; }
        }

        public void WriteBody()
        {
            // Sections are written in the order GetSections returns them, and each one ends with
            // its own sectPr paragraph.
            foreach (var section in Document.GetSections()) WriteSection(section);
        }

        public void Flush()
        {
            _writer.Flush();
        }

        /// <summary>
        /// The blocks come first and the section properties second, because the section-break
        /// paragraph has to close the content it applies to.
        /// </summary>
        private void WriteSection(Section section)
        {
            WriteBlocks(section.GetBlocks());
            WriteSectionProperties(section);
        }

        /// <summary>
        /// Writes an empty paragraph whose pPr holds sectPr. Column, page size and margin values
        /// are written as given, with no conversion.
        /// </summary>
        private void WriteSectionProperties(Section section)
        {
            _writer.WriteStartElement("p");
            _writer.WriteStartElement("pPr");
            _writer.WriteStartElement("sectPr");
            // A single-column section writes no cols element at all.
            if (section.GetColumnCount() > 1)
            {
                _writer.WriteStartElement("cols");
                _writer.WriteAttributeString("num", section.GetColumnCount().ToString());
                _writer.WriteAttributeString("equalWidth", "0");
                // Only indexes 0 and 1 are read, so the list must hold at least two widths when
                // the column count is above one.
                List<int> columnWidths = section.GetColumnWidths();
                _writer.WriteStartElement("col");
                _writer.WriteAttributeString("w", columnWidths[0].ToString());
                _writer.WriteAttributeString("space", "720");
                _writer.WriteEndElement();
                _writer.WriteStartElement("col");
                _writer.WriteAttributeString("w", columnWidths[1].ToString());
                _writer.WriteEndElement();
                _writer.WriteEndElement();
            }
            _writer.WriteStartElement("pgSz");
            // The orient attribute is only written for landscape. Width and height are taken as
            // given and are not swapped here.
            if (_pageSettings.Landscape)
            {
                _writer.WriteAttributeString("orient", "landscape");
            }
            _writer.WriteAttributeString("w", _pageSettings.Width.ToString());
            _writer.WriteAttributeString("h", _pageSettings.Height.ToString());
            _writer.WriteEndElement();
            _writer.WriteStartElement("pgMar");
            _writer.WriteAttributeString("right", _pageSettings.GetMarginRight().ToString());
            _writer.WriteAttributeString("bottom", _pageSettings.GetMarginBottom().ToString());
            _writer.WriteAttributeString("top", _pageSettings.GetMarginTop().ToString());
            _writer.WriteAttributeString("left", _pageSettings.GetMarginLeft().ToString());
            _writer.WriteAttributeString("header", _pageSettings.Header.ToString());
            _writer.WriteAttributeString("footer", _pageSettings.GetFooter().ToString());
            _writer.WriteAttributeString("gutter", _pageSettings.GetGutter().ToString());
            _writer.WriteEndElement();
            // The nextPage type makes each section start on a new page.
            WriteElement("type", "val", "nextPage");
            _writer.WriteEndElement();
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Blocks are sent to a writer by their runtime type; a block that matches none of these
        /// types writes nothing.
        /// </summary>
        private void WriteBlocks(IEnumerable<Block> blocks)
        {
            foreach (var block in blocks)
                if (block is Paragraph)
                {
                    WriteParagraph(block as Paragraph);
                }
                else if (block is Table)
                {
                    WriteTable(block as Table);
                }
                else if (block is Heading)
                {
                    WriteHeading(block as Heading);
                }
                else if (block is RtfAttachment)
                {
                    WriteAttachment(block as RtfAttachment);
                }
                else if (block is ListBlock)
                {
                    var listBlock = block as ListBlock;
                    // Any list style other than Bulleted gets a numbered list. The new list is
                    // pushed before its items are written, so paragraphs inside it see the deeper
                    // level.
                    _listStack.Push(!listBlock.GetListStyle().Equals(ListStyle.Bulleted)
                        ? NumberingList.CreateNumbered()
                        : NumberingList.CreateBulleted());
                    // Items are written recursively, so a ListBlock inside an item pushes a second
                    // entry. For example, a numbered list inside a bulleted one gives its
                    // paragraphs level 1 and the inner list's id.
                    WriteBlocks(listBlock.GetItems());
                    // The list is popped and recorded only after all of its items are written,
                    // which keeps the stack balanced for the blocks that follow.
                    _lists.Add(_listStack.Pop());
                }
        }

        /// <summary>
        /// Same dispatch as WriteBlocks, except that paragraphs are written with the given cell
        /// style name instead of the style chosen from the paragraph type.
        /// </summary>
        private void WriteCellBlocks(IEnumerable<Block> blocks, string name)
        {
            foreach (var block in blocks)
                if (block is Paragraph)
                {
                    WriteStyledParagraph(block as Paragraph, name);
                }
                else if (block is Table)
                {
                    WriteTable(block as Table);
                }
                else if (block is Heading)
                {
                    WriteHeading(block as Heading);
                }
                else if (block is RtfAttachment)
                {
                    WriteAttachment(block as RtfAttachment);
                }
                else if (block is ListBlock)
                {
                    var listBlock = block as ListBlock;
                    _listStack.Push(!listBlock.GetListStyle().Equals(ListStyle.Bulleted)
                        ? NumberingList.CreateNumbered()
                        : NumberingList.CreateBulleted());
                    WriteBlocks(listBlock.GetItems());
                    _lists.Add(_listStack.Pop());
                }
        }

        private void WriteParagraph(Paragraph block)
        {
            _writer.WriteStartElement("p");

            // The paragraph type picks the pStyle name. A type not listed here passes no name, so
            // pPr appears only if the paragraph has a style or sits inside a list.
            switch (block.Type)
            {
                case ParagraphType.Paragraph:
                    // Every style name from StyleConfig has the literal "(PLACEHOLDER)" text
                    // removed before it is used as a key into Styles.
                    WriteParagraphProperties(block, StyleConfig.GetBodyTextStyle().Replace("(PLACEHOLDER)", ""));
                    break;
                case ParagraphType.Image:
                    WriteParagraphProperties(block, StyleConfig.GetImageParagraphStyle().Replace("(PLACEHOLDER)", ""));
                    break;
                case ParagraphType.Hidden:
                    WriteParagraphProperties(block, StyleConfig.GetHiddenParagraphStyle().Replace("(PLACEHOLDER)", ""));
                    break;
            }

            // Runs always get the body text style name, whatever the paragraph type. An rStyle is
            // written only if that name maps to a character-type style.
            WriteInlines(block.Content, StyleConfig.GetBodyTextStyle().Replace("(PLACEHOLDER)", ""));

            _writer.WriteEndElement();
        }

        // 段落
        private void WriteStyledParagraph(Paragraph block, string name)
        {
            _writer.WriteStartElement("p");
            WriteParagraphProperties(block, name);
            WriteInlines(block.Content, name);
            _writer.WriteEndElement();
        }

        // 段落属性
        private void WriteParagraphProperties(Paragraph block, string name)
        {
            var hasStyle = block.GetStyle() != null;
            var inList = _listStack.Count != 0;
            var hasStyleName = !string.IsNullOrEmpty(name);
            // pPr is left out entirely when none of the three conditions holds, so plain
            // paragraphs outside lists with no style name stay bare.
            if (hasStyle || inList || hasStyleName)
            {
                _writer.WriteStartElement("pPr");

                // The child order is fixed as jc, then numPr, then pStyle.
                if (hasStyle) WriteAlignment(block);

                if (inList) WriteNumbering();

                // A name that is missing from Styles, or that maps to a style whose Type is not
                // "paragraph", writes no pStyle.
                if (hasStyleName && Styles.ContainsKey(name))
                {
                    var style = Styles[name];
                    if (style.Type == "paragraph") WriteElement("pStyle", "val", style.Id);
                }

                _writer.WriteEndElement();
            }
        }

        // 段落属性 list
        private void WriteNumbering()
        {
            _writer.WriteStartElement("numPr");
            // The level is the stack depth minus one, so a top-level list gives 0. This method is
            // only called when the stack is not empty.
            WriteElement("ilvl", "val", (_listStack.Count - 1).ToString());
            WriteElement("numId", "val", _listStack.Peek().GetId().ToString());
            _writer.WriteEndElement();
        }

        private void WriteAlignment(Block block)
        {
            // Every ParagraphAlignment entry in the style writes its own jc element, so a style
            // that holds more than one alignment writes more than one.
            foreach (var prop in block.GetStyle().GetProperties())
                if (prop.Key == StyleProperty.ParagraphAlignment)
                    WriteJustification(prop);
        }

        private void WriteJustification(KeyValuePair<StyleProperty, object> prop)
        {
            _writer.WriteStartElement("jc");

            // The value is cast to HorizontalAlignment, so it has to be boxed as that enum.
            // Justified becomes "both". Any other value writes jc with no val attribute.
            switch ((HorizontalAlignment)prop.Value)
            {
                case HorizontalAlignment.Left:
                    _writer.WriteAttributeString("val", "left");
                    break;
                case HorizontalAlignment.Right:
                    _writer.WriteAttributeString("val", "right");
                    break;
                case HorizontalAlignment.Center:
                    _writer.WriteAttributeString("val", "center");
                    break;
                case HorizontalAlignment.Justified:
                    _writer.WriteAttributeString("val", "both");
                    break;
            }

            _writer.WriteEndElement();
        }

        private void WriteHeading(Heading block)
        {
            _writer.WriteStartElement("p");
            WriteHeadingProperties(block);
            // A null style name means runs inside headings never get an rStyle from a named style;
            // only their own inline properties apply.
            WriteInlines(block.Content, null);
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Unlike body paragraphs, headings never get numPr, even when they sit inside a list.
        /// </summary>
        private void WriteHeadingProperties(Heading block)
        {
            _writer.WriteStartElement("pPr");
            if (block.GetStyle() != null) WriteAlignment(block);
            WriteHeadingStyle(block.GetLevel());
            _writer.WriteElementString("contextualSpacing", "");
            _writer.WriteEndElement();
        }

        private void WriteHeadingStyle(int level)
        {
            // The levels are zero-based: 0 maps to the Heading1 setting and 4 to Heading5. Any
            // other level writes no pStyle.
            switch (level)
            {
                case 0:
                    WriteElement("pStyle", "val", StyleConfig.GetHeading1Style().Replace("(PLACEHOLDER)", ""));
                    break;
                case 1:
                    WriteElement("pStyle", "val", StyleConfig.GetHeading2Style().Replace("(PLACEHOLDER)", ""));
                    break;
                case 2:
                    WriteElement("pStyle", "val", StyleConfig.GetHeading3Style().Replace("(PLACEHOLDER)", ""));
                    break;
                case 3:
                    WriteElement("pStyle", "val", StyleConfig.GetHeading4Style().Replace("(PLACEHOLDER)", ""));
                    break;
                case 4:
                    WriteElement("pStyle", "val", StyleConfig.GetHeading5Style().Replace("(PLACEHOLDER)", ""));
                    break;
            }
        }

        /// <summary>
        /// Embeds an external RTF file as an altChunk. The relationship records only the file name,
        /// and the file itself is copied into the media folder under that same name.
        /// </summary>
        private void WriteAttachment(RtfAttachment block)
        {
            var chunk = new DocumentRelations.DocumentRelationship
            {
                ID = zkk.GkN.NTcH(),
                Path = Path.GetFileName(block.Data)
            };
            chunk.Type = RelationType.RTF;
            _images.Add(chunk);
            ContentTypes.SetHasRtf(true);
            var src = Path.Combine(Path.Combine(OutputPath, MediaFolder),
                Path.GetFileName(chunk.Path));
            // File.Copy without an overwrite flag throws if the destination already exists, so two
            // attachments with the same file name cannot both be copied.
            File.Copy(block.Data, src);
            _writer.WriteStartElement("altChunk");
            // The r:id ties this element to the relationship just added to _images, so the caller
            // has to write that relationship out for the chunk to resolve.
            _writer.WriteAttribute("r", "id", chunk.ID);
            _writer.WriteEndElement();
        }

        // table
        private void WriteTable(Table block)
        {
            _writer.WriteStartElement("tbl");
            _writer.WriteStartElement("tblPr");
            // Every table gets the same table style from StyleConfig. No borders or widths are set
            // at table level.
            WriteElement("tblStyle", "val", StyleConfig.GetTableStyle().Replace("(PLACEHOLDER)", ""));
            _writer.WriteEndElement();

            _writer.WriteStartElement("tblGrid");
            // The grid column count comes from the cell count of row 0, so the table needs at
            // least one row, and ColumnWidths must hold at least that many entries.
            var columnCount = block.GetRow(0).Count;
            var list = new List<int>(block.ColumnWidths);
            for (var num = 0; num < columnCount; num++)
            {
                WriteElement("gridCol", "w", list[num].ToString());
            }
            _writer.WriteEndElement();

            // Row 0 is always written as the header row. Later rows alternate by index: rows 1, 3
            // and 5 are marked alternate, and rows 2 and 4 are not.
            WriteTableRow(block.GetRow(0), true, false);
            for (var i = 1; i < block.RowCount; i++)
            {
                WriteTableRow(block.GetRow(i), false, i % 2 != 0);
            }

            _writer.WriteEndElement();
        }

        private void WriteTableRow(TableRow row, bool isHeader, bool isAlternate)
        {
            _writer.WriteStartElement("tr");
            WriteTableRowProperties(isHeader, isAlternate);

            foreach (TableCell tableCell in row.GetCells())
            {
                WriteTableCell(isHeader, tableCell);
            }

            _writer.WriteEndElement();
        }

        private void WriteTableCell(bool isHeader, TableCell tableCell)
        {
            _writer.WriteStartElement("tc");

            // A null width means tcW is never written for these cells.
            WriteCellProperties(tableCell, null);

            // Header cells and body cells get different paragraph style names, and those names
            // reach the cell's paragraphs through WriteCellBlocks.
            var s = isHeader
                ? StyleConfig.GetTableHeaderStyle().Replace("(PLACEHOLDER)", "")
                : StyleConfig.GetTableCellStyle().Replace("(PLACEHOLDER)", "");

            WriteCellBlocks(tableCell.Content, s);

            _writer.WriteEndElement();
        }

        private void WriteTableRowProperties(bool isHeader, bool isAlternate)
        {
            _writer.WriteStartElement("trPr");

            // When row breaks are allowed, cantSplit is written explicitly off; otherwise an empty
            // cantSplit element switches it on.
            if (StyleConfig.GetAllowRowBreaks())
                WriteElement("cantSplit", "val", "off");
            else
                _writer.WriteElementString("cantSplit", "");

            if (isHeader)
            {
                _writer.WriteElementString("tblHeader", "");
                // The header row also gets tblHeader, so it repeats on each page. The three
                // cnfStyle strings are written exactly as they appear here.
                WriteElement("cnfStyle", "val", "100000000000");
            }
            else if (isAlternate)
            {
                WriteElement("cnfStyle", "val", "000000100000");
            }
            else
            {
                WriteElement("cnfStyle", "val", "000000010000");
            }

            _writer.WriteEndElement();
        }

        private void WriteCellProperties(TableCell tableCell, double? widthPercent)
        {
            var style = tableCell.GetStyle();
            // Cells with no style get no tcPr at all, so they take their borders and shading from
            // the table style.
            if (style != null)
            {
                _writer.WriteStartElement("tcPr");

                // widthPercent is a fraction and pct widths are counted in fiftieths of a percent,
                // so 0.25 gives 1250, which is 25 percent.
                if (widthPercent.HasValue)
                    WriteElement(
                        "tcW",
                        "type",
                        "pct",
                        "w",
                        (widthPercent * 5000).ToString());

                var borders = new CellBorders();
                // Shading and vertical alignment are written straight away inside this loop, while
                // border values are only gathered. So shd and vAlign come before tcBorders, in the
                // order the style lists its properties.
                foreach (var styleProperty in style.GetProperties())
                    ApplyCellProperty(styleProperty, borders);

                WriteBorders(borders);

                _writer.WriteEndElement();
            }
        }

        private void ApplyCellProperty(KeyValuePair<StyleProperty, object> element, CellBorders borders)
        {
            object value;

            switch (element.Key)
            {
                case StyleProperty.BorderLeftWidth:
                    // These casts unbox the value directly, so the width has to be stored as a
                    // boxed int; any other numeric type throws InvalidCastException.
                    borders.LeftWidth = (int) element.Value;
                    break;
                case StyleProperty.BorderTopWidth:
                    borders.TopWidth = (int) element.Value;
                    break;
                case StyleProperty.BorderRightWidth:
                    borders.RightWidth = (int) element.Value;
                    break;
                case StyleProperty.BorderBottomWidth:
                    borders.BottomWidth = (int) element.Value;
                    break;
                case StyleProperty.BorderColor:
                    value = element.Value;
                    // An RgbColor becomes six hex digits. Any other value is written through
                    // ToString, so it must already be in the form the attribute expects.
                    if (value is RgbColor rgb)
                    {
                        borders.Color = ToHex(rgb);
                    }
                    else
                    {
                        borders.Color = element.Value.ToString();
                    }
                    break;
                case StyleProperty.BackgroundColor:
                    value = element.Value;
                    if (value is RgbColor color)
                    {
                        string fill = ToHex(color);
                        WriteElement("shd", "val", "clear", "fill", fill);
                    }
                    else
                    {
                        WriteElement("shd", "val", "clear", "fill", element.Value.ToString());
                    }
                    break;
                case StyleProperty.VerticalAlignment:
                    // The value's ToString output is written as the vAlign value with no mapping.
                    WriteElement("vAlign", "val", element.Value.ToString());
                    break;
                case StyleProperty.BorderStyle:
                    borders.BorderStyle = (TableBorderStyle) element.Value;
                    break;
            }
        }

        private void WriteBorders(CellBorders borders)
        {
            // tcBorders is written even when no side qualifies, so a styled cell always carries an
            // element, possibly empty.
            _writer.WriteStartElement("tcBorders");

            // Sides are written only when the style is not None and that side's width was set. The
            // -1 default from CellBorders marks a side as unset, so each side is written on its
            // own.
            if (borders.BorderStyle != TableBorderStyle.None)
            {
                if (borders.LeftWidth != -1)
                    WriteBorder("left", borders.Color, borders.LeftWidth, borders.BorderStyle);
                if (borders.TopWidth != -1)
                    WriteBorder("top", borders.Color, borders.TopWidth, borders.BorderStyle);
                if (borders.RightWidth != -1)
                    WriteBorder("right", borders.Color, borders.RightWidth, borders.BorderStyle);
                if (borders.BottomWidth != -1)
                    WriteBorder("bottom", borders.Color, borders.BottomWidth, borders.BorderStyle);
            }

            _writer.WriteEndElement();
        }

        private void WriteBorder(string pos, string color, int size, TableBorderStyle tableBorderStyle)
        {
            _writer.WriteStartElement(pos);

            // Only Single writes a val attribute, and WriteBorders never passes None. Any other
            // style writes a border with no val.
            if (tableBorderStyle == TableBorderStyle.Single)
                _writer.WriteAttributeString("val", "single");
            else if (tableBorderStyle == TableBorderStyle.None)
                _writer.WriteAttributeString("val", "");

            _writer.WriteAttributeString("space", "0");

            _writer.WriteAttributeString("color", color);

            // The width passes through unchanged as sz.
            _writer.WriteAttributeString("sz", size.ToString());

            _writer.WriteEndElement();
        }

        private void WriteInlines(IEnumerable<Inline> objects, string name)
        {
            foreach (var item in objects) WriteInline(name, item);
        }

        private void WriteInline(string stylename, Inline item)
        {
            // The checks run in a fixed order, and the first type that matches wins. An inline of
            // any other type writes nothing.
            var textRun = item as TextRun;
            if (textRun != null)
            {
                WriteTextRun(textRun, stylename);
                return;
            }

            var specialCharacter = item as SpecialCharacter;
            if (specialCharacter != null)
            {
                WriteSpecialCharacter(specialCharacter);
                return;
            }

            if (item is LineBreak)
            {
                WriteLineBreak();
                return;
            }

            if (item is PageBreak)
            {
                WritePageBreak();
                return;
            }

            if (item is ColumnBreak)
            {
                WriteColumnBreak();
                return;
            }

            var image = item as ImageInline;
            if (image != null)
            {
                WriteImage(image);
            }
        }

        private void WriteColumnBreak()
        {
            _writer.WriteStartElement("br");

            _writer.WriteAttributeString("type", "column");

            _writer.WriteEndElement();
        }

        private void WritePageBreak()
        {
            _writer.WriteStartElement("r");

            _writer.WriteStartElement("br");

            _writer.WriteAttributeString("type", "page");

            _writer.WriteEndElement();

            _writer.WriteEndElement();
        }

        private void WriteLineBreak()
        {
            _writer.WriteStartElement("r");

            _writer.WriteElementString("br", "");

            _writer.WriteEndElement();
        }

        private void WriteTextRun(TextRun block, string name)
        {
            _writer.WriteStartElement("r");
            WriteRunProperties(block, name);

            _writer.WriteStartElement("t");
            // xml:space="preserve" keeps leading, trailing and repeated spaces in the text, which
            // XML would otherwise be free to collapse.
            _writer.WriteAttribute("xml", "space", "preserve");
            _writer.WriteText(block.Text);
            _writer.WriteEndElement();

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Every SpecialCharacter becomes a non-breaking hyphen, whatever character it holds.
        /// </summary>
        private void WriteSpecialCharacter(SpecialCharacter block)
        {
            _writer.WriteStartElement("r");

            _writer.WriteElementString("noBreakHyphen", "");

            _writer.WriteEndElement();
        }

        private void WriteRunProperties(Inline item, string name)
        {
            var style = item.GetStyle();
            var hasProperties = style != null && style.Count > 0;
            // A named style that is present in Styles is enough to open rPr, even if it is not a
            // character style. In that case the rPr may end up empty.
            var hasNamedStyle = !string.IsNullOrEmpty(name) && Styles.ContainsKey(name);

            if (hasProperties || hasNamedStyle)
            {
                _writer.WriteStartElement("rPr");

                // rStyle comes first, followed by direct properties in the order the style lists
                // them, so direct formatting sits alongside the named style.
                if (hasNamedStyle) WriteCharacterStyle(name);

                if (style != null)
                    foreach (var entry in style.GetProperties())
                        switch (entry.Key)
                        {
                            case StyleProperty.TextBold:
                                // The bold, italic and underline values are unboxed as bool; a
                                // value stored as any other type throws. Only a false value writes
                                // the matching off or none value.
                                WriteBold((bool) entry.Value);
                                break;
                            case StyleProperty.TextItalic:
                                WriteItalic((bool) entry.Value);
                                break;
                            case StyleProperty.TextUnderline:
                                WriteUnderline((bool) entry.Value);
                                break;
                            case StyleProperty.TextFontFamily:
                                WriteFont(entry.Value.ToString());
                                break;
                            case StyleProperty.TextFontSize:
                                // The size is written as its ToString text, with no unit
                                // conversion here.
                                WriteFontSize(entry.Value.ToString());
                                break;
                            case StyleProperty.TextFontColor:
                                WriteColor(entry.Value);
                                break;
                        }

                _writer.WriteEndElement();
            }
        }

        private void WriteFont(string name)
        {
            // Only the ascii and hAnsi fonts are set, so text in the other font slots keeps the
            // style's font.
            WriteElement("rFonts", "ascii", name, "hAnsi", name);
        }

        private void WriteColor(object color)
        {
            WriteElement("color", "val",
                color is RgbColor ? ToHex((RgbColor) color) : color.ToString());
        }

        private void WriteFontSize(string size)
        {
            WriteElement("sz", "val", size);
        }

        private void WriteUnderline(bool on)
        {
            WriteElement("u", "val",
                !on ? "none" : "single");
        }

        private void WriteItalic(bool on)
        {
            WriteElement(
                "i",
                "val",
                !on ? "off" : "on");
        }

        private void WriteBold(bool on)
        {
            WriteElement("b", "val",
                on ? "on" : "off");
        }

        private void WriteCharacterStyle(string name)
        {
            // Callers only reach this after ContainsKey has succeeded, so the indexer cannot throw
            // here.
            var style = Styles[name];
            if (style.Type == "character") WriteElement("rStyle", "val", style.Id);
        }

        private void WriteElement(string s, string pos, string val)
        {
            _writer.WriteStartElement(s);

            _writer.WriteAttributeString(pos, val);

            _writer.WriteEndElement();
        }

        private void WriteElement(string s, string pos, string val, string val_nam, string val_val)
        {
            _writer.WriteStartElement(s);

            _writer.WriteAttributeString(pos, val);

            _writer.WriteAttributeString(val_nam, val_val);

            _writer.WriteEndElement();
        }

        /// <summary>
        /// The relationship is created first, because creating it places the file in the media
        /// folder. The drawing counter goes up only after the run is written, so both ids inside
        /// this drawing share the same value.
        /// </summary>
        private void WriteImage(ImageInline block)
        {
            var img = CreateImageRelationship(block);
            bool hasBorder;
            int borderWidth;
            GetImageBorder(block, out hasBorder, out borderWidth);
            WriteImageRun(img, block.Width, block.Height, hasBorder, borderWidth);
            _drawingId++;
        }

        private void WriteImageRun(DocumentRelations.DocumentRelationship img, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("r");
            _writer.WriteStartElement("drawing");
            WriteDrawing(img, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        private void WriteDrawing(DocumentRelations.DocumentRelationship img, int width, int height, bool hasBorder, int borderWidth)
        {
            // The element order follows the inline drawing layout: extent, an optional
            // effectExtent, docPr, frame locks, then the graphic.
            _writer.WriteStartElement("wp", "inline");
            WriteExtent(width, height);
            if (hasBorder) WriteEffectExtent(borderWidth);
            WriteDocProperties(img);
            WriteGraphicFrameProperties(true);
            WriteGraphic(img, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WriteGraphic(DocumentRelations.DocumentRelationship img, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("a", "graphic");
            _writer.WriteAttribute("xmlns", "a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            WriteGraphicData(img, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WriteGraphicData(DocumentRelations.DocumentRelationship img, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("a", "graphicData");
            _writer.WriteAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            WritePicture(img, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WritePicture(DocumentRelations.DocumentRelationship img, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("pic", "pic");
            _writer.WriteAttribute("xmlns", "pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            WriteNonVisualPictureProperties(img);
            WriteBlipFill(img);
            WriteShapeProperties(width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WriteShapeProperties(int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("pic", "spPr");
            WriteTransform(width, height);
            WritePresetGeometry();
            if (hasBorder) WriteOutline(borderWidth);
            _writer.WriteEndElement();
        }

        private void WritePresetGeometry()
        {
            _writer.WriteStartElement("a", "prstGeom");

            _writer.WriteAttribute("prst", "rect");

            _writer.WriteEndElement();
        }

        private void WriteTransform(int width, int height)
        {
            _writer.WriteStartElement("a", "xfrm");
            WriteOffset();
            WriteTransformExtents(width, height);
            _writer.WriteEndElement();
        }

        private void WriteTransformExtents(int width, int height)
        {
            _writer.WriteStartElement("a", "ext");
            // The same EMU size goes in both a:ext and wp:extent, and every caller treats the
            // image size as 96-dpi pixels.
            _writer.WriteAttribute("cx", ToEmu(width, 96).ToString());
            _writer.WriteAttribute("cy", ToEmu(height, 96).ToString());
            _writer.WriteEndElement();
        }

        private void WriteOffset()
        {
            _writer.WriteStartElement("a", "off");

            _writer.WriteAttribute("x", "0");

            _writer.WriteAttribute("y", "0");

            _writer.WriteEndElement();
        }

        private void WriteBlipFill(DocumentRelations.DocumentRelationship img)
        {
            _writer.WriteStartElement("pic", "blipFill");
            _writer.WriteStartElement("a", "blip");
            _writer.WriteAttribute("r", "embed", img.ID);
            _writer.WriteEndElement();
            _writer.WriteStartElement("a", "stretch");
            _writer.WriteStartElement("a", "fillRect");
            _writer.WriteEndElement();
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        private void WriteNonVisualPictureProperties(DocumentRelations.DocumentRelationship img)
        {
            _writer.WriteStartElement("pic", "nvPicPr");
            WriteNonVisualDrawingProperties(img);
            WriteNonVisualPictureDrawingProperties();
            _writer.WriteEndElement();
        }

        private void WriteNonVisualPictureDrawingProperties()
        {
            _writer.WriteStartElement("pic", "cNvPicPr");
            _writer.WriteStartElement("a", "picLocks");
            // The picture locks fix the aspect ratio and arrowheads of the embedded picture.
            _writer.WriteAttribute("noChangeAspect", "1");
            _writer.WriteAttribute("noChangeArrowheads", "1");
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        private void WriteNonVisualDrawingProperties(DocumentRelations.DocumentRelationship img)
        {
            _writer.WriteStartElement("pic", "cNvPr");
            _writer.WriteAttribute("id", _drawingId.ToString());
            _writer.WriteAttribute("name", img.Path);
            _writer.WriteEndElement();
        }

        private void WriteGraphicFrameProperties(bool lockAspect)
        {
            _writer.WriteStartElement("wp", "cNvGraphicFramePr");
            _writer.WriteStartElement("a", "graphicFrameLocks");
            // The a prefix is declared again here because this element sits outside a:graphic,
            // where the other declaration is made.
            _writer.WriteAttribute("xmlns", "a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            if (lockAspect)
            {
                _writer.WriteAttribute("noChangeAspect", "1");
            }
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        private void WriteDocProperties(DocumentRelations.DocumentRelationship img)
        {
            _writer.WriteStartElement("wp", "docPr");
            _writer.WriteAttribute("name", img.Path);
            _writer.WriteAttribute("id", _drawingId.ToString());
            _writer.WriteEndElement();
        }

        private void WriteEffectExtent(int borderWidth)
        {
            _writer.WriteStartElement("wp", "effectExtent");
            _writer.WriteAttribute("b", borderWidth.ToString());
            _writer.WriteAttribute("t", borderWidth.ToString());
            _writer.WriteAttribute("l", borderWidth.ToString());
            _writer.WriteAttribute("r", borderWidth.ToString());
            _writer.WriteEndElement();
        }

        private void WriteExtent(int width, int height)
        {
            _writer.WriteStartElement("wp", "extent");
            _writer.WriteAttribute("cx", ToEmu(width, 96).ToString());
            _writer.WriteAttribute("cy", ToEmu(height, 96).ToString());
            _writer.WriteEndElement();
        }

        private void WriteOutline(int width)
        {
            _writer.WriteStartElement("a", "ln");
            // The width is in EMU, and the same value goes into effectExtent on all four sides, so
            // the border is given room outside the picture.
            _writer.WriteAttribute("w", width.ToString());
            _writer.WriteAttribute("cmpd", "sng");
            _writer.WriteStartElement("a", "solidFill");
            _writer.WriteStartElement("a", "srgbClr");
            _writer.WriteAttribute("val", "000000");
            _writer.WriteEndElement();
            _writer.WriteEndElement();
            _writer.WriteStartElement("a", "miter");
            _writer.WriteAttribute("lim", "800000");
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Converts points (72) or pixels (96) to EMU, at 914400 EMU per inch. For example, 100
        /// pixels at 96 gives 952500. Any other density throws.
        /// </summary>
        private static int ToEmu(int measurement, int originalDensity)
        {
            return originalDensity switch
            {
                72 => measurement * 12700,
                96 => measurement * 9525,
                _ => throw new Exception("Unrecognized image density")
            };
        }

        private static void GetImageBorder(object node, out bool hasBorder, out int borderWidth)
        {
            hasBorder = false;
            borderWidth = -1;

            // The node is cast to StyledElement, so a node of any other type throws
            // InvalidCastException. Its element style is read here, not the inline style used for
            // runs.
            var style = ((StyledElement) node).GetElementStyle();
            if (style != null)
            {
                foreach (var entry in style.GetProperties())
                {
                    // Only an ImageBorder value equal to boxed true turns the border on. The width
                    // is then fixed at 6350 EMU, and with no such entry it stays -1.
                    if (entry.Key.Equals(StyleProperty.ImageBorder) && entry.Value.Equals(true))
                    {
                        hasBorder = true;
                        borderWidth = 6350;
                    }
                }
            }
        }

        private DocumentRelations.DocumentRelationship CreateImageRelationship(ImageInline block)
        {
            var img = new DocumentRelations.DocumentRelationship
            {
                ID = zkk.GkN.NTcH()
            };

            // File-sourced images are moved from their source path. Any other source is treated as
            // in-memory image data and saved as PNG.
            if (block.Source == ImageSource.File)
            {
                MoveImageFile(block, img);
            }
            else
            {
                SaveImage(block, img);
            }

            img.Type = RelationType.Image;
            _images.Add(img);
            return img;
        }

        private void SaveImage(ImageInline block, DocumentRelations.DocumentRelationship img)
        {
            img.Path = NextImageName(".png");
            var destinationPath = Path.Combine(Path.Combine(OutputPath, MediaFolder), img.Path);
            ImageWriter.Save((PlatformImage) block.GetData(), destinationPath, AxImageFormat.Png);
            ContentTypes.SetHasPng(true);
        }

        private void MoveImageFile(ImageInline block, DocumentRelations.DocumentRelationship img)
        {
            // The extension check is case-sensitive, so ".PNG" or ".JPG" reaches the default
            // branch and throws.
            var extension = Path.GetExtension((string) block.GetData());
            string destinationPath;
            switch (extension)
            {
                case ".jpg":
                case ".jpeg":
                    ContentTypes.SetHasJpeg(true);
                    break;
                case ".png":
                    ContentTypes.SetHasPng(true);
                    break;
                default:
                    throw new Exception("Only PNG & JPG are supported");
            }

            img.Path = NextImageName(".png");
            destinationPath = Path.Combine(Path.Combine(OutputPath, MediaFolder), img.Path);
            // File.Move takes the source file away from its original path, and it throws if a file
            // with the generated name already exists in the media folder.
            File.Move((string) block.GetData(), destinationPath);
        }

        /// <summary>
        /// Returns the current counter value and then increments it. With the counter at 0, the
        /// first name is "image0.png" and the next is "image1.png", counted per context.
        /// </summary>
        private string NextImageName(string extension)
        {
            var text = "image";
            var num = _imageCounter;
            _imageCounter = num + 1;
            return text + num + extension;
        }

        private static string ToHex(RgbColor color)
        {
            // Each component is formatted as uppercase hex and padded to two digits. For example,
            // R=10, G=255, B=0 gives "0A", "FF" and "00", so the result is "0AFF00".
            var hexValue = color.R.ToString("X");
            if (hexValue.Length < 2) hexValue = "0" + hexValue;
            var hexValue2 = color.G.ToString("X");
            if (hexValue2.Length < 2) hexValue2 = "0" + hexValue2;
            var hexValue3 = color.B.ToString("X");
            if (hexValue3.Length < 2) hexValue3 = "0" + hexValue3;
            return hexValue + hexValue2 + hexValue3;
        }

        public void Dispose()
        {
            _writer.Dispose();
        }

        public void Close()
        {
            _writer.Close();
        }

        /// <summary>
        /// Gathers border values from a cell's style properties so they can be written together
        /// after all properties have been read.
        /// </summary>
        private class CellBorders
        {
            public CellBorders()
            {
                // -1 marks a side whose width was never set, and WriteBorders skips those sides.
                // The colour defaults to black when no BorderColor property is present.
                LeftWidth = -1;
                TopWidth = -1;
                RightWidth = -1;
                BottomWidth = -1;
                Color = "000000";
            }

            public TableBorderStyle BorderStyle { get; set; }

            public int LeftWidth { get; set; }

            public int TopWidth { get; set; }

            public int RightWidth { get; set; }

            public int BottomWidth { get; set; }

            public string Color { get; set; }
        }
    }
}
