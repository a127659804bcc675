/*
 * Converts a Document model into WordprocessingML body XML, streaming every element through the
 * RawXmlWriter given at construction. Callers first set the document, output and media folders,
 * style getters, style map and page setup through the setter methods, then call WT5e to write each
 * section in order and FT5c to flush. Writing descends from sections to blocks to inlines:
 * paragraphs, headings, tables, lists, RTF chunks and images each have their own writer, and style
 * names from the goT.RoG getters are stripped of "#" and resolved through the style map. Image and
 * RTF files are placed in the media folder and recorded as relationships, and list objects are
 * collected, so VTeL, XTcx and cTcw expose them once writing is done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Generators.FormattedDocument;
using Quaratia.Generators.FormattedDocument.Generators;
using Quaratia.Platform;

namespace Nk3
{
    /// <summary>
    /// Keeps mutable writing state (open list stack, drawing id, file counter, collected
    /// relationships), so one instance is meant to write one document from start to end.
    /// </summary>
    public class WkV : IDisposable
    {
        /// <summary>
        /// All XML goes through this writer; Dispose and Close pass through to it.
        /// </summary>
        private readonly XmlOutput.RawXmlWriter _writer;
        /// <summary>
        /// Collects one relationship per image and per RTF chunk written, in document order; each
        /// relationship's ID is the value the body XML refers to through r:embed or r:id.
        /// </summary>
        private readonly List<DocumentRelations.DocumentRelationship> _attachments = new List<DocumentRelations.DocumentRelationship>();
        /// <summary>
        /// Holds one pkF.BkJ per list currently open; its depth gives the numbering level, and its
        /// top entry gives the numId for paragraphs inside the innermost list.
        /// </summary>
        private readonly Stack<pkF.BkJ> _listLevels = new Stack<pkF.BkJ>();
        /// <summary>
        /// Read by every section's properties, so DTci must be called before WT5e.
        /// </summary>
        private VkP.skl _pageSetup;
        /// <summary>
        /// Receives each list's pkF.BkJ once that list has been fully written, so inner lists are
        /// added before the lists that contain them.
        /// </summary>
        private readonly List<pkF.BkJ> _lists = new List<pkF.BkJ>();
        /// <summary>
        /// Counter for generated image file names; NextFileName reads and then increments it.
        /// </summary>
        private int _fileCounter;

        /// <summary>
        /// Written as the id of each drawing's docPr and cNvPr and incremented after each image;
        /// BTch sets the starting value, so BTch(1) gives the first image id 1 and the second id 2.
        /// </summary>
        private int _drawingId = -1;
        private Document _document;
        private readonly Dkg.xkU _contentTypes = new Dkg.xkU();
        /// <summary>
        /// Combined with _mediaFolder to form the directory into which image and RTF files are
        /// placed.
        /// </summary>
        private string _outputFolder;
        private string _mediaFolder;
        private goT.RoG _styles;
        /// <summary>
        /// Maps a style name, with "#" removed, to its id and type; lookups check the Type
        /// ("paragraph" or "character") before writing pStyle or rStyle.
        /// </summary>
        private Dictionary<string, Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.NamedItem> _styleMap = new Dictionary<string, Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.NamedItem>();

        public WkV(XmlOutput.RawXmlWriter writer)
        {
            _writer = writer;
        }

        public void JTeA(Document value)
        {
            _document = value;
        }

        public Document pTeX()
        {
            return _document;
        }

        /// <summary>
        /// Returns the list itself as an IEnumerable, so it shows relationships added after the
        /// call as well.
        /// </summary>
        public IEnumerable<DocumentRelations.DocumentRelationship> VTeL()
        {
            return _attachments;
        }

        public Dkg.xkU cTcw()
        {
            return _contentTypes;
        }

        public void BTch(int value)
        {
            _drawingId = value;
        }

        public string ITcy()
        {
            return _outputFolder;
        }

        public void eTcT(string value)
        {
            _outputFolder = value;
        }

        public void BTcs(string value)
        {
            _mediaFolder = value;
        }

        public string eTcv()
        {
            return _mediaFolder;
        }

        public goT.RoG eTcW()
        {
            return _styles;
        }

        public void TTcB(goT.RoG value)
        {
            _styles = value;
        }

        public Dictionary<string, Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.NamedItem> JTcu()
        {
            return _styleMap;
        }

        public void BTcq(Dictionary<string, Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.NamedItem> value)
        {
            _styleMap = value;
        }

        /// <summary>
        /// Passes the value to a static method of pkF.BkJ, so it applies at type level rather than
        /// to this instance.
        /// </summary>
        public void oTcO(int value)
        {
            pkF.BkJ.xTNl(value);
        }

        public IEnumerable<pkF.BkJ> XTcx()
        {
            return _lists;
        }

        public void DTci(VkP.skl value)
        {
            _pageSetup = value;
        }

        /// <summary>
        /// Sections are written in their enumeration order, each as its content followed by a
        /// paragraph that carries its sectPr.
        /// </summary>
        public void WT5e()
        {
            using (IEnumerator<Section> enumerator = pTeX().Sections.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Section current = enumerator.Current;
                    WriteSection(current);
                }
            }
        }

        public void FT5c()
        {
            _writer.Flush();
        }

        /// <summary>
        /// Content comes before properties because the sectPr paragraph is what closes the section
        /// in the output.
        /// </summary>
        private void WriteSection(Section section)
        {
            WriteBlocks(section.Content);
            WriteSectionProperties(section);
        }

        /// <summary>
        /// Wraps sectPr in its own p/pPr; the three WriteEndElement calls at the end close sectPr,
        /// pPr and p in that order.
        /// </summary>
        private void WriteSectionProperties(Section section)
        {
            _writer.WriteStartElement("p");
            _writer.WriteStartElement("pPr");
            _writer.WriteStartElement("sectPr");
            // A single column writes no cols element; for more, equalWidth is "0" and explicit col
            // widths are taken from ColumnWidths[0] and [1], so ColumnWidths needs at least two
            // entries.
            if (section.ColumnCount > 1)
            {
                _writer.WriteStartElement("cols");
                _writer.WriteAttributeString("num", section.ColumnCount.ToString());
                _writer.WriteAttributeString("equalWidth", "0");
                var pages = section.ColumnWidths;

                _writer.WriteStartElement("col");
                _writer.WriteAttributeString("w", pages[0].ToString());
                _writer.WriteAttributeString("space", "720");
                _writer.WriteEndElement();

                _writer.WriteStartElement("col");
                _writer.WriteAttributeString("w", pages[1].ToString());
                _writer.WriteEndElement();

                _writer.WriteEndElement();
            }

            _writer.WriteStartElement("pgSz");
            // Only landscape adds an orient attribute; w and h are written as stored either way,
            // so the caller supplies them already in the order the orientation needs.
            if (_pageSetup.Landscape)
            {
                _writer.WriteAttributeString("orient", "landscape");
            }

            _writer.WriteAttributeString("w", _pageSetup.Width.ToString());
            _writer.WriteAttributeString("h", _pageSetup.Height.ToString());
            _writer.WriteEndElement();

            _writer.WriteStartElement("pgMar");
            _writer.WriteAttributeString("top", _pageSetup.mT5g().ToString());
            _writer.WriteAttributeString("right", _pageSetup.jT53().ToString());
            _writer.WriteAttributeString("bottom", _pageSetup.TT54().ToString());
            _writer.WriteAttributeString("left", _pageSetup.CT5x().ToString());
            _writer.WriteAttributeString("header", _pageSetup.Header.ToString());
            _writer.WriteAttributeString("footer", _pageSetup.qT5E().ToString());
            _writer.WriteAttributeString("gutter", _pageSetup.gT5Z().ToString());
            _writer.WriteEndElement();

            // Every section is written to start on a new page.
            WriteElement("type", "val", "nextPage");

            _writer.WriteEndElement();
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Dispatches each block by its runtime type; a block of any other type is skipped and
        /// writes nothing.
        /// </summary>
        private void WriteBlocks(IEnumerable<Block> blocks)
        {
            using (var enumerator = blocks.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    switch (current)
                    {
                        case Paragraph paragraph:
                            WriteParagraph(paragraph);
                            break;
                        case Table table:
                            WriteTable(table);
                            break;
                        case Heading heading:
                            WriteHeading(heading);
                            break;
                        case iku.dkq rtf:
                            WriteRtfChunk(rtf);
                            break;
                        // A list pushes a new pkF.BkJ (from VTNE for bulleted lists, yTNI for the
                        // rest), writes its children while that entry is on the stack so their
                        // paragraphs get numbering, then pops it into _lists; for a list nested in
                        // a list, the inner one is popped and added first.
                        case Lkd.jkx list:
                        {
                            var num = list.PT9n();
                            _listLevels.Push(num.Equals(ListStyle.Bulleted) ? pkF.BkJ.VTNE() : pkF.BkJ.yTNI());
                            WriteBlocks(list.YT9c());
                            _lists.Add(_listLevels.Pop());
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as WriteBlocks except that paragraphs receive the cell style passed in;
        /// tables, headings and lists inside the cell are written as in body content.
        /// </summary>
        private void WriteCellBlocks(IEnumerable<Block> blocks, string style)
        {
            using (var enumerator = blocks.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    switch (current)
                    {
                        case Paragraph paragraph:
                            WriteCellParagraph(paragraph, style);
                            break;
                        case Table table:
                            WriteTable(table);
                            break;
                        case Heading heading:
                            WriteHeading(heading);
                            break;
                        case iku.dkq rtf:
                            WriteRtfChunk(rtf);
                            break;
                        case Lkd.jkx list:
                        {
                            var num = list.PT9n();
                            _listLevels.Push(num.Equals(ListStyle.Bulleted) ? pkF.BkJ.VTNE() : pkF.BkJ.yTNI());
                            WriteBlocks(list.YT9c());
                            _lists.Add(_listLevels.Pop());
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The paragraph style is chosen from Type: the default value uses K0De(), Image uses
        /// V0DZ(), Hidden uses H0DD(); any other Type writes no pPr at all, not even list
        /// numbering.
        /// </summary>
        private void WriteParagraph(Paragraph paragraph)
        {
            _writer.WriteStartElement("p");
            if (paragraph.Type == default(ParagraphType))
            {
                WriteParagraphProperties(paragraph, eTcW().K0De().Replace("#", ""));
            }
            else if (paragraph.Type == ParagraphType.Image)
            {
                WriteParagraphProperties(paragraph, eTcW().V0DZ().Replace("#", ""));
            }
            else if (paragraph.Type == ParagraphType.Hidden)
            {
                WriteParagraphProperties(paragraph, eTcW().H0DD().Replace("#", ""));
            }

            // Runs always receive the K0De() style, whatever the paragraph's Type.
            WriteInlines(paragraph.Content, eTcW().K0De().Replace("#", ""));
            _writer.WriteEndElement();
        }

        private void WriteCellParagraph(Paragraph paragraph, string style)
        {
            _writer.WriteStartElement("p");
            WriteParagraphProperties(paragraph, style);
            WriteInlines(paragraph.Content, style);
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Writes pPr only when there is a paragraph style object, an open list or a non-empty
        /// style name; a style name missing from the map still produces pPr, which is empty when
        /// neither of the other two applies.
        /// </summary>
        private void WriteParagraphProperties(Paragraph paragraph, string style)
        {
            var applyStyle = paragraph.Style != null;
            var started = _listLevels.Count != 0;
            var set = !String.IsNullOrEmpty(style);
            if (!applyStyle && !started && !set) return;

            _writer.WriteStartElement("pPr");
            if (applyStyle)
            {
                WriteAlignmentProperties(paragraph);
            }

            if (started)
            {
                WriteNumbering();
            }

            // Only entries whose Type is "paragraph" become pStyle; a character style with the
            // same name writes nothing here.
            if (set && JTcu().ContainsKey(style))
            {
                var id = JTcu()[style];
                if (id.Type == "paragraph")
                {
                    WriteElement("pStyle", "val", id.Id);
                }
            }

            _writer.WriteEndElement();
        }

        /// <summary>
        /// The level is depth minus one: inside one list ilvl is 0, and inside a list nested within
        /// it ilvl is 1; numId comes from eTNC() on the innermost list's entry.
        /// </summary>
        private void WriteNumbering()
        {
            _writer.WriteStartElement("numPr");
            WriteElement("ilvl", "val", (_listLevels.Count - 1).ToString());
            WriteElement("numId", "val", _listLevels.Peek().eTNC().ToString());
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Only ParagraphAlignment is read from the style; other properties are ignored here.
        /// </summary>
        private void WriteAlignmentProperties(Block block)
        {
            using var enumerator = block.Style.Properties.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                switch (current.Key)
                {
                    case StyleProperty.ParagraphAlignment:
                        WriteAlignment(current);
                        break;
                }
            }
        }


        /// <summary>
        /// The value must be a boxed HorizontalAlignment or the cast throws; a value outside the
        /// four handled cases writes jc with no val attribute. Justified maps to "both".
        /// </summary>
        private void WriteAlignment(KeyValuePair<StyleProperty, object> property)
        {
            _writer.WriteStartElement("jc");
            switch ((HorizontalAlignment) property.Value)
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

        /// <summary>
        /// Headings pass a null run style, so their runs get rPr only from their own style
        /// properties.
        /// </summary>
        private void WriteHeading(Heading heading)
        {
            _writer.WriteStartElement("p");
            WriteHeadingProperties(heading);

            WriteInlines(heading.Content, null);
            _writer.WriteEndElement();
        }

        private void WriteHeadingProperties(Heading heading)
        {
            _writer.WriteStartElement("pPr");
            if (heading.Style != null)
            {
                WriteAlignmentProperties(heading);
            }

            // keepNext is always written so a heading stays on the page of the paragraph that
            // follows it.
            WriteHeadingStyle(heading.Level);
            _writer.WriteElementString("keepNext", "");

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Levels 0 to 4 map to five style getters; any other level writes no pStyle.
        /// </summary>
        private void WriteHeadingStyle(int level)
        {
            switch (level)
            {
                case 0:
                    WriteElement("pStyle", "val", eTcW().T0DR().Replace("#", ""));
                    break;
                case 1:
                    WriteElement("pStyle", "val", eTcW().L0Di().Replace("#", ""));
                    break;
                case 2:
                    WriteElement("pStyle", "val", eTcW().F0Dk().Replace("#", ""));
                    break;
                case 3:
                    WriteElement("pStyle", "val", eTcW().b0DK().Replace("#", ""));
                    break;
                case 4:
                    WriteElement("pStyle", "val", eTcW().K0DE().Replace("#", ""));
                    break;
            }
        }

        /// <summary>
        /// The RTF file named by rtf.Data is copied into the media folder under its own file name
        /// and referenced from the body with altChunk r:id; CT2V(true) is set on the content types
        /// object for each chunk.
        /// </summary>
        private void WriteRtfChunk(iku.dkq rtf)
        {
            var attachment = new DocumentRelations.DocumentRelationship();
            attachment.ID = zkk.GkN.NTcH();
            attachment.Path = Path.GetFileName(rtf.Data);
            attachment.Type = Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.RelationType.RTF;

            _attachments.Add(attachment);
            cTcw().CT2V(true);
            var outputPath = Path.Combine(Path.Combine(ITcy(), eTcv()), Path.GetFileName(attachment.Path));
            // File.Copy does not overwrite, so two chunks with the same file name throw an
            // IOException on the second copy.
            File.Copy(rtf.Data, outputPath);

            _writer.WriteStartElement("altChunk");
            _writer.WriteAttribute("r", "id", attachment.ID);
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Writes tblPr with the table style, then tblGrid, then rows; row 0 is always written as
        /// the header row.
        /// </summary>
        private void WriteTable(Table table)
        {
            _writer.WriteStartElement("tbl");
            _writer.WriteStartElement("tblPr");
            WriteElement("tblStyle", "val", eTcW().r0D8().Replace("#", ""));
            _writer.WriteEndElement();

            _writer.WriteStartElement("tblGrid");

            // The first row sets the grid's column count, so a row 0 must exist and ColumnWidths
            // must hold at least that many entries, or indexing columnWidths throws.
            var columnCount = table.GetRow(0).Count;
            var columnWidths = new List<int>(table.ColumnWidths);
            int columnIndex = 0;
            while (columnIndex < columnCount)
            {
                WriteElement("gridCol", "w", columnWidths[columnIndex].ToString());
                columnIndex++;
            }

            _writer.WriteEndElement();

            WriteTableRow(table.GetRow(0), true, false);
            for (var row = 1; row < table.RowCount; row++)
            {
                // Rows after the header alternate: row 1 is odd, row 2 even, row 3 odd, and so on.
                WriteTableRow(table.GetRow(row), false, row % 2 != 0);
            }

            _writer.WriteEndElement();
        }

        private void WriteTableRow(TableRow row, bool isHeader, bool isOddRow)
        {
            _writer.WriteStartElement("tr");
            WriteRowProperties(isHeader, isOddRow);
            using (var enumerator = row.Cells.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    WriteTableCell(isHeader, current);
                }
            }

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Width is passed as null, so cells written this way never get tcW; the cell's paragraphs
        /// use the header or body cell style depending on the row.
        /// </summary>
        private void WriteTableCell(bool isHeader, TableCell cell)
        {
            _writer.WriteStartElement("tc");
            WriteCellProperties(cell, null);
            string style = isHeader ? eTcW().c0DH().Replace("#", "") : eTcW().v0D2().Replace("#", "");
            WriteCellBlocks(cell.Content, style);

            _writer.WriteEndElement();
        }

        /// <summary>
        /// When Y0DS() is true cantSplit is written with val "off"; otherwise an empty cantSplit
        /// element is written. Header rows also get tblHeader, and each of header, odd and even
        /// rows gets its own fixed cnfStyle value.
        /// </summary>
        private void WriteRowProperties(bool isHeader, bool isOddRow)
        {
            _writer.WriteStartElement("trPr");
            if (eTcW().Y0DS())
            {
                WriteElement("cantSplit", "val", "off");
            }
            else
            {
                _writer.WriteElementString("cantSplit", "");
            }

            if (isHeader)
            {
                _writer.WriteElementString("tblHeader", "");
                WriteElement("cnfStyle", "val", "100000000000");
            }
            else if (isOddRow)
            {
                WriteElement("cnfStyle", "val", "000000100000");
            }
            else
            {
                WriteElement("cnfStyle", "val", "000000010000");
            }

            _writer.WriteEndElement();
        }

        /// <summary>
        /// Writes tcPr only when the cell has a style; shading and vertical alignment are emitted
        /// while properties are enumerated, and borders are gathered into CellBorders and written
        /// after all of them.
        /// </summary>
        private void WriteCellProperties(TableCell cell, double? width)
        {
            Style properties;
            if ((properties = cell.Style) != null)
            {
                _writer.WriteStartElement("tcPr");

                if (width.HasValue)
                {
                    // With a width of 0.2 this writes w as 1000; the arithmetic is on a nullable
                    // double, so the text is its ToString form.
                    WriteElement("tcW", "type", "dxa", "w", (width * 5000).ToString());
                }

                var data = new CellBorders();
                foreach (KeyValuePair<StyleProperty, object> pair in properties.Properties)
                {
                    ApplyCellProperty(pair, data);
                }

                WriteCellBorders(data);

                _writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Border widths must be boxed ints or the casts throw; colours and fill accept either an
        /// nxAg.NxAU, converted to six hex digits, or any other value, written through ToString.
        /// </summary>
        private void ApplyCellProperty(KeyValuePair<StyleProperty, object> property, CellBorders borders)
        {
            switch (property.Key)
            {
                case StyleProperty.TableCellLeftBorderWidth:
                    borders.SetLeft((int) property.Value);
                    break;
                case StyleProperty.TableCellBottomBorderWidth:
                    borders.SetBottom((int) property.Value);
                    break;
                case StyleProperty.TableCellTopBorderWidth:
                    borders.SetTop((int) property.Value);
                    break;
                case StyleProperty.TableCellRightBorderWidth:
                    borders.SetRight((int) property.Value);
                    break;
                case StyleProperty.TableCellBorderColor:
                    if (property.Value is nxAg.NxAU)
                    {
                        var color = (nxAg.NxAU) property.Value;
                        borders.SetColor(ToHexColor(color));
                    }
                    else
                    {
                        borders.SetColor(property.Value.ToString());
                    }

                    break;
                case StyleProperty.TableCellFillColor:
                    if (property.Value is nxAg.NxAU)
                    {
                        var color2 = (nxAg.NxAU) property.Value;
                        var col = ToHexColor(color2);
                        // Fill and vertical alignment go straight to the writer inside tcPr
                        // instead of into CellBorders, so their position follows the style's
                        // enumeration order.
                        WriteElement("shd", "val", "clear", "fill", col);
                    }
                    else
                    {
                        WriteElement("shd", "val", "clear", "fill", property.Value.ToString());
                    }

                    break;
                case StyleProperty.TableCellVerticalAlignment:
                    WriteElement("vAlign", "val", property.Value.ToString());
                    break;
                case StyleProperty.TableBorderStyle:
                    borders.SetStyle((TableBorderStyle) property.Value);
                    break;
            }
        }

        /// <summary>
        /// tcBorders is always written, even when empty; a side is included only when the border
        /// style is not None and that side's width was set, since -1 marks a side left unset.
        /// </summary>
        private void WriteCellBorders(CellBorders borders)
        {
            _writer.WriteStartElement("tcBorders");
            if (borders.GetStyle() != TableBorderStyle.None)
            {
                if (borders.GetLeft() != -1)
                {
                    WriteBorder("left", borders.GetColor(), borders.GetLeft(), borders.GetStyle());
                }

                if (borders.GetBottom() != -1)
                {
                    WriteBorder("bottom", borders.GetColor(), borders.GetBottom(), borders.GetStyle());
                }

                if (borders.GetTop() != -1)
                {
                    WriteBorder("top", borders.GetColor(), borders.GetTop(), borders.GetStyle());
                }

                if (borders.GetRight() != -1)
                {
                    WriteBorder("right", borders.GetColor(), borders.GetRight(), borders.GetStyle());
                }
            }

            _writer.WriteEndElement();
        }

        /// <summary>
        /// The default border style writes val "single", None writes an empty val, and any other
        /// style writes no val; every side shares the colour held in CellBorders.
        /// </summary>
        private void WriteBorder(string side, string color, int size, TableBorderStyle style)
        {
            _writer.WriteStartElement(side);
            if (style == default(TableBorderStyle))
            {
                _writer.WriteAttributeString("val", "single");
            }
            else if (style == TableBorderStyle.None)
            {
                _writer.WriteAttributeString("val", "");
            }

            _writer.WriteAttributeString("space", "0");
            _writer.WriteAttributeString("color", color);
            _writer.WriteAttributeString("sz", size.ToString());
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a single-line border with no size attribute.
        /// </summary>
        private void WriteSimpleBorder(string side, string color)
        {
            _writer.WriteStartElement(side);
            _writer.WriteAttributeString("val", "single");
            _writer.WriteAttributeString("space", "0");
            _writer.WriteAttributeString("color", color);
            _writer.WriteEndElement();
        }

        private void WriteInlines(IEnumerable<Inline> inlines, string style)
        {
            using var enumerator = inlines.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                WriteInline(style, current);
            }
        }

        /// <summary>
        /// Inline types not listed here are skipped without output.
        /// </summary>
        private void WriteInline(string style, Inline inline)
        {
            switch (inline)
            {
                case TextRun text:
                    WriteText(text, style);
                    break;
                case Tab tab:
                    WriteTab(tab);
                    break;
                case LineBreak _:
                    WriteLineBreak();
                    break;
                case PageBreak _:
                    WritePageBreak();
                    break;
                case SoftBreak _:
                    WriteBreak();
                    break;
                case Image image:
                    WriteImage(image);
                    break;
            }
        }

        /// <summary>
        /// Writes br with type "line" straight into the current element, without the r wrapper used
        /// by WriteLineBreak and WritePageBreak.
        /// </summary>
        private void WriteBreak()
        {
            _writer.WriteStartElement("br");
            _writer.WriteAttributeString("type", "line");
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

        private void WriteText(TextRun text, string style)
        {
            _writer.WriteStartElement("r");
            WriteRunProperties(text, style);
            _writer.WriteStartElement("t");
            // xml:space="preserve" keeps leading and trailing spaces in the run text.
            _writer.WriteAttribute("xml", "space", "preserve");
            _writer.WriteText(text.Text);
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        private void WriteTab(Tab tab)
        {
            _writer.WriteStartElement("r");
            _writer.WriteElementString("tab", "");
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Writes rPr when the run has at least one style property or the style name is found in
        /// the map; rStyle comes first, followed by the run's own properties in enumeration order.
        /// </summary>
        private void WriteRunProperties(Inline run, string style)
        {
            Style properties = run.Style;
            var hasProperties = properties != null && properties.Count > 0;
            var set = !String.IsNullOrEmpty(style) && JTcu().ContainsKey(style);
            if (hasProperties || set)
            {
                _writer.WriteStartElement("rPr");
                if (set)
                {
                    WriteRunStyle(style);
                }

                if (properties != null)
                {
                    using var e = properties.Properties.GetEnumerator();
                    while (e.MoveNext())
                    {
                        var current = e.Current;

                        switch (current.Key)
                        {
                            // Bold, italic and underline values must be boxed bools or the casts
                            // throw.
                            case StyleProperty.TextBold:
                                WriteBold((bool) current.Value);
                                break;

                            case StyleProperty.TextItalic:
                                WriteItalic((bool) current.Value);
                                break;

                            case StyleProperty.TextUnderline:
                                WriteUnderline((bool) current.Value);
                                break;

                            case StyleProperty.TextFontFamily:
                                WriteFont(current.Value.ToString());
                                break;

                            // The size is written exactly as stored, with no unit conversion.
                            case StyleProperty.TextFontSize:
                                WriteFontSize(current.Value.ToString());
                                break;

                            case StyleProperty.TextFontColor:
                                WriteColor(current.Value);
                                break;
                        }
                    }
                }

                _writer.WriteEndElement();
            }
        }

        private void WriteFont(string font)
        {
            WriteElement("rFonts", "ascii", font, "hAnsi", font);
        }

        private void WriteColor(object value)
        {
            if (value is nxAg.NxAU)
            {
                var color = (nxAg.NxAU) value;
                WriteElement("color", "val", ToHexColor(color));
            }
            else
            {
                WriteElement("color", "val", value.ToString());
            }
        }

        private void WriteFontSize(string size)
        {
            WriteElement("sz", "val", size);
        }

        private void WriteUnderline(bool value)
        {
            WriteElement("u", "val", value ? "single" : "none");
        }

        private void WriteItalic(bool value)
        {
            WriteElement("i", "val", value ? "on" : "off");
        }

        private void WriteBold(bool value)
        {
            WriteElement("b", "val", value ? "on" : "off");
        }

        /// <summary>
        /// Writes an automatic colour and single underline.
        /// </summary>
        private void WriteLinkStyle()
        {
            WriteElement("color", "val", "auto");
            WriteElement("u", "val", "single");
        }

        /// <summary>
        /// The caller has already checked that the key exists; only "character" entries write
        /// rStyle, so a paragraph style name adds nothing to rPr.
        /// </summary>
        private void WriteRunStyle(string style)
        {
            var id = JTcu()[style];
            if (id.Type == "character")
            {
                WriteElement("rStyle", "val", id.Id);
            }
        }

        private void WriteElement(string name, string attribute, string value)
        {
            _writer.WriteStartElement(name);
            _writer.WriteAttributeString(attribute, value);
            _writer.WriteEndElement();
        }

        private void WriteElement(string name, string attribute, string value, string attribute2, string value2)
        {
            _writer.WriteStartElement(name);
            _writer.WriteAttributeString(attribute, value);
            _writer.WriteAttributeString(attribute2, value2);
            _writer.WriteEndElement();
        }

        /// <summary>
        /// The attachment is created and the drawing written using the current _drawingId, which is
        /// incremented only after, so each image gets the next id.
        /// </summary>
        private void WriteImage(Image image)
        {
            var attachment = CreateImageAttachment(image);

            GetImageBorder(image, out var hasBorder, out var borderWidth);
            WriteDrawing(attachment, image.Width, image.Height, hasBorder, borderWidth);
            _drawingId++;
        }

        private void WriteDrawing(DocumentRelations.DocumentRelationship attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("r");
            _writer.WriteStartElement("drawing");
            WriteInlineDrawing(attachment, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Child order is extent, optional effectExtent, docPr, cNvGraphicFramePr, then the
        /// graphic; effectExtent uses the border width on all four sides.
        /// </summary>
        private void WriteInlineDrawing(DocumentRelations.DocumentRelationship attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("wp", "inline");
            WriteExtent(width, height);

            if (hasBorder)
            {
                WriteEffectExtent(borderWidth);
            }

            WriteDocumentProperties(attachment);
            WriteGraphicFrameProperties(true);
            WriteGraphic(attachment, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WriteGraphic(DocumentRelations.DocumentRelationship attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("a", "graphic");
            _writer.WriteAttribute("xmlns", "a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            WriteGraphicData(attachment, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WriteGraphicData(DocumentRelations.DocumentRelationship attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("a", "graphicData");
            _writer.WriteAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            WritePicture(attachment, width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WritePicture(DocumentRelations.DocumentRelationship attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("pic", "pic");
            _writer.WriteAttribute("xmlns", "pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            WritePictureNonVisualProperties(attachment);
            WriteBlipFill(attachment);
            WriteShapeProperties(width, height, hasBorder, borderWidth);
            _writer.WriteEndElement();
        }

        private void WriteShapeProperties(int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.WriteStartElement("pic", "spPr");
            WriteTransform(width, height);
            WritePresetGeometry();
            if (hasBorder)
            {
                WriteOutline(borderWidth);
            }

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
            WriteExtents(width, height);
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Width and height are treated as 96 dpi pixels: 100 becomes 952500 EMU.
        /// </summary>
        private void WriteExtents(int width, int height)
        {
            _writer.WriteStartElement("a", "ext");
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

        private void WriteBlipFill(DocumentRelations.DocumentRelationship attachment)
        {
            _writer.WriteStartElement("pic", "blipFill");
            _writer.WriteStartElement("a", "blip");
            _writer.WriteAttribute("r", "embed", attachment.ID);
            _writer.WriteEndElement();
            _writer.WriteStartElement("a", "stretch");
            _writer.WriteStartElement("a", "fillRect");
            _writer.WriteEndElement();
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        /// <summary>
        /// cNvPr reuses the same id and name as docPr, taken from _drawingId and the attachment
        /// path.
        /// </summary>
        private void WritePictureNonVisualProperties(DocumentRelations.DocumentRelationship attachment)
        {
            _writer.WriteStartElement("pic", "nvPicPr");
            WritePictureName(attachment);
            WritePictureLocks();
            _writer.WriteEndElement();
        }

        private void WritePictureLocks()
        {
            _writer.WriteStartElement("pic", "cNvPicPr");
            _writer.WriteStartElement("a", "picLocks");
            _writer.WriteAttribute("noChangeAspect", "1");
            _writer.WriteAttribute("noChangeArrowheads", "1");
            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        private void WritePictureName(DocumentRelations.DocumentRelationship attachment)
        {
            _writer.WriteStartElement("pic", "cNvPr");
            _writer.WriteAttribute("id", _drawingId.ToString());
            _writer.WriteAttribute("name", attachment.Path);
            _writer.WriteEndElement();
        }

        private void WriteGraphicFrameProperties(bool lockAspect)
        {
            _writer.WriteStartElement("wp", "cNvGraphicFramePr");
            _writer.WriteStartElement("a", "graphicFrameLocks");
            _writer.WriteAttribute("xmlns", "a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            if (lockAspect)
            {
                _writer.WriteAttribute("noChangeAspect", "1");
            }

            _writer.WriteEndElement();
            _writer.WriteEndElement();
        }

        private void WriteDocumentProperties(DocumentRelations.DocumentRelationship attachment)
        {
            _writer.WriteStartElement("wp", "docPr");
            _writer.WriteAttribute("name", attachment.Path);
            _writer.WriteAttribute("id", _drawingId.ToString());
            _writer.WriteEndElement();
        }

        private void WriteEffectExtent(int size)
        {
            _writer.WriteStartElement("wp", "effectExtent");
            _writer.WriteAttribute("b", size.ToString());
            _writer.WriteAttribute("t", size.ToString());
            _writer.WriteAttribute("l", size.ToString());
            _writer.WriteAttribute("r", size.ToString());
            _writer.WriteEndElement();
        }

        private void WriteExtent(int width, int height)
        {
            _writer.WriteStartElement("wp", "extent");
            _writer.WriteAttribute("cx", ToEmu(width, 96).ToString());
            _writer.WriteAttribute("cy", ToEmu(height, 96).ToString());
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Defaults to no border with width -1; only an ImageBorder entry equal to true sets the
        /// border, and its fixed width is used both for effectExtent and for the outline. A false
        /// entry changes nothing.
        /// </summary>
        private static void GetImageBorder(object image, out bool hasBorder, out int borderWidth)
        {
            hasBorder = false;
            borderWidth = -1;
            // The image must also be a Element, or the cast throws.
            Style properties = ((Element) image).Style;
            if (properties == null) return;

            using var enumerator = properties.Properties.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                var key = current.Key;
                if (!key.Equals(StyleProperty.ImageBorder)) continue;
                if (current.Value.Equals(true))
                {
                    hasBorder = true;
                    borderWidth = 6350;
                }
            }
        }

        /// <summary>
        /// Source equal to its default means Data holds a file path to move; any other Source means
        /// Data holds an ox7b.IImage to save. The relationship is added to _attachments only after
        /// the file step, so a throw there leaves nothing recorded.
        /// </summary>
        private DocumentRelations.DocumentRelationship CreateImageAttachment(Image image)
        {
            var attachment = new DocumentRelations.DocumentRelationship
            {
                ID = zkk.GkN.NTcH()
            };

            if (image.Source == default)
            {
                CopyImageFile(image, attachment);
            }
            else
            {
                SaveRenderedImage(image, attachment);
            }

            attachment.Type = Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.RelationType.Image;
            _attachments.Add(attachment);

            return attachment;
        }

        /// <summary>
        /// The rendered image, target path and AxImageFormat.Png are passed to lvt.gvv.MvC5, and
        /// ET2b(true) is set, the same flag used for .png files in CopyImageFile.
        /// </summary>
        private void SaveRenderedImage(Image image, DocumentRelations.DocumentRelationship attachment)
        {
            attachment.Path = NextFileName(".png");
            var cFilepath = Path.Combine(Path.Combine(ITcy(), eTcv()), attachment.Path);

            ox7b.IImage rendered = (ox7b.IImage) image.Data;
            lvt.gvv.MvC5(rendered, cFilepath, AxImageFormat.Png);

            cTcw().ET2b(true);
        }

        /// <summary>
        /// The extension check is exact and case-sensitive: ".jpg" and ".jpeg" set sT2G, ".png"
        /// sets ET2b, and anything else, ".JPG" included, throws.
        /// </summary>
        private void CopyImageFile(Image image, DocumentRelations.DocumentRelationship attachment)
        {
            var curPath = (string) image.Data;
            var curExt = Path.GetExtension(curPath);
            if (curExt == ".jpg")
            {
                cTcw().sT2G(true);
            }
            else if (curExt == ".jpeg")
            {
                cTcw().sT2G(true);
            }
            else if (curExt == ".png")
            {
                cTcw().ET2b(true);
            }
            else
            {
                throw new Exception("Unsupported image type");
            }

            attachment.Path = NextFileName(".png");
            var cFilepath = Path.Combine(Path.Combine(ITcy(), eTcv()), attachment.Path);
            // File.Move moves rather than copies, so after this the file is gone from the path
            // held in image.Data.
            File.Move((string) image.Data, cFilepath);
        }

        /// <summary>
        /// Writes an outline of the given width with a single-line compound, solid black fill and a
        /// miter join.
        /// </summary>
        private void WriteOutline(int width)
        {
            _writer.WriteStartElement("a", "ln");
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
        /// Adds the inline to the first top-level Paragraph of the section and returns true;
        /// paragraphs inside tables or lists are not searched, and false means no top-level
        /// paragraph exists.
        /// </summary>
        private static bool AppendToFirstParagraph(object section, object inline)
        {
            using (var enumerator = ((Section) section).Content.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    if (current is Paragraph)
                    {
                        ((Paragraph) current).Add((Inline) inline);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Integer division truncates: 10000 EMU at 96 dpi gives 1; only 72 and 96 dpi are
        /// accepted.
        /// </summary>
        private static int FromEmu(int value, int dpi)
        {
            switch (dpi)
            {
                case 72:
                    return value / 12700;
                case 96:
                    return value / 9525;
                default:
                    throw new Exception("unknown dpi");
            }
        }

        /// <summary>
        /// Multiplies by the EMU per unit at 72 or 96 dpi, so 100 at 72 gives 1270000; other dpi
        /// values throw. Very large inputs overflow int silently in an unchecked context.
        /// </summary>
        private static int ToEmu(int value, int dpi)
        {
            switch (dpi)
            {
                case 72:
                    return value * 12700;
                case 96:
                    return value * 9525;
                default:
                    throw new Exception("unknown dpi");
            }
        }

        /// <summary>
        /// Returns the current counter and then increments it: the first call with ".png" gives
        /// "image0.png", the next "image1.png".
        /// </summary>
        private string NextFileName(string extension)
        {
            var text = "image";
            var num = _fileCounter;
            _fileCounter = num + 1;
            return text + num + extension;
        }

        /// <summary>
        /// Each component is formatted as uppercase hex and padded to two digits, with OmoQ() as
        /// the middle one: R 255, OmoQ() 8, B 0 gives "FF0800".
        /// </summary>
        private static string ToHexColor(nxAg.NxAU color)
        {
            var text = color.R.ToString("X");
            if (text.Length < 2)
            {
                text = "0" + text;
            }

            var text2 = color.OmoQ().ToString("X");
            if (text2.Length < 2)
            {
                text2 = "0" + text2;
            }

            var text3 = color.B.ToString("X");
            if (text3.Length < 2)
            {
                text3 = "0" + text3;
            }

            return text + text2 + text3;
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
        /// Collects one cell's border settings while its style is read; -1 marks a side whose width
        /// was never set, and the colour defaults to "000000".
        /// </summary>
        private class CellBorders
        {
            private TableBorderStyle _style;
            private int _left = -1;
            private int _bottom = -1;
            private int _top = -1;
            private int _right = -1;
            private string _color = "000000";

            public TableBorderStyle GetStyle()
            {
                return _style;
            }

            public void SetStyle(TableBorderStyle value)
            {
                _style = value;
            }

            public int GetLeft()
            {
                return _left;
            }

            public void SetLeft(int value)
            {
                _left = value;
            }

            public int GetBottom()
            {
                return _bottom;
            }

            public void SetBottom(int value)
            {
                _bottom = value;
            }

            public int GetTop()
            {
                return _top;
            }

            public void SetTop(int value)
            {
                _top = value;
            }

            public int GetRight()
            {
                return _right;
            }

            public void SetRight(int value)
            {
                _right = value;
            }

            public string GetColor()
            {
                return _color;
            }

            public void SetColor(string value)
            {
                _color = value;
            }
        }
    }
}
