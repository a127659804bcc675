/*
 * RichTextDocument keeps an ordered list of paragraph objects built from a source text, lays each
 * one out at the document width and stacks them vertically, giving each paragraph a top equal to
 * the summed heights of those above it. Changing Width or Height lays out every paragraph again
 * and restacks from the top, while insert and remove operations restack only from the affected
 * index onward. GetCommonTextProps and MergeTextProps compare styles across selected ranges to
 * find which properties all of them share. ApplyTextProps writes properties into ranges, lays out
 * the touched paragraphs again and restacks the whole document. The nested ParagraphCollection
 * owns the paragraphs and disposes those it overwrites or removes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.Win32.Direct2d.Text;
using Cx4B;
using UxuM = global::Quaratia.SizeD;
using gx4U;
using Ix4V;
using Lx4h;
using nx45;
using Qx4N;
using SharpDX.DirectWrite;
using T2Q;
using Tx40;
using txxe;
using VNQ;
using Y2a;
using Shared.Numerics;

namespace Lx4f
{
    public class RichTextDocument : bx4o, IDisposable
    {
        private bool flag;

        private LineHeightOptions lineHeightOptions;

        private readonly ParagraphCollection paragraphs = new ParagraphCollection();

        /// <summary>
        /// Starts at 500 by 500; Create overwrites both values through the Width and Height
        /// setters.
        /// </summary>
        private UxuM size = (500.0, 500.0);

        public bool GetFlag()
        {
            return flag;
        }

        public void SetFlag(bool value)
        {
            flag = value;
        }

        public LineHeightOptions GetLineHeightOptions()
        {
            return lineHeightOptions;
        }

        public void SetLineHeightOptions(LineHeightOptions value)
        {
            lineHeightOptions = value;
        }

        /// <summary>
        /// Private, so other types must build instances through Create or CreateEmpty.
        /// </summary>
        private RichTextDocument()
        {

        }

        public ParagraphCollection Paragraphs
        {
            get
            {
                return paragraphs;
            }
        }

        public int GetParagraphCount()
        {
            return Paragraphs.Count;
        }

        /// <summary>
        /// With no paragraphs the index becomes -1 and the list indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Ix4t GetLastParagraph()
        {
            ParagraphCollection collection = Paragraphs;

            int count = collection.Count;

            return collection[count - 1];
        }

        /// <summary>
        /// True only when exactly one paragraph exists and its lCHP() is 0. Zero paragraphs, or
        /// several empty ones, give false.
        /// </summary>
        public bool IsEmpty 
        { 
            get 
            {
                if (Paragraphs.Count == 1) 
                {
                    return Paragraphs[0].lCHP() == 0;
                }
                return false;
            }
        }

        public UxuM Size
        {
            get
            {
                return size;
            }
            // Every size change, even one to Height alone, lays out all paragraphs at the current
            // Width and then restacks them from index 0. Both steps are needed because a new width
            // can change paragraph heights and so every later top.
            private set
            {
                size = value;
                LayoutParagraphs();
                UpdateParagraphPositions(0);
            }
        }

        public double Width
        {
            get
            {
                return Size.Width;
            }
            set
            {
                Size = (value, Size.Height);
            }
        }

        public double Height
         {
            get
            {
                return Size.Height;
            }
            set
            {
                UxuM currentSize = Size;
                Size = (currentSize.Width, value);
            }
        }

        /// <summary>
        /// Returning the collection as IEnumerable&lt;dx4c&gt; relies on IEnumerable&lt;T&gt;
        /// covariance, so Ix4t must convert by reference to dx4c.
        /// </summary>
        IEnumerable<dx4c> bx4o.Paragraphs
        {
            get
            {
                return Paragraphs;
            }
        }

        public mx4g End
        {
            get
            {
                // Pairs the last paragraph's index with its lCHP(). For example, three paragraphs
                // whose last lCHP() is 12 give (2, 12). Like GetLastParagraph, this throws when
                // the collection is empty.
                return (Paragraphs.Count - 1, GetLastParagraph().lCHP());
            }
        }

        /// <summary>
        /// Called only from the Size setter. It lays out but does not position, so positioning must
        /// follow it.
        /// </summary>
        private void LayoutParagraphs()
        {
            foreach (Ix4t paragraph in Paragraphs)
            {
                gx4U.Cx4X.RB3s(paragraph, (float)Width);
            }
        }

        public Ix4t this[int index]
        {
            get
            {
                return Paragraphs[index];
            }
        }

        public static RichTextDocument CreateEmpty(LineHeightOptions lineHeightOptions)
        {
            // Builds a document from one empty-string source paragraph with a null master, at
            // width 500 and a height equal to the largest float value.
            return Create(new I2u(new M2A[]
            {
                new M2A("", (IMaster)null)
            }), 500.0, null, lineHeightOptions, 3.4028234663852886E+38);
        }

        public static RichTextDocument Create(object source, double width, object? state, LineHeightOptions lineHeightOptions, double height = 3.4028234663852886E+38)
        {
            // The object initializer runs the Width and then the Height setter. Each one lays out
            // and positions paragraphs, but the collection is still empty here, so neither touches
            // anything.
            RichTextDocument document = new RichTextDocument
            {
                Width = width,
                Height = height
            };
            document.SetLineHeightOptions(lineHeightOptions);
            // The source must be an I2u or the cast throws InvalidCastException. The paragraphs
            // are read from the result of Ov43(), after Pv4G() has run on it, rather than from
            // source itself.
            I2u text = ((I2u)source).Ov43();
            text.Pv4G();
            List<M2A> sourceParagraphs = text.Paragraphs;
            // Each source paragraph becomes one Ix4t bound to this document, added in source order
            // with a default size. No UpdateParagraphPositions call follows here.
            for (int i = 0; i < sourceParagraphs.Count; i++)
            {
                Ix4t paragraph = new Ix4t(document);
                paragraph.DBZi(sourceParagraphs[i], default(UxuM));
                document.Paragraphs.Add(paragraph);
            }
            return document;
        }

        public void RemoveParagraphs(int index, int count)
        {
            // Each paragraph in [index, index + count) gets PBZx and Dispose before the list
            // entries are removed. Restacking then starts at index, where the first paragraph
            // after the removed block now sits.
            for (int i = 0; i < count; i++)
            {
                Ix4t paragraph = Paragraphs[i + index];
                paragraph.PBZx(default(VNQ.sNA?), false, null, false);
                paragraph.Dispose();
            }
            Paragraphs.RemoveRange(index, count);
            UpdateParagraphPositions(index);
        }

        /// <summary>
        /// A null text leaves the new paragraph blank without calling DBZi. paragraphSize is used
        /// only when text is given.
        /// </summary>
        public void InsertParagraph(int index, M2A text, UxuM paragraphSize = default)
        {
            Ix4t paragraph = new Ix4t(this);
            if (text != null)
            {
                paragraph.DBZi(text, paragraphSize);
            }
            Paragraphs.Insert(index, paragraph);
            UpdateParagraphPositions(index);
        }

        /// <summary>
        /// All new paragraphs are built first and then inserted in one block, so the restacking
        /// from index runs once for the whole batch.
        /// </summary>
        public void InsertParagraphs(int index, IEnumerable<M2A> texts)
        {
            List<Ix4t> list = new List<Ix4t>();
            foreach (M2A text in texts)
            {
                Ix4t paragraph = new Ix4t(this);
                paragraph.DBZi(text, default(UxuM));
                list.Add(paragraph);
            }
            Paragraphs.InsertRange(index, list);
            UpdateParagraphPositions(index);
        }

        public int IndexOf(Ix4t paragraph)
        {
            return Wgh.zgc.GT4Z<Ix4t>(Paragraphs, paragraph);
        }

        /// <summary>
        /// For a positive start, the running top is seeded from the paragraph just above it. For
        /// example, if that paragraph sits at 40 with height 20, the paragraph at startIndex gets
        /// 60, and with height 15 the next one gets 75. A start of 0 or less restacks everything
        /// from 0.
        /// </summary>
        public void UpdateParagraphPositions(int startIndex = 0)
        {
            if (startIndex > 0)
            {
                Ix4t previous = Paragraphs[startIndex - 1];
               
                // Tops are summed as doubles and converted to float only when handed to cBZX.
                double top = previous.PCHR() + previous.GCHA().Height;
               
                while (startIndex < Paragraphs.Count)
                {
                    Ix4t paragraph = Paragraphs[startIndex];
                    paragraph.cBZX((float)top);
                    top += paragraph.GCHA().Height;
                    startIndex++;
                }
                return;
            }
            double offset = 0.0;
            for (int i = 0; i < Paragraphs.Count; i++)
            {
                Ix4t paragraph = Paragraphs[i];
                paragraph.cBZX((float)offset);
                offset += paragraph.GCHA().Height;
            }
        }

        /// <summary>
        /// Walks (paragraph index, range) pairs and folds each range's styles into one running
        /// reference style and set of still-shared properties. It returns as soon as no property is
        /// shared.
        /// </summary>
        public lx4J.Ax4k GetCommonTextProps(IEnumerable<(int, VNQ.sNA)> ranges)
        {
            Qx4N.TextStyle reference = null;
            DxTextProps dxTextProps = DxTextProps.All;
            foreach (ValueTuple<int, VNQ.sNA> valueTuple in ranges)
            {
                int index = valueTuple.Item1;
                VNQ.sNA selected = valueTuple.Item2;
                Ix4t paragraph = this[index];
                VNQ.sNA range = selected;
                // A range whose gTby is 0 is widened to the single position before OTbM, clamped
                // at 0. For example, OTbM 5 becomes (4, 0) and OTbM 0 becomes (0, 0).
                if (range.gTby == 0)
                {
                    range = (VNQ.sNA)(Math.Max(range.OTbM - 1, 0), 0);
                }
                (reference, dxTextProps) = MergeTextProps(paragraph.yBZD(range).Select(x =>
                {
                    // Each style takes the paragraph's ListInfo before merging, so ListInfo is
                    // compared per paragraph and not per run.
                    Qx4N.TextStyle style = x.Item2;
                    style.ListInfo = paragraph.ListInfo;
                    return style;
                }), reference, dxTextProps);
                if (Ix4V.dx4P.None(dxTextProps))
                {
                    return (reference, DxTextProps.None);
                }
            }
            return (reference, dxTextProps);
        }

        /// <summary>
        /// The first style becomes the reference when initial is null, and every later style is
        /// compared with that same reference, not with its neighbour. A property flag is cleared on
        /// the first mismatch and is never set again. With no styles and a null initial, the result
        /// is (null, props).
        /// </summary>
        public static (Qx4N.TextStyle, DxTextProps) MergeTextProps(IEnumerable<Qx4N.TextStyle> styles, Qx4N.TextStyle? initial = null, DxTextProps props = DxTextProps.All)
        {
            DxTextProps value = props;
            Qx4N.TextStyle reference = initial;
            bool isFirst = initial == null;
            foreach (Qx4N.TextStyle style in styles)
            {
                if (isFirst)
                {
                    reference = style;
                }
                else
                {
                    if (value.qBIu() && style.GetFontFamily() != reference.GetFontFamily())
                    {
                        value = value.vBIO();
                    }
                    // Font size, character spacing and line spacing count as equal within 1E-05.
                    // For example, 12 and 12.000001 keep FontSize, while 12 and 14 clear it.
                    if (Ix4V.dx4P.FontSize(value) && !style.FontSize.IsNear(reference.FontSize, 1E-05))
                    {
                        value = value.IBIR();
                    }
                    if (Ix4V.dx4P.FontWeight(value) && style.FontWeight != reference.FontWeight)
                    {
                        value = value.xBIx();
                    }
                    if (Ix4V.dx4P.FontStretch(value) && style.FontStretch != reference.FontStretch)
                    {
                        value = value.VBIa();
                    }
                    if (Ix4V.dx4P.FontStyle(value) && style.FontStyle != reference.FontStyle)
                    {
                        value = value.RBIi();
                    }
                    if (Ix4V.dx4P.Color(value) && style.Color != reference.Color)
                    {
                        value = value.FBIg();
                    }
                    if (Ix4V.dx4P.Hyperlink(value) && style.Hyperlink != reference.Hyperlink)
                    {
                        value = value.sBIP();
                    }
                    if (value.HBIq() && style.GetUnderline() != reference.GetUnderline())
                    {
                        value = value.GBIk();
                    }
                    if (value.HBI4() && style.GetStrikethrough() != reference.GetStrikethrough())
                    {
                        value = value.ABI3();
                    }
                    if (Ix4V.dx4P.CharacterSpacing(value) && !style.CharacterSpacing.IsNear(reference.CharacterSpacing, 1E-05))
                    {
                        value = value.iBI1();
                    }
                    if (Ix4V.dx4P.TextBaseline(value) && style.TextBaseline != reference.TextBaseline)
                    {
                        value = value.vBIK();
                    }
                    if (Ix4V.dx4P.LineSpacing(value) && !style.LineSpacing.IsNear(reference.LineSpacing, 1E-05))
                    {
                        value = value.cBIQ();
                    }
                    if (Ix4V.dx4P.HorizontalAlignment(value) && style.HorizontalAlignment != reference.HorizontalAlignment)
                    {
                        value = value.YBIE();
                    }
                    if (Ix4V.dx4P.ListInfo(value) && style.ListInfo != reference.ListInfo)
                    {
                        value = value.cBIG();
                    }
                    // Stops early because once no property is shared, later styles cannot change
                    // the result.
                    if (Ix4V.dx4P.None(value))
                    {
                        return (reference, DxTextProps.None);
                    }
                }
                // Cleared after the first pass whether or not that pass set the reference, so an
                // initial style stays the reference throughout.
                isFirst = false;
            }
            return (reference, value);
        }

        /// <summary>
        /// With ranges, only the listed paragraphs receive the properties and are laid out again.
        /// Without ranges, every paragraph is changed. Both paths end in a full restack because
        /// changed heights move every later paragraph.
        /// </summary>
        public void ApplyTextProps(lx4J.Ax4k props, IEnumerable<ValueTuple<int, VNQ.sNA>>? ranges = null)
        {
            if (ranges != null)
            {
                foreach (ValueTuple<int, VNQ.sNA> valueTuple in ranges)
                {
                    int index = valueTuple.Item1;
                    VNQ.sNA range = valueTuple.Item2;
                    Ix4t paragraph = Paragraphs[index];
                    // CBZ7 splits the range into sub-ranges, and each one is converted with XBxG
                    // before IBZG applies the properties.
                    foreach (VNQ.sNA value in paragraph.CBZ7(range))
                    {
                        paragraph.IBZG(props, txLv.FxL2.XBxG(value));
                    }
                    gx4U.Cx4X.RB3s(paragraph, (float)Width);
                }
            }
            else
            {
                foreach (Ix4t paragraph in Paragraphs)
                {
                    // A paragraph whose lCHP() is 0 still receives the properties through the
                    // range (0, 0), so typing into it later can pick them up.
                    if (paragraph.lCHP() == 0)
                    {
                        paragraph.IBZG(props, new TextRange(0, 0));
                    }
                    else
                    {
                        foreach (VNQ.sNA value in paragraph.CBZ7(null))
                        {
                            paragraph.IBZG(props, txLv.FxL2.XBxG(value));
                        }
                    }
                    gx4U.Cx4X.RB3s(paragraph, (float)Width);
                }
            }
            UpdateParagraphPositions(0);
        }

        /// <summary>
        /// Restacking starts at the changed paragraph's own index, so that paragraph keeps the top
        /// that follows from the one above it, and every later paragraph moves by any change in its
        /// height.
        /// </summary>
        public void OnParagraphChanged(Ix4t paragraph)
        {
            UpdateParagraphPositions(Wgh.zgc.GT4Z<Ix4t>(Paragraphs, paragraph));
        }

        /// <summary>
        /// Calls PBZH on each paragraph without restacking, so any change in height is not
        /// reflected in the tops here.
        /// </summary>
        public void RefreshParagraphs()
        {
            foreach (Ix4t paragraph in Paragraphs)
            {
                paragraph.PBZH();
            }
        }

        public void Dispose()
        {
            // Goes through ParagraphCollection.Clear, which passes the items to tTq0 before
            // emptying the list.
            Paragraphs.Clear();
        }

        /// <summary>
        /// Add, AddRange, Insert and InsertRange take paragraphs without disposing anything. The
        /// indexer setter and RemoveRange dispose the paragraphs they drop.
        /// </summary>
        public class ParagraphCollection : IEnumerable<Ix4t>, IEnumerable
        {
            private readonly List<Ix4t> items = new List<Ix4t>();

            public Ix4t this[int index]
            {
                get
                {
                    return items[index];
                }
                set
                {
                    // The old paragraph is disposed before the slot is overwritten. A null slot
                    // fails the pattern test and is simply replaced.
                    if (items[index] is Ix4t existing)
                    {
                        existing.Dispose();
                    }
                    items[index] = value;
                }
            }

            public int Count
            {
                get
                {
                    return items.Count;
                }
            }

            public void Clear()
            {
                Wgh.zgc.tTq0<Ix4t>(items);
                items.Clear();
            }

            public void Add(Ix4t par)
            {
                items.Add(par);
            }

            public void AddRange(IEnumerable<Ix4t> paragraphs)
            {
                items.AddRange(paragraphs);
            }

            public IEnumerator<Ix4t> GetEnumerator()
            {
                return items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            internal void Insert(int index, Ix4t newPar)
            {
                items.Insert(index, newPar);
            }

            internal void InsertRange(int index, List<Ix4t> paragraphs)
            {
                items.InsertRange(index, paragraphs);
            }

            internal void RemoveRange(int index, int count)
            {
                // Every paragraph in the block is disposed first, and only then is the whole block
                // taken out of the list in one call.
                for (int i = 0; i < count; i++)
                {
                    if (items[index + i] is Ix4t paragraph)
                    {
                        paragraph.Dispose();
                    }
                }
                items.RemoveRange(index, count);
            }
        }
    }
}
