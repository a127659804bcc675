/*
 * Static factories that build formatted-document blocks (sections, headings, paragraphs, images)
 * from loosely typed arguments. They also include helpers that insert spans into existing
 * containers. Arguments typed as object are cast directly to the expected type, so a wrong type
 * throws InvalidCastException while a null text passes through as a null string.
 * FromTextParagraphs, Paragraphs and TextParagraphs compose the smaller factories, routing each
 * input item through FromBlocks, TextSection, FromStyledRanges or Text.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Generators.FormattedDocument.Styles;
using Quaratia.Platform.Drawing;
using Quaratia.Text;
using TextHelper = global::MelsaVan.StringExtensions;

namespace Quaratia.Generators.FormattedDocument.Generators
{
    public class DocumentGenerator
    {
        public static SectionBreak NewSectionBreak()
        {
            var sectionBreak = new SectionBreak();
            var style = new ConditionalStyle();
            sectionBreak.SetStyle(style);
            return sectionBreak;
        }

        public static SectionBreak NewSectionBreak(object text)
        {
            var sectionBreak = new SectionBreak();
            var style = new ConditionalStyle();
            sectionBreak.SetStyle(style);
            return sectionBreak;
        }

        /// <summary>
        /// Content holds only the text span; HeadingWithLineBreak and HeadingWithTab differ only by
        /// putting a LineBreak or Tab span before it.
        /// </summary>
        public static Heading CreateHeading(object text, int level)
        {
            var heading = new Heading();
            heading.SetLevel(level);
            var txt = new PlainText { Text = (string)text };
            heading.Content = new List<InlineSpan> { txt };
            return heading;
        }

        public static Heading HeadingWithLineBreak(object text, int level)
        {
            var heading = new Heading();
            heading.SetLevel(level);
            var txt = new PlainText { Text = (string)text };
            heading.Content = new List<InlineSpan> { new LineBreak(), txt };
            return heading;
        }

        public static Heading HeadingWithTab(object text, int level)
        {
            var heading = new Heading();
            heading.SetLevel(level);
            var txt = new PlainText { Text = (string)text };
            heading.Content = new List<InlineSpan> { new Tab(), txt };
            return heading;
        }

        public static Paragraph LineBreakParagraph()
        {
            var para = new Paragraph();
            para.Add(new LineBreak());
            return para;
        }

        public static Section FromBlocks(IEnumerable<Block> blocks)
        {
            var section = new Section();
            section.SetStyle(new ConditionalStyle());
            foreach (var block in blocks)
                section.Add(block);
            return section;
        }

        public static Section TextSection(object text)
        {
            var section = new Section();
            var para = new Paragraph();
            var txt = new PlainText { Text = (string)text };
            para.Add(txt);
            section.SetStyle(new ConditionalStyle());
            section.Add(para);
            return section;
        }

        /// <summary>
        /// Unlike the one-argument overload, the caller supplies the style, which must be a
        /// ConditionalStyle or the cast throws.
        /// </summary>
        public static Section TextSection(object text, object style)
        {
            var section = new Section();
            var para = new Paragraph();
            var txt = new PlainText { Text = (string)text };
            para.Add(txt);
            section.Add(para);
            section.SetStyle((ConditionalStyle)style);
            return section;
        }

        /// <summary>
        /// Adds one Tab per requested level before the text: tabs = 2 yields Tab, Tab, text, and
        /// zero or a negative count yields just the text.
        /// </summary>
        public static Paragraph IndentedText(object text, int tabs)
        {
            var para = new Paragraph();
            var count = 0;
            while (count < tabs)
            {
                para.Add(new Tab());
                count++;
            }
            var txt = new PlainText((string)text);
            para.Add(txt);
            return para;
        }

        public static Paragraph Text(object text)
        {
            var para = new Paragraph();
            var txt = new PlainText((string)text);
            para.Add(txt);
            return para;
        }

        /// <summary>
        /// Builds one PlainText per range and records a style property only where the range differs
        /// from the base style, so text matching the base carries no overrides. Bold is derived
        /// from weight: 700 against a base of 400 adds TextBold true, and 400 against a base of 700
        /// adds TextBold false. Italic is true for any non-zero style value.
        /// </summary>
        public static Paragraph FromStyledRanges(object source, object baseStyle)
        {
            var para = new Paragraph();
            foreach (var range in ((IStyledRangeSource)source).Ranges)
            {
                var style = (IDocumentStyle)baseStyle;
                var text = new PlainText(range.Text);
                if (range.Weight != style.FontWeight) text.Styles.Add(StyleProperty.TextBold, range.Weight > 600);
                if (range.Style != style.FontStyle) text.Styles.Add(StyleProperty.TextItalic, (int)range.Style > 0);
                if (range.Underline != style.Underline) text.Styles.Add(StyleProperty.TextUnderline, range.Underline);
                if (range.Family != style.FontName) text.Styles.Add(StyleProperty.TextFontFamily, range.Family);
                if (range.Color != style.ForeGroundFill.Color) text.Styles.Add(StyleProperty.TextFontColor, range.Color);
                para.Add(text);
            }
            return para;
        }

        /// <summary>
        /// The style is set on the paragraph, not on the text span, so it applies to the whole
        /// paragraph.
        /// </summary>
        public static Paragraph StyledText(object text, StyleProperty property, object value)
        {
            var para = new Paragraph();
            var txt = new PlainText((string)text);
            para.Add(txt);
            para.Styles.Add(property, value);
            return para;
        }

        /// <summary>
        /// Produces Tab, optional text, Spacer, Tab, optional suffix. Text is added only when
        /// TextHelper.HasText accepts it, and the suffix must be an InlineSpan.
        /// </summary>
        internal static Paragraph TabbedEntry(object text, object suffix)
        {
            var para = new Paragraph();
            para.Add(new Tab());
            if (TextHelper.HasText(text))
                para.Add(new PlainText((string)text));
            para.Add(new Spacer());
            para.Add(new Tab());
            if (suffix != null)
                para.Add((InlineSpan)suffix);
            return para;
        }

        /// <summary>
        /// The size is cast to int for Height and Width, and the image source is always marked as a
        /// file.
        /// </summary>
        public static Image ImageParagraph(DrawSize size, object data)
        {
            var image = new Image { Source = ImageSource.File };
            image.SetData(data);
            image.Height = (int)size.Height;
            image.Width = (int)size.Width;
            return image;
        }

        public static Paragraph SpacerWithText(object text)
        {
            var para = new Paragraph();
            var spacer = new Spacer();
            var txt = new PlainText((string)text);
            para.Add(spacer);
            para.Add(txt);
            return para;
        }

        public static Paragraph TabWithText(object text)
        {
            var para = new Paragraph();
            var tab = new Tab();
            var txt = new PlainText((string)text);
            para.Add(tab);
            para.Add(txt);
            return para;
        }

        public static IEnumerable<Paragraph> TextParagraphs(object text)
        {
            var result = new List<Paragraph>();
            // Splits only on '\n', so "a\n\nb" yields three paragraphs, the middle one holding
            // empty text.
            var lines = TextHelper.TrimWhiteSpace(text).Split('\n');
            foreach (var line in lines)
                result.Add(Text(line));
            return result;
        }

        /// <summary>
        /// Normalize runs on the result of Copy rather than on the argument. Select is lazy, so
        /// FromStyledRanges runs each time the result is enumerated, and every paragraph must
        /// implement IStyledRangeSource.
        /// </summary>
        public static IEnumerable<Paragraph> Paragraphs(object richText, object baseStyle)
        {
            var style = (DocumentStyle)baseStyle;
            var copy = ((RichText)richText).Copy();
            copy.Normalize();
            return copy.Paragraphs.Select(para => FromStyledRanges(para, style));
        }

        /// <summary>
        /// Each item becomes one section. A block sequence goes through FromBlocks and anything
        /// else is cast to string. A string is not a sequence of blocks, so it takes the text
        /// branch.
        /// </summary>
        public static Document FromTextParagraphs(IEnumerable<object> paras)
        {
            var document = new Document();
            foreach (var text in paras)
            {
                if (text is IEnumerable<Block> blocks)
                    document.Add(FromBlocks(blocks));
                else
                    document.Add(TextSection((string)text));
            }
            return document;
        }

        /// <summary>
        /// Scans every block and keeps the last Paragraph seen. Headings are ignored, and if there
        /// is no paragraph the span is dropped silently.
        /// </summary>
        public static void AppendToLastParagraph(object container, object span)
        {
            Paragraph last = null;
            foreach (var block in ((BlockContainer)container).Blocks)
            {
                if (block is Paragraph para)
                    last = para;
            }
            if (last != null)
                last.Add((InlineSpan)span);
        }

        /// <summary>
        /// Only the first block that is a Paragraph or a Heading receives the span, placed at the
        /// front of a new content list. The loop returns immediately after it, and nothing happens
        /// if neither kind is present.
        /// </summary>
        public static void PrependToFirstParagraph(object container, object span)
        {
            foreach (var block in ((BlockContainer)container).Blocks)
            {
                if (block is Paragraph para)
                {
                    var existing = para.Content;
                    var content = new List<InlineSpan> { (InlineSpan)span };
                    content.AddRange(existing);
                    para.Content = content;
                    return;
                }
                if (block is Heading heading)
                {
                    var existing = heading.Content;
                    var content = new List<InlineSpan> { (InlineSpan)span };
                    content.AddRange(existing);
                    heading.Content = content;
                    return;
                }
            }
        }
    }
}
