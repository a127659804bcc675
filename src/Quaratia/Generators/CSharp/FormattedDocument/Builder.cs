/*
 * Static factory and helper methods that turn strings, rich-text runs and existing blocks into
 * formatted-document blocks and inlines: leaf paragraphs, list items, containers and images. Most
 * arguments arrive as object and are cast to the expected type, so an argument of the wrong type
 * throws InvalidCastException. The methods build on each other: Paragraphs calls Paragraph once
 * per line or rich-text paragraph, and Sections picks a Section overload for each item.
 * AppendToLast and PrependToFirst change the blocks of an existing composite block in place. No
 * state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Generators.FormattedDocument;
using Quaratia.Generators.FormattedDocument.Blocks;
using Quaratia.Generators.FormattedDocument.Document;
using Quaratia.Generators.FormattedDocument.Inlines;
using Quaratia.Generators.FormattedDocument.Styles;
using Quaratia.Types.Shape.AxSize;
using TextUtil = global::MelsaVan.StringExtensions;
using AxSize = global::Geometry.Size2D;

namespace Quaratia.Generators.CSharp.FormattedDocument
{
    public class Builder
    {
        public static EmptyBlock Line ()
        {
            var block = new EmptyBlock();
            var style = new BlockStyle();
            block.SetStyle(style);
            return block;
        }

        public static EmptyBlock Line (object content)
        {
            var block = new EmptyBlock();
            var style = new BlockStyle();
            block.SetStyle(style);
            return block;
        }

        /// <summary>
        /// Produces a list item whose only inline is the text; unlike List and IndentedList it has
        /// no leading marker.
        /// </summary>
        public static ListItem Text (object content, int level)
        {
            var result = new ListItem();
            result.SetLevel(level);
            var text = new TextInline { Text = (string) content };
            var inlines = new List<Inline> { text };
            result.Content = inlines;
            return result;
        }

        public static ListItem List (object content, int level)
        {
            var result = new ListItem();
            result.SetLevel(level);
            var text = new TextInline { Text = (string) content };
            var inlines = new List<Inline> { new Bullet(), text };
            result.Content = inlines;
            return result;
        }

        public static ListItem IndentedList (object content, int level)
        {
            var result = new ListItem();
            result.SetLevel(level);
            var text = new TextInline { Text = (string) content };
            var inlines = new List<Inline> { new Indent(), text };
            result.Content = inlines;
            return result;
        }

        public static LeafBlock BulletParagraph ()
        {
            var result = new LeafBlock();
            result.Add(new Bullet());
            return result;
        }

        public static ContainerBlock Section (IEnumerable<Block> blocks)
        {
            var b = new ContainerBlock();
            b.SetStyle(new BlockStyle());
            foreach (var i in blocks) {
                b.AddChild(i);
            }
            return b;
        }

        public static ContainerBlock Section (object content)
        {
            var result = new ContainerBlock();
            var para = new LeafBlock();
            var text = new TextInline() { Text = (string) content };
            para.Add(text);
            result.SetStyle(new BlockStyle());
            result.AddChild(para);
            return result;
        }

        public static ContainerBlock Section (object content, object style)
        {
            var result = new ContainerBlock();
            var para = new LeafBlock();
            var text = new TextInline { Text = (string) content };
            para.Add(text);
            result.AddChild(para);
            result.SetStyle((BlockStyle) style);
            return result;
        }

        /// <summary>
        /// Adds one Indent inline per level before the text; for example, level 2 gives Indent,
        /// Indent, text, and a level of zero or less gives the text alone.
        /// </summary>
        public static LeafBlock Indented (object content, int level)
        {
            var para = new LeafBlock();
            for (var i = 0; i < level; i ++) {
                para.Add(new Indent());
            }
            var text = new TextInline((string) content);

            para.Add(text);
            return para;
        }

        public static LeafBlock Paragraph (object content)
        {
            var result = new LeafBlock();
            var text = new TextInline((string) content);
            result.Add(text);
            return result;
        }

        /// <summary>
        /// Turns each run into its own text inline and sets only those style properties where the
        /// run differs from the base style, so runs that match the defaults carry no local style.
        /// </summary>
        public static LeafBlock Paragraph (object paragraph, object baseStyle)
        {
            var result = new LeafBlock();
            var style = (TextStyle) baseStyle;
            foreach (var run in ((RunContainer) paragraph).Runs()) {
                var text = new TextInline(run.Text);
                // The bold flag is set only when the weight differs from the base; for example, a
                // run weight of 700 gives bold true, and 400 over a bold base gives bold false.
                if (run.Weight != style.FontWeight) {
                    text.Style().Set(StyleProperty.TextBold, run.Weight > 600);
                }
                if (run.Style != style.FontStyle) {
                    // Any style value whose integer form is above zero counts as italic.
                    text.Style().Set(StyleProperty.TextItalic, (int) run.Style > 0);
                }
                if (run.Underline != style.Underline) {
                    text.Style().Set(StyleProperty.TextUnderline, run.Underline);
                }
                if (run.Family != style.FontName) {
                    text.Style().Set(StyleProperty.TextFontFamily, run.Family);
                }
                if (run.Color != style.ForeGroundFill.Color) {
                    text.Style().Set(StyleProperty.TextFontColor, run.Color);
                }
                result.Add(text);
            }
            return result;
        }

        /// <summary>
        /// The given property goes on the paragraph block's own style, not on the text inline.
        /// </summary>
        public static LeafBlock Paragraph (object content, StyleProperty property, object value)
        {
            var result = new LeafBlock();
            var text = new TextInline((string) content);
            result.Add(text);
            result.Style().Set(property, value);
            return result;
        }

        /// <summary>
        /// Layout is indent, optional label, line break, indent, optional inline; the break and the
        /// second indent are added even when both label and inline are missing.
        /// </summary>
        internal static LeafBlock Entry (object label, object inline)
        {
            var result = new LeafBlock();
            result.Add(new Indent());
            if (TextUtil.HasText(label)) {
                var text = new TextInline((string) label);
                result.Add(text);
            }
            result.Add(new LineBreak());
            result.Add(new Indent());
            if (inline != null) {
                result.Add((Inline) inline);
            }
            return result;
        }

        /// <summary>
        /// The int casts truncate the size, so a width of 10.7 becomes 10.
        /// </summary>
        public static ImageInline Image (AxSize size, object path)
        {
            var image = new ImageInline();
            image.Source = ImageSource.File;
            image.SetPath(path);
            image.Height = (int) size.Height;
            image.Width = (int) size.Width;
            return image;
        }

        public static LeafBlock LineBreakParagraph (object content)
        {
            var result = new LeafBlock();
            var lineBreak = new LineBreak();
            var text = new TextInline((string) content);
            result.Add(lineBreak);
            result.Add(text);
            return result;
        }

        public static LeafBlock IndentedParagraph (object content)
        {
            var result = new LeafBlock();
            var indent = new Indent();
            var text = new TextInline((string) content);
            result.Add(indent);
            result.Add(text);
            return result;
        }

        /// <summary>
        /// Splits only on '\n', so "a\r\nb" keeps a trailing '\r' on the first paragraph, and "a\n"
        /// yields two paragraphs, the second one empty.
        /// </summary>
        public static IEnumerable<LeafBlock> Paragraphs (object content)
        {
            var list = new List<LeafBlock>();

            var strings = TextUtil.ToText(content).Split('\n');
            foreach (var st in strings) {
                list.Add(Paragraph(st));
            }
            return list;
        }

        /// <summary>
        /// Normalize runs on the result of Copy rather than on content itself. Select is lazy, so
        /// the paragraphs are built again each time the result is enumerated.
        /// </summary>
        public static IEnumerable<LeafBlock> Paragraphs (object content, object baseStyle)
        {
            var style = (ParagraphStyle) baseStyle;
            var text = ((RichText) content).Copy();
            text.Normalize();
            return text.Paragraphs.Select(par => Paragraph(par, style));
        }

        /// <summary>
        /// Items that are block sequences become nested containers through
        /// Section(IEnumerable&lt;Block&gt;); every other item is cast to string, so any other type
        /// throws.
        /// </summary>
        public static BlockCollection Sections (IEnumerable<object> items)
        {
            var result = new BlockCollection();
            foreach (var item in items) {
                if (item is IEnumerable<Block>) {
                    var blocks = item as IEnumerable<Block>;
                    result.Add(Section(blocks));
                }
                else {
                    result.Add(Section((string) item));
                }
            }
            return result;
        }

        /// <summary>
        /// Scans all direct children and keeps the last LeafBlock it finds; if there is none, the
        /// content is dropped silently.
        /// </summary>
        public static void AppendToLast (object block, object content)
        {
            LeafBlock child = null;
            foreach (var item in ((CompositeBlock) block).Children()) {
                if (item is LeafBlock) {
                    child = (item as LeafBlock);
                }
            }
            if (child != null) {
                child.Add((Inline) content);
            }
        }

        /// <summary>
        /// Only the first direct child that is a LeafBlock or ListItem is changed; the method
        /// returns right after that, and does nothing when no such child exists.
        /// </summary>
        public static void PrependToFirst (object block, object content)
        {
            foreach (var item in ((CompositeBlock) block).Children()) {
                switch (item) {
                    case LeafBlock _:
                        {
                            var child = item as LeafBlock;
                            // Content is replaced by a new list that holds the new inline followed
                            // by the old inlines, so the new inline comes first.
                            var overview = new List<Inline> { (Inline) content };
                            overview.AddRange(child.Content);
                            child.Content = overview;
                            return;
                        }
                    case ListItem _:
                        {
                            var child = item as ListItem;
                            var overview = new List<Inline> { (Inline) content };
                            overview.AddRange(child.Content);
                            child.Content = overview;
                            return;
                        }
                }
            }
        }
    }
}
