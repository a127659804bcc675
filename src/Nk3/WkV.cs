/*
 * Writes the body of a WordprocessingML (.docx) document through _writer, where each opening call
 * is matched by a GTn4 call that closes it. WT5e walks every section of the document set by JTeA
 * and writes its blocks: paragraphs, headings, tables, RTF chunks and nested lists. After each
 * section's blocks it writes a closing paragraph that holds the section's columns, page size and
 * margins. Style names come from the object set by TTcB with every '#' removed, and are turned
 * into style ids through the dictionary set by BTcq. RTF files and images are copied, moved or
 * rendered into the output and media folders and recorded as attachments whose ids the markup
 * references, and flags on the content-types object record which kinds of file were produced.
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
    /// State builds up across calls. Attachments, image file numbers, drawing ids and collected
    /// lists grow as sections are written, and nothing here resets them, so one instance serves one
    /// output.
    /// </summary>
    public class WkV : IDisposable
    {
        /// <summary>
        /// Receives every element, attribute and text value. Dispose and Close are passed straight
        /// through to it.
        /// </summary>
        private readonly gkO.Qk0 _writer;
        /// <summary>
        /// Every RTF chunk and image attachment, in the order written. VTeL returns this live list.
        /// </summary>
        private readonly List<bkc.ckB> _attachments = new List<bkc.ckB>();
        /// <summary>
        /// Lists open at the current point of the block walk. The stack depth gives a paragraph's
        /// ilvl and the top entry gives its numId.
        /// </summary>
        private readonly Stack<pkF.BkJ> _listLevels = new Stack<pkF.BkJ>();
        /// <summary>
        /// Read for every section by WriteSectionProperties, so it must be set through DTci before
        /// WT5e runs.
        /// </summary>
        private VkP.skl _pageSetup;
        /// <summary>
        /// Each finished list, added when it is popped. An inner list therefore appears before the
        /// list that encloses it.
        /// </summary>
        private readonly List<pkF.BkJ> _lists = new List<pkF.BkJ>();
        /// <summary>
        /// Number for the next generated image file name, starting at 0 and never reused within an
        /// instance.
        /// </summary>
        private int _fileCounter;

        /// <summary>
        /// Written as the id of the next image in docPr and cNvPr, then advanced. BTch sets the
        /// starting value; without it the first image gets -1.
        /// </summary>
        private int _drawingId = -1;
        private XN2.pN9 _document;
        /// <summary>
        /// Flags on this object are set as an RTF chunk, a JPEG or a PNG file is produced. cTcw
        /// returns it so callers can read them after writing.
        /// </summary>
        private readonly Dkg.xkU _contentTypes = new Dkg.xkU();
        /// <summary>
        /// Combined with _mediaFolder to form the directory that receives RTF and image files. Both
        /// must be set before a document containing either is written.
        /// </summary>
        private string _outputFolder;
        private string _mediaFolder;
        private goT.RoG _styles;
        /// <summary>
        /// Keys are style names in their '#'-stripped form. An entry's Type decides how its Id is
        /// used: 'paragraph' is written as pStyle and 'character' as rStyle. Any other Type is
        /// never written.
        /// </summary>
        private Dictionary<string, dk2.Qk9> _styleMap = new Dictionary<string, dk2.Qk9>();

        public WkV(gkO.Qk0 writer)
        {
            _writer = writer;
        }

        public void JTeA(XN2.pN9 value)
        {
            _document = value;
        }

        public XN2.pN9 pTeX()
        {
            return _document;
        }

        public IEnumerable<bkc.ckB> VTeL()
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

        public Dictionary<string, dk2.Qk9> JTcu()
        {
            return _styleMap;
        }

        public void BTcq(Dictionary<string, dk2.Qk9> value)
        {
            _styleMap = value;
        }

        /// <summary>
        /// Only calls a static method on pkF.BkJ; nothing is stored in this instance.
        /// </summary>
        public void oTcO(int value)
        {
            pkF.BkJ.xTNl(value);
        }

        /// <summary>
        /// Filled only as lists finish during WT5e, so it is empty before writing.
        /// </summary>
        public IEnumerable<pkF.BkJ> XTcx()
        {
            return _lists;
        }

        public void DTci(VkP.skl value)
        {
            _pageSetup = value;
        }

        /// <summary>
        /// Writes every section of the current document in order. The document, page setup, styles
        /// and style map must all be set before this is called.
        /// </summary>
        public void WT5e()
        {
            using (IEnumerator<lkT.QkG> enumerator = pTeX().tT94().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    lkT.QkG current = enumerator.Current;
                    WriteSection(current);
                }
            }
        }

        public void FT5c()
        {
            _writer.DTni();
        }

        /// <summary>
        /// Blocks come first and the sectPr paragraph last, so each section's properties close that
        /// section.
        /// </summary>
        private void WriteSection(lkT.QkG section)
        {
            WriteBlocks(section.YTH4());
            WriteSectionProperties(section);
        }

        /// <summary>
        /// The sectPr is placed inside the pPr of an otherwise empty paragraph. The three GTn4
        /// calls at the end close sectPr, pPr and p in the reverse of their opening order.
        /// </summary>
        private void WriteSectionProperties(lkT.QkG section)
        {
            _writer.VTnm("p");
            _writer.VTnm("pPr");
            _writer.VTnm("sectPr");
            // Columns are written only for more than one column. Widths are taken from the first
            // two entries of nTHJ(), which must then hold at least two values, and the gap after
            // the first column is 720 twentieths of a point, half an inch.
            if (section.fTHm() > 1)
            {
                _writer.VTnm("cols");
                _writer.STnq("num", section.fTHm().ToString());
                // Turns off equal widths so the explicit col widths below are used.
                _writer.STnq("equalWidth", "0");
                var pages = section.nTHJ();

                _writer.VTnm("col");
                _writer.STnq("w", pages[0].ToString());
                _writer.STnq("space", "720");
                _writer.GTn4();

                _writer.VTnm("col");
                _writer.STnq("w", pages[1].ToString());
                _writer.GTn4();

                _writer.GTn4();
            }

            // orient is added only for landscape; width and height are written as stored in either
            // orientation.
            _writer.VTnm("pgSz");
            if (_pageSetup.Landscape)
            {
                _writer.STnq("orient", "landscape");
            }

            _writer.STnq("w", _pageSetup.Width.ToString());
            _writer.STnq("h", _pageSetup.Height.ToString());
            _writer.GTn4();

            // Each margin is written from the page setup as its own attribute of pgMar.
            _writer.VTnm("pgMar");
            _writer.STnq("top", _pageSetup.mT5g().ToString());
            _writer.STnq("right", _pageSetup.jT53().ToString());
            _writer.STnq("bottom", _pageSetup.TT54().ToString());
            _writer.STnq("left", _pageSetup.CT5x().ToString());
            _writer.STnq("header", _pageSetup.Header.ToString());
            _writer.STnq("footer", _pageSetup.qT5E().ToString());
            _writer.STnq("gutter", _pageSetup.gT5Z().ToString());
            _writer.GTn4();

            // Every section is written to start on a new page.
            WriteElement("type", "val", "nextPage");

            _writer.GTn4();
            _writer.GTn4();
            _writer.GTn4();
        }

        /// <summary>
        /// Dispatches each block by its runtime type. A block of any other type is skipped and
        /// writes nothing.
        /// </summary>
        private void WriteBlocks(IEnumerable<jNc.uNB> blocks)
        {
            using (var enumerator = blocks.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    switch (current)
                    {
                        case bk7.rkQ paragraph:
                            WriteParagraph(paragraph);
                            break;
                        case Vkj.QkC table:
                            WriteTable(table);
                            break;
                        case UNO.oN0 heading:
                            WriteHeading(heading);
                            break;
                        case iku.dkq rtf:
                            WriteRtfChunk(rtf);
                            break;
                        // A list pushes its level, writes its items while that level is on the
                        // stack so their paragraphs get numPr, then pops it into _lists. Nesting
                        // adds depth: a list inside a list makes Count 2, so the inner items get
                        // ilvl 1.
                        case Lkd.jkx list:
                        {
                            var num = list.PT9n();
                            // Every list style other than Bulleted takes the yTNI branch.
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
        /// Same dispatch as WriteBlocks, except that paragraphs take the cell's style. Items of a
        /// list inside a cell go through WriteBlocks and so do not get that style.
        /// </summary>
        private void WriteCellBlocks(IEnumerable<jNc.uNB> blocks, string style)
        {
            using (var enumerator = blocks.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    switch (current)
                    {
                        case bk7.rkQ paragraph:
                            WriteCellParagraph(paragraph, style);
                            break;
                        case Vkj.QkC table:
                            WriteTable(table);
                            break;
                        case UNO.oN0 heading:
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
        /// Picks the paragraph style by Type: the default type, Image and Hidden each have their
        /// own style name. For any other type no pPr is written, so that paragraph also loses its
        /// alignment and list numbering.
        /// </summary>
        private void WriteParagraph(bk7.rkQ paragraph)
        {
            _writer.VTnm("p");
            if (paragraph.Type == default(ParagraphType))
            {
                // Every style name from the styles object has '#' removed before it is used as a
                // key into the style map.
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

            // Runs always get the default paragraph style name, whatever the paragraph type.
            // WriteRunStyle uses it only if the map marks it as a character style.
            WriteInlines(paragraph.Content, eTcW().K0De().Replace("#", ""));
            _writer.GTn4();
        }

        /// <summary>
        /// Inside a table cell, the cell's style is applied both to the paragraph and to each of
        /// its runs.
        /// </summary>
        private void WriteCellParagraph(bk7.rkQ paragraph, string style)
        {
            _writer.VTnm("p");
            WriteParagraphProperties(paragraph, style);
            WriteInlines(paragraph.Content, style);
            _writer.GTn4();
        }

        /// <summary>
        /// pPr is skipped only when there is no alignment, no open list and no style. A style that
        /// is missing from the map still produces an empty pPr. When present, children are written
        /// in the order jc, numPr, pStyle.
        /// </summary>
        private void WriteParagraphProperties(bk7.rkQ paragraph, string style)
        {
            var applyStyle = paragraph.oT9a() != null;
            var started = _listLevels.Count != 0;
            var set = !String.IsNullOrEmpty(style);
            if (!applyStyle && !started && !set) return;

            _writer.VTnm("pPr");
            if (applyStyle)
            {
                WriteAlignmentProperties(paragraph);
            }

            if (started)
            {
                WriteNumbering();
            }

            // pStyle is written only for paragraph-type entries; character entries are left to
            // WriteRunStyle.
            if (set && JTcu().ContainsKey(style))
            {
                var id = JTcu()[style];
                if (id.Type == "paragraph")
                {
                    WriteElement("pStyle", "val", id.Id);
                }
            }

            _writer.GTn4();
        }

        /// <summary>
        /// Example: a paragraph in a list nested one deep sees Count 2 and writes ilvl 1, together
        /// with the numId of the inner list on top of the stack.
        /// </summary>
        private void WriteNumbering()
        {
            _writer.VTnm("numPr");
            WriteElement("ilvl", "val", (_listLevels.Count - 1).ToString());
            WriteElement("numId", "val", _listLevels.Peek().eTNC().ToString());
            _writer.GTn4();
        }

        /// <summary>
        /// Only the ParagraphAlignment property is used and every other style property is ignored
        /// here. oT9a() must be non-null, which both callers check first.
        /// </summary>
        private void WriteAlignmentProperties(jNc.uNB block)
        {
            using var enumerator = block.oT9a().rTH8().GetEnumerator();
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
        /// Justified maps to 'both'. Any other enum value leaves jc without a val attribute. A
        /// value that is not a HorizontalAlignment makes the cast throw.
        /// </summary>
        private void WriteAlignment(KeyValuePair<StyleProperty, object> property)
        {
            _writer.VTnm("jc");
            switch ((HorizontalAlignment) property.Value)
            {
                case HorizontalAlignment.Left:
                    _writer.STnq("val", "left");
                    break;
                case HorizontalAlignment.Right:
                    _writer.STnq("val", "right");
                    break;
                case HorizontalAlignment.Center:
                    _writer.STnq("val", "center");
                    break;
                case HorizontalAlignment.Justified:
                    _writer.STnq("val", "both");
                    break;
            }

            _writer.GTn4();
        }

        /// <summary>
        /// A heading passes a null style, so its runs carry only their own properties. Headings get
        /// no list numbering, even inside a list.
        /// </summary>
        private void WriteHeading(UNO.oN0 heading)
        {
            _writer.VTnm("p");
            WriteHeadingProperties(heading);

            WriteInlines(heading.Content, null);
            _writer.GTn4();
        }

        /// <summary>
        /// pPr is always written for a heading, and keepNext is always set so the heading stays on
        /// the same page as the paragraph after it.
        /// </summary>
        private void WriteHeadingProperties(UNO.oN0 heading)
        {
            _writer.VTnm("pPr");
            if (heading.oT9a() != null)
            {
                WriteAlignmentProperties(heading);
            }

            WriteHeadingStyle(heading.mT9G());
            _writer.MTnB("keepNext", "");

            _writer.GTn4();
        }

        /// <summary>
        /// Levels 0 to 4 each map to one heading style name. Any other level writes no pStyle,
        /// leaving only alignment and keepNext.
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
        /// Copies the RTF file into the media folder under its own file name and writes an altChunk
        /// that refers to it by relationship id. File.Copy does not overwrite, so a second chunk
        /// with the same file name throws an IOException.
        /// </summary>
        private void WriteRtfChunk(iku.dkq rtf)
        {
            var attachment = new bkc.ckB();
            attachment.ID = zkk.GkN.NTcH();
            // Only the file name is kept; the same name is used as the copy's name in the media
            // folder.
            attachment.Path = Path.GetFileName(rtf.Data);
            attachment.QTSB(DocxGenerator.RelationType.RTF);

            _attachments.Add(attachment);
            // Records on the content-types object that an RTF part was produced.
            cTcw().CT2V(true);
            var outputPath = Path.Combine(Path.Combine(ITcy(), eTcv()), Path.GetFileName(attachment.Path));
            File.Copy(rtf.Data, outputPath);

            _writer.VTnm("altChunk");
            // The id links this altChunk to the attachment just added to _attachments.
            _writer.HTnu("r", "id", attachment.ID);
            _writer.GTn4();
        }

        /// <summary>
        /// The table style, column grid and rows are written inside one tbl element.
        /// </summary>
        private void WriteTable(Vkj.QkC table)
        {
            _writer.VTnm("tbl");
            _writer.VTnm("tblPr");
            WriteElement("tblStyle", "val", eTcW().r0D8().Replace("#", ""));
            _writer.GTn4();

            _writer.VTnm("tblGrid");

            // The column count comes from the cells of row 0, and RTHG() must supply at least that
            // many widths. Row 0 is assumed to exist.
            var columnCount = table.CTHk(0).Count;
            var columnWidths = new List<int>(table.RTHG());
            int columnIndex = 0;
            while (columnIndex < columnCount)
            {
                WriteElement("gridCol", "w", columnWidths[columnIndex].ToString());
                columnIndex++;
            }

            _writer.GTn4();

            // Row 0 is always the header. Later rows alternate, so row 1 is odd, row 2 even, row 3
            // odd, and so on.
            WriteTableRow(table.CTHk(0), true, false);
            for (var row = 1; row < table.LTHK(); row++)
            {
                WriteTableRow(table.CTHk(row), false, row % 2 != 0);
            }

            _writer.GTn4();
        }

        /// <summary>
        /// Row properties come before the cells, and each cell is written with the row's header
        /// flag.
        /// </summary>
        private void WriteTableRow(Aki.tky row, bool isHeader, bool isOddRow)
        {
            _writer.VTnm("tr");
            WriteRowProperties(isHeader, isOddRow);
            using (var enumerator = row.zTH2().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    WriteTableCell(isHeader, current);
                }
            }

            _writer.GTn4();
        }

        private void WriteTableCell(bool isHeader, bk4.dkL cell)
        {
            _writer.VTnm("tc");
            WriteCellProperties(cell, null);
            // The header flag picks the header or body paragraph style for every paragraph in the
            // cell.
            string style = isHeader ? eTcW().c0DH().Replace("#", "") : eTcW().v0D2().Replace("#", "");
            WriteCellBlocks(cell.Content, style);

            _writer.GTn4();
        }

        /// <summary>
        /// When Y0DS() is true, cantSplit is written with val off. Otherwise it is a bare element,
        /// which turns it on so the row does not break across pages.
        /// </summary>
        private void WriteRowProperties(bool isHeader, bool isOddRow)
        {
            _writer.VTnm("trPr");
            if (eTcW().Y0DS())
            {
                WriteElement("cantSplit", "val", "off");
            }
            else
            {
                _writer.MTnB("cantSplit", "");
            }

            // In the cnfStyle bit string, the first position marks first-row formatting for the
            // header, the seventh marks odd horizontal banding and the eighth even banding.
            if (isHeader)
            {
                // Marks the header row so it repeats at the top of each page.
                _writer.MTnB("tblHeader", "");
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

            _writer.GTn4();
        }

        /// <summary>
        /// tcPr is written only when the cell has style properties. Shading and vertical alignment
        /// are written as soon as they are met in the loop, while border values are gathered and
        /// written after it, so tcBorders always comes last.
        /// </summary>
        private void WriteCellProperties(bk4.dkL cell, double? width)
        {
            Ak6.MkZ properties;
            if ((properties = cell.oT9a()) != null)
            {
                _writer.VTnm("tcPr");

                if (width.HasValue)
                {
                    WriteElement("tcW", "type", "dxa", "w", (width * 5000).ToString());
                }

                // Gathers widths, color and style from all properties first, because each border
                // side needs all of them together.
                var data = new CellBorders();
                foreach (KeyValuePair<StyleProperty, object> pair in properties.rTH8())
                {
                    ApplyCellProperty(pair, data);
                }

                WriteCellBorders(data);

                _writer.GTn4();
            }
        }

        /// <summary>
        /// Border widths must be ints and the border style a TableBorderStyle, or the casts throw.
        /// Colors given as nxAg.NxAU are converted to hex, and any other value is written through
        /// ToString.
        /// </summary>
        private void ApplyCellProperty(KeyValuePair<StyleProperty, object> property, CellBorders borders)
        {
            switch (property.Key)
            {
                case StyleProperty.TableCellBorderLeft:
                    borders.SetLeft((int) property.Value);
                    break;
                case StyleProperty.TableCellBorderBottom:
                    borders.SetBottom((int) property.Value);
                    break;
                case StyleProperty.TableCellBorderTop:
                    borders.SetTop((int) property.Value);
                    break;
                case StyleProperty.TableCellBorderRight:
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
                // Shading is written straight away, inside the already open tcPr, and not gathered
                // into the borders object.
                case StyleProperty.TableCellBackgroundColor:
                    if (property.Value is nxAg.NxAU)
                    {
                        var color2 = (nxAg.NxAU) property.Value;
                        var col = ToHexColor(color2);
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
                case StyleProperty.TableCellBorderStyle:
                    borders.SetStyle((TableBorderStyle) property.Value);
                    break;
            }
        }

        /// <summary>
        /// tcBorders is always written, even when empty. With style None no side is written, and a
        /// side still at -1 was never set and is skipped.
        /// </summary>
        private void WriteCellBorders(CellBorders borders)
        {
            _writer.VTnm("tcBorders");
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

            _writer.GTn4();
        }

        /// <summary>
        /// The default border style writes val single. A style other than the default and None
        /// writes no val attribute at all.
        /// </summary>
        private void WriteBorder(string side, string color, int size, TableBorderStyle style)
        {
            _writer.VTnm(side);
            if (style == default(TableBorderStyle))
            {
                _writer.STnq("val", "single");
            }
            else if (style == TableBorderStyle.None)
            {
                _writer.STnq("val", "");
            }

            // sz is the width taken from the cell property, and color is the gathered color or the
            // 000000 default.
            _writer.STnq("space", "0");
            _writer.STnq("color", color);
            _writer.STnq("sz", size.ToString());
            _writer.GTn4();
        }

        private void WriteSimpleBorder(string side, string color)
        {
            _writer.VTnm(side);
            _writer.STnq("val", "single");
            _writer.STnq("space", "0");
            _writer.STnq("color", color);
            _writer.GTn4();
        }

        private void WriteInlines(IEnumerable<dNm.VNw> inlines, string style)
        {
            using var enumerator = inlines.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                WriteInline(style, current);
            }
        }

        /// <summary>
        /// Inline kinds not listed here are skipped without output.
        /// </summary>
        private void WriteInline(string style, dNm.VNw inline)
        {
            switch (inline)
            {
                case Xk8.Uka text:
                    WriteText(text, style);
                    break;
                case Jkb.JkR tab:
                    WriteTab(tab);
                    break;
                case gks.yNz _:
                    WriteLineBreak();
                    break;
                case mkA.ckH _:
                    WritePageBreak();
                    break;
                case ONE.sNh _:
                    WriteBreak();
                    break;
                case iNn.TNf image:
                    WriteImage(image);
                    break;
            }
        }

        /// <summary>
        /// Writes br with type line directly, not wrapped in a run, whereas WriteLineBreak wraps
        /// its br in r.
        /// </summary>
        private void WriteBreak()
        {
            _writer.VTnm("br");
            _writer.STnq("type", "line");
            _writer.GTn4();
        }

        private void WritePageBreak()
        {
            _writer.VTnm("r");
            _writer.VTnm("br");
            _writer.STnq("type", "page");
            _writer.GTn4();
            _writer.GTn4();
        }

        private void WriteLineBreak()
        {
            _writer.VTnm("r");
            _writer.MTnB("br", "");
            _writer.GTn4();
        }

        /// <summary>
        /// Run properties must come before the text element inside the run.
        /// </summary>
        private void WriteText(Xk8.Uka text, string style)
        {
            _writer.VTnm("r");
            WriteRunProperties(text, style);
            _writer.VTnm("t");
            // xml:space preserve keeps leading and trailing spaces in the text.
            _writer.HTnu("xml", "space", "preserve");
            _writer.kTna(text.Text);
            _writer.GTn4();
            _writer.GTn4();
        }

        private void WriteTab(Jkb.JkR tab)
        {
            _writer.VTnm("r");
            _writer.MTnB("tab", "");
            _writer.GTn4();
        }

        /// <summary>
        /// rPr is written when the run has at least one property or its style is in the map. rStyle
        /// comes before the direct properties. Bold, italic and underline values must be bool or
        /// the cast throws; font and size are written from their values as given.
        /// </summary>
        private void WriteRunProperties(dNm.VNw run, string style)
        {
            Ak6.MkZ properties = run.oT9a();
            var hasProperties = properties != null && properties.Count > 0;
            var set = !String.IsNullOrEmpty(style) && JTcu().ContainsKey(style);
            if (hasProperties || set)
            {
                _writer.VTnm("rPr");
                if (set)
                {
                    WriteRunStyle(style);
                }

                // A null property set still gets rPr here when only the style matched.
                if (properties != null)
                {
                    using var e = properties.rTH8().GetEnumerator();
                    while (e.MoveNext())
                    {
                        var current = e.Current;

                        switch (current.Key)
                        {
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

                            case StyleProperty.TextFontSize:
                                WriteFontSize(current.Value.ToString());
                                break;

                            case StyleProperty.TextFontColor:
                                WriteColor(current.Value);
                                break;
                        }
                    }
                }

                _writer.GTn4();
            }
        }

        private void WriteFont(string font)
        {
            // The same font is written for both ascii and hAnsi.
            WriteElement("rFonts", "ascii", font, "hAnsi", font);
        }

        /// <summary>
        /// Example: an nxAg.NxAU color becomes an RRGGBB string through ToHexColor, while a string
        /// value such as an existing hex code is written unchanged.
        /// </summary>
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
            // true writes 'single' and false writes 'none', so an explicit false turns off any
            // inherited underline.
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

        private void WriteLinkStyle()
        {
            WriteElement("color", "val", "auto");
            WriteElement("u", "val", "single");
        }

        /// <summary>
        /// Callers have already checked that the key exists. Only a 'character' entry writes
        /// rStyle.
        /// </summary>
        private void WriteRunStyle(string style)
        {
            var id = JTcu()[style];
            if (id.Type == "character")
            {
                WriteElement("rStyle", "val", id.Id);
            }
        }

        /// <summary>
        /// Opens one element, writes a single attribute and closes it.
        /// </summary>
        private void WriteElement(string name, string attribute, string value)
        {
            _writer.VTnm(name);
            _writer.STnq(attribute, value);
            _writer.GTn4();
        }

        /// <summary>
        /// Same as the single-attribute form, with the two attributes written in the order given.
        /// </summary>
        private void WriteElement(string name, string attribute, string value, string attribute2, string value2)
        {
            _writer.VTnm(name);
            _writer.STnq(attribute, value);
            _writer.STnq(attribute2, value2);
            _writer.GTn4();
        }

        /// <summary>
        /// The attachment is created first so the file exists and its id is known. _drawingId is
        /// advanced only after the drawing is written, so each image gets the next id.
        /// </summary>
        private void WriteImage(iNn.TNf image)
        {
            var attachment = CreateImageAttachment(image);

            GetImageBorder(image, out var hasBorder, out var borderWidth);
            WriteDrawing(attachment, image.Width, image.Height, hasBorder, borderWidth);
            _drawingId++;
        }

        private void WriteDrawing(bkc.ckB attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.VTnm("r");
            _writer.VTnm("drawing");
            WriteInlineDrawing(attachment, width, height, hasBorder, borderWidth);
            _writer.GTn4();
            _writer.GTn4();
        }

        private void WriteInlineDrawing(bkc.ckB attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            // Children follow the order wp:inline requires: extent, an optional effectExtent,
            // docPr, cNvGraphicFramePr, graphic.
            _writer.FTnW("wp", "inline");
            WriteExtent(width, height);

            if (hasBorder)
            {
                // The border width is added to all four sides of the effect extent.
                WriteEffectExtent(borderWidth);
            }

            WriteDocumentProperties(attachment);
            WriteGraphicFrameProperties(true);
            WriteGraphic(attachment, width, height, hasBorder, borderWidth);
            _writer.GTn4();
        }

        private void WriteGraphic(bkc.ckB attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.FTnW("a", "graphic");
            // The DrawingML main namespace is declared on a:graphic for the elements nested in it.
            _writer.HTnu("xmlns", "a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            WriteGraphicData(attachment, width, height, hasBorder, borderWidth);
            _writer.GTn4();
        }

        private void WriteGraphicData(bkc.ckB attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.FTnW("a", "graphicData");
            // The picture namespace uri tells the consumer that graphicData holds a pic:pic.
            _writer.RTnJ("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            WritePicture(attachment, width, height, hasBorder, borderWidth);
            _writer.GTn4();
        }

        /// <summary>
        /// Non-visual properties, blip fill and shape properties are written in the order pic:pic
        /// requires.
        /// </summary>
        private void WritePicture(bkc.ckB attachment, int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.FTnW("pic", "pic");
            _writer.HTnu("xmlns", "pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            WritePictureNonVisualProperties(attachment);
            WriteBlipFill(attachment);
            WriteShapeProperties(width, height, hasBorder, borderWidth);
            _writer.GTn4();
        }

        private void WriteShapeProperties(int width, int height, bool hasBorder, int borderWidth)
        {
            _writer.FTnW("pic", "spPr");
            WriteTransform(width, height);
            WritePresetGeometry();
            if (hasBorder)
            {
                // An outline is written only for images with a border.
                WriteOutline(borderWidth);
            }

            _writer.GTn4();
        }

        private void WritePresetGeometry()
        {
            _writer.FTnW("a", "prstGeom");
            _writer.RTnJ("prst", "rect");
            _writer.GTn4();
        }

        private void WriteTransform(int width, int height)
        {
            _writer.FTnW("a", "xfrm");
            WriteOffset();
            WriteExtents(width, height);
            _writer.GTn4();
        }

        /// <summary>
        /// Pixel sizes are converted at 96 dpi, the same way as in WriteExtent, so the shape and
        /// the inline frame have the same size.
        /// </summary>
        private void WriteExtents(int width, int height)
        {
            _writer.FTnW("a", "ext");
            _writer.RTnJ("cx", ToEmu(width, 96).ToString());
            _writer.RTnJ("cy", ToEmu(height, 96).ToString());
            _writer.GTn4();
        }

        private void WriteOffset()
        {
            _writer.FTnW("a", "off");
            _writer.RTnJ("x", "0");
            _writer.RTnJ("y", "0");
            _writer.GTn4();
        }

        /// <summary>
        /// r:embed carries the attachment id, which ties the picture to the attachment recorded in
        /// _attachments. stretch with fillRect fits the image to the shape.
        /// </summary>
        private void WriteBlipFill(bkc.ckB attachment)
        {
            _writer.FTnW("pic", "blipFill");
            _writer.FTnW("a", "blip");
            _writer.HTnu("r", "embed", attachment.ID);
            _writer.GTn4();
            _writer.FTnW("a", "stretch");
            _writer.FTnW("a", "fillRect");
            _writer.GTn4();
            _writer.GTn4();
            _writer.GTn4();
        }

        private void WritePictureNonVisualProperties(bkc.ckB attachment)
        {
            _writer.FTnW("pic", "nvPicPr");
            WritePictureName(attachment);
            WritePictureLocks();
            _writer.GTn4();
        }

        private void WritePictureLocks()
        {
            _writer.FTnW("pic", "cNvPicPr");
            _writer.FTnW("a", "picLocks");
            // Both picture locks are set to 1.
            _writer.RTnJ("noChangeAspect", "1");
            _writer.RTnJ("noChangeArrowheads", "1");
            _writer.GTn4();
            _writer.GTn4();
        }

        /// <summary>
        /// Uses the same _drawingId as docPr for this image, and the attachment's file name as its
        /// name.
        /// </summary>
        private void WritePictureName(bkc.ckB attachment)
        {
            _writer.FTnW("pic", "cNvPr");
            _writer.RTnJ("id", _drawingId.ToString());
            _writer.RTnJ("name", attachment.Path);
            _writer.GTn4();
        }

        private void WriteGraphicFrameProperties(bool lockAspect)
        {
            _writer.FTnW("wp", "cNvGraphicFramePr");
            _writer.FTnW("a", "graphicFrameLocks");
            _writer.HTnu("xmlns", "a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            if (lockAspect)
            {
                _writer.RTnJ("noChangeAspect", "1");
            }

            _writer.GTn4();
            _writer.GTn4();
        }

        private void WriteDocumentProperties(bkc.ckB attachment)
        {
            _writer.FTnW("wp", "docPr");
            _writer.RTnJ("name", attachment.Path);
            _writer.RTnJ("id", _drawingId.ToString());
            _writer.GTn4();
        }

        private void WriteEffectExtent(int size)
        {
            _writer.FTnW("wp", "effectExtent");
            _writer.RTnJ("b", size.ToString());
            _writer.RTnJ("t", size.ToString());
            _writer.RTnJ("l", size.ToString());
            _writer.RTnJ("r", size.ToString());
            _writer.GTn4();
        }

        private void WriteExtent(int width, int height)
        {
            _writer.FTnW("wp", "extent");
            _writer.RTnJ("cx", ToEmu(width, 96).ToString());
            _writer.RTnJ("cy", ToEmu(height, 96).ToString());
            _writer.GTn4();
        }

        /// <summary>
        /// Reports a border only when an ImageBorder property equals true, and the width is then
        /// 6350 EMU, half a point. The image must be a KNt.fNv or the cast throws. With no
        /// properties there is no border and the width stays -1.
        /// </summary>
        private static void GetImageBorder(object image, out bool hasBorder, out int borderWidth)
        {
            hasBorder = false;
            borderWidth = -1;
            Ak6.MkZ properties = ((KNt.fNv) image).kT9k();
            if (properties == null) return;

            using var enumerator = properties.rTH8().GetEnumerator();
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
        /// A default Source means TT9D() is a file path, and that file is moved into the media
        /// folder; otherwise the image is rendered and saved as PNG. Either way the attachment gets
        /// a fresh id, the Image relationship type and a place in _attachments.
        /// </summary>
        private bkc.ckB CreateImageAttachment(iNn.TNf image)
        {
            var attachment = new bkc.ckB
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

            attachment.QTSB(DocxGenerator.RelationType.Image);
            _attachments.Add(attachment);

            return attachment;
        }

        /// <summary>
        /// Saves the rendered image under the next imageN.png name in outputFolder/mediaFolder and
        /// flags PNG content.
        /// </summary>
        private void SaveRenderedImage(iNn.TNf image, bkc.ckB attachment)
        {
            attachment.Path = NextFileName(".png");
            var cFilepath = Path.Combine(Path.Combine(ITcy(), eTcv()), attachment.Path);

            // TT9D() must return an ox7b.IImage here, or the cast throws.
            ox7b.IImage rendered = (ox7b.IImage) image.TT9D();
            lvt.gvv.MvC5(rendered, cFilepath, AxImageFormat.Png);

            cTcw().ET2b(true);
        }

        /// <summary>
        /// Accepts only the exact lower-case extensions .jpg, .jpeg and .png. Anything else,
        /// including .JPG, throws before any file is touched.
        /// </summary>
        private void CopyImageFile(iNn.TNf image, bkc.ckB attachment)
        {
            var curPath = (string) image.TT9D();
            var curExt = Path.GetExtension(curPath);
            // Both JPEG spellings set the same flag.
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
            // The source file is moved rather than copied, so it no longer exists at its old path.
            // File.Move throws if the target name already exists.
            File.Move((string) image.TT9D(), cFilepath);
        }

        /// <summary>
        /// Writes a solid black, single-line outline of the given width in EMU with a miter join.
        /// </summary>
        private void WriteOutline(int width)
        {
            _writer.FTnW("a", "ln");
            _writer.RTnJ("w", width.ToString());
            _writer.RTnJ("cmpd", "sng");
            _writer.FTnW("a", "solidFill");
            _writer.FTnW("a", "srgbClr");
            _writer.RTnJ("val", "000000");
            _writer.GTn4();
            _writer.GTn4();
            _writer.FTnW("a", "miter");
            _writer.RTnJ("lim", "800000");
            _writer.GTn4();
            _writer.GTn4();
        }

        private static bool AppendToFirstParagraph(object section, object inline)
        {
            using (var enumerator = ((lkT.QkG) section).YTH4().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    if (current is bk7.rkQ)
                    {
                        ((bk7.rkQ) current).aT9p((dNm.VNw) inline);
                        return true;
                    }
                }
            }

            return false;
        }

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
        /// Example at 96 dpi: 100 px times 9525 is 952500 EMU, since 914400 EMU per inch divided by
        /// 96 is 9525. At 72 dpi each point is 12700 EMU. Any other dpi throws. The int product is
        /// not range checked, so at 96 dpi values above about 225000 wrap around.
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
        /// Returns image0 plus the extension, then image1, and so on for each instance. The counter
        /// is advanced before the name is returned.
        /// </summary>
        private string NextFileName(string extension)
        {
            var text = "image";
            var num = _fileCounter;
            _fileCounter = num + 1;
            return text + num + extension;
        }

        /// <summary>
        /// Builds an RRGGBB string from upper-case hex, padding each channel to two digits.
        /// Example: R 10, OmoQ() 255 and B 0 give 0AFF00.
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
        /// Holds one cell's border settings while its properties are read. A side width of -1 means
        /// not set, the color defaults to 000000, and the style is the enum default, which
        /// WriteBorder writes as single.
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
